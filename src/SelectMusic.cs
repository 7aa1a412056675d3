/*
 * Drives the song selection screen as a Unity MonoBehaviour. The constructor and static
 * initializers prepare collections and read configured strings and numbers. Awake then finds scene
 * objects by name, adds any missing helper components, and on a first visit, while the account's
 * idPosition is empty, writes one of two preset profiles into GlobalData.myAccountInfo. Start,
 * which depends on the fields Awake filled, obtains the music list, builds categories and album
 * items, starts the album bundle load and sets up sound. Each frame, Update handles the back key,
 * download progress, a start countdown that ends in OpenGamePlay, and pending preview playback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SelectMusic : MonoBehaviour
{
		private float idPosition;
		private float nameEnabled;
		private float dataCount;
		private Vector3 basePosition;
		private Vector3 targetPosition;
		private Transform albumParent;
		private Transform albumGrid;
		private Transform albumCenter;
		public GameObject detailPanel;
		private GameObject mainPanel;
		private GameObject albumCamera;
		private GameObject childLock;
		private Texture defaultAlbumTexture;
		private UITexture previewTexture;
		private UITexture albumTexture;
		private UITexture backTexture;
		public GameObject nextQuery;
		private GameObject childFilter;
		/// <summary>
		/// Set in Start from musicLoadManager.mMusics.Count, after InsertRandomMusic may have added
		/// to that list.
		/// </summary>
		private int loadedMusicCount;
		private List<GameObject> albumItems;
		/// <summary>
		/// Steps of the start countdown in Update; once it reaches its limit, OpenGamePlay is
		/// called.
		/// </summary>
		private int startCount;
		private AudioSource effectSource;
		private MusicLoadManager musicLoadManager;
		private LoadAssetBundleData albumBundleLoader;
		private AssetBundle albumBundle;
		private Dictionary<string, Material> albumMaterials;
		private MusicItem selectedItem;
		private int selectedIndex;
		private AsyncOperation unloadOperation;
		private List<ReplayInfo> replayList;
		private SelectMusicNetworkManager networkManager;
		/// <summary>
		/// Deadline of the start countdown. Update skips the countdown while this equals a value
		/// read from SelectionStream.gpp(96318).
		/// </summary>
		private float startTime;
		private LoadingUI loadingUI;
		/// <summary>
		/// Key input is ignored until Time.time passes this. Start sets it, and each accepted key
		/// press pushes it forward again.
		/// </summary>
		private float inputBlockTime;
		private GameObject queryInstance;
		private UISlicedSprite progressSprite;
		/// <summary>
		/// When true, Update waits for GlobalMusicManager.sensor.clipReady and then starts
		/// playback.
		/// </summary>
		private bool playMusicPending;
		private GameObject lastColor;
		private GameObject lastWindow;
		private GameObject nextContainer;
		private GameObject pathInstance;
		private GameObject reasonMap;
		private UISprite titleSprite;
		private UISprite infoSprite;
		private UILabel titleLabel;
		private UILabel artistLabel;
		private UILabel infoLabel;
		private UILabel descLabel;
		private GameObject variableDisposed;
		private GameObject valuesMap;
		private GameObject rootHandler;
		private GameObject namesCache;
		private GameObject nextUri;
		private GameObject childVersion;
		private bool scrollLocked;
		private ShortTimeMessage messagePopup;
		private CategoryLogic categoryLogic;
		private Transform categoryRoot;
		private GameObject outputEnabled;
		private UILabel noticeLabel;
		private GameObject nameCount;
		private GameObject nextOutput;
		private GameObject captionCollection;
		/// <summary>
		/// While true, Update only refreshes the progress label and returns early.
		/// BtnProc_StopDownload clears it when it cancels.
		/// </summary>
		private bool isLoading;
		private bool isDownloading;
		/// <summary>
		/// Picks which message BtnProc_StopDownload shows when no download is running.
		/// </summary>
		private bool downloadFinished;
		/// <summary>
		/// Disposed and set to null when a running download is cancelled.
		/// </summary>
		private WWW downloadRequest;
		private string downloadPath;
		private GameObject queryCache;
		private NxSoundMgr soundMgr;
		/// <summary>
		/// Assigned in Start, so it is the same list object as musicLoadManager.mMusics, not a
		/// copy.
		/// </summary>
		private List<MusicLoadManager.MusicInfo> musicList;
		/// <summary>
		/// Created and filled in Start only when the account's atl equals its idPosition; otherwise
		/// it stays null.
		/// </summary>
		private List<MusicLoadManager.MusicInfo> holdMusicList;
		/// <summary>
		/// Created empty in Start in the same case as holdMusicList.
		/// </summary>
		public List<string> holdMusicKeys;
		public bool isLocked;
		private GameObject propStoreToken;
		private GameObject queryToken;
		private GameObject reasonInstance;
		private bool isGuestMode;
		public ClubPlay clubPlay;
		private UILabel scoreLabel;
		private UILabel comboLabel;
		private UILabel gradeLabel;
		private UILabel rankLabel;
		private UISprite gradeSprite;
		private UILabel playCountLabel;
		private GameObject versionInstance;
		private Transform rankRoot;
		private Transform friendRoot;
		private PlayScoreInfo myScoreInfo;
		private UserAccountData accountData;
		private UILabel weekLabel;
		private UISlicedSprite weekSprite;
		public static int lastAlbumIndex;
		private static DateTime lastScoreRequestTime;
		private GameObject parentOptions;
		/// <summary>
		/// Passed to StopCoroutine(string), which only stops coroutines that were started by this
		/// same name.
		/// </summary>
		private string downloadCoroutineName;
		private string lastMusicKey;
		private string lastMusicName;
		private string lastArtistName;
		/// <summary>
		/// Set once in the constructor. When false, Update returns at once and does nothing.
		/// </summary>
		private bool isActive;
		private DateTime scoreTime;
		private float scoreRequestTime;
		private int scorePage;
		private List<PlayScoreInfo> scoreList;
		private UISprite firstRankSprite;
		private UISprite secondRankSprite;
		private UISprite thirdRankSprite;
		private GameObject reasonDisposed;
		private GameObject sessionHandle;
		/// <summary>
		/// Created empty in the constructor and keyed by int.
		/// </summary>
		private Dictionary<int, List<Week_RANKER>> cachedMyScoreList;
		private int rankerMusicIndex;
		private List<Week_RANKER> rankerList;
		private bool rankerLoaded;
		private GameObject previousWrapper;
		private GameObject uriMap;
		private GameObject propStoreEnabled;
		private GameObject valuesHeader;
		private GameObject sessionMap;
		private GameObject versionCount;
		private UILabel teamBonusLabel;
		private bool teamBonusActive;
		/// <summary>
		/// Both team bonus positions are built in the constructor from three configured floats
		/// each.
		/// </summary>
		private Vector3 TeamBonusPos;
		private Vector3 AddTeamBonusPos;
		private string defaultPlayerName;
		private List<Lately_PLAYER> lastPlayerList;
		private PortraitMgr portraitMgr;
		private bool portraitLoaded;
		private GameObject lockID;
		/// <summary>
		/// The rabi arrays get their lengths from SelectionStream values in the constructor, so
		/// those values set how many entries each holds.
		/// </summary>
		private Transform[] rabiTransforms;
		private string[] rabiLatelyConditionObjPathFormat;
		private bool rabiActive;
		private bool[] rabiLatelyChecked;
		private GameObject nextLine;
		private UILabel rabiLabel;
		private float rabiLatelyFactorHold;
		private float rabiLatelyFactorCommon;
		private int nCaseRabiCount;
		private int[] rabiLineIndex;
		private GameObject keywordsInitialized;
		private int visibleMusicCount;
		private int visibleStartIndex;
		private GameObject urlCollection;
		private string[] rabiLineString;
		public static string selectedMusicKey;

		// Object name that holds this controller (found by ProfileBox_SelectAvata and ClubPlay).
		public static string Name = "SelectMusic";
		// The mark of a song with no rating, as GetSortListMark reads an unmarked song.
		public const int RATE_NONE = 0;
		public bool lowResourceDevice;
		public bool mIsPlaying;

		// Fields that the other pieces read and write.
		private Vector3 een;
		private Vector3 eeo;
		private Transform eeq;
		private Transform eer;
		private GameObject ees;
		private GameObject eet;
		private Texture eev;
		public UITexture eew;
		public UITexture eex;
		public UITexture eey;
		public GameObject efc;
		private GameObject efe;
		private int efi;
		public UILabel efv;
		public UILabel efw;
		public Transform ega;
		private IEnumerator egg;
		private UILabel ego;
		public UILabel egp;
		public UILabel egq;
		public UILabel egr;
		private UISprite egs;
		public UILabel egt;
		public Transform egu;
		public Transform egv;
		public UILabel egy;
		public UISprite egz;
		private float ehj;
		private UISprite ehm;
		private UISprite ehn;
		private UISprite eho;
		private bool ehs;
		private UILabel eht;
		private Vector3 ehw;
		private string ehx;
		private bool eia;
		private bool eid;
		private UILabel eif;
		private int eil;
		private string[] eim;
		private string ein;
		private int eio;
		private Dictionary<string, int> eip;
		private Dictionary<string, int> eiq;
		private Dictionary<string, int> eix;
		private Dictionary<string, int> eiy;
		public GameObject BGCamera;
		private float cameraResumeTime;
		private bool isCameraActive;
		private string cooperContainer;
		private string cxProps;
		private string downloadLocalPath;
		private string downloadServerPath;
		private bool hasNextAlbum;
		private bool isIntroMode;
		private bool isPreviewPlaying;
		private bool needDownload;
		private bool waitingStoragePermission;
		public UISprite introIcon;
		public UILabel introLabel;
		public UILabel introStateLabel;
		public UILabel playTimeLabel;
		public UISprite startButtonSprite;
		public UITexture jacketLoader;
		private Vector3 loadingAreaPosition;
		public GameObject musicInfoPanel;
		public GameObject musicListPanel;
		private float nextInputTime;
		private string reasonCode;
		private List<PlayScoreInfo> recordIndex;
		private UserAccountData recordSelectInfo;
		private string savedSelectId;
		private string valuesPriority;
		private static int todayTrialCount;
		private static DateTime trialCountDate;
		private static string trialCountFileName;

		/// <summary>
		/// Builds the collections and reads configured strings and numbers that the other methods
		/// rely on being non-null. It needs no scene objects.
		/// </summary>
		public SelectMusic ()
		{
				albumMaterials = new Dictionary<string, Material> ();
				downloadPath = j.PaneLoader.ShowForm (149207);
				myScoreInfo = new PlayScoreInfo ();
				downloadCoroutineName = j.PaneLoader.ShowForm (149238);
				isActive = (j.SelectionStream.ShowForm (99702) != 0);
				cachedMyScoreList = new Dictionary<int, List<Week_RANKER>> ();
				TeamBonusPos = new Vector3 (j.SelectionStream.gpp (99706), j.SelectionStream.gpp (99710), j.SelectionStream.gpp (99714));
				AddTeamBonusPos = new Vector3 (j.SelectionStream.gpp (99718), j.SelectionStream.gpp (99722), j.SelectionStream.gpp (99726));
				defaultPlayerName = j.PaneLoader.ShowForm (149265);
				lastPlayerList = new List<Lately_PLAYER> ();
				rabiTransforms = new Transform[j.SelectionStream.ShowForm (99730)];
				// Six path format strings, in the order they are listed.
				rabiLatelyConditionObjPathFormat = new string[] {
						j.PaneLoader.ShowForm (127015),
						j.PaneLoader.ShowForm (127040),
						j.PaneLoader.ShowForm (127065),
						j.PaneLoader.ShowForm (127090),
						j.PaneLoader.ShowForm (127115),
						j.PaneLoader.ShowForm (127140),
				};
				rabiLatelyChecked = new bool[j.SelectionStream.ShowForm (99762)];
				rabiLatelyFactorHold = j.SelectionStream.gpp (99766);
				rabiLatelyFactorCommon = j.SelectionStream.gpp (99770);
				nCaseRabiCount = j.SelectionStream.ShowForm (99774);
				rabiLineIndex = new int[j.SelectionStream.ShowForm (99778)];
				// Eleven texts, each looked up by casting a configured int to TextDescInfo.
				rabiLineString = new string[] {
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99790)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99798)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99806)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99814)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99822)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99830)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99838)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99846)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99854)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99862)),
						GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (99870)),
				};
				// The category texts are read as eim[5] to eim[15] (SelectMusicCategory).
				eim = new string[5 + rabiLineString.Length];
				// With eleven texts, eim has 16 slots. CopyTo fills slots 5 through 15, so slots 0
				// to 4 stay null.
				rabiLineString.CopyTo (eim, 5);
		}

		/// <summary>
		/// Static initializers run once per type, not once per instance.
		/// </summary>
		private static string defaultAlbumPath = j.PaneLoader.ShowForm (149368);
		public static int FontDataInit = j.SelectionStream.ShowForm (99874);

		void Awake ()
		{
				useGUILayout = j.SelectionStream.ShowForm (96178) != 0;

				gsResources.UpdateNode (j.PaneLoader.ShowForm (143410), GameObject.Find (j.PaneLoader.ShowForm (42888)));

				// Each Find followed by GetComponent or transform needs its object to exist and be
				// active in the scene. GameObject.Find returns null otherwise, and the call on
				// that null result throws.
				queryInstance = GameObject.Find (j.PaneLoader.ShowForm (143473));
				progressSprite = GameObject.Find (j.PaneLoader.ShowForm (143504)).GetComponent<UISlicedSprite> ();
				GameObject q = GameObject.Find (j.PaneLoader.ShowForm (41844));
				// If the loading object is missing, a level is loaded additively and a log line is
				// written. loadingUI then stays null, which is why Update checks it before fading
				// out.
				if (q != null) {
						loadingUI = q.GetComponent<LoadingUI> ();
				} else {
						Application.LoadLevelAdditive (j.PaneLoader.ShowForm (39034));
						GlobalData.Log (j.PaneLoader.ShowForm (39053));
				}

				GameObject tmp = GameObject.Find (j.PaneLoader.ShowForm (27508));
				// The popup is taken from the scene when present; otherwise
				// ShortTimeMessage.LoadResource supplies one.
				if (tmp) {
						messagePopup = tmp.GetComponent<ShortTimeMessage> ();
				} else {
						messagePopup = ShortTimeMessage.LoadResource ();
				}

				infoSprite = GameObject.Find (j.PaneLoader.ShowForm (143545)).GetComponent<UISprite> ();
				titleSprite = GameObject.Find (j.PaneLoader.ShowForm (143586)).GetComponent<UISprite> ();
				titleLabel = GameObject.Find (j.PaneLoader.ShowForm (143623)).GetComponent<UILabel> ();
				artistLabel = GameObject.Find (j.PaneLoader.ShowForm (143660)).GetComponent<UILabel> ();
				albumTexture = GameObject.Find (j.PaneLoader.ShowForm (143689)).GetComponent<UITexture> ();
				infoLabel = GameObject.Find (j.PaneLoader.ShowForm (143726)).GetComponent<UILabel> ();
				descLabel = GameObject.Find (j.PaneLoader.ShowForm (143781)).GetComponent<UILabel> ();
				variableDisposed = GameObject.Find (j.PaneLoader.ShowForm (143838));
				childVersion = GameObject.Find (j.PaneLoader.ShowForm (143861));
				categoryRoot = GameObject.Find (j.PaneLoader.ShowForm (143888)).transform;
				noticeLabel = GameObject.Find (j.PaneLoader.ShowForm (143941)).GetComponent<UILabel> ();
				nameCount = GameObject.Find (j.PaneLoader.ShowForm (143996));
				nextOutput = GameObject.Find (j.PaneLoader.ShowForm (144089));
				captionCollection = GameObject.Find (j.PaneLoader.ShowForm (144146));
				valuesMap = GameObject.Find (j.PaneLoader.ShowForm (144221));
				rootHandler = GameObject.Find (j.PaneLoader.ShowForm (144288));
				namesCache = GameObject.Find (j.PaneLoader.ShowForm (144347));
				nextUri = GameObject.Find (j.PaneLoader.ShowForm (144416));
				reasonMap = GameObject.Find (j.PaneLoader.ShowForm (144517));
				queryCache = GameObject.Find (j.PaneLoader.ShowForm (144568));
				comboLabel = GameObject.Find (j.PaneLoader.ShowForm (144605)).GetComponent<UILabel> ();
				gradeLabel = GameObject.Find (j.PaneLoader.ShowForm (144630)).GetComponent<UILabel> ();
				rankLabel = GameObject.Find (j.PaneLoader.ShowForm (144649)).GetComponent<UILabel> ();
				playCountLabel = GameObject.Find (j.PaneLoader.ShowForm (144688)).GetComponent<UILabel> ();
				versionInstance = GameObject.Find (j.PaneLoader.ShowForm (144723));
				rankRoot = GameObject.Find (j.PaneLoader.ShowForm (144784)).transform;
				friendRoot = GameObject.Find (j.PaneLoader.ShowForm (144835)).transform;
				weekLabel = GameObject.Find (j.PaneLoader.ShowForm (144886)).GetComponent<UILabel> ();
				weekSprite = GameObject.Find (j.PaneLoader.ShowForm (144947)).GetComponent<UISlicedSprite> ();
				propStoreToken = GameObject.Find (j.PaneLoader.ShowForm (145026));
				queryToken = GameObject.Find (j.PaneLoader.ShowForm (145085));
				outputEnabled = GameObject.Find (j.PaneLoader.ShowForm (145136));

				GameObject game_obj = GameObject.Find (j.PaneLoader.ShowForm (30956));
				// PortraitMgr is reused from the scene if it is found there, or added to this
				// object otherwise, so portraitMgr is always set.
				if (game_obj) {
						portraitMgr = game_obj.GetComponent<PortraitMgr> ();
				} else {
						portraitMgr = gameObject.AddComponent<PortraitMgr> ();
				}

				game_obj = GameObject.Find (j.PaneLoader.ShowForm (10080));
				// categoryLogic stays null when its object is absent. Start and Update both take
				// different branches on that.
				if (game_obj) {
						categoryLogic = game_obj.GetComponent<CategoryLogic> ();
				}
				soundMgr = NxSoundMgr.CreateObject ();
				previewTexture = GameObject.Find (j.PaneLoader.ShowForm (145163)).GetComponent<UITexture> ();
				backTexture = GameObject.Find (j.PaneLoader.ShowForm (145192)).GetComponent<UITexture> ();
				// This block only runs while idPosition is empty. It chooses one of two preset
				// sets for GlobalData.myAccountInfo by a random value, and it sets isGuestMode. Once
				// idPosition is filled, later visits skip all of it.
				if (GlobalData.myAccountInfo.idPosition.Length == 0) {
						// The NetLoadScript holder is instantiated from Resources when missing and
						// given the same name, so later Finds by that name succeed.
						GameObject Version_obj = GameObject.Find (j.PaneLoader.ShowForm (28207));
						NetLoadScript netLoad;
						if (Version_obj == null) {
								GameObject tmp_obj = (UnityEngine.Resources.Load (j.PaneLoader.ShowForm (131741))) as GameObject;
								Version_obj = Instantiate (tmp_obj) as GameObject;
								Version_obj.name = j.PaneLoader.ShowForm (28207);
								netLoad = Version_obj.GetComponent<NetLoadScript> ();
						} else {
								netLoad = GameObject.Find (j.PaneLoader.ShowForm (28207)).GetComponent<NetLoadScript> ();
						}

						GameObject Music;
						List<string> keyList = new List<string> ();
						// When CheckTutorialRemain returns false, a prefab is instantiated at a
						// configured position and named, so the lookup after this block can find
						// it on later visits.
						if (GlobalData.CheckTutorialRemain (keyList) == false) {
								Music = gsResources.Load (j.PaneLoader.ShowForm (81846));
								reasonInstance = Instantiate (Music, new Vector3 (j.SelectionStream.gpp (96182), j.SelectionStream.gpp (96186), j.SelectionStream.gpp (96190)), Quaternion.identity) as GameObject;
								reasonInstance.name = j.PaneLoader.ShowForm (18493);
						}

						// The int overload of Random.Range excludes its upper bound. Only a result
						// of exactly 0 takes the first preset set.
						int randomvalue = UnityEngine.Random.Range (j.SelectionStream.ShowForm (96194), j.SelectionStream.ShowForm (96198));
						if (randomvalue == 0) {
								GlobalData.myAccountInfo.atl = j.PaneLoader.ShowForm (22505);
								GlobalData.myAccountInfo.rootHandler = j.PaneLoader.ShowForm (100655);
								GlobalData.myAccountInfo.outputEnabled = j.PaneLoader.ShowForm (100681);
								GlobalData.myAccountInfo.lastWindow = DEF_ITEMS.childLock;
								GlobalData.myAccountInfo.nameCount = DEF_ITEMS.idPosition;
								GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.nameEnabled;
								GlobalData.myAccountInfo.captionCollection = DEF_ITEMS.dataCount;
								GlobalData.myAccountInfo.queryCache = DEF_ITEMS.pathInstance;
								GlobalData.myAccountInfo.childFilter = j.PaneLoader.ShowForm (11799);
						} else {
								GlobalData.myAccountInfo.atl = j.PaneLoader.ShowForm (22472);
								GlobalData.myAccountInfo.rootHandler = j.PaneLoader.ShowForm (100636);
								GlobalData.myAccountInfo.outputEnabled = j.PaneLoader.ShowForm (100681);
								GlobalData.myAccountInfo.lastWindow = DEF_ITEMS.lastColor;
								GlobalData.myAccountInfo.nameCount = DEF_ITEMS.nextQuery;
								GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.childFilter;
								GlobalData.myAccountInfo.captionCollection = DEF_ITEMS.queryInstance;
								GlobalData.myAccountInfo.queryCache = DEF_ITEMS.pathInstance;
								GlobalData.myAccountInfo.childFilter = j.PaneLoader.ShowForm (10993);
						}

						// Written whichever preset was chosen.
						GlobalData.myAccountInfo.nameEnabled = j.PaneLoader.ShowForm (145229);
						isGuestMode = (j.SelectionStream.ShowForm (96202) != 0);
				}

				// Set only if the tutorial branch above instantiated the prefab; otherwise the
				// object is looked up by the name given there.
				if (reasonInstance == null) {
						reasonInstance = GameObject.Find (j.PaneLoader.ShowForm (18493));
				}

				GameObject pMode = GameObject.Find (j.PaneLoader.ShowForm (37263));
				// clubPlay stays null when its object is absent, and Start then builds its own
				// MusicLoadManager.
				if (pMode != null) {
						clubPlay = pMode.GetComponent<ClubPlay> ();
				}
		}

		void Start ()
		{
				Coroutine coroutine;

				UnityEngine.AsyncOperation async = null;
				async = Resources.UnloadUnusedAssets ();

				GetScoreList ();

				// A MusicLoadManager that ClubPlay already holds is reused, and this screen
				// registers itself as clubPlay.selectMusic. If clubPlay exists but has no manager,
				// a new one is loaded from XML and selectMusic is not set.
				if (clubPlay != null) {
						if (clubPlay.musicLoadMgr != null) {
								musicLoadManager = clubPlay.musicLoadMgr;
								clubPlay.selectMusic = this;
						} else {
								musicLoadManager = new MusicLoadManager ();
								musicLoadManager.LoadSoundXML ();
						}
				} else {
						musicLoadManager = new MusicLoadManager ();
						musicLoadManager.LoadSoundXML ();
				}

				// Random music is inserted only when parentColor is non-null, longer than a
				// configured length, and atl differs from idPosition. This runs before the count
				// is taken below, so the count includes the inserted entries.
				if (GlobalData.parentColor != null) {
						if (GlobalData.parentColor.Length > j.SelectionStream.ShowForm (96206)) {
								if (GlobalData.myAccountInfo.atl != GlobalData.myAccountInfo.idPosition) {
										musicLoadManager.InsertRandomMusic (GlobalData.parentColor);
								}
						}
				}

				loadedMusicCount = musicLoadManager.mMusics.Count;
				musicList = musicLoadManager.mMusics;

				// Scans musicList from a configured start index with a configured step, keeping
				// entries whose levelNum equals a configured value. For example, a start of 0 with
				// a step of 2 would check entries 0, 2, 4 and so on.
				if (GlobalData.myAccountInfo.atl == GlobalData.myAccountInfo.idPosition) {
						holdMusicList = new List<MusicLoadManager.MusicInfo> ();
						holdMusicKeys = new List<string> ();

						int kindData;
						for (kindData = j.SelectionStream.ShowForm (96210); kindData < musicList.Count; kindData += j.SelectionStream.ShowForm (96218)) {
								if (musicList [kindData].levelNum == j.SelectionStream.ShowForm (96214)) {
										holdMusicList.Add (musicList [kindData]);
								}
						}
				}

				// Starts as the full list size; the category calls below work from the list built
				// so far.
				visibleMusicCount = musicList.Count;

				// The category buttons are set up, one is selected for the object found by name,
				// and the buttons are refreshed. This order lets the refresh see the selected
				// category.
				SetCategoryBtn ();
				GameObject cObj = GameObject.Find (j.PaneLoader.ShowForm (145240));
				int categoryIndex = SelectMusicCategory (cObj);
				RefreshCategoryBtn (cObj);

				// Lock state is applied only when GlobalData.aht is set or the guest flag was
				// raised in Awake.
				if (GlobalData.aht != null || isGuestMode) {
						UpdateMusicLock ();
				}

				// The network component is added at runtime, and match data is requested for the
				// account's atl.
				networkManager = gameObject.AddComponent<SelectMusicNetworkManager> ();

				networkManager.GetMatchUserDataFromServer (GlobalData.myAccountInfo.atl);
				LoadFriendData ();

				// The album items must exist before SetAlbums and SetScreen lay them out.
				CreateAlbumItem ();
				SetAlbums ();
				SetScreen ();

				albumBundleLoader = new LoadAssetBundleData ();
				// The bundle loads in a coroutine, and LoadAlbumImages is called back when it
				// finishes.
				coroutine = StartCoroutine (albumBundleLoader.Load (j.PaneLoader.ShowForm (145267), new LoadAssetBundleData.m_function (LoadAlbumImages)));

				effectSource = GameObject.Find (j.PaneLoader.ShowForm (56283)).GetComponent<AudioSource> ();
				effectSource.audio.clip = (Resources.Load (j.PaneLoader.ShowForm (56320), typeof(AudioClip)) as AudioClip);

				// Blocks key input for a configured delay after the screen opens.
				inputBlockTime = Time.time + j.SelectionStream.gpp (96222);

				UIDraggableCamera drag = albumCamera.GetComponent<UIDraggableCamera> ();
				// The drag scale depends on whether the song count is below a configured
				// threshold.
				if (musicList.Count < j.SelectionStream.ShowForm (96226)) {
						drag.scale.x = j.SelectionStream.gpp (96230);
				} else {
						drag.scale.x = j.SelectionStream.gpp (96234);
				}

				scrollLocked = (j.SelectionStream.ShowForm (96238) != 0);
				CheckPlayTimeBox (j.SelectionStream.ShowForm (96242) != 0);

				// With no CategoryLogic, lobby sound starts at once. With one, a voice coroutine
				// runs only when atl differs from idPosition. In the remaining case neither
				// happens.
				if (categoryLogic == null) {
						InitSound ();
				} else if (GlobalData.myAccountInfo.atl != GlobalData.myAccountInfo.idPosition) {
						coroutine = StartCoroutine (WaitForPlayVoice ());
				}

				// Guest mode sets the visibility of four objects found in Awake, resets one scale
				// to one, and shows a notice text.
				if (isGuestMode) {
						nameCount.SetActiveRecursively (j.SelectionStream.ShowForm (96246) != 0);
						nextOutput.SetActiveRecursively (j.SelectionStream.ShowForm (96250) != 0);
						captionCollection.SetActiveRecursively (j.SelectionStream.ShowForm (96254) != 0);
						outputEnabled.SetActiveRecursively (j.SelectionStream.ShowForm (96258) != 0);
						outputEnabled.transform.localScale = Vector3.one;

						noticeLabel.text = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96262));
				}
		}

		void Update ()
		{
				if (!isActive) {
						return;
				}

				// A collection is forced whenever frameCount is a multiple of a configured count.
				if (Time.frameCount % j.SelectionStream.ShowForm (96266) == 0) {
						GC.Collect ();
				}

				// A key press counts only after the block time has passed and while no category
				// async operation is running. Each accepted press extends the block.
				if (inputBlockTime < Time.time) {
						if (Input.GetKeyDown ((KeyCode)j.SelectionStream.ShowForm (96270))) {
								if (categoryLogic == null || categoryLogic.m_async == null) {
										inputBlockTime = Time.time + j.SelectionStream.gpp (96274);

										// An open popup is closed by the key. Otherwise the key
										// has one of three effects: during a download it asks
										// about stopping it; with the detail panel shown it clears
										// parentPropStore and swaps back to the main panel;
										// otherwise it fades out to ReturnMyroom.
										if (!messagePopup.isPopup ()) {
												if (isDownloading == true) {
														// The popup is given this gameObject and a function
														// name string as its target.
														messagePopup.OpenShortTimePopup (GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96278)), GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96282)), GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96286)), gameObject, j.PaneLoader.ShowForm (145312));

														messagePopup.SetPopupBack ((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm (96290));
														// The popup root is moved to queryCache's position
														// and its animation stopped, so it stays where it is
														// placed.
														messagePopup.popup.root.transform.localPosition = queryCache.transform.localPosition;
														messagePopup.popup.root.GetComponent<Animation> ().Stop ();
												} else if (detailPanel.active) {
														GlobalData.parentPropStore = string.Empty;
														detailPanel.SetActiveRecursively (j.SelectionStream.ShowForm (96294) != 0);
														mainPanel.SetActiveRecursively (j.SelectionStream.ShowForm (96298) != 0);
												} else {
														if (loadingUI != null) {
																loadingUI.ActiveLoadingFunc (j.SelectionStream.gpp (96302), j.SelectionStream.gpp (96306), new LoadingUI.FadeFunc (ReturnMyroom));
														}
												}
										} else {
												messagePopup.Close_Popup ();
										}
								}
						}
				}

				if (isDownloading == true) {
						// The int cast truncates. A product of 45.9, for example, shows as 45.
						int i4ProgRate = (int)((GetDownloadProgress () * j.SelectionStream.gpp (96310)));
						string strProgRate = string.Concat (GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96314)), i4ProgRate.ToString (), j.PaneLoader.ShowForm (4127));
						queryInstance.GetComponent<UILabel> ().text = strProgRate;

						// While downloading, the countdown, pending playback and RepositionItems
						// are all skipped.
						return;
				}

				if (startTime != j.SelectionStream.gpp (96318)) {
						// Each time the deadline passes below the limit, a new deadline is set and
						// the step count rises. At the limit, startTime is reset and the game is
						// opened.
						if (startTime < Time.time) {
								if (startCount < j.SelectionStream.ShowForm (96322)) {
										startTime = Time.time + j.SelectionStream.gpp (96326);
										startCount += j.SelectionStream.ShowForm (96330);
								} else {
										startTime = j.SelectionStream.gpp (96334);
										OpenGamePlay ();
								}
						}
				}

				// Playback waits until the sensor reports clipReady, then starts at a configured
				// time with GlobalData.ahr, and the pending flag is reset.
				if (playMusicPending == true && GlobalMusicManager.sensor.clipReady == true) {
						GlobalMusicManager.sensor.timeSetAndPlay (j.SelectionStream.gpp (96338), GlobalData.ahr);
						playMusicPending = (j.SelectionStream.ShowForm (96342) != 0);

						// The label changes only when the previewed music code matches the
						// selected one in parentPropStore.
						if (GlobalMusicManager.previewMusicCode == GlobalData.parentPropStore) {
								UILabel labelPlay = queryInstance.GetComponent<UILabel> ();
								labelPlay.text = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96346));
						}
				}

				// Runs every frame while active and not downloading.
				RepositionItems ();
		}

		private void BtnProc_StopDownload (GameObject obj)
		{
				// The popup is closed for every button. The rest only runs for the button whose
				// name matches the configured one.
				messagePopup.Close_Popup ();

				if (obj.name == j.PaneLoader.ShowForm (16113)) {
						queryInstance.GetComponent<UILabel> ().text = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96350));

						if (isDownloading == true) {
								// The coroutine is stopped by name, the flag cleared, and the
								// request disposed and nulled before the message shows. The return
								// then skips the finished and unfinished messages below.
								StopCoroutine (downloadCoroutineName);
								isDownloading = (j.SelectionStream.ShowForm (96354) != 0);

								if (downloadRequest != null) {
										downloadRequest.Dispose ();
										downloadRequest = null;
								}

								messagePopup.SetMessage (GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96358)), j.SelectionStream.gpp (96362));
								messagePopup.SetMessageBack ((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm (96366));

								return;
						}

						// No download is running here, so downloadFinished alone picks which
						// message is shown.
						if (downloadFinished == false) {
								messagePopup.SetMessage (GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96370)), j.SelectionStream.gpp (96374));
								messagePopup.SetMessageBack ((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm (96378));
						} else {
								messagePopup.SetMessage (GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm (96382)), j.SelectionStream.gpp (96386));
								messagePopup.SetMessageBack ((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm (96390));
						}
				}
		}

		private void InitSound ()
		{
				// When auf is off, lobby music is stopped. When it is on, music only starts if
				// nothing is playing and GlobalData.staticClip holds a clip.
				if (GlobalData.myAccountInfo.auf) {
						if (!GlobalMusicManager.sensor.audioSource.isPlaying) {
								if (GlobalData.staticClip != null) {
										// The clip is assigned before timeSetAndPlay so the sensor
										// plays staticClip. The loop flag is set after playback
										// starts.
										GlobalMusicManager.sensor.audioSource.clip = GlobalData.staticClip;
										GlobalMusicManager.sensor.timeSetAndPlay (j.SelectionStream.gpp (96394), GlobalData.ahr);
										GlobalMusicManager.sensor.audioSource.loop = j.SelectionStream.ShowForm (96398) != 0;
								}
						}
				} else {
						GlobalMusicManager.sensor.Stop ();
				}
		}
}
