/*
 * Handles the profile board's erase and recommend requests, plus picking, trimming and uploading a
 * photo for a board post. Erase and recommend each send a request through GlobalData.dataProtocol.
 * They keep the pending target id in nextUri or reasonDisposed until the reply or error callback
 * sets it back to -1, and a successful reply edits currentItems directly. Photos arrive from the
 * Android plugin events subscribed in OnEnable, or in the editor from files under
 * GlobalData.photoPath. SetFileTexutre or Board_textureLoaded then cut each photo into a square
 * thumbnail and a centre crop. lastWindow and childVersion decide whether the result goes to a new
 * post or to an existing entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System;
using System.Linq;

public partial class ProfileBoard : MonoBehaviour
{
    /// <summary>
    /// Value type, so changing an entry held in currentItems means taking a copy, editing it and
    /// putting it back at the same index, as Recv_sendRecommendBoard does.
    /// </summary>
    public struct BlogBoard_ITEM
    {
        /// <summary>
        /// Post id, matched against nextUri when erasing and against reasonDisposed when
        /// recommending, and passed to UploadBoardPhoto for an existing entry.
        /// </summary>
        public int index;
        /// <summary>
        /// For entries with drf set, compared with the erased id so those entries are removed
        /// together with it.
        /// </summary>
        public int nameEnabled;
        /// <summary>
        /// Flag passed with the erase request and checked when pruning currentItems after a
        /// successful erase.
        /// </summary>
        public bool drf;
        public int dataCount;
        public int childLock;
        public int nextQuery;
        /// <summary>
        /// Recommendation count, raised by one after a successful recommend and shown on the dvn
        /// label.
        /// </summary>
        public int childFilter;
        /// <summary>
        /// EraseBoard allows the erase when this equals the current account's idPosition.
        /// </summary>
        public string memo; // writer uid
        public string nickname; // Name
        public bool dri;
        public string drj; // 생년월일 국가코드
        public string drk;
        public string drl;
        public DateTime sent_time;
        public bool drn;
        public int queryInstance;
        public string dro;
        public string drp;
        public string lastColor;
        // Set when the draft's text is completed (CompletedBoardText).
        public bool writeDone;
    }

    /// <summary>
    /// Small holder whose Clear puts every field back to the same defaults as its initializers.
    /// </summary>
    private sealed class BlogBOARD_INFO
    {
        public int idPosition = -1;
        public int nameEnabled = 0;
        public bool drq = false;
        public void Clear()
        {
            this.idPosition = -1;
            this.nameEnabled = 0;
            this.drq = false;
        }
    }

    public enum eBLOG_BOARD
    {
        idPosition, nameEnabled, dataCount, childLock, nextQuery, MAKE_BG_SEQ, FRIEND_DEVOTEE,
    }

    public enum eSTYLE_BOARD
    {
        BLOG, MAKE_NEW_GUESTBOOK_G, MAKE_BG, REPLY_TEXTBOX, MAKE_NEW_GUESTBOOK_S, pane,
    }

    /// <summary>
    /// Returns true when the write should be blocked, false when it may go ahead. Blocking can only
    /// happen once requestChangeTable holds at least 1000 entries.
    /// </summary>
    private bool isBoardTime()
    {
        Dictionary<int, DateTime> UserBoardLog = GlobalData.requestChangeTable;
        DateTime NowTime = GlobalData.GetServerTime();
        if (UserBoardLog.Count < 1000)
        {
            //로그 1000건 미만은 무조건 통과
            return false;
        }
        int WriteCount = 0;
        // Only entries younger than one minute against GlobalData.GetServerTime() count.
        foreach (DateTime LogTime in UserBoardLog.Values)
        {
            if ((NowTime - LogTime).TotalMinutes < 1)
                WriteCount = WriteCount + 1;
        }
        // With 1000 or more entries but none from the last minute, the write is still allowed.
        if (WriteCount < 1)
        {
            return false;
        }
        // Blocking shows a 2-second message, enlarged to 1.2 scale and tinted red, before
        // returning true.
        shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7939), 2.0f);
        shortTimeMessage.messageLabel.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        shortTimeMessage.messageLabel.color = new Color32(255, 150, 150, 255);
        return true;
    }

    /// <summary>
    /// Acts only when the viewed profile (drs) or the post's writer (memo) is the current account;
    /// otherwise nothing is sent.
    /// </summary>
    private void EraseBoard(int idx, BlogBoard_ITEM board)
    {
        if (profileBox.drs == GlobalData.myAccountInfo.idPosition || board.memo == GlobalData.myAccountInfo.idPosition)
        {
            // isReplyMode stays true until Recv_sendEraseBoard or Error_sendEraseBoard clears it.
            isReplyMode = true;
            profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)1253));
            // The request sends this.nextUri, not idx, so nextUri must already hold the target id;
            // both callbacks reset it to -1.
            GlobalData.dataProtocol.ProcessDatabase(this.nextUri, board.drf, this.variableDisposed, this.Recv_sendEraseBoard, this.Error_sendEraseBoard);
        }

    }

    private void Recv_sendEraseBoard(string xmlData)
    {
        isReplyMode = false;
        profileBox.dwc.Net_LoadingOFF();
        // boardState is reset on every reply, including null or malformed XML.
        boardState = -1;
        if (xmlData == null)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)308));
            return;
        }
        XmlDocument xmlDoc = new XmlDocument();
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)308), xmlData);
            return;
        }
        // Reads document/resultCode and document/resultType under the first XML node. A missing
        // node or non-numeric text throws here, because the parse is not guarded like LoadXml is.
        XmlNode node = xmlDoc.FirstChild;
        XmlNode node1 = node.SelectSingleNode("document/resultCode");
        string stringData = node1.InnerText;
        XmlNode node2 = node.SelectSingleNode("document/resultType");
        string stringData1 = node2.InnerText;
        int dataFirst = int.Parse(stringData);
        int.Parse(stringData1);
        if (dataFirst == 0)
        {
            // Walks backwards so that removing an entry does not shift the entries still to be
            // visited. An entry is removed if its index equals nextUri, or if drf is set and its
            // nameEnabled equals nextUri.
            for (int childCount = this.currentItems.Count - 1; childCount >= 0; childCount--)
            {
                BlogBoard_ITEM dataIDX = this.currentItems[childCount];
                if (dataIDX.index != this.nextUri)
                {
                    BlogBoard_ITEM databoard = this.currentItems[childCount];
                    if (!databoard.drf)
                        continue;
                    else if (this.currentItems[childCount].nameEnabled != this.nextUri)
                        continue;
                }

                this.currentItems.Remove(this.currentItems[childCount]);
            }
            // The board text is redrawn only while dvw is false.
            if(!profileBox.dwv)
                this.SetTextBoard_Restore();

            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7504), 2.0f);
            // dve is optional; the flag is set only when it exists.
            if (this.profileBox.dve != null)
                this.profileBox.dve.cku = true; // 동일인물의 조각도감 등록 신청 활성화
        }
        else
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)226), 2.0f);
        }
        // Cleared on both the success and the failure result, so a later EraseBoard needs nextUri
        // set again.
        nextUri = -1;
    }
    private void Error_sendEraseBoard()
    {
        this.isReplyMode = false;
        this.profileBox.dwc.Net_LoadingOFF();
        nextUri = -1;
        this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)308));
    }

    /// <summary>
    /// reasonDisposed holds the id of a recommendation in flight and is -1 when idle. The first
    /// check returns early while it holds a value of 4 or more.
    /// </summary>
    public void RecommendBoard(int idx)
    {
        if (reasonDisposed >= 4)
        {
            return;
        }
        // Recommending is refused on the viewer's own profile.
        if (this.profileBox.drs == GlobalData.myAccountInfo.idPosition)
        {
            // 본인의 글은 추천불가
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7522), 2.0f);
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.dht);
            return;
        }
        // deleteIdList remembers ids that already received a reply, so the same id is refused with
        // a message instead of being sent again.
        if (deleteIdList.IndexOf(idx) < 0)
        {
            this.reasonDisposed = idx;

            GlobalData.dataProtocol.DisableStub(idx, this.variableDisposed, this.Recv_sendRecommendBoard, this.Error_sendRecommendBoard);
        }
        else
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7520), 2.0f);
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.dht);
        }
    }

    /// <summary>
    /// Does not touch isReplyMode or the loading overlay, unlike the erase reply.
    /// </summary>
    private void Recv_sendRecommendBoard(string xmlData)
    {
        boardState = -1;
        if (xmlData == null)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)308));
            return;
        }
        XmlDocument xmlDoc = new XmlDocument();
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)308), xmlData);
            return;
        }
        XmlNode node = xmlDoc.FirstChild;
        XmlNode node1 = node.SelectSingleNode("document/resultCode");
        string stringData = node1.InnerText;
        XmlNode node2 = node.SelectSingleNode("document/resultType");
        string stringData1 = node2.InnerText;
        int dataFirst = int.Parse(stringData);
        int dataSecond = int.Parse(stringData1);
        if (dataFirst == 0)
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7523), 2.0f);
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.dht);        
            // Updates the count only when the selected entry still exists and is the recommended
            // post; otherwise only the message is shown.
            if (this.selectedIndex > -1)
            {
                if (this.selectedIndex < this.currentItems.Count)
                {
                    BlogBoard_ITEM temp = this.currentItems[this.selectedIndex];
                    if (temp.index == this.reasonDisposed)
                    {
                        // The list holds struct copies, so the entry is removed, incremented and
                        // inserted at the same index. Example: childFilter 3 becomes 4, and the
                        // label shows the 7528 text followed by 4.
                        BlogBoard_ITEM data = this.currentItems[this.selectedIndex];
                        this.currentItems.Remove(data);
                        data.childFilter = data.childFilter + 1;
                        this.currentItems.Insert(this.selectedIndex, data);
                        ((global::UILabel)this.profileBox.dvn.GetComponent(typeof(global::UILabel))).text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7528) + this.currentItems[this.selectedIndex].childFilter;
                        this.SetTextBoard_Restore();
                    }

                }
            }
        }
        else if (dataSecond == 1)
        {
            // resultType 1 shows the failure text without the message background that the other
            // failure case sets.
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7521), 2.0f);
        }
        else
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7521), 2.0f);
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.dht);
        }
        // Any reply, whether success or failure, puts the id into deleteIdList.
        if (this.reasonDisposed >= 0)
        {
            this.deleteIdList.Add(this.reasonDisposed);
        }
        this.reasonDisposed = -1;
    }
    /// <summary>
    /// On transport failure the id is not added to deleteIdList, so the same post can be
    /// recommended again.
    /// </summary>
    private void Error_sendRecommendBoard()
    {
        reasonDisposed = -1;
        nextUri = -1;
    }


    /// <summary>
    /// Closes the short-time popup and its camera, then either shows the photo source popup or goes
    /// straight to the gallery path.
    /// </summary>
    public void PortraitBtnProc(GameObject obj)
    {
        shortTimeMessage.InActivePopupBox();
        shortTimeMessage.popupCamera.active = false;

        if (GlobalData.agc == true)
        {
            // The popup is built once and reused; later presses only reactivate it.
            if (this.photoObject == null)
            {
                this.photoObject = PhotoLoadingPopup(shortTimeMessage.popupRoot, true, base.gameObject, "SelPhotoBtnProc");
            }
            photoObject.SetActiveRecursively(true);
        }
        else
        {
            SelPhotoBtnProc(null);
        }
    }

    /// <summary>
    /// Loads one of two prefabs, parents it under tParent at zero position and unit scale, and
    /// routes every button in it to funcName on target.
    /// </summary>
    public static GameObject PhotoLoadingPopup(Transform tParent, bool bType, GameObject target, string funcName)
    {
        string PrefPath;

        if (bType == false)
        {
            PrefPath = "UIPrefab/BB_sub5_PhotoLoadingPop_Press";
        }
        else
        {
            PrefPath = "UIPrefab/BB_sub5_PhotoLoadingPop_Galaxy";
        }

        GameObject pref = gsResources.Load(PrefPath); // BB_sub5_PhotoLoadingPop_Press / BB_sub5_PhotoLoadingPop_Galaxy
        GameObject myObject = (GameObject)Instantiate(pref);
        // The common name also means repeated calls produce several objects with the same name.
        myObject.name = "CustomShortPopUpBox"; // Destroy 를 위한 공통네임 강제화
        myObject.transform.parent = tParent;
        myObject.transform.localPosition = Vector3.zero;
        myObject.transform.localScale = Vector3.one;

        // Only direct children are visited; buttons nested deeper are not rewired.
        for (int i = 0; i < myObject.transform.GetChildCount(); i++)
        {
            Transform pBox = myObject.transform.GetChild(i);
            UIButtonMessage pMsg = pBox.GetComponent<UIButtonMessage>();
            if (pMsg != null)
            {
                pMsg.target = target;
                pMsg.functionName = funcName;
            }

            // The child named BitmapLabel gets localized text and a 24-line limit.
            if (pBox.name.Equals("BitmapLabel"))
            {
                pBox.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)1525);
                pBox.GetComponent<UILabel>().maxLineCount = 24;
            }
        }
        return myObject;
    }


    /// <summary>
    /// Select photo button
    /// </summary>
    /// <param name="obj"></param>
    private void SelPhotoBtnProc(GameObject obj)
    {
        // Closes the popup first, since this runs both as a button callback and as a direct call
        // with null.
        shortTimeMessage.Close_Popup();

        // The DF_LoginMenu button plays the back sound and takes the cancel path instead of
        // opening a picker.
        if (obj != null && obj.name == "DF_LoginMenu")
        {
            profileBox.dwf.Play("UI_GalaxyPhotoLoadingPop_Select");
            photoCancel(string.Empty);
            return;
        }

        // Frees cached textures and unused assets before a possibly large photo is loaded.
        portraitMgr.ClearFileMaterialSizeOver(1);

        Resources.UnloadUnusedAssets();
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // While isBoardOpen is true, photoLoaded and photoCancel forward plugin results to
        // profileBox.dvg instead of handling them here.
        isBoardOpen = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            //PluginManager 변경대응 처리
            if( obj != null && obj.name == "DF_PressView" )
            {
                SOLMEVIAAndroidPluginManager.Instance().RequestCamera();
            }
            else
            {
                SOLMEVIAAndroidPluginManager.Instance().RequestPhotoGallery();
            }
        }

        // Editor and web player have no plugin, so a local test file is loaded directly into
        // SetFileTexutre.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            this.TestImageLoad();
        }
    }

    /// <summary>
    /// The plugin events are static, so handlers added here must be removed in OnDisable. Otherwise
    /// a disabled or destroyed board would still be called, or handlers would stack on each enable.
    /// </summary>
    private void OnEnable()
    {
        SOLMEVIAAndroidPluginManager.photoGallerySelectEvent += photoLoaded;
        SOLMEVIAAndroidPluginManager.photoGallerySelectCancleEvent += photoCancel;

        SOLMEVIAAndroidPluginManager.cameraTakePictureEvent += photoLoaded;
        SOLMEVIAAndroidPluginManager.cameraCancleEvent += photoCancel;
    }

    private void OnDisable()
    {
        SOLMEVIAAndroidPluginManager.photoGallerySelectCancleEvent -= photoCancel;
        SOLMEVIAAndroidPluginManager.photoGallerySelectEvent -= photoLoaded;

        SOLMEVIAAndroidPluginManager.cameraTakePictureEvent -= photoLoaded;
        SOLMEVIAAndroidPluginManager.cameraCancleEvent -= photoCancel;
    }

    /// <summary>
    /// Texture 읽은 후 작업 처리
    /// </summary>
    /// <param name="texture"></param>
    public void Board_textureLoaded(Texture2D texture)
    {
        // Consumes the given texture, which is destroyed after the first scale, and produces a
        // square thumbnail of sessionHandle pixels plus a centre crop.
        float heightLen = (float)texture.height / texture.width;
        float widthLen = (float)texture.width / texture.height;

        // 썸네일
        int controlType;
        int imageRateLen;
        int subLen;

        // controlType is the short side used for the thumbnail: 256, or a smaller height, or
        // otherwise a smaller width.
        controlType = 256;

        if (texture.height < controlType)
            controlType = texture.height;
        else if (texture.width < controlType)
            controlType = texture.width;

        // Scales so that the short side equals controlType. Example: 1920x1080 gives heightLen
        // 0.5625 and widthLen about 1.778, so 455x256; 768x1024 gives 256x341.
        if (heightLen < 1.0f)
        {
            imageRateLen = (int)(controlType * widthLen);
            subLen = controlType;
        }
        else
        {
            imageRateLen = controlType;
            subLen = (int)(controlType * heightLen);
        }

        Texture2D sendCenterX = GlobalData.ScaleTexture(texture, imageRateLen, subLen);
        UnityEngine.Object.DestroyImmediate(texture);
        texture = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
        GC.WaitForPendingFinalizers();

        int offsetX;
        int offsetY;
        // Centres a controlType square on the long axis. Example: 455x256 gives offsetX
        // (455-256)/2 = 99; 256x341 gives offsetY 42.
        if (heightLen < 1.0f)
        {
            offsetY = 0;
            offsetX = ((sendCenterX.width - sendCenterX.height) / 2);
        }
        else
        {
            offsetX = 0;
            offsetY = ((sendCenterX.height - sendCenterX.width) / 2);
        }

        Texture2D tempGage = GlobalData.CropTexture(sendCenterX, offsetX, offsetY, controlType, controlType);
        Texture2D textureThumb = GlobalData.ScaleTexture(tempGage, this.sessionHandle, this.sessionHandle);
        UnityEngine.Object.DestroyImmediate(tempGage);
        tempGage = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // 원본 판단
        Texture2D textureCenter;
        // Portrait input becomes a 16:10 strip across the full width. Example: 256x341 gives
        // height 256*10/16 = 160 and offsetY (341-160)/2 = 90.
        if (heightLen > 1.0f)
        {
            offsetX = 0;
            subLen = (sendCenterX.width * 10 / 16);
            offsetY = (sendCenterX.height - subLen) / 2;
            imageRateLen = sendCenterX.width;
            textureCenter = GlobalData.CropTexture(sendCenterX, offsetX, offsetY, imageRateLen, subLen);
        }
        else if (widthLen > 1.1f)	// 16:9.. 비율의 포트레이트 선택하면 1.0보다 살짝 큰경우가 있더라..
        {
            // Wide input becomes a 16:10 crop across the full height. Example: 455x256 gives width
            // 409 and offsetX (455-409)/2 = 23. Ratios up to 1.1 keep the scaled texture
            // unchanged.
            offsetY = 0;
            imageRateLen = sendCenterX.height * 16 / 10;
            offsetX = (sendCenterX.width - imageRateLen) / 2;
            subLen = sendCenterX.height;
            textureCenter = GlobalData.CropTexture(sendCenterX, offsetX, offsetY, imageRateLen, subLen);
        }
        else
        {
            textureCenter = sendCenterX;
        }

        textureCenter.filterMode = FilterMode.Trilinear;
        textureThumb.filterMode = FilterMode.Trilinear;

        // 이미지 성공
        if (this.lastWindow >= 0)
        {
            // For a new post, the textures are kept on the board. When akg is set, the privacy
            // popup opens first; otherwise the upload goes out with -1 as the post id.
            this.photoTexture = textureCenter;
            this.thumbTexture = textureThumb;
            if (GlobalData.akg == true)
            {
                this.PopupPrivacyBoard();
            }
            else
            {
                this.UploadBoardPhoto(-1, textureThumb, textureCenter);
            }
        }
        else if (this.childVersion >= 0)
        {
            // childVersion indexes currentItems, and that entry's index is the upload target.
            this.photoTexture = textureCenter;
            this.thumbTexture = textureThumb;
            this.UploadBoardPhoto(this.currentItems[this.childVersion].index, textureThumb, textureCenter);

        }
        else
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7516), 2.0f);
        }
    }

    /// <summary>
    /// msg is a local file path from the plugin. A missing file is handled like a cancel.
    /// </summary>
    private void photoLoaded(string msg)
    {
        if (this.isBoardOpen == true)
        {
            this.profileBox.dvg.photoLoaded(msg);
            return;
        }

        string filename = msg;
        FileInfo fileInfo = new FileInfo(filename);
        if (fileInfo.Exists)
        {
            this.StartCoroutine(this.SetFileTexutre("file://" + filename));
        }
        else
        {
            photoCancel(string.Empty);
        }
    }

    /// <summary>
    /// For a new post, a confirm popup lets the user return to the board or abandon the post;
    /// otherwise only a message is shown.
    /// </summary>
    private void photoCancel(string msg)
    {
        if (this.isBoardOpen == true)
        {
            this.profileBox.dvg.photoCancel(msg);
            return;
        }

        if (this.lastWindow >= 0)
        {
            shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)8055), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7545), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)1904), base.gameObject, "photoCanel_BtnProc");
        }
        else
        {
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7517), 2.0f);
        }
    }

    /// <summary>
    /// EditCancel reopens the privacy board; any other button abandons the input board.
    /// </summary>
    private void photoCanel_BtnProc(GameObject obj)
    {
        shortTimeMessage.Close_Popup();

        if (obj.name == "EditCancel")
        {
            this.PopupPrivacyBoard();
        }
        else
        {
            this.CancelInputBoard();
        }

        NxSoundMgr.CreateObject().Play("UI_GalaxyPhotoLoadingPop_Back");
    }

    /// <summary>
    /// Runs as a coroutine and repeats the Board_textureLoaded steps on a texture read from a file
    /// URL, so the worked sizes there apply here too.
    /// </summary>
    private IEnumerator SetFileTexutre(string filename)
    {
        profileBox.dwc.inputBlocker.active = true;
        profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)17));

        // The short wait lets the loading overlay appear before the blocking load starts.
        yield return new WaitForSeconds(0.1f);

        WWW www = new WWW(filename);

        // wait for finished
        yield return www;

        // assign texture
        if (www.texture != null)
        {
            // When the load yields no texture, all processing is skipped, but the loading overlay
            // is still turned off at the end.
            Texture2D tempTex = www.texture;

            #region 텍스쳐 로딩뒤 작업

            float heightLen = (float)tempTex.height / tempTex.width;
            float widthLen = (float)tempTex.width / tempTex.height;

            int controlType = 256;

            if (tempTex.height < controlType)
                controlType = tempTex.height;
            else if (tempTex.width < controlType)
                controlType = tempTex.width;

            int imageRateLen;
            int subLen;
            if (heightLen < 1.0f)
            {
                imageRateLen = (int)(controlType * widthLen);
                subLen = controlType;
            }
            else
            {
                imageRateLen = controlType;
                subLen = (int)(controlType * heightLen);
            }

            Texture2D sendCenter = GlobalData.ScaleTexture(tempTex, imageRateLen, subLen);

            // 고해상도 리사이즈
            UnityEngine.Object.DestroyImmediate(tempTex);
            tempTex = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            int offsetX;
            int offsetY;
            if (heightLen < 1.0f)
            {
                offsetY = 0;
                offsetX = ((sendCenter.width - sendCenter.height) / 2);
            }
            else
            {
                offsetX = 0;
                offsetY = ((sendCenter.height - sendCenter.width) / 2);
            }

            Texture2D tempGage = GlobalData.CropTexture(sendCenter, offsetX, offsetY, controlType, controlType);
            Texture2D textureThumb = GlobalData.ScaleTexture(tempGage, this.sessionHandle, this.sessionHandle);
            
            // 고해상도 리사이즈
            UnityEngine.Object.DestroyImmediate(tempGage);
            tempGage = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            Texture2D textureCenter;

            if (heightLen > 1.0f)
            {
                offsetX = 0;
                subLen = (sendCenter.width * 10 / 16);
                offsetY = (sendCenter.height - subLen) / 2;
                imageRateLen = sendCenter.width;

                textureCenter = GlobalData.CropTexture(sendCenter, offsetX, offsetY, imageRateLen, subLen);
            }
            else if (widthLen > 1.1f)	// 16:9.. 비율의 포트레이트 선택하면 1.0보다 살짝 큰경우가 있더라..
            {
                offsetY = 0;
                imageRateLen = sendCenter.height * 16 / 10;
                offsetX = (sendCenter.width - imageRateLen) / 2;
                subLen = sendCenter.height;

                textureCenter = GlobalData.CropTexture(sendCenter, offsetX, offsetY, imageRateLen, subLen);
            }
            else
            {
                textureCenter = sendCenter;
            }


            textureCenter.filterMode = FilterMode.Trilinear;
            textureThumb.filterMode = FilterMode.Trilinear;

            // 이미지 성공
            if (this.lastWindow >= 0)
            {
                this.photoTexture = textureCenter;
                this.thumbTexture = textureThumb;
                if (GlobalData.akg == true)
                {
                    this.PopupPrivacyBoard();
                }
                else
                {
                    this.UploadBoardPhoto(-1, textureThumb, textureCenter);
                }
            }
            else if (this.childVersion >= 0)
            {
                this.photoTexture = textureCenter;
                this.thumbTexture = textureThumb;
                this.UploadBoardPhoto(this.currentItems[this.childVersion].index, textureThumb, textureCenter);
            }
            else
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7516), 2.0f);
            }

            #endregion
        }

        // Runs on both the success path and the no-texture path.
        this.profileBox.dwc.Net_LoadingOFF();
    }

    /// <summary>
    /// Returns true only when the file exists under GlobalData.photoPath and the load coroutine has
    /// started.
    /// </summary>
    private bool TestImageLoader(string filename)
    {
        string fullname = GlobalData.photoPath + filename;
        FileInfo fileInfo = new FileInfo(fullname);
        if (fileInfo.Exists)
        {
            this.StartCoroutine(this.SetFileTexutre("file://" + fullname));
            return true;
        }

        return false;
    }

    private void TestImageLoad()
    {
        // The file name comes from previousWrapper, which goes up after every attempt, whether it
        // succeeded or not.
        bool success = this.TestImageLoader("photo" + (this.previousWrapper & 2) + ".jpg");
        if (!success)
        {
            // A missing test file abandons a new post; for an existing entry nothing further
            // happens.
            if (this.lastWindow >= 0)
            {
                CancelInputBoard();
            }
        }
        this.previousWrapper++;
    }

    void NetworkError(string desc)
    {
        shortTimeMessage.OpenNetworkError(desc);
    }

    /// <summary>
    /// Looks the popup up by object name and does nothing when it is not found, unlike the
    /// one-argument overload, which uses the board's own shortTimeMessage.
    /// </summary>
    void NetworkError(string desc, string xmlError)
    {
        GameObject obj = GameObject.Find("ShortTimeMessage");
        if (obj != null)
        {
            ShortTimeMessage info = obj.GetComponent<ShortTimeMessage>();
            info.OpenNetworkError(desc, xmlError);
        }
    }

    private string DateTimeToString(DateTime dateTime)
    {
        return GlobalData.GetElapsedTimeString(dateTime);
    }

    /// <summary>
    /// The flag is set before the request is sent, and Error_sendReqPBLog clears it again when the
    /// request fails.
    /// </summary>
    private void ReqUserLog()
    {
        isUserLogLoaded = true;
        GlobalData.dataProtocol.QuoteActivity(Recv_sendReqPBLog, Error_sendReqPBLog);
    }

    private void Error_sendReqPBLog()
    {
        isUserLogLoaded = false;
    }
}
