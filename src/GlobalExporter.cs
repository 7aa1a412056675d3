/*
 * Collects asset paths at startup and then loads them one by one while showing progress. Awake
 * sets up the global data path and the text table. It then walks a directory tree under the
 * project's data folder, turning each file of one extension into a Resources path in filePaths. It
 * also lists files of another extension from a single data directory into ImportFilePaths. Start,
 * which Unity calls after Awake, runs ExportPrefabs over the filled filePaths and writes a counter
 * into the label found in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public partial class GlobalExporter : MonoBehaviour {

    private UILabel NnCoin;
    string asdf = j.PaneLoader.ShowForm( 107254 );

    List<string> filePaths = new List<string>();

    List<string> ImportFilePaths = new List<string>();
    void Awake(){

        GlobalData.InitDataPath();

        // The text table is built once and kept in GlobalData, so later instances reuse the
        // already loaded GlobalData.ResultTextLoad.
        if(GlobalData.ResultTextLoad == null)
        {
            GlobalData.ResultTextLoad = new TextLoad();
            GlobalData.ResultTextLoad.TextTableLoad();
        }
        DirectoryInfo rootDir = new DirectoryInfo(Application.dataPath + j.PaneLoader.ShowForm( 181581 ));
        if (rootDir.Exists)
        {
            GetPrefabFiles(rootDir);
        }


		rootDir = new DirectoryInfo(GlobalData.rootDataPath + j.PaneLoader.ShowForm( 181618 ));

        if (rootDir.Exists)
        {
			GetSceneFiles(rootDir);
        }


        // GameObject.Find returns null when no object has this name, and GetComponent on null then
        // throws, so the label's object must exist in the scene when Awake runs.
        NnCoin = GameObject.Find(j.PaneLoader.ShowForm( 181651 )).GetComponent<UILabel>();

    }

    // http://stackoverflow.com/questions/4536903/enumerate-all-files-and-only-the-directories-on-a-filepath
    bool    GetPrefabFiles(DirectoryInfo di)
    {


        // lstDirs is a work list rather than a true stack: the outer loop re-reads its Count on
        // every pass, so subdirectories appended while one folder is read are visited in later
        // passes, covering the whole tree below di without recursion.
        List<string> lstDirs = new List<string>();
        
        string strName = di.Name;

        int cnt = j.SelectionStream.ShowForm( 120890 );
        if (di.Exists)
        {
            //  스택검색을위해 리스트에 싑게 삽입 및 제거
            lstDirs.Add(di.FullName);

            //  스택에 저장된 폴더 이름을 불러와 그 폴더의 하위 폴더 및 파일을 가져옴
            //  계속하여 상위폴더가 없을때까지 스택을 계속 비우고 하위 폴더를 탐색
            for (int i = j.SelectionStream.ShowForm( 120894 ); i < lstDirs.Count; i += j.SelectionStream.ShowForm( 120918 ))
            {
                di = new DirectoryInfo(lstDirs[i]);

                //  하위 폴더를 스택에 쌓음
                DirectoryInfo[] subDirs = di.GetDirectories();
                for (int d = j.SelectionStream.ShowForm( 120898 ); d < subDirs.Length; d += j.SelectionStream.ShowForm( 120902 ))
                {
                    DirectoryInfo sub = subDirs[d];
                    lstDirs.Add(sub.FullName);
                }

                //  파일을 리스트에 추가
                FileInfo[] files = di.GetFiles();
                for (int k = j.SelectionStream.ShowForm( 120906 ); k < files.Length; k += j.SelectionStream.ShowForm( 120914 ))
                {
                    FileInfo file = files[k];
                    if (j.PaneLoader.ShowForm( 181670 ) == file.Extension)
                    {
                        // Every matching path must contain this marker and the later separator; if
                        // IndexOf or LastIndexOf returns -1, Substring or Remove throws. The kept
                        // text runs from the marker on, loses its extension and has one substring
                        // replaced before it is handed to Resources.Load, which expects a path
                        // relative to a Resources folder with no extension.
                        int fileIndex = file.FullName.IndexOf(j.PaneLoader.ShowForm( 181685 ));
                        string valStr = file.FullName.Substring(fileIndex,file.FullName.Length - fileIndex);
                        valStr = valStr.Remove(valStr.LastIndexOf(j.PaneLoader.ShowForm( 5676 )));
                        valStr = valStr.Replace(j.PaneLoader.ShowForm( 23510 ), j.PaneLoader.ShowForm( 6073 ));
                        filePaths.Add(valStr);
                        cnt += j.SelectionStream.ShowForm( 120910 );
                    }
                }

            }
        }
        return j.SelectionStream.ShowForm( 120922 ) != 0;
    }
	private bool    GetSceneFiles( DirectoryInfo di )
	{
		new List<string>();
		
		string strName = di.Name;
		
		int cnt = j.SelectionStream.ShowForm( 120926 );
		
		// Unlike GetPrefabFiles, this reads only the files directly inside di, not its subfolders,
		// and keeps full paths rather than Resources paths.
		FileInfo[] files = di.GetFiles();
		for (int k = j.SelectionStream.ShowForm( 120930 ); k < files.Length; k += j.SelectionStream.ShowForm( 120938 ))
		{
			FileInfo file = files[k];
			if (file.Extension == j.PaneLoader.ShowForm( 151268 ))
			{
				ImportFilePaths.Add(file.FullName);
				cnt += j.SelectionStream.ShowForm( 120934 );
			}
		}
		
		return j.SelectionStream.ShowForm( 120942 ) != 0;
	}

    /// <summary>
    /// Loads each collected prefab in turn, one a frame, and shows the progress in NnCoin.
    /// </summary>
    System.Collections.IEnumerator ExportPrefabs()
    {
        for (int i = 0; i < filePaths.Count; i++)
        {
            Object prefab = Resources.Load(filePaths[i]);
            if (NnCoin != null)
            {
                NnCoin.text = (i + 1) + "/" + filePaths.Count;
            }
            yield return prefab;
        }
    }

    void Start(){
        StartCoroutine(ExportPrefabs());
    }

	void Update()
    {

	}
}
