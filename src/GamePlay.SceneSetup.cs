/*
 * Prepares the gameplay scene and copies the player's data into it. The constructor fills in
 * default values, array sizes and fixed pose tables. Awake finds scene objects by name, places the
 * background, hides the ending, skip, result and rank widgets, and creates the sound manager.
 * LoadAnimationList is given a finished WWW download and keeps its asset bundle in a field.
 * LoadDanceAnimationList reads from that bundle, so it can only run after the field is set; it
 * creates two dancers and the loading animation, and attaches clips. LoadPersonalData reads the
 * GlobalData purchase and vote records into strings, profile textures and particle materials.
 */
using UnityEngine;

using System.Collections.Generic;


public partial class GamePlay : MonoBehaviour
{
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private string Save, m_ComboText, m_EffectPath1, m_EffectPath2, m_EffectPath3, m_ResultName1, m_ResultName2;
	private string m_ResultName3, m_ResultName4, m_ResultName5, m_SaveName, room_mode, room_pic, room_title, roomid;
	private string memberID, time_string;
	private AssetBundle asset;
	public GameObject backgroundPrefab;
	private GameObject idIndex, instance, instanceID, m_Charactor_Light, m_EndingTextureParent, waveNode;
	private UILabel comparisonResult, fpsDisposed, m_RankLabel, m_ResultLabel, timerResult;
	private GameObject[] fpsName, m_JudgeEffects, m_RankObjects;
	private bool hwState, m_IsCleared, m_IsFinished, m_IsSkipEnabled, m_IsSkipped, m_IsStarted, m_UseSpecialCombo;
	private bool useAlbums;
	private Texture img_01, img_02;
	private UISlicedSprite m_BackBottomSprite, m_ResultFrame, targetPane;
	private float m_BonusRate, m_BonusTime, m_ComboScaleMax, m_ComboScaleTime, m_FeverGauge, m_FeverTime, m_JudgeLineY;
	private float m_JudgeRange, m_LifeDamage, m_LifeGauge, m_LifeMax, m_LifeRecover, m_LoadTimer, m_MessageDelay;
	private float m_MessageTime, m_NoteEndY, m_NoteFadeTime, m_NoteScaleTime, m_NoteSpeed, m_NoteSpeedStep, m_NoteStartY;
	private float m_PlayTime, m_ResultTime, m_SkipDelay, m_SkipScoreRate, m_SkipScoreTime, m_SkipTime, m_TotalTime;
	private int m_BubbleCount, m_BubbleIndex, m_BubbleMax, m_BubbleMaxCount, m_BubbleRemoveCount, m_BubbleSpawnCount;
	private int m_BulletMax, m_JudgeCount, m_JudgeIndex, m_LoadCount, m_LongNoteCount, m_LongNoteIndex, m_LongNoteLane;
	private int m_LongNoteMax, m_MaxCombo, m_MissCount, m_NoteMax, m_PerfectCount, m_PlayOption, m_RankObjectCount;
	private int m_ResultRank, m_ResultScore, m_ResultStep, m_SaveIndex, m_ScoreTarget, m_SkipScore, m_SliderCount;
	private int m_SoundChannelCount, m_SpeedLevel, tagname, skip_after;
	private Vector3[] m_CameraPositions, m_CameraRotations, m_CharacterPositions, m_CharacterRotations, m_EffectPositions;
	private string[] m_DataLIst;
	private UITexture m_EndingTexture, m_ProfileTexture, m_ProfileTexture1, m_ProfileTexture2, m_ProfileTexture3, m_RankTexture;
	private UISprite[] skipResource;
	private int[] m_LongNoteStates;
	private Vector3 m_NoteScale;
	private Animation m_RankAnimation, m_ResultAnimation;
	private UISprite m_RankSprite;
	private Transform m_ResultRoot, result, root;
	private NxSoundMgr m_SoundMgr;
	private Color m_TextColor;
	private Material snapImage8, snapImage9;
	/// <summary>
	/// Sets defaults when the component is created, before Awake. The array sizes are rules that
	/// Awake depends on: fpsName has nine slots and Awake fills indices 0 to 8. m_RankObjects has
	/// five slots, matching m_RankObjectCount. skipResource has five slots, so the numeric child
	/// names read in Awake must be 0 to 4.
	/// </summary>
	public GamePlay()
	{
		m_NoteMax = 9;
		m_BulletMax = 0;
		m_BubbleMax = 0;
		tempGr = new UILabel[8];
		accum = new UISprite[8];
		m_SoundChannelCount = 4;
		etr = new Dictionary<int, AudioSource>();
		m_NoteSpeed = 0.0f;
		m_NoteSpeedStep = 0.0f;
		m_NoteStartY = 0.0f;
		m_NoteEndY = 0.0f;
		m_JudgeLineY = 0.0f;
		m_JudgeRange = 0.0f;
		m_NoteFadeTime = 0.0f;
		m_NoteScale = Vector3.one;
		m_NoteScaleTime = 0.0f;
		m_ComboScaleTime = 0.0f;
		m_ComboScaleMax = 0.0f;
		m_ComboText = string.Empty;
		m_MessageTime = 0.0f;
		m_MessageDelay = 0.0f;
		eue = 0;
		m_ScoreTarget = 0;
		eui = 0;
		m_MaxCombo = 0;
		m_PerfectCount = 0;
		m_MissCount = 0;
		m_PlayTime = 0.0f;
		m_TotalTime = 0.0f;
		m_FeverGauge = 0.0f;
		m_FeverTime = 0.0f;
		m_LifeGauge = 0.0f;
		m_LifeMax = 0.0f;
		m_LifeDamage = 0.0f;
		m_LifeRecover = 0.0f;
		m_BonusRate = 0.0f;
		m_BonusTime = 0.0f;
		m_JudgeEffects = new GameObject[5];
		skipResource = new UISprite[5];
		m_JudgeCount = 0;
		m_JudgeIndex = 0;
		m_IsStarted = false;
		m_IsFinished = false;
		m_IsCleared = false;
		m_IsSkipped = false;
		// The play option is read once, here. If GlobalData.playOption changes after this
		// component is created, this field does not see it.
		m_PlayOption = GlobalData.playOption;
		fpsName = new GameObject[9];
		m_ResultName1 = "Result_1";
		m_ResultName2 = "Result_2";
		m_ResultName3 = "Result_3";
		m_ResultName4 = "Result_4";
		m_ResultName5 = "Result_5";
		m_SkipTime = 0.0f;
		m_SkipDelay = 0.0f;
		m_SkipScoreTime = 0.0f;
		m_SkipScoreRate = 0.0f;
		m_IsSkipEnabled = false;
		m_SkipScore = 0;
		m_RankObjects = new GameObject[5];
		m_RankObjectCount = 5;
		m_LoadCount = 0;
		fci = new Dictionary<int, LoadingState>();
		fcj = new Dictionary<int, AudioClip>();
		m_LoadTimer = 0.0f;
		m_ResultTime = 0.0f;
		m_ResultStep = 0;
		m_ResultScore = 0;
		m_ResultRank = 0;
		addressHeader = 0.0f;
		keywordsLength = 0.0f;
		firstVariable = 0.0f;
		logMap = 0.0f;
		childUri = 0.0f;
		feo = new GameObject[4];
		fep = new UISprite[4];
		feq = new Vector3[4];
		fer = new float[4];
		fes = new int[4];
		fet = new float[4];
		fev = new UISprite[4];
		few = new float[4];
		fex = new float[4];
		fey = new float[4];
		fez = new float[4];
		ffb = new float[4];
		namesList = 0.0f;
		timerCollection = 0.0f;
		m_SpeedLevel = 0;
		firstMessage = 0.0f;
		rootData = 0.0f;
		m_EffectPath1 = "Effect_1";
		m_EffectPath2 = "Effect_2";
		m_EffectPath3 = "Effect_3";
		idInstance = 0.0f;
		m_LongNoteCount = 0;
		m_LongNoteStates = new int[4];
		m_LongNoteIndex = 0;
		m_LongNoteLane = 0;
		m_LongNoteMax = 0;
		messageEnabled = 0.0f;
		nextData = 0.0f;
		userDataLength = 0.0f;
		ffs = new GamePlay.LONGNOTE_Slider[4];
		m_SliderCount = 0;
		ffv = default(GamePlay.BUBBLE_Light);
		m_BubbleCount = 0;
		activeLine = 0.0f;
		m_BubbleIndex = 0;
		m_BubbleMaxCount = 0;
		m_BubbleSpawnCount = 0;
		m_BubbleRemoveCount = 0;
		generatorCount = 0.0f;

		// The pose tables have different lengths (4, 4, 3, 2 and 4 entries). Any index into a
		// table must stay within that table's own length. The last two effect positions are the
		// origin.
		m_CameraPositions = new Vector3[]
		{
			new Vector3 ( 0.0f, 1.5f, -130.0f ),
			new Vector3 ( 0.5f, 10.7f, 0.0f ),
			new Vector3 ( 0.5f, 15.8f, 0.3f ),
			new Vector3 ( 0.0f, 180.0f, 0.0f )
		};
		m_CameraRotations = new Vector3[]
		{
			new Vector3 ( 0.0f, -90.0f, 148.5f ),
			new Vector3 ( -0.4f, 4.6f, 0.1f ),
			new Vector3 ( 0.6f, 19.7f, -3.7f ),
			new Vector3 ( 0.0f, 90.0f, 0.0f )
		};
		m_CharacterPositions = new Vector3[]
		{
			new Vector3 ( 0.6f, 8.0f, 10.0f ),
			new Vector3 ( -0.1f, 4.6f, 0.0f ),
			new Vector3 ( 1.7f, 10.6f, 0.1f )
		};
		m_CharacterRotations = new Vector3[]
		{
			new Vector3 ( 0.0f, 269.0f, 0.0f ),
			new Vector3 ( 5.3f, -6.0f, 0.0f )
		};
		m_EffectPositions = new Vector3[]
		{
			new Vector3 ( -0.4f, 5.0f, -0.1f ),
			new Vector3 ( 3.5f, -121.9f, 0.2f ),
			new Vector3 ( 0.0f, 0.0f, 0.0f ),
			new Vector3 ( 0.0f, 0.0f, 0.0f )
		};

		nextHandler = 0.0f;
		parentLock = 0.0f;
		filterDisposed = 0.0f;
		timerHandle = 0.0f;
		Save = "SELABOON_TYPE_A";
		m_SaveName = string.Empty;
		m_SaveIndex = 0;
		m_TextColor = Color.white;
		// Four texture paths under BG/Commu, stored in this order.
		m_DataLIst = new string[]
		{
			"BG/Commu/BG_monitor.png",
			"BG/Commu/TX_contents_02.png",
			"BG/Commu/TX_contents_04.png",
			"BG/Commu/TX_contents_03.png"
		};
	}

	/// <summary>
	/// Unity calls Awake once, before Start. GameObject.Find only returns active objects. Most
	/// results here are used without a null check, so each named object must exist and be active at
	/// this point, or a NullReferenceException is thrown.
	/// </summary>
	private void Awake()
	{
		gsResources.UpdateNode ( "UI/ResourceGamePlay", GameObject.Find("ResourceManager_GamePlay") );
		gsImage.Relocation_GamePlay ();

		// Releases assets nothing references any more, then runs a full collection and waits for
		// finalizers. This frees memory before the background and bundle content are created.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();

		useGUILayout = false;
		root = GameObject.Find ("gplay_scene/content").GetComponent< Transform > ();
		result = GameObject.Find ("Bubble").GetComponent< Transform > ();
		// The background is created at world origin and then parented under content. Its local
		// scale, rotation and position are then reset, so it sits at the parent's origin whatever
		// the parent's transform is.
		instance = Object.Instantiate ( backgroundPrefab, Vector3.zero , Quaternion.identity ) as GameObject;
		instance.transform.parent = root;
		instance.transform.localScale = Vector3.one;
		instance.transform.localRotation = Quaternion.Euler ( Vector3.zero );
		instance.transform.localPosition = Vector3.zero;
		instance.name = "Background";

		// After this, nothing in this class can create a second background from the prefab, and
		// the content transform is not kept.
		backgroundPrefab = null;
		root = null;

		m_Charactor_Light = GameObject.Find ( "Charcter_Light" );
		if ( m_Charactor_Light != null )
		{
			// Hides the light and then stretches it to the screen's aspect ratio. Using the longer
			// and shorter screen sides makes the result the same in either orientation. Example:
			// 1920x1080 gives 1920/1080*2 ≈ 3.56, so the scale is (3.56, 2.75, 1).
			m_Charactor_Light.SetActiveRecursively ( false );
			
			float _X = Screen.width > Screen.height ? Screen.width : Screen.height;
			float _Y = Screen.width < Screen.height ? Screen.width : Screen.height;
			float _Ratio = _X / _Y * 2.0f;
			Vector3 _Scale = new Vector3 ( _Ratio, 2.75f, 1.0f );
			m_Charactor_Light.transform.localScale = _Scale;
			// A component's transform is its GameObject's Transform, so this sets the same scale
			// again. The object must have a BoxCollider or this line throws.
			m_Charactor_Light.GetComponent< BoxCollider >().transform.localScale = _Scale;
		}

		addressID = GameObject.Find ( "NoteContainer" );
		timerMap = GameObject.Find ( "LeftMember" );
		colorLength = GameObject.Find ( "Back_Bottom" );
		addressDisposed = GameObject.Find ( "Back_Frame" );
		m_BackBottomSprite = colorLength.GetComponent< UISlicedSprite >();
		childUserData = GameObject.Find ( "EndingAnimation" );
		m_EndingTexture = GameObject.Find ( "EndingTexture" ).GetComponent< UITexture >();
		waveNode = GameObject.Find ( "EndingParticle" ) ;
		// The ending texture's parent is stored before EndingAnimation is hidden on the next line.
		// Any Find for objects that this deactivation hides has to come first, because Find skips
		// inactive objects.
		m_EndingTextureParent = m_EndingTexture.transform.parent.gameObject;

		childUserData.SetActiveRecursively ( false );

		lockLength = GameObject.Find ( "EndingLock" );
		lockLength.SetActiveRecursively ( false );
		
		// Each child whose name parses as an integer is stored at that index and its sprite is
		// disabled. For example, a child named "3" goes to skipResource[3]. Children with
		// non-numeric names are ignored. A duplicate number overwrites the earlier child, and a
		// number outside 0 to 4 throws.
		Transform _HW_EffectGroup = GameObject.Find ( "HW_EffectGroup" ).transform;
		for ( int _Idx = 0; _Idx < _HW_EffectGroup.GetChildCount(); ++_Idx )
		{
			Transform _I = _HW_EffectGroup.GetChild ( _Idx );
			int _RankID;
			if ( int.TryParse ( _I.name, out _RankID ) )
			{
				skipResource [ _RankID ] = _I.GetComponent< UISprite > ();
				skipResource [ _RankID ].enabled = false;
			}
		}

		// Back_Number's parent is stored and then hidden, which also hides Back_Number. targetPane
		// keeps a reference to the sprite so it can be used later.
		targetPane = GameObject.Find ( "Back_Number" ).GetComponent< UISlicedSprite >();
		managerInstance = targetPane.transform.parent.gameObject;
		managerInstance.SetActiveRecursively ( false );
		handlerCount = GameObject.Find ( "WarningMessage" );
		handlerCount.SetActiveRecursively ( false );
		logCollection = GameObject.Find ( "LinkMessage" );
		logCollection.SetActiveRecursively ( false );
		outputDisposed = GameObject.Find ( "EndingParticle_GoldBase" );

		IniKeyNoteHole ();

		// Slots 0 to 4 are found first and hidden below, after SkipScore is looked up. Slots 5 to
		// 8 are found but left in their current state here.
		fpsName [ 0 ] = GameObject.Find ( "Spr_Skip_0" );
		fpsName [ 1 ] = GameObject.Find ( "Spr_Skip_1" );
		fpsName [ 2 ] = GameObject.Find ( "Spr_Skip_2" );
		fpsName [ 3 ] = GameObject.Find ( "Spr_Skip_3" );
		fpsName [ 4 ] = GameObject.Find ( "Spr_Skip_4" );

		comparisonResult = GameObject.Find ( "SkipScore" ).GetComponent< UILabel > ();
		fpsName [ 0 ].SetActiveRecursively ( false );
		fpsName [ 1 ].SetActiveRecursively ( false );
		fpsName [ 2 ].SetActiveRecursively ( false );
		fpsName [ 3 ].SetActiveRecursively ( false );
		fpsName [ 4 ].SetActiveRecursively ( false );
		fpsDisposed = GameObject.Find ( "SkipScore_pre" ).GetComponent< UILabel >();
		fpsDisposed.enabled = false;
		firstCaption = GameObject.Find ( "Skip" );
		fpsName [ 5 ] = GameObject.Find ( "Tx_Flash_FC" );
		fpsName [ 6 ] = GameObject.Find ( "Ranking_Excellence" );
		fpsName [ 7 ] = GameObject.Find ( "PerfectCombo" );
		fpsName [ 8 ] = GameObject.Find ( "RetentionCount" );
		// Skip is hidden only after slots 5 to 8 have been found. Found references stay valid
		// after their objects are deactivated.
		firstCaption.SetActiveRecursively ( false );
		// The label reference is taken before NewScore is hidden, because Find would not see it
		// afterwards.
		dataAvailable = GameObject.Find ( "NewScore" );
		timerResult = GameObject.Find ( "Text_NewScore" ).GetComponent< UILabel >();
		dataAvailable.SetActiveRecursively ( false );

		m_ResultAnimation = GameObject.Find ( "ResultAnimation" ).GetComponent< Animation >();
		m_RankAnimation = GameObject.Find ( "RankAnimation" ).GetComponent< Animation >();
		m_ResultRoot = GameObject.Find ( "ResultRoot" ).transform;
		m_RankSprite = GameObject.Find ( "RankSprite" ).GetComponent< UISprite >();
		m_RankLabel = GameObject.Find ( "RankLabel" ).GetComponent< UILabel >();
		m_RankTexture = GameObject.Find ( "RankTexture" ).GetComponent< UITexture >();
		// The legacy active flag changes only this object, not its children, unlike
		// SetActiveRecursively above.
		m_RankLabel.gameObject.active = false;
		m_RankTexture.gameObject.active = false;
		m_ResultLabel = GameObject.Find ( "ResultLabel" ).GetComponent< UILabel >();
		m_ResultFrame = GameObject.Find ( "ResultFrame" ).GetComponent< UISlicedSprite >();

		// Looks up RankObject_0 to RankObject_4 and hides each one. Each name must exist, because
		// the result is used without a null check.
		for ( int _Idx = 0; _Idx < m_RankObjectCount; ++_Idx )
		{
			m_RankObjects [ _Idx ] = GameObject.Find ( "RankObject_" + _Idx );
			m_RankObjects [ _Idx ].active = false;
		}

		// The sound manager is created last, after all the scene lookups have succeeded.
		m_SoundMgr = NxSoundMgr.CreateObject ();
	}

	/// <summary>
	/// Handles a completed download. The bundle must be stored before LoadDanceAnimationList, which
	/// loads every prefab from it. hwState is cleared before StartLoadCharacter is called. If the
	/// download is not an asset bundle, the later Load calls have nothing to read from.
	/// </summary>
	void LoadAnimationList ( WWW www )
	{
		asset = www.assetBundle;

		LoadDanceAnimationList();

		hwState = false;

		StartLoadCharacter();
	}
	
	void LoadDanceAnimationList ()
	{
		// A member ID of 0 counts as unset, and the value is then parsed from parentPropStore.
		// int.Parse throws if that string is not a number.
		if ( GlobalData.memberID == 0 )
			GlobalData.memberID = int.Parse(GlobalData.parentPropStore);
		
		// Builds the prefab path from the ID. For example, ID 7 gives
		// "Avata_Prime/Animation/Prime_dance_7".
		string _URL = "Avata_Prime/Animation/Prime_dance_" + GlobalData.memberID;
		instanceID = asset.Load ( _URL ) as GameObject;

		// If there is no prefab for that ID, a random one is used. Random.Range with integer
		// arguments excludes the upper bound, so the ID is 1 to 14. If that load also returns
		// nothing, Instantiate receives null and throws.
		if ( instanceID == null )
		{
			int _ID = Random.Range ( 1, 15 );
			_URL = "Avata_Prime/Animation/Prime_dance_"+_ID.ToString();
			instanceID = asset.Load(_URL) as GameObject;
		}		
		
		// idIndex is reused for the second dancer below, so only the second instance stays in the
		// field. The first one can only be reached by its name.
		idIndex = Instantiate ( instanceID ) as GameObject;
		idIndex.name = "Prime_Character";

		// The second dancer follows the same rules as the first: 0 means unset, then parsing, then
		// a random fallback.
		if ( GlobalData.memberIdAdd == 0)
			GlobalData.memberIdAdd = int.Parse(GlobalData.parentPropStore);
		
		_URL = "Avata_Prime/Animation/Prime_dance_" + GlobalData.memberIdAdd;
		instanceID = asset.Load(_URL) as GameObject;
		
		if ( instanceID == null )
		{
			int _ID = Random.Range ( 1, 15 );
			_URL = "Avata_Prime/Animation/Prime_dance_"+_ID.ToString();
			instanceID = asset.Load(_URL) as GameObject;
		}		
		
		idIndex = Instantiate ( instanceID ) as GameObject;
		idIndex.name = "Prime_Character2";
		
		firstUserData = asset.Load ( "Avata_Prime/Character_Prefeb/PrimeLoadingAnimation" ) as GameObject;
		lastCategory = Instantiate(firstUserData) as GameObject;
		lastCategory.name = "PrimeLoadingAnimation";

		// The check clip is added only if BubbleInItem is found. That object must have an
		// Animation component.
		sessionID = GameObject.Find ( "BubbleInItem" );
		if ( sessionID != null )
		{
			categoryHandle = asset.Load ("ANI_Check") as GameObject;
			sessionID.GetComponent<Animation> ().AddClip (categoryHandle.GetComponent<Animation>().GetClip("ANI_Check"),"ANI_Check");
		}

		// BubbleOutItem receives three clips under fixed names. The ANI_Fail clip is taken from
		// the ANI_WeekPoint prefab, not from a prefab named after the clip.
		lineSet = GameObject.Find ( "BubbleOutItem" );
		if ( lineSet != null )
		{
			userDataSet = asset.Load ("ANI_JudgeScript") as GameObject;
			lineSet.GetComponent<Animation> ().AddClip (userDataSet.GetComponent<Animation>().GetClip("ANI_JudgeScript"),"ANI_JudgeScript");	

			addressInstance = asset.Load ("ANI_Whole") as GameObject;
			lineSet.GetComponent<Animation> ().AddClip (addressInstance.GetComponent<Animation>().GetClip("ANI_Whole"),"ANI_Whole");	

			previousMessage = asset.Load ("Avata_Prime/Character_Prefeb/ANI_WeekPoint") as GameObject;
			lineSet.GetComponent<Animation> ().AddClip (previousMessage.GetComponent<Animation>().GetClip("ANI_Fail"),"ANI_Fail");

			if ( m_UseSpecialCombo == true )
			{
				nameHandle = asset.Load ("SpecialCombo") as GameObject;
				
				string[] _AnimationList = new string[]
				{
					"SpecialCombo_01",
					"SpecialCombo_02",
					"SpecialCombo_03"
				};
				
				// When lastCategory is 0, one clip is picked by addressID modulo 3 and registered
				// as "SpecialCombo". For example, addressID 5 gives 5 % 3 = 2, which is
				// SpecialCombo_03. A negative addressID gives a negative index and throws.
				// Otherwise all three clips are added under separate names.
				if ( GlobalData.lastCategory == 0 )
					lineSet.GetComponent<Animation> ().AddClip (nameHandle.GetComponent<Animation>().GetClip( _AnimationList[ GlobalData.addressID % _AnimationList.Length ] ),"SpecialCombo");	
				else
				{
					lineSet.GetComponent<Animation> ().AddClip ( nameHandle.GetComponent<Animation>().GetClip ( _AnimationList [ 0 ] ), "SpecialCombo" );
					lineSet.GetComponent<Animation> ().AddClip ( nameHandle.GetComponent<Animation>().GetClip ( _AnimationList [ 1 ] ), "SpecialType1" );
					lineSet.GetComponent<Animation> ().AddClip ( nameHandle.GetComponent<Animation>().GetClip ( _AnimationList [ 2 ] ), "SpecialType2" );
				}
			}
		}
	}

	/// <summary>
	/// Copies the purchase and vote records from GlobalData into fields and UI. The tx_profilepic
	/// and particalMat3 objects must be active when this runs, because each Find result is used
	/// without a check.
	/// </summary>
	void LoadPersonalData()
	{
		// nameEnabled is used when it is non-empty; otherwise idPosition is used. Reading Length
		// throws if nameEnabled is null.
		if ( GlobalData.purchase.nameEnabled.Length > 0 )
		{
			memberID = GlobalData.purchase.nameEnabled;
		}
		else
		{
			memberID = GlobalData.purchase.idPosition;
		}

		roomid = GlobalData.vote.nameEnabled;
		room_mode = GlobalData.vote.queryInstance;

		// A null or empty title falls back to the DefaultTitle text.
		if ( GlobalData.purchase.childVersion == null || GlobalData.purchase.childVersion == "" )
		{
			room_title = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.DefaultTitle);
		}
		else
		{
			room_title = GlobalData.purchase.childVersion;
		}

		// Joins the URI and the title with a "?". For example, URI "u" and title "t" give "u?t".
		// The title is inserted unchanged.
		room_pic = GlobalData.purchase.nextUri + "?" + room_title;
		time_string = GlobalData.GetGradeText ( GlobalData.vote.mediaBytes, GlobalData.vote.mediaSize );
		// int.Parse throws unless outputEnabled is a whole number.
		skip_after = int.Parse(GlobalData.purchase.outputEnabled);
		tagname = GlobalData.purchase.nextContainer;

		// Uses the first purchased texture, or the Ingame_Mass_Background resource when the list
		// is empty.
		if ( GlobalData.purchase.textureList.Count > 0 )
		{
			img_01 = GlobalData.purchase.textureList[0];
		}
		else
		{
			img_01 = Resources.Load ( "UI/Ingame_Mass_Background" ) as Texture;
		}

		img_02 = GlobalData.purchase.mainTexture;

		// Each profile widget gets its own new Material, so changing one widget's mainTexture does
		// not affect the others. Widgets 1 to 3 all show img_02.
		m_ProfileTexture = GameObject.Find ( "tx_profilepic" ).GetComponent< UITexture > ();
		m_ProfileTexture.material =
			new Material ( Shader.Find ( "Custom/UI_Unlit_Transparent_Colored" ) );
		m_ProfileTexture.material.mainTexture = img_01;
		m_ProfileTexture1 = GameObject.Find("tx_profilepic_1").GetComponent<UITexture>();
		m_ProfileTexture1.material = new Material(Shader.Find("Custom/UI_Unlit_Transparent_Colored"));
		m_ProfileTexture1.material.mainTexture = img_02;

		m_ProfileTexture2 = GameObject.Find("tx_profilepic_2").GetComponent<UITexture>();
		m_ProfileTexture2.material = new Material(Shader.Find("Custom/UI_Unlit_Transparent_Colored"));
		m_ProfileTexture2.material.mainTexture = img_02;

		m_ProfileTexture3 = GameObject.Find("tx_profilepic_3").GetComponent<UITexture>();
		m_ProfileTexture3.material = new Material(Shader.Find("Custom/UI_Unlit_Transparent_Colored"));
		m_ProfileTexture3.material.mainTexture = img_02;


		snapImage8 = GlobalData.imp;
		snapImage9 = GlobalData.imp2;

		// The first material goes to two particle objects and the second to four.
		GameObject.Find("particalMat3").GetComponent<UITexture>().material = snapImage8 as Material;
		GameObject.Find("particalMat3 (1)").GetComponent<UITexture>().material = snapImage9 as Material;

		GameObject.Find("particalMat3 (2)").GetComponent<UITexture>().material = snapImage8 as Material;
		GameObject.Find("particalMat3 (3)").GetComponent<UITexture>().material = snapImage9 as Material;
		GameObject.Find("particalMat3 (4)").GetComponent<UITexture>().material = snapImage9 as Material;
		GameObject.Find("particalMat3 (5)").GetComponent<UITexture>().material = snapImage9 as Material;

		// Albums are used when at least one of the two materials is set, and not used when both
		// are null.
		if ( snapImage8 != null || snapImage9 != null )
		{
			useAlbums = true;
		}
		else
		{
			useAlbums = false;
		}

		GameEffectFileUtil.Init();
	}
}
