/*
 * Declares the fields of a Unity MonoBehaviour partial class: references to scene objects, UI
 * labels, sprites and textures, other components, lookup dictionaries, and plain strings, flags
 * and counters. Many initial values are not literals but come from integer-keyed calls on
 * j.SelectionStream and j.PaneLoader. These include array sizes, flags, vectors, an enum value and
 * several strings, and each int, float or string result is converted to the field's type. Three
 * static helpers turn lists of such keys into string, colour and character tables. Instance fields
 * are initialized in declaration order each time the component is constructed, and static fields
 * once when the type first initializes, so an exception from any lookup or helper surfaces at that
 * point.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

using LitJson;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public partial class ProfileBox : MonoBehaviour
{
    private int idPosition;
    private bool drr;
    /// <summary>
    /// Field initializers such as this run in declaration order when the component object is
    /// constructed, before Unity calls any message such as Awake.
    /// </summary>
    private int nameEnabled = j.SelectionStream.ShowForm(93020);
    /// <summary>
    /// Because drs is public, Unity serializes it, and a value stored on the component in a scene
    /// or prefab replaces the string read here once deserialization runs.
    /// </summary>
    public string drs = j.PaneLoader.ShowForm(138154);
    private string drt;
    private string childLock;
    private string childFilter;
    private string queryInstance;
    private string nextContainer;
    private string pathInstance;
    private string reasonMap;
    private string variableDisposed;
    private string valuesMap;
    private string rootHandler;
    private string namesCache;
    private string nextUri;
    private string childVersion;
    private string outputEnabled;
    private string nameCount;
    public string captionCollection;
    public string queryCache;
    private string propStoreToken;
    private string queryToken;
    private string reasonInstance;
    private string versionInstance;
    private string parentOptions;
    private string reasonDisposed;
    public string sessionHandle;
    private string previousWrapper;
    private string uriMap;
    private string propStoreEnabled;
    private int dru;
    private bool drw;
    public GameObject drx;
    public GameObject dry;
    private GameObject drz;
    private GameObject dsa;
    public GameObject dsb;
    private GameObject dsc;
    private GameObject dsd;
    private GameObject dse;
    private GameObject dsf;
    private GameObject dsg;
    private GameObject dsh;
    private GameObject dsi;
    private GameObject dsj;
    private GameObject dsk;
    private GameObject dsl;
    private POPUP_STATUS dsm;
    private GameObject dsn;
    private GameObject dso;
    private GameObject dsp;
    private GameObject dsq;
    private GameObject dsr;
    private GameObject dss;
    private GameObject dst;
    private GameObject dsu;
    private GameObject dsv;
    private GameObject dsw;
    private GameObject dsx;
    private GameObject dsy;
    private GameObject dsz;
    private GameObject dta;
    public GameObject dtb;
    public GameObject dtc;
    private GameObject dtd;
    private GameObject dte;
    private GameObject dtf;
    private GameObject dtg;
    private GameObject dth;
    private GameObject dti;
    private GameObject dtj;
    public GameObject dtk;
    public GameObject urlCollection;
    /// <summary>
    /// Only the length comes from the lookup; every element starts null, and the same holds for the
    /// other sized arrays below, which hold only zeros or nulls until something assigns them.
    /// </summary>
    public Transform[] dtl = new Transform[j.SelectionStream.ShowForm(93024)];
    private string dataCount;
    private int[] dtm = new int[j.SelectionStream.ShowForm(93028)];
    public Transform dtn;
    public UITexture dto;
    private Vector3 dtp = Vector3.zero;
    private int dtq = j.SelectionStream.ShowForm(93032);
    private string[] dtr = new string[j.SelectionStream.ShowForm(93036)];
    private int dts = 0;
    private float dtt;
    public GameObject parentPropStore;
    /// <summary>
    /// The int is cast to BLOG_STATUS without any check, so a value matching no named member is
    /// stored as it is.
    /// </summary>
    private BLOG_STATUS dtu = (BLOG_STATUS)j.SelectionStream.ShowForm(93040);
    public bool dtv;
    private GameObject windowHeader;
    private GameObject currentAddress;
    public GameObject idHandle;
    private GameObject dataInstance;
    public Transform dtw;
    public Transform dtx;
    /// <summary>
    /// The flag is true for any nonzero result, so 1 or -3 gives true and only 0 gives false; duo
    /// and dwv use the same rule.
    /// </summary>
    private bool dty = j.SelectionStream.ShowForm(93044) != 0;
    private int dtz = j.SelectionStream.ShowForm(93048);
    private string dua = j.PaneLoader.ShowForm(84095);
    private string dub = j.PaneLoader.ShowForm(138187);
    private PlayHeartManager duc;
    /// <summary>
    /// Each component is read as a float by its own key, so dud takes x, y and z from three
    /// separate lookups; due is built the same way.
    /// </summary>
    private Vector3 dud = new Vector3(j.SelectionStream.gpp(93052), j.SelectionStream.gpp(93056), j.SelectionStream.gpp(93060));
    private Vector3 due = new Vector3(j.SelectionStream.gpp(93064), j.SelectionStream.gpp(93068), j.SelectionStream.gpp(93072));
    public List<string> duf = new List<string>();
    private PortraitMgr dug;
    private LoadingUI duh;
    private float dui;
    private float duj;
    private float duk;
    private bool dul;
    public BROADCAST_INFO drv = new BROADCAST_INFO();
    public bool dum;
    public float dun;
    private bool duo = j.SelectionStream.ShowForm(93076) != 0;
    public string keywordsInitialized;
    private bool dup;
    public bool duq;
    private UISprite dur;
    private UILabel dus;
    private UISprite dut;
    private UISprite duu;
    private UISprite duv;
    private GameObject previousData;
    private Transform duw;
    private GameObject childTimer;
    public GameObject messageMap;
    private GameObject rootLock;
    private bool dux;
    public bool duy;
    private bool avatarPartsLoaded;
    private UITexture dva;
    private UITexture[] dvb = new UITexture[j.SelectionStream.ShowForm(93080)];
    private string nextQuery;
    private UISlicedSprite[] dvc = new UISlicedSprite[j.SelectionStream.ShowForm(93084)];
    private float[] dvd = new float[j.SelectionStream.ShowForm(93088)];
    public CategoryLogic dve;
    public ProfileBoard dvf;
    public ProfileCast dvg;
    private Messenger dvh;
    private RankBox dvi;
    public ShortTimeMessage dvj;
    public GameObject childLine;
    public UILabel dvk;
    public UILabel dvl;
    public UILabel dvm;
    public UILabel dvn;
    public UILabel dvo;
    public UILabel dvp;
    public UISlicedSprite dvq;
    public UILabel dvr;
    public UISprite dvs;
    private UILabel dvt;
    private UILabel dvu;
    private UILabel[] dvv = new UILabel[j.SelectionStream.ShowForm(93092)];
    private UITexture[] dvw = new UITexture[j.SelectionStream.ShowForm(93096)];
    private float dvx = 0f;
    /// <summary>
    /// The Vector2 is converted to a Vector3 implicitly, so z is always 0: lookups giving 2.5 and
    /// -1 yield (2.5, -1, 0).
    /// </summary>
    private Vector3 dvy = (Vector2)new Vector2(j.SelectionStream.gpp(93100), j.SelectionStream.gpp(93104));
    public UITexture dvz;
    public UITexture dwa;
    public PresentClothBox dwb;
    public NetLoadScript dwc;
    private UISprite dwd;
    public SurfingBox dwe;
    public NxSoundMgr dwf;
    private bool dwg;
    public Dictionary<string, string> dwh = new Dictionary<string, string>();
    private Dictionary<string, GameObject> dwi = new Dictionary<string, GameObject>();
    /// <summary>
    /// Unlike dwh and dwi, dwj has no initializer and stays null until assigned, so code that reads
    /// it needs a null check.
    /// </summary>
    private Dictionary<string, GameObject> dwj;
    private string lastColor;
    private Transform dwk;
    private string dwl = j.PaneLoader.ShowForm(138204);
    private Material dwm;
    private Material dwn;
    private Vector3 dwo;
    private UILabel dwp;
    private bool dwq = false;
    private bool dwr = false;
    public GameObject parentColor;
    private GameObject cancelHandle;
    private AvataManager dws;
    private Vector3 dwt;
    private Dictionary<string, UILabel> dwu = new Dictionary<string, UILabel>();
    public bool dwv = j.SelectionStream.ShowForm(93108) != 0;
    public int dww;
    private AsyncOperation dwx;
    private bool dwy = false;
    private UISprite dwz;
    private string lastWindow;
    private string dxa;
    private GameObject pathID;
    private int dxb = 0;
    private GameObject captionPosition;
    private int dxc = 0;
    private GameObject propStoreCache;
    private GameObject valuesToken;
    private int dxd;
    /// <summary>
    /// Passes the size key and then five slot/text key pairs, so dxe gets up to five strings at
    /// looked-up slots and any slot not named stays null; dxf and dxg use the same layout.
    /// </summary>
    private string[] dxe = ReadStringTable(93112,
        93116, 93380,
        93120, 93733,
        93124, 93780,
        93128, 93598,
        93132, 93821);
    private string[] dxf = ReadStringTable(93136,
        93140, 138235,
        93144, 138306,
        93148, 138377,
        93152, 138448,
        93156, 138519);
    private string[] dxg = ReadStringTable(93160,
        93164, 138590,
        93168, 138663,
        93172, 138736,
        93176, 138809,
        93180, 138882);
    private bool dxh;
    private GameObject previousColor;
    private UILabel dxi;
    private UILabel dxj;
    private UILabel dxk;
    private UILabel dxl;
    private UILabel dxm;
    public string dxn;
    private List<GameObject> dxo;
    public int dxp;
    private GameObject idAvailable;
    private Camera dxq;
    private Transform dxr;
    private GameObject generatorAvailable;
    private GameObject lineMap;
    private AvataManager dxs;
    private AvataControl dxt;
    private bool dxu;
    private bool avatarShowPending;
    /// <summary>
    /// Two groups of five keys, each a slot key followed by red, green, blue and alpha keys read as
    /// floats; slots not listed keep the default Color with every component zero.
    /// </summary>
    private Color[] dxw = ReadColorTable(93184,
        93188, 93192, 93196, 93200, 93204,
        93208, 93212, 93216, 93220, 93224);
    private GameObject idID;
    private GameObject currentLog;
    /// <summary>
    /// Two slot/text pairs, so only two entries of dxx are set; dxy below has the same shape.
    /// </summary>
    private string[] dxx = ReadStringTable(93228,
        93232, 91181,
        93236, 91236);
    private string[] dxy = ReadStringTable(93240,
        93244, 114889,
        93248, 114795);
    private UISlicedSprite[] dxz = new UISlicedSprite[j.SelectionStream.ShowForm(93252)];
    private UISprite dya;
    private UISprite dyb;
    private UISprite dyc;
    private UISprite dyd;
    private UISprite dye;
    private UILabel dyf;
    private bool dyg;
    private GameObject previousLine;
    private UILabel dyh;
    private UILabel dyi;
    private GameObject childManager;
    private string nextOutput;
    /// <summary>
    /// Being static, the table is built once when the type initializes and is shared by every
    /// instance; an exception inside ReadCharTable here appears as a TypeInitializationException on
    /// the first use of ProfileBox.
    /// </summary>
    private static char[] dyj = ReadCharTable(93256,
        93260, 93264,
        93268, 93272,
        93276, 93280);
    /// <summary>
    /// These dictionaries and the char table are static, so every ProfileBox instance and scene
    /// load shares them. The lookups start null and are built on first use; whatever is added
    /// stays until the domain reloads.
    /// </summary>
    private static Dictionary<string, int> dyk;
    /// <summary>
    /// dyl, dym and dyu get empty dictionaries at type initialization, so entries can be added to
    /// them without a null check, while dyk and dyn through dyt stay null until assigned.
    /// </summary>
    private static Dictionary<string, int> dyl = new Dictionary<string, int>();
    private static Dictionary<string, int> dym = new Dictionary<string, int>();
    private static Dictionary<string, int> dyn;
    private static Dictionary<string, int> dyo;
    private static Dictionary<string, int> dyp;
    private static Dictionary<string, int> dyq;
    private static Dictionary<string, int> dyr;
    private static Dictionary<string, int> dys;
    private static Dictionary<string, int> dyt;
    private static Dictionary<string, int> dyu = new Dictionary<string, int>();
    private string valuesHeader;
    private string sessionMap;
    private string versionCount;
    private string lockID;
    private string nextLine;

    // Builds a string table; entry keys come in pairs of slot key and text key.
    private static string[] ReadStringTable(int sizeKey, params int[] entryKeys)
    {
        // The length is read from the size key; if a slot key later yields an index outside 0 to
        // length minus 1, the assignment throws IndexOutOfRangeException and the calling field
        // initializer fails.
        string[] table = new string[j.SelectionStream.ShowForm(sizeKey)];
        // Advances two keys at a time, and the i + 1 bound drops an unpaired trailing key: five
        // keys give two entries and ignore the fifth.
        for (int i = 0; i + 1 < entryKeys.Length; i += 2)
        {
            // Slot and text are both looked up; if two pairs resolve to the same slot, the later
            // text overwrites the earlier one.
            table[j.SelectionStream.ShowForm(entryKeys[i])] = j.PaneLoader.ShowForm(entryKeys[i + 1]);
        }
        return table;
    }

    // Builds a colour table; entry keys come in groups of slot key and red, green, blue, alpha keys.
    private static Color[] ReadColorTable(int sizeKey, params int[] entryKeys)
    {
        Color[] table = new Color[j.SelectionStream.ShowForm(sizeKey)];
        // Steps by five and stops once fewer than five keys remain, so ten keys run at i = 0 and i
        // = 5 and set two colours.
        for (int i = 0; i + 4 < entryKeys.Length; i += 5)
        {
            // The channel values go into Color unchanged, and Color does not clamp them, so
            // results outside 0 to 1 are stored as they are.
            table[j.SelectionStream.ShowForm(entryKeys[i])] = new Color(
                j.SelectionStream.gpp(entryKeys[i + 1]),
                j.SelectionStream.gpp(entryKeys[i + 2]),
                j.SelectionStream.gpp(entryKeys[i + 3]),
                j.SelectionStream.gpp(entryKeys[i + 4]));
        }
        return table;
    }

    // Builds a character table; entry keys come in pairs of slot key and character code key.
    private static char[] ReadCharTable(int sizeKey, params int[] entryKeys)
    {
        char[] table = new char[j.SelectionStream.ShowForm(sizeKey)];
        for (int i = 0; i + 1 < entryKeys.Length; i += 2)
        {
            // The int is cast to char in the default unchecked context, which keeps only its low
            // 16 bits, so 65 gives 'A' and so does 65601; slots not listed stay '\0'.
            table[j.SelectionStream.ShowForm(entryKeys[i])] = (char)j.SelectionStream.ShowForm(entryKeys[i + 1]);
        }
        return table;
    }
}
