using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The friend list half of Messenger: finding and filling friends, the list items and the chat
/// view, the scene, button and tab layouts, and saving the friend list and message packs.
/// </summary>
public partial class Messenger
{
    //..ProfileBox finds the messenger's object under this name, the one ProfileBox.2 finds it by..
    public static string Name = j.PaneLoader.ShowForm(75012);

    //..Set by MessageNetworkManager when a request or reply changed friends or messages; the next
    //..Update lays the list out again and clears it..
    public bool chg;

    //..Slot of the friend list cache beside the interest caches 0 to 3 (MessageNetworkManager.SvRode)..
    private const int friendCacheSlot = 4;

    private void Update()
    {
        if (chg && friendListGrid != null)
        {
            chg = false;
            InitFriendListObject(false);
        }
        //..The camera wait of a menu change ends: the menu takes clicks again..
        if (cameraWaitTime != 0f && cameraWaitTime < Time.time)
        {
            cameraWaitTime = 0f;
            preloadContainer.SetActiveRecursively(false);
            mainCamera.camera.enabled = true;
        }
    }

    /// <summary>Index of the friend with this uid in list, or -1.</summary>
    public int FindIndexFromUID(string uid, BetterList<FriendInfo> list)
    {
        if (list == null)
            return -1;
        for (int i = 0; i < list.size; ++i)
        {
            if (list[i].userkey == uid)
                return i;
        }
        return -1;
    }

    private void PutFriend(BetterList<FriendInfo> list, FriendInfo friend)
    {
        int index = FindIndexFromUID(friend.userkey, list);
        if (index >= 0)
            list[index] = friend;
        else
            list.Add(friend);
    }

    /// <summary>
    /// Puts one friend into the full list, replacing the entry of the same uid; a friend with a
    /// message pack is a chat friend too, and a partitioned one goes to the partition list.
    /// </summary>
    public void FillFriendList(FriendInfo friend)
    {
        PutFriend(allFriends, friend);
        if (messagePacks.ContainsKey(friend.userkey))
            PutFriend(chatFriends, friend);
        if (friend.ccu == FriendInfo.eUSER_TYPE.PARTITION || friend.ccu == FriendInfo.eUSER_TYPE.PARTITION_EXIT)
            PutFriend(partitionFriends, friend);
        friendCount = allFriends.size;
    }

    //..열려있는 유저 팝업을 닫는다..
    private void CloseItemList()
    {
        Transform[] popups = new Transform[] { mainUserContainer, leftUserContainer, rightUserContainer, onOffContainer };
        foreach (Transform popup in popups)
        {
            if (popup != null)
            {
                popup.localPosition = hiddenPopupPosition;
                popup.gameObject.SetActiveRecursively(false);
            }
        }
    }

    private void SetSceneMessenger()
    {
        sceneState = SCENE_STATE.Messenger;
        messageBackground.active = true;
        profileBackground.active = false;
        InitFriendListObject(true);
    }

    private void SetSceneManager()
    {
        sceneState = SCENE_STATE.Manager;
        messageBackground.active = false;
        profileBackground.active = true;
        //..The request tab shows the requests, the others the friends..
        currentFriends = (managerState == MANAGER_STATE.Request) ? requestFriends : allFriends;
        InitFriendListObject(true);
    }

    /// <summary>
    /// Marks the button of the chosen view the way BtnProc_MngeTab marks its tabs: white for the
    /// chosen one, grey for the others.
    /// </summary>
    private void SwitchingButtons(MANAGER_STATE state)
    {
        Color grey = new Color32(168, 171, 182, 255);
        midCheckSprite.color = (state == MANAGER_STATE.Friend) ? Color.white : grey;
        botCheckSprite.color = (state == MANAGER_STATE.Request) ? Color.white : grey;
        requestButtonSprite.color = (state == MANAGER_STATE.Group) ? Color.white : grey;
        sendButtonSprite.color = (state == MANAGER_STATE.Chat) ? Color.white : grey;
    }

    //..친구를 선택하면 대화창을 연다..
    private void SelectedFriendItem(string name, int index)
    {
        FriendInfo friend = GetList()[index];
        chatTargetUid = friend.userkey;
        SetMessageMaterial2(chatTargetUid);
        ShowMessage(chatTargetUid);
    }

    private void AddFriendPopup(FriendInfo friendInfo)
    {
        addFriendTarget = friendInfo;
        shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NewFriendRequest01, friendInfo.nickid),
                                            GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_Confirm),
                                            GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_Cancel), gameObject, "BtnProc_AddFriend");
        shortTimeMessage.ShowBlackMask();
    }

    /// <summary>
    /// Builds one list item per friend of the shown list under the friend list grid; each item's
    /// FriendItem keeps its row index.
    /// </summary>
    private void InitFriendListObject(bool resetCamera)
    {
        foreach (GameObject old in friendItemObjects)
        {
            Destroy(old);
        }
        friendItemObjects.Clear();

        BetterList<FriendInfo> list = GetList();
        if (list == null)
            list = currentFriends;
        int count = (list == null) ? 0 : list.size;

        for (int i = 0; i < count; ++i)
        {
            GameObject item = Instantiate(friendListGridPrefab) as GameObject;
            item.name = i.ToString();
            item.transform.parent = friendListGrid.transform;
            item.transform.localScale = Vector3.one;
            item.GetComponent<FriendItem>().caa = i;
            item.GetComponent<FriendItem>().friend = list[i];
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = list[i].nickid;
            friendItemObjects.Add(item);
        }
        friendListGrid.GetComponent<UIGrid>().Reposition();
        FixedCamera(eFixedDragCam.idPosition, count);

        if (resetCamera)
            Reset_FirendListCamera();
    }

    /// <summary>
    /// Lays out the message pack of uid as bubbles in the widget container: own messages without
    /// the portrait, the friend's with it, each row below the one before.
    /// </summary>
    private void ShowMessage(string uid)
    {
        foreach (GameObject old in messageObjects)
        {
            MessageItem oldItem = old.GetComponent<MessageItem>();
            if (oldItem != null)
                oldItem.Release();
            Destroy(old);
        }
        messageObjects.Clear();
        messageSets.Clear();
        messageCount = 0;

        BetterList<MessageSet> pack;
        if (uid == null || !messagePacks.TryGetValue(uid, out pack) || pack.buffer == null)
            return;

        float rowY = 0f;
        for (int i = 0; i < pack.size; ++i)
        {
            MessageSet message = pack[i];
            GameObject obj = Instantiate(itemIngPrefab) as GameObject;
            obj.transform.parent = widgetContainer.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0f, -rowY, 0f);

            MessageItem item = obj.GetComponent<MessageItem>();
            if (message.ccw)
                item.SetComponents(i, message.nameEnabled, message.ccv, MessageItem.MESSAGESTATE.idPosition, widthRatio, ref messageMaterial);
            else
                item.SetComponents(i, message.nameEnabled, message.ccv, MessageItem.MESSAGESTATE.nameEnabled, widthRatio, ref portraitMaterial);
            rowY += item.nameEnabled;

            messageObjects.Add(obj);
            messageSets.Add(message);
        }
        messageCount = pack.size;
    }

    /// <summary>
    /// The tabs of the fold container are the interest sections in their order; a section not
    /// yet loaded is asked from the server, and Recved_FriendInterest lays it out when it comes.
    /// </summary>
    private void MngeTab_Layout(string tabName)
    {
        int section = -1;
        Transform parent = selectedTab.transform.parent;
        for (int i = 0; i < parent.GetChildCount(); ++i)
        {
            if (parent.GetChild(i).name == tabName)
                section = i;
        }

        // Only sections 0 to 2 have a list to keep (SetListInterSection), so only they are asked.
        BetterList<FriendInfo> list = GetListInterSection(section);
        if (list == null && section >= 0 && section <= 2)
        {
            networkManager.GetFriendInterestFromServer(section);
            return;
        }
        currentFriends = list;
        InitFriendListObject(true);
    }

    /// <summary>
    /// Takes the friend list the lobby read (GlobalData.friendListData), or the saved one when
    /// there is none, and loads the stored message pack of every uid that has one.
    /// </summary>
    private void ImportFriendList()
    {
        cachedUids = new BetterList<string>();

        if (GlobalData.friendListData.Count > 0)
        {
            foreach (UserAccountData account in GlobalData.friendListData)
            {
                if (account.uid == null)
                    continue;
                FriendInfo friend = new FriendInfo();
                friend.userkey = account.uid;
                friend.nickid = account.name;
                friend.cmt = account.comment;
                FillFriendList(friend);
            }
        }
        else
        {
            string xmlData = MessageNetworkManager.SvRode(friendCacheSlot);
            if (xmlData != null)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlData);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    FriendInfo friend = new FriendInfo();
                    if (MessageNetworkManager.FriendList_XmlParsing(node, friend, null, null))
                        FillFriendList(friend);
                }
            }
        }

        ImportRequests();

        if (Directory.Exists(GlobalData.userDataPath))
        {
            foreach (string path in Directory.GetFiles(GlobalData.userDataPath))
            {
                string uid = path.Substring(GlobalData.userDataPath.Length);
                BetterList<MessageSet> pack = new BetterList<MessageSet>();
                ImportMSG(uid, ref pack);
                messagePacks[uid] = pack;
                cachedUids.Add(uid);

                int index = FindIndexFromUID(uid, allFriends);
                if (index >= 0)
                    PutFriend(chatFriends, allFriends[index]);
            }
        }
    }

    /// <summary>
    /// The requests to be friends that the lobby's friend list held (GlobalData.consentList) become
    /// the request list, in place, so a view of it shows the new ones.
    /// </summary>
    public void ImportRequests()
    {
        requestFriends.Clear();
        foreach (UserAccountData account in GlobalData.consentList)
        {
            FriendInfo friend = new FriendInfo();
            friend.idPosition = requestFriends.size;
            friend.userkey = account.uid;
            friend.nickid = account.name;
            friend.cmt = account.comment;
            requestFriends.Add(friend);
        }
    }

    /// <summary>
    /// The add-friend input's submit (ADD_FRIND_TEXT; the scene wired it): the users of the typed
    /// nickname are asked for, and shown to be asked as friends.
    /// </summary>
    private void SearchFriend()
    {
        networkManager.SearchUserIDbyNickname(addFriendInput.text);
    }

    /// <summary>
    /// Saves the friend list in the encrypted friend cache, one node per friend under the
    /// element names FriendList_XmlParsing reads.
    /// </summary>
    private void ExportFriendList()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("friends");
        doc.AppendChild(root);
        foreach (FriendInfo friend in allFriends)
        {
            XmlElement node = doc.CreateElement("friend");
            AppendText(doc, node, "userkey", friend.userkey);
            AppendText(doc, node, "nick_id", friend.nickid);
            AppendText(doc, node, "state", friend.state.ToString());
            AppendText(doc, node, "comment", friend.cmt);
            AppendText(doc, node, "nick_url", friend.nickUrl);
            root.AppendChild(node);
        }
        MessageNetworkManager.SvCode(doc, friendCacheSlot);
    }

    private static void AppendText(XmlDocument doc, XmlElement parent, string name, string text)
    {
        XmlElement child = doc.CreateElement(name);
        child.InnerText = (text == null) ? string.Empty : text;
        parent.AppendChild(child);
    }

    /// <summary>
    /// Writes every message pack to its file in the layout ImportMSG reads: an Int32 count, then
    /// per message the id as a string, the text, the time string and the outgoing flag.
    /// </summary>
    private void ExportMessagePackToClient()
    {
        if (!Directory.Exists(GlobalData.userDataPath))
            Directory.CreateDirectory(GlobalData.userDataPath);

        foreach (KeyValuePair<string, BetterList<MessageSet>> pair in messagePacks)
        {
            if (pair.Value.buffer == null)
                continue;
            using (FileStream file = new FileStream(GlobalData.userDataPath + pair.Key, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(file))
            {
                writer.Write(pair.Value.size);
                foreach (MessageSet message in pair.Value)
                {
                    writer.Write(message.idPosition.ToString());
                    writer.Write(message.nameEnabled);
                    writer.Write(message.ccv);
                    writer.Write(message.ccw);
                }
            }
        }
    }

    //..친구 목록에서 사라진 친구의 메시지 팩을 지운다..
    private void RemoveDeletedFriendsInfo()
    {
        foreach (string uid in cachedUids)
        {
            if (FindIndexFromUID(uid, allFriends) < 0)
            {
                DeleteMessagePackInClient(uid);
                messagePacks.Remove(uid);
            }
        }
    }
}
