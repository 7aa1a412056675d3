/*
 * Runs a loading scene that checks a version file, fetches a hash table from the asset-bundle
 * server, downloads or verifies each listed file, and then moves to the Main1 scene. Awake and
 * Start build the paths. They either jump straight to Main1 when a local hash file already exists,
 * or run the version check; on Android that check waits for the storage plugin's reply. Update
 * then runs a phase switch alongside two per-frame pollers. HashUpdate drives the hash-table
 * loader, and AssetBundleUpdate walks one FileDownLoader per table entry through check, download
 * and validation, with at most leftCounter transfers in flight. The percentage and the staged
 * status messages are rebuilt each frame from shared counters and the loaders' own progress, and
 * the scene changes once the hash loader and every remaining entry report no further checking.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Loaders get their downProgress from this.GetComponent&lt;DownProgress&gt;(), so this component
/// is the one they report back to.
/// </summary>
public class DownProgress : MonoBehaviour
{
    /// <summary>
    /// This class moves CREATE to CheckExtMemory (through CheckVerInfo), CheckExtMemory to
    /// HashLOAD, HashLOAD to CheckASLoad, and CheckAssetBundle and NEXTScene to End. It never
    /// assigns HashDOWNLoad or CheckAssetBundle itself, so those arrive only through the public
    /// phase field.
    /// </summary>
    public enum SCENE_PHASE
    {
        CREATE = 0,
        HashDOWNLoad,
        CheckExtMemory,
        HashLOAD,
        CheckASLoad,
        CheckAssetBundle,
        NEXTScene,
        End
    }

    // 次のシーンへ移行するか
    public bool bNextScene;

    // ハッシュファイルのダウンロード
    FileDownLoader hash_Down = new FileDownLoader();
    FileDownLoader hash_File = new FileDownLoader();
    /// <summary>
    /// One loader per file in the hash table, filled in HashUpdate. AssetBundleUpdate removes each
    /// entry once its file validates, so Count is the number still pending, not the total.
    /// </summary>
    private List<FileDownLoader> assetBundleObj = new List<FileDownLoader>();

    /// <summary>
    /// Per-platform local AssetBundles folder with a trailing slash, set in Awake; on platforms
    /// other than desktop, Android and iOS it stays empty.
    /// </summary>
    public string localPath = string.Empty;
    /// <summary>
    /// Asset-bundle URL root plus Data.hashFileName; HashUpdate appends each file name to it to
    /// form the download URLs.
    /// </summary>
    public string serverPath;

    // ダウンロード対象の総数
    private int totalCounter = 0;
    // ダウンロード完了した数
    private int downFinishedCounter = 0;

    //進行度(%)
    public float progressPer;

    //描画
    private UILabel progress_Text;

    //ダウンロード中の数
    private int restCounter = 0;
    //同時ダウンロード数
    private int leftCounter = 3;

    //進行状況の表示文字列
    public string progressMessage = string.Empty;

    /// <summary>
    /// Supplies the status label written by UpdateMessage and shows the update image once the hash
    /// table has loaded; it is not assigned in this class, so it must be set before those calls.
    /// </summary>
    public ImageProcessor ImageProc;

    /// <summary>
    /// Text appended to status messages while checkMsg is still 0; CheckVerInfo sets it on first
    /// launch.
    /// </summary>
    public string checkRecord;

    public SCENE_PHASE phase = SCENE_PHASE.CREATE;
    
    /// <summary>
    /// Reads the local and server version files and later saves the server one; it also carries the
    /// asset-bundle URL root in queryInstance.
    /// </summary>
    FileDownLoader verInfo = new FileDownLoader();

    private bool isNextReady = false;

    public string nextQuery;

    /// <summary>
    /// Only recvIsExtMomory sets this, so unless a positive storage reply arrives,
    /// CheckExtMemoryWarning shows its confirmation dialog before downloading.
    /// </summary>
    private bool isWriteExternalMemory = false;

    public ShortTimeMessage stMessage;

    private float _btnWaitTime = 0.0f;   // 次にボタンを押せる時間.

    /// <summary>
    /// Scene load started by CompletedNextScene.
    /// </summary>
    AsyncOperation async;
    /// <summary>
    /// Stage of the status-message sequence, from 0 to 4. AssetBundleUpdate and GetProgress each
    /// show a stage's message once and then advance it, and UpdateMessage appends checkRecord only
    /// while this is 0.
    /// </summary>
    public int checkMsg;

    // ダウンロード中のファイルの進行度の合計
    private float progressSum;

    /// <summary>
    /// Time after which Update next checks whether the title vocal is still playing; each check
    /// pushes it one second ahead.
    /// </summary>
    float nextMusicPlayTime = 0.0f;
    /// <summary>
    /// Awake this instance.
    /// </summary>
	void Awake()
    {
        //--暗黙的にサーバーのパスを作る--
        GlobalData.LoadBeginInfo();
        // Asset-bundle URL root; the server paths for the hash table and for every bundle are
        // built from it.
        string root = GlobalData.CreateUrl("assetbundle");
        // The version loader and the hash loader share this same component as their downProgress.
        verInfo.downProgress = this.GetComponent<DownProgress>();
        hash_Down.downProgress = verInfo.downProgress;
        verInfo.queryInstance = root;
        serverPath = root + Data.hashFileName;

        // When a local hash file already exists, this sets bNextScene and loads Main1 at once, so
        // Update never polls downloads; the rest of Awake still runs.
        HashPass();

        // The hash-table URL is the root, Data.hashFileName and Data.getHashName() joined without
        // separators.
        hash_Down.Set_ServerPath(serverPath + Data.getHashName());

        //各プラットフォームごとのパスを取得
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            localPath = Application.dataPath + "/AssetBundles/";
            hash_Down.Set_LocalPath(localPath + Data.getHashName());
        }
        else if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            localPath = Application.persistentDataPath + "/AssetBundles/";
            hash_Down.Set_LocalPath(localPath + Data.getHashName());
        }

        // Creates a StrBox instance from Resources under a fixed name, without looking for an
        // existing one.
        GameObject prefa = Resources.Load("StrBox") as GameObject;
        prefa = GameObject.Instantiate(prefa) as GameObject;
        prefa.name = "StrBox";

        // ボーカル.
        GlobalMusicManager.sensor.audioSource.clip = Resources.Load("GameSounds/Vocal_Title_Logo", typeof(AudioClip)) as AudioClip;
        // Loop is off, but Update restarts the clip whenever it has stopped, checking once a
        // second, so it repeats with a gap of up to a second.
        GlobalMusicManager.sensor.audioSource.Play();
        GlobalMusicManager.sensor.audioSource.loop = false;
        GlobalMusicManager.sensor.audioSource.volume = 1;

		// Found by name in the scene; every popup in this class goes through it, so the scene must
		// contain a ShortTimeMessage object.
		stMessage = GameObject.Find("ShortTimeMessage").GetComponent<ShortTimeMessage>();
    }

    void OnEnable(){
        // The Android storage reply arrives through this event; subscribing in OnEnable puts the
        // handler in place before Start sends the request.
        SOLMEVIAAndroidPluginManager.androidWriteExternalMemoryPlay += recvIsExtMomory;
        
    }

    void OnDisable(){
        SOLMEVIAAndroidPluginManager.androidWriteExternalMemoryPlay -= recvIsExtMomory;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // On Android the version check waits for the reply handled in recvIsExtMomory, and
        // AutoDeleteDownFiles is not called on this path.
        if(Application.platform == RuntimePlatform.Android)
        {
            //--Androidで動かしたとき--
            // Androidプラグインに聞いて確認する. そのあとすぐにCheckVerInfoに飛ぶ.
            SOLMEVIAAndroidPluginManager.Instance().IsEnoughExternalStoragePlay();
        }
        else
        {
            // Other platforms run the version check at once and then prune old downloaded files.
            CheckVerInfo();

            AutoDeleteDownFiles();
        }
    }

    // 返答がきたら呼ばれるファンクション.
    void recvIsExtMomory(string msg){
        // The reply "true" means enough storage, which sets isWriteExternalMemory and so skips
        // the warning dialog in CheckExtMemoryWarning; any other reply leads to it.
        bool result = msg.Equals("true");

        // bool型代入.
        if (result) {
            isWriteExternalMemory = true;
        } else {
            isWriteExternalMemory = false;
        }

        // The version check runs after the reply, whatever the answer was.
        CheckVerInfo();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // -- nextMusicPlayTime秒間ごとに再生中かどうかチェック --
        if (nextMusicPlayTime < Time.time) {
            //--次の音楽を再生しなければならへんかったら再生するようにして--
            if (!GlobalMusicManager.sensor.isPlay()) {
                GlobalMusicManager.sensor.audioSource.Play();
            }
            nextMusicPlayTime = Time.time + 1.0f;
        }

        // Phase actions run before the download pollers below, so a phase set later in this method
        // takes effect on the next frame.
        switch (phase) {
        case SCENE_PHASE.CREATE:
            break;
        case SCENE_PHASE.HashDOWNLoad:
            //--単純にハッシュをダウンロードするフェイズに--
            break;
        case SCENE_PHASE.CheckExtMemory:
            // Called every frame in this phase; the isPopup guard inside keeps the dialog from
            // opening twice.
            CheckExtMemoryWarning();
            break;
        case SCENE_PHASE.HashLOAD:
            // Starts the hash-table download; switching to CheckASLoad right away keeps it from
            // starting again next frame.
            DownLoadHashTable();
            phase = SCENE_PHASE.CheckASLoad;
            break;
        case SCENE_PHASE.CheckASLoad:
            break;
        case SCENE_PHASE.CheckAssetBundle:
            // Saves the server version file and ends the phase machine.
            SaveVerInfo();
            phase = SCENE_PHASE.End;
            break;
        case SCENE_PHASE.NEXTScene:
            bNextScene = true;
            // Lowers the 101 set by the completion check back to 100 before the scene load starts.
            progressPer = 100f;
            gsResources.UpdateDicLabelInfo(gsResources.curLanguage, false);
            GlobalData.ResultTextLoad.UpdateDicLabelInfo();
            StartCoroutine(CompletedNextScene());
            phase = SCENE_PHASE.End;
            break;
        case SCENE_PHASE.End:
            break;
        }

        // Download polling stops once bNextScene is set, either by HashPass or by the completion
        // check below.
        if (!bNextScene) {
            HashUpdate();
            AssetBundleUpdate();
            // Finished entries are removed from assetBundleObj, so an empty list passes
            // DownLoadingEndCheck. The hash-loader test stops that from firing before the table
            // has loaded and filled the list.
            if (DownLoadingEndCheck() && hash_Down.IsNomoreCheck()) {   //画面の掃き出し判定
                phase = SCENE_PHASE.NEXTScene;
                // 101 marks completion; the NEXTScene case sets it back to 100 on the next frame.
                progressPer = 101f;
                GlobalData.Log("DownProgress nextQuery");
                bNextScene = true;
            } else {
                // Nothing is shown until at least one file has finished.
                if (totalCounter != 0 && downFinishedCounter != 0) {
                    // Adds completed files to the fractional progress of files in flight. Example:
                    // 10 files, 4 done and progressSum 0.5 give 100 * (0.4 + 0.05) = 45, and the
                    // int cast truncates fractions. progressSum here is the value left by the
                    // previous frame, since GetProgress is called after this line.
                    progressPer = 100f * ((float)downFinishedCounter / (float)totalCounter + progressSum / totalCounter);
                    progressPer = (int)progressPer;
                    progressMessage = GetProgress();
                    // GetProgress returns null when some loader reports progress -1.
                    if (progressMessage == null)
                    {
                        //--通信エラーを連打で叩いても、連打不可用の時間が設定されているので--
                        //--一回しか表示させないようにする.--
                        if ( !stMessage.isPopup() )
                        {
                            stMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_msg_E000021), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_button_Exit), true);
                        }
                    }
                }
            }

        }

        // ボタン連打ガード用
        if (Input.GetKeyDown(KeyCode.Escape) ) {
            // Escape is ignored for 0.2 seconds after each accepted press. An accepted press opens
            // the quit confirmation or, if a popup is already open, closes it.
            if (_btnWaitTime < Time.time) {
                _btnWaitTime = Time.time + 0.2f;
                if ( !stMessage.isPopup() ) {
                    // The popup receives this gameObject and the handler's name as a string, so
                    // renaming BtnProc_Update means changing the string too.
                    stMessage.OpenShortTimePopup(
                        GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_次に切替),
                        GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_button_End),
                        GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_button_Cancel), 
                        this.gameObject,
                        "BtnProc_Update");
                    stMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.KEEP);
                    // ポップアップアニメーションを切る.
                    stMessage.popup.root.GetComponent<Animation>().enabled = false;
                } else {
                    stMessage.Close_Popup();
                }
            }
        }
    }


    /// <summary>
    /// Handles the Escape confirmation: the button named dialog_ok quits the app, and any other
    /// button only closes the popup.
    /// </summary>
    void BtnProc_Update( GameObject obj ){
        // 押せたら関数呼んで消す感じに.
        stMessage.Close_Popup();

        if (obj.name == "dialog_ok") {
            Application.Quit();
        }
    }

    /// <summary>
    /// Shows the same network-error popup as Update, but without first checking whether a popup is
    /// open.
    /// </summary>
    public void FailedNetMessage()
    {
			stMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_msg_E000021), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_button_Exit), true);
    }
    /// <summary>
    /// 完了後次のScene移行へのコルーチン
    /// </summary>
    /// <returns>The next scene.</returns>
    IEnumerator CompletedNextScene()
    {

        //次のシーン用のObjectを呼んでおく.
        GameObject lastObject = GameObject.Find("Last_Orange");
        // Reuses an existing Last_Orange found by name, so a second copy is not created.
        if (lastObject == null) {
            lastObject = Resources.Load("Last_Orange") as GameObject;
            GameObject temp = GameObject.Instantiate(lastObject) as GameObject;
            temp.name = "Last_Orange";
        }

        GlobalMusicManager.SetupNarrator();
        yield return new WaitForSeconds(0.5f);

        // Main1 loads asynchronously after narrator setup and a half-second pause.
        async = Application.LoadLevelAsync("Main1");

        GlobalData.Log("[Local HashTableLoad]");
        yield return async;
    }

    /// <summary>
    /// ハッシュファイルのアップデート
    /// </summary>
    void HashUpdate()
    {
        // Only NEED_CHECKING and DOWNLOAD_FINISHED act here; any other state of the hash loader
        // does nothing.
        switch (hash_Down.GetFileState()) {
        case eFILE_STATE.IDLE:
            //ローカルファイルチェック後
            break;
        case eFILE_STATE.NEED_CHECKING:
            //画面に表示を出して、
            UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_通信));

            // Marked as downloading before the coroutine starts, so the next frame does not start
            // a second download.
            hash_Down.Set_DownLoading();
            StartCoroutine(hash_Down.ServerFileDownload(hash_Down.Get_ServerPath(), hash_Down.Get_LocalPath()));
            break;
        case eFILE_STATE.DOWNLOAD_FINISHED:
            UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_情報_取得));
            // Fills FileHashUtil's tables: nameEnabled drives the list built below, and
            // LocalFileCheck uses fileHashTable.
            FileHashUtil.LoadHashTable();//ハッシュテーブルの読み込み
            // Marking the hash loader done lets AssetBundleUpdate start on its next call and makes
            // HashUpdate ignore the loader from then on.
            hash_Down.Set_NomoreCheck();

            //アセットバンドルのハッシュ値生成開始↓
            foreach (KeyValuePair<string, string> pair in FileHashUtil.nameEnabled) {
                // The key is the file name used for both the URL and the local path; the value
                // goes into dataCount, which GetProgress shows as the display name.
                string fileName = pair.Key;
                FileDownLoader fd = new FileDownLoader();
                fd.Set_NeedCheck();
                fd.Set_ServerPath(serverPath + fileName);
                fd.Set_LocalPath(localPath + fileName);
                fd.dataCount = pair.Value;
                GlobalData.Log("\n" + fd.Get_LocalPath());
                GlobalData.Log("\n" + fd.Get_ServerPath());
                fd.downProgress = this.GetComponent<DownProgress>();
                assetBundleObj.Add(fd);
            }
            hash_Down.Set_NomoreCheck();
            // Fixed total for the percentage; assetBundleObj shrinks as files finish, but
            // totalCounter stays the same.
            totalCounter = assetBundleObj.Count;
            GlobalData.Log("CCounter is " + assetBundleObj.Count);

            //確認項目が葬られているか
            for (int i = 0; i < assetBundleObj.Count; i++) {
                GlobalData.Log("LocalPath " + i + ", counter is " + assetBundleObj[i].dataCount);
            }
            UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_ローカル_比較));
            ImageProc.ShowUpdateImage();
            break;
        }
    }

    /// <summary>
    /// アセットバンドルのアップデート
    /// </summary>
    void AssetBundleUpdate()
    {
        // Waits until the hash table has loaded and the list has been built.
        if (hash_Down.IsNomoreCheck()) {
            if (checkMsg == 0) {
                UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_情報_再ロード) + "\n");
                checkMsg = 1;
            }
            int nCount = assetBundleObj.Count;

            // Acts on at most one entry per frame, because every handled state returns, while
            // entries in other states, such as those already downloading, are passed over.
            // Example: with three transfers running, the next NEED_CHECKING entry returns here
            // until a finished entry lowers restCounter.
            for (int i = 0; i < nCount; i++) {
                ShowDownState(assetBundleObj[i].dataCount);
                switch (assetBundleObj[i].GetFileState()) {
                case eFILE_STATE.IDLE:
                    // Decides whether the entry needs downloading; the resulting state is handled
                    // on a later frame.
                    LocalFileExistCheck(assetBundleObj[i], assetBundleObj[i].Get_LocalPath(), assetBundleObj[i].Get_ServerPath());

                    return;
                case eFILE_STATE.NEED_CHECKING:
                    if (checkMsg == 1) {
                        UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_情報_読込) + "\n");
                        checkMsg = 2;
                    }
                    if (restCounter < leftCounter) {
                        //画面更新

                        if (checkMsg == 2) {
                            UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_数量_未満) + "\n");
                            checkMsg = 3;
                        }
                        //もし待機分が同時ダウンロード値未満だったら↓
                        assetBundleObj[i].Set_DownLoading();
                        StartCoroutine(assetBundleObj[i].ServerFileDownload(assetBundleObj[i].Get_ServerPath(), assetBundleObj[i].Get_LocalPath()));
                        // Counts transfers in flight against the cap of leftCounter, which is 3.
                        restCounter += 1;
                    }
                    return;
                case eFILE_STATE.DOWNLOAD_FINISHED:
                    // A finished file is validated again: on success it is counted and removed,
                    // and on failure it is queued for another download.
                    if (assetBundleObj[i].FileValidCheck(assetBundleObj[i].Get_LocalPath())) {
                        assetBundleObj[i].Set_NomoreCheck();
                        downFinishedCounter += 1;
                        // Removing an entry inside the loop is contained by the return below,
                        // which leaves the loop at once.
                        assetBundleObj.RemoveAt(i);
                    } else {
                        assetBundleObj[i].Set_NeedDown();
                    }
                    // Lowered once for each finished entry handled here.
                    restCounter -= 1;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// ローカルファイルの存在チェック後
    /// </summary>
    public bool LocalFileCheck(string path)
    {
        // Returns true when the file is missing (after creating its folder) or when its SHA-1
        // matches the table entry for its file name; it returns false only on a mismatch.
        FileInfo fullpath = new FileInfo(path);
        if (!fullpath.Exists) {
            //ローカルファイルが存在しない
            if (!fullpath.Directory.Exists) {
                //目的のディレクトリが存在確認
                GlobalData.Log("[Create Directory]" + fullpath.Directory);
                Directory.CreateDirectory(fullpath.Directory.FullName);
            }
            //ディレクトリがなかったら, 作る.
            return true;
        } else {
            string temp;
            FileHashUtil.fileHashTable.TryGetValue(fullpath.Name, out temp);
            temp = temp.ToUpper();

            // The stored hash is upper-cased before comparing with the computed SHA-1, so the
            // match does not depend on the case of the table. If the name is missing from
            // fileHashTable, temp is null and ToUpper throws.
            if (temp.CompareTo(FileHashUtil.ComputeSHA1Hash(path)) == 0) {
                GlobalData.Log("[OK hash unmatch!!]");
                return true;
            } else {
                GlobalData.Log("[NG file hash diff]");
                return false;
            }
        }
    }

    /// <summary>
    /// Sets the loader's state from what is on disk. Missing or invalid files are marked for
    /// download, and a valid existing file is marked finished, so AssetBundleUpdate validates and
    /// counts it without a transfer.
    /// </summary>
    public void LocalFileExistCheck(FileDownLoader fd, string localpath, string serverpath)
    {
        FileInfo fullpath = new FileInfo(localpath);
        if (!fullpath.Exists) {
            //ローカルファイルが存在しない
            if (!fullpath.Directory.Exists) {
                //目的のディレクトリが存在確認
                Directory.CreateDirectory(fullpath.Directory.FullName);
            }
            //ディレクトリがなかったら, 作る.
            //ローカルにファイルがなかった時.
            fd.Set_NeedDown();	//DLを開始してください
        } else if (fd.FileValidCheck(localpath)) {
            fd.Set_DownFinish();	//DLパスしますよ. 既に状態としてある.
        } else {
            fd.Set_NeedDown();	//DLを開始してください
        }
    }

    /// <summary>
    /// Replaces the status label text; checkRecord is appended only while checkMsg is still 0 and
    /// checkRecord is set.
    /// </summary>
    public void UpdateMessage(string text)
    {
        if (checkRecord != null) {
            if (checkMsg < 1) {
                ImageProc.userDataCount.text = text + checkRecord;
                return;
            }
        }
        ImageProc.userDataCount.text = text;
    }

    /// <summary>
    /// Shows the free-space message on each frame of the CheckExtMemory phase. After a positive
    /// storage reply it goes straight to HashLOAD; otherwise it keeps a confirmation popup up until
    /// BtnProc_CheckExtMemory gets a choice.
    /// </summary>
    public bool CheckExtMemoryWarning()
    {
        UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_空き));
        //--その端末の外部ストレージに記録する権限があったら--
        if (isWriteExternalMemory) {
            phase = SCENE_PHASE.HashLOAD;
            return false;
        } else {
            //--確認ダイアログを出す--
            if (!stMessage.isPopup()) {
                stMessage.OpenShortTimePopup(
                    GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_msg_E000012),
                    GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_button_そのままダウンロードする),
                    GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_button_Exit),
                    this.gameObject,
                    "BtnProc_CheckExtMemory");
                stMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.KEEP);
            }
            return false;
        }
    }

    /// <summary>
    /// Confirmation handler: dialog_ok continues to HashLOAD, and any other button quits the app.
    /// </summary>
    void BtnProc_CheckExtMemory( GameObject obj ){
        // 押せたら関数呼んで消す感じに.
        stMessage.Close_Popup();
        if (obj.name == "dialog_ok") {
            phase = SCENE_PHASE.HashLOAD;
        } else {
            Application.Quit();
        }
    }

    /// <summary>
    /// ハッシュテーブルのダウンロード
    /// </summary>
    void DownLoadHashTable()
    {
        UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_ハッシュ));

        // The hash file's folder is created if needed, since the download writes to
        // hash_Down.localpath.
        FileInfo fullpath = new FileInfo(hash_Down.localpath);
        if (!fullpath.Directory.Exists) {
            //目的のディレクトリが存在確認
            GlobalData.Log("[Create Directory]" + fullpath.Directory);
            Directory.CreateDirectory(fullpath.Directory.FullName);
        }
        //ディレクトリがなかったらの時の対応, Createしてる.
        StartCoroutine(hash_Down.ServerFileDownload(hash_Down.serverpath, hash_Down.localpath));
    }

    /// <summary>
    /// ダウンロード完了時の確認
    /// </summary>
    private bool DownLoadingEndCheck()
    {
        // Passes when no entry remains outside the no-more-check state; an empty list passes.
        bool canGoNext = true;
        int assembleFinishedCount = 0;

        //アセットバンドルの数~
        for (int i = 0; i < assetBundleObj.Count; i++) {
            if (!assetBundleObj[i].IsNomoreCheck()) {
                canGoNext = false;
            } else {
                assembleFinishedCount += 1;
            }
        }

        return canGoNext;
    }

    /// <summary>
    /// 進行度.
    /// </summary>
    /// <returns>進行度の%</returns>
    private string GetProgress()
    {
        //数と高さ選んで、
        int stageNo = 0;
        float progressMax = 0f;
        // progressSum is reset here and rebuilt from entries with at least 1% progress; Update
        // reads it as the in-flight fraction.
        progressSum = 0f;
        string color = null;

        int progLen = assetBundleObj.Count;
        for (int i = 0; i < progLen; i++) {
            // A progress of -1 from any loader aborts with null, which Update turns into a
            // network-error popup.
            if ((int)assetBundleObj[i].progress == -1) {
                GlobalData.Log("ERROR カウンター");
                return null;
            }
            float nextpro = assetBundleObj[i].GetProgress();
            if (nextpro >= 0.01f) {
                if (checkMsg == 3) {
                    UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_ロード) + "\n");
                    checkMsg = 4;
                }
                // The entry with the highest progress becomes the one named in the message.
                if (nextpro > progressMax) {
                    progressMax = nextpro;
                    stageNo = i;
                }
                progressSum += nextpro;
            }
            // If any loader has a lastColor, the last such loader wins, and the message reports an
            // error instead of a percentage.
            if (assetBundleObj[i].lastColor != null) {
                color = assetBundleObj[i].lastColor;
            }
        }

        // stageNo starts at 0, so this branch is always taken, and entry 0 is named when no entry
        // has reached 1%. Example: dataCount "a/stage01.bundle" at progress 0.42 gives "stage01 :
        // 42%".
        if (stageNo >= 0) {
            if (color != null) {
                string data = Path.GetFileNameWithoutExtension(assetBundleObj[stageNo].dataCount);
                return (data + " : " + color + " Error");
            } else {
                string data = Path.GetFileNameWithoutExtension(assetBundleObj[stageNo].dataCount);
                return (data + " : " + (int)(progressMax * 100) + "%");
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// ファイル情報
    /// </summary>
    /// <param name="fileName">File name.</param>
    private void ShowDownState(string fileName)
    {
        GlobalData.Log("[ダウンロードの中身] " + fileName );
    }

    /// <summary>
    /// 実行バイナリのバージョンチェック後は、即ダウンロードに移動する
    /// </summary>
    private void CheckVerInfo()
    {
        // Both paths point into the local AssetBundles folder, one ending in Data.verName and the
        // other in Data.getVerName().
        string verifyPath = string.Empty;
        string serverVerpath = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor) {
            verifyPath = Application.dataPath + "/AssetBundles/" + Data.verName;
            serverVerpath = Application.dataPath + "/AssetBundles/" + Data.getVerName();
        } else if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer) {
            verifyPath = Application.persistentDataPath + "/AssetBundles/" + Data.verName;
            serverVerpath = Application.persistentDataPath + "/AssetBundles/" + Data.getVerName();
        }
        FileInfo fullpath = new FileInfo(verifyPath);
        // No local version file means a first launch: checkRecord is set and the flow goes to the
        // storage check and a full hash download. Otherwise the local and server version files are
        // read, and the phase is left unchanged here.
        if (!fullpath.Exists) {
            //初めて立てた時, FileVerIfからは何も読めない状態
            UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_バージョン));
            checkRecord = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.s_ready);
            phase = SCENE_PHASE.CheckExtMemory;
        } else {
            UpdateMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.sd_バージョン_比較));
            //カレントのバージョンを読んどいて,
            verInfo.ReadLocalVerInfo(verifyPath);
            //サーバーのバージョン情報を読む
            StartCoroutine(verInfo.ReadSvVerInfo(serverVerpath));
        }
    }


    /// <summary>
    /// 開発用にバージョンファイルを削除する
    /// </summary>
    public static void DeleteVerInfo()
    {
        // Removing the local version file makes the next CheckVerInfo treat the run as a first
        // launch.
        string verifyPath = string.Empty;
        string serverVerpath = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor) {
            verifyPath = Application.dataPath + "/AssetBundles/" + Data.verName;
            serverVerpath = Application.dataPath + "/AssetBundles/" + Data.getVerName();
        } else if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer) {
            verifyPath = Application.persistentDataPath + "/AssetBundles/" + Data.verName;
            serverVerpath = Application.persistentDataPath + "/AssetBundles/" + Data.getVerName();
        }
        FileInfo fullpath = new FileInfo(verifyPath);
        if (fullpath.Exists) {
            fullpath.Delete();
        }
        //削除した場合, 次回は存在しないのでダウンロードしてくるはず.
    }

    //初期起動時と, バージョンアップした時だけハッシュチェックする形にします
    private void HashPass()
    {
        // Skips the whole download flow when the hash file is already on disk: Main1 loads at
        // once, and bNextScene keeps Update's pollers from running.
        string verifyPath = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor) {
            verifyPath = Application.dataPath + "/AssetBundles/" + Data.getHashName();
        } else if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer) {
            verifyPath = Application.persistentDataPath + "/AssetBundles/" + Data.getHashName();
        }
        FileInfo fullpath = new FileInfo(verifyPath);
        if (fullpath.Exists) {
            //強制ジャンプ用記述.
            progressPer = 101f;
            bNextScene = true;
            Application.LoadLevel("Main1");
            GlobalData.Log("[Local HashTableLoad]");
        }
    }

    /// <summary>
    /// SVのバージョンファイルを保存する
    /// </summary>
    private void SaveVerInfo()
    {
        // GetDataPath has no trailing slash on mobile, so a separator is added here.
        string path = GetDataPath() + "/" + Data.getVerName();

        StartCoroutine(verInfo.SaveVerInfo(path));
    }

    public static string GetDataPath()
    {
        // Desktop paths end with a slash and mobile paths do not; other platforms get an empty
        // string.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor) {
            return Application.dataPath + "/AssetBundles/";
        } else if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer) {
            //Libraryの下をパスにするために必要.
            return Application.persistentDataPath + "/AssetBundles";
        }
        return string.Empty;
    }

    /// <summary>
    /// 定期的にダウンロードした過去のファイルを消す
    /// </summary>
    private void AutoDeleteDownFiles()
    {
        // Pruning is off when both limits are 0; a single 0 turns off only that one test in
        // RemoveFiles_Limit.
        if (GlobalData.writeDays == 0 && GlobalData.acessDays == 0) {
            return;
        }

        double wDays = GlobalData.writeDays;
        double aDays = GlobalData.acessDays;

        string dataPath = GetDataPath();

        // Prunes three folders under the data path with the same limits.
        RemoveFiles_Limit(dataPath + "/" + Data.advFileName, wDays, aDays);
        RemoveFiles_Limit(dataPath + "/" + CommonDefine.S_RESOURCE_PATH, wDays, aDays);
        RemoveFiles_Limit(dataPath + "/" + CommonDefine.S_LABEL_PATH, wDays, aDays);
    }

    /// <summary>
    /// Deletes top-level files in dirPath whose last write is older than writeDays or whose last
    /// access is older than acessDays. Each test is skipped when its limit is 0 or less, and a file
    /// touched within the last hour is never deleted. Example: writeDays 7 removes a file last
    /// written 10 days ago. Returns the number deleted, or 0 if the folder is missing.
    /// </summary>
    public static int RemoveFiles_Limit(string dirPath, double writeDays, double acessDays)
    {
        DirectoryInfo di = new DirectoryInfo(dirPath);
        if (!di.Exists) {
            return 0;
        }
        int removeCounter = 0;
        //フォルダ内のすべてのファイルパスを取得
        FileInfo[] files = di.GetFiles();
        foreach (FileInfo file in files) {
            // The empty branches fall through to the delete below; only a file matching neither
            // test reaches continue.
            TimeSpan sp = DateTime.Now - file.LastWriteTime;
            TimeSpan sp2 = DateTime.Now - file.LastAccessTime;
            //読み込んだアクセス日が設定した日数より大きければ.
            if (writeDays > 0 && sp.TotalMinutes > 60 && sp.TotalDays > writeDays) {
            } else if (acessDays > 0 && sp2.TotalMinutes > 60 && sp2.TotalDays > acessDays) {
            } else {
                continue;
            }

            file.Delete();
            removeCounter += 1;
        }
        return removeCounter;
    }
}
