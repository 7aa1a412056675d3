using UnityEngine;
using System.IO;
using System.Xml;
using System;
using System.Collections.Generic;

public partial class gsResources : MonoBehaviour
{
    #region 不同平台打开设置，注意原本打开打包是以外界设置为准
    //默认语言包
    //默认文本不读文件
#if UNITY_IPHONE
    private static bool mForceExport = false;
    private static bool mLocalResource = true;
    private static bool mLabelFromFile = false;
#elif UNITY_ANDROID
    private static bool mForceExport = false;
    private static bool mLocalResource = true;
    private static bool mLabelFromFile = false;
#else
    private static bool mForceExport = false;
    private static bool mLocalResource = true;
    private static bool mLabelFromFile = false;
#endif
    #endregion

    #region 成员定义
    // 是否要强制打包
    //是否本地资源
    //是否进行本地修改本地化文字(部分目标机无法支持)
    //当前语言
    public static string curLanguage = null;

    //BUG #P476 游戏语言切换设定
    //prefab对应的语言文字
    static private Dictionary<string, Dictionary<string, string>> dicPrefabLang = null;
    //新数据包需要的数据结构
    static private List<ExportItem> lstPackage = null;

    public delegate void funcExportItem(string src, string path, string nText, string gText);
    #endregion

    #region 通用函数
    public static void Init(string langTag, bool export)
    {
        if (!GlobalData.isLocalized)
            return;

        mForceExport = export;
        if (mLabelFromFile)
        {
            FileInfo fi = new FileInfo(GetPackFilePath());
            if (fi.Exists)
            {
                mLabelFromFile = false;
            }
        }

        //先读取数据包
        if (mLocalResource)
        {
            string path = GetPackFilePath();
            FileInfo fi = new FileInfo(path);
            if (fi.Exists)
            {
                dicPrefabLang = ImportPackage(path, langTag);
                if (dicPrefabLang != null)
                {
                    curLanguage = langTag;
                    return;     
                }
            }
        }

        //检查目录是否存在，存在则从目录中读取数据
        string dirPath = GetPath();
        DirectoryInfo dir = new DirectoryInfo(dirPath);
        if (dir.Exists)
        {
            curLanguage = langTag;
            dicPrefabLang = new Dictionary<string, Dictionary<string, string>>();
            FileInfo[] fileArray = dir.GetFiles();
            for (int i = 0; i < fileArray.Length; ++i)
            {
                Dictionary<string, string> langText = ImportLabelInfo(fileArray[i].FullName);
            }
            if (mLabelFromFile)
            {
                ExportPackage();
            }
        }
        else
        {
            mForceExport = false;
            //读取打包文本
            if (mLocalResource)
            {
                dicPrefabLang = ImportPackageAsset("File/label", langTag);
                if (dicPrefabLang != null)
                {
                    curLanguage = langTag;
                }
            }
        }
    }

    //修改了本地语言时需要重新初始化
    public static void UpdateDicLabelInfo(string langTag, bool export)
    {
        if (dicPrefabLang != null)
        {
            dicPrefabLang.Clear();
        }
        Init(langTag, export);
    }

    public static GameObject Load(string path)
    {
        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            if (curLanguage != null)
            {
                Import(path, go.transform);
            }
        }
        return go;
    }

    public static void UpdateNode(string nodeName, GameObject obj)
    {
        if (mForceExport)
        {
            Export(nodeName, nodeName, obj.transform);
        }
        if (curLanguage != null)
        {
            Import(nodeName, obj.transform);
        }
    }

    public static void UpdateObject(string path, GameObject obj)
    {
        if (dicPrefabLang == null)
            return;

        if (dicPrefabLang.ContainsKey(path))
        {
            if (curLanguage != null)
            {
                Import(path, obj.transform);
            }
        }
    }
    #endregion

    #region 读取 label 信息匹配

    // 设置文字信息
    private static Transform GetChild(Transform trans, string name)
    {
        for (int i = 0; i < trans.GetChildCount(); ++i)
        {
            if (trans.GetChild(i).name == name)
            {
                return trans.GetChild(i);
            }
        }
        return null;
    }

    // 写入文本
    private static bool SetLabelText(Transform trans, string labelPath, string text)
    {
        Transform nowTrans = trans;
        string[] ss = labelPath.Split(new char[] { '/' });
        for (int i = 0; i < ss.Length; ++i)
        {
            nowTrans = GetChild(nowTrans, ss[i]);
            if (nowTrans == null)
            {
                return false;
            }
        }

        UILabel l = nowTrans.GetComponent<UILabel>();
        if (l != null)
        {
            l.text = text;
        }

        return true;
    }

    // 在原有文件中添加文本描述
    public static bool Import(string srcPath, Transform trans)
    {
        //检查数据包存储
        Dictionary<string, string> lTextLabel = null;

        if (!dicPrefabLang.TryGetValue(srcPath, out lTextLabel))
        {
            //先进行一次转换
            //BUG #P476 游戏语言切换设定
            //字典中没有对应prefab数据让我们去尝试一下prefab的游戏对象名字
            //这样的语言数据是没有prefab目录索引的，获取到后表明数据被修改过了
            //数据的记录依赖于打包数据是否使用对应格式的目录索引数据，不使用就不行了！
            string path = GetPath(trans.name);
            FileInfo fi = new FileInfo(path);
            if (fi.Exists)
            {
                lTextLabel = ImportLabelInfo(path);
            }
        }
        if (lTextLabel != null)
        {
            foreach (KeyValuePair<string, string> pair in lTextLabel)
            {
                SetLabelText(trans, pair.Key, pair.Value);
            }
            return true;
        }
        return false;
    }

    // 获取文字信息
    public static Dictionary<string, string> ImportLabelInfo(string path)
    {
        return ImportLabelInfo(path, null);
    }
    #endregion

    #region 读取 export 信息
    private sealed class ExportItem
    {
        public string src;
        public string path;
        public string nText;
        public string gText;

        public void Set(string _src, string _label, string _text, string _desc)
        {
            src = _src;
            path = _label;
            nText = _text;
            gText = _desc;
        }
    };
    // 外界直接调用
    private static void Export(string srcPath, Transform trans)
    {
        Export(trans.name, srcPath, trans);
    }

    // 外界直接调用
    private static void Export(string name, string srcPath, Transform trans)
    {
        FileInfo fi = new FileInfo(GetPath(name));
        if (fi.Exists)
        {
            return;
        }

        List<UILabel> lLabel = FindLabelList(trans);
        if (lLabel != null)
        {
            Dictionary<string, string> dicTexLabel = new Dictionary<string, string>();
            dicTexLabel.Add("path", srcPath);
            for (int i = 0; i < lLabel.Count; ++i)
            {
                string path = lLabel[i].name;
                Transform tfParent = lLabel[i].transform.parent;
                while (tfParent != trans)
                {
                    path = tfParent.name + "/" + path;
                    tfParent = tfParent.parent;
                }
                if (!dicTexLabel.ContainsKey(path))
                {
                    dicTexLabel.Add(path, lLabel[i].text);
                }
            }

            //BUG #P476 游戏语言切换设定
            //这个函数的功能语义发生了变化
            SaveLabelInfo(name, srcPath, dicTexLabel);
        }
    }

    // 保存文件函数
    private static void SaveLabelInfo(string name, string prefabPath, Dictionary<string, string> dicTexlabel)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode root = xmlDoc.CreateElement("", "root", ""); //根节点    
        xmlDoc.AppendChild(root);

        foreach (KeyValuePair<string, string> pair in dicTexlabel)
        {
            XmlElement xmlPart = xmlDoc.CreateElement("Item");
            root.AppendChild(xmlPart);

            #region test
            XmlElement xmlElementPartNumber = null;
            //添加路径节点
            xmlElementPartNumber = xmlDoc.CreateElement("Path");
            xmlElementPartNumber.InnerText = pair.Key;
            xmlPart.AppendChild(xmlElementPartNumber);

            //添加中文节点
            xmlElementPartNumber = xmlDoc.CreateElement("CN");
            xmlElementPartNumber.InnerText = pair.Value;
            xmlPart.AppendChild(xmlElementPartNumber);

            if (curLanguage != null)
            {
                //添加当前语言节点
                xmlElementPartNumber = xmlDoc.CreateElement(curLanguage);
                xmlElementPartNumber.InnerText = string.Empty;
                xmlPart.AppendChild(xmlElementPartNumber);
            }
            #endregion
        }

        string strPath = GetPath();
        DirectoryInfo dir = new DirectoryInfo(strPath);
        if (!dir.Exists)
        {
            dir.Create();
        }
        File.WriteAllText(strPath + name + ".xml", xmlDoc.InnerXml);
    }

    private static string GetPath()
    {
        return GlobalData.rootDataPath + "/LangData/";
    }

    private static string GetPath(string name)
    {
        return GetPath() + name + ".xml";
    }

    private static string GetPackFilePath()
    {
        return GlobalData.rootDataPath + "/LangData/labelPack.xml";
    }

    // 获得 Label列表
    public static List<UILabel> FindLabelList(Transform trans)
    {
        List<Transform> lTrans = new List<Transform>();
        List<UILabel> lLabel = new List<UILabel>();

        lTrans.Add(trans);
        for (int i = 0 ; i < lTrans.Count ; ++i )
        {
            for( int j = 0 ; j < lTrans[i].GetChildCount() ; ++j )
            {
                Transform t = lTrans[i].GetChild( j );
                UILabel l = t.GetComponent<UILabel>();
                if (l != null)
                {
                    lLabel.Add(l);
                }
                lTrans.Add( t );
            }
        }

		
        if( lLabel.Count > 0 )
        {
            return lLabel;
        }
        return null;
    }
	
	public static List<UISprite> FindSpriteList(Transform trans)
    {
        List<Transform> lTrans = new List<Transform>();
        List<UISprite> lSprite = new List<UISprite>();

        lTrans.Add(trans);
        for (int i = 0 ; i < lTrans.Count ; ++i )
        {
            for( int j = 0 ; j < lTrans[i].GetChildCount() ; ++j )
            {
                Transform t = lTrans[i].GetChild( j );
				UISlicedSprite usprite = t.GetComponent<UISlicedSprite>();
                UISprite sp = t.GetComponent<UISprite>();
                if (sp != null)
                {
					if ( usprite == null ){
                    	lSprite.Add(sp);
					}
                }
                lTrans.Add( t );
            }
        }

		
        if( lSprite.Count > 0 )
        {
            return lSprite;
        }
        return null;
    }
    #endregion

    #region 数据打包工具
    //添加数据包
    public static void AddPackage(string src, string label, string text, string desc)
    {
        if (lstPackage == null)
        {
            lstPackage = new List<ExportItem>();
        }
        ExportItem item = new ExportItem();
        item.Set(src, label, text, desc);
        lstPackage.Add(item);
    }

    //输出数据包
    public static void ExportPackage()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode root = xmlDoc.CreateElement("", "root", ""); //根节点    
        xmlDoc.AppendChild(root);

        foreach ( ExportItem item in lstPackage )
        {
            XmlElement xmlPart = xmlDoc.CreateElement("Item");
            root.AppendChild(xmlPart);

            #region test
            XmlElement xmlElementPartNumber = null;
            //添加路径节点
            xmlElementPartNumber = xmlDoc.CreateElement("Src");
            xmlElementPartNumber.InnerText = item.src;
            xmlPart.AppendChild(xmlElementPartNumber);

            xmlElementPartNumber = xmlDoc.CreateElement("Path");
            xmlElementPartNumber.InnerText = item.path;
            xmlPart.AppendChild(xmlElementPartNumber);

            //添加中文节点
            if (item.nText != null)
            {
                xmlElementPartNumber = xmlDoc.CreateElement("CN");
                xmlElementPartNumber.InnerText = item.nText;
                xmlPart.AppendChild(xmlElementPartNumber);
            }

            if (curLanguage != null)
            {
                //添加其他语言节点
                xmlElementPartNumber = xmlDoc.CreateElement(curLanguage);
                xmlElementPartNumber.InnerText = item.gText;
                xmlPart.AppendChild(xmlElementPartNumber);
            }
            #endregion
        }

        File.WriteAllText(GetPackFilePath(), xmlDoc.InnerXml);

        lstPackage.Clear();
        lstPackage = null;
    }

    // 导入数据包
    public static Dictionary<string, Dictionary<string, string>> ImportPackage(string srcPath, string langTag)
    {
        string xmlText = File.ReadAllText(srcPath);
        if (xmlText == null)
            return null;

        return ImportPackageXml(xmlText, langTag);
    }

    private static Dictionary<string, Dictionary<string, string>> ImportPackageAsset(string assetPath, string langTag)
    {
        TextAsset ta = Resources.Load(assetPath) as TextAsset;
        if (ta == null)
            return null;

        return ImportPackageXml(ta.text, langTag);
    }

    // 读取数据包文本: 每个 Item 的 Src 为 prefab 路径, Path 为 label 路径, 文字取 langTag 节点
    // (没有或为空则取 CN 节点). 数据包里没有该语言时返回 null.
    private static Dictionary<string, Dictionary<string, string>> ImportPackageXml(string xmlText, string langTag)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xmlText);
        XmlNode root = xmlDoc.SelectSingleNode("root");
        if (root == null)
            return null;

        bool hasLang = false;
        Dictionary<string, Dictionary<string, string>> dicPackage = new Dictionary<string, Dictionary<string, string>>();
        foreach (XmlNode item in root.SelectNodes("Item"))
        {
            XmlNode src = item.SelectSingleNode("Src");
            XmlNode path = item.SelectSingleNode("Path");
            if (src == null || path == null)
                continue;

            XmlNode lang = langTag != null ? item.SelectSingleNode(langTag) : null;
            if (lang != null)
                hasLang = true;
            string text = GetItemText(item, lang);
            if (text == null)
                continue;

            Dictionary<string, string> lTextLabel;
            if (!dicPackage.TryGetValue(src.InnerText, out lTextLabel))
            {
                lTextLabel = new Dictionary<string, string>();
                dicPackage.Add(src.InnerText, lTextLabel);
            }
            lTextLabel[path.InnerText] = text;
        }
        return hasLang ? dicPackage : null;
    }

    // 读取 SaveLabelInfo 写的 label 文件: Path -> 文字 (langTag 为 null 时取当前语言).
    // "path" 项记录 prefab 路径, 读到后把结果登记到 dicPrefabLang.
    public static Dictionary<string, string> ImportLabelInfo(string path, string langTag)
    {
        if (langTag == null)
            langTag = curLanguage;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(File.ReadAllText(path));
        XmlNode root = xmlDoc.SelectSingleNode("root");
        if (root == null)
            return null;

        string srcPath = null;
        Dictionary<string, string> lTextLabel = new Dictionary<string, string>();
        foreach (XmlNode item in root.SelectNodes("Item"))
        {
            XmlNode label = item.SelectSingleNode("Path");
            if (label == null)
                continue;
            if (label.InnerText == "path")
            {
                XmlNode cn = item.SelectSingleNode("CN");
                srcPath = cn != null ? cn.InnerText : null;
                continue;
            }
            string text = GetItemText(item, langTag != null ? item.SelectSingleNode(langTag) : null);
            if (text != null)
                lTextLabel[label.InnerText] = text;
        }

        if (srcPath != null && dicPrefabLang != null)
            dicPrefabLang[srcPath] = lTextLabel;
        return lTextLabel;
    }

    // 当前语言的文字为空时用中文.
    private static string GetItemText(XmlNode item, XmlNode lang)
    {
        if (lang != null && lang.InnerText != string.Empty)
            return lang.InnerText;
        XmlNode cn = item.SelectSingleNode("CN");
        return cn != null ? cn.InnerText : null;
    }
    #endregion

    #region 隐藏字符串
    // Stand-in for the decoder of the hidden values: the key tables are not part of the program,
    // so nothing is decoded. A string is asked as the argument itself, a number as 1.
    public static HiddenValue SoSakPrice(string code)
    {
        return new HiddenValue(code);
    }

    public struct HiddenValue
    {
        private readonly string code;

        public HiddenValue(string code)
        {
            this.code = code;
        }

        public static explicit operator string(HiddenValue value) { return value.code; }
        public static explicit operator int(HiddenValue value) { return 1; }
        public static explicit operator float(HiddenValue value) { return 1f; }
    }
    #endregion
}
