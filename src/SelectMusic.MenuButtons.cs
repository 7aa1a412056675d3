/*
 * Drives the song-select screen's buttons, popups and per-song state: ControlMenu dispatches
 * clicks by GameObject name to handlers for start, auto-play, time-ranking, result popups and
 * record browsing. Excute_Btn_Start either gates guest play by a daily trial count, starts a sound
 * download, toggles a looping preview, or opens the play panels, depending on needDownload and
 * whether currentId equals idPosition. Downloads run in downloadRoutine, and while isDownloading
 * or waitingStoragePermission is set, ControlMenu ignores every click. Trial counts persist to a
 * date-stamped file through GetTodayTrialCount and IncTodayTrialCount, which share the static
 * todayTrialCount and trialCountDate.
 */
using UnityEngine;
using System;
using LitJson;
using System.IO;
using System.Collections;

public partial class SelectMusic : MonoBehaviour {
    /// <summary>
    /// Walks every direct child of trans and sets each one's visibility by its name; children with
    /// other names are left alone. For example, comp 0 and score 0 hide Label_NomalScore and
    /// Label_HardScore, while score 1500 shows "1500".
    /// </summary>
    void SetPlayRecord(Transform trans, int comp, int score) {
        int propCount = 0;
        while (propCount < trans.GetChildCount()) {
            Transform target = trans.GetChild(propCount);
            UILabel label = target.GetComponent<UILabel>();
            UISprite sprite = target.GetComponent<UISprite>();
            string childName = target.name;
            switch (childName) {
            // Each case uses only the component its name implies (label or sprite), so a child
            // with that name must carry that component.
            case "Label_NomalScore" :
                label.enabled = (comp != 0 || score != 0) ? true : false; break;
            case "Label_HardScore" :
                label.text = score.ToString();
                label.enabled = (score > 0) ? true : false; break;
            case "Sprite_Nomal" :
                // The four difficulty sprites share one rule: shown whenever comp is above
                // PlayCompAverage.NONE.
                sprite.enabled = (comp > PlayCompAverage.NONE) ? true : false; break;
            case "Sprite_Hard" :
                sprite.enabled = (comp > PlayCompAverage.NONE) ? true : false; break;
            case "Sprite_Ultra" :
                sprite.enabled = (comp > PlayCompAverage.NONE) ? true : false; break;
            case "Sprite_Master" :
                sprite.enabled = (comp > PlayCompAverage.NONE) ? true : false; break;
            case "Sprite_AAA" :
                sprite.enabled = (comp > PlayCompAverage.ERROR) ? true : false; break;
            case "Sprite_AA" :
                sprite.enabled = (comp > PlayCompAverage.A) ? true : false; break;
            case "Sprite_A" :
                sprite.enabled = (comp > PlayCompAverage.B) ? true : false; break;
            default:
                break;
            }
            propCount += 1;
        }
    }

    /// <summary>
    /// Recomputes needDownload and then picks the start button sprite and text from two questions:
    /// is a download needed, and is the current id the positioned one.
    /// </summary>
    void SetMusicPopUpBtnLabel() {
        UILabel label = queryInstance.GetComponent<UILabel>();
        needDownload = IsNeedDownLoadSound(selectedItem.musicIndex);
        if(needDownload) {
            startButtonSprite.spriteName = "Common_Button_Loadable";
            // When a download is needed, the text only differs by whether currentId matches
            // idPosition.
            if(GlobalData.selectInfo.currentId == GlobalData.selectInfo.idPosition)
                label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_LOAD);
            else
                label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_LOAD_NEXT);
        }
        else {
            startButtonSprite.spriteName = "Common_Button_Playable";
            if(GlobalData.selectInfo.currentId == GlobalData.selectInfo.idPosition) {
                // A preview is playing for this song when previewMusicCode equals parentPropStore,
                // so the button offers stop; otherwise it offers preview.
                if(GlobalMusicManager.previewMusicCode == GlobalData.parentPropStore) {
                    label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_STOP);
                }
                else {
                    label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_PREVIEW);
                }
            }
            else {
                // With a different id selected, the button reads as a plain select, whatever the
                // preview state.
                label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT);
            }
        }
    }

    /// <summary>
    /// Returns false when either a local data file or a downloaded sound file already exists, and
    /// true only when neither does.
    /// </summary>
    public bool IsNeedDownLoadSound(string soundcode) {
        // The first path is built from the soundcode argument between valuesPriority and
        // PBLogManager.dataValue.
        string filePath = GlobalData.rootDataPath + valuesPriority + soundcode + PBLogManager.dataValue;
        FileInfo existFile = new FileInfo(filePath);
        if( existFile.Exists ) {
            return false;
        }
        // The second path comes from selectedItem.musicIndex, not from soundcode, so selectedItem
        // must be set before this overload is called.
        string soundFile = GlobalData.downloadPath + selectedItem.musicIndex;
        FileInfo SoundFile = new FileInfo(soundFile);
        if(SoundFile.Exists) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks only the download folder for the given item, with no check on the rootDataPath file.
    /// </summary>
    public bool IsNeedDownLoadSound(MusicItem mi) {
        string soundFile = GlobalData.downloadPath + mi.musicIndex;
        FileInfo SoundFile = new FileInfo(soundFile);
        if(SoundFile.Exists) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts WaitForDownload as a coroutine kept in egg, then asks the protocol for replay data
    /// with param as the play type; the reply goes to Recv_downReplayData and a failure to
    /// Error_downReplayData.
    /// </summary>
    void ReqReplayData(int param) {
        string path = GlobalData.dataProtocol.ShowForm(GlobalData.selectInfo.currentId, GlobalData.parentPropStore, param) + reasonCode;
        egg = WaitForDownload();
        var co = StartCoroutine(egg);
        GlobalData.dataProtocol.ShowForm(GlobalData.selectInfo.currentId, GlobalData.parentPropStore, param, new NetCommander.RecvFuncBin(Recv_downReplayData), new NetCommander.ErrorFunc(Error_downReplayData));
    }

    /// <summary>
    /// Looks up loadingUI lazily by the cxProps name, so it can stay null when no such object
    /// exists; later branches check for that.
    /// </summary>
    public void ControlMenu(GameObject gameObject) {
        if(loadingUI == null) {
            GameObject loader = GameObject.Find(cxProps);
            if(loader != null) {
                loadingUI = loader.GetComponent<LoadingUI>();
            }
        }
        // Every button is ignored while a storage-permission request or a download is in flight.
        if(waitingStoragePermission) return;
        if(isDownloading) return;

        switch (gameObject.name) {
        case "Button_Start" :
            Excute_Btn_Start();
            bool isPlay = soundMgr.Play("Common_Button"); break;
        // Auto-play is refused for a song whose nextContainer equals playerState.
        case "Button_AutoPlay" :
            if(selectedItem.nextContainer == GlobalData.playerState)
                return;
            // nextGameState is set before the tutorial and heart checks, so it stays set even when
            // one of them stops the request.
            GlobalData.nextGameState = GlobalData.STATE_GAME;

            // When GlobalData.ShowForm returns false for this tutorial state, the tutorial is
            // initialised instead of requesting play data.
            if(GlobalData.ShowForm(TUTORIALSCENESTATE.TS_AUTOPLAY)) {
                // A player with zero or fewer base hearts gets the low-heart popup and no request;
                // guests skip this check.
                if(GlobalData.PHM.GetHeartCount(PlayHeartManager.HEART_Type.HEART_Base) <= 0 && !isGuestMode) {
                    if(messagePopup == null) {
                        messagePopup = ShortTimeMessage.LoadResource();
                    }
                    messagePopup.OpenLessHeart(base.gameObject, "SelectMusic");
                    return;
                }

                if(loadingUI != null) {
                    loadingUI.ActiveLoadingTimer(0.25f, 0.25f);
                }
                else {
                    // Without a LoadingUI, the indicator is shown by moving and scaling named
                    // objects directly.
                    GameObject.Find("Area_Loading").GetComponent<Transform>().localPosition = loadingAreaPosition;
                    GameObject.Find("Icon_Loading").GetComponent<Transform>().localScale = new Vector3(dataCount + 1.0f, 1.0f, 1.0f);
                }
                
                // Sets nextInputTime two seconds ahead while the request is in flight.
                nextInputTime = Time.time + 2.0f;

                // The request type follows isIntroMode: the LEVEL_0 variant in intro mode, LEVEL_1
                // otherwise.
                int autoplaytype = isIntroMode ? NetCommander.TYPE_GAME_PLAY_AUTO_LEVEL_0 : NetCommander.TYPE_GAME_PLAY_AUTO_LEVEL_1;
                ReqReplayData(autoplaytype);

                bool isPlayDecision = soundMgr.Play("Decision");
            }
            else if(reasonInstance != null) {
                bool isInit = reasonInstance.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.TS_AUTOPLAY);
            }
            break;
        // Follows the same gating, loading and request steps as auto-play, with the time-ranking
        // state and types.
        case "Button_TimeRanking" :
            GlobalData.nextGameState = GlobalData.STATE_TIME_RANKING;

            if(GlobalData.ShowForm(TUTORIALSCENESTATE.TS_TIMERANKING)) {
                if(GlobalData.PHM.GetHeartCount(PlayHeartManager.HEART_Type.HEART_Base) <= 0 && !isGuestMode) {
                    if(messagePopup == null) {
                        messagePopup = ShortTimeMessage.LoadResource();
                    }
                    messagePopup.OpenLessHeart(base.gameObject, "SelectMusic");
                    return;
                }

                if(loadingUI != null) {
                    loadingUI.ActiveLoadingTimer(0.25f, 0.25f);
                }
                else {
                    GameObject.Find("Area_Loading").GetComponent<Transform>().localPosition = loadingAreaPosition;
                    GameObject.Find("Icon_Loading").GetComponent<Transform>().localScale = new Vector3(dataCount + 1.0f, 1.0f, 1.0f);
                }

                nextInputTime = Time.time + 2.0f;

                int rankingtype = isIntroMode ? NetCommander.TYPE_GAME_PLAY_RANK_TIME_LEVEL_0 : NetCommander.TYPE_GAME_PLAY_RANK_TIME_LEVEL_1;
                ReqReplayData(rankingtype);

                bool isPlayDecision = soundMgr.Play("Decision");
            }
            else if(reasonInstance != null) {
                bool isInit = reasonInstance.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.TS_TIMERANKING);
            }
            break;
        case "Popup_Off" :
            // Only guests leave for the title scene and start user binding; others see nothing
            // happen.
            if(isGuestMode) {
                MoveSceneTitle();
                iCanProxy pmanager = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
                pmanager.BindingUser();
            }
            break;
        case "Popup_Next" :
            // Guests move to the title, but the code below still runs for them.
            if (isGuestMode) {
                MoveSceneTitle();
            }

            // On a low-resource device the player is offered the next album when one exists, or
            // the list play ends; otherwise a finish sound plays and ReturnMyroom runs behind the
            // loading screen.
            if(lowResourceDevice) {
                if(hasNextAlbum) {
                    messagePopup.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_ALBUM_NEXT), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_ALBUM_NEXT_YES), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_ALBUM_NEXT_NO), base.gameObject, "TrialCompletePopup");
                    messagePopup.SetPopupBack(ShortTimeMessage.eMSGBACK.POPUP_BACK_IS_NONE);
                    messagePopup.blackMask.active = true;
                }
                else {
                    ListMusicPlayEnd();
                }
            }
            else {
                bool isPlayFinish = soundMgr.Play("Result_Finish");
                if(loadingUI != null) {
                    loadingUI.ActiveLoadingFunc(0.25f, 0.625f, ReturnMyroom);
                }
            }
            break;
        case "Popup_Difficulty" :
            // Clearing parentPropStore drops the current song choice before switching back from
            // the info panel to the list panel.
            GlobalData.parentPropStore = string.Empty;
            musicInfoPanel.SetActiveRecursively(false);
            musicListPanel.SetActiveRecursively(true);
            bool isPlay2 = soundMgr.Play("Result_Finish");
            break;
        case "Popup_PlayTime":
            CheckPlayTimeBox(true);
            bool isPlay3 = soundMgr.Play("Common_Button_Help");
            break;
        case "Popup_WeekRanker":
            SetWeekRankerToggle();
            bool isPlay4 = soundMgr.Play("Common_Button_Help");
            break;
        case "Button_Retry" :
        // Retry and a background tap share one handler, which only acts when currentId differs
        // from idPosition.
        case "Background":
            if(GlobalData.selectInfo.currentId != GlobalData.selectInfo.idPosition) {
                // When recordSelectInfo equals the current selectInfo, the saved recordIndex and
                // prevSelectInfo are used; otherwise the global album record index and current
                // selectInfo.
                if(recordSelectInfo == GlobalData.selectInfo) {
                    SetAlbumRecord(selectedItem.displayOrder, recordIndex, GlobalData.prevSelectInfo);
                }
                else {
                    SetAlbumRecord(selectedItem.displayOrder, GlobalData.albumRecordIndex, GlobalData.selectInfo);
                }
                bool isPlayBtn = soundMgr.Play("Common_Button_Help");
            }
            break;
        default :
            break;
        }
    }

    /// <summary>
    /// Builds the quit-confirm popup with no back behaviour, a hidden check icon, the black mask on
    /// and the info text shifted 20 units down.
    /// </summary>
    void OpenQuitGameBox() {
        messagePopup.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_GAMEEND), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_GAMEEND_YES), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_GAMEEND_NO), base.gameObject, "QuitGamePopup");
        messagePopup.SetPopupBack(ShortTimeMessage.eMSGBACK.POPUP_BACK_IS_NONE);
        messagePopup.popup.iconSprite.spriteName = "Common_Check";
        messagePopup.popup.iconSprite.enabled = false;
        messagePopup.blackMask.active = true;
        messagePopup.popup.infoLabel.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
    }

    /// <summary>
    /// 選曲可能かどうか
    /// </summary>
    private bool CheckTrialStart() {
        // Only guest mode is limited: with trialSelectLimit 3 and todayTrialCount 3, the trial
        // popup opens and the song cannot start.
        if (isGuestMode) {
            if (todayTrialCount >= GlobalData.trialSelectLimit) {
                OpenTrialCompletePopup(); // 体験版の曲選択可能回数終了
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 体験版終了の案内をする
    /// </summary>
    void OpenTrialCompletePopup() {
        // Hides the normal popup pieces first so only the trial popup is seen.
        messagePopup.InActivePopupBox();
        messagePopup.popupCamera.active = false;
        messagePopup.blackMask.active = false;
        // The trial popup is built once and kept in parentOptions; later calls only reactivate it
        // and replay its animation, so its text is set only on the first call.
        if (parentOptions == null) {
            UILabel outLabel = null;
            // 体験版のPopup窓を開く
            parentOptions = messagePopup.Add_ShortTimePrefab(
                    cooperContainer
                    , messagePopup.gameObject
                    , "Common_Trial_1_Popup"
                    , out outLabel);
            if(outLabel != null) {
                outLabel.text = GetTrialCountPopupText();
            }
        }
        parentOptions.SetActiveRecursively(true);
        parentOptions.GetComponent<Animation>().Play();
        soundMgr.Play("Common_Button");
    }

    /**
     * 終了を促すポップアップでの選択受け付け
     */
    void BtnProc_QuitGame(GameObject obj) {
        // Any button closes the popup; only a button whose name contains "Yes" quits the
        // application.
        messagePopup.Close_Popup();
        if(obj.name.IndexOf("Yes") >= 0) {
            Application.Quit();
        }
    }

    public static string GetTrialCountPopupText() {
        return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_TRIAL_COUNT_POPUP_TEXT, GlobalData.trialSelectLimit);
    }
    /// <summary>
    /// 現在の体験版 - 当日選択回数取得
    /// </summary>
    /// <returns>当日選択回数</returns>
    public static int GetTodayTrialCount() {
        // Starts from a count of 0 dated now, so a missing or unreadable file yields 0.
        string filename = GlobalData.userSavePath + trialCountFileName;
        DateTime get;
        DateTime now = GlobalData.GetServerTime();
        todayTrialCount = 0;
        trialCountDate = now;
        // A negative value from LoadDateFile means no saved count; otherwise the stored date is
        // always adopted.
        int setInteger = PlayHeartManager.LoadDateFile(filename, out get);
        if(setInteger >= 0) {
            trialCountDate = get; // 日付を格納
            // The saved count is kept only when month and day both match the server time. For
            // example, a file holding 2 from the same month and day returns 2; one from the day
            // before returns 0, but trialCountDate keeps the old date.
            if(now.Month == get.Month) {
                if(now.Day == get.Day) {
                    todayTrialCount = setInteger;
                }
            }
        }
        return todayTrialCount;
    }

    /// <summary>
    /// 体験版 現在選択回数を1加算
    /// </summary>
    public static void IncTodayTrialCount() {
        string filename = GlobalData.userSavePath + trialCountFileName;
        DateTime now = GlobalData.GetServerTime();
        // Compares against trialCountDate from GetTodayTrialCount, so a stale date resets the
        // count before adding one; the file is rewritten with today's server time.
        if(now.Month != trialCountDate.Month || now.Day != trialCountDate.Day) {
            todayTrialCount = 0; // 日付が現在時と異なる場合は、0リセット
        }
        todayTrialCount += 1;
        PlayHeartManager.SaveDateFile(filename, now, todayTrialCount);
    }

    /// <summary>
    /// Yes continues via BtnLatelyProcess; any other button ends list play.
    /// </summary>
    void BtnProc_PlayListQuit(GameObject obj) {
        messagePopup.Close_Popup();
        if(obj.name.IndexOf("Yes") >= 0) {
            BtnLatelyProcess(null);
        }
        else {
            ListMusicPlayEnd();
        }
    }

    void Excute_Btn_Start() {
        // A guest over the daily trial limit stops here, before any download or preview.
        if( !CheckTrialStart()) {
            return ;
        }

        // A needed download returns early: on Android it waits for storage permission, and
        // ControlMenu ignores clicks while waitingStoragePermission is set; elsewhere the download
        // starts at once.
        if (needDownload) {
            if (Application.platform == RuntimePlatform.Android) {
                waitingStoragePermission = true;
                SOLMEVIAAndroidPluginManager.Instance().IsWriteExternalStorageMP3();
            }
            else {
                DoDownLoadMP3();
            }
            return;
        }

        // On the already positioned song the button toggles a looping preview instead of starting
        // play.
        if(GlobalData.selectInfo.currentId == GlobalData.selectInfo.idPosition) {
            // Stopping clears previewMusicCode, so the next press starts the preview again.
            if(GlobalMusicManager.previewMusicCode == GlobalData.parentPropStore) {
                GlobalMusicManager.sensor.Stop();
                GlobalMusicManager.previewMusicCode = "";
                queryInstance.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_PREVIEW);
            }
            else {
                // A local data file is preferred; the downloaded asset is only tried when that
                // file is missing, and if neither exists nothing changes.
                string filePath = GlobalData.rootDataPath + valuesPriority + GlobalData.parentPropStore + PBLogManager.dataValue;
                FileInfo existFile = new FileInfo(filePath);
                if( existFile.Exists ) {
                    GlobalMusicManager.sensor.audioSource.loop = true;
                    GlobalMusicManager.sensor.StartSound_JDH(filePath);
                    GlobalMusicManager.previewMusicCode = GlobalData.parentPropStore;
                    GlobalMusicManager.nameEnabled = selectedItem.musicIndex;
                    isPreviewPlaying = true;
                    queryInstance.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_STOP);
                }
                else {
                    string soundFile = GlobalData.downloadPath + selectedItem.musicIndex;
                    FileInfo SoundFile = new FileInfo(soundFile);
                    if(SoundFile.Exists) {
                        GlobalMusicManager.sensor.audioSource.loop = true;
                        // The asset name is the part of musicIndex after the last '/', e.g.
                        // "a/b/song" gives "song"; with no '/' the whole string is used.
                        GlobalMusicManager.sensor.StartSoundAsset(selectedItem.musicIndex.Substring(selectedItem.musicIndex.LastIndexOf('/')+1)); // アセット名を指定
                        GlobalMusicManager.previewMusicCode = GlobalData.parentPropStore;
                        GlobalMusicManager.nameEnabled = selectedItem.musicIndex;
                        isPreviewPlaying = true;
                        queryInstance.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_STOP);
                    }
                }
            }
        }
        else {
            // 曲情報画面から曲選択
            valuesMap.SetActiveRecursively(true);
            // Shows the play panels at loadingAreaPosition for the chosen song.
            rootHandler.transform.localPosition = loadingAreaPosition;
            rootHandler.SetActiveRecursively(true);

            // The play-time box and its animation only appear when playStartRate differs from
            // GlobalData.flags.
            if(GlobalData.playStartRate != GlobalData.flags) {
                CheckPlayTimeBox(false);
                variableDisposed.GetComponent<Animation>().Play();
                soundMgr.Play("Common_Button");
            }

            // reasonMap is shown only for songs whose nextContainer equals playerState.
            if(selectedItem.nextContainer == GlobalData.playerState){
                reasonMap.SetActiveRecursively(true);
            }
            else {
                reasonMap.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Sets the shared download state before starting the routine, so ControlMenu blocks input and
    /// GetDownloadProgress reports 0 until the request is created.
    /// </summary>
    void DownLoadSound(string serverpath, string localpath) {
        isDownloading = true;
        downloadFinished = false;
        downloadServerPath = serverpath;
        downloadLocalPath = localpath;

        StartCoroutine(downloadRoutine());
    }

    /// <summary>
    /// Fetches downloadServerPath into downloadLocalPath. A stop from BtnProc_StopDownload disposes
    /// the request, and then nothing is written. Afterwards the start button is worked out again.
    /// </summary>
    IEnumerator downloadRoutine() {
        downloadRequest = new WWW(downloadServerPath);
        yield return downloadRequest;
        // If the request was cleared during the wait, the routine leaves at once and changes no
        // flags or labels.
        if (downloadRequest == null) {
            yield break;
        }
        // A failed request writes nothing and leaves downloadFinished false, but still clears
        // isDownloading and refreshes the button.
        if (downloadRequest.error == null) {
            File.WriteAllBytes(downloadLocalPath, downloadRequest.bytes);
            downloadFinished = true;
        }
        downloadRequest.Dispose();
        downloadRequest = null;
        isDownloading = false;
        SetMusicPopUpBtnLabel();
    }

    /// <summary>
    /// Reports 1 when nothing is downloading, 0 before the request exists, and the request's own
    /// progress otherwise.
    /// </summary>
    float GetDownloadProgress() {
        if(!isDownloading) {
            return 1.0f;
        }
        if(downloadRequest == null) {
            return 0.0f;
        }
        return downloadRequest.progress;
    }

    /// <summary>
    /// With bCheckTurn true, intro mode flips before the labels are redrawn; with false, the
    /// current mode is only redrawn.
    /// </summary>
    void CheckPlayTimeBox(bool bCheckTurn) {
        if(bCheckTurn) {
            if(!isIntroMode) {
                isIntroMode = true;
            }
            else {
                isIntroMode = false;
            }
        }
        if(isIntroMode) {
            childVersion.GetComponent<Animation>().Play();
            introIcon.enabled = true;
            introLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_INTRODUCTION);
            introLabel.color = new Color32(244, 133, 158, 255);
            if(selectedItem != null) {
                // Intro mode shows the full playTime, e.g. 200.7 s gives 3 minutes and "20"
                // seconds around the T6 separator.
                int allsec = (int)selectedItem.playTime;
                int sec = allsec % 60;
                allsec /= 60;
                playTimeLabel.text = allsec + GlobalUnit.GetCommonTempTscFromTo(GlobalUnit.eTEMP_TSC_ID.T6) + sec.ToString("00");
            }
            introStateLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_INTRODUCTION_ST);
        }
        else {
            introIcon.enabled = false;
            introLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_INTRODUCTION);
            introLabel.color = Color.white;
            if(selectedItem != null) {
                // The other mode subtracts the intro span, e.g. playTime 200 with intro 10 to 40
                // gives 170 s, shown as 2 and "50".
                int allsec = (int)(selectedItem.playTime - (selectedItem.introEndTime - selectedItem.introStartTime));
                int sec = allsec % 60;
                allsec /= 60;
                playTimeLabel.text = allsec + GlobalUnit.GetCommonTempTscFromTo(GlobalUnit.eTEMP_TSC_ID.T6) + sec.ToString("00");
            }
            introStateLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.KIND_SELECT_INTRODUCTION_ED);
        }
    }

    void OpenGamePlay() {
        if(isGuestMode) {
            // For guests the jacket texture is copied into selectInfo before scene assets are
            // released.
            Material btex = jacketLoader.material;
            if(btex != null) {
                GlobalData.selectInfo.jacketTexture = btex.mainTexture;
            }
        }
        
        // Clears buffers, logs and scene assets before loading, so the game scene starts without
        // this screen's data.
        GlobalData.CPM.idPosition = null;
        GlobalData.CPM.CoercionExcuteGarbageCollect();
        GlobalData.replayBuffer = null;
        GlobalData.resultBuffer = null;
        ReleaseAssets();
        ReleaseOtherScene();
        GlobalMusicManager.StopAssetBGM();
        
        // 保持しているログデータを空にする
        PBLogManager.Clear();

        GlobalMusicManager.Instance.OpenVoice(eVOICE.LIGHT_BUTTON_2, 0.25f);
        // Intro mode forces playStartRate 0.5 and playScrollSpeed 4 before the level loads.
        if(isIntroMode) {
            GlobalData.playStartRate = 0.5f;
            GlobalData.playScrollSpeed = 4.0f;
        }
        // The coroutine is started by name, so a method called LoadLevelGamePlay must exist on
        // this component.
        StartCoroutine("LoadLevelGamePlay");
    }

    /// <summary>
    /// Each other-scene object is found by name and released only if present, so missing objects
    /// are skipped.
    /// </summary>
    void ReleaseOtherScene() {
        // メッセージ
        if (categoryLogic != null) {
            categoryLogic.ReleaseAsset();
            GlobalData.UnloadThumNailAsset();
        }
        GameObject goMessageWait = GameObject.Find("MessageWaitUI");
        if ( goMessageWait != null ) {
            goMessageWait.GetComponent<Messenger>().ReleaseAssets();
        }
        GameObject goRank = GameObject.Find(RankBox.Name);
        if ( goRank != null ) {
            goRank.GetComponent<RankBox>().ReleaseAsset();
        }
        GameObject goAvatar = GameObject.Find(AvataManager.Name);
        if ( goAvatar != null ) {
            goAvatar.GetComponent<AvataManager>().ReleaseAsset();
        }
        GameObject goProfile = GameObject.Find("ProfileBox");
        if ( goProfile != null ) {
            goProfile.GetComponent<ProfileBox>().ReleaseAsset();
        }
    }

    void ReturnMyroom() {
        // When clubPlay is set, it handles the return alone and nothing here is released.
        if(clubPlay != null) {
            clubPlay.Return_SelectMusic();
            return;
        }
        ReleaseAssets();

        // Only with categoryLogic present and loginType 0 does the category view take over with
        // savedSelectId; otherwise assets are freed and MyRoom loads.
        if ( categoryLogic != null && GlobalData.loginType == 0) {
            categoryLogic.Return_SelectMusic(savedSelectId);
        }
        else {
            if (loadingUI != null) {
                loadingUI.ActiveLoading(true);
            }
            if(categoryLogic != null) {
                categoryLogic.ReleaseAsset();
            }
            ReleaseOtherScene();
            StartCoroutine("LoadLevelMyRoom");
        }
    }

    void OpenProfileBox(string szUid) {
        // Saves the current id so ActiveCamera(true) can restore it after the profile closes.
        savedSelectId = GlobalData.selectInfo.currentId;
        GameObject go = GameObject.Find("ProfileBox");
        if (go) {
            ProfileBox box = go.GetComponent<ProfileBox>();
            box.dwh.Clear();
            // The scene cameras are turned off only when SetProfile succeeds.
            if (box.SetProfile(szUid)) {
                ActiveCamera(false);
            }
        }
    }

    void BtnPlayUser(GameObject obj) {
        // The parent's name must be a numeric index into lastPlayerList; indexes at or past Count
        // are ignored.
        int sec = int.Parse(obj.transform.parent.name);
        if (sec < lastPlayerList.Count) {
            OpenProfileBox( lastPlayerList[sec].id );
        }
    }

    /// <summary>
    /// プロフィール表示中のカメラを切り替える
    /// </summary>
    /// <param name="enabled">カメラを有効にするか</param>
    public void ActiveCamera(bool enabled) {
        // Both named cameras are optional, but BGCamera and childLock must be set.
        GameObject go = GameObject.Find("BackGroundCamera");
        if (go) {
            go.camera.enabled = enabled;
        }
        go = GameObject.Find("ButtonEditSphereCamera");
        if (go) {
            go.camera.enabled = enabled;
        }

        BGCamera.camera.enabled = enabled;
        childLock.camera.enabled = enabled;

        // Re-enabling restores the saved selection and sets cameraResumeTime two seconds ahead.
        if (enabled && savedSelectId != null) {
            GlobalData.selectInfo.currentId = savedSelectId;
            cameraResumeTime = Time.time + 2.0f;
        }
        isCameraActive = enabled;
    }
}
