/*
 * Drives a Unity ranking screen. On start it draws a cached server reply at once, then asks the
 * server for a fresh ranking. Each ranking group in the XML is parsed into its own RANK_INFO list,
 * and the tab copied from GlobalData.ako is shown. A list tab scrolls a small pool of recycled
 * panels under rankRoot, and the photo tab lays a pool of photo panels out in rows under
 * photoRoot; Update re-lays whichever pool is showing as the list camera moves. Clicks arrive by
 * object name and switch tabs, open a user's profile (a request checked by the server that lowers
 * points) or release assets and leave for another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public partial class RankBox : MonoBehaviour
{
	// Object name that holds this controller (found by ProfileBox_SelectAvata and ProfileBox).
	public static string Name = "RankBox";

	/// <summary>
	/// Counts failed ranking requests. Error_sendReqRankList raises it up to maxRetry, and any
	/// reply reaching Recv_sendReqRankList resets it, even one that fails to parse.
	/// </summary>
	private int										retryCount;
	private bool									networkCheck;
	private bool									imageEnabled;
	
	/// <summary>
	/// Upper bound for retryCount. Once it is reached, a failed request opens the network error
	/// message instead of the retry notice.
	/// </summary>
	private int										maxRetry = j.SelectionStream.ShowForm(95212);
	private string									bottomLevel		= null;
	
	/// <summary>
	/// Tab last passed to ChangeTab_Toggle. BtnProcess compares against it, so clicking the tab
	/// already shown does nothing.
	/// </summary>
	private int										currentTab;
	private XmlNode									levelGroupNode 	= null;
	private XmlNode									friendListNode		= null;
	private XmlNode									onceMoreNode		= null;
	private XmlNode									levelNode		= null;
	private XmlNode									fameNode		= null;
	private XmlNode									nickNode		= null;
	private XmlNode									honorNode		= null;
	private XmlNode									scoreNode		= null;
	private XmlNode									monthScoreNode		= null;
	private XmlNode									weekScoreNode		= null;
	private XmlNode									userNode;
	private XmlNode									bagNode		= null;
	private XmlNode									badgeNode	= null;
	private XmlNode 								photoNode;
	private XmlNode 								rootNode;
	private XmlNode 								statusNode;
	private XmlNode 								sexNode		= null;
	private XmlNode 								equipNode		= null;
	private XmlNode 								areaNode;
	private XmlNode 								interestNode;
	private XmlNode 								noteNode;
	private XmlNode 								playNode;
	
	private XmlNode									monthRankNode		= null;
	private XmlNode 								pieceNode		= null;
	private XmlNode 								cocktailNode		= null;

	
	private UILabel									rankInfoLabel 	= null;
	/// <summary>
	/// Set by Error_sendReqRankList when a retry is still allowed.
	/// </summary>
	public bool										dzr;
	
	private GameObject								resultObject 	= null;
	private GameObject								background		= null;
	
	/// <summary>
	/// Ranking groups parsed from the reply, one per group. currentList points at whichever one the
	/// list view shows, and photoList at the one the photo view shows.
	/// </summary>
	private List<RANK_INFO>							normalRankList 		= new List<RANK_INFO>();
	private List<RANK_INFO>							secondRankList 		= new List<RANK_INFO>();
	private List<RANK_INFO>							spareRankList1 		= new List<RANK_INFO>();
	private List<RANK_INFO>							spareRankList2 		= new List<RANK_INFO>();
	private List<RANK_INFO>							fourthRankList 		= new List<RANK_INFO>();
	private List<RANK_INFO>							photoRankList 		= new List<RANK_INFO>();
	private List<RANK_INFO>							currentList 		= null;								// 리스트를 뿌릴 정보


	/// <summary>
	/// Read by SetPanel to choose the state of the photo panels' icon children. ChangeTab_Toggle
	/// sets it for each tab before the layout is built, so it must be set before SetLayout_RankList
	/// runs.
	/// </summary>
	private bool									iconVisible 	= false;
	
	/// <summary>
	/// The player's own rank text for each tab. ChangeTab_Toggle indexes it by tab number, so its
	/// length must exceed the highest tab number shown.
	/// </summary>
	private string[]								myRankTexts    = new string[j.SelectionStream.ShowForm(95216)];
	private int										rankSlotCount 	= j.SelectionStream.ShowForm(95220);									// 랭크 슬롯 갯수
	private string 									defaultText    = j.PaneLoader.ShowForm(44023);
	private string 									panelPrefix    = j.PaneLoader.ShowForm(141838);
	
	// XML PATH
	private string 									xmlPath    = j.PaneLoader.ShowForm(141855);
	private string 									xmlPath2    = j.PaneLoader.ShowForm(141930);

	private string[]								panelParentNames = new string[j.SelectionStream.ShowForm(95224)];
	private string[]								extraNames = new string[j.SelectionStream.ShowForm(95228)];

	// State
	private GameObject								listCamera;		// 리스트 카메라
	private GameObject								rankCamera;		// 랭크 카메라
	private GameObject								rankRoot;
	private GameObject								rankRootCamera;
	private int										recvCount 	= 0;

	private LoadingUI                               loadingUI;                                                    // 마이룸으로 넘어갈때 로딩화면 출력
	/// <summary>
	/// Added to a root's local position to place the list camera: listCameraOffset over rankRoot in
	/// ChangeTab_Toggle, and photoCameraOffset over photoRoot in SetLayout_RankList.
	/// </summary>
	private	Vector3									listCameraOffset = new Vector3(j.SelectionStream.gpp(95232),j.SelectionStream.gpp(95236),j.SelectionStream.gpp(95240));
	private	Vector3									photoCameraOffset = new Vector3(j.SelectionStream.gpp(95244),j.SelectionStream.gpp(95248),j.SelectionStream.gpp(95252));

	private ShortTimeMessage                        shortTimeMessage    = null;
	private PortraitMgr								portraitMgr;
	
	/// <summary>
	/// Time gates handled in Update. cameraEnableTime is a deadline set by ChangeTab_Toggle; after
	/// it passes, the list camera's enabled flag is set. BtnProcess changes tabs only while
	/// tabLockTime equals a set value.
	/// </summary>
	private float									tabLockTime;
	private float									cameraEnableTime;

	private GameObject								rankPanelPrefab;

	private	List<UISlicedSprite>					tabBackSprites = new List<UISlicedSprite>();				// 탭 뒷편
	private	List<UILabel>							tabLabels = new List<UILabel>();						// 탭 label

	private UILabel									pointLabel = null;			// 포인트
	private UILabel									myRankLabel	= null;
	private UITexture								levelTexture	= null;

	private Material								photoMaterial	= null;
	
	public ProfileBox								ebe = null;		// 프로필 상자

	/// <summary>
	/// Found by name in Awake when present; ReleaseAsset releases it only if it was found.
	/// </summary>
	public	AvataManager							ebf;

	private GameObject								levelViewObject    = null;

	// 하단 버튼
	private bool									photoMode 	= false;
	private GameObject								bottomButton			= null;
	private GameObject								closeButton			= null;
	private GameObject								soundButton			= null;
	private GameObject								issueBoardButton			= null;
	private GameObject								issueBoard			= null;
	private UISprite								issueBoardAlert			= null;
	
	/// <summary>
	/// Set_MyPortrait puts the player's portrait texture on this object.
	/// </summary>
	private GameObject								myPortrait					= null;	// 내 정보 그림

	private UILabel                                 cocktailLabel = null;                                             // 칵테일정보

	private Transform								leftBottom	= null;
	private Transform								rightBottom	= null;

	// popup box
	private string                                  tipText                 = GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(95256) );
	/// <summary>
	/// Tab redrawn after every ranking reply. Awake copies it from GlobalData.ako as its last step.
	/// </summary>
	private int                                     startTab                 = 0;
	/// <summary>
	/// While true, a reply neither writes the cache nor redraws the tab.
	/// </summary>
	private bool                                    holdUpdate                 = j.SelectionStream.ShowForm(95260) != 0;
	private string                                  cocktailText                 = null;
	/// <summary>
	/// Earliest time the escape key is handled again. Update pushes it forward on each accepted
	/// press, so one press cannot close a popup and then the whole box in quick succession.
	/// </summary>
	private float                                   escapeTime                 = 0f;

	/// <summary>
	/// Raised on each tab change; ChangeTab_Toggle returns it masked by a set value.
	/// </summary>
	private int										toggleCount;
	
	// 프로필 열기
	private bool									profileLoading;
	/// <summary>
	/// User whose profile is to open. OpenProfileBlog's request and OpenProfileBox both read it, so
	/// it must be set before either runs.
	/// </summary>
	private string 									profileUid 	= null;

	// 팝업 박스
	private GameObject								lessStarPopup 				= null;
	
	/// <summary>
	/// Size of the recycled list-panel pool. CreateRollPanel fills rollPanels up to this count, so
	/// it must not exceed the array length allocated there or the length of rollPanelIndex.
	/// </summary>
	private int										rollPanelCount = j.SelectionStream.ShowForm(95264);
	private GameObject[] 							rollPanels = null;
	/// <summary>
	/// For each pooled list panel, the list index it now shows. RepositionItem skips a panel whose
	/// index already matches, and BtnProcess maps a clicked panel back to its entry through it.
	/// </summary>
	private int[]									rollPanelIndex = new int[j.SelectionStream.ShowForm(95268)];
	private float 									rollPanelHeight = j.SelectionStream.gpp(95272);
	/// <summary>
	/// First visible row at the last re-layout. RepositionItem redraws only when GetCoulmTop gives
	/// a different row.
	/// </summary>
	private int										topCell = j.SelectionStream.ShowForm(95276);
	
	/// <summary>
	/// Key and file name, under GlobalData.userSavePath, of the encrypted copy of the last reply,
	/// written by SvCode and read by SvRode.
	/// </summary>
	private string 									cacheKey = j.PaneLoader.ShowForm(142023);
	private string 									cacheFileName = j.PaneLoader.ShowForm(142056);
	
	// 사진모드
	private int										photoPanelCount = j.SelectionStream.ShowForm(95280);
	private GameObject[]							photoPanels = new GameObject[j.SelectionStream.ShowForm(95284)];
	private int[]									photoPanelIndex = new int[j.SelectionStream.ShowForm(95288)];
	private List<RANK_INFO>							photoList = null;
	private int										panelsPerRow						= j.SelectionStream.ShowForm(95292); // 패널 1열에 넣을 갯수
	/// <summary>
	/// Length of the repeating offset and tilt pattern. SetPanelRow indexes panelOffsets and
	/// panelAngles by entry number modulo this count, so it must not exceed either array's length.
	/// </summary>
	private int										panelPatternCount						= j.SelectionStream.ShowForm(95296);
	private float 									photoRowHeight 	= j.SelectionStream.gpp(95300);
	private GameObject								photoRoot;

	
	// 패널 가로 세로 사이즈 고정
	private Vector2[]								panelPositions;
	
	// 패널 가로 세로 회전값 고정
	private float[]									panelOffsets;
	// 패널 회전값 고정
	private float[]									panelAngles;


	// 내 순위
	private int photoTopRow = 0;
	/// <summary>
	/// Name-to-case maps for the click and child-name switches. Each is built on first use, and
	/// being static, is then shared by every RankBox.
	/// </summary>
	private static Dictionary<string, int> profileBlogButtons;
	private static Dictionary<string, int> buttonNames;
	private static Dictionary<string, int> rankSpriteNames;
	private static Dictionary<string, int> rankLabelNames;
	private static Dictionary<string, int> photoPanelNames;


	/// <summary>
	/// Fills the photo-grid layout tables. panelPositions holds one position per column, indexed by
	/// entry modulo panelsPerRow in SetPanelRow. panelAngles gives each entry's tilt in the pattern
	/// indexed modulo panelPatternCount.
	/// </summary>
	public RankBox ()
	{
		panelPositions = new Vector2[j.SelectionStream.ShowForm(95304)];
		panelPositions[j.SelectionStream.ShowForm(95308)] = new Vector2(j.SelectionStream.gpp(95312),j.SelectionStream.gpp(95316));
		panelPositions[j.SelectionStream.ShowForm(95320)] = new Vector2(j.SelectionStream.gpp(95324),j.SelectionStream.gpp(95328));
		panelPositions[j.SelectionStream.ShowForm(95332)] = new Vector2(j.SelectionStream.gpp(95336),j.SelectionStream.gpp(95340));
		panelPositions[j.SelectionStream.ShowForm(95344)] = new Vector2(j.SelectionStream.gpp(95348),j.SelectionStream.gpp(95352));

		panelOffsets = new float[j.SelectionStream.ShowForm(95356)];
		j.SelectionStream.ShowForm(panelOffsets, 95360);

		panelAngles = new float[j.SelectionStream.ShowForm(95409)];
		j.SelectionStream.ShowForm(panelAngles, 95413);
	}

	/// <summary>
	/// Runs before Start. It finds the fixed UI objects by name, loads a scene additively and
	/// builds the tab strip. It reuses a PortraitMgr already in the scene or adds one to this
	/// object, so portraitMgr is set before any portrait code runs.
	/// </summary>
	void Awake()
	{
		resultObject = GameObject.Find( j.PaneLoader.ShowForm(139498) ) as GameObject;
		
		// 배경을 찾는다
		background = GameObject.Find( j.PaneLoader.ShowForm(139513) );
		gsResources.UpdateNode( j.PaneLoader.ShowForm(139536), background );
		
		Application.LoadLevelAdditive( j.PaneLoader.ShowForm(39034) );

		GlobalData.Log( j.PaneLoader.ShowForm(39053) );
		
		shortTimeMessage = ShortTimeMessage.LoadResource();

		GameObject PortraitObj = GameObject.Find( j.PaneLoader.ShowForm(30956) );

		if ( PortraitObj ) portraitMgr = PortraitObj.GetComponent<PortraitMgr>();
		else portraitMgr = gameObject.AddComponent<PortraitMgr>();

		levelViewObject = GameObject.Find( j.PaneLoader.ShowForm(139577) );
		levelViewObject.SetActiveRecursively( j.SelectionStream.ShowForm(93716) != 0 );
		
		pointLabel = GameObject.Find( j.PaneLoader.ShowForm(139604) ).GetComponent<UILabel>();
		myRankLabel = GameObject.Find( j.PaneLoader.ShowForm(139633) ).GetComponent<UILabel>();
		levelTexture = GameObject.Find( j.PaneLoader.ShowForm(139662) ).GetComponent<UITexture>();

		bottomButton = GameObject.Find( j.PaneLoader.ShowForm(39110) );
		closeButton = GameObject.Find( j.PaneLoader.ShowForm(39131) );
		soundButton = GameObject.Find( j.PaneLoader.ShowForm(139687) );
		issueBoardButton = GameObject.Find( j.PaneLoader.ShowForm(139736) );
		issueBoard = GameObject.Find( j.PaneLoader.ShowForm(139801) );
		issueBoardAlert = GameObject.Find( j.PaneLoader.ShowForm(139850) ).GetComponent<UISprite>();
		issueBoardAlert.enabled = j.SelectionStream.ShowForm(93720) != 0;
		
		leftBottom = GameObject.Find( j.PaneLoader.ShowForm(39211) ).transform;
		rightBottom = GameObject.Find( j.PaneLoader.ShowForm(39270) ).transform;
		cocktailLabel = GameObject.Find(j.PaneLoader.ShowForm(139903)).GetComponent<UILabel>();
		myPortrait = GameObject.Find(j.PaneLoader.ShowForm(139942)); 

		myRankTexts[j.SelectionStream.ShowForm(93724)] = string.Empty;
		myRankTexts[j.SelectionStream.ShowForm(93728)] = string.Empty;


		// Collects each tab's back sprite and label, named by a prefix plus the loop index shifted
		// by a set amount. The order they are added is the tab index order used by
		// ChangeTab_Toggle.
		for ( int i = j.SelectionStream.ShowForm(93732); i < j.SelectionStream.ShowForm(93748); i += j.SelectionStream.ShowForm(93744))
		{
			UISlicedSprite uis	= GameObject.Find( j.PaneLoader.ShowForm(140069) + (i+j.SelectionStream.ShowForm(93736)) ).GetComponent<UISlicedSprite>();
			UILabel label	= GameObject.Find( j.PaneLoader.ShowForm(140118) + (i+j.SelectionStream.ShowForm(93740)) ).GetComponent<UILabel>();
			
			tabBackSprites.Add ( uis ); 
			tabLabels.Add ( label ); 
		}

		// ChangeTab's click target: Create_ProfilePanel(int, int) finds its click target under
		// this same name.
		GlobalData.messageMap = j.PaneLoader.ShowForm(131563);
		GameObject AvataManagerObj = GameObject.Find(j.PaneLoader.ShowForm(39546));
		if(AvataManagerObj != null)
		{
			ebf = AvataManagerObj.GetComponent<AvataManager>();
		}

		GlobalData.myMaterials.Clear();


		float pos_X = j.SelectionStream.gpp(93752);
		float pos_Y = j.SelectionStream.gpp(93756);
		// GlobalData.akn holds bit flags for which tabs appear. Each pass tests the same mask and
		// then shifts the value right, so tab i reads the bits shifted i times. Only shown tabs
		// take pos_X and advance it, so the visible tabs pack together with no gap left by hidden
		// ones.
		int iBitMask = GlobalData.akn;

		for ( int i = j.SelectionStream.ShowForm(93760); i < tabBackSprites.Count; i += j.SelectionStream.ShowForm(93808) )
		{
			if ( (iBitMask & j.SelectionStream.ShowForm(93764)) != 0 )
			{
				// ON
				( tabLabels[i] ).enabled = j.SelectionStream.ShowForm(93768) != 0;
				( tabBackSprites[i] ).enabled = j.SelectionStream.ShowForm(93772) != 0;
				( (tabLabels[i] ).transform.parent.GetComponent<BoxCollider>() ).enabled = j.SelectionStream.ShowForm(93776) != 0;
				( tabLabels[i] ).transform.parent.localPosition = new Vector3( pos_X, pos_Y, j.SelectionStream.gpp(93780) );
				pos_X += j.SelectionStream.gpp(93784) ;
				// Only the tab at this set index can take its label text from GlobalData.alp, and
				// only when that is not null.
				if ( i == j.SelectionStream.ShowForm(93788) && GlobalData.alp != null )
				{
					( tabLabels[i] ).text = GlobalData.alp;
				}
			}
			else
			{
				// OFF
				( tabLabels[i] ).enabled = j.SelectionStream.ShowForm(93792) != 0;
				( tabBackSprites[i] ).enabled = j.SelectionStream.ShowForm(93796) != 0;
				( (tabLabels[i] ).transform.parent.GetComponent<BoxCollider>() ).enabled = j.SelectionStream.ShowForm(93800) != 0;
			}
			iBitMask = iBitMask >> j.SelectionStream.ShowForm(93804);
		}
		startTab = GlobalData.ako;
	}
	
	/// <summary>
	/// Subscribes while enabled and unsubscribes in OnDisable, so the plugin event holds no handler
	/// on a disabled box. The two must stay paired.
	/// </summary>
	void OnEnable ()
	{
		SOLMEVIAAndroidPluginManager.gcmMessageEvent += OnRecvGCMMessage;
	}
	
	void OnDisable ()
	{
		SOLMEVIAAndroidPluginManager.gcmMessageEvent -= OnRecvGCMMessage;
	}
	
	/// <summary>
	/// Hands the message text straight to RequestFriendList; this box does nothing else with it.
	/// </summary>
	public void OnRecvGCMMessage ( string xmlData )
	{
		RequestFriendList.Recv_GCMMessage ( xmlData );
	}

	

	/// <summary>
	/// Does nothing while rankCamera is inactive, so a hidden box ignores keys and leaves its
	/// panels alone. Otherwise it handles escape, then the two timers, then re-lays the visible
	/// pool for the camera's current position.
	/// </summary>
	void Update () 
	{
		if( !rankCamera.active )
		{
			return;
		}

		if( escapeTime < Time.time )
		{
			if( Input.GetKeyDown( (KeyCode)j.SelectionStream.ShowForm(93936) ) )
			{
				escapeTime = Time.time + j.SelectionStream.gpp(93940);
				// A press closes an open popup first; only when no popup is open does it quit the
				// whole box.
				if(shortTimeMessage.isPopup())
				{
					shortTimeMessage.ClosePopup_AutoCancel();
				}
				else
				{
					QuitRankBox();
				}
			}	
		}
		
		
		if( tabLockTime != j.SelectionStream.gpp(93944) )
		{
			if( tabLockTime < Time.time )
			{
				tabLockTime = j.SelectionStream.gpp(93948);
			}
		}


		// When the tab-change deadline passes, the issue board fades in if photoRoot is active.
		// The timer is then reset and the list camera's enabled flag is set.
		if( cameraEnableTime != j.SelectionStream.gpp(93952) )
		{
			if( cameraEnableTime < Time.time )
			{
				if(photoRoot.active)
				{
					ActiveIssueBoard();	
				}
				cameraEnableTime = j.SelectionStream.gpp(93956);
				listCamera.camera.enabled = j.SelectionStream.ShowForm(93960) != 0;
			}
		}	
	
		// With refresh off, both Reposition methods stop after comparing the top row, so panels
		// are redrawn only when scrolling crosses a row boundary.
		if( photoMode )	Reposition_PhotoRank( j.SelectionStream.ShowForm(93964) != 0 );
		else RepositionItem( j.SelectionStream.ShowForm(93968) != 0 );


    }
    
    
	/// <summary>
	/// Wraps tex in a new material built with a shader found by name and puts it on uiTexOBJ's
	/// UITexture. It returns one set flag when the object exists and another when it is null. The
	/// photo frame is applied only while portraitMgr exists, GlobalData.ajc is nonzero and
	/// GlobalData.ajb lies more than a set number of minutes after server time. If that time test
	/// fails, ajc is overwritten.
	/// </summary>
	private bool	SetPortrait_tex( string uid, GameObject uiTexOBJ, Texture tex )
	{

		if( uiTexOBJ != null )
		{
			UITexture uiTex = uiTexOBJ.GetComponent<UITexture>();			
	        Material mat = new Material( Shader.Find( j.PaneLoader.ShowForm(54344) ) );
    		mat.mainTexture = tex;
			
	        uiTex.material = mat;
			

			
			if( portraitMgr != null && GlobalData.ajc != 0 )
			{
				TimeSpan minuteInfo = GlobalData.ajb - GlobalData.GetServerTime();
				if  ( minuteInfo.TotalMinutes > j.SelectionStream.gpq(93972) )
				{
					portraitMgr.AddPhotoFrameUser ( GlobalData.myAccountInfo.idPosition, GlobalData.ajc );

					portraitMgr.SetPhotoFrameUid( uid, uiTexOBJ );

				}
				else			GlobalData.ajc	= j.SelectionStream.ShowForm(93980);
					
			}
			

			return ( j.SelectionStream.ShowForm(93984) != 0 );
		}
		
		return ( j.SelectionStream.ShowForm(93988) != 0 );
		
	}
	
	/// <summary>
	/// Ignores SetPortrait_tex's return value.
	/// </summary>
	private void 	Set_MyPortrait ( Texture tex	)
	{
		// 개인 초상
		SetPortrait_tex( GlobalData.myAccountInfo.idPosition, myPortrait, tex );
	}

	//--
	
	private void		Recv_sendReqRankList (string xmlData )
	{


		// Any reply resets the retry budget. A null reply shows an error and changes nothing else.
		// Text that is not XML shows the error together with the raw text.
		retryCount = j.SelectionStream.ShowForm(93996);

		if ( xmlData == null )
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(94000) ));

			GlobalData.Log( j.PaneLoader.ShowForm(9771) );
			return ;
		}

		XmlDocument Doc = new XmlDocument();
		try
		{
			Doc.LoadXml( xmlData );
		}
		catch
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(94004) ), xmlData );
			return ;
		}


		// The result and error codes are read first. A reply missing either node, or holding
		// non-numeric text in it, throws here.
		XmlNode root = Doc.FirstChild;

		XmlNode rootResultvalueNode 	= root.SelectSingleNode( j.PaneLoader.ShowForm(9891) );
		string rootResultvalue = rootResultvalueNode.InnerText;


		XmlNode rootErrorcodeNode 		= root.SelectSingleNode( j.PaneLoader.ShowForm(9931) );
		string rootErrorcode	= rootErrorcodeNode.InnerText;
		
		// 칵테일
		XmlNode cokNode 		= root.SelectSingleNode( j.PaneLoader.ShowForm(14656) );
		if ( null != cokNode )	cocktailText = cokNode.InnerText;
		else		cocktailText			= null;

		// 칵테일 정보
		XmlNode cokInfoNode 		= root.SelectSingleNode( j.PaneLoader.ShowForm(140469) );
		if ( null != cokInfoNode )		cocktailLabel.text = cokInfoNode.InnerText;
		else		cocktailLabel.text		= string.Empty;
		
		XmlNode rootmemoNode 		= root.SelectSingleNode( j.PaneLoader.ShowForm(140478) );
		if ( null != rootmemoNode )	tipText = rootmemoNode.InnerText;
		
		int resultvalue 	= int.Parse(rootResultvalue);
		int errorcode 	= int.Parse(rootErrorcode);
		
		// Lists are rebuilt only for a reply whose codes pass this test. They are cleared first
		// because Start feeds the cached reply and then the fresh one through here, and
		// RankParseNode only appends.
		if ( resultvalue ==  j.SelectionStream.ShowForm(94008) && errorcode != j.SelectionStream.ShowForm(94012))
		{
			normalRankList.Clear();
			secondRankList.Clear();
			fourthRankList.Clear();
			photoRankList.Clear();
			
			// Own-rank texts come from nodes named by a prefix plus the tab number. A missing node
			// blanks that tab's text instead of keeping an older one.
			for ( int i = j.SelectionStream.ShowForm(94016); i < j.SelectionStream.ShowForm(94024); i += j.SelectionStream.ShowForm(94020) )
			{
				
				XmlNode rootMy	= root.SelectSingleNode( j.PaneLoader.ShowForm(140493) + i );
				
				if(null != rootMy)
				{
					// 랭크내 본인 정보
					myRankTexts[i] = rootMy.InnerText;
				}
				else
				{
					myRankTexts[i] = string.Empty;
				}
			}
			
			// Each group is optional; a missing group leaves its list empty after the clear. The
			// flag passed decides whether portrait text is read for that group.
			XmlNode rootGrpNode = root.SelectSingleNode( j.PaneLoader.ShowForm(9938) );
			if ( rootGrpNode != null )
				RankParseNode ( rootGrpNode, normalRankList, j.SelectionStream.ShowForm(94028) != 0 );
			
			rootGrpNode = root.SelectSingleNode( j.PaneLoader.ShowForm(140508) );
			if ( rootGrpNode != null )
				RankParseNode ( rootGrpNode, secondRankList, j.SelectionStream.ShowForm(94032) != 0 );
			rootGrpNode = root.SelectSingleNode( j.PaneLoader.ShowForm(140515) );
			if ( rootGrpNode != null )
				RankParseNode ( rootGrpNode, fourthRankList, j.SelectionStream.ShowForm(94036) != 0 );
			rootGrpNode = root.SelectSingleNode( j.PaneLoader.ShowForm(140522) );
			if ( rootGrpNode != null )
				RankParseNode ( rootGrpNode, photoRankList, j.SelectionStream.ShowForm(94040) != 0 );
				
			
			recvCount += j.SelectionStream.ShowForm(94044);
			
			// Only a successful, non-held reply is cached, so SvRode gives back the last good
			// ranking. The cached reply passing through here at start is written back as well.
			if ( holdUpdate == false ) SvCode ( Doc );
						
		}
		
		// Redraws the start tab even when the reply failed, showing whatever the lists still hold.
		if ( holdUpdate == false)
		{
			ChangeTab_Toggle( startTab );
		}
		
	}
	
	// 에러
	private void		Error_sendReqRankList (string uid )
	{
		// Error callback of SendReqRankList. Below maxRetry it counts the failure, sets dzr and
		// puts a retry notice in rankInfoLabel; from maxRetry on, it opens the network error
		// instead.
		if ( retryCount < maxRetry )
		{
			retryCount += j.SelectionStream.ShowForm(94048);
			dzr = j.SelectionStream.ShowForm(94052) != 0;
			rankInfoLabel.text = GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(94056) );
		}
		else
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(94060) ));
		}
	}

	/// <summary>
	/// Both overloads find the message object by name on each call and do nothing when it is
	/// absent. The two-argument form also passes the raw reply text.
	/// </summary>
	private void NetworkError( string desc )
	{
		GameObject eatObj = GameObject.Find( j.PaneLoader.ShowForm(27508) );
		if(eatObj != null)
		{
			ShortTimeMessage eat = eatObj.GetComponent<ShortTimeMessage>();
			eat.OpenNetworkError(desc);
		}
	}
	private void NetworkError( string desc, string xmlError )
	{
		GameObject eatObj = GameObject.Find( j.PaneLoader.ShowForm(27508) );
		if(eatObj != null)
		{
			ShortTimeMessage eat = eatObj.GetComponent<ShortTimeMessage>();
			eat.OpenNetworkError(desc, xmlError);
		}
	}
	
	/// <summary>
	/// Shows tab tabNum. It resets the list camera's spring, styles the chosen tab apart from the
	/// rest and loads its own-rank text. It then resets the issue board alert and level view and
	/// builds the list or photo layout for that tab. Tab 2 is a photo layout when GlobalData.alq is
	/// true. The method also schedules cameraEnableTime for Update.
	/// </summary>
	private int		ChangeTab_Toggle( int tabNum )
	{
		currentTab = tabNum;
		SpringPosition spr = listCamera.GetComponent<SpringPosition>();
		if(spr != null)
		{
			spr.enabled = j.SelectionStream.ShowForm(94064) != 0;
			spr.target = new Vector3( j.SelectionStream.gpp(94068), j.SelectionStream.gpp(94072), j.SelectionStream.gpp(94076) );
		}
		listCamera.camera.enabled = j.SelectionStream.ShowForm(94080) != 0;
		for ( int i = j.SelectionStream.ShowForm(94084); i < tabBackSprites.Count; i+= j.SelectionStream.ShowForm(94104))
		{
			if ( tabNum == i ){
				(tabLabels[i]).color		= Color.white;
				(tabBackSprites[i]).spriteName	= j.PaneLoader.ShowForm(36120);
			}
			else{
				(tabLabels[i]).color		= new Color32( (byte)j.SelectionStream.ShowForm(94088), (byte)j.SelectionStream.ShowForm(94092), (byte)j.SelectionStream.ShowForm(94096), (byte)j.SelectionStream.ShowForm(94100));
				(tabBackSprites[i]).spriteName	= j.PaneLoader.ShowForm(36179);
			}
		}
		// tabNum must index myRankTexts; a null entry leaves the previous label text in place.
		if ( myRankTexts[ tabNum ] != null )
		{
			myRankLabel.text = myRankTexts[ tabNum ];	
		}
		
		// The camera is placed over rankRoot before the layout runs, because RepositionItem
		// derives the first visible row from this position. In photo mode, SetLayout_RankList then
		// moves it over photoRoot instead.
		listCamera.transform.localPosition = rankRoot.transform.localPosition + listCameraOffset;
		
		issueBoardAlert.enabled = j.SelectionStream.ShowForm(94108) != 0;
		issueBoardAlert.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(94112) != 0;
		issueBoardButton.SetActiveRecursively( j.SelectionStream.ShowForm(94116) != 0 );

		if ( levelViewObject.active )	levelViewObject.SetActiveRecursively( j.SelectionStream.ShowForm(94120) != 0 );
		iconVisible = j.SelectionStream.ShowForm(94124) != 0;
		
		switch( tabNum )
		{
		case 0:
			SetLayout_RankList( normalRankList, ( j.SelectionStream.ShowForm(94128) != 0 ) );
			// Tab 0 shows the level view in place of an empty first list when the second list has
			// more than a set number of entries. ActiveCamera repeats this same test.
			if ( normalRankList.Count == 0 && secondRankList.Count > j.SelectionStream.ShowForm(94132) )
			{
				levelViewObject.SetActiveRecursively( j.SelectionStream.ShowForm(94136) != 0 );
			}
			else
			{
				if ( levelViewObject.active )	levelViewObject.SetActiveRecursively( j.SelectionStream.ShowForm(94140) != 0 );
			}
			break;
		case 1:
			SetLayout_RankList( secondRankList, ( j.SelectionStream.ShowForm(94144) != 0 ) );
			break;
		case 2:
			iconVisible = ( j.SelectionStream.ShowForm(94148) != 0 );
			SetLayout_RankList( photoRankList, GlobalData.alq );
			break;
		case 3:
			SetLayout_RankList( fourthRankList, ( j.SelectionStream.ShowForm(94152) != 0) );
			issueBoardAlert.enabled = j.SelectionStream.ShowForm(94156) != 0;
			issueBoardAlert.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(94160) != 0;
			break;
			
		}

		
		
		toggleCount += j.SelectionStream.ShowForm(94164);
		cameraEnableTime = Time.time + j.SelectionStream.gpp(94168);
		return toggleCount & j.SelectionStream.ShowForm(94172);
	}

	/// <summary>
	/// Switches between the two displays. In photo mode it stores list as photoList, moves the
	/// camera over photoRoot, bounds dragging by photoRoot and lays out through
	/// Reposition_PhotoRank. In list mode it stores currentList before SetRankItem, because
	/// RepositionItem reads it, and bounds dragging by rankRoot. Both branches set the active state
	/// of both roots and pass a different flag to ActiveRankBottom.
	/// </summary>
	private void SetLayout_RankList( List<RANK_INFO> list, bool bPhotoMode )
	{
		UIDraggableCamera drag = listCamera.GetComponent<UIDraggableCamera>();

		
		if ( bPhotoMode )
		{
			rankRoot.SetActiveRecursively(j.SelectionStream.ShowForm(94176) != 0 );
			photoRoot.SetActiveRecursively( j.SelectionStream.ShowForm(94180) != 0 );

			photoMode						= j.SelectionStream.ShowForm(94184) != 0;
			photoList						= list;
			listCamera.transform.localPosition = photoRoot.transform.localPosition + photoCameraOffset;
			drag.rootForBounds		= photoRoot.transform;
			Reposition_PhotoRank( j.SelectionStream.ShowForm(94188) != 0 );
			ActiveRankBottom( j.SelectionStream.ShowForm(94192) != 0 );
		}
		else
		{
			rankRoot.SetActiveRecursively(j.SelectionStream.ShowForm(94196) != 0 );
			photoRoot.SetActiveRecursively( j.SelectionStream.ShowForm(94200) != 0 );
			currentList = list;
			SetRankItem ( currentList, ( j.SelectionStream.ShowForm(94204) != 0 ) );
			photoMode						= j.SelectionStream.ShowForm(94208) != 0;
			drag.rootForBounds		= rankRoot.transform;
			ActiveRankBottom( j.SelectionStream.ShowForm(94212) != 0 );
		}
	}
	/// <summary>
	/// Sets the three bottom buttons together and moves the two bottom anchors to one of two fixed
	/// placements. The issue board gets set states only when enabled is true.
	/// </summary>
	private void ActiveRankBottom( bool enabled )
	{
		bottomButton.SetActiveRecursively(enabled);
		closeButton.SetActiveRecursively(enabled);
		soundButton.SetActiveRecursively(enabled);
		if( enabled )
		{
			issueBoardButton.SetActiveRecursively( j.SelectionStream.ShowForm(94216) != 0 );
			issueBoard.SetActiveRecursively( j.SelectionStream.ShowForm(94220) != 0 );
			leftBottom.localPosition = new Vector3( j.SelectionStream.gpp(94224), j.SelectionStream.gpp(94228), j.SelectionStream.gpp(94232) );
			rightBottom.localPosition = new Vector3( j.SelectionStream.gpp(94236), j.SelectionStream.gpp(94240), j.SelectionStream.gpp(94244) );
		}
		else
		{
			leftBottom.localPosition = new Vector3( j.SelectionStream.gpp(94248), j.SelectionStream.gpp(94252), j.SelectionStream.gpp(94256) );
			rightBottom.localPosition = new Vector3( j.SelectionStream.gpp(94260), j.SelectionStream.gpp(94264), j.SelectionStream.gpp(94268) );
		}
	}
	/// <summary>
	/// Sets the issue board and its button, then starts three UIColorChange components at one start
	/// color, changing to white over a set time: the button's own and those on two board children
	/// picked by index. The board's children must keep their order for those indices to match.
	/// </summary>
	private void ActiveIssueBoard()
	{
		issueBoardButton.SetActiveRecursively( j.SelectionStream.ShowForm(94272) != 0 );
		issueBoard.SetActiveRecursively( j.SelectionStream.ShowForm(94276) != 0 );
		
		Color cColorChange = new Color( j.SelectionStream.gpp(94280), j.SelectionStream.gpp(94284), j.SelectionStream.gpp(94288), j.SelectionStream.gpp(94292));
		UIColorChange uiCC = issueBoardButton.GetComponent<UIColorChange>();
		uiCC.SetColor( cColorChange );
		uiCC.SetChangeColor( Color.white, j.SelectionStream.gpp(94296) );
		uiCC = issueBoard.transform.GetChild( j.SelectionStream.ShowForm(94300)).GetComponent<UIColorChange>();
		uiCC.SetColor( cColorChange );
		uiCC.SetChangeColor( Color.white, j.SelectionStream.gpp(94304) );
		uiCC = issueBoard.transform.GetChild( j.SelectionStream.ShowForm(94308)).GetComponent<UIColorChange>();
		uiCC.SetColor( cColorChange );
		uiCC.SetChangeColor( Color.white, j.SelectionStream.gpp(94312) );
		
	}

	/// <summary>
	/// Shows or hides the box together with its background; a missing camera just skips its part.
	/// On showing, it restores the level view using the same test as tab 0, then restores either
	/// the photo bottom layout or the issue board states.
	/// </summary>
	public void	ActiveCamera( bool bActive )
	{
		if(listCamera)
		{
			listCamera.active = bActive;
			background.SetActiveRecursively( bActive );
		}
		if(rankCamera)
		{
			rankCamera.active = bActive;
			background.SetActiveRecursively( bActive );

			if ( bActive )
			{
				if ( currentList == normalRankList &&
						normalRankList.Count == 0 &&
						secondRankList.Count > j.SelectionStream.ShowForm(94316)         &&
						photoMode == false
				   )
				{
					levelViewObject.SetActiveRecursively( j.SelectionStream.ShowForm(94320) != 0 );
				}
				else
				{
					levelViewObject.SetActiveRecursively( j.SelectionStream.ShowForm(94324) != 0 );
				}
			}
			
		}

		if ( bActive )
		{
			if ( photoMode )
			{
				ActiveRankBottom( j.SelectionStream.ShowForm(94328) != 0 );
			}
			else
			{
				issueBoardButton.SetActiveRecursively( j.SelectionStream.ShowForm(94332) != 0 );
				issueBoard.SetActiveRecursively( j.SelectionStream.ShowForm(94336) != 0 );
	
			}
		
		}
		
	}
	
	IEnumerator WaitCloseCamera()
	{
		// Started when an already loaded profile box is reused: after a set delay it calls
		// ActiveCamera with a set flag.
		yield return new WaitForSeconds(j.SelectionStream.gpp(128315));
		ActiveCamera(j.SelectionStream.ShowForm(128323) != 0);
	}

	/// <summary>
	/// If the profile scene is already loaded, it is reused. Otherwise it is loaded additively,
	/// once: profileLoading blocks a second load, and the uid is handed over through
	/// GlobalData.myAccountInfo.atl.
	/// </summary>
	private void			OpenProfileBox()
	{
		GameObject to	= GameObject.Find( j.PaneLoader.ShowForm(40672) );
		if ( to )
		{
			// The camera change waits in WaitCloseCamera, while SetProfile runs at once.
			StartCoroutine(WaitCloseCamera());
			ProfileBox pbox	= to.GetComponent<ProfileBox>();
            pbox.SetProfile( profileUid );
		}
		else if( !profileLoading )
		{
			profileLoading	= j.SelectionStream.ShowForm(94364) != 0;
			// GameObject.Find has just failed to find the profile box, so the uid is handed over
			// through GlobalData for the scene about to load.
			GlobalData.myAccountInfo.atl = profileUid;
			Application.LoadLevelAdditive( j.PaneLoader.ShowForm(40672) );
			GlobalData.Log( j.PaneLoader.ShowForm(40693) );
		}
	}
	
	/// <summary>
	/// Click handler for the profile popup, keyed by the clicked object's name. Case 0 closes the
	/// popup, then either sends a request for profileUid through AttachSolution, whose reply goes
	/// to Recv_sendUseInventory2, or shows the low-stars popup when GlobalData.PHM.lastWindow is
	/// not above a set amount. The other case only closes the popup, and names not in the map do
	/// nothing.
	/// </summary>
	private void 	OpenProfileBlog( GameObject obj )
	{
		string s = obj.name;
		if (s != null)
		{
			Dictionary<string, int> dictionary;
			if ((RankBox.profileBlogButtons == null) )
			{
				dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(94368));
				dictionary.Add(j.PaneLoader.ShowForm(16113), j.SelectionStream.ShowForm(94372));
				dictionary.Add(j.PaneLoader.ShowForm(40752), j.SelectionStream.ShowForm(94376));
				profileBlogButtons = dictionary;
			}
			int num;
			if(profileBlogButtons.TryGetValue(s, out num))
			{
				if ( num == 0 )
				{
					shortTimeMessage.Close_Popup();
					if ( GlobalData.PHM.lastWindow > j.SelectionStream.ShowForm(94384) )
					{
						GlobalData.dataProtocol.AttachSolution( j.SelectionStream.ShowForm(94388), j.SelectionStream.ShowForm(94392), j.PaneLoader.ShowForm(40793), profileUid, Recv_sendUseInventory2, Error_sendUseInventory2 );
					}
					else
					{
						OpenPopupLessStar();
					}
				}
				else if ( num == j.SelectionStream.ShowForm(94380) )
				{
					shortTimeMessage.Close_Popup();
				}
			}
		}
	}
	
	
	private void OpenPopupLessStar()
	{
		// Hides other popup boxes and sets the popup camera and mask. The prefab is created only
		// on the first call and kept in lessStarPopup, while its animation and sound replay on
		// every call.
		shortTimeMessage.InActivePopupBox();
		shortTimeMessage.popupCamera.active = j.SelectionStream.ShowForm(94396) != 0;
		shortTimeMessage.blackMask.active = j.SelectionStream.ShowForm(94400) != 0;
		
		if( lessStarPopup == null )
		{
			UILabel uil;
			lessStarPopup = shortTimeMessage.Add_ShortTimePrefab(j.PaneLoader.ShowForm(40802), gameObject, j.PaneLoader.ShowForm(40829), out uil );
		}
		
		
		lessStarPopup.SetActiveRecursively(j.SelectionStream.ShowForm(94404) != 0);

		// Play Animation.
		lessStarPopup.GetComponent<Animation>().Play();
		
		NxSoundMgr.CreateObject ().Play(j.PaneLoader.ShowForm(33589));
	}
	
	private void BtnProc_StarShop( GameObject obj )
	{
		// Closes the popup for any button. Only a button whose name contains a set text also sets
		// GlobalData.aid and quits through QuitRankBox.
		shortTimeMessage.Close_Popup();
		
		if( obj.name.IndexOf( j.PaneLoader.ShowForm(40862) ) >= j.SelectionStream.ShowForm(94408) )
		{
			GlobalData.aid = j.SelectionStream.ShowForm(94412);
			
			QuitRankBox();
			
		}
		
	}
	
	//--
	
	private void			Recv_sendUseInventory2 ( string xmlData )
	{
		
		// A null reply is only logged: no profile opens and no points change.
		if ( xmlData == null )
		{
			
			GlobalData.Log( j.PaneLoader.ShowForm(9771) );
			return ;
		}
		
		XmlDocument Doc = new XmlDocument();
		try
		{
			Doc.LoadXml( xmlData );
		}
		catch {;}
		
		XmlNode root = Doc.FirstChild;
		
		XmlNode rootResultvalueNode 	= root.SelectSingleNode( j.PaneLoader.ShowForm(9891) );
		string rootResultvalue = rootResultvalueNode.InnerText;
		GlobalData.Log( j.PaneLoader.ShowForm(33228) + rootResultvalueNode.InnerText );
		
		XmlNode rootErrorcodeNode 		= root.SelectSingleNode( j.PaneLoader.ShowForm(9931) );
		string rootErrorcode	= rootErrorcodeNode.InnerText;
		GlobalData.Log( j.PaneLoader.ShowForm(33304) + rootErrorcode );
		
		int resultvalue 	= int.Parse(rootResultvalue);
		int errorcode 	= int.Parse(rootErrorcode);
		
		// The server reply is the authority on success. After it, the local point count is lowered
		// by the fixed cost and shown. GlobalData.PHM is updated from the reply on both paths.
		if ( resultvalue ==  j.SelectionStream.ShowForm(94416) && errorcode ==  j.SelectionStream.ShowForm(94420) )
		{
			OpenProfileBox();
			GlobalData.PHM.lastWindow -= j.SelectionStream.ShowForm(94424);
			pointLabel.text = GlobalData.PHM.lastWindow.ToString();
		}
		else
		{
			shortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(94428) ),j.SelectionStream.gpp(94432));
		}
		
		GlobalData.PHM.ApplyMoneyNode( root );

	}
	
	/// <summary>
	/// Opens the network error with empty text.
	/// </summary>
	public void Error_sendUseInventory2()
	{
		shortTimeMessage.OpenNetworkError(string.Empty);
	}
	
	// 열어보기
	private void			BtnProcess ( GameObject obj )
	{

		// Pooled panels are named by their slot number, through i.ToString() in CreateRollPanel
		// and Create_ProfilePanel(int). A click on a child of rankRoot or photoRoot therefore maps
		// slot to entry through rollPanelIndex or photoPanelIndex. For example, slot 3 showing
		// entry 17 opens currentList[17]'s profile. Entries with an empty uid are ignored.
		if( obj.transform.parent == rankRoot.transform )
		{
			int holeend;
			if( int.TryParse( obj.name, out holeend ) )
			{
				RANK_INFO ri = currentList[rollPanelIndex[holeend]];
				string uid = ri.uid;
				if( uid != string.Empty ) OpenProfileBox( uid );
				return;
			}
		}
		else if( obj.transform.parent == photoRoot.transform )
		{
			int holeend;
			if(	int.TryParse( obj.name, out holeend ) )
			{
				RANK_INFO ri = photoList[ photoPanelIndex[holeend] ];
				string uid = ri.uid;
				if( uid != string.Empty ) OpenProfileBox( uid );
				return;
			}
		}
		
		// Other clicks go by name. Case 0 changes scene when imageEnabled is set, and case 1
		// quits. Cases 2 to 5 switch tabs, but only when that tab is not already current and
		// tabLockTime equals a set value. Case 6 opens the player's own profile, and case 7 opens
		// the tip box with tipText.
		string s = obj.name;
		if (s != null)
		{
			Dictionary<string, int> dictionary;
			if ((RankBox.buttonNames == null) )
			{
				dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(94436));
				dictionary.Add(j.PaneLoader.ShowForm(40877), j.SelectionStream.ShowForm(94440));
				dictionary.Add(j.PaneLoader.ShowForm(40912), j.SelectionStream.ShowForm(94444));
				dictionary.Add(j.PaneLoader.ShowForm(140529), j.SelectionStream.ShowForm(94448));
				dictionary.Add(j.PaneLoader.ShowForm(140546), j.SelectionStream.ShowForm(94452));
				dictionary.Add(j.PaneLoader.ShowForm(140563), j.SelectionStream.ShowForm(94456));
				dictionary.Add(j.PaneLoader.ShowForm(140580), j.SelectionStream.ShowForm(94460));
				dictionary.Add(j.PaneLoader.ShowForm(40929), j.SelectionStream.ShowForm(94464));
				dictionary.Add(j.PaneLoader.ShowForm(140597), j.SelectionStream.ShowForm(94468));
				buttonNames = dictionary;
			}
			int num;
			if(buttonNames.TryGetValue(s, out num))
			{
				switch(num)
				{
				case 0:
					if(imageEnabled)
					{
						Application.LoadLevel( j.PaneLoader.ShowForm(41152) );
						GlobalData.Log( j.PaneLoader.ShowForm(41165) );
					}
					break;
				case 1:
					QuitRankBox();
					break;
				case 2:
					if (currentTab != 0 )	
					{
						if ( tabLockTime == j.SelectionStream.gpp(94472) ) 
						{	
							ChangeTab_Toggle( j.SelectionStream.ShowForm(94476) );

						}
					}
					break;
				case 3:
					if (currentTab !=  j.SelectionStream.ShowForm(94480) )
					{
						if ( tabLockTime == j.SelectionStream.gpp(94484) ) 
						{	
							ChangeTab_Toggle(  j.SelectionStream.ShowForm(94488) );

						}
					}
					break;
				case 4:
					if (currentTab !=  j.SelectionStream.ShowForm(94492) )
					{
						if ( tabLockTime == j.SelectionStream.gpp(94496) ) 
						{	
							ChangeTab_Toggle(  j.SelectionStream.ShowForm(94500) );
						}
					}
					
					break;
				case 5:
					if (currentTab !=  j.SelectionStream.ShowForm(94504) )
					{
						if ( tabLockTime == j.SelectionStream.gpp(94508) ) 
						{	
							ChangeTab_Toggle(  j.SelectionStream.ShowForm(94512) );
						}
					}
					break;
				case 6:
					OpenProfileBox(GlobalData.myAccountInfo.idPosition);
					break;
				case 7:
					shortTimeMessage.OpenTipBox(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(94516) ), j.PaneLoader.ShowForm(140632), tipText, null, null, null);
					break;
				}
			}
		}


	}
	#region account Msg
	private void			QuitRankBox()
	{
		// Plays the close sound, then leaves. If a LoadingUI object is found, leaving is handed to
		// it with BackToMyroom as the callback and this returns; otherwise assets are released and
		// the scene loads at once. Both routes call ReleaseAsset and then load the same scene.
		bool bRes		= NxSoundMgr.CreateObject ().Play(j.PaneLoader.ShowForm(32688));
		
		GameObject to	= GameObject.Find( j.PaneLoader.ShowForm(41844) );
		if ( to != null )
		{
			loadingUI	= to.GetComponent<LoadingUI>();
			loadingUI.ActiveLoadingFunc( j.SelectionStream.gpp(94520),  j.SelectionStream.gpp(94524), BackToMyroom );
			return;
		}

		ReleaseAsset();

		Application.LoadLevel( j.PaneLoader.ShowForm(41152) );
		GlobalData.Log( j.PaneLoader.ShowForm(41165) );
	}
	
	/// <summary>
	/// Releases the avatar manager when present, the portraits, the pooled list panels and the
	/// assets of any loaded profile box. Each destroyed panel slot is set to null, so a second call
	/// skips it.
	/// </summary>
	public void ReleaseAsset()
	{
		if ( ebf != null )
		{
			ebf.ReleaseAsset();
		}
		
		portraitMgr.ReleaseAsset();
		
		if( rollPanels != null )
		{
			for ( int i = j.SelectionStream.ShowForm(94528); i < rollPanelCount; i += j.SelectionStream.ShowForm(94536) )
			{
				if( rollPanels[i] != null )
				{
					DestroyImmediate( rollPanels[i], j.SelectionStream.ShowForm(94532) != 0 );
					rollPanels[i] = null;
				}
			}
		}
		
		GameObject ProfileObj = GameObject.Find( j.PaneLoader.ShowForm(40672) );
		if(ProfileObj != null)
		{
			ProfileObj.GetComponent<ProfileBox>().ReleaseAsset();
		}
	}

	/// <summary>
	/// Callback given to LoadingUI by QuitRankBox. It sets the loading display first, then releases
	/// assets and loads the same scene as the direct route.
	/// </summary>
	void BackToMyroom()
	{
		
		if( loadingUI )
		{
			loadingUI.ActiveLoading( j.SelectionStream.ShowForm(94540) != 0 );
		}
		
		ReleaseAsset();
		
		Application.LoadLevel(j.PaneLoader.ShowForm(41152));
				
		GlobalData.Log( j.PaneLoader.ShowForm(41165) );
	}

	#endregion
	#region xmlcheck

	
	/// <summary>
	/// Makes one rank panel under the tab's parent, named panelPrefix plus iRank. Its y is (iRank
	/// minus a set base) times a fixed step, so each rank sits one step from the last. Clicks go to
	/// the object named in GlobalData.messageMap, and a panel with UIDragCamera drags the list
	/// camera.
	/// </summary>
	private GameObject Create_ProfilePanel( int TabNum, int iRank )
	{
		GameObject pgi = GameObject.Find( panelParentNames[TabNum]);
		GameObject rankP = Instantiate( rankPanelPrefab ) as GameObject;
		
		rankP.name = panelPrefix + iRank;
		
		rankP.transform.parent = pgi.transform;
		rankP.transform.localScale = new Vector3(j.SelectionStream.gpp(94544), j.SelectionStream.gpp(94548), j.SelectionStream.gpp(94552));
		rankP.transform.localPosition = new Vector3(j.SelectionStream.gpp(94556), (iRank-j.SelectionStream.ShowForm(94560)) * j.SelectionStream.gpp(94564), j.SelectionStream.gpp(94568));
		UIButtonMessage uibm = rankP.GetComponent<UIButtonMessage>();
		uibm.target = GameObject.Find( j.PaneLoader.ShowForm(131563) );
		
		UIDragCamera udc = rankP.GetComponent<UIDragCamera>();
		if ( udc ) udc.draggableCamera = listCamera.GetComponent<UIDraggableCamera>();

		return rankP;
	}
	
	/// <summary>
	/// Fills one pooled list panel with rankInfo for list position i. Children of one holder are
	/// sprites and children of another are labels, each handled by name through the static maps.
	/// With bPopRank, label 7 shows pop, and play, score and two fixed-text labels are blank;
	/// without it, pop is blank and the others show.
	/// </summary>
	private void SetRankPanel( int i, RANK_INFO rankInfo, GameObject rankObj, bool bPopRank )
	{
		if( rankObj.active != true )
		{
			rankObj.SetActiveRecursively( j.SelectionStream.ShowForm(94572) != 0 );
		}

		Transform spriteHolder = ProfileBox.FindChildObject( rankObj.transform, j.PaneLoader.ShowForm(140685) );
		if ( spriteHolder )
		{
			for (int ix = j.SelectionStream.ShowForm(94576); ix < spriteHolder.GetChildCount(); ix += j.SelectionStream.ShowForm(94616))
			{
				GameObject child = spriteHolder.GetChild(ix).gameObject;
				string s = child.name;
				if(s != null)
				{
					Dictionary<string, int> dictionary;
					if (RankBox.rankSpriteNames == null)
					{
						dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(94580));
						dictionary.Add(j.PaneLoader.ShowForm(140704), j.SelectionStream.ShowForm(94584));
						dictionary.Add(j.PaneLoader.ShowForm(140735), j.SelectionStream.ShowForm(94588));
						dictionary.Add(j.PaneLoader.ShowForm(140782), j.SelectionStream.ShowForm(94592));
						dictionary.Add(j.PaneLoader.ShowForm(140823), j.SelectionStream.ShowForm(94596));
						rankSpriteNames = dictionary;
					}
					int num;
					if(rankSpriteNames.TryGetValue(s, out num))
					{
						switch(num)
						{
						case 0:
							MatchUser.SetSpriteGender( rankInfo.sex, rankInfo.ustatus, child.GetComponent<UISprite>() );
							break;
						case 1:
							if(bPopRank)
							{
								child.GetComponent<UISprite>().enabled = j.SelectionStream.ShowForm(94600) != 0;
							}
							else
							{
								child.GetComponent<UISprite>().enabled = j.SelectionStream.ShowForm(94604) != 0;
							}
							break;
						case 2:
							portraitMgr.SetPortrait( rankInfo.uid, child, rankInfo.portrait );
							
							break;
						case 3:
							UISprite uis = child.GetComponent<UISprite>();
							// Positions below a set count get a sprite named by a prefix plus a
							// formatted number derived from i; the rest get one shared sprite.
							if (  i < j.SelectionStream.ShowForm(94608) )
							{
								uis.spriteName = j.PaneLoader.ShowForm(140856) + (i+j.SelectionStream.ShowForm(94612)).ToString( j.PaneLoader.ShowForm(37840) );
							}
							else
							{
								uis.spriteName = j.PaneLoader.ShowForm(140883);
							}
							// Scales the sprite to its own inner width and height, so each sprite
							// shows at its source size.
							child.transform.localScale = new Vector2( uis.sprite.inner.width, uis.sprite.inner.height );
							
							break;
						}
					}
				}
			}
		}


		spriteHolder = ProfileBox.FindChildObject( rankObj.transform, j.PaneLoader.ShowForm(140926) );
		if ( spriteHolder )
		{
			for (int ix = j.SelectionStream.ShowForm(94620); ix < spriteHolder.GetChildCount(); ix += j.SelectionStream.ShowForm(94732))
			{
				UILabel child = spriteHolder.GetChild(ix).GetComponent<UILabel>();
				string s = child.name;
				if(s != null)
				{
					Dictionary<string, int> dictionary;
					if (RankBox.rankLabelNames == null)
					{
						dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(94624));
						dictionary.Add(j.PaneLoader.ShowForm(140943), j.SelectionStream.ShowForm(94628));
						dictionary.Add(j.PaneLoader.ShowForm(140972), j.SelectionStream.ShowForm(94632));
						dictionary.Add(j.PaneLoader.ShowForm(140343), j.SelectionStream.ShowForm(94636));
						dictionary.Add(j.PaneLoader.ShowForm(141009), j.SelectionStream.ShowForm(94640));
						dictionary.Add(j.PaneLoader.ShowForm(141038), j.SelectionStream.ShowForm(94644));
						dictionary.Add(j.PaneLoader.ShowForm(141067), j.SelectionStream.ShowForm(94648));
						dictionary.Add(j.PaneLoader.ShowForm(141098), j.SelectionStream.ShowForm(94652));
						dictionary.Add(j.PaneLoader.ShowForm(141131), j.SelectionStream.ShowForm(94656));
						dictionary.Add(j.PaneLoader.ShowForm(141158), j.SelectionStream.ShowForm(94660));
						dictionary.Add(j.PaneLoader.ShowForm(141187), j.SelectionStream.ShowForm(94664));
						dictionary.Add(j.PaneLoader.ShowForm(141218), j.SelectionStream.ShowForm(94668));
						rankLabelNames = dictionary;
					}
					int num;
					if(rankLabelNames.TryGetValue(s, out num))
					{
						switch(num)
						{
						case 0:
							child.text = rankInfo.area;
							break;
						case 1:
							child.text = rankInfo.interest;
							break;
						case 2:
							child.text = rankInfo.level;
							break;
						case 3:
							child.text = rankInfo.nick;
							break;
						case 4:
							child.text = rankInfo.note;
							break;
						case 5:
							if(bPopRank)
							{
								child.text = string.Empty;
							}
							else
							{
								child.text = j.PaneLoader.ShowForm(141245);
							}
							break;
						case 6:
							if(bPopRank)
							{
								child.text = string.Empty;
							}
							else
							{
								child.text = j.PaneLoader.ShowForm(141254);
							}
							break;
						case 7:
							if(bPopRank)
							{
								child.text = rankInfo.pop;
							}
							else
							{
								child.text = string.Empty;
							}
							break;
						case 8:
							if(bPopRank)
							{
								child.text = string.Empty;
							}
							else
							{
								child.text = rankInfo.play;
							}
							break;
						case 9:
							if(bPopRank)
							{
								child.text = string.Empty;
							}
							else
							{
								child.text = rankInfo.score;
							}
							break;
						case 10:
							// Below a set position, the number label is hidden. Otherwise it shows
							// i plus a set offset, at one of three fixed scales chosen by which
							// range i falls in.
							if(i < j.SelectionStream.ShowForm(94672))							child.enabled = j.SelectionStream.ShowForm(94676) != 0;
							else
							{
								child.enabled = j.SelectionStream.ShowForm(94680) != 0;
								child.text	= ( i + j.SelectionStream.ShowForm(94684) ).ToString();
								if (i < j.SelectionStream.ShowForm(94688)) child.transform.localScale = new Vector3(j.SelectionStream.gpp(94692),j.SelectionStream.gpp(94696),j.SelectionStream.gpp(94700));
								else if (i < j.SelectionStream.ShowForm(94704)) child.transform.localScale = new Vector3(j.SelectionStream.gpp(94708),j.SelectionStream.gpp(94712),j.SelectionStream.gpp(94716));
								else child.transform.localScale = new Vector3(j.SelectionStream.gpp(94720),j.SelectionStream.gpp(94724),j.SelectionStream.gpp(94728));
							}
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Re-lays the list pool with a set refresh flag, then picks one of two drag scales and effects
	/// depending on whether the list is shorter than a set count.
	/// </summary>
	private void SetRankItem( List<RANK_INFO> list, bool bPopRank )
	{
		RepositionItem( j.SelectionStream.ShowForm(94736) != 0 );
		UIDraggableCamera eakDrag = listCamera.GetComponent<UIDraggableCamera>();

		if( list.Count < j.SelectionStream.ShowForm(94740) )
		{
			eakDrag.scale.x = j.SelectionStream.gpp(94744);
			eakDrag.scale.y = j.SelectionStream.gpp(94748);
			eakDrag.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(94752);
		}
		else
		{
			eakDrag.scale.x = j.SelectionStream.gpp(94756);
			eakDrag.scale.y = j.SelectionStream.gpp(94760);
			eakDrag.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(94764);
		}

	}
	
	#endregion
	
	
	#region 화면 넓이 체크

	// 화면 넓이 체크
	private void ScreenSet()
	{
		// Uses the longer screen side over the shorter, so portrait and landscape give the same
		// ratio. For example, 1920 by 1080 gives about 1.78, and iPw is that ratio times a set
		// factor. Objects are then placed at plus or minus iPw over set divisors.
		float iMaxS = Screen.width > Screen.height ? Screen.width : Screen.height;	// 큰 너비를
		float iMinS = Screen.width < Screen.height ? Screen.width : Screen.height;	// 작은 사이즈를
		float iPw	= ( iMaxS / iMinS) * j.SelectionStream.gpp(94768);

		GameObject bg = GameObject.Find( j.PaneLoader.ShowForm(141265) );
		bg.transform.localPosition = new Vector3( -iPw/j.SelectionStream.gpp(94772), j.SelectionStream.gpp(94776), j.SelectionStream.gpp(94780) );

		bg = GameObject.Find( j.PaneLoader.ShowForm(40929) );
		bg.transform.localPosition = new Vector3( -iPw/j.SelectionStream.gpp(94784), j.SelectionStream.gpp(94788), j.SelectionStream.gpp(94792) );

		bg = GameObject.Find( j.PaneLoader.ShowForm(39110) );
		bg.transform.localPosition = new Vector3( -iPw/j.SelectionStream.gpp(94796), j.SelectionStream.gpp(94800), j.SelectionStream.gpp(94804) );
		bg = GameObject.Find( j.PaneLoader.ShowForm(39131) );
		bg.transform.localPosition = new Vector3( -iPw/j.SelectionStream.gpp(94808), j.SelectionStream.gpp(94812), j.SelectionStream.gpp(94816) );

		bg = GameObject.Find( j.PaneLoader.ShowForm(40912) );
		bg.transform.localPosition = new Vector3( iPw/j.SelectionStream.gpp(94820) - j.SelectionStream.gpp(94824), j.SelectionStream.gpp(94828), j.SelectionStream.gpp(94832) );
		myRankLabel.transform.localPosition = new Vector3( iPw/j.SelectionStream.gpp(94836) - j.SelectionStream.gpp(94840), j.SelectionStream.gpp(94844), j.SelectionStream.gpp(94848) );
		
		// w is the same ratio over a set divisor. Only when w is under a set limit are the named
		// object and the issue board button narrowed by it.
		float w = iMaxS / iMinS / j.SelectionStream.gpp(94852);
		if( w < j.SelectionStream.gpp(94856) )
		{
			bg = GameObject.Find( j.PaneLoader.ShowForm(141280) );
			bg.transform.localScale	= new Vector3( w, j.SelectionStream.gpp(94860), j.SelectionStream.gpp(94864) );
		
			Vector3 v	= issueBoardButton.transform.localScale;
			v.x			*= w;
			issueBoardButton.transform.localScale = v;
		}
		
		levelTexture.transform.localScale = new Vector3( iPw, j.SelectionStream.gpp(94868), j.SelectionStream.gpp(94872) );
		GameObject.Find( j.PaneLoader.ShowForm(141331) ).transform.localScale = new Vector3( iPw, j.SelectionStream.gpp(94876), j.SelectionStream.gpp(94880) );
		GameObject.Find( j.PaneLoader.ShowForm(141390) ).transform.localScale = new Vector3( iPw, j.SelectionStream.gpp(94884), j.SelectionStream.gpp(94888) );
		GameObject light = GameObject.Find( j.PaneLoader.ShowForm(141439) );
		// The light texture's tiling follows iPw just as the object's width does, so the pattern
		// repeats more on a wider screen instead of stretching.
		float tilecount = iPw / j.SelectionStream.gpp(94892);
		Shader shader = Shader.Find( j.PaneLoader.ShowForm(22929) );
		Material tMat = new Material(shader);
		tMat.mainTexture = (Texture)(Resources.Load(j.PaneLoader.ShowForm(47934)) as Texture2D);
		tMat.mainTextureScale = new Vector2( tilecount * j.SelectionStream.gpp(94896), j.SelectionStream.gpp(94900) );
		light.GetComponent<UITexture>().material = tMat;
		light.GetComponent<UITexture>().color = new Color32( (byte)j.SelectionStream.ShowForm(94904), (byte)j.SelectionStream.ShowForm(94908), (byte)j.SelectionStream.ShowForm(94912), (byte)j.SelectionStream.ShowForm(94916) );

		light.transform.localScale	= new Vector3( iPw, j.SelectionStream.gpp(94920), j.SelectionStream.gpp(94924) );

	}
	#endregion

	/// <summary>
	/// Instantiates rollPanelCount list panels under the parent named at a set index of
	/// panelParentNames. Each is named by its slot, sends clicks to this object, drags the list
	/// camera and is reset in rollPanelIndex. It needs listCamera and rankPanelPrefab, which Start
	/// finds just before calling it.
	/// </summary>
	private void CreateRollPanel()
	{
		rollPanels = new GameObject[j.SelectionStream.ShowForm(94928)];
		GameObject pgi = GameObject.Find( panelParentNames[j.SelectionStream.ShowForm(94932)] );
		for ( int i = j.SelectionStream.ShowForm(94936); i < rollPanelCount; i += j.SelectionStream.ShowForm(94948) )
		{
			GameObject rankP = Instantiate( rankPanelPrefab ) as GameObject;
			rankP.name = i.ToString();
			rankP.transform.parent = pgi.transform;
			rankP.transform.localScale = Vector3.one;
			rankP.transform.localPosition = Vector3.zero;

			UIButtonMessage uibm = rankP.GetComponent<UIButtonMessage>();
			uibm.target = gameObject;
			UIDragCamera udc = rankP.GetComponent<UIDragCamera>();
			if ( udc ) udc.draggableCamera = listCamera.GetComponent<UIDraggableCamera>();

			rollPanels[i] = rankP;
			rollPanelIndex[i] = j.SelectionStream.ShowForm(94940);
			rollPanels[i].SetActiveRecursively( j.SelectionStream.ShowForm(94944) != 0 );
		}
	}
	
	private int GetCoulmTop()
	{
		// The list scrolls the camera toward negative y, matching panels placed at -row ×
		// rollPanelHeight. Negating y plus a set offset and dividing gives the top row, and the
		// cast truncates toward zero. For example, with an offset of 0, a height of 100 and y of
		// -350, the result is 3.
		return (int)(-( listCamera.transform.localPosition.y + j.SelectionStream.gpp(94952) ) / rollPanelHeight);
	}
	
	/// <summary>
	/// Recycles rollPanelCount panels over a longer list: row topViewCell + i goes into slot
	/// (topViewCell + i) % rollPanelCount at y = -row × rollPanelHeight. With 8 panels and top row
	/// 10, rows 10 to 17 land in slots 2 to 7, then 0 and 1. After a one-row scroll, only the slot
	/// whose row left the view gets a new entry; rollPanelIndex lets the others be skipped.
	/// </summary>
	private void RepositionItem( bool refresh )
	{
		List<RANK_INFO> list = currentList;
		int childCount;
		int mod;
		// refresh resets every slot's index and active state and resets topCell, so no slot keeps
		// showing an entry from the previous list.
		if( refresh )
		{
			for( int i = j.SelectionStream.ShowForm(94956); i < rollPanelCount; i += j.SelectionStream.ShowForm(94968) )
			{
				rollPanelIndex[i] = j.SelectionStream.ShowForm(94960);
				rollPanels[i].SetActiveRecursively( j.SelectionStream.ShowForm(94964) != 0 );
			}
			topCell = j.SelectionStream.ShowForm(94972);
		}
		
		// A list at or under a set size returns before any layout, leaving the slots as the reset
		// left them.
		if (list.Count <= j.SelectionStream.ShowForm(94976))
		{
			return;
		}
		childCount = rollPanelCount;	// 프리팹의 갯수가 몇개 인지 뿌릴 칸 수와 함께 알아낸다
		// Without refresh, a list that fits in the pool needs no recycling.
		if ( (list.Count > rollPanelCount || refresh) )
		{
			int topViewCell = GetCoulmTop();
			
			if ( topCell != topViewCell )
			{
				topCell = topViewCell;
				for (int i = j.SelectionStream.ShowForm(94980); i < childCount; i += j.SelectionStream.ShowForm(95004) )
				{
					int ssd1	= topViewCell + i;
					int ssd2	= ssd1 % childCount;	// 패널의 순서
					int holend	= ssd1;	// 실질 개체의 배열
					mod 		= ssd2;

					// C#'s % keeps the dividend's sign, so a negative row gives a negative slot.
					// The && order stops before rollPanelIndex[mod] for any row that fails either
					// bound.
					if ( holend < list.Count && holend >= j.SelectionStream.ShowForm(94984) && rollPanelIndex[mod] != holend )
					{
						if( !rollPanels[mod] .active )
						{
							rollPanels[mod].SetActiveRecursively( j.SelectionStream.ShowForm(94988) != 0 );
						}
						
						SetRankPanel( holend, list[holend], rollPanels[mod], ( j.SelectionStream.ShowForm(94992) != 0 ) );
						
						
						rollPanels[mod].transform.localPosition = new Vector3(j.SelectionStream.gpp(94996), -holend * rollPanelHeight, j.SelectionStream.gpp(95000));
						rollPanelIndex[mod] = holend;
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the whole reply document, encrypted with cacheKey, over the cache file;
	/// File.WriteAllText throws if the write fails.
	/// </summary>
	private void SvCode( XmlDocument doc )
	{
		string absolutePath = GlobalData.userSavePath  + cacheFileName;
		
		string passengerInfo = doc.InnerXml;
		string passengerHash = CheckJsNoteType.EncryptString(passengerInfo, cacheKey);
		System.IO.File.WriteAllText(absolutePath, passengerHash);
	}
	
	/// <summary>
	/// Returns the decrypted last reply, or null when no cache file exists, which Start treats as
	/// nothing to draw.
	/// </summary>
	private string SvRode()
	{
		string absolutePath	= GlobalData.userSavePath + cacheFileName;
		System.IO.FileInfo sfII = new System.IO.FileInfo ( absolutePath );
		if ( sfII.Exists )
		{
			string passengerHash				= System.IO.File.ReadAllText ( absolutePath );
			return CheckJsNoteType.DecryptString(passengerHash, cacheKey); 
		}
		return null;
	}


	#region photo
	private void InitPhotoRank ()
	{
		// photoRoot must be found before InitProfilePanel, since new photo panels are parented
		// under it.
		photoRoot	= GameObject.Find( j.PaneLoader.ShowForm(141534) ) as GameObject;
		
		InitProfilePanel();
	}

	/// <summary>
	/// Creates any missing photo panel, sets each one's active state and resets its entry in
	/// photoPanelIndex.
	/// </summary>
	private void InitProfilePanel()
	{
		for ( int i = j.SelectionStream.ShowForm(95008); i < photoPanelCount; i += j.SelectionStream.ShowForm(95020)  )
		{
			if( photoPanels[i] == null )
			{
				Create_ProfilePanel(i);
			}
			photoPanels[i].SetActiveRecursively( j.SelectionStream.ShowForm(95012) != 0 );
			photoPanelIndex[i]	= j.SelectionStream.ShowForm(95016);
		}
	}

	/// <summary>
	/// Instantiates the photo panel prefab into slot iSurfing under photoRoot. It is named by slot
	/// so BtnProcess can map clicks back, sends clicks to this object and drags the list camera. A
	/// slot that already holds a panel only has its active state set.
	/// </summary>
	public void Create_ProfilePanel( int iSurfing )
	{
		string s = j.PaneLoader.ShowForm(141559);
		int num = iSurfing;
		GameObject tg = gsResources.Load(s);

		if ( photoPanels[num] == null )
		{
			GameObject pgi = Instantiate( tg ) as GameObject;

			pgi.name = iSurfing.ToString();
			pgi.transform.parent = photoRoot.transform;
			pgi.transform.localScale = Vector3.one;
			pgi.transform.localPosition = Vector3.zero;

			UIButtonMessage uibm = pgi.GetComponent<UIButtonMessage>();
			uibm.target = gameObject;
			UIDragCamera udc = pgi.GetComponent<UIDragCamera>();
			if ( udc ) udc.draggableCamera = listCamera.GetComponent<UIDraggableCamera>();
			photoPanels[num] = pgi;
		}
		else
		{
			photoPanels[num].SetActiveRecursively( j.SelectionStream.ShowForm(95024) != 0 );
		}
	}

	/// <summary>
	/// Fills one row: up to panelsPerRow entries starting at ListNum go to consecutive panels
	/// starting at PanNum, at height PosY. The column comes from listIdx % panelsPerRow and the
	/// tilt from listIdx % panelPatternCount, so the pattern follows the entry rather than the
	/// slot. A panel already showing its entry is only reactivated, and a panel past photoList's
	/// end is deactivated.
	/// </summary>
	private void SetPanelRow( int ListNum, int PanNum, float PosY )
	{
		int loop = PanNum;	
		for ( int listIdx = ListNum; listIdx < ListNum + panelsPerRow; listIdx += j.SelectionStream.ShowForm(95060) )
		{
			// Stops when PanNum leaves the pool's range.
			if ( PanNum >= photoPanelCount || PanNum < j.SelectionStream.ShowForm(95028) )
			{
				// 열이 다 차지 않았을 때
				break;
			}

			if ( photoPanelIndex[PanNum] != listIdx )
			{
				if ( listIdx < photoList.Count )
				{
					Vector2 vec = panelPositions[listIdx%panelsPerRow];

					vec.y	+= panelOffsets[listIdx % panelPatternCount];
					photoPanels[PanNum].transform.localPosition 	= new Vector3( vec.x, PosY, j.SelectionStream.gpp(95032));
					photoPanels[PanNum].transform.localEulerAngles 	= new Vector3( j.SelectionStream.gpp(95036), j.SelectionStream.gpp(95040), panelAngles[listIdx % panelPatternCount] );
					SetPanel( photoList[listIdx], PanNum );
					photoPanelIndex[PanNum]				= listIdx;
					if ( !photoPanels[PanNum].active )
					{
						photoPanels[PanNum].SetActiveRecursively( j.SelectionStream.ShowForm(95044) != 0 );
					}
					
				}
				else
				{
					if ( photoPanels[PanNum].active )
					{
						photoPanels[PanNum].SetActiveRecursively( j.SelectionStream.ShowForm(95048) != 0 );
					}
				}
			}
			else
			{
				if ( !photoPanels[PanNum].active )
				{
					photoPanels[PanNum].SetActiveRecursively( j.SelectionStream.ShowForm(95052) != 0 );
				}
			}
			PanNum	+= j.SelectionStream.ShowForm(95056);
		}
		
		
	}

	/// <summary>
	/// Fills one photo panel in a single pass over its children by name. It keeps the nick label
	/// and gender sprite for later, sets the portrait and gender sprite, and sets three icons from
	/// iconVisible and isME. isME is true when rankInfo.ustatus holds a set status flag. The panel
	/// must have both the label and the sprite child, since both are used after the loop.
	/// </summary>
	private void SetPanel( RANK_INFO rankInfo, int PanNum )
	{
		Transform root = photoPanels[PanNum].transform;
		UISprite spr=null;
		UILabel lab=null;
		bool isME = GlobalData.HasStatus( rankInfo.ustatus, (euStatus)j.SelectionStream.ShowForm(95064) );
		for (int ix = j.SelectionStream.ShowForm(95068); ix < root.GetChildCount(); ix += j.SelectionStream.ShowForm(95128))
		{
			Transform temp = root.GetChild(ix);
			UISprite child = temp.GetComponent<UISprite>();

			string s = temp.name;
			if(s != null)
			{
				Dictionary<string, int> dictionary;
				if ((RankBox.photoPanelNames == null))
				{
					dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(95072));
					dictionary.Add(j.PaneLoader.ShowForm(63056), j.SelectionStream.ShowForm(95076));
					dictionary.Add(j.PaneLoader.ShowForm(10057), j.SelectionStream.ShowForm(95080));
					dictionary.Add(j.PaneLoader.ShowForm(140704), j.SelectionStream.ShowForm(95084));
					dictionary.Add(j.PaneLoader.ShowForm(141636), j.SelectionStream.ShowForm(95088));
					dictionary.Add(j.PaneLoader.ShowForm(33828), j.SelectionStream.ShowForm(95092));
					dictionary.Add(j.PaneLoader.ShowForm(141657), j.SelectionStream.ShowForm(95096));
					dictionary.Add(j.PaneLoader.ShowForm(141684), j.SelectionStream.ShowForm(95100));
					photoPanelNames = dictionary;
				}
				int num;
				if(photoPanelNames.TryGetValue(s, out num))
				{
					switch(num)
					{
					case 0:
						lab = temp.GetComponent<UILabel>();
						break;
					case 1:
						portraitMgr.SetPortrait( rankInfo.uid, temp.gameObject, rankInfo.portrait );
						break;
					case 2:
						spr = child;
						break;
					case 3:
						// A null or empty sex gets one sprite, one set value gets a second, and
						// anything else gets a third.
						if(rankInfo.sex == null || rankInfo.sex == string.Empty)
						{
							child.spriteName = j.PaneLoader.ShowForm(141711);
						}
						else if( rankInfo.sex == j.PaneLoader.ShowForm(10993) )
						{
							child.spriteName = j.PaneLoader.ShowForm(141748);
						}
						else
						{
							child.spriteName = j.PaneLoader.ShowForm(141793);
						}
						break;
					case 4:
						if(iconVisible)
						{
							child.enabled = j.SelectionStream.ShowForm(95104) != 0;
						}
						else
						{
							child.enabled = j.SelectionStream.ShowForm(95108) != 0;
						}
						break;
					case 5:
						if(isME && iconVisible)
						{
							child.enabled = j.SelectionStream.ShowForm(95112) != 0;
						}
						else
						{
							child.enabled = j.SelectionStream.ShowForm(95116) != 0;
						}
						break;
					case 6:
						if(isME)
						{
							child.enabled = j.SelectionStream.ShowForm(95120) != 0;
						}
						else
						{
							child.enabled = j.SelectionStream.ShowForm(95124) != 0;
						}
						break;
					}
				}
			}
		}

		lab.text = rankInfo.nick;
		
		MatchUser.SetSpriteGender( rankInfo.sex, rankInfo.ustatus, spr, j.SelectionStream.gpp(95132) );
		
		// Places the label and gender sprite from the label's width: tv is minus the width over a
		// set divisor. For example, with a width of 120 and a divisor of 2, tv is -60; the label
		// sits at -60 plus a set gap and the sprite at -60, a set step lower.
		float tv = -gsText.GetLabelWidth ( lab ) / j.SelectionStream.gpp(95136);
		float hv = j.SelectionStream.gpp(95140);

		lab.transform.localPosition = new Vector3(tv + j.SelectionStream.gpp(95144), hv, j.SelectionStream.gpp(95148));
		spr.transform.localPosition = new Vector3(tv,hv-j.SelectionStream.gpp(95152),j.SelectionStream.gpp(95156));
	}

	private int GetCoulmTop_Photo()
	{
		// Same row computation as GetCoulmTop, using photoRowHeight.
		return (int)(-( listCamera.transform.localPosition.y + j.SelectionStream.gpp(95160) ) / photoRowHeight);
	}

	/// <summary>
	/// Recycles rowCount pooled rows over photoList, with row r going to pooled row r % rowCount.
	/// For example, 12 panels of 3 per row give 4 rows; at top row 5, rows 5 to 8 use pooled rows
	/// 1, 2, 3 and 0 and start at entries 15, 18, 21 and 24. refresh also resets every panel index
	/// and picks the drag scale by photoList's length.
	/// </summary>
	private void Reposition_PhotoRank( bool refresh )
	{
		int rowCount = photoPanelCount / panelsPerRow;
		if( refresh )
		{
			for( int i = j.SelectionStream.ShowForm(95164); i < photoPanelCount; i += j.SelectionStream.ShowForm(95172) )
			{
				photoPanelIndex[i] = j.SelectionStream.ShowForm(95168);
			}
			photoTopRow = j.SelectionStream.ShowForm(95176);

			UIDraggableCamera eakDrag = listCamera.GetComponent<UIDraggableCamera>();
			if( photoList.Count < j.SelectionStream.ShowForm(95180) )
			{
				eakDrag.scale = Vector2.zero;
				eakDrag.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(95184);
			}
			else
			{
				eakDrag.scale = new Vector2( j.SelectionStream.gpp(95188), j.SelectionStream.gpp(95192) );
				eakDrag.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(95196);
			}
		}

		if ( photoList.Count > photoPanelCount || refresh )
		{
			int topRow = GetCoulmTop_Photo();
			if ( photoTopRow != topRow )
			{
				photoTopRow = topRow;
				for ( int i = j.SelectionStream.ShowForm(95200); i < rowCount; i += j.SelectionStream.ShowForm(95208) )
				{
					int row		= topRow + i;
					int panelRow	= row % rowCount;
					int listNum	= row * panelsPerRow;
					int panNum	= panelRow * panelsPerRow;
					// Rows whose first entry lies below a set index are skipped.
					if ( listNum >= j.SelectionStream.ShowForm(95204) )
					{
						SetPanelRow( listNum, panNum, -row * photoRowHeight );
					}
				}
			}
		}
	}

	/// <summary>
	/// Finds the screen's own objects (by the names of the fields that hold them, as no other name
	/// of them is in the first commit), lays the screen out, shows the cached ranking and asks the
	/// server for a fresh one.
	/// </summary>
	void Start()
	{
		// These lookups come first because ScreenSet, CreateRollPanel and the layouts read
		// listCamera, rankRoot and rankPanelPrefab. The other UI fields those calls use were
		// filled in Awake.
		listCamera = GameObject.Find( nameof(listCamera) );
		rankCamera = GameObject.Find( nameof(rankCamera) );
		rankRoot = GameObject.Find( nameof(rankRoot) );
		rankInfoLabel = GameObject.Find( nameof(rankInfoLabel) ).GetComponent<UILabel>();
		rankPanelPrefab = Resources.Load( nameof(rankPanelPrefab), typeof(GameObject) ) as GameObject;

		ScreenSet();
		CreateRollPanel();
		InitPhotoRank();

		// The cached reply is drawn at once; the reply to the request then replaces it.
		string cached = SvRode();
		if ( cached != null )
		{
			Recv_sendReqRankList( cached );
		}
		SendReqRankList();
	}

	/// <summary>
	/// Sends the ranking request; the reply goes to Recv_sendReqRankList and a failure goes to
	/// Error_sendReqRankList.
	/// </summary>
	private void SendReqRankList()
	{
		GlobalData.dataProtocol.ProcessDatabase( new NetCommander.RecvFuncXML(Recv_sendReqRankList), new NetCommander.ErrorFuncParm(Error_sendReqRankList) );
	}

	/// <summary>
	/// Reads one ranking group: every child element is one entry, its values in child elements
	/// named as RANK_INFO's fields. The portrait is read only for a group whose entries show one
	/// (withPortrait).
	/// </summary>
	private void RankParseNode( XmlNode group, List<RANK_INFO> list, bool withPortrait )
	{
		// Only element children count as entries; text or comment nodes between them are skipped.
		// Missing fields become empty strings through RankText, and a missing or non-numeric
		// ustatus becomes 0 from TryParse. Entries are appended, so the caller clears the list
		// first.
		foreach ( XmlNode entry in group.ChildNodes )
		{
			if ( entry.NodeType != XmlNodeType.Element )
			{
				continue;
			}
			RANK_INFO info = new RANK_INFO();
			int ustatus;
			int.TryParse( RankText( entry, "ustatus" ), out ustatus );
			info.SetInfo( RankText( entry, "uid" ), RankText( entry, "nick" ), RankText( entry, "level" ), RankText( entry, "note" ),
				RankText( entry, "pop" ), RankText( entry, "score" ), RankText( entry, "play" ), RankText( entry, "area" ),
				RankText( entry, "interest" ), RankText( entry, "sex" ), ustatus );
			if ( withPortrait )
			{
				info.portrait = RankText( entry, "portrait" );
			}
			list.Add( info );
		}
	}

	private static string RankText( XmlNode entry, string name )
	{
		// Returns the text of the first node matching name as an XPath, or an empty string when
		// there is none, so the RANK_INFO text fields filled from here are never null.
		XmlNode node = entry.SelectSingleNode( name );
		return ( node == null ) ? string.Empty : node.InnerText;
	}

	/// <summary>Opens the profile of the given user, as OpenProfileBox() opens profileUid's.</summary>
	private void OpenProfileBox( string uid )
	{
		profileUid = uid;
		OpenProfileBox();
	}

	#endregion

	/// <summary>
	/// One ranking entry: text fields plus the ustatus flags. As a struct it is copied on read, so
	/// changing a value taken from a list leaves the list unchanged. portrait is set apart from
	/// SetInfo, only for groups that carry it.
	/// </summary>
	private struct RANK_INFO
	{
		public string uid;
		public string nick;
		public string note;
		public string level;
		public string pop;
		public string score;
		public string play;
		public string area;
		public string interest;
		public string portrait;
		public string sex;
		public int ustatus;

		/// <summary>
		/// level comes before note in the parameters, unlike the field order, so callers must
		/// follow this parameter order.
		/// </summary>
		public void SetInfo( string id, string nick, string level, string note, string pop, string score, string play, string area, string interest, string sex, int ustatus )
		{
			this.uid		= id;
			this.nick		= nick;
			this.note		= note;
			this.level		= level;
			this.pop		= pop;
			this.score		= score;
			this.play		= play;
			this.area		= area;
			this.interest	= interest;
			this.sex		= sex;
			this.ustatus	= ustatus;
		}
	}

}
