/*
 * Runs the messenger's server traffic for friends, messages and complaints, and keeps an encrypted
 * on-disk cache of friend-interest XML. Each public request stores its arguments in fields, resets
 * one shared retry counter and hands success and error callbacks to GlobalData.dataProtocol or
 * GlobalData. Error callbacks resend from those fields until the counter passes retryMax, then
 * show a network error through the ShortTimeMessage object. Replies are checked by
 * NetworkAlertManager.CheckResponse, and most paths set m_Messenger.chg so the messenger sees a
 * change. The static XML parser fills FriendInfo and MatchUserData records, and the static Sv/Del
 * helpers map a section number to a cache file under the persistent data path.
 */
using UnityEngine;
using System.Collections;
using System.IO;

using System.Xml;
using System;


public partial class MessageNetworkManager : MonoBehaviour
{

    /// <summary>
    /// Found by name in Start; it checks each server reply through CheckResponse, and a null result
    /// from it is treated as a failed or rejected reply throughout.
    /// </summary>
    public NetworkAlertManager m_NetworkAlertBox;
    Messenger m_Messenger;

    /// <summary>
    /// Recv_sendReqFriendInfo indexes into this list by the friend's position, so the friend must
    /// already be in it when that reply arrives.
    /// </summary>
    BetterList<FriendInfo> m_FriendList = null;

    /// <summary>
    /// Optional; stays null when the scene has no PortraitMgr object, and the instance parser then
    /// passes null, which skips photo-frame registration.
    /// </summary>
    PortraitMgr m_portraitMgr = null;

    /// <summary>
    /// Message index shared by the message-pack and delete requests, so their error handlers can
    /// resend with the same value.
    /// </summary>
    ulong m_Idx = 0;
    /// <summary>
    /// Arguments of the last request, reused by the error handlers on retry; m_TargetText holds an
    /// action, a message or a nickname depending on which request set it.
    /// </summary>
    string m_UserID = null;
    string m_TargetText = null;
    string m_Reason = null;

    string m_SucessMsg = null;

    RequestFriendList m_RequestFriendList;

    public NetLoadScript NetLS;

    /// <summary>
    /// Cleared when an interest request starts and set only when the answer comes from the local
    /// cache.
    /// </summary>
    bool m_IsInterestOK = false;
    int m_TargetSection = 0;

    /// <summary>
    /// Transaction codes for interest sections 1 to 3, looked up by section index; entry 0 is never
    /// read because section 0 uses ToggleDialog, so sections run from 0 to 3.
    /// </summary>
    int[] cnt_transactionflush = new int[] { (int)eRodeShipSpec.fwTraceLabel_RankList, (int)eRodeShipSpec.tfi_top_sectiono, (int)eRodeShipSpec.fwTraceLabel_ExprogressBar, (int)eRodeShipSpec.fwTraceLabel_TransLuThing };
    eFriendInfo_STATE[] eFriendInterest_States = new eFriendInfo_STATE[] { 
        eFriendInfo_STATE.eFriendInfo_STATE_HelpKing, 
        eFriendInfo_STATE.eFriendInfo_STATE_WinRuby,
        eFriendInfo_STATE.eFriendInfo_STATE_HighWinMouse,
        eFriendInfo_STATE.eFriendInfo_STATE_ChallengeKing
    };

    /// <summary>
    /// Target and action of the last FriendManager send, with its Time.time in m_RetryDelayTime,
    /// used to drop a repeat within one second.
    /// </summary>
    string m_UserID_back = string.Empty;
    string m_TargetAction_back = string.Empty;
    string m_Etc = null;
    float m_RetryDelayTime = 0;
    public string m_ResultMsg = null;
    /// <summary>
    /// Guards GetMessagePackFromServer against overlapping loads; Error_sendReqMessagePack clears
    /// it once retries run out.
    /// </summary>
    bool m_MessagePackLoading = false;
    /// <summary>
    /// Passed to CheckWindow as the position value; it starts at 0.
    /// </summary>
    int lineCount = 0;
    /// <summary>
    /// Guards SendReadedMessageDeleteToServer so only one delete is in flight; cleared when the
    /// reply arrives or retries run out.
    /// </summary>
    bool m_DeleteReadedMsg = false;

    void Awake()
    {
        // Awake runs before Start, so NetLS is set before any request made from Start; the scene
        // must contain an object named NetLoading, or GetComponent on the null result throws.
        NetLS = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
    }

    // Use this for initialization
    void Start()
    {

        // The portrait manager is optional, unlike NetworkAlertManager below, whose absence makes
        // Find return null and the GetComponent call throw.
        GameObject PortraitMgr = GameObject.Find("PortraitMgr");
        if (PortraitMgr)
        {
            m_portraitMgr = PortraitMgr.GetComponent<PortraitMgr>();
        }

        m_NetworkAlertBox = GameObject.Find("NetworkAlertManager").GetComponent<NetworkAlertManager>();
        m_Messenger = gameObject.GetComponent<Messenger>();

        // 서버 통신 초기화
        m_RequestFriendList = new RequestFriendList();
        m_RequestFriendList.alert = GameObject.Find("NetworkAlertManager").GetComponent<NetworkAlertManager>();

        // The dictionary is set up right away, so it exists even when GlobalData.network_use_flag
        // is false and no server request follows.
        SetFriendListDic();

        if (GlobalData.network_use_flag)
        {
            GetFriendListFromServer();
        }
    }

    /// <summary>
    /// Cache path pieces: for section 2 the file is persistentDataPath + "/Storage2/friends".
    /// </summary>
    const string friends_path = "/Storage";
    /// <summary>
    /// The same key is passed to EncryptString and DecryptString; the two must match or cached
    /// files cannot be read back.
    /// </summary>
    const string security_key = "YOUR_CACHE_ENCRYPTION_KEY";
    const string FriendList_filename = "/friends";
    /// <summary>
    /// Minimum cache age in minutes: SvRode ignores a file written less than this long ago.
    /// </summary>
    const double FriendList_cache_time = 1.0;

    /// <summary>
    /// Passed to CheckWindow and ShowForm as the cache type for message-pack requests.
    /// </summary>
    static int m_MessageCacheType = 1;

    /// <summary>
    /// Error handlers increment m_retrycount and resend while it is at most 3, so a request gets 4
    /// attempts; on the fourth failure the count is 4 and the error is shown.
    /// </summary>
    const int retryMax = 3;
    /// <summary>
    /// One counter serves every request kind; each public entry point resets it to 0 before
    /// sending.
    /// </summary>
    int m_retrycount = 0;

    public void GetFriendListFromServer()
    {
        m_retrycount = 0;
        GlobalData.dataProtocol.ProcessDatabase(GlobalData.userCode, Recv_sendReqFriendList, Error_sendReqFriendList);

    }
    void Recv_sendReqFriendList(string xmlData)
    {
        // The dictionary is rebuilt only when the parser accepts the reply; a rejected reply keeps
        // the old data and is not retried.
        if (m_RequestFriendList.Recv_ReqFriendList(xmlData))
            SetFriendListDic();
    }


    public void GetFriendInterestFromServer(int section)
    {
        m_retrycount = 0;
        // The loading overlay is turned on before the cache check, so it covers both the cached
        // and the network path.
        NetLS.Net_LoadingON_White();
        m_IsInterestOK = false;
        m_TargetSection = section;

        // A cache file yields its decrypted XML only when it is between 1 minute and
        // GlobalData.story_version minutes old; otherwise the request goes to the server.
        string cachedataFileName = SvRode(section);

        if (cachedataFileName != null)
            StartCoroutine(CoProc_CacheFriendInterest(cachedataFileName));
        else
        {
            // Section 0 uses its own transaction; sections 1 to 3 take their code from
            // cnt_transactionflush by index.
            if (section == 0)
                GlobalData.dataProtocol.ToggleDialog((int)eTransactionType.TT_Naongscm, Recv_sendReqFriendInterest, Error_sendReqFriendInterest);
            else
                GlobalData.dataProtocol.FormatNode(cnt_transactionflush[section], Recv_sendReqFriendInterest, Error_sendReqFriendInterest);
        }
  
    }

    IEnumerator CoProc_CacheFriendInterest(string xmlData)
    {
        // The cached XML reaches the receive handler half a second later, on a later frame, not
        // during the GetFriendInterestFromServer call.
        yield return new WaitForSeconds(0.5f);
        // Only this cached path sets the flag before handling; the handler then gets the decrypted
        // cache text exactly as it would get a server reply.
        m_IsInterestOK = true;
        Recv_sendReqFriendInterest(xmlData);
    }

    void Error_sendReqFriendInterest()
    {
        // Resends using m_TargetSection, so the section chosen by the last
        // GetFriendInterestFromServer call is repeated.
        m_retrycount += 1;
        if (m_retrycount > retryMax)
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_Refresh));
        else
        {
            if (m_TargetSection == 0)
                GlobalData.dataProtocol.ToggleDialog((int)eTransactionType.TT_Naongscm, Recv_sendReqFriendInterest, Error_sendReqFriendInterest);
            else
                GlobalData.dataProtocol.FormatNode(cnt_transactionflush[m_TargetSection], Recv_sendReqFriendInterest, Error_sendReqFriendInterest);
        }
    }

    void Error_sendReqFriendList()
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_FriendList));
        else
            GlobalData.dataProtocol.ProcessDatabase(GlobalData.userCode, Recv_sendReqFriendList, Error_sendReqFriendList);

    }

    void Recv_sendReqFriendInfo(string xmlData, string uid)
    {
        // A null node means the reply was rejected, which is counted as a failed attempt and
        // retried.
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem != null)
        {
            // The index from FindIndexFromUID is used directly, so the friend must already be in
            // m_FriendList.
            int index = m_Messenger.FindIndexFromUID(uid, m_FriendList);


            XmlNode xn_nickid = nodeItem.SelectSingleNode("nick_id");
            // Each of these nodes must be present, and numeric where parsed; a missing node or bad
            // number throws instead of being retried.
            m_FriendList[index].nickid = xn_nickid.InnerText;

            XmlNode xn_state = nodeItem.SelectSingleNode("state");
            m_FriendList[index].state = int.Parse(xn_state.InnerText);

            XmlNode xn_lastupdate = nodeItem.SelectSingleNode("lastupdate");
            XmlNode xn_ornamelist = nodeItem.SelectSingleNode("ornamelist");

            // lastupdate is converted from tick text and ornamelist from an integer code through
            // GlobalData helpers.
            m_FriendList[index].lastupdate = GlobalData.GetDateFromTicks(xn_lastupdate.InnerText);
            m_FriendList[index].ornamelist = GlobalData.GetFriendOrname(int.Parse(xn_ornamelist.InnerText));

            XmlNode xn_special_flag = nodeItem.SelectSingleNode("special_flag");
            m_FriendList[index].special_flag = int.Parse(xn_special_flag.InnerText);

            m_Messenger.FillFriendList(m_FriendList[index]);

            m_Messenger.chg = true;
        }
        else
        {
            Error_sendsendReqFriendInfo(uid);
        }
    }


    /// <summary>
    /// The uid arrives as a parameter rather than from a field, so the retry targets the same user
    /// even if m_UserID has changed since.
    /// </summary>
    void Error_sendsendReqFriendInfo(string uid)
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
            ShortTimeNetError(uid + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_FriendInfo));
        else
            GlobalData.dataProtocol.ProcessDatabase(uid, Recv_sendReqFriendInfo, Error_sendsendReqFriendInfo);
    }

    //add friend
    public void SearchUserIDbyNickname(string nickid)
    {
        m_retrycount = 0;
        m_UserID = nickid;

        m_Messenger.chg = true;

        GlobalData.dataProtocol.ExtractAssistant(nickid, Recv_sendReqFriendUIDbyNickID, Error_sendReqsendReqFriendUIDbyNickID);
    }

    /// <summary>
    /// This failure path never retries: it shows the search error at once and clears chg, which
    /// SearchUserIDbyNickname had set.
    /// </summary>
    void Error_sendReqsendReqFriendUIDbyNickID()
    {
        ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_FriendSearch));
        m_Messenger.chg = false;

    }


    /// <summary>
    /// Returns true on every path, including when a repeat is dropped, so callers cannot tell a
    /// skip from a send.
    /// </summary>
    public bool FriendManager(string uid, string action, string SucessMsg, string etc)
    {
        // Drops a call with the same uid and action less than one second after the last send: a
        // send at Time.time 10.0 blocks a repeat at 10.6 but not one at 11.2.
        if (uid == m_UserID_back)
        {
            if (m_TargetAction_back == action)
            {
                if (Time.time - m_RetryDelayTime < 1.0f)
                    return true;
            }
        }

        // The overlay is requested with a 0.5 second delay; Error_sendUpdFriendState turns it off
        // when retries run out.
        NetLS.Net_LoadingON_DelayTime(0.5f);

        m_retrycount = 0;
        // These fields let Error_sendUpdFriendState resend the same request; m_ResultMsg is
        // cleared for this request.
        m_UserID = uid;
        m_TargetText = action;
        m_SucessMsg = SucessMsg;

        m_Etc = etc;
        m_ResultMsg = null;

        // Deleting a friend goes through GlobalData.RequestNotice; any other action is sent
        // through ProcessMenuItem with the "transactionmstate" key, and both use the same reply
        // and error handlers.
        if (action == "del")
        {
            GlobalData.RequestNotice(uid, Recv_sendUpdFriendState, Error_sendUpdFriendState);
        }
        else
        {
            GlobalData.dataProtocol.ProcessMenuItem(uid, "transactionmstate", action, Recv_sendUpdFriendState, Error_sendUpdFriendState);

        }
        // The debounce record is written after the send, so a send that later fails still blocks
        // an identical call for one second.
        m_UserID_back = uid;
        m_TargetAction_back = action;
        m_RetryDelayTime = Time.time;

        return true;
    }

    public bool FriendManager(string uid, string action, string SucessMsg)
    {
        return FriendManager(uid, action, SucessMsg, null);
    }

    void Error_sendUpdFriendState()
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
        {
            // The overlay shown by FriendManager is switched off before the error is opened.
            NetLS.Net_LoadingOFF();
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_FriendState));
        }
        else
        {
            if (m_TargetText == "del")
            {
                GlobalData.RequestNotice(m_UserID, Recv_sendUpdFriendState, Error_sendUpdFriendState);
            }
            else
            {
                GlobalData.dataProtocol.ProcessMenuItem(m_UserID, "transactionmstate", m_TargetText, Recv_sendUpdFriendState, Error_sendUpdFriendState);
            }
        }
    }

    //get message
    public void GetMessagePackFromServer()
    {
        // The counter is reset before the busy check, so a call made during a load still resets
        // the retry count of the load in progress.
        m_retrycount = 0;
        if (m_MessagePackLoading == true)
            return;

        // uint.MaxValue widened to ulong is 4294967295; the error path resends with this value
        // through ShowForm.
        m_Idx = uint.MaxValue;

        m_Messenger.chg = true;
        m_MessagePackLoading = true;

        // The first attempt uses CheckWindow with position lineCount, while retries use ShowForm
        // with m_Idx; both report to the same handlers.
        GlobalData.dataProtocol.CheckWindow("operation", 0, m_MessageCacheType, "position", lineCount, Recv_sendReqMessagePack, Error_sendReqMessagePack);
    }

    void Error_sendReqMessagePack()
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
        {
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_MessageList));
            // The busy flag is cleared when retries run out, so a later load can start.
            m_MessagePackLoading = false;
        }
        else
            GlobalData.dataProtocol.ShowForm("operation", m_Idx, m_MessageCacheType, "position", Recv_sendReqMessagePack, Error_sendReqMessagePack);

    }



    //new msg
    public void SendMessagePackToServer(string to_uid, string message)
    {
        m_retrycount = 0;

        // Recipient and text are kept so Error_sendUpdMessagePack can resend the same message.
        m_UserID = to_uid;
        m_TargetText = message;

        GlobalData.dataProtocol.RegisterDialog(to_uid, message, Recv_sendUpdMessagePack, Error_sendUpdMessagePack);
    }
    void Recv_sendUpdMessagePack(string xmlData)
    {
        // A rejected reply is not retried; only an accepted one sets chg.
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem != null)
        {
            m_Messenger.chg = true;
        }
    }
    void Error_sendUpdMessagePack()
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_SendMessage));
        else
            GlobalData.dataProtocol.RegisterDialog(m_UserID, m_TargetText, Recv_sendUpdMessagePack, Error_sendUpdMessagePack);
    }


    //DEL ReadedMessage idx
    public void SendReadedMessageDeleteToServer(string from_uid, ulong idx)
    {
        // Only one delete runs at a time; a call while one is pending is dropped, not queued.
        if (m_DeleteReadedMsg == true)
            return;

        m_DeleteReadedMsg = true;
        m_retrycount = 0;

        m_Idx = idx;
        m_UserID = from_uid;

        GlobalData.dataProtocol.ShowForm(from_uid, idx, Recv_sendReadedMsgDel, Error_sendReadedMsgDel);
    }
    void Recv_sendReadedMsgDel(string xmlData)
    {
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem != null)
        {
            m_Messenger.chg = true;
        }

        // The busy flag is cleared whether or not the reply was accepted, so a rejected delete is
        // not retried and a new one may start.
        m_DeleteReadedMsg = false;
    }
    void Error_sendReadedMsgDel()
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
        {
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_DeleteMessage));
            m_DeleteReadedMsg = false;
        }
        else
            GlobalData.dataProtocol.ShowForm(m_UserID, m_Idx, Recv_sendReadedMsgDel, Error_sendReadedMsgDel);
    }



    //add complain
    public void ComplainHarmUser(string uid, string nickid, string reason)
    {
        m_retrycount = 0;

        m_UserID = uid;
        m_TargetText = nickid;
        // uid, nickid and reason are kept for the resend in Error_sendAddComplain.
        m_Reason = reason;

        m_Messenger.chg = true;

        GlobalData.dataProtocol.CloseServer(uid, nickid, reason, Recv_sendAddComplain, Error_sendAddComplain);
    }

    void Recv_sendAddComplain(string xmlData)
    {
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem != null)
        {
            // The result shows for 4 seconds: a success text for an accepted reply, a generic
            // error text for a rejected one, which is not retried.
            ShortTimeMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_ComplainSendSucceed), 4.0f);
        }
        else
        {
            ShortTimeMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_Error_2), 4.0f);
        }
    }

    void Error_sendAddComplain()
    {
        m_retrycount += 1;
        if (m_retrycount > retryMax)
            ShortTimeNetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eTextDesc_NetWorkFail_Complain));
        else
            GlobalData.dataProtocol.CloseServer(m_UserID, m_TargetText, m_Reason, Recv_sendAddComplain, Error_sendAddComplain);
    }




    /// <summary>
    /// Sets chg even when no ShortTimeMessage object exists, in which case nothing is shown.
    /// </summary>
    private void ShortTimeMessage(string msg, float time)
    {
        m_Messenger.chg = true;

        GameObject objectShortTime = GameObject.Find("ShortTimeMessage");
        if (objectShortTime)
        {
            ShortTimeMessage msg_ = objectShortTime.GetComponent<ShortTimeMessage>();
            msg_.SetMessage(msg, time);
        }
    }
    /// <summary>
    /// Like ShortTimeMessage, but opens the network-error view and takes no duration.
    /// </summary>
    private void ShortTimeNetError(string msg)
    {
        m_Messenger.chg = true;

        GameObject objectShortTime = GameObject.Find("ShortTimeMessage");
        if (objectShortTime)
        {
            ShortTimeMessage msg_ = objectShortTime.GetComponent<ShortTimeMessage>();
            msg_.OpenNetworkError(msg);
        }
    }


    /// <summary>
    /// Wraps the static parser with the stored portrait manager and no MatchUserData; returns null
    /// when the record has an empty nick_id.
    /// </summary>
    FriendInfo FriendList_XmlParsing(XmlNode nodeItem)
    {

        FriendInfo fi = new FriendInfo();
        if (!FriendList_XmlParsing(nodeItem, fi, null, m_portraitMgr))
            return null;
        return fi;
    }


    /// <summary>
    /// Reads one user record into fi, mu or both; either may be null, and pm, when given, may
    /// receive the user's photo-frame entry.
    /// </summary>
    public static bool FriendList_XmlParsing(XmlNode nodeItem, FriendInfo fi, MatchUserData mu, PortraitMgr pm)
    {
        XmlNode xn_nickUrl = nodeItem.SelectSingleNode("nick_url");
        XmlNode xn_nickid = nodeItem.SelectSingleNode("nick_id");
        XmlNode xn_state = nodeItem.SelectSingleNode("state");
        XmlNode xn_photo = nodeItem.SelectSingleNode("photo_url");
        XmlNode xn_infotext = nodeItem.SelectSingleNode("infotext");
        XmlNode xn_cmt = nodeItem.SelectSingleNode("comment");
        XmlNode xn_lastupdate = nodeItem.SelectSingleNode("lastupdate");
        XmlNode xn_ornamelist = nodeItem.SelectSingleNode("ornamelist");
        XmlNode xn_usergrade = nodeItem.SelectSingleNode("usergrade");
        XmlNode xn_new_msg_yn = nodeItem.SelectSingleNode("new_msg_yn");
        XmlNode xn_lines = nodeItem.SelectSingleNode("lines");

        XmlNode xn_userkey = nodeItem.SelectSingleNode("userkey");
        XmlNode xn_m_id = nodeItem.SelectSingleNode("m_id");
        XmlNode xn_uptime = nodeItem.SelectSingleNode("uptime");
        XmlNode xn_special_flag = nodeItem.SelectSingleNode("special_flag");

        // An empty nick_id rejects the record before anything is written; the nick_id node itself
        // must exist, since its text is read ahead of the null checks below.
        if (xn_nickid.InnerText.Length == 0)
        {
            return false;
        }

        // FriendInfo gets parsed values: state, ornamelist, special_flag, usergrade and m_id as
        // ints, lastupdate from ticks and lines as a DateTime; int.Parse throws on non-numeric
        // text.
        if (fi != null)
        {
            if (xn_userkey != null)
                fi.userkey = xn_userkey.InnerText;

            if (xn_nickid != null)
                fi.nickid = xn_nickid.InnerText;

            if (xn_state != null)
                fi.state = int.Parse(xn_state.InnerText);

            if (xn_lastupdate != null)
                fi.lastupdate = GlobalData.GetDateFromTicks(xn_lastupdate.InnerText);

            if (xn_infotext != null)
                fi.infotext = xn_infotext.InnerText;

            if (xn_ornamelist != null)
                fi.ornamelist = GlobalData.GetFriendOrname(int.Parse(xn_ornamelist.InnerText));

            if (xn_special_flag != null)
                fi.special_flag = int.Parse(xn_special_flag.InnerText);

            if (xn_cmt != null)
                fi.cmt = xn_cmt.InnerText;

            if (xn_nickUrl != null)
                fi.nickUrl = xn_nickUrl.InnerText;

            if (xn_usergrade != null)
                fi.usergrade = int.Parse(xn_usergrade.InnerText);

            if (xn_lines != null)
                fi.showtime = System.Convert.ToDateTime(xn_lines.InnerText);

            if (xn_m_id != null)
                fi.msg_num = int.Parse(xn_m_id.InnerText);

        }

        // MatchUserData keeps lastupdate, ornamelist and special_flag as raw text, and also takes
        // new_msg_yn, uptime and photo_url, which FriendInfo does not.
        if (mu != null)
        {
            if (xn_userkey != null)
                mu.strCode = xn_userkey.InnerText;

            if (xn_nickid != null)
                mu.name = xn_nickid.InnerText;

            if (xn_lastupdate != null)
                mu.lastupdate = xn_lastupdate.InnerText;

            if (xn_infotext != null)
                mu.infotext = xn_infotext.InnerText;

            if (xn_ornamelist != null)
                mu.ornamelist = xn_ornamelist.InnerText;

            if (xn_special_flag != null)
                mu.special_flag = xn_special_flag.InnerText;

            if (xn_cmt != null)
                mu.comment = xn_cmt.InnerText;

            if (xn_new_msg_yn != null)
                mu.new_msg_yn = xn_new_msg_yn.InnerText;

            if (xn_lines != null)
                mu.showtime = System.Convert.ToDateTime(xn_lines.InnerText);

            if (xn_uptime != null)
                mu.timestamp = System.Convert.ToDateTime(xn_uptime.InnerText);

            if (xn_photo != null)
                mu.portrait = xn_photo.InnerText;

            if (xn_nickUrl != null)
                mu.nickUrl = xn_nickUrl.InnerText;

            if (xn_m_id != null)
                mu.msg_num = int.Parse(xn_m_id.InnerText);

        }

        //사진표시가 필요한 대화명인가 - User pm이 null이면 메세지목록이므로 아래와 같이 동작한다.
        if (pm != null)
        {
            // A photo-frame user is added only when photo_url and uptime exist and uptime lies
            // more than GlobalData.photoFrame_Cooldown minutes after GlobalData.Get2000Date();
            // userkey must then be present and photo_url numeric.
            if (xn_photo != null && xn_uptime != null)
            {
                if ((System.Convert.ToDateTime(xn_uptime.InnerText) - GlobalData.Get2000Date()).TotalMinutes > GlobalData.photoFrame_Cooldown)
                {
                    pm.AddPhotoFrameUser(xn_userkey.InnerText, int.Parse(xn_photo.InnerText));
                }
            }
        }

        return true;
    }


    /// <summary>
    /// Builds the relative cache name for a section: 0 gives "/Storage0/friends", 3 gives
    /// "/Storage3/friends".
    /// </summary>
    static public string SvGetFriendsFile(int num)
    {
        return friends_path + num.ToString() + FriendList_filename;
    }
    /// <summary>
    /// Section-number overloads route through SvGetFriendsFile to the filename versions below.
    /// </summary>
    static public void SvCode(XmlDocument doc, int num)
    {
        SvCode(doc, SvGetFriendsFile(num));
    }
    static public string SvRode(int num)
    {
        // GlobalData.story_version is passed as the maximum cache age in minutes.
        return SvRode(SvGetFriendsFile(num), GlobalData.story_version);
    }
    static public void DelCode(int num)
    {
        DelCode(SvGetFriendsFile(num));
    }



    static private string SvGetMatchDataFile(string filename)
    {
        // The relative name already starts with a slash, so it is appended directly to the
        // persistent data path.
        return Application.persistentDataPath + filename;
    }

    static public void SvCode(XmlDocument doc, string filename)
    {

        // The document's whole XML is encrypted with security_key and replaces any existing file;
        // the section's directory must already exist, as WriteAllText does not create it.
        string s = doc.InnerXml;
        string s1 = CheckJsNoteType.EncryptString(s, security_key);
        File.WriteAllText(SvGetMatchDataFile(filename), s1);
    }


    /// <summary>
    /// Returns decrypted text only for a file older than FriendList_cache_time and younger than
    /// cacheTime_Min, both in minutes: with a limit of 10, a file written 5 minutes ago is read,
    /// while one written 30 seconds or 12 minutes ago gives null.
    /// </summary>
    static public string SvRode(string filename, double cacheTime_Min)
    {
        string writePath = SvGetMatchDataFile(filename);
        FileInfo ff = new FileInfo(writePath);
        if (ff.Exists)
        {
            // Age is local time now minus the file's LastWriteTime, which each SvCode save
            // refreshes.
            TimeSpan diffTime = System.DateTime.Now - ff.LastWriteTime;
            if (diffTime.TotalMinutes > FriendList_cache_time)
                if (diffTime.TotalMinutes < cacheTime_Min)
                {
                    string s = File.ReadAllText(writePath);
                    return CheckJsNoteType.DecryptString(s, security_key);
                }
        }
        return null;
    }


    /// <summary>
    /// A missing file is a no-op.
    /// </summary>
    static public void DelCode(string filename)
    {
        FileInfo ff = new FileInfo(SvGetMatchDataFile(filename));
        if (ff.Exists)
            ff.Delete();
    }

}


/// <summary>
/// Per-friend record filled by FriendList_XmlParsing and Recv_sendReqFriendInfo; state holds the
/// server's state number, read as a user type through ccu.
/// </summary>
public class FriendInfo
{
    public int idPosition;
    public string userkey;

    public string nickid;
    public int state = 0;
    public string infotext;
    public string cmt;
    public DateTime lastupdate;

    public string ornamelist = null;
    public int special_flag;

    public int usergrade = 0;

    public bool userkey_set = false;
    public int movePage = 0;
    public bool keyonMessenger = false;
    public bool isSelected = false;
    public bool isSpecial = true;
    public string nickUrl;
    public DateTime showtime;
    public int msg_num;

    public eFriendInfo_STATE eState;

    // Unread message count (Messenger.AddUnreadCount).
    public int ccn;

    // The kind of user that the server's state number gives; 0, a plain friend, is none of these.
    public enum eUSER_TYPE
    {
        CYLETIX_PLAY = 1,
        EXIT_USER,
        BLOCK_USER,
        PARTITION,
        PARTITION_EXIT,
        STOP
    }

    /// <summary>
    /// Casts the raw state number: 3 gives BLOCK_USER, since CYLETIX_PLAY is 1 and the rest count
    /// up; 0 yields a value with no named member.
    /// </summary>
    public eUSER_TYPE ccu { get { return (eUSER_TYPE)state; } }
}
