/*
 * Runs the club lobby and club room screen. Awake and Start find the scene objects, load a sub
 * scene additively and lay the UI out for the screen's aspect ratio. They then start a coroutine
 * that waits for the avatar manager, enters the lobby or a room (a room when transfer data
 * survives a return from the game), and then polls room chat on a timer. Button clicks go to
 * BtnProcess and the BtnProc_ handlers, which send requests through GlobalData.dataProtocol; each
 * Recv_ callback parses the result and reason nodes of an XML reply and, on result 1, updates room
 * state, often through SetClubEntry, which swaps the panels between lobby and room. Member avatars
 * are queued in loadQueue and opened one at a time, each parts-loaded callback starting the next.
 * Starting a game stores shared GlobalData fields, downloads the song file if it is absent, runs a
 * countdown and loads the GamePlay scene.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

public partial class ClubPlay : MonoBehaviour{

	/// <summary>
	/// PlayStart compares the room's SetGameMode value against these numbers: 21 selects SYNCHRO
	/// and any other value selects NORMAL before the value is copied into GlobalData.ain.
	/// </summary>
	public enum GameMode {
		NORMAL		= 11,
		SYNCHRO		= 21,
	};

	/// <summary>
	/// Tells ActiveCamera which room popup to show again when the club UI returns, and tells
	/// Return_SelectMusic whether to apply a chosen song to the current room. Only MODIFYROOM
	/// applies it, and NONE restores no popup.
	/// </summary>
	public enum SELECTMUSIC_TYPE {
		MAKEROOM,
		MODIFYROOM,
		NONE,
	}

	private const int	memberSlot = 4;

	private bool		bInitialized = false;
	private bool		bMyroomEnabled;
	private string		deviceId;

	private int			stepCount = 0;
	public bool			bFilterWaiting = false;

	/// <summary>
	/// Set by the create, modify and select-music buttons before their screens open. The default
	/// MAKEROOM means ActiveCamera(true) reopens the create popup until another value is chosen.
	/// </summary>
	public SELECTMUSIC_TYPE selectMusicType = SELECTMUSIC_TYPE.MAKEROOM;

	private GameObject	clubListObj;
	private GameObject	clubMenuObj;

	/// <summary>
	/// These object names come from enum member names through ToString, so renaming those enum
	/// members changes which scene objects are found. Start fills only index 0 of the two arrays
	/// below.
	/// </summary>
	private string itemPrefabName = UITitle.eUIControl.idPosition.ToString();
	private string roomListName = UITitle.eUIControl.nameEnabled.ToString();
	private string roomScrollName = UITitle.eUIControl.dataCount.ToString();
	private string[] roomListNames = new string[3];
	private string[] roomScrollNames = new string[3];

	public GameObject 	uiCamera;
	private GameObject	uiRoot;
	private GameObject	avataRoot;
	private GameObject	subCamera;
	private GameObject	chatRoot;
	private GameObject	centerCamera;
	private GameObject	roomList;
	private GameObject	unusedObj;

	private int			selectIndex;

	private LoadingUI	loadingUI;

	private Vector3		basePosition    = new Vector3(0.0f, -240.0f, 0.0f);
	private Vector3		depthPosition      = new Vector3(0.0f, 0.0f, 100.0f);
	/// <summary>
	/// Parking spot for the chat panel. Awake places the panel here, and Update snaps it back here
	/// once it has stayed still for more than three seconds after moving.
	/// </summary>
	private Vector3		chatHidePosition = new Vector3(0.0f, 600.0f, 0.0f);

	/// <summary>
	/// Update records the chat panel's last y and the time it last moved. A chatStopTime of 0 means
	/// no movement has been seen since the last snap back.
	/// </summary>
	private float		lastChatY = 0.0f;
	private float		chatStopTime = 0.0f;
	private int			chatLineCount = 0;

	public ShortTimeMessage	shortTimeMsg;
	public PortraitMgr	portraitMgr;

	private float		popupTime = 0.0f;
	/// <summary>
	/// When nonzero, Update turns the UI camera off once Time.time passes this value and resets it
	/// to 0.
	/// </summary>
	private float		cameraOffTime = 0.0f;

	private GameObject	itemPrefab;

	public ProfileBox	profileBox;

	public AvataManager	avataMgr;

	private GameObject	topPanel;
	private GameObject	bottomPanel;
	private GameObject	centerPanel;
	private GameObject	menuPanel;

	private Transform	leftAnchor;
	private Transform	rightAnchor;

	private int			listMode;

	private GameObject	memberPanel;
	private GameObject	startPanel;
	public GameObject	controlPanel;
	private GameObject	createRoomPopup;
	private GameObject	modifyRoomPopup;

	private ClubCreate	clubCreate;
	private ClubModifyRoom	clubModifyRoom;

	private GameObject  attachMenuPrefab;

	private Transform	attachMenuRoot;

	private GameObject	bgCaption;

	private UITexture	bgTexture;
	private UILabel		debugLabel;

	public ClubList		clubList;

	private UIInput		chatInput;
	private UISprite	filterSprite;

	private GameObject	inviteButton;

	private NetLoadScript netLoading;

	public MusicLoadManager.MusicInfo	musicInfo = new MusicLoadManager.MusicInfo();
	public NxSoundMgr	soundMgr;
	public MusicLoadManager		musicLoadMgr;
	public SelectMusic			selectMusic;

	private UILabel			musicLabel;
	private UILabel			singerLabel;
	private UILabel			titleLabel;
	private UISprite		levelSprite;

	private GameObject      startCounter;

	public string			password = string.Empty;

	private Material		bgMaterial;
	private Texture2D[]		bgTextures;

	/// <summary>
	/// Update ignores Escape until Time.time passes this value, and each accepted press pushes it
	/// 0.5 s ahead, so a held or repeated key acts at most twice a second.
	/// </summary>
	private float			backKeyTime;

	/// <summary>
	/// Set when the profile scene is requested, so a second request made before the ProfileBox
	/// object exists does not load the scene again.
	/// </summary>
	private bool			bProfileLoading = false;
	private string			profileUid;

	private GameObject		lessStarPopup;

	/// <summary>
	/// A start or ready press is dropped if it comes within 1 s of the last accepted one.
	/// </summary>
	private float			startBtnTime;

	/// <summary>
	/// Avatar record for one room member: the account, the avatar object once opened, and the
	/// floating menu attached to it. EventFunc_LoadAvataParts sets bPartsLoaded when that member's
	/// parts finish loading.
	/// </summary>
	class ClubAccount {
		public UserAccountData	account;
		public bool				bLoaded;
		public bool				bPartsLoaded;
		public GameObject		avata;
		public AttachClubMenu	attachMenu;
	}

	/// <summary>
	/// True while an avatar open is in flight. SetLoadAvata starts LoadAvatas only when this is
	/// false, and ExitGameRoom defers while it is true.
	/// </summary>
	private bool				bAvataLoading;
	/// <summary>
	/// SetLoadAvata stops adding at five entries, which matches the five seat positions below.
	/// </summary>
	private List<ClubAccount>	accounts = new List<ClubAccount>();
	private ClubAccount			loadingAccount = null;

	/// <summary>
	/// Pending avatar loads, handled strictly from index 0. EventFunc_LoadAvataParts removes the
	/// head and calls LoadAvatas for the next, so loads never overlap.
	/// </summary>
	private List<ClubAccount>	loadQueue = new List<ClubAccount>();

	/// <summary>
	/// Indexed by the seat number from GetPositionNum. Seat 0, also used for the local avatar in
	/// the lobby, sits alone at x -240. The other four form two columns at x 120 and x 600, each
	/// with one seat at y -210 and one at y 210.
	/// </summary>
	private Vector3[]			avataPositions = new Vector3[]
	{
		new Vector3(-240.0f, 0.0f, 0.0f),
		new Vector3(120.0f, -210.0f, 0.0f),
		new Vector3(120.0f, 210.0f, 0.0f),
		new Vector3(600.0f, -210.0f, 0.0f),
		new Vector3(600.0f, 210.0f, 0.0f)
	};

	/// <summary>
	/// Ready state of a member who is not the host. The start button toggles it, and EnterClub
	/// resets it.
	/// </summary>
	public bool					bReady;
	/// <summary>
	/// Set in Start when this scene is reached from the game with transfer data. EnterClub then
	/// sends the end-game request instead of a plain room refresh, and SendEndGame clears the flag
	/// so the request goes out once.
	/// </summary>
	private bool				bReturnGame;

	/// <summary>
	/// Popup card showing one member's details. The popup and its child lookups are built on the
	/// first OpenPopup and reused afterwards, and every button on it reports to recvObj under
	/// recvFuncName.
	/// </summary>
	class ClubUserInfoCard {
		public GameObject	popup;
		public UserAccountData	account;
		public UITexture	portrait;
		private UILabel		clubLabel;
		private UILabel		nameLabel;
		private UILabel		levelLabel;
		private UILabel		classLabel;
		private UILabel		recordLabel;
		private GameObject	favoriteBtn;
		private GameObject	friendBtn;
		private GameObject	kickBtn;
		private GameObject	noFriendBtn;

		string recvFuncName = UIShortTime.eUI.JUST_MESSAGE.ToString();

		public void OpenPopup(ShortTimeMessage sm, UserAccountData ua, GameObject recvObj) {
			sm.InActivePopupBox();
			sm.ActiveCam(true);

			account = ua;
			// Only the first call builds the popup from the shared prefab and caches its labels
			// and buttons by child name. Later calls only refresh text and button states.
			if(popup == null) {
				UILabel resource;
				popup = sm.Add_ShortTimePrefab(UIShortTime.eUI.MATCH_ROOM_PASSWORD.ToString(), recvObj, recvFuncName, out resource);
				Transform root = popup.transform;
				
				clubLabel = root.FindChild(UITitle.eUIControl.portraitInstance.ToString()).GetComponent<UILabel>();
				portrait = root.FindChild(UITitle.eUIControl.portrait.ToString()).GetComponent<UITexture>();
				nameLabel = root.FindChild(UITitle.eUIControl.name.ToString()).GetComponent<UILabel>();
				levelLabel = root.FindChild(UITitle.eUIControl.contributionInstance.ToString()).GetComponent<UILabel>();
				classLabel = root.FindChild(UITitle.eUIControl.dtlPassInstance.ToString()).GetComponent<UILabel>();
				recordLabel = root.FindChild(UITitle.eUIControl.outputInstance.ToString()).GetComponent<UILabel>();

				// The favorite, friend and kick buttons are the children named after the
				// REQ_MIDDLE, KICK and CLOSE enum members. BtnProc_UserInfoCard tests the same
				// names, so both places must change together.
				favoriteBtn = root.FindChild(TextDesc.ButtonTextId.CLUBPLAY_USER_INFO_REQ_MIDDLE.ToString()).gameObject;
				friendBtn = root.FindChild(TextDesc.ButtonTextId.CLUBPLAY_USER_INFO_KICK.ToString()).gameObject;
				kickBtn = root.FindChild(TextDesc.ButtonTextId.CLUBPLAY_USER_INFO_CLOSE.ToString()).gameObject;
				noFriendBtn = root.FindChild("NoFriend").gameObject;

				// Points every UIButtonMessage in the popup at the same receiver and function, so
				// all clicks, whatever the prefab set, arrive at one handler.
				UIButtonMessage[] buttons = root.GetComponentsInChildren<UIButtonMessage>();
				UIButtonMessage next;
				foreach(UIButtonMessage button in buttons) {
					next = button;
					next.target = recvObj;
					next.functionName = recvFuncName;
				}

				SetBtnName(favoriteBtn.transform, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_FAVORITE_REGIST));
				SetBtnName(friendBtn.transform, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_FRIEND_REQUEST));
				SetBtnName(noFriendBtn.transform, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_CLOSE));
			}

			// The header line is built from enum member names turned into text around the
			// account's level and name fields.
			clubLabel.text = string.Concat(TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBCHIEF.ToString(), ua.level, TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBNAME.ToString(), ua.nameEnabled);
			nameLabel.text = ua.queryInstance;
			levelLabel.text = ua.nextContainer.ToString();
			classLabel.text = string.Concat(GlobalData.GetItemName(ua.pathInstance), TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_LEVELCLASS.ToString(), GlobalData.GetAgeGroupText(ua.atb.ToString()));
			recordLabel.text = GlobalData.GetGradeText(ua.atf, ua.atb);

			popup.SetActiveRecursively(true);
			popup.GetComponent<Animation>().Play();

			NxSoundMgr.CreateObject().Play("popup_open");

			// The favorite button gets Item.ButtonMask false when the uid is already in
			// GlobalData.ajs or is the viewer's own id, and true otherwise.
			if(GlobalData.ajs.IndexOf(ua.idPosition) >= 0 || GlobalData.myAccountInfo.idPosition == ua.idPosition) {
				Item.ButtonMask(favoriteBtn.transform, false);
			}
			else {
				Item.ButtonMask(favoriteBtn.transform, true);
			}

			// The friend button gets false when isRequestZzak rejects the uid or the uid is the
			// viewer's own, and true otherwise. The expression !x == true reads as !x.
			if(!isRequestZzak(ua.idPosition) == true || GlobalData.myAccountInfo.idPosition == ua.idPosition){
				Item.ButtonMask(friendBtn.transform, false);
			}else{
				Item.ButtonMask(friendBtn.transform, true);
			}
		}

		public void BtnKickEnabled(bool bShow) {
			kickBtn.SetActiveRecursively(bShow);
		}

		/// <summary>
		/// Returns true only when GlobalData.GetIdType gives 0 for the uid and the friend list is
		/// below GlobalData.GetMaxPoint. For example, with a maximum of 50 and 50 friends already
		/// listed, it returns false.
		/// </summary>
		private bool isRequestZzak(string uid) {
			if(GlobalData.GetIdType(uid) != 0) {
				return false;
			}

			if(GlobalData.friendList.Count >= GlobalData.GetMaxPoint()) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets only the first UILabel found under the button, and does nothing when there is none.
		/// </summary>
		private void SetBtnName(Transform t, string name) {
			UILabel label = t.GetComponentInChildren<UILabel>();
			if(label != null) {
				label.text = name;
			}
		}
	}
	
	public class ClubInviteInfo {
		public string	uid;
		public string	nick;
		public string	roomId;
		public string	roomPassword;

		/// <summary>
		/// Assigns in argument order: uid, nick, room id, then room password.
		/// </summary>
		public void Set(string u, string n, string s, string p) {
			uid = u;
			nick = n;
			roomId = s;
			roomPassword = p;
		}
	}

	/// <summary>
	/// One card instance is reused for every member shown, so its account field always holds the
	/// member shown last.
	/// </summary>
	private ClubUserInfoCard userInfoCard = new ClubUserInfoCard();

	private string			targetUid;

	private string			inviteUid;
	private string			inviteNick;

	public SurfingBox		surfingBox;
	public List<ClubInviteInfo>		inviteList = new List<ClubInviteInfo>();
	/// <summary>
	/// OpenInvite uses the cached reply only while Time.time is below waitingUsersTime. It nulls
	/// the cache on use, so the next open asks the server again.
	/// </summary>
	private string			cachedWaitingUsers = null;
	private float			waitingUsersTime = 0.0f;

	/// <summary>
	/// Invite message parts kept between OpenInvitePopup and BtnProc_InvitePopup: index 1 uid, 2
	/// nick, 3 sex, 4 portrait, 5 room id, and an optional index 6 with invite text.
	/// </summary>
	private List<string>	inviteData;

	/// <summary>
	/// Null in the lobby and the room id inside a room. SetClubEntry assigns it last, and the
	/// Escape key, the question button, chat and invites branch on it.
	/// </summary>
	public string			currentRoom = null;
	private Transform		unusedTransform;
	/// <summary>
	/// Sent with every chat poll. Recv_sendStartGameRoom seeds it from the server reply when
	/// entering a room.
	/// </summary>
	public string			lastChatId = null;

	private string			debugText = "RoomChat";

	private int				chatCount;

	/// <summary>
	/// True while a chat poll is in flight. The poll loop sends nothing while it is set, and
	/// Error_sendReqChat clears it.
	/// </summary>
	private	bool			bChatRequesting = false;

	/// <summary>
	/// The chat coroutine waits on this after entering a room from transfer data. The start and
	/// end-game reply handlers set it.
	/// </summary>
	public bool				bEntered = false;

	/// <summary>
	/// Every one of these characters is replaced with '?' in chat text and in room passwords before
	/// sending.
	/// </summary>
	private char[]			forbiddenChars = new char[]{'<', '>', '\\'};

	/// <summary>
	/// roomId is set as soon as a join is requested, before the server confirms it, while
	/// currentRoom changes only when SetClubEntry runs.
	/// </summary>
	public string			roomId = null;
	public bool				bExiting;
	/// <summary>
	/// Counts deferred exit attempts while avatars load. ExitGameRoom gives up waiting once this
	/// reaches 10.
	/// </summary>
	private int				exitRetry;

	private GameObject		selectMusicRoot;
	private GameObject		selectMusicCamera;
	private GameObject		selectMusicBg;

	private GameObject		selectMusicPanel;
	private GameObject		selectMusicTop;
	private GameObject		selectMusicBottom;

	private AsyncOperation	asyncLoad;

	private string			soundPath;
	private string			soundUrl;

	/// <summary>
	/// Not null only while CoProc_DownloadSound runs. LoadLevelGamePlay reads its progress for the
	/// percentage text.
	/// </summary>
	private WWW				soundWWW;


	/// <summary>
	/// Polled by LoadLevelGamePlay. Both are reset before each download.
	/// </summary>
	private bool			bDownloadFailed;
	private bool			bDownloadDone;

	/// <summary>
	/// Countdown value. LoadLevelGamePlay sets it to 4, UpdateStartCounter lowers it once per
	/// second, and the game scene loads when it reaches 0.
	/// </summary>
	private int				startCount;
	private float			startCountTime;

	private UILabel			startCountLabel;

	private string			clubMusicCode = null;

	private GameObject		passwordPopup;
	private UIInput			passwordInput;

	/// <summary>
	/// Room chosen when the password popup opened, so the popup's OK button knows which room to
	/// join.
	/// </summary>
	private ClubRoom		selectedRoom;

	/// <summary>
	/// Earliest Time.time at which the chat loop may send the next poll.
	/// </summary>
	private float nextChatTime;

	/// <summary>
	/// Set by ScreenSet to twice the short screen side over the long side, for example 1.125 on
	/// 1080x1920. It places the side anchors and scales the tap sprite.
	/// </summary>
	private float screenRatio;

	private GameObject leftPanel;
	private GameObject rightPanel;
	private UISprite questionSprite;
	private UISlicedSprite tapSprite;


	private void Awake() {
		clubListObj = GameObject.Find("ClubList");
		clubMenuObj = GameObject.Find("ClubMenu");
		createRoomPopup = GameObject.Find("ClubCreate");
		modifyRoomPopup = GameObject.Find("ClubModifyRoom");
		// Application.LoadLevelAdditive completes at the end of the frame, so objects from the sub
		// scene cannot be found later in this Awake.
		Application.LoadLevelAdditive("ClubPlaySubScene");
		GlobalData.Log("LoadLevelAdditive ClubPlaySubScene");
		shortTimeMsg = ShortTimeMessage.LoadResource();
		GameObject portraitObj = GameObject.Find("PortraitMgr");
		// Reuses a PortraitMgr already in the scene; otherwise one is added to this object.
		if(portraitObj) {
			portraitMgr = portraitObj.GetComponent<PortraitMgr>();
		} else {
			portraitMgr = base.gameObject.AddComponent<PortraitMgr>();
		}
		topPanel = GameObject.Find("TopPanel");
		bottomPanel = GameObject.Find("BottomPanel");
		centerPanel = GameObject.Find("CenterPanel");
		leftAnchor = GameObject.Find("LeftAnchor").transform;
		rightAnchor = GameObject.Find("RightAnchor").transform;
		menuPanel = GameObject.Find("MenuPanel");
		memberPanel = GameObject.Find("MemberPanel");
		// These three objects are found as siblings of MemberPanel through its parent, so they
		// must stay under that same parent in the scene.
		startPanel = memberPanel.transform.parent.FindChild("StartPanel").gameObject;
		controlPanel = memberPanel.transform.parent.FindChild("ControlPanel").gameObject;
		inviteButton = memberPanel.transform.parent.FindChild("InviteButton").gameObject;
		inviteButton.transform.GetComponentInChildren<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_INVITE_BTN);
		inviteButton.SetActiveRecursively(false);
		GameObject avataObj = GameObject.Find("AvataManager");
		// When no AvataManager object exists, avataMgr keeps whatever value it already had.
		if(avataObj != null) {
			avataMgr = avataObj.GetComponent<AvataManager>();
			avataMgr.aas = false;
		}
		GlobalData.myMaterials.Clear();
		listMode = 0;
		filterSprite = GameObject.Find("FilterSprite").GetComponent<UISprite>();
		bFilterWaiting = false;
		clubCreate = createRoomPopup.transform.GetComponentInChildren<ClubCreate>();
		clubModifyRoom = modifyRoomPopup.transform.GetComponentInChildren<ClubModifyRoom>();
		attachMenuPrefab = Resources.Load("Prefabs/AttachClubMenu") as GameObject;
		attachMenuRoot = GameObject.Find("AttachMenuRoot").transform;
		bgTexture = GameObject.Find("ClubBackground").GetComponent<UITexture>();
		bgCaption = bgTexture.transform.parent.FindChild("Caption").gameObject;
		debugLabel = GameObject.Find("DebugLabel").GetComponent<UILabel>();
		chatInput = GameObject.Find("ChatInput").GetComponent<UIInput>();
		clubList = GameObject.Find("ClubList").GetComponent<ClubList>();
		netLoading = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
		avataRoot = GameObject.Find("AvataRoot");
		subCamera = GameObject.Find("SubCamera");
		chatRoot = GameObject.Find("RoomChat");
		centerCamera = GameObject.Find("CenterPanel");
		// The chat panel starts parked off screen at chatHidePosition.
		chatRoot.transform.localPosition = chatHidePosition;
		titleLabel = GameObject.Find("ClubTitleLabel").GetComponent<UILabel>();
		musicLabel = GameObject.Find("ClubMusicLabel").GetComponent<UILabel>();
		singerLabel = GameObject.Find("ClubSingerLabel").GetComponent<UILabel>();
		levelSprite = GameObject.Find("ClubLevelSprite").GetComponent<UISprite>();
		soundMgr = NxSoundMgr.CreateObject();
		musicLoadMgr = new MusicLoadManager();
		musicLoadMgr.LoadSoundXML();
		avataRoot.transform.FindChild("AvataCamera").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		avataRoot.transform.FindChild("AvataControl").GetComponent<AvataControl>().enabled = false;
		startCounter = GameObject.Find("StartCounter");
		// The counter stays hidden until LoadLevelGamePlay shows it.
		startCounter.SetActiveRecursively(false);
	}

	private void Start() {
		itemPrefab = gsResources.Load(itemPrefabName);
		uiCamera = GameObject.Find("UICamera");
		uiRoot = GameObject.Find("UIRoot");
		roomList = GameObject.Find(roomListName);
		// Limits the draggable camera's scrolling to the bounds of the room list.
		uiCamera.GetComponent<UIDraggableCamera>().rootForBounds = roomList.transform;
		// Needs roomList and uiCamera to be found first, because it wires the room list buttons to
		// BtnProcess and to the draggable camera.
		UpdateOffsetItems();
		roomListNames[0] = roomListName;
		roomScrollNames[0] = roomScrollName;
		deviceId = SystemInfo.deviceUniqueIdentifier;
		ScreenSet();
		NxSoundMgr.CreateObject().Play("popup_open");
		// The room-only panels and both room popups start hidden; SetClubEntry shows the room
		// panels when a room is entered.
		startPanel.SetActiveRecursively(false);
		controlPanel.SetActiveRecursively(false);
		createRoomPopup.SetActiveRecursively(false);
		modifyRoomPopup.SetActiveRecursively(false);
		SetBackground(false);
		GlobalData.EpisodeHightRankingList = new List<UserAccountData>();
		GlobalData.parentPropStore = null;
		// Transfer data survives only when the message map still contains GamePlayScene, that is,
		// when this scene was reached from the game. Otherwise it is cleared and the chat
		// coroutine enters the lobby. When it survives, bReturnGame makes EnterClub send the
		// end-game request.
		if(GlobalData.messageMap == null || GlobalData.messageMap.IndexOf("GamePlayScene") < 0) {
			GlobalData.myTransferData = null;
		} else if(GlobalData.myTransferData != null) {
			bReturnGame = true;
		}
		StartCoroutine(CoProc_ChatRecver());
		// Overwriting the map means a later load of this scene without a game in between clears
		// the transfer data.
		GlobalData.messageMap = "club";
		GlobalMusicManager.PlayBgm();
		// A nonzero GlobalData.ajc is passed to AddPhotoFrameUser only while GlobalData.ajb is
		// still ahead of server time. Once that time has passed, it is reset to 0 instead.
		if(GlobalData.ajc != 0) {
			if((GlobalData.ajb - GlobalData.GetServerTime()).TotalMinutes > 0.0) {
				portraitMgr.AddPhotoFrameUser(GlobalData.myAccountInfo.idPosition, GlobalData.ajc);
			} else {
				GlobalData.ajc = 0;
			}
		}
	}

	private void SetBackground(bool bEntry) {
		// The material and both textures are created on the first call and reused. True shows the
		// room texture without the caption; false shows the lobby texture with it.
		if(bgMaterial == null) {
			bgMaterial = new Material(GlobalData.thumbNailShader);
			bgTextures = new Texture2D[2];
			bgTextures[0] = Resources.Load("Texture/ClubLobbyBg") as Texture2D;
			bgTextures[1] = Resources.Load("Texture/ClubRoomBg") as Texture2D;
			bgTexture.material = bgMaterial;
		}

		if(bEntry) {
			bgMaterial.mainTexture = bgTextures[1];
			bgCaption.SetActiveRecursively(false);
		} else {
			bgMaterial.mainTexture = bgTextures[0];
			bgCaption.SetActiveRecursively(true);
		}
	}

	private void OnEnable() {
		// Subscribing in OnEnable and removing in OnDisable keeps the handler attached only while
		// this component is enabled. Removal with a new delegate instance works because delegates
		// compare equal by target and method.
		SOLMEVIAAndroidPluginManager.gcmMessageEvent += new Action<string>(OnRecvGCMMessage);
	}

	private void OnDisable() {
		SOLMEVIAAndroidPluginManager.gcmMessageEvent -= new Action<string>(OnRecvGCMMessage);
	}

	public void OnRecvGCMMessage(string xmlData) {
		// Passes the push message payload straight to RequestFriendList.
		RequestFriendList.Recv_GCMMessage(xmlData);
	}

	private void Update() {
		// Does nothing while the UI root is inactive, for example while ActiveCamera(false) hides
		// the club UI for the music selector or the profile.
		if(uiRoot.active == false) {
			return;
		}

		if(backKeyTime < Time.time) {
			// Escape is ignored while the network overlay shows. Otherwise it closes the first
			// open item of the short-time popup, the create popup and the modify popup, and with
			// none open it leaves the lobby (QuitClubPlay) or the room (ExitGameRoom).
			if(Input.GetKeyDown(KeyCode.Escape)) {
				backKeyTime = Time.time + 0.5f;
				if(netLoading.isLoading == false) {
					if(shortTimeMsg.isPopup()) {
						shortTimeMsg.ClosePopup_AutoCancel();
					} else if(createRoomPopup.active) {
						createRoomPopup.SetActiveRecursively(false);
					} else if(modifyRoomPopup.active) {
						modifyRoomPopup.SetActiveRecursively(false);
					} else if(currentRoom == null) {
						QuitClubPlay();
					} else {
						ExitGameRoom();
					}
				}
			}
		}

		// Delayed UI camera shutdown; a value of 0 means nothing is pending.
		if(cameraOffTime != 0.0f) {
			if(cameraOffTime < Time.time) {
				cameraOffTime = 0.0f;
				uiCamera.camera.enabled = false;
			}
		}

		// Each frame in which the chat panel's y changes records the time of the move. Once y has
		// held still for over 3 s after a move, the SpringPosition is stopped and retargeted, and
		// the panel is snapped back to chatHidePosition with its camera toggled off and on around
		// the jump.
		Vector3 pos = chatRoot.transform.localPosition;
		if(pos.y == lastChatY) {
			if(chatStopTime != 0.0f && Time.time - chatStopTime > 3.0f) {
				SpringPosition spring = chatRoot.GetComponent<SpringPosition>();
				if(spring != null) {
					spring.enabled = false;
					spring.target = new Vector3(0.0f, 0.0f, 0.0f);
				}
				chatRoot.camera.enabled = false;
				chatRoot.transform.localPosition = chatHidePosition;
				chatStopTime = 0.0f;
				chatRoot.camera.enabled = true;
			} else {
				// While the panel is still and not timing out, chatLineCount follows chatCount.
				chatLineCount = chatCount;
			}
		} else {
			lastChatY = chatRoot.transform.localPosition.y;
			chatStopTime = Time.time;
		}
	}

	public void ActiveCamera(bool bActive) {
		// Returns early if Start has not yet found the UI camera. Otherwise it shows or hides all
		// club UI roots together with the popup that selectMusicType names.
		if(uiCamera == null) {
			return;
		}

		uiCamera.active = bActive;
		uiRoot.active = bActive;
		avataRoot.active = bActive;
		subCamera.active = bActive;
		chatRoot.active = bActive;
		centerCamera.active = bActive;

		switch(selectMusicType) {
		case SELECTMUSIC_TYPE.MAKEROOM:
			createRoomPopup.SetActiveRecursively(bActive);
			break;
		case SELECTMUSIC_TYPE.MODIFYROOM:
			modifyRoomPopup.SetActiveRecursively(bActive);
			break;
		case SELECTMUSIC_TYPE.NONE:
			break;
		}
	}

	private IEnumerator WaitCloseCamera() {
		// The 0.5 s delay lets the profile box appear before the club UI and the create popup are
		// hidden.
		yield return new WaitForSeconds(0.5f);

		ActiveCamera(false);
		createRoomPopup.SetActiveRecursively(false);
	}

	private void UpdateOffsetItems() {
		// Every button in the room list sends its clicks to BtnProcess on this object, which
		// switches on the button's GameObject name. Each button's drag component is linked to the
		// draggable camera so that dragging on a button scrolls the list.
		UIButtonMessage[] buttons = roomList.transform.GetComponentsInChildren<UIButtonMessage>();
		UIDraggableCamera dragCamera = uiCamera.GetComponent<UIDraggableCamera>();
		foreach(UIButtonMessage button in buttons) {
			button.target = base.gameObject;
			button.functionName = "BtnProcess";
			UIDragCamera drag = button.GetComponent<UIDragCamera>();
			if(drag != null) {
				drag.draggableCamera = dragCamera;
			}
		}
	}

	private void OpenProfileBox() {
		// An existing ProfileBox is reused and shown for profileUid, with the club UI hidden after
		// 0.5 s. Otherwise the profile scene is loaded once, with the uid handed over in
		// GlobalData.myAccountInfo.atl.
		GameObject boxObj = GameObject.Find("ProfileBox");
		if(boxObj) {
			StartCoroutine(WaitCloseCamera());
			ProfileBox box = boxObj.GetComponent<ProfileBox>();
			box.SetProfile(profileUid);
		} else if(bProfileLoading == false) {
			bProfileLoading = true;
			GlobalData.myAccountInfo.atl = profileUid;
			Application.LoadLevelAdditive(j.PaneLoader.ShowForm(40672));
			GlobalData.Log("LoadLevelAdditive ProfileBox");
		}
	}

	private void OpenProfileBlog(GameObject obj) {
		switch(obj.name) {
		case "Button_Ok":
			shortTimeMsg.Close_Popup();
			// The request is sent only while GlobalData.PHM.lastWindow is above 0. At 0 or below,
			// the less-star popup opens instead, and Recv_sendUseInventory2 lowers the count by 1
			// on success.
			if(GlobalData.PHM.lastWindow > 0) {
				GlobalData.dataProtocol.AttachSolution(1, 1, "profile", profileUid, new NetCommander.RecvFuncXML(Recv_sendUseInventory2), new NetCommander.ErrorFunc(Error_sendUseInventory2));
			} else {
				OpenPopupLessStar();
			}
			break;
		case "Button_Cancel":
			shortTimeMsg.Close_Popup();
			break;
		}
	}

	private void OpenPopupLessStar() {
		shortTimeMsg.InActivePopupBox();
		shortTimeMsg.popupCamera.active = true;
		shortTimeMsg.blackMask.active = true;

		// Built from the prefab on first use and reused afterwards; its buttons report to
		// BtnProc_StarShop.
		if(lessStarPopup == null) {
			UILabel resource;
			lessStarPopup = shortTimeMsg.Add_ShortTimePrefab("LessStarPopup", base.gameObject, "BtnProc_StarShop", out resource);
		}

		lessStarPopup.SetActiveRecursively(true);
		lessStarPopup.GetComponent<Animation>().Play();
		NxSoundMgr.CreateObject().Play("popup_open");
	}

	private void BtnProc_StarShop(GameObject obj) {
		shortTimeMsg.Close_Popup();

		// Only a button whose name contains TwoDefaultString.data[38] sets GlobalData.aid to 1 and
		// leaves club play. Any other button just closes the popup.
		if(obj.name.IndexOf(TwoDefaultString.data[38]) >= 0) {
			GlobalData.aid = 1;
			QuitClubPlay();
		}
	}

	private void Recv_sendUseInventory2(string xmlData) {
		// A null or unparsable reply returns silently with no message to the user.
		if(xmlData == null) {
			GlobalData.Log("Recv_sendUseInventory2 : null");
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		GlobalData.Log("result : " + resultNode.InnerText);
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string reasonStr = reasonNode.InnerText;
		GlobalData.Log("reason : " + reasonStr);

		int result = int.Parse(resultStr);
		int reason = int.Parse(reasonStr);

		// Success needs both result 1 and reason 0; on success the profile opens and lastWindow
		// drops by 1. The money node is applied in every parsed case, including failure.
		if(result == 1 && reason == 0) {
			OpenProfileBox();
			GlobalData.PHM.lastWindow -= 1;
		} else {
			shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.USE_ITEM_FAIL), 0.45f);
		}

		GlobalData.PHM.ApplyMoneyNode(root);
	}

	public void Error_sendUseInventory2() {
		shortTimeMsg.OpenNetworkError(string.Empty);
	}

	private void BtnProcess(GameObject obj) {
		// Dispatches on the clicked object's name, so the scene object names are the contract
		// between the scene and this switch.
		switch(obj.name) {
		case "Btn_Home":
			if(bMyroomEnabled) {
				Application.LoadLevel(TwoDefaultString.data[60]);
				GlobalData.Log(TwoDefaultString.data[61]);
			}
			break;
		case "QuestionButton":
			// This button works as back: it quits from the lobby and exits from a room.
			// SetClubEntry swaps its icon to match.
			if(currentRoom == null) {
				QuitClubPlay();
			} else {
				ExitGameRoom();
			}
			soundMgr.Play("start_move");
			break;
		case "Btn_Profile":
			OpenProfileBox(GlobalData.myAccountInfo.idPosition);
			break;
		case "ClubRoom":
			JoinGameRoom(obj.GetComponent<ClubRoom>());
			soundMgr.Play("button_select");
			break;
		case "Btn_CreateRoom":
			selectMusicType = SELECTMUSIC_TYPE.MAKEROOM;
			createRoomPopup.SetActiveRecursively(true);
			clubCreate.SetDefault();
			clubCreate.UpdateMenu();
			// Clearing the theme name means Return_SelectMusic changes nothing unless the selector
			// picks a song.
			musicInfo.themeName = null;
			soundMgr.Play("popup_open");
			break;
		case "Btn_QuickJoin":
			JoinGameRoomQuick();
			soundMgr.Play("button_quick");
			break;
		case "Btn_ModifyRoom":
			selectMusicType = SELECTMUSIC_TYPE.MODIFYROOM;
			modifyRoomPopup.SetActiveRecursively(true);
			clubModifyRoom.GetRoomInfo();
			soundMgr.Play("popup_open");
			break;
		case "Btn_SelectMusic":
			// Choosing music from inside a room takes the MODIFYROOM path, so Return_SelectMusic
			// applies the song to the room.
			selectMusicType = SELECTMUSIC_TYPE.MODIFYROOM;
			OpenSelectMusic();
			break;
		case "Btn_SendChat":
			SendInputChat();
			break;
		case "Btn_Filter":
			// Toggles the waiting-room filter, mirrors it on the sprite and into clubList.SvQuick,
			// and rebuilds the list.
			if(bFilterWaiting) {
				bFilterWaiting = false;
				filterSprite.spriteName = "Filter_Off";
			} else {
				bFilterWaiting = true;
				filterSprite.spriteName = "Filter_On";
			}
			clubList.SvQuick = bFilterWaiting;
			clubList.UpdateList();
			soundMgr.Play("button_click");
			break;
		case "Btn_Start":
			if(Time.time < startBtnTime) {
				break;
			}
			startBtnTime = Time.time + 1.0f;

			// The host is whoever sits in seat 0. The host's button is greyed at once; then
			// PlayStart runs locally when clubList.azb is above 0, and otherwise a start request
			// goes to the server.
			if(clubList.SvClubRoomInfo.PlayerNM[0] == GlobalData.myAccountInfo.idPosition) {
				SetStartButton(true, false);
				if(clubList.azb > 0) {
					PlayStart();
				} else {
					SendStartGame();
				}
			} else {
				// A non-host toggles ready, and the ready button greys while ready is set. Its
				// collider stays enabled, so a second press cancels.
				bReady = !bReady;
				ReadyGameRoom(bReady);
				SetStartButton(false, bReady == false);
			}
			soundMgr.Play("button_click");
			break;
		case "InviteButton":
			OpenInvite();
			break;
		}
	}

	private void EnterClub() {
		// Resets the ready state and the account list and shows the current song. A return from
		// the game restores the room's filter from the transfer code and sends the end-game
		// request; otherwise it just refreshes room info.
		bReady = false;
		SetClubMusic(GlobalData.parentPropStore);
		accounts.Clear();

		if(bReturnGame) {
			clubList.SvClubRoomInfo.childFilter = GlobalData.myTransferCode;
			SendEndGame(roomId);
		} else {
			UpdateRoomInfo(roomId);
		}
	}

	public void SetStartButton(bool masterBtn, bool bEnabled) {
		// masterBtn chooses the start or ready sprites. The disabled state greys both sprites, but
		// only the host's collider is switched off, so a ready member can still press to cancel.
		UISlicedSprite background = startPanel.transform.FindChild("StartButton/Background").GetComponent<UISlicedSprite>();
		UISprite icon = startPanel.transform.FindChild("StartButton/Icon").GetComponent<UISprite>();
		BoxCollider collider = icon.transform.parent.GetComponent<BoxCollider>();

		if(masterBtn) {
			background.spriteName = "Btn_Start_Bg";
			icon.spriteName = "Btn_Start_Text";
		} else {
			background.spriteName = "Btn_Ready_Bg";
			icon.spriteName = "Btn_Ready_Text";
		}
		icon.GetComponent<SpriteScaleFix>().Rescale();

		if(bEnabled) {
			collider.enabled = true;
			background.color = Color.white;
			icon.color = Color.white;
		} else {
			if(masterBtn) {
				collider.enabled = false;
			}
			background.color = Color.gray;
			icon.color = Color.gray;
		}
	}

	
	public void UpdateRoomInfo(string room) {
		this.clubList.UpdateRoomInfo(room);
	}


	public void RestoreAvata() {
		// Clears only the account list; avatar objects and menus are left in place.
		this.accounts.Clear();
	}

	private ClubAccount FindAvataAccount(Transform t) {
		// Linear search matching the avatar object. Returns null when no account owns it.
		foreach(ClubAccount account in accounts) {
			if(account.avata == t.gameObject) {
				return account;
			}
		}

		return null;
	}

	public void SetLoadAvata(UserAccountData ua) {
		// At five accounts, further calls return without even starting a load run.
		if(accounts.Count >= 5) {
			return;
		}

		string id = null;
		// Only a user listed in the room's PlayerNM is added and queued. Other users are skipped,
		// but the call still starts LoadAvatas if no load is running.
		foreach(string member in this.clubList.SvClubRoomInfo.PlayerNM) {
			if(ua.idPosition != member) {
				continue;
			}

			id = member;
			break;
		}

		if(id != null) {
			ClubAccount account = new ClubAccount();
			account.account = ua;
			this.accounts.Add(account);

			this.RegLoadAvata(account);
		}

		if(this.bAvataLoading == false) {
			this.LoadAvatas();
		}
	}

	private void RegLoadAvata(ClubAccount ca) {
		// GetAvataMesh returning null means the avatar still has to be opened, so the account
		// joins loadQueue. An existing avatar is only moved to its seat.
		ca.avata = GetAvataMesh(ca.account.idPosition);

		if(ca.avata == null) {
			this.loadQueue.Add(ca);
			this.AddDebugChat("Avata Load Failed! -" + ca.account.nameEnabled);
		} else {
			int i = this.clubList.SvClubRoomInfo.GetPositionNum(ca.account.idPosition);
			// The seat position is applied only when GetPositionNum finds the uid, that is, when
			// it returns 0 or more.
			if(i >= 0) {
				ca.avata.transform.localPosition = this.avataPositions[i];
			}

			this.AddDebugChat("Already Avata! -" + ca.account.nameEnabled);
		}
	}

	public void LoadAvatas() {
		// An empty queue ends the load run: the menu icons are refreshed and bAvataLoading is
		// cleared.
		if(this.loadQueue.Count == 0) {
			SetAttachMenuIcon();
			this.bAvataLoading = false;
			this.AddDebugChat("no user list load success!");
			return;
		}

		ClubAccount ca = this.loadQueue[0];
		if(ca == null) {
			SetAttachMenuIcon();
			this.bAvataLoading = false;
			this.AddDebugChat("no avata info load success!");
			return;
		}

		// The parts-loaded callback is registered before OpenCharacter, so completion arrives in
		// EventFunc_LoadAvataParts for this head entry.
		if(ca.avata == null) {
			this.loadingAccount = ca;
			this.bAvataLoading = true;
			this.AddDebugChat("start avata char load success!" + ca.account.nameEnabled);
			GlobalData.CPM.passEndCall = new CharacterPartsManager.ExcuteCall(EventFunc_LoadAvataParts);
			ca.avata = this.avataMgr.OpenCharacter(ca.account);
			if(ca.avata != null) {
				int i = this.clubList.SvClubRoomInfo.GetPositionNum(ca.account.idPosition);
				if(i >= 0) {
					ca.avata.transform.localPosition = this.avataPositions[i];
				}

				// Naming the avatar after the uid lets SetAttachMenuIcon and BtnProc_UserTopBox
				// match a floating menu to PlayerNM entries and AccountBook keys through
				// target.name.
				ca.avata.name = ca.account.idPosition;

				ca.attachMenu = AttachUserInfo(ca.avata.transform, TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBCHIEF.ToString() + ca.account.level + TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBNAME.ToString() + ca.account.nameEnabled, false);
			} else {
				// When the open fails, the flag is cleared but the entry stays at the head of the
				// queue.
				this.bAvataLoading = false;
				this.AddDebugChat("avata char load failed!");
			}
		}
	}

	private void EventFunc_LoadAvataParts() {
		// Assumes the head of loadQueue is the account whose parts just loaded. It attaches the
		// menu if that is still missing, removes the head and continues with the next, so avatars
		// load one after another.
		ClubAccount ca = this.loadQueue[0];

		ca.bPartsLoaded = true;

		this.AddDebugChat("end avata char load success!" + ca.account.nameEnabled);

		if(ca.attachMenu == null) {
			if(ca.avata != null) {
				ca.attachMenu = AttachUserInfo(ca.avata.transform, TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBCHIEF.ToString() + ca.account.level + TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBNAME.ToString() + ca.account.nameEnabled, false);
			}
		}

		this.loadQueue.RemoveAt(0);
		LoadAvatas();
	}


	private void QuitClubPlay() {
		// Music selector objects are destroyed first. With a LoadingUI present, leaving waits for
		// BackToMyroom after the fade; without one, assets are released and the scene changes at
		// once.
		GlobalData.dataProtocol.UncheckMemory(null, null);
		NxSoundMgr.CreateObject().Play("start_move");
		Remove_SelectMusic();
		GameObject loadingObj = GameObject.Find("LoadingUI");
		if(loadingObj != null) {
			loadingUI = loadingObj.GetComponent<LoadingUI>();
			loadingUI.ActiveLoadingFunc(0.0f, 0.4f, new LoadingUI.FadeFunc(BackToMyroom));
			return;
		}

		ReleaseAsset();
		Application.LoadLevel(TwoDefaultString.data[60]);
		GlobalData.Log(TwoDefaultString.data[61]);
	}

	public void ReleaseAsset() {
		// Releases avatar, portrait and music selector assets; the avatar manager and music
		// selector are skipped when they are null.
		if(this.avataMgr != null) {
			this.avataMgr.ReleaseAsset();
		}

		this.portraitMgr.ReleaseAsset();
		if(this.selectMusic != null) {
			this.selectMusic.ReleaseAssets();
		}
	}

	private void BackToMyroom() {
		if(this.loadingUI != null) {
			this.loadingUI.ActiveLoading(false);
		}

		ReleaseAsset();
		Application.LoadLevel(TwoDefaultString.data[60]);
		GlobalData.Log(TwoDefaultString.data[61]);
	}


	private void ScreenSet() {
		// width is the shorter screen side and height the longer, whatever the orientation. For
		// 1080x1920, screenRatio is 1080/1920*2 = 1.125, and the left and right anchors go to x
		// -0.5625 and 0.5625.
		float width  = (Screen.width > Screen.height)? Screen.height : Screen.width;
		float height = (Screen.width < Screen.height)? Screen.height : Screen.width;

		screenRatio = (float)width / height * 2.0f;

		GameObject obj = GameObject.Find("Left");
		obj.transform.localPosition = new Vector3(-screenRatio / (float)2, 0.0f, 0.0f);

		leftPanel = obj;


		obj = GameObject.Find("Right");
		obj.transform.localPosition = new Vector3(screenRatio / (float)2, 0.0f, 0.0f);

		rightPanel = obj;


		obj = GameObject.Find("LeftBottom");
		obj.transform.localPosition = new Vector3(-screenRatio / (float)2, 0.0f, 0.0f);


		obj = GameObject.Find("QuestionButton");
		obj.transform.localPosition = new Vector3(screenRatio / (float)2 - 0.03f, -0.205f, 0.0f);

		questionSprite = obj.transform.FindChild("Texture").GetComponent<UISprite>();

		// scale is the short/long ratio divided by 9/16, so it is 1.0 on a 16:9 screen and larger
		// on squarer ones. For example, 1536x2048 gives 0.75/0.5625 = 1.333, which widens the side
		// panels, the chat panel and the top background.
		float scale = (float)width / height / 0.5625f;

		if(scale < 2.0f) {
			obj = GameObject.Find("EmulatorRight");
			obj.transform.localScale = new Vector3(scale, 1.0f, 1.0f);
			obj = GameObject.Find("EmulatorLeft");
			obj.transform.localScale = new Vector3(scale, 1.0f, 1.0f);
			obj = GameObject.Find("RoomChat");
			obj.transform.localScale = new Vector3(scale, 1.0f, 1.0f);
		} else {
			obj = GameObject.Find("ClubMember");
			obj.transform.localPosition = new Vector3(screenRatio / (float)2 + 0.030f, 0.0f, 0.0f);
			obj = GameObject.Find("ClubControlPanel");
			obj.transform.localPosition = new Vector3(screenRatio / (float)2 + 0.055f, 0.0f, 0.0f);
		}

		tapSprite = GameObject.Find("TapSprite - Background").GetComponent<UISlicedSprite>();

		GameObject background = GameObject.Find("BackgroundTop");
		background.transform.localScale = new Vector3(scale, 1.0f, 1.0f);

		background = GameObject.Find("Background");
		// The blur texture tiles horizontally in proportion to screenRatio; for 1.125, tt is about
		// 0.321 and the x tiling about 0.932, while y tiling stays fixed. The tint is black at
		// alpha 150 of 255.
		float tt = screenRatio / (float)3.5f;
		Shader shader = Shader.Find("Custom/BlurFilterTex");
		Material material = new Material(shader);
		material.mainTextureScale = new Vector2(tt * 2.9f, 9.54f);
		background.GetComponent<UITexture>().material = material;
		background.GetComponent<UITexture>().color = new Color32(0, 0, 0, 150);
		background.transform.localScale = new Vector3(screenRatio, 1.0f, 1.0f);
	}


	public void SetClubEntry(string entryRoom) {

		// The popups' shared parent is reactivated in both branches.
		this.clubCreate.transform.parent.gameObject.SetActiveRecursively(true);

		// Entering a room swaps the lobby layout for the room layout, records roomId, releases old
		// avatars and menus, then runs EnterClub with the room background. currentRoom is assigned
		// only at the end, so during EnterClub it still holds the previous value.
		if(entryRoom != null) {
			rightPanel.SetActiveRecursively(true);
			leftPanel.SetActiveRecursively(true);
			
			tapSprite.spriteName = "Tap_Sprite1";
			tapSprite.transform.localScale = new Vector3(screenRatio, 1.0f, 1.0f);
			questionSprite.spriteName = "Close_Btn_Normal";

			roomList.SetActiveRecursively(true);

			inviteButton.SetActiveRecursively(true);
			memberPanel.SetActiveRecursively(true);
			startPanel.SetActiveRecursively(true);


			this.roomId = entryRoom;

			controlPanel.SetActiveRecursively(true);

			ReleaseAvata();

			ReleaseAttachMenu();

			EnterClub();

			SetBackground(true);
		}
		else {
			// Back in the lobby the surfing box and any popup are closed and the lobby list is
			// refreshed. Every PlayerNM slot is emptied so stale members do not show, and only the
			// local avatar is displayed.
			if(surfingBox != null) {
				if(surfingBox.surfPar.active == true) {
					surfingBox.ActiveCamera(false);
				}
			}

			this.shortTimeMsg.Close_Popup();
			rightPanel.SetActiveRecursively(false);
			leftPanel.SetActiveRecursively(false);

			
			tapSprite.spriteName = "Tap_Sprite";
			tapSprite.transform.localScale = new Vector3(screenRatio, 1.0f, 1.0f);
			questionSprite.spriteName = "Setup_Btn_Normal";
			roomList.SetActiveRecursively(false);
			
			inviteButton.SetActiveRecursively(false);

			this.clubList.UpdateList(GlobalData.myAccountInfo);

			memberPanel.SetActiveRecursively(false);
			startPanel.SetActiveRecursively(false);

			controlPanel.SetActiveRecursively(false);


			for(int i = 0; i < clubList.SvClubRoomInfo.PlayerNM.Length; ++i) {
				clubList.SvClubRoomInfo.PlayerNM[i] = null;
			}

			ReleaseAvata();

			ReleaseAttachMenu();

			SetAvataMe();

			SetBackground(false);
		}

		this.currentRoom = entryRoom;
	}

	private void SetAvataMe() {
		// Returns while the avatar manager has no id yet. passEndCall is cleared so opening the
		// local avatar does not fire the room queue callback. The avatar is placed at seat 0,
		// facing forward, with a menu whose return value is not kept.
		if(this.avataMgr.idPosition == null) {
			return;
		}

		GlobalData.CPM.passEndCall = null;
		GameObject avata = avataMgr.OpenCharacter(GlobalData.myAccountInfo);
		if(avata != null) {
			avata.transform.localPosition = avataPositions[0];
			avata.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

			AttachUserInfo(avata.transform, TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBCHIEF.ToString() + GlobalData.myAccountInfo.level + TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBNAME.ToString() + GlobalData.myAccountInfo.nameEnabled, false);
		}
	}

	private void ReleaseAttachMenu() {
		// Destroys every floating menu under the root. Destroy takes effect at the end of the
		// frame, so the menus can still be found until then.
		AttachClubMenu[] menus = this.attachMenuRoot.GetComponentsInChildren<AttachClubMenu>();
		foreach(AttachClubMenu item in menus) {
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}

	/// <summary>
	/// Refreshes the two icons on each floating menu: the host icon for seat 0, and the ready icon
	/// for seats above 0 whose ready flag is set. The host never shows the ready icon.
	/// </summary>
	public void SetAttachMenuIcon() {
		AttachClubMenu[] menus = this.attachMenuRoot.GetComponentsInChildren<AttachClubMenu>();
		foreach(AttachClubMenu next in menus) {
			// Menus whose anchor was never set are skipped. In the seat loop below, the last
			// matching seat decides the icon.
			if(next.targetName != null) {
				UISprite icon = next.transform.FindChild(TextDesc.ButtonTextId.CLUB_ICON_READY.ToString()).GetComponent<UISprite>();
				if(this.clubList.SvClubRoomInfo.PlayerNM[0] == next.target.name) {
					icon.enabled = true;
				} else {
					icon.enabled = false;
				}
				icon = next.transform.FindChild(TextDesc.HeaderTextId.CLUB_SCOREBOARD_MVP.ToString()).GetComponent<UISprite>();
				for(int i = 0; i < this.clubList.SvClubRoomInfo.PlayerNM.Length; i++) {
					if(this.clubList.SvClubRoomInfo.PlayerNM[i] == next.target.name) {
						if(this.clubList.SvClubRoomInfo.PlayerReady[i] && i > 0) {
							icon.enabled = true;
						} else {
							icon.enabled = false;
						}
					}
				}
			}
		}
	}

	private AttachClubMenu AttachUserInfo(Transform avata, string text, bool bChief) {
		// The anchor is the first child in the avatar's hierarchy named after
		// CLUBPLAY_USER_INFO_CLUBCHIEF. Without that child, or when the prefab does not
		// instantiate, no menu is made and null is returned.
		Transform[] children = avata.GetComponentsInChildren<Transform>();
		Transform anchor = null;
		foreach(Transform item in children) {
			if(item.name == TextDesc.HeaderTextId.CLUBPLAY_USER_INFO_CLUBCHIEF.ToString()) {
				anchor = item;
				break;
			}
		}

		if(anchor == null) {
			return null;
		}

		GameObject menuObj = UnityEngine.Object.Instantiate(this.attachMenuPrefab) as GameObject;
		if(menuObj == null) {
			return null;
		}

		// The menu is parented under attachMenuRoot with an identity local transform;
		// AttachClubMenu then follows the target through the camera and offset set below.
		menuObj.transform.parent = this.attachMenuRoot;
		menuObj.transform.localPosition = Vector3.zero;
		menuObj.transform.localScale = Vector3.one;
		menuObj.transform.localRotation = Quaternion.identity;

		AttachClubMenu component = menuObj.GetComponent<AttachClubMenu>();

		component.target = avata;
		component.targetName = anchor;
		// Takes the camera from the avatar manager's third child, so this depends on the child
		// order under that object.
		component.cameras = this.avataMgr.transform.GetChild(2).camera;
		component.offset = new Vector3(3.0f, 0.0f, 0.0f);

		UIButtonMessage component2 = menuObj.GetComponent<UIButtonMessage>();
		// Clicks on a floating menu go to BtnProc_UserTopBox, which opens that member's info card.
		component2.target = base.gameObject;
		component2.functionName = "BtnProc_UserTopBox";

		menuObj.transform.GetComponentInChildren<UILabel>().text = text;

		// bChief sets the first icon, the one SetAttachMenuIcon later uses for the host; the
		// second icon always starts hidden.
		menuObj.transform.FindChild(TextDesc.ButtonTextId.CLUB_ICON_READY.ToString()).GetComponent<UISprite>().enabled = bChief;

		menuObj.transform.FindChild(TextDesc.HeaderTextId.CLUB_SCOREBOARD_MVP.ToString()).GetComponent<UISprite>().enabled = false;

		return component;
	}



	private IEnumerator CoProc_ChatRecver() {
		this.debugLabel.text = string.Empty;
		this.uiCamera.camera.enabled = true;

		// Waits in 0.5 s steps until the avatar manager has an id, since SetClubEntry and
		// SetAvataMe rely on it.
		while(this.avataMgr.idPosition == null) {
			yield return new WaitForSeconds(0.5f);
		}

		/* 입장시 */
		SetClubEntry(GlobalData.myTransferData);
		// With transfer data, this waits until the end-game reply sets bEntered. In the lobby it
		// only pauses 0.1 s.
		if(GlobalData.myTransferData != null) {
			while(this.bEntered == false) {
				yield return new WaitForSeconds(0.5f);
			}
		} else {
			this.bEntered = false;
			yield return new WaitForSeconds(0.1f);
		}

		this.uiCamera.camera.enabled = false;

		// Endless poll loop that also runs in the lobby with currentRoom null. A request goes out
		// only when nextChatTime has passed and none is in flight, and the 0.5 s yield makes polls
		// at least 0.5 s apart.
		while(true) {
			if(this.nextChatTime < Time.time && this.bChatRequesting == false) {
				this.bChatRequesting = true;
				this.nextChatTime = Time.time + 0.35f;
				GlobalData.dataProtocol.NavigateNode(this.currentRoom, this.clubList.SvClubRoomInfo.childFilter, this.lastChatId, new NetCommander.RecvFuncXML(Recv_sendReqChat), new NetCommander.ErrorFunc(Error_sendReqChat));
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Error_sendReqChat() {
		// After a failed poll, the next one may go out 0.35 s later.
		this.nextChatTime = Time.time + 0.35f;
		this.bChatRequesting = false;
	}



	public void AddDebugChat(string msg) {
		// Only writes when GlobalData.lineSet is above 0. Each call appends to debugText with a
		// separator from TwoDefaultString, so the text keeps growing.
		if(GlobalData.lineSet <= 0) {
			return;
		}

		this.debugText = this.debugText + TwoDefaultString.data[13] + msg;
		this.debugLabel.text = this.debugText;
	}

	private List<string> GetupClubMsg(string srcMsg) {
		// Splits at every separator, so the result always has at least one element. Writing S for
		// the separator, "aSbSc" gives [a, b, c], a trailing S adds an empty last element, and an
		// empty string gives [""].
		List<string> result = new List<string>();
		string rest = srcMsg;

		while(true) {
			string head = this.SplashClubMsg(rest, out rest);
			result.Add(head);
			if(rest == null) {
				break;
			}
			
		}

		return result;
	}

	private string SplashClubMsg(string msg, out string nextMsg) {
		// Returns the text before the first separator and hands back the rest after it.
		// Substring(index + 1) skips exactly one character, so the separator is treated as one
		// character long. With no separator, the whole text is returned and the rest is null,
		// which ends GetupClubMsg's loop.
		int index = msg.IndexOf(BaseDefaultString.data[748]);
		if(index < 0) {
			nextMsg = null;
			return msg;
		}

		string head = msg.Remove(index);
		nextMsg = msg.Substring(index + 1);

		return head;
	}

	public string ConvDuntPassword(string text) {
		// Null stays null. Forbidden characters become '?', for example "a<b" becomes "a?b", and
		// then every occurrence of TwoDefaultString.data[2] becomes
		// GlobalData.PANGYA_SP_NEWLINE_CODE.
		if(text == null) {
			return null;
		}

		string result = text;

		for(int i = 0; i < forbiddenChars.Length; ++i) {
			if(result.IndexOf(forbiddenChars[i]) >= 0) {
				result = result.Replace(forbiddenChars[i], '?');
			}
		}

		if(result.IndexOf(TwoDefaultString.data[2]) >= 0) {
			result = result.Replace(TwoDefaultString.data[2], GlobalData.PANGYA_SP_NEWLINE_CODE);
		}

		return result;
	}

	private void SendInputChat() {
		string text = chatInput.text;
		// Empty input is ignored. A bad word shows a message and leaves the input as typed.
		if(text.Length == 0) {
			return;
		}

		if(GlobalData.IsBadWord(text) == true) {
			shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ILLEGAL_STRING), 0.35f);
			return;
		}

		char[] ch = text.ToCharArray();
		// The loop stops one character early so that ch[i + 1] stays in range. Any '/' followed by
		// 'b' drops the whole message, so "hi/bye" is never sent.
		for(int i = 0; i < ch.Length - 1; i++) {
			if(ch[i] == '/' && ch[i + 1] == 'b') {	// 입력된 string 값에 "/b"가 있으면 패스
				chatInput.text = string.Empty;
				chatInput.label.text = string.Empty;
				return;
			}
		}

		// Same sanitising as ConvDuntPassword, except that TwoDefaultString.data[2] becomes "\r\n"
		// here.
		for(int i = 0; i < forbiddenChars.Length; ++i) {
			if(text.IndexOf(forbiddenChars[i]) >= 0) {
				text = text.Replace(forbiddenChars[i], '?');
			}
		}

		if(text.IndexOf(TwoDefaultString.data[2]) >= 0) {
			text = text.Replace(TwoDefaultString.data[2], "\r\n");
		}

		GlobalData.dataProtocol.RebuildTreeNode(GlobalData.myAccountInfo.nameEnabled, text, currentRoom, this.clubList.SvClubRoomInfo.childFilter, new NetCommander.RecvFuncXML(Recv_sendAddChat), new NetCommander.ErrorFunc(Error_sendAddChat));
		// The input is cleared as soon as the request is sent, without waiting for the reply.
		chatInput.text = string.Empty;
		chatInput.label.text = string.Empty;
	}

	private void Recv_sendAddChat(string xmlData) {
		// Ignores the reply contents. When no poll is in flight, setting nextChatTime to 0.35, a
		// time already passed, makes the next loop pass poll right away so the sent line shows up
		// sooner.
		if(this.bChatRequesting == false) {
			this.nextChatTime = 0.35f;
		}
	}

	private void Error_sendAddChat() {
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEND_CHAT_ERROR), 0.45f);
	}


	private void JoinGameRoom(ClubRoom room) {
		// Closed rooms ask for a password first; open rooms join with a null password.
		if(room.isCloseRoom == true) {
			OpenClubPasswordPopup(room);
		} else {
			JoinGameRoom(room, null);
		}
	}

	private void JoinGameRoom(ClubRoom room, string password) {
		this.netLoading.Net_LoadingON_White();
		// roomId is taken from the list entry before the reply, and the reply may replace it.
		this.roomId = room.idPosition;

		GlobalData.dataProtocol.CopyConfig(this.roomId, GlobalData.myAccountInfo.nameEnabled, GlobalData.myAccountInfo.childFilter, password, new NetCommander.RecvFuncXML(Recv_sendJoinGameRoom), new NetCommander.ErrorFunc(Error_sendJoinGameRoom));
	}

	private void JoinGameRoomQuick() {
		// The server picks the room, so roomId comes only from the reply.
		this.netLoading.Net_LoadingON_White();
		GlobalData.dataProtocol.ProcessDialog(GlobalData.myAccountInfo.nameEnabled, GlobalData.myAccountInfo.childFilter, new NetCommander.RecvFuncXML(Recv_sendJoinGameRoom), new NetCommander.ErrorFunc(Error_sendJoinGameRoom));
	}

	private void JoinGameRoom_Invite(string room, string invite) {
		this.netLoading.Net_LoadingON_White();
		this.roomId = room;

		// The invite text goes with the request and the password is null.
		GlobalData.dataProtocol.UpdateOutline(this.roomId, GlobalData.myAccountInfo.nameEnabled, GlobalData.myAccountInfo.childFilter, null, invite, new NetCommander.RecvFuncXML(Recv_sendJoinGameRoom), new NetCommander.ErrorFunc(Error_sendJoinGameRoom));
	}


	public void Recv_sendJoinGameRoom(string xmlData) {
		// The loading overlay is turned off first so every return path clears it. A null or
		// unparsable reply returns without a message.
		this.netLoading.Net_LoadingOFF();

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;

		int resultInt = int.Parse(resultStr);
		int failReasonInt = int.Parse(failReasonStr);

		string popupErrMsg = null;

		// A server error message, when present, is shown even when the join succeeds.
		XmlNode nodeErrMsg = root.SelectSingleNode(TwoDefaultString.data[6]);
		if(nodeErrMsg != null) {
			popupErrMsg = nodeErrMsg.InnerText;
		}

		/******************************************/
		// 클럽 참여 성공
		/******************************************/
		if(resultInt == 1) {
			// On success the room id and filter come from the reply. The filter is set to null
			// when absent so the previous room's value is not reused, and then SetClubEntry
			// switches to the room.
			XmlNode roomNode = root.SelectSingleNode(TwoDefaultString.data[55]);
			if(roomNode != null) {
				this.roomId = roomNode.InnerText;
			}
			XmlNode filterNode = root.SelectSingleNode(TwoDefaultString.data[58]);
			if(filterNode != null) {
				this.clubList.SvClubRoomInfo.childFilter = filterNode.InnerText;
			} else {
				this.clubList.SvClubRoomInfo.childFilter = null;
			}

			SetClubEntry(roomId);
		}
		/******************************************/
		// 클럽 참여 실패
		/******************************************/
		else {
			// Without a server message, the text is the join-result text, ':', the reason number
			// and TwoDefaultString.data[59]; reason 3, for example, puts 3 after the colon. The
			// popup offers retry and goes back to the lobby.
			if(popupErrMsg == null) {
				popupErrMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_JOIN_RESULT) +
					":" +
					failReasonInt +
					TwoDefaultString.data[59];
			}
		}

		if(popupErrMsg != null) {
			this.shortTimeMsg.OpenShortTimePopup(popupErrMsg, null, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_REPEAT_BTN), null, null);
			this.shortTimeMsg.SetPopupBack(ShortTimeMessage.eMSGBACK.GOTO_LOBBY);
			this.shortTimeMsg.ShowBlackMask();
		}
	}

	public void Error_sendJoinGameRoom() {
		this.netLoading.Net_LoadingOFF();
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_RECV_JOIN_ERROR), 0.45f);
	}


	private void ReadyGameRoom(bool bReady) {
		// Sends 12 for ready and 11 for not ready. No overlay is shown here, though the reply and
		// error handlers turn it off.
		int ready = 11;
		if(bReady) {
			ready = 12;
		}

		GlobalData.dataProtocol.ViewStub(this.roomId, ready, new NetCommander.RecvFuncXML(Recv_sendReadyGameRoom), new NetCommander.ErrorFunc(Error_sendReadyGameRoom));
	}

	public void Recv_sendReadyGameRoom(string xmlData) {
		this.netLoading.Net_LoadingOFF();

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;

		int resultInt = int.Parse(resultStr);
		int.Parse(failReasonStr);

		// Success re-reads the room so the ready icons and seats update.
		if(resultInt == 1) {
			this.clubList.UpdateRoomInfo(this.roomId);
		}
	}

	public void Error_sendReadyGameRoom() {
		this.netLoading.Net_LoadingOFF();
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_REQ_JOIN_ERROR), 0.45f);
	}

	private void ExitGameRoom() {
		// Does nothing in the lobby. While avatars load, a call is dropped and counted, and the
		// eleventh consecutive call sends anyway; a dropped call is not retried, so the user has
		// to press again.
		if(this.currentRoom == null) {
			return;
		}

		if(this.bAvataLoading && this.exitRetry < 10) {
			this.exitRetry++;
			return;
		}
		this.exitRetry = 0;

		this.bExiting = false;
		this.netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_EXIT_ROOM));

		GlobalData.dataProtocol.QuoteActivity(this.currentRoom, new NetCommander.RecvFuncXML(Recv_sendExitGameRoom), new NetCommander.ErrorFunc(Error_sendExitGameRoom));
	}

	public void Recv_sendExitGameRoom(string xmlData) {
		this.netLoading.Net_LoadingOFF();
		this.bExiting = false;

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;

		int resultInt = int.Parse(resultStr);
		int.Parse(failReasonStr);

		// Only a successful reply returns to the lobby through SetClubEntry(null); otherwise the
		// player stays in the room.
		if(resultInt == 1) {
			SetClubEntry(null);
		}
	}

	public void Error_sendExitGameRoom() {
		this.netLoading.Net_LoadingOFF();
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_RECV_EXIT_ERROR), 0.45f);
	}


	private void SendStartGame() {
		// Does nothing outside a room. The room's song code bae is used when set, otherwise a
		// random song; the stage is always random. The request is addressed by the room's
		// RoomCode.
		if(this.currentRoom == null) {
			return;
		}

		this.netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_WAITING_MEMBERS));

		string song = null;
		if(this.clubList.SvClubRoomInfo.bae == null || this.clubList.SvClubRoomInfo.bae == string.Empty) {
			song = GetRandomSong();
		} else {
			song = this.clubList.SvClubRoomInfo.bae;
		}

		string stage = GetRandomStage();

		GlobalData.dataProtocol.RebuildTreeNode(this.clubList.SvClubRoomInfo.RoomCode, song, stage, new NetCommander.RecvFuncXML(Recv_sendStartGameRoom), new NetCommander.ErrorFunc(Error_sendStartGameRoom));
	}

	private void SendEndGame(string roomid) {
		// bReturnGame is cleared first so the end-game request goes out once. Its reply shares
		// Recv_sendStartGameRoom, which also sets bEntered for the chat coroutine.
		this.bReturnGame = false;
		this.netLoading.Net_LoadingON_White();

		GlobalData.dataProtocol.QuoteEmulator(roomid, new NetCommander.RecvFuncXML(Recv_sendStartGameRoom), new NetCommander.ErrorFunc(Error_sendStartGameRoom));
	}


	/// <summary>
	/// Shared reply for start and end-game requests. bEntered is set whatever the result, including
	/// a parse failure with valid XML or a null reply, so the chat loop waiting on it always goes
	/// on. A malformed reply returns early and leaves it unset.
	/// </summary>
	public void Recv_sendStartGameRoom(string xmlData) {
		this.netLoading.Net_LoadingOFF();

		if(xmlData == null) {
			this.bEntered = true;
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;

		int resultInt = int.Parse(resultStr);
		int.Parse(failReasonStr);

		if(resultInt == 1) {
			// Success refreshes the room and takes the chat id from the reply, so polling
			// continues from the point the server gives.
			this.clubList.UpdateRoomInfo(this.roomId);

			XmlNode sid = root.SelectSingleNode(TwoDefaultString.data[77]);
			if(sid != null) {
				this.lastChatId = sid.InnerText;
			}
		}

		this.bEntered = true;
	}

	public void Error_sendStartGameRoom() {
		// bEntered is also set on a network error, so the chat coroutine stops waiting.
		this.bEntered = true;
		this.netLoading.Net_LoadingOFF();
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_RECV_READY_ERROR), 0.45f);
	}

	public void OpenSelectMusic() {
		StartCoroutine(CoProc_OpenSelectMusic());
	}

	private IEnumerator CoProc_OpenSelectMusic() {
		// Shows the loading overlay, then waits 0.1 s so it can appear before the music selector
		// opens.
		LoadingUI loading = GameObject.Find("LoadingUI").GetComponent<LoadingUI>();
		loading.ActiveLoadingTimer(0.0f, 0.5f);

		yield return new WaitForSeconds(0.1f);

		OpenSelectMusicTime();
	}

	private void OpenSelectMusicTime() {
		// Copies the local account's id, name and related fields into its alternate fields.
		// mainTexture becomes the first portrait texture, or the default portrait texture when
		// there is none.
		GlobalData.myAccountInfo.atl = GlobalData.myAccountInfo.idPosition;
		GlobalData.myAccountInfo.rootHandler = GlobalData.myAccountInfo.nameEnabled;
		GlobalData.myAccountInfo.namesCache = GlobalData.myAccountInfo.queryInstance;
		GlobalData.myAccountInfo.outputEnabled = GlobalData.myAccountInfo.nextContainer.ToString();
		if(GlobalData.myAccountInfo.textureList.Count > 0) {
			GlobalData.myAccountInfo.mainTexture = GlobalData.myAccountInfo.textureList[0];
		} else {
			GlobalData.myAccountInfo.mainTexture = portraitMgr.defaultMat.mainTexture;
		}

		// selectMusicRoot is set only by Close_SelectMusic, so until the first close each open
		// loads the SelectMusic scene again. Either way the club UI and the create popup are
		// hidden.
		if(selectMusicRoot != null) {
			Active_SelectMusic(true);
			selectMusicPanel.GetComponent<SelectMusic>().ShowClub_SelectMusic();
		} else {
			Application.LoadLevelAdditive("SelectMusic");
		}

		ActiveCamera(false);
		createRoomPopup.SetActiveRecursively(false);
	}

	public void Return_SelectMusic() {
		// A chosen song is stored as the parent code, but only MODIFYROOM shows it on the room and
		// passes it to the modify popup. ActiveCamera(true) then also reopens the popup that
		// selectMusicType names.
		if(musicInfo.themeName != null) {
			GlobalData.parentPropStore = musicInfo.displayOrder;
			if(selectMusicType == SELECTMUSIC_TYPE.MODIFYROOM) {
				SetClubMusic(GlobalData.parentPropStore);
				clubModifyRoom.ChangeMusic();
			}
		}

		Close_SelectMusic();
		ActiveCamera(true);
	}

	public void Close_SelectMusic() {
		// The selector objects are looked up on the first close and cached, so later opens only
		// reactivate them.
		if(selectMusicRoot == null) {
			selectMusicRoot = GameObject.Find("SelectMusicRoot");
			selectMusicCamera = GameObject.Find("SelectMusicCamera");
			selectMusicBg = GameObject.Find("SelectMusicBackground");
			selectMusicPanel = GameObject.Find("SelectMusic");
			selectMusicTop = GameObject.Find("SelectMusicTop");
			selectMusicBottom = GameObject.Find("SelectMusicBottom");
		}

		Active_SelectMusic(false);
	}

	private void Active_SelectMusic(bool bActive) {
		// Does nothing until Close_SelectMusic has found the selector objects.
		if(selectMusicRoot == null) {
			return;
		}

		selectMusicRoot.SetActiveRecursively(bActive);
		selectMusicCamera.SetActiveRecursively(bActive);
		selectMusicBg.SetActiveRecursively(bActive);
		selectMusicPanel.SetActiveRecursively(bActive);
		selectMusicTop.SetActiveRecursively(bActive);
		selectMusicBottom.SetActiveRecursively(bActive);
		selectMusic.SetCategoryBtn();
	}

	public void Remove_SelectMusic() {
		// DestroyImmediate removes the objects at once. The fields still hold the destroyed
		// objects, which Unity's == treats as null, so the null checks elsewhere see them as gone.
		if(selectMusicRoot == null) {
			return;
		}

		selectMusicPanel.GetComponent<SelectMusic>().ReleaseAssets();
		UnityEngine.Object.DestroyImmediate(selectMusicRoot);
		UnityEngine.Object.DestroyImmediate(selectMusicCamera);
		UnityEngine.Object.DestroyImmediate(selectMusicBg);
		UnityEngine.Object.DestroyImmediate(selectMusicPanel);
		UnityEngine.Object.DestroyImmediate(selectMusicTop);
		UnityEngine.Object.DestroyImmediate(selectMusicBottom);
	}

	public void PlayStart() {
		// Fills in a random song and stage when none are set, then lists every seated member found
		// in AccountBook, in seat order, as the game's ranking list.
		controlPanel.SetActiveRecursively(false);
		GlobalData.EpisodeHightRankingList.Clear();

		if(GlobalData.parentPropStore == null || GlobalData.parentPropStore == string.Empty) {
			SetClubMusic(GetRandomSong());
		}

		if(GlobalData.dataInstance == null || GlobalData.dataInstance == string.Empty) {
			GlobalData.dataInstance = GetRandomStage();
		}

		UserAccountData me = null;
		UserAccountData other = null;
		for(int i = 0; i < clubList.SvClubRoomInfo.PlayerNM.Length; i++) {
			string uid = clubList.SvClubRoomInfo.PlayerNM[i];
			if(uid != null) {
				UserAccountData ua = null;
				clubList.AccountBook.TryGetValue(uid, out ua);
				if(ua != null) {
					// The local player is recognised by id, and the lowest seat that is not the
					// local player becomes the opponent stored in listAccountInfo.
					if(ua.idPosition == GlobalData.myAccountInfo.idPosition) {
						me = ua;
					} else if(other == null) {
						other = ua;
					}
					GlobalData.EpisodeHightRankingList.Add(ua);
				}
			}
		}

		GlobalData.listAccountInfo = other;
		GlobalData.myAccountInfo.atl = GlobalData.listAccountInfo.idPosition;
		GlobalData.myAccountInfo.rootHandler = GlobalData.listAccountInfo.nameEnabled;
		GlobalData.myAccountInfo.outputEnabled = GlobalData.listAccountInfo.nextContainer.ToString();
		// Storing the room id and filter as transfer data lets Start see the return from the game
		// and re-enter this room with bReturnGame set.
		GlobalData.myTransferData = roomId;
		GlobalData.myTransferCode = clubList.SvClubRoomInfo.childFilter;

		if(clubList.SvClubRoomInfo.SetGameMode == (int)GameMode.SYNCHRO) {
			GlobalData.ain = (int)GameMode.SYNCHRO;
		} else {
			GlobalData.ain = (int)GameMode.NORMAL;
		}

		if(loadingUI != null) {
			loadingUI.ActiveLoadingTimer(0.0f, 0.5f);
		}

		soundMgr.Play("popup_open");
		OpenGamePlay();
	}

	private void OpenGamePlay() {
		StartCoroutine(LoadLevelGamePlay());
	}

	private void UpdateStartCounter() {
		// At most one tick per call, once the 1 s deadline passes. From 4 with the deadline set to
		// now, the first call shows "3" and plays count_3; then come 2 and 1 with their sounds,
		// and 0 shows "0" and plays count_start. Values above 3 blank the label.
		if(startCount > 0) {
			if(startCountTime <= Time.time) {
				startCount -= 1;
				startCountTime = Time.time + 1.0f;

				if(startCount <= 3) {
					startCountLabel.text = startCount.ToString();
					startCountLabel.transform.parent.animation.Play();
				} else {
					startCountLabel.text = string.Empty;
				}

				if(startCount > 0) {
					string[] sounds = new string[]{ "count_1", "count_2", "count_3" };
					int index = startCount - 1;
					if(index >= 0 && index < 3) {
						soundMgr.Play(sounds[index]);
					}
				} else {
					soundMgr.Play("count_start");
				}
			}
		}
	}

	private IEnumerator LoadLevelGamePlay() {
		bool bCanceled = false;

		startCount = 4;
		startCountTime = Time.time;
		startCounter.SetActiveRecursively(true);
		startCountLabel = startCounter.transform.FindChild("Label").GetComponent<UILabel>();
		UpdateStartCounter();

		string loadingText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_SOUND_LOADING);
		netLoading.Net_LoadingONText(loadingText);

		soundPath = string.Concat(GlobalData.downloadPath, musicInfo.soundPath);
		soundUrl = string.Concat(GlobalData.resourceSvrURI, musicInfo.soundPath);

		// The song is downloaded only when its file is missing locally. The countdown keeps
		// ticking every 0.1 s while the download runs.
		FileInfo file = new FileInfo(soundPath);
		if(file.Exists == false) {
			bDownloadDone = false;
			bDownloadFailed = false;
			StartCoroutine(CoProc_DownloadSound());

			while(true) {
				if(soundWWW != null) {
					// Progress runs from 0 to 1 and is shown as a whole percentage; 0.456 shows as
					// 45%.
					int progress = (int)(soundWWW.progress * 100.0f);
					netLoading.Net_LoadingSetText(string.Concat(loadingText, " (", progress.ToString(), "%)"));
					netLoading.loadingPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				}

				if(bDownloadDone) {
					break;
				}

				// A failed download leaves the room, shows a popup, hides the counter and skips
				// the scene load.
				if(bDownloadFailed) {
					ExitGameRoom();
					bCanceled = true;
					shortTimeMsg.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_SOUND_DOWNLOAD_FAIL), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_OK), null, null, null);
					startCounter.SetActiveRecursively(false);
					break;
				}

				yield return new WaitForSeconds(0.1f);
				UpdateStartCounter();
			}
		}

		netLoading.Net_LoadingOFF();

		if(bCanceled == false) {
			// If the download outlasted the countdown, startCount is already 0 and this wait is
			// skipped.
			while(startCount != 0) {
				yield return new WaitForSeconds(0.1f);
				UpdateStartCounter();
			}

			GameObject loadingObj = GameObject.Find("LoadingUI");
			if(loadingObj != null) {
				loadingUI = loadingObj.GetComponent<LoadingUI>();
				if(loadingUI != null) {
					loadingUI.ActiveLoadingTimer(0.0f, 0.5f);
				}
			}

			// Frees club assets, collects garbage, stops the background music and plays the start
			// voice, then waits 0.5 s and loads GamePlay asynchronously.
			ReleaseAsset();
			GlobalData.CPM.idPosition = null;
			GlobalData.CPM.CoercionExcuteGarbageCollect();
			GlobalMusicManager.StopAssetBGM();
			PBLogManager.Clear();
			GlobalMusicManager.Instance.OpenVoice(eVOICE.GAME_START, 1.0f);

			yield return new WaitForSeconds(0.5f);

			asyncLoad = Application.LoadLevelAsync("GamePlay");
			GlobalData.Log("LoadLevelAsync GamePlayScene");
			yield return asyncLoad;
		}
	}

	private IEnumerator CoProc_DownloadSound() {
		// url and path are copied into locals when the download starts.
		string url = soundUrl;
		string path = soundPath;

		soundWWW = new WWW(url);
		yield return soundWWW;

		// An error sets only the fail flag. Otherwise all bytes are written to the path, with
		// FileMode.Create replacing any existing file, before the done flag is set.
		if(soundWWW.error != null) {
			bDownloadFailed = true;
		} else if(soundWWW.isDone) {
			FileStream stream = new FileStream(path, FileMode.Create);
			stream.Seek(0, SeekOrigin.Begin);
			stream.Write(soundWWW.bytes, 0, soundWWW.bytes.Length);
			stream.Close();
			bDownloadDone = true;
		}

		// Disposing and nulling the request ends the progress display in LoadLevelGamePlay.
		soundWWW.Dispose();
		soundWWW = null;
	}

	private MusicLoadManager.MusicInfo GetMusicInfo(string code) {
		// Linear search by code. When nothing matches, a new MusicInfo with a null displayOrder is
		// returned, and the callers test that null.
		for(int i = 0; i < musicLoadMgr.mMusics.Count; i++) {
			if(musicLoadMgr.mMusics[i].displayOrder == code) {
				return musicLoadMgr.mMusics[i];
			}
		}

		return new MusicLoadManager.MusicInfo(){displayOrder = null};
	}

	private MusicLoadManager.MusicInfo GetMusicName(string code, out string singer, out string music) {
		MusicLoadManager.MusicInfo info = GetMusicInfo(code);
		// singer and music stay null when the code is unknown, which SetClubMusic treats as random
		// music.
		if(info.displayOrder != null) {
			singer = info.compositerName;
			music = info.themeName;
			return info;
		}

		singer = null;
		music = null;
		return info;
	}

	public int GetMusicLevel(string code) {
		MusicLoadManager.MusicInfo info = GetMusicInfo(code);
		if(info.displayOrder != null) {
			// Returns 0 when the code is unknown.
			return info.levelNum;
		}

		return 0;
	}

	public string FindMusicLevel(string code, int playLevel) {
		MusicLoadManager.MusicInfo info = GetMusicInfo(code);
		// Finds another entry of the same song, matched on theme and composer, at playLevel and
		// returns its code. For example, the code of a level 2 entry with playLevel 4 gives the
		// code of that song's level 4 entry; null when there is none.
		if(info.displayOrder != null) {
			for(int i = 0; i < musicLoadMgr.mMusics.Count; i++) {
				MusicLoadManager.MusicInfo item = musicLoadMgr.mMusics[i];
				if(item.levelNum == playLevel && item.themeName == info.themeName && item.compositerName == info.compositerName) {
					return item.displayOrder;
				}
			}
		}

		return null;
	}

	private string GetRandomSong() {
		// Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count -
		// 1.
		int index = UnityEngine.Random.Range(0, musicLoadMgr.mMusics.Count);
		return musicLoadMgr.mMusics[index].displayOrder;
	}

	public void SetClubMusic(string code) {
		// A known code fills the labels and copies the song's fields into GlobalData. A null or
		// unknown code shows "Random Music" and leaves those GlobalData fields unchanged.
		clubMusicCode = code;

		string singer, music;
		musicInfo = GetMusicName(code, out singer, out music);
		if(music != null) {
			singerLabel.text = string.Concat("Singer : ", singer);
			musicLabel.text = string.Concat("Music : ", music);
			singerLabel.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
			musicLabel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			GlobalData.parentPropStore = musicInfo.displayOrder;
			GlobalData.windowHeader = musicInfo.musicIndex;
			GlobalData.ahf = musicInfo.eea;
			GlobalData.currentAddress = musicInfo.themeName;
			GlobalData.ahg = musicInfo.eed;
			GlobalData.ahh = musicInfo.eef;
			GlobalData.ahi = musicInfo.eeg;
			GlobalData.ahj = musicInfo.eei;
			GlobalData.idHandle = musicInfo.childFilter;
			GlobalData.ahk = musicInfo.levelNum;
			GlobalData.ahl = musicInfo.eee;
			GlobalData.ahn = musicInfo.pathInstance;
			GlobalData.aho = musicInfo.reasonMap;

			// Levels 1 to 4 get their own sprite, and 0 and 5 both show the random sprite; any
			// other value keeps the previous sprite.
			switch(musicInfo.levelNum) {
			case 1:
				levelSprite.spriteName = "Level_Easy";
				break;
			case 2:
				levelSprite.spriteName = "Level_Normal";
				break;
			case 3:
				levelSprite.spriteName = "Level_Hard";
				break;
			case 4:
				levelSprite.spriteName = "Level_Expert";
				break;
			case 0:
				levelSprite.spriteName = "Level_Random";
				break;
			case 5:
				levelSprite.spriteName = "Level_Random";
				break;
			}
			gsImage.Resize(levelSprite, 1.0f);
		} else {
			singerLabel.text = string.Empty;
			musicLabel.text = "Random Music";
			musicLabel.transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
			levelSprite.spriteName = "Level_Random";
			gsImage.Resize(levelSprite, 1.0f);
		}
	}

	public void SetClubTitle(string title) {
		titleLabel.text = title;
	}

	private void OpenClubPasswordPopup(ClubRoom clubRoom) {
		selectedRoom = clubRoom;
		shortTimeMsg.InActivePopupBox();
		shortTimeMsg.ActiveCam(true);

		// Built once and reused; the input is cleared on every open.
		if(passwordPopup == null) {
			UILabel resource;
			passwordPopup = shortTimeMsg.Add_ShortTimePrefab("ClubPasswordPopup", base.gameObject, "BtnProc_ClubPasswordPopup", out resource);
			passwordInput = passwordPopup.transform.FindChild("Input").GetComponent<UIInput>();
			passwordPopup.transform.FindChild("Title").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_PASSWORD_TITLE);
			passwordPopup.transform.FindChild("BtnOk/Label").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_OK);
			passwordPopup.transform.FindChild("BtnCancel/Label").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_CANCEL);
		}

		passwordInput.text = string.Empty;
		passwordPopup.SetActiveRecursively(true);
		passwordPopup.GetComponent<Animation>().Play();
		soundMgr.Play("popup_open");
	}

	private void BtnProc_ClubPasswordPopup(GameObject obj) {
		shortTimeMsg.Close_Popup();

		if(obj.name.IndexOf(TwoDefaultString.data[38]) >= 0) {
			// OK with text stores the raw password in the public field and joins with the
			// sanitised copy. Empty text or any other button just closes the popup.
			if(passwordInput.text.Length > 0) {
				password = passwordInput.text;
				JoinGameRoom(selectedRoom, ConvDuntPassword(password));
			}
		}
	}

	public void ShowUserInfoBox(UserAccountData ua) {
		userInfoCard.OpenPopup(shortTimeMsg, ua, base.gameObject);
		portraitMgr.SetPortrait(ua.idPosition, userInfoCard.portrait.gameObject, string.Concat(TwoDefaultString.data[36], ua.atj));

		// The kick button shows only when the local player is the host in seat 0 and is viewing
		// someone else.
		if(clubList.SvClubRoomInfo.PlayerNM[0] == GlobalData.myAccountInfo.idPosition && ua.idPosition != GlobalData.myAccountInfo.idPosition) {
			userInfoCard.BtnKickEnabled(true);
		} else {
			userInfoCard.BtnKickEnabled(false);
		}
	}

	private void BtnProc_UserInfoCard(GameObject obj) {
		// The popup closes on every click. The kick-named button opens a confirmation whose OK and
		// cancel come back here: OK kicks through clubModifyRoom, and cancel reopens the card for
		// the same account.
		shortTimeMsg.Close_Popup();

		string name = obj.name;
		if(name == TextDesc.ButtonTextId.CLUBPLAY_USER_INFO_CLOSE.ToString()) {
			shortTimeMsg.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_KICK_QUESTION, userInfoCard.account.nameEnabled), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_OK), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_CANCEL), base.gameObject, UIShortTime.eUI.JUST_MESSAGE.ToString());
			shortTimeMsg.SetPopupBack(ShortTimeMessage.eMSGBACK.GOTO_CLUB_MENU);
			shortTimeMsg.ShowBlackMask();
		} else if(name == "Button_Ok") {
			clubModifyRoom.KickUser(userInfoCard.account.idPosition);
		} else if(name == "Button_Cancel") {
			userInfoCard.OpenPopup(shortTimeMsg, userInfoCard.account, base.gameObject);
		} else if(name == TextDesc.ButtonTextId.CLUBPLAY_USER_INFO_REQ_MIDDLE.ToString()) {
			SendRegistFavorite(userInfoCard.account.idPosition);
		} else if(name == TextDesc.ButtonTextId.CLUBPLAY_USER_INFO_KICK.ToString()) {
			SendRequestFriend(userInfoCard.account.idPosition);
		} else {
			soundMgr.Play("start_move");
		}
	}

	private void BtnProc_UserTopBox(GameObject obj) {
		AttachClubMenu menu = obj.GetComponent<AttachClubMenu>();
		// The menu's target is an avatar named after its uid, which is used as the AccountBook
		// key. Nothing opens when the account is not found.
		string uid = menu.target.name;
		UserAccountData ua = null;
		clubList.AccountBook.TryGetValue(uid, out ua);
		if(ua != null) {
			ShowUserInfoBox(ua);
		}
	}

	private void SendRegistFavorite(string uid) {
		// The uid is kept in targetUid because the reply handler adds it to GlobalData.ajs on
		// success.
		targetUid = uid;
		netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_WAITING_MEMBERS));
		GlobalData.dataProtocol.ViewStub(uid, "favorite", new NetCommander.RecvFuncXML(Recv_sendUpdFavoriteState), new NetCommander.ErrorFunc(Error_sendUpdFavoriteState));
	}

	private void Recv_sendUpdFavoriteState(string xmlData) {
		netLoading.Net_LoadingOFF();

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;

		int resultInt = int.Parse(resultStr);
		int.Parse(failReasonStr);

		if(resultInt == 1) {
			shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SUCCESS_FAVORITE), 0.35f);
			GlobalData.ajs.Add(targetUid);
			GlobalData.SaveSongColorList();
			shortTimeMsg.SetMessageBack(ShortTimeMessage.eMSGBACK.GOTO_CLUB_MENU);
			MessageNetworkManager.DelCode(1);
		} else {
			// On failure the server's message is preferred, with the stock failure text as a
			// fallback.
			XmlNode nodeErrMsg = root.SelectSingleNode(TwoDefaultString.data[6]);
			if(nodeErrMsg != null) {
				shortTimeMsg.SetMessage(nodeErrMsg.InnerText, 0.45f);
			} else {
				shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FAIL_FAVORITE), 0.45f);
			}
			shortTimeMsg.SetMessageBack(ShortTimeMessage.eMSGBACK.GOTO_CLUB_MENU);
		}
	}

	private void Error_sendUpdFavoriteState() {
		netLoading.Net_LoadingOFF();
		shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FAIL_FAVORITE), 0.45f);
	}

	private void SendRequestFriend(string uid) {
		targetUid = uid;
		netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_WAITING_MEMBERS));
		GlobalData.dataProtocol.sendUpFriendState(uid, new NetCommander.RecvFuncXML(Recv_sendUpFriendState), new NetCommander.ErrorFunc(Error_sendUpFriendState));
	}

	private void Recv_sendUpFriendState(string xmlData) {
		netLoading.Net_LoadingOFF();

		// Unlike most handlers here, a null or unparsable reply shows a network error popup.
		if(xmlData == null) {
			shortTimeMsg.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR));
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			shortTimeMsg.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR), xmlData);
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		GlobalData.Log("result : " + resultNode.InnerText);
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;
		GlobalData.Log("reason : " + failReasonStr);

		int resultInt = int.Parse(resultStr);
		int.Parse(failReasonStr);

		if(resultInt == 1) {
			// On success the card's account is added to GlobalData.worldList, and a friend entry
			// built from its childLock and nextQuery fields is added to GlobalData.friendList.
			UserAccountData ua = userInfoCard.account;
			ua.nextQuery = DeckData._friend;
			GlobalData.worldList.Add(ua);

			SFriendData friend = default(SFriendData);
			friend.idPosition = ua.childLock;
			friend.nameEnabled = ua.nextQuery;
			GlobalData.friendList.Add(friend);

			shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SUCCESS_FRIEND_REQUEST, userInfoCard.account.nameEnabled), 0.35f);
			shortTimeMsg.SetMessageBack(ShortTimeMessage.eMSGBACK.GOTO_CLUB_MENU);
		}
	}

	private void Error_sendUpFriendState() {
		netLoading.Net_LoadingOFF();
		shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FAIL_FRIEND_REQUEST), 0.45f);
	}

	private void ClearPortrait() {
	}

	private void OpenInvite() {
		this.netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_WAITING_MEMBERS));

		// The overlay shows first. A cached waiting-user reply is used once while still fresh;
		// otherwise the list is requested from the server.
		if(Time.time < this.waitingUsersTime) {
			if(this.cachedWaitingUsers != null) {
				string cached = this.cachedWaitingUsers;
				this.cachedWaitingUsers = null;
				Recv_sendReqClubWaitingUsers(cached);
				return;
			}
		}

		GlobalData.dataProtocol.CloseRegistry(new NetCommander.RecvFuncXML(Recv_sendReqClubWaitingUsers), new NetCommander.ErrorFunc(Error_sendReqClubWaitingUsers));
	}

	private void OpenInviteSurfing() {
		ClearPortrait();

		soundMgr.Play("popup_open");

		// The first call loads the surfing scene and returns; later calls find it and reuse the
		// SurfingBox.
		if(this.surfingBox == null) {
			GameObject surfingObj = GameObject.Find("InviteSurfingScene");

			if(surfingObj == null) {
				GlobalData.myAccountInfo.atl = null;
				Application.LoadLevelAdditive("InviteSurfingScene");
				GlobalData.Log("LoadLevelAdditive InviteSurfingScene");
				return;
			}

			surfingBox = surfingObj.GetComponent<SurfingBox>();
		}

		surfingBox.SetClubInviteSelect();
	}

	public void InviteSurfing(string uid, string nick, string sex, string portrait) {
		// The uid and nick are kept for the confirmation popup and its handler.
		this.inviteUid = uid;
		this.inviteNick = nick;

		this.shortTimeMsg.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_CLUB_INVITE_QUESTION, nick), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_OK), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_CANCEL), base.gameObject, "BtnProc_InviteSurfing");
		this.shortTimeMsg.SetPopupBack(ShortTimeMessage.eMSGBACK.INVITE_POPUP);
	}

	private void BtnProc_InviteSurfing(GameObject obj) {
		this.shortTimeMsg.Close_Popup();

		/* 승낙 */
		if(obj.name.IndexOf(TwoDefaultString.data[38]) >= 0) {
			// OK hides the surfing box's camera and sends the invite; cancel only closes the
			// popup.
			this.surfingBox.ActiveCamera(false);
			SendInviteUser(this.inviteUid);
		}
	}

	
	private void Error_sendReqClubWaitingUsers() {
		this.netLoading.Net_LoadingOFF();
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INVITE_ERROR), 0.45f);
	}

	private void SendInviteUser(string touid) {
		UserAccountData me = GlobalData.myAccountInfo;
		this.netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLUBPLAY_WAITING_MEMBERS));

		// Invites into currentRoom, sending the local player's name, filter and atj field.
		GlobalData.dataProtocol.ProcessDialog(this.currentRoom, touid, me.nameEnabled, me.childFilter, me.atj, new NetCommander.RecvFuncXML(Recv_sendInviteClubUser), new NetCommander.ErrorFunc(Error_sendInviteClubUser));
	}

	private void Recv_sendInviteClubUser(string xmlData) {
		this.netLoading.Net_LoadingOFF();

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		string resultStr = resultNode.InnerText;
		XmlNode reasonNode = root.SelectSingleNode(TwoDefaultString.data[3]);
		string failReasonStr = reasonNode.InnerText;

		int resultInt = int.Parse(resultStr);
		int.Parse(failReasonStr);

		/******************************************/
		// 초대 성공
		/******************************************/
		if(resultInt == 1) {
			// Success and failure both return to the club menu after their message.
			this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_CLUB_INVITE, this.inviteNick), 0.35f);
		}
		/******************************************/
		// 초대 실패
		/******************************************/
		else {
			this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FAIL_CLUB_INVITE, this.inviteNick), 0.45f);
		}

		this.shortTimeMsg.SetMessageBack(ShortTimeMessage.eMSGBACK.GOTO_CLUB_MENU);
	}

	private void Error_sendInviteClubUser() {
		this.netLoading.Net_LoadingOFF();
		this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FAIL_CLUB_INVITE), 0.45f);
	}

	private void OpenInvitePopup(List<string> list) {
		// An invite arriving while in a room, or while a popup is already open, is dropped rather
		// than queued. The list must have at least six parts.
		if(this.currentRoom != null || this.shortTimeMsg.isPopup2() == true) {
			return;
		}

		this.inviteData = list;

		string uid = list[1];
		string nick = list[2];
		string sex = list[3];
		string port = list[4];
		string room = list[5];


		this.shortTimeMsg.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_CLUB_INVITE_QUESTION, nick), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_OK), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_CANCEL), base.gameObject, "BtnProc_InvitePopup");
		this.shortTimeMsg.ActivePortrait(this.shortTimeMsg.popup.root.transform, 0.7f, 0.2f, uid, TwoDefaultString.data[36] + port);
		this.shortTimeMsg.popup.infoLabel.transform.localPosition = new Vector3(0.75f, 0.05f, -6.0f);
		this.shortTimeMsg.popup.infoLabel.lineWidth = 190;
		this.shortTimeMsg.SetPopupBack(ShortTimeMessage.eMSGBACK.INVITE_POPUP);
		this.shortTimeMsg.ShowBlackMask();
	}

	private void BtnProc_InvitePopup(GameObject obj) {
		this.shortTimeMsg.Close_Popup();
		/* 승낙 */
		if(obj.name.IndexOf(TwoDefaultString.data[38]) >= 0) {
			// Joins the invited room, passing the optional seventh part as the invite text.
			List<string> list = this.inviteData;
			
			string uid = list[1];
			string nick = list[2];
			string sex = list[3];
			string port = list[4];
			string room = list[5];

			string text = null;
			if(list.Count > 6) {
				text = list[6];
			}

			this.JoinGameRoom_Invite(room, text);
		}
	}
}
