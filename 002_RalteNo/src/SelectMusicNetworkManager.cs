using UnityEngine;
using System.IO;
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
        // If the open profile panel already shows this user and holds their data, it is reused and
        // no file or server request is made.
        if (targetGameObject)
        {
            ProfileBox prof = targetGameObject.GetComponent<ProfileBox>();
            if (prof.currentPlayerUserId == uid && prof.myInfo_fileName != null)
            {
                Recv_sendReqMatchUserInfo(prof.myInfo_fileName, uid);
                return;
            }
        }

        // An empty login ID means no server session. Only the saved local file is read, and
        // nothing is delivered if it is missing.
        if (GlobalData.loginInfo.ID.Length == 0)
		{
            string userXMLPath = GlobalData.PlayerFolderPath + PaneLoader.ShowForm(17559) + uid + PaneLoader.ShowForm(149387);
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
        // Logged in, so the profile is requested from the server, and the reply arrives in
        // Recv_sendReqMatchUserInfo.
        GlobalData.netCommander.ProcessDatabase(uid, new NetCommander.RecvFuncXMLwithUID(Recv_sendReqMatchUserInfo), (NetCommander.ErrorFuncwithUID)null);
    }

}
