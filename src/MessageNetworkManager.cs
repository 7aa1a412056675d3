using UnityEngine;
using System.Xml;

/// <summary>
/// The reply half of MessageNetworkManager (NetworkOrigin.cs sends the requests): friend list,
/// interest rankings, nickname search, friend state and message pack replies.
/// </summary>
public partial class MessageNetworkManager
{
    /// <summary>
    /// Builds the messenger's friend list from the friends RequestFriendList has read into
    /// GlobalData.friendListData, keeping what is already known of a friend (state, photo), and
    /// hands each one to the messenger.
    /// </summary>
    void SetFriendListDic()
    {
        BetterList<FriendInfo> list = new BetterList<FriendInfo>();
        foreach (UserAccountData account in GlobalData.friendListData)
        {
            if (account.uid == null)
                continue;
            FriendInfo fi = null;
            int index = m_Messenger.FindIndexFromUID(account.uid, m_FriendList);
            if (index >= 0)
                fi = m_FriendList[index];
            else
                fi = new FriendInfo();

            fi.idPosition = list.size;
            fi.userkey = account.uid;
            fi.nickid = account.name;
            fi.cmt = account.comment;
            list.Add(fi);
            m_Messenger.FillFriendList(fi);
        }
        m_FriendList = list;
        m_Messenger.ImportRequests();
        m_Messenger.chg = true;
    }

    /// <summary>
    /// One interest ranking section, from the server or from its cache (m_IsInterestOK is set
    /// only for the cache); a server reply is kept in the cache SvRode reads next time.
    /// </summary>
    void Recv_sendReqFriendInterest(string xmlData)
    {
        NetLS.Net_LoadingOFF();
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem == null)
        {
            if (!m_IsInterestOK)
                Error_sendReqFriendInterest();
            return;
        }

        if (!m_IsInterestOK)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlData);
            SvCode(doc, m_TargetSection);
            m_IsInterestOK = true;
        }

        m_Messenger.Recved_FriendInterest(ReadFriends(nodeItem, eFriendInterest_States[m_TargetSection]), m_TargetSection);
    }

    /// <summary>Every user entry (an element with nick_id) of a reply, in order.</summary>
    BetterList<FriendInfo> ReadFriends(XmlNode nodeItem, eFriendInfo_STATE state)
    {
        BetterList<FriendInfo> list = new BetterList<FriendInfo>();
        foreach (XmlNode node in nodeItem.ChildNodes)
        {
            if (node.SelectSingleNode("nick_id") == null)
                continue;
            FriendInfo fi = FriendList_XmlParsing(node);
            if (fi == null)
                continue;
            fi.idPosition = list.size;
            fi.eState = state;
            list.Add(fi);
        }
        return list;
    }

    /// <summary>
    /// The users found by the nickname search become the messenger's shown list, where each can
    /// be asked to be a friend.
    /// </summary>
    void Recv_sendReqFriendUIDbyNickID(string xmlData)
    {
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem == null)
        {
            Error_sendReqsendReqFriendUIDbyNickID();
            return;
        }
        m_Messenger.currentFriends = ReadFriends(nodeItem, eFriendInfo_STATE.idPosition);
        m_Messenger.chg = true;
    }

    /// <summary>
    /// A friend state change went through: the friend list is read again, and its success text is
    /// shown (and kept for the heart popup when a product came with the request).
    /// </summary>
    void Recv_sendUpdFriendState(string xmlData)
    {
        NetLS.Net_LoadingOFF();
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem == null)
        {
            Error_sendUpdFriendState();
            return;
        }

        GetFriendListFromServer();

        if (m_Etc != null)
            m_ResultMsg = m_SucessMsg;
        if (!string.IsNullOrEmpty(m_SucessMsg))
            ShortTimeMessage(m_SucessMsg, 2.5f);
    }

    /// <summary>
    /// New messages: each goes into its sender's pack as a received message and counts as unread;
    /// then the server is told to delete what was read, up to the last message (one delete may be
    /// in flight). m_Idx keeps the highest message id, which a retry asks from.
    /// </summary>
    void Recv_sendReqMessagePack(string xmlData)
    {
        XmlNode nodeItem = m_NetworkAlertBox.CheckResponse(xmlData);
        if (nodeItem == null)
        {
            Error_sendReqMessagePack();
            return;
        }
        m_MessagePackLoading = false;
        MessageSet last = null;
        string lastUid = null;

        foreach (XmlNode node in nodeItem.ChildNodes)
        {
            if (node.SelectSingleNode("nick_id") == null)
                continue;
            FriendInfo fi = new FriendInfo();
            if (!FriendList_XmlParsing(node, fi, null, null))
                continue;

            MessageSet message = new MessageSet();
            message.idPosition = (ulong)fi.msg_num;
            message.nameEnabled = fi.infotext;
            message.ccv = m_Messenger.GetMessageTimeString(fi.showtime);
            message.ccw = false;

            BetterList<MessageSet> pack;
            if (!m_Messenger.messagePacks.TryGetValue(fi.userkey, out pack))
            {
                pack = new BetterList<MessageSet>();
                m_Messenger.messagePacks.Add(fi.userkey, pack);
            }
            pack.Add(message);
            m_Messenger.AddUnreadCount(fi.userkey, 1);
            lineCount += 1;

            if (m_Idx == uint.MaxValue || m_Idx < message.idPosition)
                m_Idx = message.idPosition;
            last = message;
            lastUid = fi.userkey;
        }
        m_Messenger.chg = true;
        if (last != null)
            SendReadedMessageDeleteToServer(lastUid, last.idPosition);
    }
}
