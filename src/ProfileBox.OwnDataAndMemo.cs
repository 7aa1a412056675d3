/*
 * Copies the signed-in account's profile values from GlobalData into this component, skins the
 * profile sprites for an own, other or broadcast view, and runs the popup that sends a memo.
 * LoadMyAccountData fills the fields, reconciles the clan tag, copies broadcast poster data, and
 * then calls SetProfileLabelText and SetTitleTop. InitProfileSprite stores the sprite references
 * that SetProfileAtlas later renames and tints. For memos, ShowPresentMemo builds the popup once
 * and wires its callbacks, and BtnProc_PresentMemo on OK calls SendPresentMemo. SendPresentMemo
 * validates the text and sends a request whose reply reaches Recv_sendMemoUseInventory or
 * Error_sendMemoUseInventory.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public partial class ProfileBox : MonoBehaviour {

    //---------------------------------
    // SetProfile
    //---------------------------------
    void LoadMyAccountData()
    {
        // 자신의 데이터를 읽어온다. UUID, FBID
        drt       = GlobalData.myAccountInfo.idPosition;
        // Most values are turned into strings with ToString, so these fields are snapshots for
        // display; later changes to myAccountInfo show only after this method runs again.
        nextQuery      = GlobalData.myAccountInfo.childFilter;
        childFilter     = GlobalData.myAccountInfo.atb .ToString();
        queryInstance    = GlobalData.myAccountInfo.queryInstance;
        lastColor = GlobalData.myAccountInfo.lastColor;

        captionCollection = GlobalData.myAccountInfo.nameEnabled;
        childLock    = GlobalData.myAccountInfo.exp .ToString();
        childVersion        = GlobalData.myAccountInfo.atf.ToString();

        reasonMap     = GlobalData.myAccountInfo.ate.ToString();
        valuesMap         = GlobalData.myAccountInfo.ath .ToString();
        rootHandler      = GlobalData.myAccountInfo.pathInstance.ToString();

        outputEnabled     = GlobalData.myAccountInfo.atg.ToString();
        nextUri = GlobalData.myAccountInfo.reasonMap.ToString();

        dataCount         = GlobalData.myAccountInfo.level .ToString();
        nameCount     = GlobalData.myAccountInfo.nextContainer .ToString();

        pathInstance     = GlobalData.myAccountInfo.atc.ToString();

        queryCache     = GlobalData.myAccountInfo.atj;

        nextOutput     = GlobalData.myAccountInfo.ati;
        variableDisposed      = GlobalData.myAccountInfo.lastWindow;

        propStoreToken = GlobalData.myAccountInfo.atn.ToString();
        queryToken      = GlobalData.myAccountInfo.ato.ToString();
        reasonInstance        = GlobalData.myAccountInfo.queryToken;
        versionInstance    = GlobalData.myAccountInfo.reasonInstance;

        lockID     = GlobalData.myAccountInfo.atp.ToString();

        dru = GlobalData.myAccountInfo.atq;

        // Unlike its neighbours, this value comes from GlobalData.gqv rather than from
        // myAccountInfo.
        parentOptions = GlobalData.gqv(DeckData.atk).ToString();
        reasonDisposed = GlobalData.ags.ToString();

        // These fields are cleared to null, so anything reading them sees no value until they are
        // filled again.
        uriMap     = null;
        propStoreEnabled     = null;
        valuesHeader          = null;

        versionCount        = null;
        sessionMap          = null;

        // 클랜이 없거나 크란의 Tag 가 없으면 사라지게...
        string tagValue;

        // With no "cp" key the tag is cleared both here and in the account record. A non-empty tag
        // that differs from atj is stored in both places, and the portrait for drt is removed. An
        // empty tag leaves queryCache with the atj value copied above.
        if ( !GlobalData.myAccountInfo.stringMapA.TryGetValue("cp", out tagValue) )
        {
            queryCache = string.Empty;
            GlobalData.myAccountInfo.atj = queryCache;
        }
        else
        if ( tagValue != string.Empty)
        {
            if ( tagValue != GlobalData.myAccountInfo.atj)
            {
                GlobalData.myAccountInfo.atj = tagValue;
                queryCache = tagValue;

                dug.RemovePortrait(drt);
            }
        }

        // A zero GlobalData.ajc adds no photo frame; the frame is registered for drs, not drt.
        if ( GlobalData.ajc != 0 )
        {
            dug.AddPhotoFrameUser( drs, GlobalData.ajc);
        }

        // In broadcast state the poster fields are copied from GlobalData.BroadCastInfo, and a missing
        // poster URL falls back to the default poster. drw set here later switches SetProfileAtlas
        // to the broadcast look.
        if ( GlobalData.HasStatus( dru, euStatus.BROAD_GET_DONE) )
        {
            drw = true;

            drv.dataCount = GlobalData.BroadCastInfo.dataCount;
            drv.childLock = GlobalData.BroadCastInfo.childLock;
            drv.idPosition = GlobalData.BroadCastInfo.idPosition;
            drv.nameEnabled = GlobalData.BroadCastInfo.nameEnabled;

            // Only null falls back to the default poster; an empty URL string is kept as it is.
            if ( drv.dataCount == null )
            {
                drv.dataCount = GetPosterDefaultUrl();
            }
        }

        // Runs after every field above is assigned, including the broadcast poster fields.
        SetProfileLabelText();

        dup = true;
        SetTitleTop(true);

        // The texture background is set only when variableDisposed is non-null, dui equals 1 and
        // the board is not open.
        if (variableDisposed != null)
        {
            if (dui == 1 && !dvf.isBoardOpen)
            {
                SetTextureBackground();
            }
        }
    }

    //---------------------------------
    public static string GetPosterUrl(string uid, string path)
    {
        // 이미 url주소라면 반환
        if ( path.IndexOf("http://") >= 0 || path.IndexOf("https://") >= 0)
        {
            return path;
        }

        // Any other path is made absolute by prefixing resourceSvrURI to what ToggleDialog builds
        // from uid and path.
        return GlobalData.resourceSvrURI + GlobalData.dataProtocol.ToggleDialog(uid, path);
    }

    public static string GetPosterDefaultUrl()
    {
        // Built the same way as a resolved poster URL, but from the fixed path in GlobalData.alr.
        return GlobalData.resourceSvrURI + GlobalData.alr;
    }

    //---------------------------------
    void InitProfileSprite()
    {
        // Each object is found by name, so a missing object makes GetComponent throw on null. dxz
        // needs at least ten slots, and SetProfileAtlas relies on this index order, so dxz[4] must
        // stay Profile_topBG3.
        dxz[0] = GameObject.Find("Profile_BG").GetComponent<UISlicedSprite>();
        dxz[1] = GameObject.Find("Profile_BG2").GetComponent<UISlicedSprite>();
        dxz[2] = GameObject.Find("Profile_topBG").GetComponent<UISlicedSprite>();
        dxz[3] = GameObject.Find("Profile_topBG2").GetComponent<UISlicedSprite>();
        dxz[4] = GameObject.Find("Profile_topBG3").GetComponent<UISlicedSprite>();
        dxz[5] = GameObject.Find("BlogBg2").GetComponent<UISlicedSprite>();
        dxz[6] = GameObject.Find("BlogBg3").GetComponent<UISlicedSprite>();
        dxz[7] = GameObject.Find("BlogBg4").GetComponent<UISlicedSprite>();
        dxz[8] = GameObject.Find("Profile_Heibox_BG").GetComponent<UISlicedSprite>();
        dxz[9] = GameObject.Find("Messaage_BG").GetComponent<UISlicedSprite>();

        dye    = GameObject.Find("Profile_Heibox_Crown").GetComponent<UISprite>();
        dya      = GameObject.Find("Profile_Heibox_VIP").GetComponent<UISprite>();
        dyb    = GameObject.Find("State_BG").GetComponent<UISprite>();
        dyc  = GameObject.Find("Channel_BG").GetComponent<UISprite>();
        dyd = GameObject.Find("Profile_Heibox_Layer").GetComponent<UISprite>();
        dyf = GameObject.Find("Profile_Heibox_levelTwo").GetComponent<UILabel>();

    }


    //---------------------------------
    // 내것인지 상대방 것인지 표시
    void SetProfileAtlas(bool bMine)
    {
        // Both branches assign a sprite name to all ten dxz entries and to dya, dyb and dye, so
        // switching between own and other views replaces the whole set.
        if (bMine)
        {
            // Mine
            (dxz[0]).spriteName = "dialog1_bg";
            (dxz[1]).spriteName = "gm_blank01_dimmer3" ;
            dya.spriteName = "barTop_bg";
            dyb.spriteName = "topBar_blur";
            dye.spriteName = "banner_01";
            (dxz[2]).spriteName = "barBg_01";
            (dxz[3]).spriteName = "barBg_02";
            (dxz[4]).spriteName = "barBg_03";
            (dxz[5]).spriteName = "layerBg_01";
            (dxz[6]).spriteName = "oval_line";
            (dxz[7]).spriteName = "State_BG";
            (dxz[8]).spriteName = "img_sns_bg1";
            (dxz[9]).spriteName = "img_sns_bg3";

            // The same green tint is applied to the fading colour of dvf and to the level label
            // dyf.
            dvf.fadedColor                      = new Color32(52, 177, 114, 255);
            dyf.color        = new Color32(52, 177, 114, 255);
        }
        else
        {
            (dxz[0]).spriteName = "dialog4_bg";
            (dxz[1]).spriteName = "gm_blank01_dimmer4";
            dya.spriteName = "wzr_02_popup_Layer_L_8";
            dyb.spriteName = "State_BG";
            dye.spriteName = "wzr_02_popup_img_m_4";
            (dxz[2]).spriteName = "wzr_02_popup_img_M_7";
            (dxz[3]).spriteName = "wzr_02_popup_img_m_7";
            (dxz[4]).spriteName = "wzr_02_popup_img_m_8";
            (dxz[5]).spriteName = "wzr_02_popup_img_M_10";
            (dxz[6]).spriteName = "wzr_02_popup_img_m_12";
            (dxz[7]).spriteName = "topBar_blur";
            (dxz[8]).spriteName = "wzr_02_popup_img_m_5";
            (dxz[9]).spriteName = "wzr_02_popup_img_m_9";

            dvf.fadedColor                      = new Color32(142, 224, 148, 255);
            dyf.color        = new Color32(142, 224, 148, 255);
        }

        // The broadcast block runs after the own/other choice, so it overrides that choice for
        // dya, dxz[1], dxz[4], dxz[8] and dyb whatever bMine is.
        if( drw)
        {
            dya.spriteName     = "wzr_02_popup_Layer_L_13";
            (dxz[4]).spriteName = "wzr_02_popup_img_m_14";
            (dxz[5]).color = new Color32(63,191,74, 255);
            (dxz[1]).spriteName     = "gm_blank01_dimmer4";
            (dxz[1]).color  = new Color32(153, 51, 51,  111);

            (dxz[8]).spriteName = "wzr_02_popup_img_m_14";
            (dxz[8]).color = new Color32(14,51,4,  255);

            dyb.spriteName  = "State_BG";
            dyb.color = new Color32(63, 50, 17, 255);

            // dyg records whether the broadcast look was applied during the last call.
            dyg = true;
        }
        else
        {
            (dxz[5]).color = Color.white;
            (dxz[6]).color = Color.white;
            (dxz[7]).color = Color.white;
            dyb.color   = Color.white;
            // When no broadcast is shown, the tints of dxz[5] to dxz[7] and dyb are set back to
            // white.
            dyg = false;
        }

        dya.enabled = true;

        // dyc and dyd copy the final sprite name of dyb, so they must be set after both branches
        // above.
        dyc.spriteName    = dyb.spriteName;
        dyd.spriteName    = dyb.spriteName;
    }

    //---------------------------------
    int GetBirthSign(string birthday)
    {
        // Convert.ToDateTime uses the current culture. An unparsable string throws
        // FormatException, and a null string gives DateTime.MinValue, which is 1 January and falls
        // through to Capricorn.
        DateTime date = Convert.ToDateTime(birthday);
        int month = date.Month;
        int day = date.Day;

        // The ranges are tested in calendar order. For example, 21 March fails the Aquarius and
        // Pisces tests and returns ARIES.
        if ((month == 1 && day >= 20) || (month == 2 && day <= 18))
            return (int)BIRTH_SIGN.AQUARIUS;

        if ((month == 2 && day >= 19) || (month == 3 && day <= 20))
            return (int)BIRTH_SIGN.PISCES;

        if ((month == 3 && day >= 21) || (month == 4 && day <= 19))
            return (int)BIRTH_SIGN.ARIES;

        if ((month == 4 && day >= 20) || (month == 5 && day <= 20))
            return (int)BIRTH_SIGN.TAURUS;

        if ((month == 5 && day >= 21) || (month == 6 && day <= 21))
            return (int)BIRTH_SIGN.GEMINI;

        if ((month == 6 && day >= 22) || (month == 7 && day <= 22))
            return (int)BIRTH_SIGN.CANCER;

        if ((month == 7 && day >= 23) || (month == 8 && day <= 22))
            return (int)BIRTH_SIGN.LEO;

        if ((month == 8 && day >= 23) || (month == 9 && day <= 22))
            return (int)BIRTH_SIGN.VIRGO;

        if ((month == 9 && day >= 23) || (month == 10 && day <= 22))
            return (int)BIRTH_SIGN.LIBRA;

        if ((month == 10 && day >= 23) || (month == 11 && day <= 21))
            return (int)BIRTH_SIGN.SCORPIO;

        if ((month == 11 && day >= 22) || (month == 12 && day <= 22))
            return (int)BIRTH_SIGN.SAGITTARIUS;

        // Only dates from 23 December to 19 January reach this line; 19 January fails every test
        // above.
        return (int)BIRTH_SIGN.CAPRICORN;
    }

    // 새로고침 돌리기
    public IEnumerator RotateLoadingTop()
    {
        dul = false;
        yield return new WaitForSeconds( 0.3f);
        // dul is cleared again after the wait, so anything that set it during those 0.3 seconds is
        // overwritten before SetProfile runs.
        dul = false;

        SetProfile( drs);

        yield return new WaitForSeconds( 0.85f); 

        // About 0.85 seconds after the reload, the cameras of dve and of any Messenger or RankBox
        // present are turned back on. An object that is not found is skipped.
        if ( dve != null)
        {
            dve.ActiveCamera( true);
        }

        GameObject target = GameObject.Find( "Messenger");
        if ( target)
        {
            target.GetComponent<Messenger>().ActiveCamera( true);
        }

        target = GameObject.Find( "RankBox");
        if ( target)
        {
            target.GetComponent<RankBox>().ActiveCamera( true);
        }

        yield return null;
    }

    //---------------------------------
    // SendMemo
    //---------------------------------
    void ShowPresentMemo()
    {
        dvj.InActivePopupBox();
        dvj.popupCamera.active = true;
        dvj.blackMask.active = false;

        // The popup object is created on the first call only; later calls reuse previousLine and
        // skip the child wiring.
        if( previousLine == null)
        {
            // 한번도 사용하지 않은 경우
            previousLine = dvj.Add_ShortTimePrefab(csProfilePopup.efJ, gameObject, csProfilePopup.eft, out dyh);
            int i = 0;

            // Children are matched by name, and a name not listed here is ignored. If a
            // "SendTitle" child exists, it replaces the dyh that Add_ShortTimePrefab returned.
            while( i < previousLine.transform.GetChildCount())
            {
                Transform tf = previousLine.transform.GetChild(i);

                switch( tf.name)
                {
                case "SendTitle"    :
                    dyh = tf.GetComponent<UILabel>();
                    break;
                case "RecevieTitle" :
                    dyi  = tf.GetComponent<UILabel>();
                    break;
                case "Input Message":
                    childManager = tf.gameObject;
                    // UIInput events go to BtnProc_InputMemo, and a press on the field goes to
                    // BtnProc_BeginInputMemo, which turns the grey hint label white.
                    tf.GetComponent<UIInput>().eventReceiver = gameObject;
                    tf.GetComponent<UIInput>().functionName = "BtnProc_InputMemo";
                    tf.GetComponent<UIButtonMessage>().target = gameObject;
                    tf.GetComponent<UIButtonMessage>().functionName = "BtnProc_BeginInputMemo";
                    break;
                case "OKMenu"        :
                    tf.GetComponent<UILabel>().text  = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.SEND_MEMO_MENU, GlobalData.ake);
                    break;
                }
                i++;
            }
        }

        // Every open refreshes the title with captionCollection, greys the hint label and empties
        // the input, so no earlier memo text is left.
        dyh.text  = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.SEND_ME_MESSAGE, captionCollection);
        dyi.color = new Color32( 153, 153, 153, 255);
        dyi.text  = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.INSERT_ME_MESSAGE);

        childManager.GetComponent<UIInput>().text  = string.Empty;
        previousLine.SetActiveRecursively( true);
        previousLine.GetComponent<Animation>().Play();

        dwf.Play( "ProfilePopup_Open");
    }

    void BtnProc_InputMemo()
    {

    }
    //---------------------------------
    void BtnProc_BeginInputMemo( GameObject obj)
    {
        dyi.color = new Color32( 255, 255, 255, 255);     
    }

    //---------------------------------
    void BtnProc_PresentMemo( GameObject obj)
    {
        // The popup is closed before the button name is checked, so every button closes it. Only
        // OK sends, and only BTNWindowClose also deactivates the memo object.
        dvj.Close_Popup();

        if ( obj.name == "OKMenu" )
        {
            SendPresentMemo( childManager.GetComponent<UIInput>().text);
        }
        else
        if (obj.name == "CancelMenu")
        {
        }
        else
        if ( obj.name == "BTNWindowClose")
        {
            dvj.InActivePopupBox();
            dvj.popupCamera.active = true;
            dvj.blackMask.active = false;
            previousLine.SetActiveRecursively( false);
        }
    }

    //---------------------------------
    void WarnigMemoText( string msg)
    {
        dvj.OpenShortTimePopup(msg, null, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.GRADE_INFOMATION), gameObject, csProfilePopup.eft);
        dvj.SetPopupBack( ShortTimeMessage.eMSGBACK.BACK);
    }

    // 인코딩 에러 문자 체크
    public static bool CheckDunkChar( string text)
    {
        // Returns true as soon as any entry of dyj occurs in the text; an empty dyj always gives
        // false.
        for( int i = 0; i < dyj.Length; i++)
        {
            if( text.IndexOf( dyj[i]) >= 0)
            {
                return true;
            }
        }

        return false;
    }

    void SendPresentMemo( string msg)
    {
        // 입력한 메모가 없으면
        if( msg == null || msg == string.Empty)
        {
            WarnigMemoText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MESSAGE_UNLEGAL_1));
            return;
        }

        if( GlobalData.IsBadWord( msg))
        {
            WarnigMemoText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MESSAGE_UNLEGAL_2));
            return;
        }

        if( CheckDunkChar( msg))
        {
            WarnigMemoText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MESSAGE_UNLEGAL_4));
            return;
        }

        if( msg.IndexOf( "\n") >= 0)
        {
            // Line breaks are sent as markup; for example, "hi\nthere" becomes "hi<br/>there".
            msg = msg.Replace( "\n", "<br/>");
        }

        // 우편함 빈칸없이
        if( GlobalData.PHM.lastWindow < csPostBox.efn)
        {
            WarnigMemoText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NET_POSTBOX));
            return;
        }

        // The loading indicator shown here is turned off by both the reply handler and the error
        // handler.
        dwc.Net_LoadingONText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SENDMSG_LOADING));
        dwc.backgroundTexture.enabled = true;

        // The request carries GlobalData.ake, csTrafficMgr.efj, the target id drt and the
        // converted message.
        GlobalData.dataProtocol.FreeControl(SERVER_CODE.MSGBOX_INSERT, GlobalData.ake, csTrafficMgr.efj.ToString(),
            drt, msg, new NetCommander.RecvFuncXML( Recv_sendMemoUseInventory), new NetCommander.ErrorFunc( Error_sendMemoUseInventory));

        dwf.Play( "ProfilePopup_Send");
    }

    //---------------------------------
    void Recv_sendMemoUseInventory( string xmlData)
    {
        if( dwc != null)
        {
            dwc.Net_LoadingOFF();
        }

        // A null reply shows TRADE_Z with code 1, and unparsable XML shows it with code 2.
        if ( xmlData == null )
        {
            GlobalData.Log( "Auth, recvProtocol_sendMessageUseInventory() NULL data..!" );
            string errorMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TRADE_Z);
            dvj.SetMessage( errorMsg, 1);
            return;
        }

        XmlDocument doc = new XmlDocument();
        // A null XmlResolver stops LoadXml from fetching any external DTD or entity.
        doc.XmlResolver = null;

        try
        {
            doc.LoadXml( xmlData);
        }
        catch(XmlException)
        {
            string errorMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TRADE_Z);

            dvj.SetMessage( errorMsg, 2);
            return;
        }
        // The reply's first node must be the root element with Status and Token children; a
        // missing node makes InnerText throw.
        XmlNode rootNode    =  doc.FirstChild;      // root node
        XmlNode statusNode  =  rootNode.SelectSingleNode( "Status");
        string stateResult    =  statusNode.InnerText;
        GlobalData.Log( "stateResult : " +   statusNode.InnerText );

        XmlNode tokenNode = rootNode.SelectSingleNode( "Token");
        string accessPath    =  tokenNode.InnerText;
        GlobalData.Log( "accessPath : " +   tokenNode.InnerText );

        int stateValue  = int.Parse( stateResult);
        // The Token must also parse as an integer, or int.Parse throws FormatException.
        int.Parse( accessPath);

        // Only status 0 counts as sent. For example, with lastWindow 5 and ake 1, lastWindow
        // becomes 4. Any other status shows INSUFFICIENT_USER with code 3.
        if( stateValue == 0 )
        {
            string no_ani_msg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MEMO_1, captionCollection);

            dvj.OpenShortTimePopup(no_ani_msg, null, GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.OK_GRADE_3700), null, null);
            dvj.SetPopupBack( ShortTimeMessage.eMSGBACK.BACK);

            dwf.Play( "Z0816");

            GlobalData.PHM.lastWindow -= GlobalData.ake;

            PBLogManager.Add_Memo( drs, captionCollection);
        }
        else
        {
            dvj.SetMessage( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INSUFFICIENT_USER), 3);
        }
    }

    //---------------------------------
    void Error_sendMemoUseInventory()
    {
        if( dwc != null)
        {
            dwc.Net_LoadingOFF();
        }

        string memoBound = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MEMO_3);
        // A network failure shows MEMO_3 with code 4, and lastWindow is not changed.
        dvj.SetMessage( memoBound, 4);
    }

    //---------------------------------
    public bool BlogVoiceGift()
    {
        // Plays the gift voice only when the voice master for GlobalData.ajw equals drs, and
        // returns whether it played.
        if( GeneralItemTable.GetVoiceMaster(GlobalData.ajw) == drs)
        {
            GlobalMusicManager.Instance.OpenVoice( eVOICE.GIFT);
            return true;
        }

        return false;
    }

    //---------------------------------
    public bool BlogVoiceFriend()
    {
        // Same test as BlogVoiceGift, but plays the friend voice.
        if( GeneralItemTable.GetVoiceMaster(GlobalData.ajw) == drs)
        {
            GlobalMusicManager.Instance.OpenVoice( eVOICE.FRIEND);
            return true;
        }

        return false;
    }
}
