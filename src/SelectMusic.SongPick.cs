/*
 * Builds and tears down the song-select screen for a room. SetFriendData writes the room owner's
 * name, icon sprite, login date and top score into scene labels it finds by name. LoadFriendData
 * starts the wall-texture download and a replay request, and SetScreen lays out menu parts from
 * the screen proportions. SetScreen also caches the objects (ees, eet, egs and others) that
 * SelectMusicIcon and ReleaseAssets later use, so it has to run before them. SelectMusicIcon
 * stores the picked song in GlobalData and fills the detail panel, with SetAlbumRecord writing the
 * record rows. ReleaseAssets frees the bundle, materials and items and nulls albumBundle, which
 * makes later icon taps return early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SelectMusic : MonoBehaviour
{
    /// <summary>
    /// Fills the owner panel from GlobalData.ROOM_OWNER_INFO, scoreList and efi, and may overwrite
    /// GlobalData.gameModeValue.
    /// </summary>
    public void SetFriendData()
    {
        //----プレイヤー情報----
        var PlayerName = GameObject.Find(SoundConstants.GONAME_SEL_KABE_TEXT);
        var playerloader = PlayerName.GetComponent<UILabel>();

        // The name's printed width is measured in font units and multiplied by the label's x scale
        // to get its on-screen width.
        var Dimensions = playerloader.font.CalculatePrintedSize(GlobalData.ROOM_OWNER_INFO.nameEnabled, playerloader.supportEncoding, playerloader.symbolStyle);
        var allocated = (int)(Dimensions.x * playerloader.gameObject.transform.localScale.x);

        // Each pass reduces the x and y scale by fixed steps, sets z to DIC_NAME_W and measures
        // again. The text arguments never change, so only the scale moves the result. For example,
        // a printed width of 300 at scale 1.0 against a limit of 240, with a step of 0.1, takes
        // two passes to reach 240.
        while (allocated > SoundConstants.MAX_NAME_WIDTH)
        {
            playerloader.gameObject.transform.localScale = new Vector3(playerloader.gameObject.transform.localScale.x - SoundConstants.DIC_NAME_X, playerloader.gameObject.transform.localScale.y - SoundConstants.DIC_NAME_Y, SoundConstants.DIC_NAME_W);
            Dimensions = playerloader.font.CalculatePrintedSize(GlobalData.ROOM_OWNER_INFO.nameEnabled, playerloader.supportEncoding, playerloader.symbolStyle);
            allocated = (int)(Dimensions.x * playerloader.gameObject.transform.localScale.x);
        }

        // The text is assigned only after the scale fits, so the label never shows the name at an
        // over-wide size.
        playerloader.text = GlobalData.ROOM_OWNER_INFO.nameEnabled;
        eex.material = GlobalData.PLAYER_MATERIAL;

        // Only guest mode loads a portrait here. It uses the target friend's id with the owner's
        // icon file under MYROOM_INFO_DIR.
        if (isGuestMode)
        {
            portraitMgr.SetPortrait(GlobalData.TARGET_FRIEND_INFO.userId, eew.gameObject, SoundConstants.MYROOM_INFO_DIR + GlobalData.ROOM_OWNER_INFO.iconName);
        }

        var PrefabHandle = GameObject.Find(SoundConstants.GONAME_SEL_KABE_ICON_LABEL);
        UISprite activeObjectHandhold = PrefabHandle.GetComponent<UISprite>();

        // A null childFilter leaves the icon sprite as it was.
        string difficultyName = GlobalData.ROOM_OWNER_INFO.childFilter;
        if (difficultyName != null)
        {
            //----Levelラベル----
            if(eip == null)
            {
                // The name-to-case map is built on first use and cached in eip, so later calls
                // skip this step. A name not in the map leaves the sprite unchanged.
                Dictionary<string, int> VARIABLE_HASH_MAP_2 = new Dictionary<string, int>(2);
                VARIABLE_HASH_MAP_2.Add(SoundConstants.SEL_DIFICULTY_KABE, 0);
                VARIABLE_HASH_MAP_2.Add(SoundConstants.SEL_DIFICULTY_ART_1, 1);

                eip = VARIABLE_HASH_MAP_2;
            }
            int Index;
            if (eip.TryGetValue(difficultyName, out Index))
            {
                switch (Index)
                {
                     case 0:
                        activeObjectHandhold.spriteName = SoundConstants.GONAME_INFO_FILTER_NORMAL;
                        break;
                     case 1:
                        activeObjectHandhold.spriteName = SoundConstants.GONAME_INFO_FILTER_HARD;
                        break;
                 }
             }
        }

        var loadFriendMusicLabel = GameObject.Find(SoundConstants.GONAME_SEL_KABE_DATE);
        // The login date is shown through its default ToString, prefixed with STR_DATE.
        loadFriendMusicLabel.GetComponent<UILabel>().text = SoundConstants.STR_DATE + GlobalData.ROOM_OWNER_INFO.loginDate.ToString();

        if(!isGuestMode)
        {
            // The message label is written only outside guest mode.
            UILabel message = GameObject.Find(SoundConstants.GONAME_SEL_KABE_MESSAGE).GetComponent<UILabel>();
            message.text = GlobalData.ROOM_OWNER_INFO.nextContainer.ToString();
        }

        //----TOPスコア----
        int tempScore = SoundConstants.DEFAULT_SCORE_VALUE;

        // Takes the score of the entry whose idPosition parses to 0. If several entries match, the
        // last one wins. If none match, DEFAULT_SCORE_VALUE stays. int.Parse throws
        // FormatException on a non-numeric idPosition.
        for (int j = SoundConstants.FRIENDS_INDEX_0; j < scoreList.Count; j++ )
        {
            if(int.Parse(scoreList[j].idPosition) == 0)
            {
                tempScore = scoreList[j].nameEnabled;
            }
        }

        var accountId = GameObject.Find(SoundConstants.GONAME_SEL_KABE_TOP_SCORE).GetComponent<UILabel>();
        accountId.text = tempScore.ToString();

        // When the target's userId equals its idPosition, the top score just found becomes the
        // stored gameModeValue.
        if (GlobalData.TARGET_FRIEND_INFO.userId == GlobalData.TARGET_FRIEND_INFO.idPosition)
        {
            GlobalData.gameModeValue = tempScore;
        }

        // Values at or below DIC_NEED_SCORE are replaced by efi, both on the label and in
        // GlobalData, so the shown and stored values match.
        if (GlobalData.gameModeValue > SoundConstants.DIC_NEED_SCORE)
        {
            var gameModeValue = GameObject.Find(SoundConstants.GONAME_SEL_DANCE_KABE).GetComponent<UILabel>();
            gameModeValue.text = GlobalData.gameModeValue.ToString();
        }
        else
        {
            var gameModeValue = GameObject.Find(SoundConstants.GONAME_SEL_DANCE_KABE).GetComponent<UILabel>();
            gameModeValue.text = efi.ToString();

            //0でおかしくなる挙動を防ぐ
            GlobalData.gameModeValue = efi;
        }
    }
    /// <summary>
    /// The enumerator is kept in egg as well as started, so the same WaitForDownload run can be
    /// referred to later.
    /// </summary>
    void LoadFriendData()
    {
        eev = GlobalData.TARGET_FRIEND_INFO.wallTexture;
        egg = WaitForDownload();
        Coroutine resourceBundleMgr = StartCoroutine(egg);

        if (!isGuestMode)
        {
           // Outside guest mode this also requests replay data, with the result handled by
           // Recv_sendReqReplayData and failures by Error_sendReqReplayData.
           GlobalData.dataProtocol.EnableWindow(GlobalData.TARGET_FRIEND_INFO.userId, SoundConstants.MODEL_NUM_INDEX, new NetCommander.RecvFuncXML(Recv_sendReqReplayData), new NetCommander.ErrorFunc(Error_sendReqReplayData));
        }
        
        // One shader found by name backs both new materials below.
        Shader FindShader = Shader.Find(SoundConstants.STR_DIFFUSE);

        // With no wall texture, eew keeps its current material.
        if(eev != null)
        {
            eew.material = new Material(FindShader);
            eew.material.mainTexture = eev;
        }

        // eey gets a fresh material in every case. ReleaseAssets later destroys eey.material.
        eey.material = new Material(FindShader);
    }

    void SetScreen()
    {
        // idPosition holds the longer screen side and nameEnabled the shorter, so the ratio below
        // is the same in either orientation.
        idPosition = ((((float)Screen.width > (float)Screen.height) ? (float)Screen.width : (float)Screen.height));
        nameEnabled = ((((float)Screen.width < (float)Screen.height) ? (float)Screen.width : (float)Screen.height));

        // For example, 1920×1080 gives 1920 / 1080 ≈ 1.78, and that is multiplied by
        // SEL_MENU_SCREEN_SCALE. Every width-dependent size below scales with dataCount.
        dataCount = idPosition / nameEnabled * SoundConstants.SEL_MENU_SCREEN_SCALE;

        // een later becomes valuesMap's position, and the negation of eeo becomes
        // variableDisposed's position, in SelectMusicIcon.
        een.Set(SoundConstants.SEL_MENU_POS_1, SoundConstants.SEL_MENU_POS_2, SoundConstants.SEL_MENU_POS_3);
        eeo.Set(SoundConstants.SEL_MENU_POS_4, SoundConstants.SEL_MENU_POS_5, SoundConstants.SEL_MENU_POS_6);

        eeq = GameObject.Find(SoundConstants.GONAME_SEL_BG_PLAY_1).GetComponent<Transform>();
        // eeq's x scale subtracts its own local x position, so its right edge follows dataCount.
        eeq.localScale = new Vector3(dataCount - eeq.localPosition.x, SoundConstants.SEL_MENU_POS_7, SoundConstants.SEL_MENU_POS_8);

        Transform topPlateTrans = GameObject.Find(SoundConstants.GONAME_SEL_BG_PLAY_2).transform;
        topPlateTrans.localScale = new Vector3(dataCount * SoundConstants.SEL_MENU_POS_9, SoundConstants.SEL_MENU_POS_10, SoundConstants.SEL_MENU_POS_11);
        topPlateTrans.localPosition = new Vector3(-dataCount * SoundConstants.SEL_MENU_POS_12, SoundConstants.SEL_MENU_POS_13, SoundConstants.SEL_MENU_POS_14);

        GameObject.Find(SoundConstants.GONAME_SEL_BTN_SETTINGS).GetComponent<Transform>().localPosition = new Vector3(dataCount - SoundConstants.SEL_MENU_POS_15, SoundConstants.SEL_MENU_POS_16, SoundConstants.SEL_MENU_POS_17);

        eer = GameObject.Find(SoundConstants.GONAME_SEL_BG_PLAY_3).GetComponent<Transform>();
        eer.localScale = new Vector3(dataCount + SoundConstants.SEL_MENU_POS_18, SoundConstants.SEL_MENU_POS_19, SoundConstants.SEL_MENU_POS_20);

        // These lookups fill fields that SelectMusicIcon, SetPlayInfoBox and ReleaseAssets use
        // afterwards.
        ees = GameObject.Find(SoundConstants.GONAME_SEL_BTN_BACK);
        eet = GameObject.Find(SoundConstants.GONAME_SEL_FADE_PARTS);
        albumCamera = GameObject.Find(SoundConstants.GONAME_SEL_FADE_BACK);
        childLock = GameObject.Find(SoundConstants.GONAME_SEL_COLLISION_CAUTION);
        lastColor = GameObject.Find(SoundConstants.GONAME_SEL_MUSIC_FILTER_LABEL);
        lastWindow = GameObject.Find(SoundConstants.GONAME_SEL_INFO_PARTS_1);
        nextContainer = GameObject.Find(SoundConstants.GONAME_SEL_INFO_PARTS_2);
        pathInstance = GameObject.Find(SoundConstants.GONAME_SEL_INFO_PARTS_3);
        egs = GameObject.Find(SoundConstants.GONAME_SEL_COLLISON_ALL_FILTER).GetComponent<UISprite>();

        float standard = SoundConstants.SEL_MENU_POS_21;   //SELコリジョン
        float standardH = SoundConstants.SEL_MENU_POS_22;
        // Unlike dataCount, this ratio is plain width over height, so it falls below 1 in
        // portrait.
        float ratio = (float)Screen.width / (float)Screen.height;

        float dif = ratio - standardH;
        // Screens narrower than standardH by more than SEL_MENU_POS_23 get shrunk back/fade parts
        // and a widened list collider. For example, if standardH were 1.6, a 4:3 screen (1.33)
        // scales the buttons by about 0.83 and the collider by about 1.2.
        if (dif < SoundConstants.SEL_MENU_POS_23)
        {
            Vector3 localpos = new Vector3(ratio / standardH, SoundConstants.SEL_MENU_POS_24, SoundConstants.SEL_MENU_POS_25);
            ees.transform.localScale = localpos;
            eet.transform.localScale = localpos;

            //SELコリジョン
            GameObject.Find(SoundConstants.GONAME_SEL_COLLISION_MUSIC_LIST).transform.localScale = new Vector3(standardH / ratio, SoundConstants.SEL_MENU_POS_26, SoundConstants.SEL_MENU_POS_27);

            // On narrow screens namesCache's x position depends only on fixed values. On wider
            // screens it follows dataCount.
            namesCache.transform.localPosition = new Vector3(standardH * SoundConstants.SEL_MENU_POS_28 - standard, SoundConstants.SEL_MENU_POS_29, SoundConstants.SEL_MENU_POS_30);
        }
        else
        {
            namesCache.transform.localPosition = new Vector3(dataCount / SoundConstants.SEL_MENU_POS_31 - standard, SoundConstants.SEL_MENU_POS_32, SoundConstants.SEL_MENU_POS_33);
        }

        //SELコリジョン用
        ehw = new Vector3(ehw.x + (ratio - standardH) * SoundConstants.SEL_MENU_POS_34, ehw.y, ehw.z);
        // ehw.x is shifted from its current value by the ratio's distance from standardH. The
        // offset is therefore relative to whatever ehw held before this call.
        albumCamera.transform.localPosition = ehw;

        if(ein != null)
        {
            // When ein is set and more than SEL_MENU_MUSIC_STATUS_INDEX_33 marked songs exist, the
            // caution object moves up by SEL_MENU_POS_35.
            if(GetListMusicCount_Mark(eio) > SoundConstants.SEL_MENU_MUSIC_STATUS_INDEX_33)
            {
                Vector3 localpos = childLock.transform.localPosition;
                childLock.transform.localPosition = new Vector3(localpos.x, localpos.y + SoundConstants.SEL_MENU_POS_35, localpos.z);
            }
        }

        // With a null argument, the info box for another user's room can only show one of the
        // random hints.
        SetPlayInfoBox(null);
        
        // These parts stay hidden until a song is picked. SelectMusicIcon sets the active state of
        // ees and eet again.
        outputEnabled.SetActiveRecursively(false);
        ees.SetActiveRecursively(false);
        eet.SetActiveRecursively(false);
    }

    //情報ボックス
    void SetPlayInfoBox(PlayScoreInfo psInfo)
    {
        // stat stays empty in any branch that writes nothing, and the text child then shows an
        // empty string.
        string stat = string.Empty;

        string descString;
        float scaleY;
        float posZ;
        
        // This is the same userId-equals-idPosition test as in SetFriendData. It picks the layout
        // values and the description used for the info box.
        if (GlobalData.TARGET_FRIEND_INFO.userId == GlobalData.TARGET_FRIEND_INFO.idPosition)
        {
            scaleY = SoundConstants.SEL_MENU_POS_36;
            posZ = SoundConstants.SEL_MENU_POS_37;

            descString = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_INFO_DESC_1);
            // On low-resource devices the box reports how many songs are held. A count above
            // SEL_MENU_POS_38 replaces the STR_COLUMN_NUM placeholder with the count, so a count
            // of 3 puts "3" in its place.
            if (lowResourceDevice && holdMusicKeys != null)
            {
                if (holdMusicKeys.Count > SoundConstants.SEL_MENU_POS_38)
                {
                    string num = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_INFO_SELECTED_COUNT_START);
                    num = num.Replace(SoundConstants.STR_COLUMN_NUM, string.Empty + holdMusicKeys.Count);
                    stat = num;
                }
                else
                {
                    stat = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SELECT_INFO_FAIL_FRIEND_MUSIC);
                }
            }
            else
            {
                stat = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SELECT_TITLE_MUSIC);
            }
        }
        else
        {
            scaleY = SoundConstants.SEL_MENU_POS_39;
            posZ = SoundConstants.SEL_MENU_POS_40;
            descString = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TEXT_TENTATION);

            // Random.Range with int arguments excludes the maximum, so hintIndex runs from
            // SEL_INFO_RANDOM_MIN to SEL_INFO_RANDOM_MAX minus one.
            int hintIndex = UnityEngine.Random.Range(SoundConstants.SEL_INFO_RANDOM_MIN, SoundConstants.SEL_INFO_RANDOM_MAX);
            // The friend-song line is shown only when a score is given and the roll lands on
            // SEL_INFO_RANDOM_FRIEND. Otherwise 0 picks hint 1, SEL_INFO_RANDOM_HINT_2 picks hint
            // 2, and any other value picks hint 3.
            if (psInfo == null || hintIndex != SoundConstants.SEL_INFO_RANDOM_FRIEND)
            {
                if (hintIndex == 0)
                {
                    stat = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_INFO_RANDOM_HINT_1);
                }
                else if (hintIndex == SoundConstants.SEL_INFO_RANDOM_HINT_2)
                {
                    stat = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_INFO_RANDOM_HINT_2);
                }
                else
                {
                    stat = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_INFO_RANDOM_HINT_3);
                }
            }
            else if (!GlobalData.isGameLocked(GlobalData.ROOM_OWNER_INFO.rootHandler))
            {
                // If the game is locked or the owner is already a friend, stat stays empty.
                if (!GlobalData.IsFriend(GlobalData.ROOM_OWNER_INFO.userId))
                {
                    string music_mark = null;
                    // The last musicList entry whose displayOrder matches the score's idPosition
                    // supplies the mark.
                    for (int j = SoundConstants.FRIENDS_INDEX_0; j < musicList.Count; j++)
                    {
                        if (musicList[j].displayOrder == psInfo.idPosition)
                        {
                            music_mark = musicList[j].themeName;
                        }
                    }

                    if (music_mark == null)
                    {  //曲情報がなかったので書き込まない
                        return; 
                    }

                    string artist = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SELECT_FRIEND_MUSIC);
                    string music = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FOR_TEXT_CS);
                    // The text is the friend's rootHandler, the artist text and the song mark,
                    // then a new line with the elapsed time and the trailing text.
                    stat = GlobalData.TARGET_FRIEND_INFO.rootHandler + artist + music_mark + "\n" + GlobalData.GetElapsedTimeString(psInfo.eja) + music;
                }
            }
        }

        int obj = SoundConstants.FRIENDS_INDEX_0;
        // ega's children are visited with a step of MYROOM_COUNT_4 and matched by name.
        while (obj < ega.GetChildCount())
        {
            Transform child = ega.GetChild(obj);
            string childName = child.name;
            
            if (childName != null)
            {
                int switchIndex;
                // The name map is built once and cached in eiq.
                if (eiq == null)
                {
                    Dictionary<string, int> VARIABLE_HASH_MAP_5 = new Dictionary<string, int>(3);
                    VARIABLE_HASH_MAP_5.Add(SoundConstants.STR_TEXT, 0);
                    VARIABLE_HASH_MAP_5.Add(SoundConstants.STR_EXPLANATION, 1);
                    VARIABLE_HASH_MAP_5.Add(SoundConstants.STR_BACKGROUND, 2);
                    eiq = VARIABLE_HASH_MAP_5;
                }
                if (eiq.TryGetValue(childName, out switchIndex))
                {
                    switch (switchIndex)
                    {
                        case 0:
                            ego = child.GetComponent<UILabel>();
                            // In guest mode the fixed SEL_INFO_DESC_2 text replaces stat.
                            if (isGuestMode)
                            {
                                ego.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_INFO_DESC_2);
                            }
                            else
                            {
                                ego.text = stat;
                            }
                            // posZ goes into the y component of the text position.
                            child.localPosition = new Vector3(SoundConstants.SEL_MENU_POS_41, posZ, SoundConstants.SEL_MENU_POS_42);
                            break;
                        case 1:
                            child.GetComponent<UILabel>().text = descString;
                            break;
                        case 2:
                            // Only the background's y scale changes between the two room cases.
                            child.localScale = new Vector3(SoundConstants.SEL_MENU_POS_43, scaleY, SoundConstants.SEL_MENU_POS_44);
                            break;
                    }
                }
            }    
            obj += SoundConstants.MYROOM_COUNT_4;
        }
    }
    //画像、サウンドの解放
    public void ReleaseAssets()
    {
        //ロードしたアセットバンドルを解放する。
        albumBundle.Unload(SoundConstants.MYROOM_VERSION_DIC != 0);
        // Once albumBundle is null, SelectMusicIcon(GameObject) ignores taps.
        albumBundle = null;

        //読み込んだテクスチャを破棄する。
        UnityEngine.Object.DestroyImmediate(eew.material, SoundConstants.CLUBPLAY_DIR_RETRY != 0);
        // eew.material is read and destroyed before eew itself, while eew can still be reached.
        UnityEngine.Object.DestroyImmediate(eew, SoundConstants.CLUBPLAY_RETRY_VERSION != 0);
        UnityEngine.Object.DestroyImmediate(eey.material, SoundConstants.CLUBPLAY_MIN_RETRY_NUM != 0);
        UnityEngine.Object.DestroyImmediate(eey, SoundConstants.CLUBPLAY_NEXTRY_NUM != 0);

        UnityEngine.Object.DestroyImmediate(ees, SoundConstants.CLUBPLAY_DIR_BASE_RETRY != 0);
        UnityEngine.Object.DestroyImmediate(eet, SoundConstants.CLUBPLAY_BASE_CONTINUE_FLAG != 0);

        UnityEngine.Object.DestroyImmediate(efc, SoundConstants.CLUBPLAY_FRIST_RETRY != 0);

        //キャッシュした画像を削除する。
        foreach (KeyValuePair<string, Material> e in albumMaterials)
        {
            // Each cached material is destroyed here. The dictionary itself is cleared and nulled
            // further down.
            UnityEngine.Object.DestroyImmediate(e.Value);
        }

        //楽曲アイテムを削除する。
        for (int j = SoundConstants.CLUBPLAY_VERSION; j < albumItems.Count; j++)
        {
            // RemoveMaterial runs on each item before the item's GameObject is destroyed.
            albumItems[j].GetComponent<MusicItem>().RemoveMaterial();
            UnityEngine.Object.DestroyImmediate(albumItems[j]);
        }

        if(keywordsInitialized != null)
        {
            // keywordsInitialized is the spare item that SelectMusicIcon fills for random picks.
            // It gets the same treatment as the list items.
            keywordsInitialized.GetComponent<MusicItem>().RemoveMaterial();
            UnityEngine.Object.DestroyImmediate(keywordsInitialized);
        }

        //チュートリアル消す。
        if(reasonInstance != null)
        {
            // The tutorial is released, and its reference dropped, only in guest mode.
            if(isGuestMode)
            {
                reasonInstance.GetComponent<Tutorial>().ReleaseTurorial();
                reasonInstance = null;
            }
        }
        // albumMaterials and albumItems end up null, as does albumBundle. These are the fields
        // this method reads, so it runs once for each load.
        albumMaterials.Clear();
        albumMaterials = null;
        albumItems.Clear();
        albumItems = null;

        UnityEngine.Object.DestroyImmediate(childFilter, SoundConstants.CLUBPLAY_BASE_RETRY_VALUE != 0); 
        musicLoadManager.Release();
        efe = null;

        ReleasePlayRecords();

        // Unused assets are unloaded after every reference above has been dropped. Collecting and
        // waiting for finalizers then completes the cleanup in this call.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    //楽曲選択
    private void SelectMusicIcon(GameObject gameObject)
    {
        // Taps before the bundle exists, or after ReleaseAssets, do nothing.
        if (albumBundle == null)
        {
            return;
        }
        SelectMusicIcon(gameObject.GetComponent<MusicItem>());
    }

    /// <summary>
    /// A pick takes one of three paths: club play hands the song over and shows loading,
    /// low-resource devices toggle list membership, and otherwise the detail panel opens.
    /// </summary>
    private void SelectMusicIcon(MusicItem musicItem)
    {
        if (clubPlay)
        {
            clubPlay.musicInfo = musicItem.musicInfo;

            bool will = soundMgr.Play(SoundConstants.MUSIC_SE_STOMP);
            if (loadingUI != null)
            {
                // ActiveLoadingFunc is given ReturnMyroom, and the method returns without touching
                // the detail panel.
                loadingUI.ActiveLoadingFunc(SoundConstants.MYROOM_COUNT_15, SoundConstants.MYROOM_COUNT_14, ReturnMyroom);
            }
            return;
        }
        if(lowResourceDevice)
        {
            // On low-resource devices a tap updates the held list and refreshes the item and the
            // info box instead of opening details.
            var result = SelectListMusicPlayer(musicItem);
            musicItem.RefreshItem();
            SetPlayInfoBox(null);

            return;
        }

        // Ids below SEL_MENU_TEXTURE_FILTER stand for a random pick. Random indices are tried in
        // search of an entry whose saveHighScore is 0, the value that passes the lock check below,
        // and a hit is loaded into the spare keywordsInitialized item.
        if(musicItem.id < SoundConstants.SEL_MENU_TEXTURE_FILTER)
        {
            for (int i = SoundConstants.SEL_MENU_COUNT_1; i < visibleMusicCount; i+= SoundConstants.SEL_MENU_COUNT_3)
            {
                int randomIndex = UnityEngine.Random.Range(SoundConstants.SEL_MENU_COUNT_2, visibleMusicCount);

                MusicLoadManager.MusicInfo musicInfo = musicList[randomIndex];
                if (musicInfo.saveHighScore == 0)
                {
                    musicItem = keywordsInitialized.GetComponent<MusicItem>();
                    musicItem.Set(musicList[randomIndex]);
                    SetAlbumImage(musicItem, randomIndex);

                    break;
                }
            }

            // If the current item still has a nonzero saveHighScore, a linear scan takes the first
            // entry with 0 instead.
            if(musicItem.saveHighScore != 0)
            {
                for (int i = SoundConstants.SEL_MENU_COUNT_5; i < visibleMusicCount; i+= SoundConstants.SEL_MENU_COUNT_6)
                {
                    if (musicList[i].saveHighScore == 0)
                    {
                        musicItem = keywordsInitialized.GetComponent<MusicItem>();
                        musicItem.Set(musicList[i]);
                        SetAlbumImage(musicItem, i);
                        break;
                    }
                }
            }
        }

        selectedItem = musicItem;
                         
        // A nonzero saveHighScore opens the lock popup and skips everything below.
        if(selectedItem.saveHighScore != 0)
        {
            MusicLockPopup(selectedItem);
            return;
        }

        // The chosen song's fields are copied into GlobalData before the panel is drawn.
        GlobalData.parentPropStore = selectedItem.displayOrder;
        GlobalData.windowHeader = selectedItem.musicIndex;
        GlobalData.difficult = selectedItem.levelNum;
        GlobalData.currentAddress = selectedItem.themeName;
        GlobalData.id_cash = selectedItem.queryInstance;
        GlobalData.category = selectedItem.category;
        GlobalData.token = selectedItem.token;
        GlobalData.lastWindow = selectedItem.lastWindow;
        GlobalData.idHandle = selectedItem.musicInfo.childFilter;
        GlobalData.path = selectedItem.musicInfo.musicData;
        GlobalData.difName = selectedItem.musicInfo.messageData;
        GlobalData.arch = selectedItem.musicInfo.pathInstance;
        GlobalData.methodHandle = selectedItem.musicInfo.reasonMap;
        // vEvent depends on nextContainer being above MYROOM_COUNT_1 while tutorialComponent is
        // false.
        if (selectedItem.nextContainer > SoundConstants.MYROOM_COUNT_1 && !GlobalData.tutorialComponent)
        {
            GlobalData.vEvent = SoundConstants.MYROOM_COUNT_8 != 0;
        }
        else
        {
            GlobalData.vEvent = SoundConstants.SEL_MENU_MUSIC_COUNT != 0;
        }

        variableDisposed.transform.localPosition = -eeo;

        if(selectedItem.jacketTexture != null)
        {
            eey.material = selectedItem.jacketTexture.material;
        }

        // The scale is reset first, so FitLabelWidth starts from the same scale on every
        // selection.
        efw.transform.localScale = new Vector3(SoundConstants.SEL_MENU_COUNT_9, SoundConstants.SEL_MENU_COUNT_10, SoundConstants.SEL_MENU_COUNT_11);
        GlobalData.FitLabelWidth(SoundConstants.SEL_MENU_MUSIC_SCORE_ART_THRESHOLD, selectedItem.themeName, efw);

        egp.text = selectedItem.compositerName;

        egq.text = selectedItem.levelNum.ToString() + SoundConstants.SEL_MENU_LV_STR;
         
        // playTime is truncated to an int. Its quotient and remainder by
        // SEL_MENU_MUSIC_DEAD_THRESHOLD are joined with SEL_MENU_NOTES_STR, so 125 with a divisor
        // of 60 gives 2 and 5.
        int TexturePixelData = (int)selectedItem.playTime;

        egr.text = (TexturePixelData / SoundConstants.SEL_MENU_MUSIC_DEAD_THRESHOLD) + SoundConstants.SEL_MENU_NOTES_STR + (TexturePixelData % SoundConstants.SEL_MENU_MUSIC_DEAD_THRESHOLD).ToString(SoundConstants.INT_FORMAT_2);
        efv.text = selectedItem.infoText;

        for (int j = SoundConstants.SEL_MENU_COUNT_12; j < SoundConstants.CLUBPLAY_RELOAD; j += SoundConstants.SEL_MENU_COUNT_7)
        {
            // Level icons are found by the GONAME_SEL_MUSIC_LEV name plus their index. Icons that
            // are missing are skipped.
            GameObject levelIcon = GameObject.Find(SoundConstants.GONAME_SEL_MUSIC_LEV + j);
            if (levelIcon)
            {
                // Icons whose index is below levelNum get one enabled state and the rest get the
                // other.
                if (j < selectedItem.levelNum)
                {
                    levelIcon.GetComponent<UISprite>().enabled = SoundConstants.EASY_LEV_2 != 0;
                }
                else
                {
                    levelIcon.GetComponent<UISprite>().enabled = SoundConstants.EASY_LEV_1 != 0;
                }
            }
        }

        UISprite filter = egs;
        string difficultySprite = null;
        // A non-empty musicInformation picks the sprite directly. Otherwise playType chooses it,
        // and a playType outside the four cases leaves the filter disabled.
        if (selectedItem.musicInfo.musicInformation != null)
        {
            if (selectedItem.musicInfo.musicInformation.Length > 0)
            {
                difficultySprite = SoundConstants.STR_DIFFICULTY_IMAGE + selectedItem.musicInfo.musicInformation;
            }
        }
        if (difficultySprite == null)
        {
            switch (selectedItem.playType)
            {
                case GlobalData.DIFFICULTY.EASY:
                    difficultySprite = SoundConstants.STR_DIF_LABEL_MASK_EASY;
                    break;
                case GlobalData.DIFFICULTY.NORMAL:
                    difficultySprite = SoundConstants.STR_DIF_LABEL_MASK_NORMAL;
                    break;
                case GlobalData.DIFFICULTY.HARD:
                    difficultySprite = SoundConstants.STR_DIF_LABEL_MASK_HARD;
                    break;
                case GlobalData.DIFFICULTY.FREAK:
                    difficultySprite = SoundConstants.STR_DIF_LABEL_MASK_FREAK;
                    break;
            }
        }
        if (difficultySprite != null)
        {
            filter.spriteName = difficultySprite;
            filter.enabled = SoundConstants.SEL_INFO_BACK_ALPHA != 0;
            // The filter's scale comes from the sprite's inner size, so it follows whichever
            // sprite was just set.
            filter.transform.localScale = new Vector3(filter.sprite.inner.width * SoundConstants.SEL_MENU_POS_45, filter.sprite.inner.height * SoundConstants.SEL_MENU_POS_46, SoundConstants.SEL_MENU_POS_47);
        }
        else
        {
            filter.enabled = SoundConstants.MYROOM_VERSION_HASH_MAP != 0;
        }

        int scoreRank = SetCompInfo(selectedItem.displayOrder);
        // The record rows always come from the target friend's record list and account.
        SetAlbumRecord(selectedItem.displayOrder, GlobalData.TARGET_FRIEND_RECORD, GlobalData.TARGET_FRIEND_INFO);
        SetMusicPopUpBtnLabel();

        //安全地帯。
        ees.SetActiveRecursively(SoundConstants.EASY_LEV_2 != 0);
        eet.SetActiveRecursively(SoundConstants.EASY_LEV_2 != 0);

        //位置計算。
        valuesMap.transform.localPosition = een;
        valuesMap.SetActiveRecursively(SoundConstants.EASY_LEV_1 != 0);

        //遷移制御。
        rootHandler.SetActiveRecursively(SoundConstants.EASY_LEV_1 != 0);

        //アニメーション。
        bool arc = queryCache.GetComponent<UnityEngine.Animation>().Play(SoundConstants.MYROOM_STATUPAGE);

        nextUri.transform.localPosition = new Vector3(SoundConstants.MYROOM_2_SCALE, SoundConstants.MYROOM_2_SCALE, SoundConstants.MYROOM_2_POS);

        int musicNumber;
        // A non-numeric displayOrder skips ranking entirely.
        if (Int32.TryParse(selectedItem.displayOrder, out musicNumber))
        {
            List<Week_RANKER> rankers = null;
            // Cached rankers are shown at once, and the rank animation plays only if nextUri is
            // active.
            if (cachedMyScoreList.TryGetValue(musicNumber, out rankers))
            {
                SetWeelkyRank(rankers, SoundConstants.EASY_LEV_1 != 0);
                if (nextUri.active)
                {
                    bool rankPlayed = nextUri.animation.Play(SoundConstants.MUSIC_X_RAMER_RANK);
                }
            }
            else if(rankerMusicIndex == 0)
            {
                rankerMusicIndex = musicNumber;

                if (isGuestMode)
                {        
                    // Guest mode uses JoinDevice and other modes use DisableStub, with the same
                    // callbacks.
                    GlobalData.dataProtocol.JoinDevice(selectedItem.displayOrder, new NetCommander.RecvFuncXML(Recv_sendReqTopScore), new NetCommander.ErrorFunc(Error_sendReqTopScore));
                }
                else
                {
                    GlobalData.dataProtocol.DisableStub(selectedItem.displayOrder, new NetCommander.RecvFuncXML(Recv_sendReqTopScore), new NetCommander.ErrorFunc(Error_sendReqTopScore));
                }
            }
        }

        bool listPlayed = soundMgr.Play(SoundConstants.MUSIC_LIST);
    }
    //レコードの適用
    private void SetAlbumRecord(string songNum, List<PlayScoreInfo> psList, UserAccountData ua)
    {
        // accountData remembers whose record is shown, and the portrait goes onto versionInstance.
        accountData = ua;
        portraitMgr.SetPortrait(ua.idPosition, versionInstance, SoundConstants.MYROOM_INFO_DIR + ua.iconName);

        // This is a reference comparison, so only the exact TARGET_FRIEND_INFO object gets the
        // player-side texts and colour.
        if(ua == GlobalData.TARGET_FRIEND_INFO)
        {
            egt.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_M_STATUS_WRITE_PLAYER);
            egy.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_M_STATUS_WRITE_REQUEST);
            egz.color = new Color32(SoundConstants.MUSIC_CONTINUE_DETAIL, SoundConstants.MUSIC_CONTINUE_DETAIL, SoundConstants.MUSIC_CONTINUE_DETAIL, SoundConstants.MUSIC_CONTINUE_DETAIL);
        }
        else
        {
            egt.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_M_STATUS_WRITE_FRIEND, ua.nameEnabled);
            egy.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_M_STATUS_WRITE_REQUEST_FRIEND);
            egz.color = new Color32(SoundConstants.MUSIC_CONTINUE_DETAIL_2, SoundConstants.MUSIC_CONTINUE_LIMIT, SoundConstants.MUSIC_CONTINUE_LIMIT, SoundConstants.MUSIC_CONTINUE_DETAIL);
        }

        // Which of egy and egz are shown depends on the target's userId versus its idPosition, not
        // on ua.
        if (GlobalData.TARGET_FRIEND_INFO.userId != GlobalData.TARGET_FRIEND_INFO.idPosition)
        {
            egy.enabled = SoundConstants.EASY_LEV_2 != 0;
            egz.enabled = SoundConstants.EASY_LEV_2 != 0;
        }
        else
        {
            egy.enabled = SoundConstants.EASY_LEV_1 != 0;
            egz.enabled = SoundConstants.EASY_LEV_1 != 0;
        }

        // Without a matching entry, the rows fall back to myScoreInfo and the no-record text.
        PlayScoreInfo result = myScoreInfo;
        string d_message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEL_M_STATUS_WRITE_NO_RECORD);

        if (psList != null)
        {
            for (int i = SoundConstants.SEL_MENU_COUNT_13; i < psList.Count; i++)
            {
                // The first entry for this song wins, because of the break.
                if (psList[i].idPosition == songNum)
                {
                    result = psList[i];

                    // A match whose completion time is not below SEL_MENU_COUNT_16 keeps the
                    // no-record text while its values still fill the rows.
                    if(GetMusicCompTime(result.eja) < SoundConstants.SEL_MENU_COUNT_16)
                    {
                        d_message = GlobalData.GetElapsedTimeString(result.eja);
                    }

                    break;
                }
            }
        }

        reasonDisposed.GetComponent<UILabel>().enabled = SoundConstants.MYROOM_VERSION_HASH_MAP != 0;
        reasonDisposed.GetComponent<UILabel>().text = d_message;

        //進捗状況記入
        for(int i = SoundConstants.SEL_MENU_COUNT_1; i < egu.GetChildCount(); i+= SoundConstants.SEL_MENU_COUNT_5)
        {
            // The child named COLISION_EASY_PARE reads childFilter and nextQuery. Every other
            // visited child reads lastColor and queryInstance.
            Transform child = egu.GetChild(i);
            if (child.name == SoundConstants.COLISION_EASY_PARE)
            {
                SetPlayRecord(child, result.childFilter, result.nextQuery);
            } 
            else
            {
                SetPlayRecord(child, result.lastColor, result.queryInstance);
            }
        }

        //スコア表記記入
        for(int i = SoundConstants.SEL_MENU_COUNT_1; i < egv.GetChildCount(); i+= SoundConstants.SEL_MENU_COUNT_5)
        {
            Transform child = egv.GetChild(i);
            if (child.name == SoundConstants.COLISION_EASY_PARE)
            {
                // The COLISION_EASY_PARE score child gets nameEnabled for both of its values.
                SetPlayRecord(child, result.nameEnabled, result.nameEnabled);
            } 
            else
            {
                SetPlayRecord(child, result.childLock, result.dataCount);
            }
        }
    }
}
