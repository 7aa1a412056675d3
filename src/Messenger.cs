/*
 * Drives the messenger scene. Awake and Start find the scene's UI objects by name, size the layout
 * from the screen's aspect ratio, load saved friends, and pick a starting scene and manager state.
 * After that, ControlMenu, FriendItemCommand and the BtnProc_ handlers change those two states and
 * call the network manager. Chat text goes from WriteText through a 0.1-second coroutine into
 * messagePacks, keyed by friend uid, and then to the server; ImportMSG reads packs back from
 * per-uid files. Confirm popups work in two steps: a command handler stores commandName and
 * commandIndex, profileFriend or notifyFriend, and the popup's button callback acts on them later.
 * Leaving the scene runs ReleaseAssets, which saves friends and packs before destroying materials
 * and emptying the lists; quitting the application only saves.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;


public partial class Messenger : MonoBehaviour
{
    /// <summary>
    /// The two state fields together choose what the screen shows. ControlMenu, SetDirectChatting
    /// and Start write them; GetList, FixedCamera, Reset_FirendListCamera and Refresh_Favorite read
    /// them. A handler must set both before it calls SetSceneManager or SetSceneMessenger.
    /// </summary>
    public SCENE_STATE              sceneState;
    public MANAGER_STATE            managerState;

	//..카메라 위치 초기화..
	private float              screenWidth;
	/// <summary>
	/// screenWidth is the layout width in UI units: the long screen side over the short side, times
	/// 800. leftEdgeX is minus half of it, and widthRatio is it divided by the 448-unit list width.
	/// Start sets all three once, and every later layout call uses them.
	/// </summary>
	private float              leftEdgeX;
	private float              widthRatio;
	
	//..불러온 Game Object 정보..
	private GameObject         itemIngPrefab;

	//..친구 목록 관리..
    public Dictionary<string, string> commandParams;
    /// <summary>
    /// GetList chooses among these friend lists by the two state fields, and ReleaseAssets releases
    /// each of them when the scene is left.
    /// </summary>
    public BetterList<FriendInfo>   chatFriends;
    public BetterList<FriendInfo>   groupFriends;
    public BetterList<FriendInfo>   partitionFriends;
    public BetterList<FriendInfo>   managedFriends;
    public BetterList<FriendInfo>   requestFriends;
    public BetterList<FriendInfo>   allFriends;


    /// <summary>
    /// The list the Manager view is showing. It may be the very same object as one of the section
    /// lists, which Refresh_Favorite and FriendItemCommand test by reference comparison.
    /// </summary>
    public BetterList<FriendInfo>   currentFriends;
	/// <summary>
	/// The three section lists are set through SetListInterSection with indexes 0, 1 and 2 and read
	/// back through GetListInterSection. Refresh_Favorite resets the second one to null.
	/// </summary>
	public BetterList<FriendInfo>   firstSectionList;
	public BetterList<FriendInfo>   secondSectionList;
	public BetterList<FriendInfo>   thirdSectionList;

    private BetterList<FriendInfo>  filteredFriends;
    private GameObject         friendListGridPrefab;

	//..메시지 관리..
	public Dictionary<string, BetterList<MessageSet>> messagePacks;
    private GameObject         friendListGrid;
    public BetterList<GameObject> friendItemObjects;
    private int                     selectedItemIndex;
    private int                     maxVisibleItems;
    private Transform               listBackground;
    private Transform               messageArea;
    private Transform               listTexture;

    //. 리스트들의 정해진 크기.
    private float                   listWidth;    //. 고정된 가로 길이.
    private float                   listTopOffset;
    private float                   listHeight;
    private float                   inputHeight;
    private float                   cellHeight;    //. Cell 한개의 크기 값.

    /// <summary>
    /// Uid of the conversation that sends go to. WaitAndWriteText does nothing while it is null,
    /// and the delete-history popup clears the pack stored under it.
    /// </summary>
    private string                  chatTargetUid;
    private int                     messageCount;
    private GameObject              widgetContainer;
    private BetterList<GameObject>  messageObjects;
    private float                   messageAreaWidth;
    private BetterList<MessageSet>  messageSets;
    private UIInput                 chatInput;
    private Transform               searchInput;
    private Transform               inputBox;
    /// <summary>
    /// Y position the input box returns to in ToggleMenu_Messenger, and the height the fade block
    /// moves to when BTN_HIDE_INPUT hides the box.
    /// </summary>
    private float                   inputBoxY = 144f;
    private Transform               mainCamera;
    private Transform               positionTracer;
    private UIDraggableCamera       draggableCamera;
    private MessageNetworkManager   networkManager;
    private Transform               mainUserContainer;
    private UIInput                 addFriendInput;
    private Transform               leftUserContainer;
    private Transform               rightUserContainer;
    private Transform               onOffContainer;
    private UIInput                 complainInput;
    private AsyncOperation          loadOperation;
    private Vector3                 tempVector;
    private Vector3                 messageAreaPosition;
    private Vector3                 listBackgroundPosition;
    private Vector3                 listBackgroundScale;
    private Color                   outBoxColor;
    private Color                   inBoxColor;
    private Color                   inviteOutBoxColor;
    private Color                   inviteInBoxColor;
    private Vector3                 messagePopupOffset;

    private bool                    isLeaving;

    /// <summary>
    /// commandIndex and commandName carry the row and command chosen in FriendItemCommand over to
    /// the popup callbacks BtnProc_KickFriend, BtnProc_RemoveFavor and PopupComplain. Those
    /// callbacks index currentFriends with it, so that list must not change while the popup is
    /// open.
    /// </summary>
    private int                     commandIndex;
    
    //..친구 리스트에서 선택한 명령을 저장한다..
    private string                  commandName;

    //..부가적인 것들..
    private Material                tileMaterial;
    private Texture2D               tileTexture;
    private Material                messageMaterial;
    private Material                portraitMaterial;
    private GameObject              messageBackground;
    private GameObject              profileBackground;
    private UILabel                 maxLabel;
    private UILabel                 minLabel;
    /// <summary>
    /// Id given to the next locally sent message, then incremented. ImportMSG moves it past the ids
    /// it loads from disk.
    /// </summary>
    private UInt64                  nextMessageId;

    private Transform               proofFilter;

    private bool                    keepHistory = false;
    private bool                    voiceEnabled = false;

    /// <summary>
    /// Static, so it outlives this component and scene loads. Recv_GCMMessage appends the raw XML
    /// of each chat push it does not show as a popup.
    /// </summary>
    public static BetterList<string> pendingPushMessages = new BetterList<string>();

    private BetterList<string>      cachedUids;
    
    private GameObject              messageAssembly;   
    private PortraitMgr             portraitMgr;
    private Vector3                 cameraDefaultPosition;
    private Vector3                 cameraGroupPosition;
    /// <summary>
    /// SetCameraOnTime sets this to a future Time.time value, and ControlMenu ignores every press
    /// while it is nonzero.
    /// </summary>
    private float                   cameraWaitTime = 0f;
    private GameObject              preloadContainer;

	//..Title Loading..
	private LoadingUI               loadingUI;

    //..ShortTimeMessage..
    private ShortTimeMessage        shortTimeMessage;
    private NxSoundMgr              soundMgr;

    //..UI..
    private UISlicedSprite          botCheckSprite;
    private UISlicedSprite          midCheckSprite;
    private UISlicedSprite          requestButtonSprite;
    private UISlicedSprite          sendButtonSprite;
    private string                  selectedUid = string.Empty;
    private UILabel                 contentsLabel;
    private GameObject              lastConnectObject;
    private UILabel                 offlineTimeLabel;
    public GameObject               friendProfileInfo;
    private GameObject              messageInfo;
    private GameObject              menuRoot;
    /// <summary>
    /// Slots indexed by the number in each menu child's name. The layout loops in Awake touch all
    /// 20 entries, so each slot must be filled.
    /// </summary>
    private GameObject[]            menuButtons = new GameObject[20];

    //..Container..
    private GameObject              inactivateObject;
    private GameObject              certainListContainer;
    private Transform               menuContainer;
    private Transform               guiContainer;
    private Transform               targetUserView;
    private Transform               gameObjectsRoot;

    //..ProfileBox...
    public ProfileBox               profileBox;
    public AvataManager             avataManager;
    public string                   profileUid;

    /// <summary>
    /// Position where PopupConfirm and PopupComplain park the left and right user popups when they
    /// close them.
    /// </summary>
    private Vector3                 hiddenPopupPosition = new Vector3(0f, 500f, 0f);
    /// <summary>
    /// Set when the profile scene is loaded additively, so that a second tap does not load it again
    /// before its container exists.
    /// </summary>
    private bool                    isProfileLoading = false;

    private UITexture               cacheBackground;
    private UISprite                removeMsgIcon;
    /// <summary>
    /// Set by the Android keyboard-cancel event and consumed by the next WriteText call, which then
    /// sends nothing.
    /// </summary>
    private bool                    keyboardCanceled =false;

    /// <summary>
    /// Time.time before which OnApplicationFocus will not ask the server for message packs.
    /// OnApplicationFocus pushes it 2 seconds ahead and OnRecvGCMMessage pushes it 1 second ahead.
    /// </summary>
    private float                   nextMessageRequestTime =0f;

    private int                     friendCount;
    private float                   elapsedTime;
    private int                     retryCount;

    private int[]                   counters = new int[2];

    //..Utility ..
    private string                  pendingChatText;    //. 채팅메시지 저장 변수.
    /// <summary>
    /// WriteText refuses any chat text that contains one of these characters and shows a warning
    /// instead of sending.
    /// </summary>
    private char[]                  forbiddenChars = new char[2];

    /// <summary>
    /// Once the server accepts the heart request, Recv_UseHeartDate opens the profile of this
    /// friend. It must therefore still hold the friend from ShowProfileBlog when that reply
    /// arrives.
    /// </summary>
    private FriendInfo              profileFriend;    //. Profile Open시 원하는 정보 담아옴.
    private FriendInfo              addFriendTarget;
    private int                     profileIndex;

    private FriendInfo              notifyFriend;
    /// <summary>
    /// Read once when the notify popup opens. BtnProc_Notify and Recv_sendUpdBlockUser choose their
    /// command and message from this stored value rather than from a fresh check.
    /// </summary>
    private bool                    isNotifyBlocked;    //. 이미 차단중인지 미리 확인.
    private GameObject              inviteBox;    //. 초대 팝업
    private Vector3                 pushMessagePosition = new Vector3(0f, 600f, 0f);
    /// <summary>
    /// Last background slot that SetTextureBackground applied; a call with a null uid reapplies it.
    /// </summary>
    private string                  cachedBackground;   // Cache Background
    public bool					    isGroupChat				= false;


    //..자동 친구 관리창..
    private GameObject      autoFriendPopup;
    private UILabel         autoTimeLabel;
    private UILabel         autoTextLabel;
    private UILabel         autoSubTextLabel;

    //. 게시판 탭버튼 UI.
    private GameObject      selectedTab;

    /// <summary>
    /// Every Refresh_Favorite call sets this to true; nothing in this class sets it back to false.
    /// </summary>
    public bool             favoriteRefreshed = false;

    /// <summary>
    /// Unity creates components itself, so these defaults apply to every instance before Awake.
    /// They set the layout constants SetScreen and the camera code use (65-unit cells, 448-unit
    /// list width, maxVisibleItems 15) and repeat several field initializers.
    /// </summary>
    public Messenger()
    {
        maxVisibleItems = 15;
        listWidth = 448f;
        listTopOffset = 1f;
        inputHeight = 1f;
        cellHeight = 65f;
        messageCount = 0;
        inputBoxY = 144f;
        selectedUid = string.Empty;
        menuButtons = new GameObject[20];
        hiddenPopupPosition = new Vector3(0f, 500f, 0f);
        retryCount = 0;
        counters = new int[2];
        forbiddenChars = new char[2];
        pushMessagePosition = new Vector3(0f, 600f, 0f);
    }
    /// <summary>
    /// Handler for the plugin's keyboard-cancel event, subscribed in OnEnable. It only raises the
    /// flag that WriteText checks.
    /// </summary>
    private void OnAndroidKeyboardCancel(string msg)
    {
        keyboardCanceled = true;
    }
    /// <summary>
    /// These are static events reached through the type name, so each subscription must be paired
    /// with the removal in OnDisable. Otherwise the event would keep calling a disabled or
    /// destroyed Messenger.
    /// </summary>
    private void OnEnable()
    {
        //. Android GCM 이벤트 리스너 등록.
        SOLMEVIAAndroidPluginManager.gcmMessageEvent += OnRecvGCMMessage;
        SOLMEVIAAndroidPluginManager.andoridKeyboardCancleEvent += OnAndroidKeyboardCancel;
    }

    private void OnDisable()
    {
        //. Android GCM 이벤트 리스너 삭제.
        SOLMEVIAAndroidPluginManager.gcmMessageEvent -= OnRecvGCMMessage;
        SOLMEVIAAndroidPluginManager.andoridKeyboardCancleEvent -= OnAndroidKeyboardCancel;
    }

    /// <summary>
    /// Requests message packs at most once per 2 seconds, and only once networkManager exists. For
    /// example, a call at Time.time 10 requests and sets the limit to 12, so a call at 11.5 does
    /// nothing.
    /// </summary>
    private void OnApplicationFocus()
    {
        if( nextMessageRequestTime < Time.time)
        {    
            if(networkManager != null)
            {
                networkManager.GetMessagePackFromServer();
                nextMessageRequestTime = Time.time + 2.0f;
            }
        }
    }

    /// <summary>
    /// Gathers the scene's UI objects by name, hides the panels that start closed, lays out the
    /// left menu buttons, and adds the network and portrait managers. Start relies on these
    /// references, so each name passed to GameObject.Find here must exist in the scene.
    /// </summary>
    private void Awake()
    {
        base.useGUILayout = false;
        
        gsResources.UpdateNode("pop_new_progress", GameObject.Find("ContainerPreload"));

        gsResources.UpdateNode("Atlas_GUI_Setting", GameObject.Find("Atlas_GUI_Setting"));

        commandParams =  new Dictionary<string, string>();
        chatFriends = new BetterList<FriendInfo>();
        groupFriends = new BetterList<FriendInfo>();
        partitionFriends = new BetterList<FriendInfo>();
        managedFriends = new BetterList<FriendInfo>();
        requestFriends = new BetterList<FriendInfo>();
        allFriends = new BetterList<FriendInfo>();

        friendItemObjects = new BetterList<GameObject>();
        messageObjects = new BetterList<GameObject>();
        messageSets = new BetterList<MessageSet>();

        messagePacks = new Dictionary<string, BetterList<MessageSet>>();

        // Loads the item list scene into the current one without unloading the messenger.
        Application.LoadLevelAdditive("Bundle_Item_List_Scene");

        GlobalData.Log("Messenger Awake()");

        shortTimeMessage = ShortTimeMessage.LoadResource();

        contentsLabel = GameObject.Find("LABEL_CONTENTS").GetComponent<UILabel>();

        botCheckSprite = GameObject.Find("spr_BOT_CHECK").GetComponent<UISlicedSprite>();
        midCheckSprite = GameObject.Find("spr_MID_CHECK").GetComponent<UISlicedSprite>();
        requestButtonSprite = GameObject.Find("spr_REQUEST_BTN").GetComponent<UISlicedSprite>();
        sendButtonSprite = GameObject.Find("spr_sendbtn").GetComponent<UISlicedSprite>();
        cacheBackground = GameObject.Find("CacheBackground").GetComponent<UITexture>();
        removeMsgIcon = GameObject.Find("RemoveMsg_Icon").GetComponent<UISprite>();

        lastConnectObject = GameObject.Find("lastConnect");
        offlineTimeLabel = GameObject.Find("OffLineTimeMinute").GetComponent<UILabel>();

        // These panels start hidden and are activated later by the handlers that need them.
        lastConnectObject.SetActiveRecursively(false);
        friendProfileInfo = GameObject.Find("FriendProfileInfo");
        friendProfileInfo.SetActiveRecursively(false);

        messageInfo = GameObject.Find("MessageInfo");
        messageInfo.SetActiveRecursively(false);

        Transform container = GameObject.Find("GameObjects_Container").transform;
        menuRoot = container.parent.gameObject;
        // Children whose names parse as integers are stored in menuButtons under that number; a
        // child named 3 fills menuButtons[3].
        int index = 0;
        while (index < container.GetChildCount())
        {
            Transform child;
            int number;

            child = container.GetChild(index);
            if (int.TryParse(child.name, out number))
            {
                menuButtons[number] = child.gameObject;
            }

            // Without GlobalData.ali, tabs 0 and 3 take their captions from the text table.
            if (!GlobalData.ali)
            {
                switch (number)
                {
                    case 0:     //. 일대일 채팅.
                        GlobalData.FindChildLabel(child).text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Com_Tab_Friends);
                        break;
                    case 3:     //. 게시판.
                        GlobalData.FindChildLabel(child).text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Com_Tab_FriendsNotice);
                        break;
                }

            }

            index += 1;
        }

        // With GlobalData.ali, buttons sit in a row 100 units apart from x 55 at y 19. Unless
        // GlobalData.alj is set, button 1 goes to y 0 at the current x without advancing it, so
        // button 2 takes that same x.
        if (GlobalData.ali)
        {
            float posX = 55f;
            for (int i = 0; i < menuButtons.Length; ++i)
            {
                if(i != 1 || GlobalData.alj)
                {
                    menuButtons[i].transform.localPosition = new Vector3(posX, 19f, 0f);
                    posX += 100f;
                }
                else
                    menuButtons[i].transform.localPosition = new Vector3(posX, 0f, 0f);
            }
        }
        else
        {
            float posX = 110f;
            // Buttons 0 and 4 sit at the current x at y 19 without advancing it. The others sit 20
            // units further right at y 74, each advancing x by 100. Traced: button 0 at 110, 1 at
            // 130, 2 at 230, 3 at 330, 4 at 410, 5 at 430.
            for (int i = 0; i < menuButtons.Length; ++i)
            {
                if (i == 0 || i == 4)
                {
                    menuButtons[i].transform.localPosition = new Vector3(posX, 19f, 0f);
                }
                else
                {
                    menuButtons[i].transform.localPosition = new Vector3(posX + 20f, 74f, 0f);
                    posX += 100f;
                }
            }
        }

        inactivateObject = GameObject.Find("Inactivate");
        certainListContainer = GameObject.Find("CertainListContainer");
        menuContainer = GameObject.Find("GameObjects_Container").transform;    //. 왼쪽 메뉴 창
        guiContainer = GameObject.Find("GUI_Container").transform;
        maxLabel = GameObject.Find("LABEL_MAX").GetComponent<UILabel>();
        minLabel = GameObject.Find("LABEL_MIN").GetComponent<UILabel>();

        menuRoot.SetActiveRecursively(true);

        gameObjectsRoot = GameObject.Find("GameObjects").transform;
        targetUserView = GameObject.Find("TargetUserView").transform;
        
        // Reuses a PortraitMgr already in the scene when one exists; otherwise one is added to
        // this object.
        GameObject portraitObject = GameObject.Find("PortraitMgr");

        if(portraitObject)
            portraitMgr = portraitObject.GetComponent<PortraitMgr>();
        else
            portraitMgr = gameObject.AddComponent<PortraitMgr>();

        // The network manager is added fresh on each load and lives on this same GameObject, so it
        // goes away with the messenger.
        networkManager = gameObject.AddComponent<MessageNetworkManager>();

        soundMgr = NxSoundMgr.CreateObject();

        GlobalData.messageMap = "MessageList";

        GameObject avataObject = GameObject.Find("AvataManager");
        if (avataObject != null)
        {
            avataManager = avataObject.GetComponent<AvataManager>();
        }
        GlobalData.myMaterials.Clear();
    }

    /// <summary>
    /// Start runs after Awake, so it can use the references found there. It computes the layout
    /// width, positions the panels, then picks the starting view from the friend request state and
    /// GlobalData.aid.
    /// </summary>
    private void Start()
    {
        //. 프리로드 컨테이너를 끄고 사용하지 않는 리소스를 해제한다.
        preloadContainer = GameObject.Find("ContainerPreload");
        preloadContainer.SetActiveRecursively(false);
        Resources.UnloadUnusedAssets();
        tempVector = Vector3.zero;
        messageAreaPosition = Vector3.zero;
        listBackgroundPosition = Vector3.zero;
        listBackgroundScale = Vector3.zero;

        messagePopupOffset = new Vector3(0f, 300f, 0f);

        // Long side over short side times 800 gives a width that does not depend on orientation.
        // For 1280×720 it is 1.778 × 800 ≈ 1422.2, so leftEdgeX ≈ -711.1 and widthRatio ≈ 3.17.
        float longSide = (float)Screen.width > (float)Screen.height ? (float)Screen.width : (float)Screen.height;
        float shortSide = (float)Screen.width < (float)Screen.height ? (float)Screen.width : (float)Screen.height;
        screenWidth = longSide / shortSide * 800f;

        leftEdgeX = -screenWidth * 0.5f;
        widthRatio = screenWidth / 448f;

        // Both camera targets start at the left edge; Reset_FirendListCamera picks one of them by
        // managerState.
        cameraDefaultPosition = new Vector3(leftEdgeX, 0f, 0f);
        cameraGroupPosition = new Vector3(leftEdgeX, 0f, 0f);

        proofFilter = GameObject.Find("ProofFilter").GetComponent<UnityEngine.Transform>();

        GameObject.Find("FadeOutBlackBlock").GetComponent<Transform>().localScale = new Vector3(screenWidth + 1f, 480f, 1f);
        proofFilter.localPosition = new Vector3(0f, 0f, -1f);

        itemIngPrefab = gsResources.Load("item_ing2");
        friendListGridPrefab = gsResources.Load("FriendListGrid");
        friendListGrid = GameObject.Find("FriendListGrid");
        widgetContainer = GameObject.Find("Widget_Container");

        chatInput = GameObject.Find("LABEL_SEARCH").GetComponent<UIInput>();
        mainCamera = GameObject.Find("Main_Camera").GetComponent<Transform>();
        searchInput = GameObject.Find("LABEL_SEARCH").GetComponent<UnityEngine.Transform>();
        positionTracer = GameObject.Find("PositionTracer").GetComponent<UnityEngine.Transform>();
        draggableCamera = GameObject.Find("PositionTracer").GetComponent<UIDraggableCamera>();

        messageAssembly = GameObject.Find("Message_assembly");
        messageBackground = GameObject.Find("UI_MsgBack");
        messageBackground.active = false;

        profileBackground = GameObject.Find("UI_BG_04");
        profileBackground.active = true;

        inBoxColor = new Color(240f / 255f, 240f / 255f, 240f / 255f, 200f / 255f);   //. 네모 칸 인박스 브러쉬 
        outBoxColor = new Color(250f / 255f, 250f / 255f, 250f / 255f, 75f / 255f);    //. 네모 칸 아웃박스 브러쉬
        inviteOutBoxColor = new Color(250f / 255f, 250f / 255f, 250f / 255f, 75f / 255f);    //. 초대 박스 아웃박스 브러쉬
        inviteInBoxColor = new Color(0.9f, 0.9f, 0.9f, 0.35f);    //. 초대 박스 인박스 브러쉬

        mainUserContainer = GameObject.Find("Main_User_Container").GetComponent<UnityEngine.Transform>();
        tempVector.Set(0f, 0f, -0.1f);
        mainUserContainer.localPosition = tempVector;

        addFriendInput = GameObject.Find("ADD_FRIND_TEXT").GetComponent<UIInput>();
        mainUserContainer.gameObject.SetActiveRecursively(false);

        leftUserContainer = GameObject.Find("Main_User_Container_Left").GetComponent<UnityEngine.Transform>();
        // tempVector is reused here: the left, right and on/off containers all start at the left
        // edge, slightly in front of the scene.
        tempVector.Set(leftEdgeX, 0f, -0.1f);
        leftUserContainer.localPosition = tempVector;
        rightUserContainer = GameObject.Find("Main_User_Container_Right").GetComponent<UnityEngine.Transform>();
        rightUserContainer.localPosition = tempVector;
        complainInput = GameObject.Find("Complain_Text").GetComponent<UIInput>();

        onOffContainer = GameObject.Find("OnOff_Container").GetComponent<UnityEngine.Transform>();
        onOffContainer.localPosition = tempVector;

        leftUserContainer.gameObject.SetActiveRecursively(false);
        rightUserContainer.gameObject.SetActiveRecursively(false);
        onOffContainer.gameObject.SetActiveRecursively(false);

        // SetTitleView and SetScreen must run after screenWidth and the references above are set,
        // since both read them.
        SetTitleView();
        SetScreen();

        tileMaterial = new Material(Shader.Find("Diffuse"));
        tileTexture = Resources.Load("UI/GamePlay/BackGround/TileTXT") as Texture2D;
        tileMaterial.mainTexture = tileTexture;


        messageMaterial = new Material(Shader.Find("Diffuse"));

        keepHistory = false;

        voiceEnabled = false;


        sceneState = SCENE_STATE.Messenger;

        //. 기본 친구 목록 참조 및 수량에 따라서 결정 

        ImportFriendList();
        SetAutoMngrIcon(GlobalData.ajy);
        // Choice of the starting view. Pending friend queries (when aid is not 52), or aid 0, open
        // the Manager Friend tab. Otherwise received data (when aid is not 24) opens Messenger
        // Request. Anything else opens Manager Request.
        if((RequestFriendList.nextQuery > 0 && GlobalData.aid != 52) || GlobalData.aid == 0)
        {
            sceneState = SCENE_STATE.Manager;
            managerState = MANAGER_STATE.Friend;
            SetSceneManager();
            SwitchingButtons(managerState);
        }
        else if (RequestFriendList.dataCount > 0 && GlobalData.aid != 24 )
        {
            sceneState = SCENE_STATE.Messenger;
            managerState = MANAGER_STATE.Request;
            SetSceneMessenger();
            SwitchingButtons(managerState);
        }
        else
        {
            sceneState = SCENE_STATE.Manager;
            managerState = MANAGER_STATE.Request;
            SetSceneManager();
            SwitchingButtons(managerState);
        }

        // Because aid is 52 from here on, a later Start in this run skips the first branch's
        // nextQuery test unless aid changes again.
        GlobalData.aid = 52;

        preloadContainer.SetActiveRecursively(false);
        StartCoroutine(RotateLoadingTop());

        // Falls back to a second voice line when the first one does not play.
        if (!GlobalMusicManager.Instance.OpenVoice(eVOICE.VOICE_MESSENGERLIST, 2f))
        {
            GlobalMusicManager.Instance.OpenVoice(eVOICE.VOICE_SHARESPEECH, 2f);
        }
    }


    /// <summary>
    /// Positions the title, top bar and left menu relative to screenWidth, and sizes the one-line
    /// label that sits between the menu and the right edge.
    /// </summary>
    private void SetTitleView()
    {
        tempVector.Set(-screenWidth/2f + 15f, 571f, -3f);
        GameObject.Find("MessengerTextTitle").GetComponent<Transform>().localPosition = tempVector;

        tempVector.Set(screenWidth * 1.4f, 1.2f, 0f);
        GameObject.Find("Bg_Texture_happUIBlack_Trim_Size").GetComponent<Transform>().localScale = tempVector;

        tempVector.Set(screenWidth * 0.2f - 35f, 566f, -1f);
        GameObject.Find("LATELY_CONNECT").GetComponent<Transform>().localPosition = tempVector;


        tempVector.Set(-screenWidth / 2f + 53f, 0f, 0);
        menuContainer.localPosition = tempVector;

        // The menu's right edge is the container x plus 53, which works out to -screenWidth/2 +
        // 106.
        float menuRight = tempVector.x + 53f;

        tempVector.Set(screenWidth * 0.5f - 46f, 5.9f, -3);
        inactivateObject.transform.localPosition = tempVector;
        minLabel.transform.localPosition = tempVector;

        // Width left for the label is its x minus the menu edge, which is screenWidth - 152. For
        // screenWidth 1422.2 that gives 1270, so the label stays enabled.
        int lineWidth = (int)(tempVector.x - menuRight);
        minLabel.lineWidth = lineWidth;
        minLabel.maxLineCount = 1;

        if (lineWidth < 604) {
            minLabel.enabled = false;
        }

        // guiContainer is scaled by half the layout width.
        tempVector.Set(screenWidth * 0.5f, 1f, 1f);
        guiContainer.localScale = tempVector;
    }

    /// <summary>
    /// Lays out the 448-wide friend list column on the left and the message area filling the rest.
    /// It then scales the backdrops and the info panel to the screen's aspect and plays the fade-in
    /// sound.
    /// </summary>
    private void SetScreen()
    {
        Reset_FirendListCamera();
        
        positionTracer.localPosition = new Vector3(screenWidth, 0f, 0f);

        listHeight = 477f - listTopOffset;   //. 스크롤 박스의 Y 길이 = 최대길이 - 고정값

        listBackground = GameObject.Find("PositionTracer_SizeBack").GetComponent<Transform>();
        listBackgroundScale.Set(listWidth, listHeight, 1f);
        listBackground.localScale = listBackgroundScale;
        
        // The list background is centered in the left 448 units: x = -screenWidth/2 + 224, and y =
        // 238, which is half of the 476 height.
        listBackgroundPosition.Set(-screenWidth * 0.5f + listWidth * 0.5f, (477f - listTopOffset) * 0.5f, -1f);
        listBackground.localPosition = listBackgroundPosition;    
    
        listTexture = GameObject.Find("RectSquare_WorkPos").GetComponent<Transform>();

        // Reads the scale assigned just above, so it must come after that assignment: -((19 - 476)
        // × 0.5 + 130) = 98.5. The widget container below reuses this y.
        float gridY = -((19f - listBackground.localScale.y) * 0.5f + cellHeight * 2 );
        GameObject.Find("FriendListGrid").GetComponent<Transform>().localPosition = new Vector3(leftEdgeX, gridY, -1f);
        friendListGrid.GetComponent<UIGrid>().cellWidth = 218;
        friendListGrid.GetComponent<UIGrid>().cellHeight = cellHeight;

        //. 방 목록 Search Input 길이 및 위치 설정
        float inputSize = inputHeight;
        // The message area takes the width the list leaves. For screenWidth 1422.2 it is 974.2
        // wide and 477 high (479 minus the 1-unit offset and the 1-unit input height).
        messageAreaWidth = screenWidth - listWidth;
        float messageAreaHeight = 479f - listTopOffset - inputSize;

        messageArea = GameObject.Find("RectWide_WorkPos").GetComponent<Transform>();
        messageArea.localScale = new Vector3(messageAreaWidth + 1.5f , messageAreaHeight, 1f);
        // Centered in the right part and shifted 30 units left. For the example width: x = 711.1 -
        // 487.1 - 30 = 194.0 and y = (479 - 477) × 0.5 - 1 = 0.
        messageAreaPosition.Set(screenWidth * 0.5f - messageAreaWidth * 0.5f - 30f, (479f - messageAreaHeight) * 0.5f - listTopOffset, -1.1f);
        messageArea.localPosition = messageAreaPosition;

        widgetContainer.GetComponent<Transform>().localPosition = new Vector3(screenWidth, gridY, -1f);

        // Dragging is switched on here only when the widget container has no children.
        if (widgetContainer.transform.childCount == 0)
        {
            (positionTracer.gameObject.GetComponent<UIDraggableCamera>()).enabled = true;
            (messageArea.gameObject.GetComponent<UIDragCamera>()).enabled = true;
        }
        inputBox = GameObject.Find("OnOff_Size").GetComponent<Transform>();
        GameObject.Find("FadeOutBlackBlock").GetComponent<Transform>().localScale = new Vector3(widthRatio, 480f, 1f);
        inputBox.localScale = new Vector3(widthRatio, 139f, 1f);

        // baseAspect is the 800×480 design aspect, 1.667. On a 1280×720 screen aspectDiff is
        // 0.111, below 1.5, so the info panel's x scale becomes 1.0667 × 2126 ≈ 2268 and the menu
        // row is stretched by 1.0667.
        float baseAspect = 800f / 480f;

        float aspect = (float)Screen.width / (float)Screen.height;
        float aspectDiff = aspect - baseAspect;
        float aspectScale;
        Vector3 infoScale;

        if (aspectDiff < 1.5f)
        {
            aspectScale = aspect / baseAspect;

            infoScale = new Vector3(aspectScale * 2126f, 480f, 1);

            messageInfo.transform.localScale = infoScale;
            menuButtons[0].transform.parent.localScale = new Vector3(aspectScale, 1f, 1f);
        }

        //. Position Tracer 판넬 배경의 텍스쳐 배율
        baseAspect = screenWidth / listHeight;

        // baseAspect now holds layout width over list height. With 1422.2/476 ≈ 2.99, the
        // background texture repeats about 1339 times across (2.99 × 448).
        Shader diffuse = Shader.Find("Diffuse");
        Material backMaterial = new Material(diffuse);
        backMaterial.mainTexture = Resources.Load("UI/GamePlay/BackGround/bg") as Texture2D;
        backMaterial.mainTextureScale = new Vector2(baseAspect * 448f, 1f);
        listTexture.GetComponent<UITexture>().material = backMaterial;

        soundMgr.Play(CommonSe.fadeIn);
    }

    //. 이동 제한 카메라 그룹
    private void FixedCamera(eFixedDragCam CamMode, int param)
    {
        // Enables or locks dragging of the friend list camera. In idPosition mode, param is
        // compared with a limit of 4 on the Manager Friend view and 6 elsewhere; the two search
        // modes always lock it. For example, param 5 locks the Friend view but leaves other views
        // draggable.
        UIDraggableCamera dragCam = mainCamera.GetComponent<UIDraggableCamera>();
        UIDragCamera dragCamera = listBackground.gameObject.GetComponent<UIDragCamera>();

        switch(CamMode)
        {
            case eFixedDragCam.idPosition:
                int limit;

                if (sceneState == Messenger.SCENE_STATE.Manager && managerState == Messenger.MANAGER_STATE.Friend)
                {
                    limit = 4;
                }
                else
                {
                    limit = 6;
                }

                if (param < limit)
                {
                    dragCam.scale.x = 0f;
                    dragCam.scale.y = 0f;
                    dragCam.dragEffect = UIDragObject.DragEffect.MomentumAndSpring;

                    dragCam.enabled = true;
                    dragCamera.enabled = true;
                }
                else
                {
                    dragCam.scale.x = 0f;
                    dragCam.scale.y = 0f;
                    dragCam.dragEffect = UIDragObject.DragEffect.None;

                    dragCam.enabled = false;
                    dragCamera.enabled = false;
                }
                break;

            case eFixedDragCam.nameEnabled:   //. 친구 추가 검색
                dragCam.scale.x = 0f;
                dragCam.scale.y = 0f;
                dragCam.dragEffect = UIDragObject.DragEffect.None;

                dragCam.enabled = false;
                dragCamera.enabled = false;

                break;

            case eFixedDragCam.dataCount:   //. 방 초대 검색
                dragCam.scale.x = 0f;
                dragCam.scale.y = 0f;
                dragCam.dragEffect = UIDragObject.DragEffect.None;

                dragCam.enabled = false;
                dragCamera.enabled = false;

                break;

        }
    }

    //. 카메라 대기시간
    private void SetCameraOnTime(float ftime)
    {
        // Hides the camera, sets the time until which ControlMenu is blocked, shows the preload
        // container and refreshes the tab buttons. For example, a call at Time.time 3 with 0.5
        // ends the wait at 3.5.
        mainCamera.camera.enabled = false;

        cameraWaitTime = ftime + Time.time;
        preloadContainer.SetActiveRecursively(true);
        SwitchingButtons(managerState);
    }

    /// <summary>
    /// Converts the camera's y into the index of the top visible row. With y = -420: -(-420 +
    /// 225.5)/65 = 2.99, truncated to 2.
    /// </summary>
    private int GetCoulmTop()
    {
        return (int)(-(mainCamera.localPosition.y + 225.5f) / cellHeight);
    }

    public void ClearSearchBox()
    {
        addFriendInput.text = string.Empty;
    }

    //. 불건전 신고
    private void InputComplain()
    {
    }

    //. 메시지 전송
    private void WriteText()
    {
        // A send right after the keyboard was canceled is swallowed once and the flag cleared, so
        // the cancel does not post the typed text.
        if (keyboardCanceled == true)
        {
            GlobalData.Log("Keyboard off! was pressed");
            keyboardCanceled = false;
            return;
        }
        // Any forbidden character rejects the text before anything is queued.
        for (int i = 0; i < forbiddenChars.Length; ++i)
        {
            if(chatInput.text.IndexOf(forbiddenChars[i] ) >= 0)
            {
                shortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SpecialWord), 2f );
                return;
            }
        }

        //. 공백 체크하여, 전송하지 않는다~
        if (!GlobalData.IsBadWord(chatInput.text))
        {
            // The text is copied and the field cleared now; the actual send happens in
            // WaitAndWriteText 0.1 seconds later. pendingChatText stays set in the meantime, which
            // makes BTN_SEND ignore further taps.
            pendingChatText = chatInput.text;
            StartCoroutine( WaitAndWriteText() );
            chatInput.text = string.Empty;
        }
        else
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ShortSpace), 2f);
    }

    /// <summary>
    /// Builds a sent-message record (text, time string, next local id, ccw set to true) and appends
    /// it to the pack for chatTargetUid, or starts a new pack. It then sends the text to the server
    /// and redraws the conversation.
    /// </summary>
    private IEnumerator WaitAndWriteText()
    {
        yield return new WaitForSeconds(0.1f);

        if (pendingChatText != null)
        {
            if (chatTargetUid != null)
            {
                if (pendingChatText.Length > 0)
                {
                    System.DateTime present = System.DateTime.Now;
                    MessageSet msgSendCell;

                    msgSendCell = new MessageSet();
                    msgSendCell.nameEnabled = pendingChatText;
                    msgSendCell.ccv = GetMessageTimeString(present);
                    // Post-increment: the record takes the current id and the counter moves on, so
                    // 10 is used and 11 comes next.
                    msgSendCell.idPosition = nextMessageId++;
                    msgSendCell.ccw = true;

                    // The loop appends to an existing pack, and the ContainsKey test below creates
                    // a pack only when none exists, so the message is stored once.
                    foreach (var pair in messagePacks)
                    {
                        if (pair.Key == chatTargetUid)
                        {
                            pair.Value.Add(msgSendCell);
                        }
                    }
                    if (!messagePacks.ContainsKey(chatTargetUid))
                    {
                        //. 최근 대화 기록이 없는 경우 한개 추가
                        BetterList<MessageSet> msgSendContainer = new BetterList<MessageSet>();
                        msgSendContainer.Add(msgSendCell);
                        messagePacks.Add(chatTargetUid, msgSendContainer);
                    }

                    // The server send and the redraw come after the local pack already holds the
                    // message, so ShowMessage includes it.
                    networkManager.SendMessagePackToServer(chatTargetUid, pendingChatText);
                    ShowMessage(chatTargetUid);
                    // Clearing the pending text last lets BTN_SEND start the next send.
                    pendingChatText = null;
                }
            }
        }
    }

    /// <summary>
    /// Picks the friend's portrait material: from the portrait url, or a shadow placeholder when
    /// nickUrl is empty. It also picks the message background: the user's first own texture, or the
    /// tile material when there are none.
    /// </summary>
    private void SetMessageMaterial2(string uid)
    {
        int friendIndex = FindIndexFromUID(uid, allFriends);
        FriendInfo friend;

        friend = this.allFriends[friendIndex];

        if(friend.nickUrl != string.Empty)
        {
            portraitMaterial = portraitMgr.SetPortrait(uid, null, GlobalData.agu + friend.nickUrl);   //. gameObject가 null인 경우 material 을 리턴.
        }
        else
        {
            portraitMaterial = portraitMgr.SetPortrait_Shadow(null);
        }

        // In the fallback case, messageMaterial is pointed at the tile material object itself
        // rather than given its texture.
        if (GlobalData.myAccountInfo.textureList.Count > 0)
            messageMaterial.mainTexture = GlobalData.myAccountInfo.textureList[0];
        else
            messageMaterial = tileMaterial;
    }

    /// <summary>
    /// Adds count to the ccn counter of the matching chat friend. When the lookup gives a negative
    /// index, nothing changes.
    /// </summary>
    public void AddUnreadCount(string uid, int count)
    {
        int idx = FindIndexFromUID(uid, chatFriends);

        if(idx >=0)
        {
            chatFriends[idx].ccn += count;
        }


    }

    //. 저장된 메세지 팩 불러오기
    private void ImportMSG(string uid, ref BetterList<MessageSet> msgSet)
    {
        // Reads the saved pack at userDataPath + uid into msgSet. When the file does not exist,
        // msgSet is left unchanged.
        System.IO.FileInfo file = new System.IO.FileInfo(GlobalData.userDataPath + uid);
        if (file.Exists)
        {
            System.IO.FileStream files = new System.IO.FileStream(GlobalData.userDataPath + uid, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader bReader = new System.IO.BinaryReader(files);

            // File layout: an Int32 record count, then for each record a string holding the id as
            // decimal text, the message text, the time string and a bool, read in that order.
            int count = bReader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                MessageSet message;

                message = new MessageSet();
                message.idPosition = UInt64.Parse(bReader.ReadString());
                message.nameEnabled = bReader.ReadString();
                message.ccv = bReader.ReadString();
                message.ccw = bReader.ReadBoolean();

                msgSet.Add(message);

                // Keeps new sends from reusing loaded ids. With nextMessageId 5, a loaded id 9
                // raises it to 10, while an id of 3 leaves it at 5.
                if (nextMessageId < message.idPosition)
                    nextMessageId = message.idPosition + 1;
            }
            bReader.Close();
            files.Close();
        }
    }

    //. 기본 저장 경로의 메세지 팩 파일 삭제
    private void DeleteMessagePackInClient(string uid)
    {
        // Releases the in-memory pack for uid, but the dictionary key stays. It then deletes the
        // file whose full path equals userDataPath + uid, found by scanning that folder.
        foreach (KeyValuePair<string, BetterList<MessageSet>> pair in messagePacks)
        {
            if (pair.Key == uid)
            {
                //. Memory 해제.
                pair.Value.Release();
            }
        }
        
        string[] fphs = System.IO.Directory.GetFiles(GlobalData.userDataPath);
        for (int i = 0; i < fphs.Length; ++i)
        {
            if (fphs[i] == GlobalData.userDataPath + uid)
            {
                //. File Delete.
                System.IO.FileInfo file = new System.IO.FileInfo(fphs[i]);
                file.Delete();
            }
        }
    }

    /// <summary>
    /// In the Manager scene with an open chat, moves the fade block back to the origin and the
    /// input box back to x 186, y inputBoxY, undoing BTN_HIDE_INPUT.
    /// </summary>
    private void ToggleMenu_Messenger()
    {
        if(sceneState == SCENE_STATE.Manager)
        {
            //. Message Input 보내기창 좌표 보정
            if (chatTargetUid != null)
            {
                GameObject.Find("FadeOutBlackBlock").GetComponent<Transform>().localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                inputBox.localPosition = new Vector3(186f, inputBoxY, 0f);
            }
        }

    }

    /// <summary>
    /// Leaves for MyRoom. When a LoadingUI exists, the scene change waits for its fade and runs
    /// BackToMyroom. Otherwise assets are released here and MyRoom loads asynchronously, with
    /// isLeaving keeping a second call from repeating either step.
    /// </summary>
    private void QuitMessenger()
    {
        RemoveDeletedFriendsInfo();

        bool fadOut = soundMgr.Play(CommonSe.fadeOut);

        GameObject loadingObject = GameObject.Find("LoadingUI");

        if (loadingObject != null)
        {
            loadingUI = loadingObject.GetComponent<LoadingUI>();
            loadingUI.ActiveLoadingFunc(0f, 0f, new LoadingUI.FadeFunc(BackToMyroom));
            return;
        }

        CloseItemList();
        sceneState = SCENE_STATE.None;
        if (isLeaving == false)
        {
            ReleaseAssets();
            Coroutine LevelCoroutine = StartCoroutine(LoadLevelMyRoom());
            isLeaving = true;
        }
    }

    /// <summary>
    /// Fade callback: closes the item list, clears the scene state, releases assets and loads
    /// MyRoom synchronously.
    /// </summary>
    private void BackToMyroom()
    {
        CloseItemList();
        sceneState = SCENE_STATE.None;
        ReleaseAssets();

        if (loadingUI != null)
        { loadingUI.ActiveLoading(true); }

        Application.LoadLevel("MyRoom");
        GlobalData.Log("MyRoomScene");
    }

    /// <summary>
    /// Handles the menu and tab buttons by object name, ignoring every press while a camera wait is
    /// pending. BTN_HIDE_INPUT and BTN_SEND return early. Every other name, unknown ones included,
    /// falls through to the camera reset, the scene rebuild and the click sound.
    /// </summary>
    private void ControlMenu(GameObject gameObject)
    {
        bool playSound = true;

        if (cameraWaitTime != 0f)
            return;

        string objectName = gameObject.name;
        switch (objectName)
        {
            // No click sound here; QuitMessenger plays the fade-out sound instead.
            case "LATELY_CONNECT":
                playSound = false;
                QuitMessenger();
                break;
            case "BTN_HIDE_INPUT":
                inputBox.localPosition = new Vector3(500f, 500f, 0f);
                GameObject.Find("FadeOutBlackBlock").GetComponent<Transform>().localPosition = new Vector3(0.0f, inputBoxY, 0.0f);
                return;
            // Starts a send only when none is pending, so repeated taps during the 0.1-second
            // delay are ignored.
            case "BTN_SEND":
                if (pendingChatText == null || pendingChatText == string.Empty)
                {
                    WriteText();
                }
                return;
            // Each tab sets the Manager scene and a manager state, plays its panel animation and
            // blocks input for 0.5 seconds. MID_CHECK opens Friend, BOT_CHECK Request, REQUEST_BTN
            // Group, and sendbtn Chat; sendbtn also clears the add-friend input and character
            // count.
            case "spr_MID_CHECK":
                CloseItemList();
                sceneState = SCENE_STATE.Manager;   //. 메시지 창 전환
                managerState = MANAGER_STATE.Friend;  //. 1:1 대화창 전환
                GameObject.Find("MessageContainer_Right_Info").GetComponent<Animation>().Play();
                SetCameraOnTime(0.5f);
                break;
            case "spr_BOT_CHECK":
                CloseItemList();
                sceneState = SCENE_STATE.Manager;   //. 메시지 창 전환
                managerState = MANAGER_STATE.Request;      //. 그룹 대화창 전환
                GameObject.Find("MessageContainer_Group_Info").GetComponent<Animation>().Play();
                SetCameraOnTime(0.5f);
                break;
            case "spr_REQUEST_BTN":
                CloseItemList();
                sceneState = SCENE_STATE.Manager;   //. 메시지 창 전환
                managerState = MANAGER_STATE.Group;
                GameObject.Find("MessageContainer_Partition_Info").GetComponent<Animation>().Play();
                SetCameraOnTime(0.5f);
                break;
            case "spr_sendbtn":
                CloseItemList();
                sceneState = SCENE_STATE.Manager;   //. 메시지 창 전환
                managerState = MANAGER_STATE.Chat;   //. 친구 요청창 전환
                addFriendInput.text = string.Empty;    //. 입력 문자열 공백처리
                contentsLabel.text = string.Empty;   //. 남은 글자수
                GameObject.Find("MessageContainer_Receys_Info").GetComponent<Animation>().Play();
                SetCameraOnTime(0.5f);
                break;
        }

        // Moves the list back to its start and stops drag momentum before the new view is built.
        Reset_FirendListCamera();
        positionTracer.gameObject.GetComponent<UIDraggableCamera>().currentMomentum = Vector2.zero;
        (listBackground.gameObject.GetComponent<UISlicedSprite>()).spriteName = "Green_Thin_Bottom_Check";

        if (sceneState == SCENE_STATE.Messenger)
        {
            SetSceneMessenger();
        }
        else
        {
            SetSceneManager();
        }
        
        if(playSound)
        {
            soundMgr.Play(CommonSe.listCheck);
        }
    }

    /// <summary>
    /// The camera is disabled while it is moved and its spring is stopped, so the spring cannot
    /// pull it back. Request uses the group position, other non-None states the default one, and
    /// None leaves the camera where it is.
    /// </summary>
    private void Reset_FirendListCamera()
    {
        mainCamera.camera.enabled = false;
        SpringPosition component = mainCamera.GetComponent<SpringPosition>();
        if (component != null)
        {
            component.enabled = false;
            component.target = new Vector3(0.0f, 197f, -2f);
        }
        if (managerState == MANAGER_STATE.Request)
        {
            mainCamera.localPosition = cameraGroupPosition;
        }
        else if (managerState != MANAGER_STATE.None)
        {
            mainCamera.localPosition = cameraDefaultPosition;
        }

       mainCamera.camera.enabled = true;
    }

    /// <summary>
    /// Opens the one-to-one view and the message box for uid. For a friend at index 7 or later, the
    /// camera moves down by 65 × (idx - 7) + 32.5; index 10 moves it 227.5 units.
    /// </summary>
    private void SetDirectChatting(string uid)
    {
        CloseItemList();
        sceneState = SCENE_STATE.Manager;   //. 메시지 창 전환
        managerState = MANAGER_STATE.Friend;       //. 1:1 대화창 전환
        GameObject.Find("MessageContainer_Right_Info").GetComponent<Animation>().Play();
        SetCameraOnTime(0.5f);
        SetSceneMessenger();

        //. 해당 UID에게 메시지 보내기
        int idx = FindIndexFromUID(uid, allFriends);

        if (idx >= 0)
        {
            FriendItemCommand(allFriends[idx], "MessageButton_UI", idx);

            if (idx >= 7)
            {
                this.mainCamera.localPosition -=
                    new Vector3(0f, this.cellHeight * (float)(idx - 7) + this.cellHeight / 2f, 0f);
            }
        }
    }

    private void ShowProfileBlog(string name, int index)
    {

       // The tapped row's FriendItem holds, in caa, the index into the current list, which may
       // differ from the row index.
       int friendIndex = friendItemObjects[index].GetComponent<FriendItem>().caa;
       profileFriend = GetList()[friendIndex];

        // These user types and guide ids open no profile.
        if (profileFriend.ccu == FriendInfo.eUSER_TYPE.CYLETIX_PLAY || GlobalData.IsGuideID(profileFriend.userkey))
        {
            return;
        }

        // For these types, when ToggleDialog returns false and CheckFreeBlogPopup opens its popup,
        // this returns. The profile then opens only after RecvFreeBlogPopup answers and the heart
        // request succeeds.
        if (profileFriend.ccu == FriendInfo.eUSER_TYPE.EXIT_USER ||
            profileFriend.ccu == FriendInfo.eUSER_TYPE.BLOCK_USER ||
            profileFriend.ccu == FriendInfo.eUSER_TYPE.PARTITION ||
            profileFriend.ccu == FriendInfo.eUSER_TYPE.PARTITION_EXIT ||
            profileFriend.ccu == FriendInfo.eUSER_TYPE.STOP)
        {
            if (GlobalData.ToggleDialog(profileFriend.userkey, profileFriend.nickid) == false)
            {
                if (shortTimeMessage.CheckFreeBlogPopup(new ShortTimeMessage.funcRecvPopupReult(RecvFreeBlogPopup)) == true)
                {
                    return;
                }
            }
        }

        OpenProfileBox(profileFriend.userkey);
    }

    /// <summary>
    /// Popup answer. -1 opens the not-enough-hearts popup, 0 does nothing, and 1 sends the heart
    /// request whose reply goes to Recv_UseHeartDate.
    /// </summary>
    public void RecvFreeBlogPopup(int result)
    {
        int UID;
        switch (result)
        {
            case -1:
                shortTimeMessage.OpenLessHeart(gameObject, "bundle_confirm_1btn_sft");
                break;
            case 0:
                break;
            case 1:
                UID = GlobalData.GetBonusPoint();
                GlobalData.PHM.SendUseHeart(UID, new NetCommander.RecvFuncXML(Recv_UseHeartDate), new NetCommander.ErrorFunc(Error_UseHeartDate));
                break;
        }
    }

    /// <summary>
    /// Closes the popup. The confirm button sets GlobalData.aid to 16 and leaves for MyRoom through
    /// the loading fade when a LoadingUI exists.
    /// </summary>
    private void BtnProc_LessHeart(GameObject obj)
    {
        shortTimeMessage.Close_Popup();

        if (obj.name == "btn_confirm")
        {
            GameObject aPop = GameObject.Find("LoadingUI");
            if (aPop != null)
            {
                GlobalData.aid = 16;
                loadingUI = aPop.GetComponent<LoadingUI>();
                loadingUI.ActiveLoadingFunc(0f, 0f, new LoadingUI.FadeFunc(BackToMyroom));
            }
        }
    }

    /// <summary>
    /// Profile Box 열기
    /// </summary>
    /// <param name="uid"></param>
    private void OpenProfileBox(String uid)
    {
        // If the profile container is already loaded, it is reused, and the camera is brought back
        // when SetProfile accepts the uid. Otherwise the uid is stored in myAccountInfo.atl and
        // the profile scene is loaded only once.
        GameObject profileObject = GameObject.Find("ContainerProfile");
        if (profileObject)
        {
            // Profile Box's already opened
            ProfileBox box = profileObject.GetComponent<ProfileBox>();

            if(box.SetProfile(uid) == true)
                ActiveCamera(true);

        }
        else
        {
            if (this.isProfileLoading == false)
            {
                this.isProfileLoading = true;

                GlobalData.myAccountInfo.atl = uid;
                Application.LoadLevelAdditive(j.PaneLoader.ShowForm(40672));
                GlobalData.Log("Bundle_Profile_Scene");
            }
        }
    }

    /// <summary>
    /// Parses Result and Mode from the reply's first node. Result 0 with Mode 1 records the free
    /// time and opens the profile of profileFriend.
    /// </summary>
    public void Recv_UseHeartDate(string xmlData)
    {
        if (xmlData == null)
        {
            return;
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException)
        {

        }
        XmlNode root = xmlDoc.FirstChild;
        XmlNode resultNode = root.SelectSingleNode("Result");
        string resultText = resultNode.InnerText;
        XmlNode modeNode = root.SelectSingleNode("Mode");
        string modeText = modeNode.InnerText;

        int result = int.Parse(resultText);
        int mode = int.Parse(modeText);

        if (result == 0 && mode == 1)
        {
            int UID = GlobalData.GetBonusPoint();
            GlobalData.PHM.SetFreeTime((float)UID);
            OpenProfileBox(profileFriend.userkey);
        }
    }

    public void Error_UseHeartDate()
    {
    }
    
 
    /// <summary>
    /// OK on the add-friend popup for addFriendTarget. When GlobalData.PHM.lastColor or childFilter
    /// is positive, it sends the request with one of two follow-up texts and re-enables list
    /// dragging. Otherwise it opens the not-enough-hearts popup.
    /// </summary>
    private void BtnProc_AddFriend(GameObject obj)
    {
        shortTimeMessage.Close_Popup();

        if (obj.name.IndexOf("BTN_OK") >= 0)
        {
            if (GlobalData.PHM.lastColor > 0)
            {
                networkManager.FriendManager(addFriendTarget.userkey, "friend_request_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToMessage_AddFriend_NotifyPackToTheMessanger), "packproduct");
                (positionTracer.gameObject.GetComponent<UIDraggableCamera>()).enabled = true;
                (messageArea.gameObject.GetComponent<UIDragCamera>()).enabled = true;
            }
            else if (GlobalData.PHM.childFilter > 0)
            {
                //. 등급제 - 제한
                networkManager.FriendManager(addFriendTarget.userkey, "friend_request_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend_MaxOver), "PromoteClass_Silver");
                (positionTracer.gameObject.GetComponent<UIDraggableCamera>()).enabled = true;
                (messageArea.gameObject.GetComponent<UIDragCamera>()).enabled = true;
            }
            else
            {
                shortTimeMessage.OpenLessHeart(gameObject, "bundle_confirm_1btn_sft");
            }
        }
    }


    //..친구에 대한 3dot 설정..
    public void FriendItemCommand(FriendInfo friendInfo, string name, int index)
    {
        // Dispatches a friend row's button by name. index is the row in the current list, except
        // where FriendItem.caa is read. Confirm-type commands store commandName and commandIndex
        // and open a popup whose callback finishes the work.
        commandParams.Clear();
        commandParams = new Dictionary<string, string>();

        TimeSpan present;
        switch (name)
        {
             case "spr_MID_CHECK": //. 프로필 보기
                // Profile view is refused for nicknames that GlobalData.HasPrefix accepts;
                // otherwise the friend's uid is kept in selectedUid.
                if (GlobalData.HasPrefix(GetList()[index].nickid))
                {
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Tsundere7), 2f);
                    return;
                }

                selectedUid = GetList()[index].userkey;

                bool profilePlayed = soundMgr.Play(CommonSe.Button_medium_1);
                
                break;
            case "MessageButton_UI": //. 메시지 보내기
                SelectedFriendItem(name, index);

                bool d = soundMgr.Play(CommonSe.Button_medium_1);
                break;
            case "AddButton_UI":     //. 추가
                // A request is sent only while friendCount is below GlobalData.GetMaxPoint(); at
                // the limit, a message is shown instead.
                if (friendCount < GlobalData.GetMaxPoint())
                {
                    bool requested = networkManager.FriendManager(currentFriends[index].userkey, "friend_request_use_heart", string.Empty);
                }
                else
                {
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToMessage_FriendMax), 2f);
                }

                bool d1 = soundMgr.Play(CommonSe.Button_medium_1);
                break;

            case "CancelButton_UI": //. 삭제-취소            
                AddFriendPopup(GetList()[index]);
                break;
            case "KickButton_UI":     //. 자동친구수락 해제
                // present is the time left until showtime plus GlobalData.afy hours. At or past
                // that point the cancel is sent at once. With more than 69 - aga hours left, only
                // a message shows; otherwise a confirm popup opens. Example: afy 72, aga 3 and 10
                // hours elapsed leave 62 hours, not above 66, so the popup opens.
                present = currentFriends[index].showtime.AddHours((double)GlobalData.afy) - GlobalData.GetServerTime();
                if (present.TotalSeconds <= 0.0)
                {
                    bool fsss = networkManager.FriendManager(requestFriends[index].userkey, "friend_cancel_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToMessage_FinalizeMyRequest));
                }
                else if (present.TotalHours > 69 - GlobalData.aga)
                {
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToComplete_RefusingFriends01, GlobalData.aga), 2.5f);
                }
                else
                {
                    commandName = name;
                    commandIndex = index;
                    shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_ReceiveRefusalPopupMessage),
                                                         GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToComplete_RefusingFriends02),
                                                         GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_Confirm), this.gameObject, "bundle_popup_01");
                    shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND1);
                    shortTimeMessage.ShowBlackMask();

                }
                bool asfgs2 = soundMgr.Play(CommonSe.Button_medium_1);
                break;
            case "cmd_restore":     //. 자동친구수락 수락
                 // The popup's name comes from allFriends at the FriendItem.caa index, not from
                 // the current list.
                 int friendIndex = friendItemObjects[index].GetComponent<FriendItem>().caa;
                 shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NewFriendRequest01, allFriends[friendIndex].nickid),
                                                         GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NewFriendRequest02),
                                                         GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_Cancel), this.gameObject, "bundle_popup_07");
                 bool r32 = soundMgr.Play(CommonSe.Button_medium_1);
                break;
            case "CloseButton_UI":     //. 수락 취소.
                // Reference comparison: while the second section list is on screen, a deny popup
                // opens. Otherwise the command depends on how many days have passed since
                // showtime.
                if (currentFriends == secondSectionList)
                {
                    commandName = name;
                    commandIndex = index;
                    shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_DenyRequestPopupMessage),
                                                         GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_DenyRequestPopupMessage02),
                                                         GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_Cancel), this.gameObject, "bundle_popup_06");
                    shortTimeMessage.ShowBlackMask();
                    bool asf32g = soundMgr.Play(CommonSe.Button_medium_1);
                    break;
                }
                else
                {
                    present = GlobalData.GetServerTime() - currentFriends[index].showtime;
                    // A partial day counts as a whole one: 2.5 days gives 3. With afz 5, that
                    // shows the message and opens no popup.
                    if((int)present.TotalDays + 1 < GlobalData.afz )
                    {
                        shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FriendBreakup01), 2.5f);
                    }
                    else
                    {
                        commandName = name;
                        commandIndex = index;
                        shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_CancelFriendRequestPopupMessage),
                                                                GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NoIncomming),
                                                                GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_Cancel2), this.gameObject, "bundle_popup_01");
                        shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND1);
                        shortTimeMessage.ShowBlackMask();
                    }
                }

               bool r32g = soundMgr.Play(CommonSe.Button_medium_1);
                break;
            case "NotifyButton_UI":     //. 알림 설정
                // The row index is kept for the popup callback, and the friend itself is passed to
                // the popup.
                commandIndex = index;
                OpenNotifyPopup(friendInfo);
                break;
            case "BreakupButton_UI":     //. 대기 친구 취소
                // Same deadline as KickButton_UI: once showtime plus afy hours has passed, the
                // cancel is sent at once; before that, a confirm popup opens for
                // BtnProc_KickFriend.
                present = currentFriends[index].showtime.AddHours((double)GlobalData.afy) - GlobalData.GetServerTime();
                if (present.TotalSeconds <= 0.0)
                {
                    bool r32ff = networkManager.FriendManager(requestFriends[index].userkey, "friend_cancel_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToMessage_CancelRequestComplete));
                    bool r3g = soundMgr.Play(CommonSe.Button_medium_1);
                }
                else
                {
                    commandName = name;
                    commandIndex = index;
                    shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_CanCle_FiendPopupMessage),
                                                            GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_CanCle_FiendPopupMessage2),
                                                            GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_OK),
                                                            this.gameObject, "bundle_popup_01");

                    shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND1);
                    shortTimeMessage.ShowBlackMask();
                }
                break;
            case "FriendItem_UI": //...프로필 정보 얻어오기 조건...
                // Rows without a nickname do nothing. In the None scene state the tap selects the
                // friend; in any other state it opens the profile.
                if (friendInfo.nickid.Length <= 0)
                    return;

                if(sceneState == SCENE_STATE.None)
                {   
                    
                    SelectedFriendItem(name, index);
                }
                else
                {
                    ShowProfileBlog(name, index);
                }

                break;
            case "UidButton_UI":    //. 친구 UID
                GlobalData.Log(GetList()[index].nickid + "'s id :");
                break;

            case "InviteButton_UI": //. 채팅 초대
                // A login type of 1 gets a registration popup instead of the invite box.
                if((int)GlobalData.PHM.loginType == 1)
                {
                    shortTimeMessage.OpenRegistCyletix2(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_InviteCanlePopupMessage), new ShortTimeMessage.funcPopupConfirm(RegistCyletixPlay));
                }
                else
                {
                    OpenInviteBox();
                }

                break;
        }
    }
    private void RegistCyletixPlay()
    {
        shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Toptalk_21), 2.5f);
    }
    
    //.. 알림 설정/해제..
    private void OpenNotifyPopup(FriendInfo friendInfo)
    {
        // Stores the friend and its current block state for BtnProc_Notify, then opens the same
        // popup prefab with either the block or the unblock texts.
        notifyFriend = friendInfo;
        isNotifyBlocked = GlobalData.IsSongChecked(friendInfo.userkey);

        if (isNotifyBlocked == false)
        {
            string content = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NotificationBlocked01, friendInfo.nickid);
            string line    = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_NotificationBlockedMessage);
            string button  = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_NotificationBlockedMessage2);

            shortTimeMessage.OpenShortTimePopup(content, line, button, gameObject, "bundle_popup_02");
        }
        else
        {
            string content = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NotificationBlocked03, friendInfo.nickid);
            string line    = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_NotificationActivatedMessage);
            string button  = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_NotificationActivatedMessage2);

            shortTimeMessage.OpenShortTimePopup(content, line, button, gameObject, "bundle_popup_02");
        }

        shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND1);
        shortTimeMessage.ShowBlackMask();
    }

    private void BtnProc_Notify(GameObject obj)
    {
        shortTimeMessage.Close_Popup();

        if (obj.name.IndexOf("BTN_OK") >= 0)
        {
            int CMD;
            // The command follows the stored state: cancel when the friend was blocked at popup
            // time, register otherwise.
            if (isNotifyBlocked == true)
            { 
                CMD = GlobalCommandCommon.eCOUSE_COMMAND.CMD_COUCE_CANCLE; 
            }
            else
            { 
                CMD = GlobalCommandCommon.eCOUSE_COMMAND.CMD_COUCE_REGIST; 
            }
            networkManager.NetLS.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToTalk_21));
            GlobalData.dataProtocol.ProcessMenuItem(notifyFriend.userkey, CMD, new NetCommander.RecvFuncXML(Recv_sendUpdBlockUser), new NetCommander.ErrorFunc(Error_sendUpdBlockUser));
        }

    }

    private void Recv_sendUpdBlockUser(String xmlData)
    {
        // When CheckResponse returns null or Result is not 0, control reaches the
        // Error_sendUpdBlockUser call at the end.
        XmlNode response = networkManager.m_NetworkAlertBox.CheckResponse(xmlData);

        if (response != null)
        {
            XmlNode resultNode = response.SelectSingleNode("Result");
            int result = int.Parse(resultNode.InnerText);
            XmlNode modeNode = response.SelectSingleNode("Mode");
            int.Parse(modeNode.InnerText);

            if (result == 0)
            {
                networkManager.NetLS.Net_LoadingOFF();
                if (isNotifyBlocked == false)
                {
                    string canceledText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CANCELED_NOTIFICATION_BLOCKED, notifyFriend.nickid);
                    shortTimeMessage.SetMessage(canceledText, 2.5f);
                    GlobalData.SetSongChecked(notifyFriend.userkey, false);
                }
                else
                {
                    string activatedText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ACTIVATED_NOTIFICATION_BLOCKED, notifyFriend.nickid);
                    shortTimeMessage.SetMessage(activatedText, 2.5f);
                    GlobalData.SetSongChecked(notifyFriend.userkey, true);
                }
                shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND2);
                // After a success, the friend list objects are rebuilt and the method returns
                // before the error call.
                InitFriendListObject(false);
                return;
            }
        }
        Error_sendUpdBlockUser();


    }

    private void Error_sendUpdBlockUser()
    {
        networkManager.NetLS.Net_LoadingOFF();
        shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ACTIVATED_NOTIFICATION_BLOCKED_ERROR), 2.5f);
    }

    //.. 친구 초대 박스
    private void OpenInviteBox()
    {
        // The invite popup is created once and cached in inviteBox. On creation, every child with
        // a UIButtonMessage is pointed at BtnProc_InviteBox on this object; later opens only
        // reactivate and animate it.
        shortTimeMessage.InActivePopupBox();
        shortTimeMessage.ActiveCam();
        shortTimeMessage.ShowBlackMask();

        if (inviteBox == null)
        {
            inviteBox = shortTimeMessage.Add_ShortTimePrefab("bundle_popup_05");

            for(int x = 0; x < inviteBox.transform.GetChildCount(); ++x)
            {
                Transform child = inviteBox.transform.GetChild(x);
                UIButtonMessage buttonMessage = child.GetComponent<UIButtonMessage>();
                if (buttonMessage != null)
                {
                    buttonMessage.target = gameObject;
                    buttonMessage.functionName = "BtnProc_InviteBox";
                }
            }

        }

        inviteBox.SetActiveRecursively(true);
        inviteBox.GetComponent<Animation>().Play();
        soundMgr.Play(CommonSe.shareChat);
    }

    /// <summary>
    /// Each invite button hands off to the Android plugin; unknown names only close the popup.
    /// </summary>
    private void BtnProc_InviteBox( GameObject obj )
    {
        shortTimeMessage.Close_Popup();

        switch (obj.name)
        {
            case "BTN_INVITE_EMAIL":     //. 초대메일
                SOLMEVIAAndroidPluginManager.Instance().NxGoInviteEmail(); 
                break;
            case "BTN_INVITE_NXP":     //. NXP메신저 초대
                SOLMEVIAAndroidPluginManager.Instance().NxGoInviteNXP();
                break;
            case "BTN_INVITE_SMS":     //. SMS
                SOLMEVIAAndroidPluginManager.Instance().NxGoInviteSMS();
                break;

        }

    }

    /// <summary>
    /// The None and Messenger scene states have a list of their own; the Manager state lists the
    /// list that its view shows (currentFriends).
    /// </summary>
    private BetterList<FriendInfo> GetList()
    {
        switch (sceneState)
        {
            case SCENE_STATE.None:
                return allFriends;

            case SCENE_STATE.Messenger:
                // Inside Messenger, the Request state matches no case and leaves the switch, so it
                // returns currentFriends just as the Manager scene does.
                switch (managerState)
                {
                    case MANAGER_STATE.Chat:
                        return chatFriends;

                    case MANAGER_STATE.Group:
                        return groupFriends;

                    case MANAGER_STATE.Friend:
                        // Before any tab list is built, the Friend view falls back to
                        // requestFriends.
                        if (currentFriends == null)
                        {
                            return requestFriends;
                        }
                        else
                        {
                            return currentFriends;
                        }

                    case MANAGER_STATE.None:
                        return managedFriends;
                }
                break;
        }

        return currentFriends;
    }
    //.. 각종 팝업 공통 응답 처리..
    private void Recv_ShortTimePopup(GameObject obj)
    {
        shortTimeMessage.Close_Popup();
        
        // Confirm deletes the pack for chatTargetUid in memory and on disk, then redraws the now
        // empty conversation.
        if (obj.name == "btn_confirm")
        {
            GlobalData.Log("cmd_restore");
            DeleteMessagePackInClient(chatTargetUid);
            ShowMessage(chatTargetUid);
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Clear_MessagePack), 1f);
        }
    }

    /// <summary>
    /// Closes the left user popup for any button other than the container itself: it is parked at
    /// hiddenPopupPosition, its collider is shrunk to one unit and it is deactivated.
    /// </summary>
    private void PopupConfirm(GameObject gameObject)
    {
        switch (gameObject.name)
        {
            case "Main_User_Container_Left":
                return;
        }

        tempVector.Set(leftEdgeX, 510f, -3f);
        leftUserContainer.localPosition = hiddenPopupPosition;
        leftUserContainer.gameObject.GetComponent<UnityEngine.BoxCollider>().size = Vector3.one;
        leftUserContainer.gameObject.SetActiveRecursively(false);
        soundMgr.Play(CommonSe.listCheck);
    }

    /// <summary>
    /// Finishes a KickButton_UI, CloseButton_UI or BreakupButton_UI confirm on OK. All three send
    /// the same cancel command for currentFriends[commandIndex] and differ only in the message
    /// text.
    /// </summary>
    private void BtnProc_KickFriend(GameObject obj)
    {
        shortTimeMessage.Close_Popup();

        if(obj.name.IndexOf("BTN_OK") >= 0)
        {
            switch (commandName)
            {
                case "KickButton_UI":     //. 추방
                    networkManager.FriendManager(currentFriends[commandIndex].userkey, "friend_cancel_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToMessage_KickComplete));
                    break;
                case "CloseButton_UI":     //. 내쫓기
                    networkManager.FriendManager(currentFriends[commandIndex].userkey, "friend_cancel_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToMessage_CloseComplete));
                    break;
                case "BreakupButton_UI":     //. 해체 알림
                    networkManager.FriendManager(currentFriends[commandIndex].userkey, "friend_cancel_use_heart", GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.OUT_OF_FRIEND_NEWS_MSG));
                    break;
            }
        }
    }

    /// <summary>
    /// On OK, sends the cancel for currentFriends[commandIndex] through dataProtocol.ViewStub; the
    /// reply goes to Recv_sendUpdFavoriteState.
    /// </summary>
    private void BtnProc_RemoveFavor(GameObject obj)
    {
        shortTimeMessage.Close_Popup();
        if (obj.name.IndexOf("BTN_OK") >= 0)
        {
            networkManager.NetLS.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CancelingAddFriend));
            GlobalData.dataProtocol.ViewStub(currentFriends[commandIndex].userkey, "friend_cancel_use_heart", new NetCommander.RecvFuncXML(Recv_sendUpdFavoriteState), new NetCommander.ErrorFunc(Error_sendUpdFavoriteState));
        }
    }

    /// <summary>
    /// Reply for BtnProc_RemoveFavor. Result 0 removes the friend's uid from GlobalData.ajs, saves
    /// that list, removes the row and lays out tab 1 again. Other results show the server's
    /// ErrorMessage or a default text. Unparsable XML returns quietly.
    /// </summary>
    private void Recv_sendUpdFavoriteState(String xmlData)
    {
        networkManager.NetLS.Net_LoadingOFF();
        if (xmlData == null)
        {
            return;
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            return;
        }

        XmlNode root = xmlDoc.FirstChild;
        XmlNode resultNode = root.SelectSingleNode("Result");
        string resultText = resultNode.InnerText;
        XmlNode modeNode = root.SelectSingleNode("Mode");
        string modeText = modeNode.InnerText;

        int result = int.Parse(resultText);
        int.Parse(modeText);

        if (result == 0)
        {
            // The uid is read from currentFriends before the RemoveAt below, after which
            // commandIndex would point at another friend.
            int idx = GlobalData.ajs.IndexOf(currentFriends[commandIndex].userkey);
            GlobalData.ajs.RemoveAt(idx);
            GlobalData.SaveSongColorList();
            MessageNetworkManager.DelCode(7);


            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FinalizeRequest), 2.5f);
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND2);
            

            currentFriends.RemoveAt(commandIndex);
            // Clearing selectedTab first keeps BtnProc_MngeTab from returning early when tab 1 is
            // already selected, so the layout is rebuilt.
            selectedTab = null;
            BtnProc_MngeTab(menuButtons[1]);
        }
        else
        {
            XmlNode errorNode = root.SelectSingleNode("ErrorMessage");
            if (errorNode != null)
            {
                shortTimeMessage.SetMessage(errorNode.InnerText, 2.5f);
            }
            else
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MessengerRequestMsg01), 2.5f);
            }
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND2);
        }
    }

    private void Error_sendUpdFavoriteState()
    {
        networkManager.NetLS.Net_LoadingOFF();
        shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MessengerRequestMsg02), 2.5f);
    }

    /// <summary>
    /// 불건전 신고
    /// </summary>
    private void PopupComplain(GameObject gameObject)
    {
        // Report popup. Yes sends the report only when the text has at least 5 characters, then
        // hides the right popup and clears the text. No hides it and clears the text without
        // sending.
        switch (gameObject.name)
        {
            case "Quest_Complain_Yes":     //. 신고
                if (complainInput.text.Length > 4)
                {
                    networkManager.ComplainHarmUser(currentFriends[commandIndex].userkey, GlobalData.myAccountInfo.nameEnabled, complainInput.text);

                    tempVector.Set(leftEdgeX, 900f, -3f);
                    rightUserContainer.localPosition = hiddenPopupPosition;
                    rightUserContainer.gameObject.GetComponent<UnityEngine.BoxCollider>().size = Vector3.one;

                    rightUserContainer.gameObject.SetActiveRecursively(false);
                    complainInput.text = string.Empty;
                }
                else
                {
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToTalk_22), 2f);
                }
                break;
            case "Quest_Complain_No":
                tempVector.Set(leftEdgeX, 900f, -3f);
                rightUserContainer.localPosition = hiddenPopupPosition;
                rightUserContainer.gameObject.GetComponent<UnityEngine.BoxCollider>().size = Vector3.one;

                rightUserContainer.gameObject.SetActiveRecursively(false);
                complainInput.text = string.Empty;
                break;
            default:
                break;
        }
        soundMgr.Play(CommonSe.listCheck);
    }

    /// <summary>
    /// Shows the friend-accepted panel at the camera's current y, so it appears where the list is
    /// scrolled, with a collider as wide as the layout.
    /// </summary>
    public void PopupAccenpFriend()
    {
        onOffContainer.gameObject.SetActiveRecursively(true);
        GameObject.Find("UItable_Container_Friend_Confirm").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MessageInfoTitle03);   
        
        tempVector.Set(leftEdgeX, mainCamera.localPosition.y, 0.1f);
        onOffContainer.localPosition = tempVector;
        tempVector.Set(screenWidth, 1f, -3f);
        onOffContainer.gameObject.GetComponent<UnityEngine.BoxCollider>().size = tempVector;

        soundMgr.Play(CommonSe.accpetFriend);
        GlobalMusicManager.Instance.OpenVoice(eVOICE.VOICE_SHARESPEECHASSERT, 3f);
    }

    /// <summary>
    /// Help_Confirm parks and hides the accept panel. When the network manager holds a result
    /// message, it shows that message in a popup.
    /// </summary>
    private void PopupGetHeart(GameObject gameObject)
    {
        switch (gameObject.name)
        {
            case "Help_Confirm":
                tempVector.Set(leftEdgeX, 900f, -3f);
                onOffContainer.localPosition = tempVector;
                onOffContainer.gameObject.GetComponent<UnityEngine.BoxCollider>().size = Vector3.one;
                onOffContainer.gameObject.SetActiveRecursively(false);
                if (networkManager.m_ResultMsg != null)
                {
                    shortTimeMessage.OpenShortTimePopup(networkManager.m_ResultMsg,
                                                            GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.GetHeart),  null, null, null);

                    shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND3);
                }
                break;
            default:
                break;
       }
        soundMgr.Play(CommonSe.listCheck);
    }
    //... 비동기 로딩으로 마이룸 씬을 불러온다.... 
    private IEnumerator LoadLevelMyRoom()
    {
        // Yielding the operation keeps the coroutine alive until MyRoom finishes loading.
        loadOperation = Application.LoadLevelAsync("MyRoom");
        GlobalData.Log("MyRoomScene");
        yield return loadOperation;
    }

    /// <summary>
    /// Only saves; unlike ReleaseAssets, nothing is released here.
    /// </summary>
    private void OnApplicationQuit()
    {
        //. 친구 정보와 메시지 정보를 파일로 저장한다..
        ExportFriendList();
        ExportMessagePackToClient();
    }

    //. 메모리 누수 해제
    public void ReleaseAssets()
    {

        // Saves first, while messagePacks and the friend lists still hold their data. It then
        // destroys the materials created in Start, releases the packs and lists, and asks Unity
        // and the GC to reclaim memory. QuitMessenger and BackToMyroom call it before the scene
        // changes.
        if (avataManager != null)
        {
            avataManager.ReleaseAsset();
        }
        ExportFriendList();
        ExportMessagePackToClient();

        //.. Material을 바꿨으면 꼭 해제해준다..
        DestroyImmediate(messageMaterial, true);
        DestroyImmediate(portraitMaterial, true);
        DestroyImmediate(tileMaterial, true);
        
        commandParams.Clear();
        foreach(KeyValuePair<string, BetterList<MessageSet>> pair in messagePacks)
        {
            pair.Value.Release();
        }
        messagePacks.Clear();

        //.. 각 리스트들을 초기화 한다..
        chatFriends.Release();
        groupFriends.Release();
        partitionFriends.Release();

        managedFriends.Release();
        requestFriends.Release();
        allFriends.Release();
        cachedUids.Release();
        if(firstSectionList != null)
        firstSectionList.Release();
        //. Profile
        GameObject profileObject = GameObject.Find("ContainerProfile");
        if (profileObject != null)
        {
            profileObject.GetComponent<ProfileBox>().ReleaseAsset();
        }


        // UnloadUnusedAssets runs asynchronously, and the GC calls that follow do not wait for it.
        AsyncOperation unloadOperation = Resources.UnloadUnusedAssets();
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// Handles the push, then moves the focus refetch limit 1 second ahead, so a focus callback
    /// right after the push does not fetch at once.
    /// </summary>
    public void OnRecvGCMMessage(string xmlData)
    {
        Recv_GCMMessage(xmlData);
        nextMessageRequestTime = Time.time + 1.0f;
    }

    /// <summary>
    /// Joins year, month, day, hour, minute and second with CommonSymbol separators. All fields but
    /// the year are padded to two digits, so month 3 gives 03.
    /// </summary>
    public string GetMessageTimeString(System.DateTime now)
    {
        var output = new string[] { now.Year.ToString(), CommonSymbol.Connection,
                                                        now.Month.ToString("00"), CommonSymbol.Connection,
                                                        now.Day.ToString("00"), CommonSymbol.Space,
                                                        now.Hour.ToString("00"), CommonSymbol.Maohao,
                                                        now.Minute.ToString("00"), CommonSymbol.Maohao,
                                                        now.Second.ToString("00") };

        return string.Concat(output);
    }

    //. 친구 블로그 나가기 역방향 처리
    public void ActiveCamera(bool bActive)
    {
        // Shows or hides the message assembly, list camera and position tracer. On showing, the
        // cached background is reapplied and favorites are refreshed.
        if (messageAssembly) { messageAssembly.active = bActive; }
        if (mainCamera.gameObject) { mainCamera.gameObject.active = bActive; }
        if (positionTracer.gameObject) { positionTracer.gameObject.active = bActive; }

        if (bActive == true)
        {
            SetTextureBackground(null);
            Refresh_Favorite();
        }
    }

    /// <summary>
    /// Parses a push XML and, by PushCode, shows a short popup at pushMessagePosition or queues the
    /// XML. Null data and pushes without PushCode or Title are dropped.
    /// </summary>
    private void Recv_GCMMessage(string xmlData)
    {

        ShortTimeMessage popup = null;
        GameObject commonObjects = GameObject.Find("ShortTimeMessage");
        if (commonObjects)
        {
            popup = commonObjects.GetComponent<ShortTimeMessage>();
        }
        if (xmlData == null)
        {
            GlobalData.Log("Recv_GCMMessage Null data!");
            return;
        }
        else
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(xmlData);
            }
            catch (XmlException)
            {

            }

            XmlNode root = xmlDoc.FirstChild;

            if (root != null)
            {
                XmlNode descriptionNode = root.SelectSingleNode("Description");

                XmlNode titleNode = root.SelectSingleNode("Title");

                XmlNode pushCodeNode = root.SelectSingleNode("PushCode");

                XmlNode errorNode = root.SelectSingleNode("ErrorMessage");

                XmlNode inAppNode = root.SelectSingleNode("InApp");
                
                if(pushCodeNode != null && titleNode != null)
                {
                    string pushCode = pushCodeNode.InnerText;
                    switch (pushCode)
                    {
                        case "10038":
                        case "10054":
                        case "10500":
                        case "10501":
                        case "10502":
                        case "10503":
                        case "10504":
                            // These codes show only when the popup component exists and
                            // myAccountInfo.aui is set.
                            if (popup != null && GlobalData.myAccountInfo.aui)
                            {
                                string output = null;
                                if (inAppNode != null)
                                {
                                    int command;
                                    // InApp 1 is dropped while GlobalData.ajx is set and otherwise
                                    // gets its own text. InApp 2 to 5 are dropped unless
                                    // myAccountInfo.auj is set. Anything else uses the default
                                    // text.
                                    if (int.TryParse(inAppNode.InnerText, out command))
                                    {
                                        if (command == 1)
                                        {
                                            if (GlobalData.ajx)
                                            {
                                                return;
                                            }
                                            else
                                                output = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CustomCeferMethod, titleNode.InnerText);

                                        }
                                        if (command == 2 || command == 3 || command == 4 || command == 5)
                                        {
                                            if (!GlobalData.myAccountInfo.auj)
                                            {
                                                return;
                                            }
                                        }
                                
                                    }
                                }
                                if(output == null)
                                    output = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CallCieferMethod, titleNode.InnerText);

                                popup.SetMessage(output, 3.5f, descriptionNode.InnerText);
                                popup.messageBox.transform.localPosition = pushMessagePosition;
                            }

                            break;


                        case "10539":       //. 대화 메시지
                            // This code shows a popup only when the push has an ErrorMessage and
                            // the Manager scene is not active; otherwise its raw XML goes into
                            // pendingPushMessages.
                            if (errorNode != null && sceneState != SCENE_STATE.Manager)
                            {
                                if (popup != null && GlobalData.myAccountInfo.auk)
                                {
                                    string shortText;
                                    // Texts of 20 characters or more are cut to their first 20
                                    // plus an ellipsis, so a 25-character text becomes 20
                                    // characters and "...".
                                    if (errorNode.InnerText.Length < 20)
                                        shortText = errorNode.InnerText;
                                    else
                                        shortText = errorNode.InnerText.Remove(20) + "...";


                                    popup.SetMessage(titleNode.InnerText + " : " + shortText, 2.5f, descriptionNode.InnerText);
                                    popup.messageBox.transform.localPosition = pushMessagePosition;

                                }
                            }
                            else
                            {
                                pendingPushMessages.Add(xmlData);
                            }
                            break;
                        case "10543":
                            if(GlobalData.myAccountInfo.auo)
                            {
                                popup.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CieferNotarization, titleNode.InnerText), 2.5f, descriptionNode.InnerText);
                                popup.messageBox.transform.localPosition = pushMessagePosition;
                            }
                            break;
                        case "10029":
                            if (GlobalData.myAccountInfo.auo)
                            {
                                if(errorNode != null)
                                {
                                    popup.SetMessage(errorNode.InnerText, 2.5f, descriptionNode.InnerText);
                                    popup.messageBox.transform.localPosition = pushMessagePosition;
                                }
                            }
                            break;
                        case "11000":
                        case "11300":
                        case "11301":
                        case "11302":
                        case "11303":
                        case "11304":
                        case "11306":
                            // These codes show the ErrorMessage text when present, without
                            // checking any account setting.
                            if (errorNode != null)
                            {
                                if (popup != null)
                                {
                                    popup.SetMessage(errorNode.InnerText, 2.5f, descriptionNode.InnerText);
                                    popup.messageBox.transform.localPosition = pushMessagePosition;
                                }
                            }
                            break;
                    }
                }
            }
        }
    }

    //. 배경 텍스쳐를 변경한다.
    private bool SetTextureBackground(string uid)
    {
        // Applies a background texture to cacheBackground for uid, either the user's own or a
        // friend's; a null uid reapplies cachedBackground. Returns false when the app manager, the
        // friend or the texture is missing.
        GameObject dialogManager = GameObject.Find("appManager");
        if (dialogManager == null)
        {
            return false;
        }

        GlobalData globalData;
        globalData = dialogManager.GetComponent<GlobalData>();
        if (globalData == null)
        {
            return false;
        }

        //.초기화 및 데이터  확인.
        string background = GlobalData.myAccountInfo.lastWindow;
        string slot = null;

        if (uid != null)
        {
            if(uid != GlobalData.myAccountInfo.idPosition)
            {
                // Other users are looked up in GlobalData.worldList; a negative index ends the
                // call with false.
                int i = GlobalData.gqa(uid);
                if (i < 0)
                {
                    return false;
                }

                if (GlobalData.worldList[i].lastWindow != null)
                if (GlobalData.worldList[i].lastWindow != string.Empty)
                    background = GlobalData.worldList[i].lastWindow;
            }

            if (background != string.Empty)
            {
                slot = background.Remove(0, background.Length);
            }
        }
        else
        {
            slot = cachedBackground;
        }

        if (slot != null)
        if (slot != string.Empty)
        {
            Material material = cacheBackground.material;
            // Only a loaded texture changes the material, so on failure the previous background
            // stays.
            Texture texture = globalData.GetMyRoomStageBgTexture("UI/GamePlay/BackGround/" + slot);

            if (texture != null)
            {
                material.mainTexture = texture;
                material.shader = Shader.Find("Unlit/Transparent Colored");
                float longSide = (float)Screen.width > (float)Screen.height ? (float)Screen.width : (float)Screen.height;
                float shortSide = (float)Screen.width < (float)Screen.height ? (float)Screen.width : (float)Screen.height;
                float width = longSide / shortSide * 800f;

                cacheBackground.transform.localScale = new Vector3(width, 480f, 1f);
                cacheBackground.enabled = true;

                // bg_0.png gets its own tint; every other slot shares one.
                if (slot == "bg_0.png")
                {
                    cacheBackground.color = new Color(250f / 255f, 197f / 255f, 196f / 255f, 240f / 255f);
                }
                else
                {
                    cacheBackground.color = new Color(240f / 255f, 223f / 255f, 144f / 255f, 210f / 255f);
                }

                // This second scale assignment overrides the width-by-480 scale set just above.
                cacheBackground.transform.localScale = new Vector3(screenWidth, 1f, 1f);

                // Remembered so that ActiveCamera's null-uid call can restore it.
                cachedBackground = slot;
                return true;
            }
        }
        return false;
    }

    //. 로딩 아이콘 표시
    public IEnumerator RotateLoadingTop()
    {
        // Samples isGroupChat, then waits 5 seconds. The count grows while the flag stays true and
        // resets to 0 on a false sample. The icon shows once the count exceeds 1, which happens
        // after two true samples, about 10 seconds; otherwise it is hidden.
        int waitCount = 0;
        while (true)
        {
            if (this.isGroupChat)
            {
                waitCount += 1;
            }
            else
            {
                waitCount = 0;
            }
            yield return new WaitForSeconds(5f);

            if (waitCount > 1)
            {
                removeMsgIcon.enabled = true;         

                int lineNum = (int)(Time.time * 0.8f);
                lineNum = lineNum * 360;

                if(removeMsgIcon != null)
                    removeMsgIcon.GetComponent<Transform>().localEulerAngles = new Vector3(0f, 0f, lineNum);
            }
            else
            {
                removeMsgIcon.enabled = false;
            }
        }
    }


    /// <summary>
    /// BTN_AUTO_FRIEND opens the auto-friend popup for the current setting. BTN_APPLY asks the
    /// server for the opposite setting, with the reply handled in Recv_sendUpdateUserData.
    /// </summary>
    private void BtnProc_FriendMngrTop(GameObject obj)
    {
        shortTimeMessage.Close_Popup();       

        switch (obj.name)
        {
            case "BTN_AUTO_FRIEND": //.자동 친구 관리 - 자동 팝업
                OpenAutoFriendMngrPopup(GlobalData.ajy);
                break;

            case "BTN_APPLY": //. 옵션 변경 컨펌.
                int a;
                if (GlobalData.ajy == true) a = GlobalCommandCommon.eCOUSE_COMMAND.CMD_NORMAL_FRIEND;
                else a = GlobalCommandCommon.eCOUSE_COMMAND.CMD_OTO_FRIEND;

                networkManager.NetLS.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ChangeOn_ChangeOff));
                GlobalData.dataProtocol.ShowForm("Friend", a, new NetCommander.RecvFuncXML(Recv_sendUpdateUserData), new NetCommander.ErrorFunc(Error_sendUpdateUserData));
                break;
        }
    }

    private void Recv_sendUpdateUserData(string xmlData)
    {
        networkManager.NetLS.Net_LoadingOFF();
        XmlNode response = networkManager.m_NetworkAlertBox.CheckResponse(xmlData);

        if (response != null)
        {
            // The local flag flips only after CheckResponse accepts the reply, and the message is
            // chosen by the new value.
            GlobalData.ajy = ((!GlobalData.ajy) ? true : false);
            SetAutoMngrIcon(GlobalData.ajy);

            if (GlobalData.ajy)
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AutomaticFriendshipsHaveBeenCanceled), 2.5f);
            }
            else
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AutomaticallySaveFriend), 2.5f);
            }
            shortTimeMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.eMSGBACK_COMMAND3);

        }
    }

    private void Error_sendUpdateUserData()
    {
        networkManager.NetLS.Net_LoadingOFF();
        shortTimeMessage.OpenNetworkError((string)null);
    }

    /// <summary>
    /// Shows the active sprite while auto friend management is on.
    /// </summary>
    private void SetAutoMngrIcon(bool bAuto)
    {
        UISprite iconSprite = certainListContainer.GetComponent<UISprite>();
        if (bAuto)
        {
            iconSprite.spriteName = "White_Back_Message9_Active";
        } else {
            iconSprite.spriteName = "White_Back_Message9";
        }
    }

    //.. 자동친구관리.. Popup Init ..
    private void OpenAutoFriendMngrPopup(bool bAutoEnabled)
    {
        // The popup is built once, and its labels are found by child name: LABEL_TIME, LABEL_TEXT,
        // and the first UILabel under BTN_APPLY. Each open refills all three for the given
        // setting, so all three must exist in the prefab.
        shortTimeMessage.InActivePopupBox();
        shortTimeMessage.ActiveCam();
        shortTimeMessage.ShowBlackMask();

        if (autoFriendPopup == null)
        {
            UILabel label;
            autoFriendPopup = shortTimeMessage.Add_ShortTimePrefab("bundle_popup_03", this.gameObject, "BtnProc_FriendMngrTop", out label);

            for(int x = 0; x < autoFriendPopup.transform.GetChildCount(); ++x)
            {
                Transform child = autoFriendPopup.transform.GetChild(x);
                label = child.GetComponent<UILabel>();

                int stepLength;
                switch (child.name)
                {
                    case "LABEL_TIME": //.. 남은시간..
                        autoTimeLabel = label;
                        break;
                    case "LABEL_TEXT": //.. 문구1...
                        autoTextLabel = label;
                        break;
                    case "BTN_APPLY": //.. 문구2..
                        for (stepLength = 0; stepLength < child.GetChildCount(); ++stepLength)
                        {
                            label = (child.GetChild(stepLength)).GetComponent<UILabel>();
                            if (label != null)
                            {
                                autoSubTextLabel = label;
                                break;
                            }
                        }

                        break;
                }
            }
        }

        if (bAutoEnabled == false)
        {
            autoTimeLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_AutomaticRequestMsg);
            autoTextLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_AutomaticRequestMsg02);
            autoSubTextLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_AutomaticRequestMsg03);
        }
        else
        {
            autoTimeLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_AutomaticRequestMsg04);
            autoTextLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_AutomaticRequestMsg05);
            autoSubTextLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ToPopup_AutomaticRequestMsg06);
        }

        autoFriendPopup.SetActiveRecursively(true);
        autoFriendPopup.GetComponent<Animation>().Play();
        soundMgr.Play(CommonSe.shareChat);
    }

    //.. 상단 탭 처리..
    private void BtnProc_MngeTab(GameObject obj)
    {
        // Only children of GameObjects_Container_Fold count as tabs, and a tap on the already
        // selected tab is ignored.
        Transform target = obj.transform;
        Transform parent = target.parent;
                
        if (parent.name != "GameObjects_Container_Fold" || selectedTab == obj )    return;
        selectedTab = obj;

        for (int i = 0; i < parent.GetChildCount(); ++i)
        {
            Transform flow = parent.GetChild(i);
            for (int j = 0; j < flow.GetChildCount(); ++j)
            {
                Transform member = flow.GetChild(j);
                UILabel tag = member.GetComponent<UILabel>();
                UISlicedSprite pivot = member.GetComponent<UISlicedSprite>();

                // The selected tab's children get the blue sprite and white text; all other tabs
                // get the white sprite and grey text (168, 171, 182).
                if (flow == target)
                {
                    if (pivot != null)
                    {
                        pivot.spriteName = "Common_02_Blue";
                    }
                    if (tag != null)
                    {
                        tag.color = Color.white;
                    }
                }
                else
                {
                    if (pivot != null)
                    {
                        pivot.spriteName = "Common_02_White";
                    }
                    if (tag != null)
                    {
                        tag.color = new Color32(168, 171, 182, 255);
                    }
                }
            }
        }

        // The camera is reset before MngeTab_Layout builds the list for the tab's name.
        Reset_FirendListCamera();
        MngeTab_Layout(obj.name);
    }

    /// <summary>
    /// Drops the cached second section list. If the Manager view is showing that list, the selected
    /// tab is laid out again so it is rebuilt. The reference comparison must run before the field
    /// is cleared.
    /// </summary>
    public void Refresh_Favorite()
    {
        if (sceneState == SCENE_STATE.Manager && currentFriends != null && currentFriends == secondSectionList)
        {
            secondSectionList = null;
            if( selectedTab != null)
            {
                MngeTab_Layout( selectedTab.name );
            }
        }
        else
        {
            secondSectionList = null;
        }
        favoriteRefreshed = true;
    }

    /// <summary>
    /// Stores a received section list and lays out the selected tab, so selectedTab must already be
    /// set.
    /// </summary>
    public void Recved_FriendInterest(BetterList<FriendInfo> list, int section)
    {
        SetListInterSection(section, list);
        MngeTab_Layout(selectedTab.name);
    }

    /// <summary>
    /// Indexes outside 0 to 2 give null.
    /// </summary>
    public BetterList<FriendInfo> GetListInterSection(int num)
    {
        switch (num)
        {
            case 0:
                return firstSectionList;
            case 1:
                return secondSectionList;
            case 2:
                return thirdSectionList;
            default:
                return null;
        }
    }

    /// <summary>
    /// Indexes outside 0 to 2 are ignored.
    /// </summary>
    public void SetListInterSection(int num, BetterList<FriendInfo> list)
    {
        switch (num)
        {
            case 0:
                firstSectionList = list;
                break;
            case 1:
                secondSectionList = list;
                break;
            case 2:
                thirdSectionList = list;
                break;
        }
    }

    /// <summary>
    /// Top-level view; QuitMessenger and BackToMyroom set None while leaving.
    /// </summary>
    public enum SCENE_STATE
    {
        None = 0,
        Messenger = 1,
        Manager = 2
    }

    /// <summary>
    /// Tabs of the view. Reset_FirendListCamera gives Request its own camera position, and None
    /// leaves the camera in place.
    /// </summary>
    public enum MANAGER_STATE
    {
        None = 0,
        Chat = 1,
        Group = 2,
        Friend = 3,
        Request = 4
    }

}
