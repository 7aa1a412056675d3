/*
 * Runs the my-room scene. Awake and Start look up UI objects by hierarchy path, draw the player's
 * profile and request the present list. Each Update refreshes the notification badges, fires a
 * delayed tab action and, when the top-user panel is dragged past a threshold, pages the board.
 * Presents sit in a fixed 30-slot array: ShowStar turns filled slots into scene icons and
 * DestroyStar animates them away. Server calls go through GlobalData.dataProtocol with Recv/Error
 * callback pairs, and most error handlers resend while the shared m_nNetCounter is below
 * m_nRepeatNetLimit. Recommended users are cached in an encrypted XML file, and board and together
 * lists in memory for 60 seconds.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;

using System; 
using System.IO; 
using System.Xml;
using LitJson;


public partial class NetworkMyroom : MonoBehaviour  
{ 
    private UITexture m_uiMyroomPhoto;
    private UISlicedSprite m_uiMyroomPhotoBack;
    private AsyncOperation m_mainAsync;
    private UITexture m_uiMyPortrait;
    /// <summary>
    /// Set when a match-list or board request starts. While it is true, MatchPlayUserRequest and
    /// MatchPlayBoarderRequest send nothing new, and ClosedMatchBox(true) clears it.
    /// </summary>
    public bool m_bMatchBoxOpened;
    public bool m_bBoardOpened;
    public eScene_Phase m_ePhase;
    private GameObject m_sceneMyroom;
    private GameObject m_uiMyroomTopUser;
    public bool isRoomUsersMessageBox;
    /// <summary>
    /// A single retry counter shared by the star, recommended, interest, match-bj, board and
    /// together error handlers. RequestInterestZzack, RequestMatchBj and CacheLoadReqTogether reset
    /// it to 0, so failures in one request type use up the retries left for another.
    /// </summary>
    private int m_nNetCounter;
    /// <summary>
    /// With a limit of 3, failures seen at counter values 0, 1 and 2 are resent. A failure seen at
    /// counter 3 reports the error instead.
    /// </summary>
    private int m_nRepeatNetLimit = 3;
    private UILabel ui_TxtNotice;
    private UILabel ui_TxtNetMessage;
    public bool isChildLock_UnMyroom;
    /// <summary>
    /// While true, RequestStar sends no request.
    /// </summary>
    private bool m_bNextQueryActivator;
    private GameObject g_objFeverZone;
    private GameObject g_objPresentZone;
    private string m_strSceneName;
    private string m_strTopUserPath = "02.MyroomScene";
    private MatchUser m_scriptMatchUser;
    private GameObject m_uiTopLevel;
    private GameObject m_uiMessageChikldFilter;
    private UILabel ui_TxtNewFriend;
    private UILabel ui_TxtNewLetter;
    private UILabel ui_TxtMessageChikldFilter;
    /// <summary>
    /// Last values seen by Update for the friend count, the letter count and the child-lock value.
    /// Update rebuilds a badge only when the live value differs from the one stored here.
    /// </summary>
    private int m_nValueTextChikdFilter = 0;
    private int m_nValueTextLetter = 0;
    private int m_nValueShopChildLock = 0;
    private UISprite ui_NewLetterSpr;
    private UISprite ui_NewFriendSpr;
    private CategoryLogic categoryLogic;
    public float m_useSecondTouchTime;
    public eSORT_TYPE m_menuTab = eSORT_TYPE.MY_ROOM;
    private NetLoadScript g_networkScript;
    public bool m_bReqRecommendedFlag;
    private string m_strBoardListFile = GlobalData.MYROOM_BOARD_LIST;
    private string m_strNpcListFile = GlobalData.NPC_LIST;
    private PortraitMgr _uiPortraitMgr;
    /// <summary>
    /// Maps a board page number to the raw XML received for that page. MatchPlayBoarderRequest
    /// replays pages from here before it asks the server.
    /// </summary>
    private Dictionary<int, string> m_DicIndexOfUserName = new Dictionary<int, string>();
    /// <summary>
    /// Time of Awake. BtnProcess ignores taps on the ID box during the first second after it.
    /// </summary>
    private float m_befoLoadTime;
    private bool m_bRecommendQuery = true;
    /// <summary>
    /// Pool of 30 present slots. A slot is free when its send_d is null, and m_max_list_item_cnt
    /// has to equal the array length because every full scan uses it as the bound.
    /// </summary>
    private Pesent_ICON[] m_listPresentIcon = new Pesent_ICON[30];
    private int m_max_list_item_cnt = 30;
    public int m_nPresentIconCounter;
    /// <summary>
    /// -1 until m_PresentIcon_Add first clears the pool. After that it is one past the highest slot
    /// filled so far, and FindPresentIcon, ShowStar and DestroyPresentIcons scan only below it.
    /// </summary>
    public int m_nLastPIcon = -1;
    private Pesent_ICON m_presentIconTemp;
    /// <summary>
    /// Count passed to the last recommended request. Error_sendReqRecommended resends with it.
    /// </summary>
    private int m_last_cnt;
    private bool m_bGuideClick;
    private bool m_bCacheInterest;
    private int m_nInterestIndex;
    private int m_nInterestTab;
    public bool m_bMatchBjOpened;
    private bool m_bCacheMatchBj;
    private string m_strMatchBjCache = "_matchbj.xml";
    /// <summary>
    /// boardIndex values at the two ends of the page shown. A previous-page request starts from
    /// m_nBoardPrevIdx with a negative page size, and a next-page request starts from
    /// m_nBoardNextIdx.
    /// </summary>
    private int m_nBoardNextIdx = 0;
    private int m_nBoardPrevIdx = 0;
    /// <summary>
    /// -1 for the previous page, +1 for the next page, 0 for the first page. Error_sendReqBoarder
    /// and SucessReqBoard choose their branch from it.
    /// </summary>
    private int m_nBoardDirection;
    private int m_nMyroomUserPageNo;
    /// <summary>
    /// Last page number once it is known. 999 means not yet found, so Update keeps allowing
    /// next-page drags.
    /// </summary>
    private int m_nTargetUserPage = 999;
    private int m_nBoardPageSize = 20;
    /// <summary>
    /// Once RequestZBoard sets it, Error_sendReqBoarder retries the ZBoard owner's first page
    /// instead of the paged board.
    /// </summary>
    private bool m_bZBoard;
    private string m_strZBoardCache;
    private float m_fZBoardCacheTime;
    /// <summary>
    /// First-page cache with ten slots, keyed by owner modulo 10 (owner 37 uses slot 7). A time of
    /// 0 marks the slot so that the next first-page reply is stored in it.
    /// </summary>
    private string[] m_arrBoardCache = new string[10];
    private float[] m_arrBoardCacheTime = new float[10];
    private string m_strTogetherCache;
    private float m_fTogetherCacheTime;
    private bool m_bCacheTogether;
    public int m_nTogetherCount;
    public bool m_bShowTogetherPopup;
    private string m_strTogetherFile = "_together.dat";
    /// <summary>
    /// Integer written first by Save_Toge, ahead of the six date fields.
    /// </summary>
    private int m_nTogetherFileVersion = 1;

     /// <summary>
     /// Every lookup uses a full hierarchy path. If an object is renamed or moved, Find returns
     /// null and the GetComponent or transform call that follows throws. Only ContainerBase is
     /// checked, and categoryLogic stays null when it is absent.
     /// </summary>
     void Awake()
	{
		m_uiMyroomTopUser = GameObject.Find( m_strTopUserPath);
		
		isRoomUsersMessageBox = false;

		m_uiTopLevel = GameObject.Find( "05.TopLevel(UI_Root)");
		// x and y both take the width value, so the root scales uniformly. Update sets this scale
		// to zero to hide the notice and restores this same value to show it.
		m_uiTopLevel.transform.localScale = new Vector3( GlobalData.DEFALT_RESOLUTION_WIDTH, GlobalData.DEFALT_RESOLUTION_WIDTH, 1);
		
		m_uiMessageChikldFilter = GameObject.Find( "05.TopLevel(UI_Root)/01.Chikld FIlter Message");
		m_uiMessageChikldFilter.transform.localScale = new Vector3( GlobalData.DEFALT_RESOLUTION_WIDTH, GlobalData.DEFALT_RESOLUTION_WIDTH, 1);
		
		ui_NewLetterSpr = GameObject.Find( "05.TopLevel(UI_Root)/07.Bg_LetterNew").GetComponent<UISprite>();
		ui_NewFriendSpr = GameObject.Find( "05.TopLevel(UI_Root)/08.Bg_FriendNew").GetComponent<UISprite>();
		// Both badges start hidden. Update turns one on when its count rises above
		// GlobalData.temp_no.
		ui_NewLetterSpr.enabled = false;
		ui_NewFriendSpr.enabled = false;
		
		ui_TxtNewFriend = GameObject.Find( "05.TopLevel(UI_Root)/04.txt_txt_newFriend").GetComponent<UILabel>();
		ui_TxtNewLetter = GameObject.Find( "05.TopLevel(UI_Root)/10.txt_unRcvLetter").GetComponent<UILabel>();
		ui_TxtMessageChikldFilter = GameObject.Find( "05.TopLevel(UI_Root)/03.Message Chikld Filter").GetComponent<UILabel>();
 
		g_networkScript = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
		
		g_objFeverZone = GameObject.Find( "02.MyroomScene/09.FeverMyroom/12.FeverObjecZone");
		g_objPresentZone = GameObject.Find( "02.MyroomScene/09.FeverMyroom/09.PresentZone");
		
		GameObject tempCLBR= GameObject.Find("ContainerBase");
		if( tempCLBR != null)
			categoryLogic = tempCLBR.GetComponent<CategoryLogic>();
		
		m_befoLoadTime = Time.time;
		
	}
    
    /// <summary>
    /// Start runs after every Awake in the scene, so it can use the fields set there. The order
    /// matters: _uiPortraitMgr has to be assigned before MyProfileInit, because UpdateMyProfile
    /// calls SetPhotoFrameUid on it.
    /// </summary>
    void Start()
    {

        GameObject tMatchObj = GameObject.Find("CamMatchBox");
        m_scriptMatchUser = tMatchObj.GetComponent<MatchUser>();
		
		_uiPortraitMgr = GameObject.Find("PortraitMgr").GetComponent<PortraitMgr>();
	  // UI Portrait Update
		if( GlobalData.portraitTargetID!=0){
			// The span is lastPortraitTime minus the server time, so it is positive only when
			// lastPortraitTime lies ahead. For example, 30 minutes ahead gives TotalMinutes 30,
			// which re-adds the photo frame if that exceeds expiredTime.
			TimeSpan lt= GlobalData.lastPortraitTime - GlobalData.GetServerTime();
			if( lt.TotalMinutes > NpcInfoText.ModifyPortraitNpc.expiredTime){    // Portrait update is expired
				_uiPortraitMgr.AddPhotoFrameUser( GlobalData.myAccountInfo.idPosition, GlobalData.portraitTargetID);
			}else{
				GlobalData.portraitTargetID=0; // Delete last interested portrait
			}
		}
		MyProfileInit();

			ui_TxtNotice = GameObject.Find( "05.TopLevel(UI_Root)/11.txt_Notice").GetComponent<UILabel>();
			ui_TxtNetMessage = GameObject.Find( "05.TopLevel(UI_Root)/12.txt_NetMessage").GetComponent<UILabel>();

        // Asks for the present list as soon as the UI labels are cached.
        RequestStar();

		if( GlobalData.myRoomBoards.Count==0){
			SetReqRecommended();
		}
    }
     
    /// <summary>
    /// Each frame runs three change-detection blocks for notification counters, then a delayed tab
    /// dispatch, then a timed reload of the recommended list, then board paging driven by the drag
    /// position of the top-user panel.
    /// </summary>
    void Update()
    {  
		// New friend request
		if( RequestFriendList.dataCount != m_nValueTextChikdFilter)
		{
			// Storing the value makes this block run once per change. A count going from 0 to 2
			// rebuilds the badge once, then the block stays idle while the count stays 2.
			m_nValueTextChikdFilter = RequestFriendList.dataCount;
			
			ui_TxtNewFriend.transform.localScale = new Vector3(GlobalData.EVENT_MESSAGE_WIDTH, GlobalData.EVENT_MESSAGE_HEIGHT, 0);
			if(m_nValueTextChikdFilter > GlobalData.temp_no)
			{
				// The notice shows: the top-level root is active at its Awake scale and the sprite
				// is on; the else branch hides them.
				m_uiTopLevel.SetActiveRecursively(true);
				GlobalData.FitLabelWidth(GlobalData.temp_yes, m_nValueTextChikdFilter.ToString(), ui_TxtNewFriend);
				
				m_uiTopLevel.transform.localScale = new Vector3( GlobalData.DEFALT_RESOLUTION_WIDTH, GlobalData.DEFALT_RESOLUTION_WIDTH, 1);
				
				ui_NewFriendSpr.enabled = true;
				
			}
			else
			{
				m_uiTopLevel.SetActiveRecursively(false);
				ui_TxtNewFriend.text = string.Empty; 
				
				// Zero scale together with inactivity keeps the notice invisible.
				m_uiTopLevel.transform.localScale = new Vector3(0f, 0f, 0f);
				
				ui_NewFriendSpr.enabled = false;
			}
		}
		
		// unreceived Letters
		
		if( RequestFriendList.dataCount != m_nValueTextLetter)
		{
			// Uses the same counter as the friend block. Both blocks toggle the shared top-level
			// root, so whichever block runs later in a frame sets its final state.
			m_nValueTextLetter = RequestFriendList.dataCount;
			
			ui_TxtNewLetter.transform.localScale = new Vector3(GlobalData.EVENT_MESSAGE_WIDTH, GlobalData.EVENT_MESSAGE_HEIGHT, 0);
			if(m_nValueTextLetter > GlobalData.temp_no)
			{
				m_uiTopLevel.SetActiveRecursively(true);
				GlobalData.FitLabelWidth(GlobalData.temp_yes, m_nValueTextLetter.ToString(), ui_TxtNewLetter);
				
				m_uiTopLevel.transform.localScale = new Vector3( GlobalData.DEFALT_RESOLUTION_WIDTH, GlobalData.DEFALT_RESOLUTION_WIDTH, 1);
				
				ui_NewLetterSpr.enabled = true;
				
			}
			else
			{
				m_uiTopLevel.SetActiveRecursively(false);
				ui_TxtNewLetter.text = string.Empty; 
				
				m_uiTopLevel.transform.localScale = new Vector3(0f, 0f, 0f);
				
				ui_NewLetterSpr.enabled = false;
			}
		}
		
		// Child Lock
		if(RequestFriendList.childLock != m_nValueShopChildLock)
		{
			// Both branches deactivate the filter message and zero its scale. They differ only in
			// the label text: the number when the value is positive, and empty otherwise.
			m_nValueShopChildLock = RequestFriendList.childLock;

			ui_TxtMessageChikldFilter.transform.localScale = new Vector3(GlobalData.EVENT_MESSAGE_WIDTH, GlobalData.EVENT_MESSAGE_HEIGHT, 0);
			if(m_nValueShopChildLock > GlobalData.temp_no)
			{
				m_uiMessageChikldFilter.SetActiveRecursively(false);
				GlobalData.FitLabelWidth(GlobalData.temp_yes, m_nValueShopChildLock.ToString(), ui_TxtMessageChikldFilter);
				
				m_uiMessageChikldFilter.transform.localScale = new Vector3(0f, 0f, 0f);
			}
			else
			{
				m_uiMessageChikldFilter.SetActiveRecursively(false);
				ui_TxtMessageChikldFilter.text = string.Empty;
				
				m_uiMessageChikldFilter.transform.localScale = new Vector3(0f, 0f, 0f);
			}
		}

		// second touch time process
		 if( m_useSecondTouchTime != 0.0f){
            // m_useSecondTouchTime holds an absolute Time.time deadline, and 0 means nothing is
            // pending. A deadline of 12.5 fires on the first frame after Time.time passes 12.5,
            // then is reset to 0 so it fires once.
            if( m_useSecondTouchTime < Time.time){
                switch( m_menuTab){
                case eSORT_TYPE.MY_ROOM:
                    m_scriptMatchUser.MenuTabBtnProc(MatchUser.UM_MatchBox);
                    // The recommended request goes out once: both flags are set after it, and it
                    // cannot repeat until another part of the code clears m_bReqRecommendedFlag
                    // and sets m_bRecommendQuery.
                    if( m_bRecommendQuery && m_bReqRecommendedFlag == false ){
                        MatchUserRequestLast( GlobalData.MAXCNT_MATCHUSER_MYROOM);
                        m_bReqRecommendedFlag = true;
						m_bRecommendQuery = false;
                    }
                break;
                case eSORT_TYPE.MY_BOARD:
                    m_scriptMatchUser.MenuTabBtnProc(MatchUser.UM_MatchBlog);
                break;
                case eSORT_TYPE.DIARY:
                    m_scriptMatchUser.MenuTabBtnProc(MatchUser.UM_MatchLog);
                break;
                default:
                    // Other tabs first try the cached list through MatchPlayUserRequest. They ask
                    // the server only when that returns false, meaning no cache file exists.
                    if( !MatchPlayUserRequest())
                        if( m_bRecommendQuery && m_bReqRecommendedFlag == false ){
                            MatchUserRequestLast( GlobalData.MAXCNT_MATCHUSER_MYROOM);
                            m_bReqRecommendedFlag = true;
							m_bRecommendQuery = false;
                        }
                break;
                }
                m_useSecondTouchTime = 0.0f;
            }
        }
		// 불러온 목록을 사용했을 경우, 수동으로 재로드 하기
		if( GlobalData.PHM.freeEndRealtime != 0.0f)
		if( m_bReqRecommendedFlag == false ){
			// freeEndRealtime is a Time.time deadline. Once it passes with no request in flight,
			// the list is requested through FormatNode if the cache file exists and through
			// EnableWindow if not, and the flag stops a repeat.
			if(Time.time > GlobalData.PHM.freeEndRealtime ){
				string path= GlobalData.userSavePath + m_strBoardListFile;
				
				FileInfo fi = new FileInfo( path);
			 	if(fi.Exists) { 
					MatchUserRequest( GlobalData.MAXCNT_MATCHUSER_MYROOM);
				}else{
					MatchUserRequestLast( GlobalData.MAXCNT_MATCHUSER_MYROOM);
				}
				m_bReqRecommendedFlag= true;
			}
		}
		
		
		// Paging below reads the SpringPosition's enabled state, so without that component the
		// frame ends here.
		if(  m_uiMyroomTopUser.GetComponent<SpringPosition>() == null){
			return;
		}
		MatchUser matchUser= m_scriptMatchUser;
		#region Myroom Board Request
		// Paging happens only on the MATCH_BOARD view, only when the shown list csa has at least
		// MAXCNT_BOARD_USER entries, while the spring is moving and while no page request is
		// pending.
		if( matchUser.csi == eSORT_TYPE.MATCH_BOARD)
		if( matchUser.csa != null){
			if( matchUser.csa.Count >= GlobalData.MAXCNT_BOARD_USER)
			if( m_uiMyroomTopUser.GetComponent<SpringPosition>().enabled){
				if( matchUser.csi == eSORT_TYPE.MY_BOARD);
				else if( isRoomUsersMessageBox == false ){
					Vector3 pos_y= m_uiMyroomTopUser.transform.localPosition; 
					// Dragging below -260 asks for the next page while the page number is under
					// m_nTargetUserPage. For example, at y -300 on page 2 with target 999 it
					// requests page 3. Dragging above 305 asks for the previous page when the page
					// number is above 0, and isRoomUsersMessageBox blocks repeats until it is
					// cleared.
					if( pos_y.y < -260)
					{ // Left
						if( m_nMyroomUserPageNo < m_nTargetUserPage)
						{
							m_uiMyroomTopUser.camera.enabled= true;
							isRoomUsersMessageBox =true;
							m_bMatchBoxOpened = true;
							MatchPlayBoarderRequest(1); // Next page
						}
					}
					else if( m_nMyroomUserPageNo >0){
							if( m_uiMyroomTopUser.transform.localPosition.y > 305){  //Right
							m_uiMyroomTopUser.camera.enabled= true;
							isRoomUsersMessageBox =true;
							m_bMatchBoxOpened = true;
							MatchPlayBoarderRequest(-1); // Preview page
						}
					}
				}
			}
		}
		#endregion
    }

    /// <summary>
    /// 리소스 해제 
    /// </summary>
    public void ReleaseAsset()
    {
        // After this call, m_PresentIcon_Add and ShowStar return early on the null pool.
        // LoadShowStar would then hit a null prefab dictionary, so this belongs only to leaving
        // the scene.
        m_listPresentIcon = null;

        m_DicIndexOfUserName.Clear();
        m_DicIndexOfUserName = null;

        m_DicHomeObjPrefab.Clear();
        m_DicHomeObjPrefab = null;
    }

    /// <summary>
    /// 요청 1
    /// 추천화면
    /// </summary>
    public void RequestStar()
    {
        // Sends the present-list request to resources/goodnode. Failures go to Error_sendReqPack,
        // which resends the same call.
        if( !m_bNextQueryActivator){
            GlobalData.dataProtocol.ShowForm("", 0UL, 20, "resources/goodnode", Recv_sendReqPack, Error_sendReqPack);
        }
    }

    /// <summary>
    /// 별 
    /// </summary>
    private struct Pesent_ICON
    {
        /// <summary>
        /// Sender id. null marks a free slot, and every search and count tests it.
        /// </summary>
        public string send_d;
        public int itemIndex;
        public int icon_no;
        public int icon_param;
        public string sPortrait;
        /// <summary>
        /// null means the slot has no scene object yet, so ShowStar creates one. It then holds the
        /// object's Find path, and DestroyStar sets it to an empty string so the slot is not
        /// recreated.
        /// </summary>
        public string panelID;
        public int childLock;

        /// <summary>
        /// Leaves panelID empty rather than null. m_PresentIcon_Add sets it to null afterwards to
        /// queue the slot for ShowStar.
        /// </summary>
        public void Set(string sSendUser, int idx_code, int item_code, int item_param, string sPortrait,  int ustatus)
        {
            send_d = sSendUser;
            itemIndex = idx_code;
            icon_no = item_code;
            icon_param = item_param;
            this.sPortrait = sPortrait;
            this.panelID = string.Empty;
            this.childLock = ustatus;
        }
    }
    
	/// <summary>
	/// Stores a present in a slot without creating its scene object; ShowStar does that later. If
	/// every slot is filled, the free-slot search finds nothing, nCreatedNum stays 0, and slot 0 is
	/// overwritten.
	/// </summary>
	public void m_PresentIcon_Add( string sSendUser, int idx_code, int item_code, int item_param, string sPortrait, int uStatus)
	{
        int nCreatedNum = 0;

		if( m_listPresentIcon==null) return;

		// The first call after the scene starts empties every slot before anything is added.
		if( m_nLastPIcon < 0)
		{
            for (int i = 0; i < m_max_list_item_cnt; i += 1 )
			{
				m_listPresentIcon[ i].send_d = null;
			}
			  m_nLastPIcon = 0;
		}

		// A gift into an empty pool gets a random slot. Random.Range with int bounds excludes the
		// upper bound, so this yields 0 to 28.
		if( GetPresentIconCount() == 0) 
		{   // 처음 추가 일때 배치 랜덤 결정 
			nCreatedNum = UnityEngine.Random.Range(0, m_max_list_item_cnt-1);
		}
		else
		{   // 비어 있는 공간 찾기 
            for (int i = 0; i < m_max_list_item_cnt; i += 1 )
			{
				if( m_listPresentIcon[ i].send_d == null)
				{
					nCreatedNum = i;
					break;
				}
			}
		}
 
        // 정보 할당 
        m_listPresentIcon[ nCreatedNum].Set( sSendUser, idx_code, item_code, item_param, sPortrait, uStatus);
        m_listPresentIcon[ nCreatedNum].panelID = null;

		// Moves the scan limit to one past the chosen slot. A random pick of 17 into an empty pool
		// makes m_nLastPIcon 18, and later adds fill slots 0, 1, … below it without changing the
		// limit.
		if( m_nLastPIcon <= nCreatedNum)
            m_nLastPIcon = nCreatedNum + 1;
	}


	/// <summary>
	/// Returns the first filled slot below m_nLastPIcon whose itemIndex matches, or -1. DestroyStar
	/// calls it with the number parsed from an icon's object name.
	/// </summary>
	public int FindPresentIcon( int idx)
	{
        for (int i = 0; i < m_nLastPIcon; i += 1 )
        {   // Find->Create
			if( m_listPresentIcon[ i].send_d != null)
			if( m_listPresentIcon[ i].itemIndex == idx)
            {
				return i;
			}
        }

		// Not found!!!
		return -1;
	}

    /// <summary>
    /// Matches on sender first. An icode below HEART also needs the same icon_no, while an icode of
    /// HEART or above matches any icon at HEART or above, and icode 0 matches any icon from that
    /// sender.
    /// </summary>
    public int FindPresentIcon2( string uid, int icode)
    {
        for (int i = 0; i < m_nLastPIcon; i += 1 )
        {   // Find->Create
			if( m_listPresentIcon[ i].send_d == uid)
            {
				if( icode<( int)EPIcon_ITEM_Code.HEART){
					if( m_listPresentIcon[ i].icon_no==icode || icode==0)
					{
						return i;
					}
				}else if( m_listPresentIcon[ i].icon_no>=( int)EPIcon_ITEM_Code.HEART || icode==0){
					return i;
				}
            }
        }

		// Not found!!!
		return -1;
	}

	/// <summary>
	/// Scans all 30 slots rather than stopping at m_nLastPIcon, so it also counts filled slots
	/// beyond the limit.
	/// </summary>
	public int GetPresentIconCount()
    {
        int present_ct = 0;

        for (int i = 0; i < m_max_list_item_cnt; i += 1 )
        {
			if( m_listPresentIcon[ i].send_d != null)
            {
                present_ct += 1;
			}
        }

		return present_ct;
	}

	/// <summary>
	/// A null uid matches free slots, since free slots hold null.
	/// </summary>
	public bool isPresentIconUser( string uid)
	{
		for ( int i=0; i<m_max_list_item_cnt; i+=1)
		{
			if( m_listPresentIcon[ i].send_d == uid)
				return true;
		}
		return false;
	}

    /// <summary>
    /// ALL matches every slot below the limit, and HTxP matches every icon except MOR. Any other
    /// value matches when its number equals icon_no. The slot is freed even when no scene object is
    /// found, but the return value counts only the objects that were found.
    /// </summary>
    public int DestroyPresentIcons(eITEM_Code eItem)
    {
        int destoryCount = 0;
        for (int i = 0; i < m_nLastPIcon; i += 1 )
        {
            if (eItem == eITEM_Code.ALL || (eItem == eITEM_Code.HTxP && m_listPresentIcon[ i].icon_no != ( int)eITEM_Code.MOR) || (int)eItem == m_listPresentIcon[ i].icon_no)
            {
				GameObject obj= GameObject.Find( m_listPresentIcon[ i].panelID);
	            if (obj != null)
				{
	                DestroyStar(obj);
					destoryCount += 1;
	            }
	             // This has to come after DestroyStar, because DestroyStar locates the slot
	             // through FindPresentIcon, which skips slots whose send_d is null.
	             m_listPresentIcon[ i].send_d = null;
            }
        }
		return destoryCount;
    }

    Dictionary<string, GameObject> m_DicHomeObjPrefab = new Dictionary<string, GameObject>();
    /// <summary>
    /// Loads each prefab path once and serves repeats from the dictionary. A path that fails to
    /// load stores null, and later calls return that null too.
    /// </summary>
    GameObject LoadShowStar(string PrefabPath)
    {
        GameObject Obj;
        if (m_DicHomeObjPrefab.TryGetValue(PrefabPath, out Obj))
        {
            return Obj;
        }

       Obj = Resources.Load(PrefabPath) as GameObject;
        m_DicHomeObjPrefab.Add(PrefabPath, Obj);

        return Obj;
    }

	
	/// <summary>
	/// 트윙크 아이템을 생성화는 Method
	/// </summary>
    private void ShowStar()
	{
		int page_width;
		
		// ERROR Checking
		if( m_listPresentIcon == null) return;
		
		// The slot index sets the grid cell. With MAX_ITEM_ICON 10, slot 23 lands in column 3 of
		// row 2.
		page_width = GlobalData.MAX_ITEM_ICON;

		for( int iter = 0; iter < m_nLastPIcon; iter+=1)
		{
			if( m_listPresentIcon[ iter].send_d != null)
			if( m_listPresentIcon[ iter].panelID == null)
			{
				// Making Object
				string type_str;
                bool b_power = GlobalData.isMaintainPowerUser(m_listPresentIcon[iter].childLock, GlobalData.evUserStat1_checkCreatePresentObj);
                int nPureIcon = UnityEngine.Random.Range(0, 100);
                int nGridPos_x = iter % page_width;
                int nGridPos_y = iter / page_width;

				// name create
				type_str = "_RootPresentObj/";
				
				// The parent path is "_RootPresentObj/" plus a random number from 0 to 99. panelID
				// appends "/" and the itemIndex, which is also the instance's name, so
				// GameObject.Find(panelID) later returns this instance. For example, 42 and item 7
				// give "_RootPresentObj/42/7".
				type_str += nPureIcon.ToString();
				m_listPresentIcon[ iter].panelID = type_str + "/" + m_listPresentIcon[ iter].itemIndex.ToString();
				
				// The parent assignment below dereferences g_base, so each numbered child of
				// _RootPresentObj from 0 to 99 has to exist.
				GameObject g_base = GameObject.Find( type_str);

                GameObject objstar;
				if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.IGM)
                    objstar = LoadShowStar("PbPrefab/PIcon_Showitem_IGM") as GameObject;
				else if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.HEART)
                    objstar = LoadShowStar("PbPrefab/PIcon_Showitem_Heart") as GameObject;
				else if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.USE_ONE)
                    objstar = LoadShowStar("PbPrefab/PIcon_Showitem_stamp") as GameObject;
                else if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.LTR)
                    objstar = LoadShowStar("PbPrefab/PIcon_Showitem_MSG") as GameObject;
                else if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.MOR)
                    objstar = LoadShowStar("PbPrefab/PIcon_uPWR") as GameObject;
				else
                    objstar = LoadShowStar("PbPrefab/PIcon_Showitem_Star") as GameObject;
				// Create
                GameObject star_item_one = Instantiate(objstar) as GameObject;
				star_item_one.name = m_listPresentIcon[ iter].itemIndex.ToString();
				star_item_one.transform.parent = g_base.transform;
                // x steps by HORIZON_SPACE per column and shifts by VERTICAL_SPACE per row. y
                // drops by INTERVER_VERTICAL per row with random jitter. z grows by STAR_Z_OFFSET
                // per slot, so every icon gets its own depth.
                star_item_one.transform.localPosition = new Vector3(nGridPos_x * GlobalData.HORIZON_SPACE - GlobalData.HORIZON_OFFSET + nGridPos_y * GlobalData.VERTICAL_SPACE, UnityEngine.Random.Range(-GlobalData.VERTICAL_RANDOM, GlobalData.VERTICAL_RANDOM) - nGridPos_y * GlobalData.INTERVER_VERTICAL, iter * GlobalData.STAR_Z_OFFSET + GlobalData.STAR_Z_OFFSET_CONST);
                star_item_one.transform.parent = g_base.transform;
                star_item_one.transform.localScale = new Vector3(GlobalData.STAR_OBJECT_WIDTH, GlobalData.STAR_OBJECT_HEIGHT, 0);
				
				// Button Description
				UIButtonMessage tempMsg = star_item_one.GetComponent<UIButtonMessage>();
				// Taps go to categoryLogic. Letters open the letter box and all other presents
				// open the profile, so this needs the ContainerBase found in Awake.
				tempMsg.target = categoryLogic.gameObject;
					
				if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.LTR)
				{   // Message Item
					tempMsg.functionName = "OpenLetterBox";
				}
				else
				{   // Use Item
					tempMsg.functionName = "OpenProfileMy";
				}
				
				// Loop Assets
				for( int i= 0; i < star_item_one.transform.GetChildCount(); i+= 1)
				{
					// Setting
					Transform tChild= star_item_one.transform.GetChild( i);

					// Children are identified by name. BACK gets the slot index as its draw depth,
					// Portrait gets the sender's picture, and the two FRONT sprites change only
					// for HEART or MOR icons of senders who pass the isMaintainPowerUser check.
					switch( tChild.name){
					case "BACK":
						UISlicedSprite uiPBG = tChild.GetComponent<UISlicedSprite>();
						uiPBG.depth = iter;
					break;
					case "Portrait":
						Material mt=_uiPortraitMgr.SetPortrait( m_listPresentIcon[iter].send_d, tChild.gameObject, 
							GlobalData.PREFIX_TEX_PORTRAIT+m_listPresentIcon[ iter].sPortrait, true);
					break;
					case "FRONT_Instead1":
						if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.HEART)
						if( b_power)
						{
							UISprite uiPowerBack= tChild.GetComponent<UISprite>();
							uiPowerBack.spriteName = GlobalData.UPWR_BACKIMG;
						}
					break;
					case "FRONT_Instead2":
						if( m_listPresentIcon[ iter].icon_no == ( int)EPIcon_ITEM_Code.MOR)
						if( b_power)
						{
							UISprite uiFramefront= tChild.GetComponent<UISprite>();
							uiFramefront.color = new Color32( 255, 220, 120, 255);
						}
					break;
					}
				}

				m_nPresentIconCounter += 1;
			}
		}
	}

    /// <summary>
    /// Resends the goodnode request while the shared counter is below the limit, then shows the
    /// SEND_STAR_LIST text through NetworkError.
    /// </summary>
    public void Error_sendReqPack()
    {

        if( m_nNetCounter < m_nRepeatNetLimit)
        {
			m_nNetCounter += 1;
            GlobalData.dataProtocol.ShowForm("", 0UL, 20, "resources/goodnode", Recv_sendReqPack, Error_sendReqPack);
        }
        else
        {
            string strDesc = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SEND_STAR_LIST);
            NetworkError(strDesc);
        }
    }

    /// <summary>
    /// The object's name is parsed back into the itemIndex that ShowStar gave it. A non-numeric
    /// name makes int.Parse throw, and an unknown index returns with no effect.
    /// </summary>
    private void DestroyStar(GameObject obj)
    {
		// ERROR Checking
		int iItem= FindPresentIcon(int.Parse(obj.name));
		if( iItem<0) return;
		
		GameObject g_BreakCP;
		// Disappear sound
		AudioClip breakSound = Resources.Load("SoundEffect/pic_disapear_001") as AudioClip;

        // Picks a break particle by icon type. IGM plays the effectAnimation clip instead of the
        // disappear sound.
        int icode = m_listPresentIcon[iItem].icon_no;
        switch (icode)
        {
        case ( int)EPIcon_ITEM_Code.IGM:
            g_BreakCP = Resources.Load("Prefab/Particle/BreakCP_IGamern") as GameObject;
			categoryLogic.m_effectAnimation.Play( "feverGetd");
			break;
        case ( int)EPIcon_ITEM_Code.LTR:
            g_BreakCP = Resources.Load("Prefab/Particle/BreakCP_message") as GameObject;
			//  sound
			audio.PlayOneShot( breakSound);
            break;
        case ( int)EPIcon_ITEM_Code.HEART:
            g_BreakCP = Resources.Load("Prefab/Particle/BreakCP_energy") as GameObject;
			//  sound
			audio.PlayOneShot( breakSound);
            break;
        case ( int)EPIcon_ITEM_Code.USE_ONE:
            g_BreakCP = Resources.Load("Prefab/Particle/BreakCP_stamp") as GameObject;
			//  sound
			audio.PlayOneShot( breakSound);
            break;
        case ( int)EPIcon_ITEM_Code.MOR:
            g_BreakCP = Resources.Load("Prefab/Particle/BreakCP_MorImoticon") as GameObject;
			//  sound
			audio.PlayOneShot( breakSound);
            break;
        default:
            g_BreakCP = Resources.Load("Prefab/Particle/BreakCP_star") as GameObject;
			//  sound
			audio.PlayOneShot( breakSound);
            break;
        }

		// item destroy process
		m_listPresentIcon[ iItem].panelID = string.Empty;
		GameObject g_Show = Instantiate( g_BreakCP) as GameObject;
		g_Show.name = obj.name;
        // The particle becomes a child of the icon, so destroying the icon later removes it too.
        g_Show.transform.parent = obj.transform;
        g_Show.transform.localPosition = new Vector3(GlobalData.STAR_OBJECT_OFFSET_X, GlobalData.STAR_OBJECT_OFFSET_Y, GlobalData.STAR_OBJECT_OFFSET_Z);
        g_Show.transform.localScale = new Vector3(GlobalData.DEALT_OBJECT_WIDTH, GlobalData.DEALT_OBJECT_HEIGHT, GlobalData.DEALT_OBJECT_DEPTH);
		
		ParticleSystem c_PS= null;
		for( int i= 0; i < g_Show.transform.GetChildCount(); i+= 1)
		{
			ParticleSystem c= g_Show.transform.GetChild( i).GetComponent<ParticleSystem>();
			if( c != null){
				// The first particle child found is the one CheckHeartAni watches to decide when
				// the fade ends.
				if( c_PS == null)
					c_PS = c;
				c.transform.localPosition = new Vector3( GlobalData.PARTICLE_FX_WIDTH, GlobalData.PARTICLE_FX_HEIGHT, GlobalData.PARTICLE_FX_DEPTH);
				c.Play();
			}
		}
		
		// star destroy process
		obj.transform.collider.enabled = false;
 
		StartCoroutine( CheckHeartAni( obj, c_PS));
    }

    /// <summary>
    /// Finds the renderers by child name and hides PortraitEx. It then fades once every 0.5 s while
    /// the particle plays and destroys the icon at once afterwards. A 2-second particle gives about
    /// four fade steps, dropping alpha from 1.0 to about 0.7.
    /// </summary>
    IEnumerator CheckHeartAni(GameObject obj, ParticleSystem pt)
    {
        UITexture portrait = null;
        UISprite bgEx  = null;
		UISlicedSprite bg = null;
		UISprite frontEx = null;
		UITexture portraitEx = null;
        int i;
        for (i = 0; i < obj.transform.GetChildCount(); i += 1)
		{
			Transform child= obj.transform.GetChild( i);
			switch( child.name){
			case "Portrait":
				portrait = child.GetComponent<UITexture>();
				break;
			case "FRONT_Instead1":
				bgEx = child.GetComponent<UISprite>();
				break;
			case "BACK":
				bg = child.GetComponent<UISlicedSprite>();
				break;
			case "FRONT_Instead2":
				frontEx = child.GetComponent<UISprite>();
				break;
			case "PortraitEx":
				portraitEx = child.GetComponent<UITexture>();
				break;
			}
		}
		
		if( portraitEx != null)
			portraitEx.enabled = false;
		
		// fade out while the particle plays
		while( pt.isPlaying)
		{
            FadeOutObject(obj, bgEx, bg, portrait, frontEx);
			// fade waiting
			yield return new WaitForSeconds(0.5f);
		}
        
        // Destroy obj
        UnityEngine.Object.DestroyImmediate( obj);
    }
    /// <summary>
    /// Each call subtracts 0.04 from each colour channel and 0.075 from alpha on every renderer
    /// passed in that is not null.
    /// </summary>
    void FadeOutObject(GameObject obj, UISprite uiSpr, UISlicedSprite ui_photoback, UITexture uitex, UISprite uiSpr2) 
    {
		Color tempCLL= new Color( 0.04f, 0.04f, 0.04f, 0.075f);
	
		if( uitex != null)
		{
     		uitex.color = uitex.color - tempCLL;
		}

        if (uiSpr != null)
        {
            uiSpr.color -= tempCLL;
        }
		
        if (ui_photoback != null)
        {
            ui_photoback.color -= tempCLL;
        }
		
        if (uiSpr2 != null)
        {
            uiSpr2.color -= tempCLL;
        }
    }
	
	/// <summary>
    /// Topmenu 버튼 프로세싱 
    /// </summary>
    /// <param name="obj"> 버튼 Object </param>
    private void BtnProcess(GameObject obj)
    {
        switch (obj.name)
        {
        case "01.ID_Box":
            if( Time.time- m_befoLoadTime < 1.0f) break;
		
            isChildLock_UnMyroom = true;
            // Load Profile
			if( categoryLogic)
			{
				categoryLogic.OpenProfileBox( GlobalData.myAccountInfo.idPosition);
			}
            break;
        }
    }

    #region Network Error Proc
    /// <summary>
    /// Hides the loading badge and sets the phase to NET_ERROR even when no ShortTimeMessage object
    /// exists to show the text. The overload below also passes the XML error text.
    /// </summary>
    void NetworkError(string desc)
    { // Destroy loading badge
        g_networkScript.Net_LoadingOFF();
		
        m_ePhase = eScene_Phase.NET_ERROR;

		GameObject g_sceneChanger = GameObject.Find("ShortTimeMessage");
		if( g_sceneChanger != null){
			ShortTimeMessage shortMsg= g_sceneChanger.GetComponent<ShortTimeMessage>();
            shortMsg.OpenNetworkError(desc);

        }
    }
    void NetworkError(string desc, string xmlError)
    { // Destroy loading badge
        g_networkScript.Net_LoadingOFF();

        m_ePhase = eScene_Phase.NET_ERROR;

		GameObject g_sceneChanger = GameObject.Find("ShortTimeMessage");
		if( g_sceneChanger != null){
	 		ShortTimeMessage shortMsg= g_sceneChanger.GetComponent<ShortTimeMessage>();
	    	shortMsg.OpenNetworkError(desc, xmlError);
		}
    }
    #endregion
    #region Title Moving
	public void MoveSceneTitle()
	{
        StartCoroutine( LoadLevelTitle());
	}
	
     /// <summary>
     /// Starts the async load, then the fade, and keeps the operation in m_mainAsync while the
     /// coroutine waits for it.
     /// </summary>
     IEnumerator LoadLevelTitle()
    {
        m_mainAsync = Application.LoadLevelAsync(NxLevelDefinition.SceneName_Title);
        GlobalData.fadeMng(GlobalData.FADE_IN);
        yield return m_mainAsync;
    }
    #endregion

    #region Query Match List

    /// <summary>
    /// 매치리스트 요청 
    /// </summary>
    public bool MatchPlayUserRequest()
    {
		MatchUser matchUser = m_scriptMatchUser;
		bool retBool= true;
        if (m_bMatchBoxOpened == false)
		{
			// Network loading batch
			if( g_networkScript.isLoading == false)
			{
				g_networkScript.Net_LoadingPosition( 42,52);
				g_networkScript.Net_LoadingON_White();
				g_networkScript.SetNetInputOnTime( 8.0f);
			}
				
			categoryLogic.isProfileOpened = false;
			m_bMatchBoxOpened = true;
	
			// Portrait Result Initialize
			PortraitMgr tPortrait= GameObject.Find("PortraitMgr").GetComponent<PortraitMgr>();
			tPortrait.CancelPortrait();
			
			string path= GlobalData.userSavePath + m_strBoardListFile;
			
			FileInfo fi = new FileInfo( path);
		 	if(fi.Exists){ 
				StartCoroutine( RequstMatchUser( path));
				m_bRecommendQuery = true;
			}else{
				m_scriptMatchUser.crn.Clear();
					
				m_scriptMatchUser.FinishMatchUser();
				retBool = false;
			}
		}
		
		m_scriptMatchUser.SetMatchCam_OnAirTime( 4.0f);
		return retBool;
	}
	
	/// <summary>
	/// Both request forms record the count for Error_sendReqRecommended and share the same
	/// callbacks. They differ only in the protocol call used.
	/// </summary>
	public void MatchUserRequestLast( int count)
	{
		m_bGuideClick = false;
		m_last_cnt= count;
		GlobalData.dataProtocol.EnableWindow(GlobalData.myAccountInfo.childFilter, "resources/recommend_user", count, Recv_sendReqRecommended, Error_sendReqRecommended);
	}
 
	public void MatchUserRequest( int count)
	{
		m_bGuideClick = false;
		m_last_cnt = count;
		GlobalData.dataProtocol.FormatNode(GlobalData.myAccountInfo.childFilter, count, Recv_sendReqRecommended, Error_sendReqRecommended);
	}
	
    /// <summary>
    /// 매치리스트 쿼리 과정 
    /// </summary>
    /// <param name="path"> Cache file path </param>
    /// <returns></returns>
    public IEnumerator RequstMatchUser(string path)
    {
        yield return new WaitForSeconds(2.0f);

		string myNodeInfo= SvRode();
		if( myNodeInfo != null)
			ReqRecommended( myNodeInfo);
    }

    /// <summary>
    /// Recommended Register
    /// </summary>
    /// <param name="mu"> NPC Information </param>
    /// <returns></returns>
    public bool SaveMatchUserList(List<MatchUserData> mu)
    {
		int i;
		
		// No report;
		if( mu.Count <= 10)
			return true;
			
		XmlDocument xDoc = new XmlDocument();

		// Root Element
		XmlNode xRoot = xDoc.CreateElement(string.Empty, "Recommended", string.Empty);
		xRoot = xDoc.AppendChild(xRoot);

		// Version
		XmlElement xElement3 = xDoc.CreateElement("version");
		xElement3.InnerText = "6";
		xRoot.AppendChild( xElement3);
		
		// dateline
		XmlElement xlastDate = xDoc.CreateElement("Dateline");
		xlastDate.InnerText = GlobalData.myRoomLastUpdated;
		xRoot.AppendChild( xlastDate);
		
		// User List
		XmlElement xEa1 = xDoc.CreateElement("List");
		xRoot.AppendChild(xEa1);
		  
		int ctr= 0;
        // The counter advances even when an entry is skipped. With MAXCNT_MATCHUSER_MYROOM 20 and
        // 30 entries, entries 29 to 10 are always written, and entries 9 to 0 are written only if
        // they joined less than MATCHUSER_SAVED_TIME hours ago.
        for (i = mu.Count-1; i >= 0; ctr += 1, i -= 1)
        {
			TimeSpan ts= GlobalData.GetServerTime()- mu[i].joinDate;
			if( ctr >= GlobalData.MAXCNT_MATCHUSER_MYROOM){
				if( ts.TotalHours >= GlobalData.MATCHUSER_SAVED_TIME){
					continue;
				}
			}
				
            XmlElement xElement = xDoc.CreateElement("npc");
            xEa1.AppendChild( xElement);
			AddMatchUser_XmlNode( mu[i], xDoc, xElement);
        }

        SvCode( xDoc);

        return true;
    }

	/// <summary>
	/// Appends every entry to the List node of the existing cache and rewrites it, with no pruning.
	/// With no cache it falls back to SaveMatchUserList, so a first list of 10 or fewer entries
	/// writes no file at all.
	/// </summary>
	public bool UpdateMatchUserXml( List<MatchUserData> mu)
    {
		string xml= SvRode();
		if( xml != null)
		{
	        XmlDocument doc = new XmlDocument();
	        doc.LoadXml(xml);
	
	        XmlNode xRoot = doc.SelectSingleNode( "Recommended");
			XmlNode xRoot1 = xRoot.SelectSingleNode("List");
			if( xRoot1.InnerXml!=null){
	            for (int i = 0; i < mu.Count; i += 1)
	            {
	                XmlElement xElement = doc.CreateElement("npc");
	                xRoot1.AppendChild(xElement);
					AddMatchUser_XmlNode( mu[ i], doc, xElement);
	            }
			}
	        SvCode(doc);
        }else{
            SaveMatchUserList(mu);
		}

        return true;
    }
	
	/// <summary>
	/// The key joins the account id to a global constant and keeps the first DESDONK_LEN
	/// characters. String.Remove throws if the joined text is shorter than that, and a cache
	/// written under one account id will not decrypt under another.
	/// </summary>
	private string GetSvDonk()
	{
		// Decode Key
		string strKey= GlobalData.myAccountInfo.idPosition+GlobalData.SEC_DONK;
        return strKey.Remove(GlobalData.DESDONK_LEN);
	}

    /// <summary>
    /// File Save
    /// </summary>
    /// <param name="doc"> Save XML Document </param>
    private void SvCode( XmlDocument doc)
    {
		string path = GlobalData.userSavePath + m_strBoardListFile;

        string XmlString = doc.InnerXml;
        string encStr = CheckJsNoteType.EncryptString(XmlString, GetSvDonk());

        File.WriteAllText(path, encStr);
    }
	
	// cache only File
	private string SvRode()
	{
		string path = GlobalData.userSavePath + m_strBoardListFile;
        
		FileInfo file = new FileInfo( path);
		if( file.Exists){
		string encStr = File.ReadAllText(path);

        string XmlString = CheckJsNoteType.DecryptString(encStr, GetSvDonk());

       	return XmlString; 
		}
		return null;
	}

    /// <summary>
    /// File Load & XmlSet
    /// </summary>
    /// <param name="listMu"> NPC info Storage </param>
    public bool LoadMatchNpc(List<MatchUserData> listMu)
    {
        string fileDirectory = GlobalData.downloadPath + m_strNpcListFile;

  		FileInfo file = new FileInfo( fileDirectory);
		if( file.Exists)
		{
	        string encStr = File.ReadAllText(fileDirectory);

	        ParsingMuList(encStr, listMu);
			return true;
		}else{
			return false;
		}
    }
	
	/// <summary>
	/// These element names and the "yyyy-MM-dd HH:mm:ss" date format are what ParsingMatchUser
	/// reads back, so the two have to change together. refique and msg_tmpoo are written only when
	/// refique is set.
	/// </summary>
	private static void AddMatchUser_XmlNode( MatchUserData mu, XmlDocument xml_File, XmlElement Ea)
	{
		XmlElement xElement = xml_File.CreateElement("strCode");
        xElement.InnerText = mu.strCode;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("name");
        xElement.InnerText = mu.name;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("portrait");
        xElement.InnerText = mu.portrait;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("area");
        xElement.InnerText = mu.area;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("sex");
        xElement.InnerText = mu.sex;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("birthday");
        xElement.InnerText = mu.birthday;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("childfilter");
        xElement.InnerText = mu.childFilter;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("query");
        xElement.InnerText = mu.queryCount;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("childlock");
        xElement.InnerText = mu.childLock;
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("msg_prva");
        xElement.InnerText = mu.momentum.ToString();
        Ea.AppendChild(xElement);

        xElement = xml_File.CreateElement("rJoinD_f");
        xElement.InnerText = mu.joinDate.ToString("yyyy-MM-dd HH:mm:ss");
        Ea.AppendChild(xElement);

		// to-gether parameter
		if(mu.refique != null){
	        xElement = xml_File.CreateElement("refique");
	        xElement.InnerText = mu.refique;
	        Ea.AppendChild(xElement);

	        xElement = xml_File.CreateElement("msg_tmpoo");
	        xElement.InnerText = mu.effTime.ToString("yyyy-MM-dd HH:mm:ss");
	        Ea.AppendChild(xElement);
		}
	}

    /// <summary>
    /// XmlNode Parsing
    /// </summary>
    /// <param name="n"> XmlNode parameter</param>
    /// <returns></returns>
    private MatchUserData ParsingMatchUser(XmlNode n)
    {
        MatchUserData Mu = new MatchUserData();

		XmlNode nn;
        nn = n.SelectSingleNode("strCode");
        Mu.strCode = nn.InnerText;

        nn = n.SelectSingleNode("name");
		if( nn!=null)			Mu.name = nn.InnerText;

		if( Mu.name==null || Mu.name.Length == 0)
			return null;

        nn = n.SelectSingleNode("query");
		if( nn!=null)			Mu.queryCount = nn.InnerText;

        nn = n.SelectSingleNode("sex");
		if( nn!=null)			Mu.sex = nn.InnerText;

        nn = n.SelectSingleNode("birthday");
		if( nn!=null)			Mu.birthday = nn.InnerText;

        nn = n.SelectSingleNode("portrait");
		if( nn!=null)			Mu.portrait = nn.InnerText;

        nn = n.SelectSingleNode("childfilter");
		if( nn!=null)			Mu.childFilter = nn.InnerText;

        nn = n.SelectSingleNode("childlock");
		if( nn!=null)			Mu.childLock = nn.InnerText;

        nn = n.SelectSingleNode("area");
		if( nn!=null)			Mu.area = nn.InnerText;

        if( (nn=n.SelectSingleNode("rJoinD_f"))!=null)
			Mu.joinDate = Convert.ToDateTime( nn.InnerText);
		else
			Mu.joinDate = GlobalData.GetServerTime();

        if( (nn=n.SelectSingleNode("refique"))!=null)
			Mu.refique = nn.InnerText;
		else
			Mu.refique=null;

        if( (nn=n.SelectSingleNode("msg_tmpoo"))!=null) // time
			Mu.effTime = Convert.ToDateTime(nn.InnerText);

        if( (nn=n.SelectSingleNode("msg_prva"))!=null)
			Mu.momentum= int.Parse(nn.InnerText);
		
		return Mu;
    }

    /// <summary>
    /// After one second, it shows a 3-second message. A count of 3 uses the plural text with the
    /// name plus 2 others, a count of 1 uses the single text, and 0 shows nothing.
    /// </summary>
    private IEnumerator MessageNewMatchUser(string uid, string name, string portrait, int count)
    {
        yield return new WaitForSeconds(1.0f);

		GameObject g_sceneChanger = GameObject.Find("ShortTimeMessage");
		if( g_sceneChanger != null && count > 0){
			ShortTimeMessage shortMsg= g_sceneChanger.GetComponent<ShortTimeMessage>();
			if( count > 1)
				shortMsg.SetMessage( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NEW_MATCH_USERS, name, count - 1), 3.0f, uid, GlobalData.PREFIX_TEX_PORTRAIT + portrait);
			else
				shortMsg.SetMessage( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NEW_MATCH_USER, name), 3.0f, uid, GlobalData.PREFIX_TEX_PORTRAIT + portrait);
		}
    }

    #endregion
    #region Query Recommended List
    /// <summary>
    /// The retry is sent through FreeControl with 0 and m_last_cnt, not through the call that
    /// failed, and it shows the retry text while it waits.
    /// </summary>
    private void Error_sendReqRecommended()
    {
        if( m_nNetCounter < m_nRepeatNetLimit)
        {
			m_nNetCounter += 1;
			g_networkScript.Net_LoadingON_White();
			ui_TxtNetMessage.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RETRY_RECOMMEND_LIST);
			GlobalData.dataProtocol.FreeControl(0, m_last_cnt, Recv_sendReqRecommended, Error_sendReqRecommended);
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMMEND_LIST));
        }
    }
    #endregion

    #region Interest List
    /// <summary>
    /// Ignored while m_bReqRecommendedFlag is set. Index 0 becomes 2 when favourite interest is on,
    /// so a miss then sends FormatNode(2). A cached reply is replayed after 0.5 s with
    /// m_bCacheInterest false, while a network reply arrives with it still true.
    /// </summary>
    public void RequestInterestZzack(int index)
    {
		if( m_bReqRecommendedFlag) return;

		if( index == 0){
			if( GlobalData.useFavoriteInterest){
				index = 2;
				m_nInterestTab = 1;
			}else{
				m_nInterestTab = 0;
			}
		}
		m_scriptMatchUser.crv[ index].Clear();
		m_nNetCounter = 0;
		m_bReqRecommendedFlag = true;

		g_networkScript.Net_LoadingPosition( 42,52);
		g_networkScript.Net_LoadingON_White();
		g_networkScript.SetNetInputOnTime( 8.0f);

		m_bCacheInterest = true;
		m_nInterestIndex = index;
		string xmlData = MessageNetworkManager.SvRode( index);
		if( xmlData == null)
			ReuestInterestZzak();
		else
			StartCoroutine( CoProc_CacheFriendInterest( xmlData));
    }

    /// <summary>
    /// Indexes 0, 1 and 2 each map to a request. Any other index sends nothing, and the loading
    /// badge turned on by the caller stays shown.
    /// </summary>
    private void ReuestInterestZzak()
    {
		switch( m_nInterestIndex){
		case 0:
			GlobalData.dataProtocol.ToggleDialog(20, Recv_sendReqInterestZzack, Error_sendReqInterestZzack);
			break;
		case 1:
			GlobalData.dataProtocol.FormatNode(1, Recv_sendReqInterestZzack, Error_sendReqInterestZzack);
			break;
		case 2:
			GlobalData.dataProtocol.FormatNode(2, Recv_sendReqInterestZzack, Error_sendReqInterestZzack);
			break;
		}
    }

    private IEnumerator CoProc_CacheFriendInterest(string xmlData)
    {
        yield return new WaitForSeconds(0.5f);

		m_bCacheInterest = false;
		Recv_sendReqInterestZzack( xmlData);
    }

    private void Error_sendReqInterestZzack()
    {
        if( m_nNetCounter < m_nRepeatNetLimit)
        {
			m_nNetCounter += 1;
			g_networkScript.Net_LoadingON_White();
			ReuestInterestZzak();
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INTEREST_LIST));
        }
    }

    public void RequestFavoriteList()
    {
		GlobalData.dataProtocol.FormatNode(0, Recv_sendReqFavoriteList, Error_sendReqFavoriteList);
    }

    /// <summary>
    /// This error path has no retry. It only runs the global network check.
    /// </summary>
    private void Error_sendReqFavoriteList()
    {
		GlobalData.CheckNetworkState();
    }
    #endregion

    #region Match Bj
    /// <summary>
    /// Follows the same pattern as RequestInterestZzack: it is ignored while a request is in
    /// flight, a cache hit is replayed after 0.5 s with m_bCacheMatchBj false, and a miss goes to
    /// the server.
    /// </summary>
    public void RequestMatchBj()
    {
		if( m_bReqRecommendedFlag) return;

		m_scriptMatchUser.cro.Clear();
		m_nNetCounter = 0;
		m_bReqRecommendedFlag = true;

		g_networkScript.Net_LoadingPosition( 42,52);
		g_networkScript.Net_LoadingON_White();
		g_networkScript.SetNetInputOnTime( 8.0f);

		m_bCacheMatchBj = true;
		string xmlData = MessageNetworkManager.SvRode( m_strMatchBjCache, 1.0);
		if( xmlData == null)
			ReuestMatchBj();
		else
			StartCoroutine( CoProc_CacheMatchBj( xmlData));
    }

    private void ReuestMatchBj()
    {
		GlobalData.dataProtocol.ExtractAssistant(Recv_sendReqMatchBj, Error_sendReqMatchBj);
    }

    private IEnumerator CoProc_CacheMatchBj(string xmlData)
    {
        yield return new WaitForSeconds(0.5f);

		m_bCacheMatchBj = false;
		Recv_sendReqMatchBj( xmlData);
    }

    private void Error_sendReqMatchBj()
    {
        if( m_nNetCounter < m_nRepeatNetLimit)
        {
			m_nNetCounter += 1;
			g_networkScript.Net_LoadingON_White();
			ReuestMatchBj();
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MATCH_BJ_LIST));
        }
    }
    #endregion

    #region Board
    /// <summary>
    /// When the box is already open, nothing is sent and no cache is replayed; only the camera time
    /// is extended. Otherwise it clears the fever zone and pending portraits, records the
    /// direction, and takes the page from a cache or from the server.
    /// </summary>
    public void MatchPlayBoarderRequest(int reqDirection)
    {
		string cacheXml = null;
		if( m_bMatchBoxOpened == false)
		{
			// Network loading batch
			if( g_networkScript.isLoading == false)
			{
				g_networkScript.Net_LoadingPosition( 42,52);
				g_networkScript.Net_LoadingON_White();
				g_networkScript.SetNetInputOnTime( 8.0f);
			}
			MatchUser matchUser = m_scriptMatchUser;
			categoryLogic.isProfileOpened = false;
			m_bMatchBoxOpened = true;
			m_scriptMatchUser.lockID.camera.enabled = true;

			for( int i = 0; i < g_objFeverZone.transform.GetChildCount(); i += 1)
			{
				GameObject child = g_objFeverZone.transform.GetChild( i).gameObject;
				if( child.active)
					child.SetActiveRecursively( false);
			}

			// Portrait Result Initialize
			PortraitMgr tPortrait= GameObject.Find("PortraitMgr").GetComponent<PortraitMgr>();
			tPortrait.CancelPortrait();

			m_nBoardDirection = reqDirection;
			if( reqDirection < 0)
			{   // Preview page
				// A previous or next page is replayed from the page dictionary when present.
				// Otherwise it is fetched from the matching cursor, with a negative size for the
				// previous page.
				if( !m_DicIndexOfUserName.TryGetValue( m_nMyroomUserPageNo - 1, out cacheXml))
					GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", m_nBoardPrevIdx, -m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
			}
			else if( reqDirection > 0)
			{   // Next page
				if( !m_DicIndexOfUserName.TryGetValue( m_nMyroomUserPageNo + 1, out cacheXml))
					GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", m_nBoardNextIdx, m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
			}
			else
			{   // First page
				// The first page is fetched again only when its slot holds no page, is older than
				// 60 s or is marked 0.
				int slot = m_scriptMatchUser.m_nBoardOwner % m_arrBoardCache.Length;
				// Owner 37 uses slot 7. A copy stored 30 s ago is replayed; one from 61 s ago is
				// fetched again, and its time becomes 0 so that SucessReqBoard stores the fresh
				// reply.
				if( m_arrBoardCache[ slot] == null || m_arrBoardCacheTime[ slot] < Time.time - 60.0f)
				{
					GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", 0, m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
					m_nMyroomUserPageNo = 0;
					m_nTargetUserPage = 999;
					m_arrBoardCacheTime[ slot] = 0.0f;
				}
				else
				{
					cacheXml = m_arrBoardCache[ slot];
				}
			}
		}
		m_scriptMatchUser.SetMatchCam_OnAirTime( 4.0f);
		// The replay waits 0.5 s in RequstBoaderCache, then goes through the same receive callback
		// as a server reply.
		if( cacheXml != null)
			StartCoroutine( RequstBoaderCache( cacheXml));
    }

    public IEnumerator RequstBoaderCache(string cacheXml)
    {
        yield return new WaitForSeconds(0.5f);

		Recv_sendReqBoarder( cacheXml);
    }

    /// <summary>
    /// Unlike the paged board, this does not check m_bMatchBoxOpened. It replays m_strZBoardCache
    /// when it is under 60 s old, otherwise it fetches 20 entries from the ZBoard owner.
    /// </summary>
    public void RequestZBoard()
    {
		if( g_networkScript.isLoading == false)
		{
			g_networkScript.Net_LoadingPosition( 42,52);
			g_networkScript.Net_LoadingON_White();
			g_networkScript.SetNetInputOnTime( 8.0f);
		}
		categoryLogic.isProfileOpened = false;
		m_bMatchBoxOpened = true;
		m_scriptMatchUser.lockID.camera.enabled = true;
		m_bZBoard = true;

		if( m_strZBoardCache != null)
		if( m_fZBoardCacheTime > Time.time - 60.0f)
		{
			StartCoroutine( RequstBoaderCache( m_strZBoardCache));
			return;
		}
		m_fZBoardCacheTime = 0.0f;
		GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", 0, 20, "board", m_scriptMatchUser.m_nZBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
    }

    /// <summary>
    /// true closes the board box and false closes the blog. Both paths finish the blog view.
    /// </summary>
    private void ClosedMatchBox(bool bBoard)
    {
		if( bBoard)
			m_bMatchBoxOpened = false;
		else
			m_scriptMatchUser.isMatchBlogOpened = false;
		m_scriptMatchUser.FinishMatchBlog();
    }

    /// <summary>
    /// The resend is rebuilt from m_bZBoard and m_nBoardDirection, so it repeats the request that
    /// failed with the same cursor and size.
    /// </summary>
    private void Error_sendReqBoarder()
    {
        if( m_nNetCounter < m_nRepeatNetLimit)
        {
			m_nNetCounter += 1;
			g_networkScript.Net_LoadingON_White();
			if( m_bZBoard)
				GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", 0, 20, "board", m_scriptMatchUser.m_nZBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
			else if( m_nBoardDirection < 0)
				GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", m_nBoardPrevIdx, -m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
			else if( m_nBoardDirection > 0)
				GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", m_nBoardNextIdx, m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
			else
				GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", 0, m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BOARD_LIST));
        }
    }

    /// <summary>
    /// A short reply from a backward fetch means the start of the list was passed. The first page
    /// is then requested again, the page number is reset, the list is dropped and the method
    /// returns, leaving the display to the next reply.
    /// </summary>
    private void SucessReqBoard(List<MatchUserData> listMu, string xmlData)
    {
		MatchUser matchUser = m_scriptMatchUser;
		int i;
		if( m_nBoardDirection < 0)
		{
			if( listMu.Count < m_nBoardPageSize)
			{   // Not enough for a page: reload the first page
				m_nBoardDirection = 0;
				matchUser.cqh = m_nMyroomUserPageNo = 0;
				GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", 0, m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
				listMu.Clear();
				matchUser.cqi = m_nTargetUserPage = 999;
				return;
			}
			// Backward replies are created in reverse order. The cursors are then taken from the
			// list's two ends and the page number goes down by one.
			for( i = listMu.Count - 1; i >= 0; i -= 1)
				matchUser.CreateMatchBlog( listMu[ i], i);
			m_nBoardPrevIdx = int.Parse( listMu[ listMu.Count - 1].boardIndex);
			m_nBoardNextIdx = int.Parse( listMu[ 0].boardIndex);
			m_nMyroomUserPageNo -= 1;
		}
		else
		{
			int slot = m_scriptMatchUser.m_nBoardOwner % m_arrBoardCache.Length;
			// Only a first-page reply whose slot was marked with time 0 is stored in the owner
			// cache.
			if( m_nBoardDirection == 0)
			if( m_arrBoardCacheTime[ slot] == 0.0f)
			{
				m_arrBoardCache[ slot] = xmlData;
				m_arrBoardCacheTime[ slot] = Time.time;
			}

			// A short next page marks the last page. Starting on page 3, a reply of 7 items sets
			// the target to 4 and the page to 5, then refetches 20 items backward. That reply
			// lowers the page to 4, so 4 < 4 stops further next drags.
			if( listMu.Count < m_nBoardPageSize && m_nBoardDirection > 0)
			{   // Last page: fill it backwards from the last item
				m_nBoardDirection = -1;
				matchUser.cqi = m_nTargetUserPage = m_nMyroomUserPageNo + 1;
				m_nMyroomUserPageNo += 2;
				matchUser.cqh = m_nMyroomUserPageNo;
				GlobalData.dataProtocol.ExtractAssistant("resources/myroom_board", int.Parse( listMu[ listMu.Count - 1].boardIndex), -m_nBoardPageSize, "board", m_scriptMatchUser.m_nBoardOwner, Recv_sendReqBoarder, Error_sendReqBoarder);
				listMu.Clear();
				return;
			}

			if( listMu.Count > 0)
			{
				for( i = 0; i < listMu.Count; i += 1)
					matchUser.CreateMatchBlog( listMu[ i], i);
				m_nBoardPrevIdx = int.Parse( listMu[ 0].boardIndex);
				m_nBoardNextIdx = int.Parse( listMu[ listMu.Count - 1].boardIndex);
			}

			// A next page advances the page number, and a first page resets it to 0 with an
			// unknown last page.
			if( m_nBoardDirection > 0)
			{
				m_nMyroomUserPageNo += 1;
			}
			else
			{
				m_nMyroomUserPageNo = 0;
				m_nTargetUserPage = 999;
			}
		}

		// cqh still holds the previous page number here, so the comparison tells DispBoardPage
		// whether the page changed.
		bool bPageChanged;
		if( matchUser.cqh != m_nMyroomUserPageNo)
			bPageChanged = true;
		else
			bPageChanged = false;
		matchUser.cqh = m_nMyroomUserPageNo;
		matchUser.csa = listMu;
		matchUser.DispBoardPage( bPageChanged);
		matchUser.FinishMatchBlog();

		// Page cache
		string oldXml;
		// A new first page that differs from the cached page 0 clears the whole dictionary,
		// because later pages may have shifted. Stored pages are otherwise never replaced.
		if( m_nMyroomUserPageNo == 0)
		if( m_DicIndexOfUserName.TryGetValue( m_nMyroomUserPageNo, out oldXml))
		if( xmlData != oldXml)
			m_DicIndexOfUserName.Clear();
		if( !m_DicIndexOfUserName.ContainsKey( m_nMyroomUserPageNo))
			m_DicIndexOfUserName.Add( m_nMyroomUserPageNo, xmlData);
    }
    #endregion

    #region Together
    /// <summary>
    /// Always returns true. A list under 60 s old is replayed after 0.5 s, otherwise 20 entries are
    /// requested with m_bCacheTogether set.
    /// </summary>
    public bool RequestUserTogether()
    {
		if( g_networkScript.isLoading == false)
		{
			g_networkScript.Net_LoadingPosition( 42,52);
			g_networkScript.Net_LoadingON_White();
			g_networkScript.SetNetInputOnTime( 8.0f);
		}
		categoryLogic.isProfileOpened = false;
		m_bMatchBoxOpened = true;
		m_scriptMatchUser.lockID.camera.enabled = true;
		m_bCacheTogether = true;

		if( m_strTogetherCache != null)
		if( m_fTogetherCacheTime > Time.time - 60.0f)
		{
			StartCoroutine( RequstTogeCache( m_strTogetherCache));
			return true;
		}
		m_fTogetherCacheTime = 0.0f;
		GlobalData.dataProtocol.FindPartition(20, Recv_sendReqScoreTogether, Error_sendReqScoreTogether);
		return true;
    }

    public IEnumerator RequstTogeCache(string cacheXml)
    {
        yield return new WaitForSeconds(0.5f);

		Recv_sendReqScoreTogether( cacheXml);
    }

    /// <summary>
    /// Forces a network load: it resets the retry counter, expires the timestamp and marks the
    /// reply as not cached.
    /// </summary>
    public void CacheLoadReqTogether()
    {
		m_nNetCounter = 0;
		m_fTogetherCacheTime = 0.0f;
		m_bCacheTogether = false;
		GlobalData.dataProtocol.FindPartition(20, Recv_sendReqScoreTogether, Error_sendReqScoreTogether);
    }

    /// <summary>
    /// Returns early if the list is empty, or if the saved check is newer than togetherCheckHours.
    /// With no saved check, the window starts togetherCheckHours ago. Passing the early returns
    /// always saves the current time, even when no one new is found.
    /// </summary>
    private void CacheLoadTogetherFinish()
    {
		if( m_scriptMatchUser.crw.Count <= 0)
			return;

		DateTime lastCheck;
		TimeSpan ts;
		if( !Load_Toge( out lastCheck))
		{
			lastCheck = GlobalData.GetServerTime().AddHours( -(double)GlobalData.togetherCheckHours);
		}
		else
		{
			ts = GlobalData.GetServerTime() - lastCheck;
			if( ts.TotalHours < GlobalData.togetherCheckHours)
				return;
		}

		int count = 0;
		MatchUserData target = null;
		// Counts users who joined at or after lastCheck. If 3 joined within the window and the
		// second has a childLock, the target is that user and the count is 3. With no childLock
		// anywhere, the target falls back to the list's first entry.
		for( int i = 0; i < m_scriptMatchUser.crw.Count; i += 1)
		{
			TimeSpan tsJoin = m_scriptMatchUser.crw[ i].joinDate - lastCheck;
			if( tsJoin.TotalMinutes >= 0)
			{
				if( target == null)
				if( m_scriptMatchUser.crw[ i].childLock != null)
				if( m_scriptMatchUser.crw[ i].childLock.Length > 0)
					target = m_scriptMatchUser.crw[ i];
				count += 1;
			}
		}

		if( count > 0 && target == null)
			target = m_scriptMatchUser.crw[ 0];

		if( target != null)
		{
			// The popup shows once, then the flag is cleared. Without the flag, the count and
			// target are stored on categoryLogic instead.
			if( m_bShowTogetherPopup)
			{
				categoryLogic.OpenTogePopup( target.strCode, target.name, target.childLock, count);
				m_bShowTogetherPopup = false;
			}
			else
			{
				m_nTogetherCount = count;
				categoryLogic.m_lastMatchUser = target;
			}
		}
		Save_Toge( GlobalData.GetServerTime());
    }

    /// <summary>
    /// Writes seven Int32 values (version, year, month, day, hour, minute, second), 28 bytes in
    /// all, replacing any previous file. Load_Toge has to read them in this order.
    /// </summary>
    private void Save_Toge(DateTime dateTime)
    {
		string path = GlobalData.userSavePath + m_strTogetherFile;
		FileStream fs = new FileStream( path, FileMode.Create, FileAccess.Write);
		BinaryWriter bw = new BinaryWriter( fs);
		bw.Write( m_nTogetherFileVersion);
		bw.Write( dateTime.Year);
		bw.Write( dateTime.Month);
		bw.Write( dateTime.Day);
		bw.Write( dateTime.Hour);
		bw.Write( dateTime.Minute);
		bw.Write( dateTime.Second);
		bw.Close();
		fs.Close();
    }

    private void Error_sendReqScoreTogether()
    {
        if( m_nNetCounter < m_nRepeatNetLimit)
        {
			m_nNetCounter += 1;
			GlobalData.dataProtocol.FindPartition(20, Recv_sendReqScoreTogether, Error_sendReqScoreTogether);
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TOGETHER_LIST));
        }
    }
    #endregion

    /// <summary>
    /// Builds a fixed guide entry. A childFilter of "1" picks the first code with area "2",
    /// anything else picks the second with area "1". queryCount carries the localized guide
    /// message.
    /// </summary>
    private MatchUserData GetGuideNpc()
    {
		MatchUserData npc = new MatchUserData();
		if( GlobalData.myAccountInfo.childFilter == "1")
		{
			npc.strCode = "GUIDE_NPC_01";
			npc.name = "Guide";
			npc.childLock = "guide_npc_01";
			npc.area = "2";
		}
		else
		{
			npc.strCode = "GUIDE_NPC_02";
			npc.name = "Guide";
			npc.childLock = "guide_npc_02";
			npc.area = "1";
		}
		npc.portrait = "guide";
		npc.sex = "0";
		npc.childFilter = "0";
		npc.birthday = "20000101";
		npc.boardIndex = "0";
		npc.joinDate = GlobalData.GetServerTime();
		npc.boardMessage = string.Empty;
		npc.boardMessage = string.Empty;
		npc.boardImage = null;
		npc.queryCount = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.GUIDE_NPC_MESSAGE);
		return npc;
    }

    #region My Profile
    private void MyProfileInit()
    {
		UpdateMyProfile();
    }

    /// <summary>
    /// Each call creates a new material. It shows the first account texture if any, otherwise the
    /// default portrait, and an empty nickname is shown as "ID:" plus the account id.
    /// </summary>
    public void UpdateMyProfile()
    {
		m_uiMyPortrait = GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/01.Portrait").GetComponent<UITexture>();
		m_uiMyPortrait.material = new Material( Shader.Find( "Unlit/Transparent Colored"));
		if( GlobalData.myAccountInfo.textureList.Count > 0)
			m_uiMyPortrait.material.mainTexture = GlobalData.myAccountInfo.textureList[ 0];
		else
			m_uiMyPortrait.material.mainTexture = Resources.Load( "Texture/defaultPortrait", typeof(Texture)) as Texture;
		_uiPortraitMgr.SetPhotoFrameUid( GlobalData.myAccountInfo.idPosition, m_uiMyPortrait.gameObject);

		UILabel txtName = GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/02.txt_Name").GetComponent<UILabel>();
		UILabel txtArea = GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/03.txt_Area").GetComponent<UILabel>();
		UILabel txtLevel = GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/04.txt_Level").GetComponent<UILabel>();
		UILabel txtRank = GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/05.txt_Rank").GetComponent<UILabel>();
		UILabel txtExp = GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/06.txt_Exp").GetComponent<UILabel>();
		GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/07.txt_Title").GetComponent<UILabel>();
		GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/08.spr_Grade").GetComponent<UISprite>();
		GameObject.Find( "05.TopLevel(UI_Root)/02.MyProfile/09.spr_Badge").GetComponent<UISprite>();

		if( GlobalData.myAccountInfo.nickname == string.Empty)
			GlobalData.FitLabelWidth( GlobalData.temp_yes, "ID:" + GlobalData.myAccountInfo.idPosition, txtName);
		else
			GlobalData.FitLabelWidth( GlobalData.temp_yes, GlobalData.myAccountInfo.nickname, txtName);

		txtArea.text = AreaParsing( GlobalData.myAccountInfo.area.ToString());
		txtLevel.text = GlobalData.myAccountInfo.level.ToString();
		txtArea.text = AreaParsing( GlobalData.myAccountInfo.area.ToString());
		int nRank;
		txtExp.text = GlobalData.PHM.GetLevelProgressText( GlobalData.myAccountInfo.exp, txtRank, out nRank);
    }

    /// <summary>
    /// Reads the first two characters as a number: 11 to 27 map to AREA_01 to AREA_17 and 99 gives
    /// "Other". For example, "1502" gives 15, so 15 − 11 = 4 picks AREA_05. Shorter strings return
    /// empty, and non-digit characters make int.Parse throw.
    /// </summary>
    private string AreaParsing(string strArea)
    {
		if( strArea.Length < 2)
			return string.Empty;

		char[] areaCode = strArea.ToCharArray( 0, 2);
		string strCode = new string( areaCode);
		int nAreaCode = int.Parse( strCode);
		switch( nAreaCode - 11)
		{
		case 0:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_01);
		case 1:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_02);
		case 2:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_03);
		case 3:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_04);
		case 4:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_05);
		case 5:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_06);
		case 6:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_07);
		case 7:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_08);
		case 8:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_09);
		case 9:		return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_10);
		case 10:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_11);
		case 11:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_12);
		case 12:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_13);
		case 13:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_14);
		case 14:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_15);
		case 15:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_16);
		case 16:	return GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.AREA_17);
		}
		if( nAreaCode == 99)
			return "Other";
		return string.Empty;
    }
    #endregion

    #region Scene Moving
    private IEnumerator LoadLevelInputProfile()
    {
        m_mainAsync = Application.LoadLevelAsync("InputProfile");
        GlobalData.fadeMng(GlobalData.FADE_IN);
        yield return m_mainAsync;
    }

    public void GoToMessenger()
    {
		g_networkScript.Net_LoadingONText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.LOADING_MESSENGER));
		StartCoroutine( LoadLevelMessenger());
    }

    /// <summary>
    /// Polls every 0.5 s until the tutorial reports it has been released, then starts the messenger
    /// scene load and the fade. The rank loader below works the same way.
    /// </summary>
    private IEnumerator LoadLevelMessenger()
    {
		// wait for the tutorial to be released
		if( categoryLogic.m_holidayHeart != null)
		{
			while( !categoryLogic.m_holidayHeart.GetComponent<Tutorial>().isRelease())
				yield return new WaitForSeconds(0.5f);
		}
        m_mainAsync = Application.LoadLevelAsync("m03.MessengerScene");
        GlobalData.fadeMng(GlobalData.FADE_IN);
        yield return m_mainAsync;
    }

    public void GoToRank()
    {
		g_networkScript.Net_LoadingONText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.LOADING_RANK));
		StartCoroutine( LoadLevelRank());
    }

    private IEnumerator LoadLevelRank()
    {
		// wait for the tutorial to be released
		if( categoryLogic.m_holidayHeart != null)
		{
			while( !categoryLogic.m_holidayHeart.GetComponent<Tutorial>().isRelease())
				yield return new WaitForSeconds(0.5f);
		}
        m_mainAsync = Application.LoadLevelAsync("m04.RankScene");
        GlobalData.fadeMng(GlobalData.FADE_IN);
        yield return m_mainAsync;
    }

    public void GoToSelectMusic()
    {
		g_networkScript.Net_LoadingON();
		StartCoroutine( LoadLevelSelectMusic());
    }

    private IEnumerator LoadLevelSelectMusic()
    {
        m_mainAsync = Application.LoadLevelAsync("SelectMusic");
        GlobalData.fadeMng(GlobalData.FADE_IN);
        yield return m_mainAsync;
    }
    #endregion

    /// <summary>
    /// DestroyPresentIcons uses these values. ALL and HTxP act as filters, and every other value is
    /// compared numerically with a slot's icon_no.
    /// </summary>
    public enum eITEM_Code
    {
        ALL = 0,
        HTxP = 1,
        MOR = 2,
        IGM = 1000,
        HEART = 1001,
        USE_ONE = 1100,
        LTR = 4000,
        GMR = 1800,
        PWR = 6000,
        EVENT = 8000,
    }

    public enum eScene_Phase
    {
        NONE = 0,
        LOADING = 1,
        READY = 2,
        NET_ERROR = 3,
    }
}
