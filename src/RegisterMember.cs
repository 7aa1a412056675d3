/*
 * Runs the member registration and profile-edit scene. It fills a form from the stored player data
 * and lets the player pick gender, birth date, region, height, blood type, style, job, hobby,
 * interest area and ideal type from animated picker panels, then validates and submits the form.
 * Each picker is a small state machine: its Active or InActive handler only sets a flag, and
 * FixedUpdate advances it. The terms panel and the upload phase advance in Update instead.
 * Submission is a chain of callbacks: account request, profile request, portrait removal repeated
 * until the server answers command 0, upload of each chosen portrait, then a global data update
 * and the MyRoom scene load. A network failure along the way ends in NetError, after which a click
 * quits the application.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public partial class RegisterMember : MonoBehaviour
{
	/// <summary>
	/// Within this class, Update acts only on Type_COMPLETED_MEMBER, where a mouse release quits.
	/// NetError sets that phase, and RecommCompleted and CompletedRegistUser set Type_LOADING_NEXT
	/// on the way to MyRoom.
	/// </summary>
	public enum eScene_Phase
	{
		Type_BASIC_INFO,
		Type_LOADING_NEXT,
		Type_COMPLETED_MEMBER,
		Type_TUTORIAL,
		Type_GAME,
	}

	public enum ePORTRAIT_PHASE
	{
		None,
		Select,
		Loading,
		Resize,
		Complete,
	}

	/// <summary>
	/// Read by Update each frame. RegistPhoto makes Update send the next portrait, and RegistPhoto
	/// itself moves the phase to Uploading, so each photo is sent once. The other values get no
	/// per-frame work.
	/// </summary>
	public enum eUPLOAD_PHASE
	{
		None,
		RemoveServerPhoto,
		RegistPhoto,
		Uploading,
		EmptyPortrait,
	}

	/// <summary>
	/// Stays NONE until GenderInit finds a stored sex or the player taps a gender button;
	/// BasicInfoFinish refuses to continue while it is NONE.
	/// </summary>
	private enum GENDER
	{
		FEMALE,
		MALE,
		NONE,
	}

	/// <summary>
	/// A panel opens by going Loading, then PlayAni, then Idle, and closes by going Close, then
	/// Hide, then Idle. The Active and InActive handlers only set Loading or Close, and the
	/// matching Update method does the work on later ticks, so a close needs two ticks before the
	/// panel is hidden.
	/// </summary>
	private enum eCLAUSES_STATE
	{
		Idle,
		Loading,
		PlayAni,
		Close,
		Hide,
	}

	/// <summary>
	/// The region, height, blood, style, job, hobby, interest and ideal enums repeat the same five
	/// steps. Each is advanced by its own Update method called from FixedUpdate, which skips all
	/// eight while isUploading is true.
	/// </summary>
	private enum eREGION_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eHEIGHT_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eBLOOD_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eSTYLE_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eJOB_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eHOBBY_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eINTEREST_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	private enum eIDEAL_STATE
	{
		Type_IDLE,
		Type_LOADING,
		Type_PLAY_ANI,
		Type_CLOSE,
		Type_HIDE,
	}

	/// <summary>
	/// Read by RealFinishRegisterMember: while true, and when the login register type is FACEBOOK,
	/// the clan invitation memo is shown and the flag is cleared, so the memo appears once.
	/// </summary>
	public static bool isFirstEntryMyroom;
	// Set at an Afreeca log-in: whether the player is a clan master.
	public static bool bnx;
	/// <summary>
	/// Public so the inspector or other scripts can see where the scene is; NetError and the MyRoom
	/// exits write it here.
	/// </summary>
	public eScene_Phase _phase;
	public GameObject _finishingBgPopup;

	UILabel _label_Login;
	/// <summary>
	/// Retry counter shared by profile-update and portrait-removal failures; each successful reply
	/// from those requests, and each successful portrait add, resets it to 0.
	/// </summary>
	int _photoCount = 0;
	/// <summary>
	/// Retry counter for failed portrait adds. Only recvResultAddPortrait resets it, so it keeps
	/// counting across the full chain restarts that Error_sendAddPortrait triggers.
	/// </summary>
	int _addPhotoCount = 0;
	/// <summary>
	/// Set when RecvRegisterMember sends the profile and cleared by each reply or retry; while it
	/// is true, FixedUpdate leaves every picker panel frozen in its current state.
	/// </summary>
	bool isUploading = false;
	/// <summary>
	/// BasicInfoFinish and PrevBtnProc swap these two positions between Guide_handling and
	/// Middle_panel_Personallity to switch between the two form pages.
	/// </summary>
	Vector3 _topMyRoomSpotLocalPos;
	Vector3 _bottomMyRoomSpotLocalPos;
	UISlicedSprite _middleBackground;
	NetLoadScript _netLoadScript;
	UILabel _label_Confirm;
	GameObject _DownObject;
	/// <summary>
	/// Holds the asynchronous MyRoom load started by LoadLevelMyRoom.
	/// </summary>
	AsyncOperation mVideoStreamAsync = null;
	UILabel _label_Message;
	UITexture _uiCaraTexture;
	GameObject profilePanel;
	/// <summary>
	/// Slot the next loaded photo replaces. PortraitBtnProc and textureLoaded both reset it to 0,
	/// so a new photo goes into slot 0.
	/// </summary>
	int _clickRemoveIndex = 0;
	/// <summary>
	/// Position in _uploadPhotos of the next portrait to send; recvResultAddPortrait advances it
	/// after each confirmed add.
	/// </summary>
	int _uploadPhotosIndex = 0;
	/// <summary>
	/// Counts server replies that confirm a portrait removal during the removal loop.
	/// </summary>
	int _removePhotoCount = 0;
	/// <summary>
	/// True when the scene opened without a stored nickname, so the nickname field is editable; it
	/// decides how a recommend-ID error from the account request is handled.
	/// </summary>
	bool _isLabelEdit = false;
	GameObject _exitPopup;
	UISlicedSprite _nicknameBG;
	UISlicedSprite _regionBG;
	UISlicedSprite _interestBG;
	UISlicedSprite _messageBG;
	/// <summary>
	/// Screen aspect divided by GlobalData.SCREEN_RATE; it is 1 when the screen aspect equals
	/// SCREEN_RATE, and SetCameraRatio uses it to stretch picker tables horizontally.
	/// </summary>
	float _screenScale;
	UILabel _label_BirthAndAge;
	GameObject _birthDateObj;
	UISprite _allClausesLine;
	UISprite _personallityClausesLine;
	UISprite _storyClausesLine;
	ShortTimeMessage _shortTimeMessage;
	/// <summary>
	/// Earliest time an empty-area touch is accepted again; EmptyWindowTouch pushes it forward by
	/// EMPTY_TOUCH_DELAY.
	/// </summary>
	float _lastTouchTime;
	/// <summary>
	/// Next time Update checks whether the background music stopped; it moves forward 2 seconds per
	/// check.
	/// </summary>
	float _BGMDelayClick;
	/// <summary>
	/// "year-MM-15" string built by BirthResult. It stays null until a date is chosen, and in that
	/// case RecvRegisterMember sends DEF_CODE defaults for age and birthday.
	/// </summary>
	string _birthday;

	/// <summary>
	/// Same limit for both retry counters: a request is sent at most this many extra times in a row
	/// before NetError.
	/// </summary>
	int _maxRetryCount = CONSTRAINT.MAX_COUNT_RETRY_PHOTO;
	/// <summary>
	/// Whole-word list read by CheckTabooWord.
	/// </summary>
	private List<string> _badWordList = new List<string>();
	/// <summary>
	/// _uploadPhotos holds the 200:282 crops sent to the server; _uploadLocalPhotos at the same
	/// index holds the square copy shown on screen and stored in the player data. Every add, insert
	/// and remove touches both lists, keeping them the same length.
	/// </summary>
	List<Texture2D> _uploadPhotos = new List<Texture2D>();
	List<Texture2D> _uploadLocalPhotos = new List<Texture2D>();
	/// <summary>
	/// Name of the spinner coroutine; starting and stopping it by this string lets any
	/// StopCoroutine call here reach the instance started in FinishBtnProc or GotoMyRoom.
	/// </summary>
	string _loadingText = "RotateLoadingImage";
	/// <summary>
	/// Passed to ToggleDialog with the nickname; for a new member _strNickName is empty, while an
	/// existing member sends the same key in both.
	/// </summary>
	string _strNickName = string.Empty;
	string _strLoginCode = string.Empty;
	private eUPLOAD_PHASE _upLoadPhase = eUPLOAD_PHASE.None;
	/// <summary>
	/// Birth date parts from the BirthDate picker, all 0 until a date is chosen; _sign runs from 1
	/// to 12 for GetBirthSignName.
	/// </summary>
	int _year = 0;
	int _month = 0;
	int _day = 0;
	int _age = 0;
	int _sign = 0;

	GameObject _clauesWnd;
	GameObject _clausesGuide;
	Animation _clausesPanelAni;
	GameObject _clausesCamera;
	int _clausesValue = 0;
	/// <summary>
	/// Three terms panes; ClausesUpdate turns off every pane except the one at _clausesValue.
	/// </summary>
	GameObject[] _clausesViewObj = new GameObject[3];
	/// <summary>
	/// Per-pane cache of file text. Null means not yet read or the file was missing, so a missing
	/// file is tried again on the next open.
	/// </summary>
	string[] _policyViewString = new string[3];
	UILabel _clausesTitle;
	eCLAUSES_STATE _clausesState = eCLAUSES_STATE.Idle;

	GENDER _gender = GENDER.NONE;

	GameObject _region;
	GameObject _regionGuide;
	Animation _regionAni;
	GameObject _regionViewObj;
	UILabel _label_Region;
	private eREGION_STATE _regionState = eREGION_STATE.Type_IDLE;
	/// <summary>
	/// Region code sent to the server; set by a region button or by the country box.
	/// </summary>
	int _region_value = 0;

	GameObject _height;
	GameObject _heightGuide;
	Animation _heightAni;
	GameObject _heightViewObj;
	UILabel _label_Height;
	int _height_value = 0;
	private eHEIGHT_STATE _heightState = eHEIGHT_STATE.Type_IDLE;

	GameObject _blood;
	Animation _bloodAni;
	UILabel _label_Blood;
	private eBLOOD_STATE _bloodState = eBLOOD_STATE.Type_IDLE;

	GameObject _style;
	GameObject _styleGuide;
	Animation _styleAni;
	GameObject _styleViewObj;
	int _style_value = 0;
	UILabel _label_Style;
	Transform _styleTable;
	/// <summary>
	/// Option objects Style_0 to Style_7; StyleUpdate shows the last two only for female players.
	/// </summary>
	GameObject[] _styleSetting = new GameObject[8];
	private eSTYLE_STATE _styleState = eSTYLE_STATE.Type_IDLE;

	GameObject _job;
	GameObject _jobGuide;
	Animation _jobAni;
	GameObject _jobViewObj;
	int _job_value = 0;
	UILabel _label_Job;
	private eJOB_STATE _jobState = eJOB_STATE.Type_IDLE;

	GameObject _hobby;
	GameObject _hobbyGuide;
	Animation _hobbyAni;
	GameObject _hobbyViewObj;
	int _hobby_value = 0;
	UILabel _label_Hobby;
	private eHOBBY_STATE _hobbyState = eHOBBY_STATE.Type_IDLE;

	/// <summary>
	/// Interest area code, 0 while unchosen; BirthResult refreshes its label in that case because
	/// the placeholder text depends on age.
	/// </summary>
	int _comeArea = 0;
	UILabel _label_Interest;
	UILabel _label_InterestAreaTxt;
	private eINTEREST_STATE _interestState = eINTEREST_STATE.Type_IDLE;
	GameObject _interest;
	GameObject _interestGuide;
	Animation _interestAni;
	GameObject _interestViewObj;

	GameObject _ideal;
	GameObject _idealGuide;
	Animation _idealAni;
	GameObject _idealViewObj;
	int _ideal_value = 0;
	UILabel _label_Ideal;
	Transform _idealTable;
	GameObject[] _idealSetting = new GameObject[8];
	private eIDEAL_STATE _idealState = eIDEAL_STATE.Type_IDLE;

	/// <summary>
	/// Earliest time BasicInfoFinish accepts another press; set MY_ROOM_TOUCH_DELAY seconds ahead
	/// on each accepted press.
	/// </summary>
	float _delayClick;
	/// <summary>
	/// Recommender UID from the account reply; when non-null, RealFinishRegisterMember opens the
	/// recommendation popup before going to MyRoom.
	/// </summary>
	string _recommID;
	GameObject _recommWindow;
	UIInput _recommInput;
	GameObject _MessageWnd;
	GameObject _netWorkError_Window;
	GameObject _lockID;
	UILabel _lockDesc;
	/// <summary>
	/// Loaded only when _isUseCountryBox is set; RegionActive then opens it instead of the region
	/// panel.
	/// </summary>
	CountryBox _countryBox = null;

	/// <summary>
	/// Wiring runs in a fixed order: widgets are looked up, a new member has profile fields zeroed
	/// and prefilled from login data, _screenScale is computed, and only then are the pickers
	/// built, since ViewItemSet and SetCameraRatio read _screenScale.
	/// </summary>
	private void Awake()
	{
		// Each guide object is passed to gsResources.UpdateNode with the scene's node key before
		// the pickers look them up.
		gsResources.UpdateNode("Scene_RegisterMember/value",
			GameObject.Find("RotationSet"));
		gsResources.UpdateNode("Scene_RegisterMember/value",
			GameObject.Find("InterestArea_Guide"));
		gsResources.UpdateNode("Scene_RegisterMember/value",
							   GameObject.Find("Height_Guide"));
		gsResources.UpdateNode("Scene_RegisterMember/value",
			GameObject.Find("Hobby_Guide"));
		gsResources.UpdateNode("Scene_RegisterMember/value",
			GameObject.Find("Ideal_Guide"));
		gsResources.UpdateNode("Scene_RegisterMember/value",
			GameObject.Find("Style_Guide"));
		gsResources.UpdateNode("Scene_RegisterMember/value",
			GameObject.Find("Job_Guide"));

		// Exit confirmation popup created hidden; Escape shows it when no other window is open.
		GameObject motdBg = gsResources.Load("MessageOfTheDay/value");
		_exitPopup = Instantiate(motdBg) as GameObject;
		_exitPopup.SetActiveRecursively(false);

		_netLoadScript = GameObject.Find("Loading").GetComponent<NetLoadScript>();

		_finishingBgPopup = GameObject.Find("MyroomLoading");
		// Loading backdrop stays hidden until FinishBtnProc.
		_finishingBgPopup.SetActiveRecursively(false);
		_label_Login = GameObject.Find("LoginConfirm").GetComponent<UILabel>();
		_shortTimeMessage = GameObject.Find("GuideManager").GetComponent<ShortTimeMessage>();
		UITexture uiCaraTexture = GameObject.Find("CaraTexture").GetComponent<UITexture>();
		uiCaraTexture.material.mainTexture = Resources.Load("imageCache/values/emptyImage/emptyImage") as Texture2D;
		_label_BirthAndAge = GameObject.Find("birthday_text").GetComponent<UILabel>();
		_topMyRoomSpotLocalPos.Set(GlobalData.MY_ROOM_SPOT_TOP_X, GlobalData.MY_ROOM_SPOT_TOP_Y, GlobalData.MY_ROOM_SPOT_TOP_Z);
		_bottomMyRoomSpotLocalPos.Set(GlobalData.MY_ROOM_SPOT_BOTTOM_X, GlobalData.MY_ROOM_SPOT_BOTTOM_Y, GlobalData.MY_ROOM_SPOT_BOTTOM_Z);

		_label_Confirm = GameObject.Find("confirm_Text").GetComponent<UILabel>();
		_label_Confirm.text = GlobalData._localPlayerData._nickName;
		// An empty nickname marks a new member: the field stays editable and _isLabelEdit is set.
		// An existing nickname locks the input.
		if (_label_Confirm.text == string.Empty) {
			_isLabelEdit = true;
		} else {
			_label_Confirm.GetComponent<UIInput>().enabled = false;
		}

		// BasicInfoFinish sets the same pair again just before the submit.
		if(GlobalData._localPlayerData._nickName == string.Empty) {
			_strNickName = string.Empty;
			_strLoginCode = "loginCode";
		}else {
			_strNickName = "loginCode";
			_strLoginCode = "loginCode";
		}

		_DownObject = GameObject.Find("DownObject");
		_DownObject.SetActiveRecursively(false);

		_middleBackground = GameObject.Find("Timer_Loading").GetComponent<UISlicedSprite>();
		_middleBackground.enabled = false;

		_label_Message = GameObject.Find("PassWord_text").GetComponent<UILabel>();
		_label_Message.text = GlobalData._localPlayerData._prMessage;
		_label_Message.GetComponent<UIInput>().maxChars = GlobalData._maxMessageLength;

		_uiCaraTexture = GameObject.Find("PortraitTexture").GetComponent<UITexture>();

		GameObject birthDate = gsResources.Load("BirthDate/value");
		// Named "BirthDate" so BirthBtn can find it with GameObject.Find.
		_birthDateObj = Instantiate(birthDate) as GameObject;
		_birthDateObj.name = "BirthDate";

		// New member: profile fields are cleared so every picker starts unselected, then prefilled
		// from login account data. The login name becomes the nickname only if it passes the
		// noCharSpace character check; the message, and the photo when a URL is set, are always
		// taken.
		if (GlobalData._localPlayerData._nickName == string.Empty) {
			GlobalData._localPlayerData._height = 0;
			GlobalData._localPlayerData._bloodType = string.Empty;
			GlobalData._localPlayerData._style = 0;
			GlobalData._localPlayerData._job = 0;
			GlobalData._localPlayerData._hobby = 0;
			GlobalData._localPlayerData._ideal = 0;
			GlobalData._localPlayerData._comeArea = 0;
			GlobalData._localPlayerData._region = 0;
			if (GlobalData._loginUserData._name != string.Empty) {
				if (CheckJsNoteType.CheckCharType(GlobalData._loginUserData._name, (int)CheckJsNoteType.jsValidateType.noCharSpace)) {
					_label_Confirm.text = GlobalData._loginUserData._name;
				}
				SetInputBoxColor(_nicknameBG, true);
				_label_Message.text = GlobalData._loginUserData._message;
				SetInputBoxColor(_messageBG, true);
				if (GlobalData._loginUserData._photoURL != string.Empty) {
					// Loads the login photo without the 0.5 second wait of SetFileTexutre and runs
					// it through textureLoaded like a picked photo.
					StartCoroutine(SetFileTexutre2(GlobalData._loginUserData._photoURL));
				}
			}
		}

		// When the screen aspect equals SCREEN_RATE the backdrop's x scale is 1; a wider screen
		// gives a larger value and stretches it.
		_screenScale = (float)Screen.width / (float)Screen.height / GlobalData.SCREEN_RATE;
		GameObject.Find("CameraBack").transform.localScale = new Vector3(_screenScale, GlobalData.SCREEN_RATE, 1.0f);

		// InterestInit must run before any BirthResult call, because BirthResult writes
		// _label_Interest.
		GenderInit();
		HeightInit();
		RegionInit();
		BloodInit();
		StyleInit();
		JobInit();
		HobbyInit();
		InterestInit();
		IdealInit();

		MessageWndInit();
		NetErrorWindowInit();
		TabooInit();
		ClausesInit();
		ProfilePanleInit();

		InitReInputWnd();

		GlobalData._profileMessageState = GlobalData.PROFILE_MESSAGE_PROCESS;

		// When enabled, the country box replaces the region panel; RegionActive checks the same
		// flag.
		if(GlobalData._isUseCountryBox) {
			GameObject obj = CountryBox.LoadCountryBox();
			if(obj != null) {
				_countryBox = obj.GetComponent<CountryBox>();
			}
		}
	}

	void Start()
	{
		// Lowers music that is already playing to 0.7; Update restarts music that has stopped.
		if(GlobalMusicManager.sensor.audioSource.isPlaying) {
			GlobalMusicManager.sensor.audioSource.volume = 0.7f;
		}
		GameObject full_Studio = GameObject.Find("Full_Studio");
		full_Studio.SetActiveRecursively(true);
	}

	/// <summary>
	/// Resizes both labels to width w and fits the collider to it. w is divided by the label's x
	/// scale to give local units; a w of 300 with an x scale of 20 gives a collider 15 wide,
	/// centred at 7.5, and 60 high.
	/// </summary>
	void SetGlobalPolicyLabel(UILabel label_Confirm, UILabel label_Line, int w)
	{
		gsText.ResizeLabel(label_Confirm, w);
		gsText.ResizeLabel(label_Line, w);

		float boundW = (float)w / label_Confirm.transform.localScale.x;
		BoxCollider boxCollider = label_Confirm.GetComponent<BoxCollider>();
		boxCollider.center = new Vector3(boundW / 2, 6.0f, -0.1f);
		boxCollider.size = new Vector3(boundW, 60.0f, 1.0f);
	}

	/// <summary>
	/// Enabled gives RGB 86, 240, 240 and disabled gives 26, 26, 26; a null sprite is left alone.
	/// </summary>
	void SetInputBoxColor(UISlicedSprite uiSprite, bool enabled)
	{
		if (uiSprite != null) {
			if (enabled) {
				uiSprite.color = new Color(86f / 255, 240f / 255, 240f / 255);
			} else {
				uiSprite.color = new Color(26f / 255, 26f / 255, 26f / 255);
			}
		}
	}

	/// <summary>
	/// Touches before _lastTouchTime are ignored, so one tap can't be handled twice within
	/// EMPTY_TOUCH_DELAY seconds. An accepted touch closes every picker, the terms panel, the
	/// re-input window and DownObject.
	/// </summary>
	void EmptyWindowTouch()
	{
		if (_lastTouchTime > Time.time) {
			return;
		}
		_lastTouchTime = Time.time + GlobalData.EMPTY_TOUCH_DELAY;

		MessageWndInActive();

		HeightInActive();
		RegionInActive();
		BloodInActive();
		StyleInActive();
		JobInActive();
		HobbyInActive();
		IdealInActive();
		InterestInActive();
		ClausesInActive();
		ReInputWndInActive();

		_DownObject.SetActiveRecursively(false);
	}

	void Update()
	{
		// Every 2 seconds, checks whether music stopped and restarts it.
		if(_BGMDelayClick < Time.time) {
			if(!GlobalMusicManager.sensor.isPlay()) {
				GlobalMusicManager.sensor.audioSource.Play();
			}
			_BGMDelayClick = Time.time + 2.0f;
		}
		// The terms panel runs here every frame, unlike the pickers, which run in FixedUpdate and
		// freeze during upload.
		ClausesUpdate();

		switch (_phase) {
		// NetError sets this phase; after that, any left mouse button release quits the
		// application.
		case eScene_Phase.Type_COMPLETED_MEMBER:

			if (Input.GetMouseButtonUp(0)) {
				Application.Quit();
			}
			break;
		}

		switch(_upLoadPhase) {
		// RegistPhoto moves the phase to Uploading, so this branch fires once per photo until
		// recvResultAddPortrait sets RegistPhoto again for the next one.
		case eUPLOAD_PHASE.RegistPhoto:
			RegistPhoto();
			break;
		case eUPLOAD_PHASE.Uploading:

			break;
		case eUPLOAD_PHASE.EmptyPortrait:
			
			break;
		}

		// Escape works by priority: an open DownObject is closed first, then an open birth-date
		// query, then a recommendation window (finishing registration), and otherwise the exit
		// popup appears.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (_DownObject.active) {
				EmptyWindowTouch();
			} else {
				if(_birthDateObj != null && _birthDateObj.GetComponent<BirthDate>().nextQuery.active) {
					_birthDateObj.GetComponent<BirthDate>().BirthBtnX();
				} else if(_recommWindow != null) {
					RecommCompleted();
				} else {
					_exitPopup.SetActiveRecursively(true);
				}
			}
		}
	}

	void FixedUpdate()
	{
		// Picker panels freeze while a profile or portrait request is in flight.
		if (!isUploading) {
			RegionUpdate();
			HeightUpdate();
			BloodUpdate();
			StyleUpdate();
			JobUpdate();
			HobbyUpdate();
			InterestUpdate();
			IdealUpdate();
		}
	}

	/// <summary>
	/// Opens the date picker with the current year and hidden month and a fixed day of 15; the
	/// choice comes back to BirthResult. Nothing happens if the object is missing.
	/// </summary>
	void BirthBtn()
	{
		GameObject time = GameObject.Find("BirthDate");
		if (time != null) {
			time.GetComponent<BirthDate>().OpenBirthDate(BirthResult, _year, BirthDate.GetHiddenMonth(_sign, _month), 15);
		}
	}

	/// <summary>
	/// The label shows the age as received, while _age and the stored player age go through
	/// GetHiddenAge.
	/// </summary>
	void BirthResult(int year, int month, int day, int age, int sign)
	{
		_year = year;
		_month = month;
		_day = day;
		_age = BirthDate.GetHiddenAge(age);
		_sign = sign;

		_label_BirthAndAge.text = string.Concat(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGISTER_YEARS, age), GetBirthSignName(sign));
		
		// Year Y with hidden month 3 gives "Y-03-15"; the month is padded to two digits and the
		// day is always 15.
		_birthday = _year.ToString() + "-" + BirthDate.GetHiddenMonth(sign, month).ToString("00") + "-15";
		GlobalData._localPlayerData._age = _age;
		// An unchosen interest area shows age-dependent placeholder text, so it is rebuilt
		// whenever the age changes.
		if(_comeArea == 0) {
			_label_Interest.text = GlobalData.GetGradeText(_comeArea, _age);
		}
	}

	/// <summary>
	/// The three consent buttons toggle the check line on their own sprite; the three guide buttons
	/// open terms pane 0, 1 or 2.
	/// </summary>
	void BtnPersonConfirm(GameObject obj)
	{
		string strName = obj.name;
		switch(strName) {
		case "selectAllClauses":
			if(_allClausesLine.enabled) {
				_allClausesLine.enabled = false;
			} else {
				_allClausesLine.enabled = true;
			}
			break;
		case "personality_Consent":
			if(_personallityClausesLine.enabled) {
				_personallityClausesLine.enabled = false;
			} else {
				_personallityClausesLine.enabled = true;
			}
			break;
		case "other_Consent":
			if(_storyClausesLine.enabled) {
				_storyClausesLine.enabled = false;
			} else {
				_storyClausesLine.enabled = true;
			}
			break;
		case "clausesGuide":
			ClausesActive(0);
			break;
		case "clausesGuide2":
			ClausesActive(1);
			break;
		case "clausesGuide3":
			ClausesActive(2);
			break;
		}
	}

	string GetBirthSignName(int sign)
	{
		// sign is 1-based: sign 5 becomes case 4 and returns the dragon text; values outside 1 to
		// 12 return an empty string.
		switch(sign-1) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_RAT);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_OX);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_TIGER);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_RABBIT);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_DRAGON);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_SNAKE);
		case 6:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_HORSE);
		case 7:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_SHEEP);
		case 8:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_MONKEY);
		case 9:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CHICKEN);
		case 10:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_DOG);
		case 11:
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_PIG);
		}
		return string.Empty;
	}

	/// <summary>
	/// Finds the terms window, guide, camera and three panes, hides them, and empties the text
	/// cache so each pane's file is read on its first open.
	/// </summary>
	void ClausesInit()
	{
		_clauesWnd = GameObject.Find("Clause");
		_clausesGuide = GameObject.Find("Clause_Guide");
		_clausesCamera = GameObject.Find("Clause_Object");
		_clausesViewObj[0] = GameObject.Find("Pop_service");
		_clausesViewObj[1] = GameObject.Find("Pop_contents");
		_clausesViewObj[2] = GameObject.Find("Pop_contract");
		_clausesTitle = GameObject.Find("clause_text").GetComponent<UILabel>();
		_clausesPanelAni = _clauesWnd.GetComponent<Animation>();

		_clausesState = eCLAUSES_STATE.Idle;
		_clauesWnd.SetActiveRecursively(false);
		_clausesGuide.SetActiveRecursively(false);

		_policyViewString[0] = null;
		_policyViewString[1] = null;
		_policyViewString[2] = null;
		// The panes' parent is stretched by _screenScale like the picker tables.
		SetCameraRatio(_clausesViewObj[0].transform.parent, _clausesCamera.transform);
	}

	void ClausesUpdate()
	{
		switch(_clausesState) {
		case eCLAUSES_STATE.Idle:
			break;
		case eCLAUSES_STATE.Loading:
			_clauesWnd.SetActiveRecursively(true);
			_clausesGuide.SetActiveRecursively(true);
			_clausesCamera.active = false;

			// Only the other panes are turned off; the chosen pane is left as it was.
			for (int i = 0; i < 3; ++i) {
				if (_clausesValue != i)
					_clausesViewObj[i].active = false;

			}
			_clausesPanelAni.Play();
			_clausesState = eCLAUSES_STATE.PlayAni;
			break;
		case eCLAUSES_STATE.PlayAni:
			// The pane camera stays off until the opening animation ends, then it comes back and
			// the state rests at Idle.
			if (!_clausesPanelAni.isPlaying) {
				_clausesCamera.active = true;
				_clausesCamera.camera.enabled = true;
				_clausesState = eCLAUSES_STATE.Idle;
			}
			break;
		// Close only steps to Hide, so the window is hidden on the following frame.
		case eCLAUSES_STATE.Close:
			_clausesState = eCLAUSES_STATE.Hide;
			break;
		case eCLAUSES_STATE.Hide:
			_clausesCamera.active = false;
			_clauesWnd.SetActiveRecursively(false);
			_clausesGuide.SetActiveRecursively(false);
			_clausesState = eCLAUSES_STATE.Idle;
			break;
		}
	}

	/// <summary>
	/// viewNum must be 0, 1 or 2 because it indexes the pane arrays. The method sets Loading, fills
	/// the pane on first open, sets the title, disables the camera and its spring, and puts the
	/// camera back at local (0, 300, 0).
	/// </summary>
	void ClausesActive(int viewNum)
	{
		_clausesState = eCLAUSES_STATE.Loading;
		_DownObject.SetActiveRecursively(false);

		_clausesValue = viewNum;

		// A file is read once per pane; a null result leaves the cache null and the pane's
		// existing text unchanged.
		if (_policyViewString[viewNum] == null) {
			_policyViewString[viewNum] = ReadClausesString(viewNum);
			if(_policyViewString[viewNum] != null)
				_clausesViewObj[viewNum].GetComponent<UILabel>().text = _policyViewString[viewNum];
		}

		switch(viewNum) {
		case 0:
			_clausesTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_THE_RULES);
			break;
		case 1:
			_clausesTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_POLICY_1);
			break;
		case 2:
			_clausesTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_POLICY_2);
			break;
		}

		_clausesCamera.camera.enabled = false;

		SpringPosition springPosition = _clausesCamera.GetComponent<SpringPosition>();
		if (springPosition != null) {
			springPosition.enabled = false;
			springPosition.target = Vector3.zero;
		}
		_clausesCamera.transform.localPosition = new Vector3(0.0f, 300.0f, 0.0f);
	}

	void ClausesInActive()
	{
		_clausesState = eCLAUSES_STATE.Close;
		_DownObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Desktop players and editors read from StreamingAssets/Policy under dataPath, and iPhone and
	/// Android from persistentDataPath/Policy. Any other platform keeps an empty prefix and reads a
	/// bare file name. Index 0 is policy.txt, 1 service.txt and 2 privacy.txt; other indices leave
	/// the directory path. Returns the whole file, or null when the file is absent.
	/// </summary>
	string ReadClausesString(int index)
	{
		string dataPath = string.Empty;
		if ((Application.platform == RuntimePlatform.WindowsPlayer) ||
		    (Application.platform == RuntimePlatform.OSXPlayer) ||
		    (Application.platform == RuntimePlatform.WindowsEditor) ||
		     (Application.platform == RuntimePlatform.OSXEditor)) {
			dataPath = Application.dataPath + "/StreamingAssets/Policy/";
		} else if ((Application.platform == RuntimePlatform.IPhonePlayer) ||
				   (Application.platform == RuntimePlatform.Android)) {
			dataPath = Application.persistentDataPath + "/Policy/";
		}

		switch (index) {
		case 0:
			dataPath = dataPath + "policy.txt";
			break;
		case 1:
			dataPath = dataPath + "service.txt";
			break;
		case 2:
			dataPath = dataPath + "privacy.txt";
			break;
		}

		FileInfo progreessFI = new FileInfo(dataPath);
		if (progreessFI.Exists) {
			StreamReader sr = new StreamReader(dataPath);
			string readData = sr.ReadToEnd();
			sr.Close();
			return readData;
		}
		return null;
	}

	/// <summary>
	/// An empty stored sex keeps NONE, "Female" gives FEMALE and any other text gives MALE; only
	/// the chosen side's background sprite changes.
	/// </summary>
	void GenderInit()
	{
		UISlicedSprite gender_Background_Boy = GameObject.Find("Gender_Background_Boy").GetComponent<UISlicedSprite>();
		UISlicedSprite gender_Background_Girl = GameObject.Find("Gender_Background_Girl").GetComponent<UISlicedSprite>();
		string strFemale = GlobalData._localPlayerData._sex;
		if(strFemale == string.Empty) {
			return;
		} else if(strFemale == "Female"){
			_gender = GENDER.FEMALE;
			gender_Background_Girl.spriteName = "select_BG_girl_default";
		} else {
			_gender = GENDER.MALE;
			gender_Background_Boy.spriteName = "select_BG_boy_default";
		}
	}

	/// <summary>
	/// Tapping the current gender only redraws its "on" sprite. Switching gender resets style and
	/// ideal to 0, because the two genders see different option sets (eight against six).
	/// </summary>
	void SelectGender(GameObject obj)
	{
		UISprite genderBackground_Boy = GameObject.Find("Gender_Background_Boy").GetComponent<UISprite>();
		UISprite genderBackground_Girl = GameObject.Find("Gender_Background_Girl").GetComponent<UISprite>();
		string strName = obj.name;
		switch(strName) {
		case "gender_Boy":
			if (_gender == GENDER.MALE) {
				genderBackground_Boy.spriteName = "select_BG_boy_on";
			} else {
				_gender = GENDER.MALE;
				genderBackground_Girl.spriteName = "select_BG_girl_off";
				genderBackground_Boy.spriteName = "select_BG_boy_on";
				if (_style_value != 0) {
					_style_value = 0;
					_label_Style.text = ProfileBox.GetProfileText_NodeStyle(_style_value);
				}
				if (_ideal_value != 0) {
					_ideal_value = 0;
					_label_Ideal.text = ProfileBox.GetProfileText_NodeIdeal(_ideal_value);
				}
			}
			break;
		case "gender_Girl":
			if (_gender == GENDER.FEMALE) {
				genderBackground_Girl.spriteName = "select_BG_girl_on";
			} else {
				_gender = GENDER.FEMALE;
				genderBackground_Girl.spriteName = "select_BG_girl_on";
				genderBackground_Boy.spriteName = "select_BG_boy_off";
				if (_style_value != 0) {
					_style_value = 0;
					_label_Style.text = ProfileBox.GetProfileText_NodeStyle(_style_value);
				}
				if (_ideal_value != 0) {
					_ideal_value = 0;
					_label_Ideal.text = ProfileBox.GetProfileText_NodeIdeal(_ideal_value);
				}
			}
			break;
		}
	}

	/// <summary>
	/// The label is filled only for an existing member; a new member keeps the scene's placeholder
	/// text.
	/// </summary>
	void RegionInit()
	{
		_label_Region = GameObject.Find("area_text").GetComponent<UILabel>();
		_region_value = GlobalData._localPlayerData._region;
		if (GlobalData._localPlayerData._nickName != string.Empty) {
			_label_Region.text = GlobalData.GetItemName(GlobalData._localPlayerData._region);
		}
		_region = GameObject.Find("Region");
		_regionGuide = GameObject.Find("Region_Guide");
		_regionViewObj = GameObject.Find("Region_Object");
		_regionAni = GameObject.Find("Region").GetComponent<Animation>();
		_regionState = eREGION_STATE.Type_IDLE;
		// The view camera is placed at y 10000, the same start used for the job and interest
		// tables.
		ViewItemSet(GameObject.Find("AREA_ITEM_TABLE").transform, _regionViewObj.transform, new Vector3(0f, 10000f, -1f));

		_region.SetActiveRecursively(false);
		_regionGuide.SetActiveRecursively(false);
	}

	/// <summary>
	/// Region panel cycle: Loading shows the panel and guide and plays the animation, the item view
	/// appears when the animation ends, and Hide turns everything off.
	/// </summary>
	void RegionUpdate()
	{
		switch (_regionState) {
		case eREGION_STATE.Type_IDLE:
			break;
		case eREGION_STATE.Type_LOADING:
			_region.SetActiveRecursively(true);
			_regionGuide.SetActiveRecursively(true);
			_regionViewObj.active = false;
			_regionAni.Play();

			_regionState = eREGION_STATE.Type_PLAY_ANI;
			break;
		case eREGION_STATE.Type_PLAY_ANI:
			if (!_regionAni.isPlaying) {
				_regionViewObj.active = true;
				_regionState = eREGION_STATE.Type_IDLE;
			}
			break;
		case eREGION_STATE.Type_CLOSE:
			_regionState = eREGION_STATE.Type_HIDE;
			break;
		case eREGION_STATE.Type_HIDE:
			_regionViewObj.active = false;
			_region.SetActiveRecursively(false);
			_regionGuide.SetActiveRecursively(false);
			_regionState = eREGION_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// Buttons regionSelect_Region1 to regionSelect_Region17 each set a fixed region code and
	/// localized name and close the panel. An unmatched name changes nothing except the background
	/// colour set below.
	/// </summary>
	void RegionBtnProc(GameObject obj)
	{
		string strRegion = obj.name;
		switch(strRegion) {
		case "regionSelect_Region1":
			_region_value =(int)eREGION_CODE.KR;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_KR);
			RegionInActive();
			break;
		case "regionSelect_Region2":
			_region_value =(int)eREGION_CODE.US;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_US);
			RegionInActive();
			break;
		case "regionSelect_Region3":
			_region_value =(int)eREGION_CODE.JP;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_JP);
			RegionInActive();
			break;
		case "regionSelect_Region4":
			_region_value =(int)eREGION_CODE.CH;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_CH);
			RegionInActive();
			break;
		case "regionSelect_Region5":
			_region_value =(int)eREGION_CODE.TW;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_TW);
			RegionInActive();
			break;
		case "regionSelect_Region6":
			_region_value =(int)eREGION_CODE.TH;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_TH);
			RegionInActive();
			break;
		case "regionSelect_Region7":
			_region_value =(int)eREGION_CODE.PH;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_PH);
			RegionInActive();
			break;
		case "regionSelect_Region8":
			_region_value =(int)eREGION_CODE.MY;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_MY);
			RegionInActive();
			break;
		case "regionSelect_Region9":
			_region_value =(int)eREGION_CODE.SG;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_SG);
			RegionInActive();
			break;
		case "regionSelect_Region10":
			_region_value =(int)eREGION_CODE.ID;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_ID);
			RegionInActive();
			break;
		case "regionSelect_Region11":
			_region_value =(int)eREGION_CODE.VI;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_VI);
			RegionInActive();
			break;
		case "regionSelect_Region12":
			_region_value =(int)eREGION_CODE.CA;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_CA);
			RegionInActive();
			break;
		case "regionSelect_Region13":
			_region_value =(int)eREGION_CODE.BR;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_BR);
			RegionInActive();
			break;
		case "regionSelect_Region14":
			_region_value =(int)eREGION_CODE.RU;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_RU);
			RegionInActive();
			break;
		case "regionSelect_Region15":
			_region_value =(int)eREGION_CODE.IN;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_IN);
			RegionInActive();
			break;
		case "regionSelect_Region16":
			_region_value =(int)eREGION_CODE.AU;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_AU);
			RegionInActive();
			break;
		case "regionSelect_Region17":
			_region_value =(int)eREGION_CODE.ETC;
			_label_Region.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGION_ETC);
			RegionInActive();
			break;
		}
		SetInputBoxColor(_regionBG, false);
	}

	/// <summary>
	/// With the country box enabled, the panel state machine is bypassed; the chosen code arrives
	/// in CloseCountryBox.
	/// </summary>
	void RegionActive()
	{
		if(GlobalData._isUseCountryBox) {
			OpenCountryBox();
			return;
		}
		_regionState = eREGION_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void RegionInActive()
	{
		_regionState = eREGION_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void HeightInit()
	{
		_label_Height = GameObject.Find("height_text").GetComponent<UILabel>();
		_height = GameObject.Find("Height");
		_heightGuide = GameObject.Find("Height_Guide");
		_heightViewObj = GameObject.Find("Height_Object");
		_heightAni = GameObject.Find("Height").GetComponent<Animation>();
		_heightState = eHEIGHT_STATE.Type_IDLE;

		_height_value = GlobalData._localPlayerData._height;

		// Item backgrounds in this table are scaled to 0.49 instead of the default 1.
		ViewItemSet(GameObject.Find("HEIGHT_ITEM_TABLE").transform, _heightViewObj.transform, new Vector3(0f, 0f, -0.5f), new Vector3(0.49f, 0.49f, 1f));

		_height.SetActiveRecursively(false);
		_heightGuide.SetActiveRecursively(false);
	}

	void HeightUpdate()
	{
		switch (_heightState) {
		case eHEIGHT_STATE.Type_IDLE:
			break;
		case eHEIGHT_STATE.Type_LOADING:
			_height.SetActiveRecursively(true);
			_heightGuide.SetActiveRecursively(true);

			_heightViewObj.active = false;
			_heightAni.Play();

			_heightState = eHEIGHT_STATE.Type_PLAY_ANI;
			break;
		case eHEIGHT_STATE.Type_PLAY_ANI:
			if (!_heightAni.isPlaying) {
				_heightViewObj.active = true;
				_heightState = eHEIGHT_STATE.Type_IDLE;
			}
			break;
		case eHEIGHT_STATE.Type_CLOSE:
			_heightState = eHEIGHT_STATE.Type_HIDE;
			break;
		case eHEIGHT_STATE.Type_HIDE:
			_heightViewObj.active = false;
			_height.SetActiveRecursively(false);
			_heightGuide.SetActiveRecursively(false);
			_heightState = eHEIGHT_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// The button's name is its value. A name of "165" stores 165 and shows the text ProfileBox
	/// gives for it; a non-numeric name is ignored and the panel stays open.
	/// </summary>
	void HeightBtnProc(GameObject obj)
	{
		int heightNum = 0;
		if (int.TryParse(obj.name, out heightNum)) {
			_height_value = heightNum;
			_label_Height.text = ProfileBox.GetProfileText_NodeHeight(heightNum);
			HeightInActive();
		}
	}

	void HeightActive()
	{
		_heightState = eHEIGHT_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void HeightInActive()
	{
		_heightState = eHEIGHT_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void BloodInit()
	{
		_label_Blood = GameObject.Find("blood_text").GetComponent<UILabel>();
		_blood = GameObject.Find("Blood");
		_bloodAni = GameObject.Find("Blood").GetComponent<Animation>();

		// Known blood types are copied to the label and an empty value shows the unknown text; any
		// other stored value leaves the label as the scene set it.
		switch (GlobalData._localPlayerData._bloodType) {
		case "A":
			_label_Blood.text = "A";
			break;
		case "B":
			_label_Blood.text = "B";
			break;
		case "AB":
			_label_Blood.text = "AB";
			break;
		case "O":
			_label_Blood.text = "O";
			break;
		case "":
			_label_Blood.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_BLOOD_UNKNOWE);
			break;
		}

		_blood.SetActiveRecursively(false);
	}

	/// <summary>
	/// The blood panel has no guide or item view, so its cycle only toggles the panel and waits for
	/// the animation.
	/// </summary>
	void BloodUpdate()
	{
		switch (_bloodState) {
		case eBLOOD_STATE.Type_IDLE:
			break;
		case eBLOOD_STATE.Type_LOADING:
			_blood.SetActiveRecursively(true);

			_bloodAni.Play();
			_bloodState = eBLOOD_STATE.Type_PLAY_ANI;
			break;
		case eBLOOD_STATE.Type_PLAY_ANI:
			if (!_bloodAni.isPlaying) {
				_bloodState = eBLOOD_STATE.Type_IDLE;
			}
			break;
		case eBLOOD_STATE.Type_CLOSE:
			_bloodState = eBLOOD_STATE.Type_HIDE;
			break;
		case eBLOOD_STATE.Type_HIDE:
			_blood.SetActiveRecursively(false);
			_bloodState = eBLOOD_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// The label text is the only record of the chosen type; RecvRegisterMember and
	/// UpdateGlobalData both read _label_Blood.text.
	/// </summary>
	void BloodBtnProc(GameObject obj)
	{
		string strName = obj.name;
		switch(strName) {
		case "A":
			_label_Blood.text = "A";
			BloodInActive();
			break;
		case "B":
			_label_Blood.text = "B";
			BloodInActive();
			break;
		case "O":
			_label_Blood.text = "O";
			BloodInActive();
			break;
		case "AB":
			_label_Blood.text = "AB";
			BloodInActive();
			break;
		}
	}

	void BloodActive()
	{
		_bloodState = eBLOOD_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void BloodInActive()
	{
		_bloodState = eBLOOD_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void StyleInit()
	{
		_label_Style = GameObject.Find("style_text").GetComponent<UILabel>();

		_style = GameObject.Find("Style");
		_styleGuide = GameObject.Find("Style_Guide");
		_styleViewObj = GameObject.Find("Style_Object");
		_styleAni = GameObject.Find("Style").GetComponent<Animation>();
		_styleState = eSTYLE_STATE.Type_IDLE;
		// Finds Style_0 to Style_7 by name; StyleUpdate later shows six or all eight of them.
		for (int i = 0; i < 8; ++i) {
			_styleSetting[i] = GameObject.Find("Style_" + i);
		}

		_style_value = GlobalData._localPlayerData._style;
		_styleTable = GameObject.Find("STYLE_ITEM_TABLE").transform;
		ViewItemSet(_styleTable, _styleViewObj.transform, new Vector3(0f, 0f, -0.050f));
		_style.SetActiveRecursively(false);
		_styleGuide.SetActiveRecursively(false);
	}

	void StyleUpdate()
	{
		switch (_styleState) {
		case eSTYLE_STATE.Type_IDLE:
			break;
		case eSTYLE_STATE.Type_LOADING:
			_style.SetActiveRecursively(true);
			_styleGuide.SetActiveRecursively(true);

			_styleViewObj.active = false;
			_styleAni.Play();

			_styleState = eSTYLE_STATE.Type_PLAY_ANI;

			// Female players see all eight options; male and unset genders see the first six.
			// Reposition re-lays out the grid so hidden items leave no gaps.
			if (_gender == GENDER.FEMALE) {
				_styleSetting[0].SetActiveRecursively(true);
				_styleSetting[1].SetActiveRecursively(true);
				_styleSetting[2].SetActiveRecursively(true);
				_styleSetting[3].SetActiveRecursively(true);
				_styleSetting[4].SetActiveRecursively(true);
				_styleSetting[5].SetActiveRecursively(true);
				_styleSetting[6].SetActiveRecursively(true);
				_styleSetting[7].SetActiveRecursively(true);
				_styleTable.GetComponent<UIGrid>().Reposition();
			} else {
				_styleSetting[0].SetActiveRecursively(true);
				_styleSetting[1].SetActiveRecursively(true);
				_styleSetting[2].SetActiveRecursively(true);
				_styleSetting[3].SetActiveRecursively(true);
				_styleSetting[4].SetActiveRecursively(true);
				_styleSetting[5].SetActiveRecursively(true);
				_styleSetting[6].SetActiveRecursively(false);
				_styleSetting[7].SetActiveRecursively(false);
				_styleTable.GetComponent<UIGrid>().Reposition();
			}
			break;
		case eSTYLE_STATE.Type_PLAY_ANI:
			if (!_styleAni.isPlaying) {
				_styleViewObj.active = true;
				_styleState = eSTYLE_STATE.Type_IDLE;
			}
			break;
		case eSTYLE_STATE.Type_CLOSE:
			_styleState = eSTYLE_STATE.Type_HIDE;
			break;
		case eSTYLE_STATE.Type_HIDE:
			_styleViewObj.active = false;
			_style.SetActiveRecursively(false);
			_styleGuide.SetActiveRecursively(false);
			_styleState = eSTYLE_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// Works like HeightBtnProc: a numeric button name becomes the style value, and other names are
	/// ignored.
	/// </summary>
	void StyleBtnProc(GameObject obj)
	{
		int styleNum = 0;
		if (int.TryParse(obj.name, out styleNum)) {
			_style_value = styleNum;
			_label_Style.text = ProfileBox.GetProfileText_NodeStyle(styleNum);
			StyleInActive();
		}
	}

	void StyleActive()
	{
		_styleState = eSTYLE_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void StyleInActive()
	{
		_styleState = eSTYLE_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void JobInit()
	{
		_label_Job = GameObject.Find("job_text").GetComponent<UILabel>();

		_job = GameObject.Find("Job");
		_jobGuide = GameObject.Find("Job_Guide");
		_jobViewObj = GameObject.Find("Job_Object");
		_jobAni = GameObject.Find("Job").GetComponent<Animation>();
		_jobState = eJOB_STATE.Type_IDLE;

		_job_value = GlobalData._localPlayerData._job;
		// The job table's camera also starts at y 10000.
		ViewItemSet(GameObject.Find("JOB_ITEM_TABLE").transform, _jobViewObj.transform, new Vector3(0f, 10000f, -1f));

		_job.SetActiveRecursively(false);
		_jobGuide.SetActiveRecursively(false);
	}

	void JobUpdate()
	{
		switch (_jobState) {
		case eJOB_STATE.Type_IDLE:
			break;
		case eJOB_STATE.Type_LOADING:
			_job.SetActiveRecursively(true);
			_jobGuide.SetActiveRecursively(true);
			_jobViewObj.active = false;
			_jobAni.Play();

			_jobState = eJOB_STATE.Type_PLAY_ANI;
			break;
		case eJOB_STATE.Type_PLAY_ANI:
			if (!_jobAni.isPlaying) {
				_jobViewObj.active = true;
				_jobState = eJOB_STATE.Type_IDLE;
			}
			break;
		case eJOB_STATE.Type_CLOSE:
			_jobState = eJOB_STATE.Type_HIDE;
			break;
		case eJOB_STATE.Type_HIDE:
			_jobViewObj.active = false;
			_job.SetActiveRecursively(false);
			_jobGuide.SetActiveRecursively(false);
			_jobState = eJOB_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// A numeric button name becomes the job value; other names leave the panel open.
	/// </summary>
	void JobBtnProc(GameObject obj)
	{
		int jobNum = 0;
		if (int.TryParse(obj.name, out jobNum)) {
			_job_value = jobNum;
			_label_Job.text = ProfileBox.GetProfileText_NodeJob(jobNum);
			JobInActive();
		}
	}

	void JobActive()
	{
		_jobState = eJOB_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void JobInActive()
	{
		_jobState = eJOB_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void HobbyInit()
	{
		_label_Hobby = GameObject.Find("hobby_text").GetComponent<UILabel>();

		_hobby = GameObject.Find("Hobby");
		_hobbyGuide = GameObject.Find("Hobby_Guide");
		_hobbyViewObj = GameObject.Find("Hoddy_Object");
		_hobbyAni = GameObject.Find("Hobby").GetComponent<Animation>();
		_hobbyState = eHOBBY_STATE.Type_IDLE;

		_hobby_value = GlobalData._localPlayerData._hobby;
		// The hobby table keeps the default item scale.
		ViewItemSet(GameObject.Find("HOBBY_ITEM_TABLE").transform, _hobbyViewObj.transform, new Vector3(0, 0, -1.0f));

		_hobby.SetActiveRecursively(false);
		_hobbyGuide.SetActiveRecursively(false);
	}

	void HobbyUpdate()
	{
		switch (_hobbyState) {
		case eHOBBY_STATE.Type_IDLE:
			break;
		case eHOBBY_STATE.Type_LOADING:
			_hobby.SetActiveRecursively(true);
			_hobbyGuide.SetActiveRecursively(true);
			_hobbyViewObj.active = false;
			_hobbyAni.Play();

			_hobbyState = eHOBBY_STATE.Type_PLAY_ANI;
			break;
		case eHOBBY_STATE.Type_PLAY_ANI:
			if (!_hobbyAni.isPlaying) {
				_hobbyViewObj.active = true;
				_hobbyState = eHOBBY_STATE.Type_IDLE;
			}
			break;
		case eHOBBY_STATE.Type_CLOSE:
			_hobbyState = eHOBBY_STATE.Type_HIDE;
			break;
		case eHOBBY_STATE.Type_HIDE:
			_hobbyViewObj.active = false;
			_hobby.SetActiveRecursively(false);
			_hobbyGuide.SetActiveRecursively(false);
			_hobbyState = eHOBBY_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// A numeric button name becomes the hobby value; other names leave the panel open.
	/// </summary>
	void HobbyBtnProc(GameObject obj)
	{
		int hobbyNum = 0;
		if (int.TryParse(obj.name, out hobbyNum)) {
			_hobby_value = hobbyNum;
			_label_Hobby.text = ProfileBox.GetProfileText_NodeHobby(hobbyNum);
			HobbyInActive();
		}
	}

	void HobbyActive()
	{
		_hobbyState = eHOBBY_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void HobbyInActive()
	{
		_hobbyState = eHOBBY_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void InterestInit()
	{
		_label_Interest = GameObject.Find("interest_text").GetComponent<UILabel>();

		_interest = GameObject.Find("Interest");
		_interestGuide = GameObject.Find("InterestArea_Guide");
		_interestViewObj = GameObject.Find("Interest_Object");
		_interestAni = GameObject.Find("Interest").GetComponent<Animation>();
		_interestState = eINTEREST_STATE.Type_IDLE;
		_label_InterestAreaTxt = GameObject.Find("InterestAreaTxt").GetComponent<UILabel>();
		// An existing member gets the stored interest area and its age-dependent label; a new
		// member keeps 0.
		if(GlobalData._localPlayerData._nickName != string.Empty) {
			_label_Interest.text = GlobalData.GetGradeText(GlobalData._localPlayerData._comeArea, GlobalData._localPlayerData._age);
			_comeArea = GlobalData._localPlayerData._comeArea;
		}

		ViewItemSet(GameObject.Find("INTERESTAREA_ITEM_TABLE").transform, _interestViewObj.transform, new Vector3(0.0f, 10000f, -1.0f));

		_interest.SetActiveRecursively(false);
		_interestGuide.SetActiveRecursively(false);
	}

	void InterestUpdate()
	{
		switch (_interestState) {
		case eINTEREST_STATE.Type_IDLE:
			break;
		case eINTEREST_STATE.Type_LOADING:
			_interest.SetActiveRecursively(true);
			_interestGuide.SetActiveRecursively(true);
			_interestViewObj.active = false;
			_interestAni.Play();

			_interestState = eINTEREST_STATE.Type_PLAY_ANI;
			break;
		case eINTEREST_STATE.Type_PLAY_ANI:
			if (!_interestAni.isPlaying) {
				_interestViewObj.active = true;
				_interestState = eINTEREST_STATE.Type_IDLE;
			}
			break;
		case eINTEREST_STATE.Type_CLOSE:
			_interestState = eINTEREST_STATE.Type_HIDE;
			break;
		case eINTEREST_STATE.Type_HIDE:
			_interestViewObj.active = false;
			_interest.SetActiveRecursively(false);
			_interestGuide.SetActiveRecursively(false);
			_interestState = eINTEREST_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// _comeArea changes only when the button name is numeric, but the label is always rebuilt and
	/// the panel always closes.
	/// </summary>
	void InterestBtnProc(GameObject obj)
	{
		int interestNum = 0;
		if (int.TryParse(obj.name, out interestNum)) {
			_comeArea = interestNum;
		}

		_label_Interest.text = GlobalData.GetGradeText(interestNum, GlobalData._localPlayerData._age);

		InterestInActive();
		SetInputBoxColor(_interestBG, false);
	}

	void InterestActive()
	{
		_interestState = eINTEREST_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
		// The panel's description text is rebuilt with MULTI_INTEREST_AREA_DESC and the current
		// age each time it opens.
		_label_InterestAreaTxt.text = GlobalData.GetGradeText(GlobalData.MULTI_INTEREST_AREA_DESC, GlobalData._localPlayerData._age);
	}

	void InterestInActive()
	{
		_interestState = eINTEREST_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	void IdealInit()
	{
		_label_Ideal = GameObject.Find("Ideal_text").GetComponent<UILabel>();

		_ideal = GameObject.Find("Ideal");
		_idealGuide = GameObject.Find("Ideal_Guide");
		_idealViewObj = GameObject.Find("Ideal_object");
		_idealAni = GameObject.Find("Ideal").GetComponent<Animation>();
		_idealState = eIDEAL_STATE.Type_IDLE;
		// Finds Ideal_0 to Ideal_7 by name; IdealUpdate shows six or eight of them by gender.
		for (int i = 0; i < 8; ++i) {
			_idealSetting[i] = GameObject.Find("Ideal_" + i);
		}

		_ideal_value = GlobalData._localPlayerData._ideal;
		_idealTable = GameObject.Find("IDEAL_ITEM_TABLE").transform;
		ViewItemSet(_idealTable, _idealViewObj.transform, new Vector3(0, 0, -0.15f));
		_ideal.SetActiveRecursively(false);
		_idealGuide.SetActiveRecursively(false);
	}

	void IdealUpdate()
	{
		switch (_idealState) {
		case eIDEAL_STATE.Type_IDLE:
			break;
		case eIDEAL_STATE.Type_LOADING:
			_ideal.SetActiveRecursively(true);
			_idealGuide.SetActiveRecursively(true);

			_idealViewObj.active = false;
			_idealAni.Play();

			_idealState = eIDEAL_STATE.Type_PLAY_ANI;

			// Same gender rule as the style panel: female players see eight options, others see
			// six.
			if (_gender == GENDER.FEMALE) {
				_idealSetting[0].SetActiveRecursively(true);
				_idealSetting[1].SetActiveRecursively(true);
				_idealSetting[2].SetActiveRecursively(true);
				_idealSetting[3].SetActiveRecursively(true);
				_idealSetting[4].SetActiveRecursively(true);
				_idealSetting[5].SetActiveRecursively(true);
				_idealSetting[6].SetActiveRecursively(true);
				_idealSetting[7].SetActiveRecursively(true);
				_idealTable.GetComponent<UIGrid>().Reposition();
			} else {
				_idealSetting[0].SetActiveRecursively(true);
				_idealSetting[1].SetActiveRecursively(true);
				_idealSetting[2].SetActiveRecursively(true);
				_idealSetting[3].SetActiveRecursively(true);
				_idealSetting[4].SetActiveRecursively(true);
				_idealSetting[5].SetActiveRecursively(true);
				_idealSetting[6].SetActiveRecursively(false);
				_idealSetting[7].SetActiveRecursively(false);
				_idealTable.GetComponent<UIGrid>().Reposition();
			}
			break;
		case eIDEAL_STATE.Type_PLAY_ANI:
			if (!_idealAni.isPlaying) {
				_idealViewObj.active = true;
				_idealState = eIDEAL_STATE.Type_IDLE;
			}
			break;
		case eIDEAL_STATE.Type_CLOSE:
			_idealState = eIDEAL_STATE.Type_HIDE;
			break;
		case eIDEAL_STATE.Type_HIDE:
			_idealViewObj.active = false;
			_ideal.SetActiveRecursively(false);
			_idealGuide.SetActiveRecursively(false);
			_idealState = eIDEAL_STATE.Type_IDLE;
			break;
		}
	}

	/// <summary>
	/// A numeric button name becomes the ideal value; other names leave the panel open.
	/// </summary>
	void IdealBtnProc(GameObject obj)
	{
		int iealNum = 0;
		if (int.TryParse(obj.name, out iealNum)) {
			_ideal_value = iealNum;
			_label_Ideal.text = ProfileBox.GetProfileText_NodeIdeal(iealNum);
			IdealInActive();
		}
	}

	void IdealActive()
	{
		_idealState = eIDEAL_STATE.Type_LOADING;
		_DownObject.SetActiveRecursively(false);
	}

	void IdealInActive()
	{
		_idealState = eIDEAL_STATE.Type_CLOSE;
		_DownObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Checks run in order, and the first failure shows its message and returns: empty nickname,
	/// nickname rules, a bad word in the message, and no gender. When _isUsingDescription is set,
	/// the birth, region and interest labels are checked last. Passing moves the form to its second
	/// page.
	/// </summary>
	void BasicInfoFinish()
	{
		// Presses within MY_ROOM_TOUCH_DELAY seconds of the last accepted one are dropped.
		if(_delayClick > Time.time) {
			return;
		}
		_delayClick = Time.time + GlobalData.MY_ROOM_TOUCH_DELAY;

		if (_label_Confirm.text == string.Empty){
			MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_RECORRECT_NICKNAME));
			_DownObject.SetActiveRecursively(false);
			return;
		}

		if(!CheckNickname()) {
			return;
		}

		if (_label_Message.text != string.Empty) {
			if (GlobalData.IsBadWord(_label_Message.text)) {
				MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_RECORRECT_CARACHTER));
				_DownObject.SetActiveRecursively(false);
				SetInputBoxColor(_messageBG, false);
				return;
			}
		}

		if (_gender == GENDER.NONE) {
			MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CHOOSE_GENDER));
			_DownObject.SetActiveRecursively(false);
			return;
		}
		if (GlobalData._localPlayerData._nickName == string.Empty) {
			_strNickName = string.Empty;
			_strLoginCode = "loginCode";
		} else {
			_strNickName = "loginCode";
			_strLoginCode = "loginCode";
		}

		string agetext;
		// A label that still contains the localized YEARS text counts as unselected, so that text
		// marks an untouched birth, region or interest field.
		if(GlobalData._isUsingDescription) {
			agetext = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_YEARS);
			if(_label_BirthAndAge.text.IndexOf(agetext) >= 0) {
				MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CHOOSE_AGE));
				_DownObject.SetActiveRecursively(false);
				return;
			}

			if(_label_Region.text.IndexOf(agetext) >= 0) {
				MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CHOOSE_REGION));
				_DownObject.SetActiveRecursively(false);
				return;
			}

			if(_label_Interest.text.IndexOf(agetext) >= 0) {
				MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CHOOSE_INTEREST_AREA));
				_DownObject.SetActiveRecursively(false);
				return;
			}
		}

		// Records the ADBrix first-time event Custom8 when the first page is passed.
		ADBrix.FirstTimeExperience(ADBrix.EFirstTimeExperience.ADBrixEventTypeCustom8);

		UITexture uiCaraTexture = GameObject.Find("CaraTexture").GetComponent<UITexture>();
		uiCaraTexture.material.mainTexture = Resources.Load("imageCache/values/consent/Ico_01b_Personallity_Consent_activate") as Texture2D;

		// Swapping the two spots brings the consent page up and moves the first page down;
		// PrevBtnProc swaps them back.
		GameObject.Find("Guide_handling").transform.localPosition = _topMyRoomSpotLocalPos;
		GameObject.Find("Middle_panel_Personallity").transform.localPosition = _bottomMyRoomSpotLocalPos;
	}

	/// <summary>
	/// Each pass waits 0.01 seconds and adds one frame's deltaTime. Once the sum passes 0.1, the
	/// spinner turns another 30 degrees, so twelve steps make a full turn. It loops until stopped
	/// by the name in _loadingText.
	/// </summary>
	public IEnumerator RotateLoadingImage()
	{
		float delaytime = 0.0f;
		float rotateAngle = 360.0f;
		while (true) {
			delaytime += Time.deltaTime;
			yield return new WaitForSeconds(0.01f);
			if (delaytime > 0.1f) {
				delaytime = 0.0f;
				rotateAngle -= 30.0f;
				if (_middleBackground != null) {
					_middleBackground.transform.localEulerAngles = new Vector3(0.0f, 0.0f, rotateAngle);
				}
			}
		}
	}

	/// <summary>
	/// Reverses BasicInfoFinish: clears the consent image and puts the first page back on top.
	/// </summary>
	void PrevBtnProc()
	{
		UITexture uiCaraTexture = GameObject.Find("CaraTexture").GetComponent<UITexture>();
		uiCaraTexture.material.mainTexture = Resources.Load("imageCache/values/emptyImage/emptyImage") as Texture2D;
		GameObject.Find("Guide_handling").transform.localPosition = _bottomMyRoomSpotLocalPos;
		GameObject.Find("Middle_panel_Personallity").transform.localPosition = _topMyRoomSpotLocalPos;
	}

	/// <summary>
	/// Starts the submit chain: the backdrop, spinner and time check start, then the account
	/// request goes out. Its reply is handled by Recv_sendUpdateAccountData, and a failure by
	/// Error_sendUpdateAccountData.
	/// </summary>
	void FinishBtnProc()
	{
		_finishingBgPopup.SetActiveRecursively(true);
		_middleBackground.enabled = true;

		StartCoroutine(_loadingText);
		GameObject.Find("NetTimeChecker").GetComponent<NetTimeChecker>().StartTimeCheck();

		_netLoadScript.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_MODIFICATION));
		// Only the PRIVATE register type sends the stored account ID and password; other types
		// send null for both.
		if((int)GlobalData._loginServerResultClass._registerType == (int)eRequestType.Type_PRIVATE) {
			GlobalData.dataProtocol.ToggleDialog(_label_Confirm.text, _strNickName, _strLoginCode,
				GlobalData._loginUserData._accountID, GlobalData._loginUserData._accountPassword, Recv_sendUpdateAccountData, Error_sendUpdateAccountData);
		} else {
			GlobalData.dataProtocol.ToggleDialog(_label_Confirm.text, _strNickName, _strLoginCode,
				null, null, Recv_sendUpdateAccountData, Error_sendUpdateAccountData);
		}
	}

	void Recv_sendUpdateAccountData(string xmlData)
	{
		_netLoadScript.Net_LoadingOFF();
		// A null or unparsable reply ends in NetError. The CMD and RESULT_CODE nodes must exist,
		// because their text is parsed as integers.
		if (xmlData == null) {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL));
			return;
		}

		XmlDocument xmlDoc = new XmlDocument();
		try {
			xmlDoc.LoadXml(xmlData);
		} catch (XmlException) {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL));
			return;
		}

		XmlNode provider = xmlDoc.FirstChild;
		XmlNode cmdCodeNode = provider.SelectSingleNode(kNET_KEY.CMD);
		string cmdCode = cmdCodeNode.InnerText;

		XmlNode successCodeNode = provider.SelectSingleNode(kNET_KEY.RESULT_CODE);
		string successCode = successCodeNode.InnerText;

		string uid = null;
		XmlNode uidNode = provider.SelectSingleNode(kNET_KEY.UID);
		if(uidNode != null) {
			uid = uidNode.InnerText;
		}

		// The recommender UID is kept for after registration, when RealFinishRegisterMember opens
		// the recommendation popup.
		XmlNode recommUIDNode = provider.SelectSingleNode(kNET_KEY.RECOMM_UID);
		if (recommUIDNode != null) {
			_recommID = recommUIDNode.InnerText;
		}

		int ncmdCode = int.Parse(cmdCode);
		int nsuccessCode = int.Parse(successCode);
		// Success is decided by the command code: an ACCOUNT_UPDATE command stores any returned
		// UID and moves on to the profile request.
		if (ncmdCode == (int)eGAME_REQUEST.REQUEST_ACCOUNT_UPDATE) {
			if (uid != null) {
				GlobalData._localPlayerData._uid = uid;
			}
			RecvRegisterMember();
		} else if(nsuccessCode == (int)eRECOMMAND_CODE.RECOMMAND_ID_ERROR) {
			if (!_isLabelEdit) {
				RecvRegisterMember();
			} else {
				ReInputProfile(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_WRONG_NICKMANE));
			}
		} else if(nsuccessCode == (int)eGAME_RESULT.ACCOUNT_UPDATE_ERR_EXIST_NICKNAME) {
			ReInputProfile(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_WRONG_NICKNAME_OVERLAP));
		} else {
			_netLoadScript.Net_LoadingOFF();
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL_) + "command : " + ncmdCode
				+ "example : " + nsuccessCode + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FALL_TWO));
		}
	}

	void Error_sendUpdateAccountData()
	{
		_netLoadScript.Net_LoadingOFF();
		NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL));
	}

	/// <summary>
	/// Turns the form into strings for the profile request. Retries from Error_sendUpdateUserData
	/// and Error_sendAddPortrait also re-enter here, so each retry sends the whole form again.
	/// </summary>
	public void RecvRegisterMember()
	{
		string personneType = "None";
		switch(_gender) {
		case GENDER.FEMALE:
			personneType = "Female";
			break;
		case GENDER.MALE:
			personneType = "Male";
			break;
		}

		string age = _age.ToString();
		string birthday = _birthday;
		string region = _region_value.ToString();
		string giveMessage = _label_Message.text;
		string height = _height_value.ToString();
		string bloodType = _label_Blood.text;
		string style = _style_value.ToString();
		string jobState = _job_value.ToString();
		string purpose = _hobby_value.ToString();
		string comeArea = _comeArea.ToString();
		string aboutMe = _ideal_value.ToString();

		// Freezes the picker panels until a reply or retry clears the flag.
		isUploading = true;
		// No birth date chosen: default age and birthday are sent instead.
		if (birthday == null) {
			age = DEF_CODE.DEF_AGE;
			birthday = DEF_CODE.DEF_BIRTHDAY;
		}
		string defaultItem;
		// Only MALE gets the male default item; FEMALE and an unset gender both get the female
		// default.
		if (personneType == "Male") {
			defaultItem = DEF_ITEMS.MALE_DEFAULT;
		} else {
			defaultItem = DEF_ITEMS.FEMALE_DEFAULT;
		}

		GlobalData._localPlayerData._defaultItem = defaultItem;

		GlobalData.dataProtocol.ShowForm(personneType, age, birthday, region, giveMessage, height, bloodType, style,
			jobState, purpose, comeArea, aboutMe, defaultItem, string.Empty, string.Empty, false, Recv_sendUpdateUserData, Error_sendUpdateUserData);
	}

	void Recv_sendUpdateUserData(string xmlData)
	{
		// Resets _photoCount, so the retry limit counts consecutive failures only.
		isUploading = false;

		_photoCount = 0;
		if (xmlData == null) {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_USER_FAIL));
			return;
		}

		XmlDocument xmlDoc = new XmlDocument();
		try {
			xmlDoc.LoadXml(xmlData);
		} catch (XmlException) {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_USER_FAIL));
			return;
		}

		XmlNode provider = xmlDoc.FirstChild;
		XmlNode cmdCodeNode = provider.SelectSingleNode(kNET_KEY.CMD);
		string cmdCode = cmdCodeNode.InnerText;

		XmlNode successCodeNode = provider.SelectSingleNode(kNET_KEY.RESULT_CODE);
		string successCode = successCodeNode.InnerText;

		int ncmdCode = int.Parse(cmdCode);
		int nsuccessCode = int.Parse(successCode);
		// On success, the user data is refreshed from the reply only when it carries a UID; the
		// portrait removal loop starts either way.
		if (ncmdCode == (int)eGAME_REQUEST.REQUEST_USER_UPDATE) {
			XmlNode uidNode = provider.SelectSingleNode(kNET_KEY.UID);
			if (uidNode != null) {
				NetworkTitle.SetUserData(provider);
			}
			RemoveServerPhoto();
		} else {
			_netLoadScript.Net_LoadingOFF();
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_USER_FAIL_) + "command : " + ncmdCode
				+ "example : " + nsuccessCode + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FALL_TWO));
		}
	}

	/// <summary>
	/// Sends one removal request with the "TOP_Modify" key; Recv_sendRemovePortrait keeps calling
	/// back here until the server stops confirming removals.
	/// </summary>
	void RemoveServerPhoto()
	{
		_upLoadPhase = eUPLOAD_PHASE.RemoveServerPhoto;
		GlobalData.dataProtocol.FormatNode("TOP_Modify", Recv_sendRemovePortrait, Error_sendRemovePortrait);
	}

	/// <summary>
	/// Resets the login label and the retry state, then chooses the next step from the command code
	/// alone.
	/// </summary>
	public void Recv_sendRemovePortrait(string xmlString)
	{
		_label_Login.text = string.Empty;

		_photoCount = 0;
		isUploading = false;

		XmlDocument xmlDoc = new XmlDocument();
		try {
			xmlDoc.LoadXml(xmlString);
		} catch (XmlException) {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL));
			return;
		}

		XmlNode provider = xmlDoc.FirstChild;
		XmlNode cmdCodeNode = provider.SelectSingleNode(kNET_KEY.CMD);
		string cmdCode = cmdCodeNode.InnerText;

		XmlNode successCodeNode = provider.SelectSingleNode(kNET_KEY.RESULT_CODE);
		string successCode = successCodeNode.InnerText;

		int ncmdCode = int.Parse(cmdCode);
		int.Parse(successCode);
		// Each confirmed removal triggers another request; a reply with command 0 ends the loop
		// and starts the upload. Any other command ends in NetError.
		if (ncmdCode == (int)eGAME_REQUEST.REQUEST_PORTRAIT_REMOVE) {
			_removePhotoCount += 1;
			RemoveServerPhoto();
		} else if(ncmdCode == 0) {
			RegistPhoto();
		} else {
			_netLoadScript.Net_LoadingOFF();
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL));
		}
	}

	/// <summary>
	/// Retries share the _photoCount counter with the profile update request. Every successful
	/// reply resets it to 0, so the limit applies to consecutive failures only.
	/// </summary>
	public void Error_sendRemovePortrait(){
		// With a limit of N, a failing removal request is sent N+1 times in a row (the first try
		// plus N retries) before the error window appears.
		if(_photoCount < _maxRetryCount){
			_photoCount += 1;
			isUploading = false;
			RemoveServerPhoto();
		} else {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_CLAUSE_FAIL));
		}
	}

	/// <summary>
	/// Same rule for the profile request: it is resent through RecvRegisterMember until _photoCount
	/// reaches the limit, then NetError reports an upload failure.
	/// </summary>
	void Error_sendUpdateUserData()
	{
		if(_photoCount < _maxRetryCount){
			_photoCount += 1;
			isUploading = false;
			RecvRegisterMember();
		} else {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_UPLOAD_FAIL));
		}
	}

	/// <summary>
	/// With no photos chosen, registration finishes at once. Otherwise the photo at
	/// _uploadPhotosIndex is sent with its local copy, and the phase moves to Uploading so Update
	/// does not send it again.
	/// </summary>
	public void RegistPhoto(){
		isUploading = false;
		if(_uploadPhotos.Count == 0){
			RealFinishRegisterMember();
			return;
		}
		_upLoadPhase = eUPLOAD_PHASE.Uploading;

		GlobalData.dataProtocol.ProcessMenuItem(_uploadPhotos[_uploadPhotosIndex], _uploadLocalPhotos[_uploadPhotosIndex], recvResultAddPortrait, Error_sendAddPortrait);
	}

	/// <summary>
	/// A failed add restarts the whole chain from the profile request, then removal, then upload.
	/// _addPhotoCount caps these restarts, and it is not reset along the way.
	/// </summary>
	void Error_sendAddPortrait(){
		if(_addPhotoCount < _maxRetryCount){
			_addPhotoCount += 1;
			isUploading = false;
			RecvRegisterMember();
		} else {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_UPLOAD_FAIL));
		}
	}

	public void EmptyPortrait()
	{
		RealFinishRegisterMember();
	}

	public void recvResultAddPortrait(string xmlString)
	{
		// A reply, even an unparsable one, clears all retry state.
		isUploading = false;
		_photoCount = 0;
		_addPhotoCount = 0;
		XmlDocument xmlDoc = new XmlDocument();
		try {
			xmlDoc.LoadXml(xmlString);
		} catch (XmlException) {
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_UPLOAD_FAIL));
			return;
		}

		XmlNode provider = xmlDoc.FirstChild;
		XmlNode cmdCodeNode = provider.SelectSingleNode(kNET_KEY.CMD);
		// A command code of 0 is a failed add: the upload ends with the error window.
		if(int.Parse(cmdCodeNode.InnerText) == 0) {
			_netLoadScript.Net_LoadingOFF();
			NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_UPLOAD_FAIL));
			return;
		} else if (int.Parse(cmdCodeNode.InnerText) == (int)eGAME_REQUEST.REQUEST_PORTRAIT_ADD) {
			XmlNode pathNode = provider.SelectSingleNode(kNET_KEY.PORTRAIT_ORIGIN_URLPATH);
			if (pathNode != null) {
				// The URL of photo 0 also becomes the main portrait; every photo's URL goes into
				// the thumbnail map under its index.
				if (_uploadPhotosIndex == 0) {
					GlobalData._localPlayerData._portraitURL = pathNode.InnerText;
				}
				GlobalData._localPlayerData._thumbnailURL.Add(_uploadPhotosIndex, pathNode.InnerText);
			}

			// With two photos, the first reply makes the index 1, so the phase returns to
			// RegistPhoto and Update sends photo 1; the second reply makes it 2, which equals the
			// count, so registration finishes.
			_uploadPhotosIndex += 1;
			if(_uploadPhotosIndex == _uploadPhotos.Count) {
				_upLoadPhase = eUPLOAD_PHASE.EmptyPortrait;
				RealFinishRegisterMember();
			} else {
				_upLoadPhase = eUPLOAD_PHASE.RegistPhoto;
			}
		}
	}

	/// <summary>
	/// Stops the time check, loading backdrop and spinner, and commits the form to GlobalData. Then
	/// one exit runs: the recommendation popup, the one-time clan memo, or the success message and
	/// the MyRoom load.
	/// </summary>
	public void RealFinishRegisterMember()
	{
		NetTimeChecker netTimeChecker = GameObject.Find("NetTimeChecker").GetComponent<NetTimeChecker>();
		netTimeChecker.StopTimeCheck();

		_finishingBgPopup.SetActiveRecursively(false);
		_middleBackground.enabled = false;
		StopCoroutine(_loadingText);

		UpdateGlobalData();
		_netLoadScript.Net_LoadingOFF();

		if(_recommID != null) {
			OpenPopupRegistRecomm();
		} else if(isFirstEntryMyroom && (int)GlobalData._loginServerResultClass._registerType == (int)eRequestType.Type_FACEBOOK) {
			gameObject.GetComponent<ClanManager>().OpenClanMemo(_shortTimeMessage, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_INVITATION_MEMO), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_INVITATION_BTN), RealFinishRegisterMember);
			isFirstEntryMyroom = false;
		} else {
			MessageWndActive(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_MODIFICATION_SUCCESSFUL));
			CompletedRegistUser();
		}
	}

	/// <summary>
	/// The window is built once, and its UIInput is found by scanning the OnlyTextInoutButtonGroup
	/// children until one has that component. The input is cleared and the opening animation plays
	/// on every open.
	/// </summary>
	private void OpenPopupRegistRecomm()
	{
		_shortTimeMessage.InActivePopupBox();
		_shortTimeMessage.popupCamera.active = true;
		_shortTimeMessage.blackMask.active = false;

		if (_recommWindow == null) {
			UILabel tempLabel;
			_recommWindow = _shortTimeMessage.Add_ShortTimePrefab("RecommInput", gameObject, "BtnProc_RegRecomm", out tempLabel);

			for (int i = 0; i < _recommWindow.transform.GetChildCount(); ++i) {
				Transform buttonGroup = _recommWindow.transform.GetChild(i);
				if (buttonGroup.name == "OnlyTextInoutButtonGroup") {
					for (int j = 0; j < buttonGroup.GetChildCount(); ++j) {
						Transform buttonSub = buttonGroup.GetChild(j);
						_recommInput = buttonSub.GetComponent<UIInput>();
						if (_recommInput != null) {
							break;
						}
					}
				}
			}
		}
		if(_recommInput != null) {
			_recommInput.text = string.Empty;
		}

		_recommWindow.SetActiveRecursively(true);
		
		_recommWindow.GetComponent<Animation>().Play();
	}

	/// <summary>
	/// Closes the popup first. OK needs a non-empty code of at least MINCOUNT_PASSWD characters,
	/// which it sends through SaveAction with "recommend". Cancel leaves for MyRoom without a
	/// recommender.
	/// </summary>
	void BtnProc_RegRecomm(GameObject obj)
	{
		_shortTimeMessage.Close_Popup();
		string strName = obj.name;
		switch(strName) {
		case "Recom_OK":
			if (_recommInput.text == string.Empty || _recommInput.text.Length < CONSTRAINT.MINCOUNT_PASSWD) {
				PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_INVITATION_PERMISSION));
				return;
			}

			_netLoadScript.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_INVITATION_CHECK));
			GlobalData.dataProtocol.SaveAction(_recommInput.text, "recommend", Recv_sendReqFriendUIDbyNickID, Error_sendReqsendReqFriendUIDbyNickID);

			break;
		case "Recom_Cancel":
			RecommCompleted();
			break;
		}
	}

	/// <summary>
	/// Reached from Cancel, from Escape, and by name from the success popup's button. It closes the
	/// popup and loads MyRoom with the loading text.
	/// </summary>
	void RecommCompleted()
	{
		_shortTimeMessage.Close_Popup();
		_phase = eScene_Phase.Type_LOADING_NEXT;
		GlobalData._previousRoom = (int)SceneState.eSceneType_Myroom;
		GotoMyRoom();
		_netLoadScript.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_ASYNC_HANDLING));
	}

	/// <summary>
	/// Success opens a popup whose button calls RecommCompleted, and CANNOT_FIND_USER opens the
	/// error popup that returns to BtnProc_RegRecomm. Any other result code only hides the loading
	/// text.
	/// </summary>
	void Recv_sendReqFriendUIDbyNickID(string xmlData)
	{
		_netLoadScript.Net_LoadingOFF();

		XmlDocument xmlDoc = new XmlDocument();
		
		try {
			xmlDoc.LoadXml(xmlData);
		} catch (XmlException) {
			NetError("Flush_recommend_netWriok");
			return;
		}

		XmlNode provider = xmlDoc.FirstChild;
		if(provider != null) {
			XmlNode errorCodeNode = provider.SelectSingleNode(kNET_KEY.RESULT_CODE);
			int errorCode = int.Parse(errorCodeNode.InnerText);
			if(errorCode == (int)eGAME_RESULT.SUCCESS) {
				PopupRecommSucess(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_INVITATION_CHECKED, _recommInput.text));
			}else if(errorCode == (int)eGAME_RESULT.CANNOT_FIND_USER) {
				PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_INVITATION_MISMATCH));
			}
		}
	}

	void Error_sendReqsendReqFriendUIDbyNickID()
	{
		_netLoadScript.Net_LoadingOFF();
		PopupPasswordError("Flush_recommend_FGwJeoaqWkqhem");
	}

	/// <summary>
	/// The popup's button routes back to BtnProc_RegRecomm by name, so the player can try another
	/// code.
	/// </summary>
	private void PopupPasswordError(string msg)
	{
		_shortTimeMessage.OpenShortTimePopup(msg, null, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CONFIRM), gameObject, "BtnProc_RegRecomm");
		_shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.BG);
	}

	private void PopupRecommSucess(string msg)
	{
		_shortTimeMessage.OpenShortTimePopup(msg, null, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_CONFIRM), gameObject, "RecommCompleted");
		_shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.BG);
	}

	/// <summary>
	/// Leaves for MyRoom and records it as the previous room.
	/// </summary>
	void CompletedRegistUser()
	{
		_phase = eScene_Phase.Type_LOADING_NEXT;
		GlobalData._previousRoom = (int)SceneState.eSceneType_Myroom;
		GotoMyRoom();
	}

	/// <summary>
	/// Copies the form into the local player data that the next scene reads. An unset gender falls
	/// back to "Female" here, and the portrait textures are replaced with the on-screen copies from
	/// _uploadLocalPhotos.
	/// </summary>
	void UpdateGlobalData()
	{
		GlobalData._localPlayerData._nickName = _label_Confirm.text;
		string personType = "Female";
		switch (_gender) {
		case GENDER.FEMALE:
			personType = "Female";
			break;
		case GENDER.MALE:
			personType = "Male";
			break;
		}
		GlobalData._localPlayerData._sex = personType;
		GlobalData.SetPersonTypeData(GlobalData._localPlayerData, GlobalData.GetPersonTypeData(personType));
		int year = System.DateTime.Now.Year;
		// Counting age: a birth year ten years before the current year gives 11, and a birth in
		// the current year gives 1.
		int tempAge = year - _year + 1;
		GlobalData._localPlayerData._age = tempAge;
		GlobalData._localPlayerData._region = _region_value;
		GlobalData._localPlayerData._prMessage = _label_Message.text;
		GlobalData._localPlayerData._height = _height_value;
		GlobalData._localPlayerData._bloodType = _label_Blood.text;
		GlobalData._localPlayerData._style = _style_value;
		GlobalData._localPlayerData._job = _job_value;
		GlobalData._localPlayerData._hobby = _hobby_value;
		GlobalData._localPlayerData._comeArea = _comeArea;
		GlobalData._localPlayerData._birthDay = _birthday;
		GlobalData._localPlayerData._ideal = _ideal_value;

		GlobalData._localPlayerData._userPortraitsTextures.Clear();
		if (_uploadLocalPhotos.Count > 0) {
			foreach(Texture2D texture in _uploadLocalPhotos) {
				GlobalData._localPlayerData._userPortraitsTextures.Add(texture);
			}
		}
	}

	/// <summary>
	/// Records ADBrix event Custom9, closes the message window, restarts the spinner and starts the
	/// delayed scene load.
	/// </summary>
	public void GotoMyRoom()
	{
		ADBrix.FirstTimeExperience(ADBrix.EFirstTimeExperience.ADBrixEventTypeCustom9);
		MessageWndInActive();
		_middleBackground.enabled = true;
		StartCoroutine(_loadingText);
		StartCoroutine(LoadLevelMyRoom());
	}

	/// <summary>
	/// Waits one second, then starts the async MyRoom load and names the loading scene while it
	/// runs.
	/// </summary>
	IEnumerator LoadLevelMyRoom()
	{
		yield return new WaitForSeconds(1.0f);
		mVideoStreamAsync = Application.LoadLevelAsync("MyRoom");
		GlobalData.SetLoadingScene("Myroom_Loading");
		yield return mVideoStreamAsync;
	}

	/// <summary>
	/// TOP_Delete only closes the panel. On Android, TOP_Modify opens the camera and every other
	/// call opens the gallery, and the result returns through the plugin events. Windows players
	/// and both editors load a fixed cached image file instead, and other platforms do nothing
	/// here.
	/// </summary>
	void PortraitBtnProc(GameObject obj)
	{
		_clickRemoveIndex = 0;
		if (obj != null) {
			if (obj.name == "TOP_Delete") {
				ProfilePanelInActive();
				return;
			}
		}
		if (Application.platform == RuntimePlatform.Android) {
			if(obj != null && obj.name == "TOP_Modify") {
				SOLMEVIAAndroidPluginManager.Instance().RequestCamera();
			} else {
				SOLMEVIAAndroidPluginManager.Instance().RequestPhotoGallery();
			}
		} else if ((Application.platform == RuntimePlatform.WindowsPlayer) ||
		           (Application.platform == RuntimePlatform.WindowsEditor) ||
		           (Application.platform == RuntimePlatform.OSXEditor)) {
			StartCoroutine(SetFileTexutre(GlobalData.PATH + GlobalData._dataPath + "/_cache_5939759_1f94eddfafbc24190f215aa7bc5a6c58.png"));
		}
	}

	/// <summary>
	/// The plugin events are static, so subscribing here and unsubscribing in OnDisable keeps a
	/// disabled scene from receiving photo callbacks.
	/// </summary>
	private void OnEnable()
	{
		SOLMEVIAAndroidPluginManager.photoGallerySelectEvent += photoLoaded;
		SOLMEVIAAndroidPluginManager.photoGallerySelectCancleEvent += photoCancel;
		
		SOLMEVIAAndroidPluginManager.cameraTakePictureEvent += photoLoaded;
		SOLMEVIAAndroidPluginManager.cameraCancleEvent += photoCancel;
	}
	
	private void OnDisable()
	{
		SOLMEVIAAndroidPluginManager.photoGallerySelectEvent -= photoLoaded;
		SOLMEVIAAndroidPluginManager.photoGallerySelectCancleEvent -= photoCancel;
		
		SOLMEVIAAndroidPluginManager.cameraTakePictureEvent -= photoLoaded;
		SOLMEVIAAndroidPluginManager.cameraCancleEvent -= photoCancel;
	}
	
	/// <summary>
	/// The plugin passes a file path; an existing file is loaded with GlobalData.PATH in front, and
	/// a missing one goes to the cancel handler.
	/// </summary>
	private void photoLoaded(string msg)
	{
		string filenName = msg;
		FileInfo progreessFI = new FileInfo(filenName);
		
		if (progreessFI.Exists) {
			_netLoadScript.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_LOADING_IMAGE));
			StartCoroutine(SetFileTexutre(GlobalData.PATH + filenName));
		} else {
			photoCancel(string.Empty);
		}
	}
	
	private void photoCancel(string msg)
	{
		
	}

	/// <summary>
	/// Waits 0.5 seconds before loading; a load that yields no texture is dropped without a
	/// message.
	/// </summary>
	IEnumerator SetFileTexutre(string filename)
	{
		yield return new WaitForSeconds(0.5f);
		WWW www = new WWW(filename);
		yield return www;
		if (www.texture != null) {
			textureLoaded(filename, www.texture);
		}
	}

	/// <summary>
	/// Same as SetFileTexutre without the wait; Awake uses it for the login photo URL.
	/// </summary>
	IEnumerator SetFileTexutre2(string filename)
	{
		WWW www = new WWW(filename);
		yield return www;
		if (www.texture != null) {
			textureLoaded(filename, www.texture);
		}
	}

	/// <summary>
	/// Makes two images from one load. The first is a centred square scaled to
	/// RESIZE_PORTRAIT_WIDTH for the on-screen preview, and the second is a centred 200:282 crop
	/// for upload. Both replace any earlier pair in the photo lists.
	/// </summary>
	public void textureLoaded(string imagePath, Texture2D texture)
	{
		float ratioH = (float)texture.height / (float)texture.width;
		float ratioW = (float)texture.width / (float)texture.height;

		int width, height;
		// The short side is capped at PROPOSIT_PORTAIT_WIDTH. A smaller height lowers the cap, and
		// the width is checked only when the height is not smaller.
		int ResizeMinSize = GlobalData.PROPOSIT_PORTAIT_WIDTH;
		if (texture.height < ResizeMinSize) {
			ResizeMinSize = texture.height;
		} else if (texture.width < ResizeMinSize) {
			ResizeMinSize = texture.width;
		}

		// The short side is scaled to the cap and the long side keeps the ratio. With a cap of
		// 600, a 1200x900 image has ratioH 0.75 and becomes 800x600.
		if (ratioH < 1.0f) {
			width = (int)(ResizeMinSize * ratioW);
			height = ResizeMinSize;
		} else {
			width = ResizeMinSize;
			height = (int)(ResizeMinSize * ratioH);
		}
		Texture2D tempTexture = GlobalData.ScaleTexture(texture, width, height);
		// The source texture is destroyed once the scaled copy exists.
		DestroyImmediate(texture);

		int dummyX;
		int dummyY;

		// Centre square: for the 800x600 example, dummyX = (800-600)/2 = 100, and a 600x600 square
		// is cut.
		if (ratioH < 1.0f) {
			dummyY = 0;
			dummyX = (tempTexture.width - tempTexture.height) / 2;
		} else {
			dummyX = 0;
			dummyY = (tempTexture.height - tempTexture.width) / 2;
		}

		Texture2D dummyTexture = GlobalData.CropTexture(tempTexture, dummyX, dummyY, ResizeMinSize, ResizeMinSize);
		Texture2D resizedTexture = GlobalData.ScaleTexture(dummyTexture, GlobalData.RESIZE_PORTRAIT_WIDTH, GlobalData.RESIZE_PORTRAIT_WIDTH);
		DestroyImmediate(dummyTexture);

		// A 200:282 frame is cut from the middle of the scaled image. For a 400x600 portrait,
		// height = 400*282/200 = 564, and dummyY = (600-564)/2 = 18. Any image wider than
		// 200:282 has a width of that proportion cut from its height. An image already at
		// 200:282 falls through to the else branch and is uploaded uncropped.
		if (ratioH > 282.0f / 200.0f) { //taller than 200:282
			dummyX = 0;
			height = tempTexture.width * 282 / 200;
			dummyY = (tempTexture.height - height) / 2;
			width = tempTexture.width;

			dummyTexture = GlobalData.CropTexture(tempTexture, dummyX, dummyY, width, height);
		} else if (ratioW > 200.0f / 282.0f) {//wider than 200:282
			dummyY = 0;
			// For the 800x600 example, width = 600*200/282 = 425 after integer division and dummyX
			// = (800-425)/2 = 187, giving a 425x600 crop.
			width = tempTexture.height * 200 / 282;
			dummyX = (tempTexture.width - width) / 2;
			height = tempTexture.height;
			dummyTexture = GlobalData.CropTexture(tempTexture, dummyX, dummyY, width, height);
		} else {
			dummyTexture = tempTexture;
		}

		_clickRemoveIndex = 0;

		// The old textures are destroyed before the lists are cleared, so replaced photos release
		// their memory.
		for(int i=0; i < _uploadPhotos.Count; ++i) {
			DestroyImmediate(_uploadPhotos[i]);
		}
		for (int i = 0; i < _uploadLocalPhotos.Count; ++i) {
			DestroyImmediate(_uploadLocalPhotos[i]);
		}

		_uploadPhotos.Clear();
		_uploadLocalPhotos.Clear();

		if (_clickRemoveIndex == 0) {
			// The preview gets a new material using the Unlit/Transparent Colored shader with the
			// square copy.
			_uiCaraTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			_uiCaraTexture.material.mainTexture = resizedTexture;
		}

		// Right after the clear the lists are empty and the index is 0, so the first branch runs
		// and the new pair becomes the only entry.
		if(_clickRemoveIndex == _uploadPhotos.Count) {
			_uploadPhotos.Add(dummyTexture);
			_uploadLocalPhotos.Add(resizedTexture);
		} else if(_clickRemoveIndex > _uploadPhotos.Count) {
			_uploadPhotos.Add(dummyTexture);
			_uploadLocalPhotos.Add(resizedTexture);
		} else if(_clickRemoveIndex < _uploadPhotos.Count) {
			_uploadPhotos.RemoveAt(_clickRemoveIndex);
			_uploadLocalPhotos.RemoveAt(_clickRemoveIndex);

			_uploadPhotos.Insert(_clickRemoveIndex, dummyTexture);
			_uploadLocalPhotos.Insert(_clickRemoveIndex, resizedTexture);
		}

		ProfilePanelInActive();
		// Hides the image loading text that photoLoaded showed.
		if (_netLoadScript.isLoading) {
			_netLoadScript.Net_LoadingOFF();
		}
	}

	/// <summary>
	/// On failure, it shows the reason and clears both the label and the confirm_input field, so
	/// the player must retype the nickname.
	/// </summary>
	private bool CheckNickname()
	{
		string instance = CheckNickname(_label_Confirm.text);

		if(instance != null) {
			MessageWndActive(instance);
			_DownObject.SetActiveRecursively(false);
			_label_Confirm.text = string.Empty;
			GameObject.Find("confirm_input").GetComponent<UIInput>().text = string.Empty;
			SetInputBoxColor(_nicknameBG, false);
			return false;
		} else {
			return true;
		}
	} 

	/// <summary>
	/// Counts Hangul syllables, Hangul compatibility jamo and CJK unified ideographs as 2 and any
	/// other character as 1, so "ab" plus one Hangul syllable counts 4. Length bounds are checked
	/// first, then bad words, then allowed characters. The first failing rule returns its localized
	/// message, and null means the nickname passes.
	/// </summary>
	public static string CheckNickname(string nickname)
	{
		int strCnt = 0;
		foreach (char c in nickname) {
			if ((0xAC00 <= c && c <= 0xD7A3) || (0x3131 <= c && c <= 0x3163) || (0x4E00 <= c && c <= 0x9FFF)) {
				strCnt += 2;	
			} else {
				strCnt += 1;
			}
		}
		
		if(strCnt < CONSTRAINT.MIN_COUNT_NICK) {
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NICKNAME_SMALL);
		} else if(strCnt > CONSTRAINT.MAX_COUNT_NICK) {
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NICKNAME_LARGE);
		} else if(GlobalData.IsBadWord(nickname)) {
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_BAD);
		} else if(!CheckJsNoteType.CheckCharType(nickname, (int)CheckJsNoteType.jsValidateType.noCharSpace)){
			return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NICKNAME_BAD);
		}
		else
			return null;
	}

	/// <summary>
	/// The nickname box is highlighted only when the text passes every rule and is not empty; the
	/// message box is highlighted whenever it holds text.
	/// </summary>
	void InputProc()
	{
		string name = UIInput.current.name;
		switch(name) {
		case "confirm_input":
			if(CheckNickname()) {
				if(_label_Confirm.text != string.Empty) {
					SetInputBoxColor(_nicknameBG, true);
				}
			}
			break;
		case "numericPad_input":
			if (_label_Message.text != string.Empty) {
				SetInputBoxColor(_messageBG, true);
			} else {
				SetInputBoxColor(_messageBG, false);
			}
			break;
		}
	}

	void MessageWndInit()
	{
		// Found by its full hierarchy path and moved to the origin at start.
		_MessageWnd = GameObject.Find("WarningWnd/FirstRunAlert/Window");
		MessageWndInActive();
	}

	/// <summary>
	/// The text label is found by path under the window's name; each call re-activates the window,
	/// replays its animation and plays the FirstRunPanel sound.
	/// </summary>
	void MessageWndActive(string desc)
	{
		_MessageWnd.SetActiveRecursively(true);
		UILabel label = GameObject.Find(_MessageWnd.name + "/AlertWnd_text").GetComponent<UILabel>();
		label.text = desc;
		
		_MessageWnd.animation.Play();
		NxSoundMgr.CreateObject().Play("FirstRunPanel");
	}

	void MessageWndInActive()
	{
		_MessageWnd.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	void NetErrorWindowInit()
	{
		_netWorkError_Window = GameObject.Find("netWorkerror");
		// The error window is parked at y 2000, off the visible area, until NetError moves it in.
		_netWorkError_Window.transform.localPosition = new Vector3(0.0f, 2000.0f, -20.0f);
	}

	/// <summary>
	/// Stops the spinner, sets the phase that makes the next click quit, and shows the error window
	/// at y 0 with the localized error prefix in front of desc.
	/// </summary>
	public void NetError(string desc)
	{
		StopCoroutine(_loadingText);
		_phase = eScene_Phase.Type_COMPLETED_MEMBER;
		GameObject netWorkErrorDesc = GameObject.Find("netWorkerrorDesc");

		netWorkErrorDesc.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_NET_ERROR) + desc;

		_netWorkError_Window.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
	}

	bool CheckTabooWord(string word)
	{
		// Only an exact whole-string match counts; a bad word inside a longer text is not found
		// here.
		foreach (string temp in _badWordList) {
			if (word.CompareTo(temp) == 0) {
				return true;
			}
		}
		return false;
	}

	void ProfilePanleInit()
	{
		Transform topPanel = GameObject.Find("Top_panel").transform;
		// Builds the photo popup under Top_panel with this object as its button target, then hides
		// it.
		profilePanel = ProfileBoard.PhotoLoadingPopup(topPanel, true, gameObject, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ELanguageTable_INDEX_REGISTER));
		profilePanel.SetActiveRecursively(false);
	}

	void ProfilePanelActive()
	{
		_DownObject.SetActiveRecursively(false);
		// Without clauses enabled, the popup is skipped and the picker opens directly; on Android
		// that means the gallery.
		if (GlobalData._isEnableClause) {
			profilePanel.SetActiveRecursively(true);
		} else {
			PortraitBtnProc(null);
		}
	}

	void ProfilePanelInActive()
	{
		_DownObject.SetActiveRecursively(false);
		profilePanel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Each remove button maps to a fixed slot from 0 to 4 in both lists, and the panel is closed
	/// and reopened. The preview then shows the first remaining upload photo, or the null texture
	/// when none are left.
	/// </summary>
	void RemovePortLocal(GameObject obj)
	{
		string strName = obj.name;
		switch (strName) {
		case "remove_mainPhoto":
			_uploadPhotos.RemoveAt(0);
			_uploadLocalPhotos.RemoveAt(0);
			ProfilePanelInActive();
			ProfilePanelActive();
			break;
		case "remove_standbyPhoto":
			_uploadPhotos.RemoveAt(1);
			_uploadLocalPhotos.RemoveAt(1);
			ProfilePanelInActive();
			ProfilePanelActive();
			break;
		case "remove_character1":
			_uploadPhotos.RemoveAt(2);
			_uploadLocalPhotos.RemoveAt(2);
			ProfilePanelInActive();
			ProfilePanelActive();
			break;
		case "remove_subsubsubsub":
			_uploadPhotos.RemoveAt(3);
			_uploadLocalPhotos.RemoveAt(3);
			ProfilePanelInActive();
			ProfilePanelActive();
			break;
		case "remove_subsubsub":
			_uploadPhotos.RemoveAt(4);
			_uploadLocalPhotos.RemoveAt(4);
			ProfilePanelInActive();
			ProfilePanelActive();
			break;
		}
		if (_uploadPhotos.Count > 0) {
			_uiCaraTexture.material.mainTexture = _uploadPhotos[0];
		} else if (_uploadPhotos.Count == 0) {
			_uiCaraTexture.material.mainTexture = Resources.Load(GlobalData.TEXTURE_NULL, typeof(Texture)) as Texture;
		}
	}

	void InitReInputWnd()
	{
		// The re-input window starts hidden; ReInputProfile shows it with a message.
		_lockID = GameObject.Find("LockID");
		_lockDesc = GameObject.Find("ReInput_text").GetComponent<UILabel>();

		_lockID.SetActiveRecursively(false);
	}

	/// <summary>
	/// Sends the player back to the first page with the reason shown, and stops the loading
	/// backdrop, spinner and centre sprite that FinishBtnProc started.
	/// </summary>
	void ReInputProfile(string msg)
	{
		PrevBtnProc();
		_finishingBgPopup.SetActiveRecursively(false);

		_lockID.SetActiveRecursively(true);
		_lockDesc.text = msg;
		_DownObject.SetActiveRecursively(false);
		StopCoroutine(_loadingText);
		_middleBackground.enabled = false;
	}

	void ReInputWndInActive()
	{
		_lockID.SetActiveRecursively(false);
	}

	/// <summary>
	/// Same as the overload below, with each item background at scale 1.
	/// </summary>
	void ViewItemSet(Transform transOffset, Transform camera, Vector3 viewCamPos)
	{
		ViewItemSet(transOffset, camera, viewCamPos, new Vector3(1f, 1f, 1f));
	}

	/// <summary>
	/// Restyles every item under each grid cell: the "back" child gets the select_01_BG sprite and
	/// itemScale, and the "label" child gets RGB 92, 176, 196. It then re-lays out the grid, puts
	/// the camera at viewCamPos with its drag momentum cleared, and stretches the table. The
	/// stretch comes last because it reads the camera position just set.
	/// </summary>
	void ViewItemSet(Transform transOffset, Transform camera, Vector3 viewCamPos, Vector3 itemScale)
	{
		for (int i = 0; i < transOffset.GetChildCount(); ++i) {
			Transform offset = transOffset.GetChild(i);
			for (int j = 0; j < offset.GetChildCount(); ++j) {
				Transform item = offset.GetChild(j);
				if (item.name == "back") {
					item.GetComponent<UISlicedSprite>().spriteName = "select_01_BG";
					item.localScale = itemScale;
				} else if (item.name == "label") {
					item.GetComponent<UILabel>().color = (Color)new Color32(92, 176, 196, 255);
				}
			}
		}
		transOffset.GetComponent<UIGrid>().Reposition();
		camera.localPosition = viewCamPos;
		camera.GetComponent<UIDraggableCamera>().currentMomentum = Vector2.zero;

		SetCameraRatio(transOffset, camera);
	}

	/// <summary>
	/// Scales the table's x by _screenScale and moves it so its x distance from the camera grows by
	/// the same factor. With the camera at x 0, a table at x 100 and a scale of 1.2, the table
	/// moves to x 120.
	/// </summary>
	void SetCameraRatio(Transform transOffset, Transform camera)
	{
		Vector3 localPos = transOffset.localPosition;
		Vector3 camBasePos = camera.localPosition;
		transOffset.localScale = new Vector3(_screenScale, GlobalData.SCREEN_RATE, 1.0f);
		transOffset.localPosition = new Vector3(camBasePos.x + (localPos.x - camBasePos.x) * _screenScale, localPos.y, localPos.z);
	}

	/// <summary>
	/// The country box calls CloseCountryBox when it closes.
	/// </summary>
	void OpenCountryBox()
	{
		_countryBox.OpenCountryBox(CloseCountryBox);
	}

	void CloseCountryBox(int countryCode)
	{
		// A negative code means nothing was chosen, and region value and label stay as they were.
		if(countryCode >= 0) {
			_region_value = countryCode;
			_label_Region.text = _countryBox.GetCountryName(countryCode);
		}
	}
}
