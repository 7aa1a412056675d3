/*
 * Fetches a match user's profile and stores it as the room owner's account for the song select
 * screen. GetMatchUserDataFromServer gets the reply text in one of three ways: from the open
 * profile box if it already holds that user's reply, from a file under GlobalData.rootDataPath
 * when the player has no account id, or by a request through GlobalData.dataProtocol. Each way
 * that finds data hands it to Recv_sendReqMatchUserInfo, which fills GlobalData.ROOM_OWNER_INFO
 * and then asks the SelectMusic on the same object to draw it.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using j;

public partial class SelectMusicNetworkManager : MonoBehaviour
{
    //必須
    //ネットワーク通信時の失敗通知、リトライ用スプライトを格納してあるオブジェクト
    public NetworkAlertManager networkAlertManager;

    private SelectMusic select_music_ = null;

    //それ以下処理でこねくり回すため、大域で持つ対象
    private int pList;
    private int QueryPopupEvent;
    private string songServer_url;
    private string isSubset;

    /// <summary>
    /// Both references found here are used by the reply handler, so a reply that arrives before
    /// Awake has run would find them unset.
    /// </summary>
    void Awake()
    {
        networkAlertManager =
               GameObject.Find(PaneLoader.ShowForm(32538)).GetComponent<NetworkAlertManager>();
        select_music_ = gameObject.GetComponent<SelectMusic>();
    }



    public void GetMatchUserDataFromServer(string uid)
    {
        // 表示中のプロフィールの相手ならそのデータを渡して終わり
        GameObject targetGameObject = GameObject.Find(PaneLoader.ShowForm(40672));
        if (targetGameObject)
        {
            ProfileBox prof = targetGameObject.GetComponent<ProfileBox>();
            // The cached reply is reused only when the box shows the same uid and already holds
            // reply text; otherwise the lookup goes on below.
            if (prof.drs == uid && prof.keywordsInitialized != null)
            {
                Recv_sendReqMatchUserInfo(prof.keywordsInitialized, uid);
                return;
            }
        }

        // With an empty own id, no request is sent: the user's XML is read from a local file named
        // from the uid. If there is no such file, the method returns without calling the handler,
        // and the screen is left as it was.
        if (GlobalData.myAccountInfo.idPosition.Length == 0)
		{
            string userXMLPath = GlobalData.rootDataPath + PaneLoader.ShowForm(17559) + uid + PaneLoader.ShowForm(149387);
            FileInfo xmlFile = new FileInfo(userXMLPath);

            if (xmlFile.Exists) {
				string xmlText = File.ReadAllText(userXMLPath);

				if(xmlText != null) {
					Recv_sendReqMatchUserInfo(xmlText, uid);
					return;
				}
			}
			return;
		}
        // The error callback is null, so a failed request is not handled here.
        GlobalData.dataProtocol.ProcessDatabase(uid, new NetCommander.RecvFuncXMLwithUID(Recv_sendReqMatchUserInfo), (NetCommander.ErrorFuncwithUID)null);
    }

    /// <summary>
    /// Reads the match-user reply (the same elements as TodayCPL's) into the room owner's account
    /// record, then lets the song select screen draw the owner's wall. A reply that fails the check
    /// leaves the record as it was.
    /// </summary>
    void Recv_sendReqMatchUserInfo(string xmlData, string uid)
    {
        XmlNode node = networkAlertManager.CheckResponse(xmlData);
        if (node == null)
        {
            return;
        }
        UserAccountData info = new UserAccountData();
        info.idPosition = uid;
        info.nameEnabled = node.SelectSingleNode("Dialog").InnerText;
        // Every element read below must be present, and the numeric ones must parse. Otherwise the
        // handler throws before ROOM_OWNER_INFO is replaced.
        info.numberClient = int.Parse(node.SelectSingleNode("save_boys").InnerText);
        info.numberPortrait = int.Parse(node.SelectSingleNode("save_girls").InnerText);
        info.latitude = float.Parse(node.SelectSingleNode("query_before_lat").InnerText);
        info.longitude = float.Parse(node.SelectSingleNode("query_before_lon").InnerText);
        info.childFilter = node.SelectSingleNode("child_filter").InnerText;
        info.age = int.Parse(node.SelectSingleNode("age").InnerText);
        info.queryInstance = node.SelectSingleNode("query_before_scene").InnerText;
        info.lastColor = node.SelectSingleNode("last_color").InnerText;
        info.instance = int.Parse(node.SelectSingleNode("instance").InnerText);
        info.permission = int.Parse(node.SelectSingleNode("grantee").InnerText);
        info.lastWindow = node.SelectSingleNode("last_window").InnerText;
        info.reasonInstance = node.SelectSingleNode("query_after").InnerText;
        info.pathInstance = int.Parse(node.SelectSingleNode("config").InnerText);
        info.reasonMap = int.Parse(node.SelectSingleNode("reason_map").InnerText);
        info.country = int.Parse(node.SelectSingleNode("country").InnerText);
        info.pets = int.Parse(node.SelectSingleNode("pets").InnerText);
        info.nextContainer = int.Parse(node.SelectSingleNode("query_before_node").InnerText);
        info.lieu_name_v = node.SelectSingleNode("lieu_name_v").InnerText;
        // The whole record is replaced at once, only after every field has been read.
        GlobalData.ROOM_OWNER_INFO = info;

        // Without a SelectMusic on this object, the data is still stored but nothing is redrawn.
        if (select_music_ != null)
        {
            select_music_.SetFriendData();
        }
    }
}
