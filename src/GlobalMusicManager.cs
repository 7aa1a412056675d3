using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SharpZip;

public class GlobalMusicManager : MonoBehaviour
{
    static string[] idPosition = { "PointAit00", "PointAit01", "PointAit02", "PointAit03", "PointAit04", "PointAit05",
        "PointAit06", "PointAit07", "PointAit08", "PointAit09", "PointAit10",
        "PointAit11", "PointAit12", "PointAit13", "PointAit14", "PointAit15",
        "PointAit16", "PointAit17", "PointAit18", "PointAit19", "PointAit20",
        "PointAit21", "PointAit22", "PointAit23", "PointAit24", "PointAit25",
        "PointAit26", "PointAit27", "PointAit28" };

    public static GlobalMusicManager Instance;

    public static string currentMusicName;	// 현재 실행중인 음악이름

    public static string nameEnabled;

    public static audio_play sensor;

    public static AudioSource musicBack_;

    public static string previewMusicCode = string.Empty;	// code of the song whose preview is playing

    static bool bIsPlayingVoice = false;

    AudioSource sound;

    public static string lastVoiceFile = null;	//마지막으로 재생된 보이스 파일 이름
    public static string voicePackFolder = "Voice00/";	//선택된 보이스 팩 폴더
    public static string voiceRootPath = null; //보이스 팩 루트 경로
    static int queryPosition = -1;
    static float prevTime_ = 0.0f;

    public static float haveRightTime = 0.0f;

    public static List<string> excludeVoiceNames = new List<string>();	//보이스 선택에서 제외할 파일 이름

    static string[] voice_list = { "Voice00/", "Random", "Voice95/", "Voice96/", "Voice97/" };

    static string childFilter = "Assets/Sound/Voice/";

    static string defaultVoiceFile = @"DefaultVoice.osv";

    static string voiceColor = @"Voice";
    static string[] voiceUrl = { "DefaultIOS.unity3d", @"DefaultVoiceChangUnzip", @"patch/", @".unity3d" };
    static string lastWindow = null;

    static string nextContainer = null;
    static List<string> soundInstance = null;

    static int nextRelease = 0;
    static float effectiveTime = 0.0f;

    static bool bMusicLoading = false;
    static bool bIsPlayingBGtMusic_ = false;
    static AudioClip attached = null;
    static bool bNowPlaySoundStream = false;
    static float currentVolume = 0.0f;
    static float musicPlayTime = 0.0f;

    static string pathInstance = @"bgmList.osv";

    void Awake()
    {
        sound = GetComponent<AudioSource>();

        sensor = GetComponent<audio_play>();
        sensor.audioSource = sound;


        musicBack_ = transform.GetChild(0).GetComponent<AudioSource>();


        currentMusicName = string.Empty;
        nameEnabled = string.Empty;

        transform.localPosition = Vector3.zero;
        Instance = this;

        DontDestroyOnLoad(this);  //씬 전환시 파괴하지 않음

    }



    /// <summary>
    /// 설치된 보이스 폴더를 찾아 경로를 설정하고, 다운로드한 보이스 파일명을 정리한다.
    /// </summary>
    public static void InitVoice()
    {
        string path = GlobalData.rootDataPath + childFilter;

        DirectoryInfo di = new DirectoryInfo(path);
        if (di.Exists)
        {
            voiceRootPath = path;
        }

        path = GlobalData.rootDataPath + voiceColor;
        di = new DirectoryInfo(path);
        if (di.Exists)
        {
            //디폴트 폴더(data/Voice) 검색하여, 파일명 변경작업의 진행
            RenameFileNames(di);
        }
    }


    /// <summary>
    /// 기본 보이스 압축 파일이 보이스 폴더보다 새로우면 보이스 폴더에 해제한다.
    /// </summary>
    public static void SetupNarrator()
    {
        FileInfo fileSeek;
        DirectoryInfo di;

        string sourcePath = GlobalData.rootDataPath + defaultVoiceFile;
        string destPath = GlobalData.rootDataPath + childFilter;


        fileSeek = new FileInfo(sourcePath);
        if (fileSeek.Exists)
        {
            di = new DirectoryInfo(destPath);
            // The archive is extracted again only when it is newer than the folder's creation
            // time, or when the folder is missing.
            if (!di.Exists || DateTime.Compare(fileSeek.LastWriteTime, di.CreationTime) > 0)
            {
                if (di.Exists)
                {
                    // The old folder is removed first so no files from an earlier pack stay behind
                    // after extraction.
                    di.Delete(true);
                }

                ZipManager.UnZipFiles(sourcePath, destPath, null, true);
            }
        }
    }	

    /// <summary>
    /// 보이스 팩을 무작위로 선택한다.
    /// </summary>
    public static void InitRandomVoice()
    {
        // Index 1 holds the Random label rather than a folder, so it stands for the first entry.
        int pick = UnityEngine.Random.Range(1, voice_list.Length);
        voicePackFolder = voice_list[pick == 1 ? 0 : pick];
    }

    /// <summary>
    /// 현재 보이스 설정에 맞는 폴더에서 재생할 보이스 파일 경로를 무작위로 고른다.
    /// </summary>
    /// <param name="folderName"></param>
    /// <returns></returns>
    public static string GetVoicePath(string folderName)
    {
        // The voice pack folder is worked out again only when activeForm has changed since the
        // last call; queryPosition caches the last value used.
        if (queryPosition != GlobalData.activeForm)
        {
            // When no voice is set, one is derived: 4 for a female account (IsFemale of childFilter), otherwise 8,
            // plus 1 if the last character code of idPosition is even. For example, a female account with
            // a name ending in 'b' (0x62) gives 5.
            if (GlobalData.activeForm == 0)
            {
                int x;
                if (GlobalData.IsFemale(GlobalData.myAccountInfo.childFilter))
                    x = 4;
                else
                    x = 8;

                if (GlobalData.myAccountInfo.idPosition.Length > 0)
                {
                    char[] c = GlobalData.myAccountInfo.idPosition.ToCharArray();
                    // Indexing the last character is guarded by the length check above, so an
                    // empty idPosition keeps the base value.
                    if ((c[GlobalData.myAccountInfo.idPosition.Length - 1] & 0x1) == 0x0)
                        x = x + 1;
                }

                GlobalData.activeForm = x;
            }

            switch (GlobalData.activeForm)
            {
                case 1:
                    // The random pack is picked again each time the form changes to 1, not on
                    // every call.
                    InitRandomVoice();
                    break;
                case 2:
                    voicePackFolder = voice_list[0];
                    break;
                case 3:
                    voicePackFolder = voice_list[2];
                    break;
                case 4:
                    voicePackFolder = voice_list[3];
                    break;
                case 5:
                    voicePackFolder = voice_list[4];
                    break;
                default:
                    // Ids outside 1 to 5 set a numbered pack folder only when IsUsableItemCode passes;
                    // otherwise voicePackFolder keeps its previous folder.
                    if (PlayHeartManager.IsUsableItemCode(GlobalData.activeForm) == true)
                    {
                        voicePackFolder = GlobalData.activeForm.ToString() + "/";
                    }
                    break;
            }
            queryPosition = GlobalData.activeForm;

        }
        //보이스 미설정 상태라면 NULL 리턴
        if (GlobalData.activeForm == 0)
            return null;

        // The path is built from voiceRootPath, so InitVoice must have found the voice folder first;
        // OpenVoice refuses to run while voiceRootPath is null.
        string part = voiceRootPath + voicePackFolder + folderName;
        List<string> frequency = null;

        DirectoryInfo di = new DirectoryInfo(part);
        if (di.Exists)
        {
            frequency = new List<string>();
            FileInfo[] contents = di.GetFiles();
            for (int i = 0; i < contents.Length; ++i)
            {
                FileInfo temp = contents[i];
                // The last voice played is skipped, so the same line is not heard twice in a row
                // when the folder holds more than one file.
                if (temp.Name != lastVoiceFile)	//마지막으로 출력된 보이스는 제외
                {
                    bool bFind = false;
                    for (int j = 0; j < excludeVoiceNames.Count; ++j)
                    {
                        // This is a substring match, so one excluded name can remove several
                        // files.
                        if (temp.Name.IndexOf(excludeVoiceNames[j]) >= 0)
                        {
                            bFind = true;
                            break;
                        }
                    }
                    if (bFind == false)
                        frequency.Add(temp.Name);
                }
            }

        }
        // Exclusions apply to a single pick only and are cleared even when the folder is missing.
        excludeVoiceNames.Clear();
        if (frequency != null)
        {
            if (frequency.Count > 0)
            {
                // Returns null when the folder is missing or every file was filtered out, and
                // lastVoiceFile then keeps its old value.
                int rndPos = UnityEngine.Random.Range(0, frequency.Count);
                lastVoiceFile = frequency[rndPos];	//무작위 선택
                return @"file://" + part + "/" + lastVoiceFile;
            }
        }
        return null;
    }
    /// <summary>
    /// 보이스 재생
    /// </summary>
    /// <param name="path">보이스 파일 경로</param>
    /// <param name="delayTime">재생 대기 시간(초)</param>
    /// <returns></returns>
    public static IEnumerator PlayVoice(string path, float delayTime)	//보이스 재생
    {
        if (delayTime != 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        // Only starts when the background-voice source is idle, so a voice requested while one is
        // playing is dropped rather than queued.
        if (musicBack_.isPlaying == false)
        {
            WWW www = new WWW(path);

            yield return www;

            musicBack_.clip = www.audioClip;
            musicBack_.volume = 1.0f;
            musicBack_.Play();

            musicBack_.panLevel = 0.0f;

            prevTime_ = Time.time;
            // Sets the next voice window 12 to 14 seconds ahead, since the integer Random.Range(7,
            // 10) returns 7, 8 or 9 and 5 is added.
            haveRightTime = Time.time + (5 + UnityEngine.Random.Range(7, 10));

        }
        // Cleared on every path, including when playback was skipped, so OpenVoice can start a new
        // coroutine afterwards.
        bIsPlayingVoice = false;
    }
    public bool OpenVoice(eVOICE eVoice)
    {
        return OpenVoice(eVoice, 0.5f);
    }
    public bool OpenVoiceRnd(eVOICE eVoice)
    {
        return OpenVoiceRnd(eVoice,20);
    }
    /// <summary>
    /// 마지막 목소리 출력시간 경과여부(range기준)를 먼저 확인한 뒤, 
    /// 랜덤값을 통과하면 목소리를 출력시키며 자연스럽게 연출한다.
    /// </summary>
    public bool OpenVoiceRnd(eVOICE eVoice,int range)
    {
        // Plays when more than range seconds have passed since the last voice, or with a
        // 1-in-range chance. With range 20, a voice heard 5 seconds ago still has a 5% chance.
        if (Time.time - prevTime_ > range || UnityEngine.Random.Range(0, range) == 0)
        {
            return OpenVoice(eVoice);
        }
        return true;
    }
    /// <summary>
    /// 마지막 목소리 출력시간이 경과되었는지(range기준)를 먼저 확인한 뒤, 
    /// 랜덤값을 통과하면 목소리를 출력시키며 자연스럽게 연출한다.
    /// </summary>
    /// <param name="range">출력시간의 경계치</param>
    /// <param name="delayTime">목소리 출력예약 시간</param>
    public bool OpenVoiceRnd(eVOICE eVoice, int range, float delayTime)
    {
        if (Time.time - prevTime_ > range || UnityEngine.Random.Range(0, range) == 0)
        {
            return OpenVoice(eVoice, delayTime);
        }
        return true;
    }
    /// <summary>
    /// 마지막 목소리 출력시간 경과여부를 무시한 상태로, 랜덤값통과에 의해 목소리를 출력시킨다.
    /// </summary>
    public bool OpenVoiceRndom(eVOICE eVoice, int range, float delayTime)
    {
        // This ignores the elapsed-time rule, so only the 1-in-range chance decides.
        if (UnityEngine.Random.Range(0, range) == 0)
        {
            return OpenVoice(eVoice, delayTime);
        }
        return true;
    }
    /// <summary>
    /// 사운드 목소리를 사전 설정된 경로에 맞는 음원을 찾아 
    /// 코루틴 내부에서 사운드를 출력시켜 준다.
    /// </summary>
    /// <param name="delayTime">음원 출력에 앞서 대기시간 설정(초 단위)</param>
    /// <returns></returns>
    public bool OpenVoice(eVOICE eVoice, float delayTime)
    {
        // Only one voice coroutine runs at a time; bIsPlayingVoice is set before it starts and
        // cleared at its end.
        if (voiceRootPath == null || bIsPlayingVoice == true)	//목소리 설정미지정 또는 재생 진행중일때 리턴
        {
            return false;
        }

        // The enum value indexes idPosition directly, so every eVOICE value must stay within 0 to
        // 28.
        string path = GetVoicePath(idPosition[(int)eVoice]);
        if (path != null)
        {
            bIsPlayingVoice = true;
            StartCoroutine(PlayVoice(path, delayTime));
            return true;
        }
        return false;

    }
    /// <summary>
    /// 지정된 경로에 있는 사운드 파일을 재생한다.
    /// </summary>
    /// <param name="path">사운드 파일 경로</param>
    /// <returns></returns>
    public bool OpenVoice(string path)
    {
        // Unlike the enum overload, this does not check bIsPlayingVoice and stops any current
        // voice so the requested file always plays.
        bIsPlayingVoice = true;
        if (musicBack_.isPlaying == true)
        {
            musicBack_.Stop();	//재생중인 음 중지
        }
        StartCoroutine(PlayVoice(path, 0.5f));
        return true;
    }


    /// <summary>
    /// 보이스 아이템을 설정한다. 설치가 필요한 팩은 폴더가 있을 때만 설정한다.
    /// </summary>
    public static bool SetVoiceItem(int itemId)
    {
        // Ids that IsUsableItemCode rejects need no installed folder and are accepted directly. The others
        // are accepted only when their folder exists.
        if (PlayHeartManager.IsUsableItemCode(itemId) == false)
        {
            GlobalData.activeForm = itemId;
            return true;
        }

        string path = GlobalData.rootDataPath + childFilter + itemId;
        DirectoryInfo di = new DirectoryInfo(path);
        if (di.Exists)
        {
            GlobalData.activeForm = itemId;
            return true;
        }
        return false;

    }

    public static bool SetupVoicePack(int vItem, ShortTimeMessage sm, NetLoadScript nls, NetLoadScript.funcCompleted func)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            string fromFile = voiceUrl[0].Replace(@".unity3d", vItem.ToString());
            string toFile = voiceUrl[2].Replace(@".unity3d", vItem.ToString());
            
            nls.Net_Download(fromFile, toFile, @".unity3d", func);
            return true;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (SOLMEVIAAndroidPluginManager.Instance().IsEnoughExteranlStorage(60))	//60MB
            {
                string fromFile = voiceUrl[1].Replace(@".unity3d", vItem.ToString());
                string toFile = voiceUrl[2].Replace(@".unity3d", vItem.ToString());

                nls.Net_Download(fromFile, toFile, @".unity3d", func);
                return true;
            }
        }

        sm.OpenShortTimePopup("msg.systemPopup.lackOFExternalStorage.title", "msg.systemPopup.lackOFExternalStorage.desc", null, null, null);
        sm.SetPopupBack(ShortTimeMessage.eMSGBACK.MSG12);
        return false;
    }
    public bool CompletedVoicePack(bool sucess, int vItem, ShortTimeMessage sm)
    {
        if (sucess == true)
        {
            // Switches to the pack only if its folder exists. Then it stops any voice, plays a
            // sample from the new pack and saves the option.
            if (SetVoiceItem(vItem))
            {
                musicBack_.Stop();
                Instance.OpenVoice(eVOICE.pointOnDown);
                Option.SaveGenericOption();
                return true;
            }
        }

        sm.OpenShortTimePopup("msg.systemPopup.voiceCheckFail.title", "msg.systemPopup.lackOFExternalStorage.desc", null, null, null);
        sm.SetPopupBack(ShortTimeMessage.eMSGBACK.MSG14);
        return false;
    }
    public string GetVoiceHash(int vItem)	//다운로드한 보이스 팩의 해시값을 확인
    {
        string fromFile = GlobalData.rootDataPath + voiceUrl[0].Replace(@".unity3d", vItem.ToString());

        FileInfo fileSeek = new FileInfo(fromFile);
        if (fileSeek.Exists)
        {

            return FileHashUtil.ComputeSHA1Hash(fromFile);
            
        }
        return null;
    }
    public bool isVoiceDirectory(int vItem)
    {
        string path = GlobalData.rootDataPath + childFilter + vItem;
        DirectoryInfo fileSeek = new DirectoryInfo(path);
        return fileSeek.Exists;
    }
    public bool UninstallVoicePack(int vItem)
    {
        string path = GlobalData.rootDataPath + voiceUrl[1].Replace(@".unity3d", vItem.ToString());
        // Both the downloaded file and the pack's installed folder are removed.
        string pathDir = GlobalData.rootDataPath + childFilter + vItem;

        FileInfo fileSeek = new FileInfo(path);
        if (fileSeek.Exists)
        {		
            fileSeek.Delete();	
        }
        DirectoryInfo di = new DirectoryInfo(pathDir);
        if (di.Exists)
        {
            di.Delete(true);
        }

        return true;
    }

    /// <summary>
    /// 아이템의 샘플 보이스를 폴더 내 순서대로 재생한다.
    /// </summary>
    /// <param name="itemId">보이스 아이템 id</param>
    public static int OpenSampleVoice(int itemId)
    {
        string path = GlobalData.rootDataPath + childFilter + itemId + ".mp3";
        string dirPath = GlobalData.rootDataPath + childFilter + itemId + "/";

        // The file list is read again only when a different item is chosen, and the play position
        // then restarts at 0.
        if (nextContainer != dirPath)
        {
            DirectoryInfo di = new DirectoryInfo(dirPath);
            if (di.Exists)
            {
                soundInstance = new List<string>();

                FileInfo temp;
                FileInfo[] contents = di.GetFiles();
                for (int i = 0; i < contents.Length; ++i)
                {
                    temp = contents[i];
                    soundInstance.Add(temp.Name);
            
                }
                nextContainer = dirPath;
            }
            else
            {
                //해당 폴더 없음
                nextContainer = null;
            }
            nextRelease = 0;
        }

        // Falls back to the single item-named mp3 next to the folder when the folder is missing or
        // empty.
        if (nextContainer == null || soundInstance.Count == 0)//해당폴더 내에 효과음 없음 or 해당폴더 없음
        {
            OpenSampleVoice(path);
            return 0;
        }

        if (nextRelease >= soundInstance.Count)
        {
            nextRelease = 0;
        }
        // Files play in folder order and wrap around. The return value is the 1-based position
        // just played, 0 for the fallback file and -1 when playback was refused.
        if (OpenSampleVoice(dirPath + soundInstance[nextRelease]) == true)
        {
            ++nextRelease;
            return nextRelease;
        }

        return -1;
       
    }

    /// <summary>
    /// 지정된 파일의 목소리 효과음 재생
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static bool OpenSampleVoice(string filePath)
    {
        // A 3-second cooldown between samples; calls inside it return false without playing.
        if (Time.time < effectiveTime)
        {	
            return false;
        }

        FileInfo fileSeek = new FileInfo(filePath);
        if (fileSeek.Exists)
        {
            if (Instance != null)
            {
                // The same file is not restarted while it is still playing, but a different file
                // replaces it.
                if (lastWindow != filePath || musicBack_.isPlaying == false)
                {
                    lastWindow = filePath;
                    Instance.OpenVoice(@"file://" + filePath);
                    effectiveTime = Time.time + 3f;

                    return true;
                }
            }

             
        }
        return false;
    }
    /// <summary>
    /// 보이스 폴더의 하위 폴더마다 파일명을 순번으로 변경한다.
    /// </summary>
    /// <param name="di"></param>
    /// <returns></returns>
    public static bool RenameFileNames(DirectoryInfo di)
    {
        DirectoryInfo[] contents = di.GetDirectories();
  
        for (int i = 0; i < contents.Length; ++i)
        {
            DirectoryInfo temp = contents[i];
            RenameDirectoryFiles(temp);
     
        }

        return true;
    }

    public static bool RenameDirectoryFiles(DirectoryInfo di)
    {
        List<string> uiInstance = new List<string>();
        new List<string>();

        string dirName = di.Name;

        XmlDocument doc = new XmlDocument();
        XmlDeclaration xmldecl;
        xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
        XmlElement root = doc.DocumentElement;
        XmlNode docNode = doc;
        docNode.InsertBefore(xmldecl, root);
        XmlNode node = doc.CreateElement(string.Empty, "documentNode", string.Empty);//document를 따로 만들어준다
        XmlNode docNode2 = doc;
        docNode2.AppendChild(node);
        // The counter is shared across every subfolder, so names stay unique within the tree. For
        // example, a pack "7" with three files gives 7_00, 7_01 and 7_02.
        int count = 0;
        if (di.Exists)
        {

            uiInstance.Add(di.FullName);
            // The list grows while it is being iterated, which walks all subfolders breadth-first
            // without recursion.
            for (int ii = 0; ii < uiInstance.Count; ++ii)
            {
                di = new DirectoryInfo(uiInstance[ii]);
                DirectoryInfo[] contents2 = di.GetDirectories();
                for (int i = 0; i < contents2.Length; ++i)
                {
                    DirectoryInfo temp22 = contents2[i];
                    uiInstance.Add(temp22.FullName);
                }
                FileInfo[] contents = di.GetFiles();
                for (int i = 0; i < contents.Length; ++i)
                {
                    FileInfo temp = contents[i];
                    // ogg 파일은 .ogg로, 그 외는 .mp3로 이름을 바꾼다.
                    string find;
                    if (temp.Name.IndexOf(".Vogg") >= 0 || temp.Name.IndexOf(".ogg") >= 0) 
                    {
                        find = count.ToString("00") + ".ogg";
                    }
                    else
                    {
                        find = count.ToString("00") + ".mp3";
                    }
                    // Copy followed by delete acts as a rename. A file is left as it is when the
                    // target name already exists.
                    string target = di.FullName + "/" + dirName + "_" + find;
                    if (File.Exists(target) == false)
                    {
                        temp.CopyTo(target);
                        temp.Delete();
                    }
                    ++count;
                }

            }
        }

        return true;
    }

    /// <summary>
    /// 폴더내 파일명 수집
    /// </summary>
    public static bool SearchFilesHash(string folderName)
    {
        List<string> uiInstance = new List<string>();
        new List<string>();

        XmlDocument doc = new XmlDocument();
        XmlDeclaration xmldecl;
        xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
        XmlElement root = doc.DocumentElement;
        XmlNode docNode = doc;
        docNode.InsertBefore(xmldecl, root);
        XmlNode node = doc.CreateElement(string.Empty, "documentNode", string.Empty);//document를 따로 만들어준다
        XmlNode docNode2 = doc;
        docNode2.AppendChild(node);
        int count = 0;
        DirectoryInfo di = new DirectoryInfo(folderName);
        if (di.Exists)
        {

            uiInstance.Add(di.FullName);
            for (int ii = 0; ii < uiInstance.Count; ++ii)
            {
                di = new DirectoryInfo(uiInstance[ii]);
                DirectoryInfo[] contents2 = di.GetDirectories();
                for (int i = 0; i < contents2.Length; ++i)
                {
                    DirectoryInfo temp22 = contents2[i];
                    uiInstance.Add(temp22.FullName);
                }
                FileInfo[] contents = di.GetFiles();
                for (int i = 0; i < contents.Length; ++i)
                {
                    FileInfo temp = contents[i];
                    // ogg 파일은 .ogg로, 그 외는 .mp3로 이름을 바꾼다.
                    string find;
                    if (temp.Name.IndexOf(".Vogg") >= 0) 
                    {
                        find = count.ToString("00") + ".ogg";
                    }
                    else
                    {
                        find = count.ToString("00") + ".mp3";
                    }

                    // Files are renamed to bare two-digit numbers with no folder prefix, and the
                    // counter runs across subfolders.
                    temp.CopyTo(di.FullName + "/" + find);
                    temp.Delete();

                    ++count;
                }

            }
        }
        // Only the declaration and an empty documentNode element are written, because no hash
        // entries are added to the document.
        File.WriteAllText(folderName + "/hashvalues.xml", doc.InnerXml);

        return true;
    }
    void Update()
    {
        UpdateSound();
    }

    public static void PlayBgm()
    {
        // auxiliveBGM true means music is enabled; false unloads all sound assets.
        bool bStoped = GlobalData.myAccountInfo.optionA;
        if (bStoped == false)
        {
            StopAssetBGM();
        }
        else
        {
            InitAssetBGM();
        }
    }

    public static void ContBgm()
    {
        bool bStoped = GlobalData.myAccountInfo.optionA;
        if (bStoped == false)
        {
            StopAssetBGM();
        }
        else
        {
            ContAssetBGM();
        }
    }


    public static void InitAssetBGM()
    {
        InitAssetBGM(3);
    }
    public static  void InitAssetBGM(float fDelayTime)
    {
        // The playlist file is read only on the first call; later calls reuse
        // GlobalData.musicList.
        if (bIsPlayingBGtMusic_ == false)
        {
            LoadMusicPlayList();
            bIsPlayingBGtMusic_ = true;
        }
     
        // Nothing starts while sensor.childLock is set.
        if(sensor.isLoadingBundle == true)
            return;

        if (GlobalData.musicList.Count > 0)
        {    
                int count = 0;
                // A new track is picked only when no stream is active or the current one has
                // stopped.
                if (bNowPlaySoundStream == false || sensor.audioSource.isPlaying == false)
                {
                    if (GlobalData.nowMusicIndex < 0)
                    {
                        sensor.Stop();
                        GlobalData.nowMusicIndex = 0;
                    }

                    if (sensor.audioSource.isPlaying)
                    {
                        sensor.Stop();
                    }

                    attached = null;
                    //재생리스트 전체를 한번씩 돌면서 실행되지않으면 세트내 모든곡 미실행
                    while (GlobalData.musicList.Count > count)
                    {
                        if (GlobalData.nowMusicIndex >= GlobalData.musicList.Count)//현재 index가 리스트 사이즈를 벗어난 경우 초기화
                        {
                            GlobalData.nowMusicIndex = 0;
                        }

                        // The post-increment leaves the index on the following track, so the next
                        // call continues the playlist.
                        string targetFile = GlobalData.musicList[GlobalData.nowMusicIndex++];

                        if (PlayMusicAsset(targetFile, fDelayTime))
                        {
                            GlobalData.damageTime = Time.time;
                            // Marks that loading has started; UpdateSound finishes the setup once
                            // sensor.flm reports the clip is ready.
                            bMusicLoading = true;

                            break;//플레이 성공시 빠져나감
                        }
                        count += 1;
                        if (GlobalData.musicList.Count <= count)//음악이 로딩이 안되서 끝까지 갔을때 빠져 나감
                        {
                            bNowPlaySoundStream = false;
                            return;
                        }
                    }

                    bNowPlaySoundStream = true;
                }
            
        }
        else
        {
            bNowPlaySoundStream = false;
            // With an empty playlist the default clip loops at notMusicLV, but only if nothing is
            // already playing.
            if (sensor.audioSource.isPlaying == false)
            {
                if (GlobalData.backgroundMusic_ != null)
                {
                    sensor.audioSource.clip = GlobalData.backgroundMusic_;
                    sensor.timeSetAndPlay(0.0f, GlobalData.notMusicLV);
                    sensor.audioSource.loop = true;
                }
            }
        }
    }

    /// <summary>
    /// 일시 정지로 멈춘 음악을 멈춘 위치부터 다시 재생한다. 불가능하면 처음부터 재생한다.
    /// </summary>
    public static void ContAssetBGM()
    {
        if (currentMusicName != null)
        {
            if (currentMusicName.Length > 0) 
            {
                if (musicPlayTime > 0)
                {
                    // currentVolume is set to the saved position rather than 1.0, so
                    // PlayMusicAsset does not unload all assets before resuming.
                    currentVolume = musicPlayTime;
                    if (PlayMusicAsset(currentMusicName, 0.0f))
                    {
                        GlobalData.damageTime = Time.time;
                        bMusicLoading = true;
                        bNowPlaySoundStream = true;

                        sensor.audioSource.loop = false;
                        // Playback is sought to the saved position so the track resumes where it
                        // was paused. Any failure falls through to a fresh start.
                        sensor.audioSource.time = musicPlayTime;
                        sensor.audioSource.Play();
                        return;
                    }
                }
           }
           
        }    
        InitAssetBGM();
    }
    

    public static void StopAssetBGM()
    {
        bNowPlaySoundStream = false;
        sensor.Stop();
        sensor.UnloadAllSoundAsset();
        sensor.clipReady = false;
    }
    /// <summary>
    /// Keeps loaded assets, unlike StopAssetBGM, so ContAssetBGM can resume the same track.
    /// </summary>
    public static void PasueAssetBGM()
    {
        bNowPlaySoundStream = false;
        sensor.Stop();
        sensor.clipReady = false;
    }

    void UpdateSound()
    {
        if (bNowPlaySoundStream == false)
        {
            return;
        }

        // Streaming stops when the clip was lost or replaced by something else, such as the
        // default loop.
        if ((bMusicLoading == false && sensor.audioSource.clip == null) ||
            (attached != null && attached != sensor.audioSource.clip))
        {
            bNowPlaySoundStream = false;
            attached = null;
            return;
        }

        if (bMusicLoading == true)
        {
            // Volume, loop and the attached clip are set only after the asset reports flm,
            // because they apply to the newly loaded clip.
            if (sensor.clipReady == true)
            {
                sensor.audioSource.volume = GlobalData.notMusicLV;
                bMusicLoading = false;
                sensor.audioSource.loop = false;
                attached = sensor.audioSource.clip;
                currentVolume = 1.0f;
            }
        }
        else if (Time.time > GlobalData.damageTime)
        {
            if (sensor.audioSource.isPlaying == false)//재생이 끝나면 다음 곡 재생
            {
                float songLength = sensor.length();
                // Advances when the last known position was within 10 seconds of the end, or when
                // more than the song's length has passed since it started. For example, with a
                // 180-second song last seen at 175 seconds, the next track starts.
                if (musicPlayTime > songLength - 10 || GlobalData.damageTime + songLength < Time.time)
                {
                    InitAssetBGM();
                }
            }
            else
            {
                // The position is recorded on every frame so that pausing can resume from it.
                musicPlayTime = sensor.audioSource.time;	//플레이중인 음악이 플레이된 시간
            }
        }
    }

    // 경로에 존재하는 사운드를 플레이가능한 음원으로 등록후 재생
    static bool PlayMusicAsset(string strPath, float fDelayTime)
    {
        // Playlist entries are stored without the .mp3 extension, and the sensor receives only the
        // file name after the last slash.
        string path = GlobalData.gongAn + strPath + ".mp3";
        FileInfo fileSeek = new FileInfo(path);
        if (fileSeek.Exists)
        {
            if (GlobalData.someEffect)
            {
                // A delay above 0.01 seconds uses the delayed start, which neither unloads assets
                // nor clears flm here; StartSoundAsset2 does both itself.
                if (fDelayTime > 0.01f)
                {

                    sensor.StartSoundAsset2(path.Substring(path.LastIndexOf(@"/")+1), fDelayTime);
                }
                else
                {
                    // Assets are unloaded only after a track has fully loaded, which UpdateSound
                    // marks with currentVolume 1.0.
                    if (currentVolume == 1.0f)
                    {
                        sensor.UnloadAllSoundAsset();
                    }
                    sensor.clipReady = false;
                    sensor.StartSoundAsset(path.Substring(path.LastIndexOf(@"/") + 1));
                }
            }
            else
            {
                if (currentVolume == 1.0f)
                {
                    sensor.UnloadAllSoundAsset();
                }
                sensor.clipReady = false;

                sensor.StartSoundAsset(path.Substring(path.LastIndexOf(@"/") + 1));
            }

            currentMusicName = strPath;
            nameEnabled = strPath;
            
            return true;
        }
        return false;
    }
    // 플레이리스트의 저장/로드
    public static void SaveMusicPlayList()
    {
        string path = GlobalData.rootDataPath + pathInstance;
        GlobalData.WriteLines(path, GlobalData.musicList);
    }

    public static bool LoadMusicPlayList()
    {
        string path = GlobalData.rootDataPath + pathInstance;
        List<string> musicList = GlobalData.ReadLines(path);
        // A null list leaves the current playlist unchanged.
        if (musicList != null)
        {
            GlobalData.musicList = musicList;
            return true;
        }
            

        return false;
    }
}
