/*
 * Runs a MonoBehaviour that drives a scrolling list screen of users and board posts. Awake finds
 * scene objects and tab buttons by name, packs the enabled tabs into slots using GlobalData
 * bitmasks, and builds pools of row objects: five rows for each of three containers and one
 * hundred for the board container. After a data list is filled, a Finish method binds the first
 * rows, resets the drag camera and clears the loading state. Each frame, Update refreshes the
 * countdown labels, re-enables the camera after a scheduled delay, fades hint labels as the list
 * is dragged, and calls RepositionMatchUser to reuse the five pooled rows as the view scrolls. Tab
 * handlers change the selection fields (csq, csr, csv, csx), call MenuTabBtnProc, and restore the
 * old value when it returns false.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class MatchUser : MonoBehaviour
{
	public const int idPosition = 10;
	public string cox = $"카테고리";
	/// <summary>
	/// Parent of the five pooled rows in crq. It is found by the name in cpl and is the drag-bounds
	/// root for the table, chat, inter and list sorts.
	/// </summary>
	private GameObject coy;
	/// <summary>
	/// Parent of the five tip-card rows in crx used by the MATCH_TOGE sort. It is found by the name
	/// in cpn.
	/// </summary>
	private GameObject nameEnabled;
	/// <summary>
	/// Parent of the five board rows in crz used by the PROFILE_ZB sort. It is found by the name in
	/// cpm.
	/// </summary>
	private GameObject dataCount;
	/// <summary>
	/// Parent of the hundred board rows in csb used by the MATCH_BOARD sort. It is found by the
	/// name in cpk.
	/// </summary>
	private GameObject childLock;
	/// <summary>
	/// Row prefabs loaded in Awake: nextQuery builds the crq rows, queryInstance builds both the
	/// crz and the csb rows, and childFilter builds the crx rows.
	/// </summary>
	private GameObject nextQuery;
	private GameObject childFilter;
	private GameObject queryInstance;
	/// <summary>
	/// Camera_Menu_Sub root whose children are the tab buttons. Awake shifts it right on wide
	/// screens, and ChangeSkinLayout reskins its children.
	/// </summary>
	private GameObject lastColor;
	/// <summary>
	/// Counts CreateMatchBlog calls since the last FinishMatchBlog. Update re-enables the delayed
	/// camera only while this is zero.
	/// </summary>
	private int coz;
	/// <summary>
	/// Set to 5 whenever a tab handler changes csq.
	/// </summary>
	public float cpa;
	public bool cpb;
	/// <summary>
	/// Containers sit at separate offsets: cpc for childLock, cpd for coy, cpe for nameEnabled, cpf
	/// for dataCount. cpg, cph, cpi and cpj are the spring targets that Reset_MatchCameraPos passes
	/// to KillSpring for each sort.
	/// </summary>
	private Vector3 cpc = new Vector3( 0f, -280f, 0f );
	private Vector3 cpd = new Vector3( 9000f, 0f, 0f );
	private Vector3 cpe = new Vector3( 0f, 0f, 9000f );
	private Vector3 cpf = new Vector3( 0f, 1000f, 0f );
	private Vector3 cpg = new Vector3( 0f, -280f, 0f );
	private Vector3 cph = new Vector3( 0f, 280f, 0f );
	private Vector3 cpi = new Vector3( 780f, 280f, 0f );
	private Vector3 cpj = new Vector3( -700f, 0f, 0f );
	/// <summary>
	/// Scene object names that Awake and InitMatchCam look up with GameObject.Find.
	/// </summary>
	private string cpk = "no_talklock_ph";
	private string cpl = "PosCenter";
	private string cpm = "Data_Count";
	private string cpn = "NameEnabled";
	private string cpo = "Camera_Area";
	/// <summary>
	/// Inspector value, replaced in Start when a Match_Portrait object exists. Every row binder
	/// uses it to load portraits.
	/// </summary>
	public PortraitMgr cpp;
	private NetworkMyroom cpq;
	/// <summary>
	/// Modal root. Update does nothing except the profile countdown while this is inactive.
	/// </summary>
	private GameObject lastWindow;
	public NetLoadScript cpr;
	private CategoryLogic cps;
	/// <summary>
	/// Page indicator group. DispBoardPage and the board branch of Update write to cpt, its
	/// page-number label.
	/// </summary>
	public GameObject nextContainer;
	public UILabel cpt;
	private UILabel cpu;
	public GameObject pathInstance;
	/// <summary>
	/// Countdown label for the free-match timer. Update_DateMatchTime writes it and copies the text
	/// to cqb.
	/// </summary>
	private UILabel cpv;
	private UISprite cpw;
	private GameObject reasonMap;
	private Animation cpx;
	/// <summary>
	/// Transform whose children WarningIconText lays out after a MATCH_TOGE load.
	/// </summary>
	private Transform cpy;
	private GameObject variableDisposed;
	/// <summary>
	/// Profile countdown label. Update_DateProfileTime writes it, and cqa is the animation shown
	/// alongside it.
	/// </summary>
	public UILabel cpz;
	private Animation cqa;
	private UILabel cqb;
	public GameObject valuesMap;
	public GameObject rootHandler;
	private GameObject namesCache;
	private UISprite cqc;
	private UILabel cqd;
	/// <summary>
	/// Today's star count from GlobalData.gpv(). When it is zero, SetMatchUserPanel shows the plain
	/// state text instead of the accept style.
	/// </summary>
	private int cqe;
	/// <summary>
	/// Last whole second drawn by each countdown: cqf for the profile timer, cqg for the match
	/// timer. The label is redrawn only when this differs.
	/// </summary>
	public int cqf = 0;
	public int cqg = 0;
	/// <summary>
	/// cqh is the board page index: DispBoardPage shows cqh + 1, and the hint fade in Update needs
	/// cqh &lt; cqi for the board sort.
	/// </summary>
	public int cqh = 0;
	public int cqi = 0;
	/// <summary>
	/// Hint labels whose alpha tracks how far the drag camera has moved from cqk (cqj) or cqm
	/// (cql).
	/// </summary>
	private UILabel cqj;
	private float cqk;
	private UILabel cql;
	private float cqm;
	/// <summary>
	/// Three parallel pairs: each GameObject slot in cqn, cqp and cqr is filled in Awake when a
	/// child's name matches the same index in cqo, cqq or cqs.
	/// </summary>
	private GameObject[] cqn = new GameObject[ 2 ];
	private string[] cqo = new string[ 2 ] { "TALK_RHYTHM_TITLE", "TALK_THEME_TITLE" };
	private GameObject[] cqp = new GameObject[ 4 ];
	private string[] cqq = new string[ 4 ] { "btn_msg_on", "Protile_Select", "NameEnabled", "troph_Checkbox" };
	private GameObject[] cqr = new GameObject[ 2 ];
	private string[] cqs = new string[ 2 ] { "ctg_Zboard", "ctg_Blog" };
	/// <summary>
	/// Per-index visibility of the cqp friend buttons. CreateMatchUserPanel sets it to cqv when
	/// GlobalData.ali is set, otherwise to cqu.
	/// </summary>
	private bool[] cqt;
	private bool[] cqu = new bool[ 4 ] { true, true, false, false };
	private bool[] cqv = new bool[ 4 ] { true, true, true, false };
	/// <summary>
	/// SetSectionButton_Friend starts the button stack at index 1 and steps down by index 2.
	/// </summary>
	private float[] cqw = new float[ 3 ] { 213f, 276f, 330f };
	private string[] cqx = new string[ 1 ] { GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.UI_NULL ) };
	private string[] cqy = new string[ 3 ]
	{
		GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_TRADE_USER ),
		GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_CLICK_USER ),
		GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_NEWFACE )
	};
	/// <summary>
	/// Index 0 is used for gender "M" and index 1 for anything else. cra holds the same two sprites
	/// in swapped order and is used for BLOCK_FRIEND users.
	/// </summary>
	private static string[] cqz = new string[ 2 ] { "btn_star_off", "btn_star_on" };
	private static string[] cra = new string[ 2 ] { "btn_star_on", "btn_star_off" };
	/// <summary>
	/// Rotation index into cre. ShowHelpBoxText advances it every four seconds and wraps it with a
	/// modulo.
	/// </summary>
	private int crb;
	private UILabel crc;
	/// <summary>
	/// X slots, 22 units apart, for the talk tab buttons. Awake assigns them in order to the tabs
	/// whose akf bits are set.
	/// </summary>
	private Vector3[] crd = new Vector3[ 5 ]
	{
		new Vector3( -70f, 0f, 0f ),
		new Vector3( -48f, 0f, 0f ),
		new Vector3( -26f, 0f, 0f ),
		new Vector3( -4f, 0f, 0f ),
		new Vector3( 18f, 0f, 0f )
	};
	/// <summary>
	/// Help texts cycled in crc. Update calls InitHelpBoxText when the list is empty before reading
	/// from it.
	/// </summary>
	private List<string> cre = new List<string>();
	public List<string> crf = new List<string>();
	/// <summary>
	/// Flags set in Awake from bitmask bits: crg through crk from GlobalData.akf, crl and crm from
	/// GlobalData.propStoreCache. Later code uses them to show or hide tabs.
	/// </summary>
	private bool crg;
	private bool crh;
	private bool cri;
	private bool crj;
	private bool crk;
	private bool crl;
	private bool crm;
	/// <summary>
	/// Data lists per sort: crn table, cro chat, crp inter, crr list default, crs/crt/cru list
	/// sections 0-2, crw toge, cry ZB. csa holds board posts and may be null.
	/// </summary>
	public List<MatchUserData> crn = new List<MatchUserData>();
	public List<MatchUserData> cro = new List<MatchUserData>();
	public List<MatchUserData> crp = new List<MatchUserData>();
	public List<GameObject> crq = new List<GameObject>();
	public List<MatchUserData> crr = new List<MatchUserData>();
	public List<MatchUserData> crs = new List<MatchUserData>();
	public List<MatchUserData> crt = new List<MatchUserData>();
	public List<MatchUserData> cru = new List<MatchUserData>();
	/// <summary>
	/// Built in CreateMatchUserPanel as the three section lists crs, crt and cru.
	/// </summary>
	public List<MatchUserData>[] crv;
	public List<MatchUserData> crw = new List<MatchUserData>();
	public List<GameObject> crx = new List<GameObject>();
	public List<MatchUserData> cry = new List<MatchUserData>();
	public List<GameObject> crz = new List<GameObject>();
	public List<MatchUserData> csa;
	public List<GameObject> csb = new List<GameObject>();
	/// <summary>
	/// Pool size: each of crq, crx and crz holds this many rows, which RepositionMatchUser reuses
	/// as the view scrolls.
	/// </summary>
	private int csc = 5;
	/// <summary>
	/// Vertical spacing between rows. Row n sits at y = -n * 70.
	/// </summary>
	private int csd = 70;
	/// <summary>
	/// Maps a pool slot to the data index it currently shows, for crq (cse), crx (csf) and crz
	/// (csg). A value of -1000 forces a rebind.
	/// </summary>
	private int[] cse = new int[ 10 ];
	private int[] csf = new int[ 5 ];
	private int[] csg = new int[ 5 ];
	/// <summary>
	/// Top row index at the last reposition. RepositionMatchUser skips all work while it is
	/// unchanged, and -1000 forces a full pass.
	/// </summary>
	private int csh = 0;
	/// <summary>
	/// Current sort. It chooses the data list, row pool, camera spring and tab highlight throughout
	/// the class.
	/// </summary>
	public eSORT_TYPE csi = eSORT_TYPE.MATCH_TABLE;
	public GameObject nextUri;
	private GameObject childVersion;
	private GameObject outputEnabled;
	private GameObject nameCount;
	private GameObject nextOutput;
	private GameObject captionCollection;
	private GameObject queryCache;
	private GameObject propStoreToken;
	private GameObject queryToken;
	private GameObject reasonInstance;
	private GameObject versionInstance;
	private GameObject parentOptions;
	private GameObject reasonDisposed;
	private GameObject sessionHandle;
	private GameObject previousWrapper;
	private GameObject uriMap;
	private GameObject propStoreEnabled;
	private GameObject valuesHeader;
	private GameObject sessionMap;
	public GameObject versionCount;
	public GameObject lockID;
	public GameObject nextLine;
	/// <summary>
	/// Time.time at which the drag camera should come back on. A value of zero means no re-enable
	/// is pending.
	/// </summary>
	private float csj = 0f;
	/// <summary>
	/// When true, the pending camera re-enable in Update also runs a one-time reveal of help text
	/// or board page, and DispBoardPage does nothing. ActivedMatchBox clears it.
	/// </summary>
	private bool csk;
	/// <summary>
	/// Sprite pairs for SelectedTap: csl/csm when typeRed is set, csn/cso otherwise. The first of
	/// each pair is used for the selected state.
	/// </summary>
	private string csl = "oranl_btn";
	private string csm = "oranl_f";
	private string csn = "bule_btn";
	private string cso = "bule_f";
	/// <summary>
	/// Tab name sent to MenuTabBtnProc for every talk and theme tab. SortBtnProc substitutes it for
	/// most button names.
	/// </summary>
	private string csp = "latelyChrasu";
	/// <summary>
	/// Selected talk code: 0-5 for rhythm tabs, 10-16 for theme tabs. csr is 0 for the rhythm
	/// section and 1 for the theme section.
	/// </summary>
	public int csq = 0;
	public int csr = 0;
	public int css = 0;
	/// <summary>
	/// Debounce deadline. Pressing the already-selected tab within 0.3 seconds of the last press is
	/// ignored.
	/// </summary>
	private float cst = 0f;
	private string csu = "btn4";
	/// <summary>
	/// Selected friend section, an index into cqq and cqp, which also chooses the list returned by
	/// GetListZzakSection.
	/// </summary>
	public int csv = 0;
	/// <summary>
	/// Tab names sent to MenuTabBtnProc for the recommend sections, indexed by csx.
	/// </summary>
	private string[] csw = new string[ 2 ] { "btn0", "btn2" };
	public int csx = 0;
	/// <summary>
	/// These two overloads forward to the four-argument version with scale 1; this one reads the
	/// sex and cow fields of the MatchUserData.
	/// </summary>
	public static void SetSpriteGender( MatchUserData mu, UISprite us )
	{
		SetSpriteGender( mu.sex, mu.cow, us, 1f );
	}
	public static void SetSpriteGender( string gender, int uStatus, UISprite us )
	{
		SetSpriteGender( gender, uStatus, us, 1f );
	}
	/// <summary>
	/// Chooses the star sprite pair and size. The default is cqz with a 1.2 multiplier;
	/// BLOCK_FRIEND status switches to cra at 1.0. For example, scale 1 without the block resizes
	/// the sprite by 1.2.
	/// </summary>
	public static void SetSpriteGender( string gender, int uStatus, UISprite us, float scale )
	{
		string[] textArr = cqz;
		float num = 1.2f;
		if ( GlobalData.HasStatus( uStatus, euStatus.BLOCK_FRIEND ) )
		{
			textArr = cra;
			num = 1f;
		}
		if ( gender == "M" )
			us.spriteName = textArr[ 0 ];
		else
			us.spriteName = textArr[ 1 ];
		gsImage.Resize( us, num * scale );
	}
	/// <summary>
	/// Wires the screen once: finds containers and prefabs, sorts the tab buttons out of
	/// Camera_Menu_Sub, lays them out from bitmasks, and builds every row pool. It then looks up
	/// labels and animations and adapts the layout to the screen aspect ratio. Later methods rely
	/// on all of these references being set here.
	/// </summary>
	private void Awake()
	{
		coy = GameObject.Find( cpl );
		dataCount = GameObject.Find( cpm );
		childLock = GameObject.Find( cpk );
		nameEnabled = GameObject.Find( cpn );
		nextQuery = gsResources.Load( "Download/PROFILE/Match/match_users" );
		queryInstance = gsResources.Load( "Download/PROFILE/Match/MatchUserBoard" );
		childFilter = gsResources.Load( "Download/PROFILE/Match/MatchUserTipCard" );
		Transform trans = GameObject.Find( "Camera_Menu_Sub" ).transform;
		// Named tab buttons take a switch case and continue, so only children whose names are not
		// in the switch reach the three array loops below.
		for( int i = 0; i < trans.GetChildCount(); i += 1 )
		{
			GameObject gameObject = trans.GetChild( i ).gameObject;
			switch( gameObject.name )
			{
			case "btn0":
				outputEnabled = gameObject;
				continue;
			case "btn1":
				nameCount = gameObject;
				continue;
			case "btn2":
				nextOutput = gameObject;
				continue;
			case "btn3":
				captionCollection = gameObject;
				continue;
			case "btn4":
				nextUri = gameObject;
				continue;
			case "latelyChrasu":
				childVersion = gameObject;
				continue;
			case "usechrase":
				queryCache = gameObject;
				continue;
			case "MatchUserBtn_Sub_USER":
				propStoreToken = gameObject;
				continue;
			case "MatchUserBtn_Sub_VISIT":
				queryToken = gameObject;
				continue;
			case "MatchUserBtn_Sub_VISITING":
				reasonInstance = gameObject;
				continue;
			case "MatchUserBtn_Sub_friend":
				versionInstance = gameObject;
				continue;
			case "MyBlogBtn":
				parentOptions = gameObject;
				continue;
			case "MatchUserBtn_Sub_FRIENDING":
				sessionMap = gameObject;
				continue;
			case "OtherBlogBtn":
				reasonDisposed = gameObject;
				continue;
			case "OtherListTogeBtn":
				sessionHandle = gameObject;
				continue;
			case "OtherBoardBtn":
				previousWrapper = gameObject;
				continue;
			case "OtherListBtnStarQuery":
				uriMap = gameObject;
				continue;
			case "OtherListBtnItemCount":
				propStoreEnabled = gameObject;
				continue;
			case "OtherListBtnRankingFull":
				valuesHeader = gameObject;
				continue;
			}
			for( int j = 0; j < this.cqo.Length; j++ )
			{
				if ( this.cqo[ j ] == gameObject.name )
				{
					this.cqn[ j ] = gameObject;
					gsImage.ResizeChild( gameObject.transform, "Label_" );
				}
			}
			for( int k = 0; k < this.cqq.Length; k++ )
			{
				if ( this.cqq[ k ] == gameObject.name )
				{
					this.cqp[ k ] = gameObject;
					// For the first friend button (btn_msg_on) when GlobalData.ali is false,
					// ResizeChild also receives match_Rname.
					if ( (k == 0 && !GlobalData.ali) )
						gsImage.ResizeChild( gameObject.transform, "Label_", "match_Rname" );
					else
						gsImage.ResizeChild( gameObject.transform, "Label_" );
				}
			}
			for( int l = 0; l < this.cqr.Length; l++ )
			{
				if ( this.cqs[ l ] == gameObject.name )
				{
					this.cqr[ l ] = gameObject;
					gsImage.ResizeChild( gameObject.transform, "Label_" );
				}
			}
		}
		// The five main sort tabs are labelled with indices 0-4. The talk tabs use the overload
		// without an index.
		gsText.SetTabButton_RhythmDate( outputEnabled, 0 );
		gsText.SetTabButton_RhythmDate( nameCount, 1 );
		gsText.SetTabButton_RhythmDate( nextOutput, 2 );
		gsText.SetTabButton_RhythmDate( captionCollection, 3 );
		gsText.SetTabButton_RhythmDate( nextUri, 4 );
		gsText.SetTabButton_RhythmDate( childVersion );
		gsText.SetTabButton_RhythmDate( queryCache );
		gsText.SetTabButton_RhythmDate( propStoreToken );
		gsText.SetTabButton_RhythmDate( queryToken );
		gsText.SetTabButton_RhythmDate( reasonInstance );
		gsText.SetTabButton_RhythmDate( versionInstance );
		gsText.SetTabButton_RhythmDate( parentOptions );
		gsText.SetTabButton_RhythmDate( sessionMap );
		// The six theme buttons get codes 10-15, then sit in one row from x = -70 in steps of 15
		// at quarter scale: -70, -55, -40, -25, -10, 5.
		gsText.SetThmemTalkButton( 10, reasonDisposed.transform );
		gsText.SetThmemTalkButton( 11, sessionHandle.transform );
		gsText.SetThmemTalkButton( 12, previousWrapper.transform );
		gsText.SetThmemTalkButton( 13, uriMap.transform );
		gsText.SetThmemTalkButton( 14, propStoreEnabled.transform );
		gsText.SetThmemTalkButton( 15, valuesHeader.transform );
		float num2 = -70f;
		float num3 = 0f;
		float num4 = 15f;
		Vector3 localScale = new Vector3( 0.25f, 0.25f, 0.25f );
		reasonDisposed.transform.localPosition = new Vector3( num2, num3, 0f );
		reasonDisposed.transform.localScale = localScale;
		num2 += num4;
		sessionHandle.transform.localPosition = new Vector3( num2, num3, 0f );
		sessionHandle.transform.localScale = localScale;
		num2 += num4;
		previousWrapper.transform.localPosition = new Vector3( num2, num3, 0f );
		previousWrapper.transform.localScale = localScale;
		num2 += num4;
		uriMap.transform.localPosition = new Vector3( num2, num3, 0f );
		uriMap.transform.localScale = localScale;
		num2 += num4;
		propStoreEnabled.transform.localPosition = new Vector3( num2, num3, 0f );
		propStoreEnabled.transform.localScale = localScale;
		num2 += num4;
		valuesHeader.transform.localPosition = new Vector3( num2, num3, 0f );
		valuesHeader.transform.localScale = localScale;
		// Each propStoreCache bit enables one main tab, in this order: bit 0 btn0, bit 1 btn3
		// (also sets crl), bit 2 btn2 (also sets crm), bit 3 btn1, bit 4 btn4. Enabled tabs pack
		// left from x = -70 in steps of 22. For example, value 5 puts btn0 at -70 and btn2 at -48.
		// Tabs left disabled keep their scene position.
		int num5 = GlobalData.propStoreCache;
		int num6 = 0;
		num2 = -70f;
		num4 = 22f;
		localScale = new Vector3( 0.35f, 0.35f, 0.35f );
		if ( (num5 & 1) != 0 )
		{
			outputEnabled.transform.localPosition = new Vector3( num2, num3, 0f );
			outputEnabled.transform.localScale = localScale;
			num2 += num4;
			num6++;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			captionCollection.transform.localPosition = new Vector3( num2, num3, 0f );
			captionCollection.transform.localScale = localScale;
			num2 += num4;
			num6++;
			this.crl = true;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			nextOutput.transform.localPosition = new Vector3( num2, num3, 0f );
			nextOutput.transform.localScale = localScale;
			num2 += num4;
			num6++;
			this.crm = true;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			nameCount.transform.localPosition = new Vector3( num2, num3, 0f );
			nameCount.transform.localScale = localScale;
			num2 += num4;
			num6++;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			nextUri.transform.localPosition = new Vector3( num2, num3, 0f );
			nextUri.transform.localScale = localScale;
			num2 += num4;
			num6++;
		}
		this.csr = 0;
		childVersion.transform.localPosition = this.crd[ 0 ];
		// childVersion is fixed at slot 0. Each set akf bit then takes the next crd slot, starting
		// again at slot 0: bit 0 queryCache (only when alu is false), bit 1 the USER/VISIT pair,
		// bit 2 the VISITING/friend pair, bit 3 FRIENDING, bit 4 MyBlogBtn. For example, akf = 6
		// puts the USER/VISIT pair at -70 and the VISITING/friend pair at -48. Each pair shares
		// one slot.
		num5 = GlobalData.akf;
		int num7 = 0;
		if ( (num5 & 1) != 0 && !GlobalData.alu )
		{
			queryCache.transform.localPosition = this.crd[ num7 ];
			this.crg = true;
			num7++;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			propStoreToken.transform.localPosition = this.crd[ num7 ];
			queryToken.transform.localPosition = this.crd[ num7 ];
			this.crh = true;
			num7++;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			reasonInstance.transform.localPosition = this.crd[ num7 ];
			versionInstance.transform.localPosition = this.crd[ num7 ];
			this.cri = true;
			num7++;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			sessionMap.transform.localPosition = this.crd[ num7 ];
			this.crk = true;
			num7++;
		}
		num5 = num5 >> 1;
		if ( (num5 & 1) != 0 )
		{
			parentOptions.transform.localPosition = this.crd[ num7 ];
			this.crj = true;
			num7++;
		}
		nextUri.SetActiveRecursively( false );
		sessionMap.SetActiveRecursively( false );
		// InitMatchCam must run before the lookups below, because the drag-camera setup further
		// down reads lockID, which InitMatchCam assigns.
		InitSort();
		InitMatchCam();
		CreateMatchUserPanel();
		CreateMatchTogePanel();
		CreateMatchZBoardPanel();
		CreateMatchBoardrPanel();
		// cpr and cpq are two components of the same object, found by the name that
		// j.PaneLoader.ShowForm returns.
		cpr = GameObject.Find( j.PaneLoader.ShowForm(33735) ).GetComponent<NetLoadScript>();
		cpq = GameObject.Find( j.PaneLoader.ShowForm(33735) ).GetComponent<NetworkMyroom>();
		lastWindow = GameObject.Find( "Modal_MatchUser" );
		nextContainer = GameObject.Find( "MatchBordChnage" );
		cpt = GameObject.Find( "MatchBordPageNum" ).GetComponent<UILabel>();
		cpu = GameObject.Find( "MatchBordColume" ).GetComponent<UILabel>();
		cpz = GameObject.Find( "MatchUserTimeText" ).GetComponent<UILabel>();
		gsImage.ResizeChild( cpz.transform.parent, "MatchUserTip_time" );
		cqa = GameObject.Find( "MatchUserDateMask__" ).GetComponent<Animation>();
		cqa.gameObject.SetActiveRecursively( false );
		cqb = GameObject.Find( "MatchUserProfileMonth" ).GetComponent<UILabel>();
		// valuesMap is the grandparent of the month label. It starts hidden together with
		// rootHandler.
		valuesMap = cqb.transform.parent.parent.gameObject;
		rootHandler = GameObject.Find( "MatchUserProfileHelp" );
		valuesMap.SetActiveRecursively( false );
		rootHandler.SetActiveRecursively( false );
		pathInstance = GameObject.Find( "LobbyMatchUserGogo_Help" );
		cpv = GameObject.Find( "lableWarning" ).GetComponent<UILabel>();
		cpw = GameObject.Find( "labelWarningIcon" ).GetComponent<UISprite>();
		reasonMap = GameObject.Find( "Warning_Icon" );
		cpx = reasonMap.GetComponent<Animation>();
		cpy = GameObject.Find( "LianJoin_DateColumComplete" ).transform;
		variableDisposed = GameObject.Find( "MatchUserProfileInfo" );
		pathInstance.SetActiveRecursively( false );
		crc = GameObject.Find( "HilightHelpText" ).GetComponent<UILabel>();
		lockID.GetComponent<UISpringKiller>().m_CameraDrag = GameObject.Find( "Dragable_CameraController" ).GetComponent<UIDragCamera>();
		cqj = GameObject.Find( "HartCountText" ).GetComponent<UILabel>();
		cqj.color = new Color( 1f, 0.7647059f, 0.02352941f, 1f );
		cql = GameObject.Find( "HartCountText2" ).GetComponent<UILabel>();
		cql.color = new Color( 1f, 0.7647059f, 0.02352941f, 1f );
		cps = GameObject.Find( "ContainerBase" ).GetComponent<CategoryLogic>();
		lastColor = GameObject.Find( "Camera_Menu_Sub" );
		namesCache = GameObject.Find( "LianJoin_Friend" );
		gsImage.ResizeChild( namesCache.transform, "tap_m_search" );
		namesCache.SetActiveRecursively( false );
		cqc = GameObject.Find( "TodayStarSprite" ).GetComponent<UISprite>();
		cqd = GameObject.Find( "TodayStarCountText" ).GetComponent<UILabel>();
		cqc.enabled = false;
		cqd.enabled = false;
		// Uses an aspect-ratio baseline of 1.2. Above 1.3 the tab bar moves right by 385 * (excess
		// / 0.6); at 16:9 (1.778) x becomes about 385 + 370.8 = 755.8, and the return skips the
		// scaling below. Otherwise the two sort-button groups are scaled in x by aspect / 1.2; at
		// 5:4 that is 1.0417, with y and z at 0.91.
		float num8 = 1.2f;
		float num9 = (float)Screen.width / (float)Screen.height;
		float num10 = num9 - num8;
		if ( num10 > 0.1f )
		{
			GameObject gameObject2 = this.lastColor;
			Vector3 localPosition = new Vector3( 385f, -186f, 0f );
			localPosition.x += localPosition.x * ( num10 / 0.6f );
			gameObject2.transform.localPosition = localPosition;
			return;
		}
		Vector3 localScale2 = new Vector3( num9 / num8, 0.91f, 0.91f );
		GameObject gameObject3 = GameObject.Find( "MatchUserSortBtn_Sub" );
		gameObject3.transform.localScale = localScale2;
		gameObject3 = GameObject.Find( "MatchUserSortBtn_Meno" );
		gameObject3.transform.localScale = localScale2;
	}
	/// <summary>
	/// Runs after every Awake, so the portrait manager is resolved before any row binding that uses
	/// cpp.
	/// </summary>
	private void Start()
	{
		GameObject gameObject = GameObject.Find( "Match_Portrait" );
		if ( gameObject )
		{
			this.cpp = gameObject.GetComponent<PortraitMgr>();
		}
	}
	/// <summary>
	/// Coroutine that cycles help texts while crc is active: every four seconds it advances crb,
	/// fades the label out over 0.5 seconds, swaps the text and fades it back in. When nextLine is
	/// inactive the index still advances but nothing fades. It is started and stopped by name,
	/// which StopCoroutine by name needs. cre must be non-empty for the modulo.
	/// </summary>
	private IEnumerator ShowHelpBoxText()
	{
		while( this.crc.gameObject.active )
		{
			this.crb++;
			yield return new WaitForSeconds( 4f );
			if ( !this.nextLine.active )
			{
				continue;
			}
			this.crc.GetComponent<UIColorChange>().SetChangeColor( new Color32( 255, 255, 255, 0 ), 0.5f );
			yield return new WaitForSeconds( 0.5f );
			this.crb %= this.cre.Count;
			this.crc.text = this.cre[ this.crb ];
			this.crc.GetComponent<UIColorChange>().SetChangeColor( new Color32( 255, 255, 255, 255 ), 0.5f );
		}
	}
	/// <summary>
	/// Each frame: updates the profile countdown, then, while the modal, the sort buttons and
	/// cps.m_MatchUser are present, handles the delayed camera re-enable or the Escape key, updates
	/// the board countdown, fades the two hint labels and repositions pooled rows.
	/// </summary>
	private void Update()
	{
		Update_DateProfileTime();
		if ( !this.lastWindow.active || !this.nextLine.active || this.cps.m_MatchUser == null )
		{
			return;
		}
		// Fires once, when less than 0.5 seconds remain and no blog rows are being built (coz ==
		// 0). For example, SetMatchCam_OnAirTime(2) at t = 10 sets csj = 12, and the camera comes
		// back on once t passes 11.5.
		if ( this.csj != 0f )
		{
			float remaining = this.csj - Time.time;
			if ( ( double )remaining < 0.5 && this.coz == 0 )
			{
				this.csj = 0f;
				this.lockID.camera.enabled = true;
				this.cpu.enabled = true;
				// One-time reveal. Outside the board sort, the help text starts transparent and
				// ShowHelpBoxText begins cycling. In the board sort, the section buttons and the
				// page indicator are shown, the page number is highlighted and the other sliced
				// sprites are dimmed.
				if ( this.csk )
				{
					this.csk = false;
					if ( this.csi != eSORT_TYPE.MATCH_BOARD )
					{
						if ( this.cre.Count == 0 )
						{
							this.InitHelpBoxText();
						}
						string checkWindow = this.cre[ this.crb % this.cre.Count ];
						this.crc.text = checkWindow;
						// Texts under 56 characters use the larger label scale.
						if ( checkWindow.Length < 56 )
						{
							this.crc.transform.localScale = new Vector3( 0.62f, 0.67f, 0f );
						}
						else
						{
							this.crc.transform.localScale = new Vector3( 0.56f, 0.55f, 0f );
						}
						UIColorChange component = this.crc.GetComponent<UIColorChange>();
						component.SetColor( new Color32( 255, 255, 255, 0 ) );
						component.speed = 0.5f;
						this.cps.m_bottomTipAnimation.gameObject.SetActiveRecursively( false );
						this.cps.m_bottomTipAnimation.Play( "Hilight_helptext_appear" );
						base.StartCoroutine( "ShowHelpBoxText" );
					}
					else
					{
						this.SetSectionButton( true );
						this.DispBoardPage( false );
						int childIndex = 0;
						while( childIndex < this.nextContainer.transform.GetChildCount() )
						{
							UIColorChange component2 = this.nextContainer.transform.GetChild( childIndex ).GetComponent<UIColorChange>();
							UISlicedSprite component3 = this.nextContainer.transform.GetChild( childIndex ).GetComponent<UISlicedSprite>();
							if ( component2 != null )
							{
								if ( component2.gameObject == this.cpt.gameObject )
								{
									this.cpt.color = new Color( 255f, 255f, 255f, 255f );
									component2.SetChangeColor( 255f, 180f, 180f, 255f, 1f );
								}
								else if ( component3 != null )
								{
									component3.color = new Color32( 88, 85, 85, 255 );
									component2.SetChangeColor( 88f, 80f, 80f, 255f, 1f );
								}
							}
							childIndex++;
						}
					}
				}
			}
		}
		else if ( this.lockID.active && Input.GetKeyDown( KeyCode.Escape ) && !this.cps.m_ShortTimeMessage.isPopup() && this.cps.m_async == null && this.cpr.loadStartTime == 0f )
		{
			this.Close_Match_UI();
		}
		if ( this.csi == eSORT_TYPE.MATCH_BOARD )
		{
			this.Update_DateMatchTime();
		}
		// Hint alpha is offset / 200, capped at 0.8: a 100-unit offset gives 0.5 and 300 gives
		// 0.8. It applies only to the chat sort, or to the board sort when cqh < cqi, with at
		// least one entry in csa; otherwise the label is transparent.
		float num3 = this.cqk - this.lockID.transform.localPosition.y;
		if ( num3 >= 0.1f && this.csa != null && this.csa.Count >= 1 && ( this.csi == eSORT_TYPE.MATCH_USER_CHAT || ( this.csi == eSORT_TYPE.MATCH_BOARD && this.cqh < this.cqi ) ) )
		{
			num3 /= 200f;
			if ( num3 > 0.8f )
			{
				num3 = 0.8f;
			}
			this.cqj.color = new Color( 1f, 0.7647059f, 0.02352941f, num3 );
		}
		else
		{
			this.cqj.color = new Color( 1f, 0.7647059f, 0.02352941f, 0f );
		}
		// Mirror fade in the opposite drag direction, for the toge sort only, past the second page
		// (cqh > 1) and while the camera is on.
		float num4 = this.lockID.transform.localPosition.y - this.cqm;
		if ( this.cqh > 1 && num4 >= 0.1f && this.csi == eSORT_TYPE.MATCH_TOGE && this.lockID.camera.enabled )
		{
			num4 /= 200f;
			if ( num4 > 0.8f )
			{
				num4 = 0.8f;
			}
			this.cql.color = new Color( 1f, 0.7647059f, 0.02352941f, num4 );
		}
		else
		{
			this.cql.color = new Color( 1f, 0.7647059f, 0.02352941f, 0f );
		}
		// Called every frame; it costs little because RepositionMatchUser returns early unless the
		// top row index changes.
		this.RepositionMatchUser( false );
	}
	/// <summary>
	/// Shows whole seconds left until PHM.playEndRealtime as m:ss and redraws only when the whole
	/// second differs from cqf. For example, 125.4 seconds gives "2:05". At 0.5 seconds or less it
	/// clears the label, resets cqf and hides cqa. Update calls it before its own guard, so it runs
	/// even while the modal is hidden.
	/// </summary>
	public void Update_DateProfileTime()
	{
		float num = GlobalData.PHM.playEndRealtime - Time.time;
		if ( num < 0f )
		{
			num = 0f;
		}
		if ( this.cqf != ( int )num )
		{
			if ( ( double )num > 0.5 )
			{
				if ( !this.cqa.gameObject.active )
				{
					this.cqa.gameObject.SetActiveRecursively( true );
					this.cqa.Play();
				}
				int minutes = ( int )( num / 60f );
				int seconds = ( int )( num % 60f );
				string text = seconds.ToString( "00" );
				int num4 = ( int )num;
				if ( num4 > 0 )
				{
					this.cqf = num4;
				}
				this.cpz.text = string.Concat( new object[]
				{
					minutes,
					":",
					text
				} );
				return;
			}
			this.cpz.text = string.Empty;
			this.cqf = 0;
			this.cqa.gameObject.SetActiveRecursively( false );
		}
	}
	/// <summary>
	/// Board-sort countdown to PHM.freeEndRealtime. It redraws when the whole second changes and
	/// the camera is on, then mirrors the text into cqb.
	/// </summary>
	private void Update_DateMatchTime()
	{
		int num = ( int )( GlobalData.PHM.freeEndRealtime - Time.time );
		if ( num < 0 )
		{
			num = 0;
		}
		if ( this.cqg != num && this.cpv != null )
		{
			if ( this.lockID.camera.enabled )
			{
				// When aln is false and the help panel is hidden or collapsed, it reopens at full
				// size with the red label sprite resized to the sprite's inner size. Under 300
				// seconds left, the warning animation plays; otherwise the warning icon is simply
				// shown.
				if ( !GlobalData.aln && ( !this.pathInstance.active || this.pathInstance.transform.localScale == Vector3.zero ) )
				{
					this.cpt.text = string.Empty;
					this.pathInstance.SetActiveRecursively( true );
					this.pathInstance.transform.localScale = Vector3.one;
					this.cpw.spriteName = "make_match_red_Label";
					this.cpw.transform.localScale = new Vector3( this.cpw.sprite.inner.width, this.cpw.sprite.inner.height, 0f );
					if ( num < 300 )
					{
						this.cpx.Play( "Hilight_helptext_appear" );
					}
					else
					{
						this.reasonMap.SetActiveRecursively( true );
					}
				}
				// Formats as h:mm:ss when at least an hour remains, else m:ss: 3725 gives
				// "1:02:05" and 125 gives "2:05".
				if ( num >= 1 )
				{
					int num2 = num / 3600;
					int num3 = num % 3600;
					int num4 = num3 / 60;
					int num5 = num3 % 60;
					string text = num5.ToString( "00" );
					string text2 = num4.ToString( "00" );
					this.cqg = num;
					if ( this.cqg == 0 )
					{
						this.cpv.text = string.Empty;
					}
					else if ( num2 == 0 )
					{
						this.cpv.text = string.Concat( new object[]
						{
							num4,
							":",
							text
						} );
					}
					else
					{
						this.cpv.text = string.Concat( new object[]
						{
							num2,
							":",
							text2,
							":",
							text
						} );
					}
				}
				else
				{
					this.cpv.text = string.Empty;
					this.cqg = 0;
				}
				this.cqb.text = this.cpv.text;
			}
		}
	}
	/// <summary>
	/// Turns the drag camera off now. Update turns it back on about half a second before ftime
	/// seconds have passed.
	/// </summary>
	public void SetMatchCam_OnAirTime( float ftime )
	{
		this.lockID.camera.enabled = false;
		this.csj = ftime + Time.time;
	}
	/// <summary>
	/// Closes only when no second-touch timer and no camera re-enable are pending. It stops the
	/// help coroutine by name before cps tears down the screen.
	/// </summary>
	public void Close_Match_UI()
	{
		if ( this.cpq.m_useSecondTouchTime == 0f && this.csj == 0f )
		{
			base.StopCoroutine( "ShowHelpBoxText" );
			this.cps.InActive_Match_UI();
			if ( this.cpr.isLoading )
				this.cpr.Net_LoadingSetText( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.DESC_CONFIRM_ERROR ) );
		}
	}
	/// <summary>
	/// Builds the shared pool of five rows under coy. Each row is named "0" to "4" because
	/// GetMatch_uid parses that name back into a slot index. It also builds crv and picks the
	/// friend-button visibility table cqt.
	/// </summary>
	public void CreateMatchUserPanel()
	{
		this.coy.transform.localPosition = this.cpd;
		for( int i = 0; i < this.csc; i++ )
		{
			GameObject gameObject = UnityEngine.Object.Instantiate( this.nextQuery ) as GameObject;
			gameObject.name = i.ToString();
			gameObject.transform.parent = this.coy.transform;
			gameObject.transform.localScale = new Vector3( 0.97f, 1f, 0.95f );
			gameObject.transform.localPosition = Vector3.zero;
			this.crq.Add( gameObject );
		}
		this.crv = new List<MatchUserData>[]
		{
			this.crs,
			this.crt,
			this.cru
		};
		if ( GlobalData.ali )
		{
			this.cqt = this.cqv;
			return;
		}
		this.cqt = this.cqu;
	}
	public void CreateMatchTogePanel()
	{
		this.nameEnabled.transform.localPosition = this.cpe;
		for( int i = 0; i < this.csc; i++ )
		{
			GameObject gameObject = UnityEngine.Object.Instantiate( this.childFilter ) as GameObject;
			gameObject.name = i.ToString();
			gameObject.transform.parent = this.nameEnabled.transform;
			gameObject.transform.localScale = new Vector3( 0.95f, 1f, 0.95f );
			gameObject.transform.localPosition = Vector3.zero;
			this.crx.Add( gameObject );
		}
	}
	public void CreateMatchZBoardPanel()
	{
		this.dataCount.transform.localPosition = this.cpf;
		for( int i = 0; i < this.csc; i++ )
		{
			GameObject gameObject = UnityEngine.Object.Instantiate( this.queryInstance ) as GameObject;
			gameObject.name = i.ToString();
			gameObject.transform.parent = this.dataCount.transform;
			gameObject.transform.localScale = new Vector3( 0.59f, 0.59f, 0.59f );
			gameObject.transform.localPosition = Vector3.zero;
			this.crz.Add( gameObject );
		}
	}
	/// <summary>
	/// Linear search of crn only, matched by strCode.
	/// </summary>
	public bool isListMatchUser( string uid )
	{
		for( int i = 0; i < this.crn.Count; i++ )
		{
			if ( this.crn[ i ].strCode == uid )
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Binds one pooled user row to mu. The prefab must contain every child named in the switch,
	/// because a missing one leaves its local null when it is used below.
	/// </summary>
	private void SetMatchUserPanel( GameObject rMatchUser, MatchUserData mu )
	{
		UIButtonMessage uIButtonMessage = null;
		GameObject gameObject = null;
		UITexture uITexture = null;
		UILabel uILabel = null;
		UILabel uILabel2 = null;
		UILabel uILabel3 = null;
		UILabel uILabel4 = null;
		UILabel uILabel5 = null;
		UILabel uILabel6 = null;
		UISprite uISprite = null;
		Transform transform = null;
		for( int i = 0; i < rMatchUser.transform.GetChildCount(); i++ )
		{
			Transform child = rMatchUser.transform.GetChild( i );
			switch( child.name )
			{
			case "Data_Layer":
				uIButtonMessage = child.GetComponent<UIButtonMessage>();
				break;
			case "Texture_Match_User_Square":
				gameObject = child.gameObject;
				break;
			case "MonmonmaTime":
				uITexture = child.GetComponent<UITexture>();
				break;
			case "UserName":
				uILabel = child.GetComponent<UILabel>();
				break;
			case "P_Name_BG":
				uILabel2 = child.GetComponent<UILabel>();
				break;
			case "Char_Name":
				uILabel3 = child.GetComponent<UILabel>();
				break;
			case "Com_TotalNum":
				uILabel4 = child.GetComponent<UILabel>();
				break;
			case "lableWarningSub":
				uILabel5 = child.GetComponent<UILabel>();
				break;
			case "Label_Warning":
				uILabel6 = child.GetComponent<UILabel>();
				break;
			case "labelWarningIconSub":
				uISprite = child.GetComponent<UISprite>();
				break;
			case "labelWarningIcon":
				transform = child;
				break;
			}
		}
		// Both the Data_Layer button and the portrait square send their messages to cps and drag
		// through lockID's camera, so pressing a row can also scroll the list.
		UIButtonMessage component = gameObject.GetComponent<UIButtonMessage>();
		gameObject.GetComponent<UIDragCamera>().draggableCamera = this.lockID.GetComponent<UIDraggableCamera>();
		uIButtonMessage.target = this.cps.gameObject;
		component.target = uIButtonMessage.target;
		UIDragCamera component2 = rMatchUser.GetComponent<UIDragCamera>();
		component2.draggableCamera = this.lockID.GetComponent<UIDraggableCamera>();
		// A portrait name longer than three characters loads a thumbnail; shorter or null names
		// get the guest portrait.
		if ( mu.portrait != null && mu.portrait.Length > 3 )
		{
			this.cpp.SetPortrait( mu.strCode, uITexture.gameObject, "Download/PROFILE/Thumb/" + mu.portrait, false );
		}
		else
		{
			this.cpp.SetPortraitGuest( mu.strCode, uITexture.gameObject );
		}
		MatchUser.SetSpriteGender( mu, uISprite );
		bool flag = GlobalData.HasPrefix( mu.name );
		for( int j = 0; j < uIButtonMessage.transform.GetChildCount(); j++ )
		{
			Transform child2 = uIButtonMessage.transform.GetChild( j );
			if ( child2.name == "MatchUserState" )
			{
				// Plain state text when cou is 0, the name has a prefix, or no stars remain (cqe
				// == 0). A prefixed name that fails CheckWindow gets the inactive text, other
				// sorts get the match text, and the chat sort gets the active text. Otherwise the
				// accept text is drawn in brown at a larger scale and the frame is shown.
				if ( mu.cou == 0 || flag || this.cqe == 0 )
				{
					if ( flag && !GlobalData.CheckWindow( mu.name ) )
					{
						child2.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_FIRE_ACTIVEFALSE_USER );
					}
					else if ( this.csi != eSORT_TYPE.MATCH_USER_CHAT )
					{
						child2.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_MATCH_USER );
					}
					else
					{
						child2.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_MATCH_ACTIVE_USER );
					}
					child2.GetComponent<UILabel>().color = new Color32( 255, 255, 255, 255 );
					child2.localPosition = Vector3.zero;
					child2.localScale = new Vector3( 0.48f, 0.48f, 0.48f );
				}
				else
				{
					child2.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_MATCH_PROFACCEPT );
					child2.GetComponent<UILabel>().color = new Color32( 103, 60, 0, 255 );
					child2.localPosition = new Vector3( -2f, 16f, 0f );
					child2.localScale = new Vector3( 0.92f, 1.16f, 0.96f );
				}
			}
			if ( child2.name == "MatchUserIfame" )
			{
				if ( mu.cou == 0 || flag || this.cqe == 0 )
				{
					child2.gameObject.SetActiveRecursively( false );
				}
				else
				{
					child2.gameObject.SetActiveRecursively( true );
				}
			}
		}
		GlobalData.FitLabelWidth( 62824813, mu.name, uILabel );
		uILabel3.text = mu.childLock;
		// Only an exactly empty dataCount gets the unknown-age text; any other value goes to
		// GetAgeGroupText.
		if ( mu.dataCount == string.Empty )
		{
			uILabel4.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.BTN_UNKNOWN_AGE );
		}
		else
		{
			uILabel4.text = GlobalData.GetAgeGroupText( mu.dataCount );
		}
		int num2;
		// childFilter is an item id. Text that does not parse as an int leaves the label empty.
		if ( !Int32.TryParse( mu.childFilter, out num2 ) )
		{
			uILabel2.text = string.Empty;
		}
		else
		{
			uILabel2.text = GlobalData.GetItemName( num2 );
		}
		uILabel5.text = mu.nextQuery;
		int num3;
		if ( !Int32.TryParse( mu.queryInstance, out num3 ) )
		{
			uILabel6.text = string.Empty;
		}
		else
		{
			uILabel6.transform.localScale = new Vector3( 0.34f, 0.34f, 0.34f );
			// An empty or non-numeric dataCount (unknown age) takes the text overload's fallback.
			gsText.LabelPrint( uILabel6, "x{0}", GlobalData.GetGradeText( num3, mu.dataCount ) );
		}
		// The new-user marker animates when the user joined less than 30 minutes ago by server
		// time: a join 29 minutes ago shows it, and 31 minutes hides it.
		TimeSpan timeSpan = GlobalData.GetServerTime() - mu.joinDate;
		if ( timeSpan.TotalMinutes < 30.0 )
		{
			transform.GetComponent<UIAniLoop>().enabled = true;
			transform.GetChild( 0 ).GetComponent<UISprite>().enabled = true;
			return;
		}
		transform.GetComponent<UIAniLoop>().enabled = false;
		transform.GetChild( 0 ).GetComponent<UISprite>().enabled = false;
	}
	/// <summary>
	/// Binds a tip-card row for the toge sort. Unlike SetMatchUserPanel it always requests a
	/// thumbnail, and it shows a rating as enabled sprites.
	/// </summary>
	private void SetMatchTogePanel( GameObject rMatchUser, MatchUserData mu )
	{
		UIButtonMessage uIButtonMessage = null;
		GameObject gameObject = null;
		UITexture uITexture = null;
		UILabel uILabel = null;
		UILabel uILabel2 = null;
		UILabel uILabel3 = null;
		UILabel uILabel4 = null;
		UISprite[] array = new UISprite[7];
		UISprite uISprite = null;
		Transform transform = null;
		for( int i = 0; i < rMatchUser.transform.GetChildCount(); i++ )
		{
			Transform child = rMatchUser.transform.GetChild( i );
			switch( child.name )
			{
			case "Data_Layer":
				uIButtonMessage = child.GetComponent<UIButtonMessage>();
				break;
			case "Texture_Match_User_Square":
				gameObject = child.gameObject;
				break;
			case "MonmonmaTime":
				uITexture = child.GetComponent<UITexture>();
				break;
			case "UserName":
				uILabel = child.GetComponent<UILabel>();
				break;
			case "P_Name_BG":
				uILabel2 = child.GetComponent<UILabel>();
				break;
			case "Char_Name":
				uILabel3 = child.GetComponent<UILabel>();
				break;
			case "match_RS_Emoite02":
				array[ 0 ] = child.GetComponent<UISprite>();
				break;
			case "match_RS_E02":
				array[ 1 ] = child.GetComponent<UISprite>();
				break;
			case "match_RS_E03":
				array[ 2 ] = child.GetComponent<UISprite>();
				break;
			case "match_RS_E04":
				array[ 3 ] = child.GetComponent<UISprite>();
				break;
			case "match_RS_E05":
				array[ 4 ] = child.GetComponent<UISprite>();
				break;
			case "match_RS_E06":
				array[ 5 ] = child.GetComponent<UISprite>();
				break;
			case "match_RS_E07":
				array[ 6 ] = child.GetComponent<UISprite>();
				break;
			case "labelTime":
				uILabel4 = child.GetComponent<UILabel>();
				break;
			case "labelWarningIconSub":
				uISprite = child.GetComponent<UISprite>();
				break;
			case "labelWarningIcon":
				transform = child;
				break;
			}
		}
		UIButtonMessage component = gameObject.GetComponent<UIButtonMessage>();
		gameObject.GetComponent<UIDragCamera>().draggableCamera = this.lockID.GetComponent<UIDraggableCamera>();
		uIButtonMessage.target = this.cps.gameObject;
		component.target = uIButtonMessage.target;
		UIDragCamera component2 = rMatchUser.GetComponent<UIDragCamera>();
		component2.draggableCamera = this.lockID.GetComponent<UIDraggableCamera>();
		this.cpp.SetPortrait( mu.strCode, uITexture.gameObject, "Download/PROFILE/Thumb/" + mu.portrait, false );
		MatchUser.SetSpriteGender( mu, uISprite );
		// When GlobalData.aio is set, the first MatchUserState child shows the inactive text in
		// brown.
		if ( GlobalData.aio )
		{
			for( int j = 0; j < uIButtonMessage.transform.GetChildCount(); j++ )
			{
				Transform child2 = uIButtonMessage.transform.GetChild( j );
				if ( child2.name == "MatchUserState" )
				{
					child2.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_FIRE_ACTIVEFALSE_USER );
					child2.GetComponent<UILabel>().color = new Color32( 103, 60, 0, 255 );
					break;
				}
			}
		}
		// boardIndex must parse as an int, because int.Parse throws on anything else. The first
		// boardIndex of the five sprites are enabled: "3" enables sprites 0-2 and disables 3 and
		// 4. Slots 5 and 6 are found but not toggled here.
		int num2 = int.Parse( mu.boardIndex );
		for( int k = 0; k < 5; k++ )
		{
			if ( k < num2 )
			{
				array[ k ].enabled = true;
			}
			else
			{
				array[ k ].enabled = false;
			}
		}
		uILabel2.transform.localScale = new Vector3( 0.31f, 0.31f, 0.31f );
		GlobalData.FitLabelWidth( 62824813, mu.name, uILabel );
		GlobalData.FitLabelWidth( 62824813, mu.childLock, uILabel2 );
		uILabel3.text = mu.nextQuery;
		string checkWindow = GlobalData.GetElapsedTimeString( mu.joinDate );
		uILabel4.text = checkWindow;
		TimeSpan timeSpan = GlobalData.GetServerTime() - mu.joinDate;
		// The recent marker shows for joins less than four hours ago.
		if ( timeSpan.TotalHours < 4.0 )
		{
			transform.gameObject.SetActiveRecursively( true );
			return;
		}
		transform.gameObject.SetActiveRecursively( false );
	}
	/// <summary>
	/// Rebuilds GlobalData.NoticeActiveList from crn, then binds up to five rows at y = 0, -70, ...
	/// -280 and records slot j showing item j. It resets the camera for the table sort, releases
	/// the lock and loading state, and sets drag by count: six or more rows make the list
	/// scrollable.
	/// </summary>
	public void FinishMatchUser()
	{
		GlobalData.NoticeActiveList.Clear();
		for( int i = 0; i < this.crn.Count; i++ )
		{
			GlobalData.NoticeActiveList.Add( this.crn[ i ].strCode );
		}
		for( int j = 0; j < this.csc; j++ )
		{
			if ( j < this.crn.Count )
			{
				this.crq[ j ].SetActiveRecursively( true );
				this.SetMatchUserPanel( this.crq[ j ], this.crn[ j ] );
				this.cse[ j ] = j;
				this.crq[ j ].transform.localPosition = new Vector3( 0f, ( float )( -j * this.csd ), 0f );
			}
			else
			{
				this.crq[ j ].SetActiveRecursively( false );
			}
		}
		this.Reset_MatchCameraPos( eSORT_TYPE.MATCH_TABLE );
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.cpq.isRoomUsersMessageBox = false;
		this.FixedCamera( eFixedDragCam.idPosition, this.crn.Count );
		this.cpq.m_bMatchBoxOpened = false;
	}
	/// <summary>
	/// Same sequence as FinishMatchUser for cro and the chat sort, without touching
	/// NoticeActiveList.
	/// </summary>
	public void FinishMatchNpc()
	{
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i < this.cro.Count )
			{
				this.crq[ i ].SetActiveRecursively( true );
				this.SetMatchUserPanel( this.crq[ i ], this.cro[ i ] );
				this.cse[ i ] = i;
				this.crq[ i ].transform.localPosition = new Vector3( 0f, ( float )( -i * this.csd ), 0f );
			}
			else
			{
				this.crq[ i ].SetActiveRecursively( false );
			}
		}
		this.Reset_MatchCameraPos( eSORT_TYPE.MATCH_USER_CHAT );
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.cpq.isRoomUsersMessageBox = false;
		this.FixedCamera( eFixedDragCam.idPosition, this.cro.Count );
		this.cpq.m_bMatchBoxOpened = false;
	}
	/// <summary>
	/// Same sequence for crr, with the camera reset for the list sort.
	/// </summary>
	public void FinishMatchZzak()
	{
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i < this.crr.Count )
			{
				this.crq[ i ].SetActiveRecursively( true );
				this.SetMatchUserPanel( this.crq[ i ], this.crr[ i ] );
				this.cse[ i ] = i;
				this.crq[ i ].transform.localPosition = new Vector3( 0f, ( float )( -i * this.csd ), 0f );
			}
			else
			{
				this.crq[ i ].SetActiveRecursively( false );
			}
		}
		this.Reset_MatchCameraPos( eSORT_TYPE.MATCH_LIST );
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.cpq.isRoomUsersMessageBox = false;
		this.FixedCamera( eFixedDragCam.idPosition, this.crr.Count );
		this.cpq.m_bMatchBoxOpened = false;
	}
	/// <summary>
	/// Same sequence, binding from crs and resetting the camera for the inter sort.
	/// </summary>
	public void FinishInterZzak()
	{
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i < this.crs.Count )
			{
				this.crq[ i ].SetActiveRecursively( true );
				this.SetMatchUserPanel( this.crq[ i ], this.crs[ i ] );
				this.cse[ i ] = i;
				this.crq[ i ].transform.localPosition = new Vector3( 0f, ( float )( -i * this.csd ), 0f );
			}
			else
			{
				this.crq[ i ].SetActiveRecursively( false );
			}
		}
		this.Reset_MatchCameraPos( eSORT_TYPE.MATCH_INTER );
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.cpq.isRoomUsersMessageBox = false;
		this.FixedCamera( eFixedDragCam.idPosition, this.crs.Count );
		this.cpq.m_bMatchBoxOpened = false;
	}
	/// <summary>
	/// Binds tip cards from crw into crx and csf. The guide layout uses type 0 when the list is
	/// empty and 1 otherwise. Drag stays off in nameEnabled mode.
	/// </summary>
	public void FinishMatchToge()
	{
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i < this.crw.Count )
			{
				this.crx[ i ].SetActiveRecursively( true );
				this.SetMatchTogePanel( this.crx[ i ], this.crw[ i ] );
				this.csf[ i ] = i;
				this.crx[ i ].transform.localPosition = new Vector3( 0f, ( float )( -i * this.csd ), 0f );
			}
			else
			{
				this.crx[ i ].SetActiveRecursively( false );
			}
		}
		this.Reset_MatchCameraPos( eSORT_TYPE.MATCH_TOGE );
		if ( this.crw.Count == 0 )
		{
			this.WarningIconText( this.cpy, 0 );
		}
		else
		{
			this.WarningIconText( this.cpy, 1 );
		}
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.cpq.isRoomUsersMessageBox = false;
		this.FixedCamera( eFixedDragCam.nameEnabled, this.crw.Count );
		this.cpq.m_bMatchBoxOpened = false;
	}
	/// <summary>
	/// Clears portrait material slot 0 and cancels pending portrait loads before binding, then
	/// binds cry into crz and csg. Drag is always on in dataCount mode.
	/// </summary>
	public void FinishMatchZBoard()
	{
		this.cpp.ClearFileMaterial( 0 );
		this.cpp.CancelPortrait();
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i < this.cry.Count )
			{
				this.crz[ i ].SetActiveRecursively( true );
				this.SetMatchBoardPanel( this.crz[ i ], this.cry[ i ] );
				this.csg[ i ] = i;
				this.crz[ i ].transform.localPosition = new Vector3( 0f, ( float )( -i * this.csd ), 0f );
			}
			else
			{
				this.crz[ i ].SetActiveRecursively( false );
			}
		}
		this.Reset_MatchCameraPos( eSORT_TYPE.PROFILE_ZB );
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.cpq.isRoomUsersMessageBox = false;
		this.FixedCamera( eFixedDragCam.dataCount, this.cry.Count );
		this.cpq.m_bMatchBoxOpened = false;
	}
	/// <summary>
	/// Prepares the screen for the current sort: hides pooled rows beyond crn and board rows beyond
	/// csa (all hundred when csa is null), shows the section buttons, and applies the board or
	/// normal skin. The camera is reset without being toggled. The friend list is refetched when
	/// GlobalData.agr and server time differ in DateTime.Day, which compares only the day of the
	/// month.
	/// </summary>
	public void ActivedMatchBox()
	{
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i >= this.crn.Count && this.crq[ i ].active )
			{
				this.crq[ i ].SetActiveRecursively( false );
			}
		}
		int num;
		if ( this.csa != null )
		{
			num = this.csa.Count;
		}
		else
		{
			num = 0;
		}
		for( int j = num; j < 100; j++ )
		{
			this.csb[ j ].SetActiveRecursively( false );
		}
		this.SetSectionButton( true );
		this.SetSectionButton_Friend( true );
		this.SetSectionButton_Recom( true );
		if ( this.csi == eSORT_TYPE.MATCH_BOARD )
		{
			this.cps.m_bottomTipAnimation.Play( "Hilight_helptext_disappear" );
			this.cps.m_blindDateAnimation.Play( "Match_TitleLogo_strip" );
			this.ChangeSkinLayout( true );
		}
		else
		{
			this.ChangeSkinLayout( false );
		}
		this.WarningIconText( this.cpy, 0 );
		this.nextContainer.SetActiveRecursively( false );
		this.cps.FadeColorBottomTip( false );
		this.Reset_MatchCameraPos( this.csi, false );
		this.csk = false;
		RequestFriendList requestFriendList;
		if ( GlobalData.agr.Day != GlobalData.GetServerTime().Day )
		{
			requestFriendList = this.cps.GetComponent<RequestFriendList>();
			if ( requestFriendList != null )
			{
				requestFriendList.GetFriendListFromServer();
			}
		}
	}
	/// <summary>
	/// Top visible row index from the camera height: (100 - y) / 70, truncated toward zero. y =
	/// -245 gives 345 / 70 = 4.93, so 4; y = 150 gives -0.71, so 0.
	/// </summary>
	private int GetMatchUser_CoulmTop()
	{
		return ( int )( -( this.lockID.transform.localPosition.y - 100f ) / ( float )this.csd );
	}
	/// <summary>
	/// Sections 0-2 map to crs, crt and cru; any other value, such as 3, returns crr.
	/// </summary>
	public List<MatchUserData> GetListZzakSection( int num )
	{
		switch( num )
		{
		case 0:
			return this.crs;
		case 1:
			return this.crt;
		case 2:
			return this.cru;
		default:
			return this.crr;
		}
	}
	/// <summary>
	/// Reuses the five pooled rows as a ring for the current sort's list, rebinding only rows whose
	/// data index changed. The board sort falls to the final else and returns, because its hundred
	/// rows are bound once and never reused.
	/// </summary>
	public void RepositionMatchUser( bool refresh )
	{
		List<MatchUserData> list;
		List<GameObject> list2;
		int[] array;
		int panelType = 0;
		if ( this.csi == eSORT_TYPE.MATCH_TABLE )
		{
			list = this.crn;
			list2 = this.crq;
			array = this.cse;
		}
		else if ( this.csi == eSORT_TYPE.MATCH_USER_CHAT )
		{
			list = this.cro;
			list2 = this.crq;
			array = this.cse;
		}
		else if ( this.csi == eSORT_TYPE.MATCH_INTER )
		{
			list = this.crp;
			list2 = this.crq;
			array = this.cse;
		}
		else if ( this.csi == eSORT_TYPE.MATCH_LIST )
		{
			list = this.GetListZzakSection( this.csv );
			list2 = this.crq;
			array = this.cse;
		}
		else if ( this.csi == eSORT_TYPE.MATCH_TOGE )
		{
			list = this.crw;
			list2 = this.crx;
			array = this.csf;
			panelType = 1;
		}
		else if ( this.csi == eSORT_TYPE.PROFILE_ZB )
		{
			list = this.cry;
			list2 = this.crz;
			array = this.csg;
			panelType = 2;
		}
		else
		{
			return;
		}
		// Refresh invalidates every slot and the cached top row, so the loop below rebinds all
		// visible rows; RefreshTodayStar uses this after the star count changes.
		if ( refresh )
		{
			this.csh = -1000;
			for( int i = 0; i < array.Length; i += 1 )
			{
				array[ i ] = -1000;
			}
		}
		// Lists that fit in the pool are already fully bound by a Finish method, so they are
		// skipped unless a refresh is asked for.
		if ( list.Count > this.csc || refresh )
		{
			int match_CoulmTop = this.GetMatchUser_CoulmTop();
			if ( this.csh != match_CoulmTop )
			{
				this.csh = match_CoulmTop;
				// Data index top + j goes to slot (top + j) % 5. With top = 7, items 7-11 land in
				// slots 2, 3, 4, 0, 1. The num >= 0 checks run before indexing, so a negative top
				// never uses C#'s negative remainder. Slots past the end of the list are left as
				// they are.
				for( int j = 0; j < this.csc; j += 1 )
				{
					int num = match_CoulmTop + j;
					int num2 = num % this.csc;
					if ( num >= 0 && num < list.Count )
					{
						if ( !list2[ num2 ].active )
						{
							list2[ num2 ].SetActiveRecursively( true );
						}
					}
					if ( num >= 0 && array[ num2 ] != num )
					{
						if ( num < list.Count )
						{
							switch( panelType )
							{
							case 0:
								this.SetMatchUserPanel( list2[ num2 ], list[ num ] );
								break;
							case 1:
								this.SetMatchTogePanel( list2[ num2 ], list[ num ] );
								break;
							case 2:
								this.SetMatchBoardPanel( list2[ num2 ], list[ num ] );
								break;
							}
							list2[ num2 ].transform.localPosition = new Vector3( 0f, ( float )( -num * this.csd ), 0f );
							array[ num2 ] = num;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds one hundred board rows under childLock, one per entry with no reuse. csa can fill at
	/// most one hundred rows, and CreateMatchBlog indexes csb directly.
	/// </summary>
	public void CreateMatchBoardrPanel()
	{
		this.childLock.transform.localPosition = this.cpc;
		for( int i = 0; i < 100; i++ )
		{
			GameObject gameObject = UnityEngine.Object.Instantiate( this.queryInstance ) as GameObject;
			gameObject.name = i.ToString();
			gameObject.transform.parent = this.childLock.transform;
			gameObject.transform.localScale = new Vector3( 0.59f, 0.59f, 0.59f );
			gameObject.transform.localPosition = Vector3.zero;
			this.csb.Add( gameObject );
		}
	}
	/// <summary>
	/// Binds a ZB board row. Every clickable part sends to cps and drags lockID's camera. A
	/// non-null boardImage shows the post thumbnail, whose path comes from dataProtocol.ShowForm
	/// with the parsed boardIndex; otherwise the thumbnail and its frame and collider are turned
	/// off. The label placement is the same in both cases.
	/// </summary>
	private void SetMatchBoardPanel( GameObject rMatchUser, MatchUserData mu )
	{
		GameObject gameObject = null;
		UITexture uITexture = null;
		UILabel uILabel = null;
		UISprite uISprite = null;
		UISlicedSprite uISlicedSprite = null;
		UITexture uITexture2 = null;
		UILabel uILabel2 = null;
		UILabel uILabel3 = null;
		UILabel uILabel4 = null;
		UILabel uILabel5 = null;
		GameObject gameObject2 = null;
		for( int i = 0; i < rMatchUser.transform.GetChildCount(); i++ )
		{
			Transform child = rMatchUser.transform.GetChild( i );
			switch( child.name )
			{
			case "Texture_Match_User_Square":
				gameObject = child.gameObject;
				break;
			case "MonmonmaTime":
				uITexture = child.GetComponent<UITexture>();
				break;
			case "UserName":
				uILabel = child.GetComponent<UILabel>();
				break;
			case "labelWarningIconSub":
				uISprite = child.GetComponent<UISprite>();
				break;
			case "Texture05":
				uISlicedSprite = child.GetComponent<UISlicedSprite>();
				break;
			case "Texture_Match_User_Thumb":
				uITexture2 = child.GetComponent<UITexture>();
				break;
			case "Boardtimebg":
				uILabel2 = child.GetComponent<UILabel>();
				break;
			case "labelTime":
				uILabel3 = child.GetComponent<UILabel>();
				break;
			case "labelIcon":
				uILabel4 = child.GetComponent<UILabel>();
				break;
			case "Board_Grax_L":
				uILabel5 = child.GetComponent<UILabel>();
				break;
			case "Mask":
				gameObject2 = child.gameObject;
				break;
			}
		}
		UIDraggableCamera component = this.lockID.GetComponent<UIDraggableCamera>();
		gameObject.GetComponent<UIDragCamera>().draggableCamera = component;
		gameObject.GetComponent<UIButtonMessage>().target = this.cps.gameObject;
		uISlicedSprite.GetComponent<UIDragCamera>().draggableCamera = component;
		uISlicedSprite.GetComponent<UIButtonMessage>().target = this.cps.gameObject;
		gameObject2.GetComponent<UIDragCamera>().draggableCamera = component;
		gameObject2.GetComponent<UIButtonMessage>().target = this.cps.gameObject;
		UIDragCamera component2 = rMatchUser.GetComponent<UIDragCamera>();
		component2.draggableCamera = this.lockID.GetComponent<UIDraggableCamera>();
		this.cpp.SetPortrait( mu.strCode, uITexture.gameObject, "Download/PROFILE/Thumb/" + mu.portrait, false );
		MatchUser.SetSpriteGender( mu, uISprite );
		if ( mu.boardImage != null )
		{
			this.cpp.SetFilePortrait( uITexture2.gameObject, GlobalData.dataProtocol.ShowForm( int.Parse( mu.boardIndex ), "Download/PROFILE/Thumb/" + mu.boardImage ) );
			uISlicedSprite.enabled = true;
			uISlicedSprite.GetComponent<BoxCollider>().enabled = true;
			uITexture2.enabled = true;
			uILabel3.transform.localPosition = new Vector3( 110f, 225f, 0f );
			uILabel4.transform.localPosition = new Vector3( 134f, 228f, 0f );
			uILabel2.depth = 14;
		}
		else
		{
			uISlicedSprite.enabled = false;
			uISlicedSprite.GetComponent<BoxCollider>().enabled = false;
			uITexture2.enabled = false;
			uILabel3.transform.localPosition = new Vector3( 110f, 225f, 0f );
			uILabel4.transform.localPosition = new Vector3( 134f, 228f, 0f );
			uILabel2.depth = 14;
		}
		GlobalData.FitLabelWidth( 62824813, mu.name, uILabel );
		uILabel2.text = mu.childLock;
		uILabel3.text = GlobalData.GetElapsedTimeString( mu.joinDate );
		uILabel4.text = mu.boardMessage;
		uILabel5.text = mu.boardIndex;
	}
	/// <summary>
	/// Binds board row boardItemNum (0-99) to mu in one of three layouts: an image post when
	/// boardImage is set, a mesh item when cov &gt; 0 (material plus the right-side name after
	/// seven spaces), or text only. Callers build each csa entry this way and then call
	/// FinishMatchBlog. The coz increment holds back the camera re-enable in Update until then.
	/// </summary>
	public void CreateMatchBlog( MatchUserData mu, int boardItemNum )
	{
		UIDraggableCamera component = this.lockID.GetComponent<UIDraggableCamera>();
		GameObject gameObject = this.csb[ boardItemNum ];
		gameObject.SetActiveRecursively( true );
		UILabel uILabel = null;
		UILabel uILabel2 = null;
		UILabel uILabel3 = null;
		UILabel uILabel4 = null;
		UILabel uILabel5 = null;
		UITexture uITexture = null;
		UISlicedSprite uISlicedSprite = null;
		UITexture uITexture2 = null;
		UISlicedSprite uISlicedSprite2 = null;
		UISlicedSprite uISlicedSprite3 = null;
		UISprite uISprite = null;
		for( int i = 0; i < gameObject.transform.GetChildCount(); i++ )
		{
			Transform child = gameObject.transform.GetChild( i );
			switch( child.name )
			{
			case "Texture_Match_User_Square":
				uISlicedSprite = child.GetComponent<UISlicedSprite>();
				break;
			case "MonmonmaTime":
				uITexture = child.GetComponent<UITexture>();
				break;
			case "Texture05":
				uISlicedSprite2 = child.GetComponent<UISlicedSprite>();
				break;
			case "Texture_Match_User_Thumb":
				uITexture2 = child.GetComponent<UITexture>();
				break;
			case "Mask":
				uISlicedSprite3 = child.GetComponent<UISlicedSprite>();
				break;
			case "UserName":
				uILabel = child.GetComponent<UILabel>();
				break;
			case "Boardtimebg":
				uILabel2 = child.GetComponent<UILabel>();
				break;
			case "labelTime":
				uILabel3 = child.GetComponent<UILabel>();
				break;
			case "labelIcon":
				uILabel4 = child.GetComponent<UILabel>();
				break;
			case "Board_Grax_L":
				uILabel5 = child.GetComponent<UILabel>();
				break;
			case "labelWarningIconSub":
				uISprite = child.GetComponent<UISprite>();
				break;
			}
		}
		GameObject gameObject2 = uISlicedSprite.gameObject;
		UIButtonMessage component2 = gameObject2.GetComponent<UIButtonMessage>();
		gameObject2.GetComponent<UIDragCamera>().draggableCamera = component;
		component2.target = this.cps.gameObject;
		UIDragCamera component3 = gameObject.GetComponent<UIDragCamera>();
		component3.draggableCamera = component;
		gameObject2 = uISlicedSprite2.gameObject;
		component2 = gameObject2.GetComponent<UIButtonMessage>();
		gameObject2.GetComponent<UIDragCamera>().draggableCamera = component;
		component2.target = this.cps.gameObject;
		gameObject2 = uISlicedSprite3.gameObject;
		component2 = gameObject2.GetComponent<UIButtonMessage>();
		gameObject2.GetComponent<UIDragCamera>().draggableCamera = component;
		component2.target = this.cps.gameObject;
		Material material = this.cpp.SetPortrait( mu.strCode, uITexture.gameObject, "Download/PROFILE/Thumb/" + mu.portrait );
		MatchUser.SetSpriteGender( mu, uISprite );
		if ( mu.boardImage != null )
		{
			this.cpp.SetFilePortrait( uITexture2.gameObject, GlobalData.dataProtocol.ShowForm( int.Parse( mu.boardIndex ), "Download/PROFILE/Thumb/" + mu.boardImage ) );
			uISlicedSprite2.enabled = true;
			uISlicedSprite2.GetComponent<BoxCollider>().enabled = true;
			uITexture2.enabled = true;
			uILabel3.transform.localPosition = new Vector3( 45f, 8f, 0f );
			uILabel4.transform.localPosition = new Vector3( 102f, -30f, 0f );
			uILabel4.pivot = UIWidget.Pivot.Left;
			uILabel2.depth = 14;
			uITexture2.transform.localPosition = new Vector3( -122f, -52f, 0f );
			uISlicedSprite2.transform.localPosition = new Vector3( -48f, -52f, 0f );
			uITexture2.transform.localScale = new Vector3( 0.6f, 0.6f, 0.6f );
			uISlicedSprite2.transform.localScale = new Vector3( 0.43f, 0.44f, 1f );
			uISlicedSprite2.spriteName = "gameover_W_sub";
			uILabel4.text = mu.boardMessage;
			uILabel2.maxLineCount = 1;
			uILabel2.transform.localPosition = new Vector3( 12f, 19f, 0f );
		}
		else if ( mu.cov > 0 )
		{
			uITexture2.material = GlobalData.GetMeshMaterial( mu.cov );
			uISlicedSprite2.enabled = false;
			uISlicedSprite2.GetComponent<BoxCollider>().enabled = false;
			uITexture2.enabled = false;
			uILabel3.transform.localPosition = new Vector3( 86f, 8f, 0f );
			uILabel2.depth = -107;
			uITexture2.transform.localPosition = new Vector3( -122f, -52f, 0f );
			uISlicedSprite2.transform.localPosition = new Vector3( -48f, -52f, 0f );
			uITexture2.transform.localScale = new Vector3( 0.6f, 0.6f, 0.6f );
			uISlicedSprite2.transform.localScale = new Vector3( 0.43f, 0.33f, 1f );
			uISlicedSprite2.spriteName = "Default_W_Minigame";
			uILabel4.transform.localPosition = new Vector3( 71f, -28f, 0f );
			uILabel4.pivot = UIWidget.Pivot.Left;
			string text = GlobalData.GetMeshRightName( mu.cov );
			if ( text != null )
			{
				uILabel4.text = string.Concat( "       ", text );
			}
			else
			{
				uILabel4.text = string.Empty;
			}
			uILabel2.maxLineCount = 1;
			uILabel2.transform.localPosition = new Vector3( 13f, 19f, 0f );
		}
		else
		{
			uISlicedSprite2.enabled = false;
			uISlicedSprite2.GetComponent<BoxCollider>().enabled = false;
			uITexture2.enabled = false;
			uILabel3.transform.localPosition = new Vector3( 100f, 8f, 0f );
			uILabel4.transform.localPosition = new Vector3( 102f, -30f, 0f );
			uILabel4.pivot = UIWidget.Pivot.Left;
			uILabel2.depth = 14;
			uILabel4.text = mu.boardMessage;
			uILabel2.maxLineCount = 1;
			uILabel2.transform.localPosition = new Vector3( 12f, 19f, 0f );
		}
		GlobalData.FitLabelWidth( 62824813, mu.name, uILabel );
		uILabel2.text = mu.childLock;
		uILabel3.text = GlobalData.GetElapsedTimeString( mu.joinDate );
		uILabel5.text = mu.boardIndex;
		// For the current account's own posts, it also passes the parsed board index and post time
		// to GlobalData.CheckChangeRequest.
		if ( GlobalData.myAccountInfo.idPosition == mu.strCode )
		{
			GlobalData.CheckChangeRequest( int.Parse( mu.boardIndex ), mu.joinDate );
		}
		this.coz++;
	}
	/// <summary>
	/// Closes a board load: hides the unused rows from csa.Count to 99 (csa must not be null), lays
	/// out the table by Board_Grax_L, and schedules the camera to return in two seconds. The reset
	/// passes false so it does not switch the camera back on early, and clearing coz lets Update
	/// re-enable it after about 1.5 seconds.
	/// </summary>
	public void FinishMatchBlog()
	{
		for( int i = this.csa.Count; i < 100; i++ )
		{
			this.csb[ i ].SetActiveRecursively( false );
		}
		this.cps.m_bMatchLocked = false;
		this.cpr.Net_LoadingOFF();
		this.childLock.GetComponent<UITable_Expand>().Reposition( "Board_Grax_L" );
		this.cpq.isRoomUsersMessageBox = false;
		this.SetMatchCam_OnAirTime( 2f );
		this.Reset_MatchCameraPos( eSORT_TYPE.MATCH_BOARD, false );
		this.coz = 0;
		this.cpq.m_bMatchBoxOpened = false;
	}
	private void Reset_MatchCameraPos( eSORT_TYPE sortType )
	{
		this.Reset_MatchCameraPos( sortType, true );
	}
	/// <summary>
	/// With bCamera set, the camera is off while the view moves and comes back on only if no
	/// delayed re-enable is pending. Each sort kills the spring at its own target, sets the
	/// drag-bounds root, places its container, clears the hint label and sets drag mode from the
	/// row count.
	/// </summary>
	private void Reset_MatchCameraPos( eSORT_TYPE sortType, bool bCamera )
	{
		if ( bCamera )
		{
			this.lockID.camera.enabled = false;
		}
		if ( sortType == eSORT_TYPE.MATCH_TABLE )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cpg );
			UIDraggableCamera component = this.lockID.GetComponent<UIDraggableCamera>();
			component.rootForBounds = this.coy.transform;
			this.coy.transform.localPosition = this.cpd;
			this.cqj.text = string.Empty;
			this.FixedCamera( eFixedDragCam.idPosition, this.crn.Count );
		}
		else if ( sortType == eSORT_TYPE.MATCH_USER_CHAT )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cpg );
			UIDraggableCamera component2 = this.lockID.GetComponent<UIDraggableCamera>();
			component2.rootForBounds = this.coy.transform;
			this.coy.transform.localPosition = this.cpd;
			this.cqj.text = string.Empty;
			this.FixedCamera( eFixedDragCam.idPosition, this.cro.Count );
		}
		else if ( sortType == eSORT_TYPE.MATCH_INTER )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cpg );
			UIDraggableCamera component3 = this.lockID.GetComponent<UIDraggableCamera>();
			component3.rootForBounds = this.coy.transform;
			this.coy.transform.localPosition = this.cpd;
			this.cqj.text = string.Empty;
			this.FixedCamera( eFixedDragCam.idPosition, this.crp.Count );
		}
		else if ( sortType == eSORT_TYPE.MATCH_LIST )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cpg );
			UIDraggableCamera component4 = this.lockID.GetComponent<UIDraggableCamera>();
			component4.rootForBounds = this.coy.transform;
			this.coy.transform.localPosition = this.cpd;
			this.cqj.text = string.Empty;
			this.FixedCamera( eFixedDragCam.idPosition, this.crr.Count );
		}
		else if ( sortType == eSORT_TYPE.MATCH_TOGE )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cph );
			UIDraggableCamera component5 = this.lockID.GetComponent<UIDraggableCamera>();
			component5.rootForBounds = this.nameEnabled.transform;
			this.coy.transform.localPosition = this.cpe;
			this.cqj.text = string.Empty;
			this.FixedCamera( eFixedDragCam.nameEnabled, this.crw.Count );
		}
		else if ( sortType == eSORT_TYPE.PROFILE_ZB )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cpi );
			UIDraggableCamera component6 = this.lockID.GetComponent<UIDraggableCamera>();
			component6.rootForBounds = this.dataCount.transform;
			this.dataCount.transform.localPosition = this.cpf;
			this.cqj.text = string.Empty;
			this.FixedCamera( eFixedDragCam.dataCount, this.cry.Count );
		}
		else if ( sortType == eSORT_TYPE.MATCH_BOARD )
		{
			this.lockID.GetComponent<UISpringKiller>().KillSpring( this.cpj );
			UIDraggableCamera component7 = this.lockID.GetComponent<UIDraggableCamera>();
			component7.rootForBounds = this.childLock.transform;
			this.childLock.transform.localPosition = this.cpc;
			gsText.LabelPrint( this.cqj, "BLOG_CHAERISU_BLOG_DOWMLOAD", GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.UI_LOADING ) );
			gsText.LabelPrint( this.cql, "DESC_REQ_LOADING01", GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.UI_LOADING ) );
			// The board sort always calls FixedCamera in nameEnabled mode, which turns drag off
			// whatever the count; the count is csa.Count on the first page with fewer than a
			// hundred posts, else 1000.
			if ( this.cqh == 0 && this.csa != null && this.csa.Count < 100 )
			{
				this.FixedCamera( eFixedDragCam.nameEnabled, this.csa.Count );
			}
			else
			{
				this.FixedCamera( eFixedDragCam.nameEnabled, 1000 );
			}
		}
		if ( bCamera && this.csj == 0f )
		{
			this.lockID.camera.enabled = true;
		}
	}
	/// <summary>
	/// idPosition mode turns drag off below six rows (they fit the five-row pool) and on with
	/// momentum and spring from six upward. nameEnabled mode is always off, and dataCount mode is
	/// always on.
	/// </summary>
	public void FixedCamera( eFixedDragCam CamMode, int param )
	{
		UIDraggableCamera component = this.lockID.GetComponent<UIDraggableCamera>();
		UISpringKiller component2 = this.lockID.GetComponent<UISpringKiller>();
		switch( CamMode )
		{
		case eFixedDragCam.idPosition:
			if ( param < 6 )
			{
				component2.SetDragScale( Vector2.zero );
				component.dragEffect = UIDragObject.DragEffect.None;
			}
			else
			{
				component2.SetDragScale( new Vector2( 500f, 1000f ) );
				component.dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
			}
			break;
		case eFixedDragCam.nameEnabled:
			component2.SetDragScale( Vector2.zero );
			component.dragEffect = UIDragObject.DragEffect.None;
			break;
		case eFixedDragCam.dataCount:
			component2.SetDragScale( new Vector2( 500f, 1000f ) );
			component.dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
			break;
		}
	}
	private void NetworkError( string desc )
	{
	}
	/// <summary>
	/// Finds the drag camera and sort-button root, and makes coy the drag bounds. The camera starts
	/// at coy's position plus cpg, which is (9000, -280, 0).
	/// </summary>
	private void InitMatchCam()
	{
		this.lockID = GameObject.Find( this.cpo );
		this.nextLine = GameObject.Find( "MatchUserSortBtn" );
		this.coy.transform.localPosition = this.cpd;
		this.lockID.GetComponent<UIDraggableCamera>().rootForBounds = this.coy.transform;
		this.lockID.transform.localPosition = this.coy.transform.localPosition + this.cpg;
	}
	/// <summary>
	/// Highlights the tab for csi: the selected tab gets the blue sprites at full alpha, the others
	/// the red-named off sprite at 40% alpha. In the chat sort, crm decides whether btn2 or btn0
	/// looks selected. In the board sort, csq picks the talk tab; codes with no case select
	/// nothing.
	/// </summary>
	private void InitSort()
	{
		switch( this.csi )
		{
		case eSORT_TYPE.MATCH_TABLE:
			this.SelectedTap( this.outputEnabled, true, false );
			this.SelectedTap( this.nextUri, false, true );
			this.SelectedTap( this.nameCount, false, true );
			this.SelectedTap( this.nextOutput, false, true );
			this.SelectedTap( this.captionCollection, false, true );
			return;
		case eSORT_TYPE.MATCH_LIST:
			this.SelectedTap( this.outputEnabled, false, true );
			this.SelectedTap( this.nameCount, true, false );
			this.SelectedTap( this.nextUri, false, true );
			this.SelectedTap( this.nextOutput, false, true );
			this.SelectedTap( this.captionCollection, false, true );
			return;
		case eSORT_TYPE.MATCH_TOGE:
			this.SelectedTap( this.outputEnabled, false, true );
			this.SelectedTap( this.nameCount, false, true );
			this.SelectedTap( this.nextUri, true, false );
			this.SelectedTap( this.nextOutput, false, true );
			this.SelectedTap( this.captionCollection, false, true );
			return;
		case eSORT_TYPE.MATCH_USER_CHAT:
			if ( this.crm )
			{
				this.SelectedTap( this.outputEnabled, false, true );
				this.SelectedTap( this.nextOutput, true, false );
			}
			else
			{
				this.SelectedTap( this.outputEnabled, true, false );
				this.SelectedTap( this.nextOutput, false, true );
			}
			this.SelectedTap( this.nameCount, false, true );
			this.SelectedTap( this.nextUri, false, true );
			this.SelectedTap( this.captionCollection, false, true );
			return;
		case eSORT_TYPE.MATCH_INTER:
			this.SelectedTap( this.outputEnabled, false, true );
			this.SelectedTap( this.nameCount, false, true );
			this.SelectedTap( this.nextUri, false, true );
			this.SelectedTap( this.nextOutput, true, false );
			this.SelectedTap( this.captionCollection, false, true );
			return;
		case eSORT_TYPE.PROFILE_ZB:
			this.SelectedTap( this.sessionMap, false, true );
			this.SelectedTap( this.childVersion, false, true );
			this.SelectedTap( this.queryCache, false, true );
			this.SelectedTap( this.propStoreToken, false, true );
			this.SelectedTap( this.queryToken, false, true );
			this.SelectedTap( this.reasonInstance, false, true );
			this.SelectedTap( this.versionInstance, false, true );
			this.SelectedTap( this.parentOptions, false, true );
			return;
		case eSORT_TYPE.MATCH_BOARD:
			switch( this.csq )
			{
			case 0:
				this.SelectedTalkTab( this.childVersion );
				break;
			case 1:
				this.SelectedTalkTab( this.queryCache );
				break;
			case 2:
				this.SelectedTalkTab( this.propStoreToken );
				break;
			case 3:
				this.SelectedTalkTab( this.queryToken );
				break;
			case 4:
				this.SelectedTalkTab( this.reasonInstance );
				break;
			case 5:
				this.SelectedTalkTab( this.versionInstance );
				break;
			case 10:
				this.SelectedTalkTab( this.parentOptions );
				break;
			case 11:
				this.SelectedTalkTab( this.reasonDisposed );
				break;
			case 12:
				this.SelectedTalkTab( this.sessionHandle );
				break;
			case 13:
				this.SelectedTalkTab( this.previousWrapper );
				break;
			case 14:
				this.SelectedTalkTab( this.uriMap );
				break;
			case 15:
				this.SelectedTalkTab( this.propStoreEnabled );
				break;
			case 16:
				this.SelectedTalkTab( this.valuesHeader );
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Selects obj and deselects every other talk and theme tab. Passing null deselects all of
	/// them, as ChangeSkinLayout does.
	/// </summary>
	private void SelectedTalkTab( GameObject obj )
	{
		if ( obj != null )
		{
			this.SelectedTap( obj, true, false );
		}
		if ( this.childVersion != obj )
		{
			this.SelectedTap( this.childVersion, false, true );
		}
		if ( this.queryCache != obj )
		{
			this.SelectedTap( this.queryCache, false, true );
		}
		if ( this.propStoreToken != obj )
		{
			this.SelectedTap( this.propStoreToken, false, true );
		}
		if ( this.queryToken != obj )
		{
			this.SelectedTap( this.queryToken, false, true );
		}
		if ( this.reasonInstance != obj )
		{
			this.SelectedTap( this.reasonInstance, false, true );
		}
		if ( this.versionInstance != obj )
		{
			this.SelectedTap( this.versionInstance, false, true );
		}
		if ( this.sessionMap != obj )
		{
			this.SelectedTap( this.sessionMap, false, true );
		}
		if ( this.parentOptions != obj )
		{
			this.SelectedTap( this.parentOptions, false, true );
		}
		if ( this.reasonDisposed != obj )
		{
			this.SelectedTap( this.reasonDisposed, false, true );
		}
		if ( this.sessionHandle != obj )
		{
			this.SelectedTap( this.sessionHandle, false, true );
		}
		if ( this.previousWrapper != obj )
		{
			this.SelectedTap( this.previousWrapper, false, true );
		}
		if ( this.uriMap != obj )
		{
			this.SelectedTap( this.uriMap, false, true );
		}
		if ( this.propStoreEnabled != obj )
		{
			this.SelectedTap( this.propStoreEnabled, false, true );
		}
		if ( this.valuesHeader != obj )
		{
			this.SelectedTap( this.valuesHeader, false, true );
		}
	}
	/// <summary>
	/// Inactive objects are skipped, so hidden tabs keep their previous look. Only direct children
	/// with a UISlicedSprite change.
	/// </summary>
	private void SelectedTap( GameObject obj, bool enabled, bool typeRed )
	{
		if ( !obj.active )
		{
			return;
		}
		string textureName;
		string textureName2;
		if ( typeRed )
		{
			textureName = this.csl;
			textureName2 = this.csm;
		}
		else
		{
			textureName = this.csn;
			textureName2 = this.cso;
		}
		for( int i = 0; i < obj.transform.GetChildCount(); i++ )
		{
			UISlicedSprite component = obj.transform.GetChild( i ).GetComponent<UISlicedSprite>();
			if ( component != null )
			{
				if ( enabled )
				{
					component.spriteName = textureName;
					component.color = Color.white;
				}
				else
				{
					component.spriteName = textureName2;
					component.color = new Color( 1f, 1f, 1f, 0.4f );
				}
			}
		}
	}
	public string GetBoardTalkName()
	{
		return gsText.GetBoardTalkName( this.csq );
	}
	/// <summary>
	/// Returns csq only in the theme section (csr != 0), else 0.
	/// </summary>
	public int GetThemeTalkCode()
	{
		if ( this.csr != 0 )
		{
			return this.csq;
		}
		return 0;
	}
	/// <summary>
	/// Codes 0-5 map to rhythm descriptions; any other code, including the theme codes 10-16,
	/// returns null.
	/// </summary>
	public string GetBoardTalkDesc()
	{
		int num = this.csq;
		switch( num )
		{
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_CHAT_TYPE_RECOMMEND );
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_CHAT_TYPE_CHAT );
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_CHAT_TYPE_VISIT );
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_CHAT_TYPE_VISITING );
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_CHAT_TYPE_FRIEND );
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.USER_CHAT_TYPE_FRIENDING );
		default:
			return null;
		}
	}
	/// <summary>
	/// Maps the pressed button to a talk code in csq. Within 0.3 seconds of the last press,
	/// pressing the tab already selected is ignored. Most cases replace the name with csp so
	/// MenuTabBtnProc gets the shared talk tab name, while FRIENDING keeps its own name and leaves
	/// csq unchanged. Unknown names pass through unchanged. If MenuTabBtnProc returns false, csq
	/// goes back to its old value.
	/// </summary>
	public void SortBtnProc( GameObject obj )
	{
		string text = obj.name;
		int num = this.csq;
		if ( this.cpr.isLoading )
		{
			return;
		}
		switch( text )
		{
		case "latelyChrasu":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 0 )
			{
				return;
			}
			this.csq = 0;
			break;
		case "usechrase":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 1 )
			{
				return;
			}
			this.csq = 1;
			text = this.csp;
			break;
		case "MatchUserBtn_Sub_USER":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 2 )
			{
				return;
			}
			this.csq = 2;
			text = this.csp;
			break;
		case "MatchUserBtn_Sub_VISIT":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 3 )
			{
				return;
			}
			this.csq = 3;
			text = this.csp;
			break;
		case "MatchUserBtn_Sub_VISITING":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 4 )
			{
				return;
			}
			this.csq = 4;
			text = this.csp;
			break;
		case "MatchUserBtn_Sub_friend":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 5 )
			{
				return;
			}
			this.csq = 5;
			text = this.csp;
			break;
		case "MatchUserBtn_Sub_FRIENDING":
			if ( ( double )this.cst > ( double )Time.time && this.csi == eSORT_TYPE.MATCH_BOARD )
			{
				return;
			}
			break;
		case "MyBlogBtn":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 10 )
			{
				return;
			}
			this.csq = 10;
			text = this.csp;
			break;
		case "OtherBlogBtn":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 11 )
			{
				return;
			}
			this.csq = 11;
			text = this.csp;
			break;
		case "OtherListTogeBtn":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 12 )
			{
				return;
			}
			this.csq = 12;
			text = this.csp;
			break;
		case "OtherBoardBtn":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 13 )
			{
				return;
			}
			this.csq = 13;
			text = this.csp;
			break;
		case "OtherListBtnStarQuery":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 14 )
			{
				return;
			}
			this.csq = 14;
			text = this.csp;
			break;
		case "OtherListBtnItemCount":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 15 )
			{
				return;
			}
			this.csq = 15;
			text = this.csp;
			break;
		case "OtherListBtnRankingFull":
			if ( ( double )this.cst > ( double )Time.time && this.csq == 16 )
			{
				return;
			}
			this.csq = 16;
			text = this.csp;
			break;
		}
		if ( num != this.csq )
		{
			this.cpa = 5f;
		}
		this.cst = Time.time + 0.3f;
		if ( !this.MenuTabBtnProc( text ) )
		{
			this.csq = num;
		}
	}
	/// <summary>
	/// Switches between the rhythm section (csr 0, csq 4) and the theme section (csr 1, csq 10);
	/// pressing the current section does nothing. On failure both values are restored, and the
	/// section buttons are redrawn either way.
	/// </summary>
	private void BtnProc_TalkSection( GameObject obj )
	{
		int num = this.csq;
		int num2 = this.csr;
		if ( this.cpr.isLoading )
		{
			return;
		}
		switch( obj.name )
		{
		case "TALK_RHYTHM_TITLE":
			if ( this.csr == 0 )
			{
				return;
			}
			this.csr = 0;
			this.csq = 4;
			break;
		case "TALK_THEME_TITLE":
			if ( this.csr == 1 )
			{
				return;
			}
			this.csr = 1;
			this.csq = 10;
			break;
		}
		if ( num != this.csq )
		{
			this.cpa = 5f;
		}
		this.cst = Time.time + 0.3f;
		if ( !this.MenuTabBtnProc( this.csp ) )
		{
			this.csq = num;
			this.csr = num2;
		}
		this.SetSectionButton( true );
	}
	/// <summary>
	/// Forced off when GlobalData.alo is false. A button that was hidden and is now shown fades in
	/// through ButtonMask, and the one at index csr is drawn as selected.
	/// </summary>
	private void SetSectionButton( bool enabled )
	{
		if ( !GlobalData.alo )
		{
			enabled = false;
		}
		for( int i = 0; i < this.cqo.Length; i++ )
		{
			if ( enabled )
			{
				bool flag;
				if ( !this.cqn[ i ].active )
				{
					this.cqn[ i ].SetActiveRecursively( true );
					flag = true;
				}
				else
				{
					flag = false;
				}
				if ( this.csr == i )
				{
					MatchUser.ButtonMask( this.cqn[ i ].transform, true, flag );
				}
				else
				{
					MatchUser.ButtonMask( this.cqn[ i ].transform, false, flag );
				}
			}
			else if ( this.cqn[ i ].active )
			{
				this.cqn[ i ].SetActiveRecursively( false );
			}
		}
	}
	/// <summary>
	/// Clears the recommend flag, then reloads the current friend section when it is not 0. csv is
	/// set to 0 first, because BtnProc_FriendSection ignores a press on the section already
	/// selected.
	/// </summary>
	public void Refesh_Favorite()
	{
		this.cpq.m_bReqRecommendedFlag = false;
		if ( this.lockID.active && this.csi == eSORT_TYPE.MATCH_LIST && this.csv != 0 )
		{
			int section = this.csv;
			this.csv = 0;
			this.BtnProc_FriendSection( this.cqp[ section ] );
		}
	}
	public void RecvComplete_InterZzak()
	{
		if ( this.lockID.active && this.csi == eSORT_TYPE.MATCH_LIST && this.csv != 0 )
		{
			int section = this.csv;
			this.csv = 0;
			this.BtnProc_FriendSection( this.cqp[ section ] );
		}
	}
	/// <summary>
	/// The match_Rname and NameEnabled buttons leave the screen for the messenger after clearing
	/// GlobalData.aid and releasing assets. Other buttons select their cqq index; pressing the
	/// current one does nothing, and a failed MenuTabBtnProc restores the old section.
	/// </summary>
	private void BtnProc_FriendSection( GameObject obj )
	{
		int num = this.csv;
		if ( this.cpr.isLoading )
		{
			return;
		}
		if ( obj.name == "match_Rname" || obj.name == this.cqq[ 2 ] )
		{
			GlobalData.aid = 0;
			this.cps.ReleaseAsset();
			this.cpq.GoToMessenger();
			return;
		}
		for( int i = 0; i < this.cqq.Length; i++ )
		{
			if ( obj.name == this.cqq[ i ] )
			{
				if ( this.csv == i )
				{
					return;
				}
				this.csv = i;
				break;
			}
		}
		if ( !this.MenuTabBtnProc( this.csu ) )
		{
			this.csv = num;
		}
		this.SetSectionButton_Friend( true );
	}
	/// <summary>
	/// Shows the friend buttons allowed by cqt, stacked from y = 276 down in steps of 330. With cqu
	/// that is btn_msg_on at 276 and Protile_Select at -54; cqv adds the third at -384.
	/// </summary>
	public void SetSectionButton_Friend( bool enabled )
	{
		bool flag;
		float num = this.cqw[ 1 ];
		for( int i = 0; i < this.cqq.Length; i++ )
		{
			if ( enabled && this.cqt[ i ] )
			{
				if ( !this.cqp[ i ].active )
				{
					this.cqp[ i ].SetActiveRecursively( true );
					flag = true;
				}
				else
				{
					flag = false;
				}
				if ( this.csv == i )
				{
					MatchUser.ButtonMask( this.cqp[ i ].transform, true, flag );
				}
				else
				{
					MatchUser.ButtonMask( this.cqp[ i ].transform, false, flag );
				}
				this.cqp[ i ].transform.localPosition = new Vector3( 0f, num, 0f );
				num -= this.cqw[ 2 ];
			}
			else if ( this.cqp[ i ].active )
			{
				this.cqp[ i ].SetActiveRecursively( false );
			}
		}
		// When showing, the search panel appears with its animation once if aln is false. Section
		// 0 plays the star parent's animation and hides the star count; other sections show it.
		// Hiding turns all of these off.
		if ( enabled )
		{
			if ( !GlobalData.aln )
			{
				if ( !this.namesCache.active )
				{
					this.namesCache.SetActiveRecursively( true );
					this.namesCache.animation.Play();
				}
			}
			if ( this.csv == 0 )
			{
				this.cqc.transform.parent.animation.Play();
				this.cqc.enabled = false;
				this.cqd.enabled = false;
				return;
			}
			this.cqc.enabled = true;
			this.cqd.enabled = true;
			return;
		}
		else
		{
			this.namesCache.SetActiveRecursively( false );
			this.cqc.enabled = false;
			this.cqd.enabled = false;
		}
	}
	/// <summary>
	/// Selects a recommend section by cqs name and sends csw[csx] to MenuTabBtnProc: ctg_Zboard
	/// sends btn0 and ctg_Blog sends btn2. The old index is restored on failure.
	/// </summary>
	private void BtnProc_RecomSection( GameObject obj )
	{
		int num = this.csx;
		if ( this.cpr.isLoading )
		{
			return;
		}
		for( int i = 0; i < this.cqs.Length; i++ )
		{
			if ( obj.name == this.cqs[ i ] )
			{
				if ( this.csx == i )
				{
					return;
				}
				this.csx = i;
				break;
			}
		}
		if ( !this.MenuTabBtnProc( this.csw[ this.csx ] ) )
		{
			this.csx = num;
		}
	}
	/// <summary>
	/// Forced off while crm is set, the same flag that shows btn2 in ChangeSkinLayout.
	/// </summary>
	private void SetSectionButton_Recom( bool enabled )
	{
		if ( this.crm )
		{
			enabled = false;
		}
		for( int i = 0; i < this.cqs.Length; i++ )
		{
			if ( enabled )
			{
				bool flag;
				if ( !this.cqr[ i ].active )
				{
					this.cqr[ i ].SetActiveRecursively( true );
					flag = true;
				}
				else
				{
					flag = false;
				}
				if ( this.csx == i )
				{
					MatchUser.ButtonMask( this.cqr[ i ].transform, true, flag );
				}
				else
				{
					MatchUser.ButtonMask( this.cqr[ i ].transform, false, flag );
				}
			}
			else if ( this.cqr[ i ].active )
			{
				this.cqr[ i ].SetActiveRecursively( false );
			}
		}
	}
	/// <summary>
	/// Selected buttons are white at full scale; unselected ones are grey (0.804) at 96% scale.
	/// With bFader, each UIColorChange child starts at alpha 0.3 and changes to the target color
	/// with a 0.25 setting. The scale applies to the button itself, the color only to children with
	/// UIColorChange.
	/// </summary>
	public static void ButtonMask( Transform transBtn, bool active, bool bFader )
	{
		Color color;
		Vector3 localScale;
		float cq;
		if ( active )
		{
			color = Color.white;
			localScale = Vector3.one;
			cq = 0.25f;
		}
		else
		{
			color = new Color( 0.80392158f, 0.80392158f, 0.80392158f, 1f );
			localScale = new Vector3( 0.96f, 0.96f, 0.96f );
			cq = 0.25f;
		}
		transBtn.localScale = localScale;
		for( int i = 0; i < transBtn.GetChildCount(); i++ )
		{
			Transform child = transBtn.GetChild( i );
			UIColorChange component2 = child.GetComponent<UIColorChange>();
			if ( component2 != null )
			{
				if ( bFader )
				{
					component2.SetColor( new Color( color.r, color.g, color.b, 0.3f ) );
					component2.SetChangeColor( color, cq );
				}
				else
				{
					component2.SetColor( color );
				}
			}
		}
	}
	/// <summary>
	/// Does nothing while csk is set. The indicator shows "page" + (cqh + 1) once cqh reaches 2 or
	/// when it is already visible, so cqh = 2 shows page 3; otherwise it is hidden.
	/// </summary>
	public void DispBoardPage( bool bAni )
	{
		if ( this.csk )
		{
			return;
		}
		if ( this.cqh >= 2 || this.nextContainer.active )
		{
			this.cpt.text = string.Concat( new object[]
			{
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.NEWPAGE_NOW_PAGE ),
				this.cqh + 1
			} );
			if ( !this.nextContainer.active )
			{
				this.nextContainer.SetActiveRecursively( true );
			}
			if ( bAni )
			{
				this.nextContainer.animation.Play();
				return;
			}
		}
		else
		{
			this.nextContainer.SetActiveRecursively( false );
		}
	}
	/// <summary>
	/// Activates one of the four containers from the flags and hides pooled rows beyond the list
	/// count. listItem must have at least five entries.
	/// </summary>
	private void m_SetMatchTable( bool bBlog, bool bTable, bool bToge, bool bZboard, List<MatchUserData> list, List<GameObject> listItem )
	{
		this.childLock.SetActiveRecursively( bBlog );
		this.coy.SetActiveRecursively( bTable );
		this.nameEnabled.SetActiveRecursively( bToge );
		this.dataCount.SetActiveRecursively( bZboard );
		for( int i = 0; i < this.csc; i++ )
		{
			if ( i >= list.Count && listItem[ i ].active )
			{
				listItem[ i ].SetActiveRecursively( false );
			}
		}
		NxSoundMgr.CreateObject().Play( "match_Sound_tab" );
		this.nextContainer.SetActiveRecursively( false );
	}
	/// <summary>
	/// Caches the star count in cqe, which SetMatchUserPanel reads to pick the state text. In the
	/// table sort, a refresh rebinds every visible row so they show the new count.
	/// </summary>
	public void RefreshTodayStar( bool refresh )
	{
		this.cqe = GlobalData.gpv();
		if ( this.cqd != null )
		{
			this.cqd.text = this.cqe.ToString();
		}
		if ( refresh && this.csi == eSORT_TYPE.MATCH_TABLE )
		{
			this.RepositionMatchUser( true );
		}
	}
	/// <summary>
	/// obj must be a control inside a pooled row. The row's name, set to its index when built, is
	/// parsed as the slot, and the row's parent identifies the container. For the pooled containers
	/// the slot maps to a data index through cse, csf or csg; board rows index csa directly.
	/// boardFocus is the parsed boardIndex for ZB and board rows and 0 otherwise.
	/// </summary>
	public string GetMatch_uid( GameObject obj, out int boardFocus, out MatchUserData matchUserData )
	{
		Transform parent = obj.transform.parent;
		string text = null;
		int num = int.Parse( parent.name );
		matchUserData = null;
		boardFocus = 0;
		if ( parent.parent == this.coy.transform )
		{
			int num2 = this.cse[ num ];
			if ( this.csi == eSORT_TYPE.MATCH_TABLE )
			{
				matchUserData = this.crn[ num2 ];
			}
			else if ( this.csi == eSORT_TYPE.MATCH_LIST )
			{
				List<MatchUserData> listZzakSection = this.GetListZzakSection( this.csv );
				matchUserData = listZzakSection[ num2 ];
			}
			else if ( this.csi == eSORT_TYPE.MATCH_USER_CHAT )
			{
				matchUserData = this.cro[ num2 ];
			}
			else if ( this.csi == eSORT_TYPE.MATCH_INTER )
			{
				matchUserData = this.crp[ num2 ];
			}
		}
		else if ( parent.parent == this.nameEnabled.transform )
		{
			int num3 = this.csf[ num ];
			matchUserData = this.crw[ num3 ];
		}
		else if ( parent.parent == this.dataCount.transform )
		{
			int num4 = this.csg[ num ];
			matchUserData = this.cry[ num4 ];
			boardFocus = int.Parse( this.cry[ num4 ].boardIndex );
		}
		else if ( parent.parent == this.childLock.transform )
		{
			matchUserData = this.csa[ num ];
			boardFocus = int.Parse( this.csa[ num ].boardIndex );
		}
		text = matchUserData.strCode;
		return text;
	}
	/// <summary>
	/// Board sort (bRythmTalk) uses red sprites and hides all five main tabs; other sorts use blue
	/// sprites and show btn2 and btn3 by crm and crl. The title sprite is resized to its inner
	/// sprite size. It ends by deselecting every tab and clearing the column label.
	/// </summary>
	private void ChangeSkinLayout( bool bRythmTalk )
	{
		string text;
		string text2;
		string text3;
		string text4;
		if ( bRythmTalk )
		{
			text = "LableColor_Red";
			text2 = "White01_Rightarrow";
			text4 = "erase";
			this.nextUri.SetActiveRecursively( false );
			this.outputEnabled.SetActiveRecursively( false );
			this.nameCount.SetActiveRecursively( false );
			this.nextOutput.SetActiveRecursively( false );
			this.captionCollection.SetActiveRecursively( false );
			if ( this.csr == 0 )
			{
				text3 = "go";
				this.childVersion.SetActiveRecursively( false );
				this.ActiveRhytmTab( false );
				if ( this.crg )
				{
					this.queryCache.SetActiveRecursively( false );
				}
				else
				{
					this.queryCache.SetActiveRecursively( false );
				}
				if ( this.crh )
				{
					if ( GlobalData.myAccountInfo.childFilter == "0" )
					{
						this.propStoreToken.SetActiveRecursively( false );
						this.queryToken.SetActiveRecursively( false );
					}
					else
					{
						this.propStoreToken.SetActiveRecursively( false );
						this.queryToken.SetActiveRecursively( false );
					}
				}
				else
				{
					this.propStoreToken.SetActiveRecursively( false );
					this.queryToken.SetActiveRecursively( false );
				}
				if ( this.cri )
				{
					if ( GlobalData.myAccountInfo.atb < 1 )
					{
						this.reasonInstance.SetActiveRecursively( false );
						this.versionInstance.SetActiveRecursively( false );
					}
					else
					{
						this.reasonInstance.SetActiveRecursively( false );
						this.versionInstance.SetActiveRecursively( false );
					}
				}
				else
				{
					this.reasonInstance.SetActiveRecursively( false );
					this.versionInstance.SetActiveRecursively( false );
				}
				if ( !this.crj )
				{
					this.parentOptions.SetActiveRecursively( false );
				}
				this.ActiveThemeTab( false );
			}
			else
			{
				text3 = "go_themetalk";
				this.ActiveThemeTab( false );
				this.ActiveRhytmTab( false );
			}
			this.cpv.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			text3 = "gogogogogogogogogogogog";
			text = "LableColor_Bule";
			text2 = "White01_Rightarrow_Blue";
			text4 = "Plus";
			this.nextUri.SetActiveRecursively( false );
			this.nameCount.SetActiveRecursively( false );
			this.outputEnabled.SetActiveRecursively( false );
			this.nextOutput.SetActiveRecursively( this.crm );
			this.captionCollection.SetActiveRecursively( this.crl );
			this.ActiveRhytmTab( false );
			this.ActiveThemeTab( false );
			this.cpv.GetComponent<BoxCollider>().enabled = false;
		}
		for( int i = 0; i < this.lastColor.transform.GetChildCount(); i++ )
		{
			Transform child = this.lastColor.transform.GetChild( i );
			UISprite uISprite;
			switch( child.name )
			{
			case "Mask":
				child.GetComponent<UISlicedSprite>().spriteName = text;
				break;
			case "TALK_RHYTHM_TITLE":
				child.GetComponent<UISlicedSprite>().spriteName = text2;
				break;
			case "TALK_THEME_TITLE":
				uISprite = child.GetComponent<UISprite>();
				uISprite.spriteName = text3;
				uISprite.transform.localScale = new Vector3( uISprite.sprite.inner.width, uISprite.sprite.inner.height, 0f );
				break;
			case "labelWarningSub_GuShan":
				child.GetChild( 0 ).GetComponent<UISprite>().spriteName = text4;
				break;
			}
		}
		this.SelectedTap( this.outputEnabled, false, true );
		this.SelectedTap( this.nextUri, false, true );
		this.SelectedTap( this.nameCount, false, true );
		this.SelectedTap( this.nextOutput, false, true );
		this.SelectedTap( this.captionCollection, false, true );
		this.SelectedTalkTab( null );
		this.cpu.enabled = false;
		this.cpu.text = string.Empty;
	}
	/// <summary>
	/// Toggles the whole rhythm talk tab group at once; ActiveThemeTab does the same for the six
	/// theme buttons.
	/// </summary>
	private void ActiveRhytmTab( bool enabled )
	{
		this.sessionMap.SetActiveRecursively( enabled );
		this.childVersion.SetActiveRecursively( enabled );
		this.queryCache.SetActiveRecursively( enabled );
		this.propStoreToken.SetActiveRecursively( enabled );
		this.queryToken.SetActiveRecursively( enabled );
		this.reasonInstance.SetActiveRecursively( enabled );
		this.versionInstance.SetActiveRecursively( enabled );
		this.parentOptions.SetActiveRecursively( enabled );
	}
	private void ActiveThemeTab( bool enabled )
	{
		this.reasonDisposed.SetActiveRecursively( enabled );
		this.sessionHandle.SetActiveRecursively( enabled );
		this.previousWrapper.SetActiveRecursively( enabled );
		this.uriMap.SetActiveRecursively( enabled );
		this.propStoreEnabled.SetActiveRecursively( enabled );
		this.valuesHeader.SetActiveRecursively( enabled );
	}
	/// <summary>
	/// Returns the main guide text and puts the subtitle in title. List sections 0-3 and the board
	/// sort have entries; anything else returns an empty string with the UI_NULL subtitle.
	/// </summary>
	private string GetGuideText( eSORT_TYPE st, int section, out string title )
	{
		if ( st == eSORT_TYPE.MATCH_LIST )
		{
			switch( section )
			{
			case 0:
				title = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_SUBTITLE_TRADE_USER );
				return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_TRADE_USER );
			case 1:
				title = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_SUBTITLE_CLICK_USER );
				return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_CLICK_USER );
			case 2:
				title = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_SUBTITLE_NEWFACE );
				return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_NEWFACE );
			case 3:
				title = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_SUBTITLE_FRIEND );
				return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.LIAN_TITLE_FRIEND );
			}
		}
		else if ( st == eSORT_TYPE.MATCH_BOARD )
		{
			title = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.BLOG_SUBTITLE );
			return GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.BLOG_TITLE );
		}
		title = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.UI_NULL );
		return string.Empty;
	}
	/// <summary>
	/// Finds the guide children by name under trans. With type 1 it fills the two labels from
	/// GetGuideText and sizes both sprites to their outer sprite size. It then centres them on each
	/// other: offset = (time width - icon width) / 2, so widths 200 and 100 give 50, placing the
	/// icon at (80, 10) and the time sprite at (25, -25).
	/// </summary>
	private void WarningIconText( Transform trans, int type )
	{
		float num = 0f;
		float num2 = 0f;
		Transform transform = null;
		Transform transform2 = null;
		string title;
		string guideText = this.GetGuideText( this.csi, this.csv, out title );
		for( int i = 0; i < trans.GetChildCount(); i++ )
		{
			switch( trans.GetChild( i ).name )
			{
			case "labelWarningSub":
			{
				UILabel component = trans.GetChild( i ).GetComponent<UILabel>();
				if ( type == 0 )
				{
					component.enabled = false;
				}
				else
				{
					component.text = title;
					component.enabled = false;
				}
				break;
			}
			case "LableColor_Blue":
			{
				UILabel component = trans.GetChild( i ).GetComponent<UILabel>();
				if ( type == 0 )
				{
					component.enabled = false;
				}
				else
				{
					component.text = guideText;
					component.enabled = false;
				}
				break;
			}
			case "MatchUserTip_time":
			{
				UISprite component2 = trans.GetChild( i ).GetComponent<UISprite>();
				if ( type == 0 )
				{
					component2.enabled = false;
				}
				else
				{
					float width = component2.sprite.outer.width;
					float height = component2.sprite.outer.height;
					component2.transform.localScale = new Vector3( width, height, 0f );
					num2 = width;
					transform2 = component2.transform;
					component2.enabled = false;
				}
				break;
			}
			case "labelWarningIconSub":
			{
				UISprite component2 = trans.GetChild( i ).GetComponent<UISprite>();
				if ( type == 0 )
				{
					component2.enabled = false;
				}
				else
				{
					component2.spriteName = "Banner_label_White";
					float width2 = component2.sprite.outer.width;
					float height2 = component2.sprite.outer.height;
					component2.transform.localScale = new Vector3( width2, height2, 0f );
					num = width2;
					transform = component2.transform;
					component2.enabled = false;
				}
				break;
			}
			case "labelWarningIcon":
			{
				UISlicedSprite component4 = trans.GetChild( i ).GetComponent<UISlicedSprite>();
				if ( type == 0 )
				{
					component4.enabled = false;
				}
				else
				{
					component4.enabled = false;
				}
				break;
			}
			}
		}
		if ( transform != null && transform2 != null )
		{
			float num4 = ( num2 - num ) / 2f;
			Vector3 localPosition = new Vector3( num4 + 30f, 10f, 0f );
			Vector3 localPosition2 = new Vector3( num4 - 25f, -25f, 0f );
			transform.localPosition = localPosition;
			transform2.localPosition = localPosition2;
		}
	}
}
