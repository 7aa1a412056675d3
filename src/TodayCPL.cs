/*
 * Shows a "today's couple" panel with one recommended user, the user's portrait, and buttons to
 * send a heart, skip, or open the profile. Start sizes colliders by aspect ratio, sets a
 * placeholder texture and calls RecommandCPL. RecommandCPL's reply goes to
 * Recv_sendReqRecommended. Recv_sendReqMatchUserInfo builds recommdInfo, SetInfo fills the labels
 * and requests the portrait name, and DownloadPortraitFromServer fetches or reuses a cached image
 * that GetTextureFromDevice puts onto portraitMaterial. Every network chain shares the
 * numConnected retry counter, and each error handler resends until its own limit is reached.
 * Skipping or closing the panel destroys the material, any downloaded texture and the panel
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public partial class TodayCPL : MonoBehaviour {
    public NetworkAlertManager networkManager;
    public TodayCPL() { }

    Transform rotationPanel;
    /// <summary>
    /// Retry counter shared by every request chain. Each request starter resets it to 0, and each
    /// error handler increments it.
    /// </summary>
    int numConnected;
    /// <summary>
    /// Arguments of the latest download or friend request, kept so that error handlers can resend
    /// them.
    /// </summary>
    string fileConnected, uidConnected;
    /// <summary>
    /// Stays null until a match-user response is parsed. The heart and profile taps are ignored
    /// while it is null.
    /// </summary>
    UserAccountData recommdInfo;
    UITexture bgPortrait;
    Material portraitMaterial;
    /// <summary>
    /// Placeholder texture. Teardown compares mainTexture against it so that only a downloaded
    /// texture is destroyed.
    /// </summary>
    Texture2D plainMaterial;
    GameObject npCamera, todayCPL;
    float widthBox;

    Transform subPortait;

    void Start() {
        float maxWH = (Screen.width > Screen.height) ? Screen.width : Screen.height;
        float minWH = (Screen.width < Screen.height) ? Screen.width : Screen.height; 
        // Uses the long side over the short side, so orientation does not matter. For example,
        // 1280x720 gives 1280/720 × 90 = 160.
        widthBox = maxWH / minWH * 90;
        todayCPL = this.gameObject;
        npCamera = GameObject.Find("FlipCamera");
        networkManager = GameObject.Find("NetworkAlertManager").GetComponent<NetworkAlertManager>();
        rotationPanel = GameObject.Find("BasePanel").GetComponent<Transform>();
        bgPortrait = GameObject.Find("PortalPicture").GetComponent<UITexture>();
        // Each panel gets its own material, which both teardown paths destroy.
        portraitMaterial = new Material(Shader.Find("TransparentColored"));
        plainMaterial = Resources.Load("Textures/portal_new_3") as Texture2D;

        portraitMaterial.mainTexture = plainMaterial;
        bgPortrait.material = portraitMaterial;

        RecommandCPL();

        subPortait = GameObject.Find("SubPortrait").GetComponent<Transform>();
        subPortait.localPosition = new Vector3(-215, -100, -39.90551f);
        GameObject.Find("SubPortrait").GetComponent<BoxCollider>().size = new Vector3(widthBox, 2000, 0.0001f);
        GameObject.Find("PickerButton").GetComponent<BoxCollider>().size = new Vector3(widthBox, 2000, 0.0001f);
    }

    void FixedUpdate() {
        // The panel rotates by 0.15 per fixed step only while FlipCamera is active.
        // ActiveCamera(false) stops the rotation.
        if (npCamera.active) {
            if (rotationPanel != null) {
                rotationPanel.RotateAround(-Vector3.forward, 0.15f);
            }
        }
    }

    /// <summary>
    /// Same teardown as "NextButton": CategoryLogic is notified, the sound plays, then the texture,
    /// the material and the panel are destroyed.
    /// </summary>
    public void AddInProfileBox() {
        CategoryLogic ins = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
        ins = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
        ins.NomoreTodayCouple();
        ins.m_SoundMgr.Play("Sound/Button127");

        // The placeholder was loaded from Resources and is kept. Only a texture that replaced it
        // is destroyed.
        if (bgPortrait.material.mainTexture != plainMaterial) {
            DestroyImmediate(bgPortrait.material.mainTexture);
        }
        DestroyImmediate(portraitMaterial);
        DestroyImmediate(todayCPL);

    }

    void ControlPanel(GameObject gameObject) {
        CategoryLogic ins = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
        switch (gameObject.name) {
            case "LeftButton": {
                    // recommdInfo is null until the match-user response has arrived; a tap before
                    // that does nothing.
                    if (recommdInfo == null) {
                        break;
                    }
                    // Moves SubPortrait from x -215 to 218, shows the same portrait material on
                    // "SubPortrait_tmp", and writes a Korean heart-sent message that includes the
                    // user's name.
                    subPortait.localPosition = new Vector3(218, -100, -39.90551f);
                    GameObject.Find("SubPortrait_tmp").GetComponent<UITexture>().material = portraitMaterial;
                    GameObject.Find("HeartLabel").GetComponent<UILabel>().value = recommdInfo.nameEnabled + "님께 자동 하트가 발송되었습니다" ;
                    // Sends the friend insert for the recommended user through the retrying
                    // AddFriend chain.
                    AddFriend(recommdInfo.idPosition);
                    ins = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
                    ins.NomoreTodayCouple();
                }
                break;
            case "NextButton": {
                    ins = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
                    ins.NomoreTodayCouple();
                    if (bgPortrait.material.mainTexture != plainMaterial) {
                        DestroyImmediate(bgPortrait.material.mainTexture);
                    }
                    DestroyImmediate(portraitMaterial);
                    DestroyImmediate(todayCPL);

                }
                break;
            case "SubPortrait":
            case "PickerLabel":
            case "PortalPicture": {
                    if (recommdInfo == null) {
                        break;
                    }
                    // The same string from ShowForm(40672) is used as an object name here and as a
                    // level name below. If that object exists, its ProfileBox is reused. Otherwise
                    // the level is loaded additively.
                    GameObject gProfile = GameObject.Find(j.PaneLoader.ShowForm(40672));
                    if (gProfile) {
                        ProfileBox profile = gProfile.GetComponent<ProfileBox>();
                        if (profile.SetProfile(recommdInfo.idPosition) == true) {
                            // The camera is hidden only when SetProfile reports success.
                            ActiveCamera(false);
                        }
                    }
                    else {
                        // The uid is stored in GlobalData.globalMatchUser before the level is
                        // loaded.
                        GlobalData.globalMatchUser.idPosition = recommdInfo.idPosition;
                        ActiveCamera(false);
                        Application.LoadLevelAdditive(j.PaneLoader.ShowForm(40672));
                        GlobalData.SetNextScene(j.PaneLoader.ShowForm(40672));
                    }
                    ins.m_SoundMgr.Play("Sound/Button024");
                }
                break;
        }
    }


    public void ActiveCamera(bool bActive) {
        if (npCamera) {
            npCamera.active = bActive;
        }
    }



    void SetInfo() {
        // Requires recommdInfo to be set. After the labels are filled, the portrait-name request
        // starts.
        GameObject.Find("ageLabel").GetComponent<UILabel>().value = recommdInfo.age.ToString() + "세" ;
        GameObject.Find("profileLabel").GetComponent<UILabel>().value = GlobalData.GetGradeText(recommdInfo.country, 2);
        GameObject.Find("Label").GetComponent<UILabel>().value = recommdInfo.nameEnabled;

        RequestPortraitName(recommdInfo.idPosition);
    }

    public void RecommandCPL() {
        numConnected = 0;
        // Resets the shared counter and sends the request with the global match user's
        // childFilter.
        GlobalData.dataProtocol.SplitMemory(GlobalData.globalMatchUser.childFilter,
            new NetCommander.RecvFuncXML(Recv_sendReqRecommended),
            new NetCommander.ErrorFunc(Error_sendReqRecommended));
    }

    void Error_sendReqRecommended() {
        numConnected++;
        // Failures 1 and 2 resend through FreeControl(0, 0, ...), not through the first call. The
        // third failure (3 > 2) reports a network error.
        if (numConnected > 2) {
            networkManager.NetworkError("아이디 추천을 받을 수 없습니다");
        }
        else {
            GlobalData.dataProtocol.FreeControl(0, 0, new NetCommander.RecvFuncXML(Recv_sendReqRecommended), new NetCommander.ErrorFunc(Error_sendReqRecommended));
        }
    }

    public void GetMatchUserDataFromServer(string uid) {
        // No error callback is passed, so no retry happens for this request.
        GlobalData.dataProtocol.ProcessDatabase(uid, new NetCommander.RecvFuncXMLwithUID(Recv_sendReqMatchUserInfo), null);
    }

    void Recv_sendReqMatchUserInfo(string xmlData, string uid) {
        // When CheckResponse returns null, nothing is changed.
        XmlNode node = networkManager.CheckResponse(xmlData);
        if (node != null) {
            XmlNode Dialog = node.SelectSingleNode("Dialog");
            XmlNode save_boys = node.SelectSingleNode("save_boys");
            XmlNode save_girls = node.SelectSingleNode("save_girls");
            XmlNode query_before_lat = node.SelectSingleNode("query_before_lat");
            XmlNode query_before_lon = node.SelectSingleNode("query_before_lon");
            XmlNode child_filter = node.SelectSingleNode("child_filter");
            XmlNode age = node.SelectSingleNode("age");
            XmlNode query_before_scene = node.SelectSingleNode("query_before_scene");
            XmlNode last_color = node.SelectSingleNode("last_color");
            XmlNode instance = node.SelectSingleNode("instance");
            XmlNode grantee = node.SelectSingleNode("grantee");
            XmlNode last_window = node.SelectSingleNode("last_window");
            XmlNode query_after = node.SelectSingleNode("query_after");
            XmlNode config = node.SelectSingleNode("config");
            XmlNode reason_map = node.SelectSingleNode("reason_map");
            XmlNode country = node.SelectSingleNode("country");
            XmlNode pets = node.SelectSingleNode("pets");
            XmlNode query_before_node = node.SelectSingleNode("query_before_node");
            XmlNode lieu_name_v = node.SelectSingleNode("lieu_name_v");

            // Every element is read unconditionally. A missing element or non-numeric text throws
            // partway through, leaving recommdInfo partly filled and SetInfo not called.
            recommdInfo = new UserAccountData();
            recommdInfo.idPosition = uid;
            recommdInfo.nameEnabled = Dialog.InnerText;
            recommdInfo.numberClient = int.Parse(save_boys.InnerText);
            recommdInfo.numberPortrait = int.Parse(save_girls.InnerText);
            recommdInfo.latitude = float.Parse(query_before_lat.InnerText);
            recommdInfo.longitude = float.Parse(query_before_lon.InnerText);
            recommdInfo.childFilter = child_filter.InnerText;
            recommdInfo.age = int.Parse(age.InnerText);
            recommdInfo.queryInstance = query_before_scene.InnerText;
            recommdInfo.lastColor = last_color.InnerText;
            recommdInfo.instance = int.Parse(instance.InnerText);
            recommdInfo.permission = int.Parse(grantee.InnerText);
            recommdInfo.lastWindow = last_window.InnerText;
            recommdInfo.reasonInstance = query_after.InnerText;
            recommdInfo.pathInstance = int.Parse(config.InnerText);
            recommdInfo.reasonMap = int.Parse(reason_map.InnerText);
            recommdInfo.country = int.Parse(country.InnerText);
            recommdInfo.pets = int.Parse(pets.InnerText);
            recommdInfo.nextContainer = int.Parse(query_before_node.InnerText);
            recommdInfo.lieu_name_v = lieu_name_v.InnerText;

            SetInfo();
        }
    }

    public void RequestPortraitName(string uid) {
        // Resets the counter that the other chains also use.
        numConnected = 0;
        GlobalData.dataProtocol.ToggleDialog(uid,
            new NetCommander.RecvFuncXMLwithUID(Recv_sendReqPortraitName),
            new NetCommander.ErrorFuncwithUID(Error_sendReqPortraitName));
    }

    void Error_sendReqPortraitName(string uid) {
        numConnected++;
        // Up to 10 resends. The 11th failure reports a network error naming the uid.
        if (numConnected > 10) {
            networkManager.NetworkError(uid + "에게 포트폴리오를 요청 했으나 실패했습니다.");
        }
        else {
            GlobalData.dataProtocol.ToggleDialog(uid,
                new NetCommander.RecvFuncXMLwithUID(Recv_sendReqPortraitName),
                new NetCommander.ErrorFuncwithUID(Error_sendReqPortraitName));
        }
    }

    public void DownloadPortraitFromServer(string filename, string uid) {
        DirectoryInfo dirInfo = new DirectoryInfo(GlobalData.photoPath);
        if (!dirInfo.Exists) {
            dirInfo.Create();
        }

        // A cached file skips the network and is loaded straight from disk.
        string file = GlobalData.photoPath + filename;
        FileInfo titlePNG = new FileInfo(file);
        if (!titlePNG.Exists) {
            numConnected = 0;
            // Saved so that Error_DownloadPortrait can resend the same request.
            fileConnected = filename;
            uidConnected = uid;
            GlobalData.dataProtocol.ToggleDialog(filename, uid, new NetCommander.RecvFuncImage(Recv_DownloadPortrait), new NetCommander.ErrorFunc(Error_DownloadPortrait));
        }
        else {
            StartCoroutine(GetTextureFromDevice());
        }
    }

    /// <summary>
    /// A null texture counts as a failure. Otherwise the image is encoded as PNG, saved under
    /// previousWrapper when that is set, freed, and reloaded from disk.
    /// </summary>
    void Recv_DownloadPortrait(Texture2D tex, string uid) {
        if (tex != null) {
            byte[] bytesImage = tex.EncodeToPNG();
            GlobalData.global_GetPortraitSex(uid);
            if (recommdInfo.previousWrapper != null) {
                File.WriteAllBytes(GlobalData.photoPath + "/" + recommdInfo.previousWrapper, bytesImage);
            }

            DestroyImmediate(tex);
            networkManager.DownloadComplete();
            StartCoroutine(GetTextureFromDevice());
        }
        else {
            Error_DownloadPortrait();
        }
    }

    void Error_DownloadPortrait() {
        numConnected++;
        // After more than 10 failures the download stops retrying and nothing is reported.
        if (numConnected > 10) {

        }
        else {
            GlobalData.dataProtocol.ToggleDialog(fileConnected, uidConnected, new NetCommander.RecvFuncImage(Recv_DownloadPortrait), new NetCommander.ErrorFunc(Error_DownloadPortrait));
        }
    }

    public IEnumerator GetTextureFromDevice() {
        if (recommdInfo.previousWrapper != null) {
            string url = "file:///" + GlobalData.photoPath + "/" + recommdInfo.previousWrapper;
            WWW www = new WWW(url);
            yield return www;
            portraitMaterial.mainTexture = www.texture;
            bgPortrait.material = portraitMaterial;
        }
    }

    public void AddFriend(string uid) {
        numConnected = 0;
        // The uid is kept in fileConnected so that retries target the same user.
        fileConnected = uid;
        GlobalData.dataProtocol.ProcessMenuItem(uid, "insert_friend", "1",
                            new NetCommander.RecvFuncXML(Recv_sendUpdFriendState),
                            new NetCommander.ErrorFunc(Error_sendUpdFriendState));
    }

    void Recv_sendUpdFriendState(string xmlData) {
        XmlNode node = networkManager.CheckResponse(xmlData);
        // A usable response ends the chain. A null result is treated as a failure and sent to the
        // retry handler.
        if (node != null) {

        }
        else {
            Error_sendUpdFriendState();
        }
    }

    void Error_sendUpdFriendState() {
        numConnected++;
        // Allows two resends; the third failure reports that the friend could not be added.
        if (numConnected > 2) {
            networkManager.NetworkError("친구 추가를 할 수 없습니다");
        }
        else {
            GlobalData.dataProtocol.ProcessMenuItem(fileConnected, "insert_friend", "1",
                            new NetCommander.RecvFuncXML(Recv_sendUpdFriendState),
                            new NetCommander.ErrorFunc(Error_sendUpdFriendState));
        }
    }
}
