/*
 * Drives the lobby's paged room list. Awake lays out the ClubRoom tiles in a two-column grid.
 * While the player is in no room, Update re-requests the list at intervals and turns vertical
 * drags of the scroll panel into previous or next page requests. SvLock is set when a list request
 * is sent and cleared on error, and each list request method returns early while it is set. Room
 * members are parsed from separator-joined strings and resolved through the AccountBook cache, the
 * local account, a global search or finally a server query, and their avatars are loaded through
 * ClubPlay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using LitJson;

public partial class ClubList : MonoBehaviour {
	private string[] BUTTON_LABEL = {"CREATE","REFRESH","RANDOM"};
	private NetLoadScript SvNetLoad;
	private ClubPlay SvClubPlay;
	private Transform SvRoomBase;
	private ClubRoom[] SvRoomList;
	public int SvButtonIndex = -1;
	public Transform SvScrollPanel;
	/// <summary>
	/// Time.time at which Update next refreshes the list; float.MaxValue switches the periodic
	/// refresh off.
	/// </summary>
	private float SvView;
	private BottomMenu SvBottomMenu;
	/// <summary>
	/// True while a room-list request is outstanding; UpdateList, RefreshList and RefreshListPage
	/// do nothing while it is set, and UpdatePageViewer hides both arrows.
	/// </summary>
	private bool SvLock;
	public UILabel SvPrevArrow;
	public UILabel SvNextArrow;
	/// <summary>
	/// Resting position of the scroll panel; page drags are measured from its y, and
	/// SetScrollDefault snaps the panel back here.
	/// </summary>
	private Vector3 SvBasePos = new Vector3(-300f, 0f, 0f);
	private float[] SvPageOrigin = new float[2]{270f, -270f};
	private float[] SvPageLimit = new float[2]{-170f, -160f};
	private float SvNextTime;
	/// <summary>
	/// SvCurPage is the page on screen, while SvDataCnt is the page requested; SetScrollDefault
	/// copies SvDataCnt into SvCurPage.
	/// </summary>
	private int SvCurPage;
	private int SvDataCnt;
	private int SvTotalPage = 1;
	private UIScrollBar SvScrollBar;
	/// <summary>
	/// Rooms per page: UpdateList asks for this many rooms starting at page * listout_seq, so page
	/// 2 starts at room 12.
	/// </summary>
	private int listout_seq = 6;
	public bool SvQuick;
	/// <summary>
	/// RefreshList sets this to listout_seq times the number of occupied tiles; the other request
	/// paths reset it to zero.
	/// </summary>
	private int SvNextCnt;
	/// <summary>
	/// Account cache keyed by user id, filled by SetClubPerson and Recv_sendReqUserData so a member
	/// found once is not looked up again.
	/// </summary>
	public Dictionary<string, UserAccountData> AccountBook = new Dictionary<string, UserAccountData>();
	// 페이지 이동 화살표 처리
	private void UpdatePageViewer(){
		if(SvLock){
			SvPrevArrow.alpha = 0f;
			SvNextArrow.alpha = 0f;
			return;
		}
		float offset = (SvScrollPanel.localPosition.y - SvBasePos.y) * 0.01f;
		float alpha = offset - 1f;
		if(alpha > 1f){
			SvDataCnt = SvCurPage - 1;
			if(SvDataCnt < 0){
				SvDataCnt = SvTotalPage - 1;
			}
			UpdateList(SvDataCnt);
		}
		if(alpha < 0f){
			alpha = 0f;
		}else if(alpha > 1f){
			alpha = 1f;
		}
		SvPrevArrow.alpha = alpha;
		alpha = -offset - 1f;
		if(alpha > 1f){
			SvDataCnt = SvCurPage + 1;
			UpdateList(SvDataCnt);
		}
		if(alpha < 0f){
			alpha = 0f;
		}else if(alpha > 1f){
			alpha = 1f;
		}
		SvNextArrow.alpha = alpha;
	}
	// 스크롤 위치 초기화
	private void SetScrollDefault(){
		UISpringKiller spring = SvScrollPanel.GetComponent<UISpringKiller>();
		spring.KillSpring(SvBasePos);
		spring.SetDragScale(new Vector2(0f, 1f));
		SvCurPage = SvDataCnt;
		float barSize = 1f / SvTotalPage;
		float range = SvTotalPage - 1;
		if(range < 1f){
			range = 1f;
		}
		float value = SvCurPage / range;
		if(value > 0f){
			value += barSize * value;
		}
		SvScrollBar.scrollValue = value;
		SvScrollBar.barSize = barSize;
	}
	// Use this for initialization
	void Awake () {
		SvRoomBase = transform.FindChild("Rooms");
		SvRoomList = SvRoomBase.GetComponentsInChildren<ClubRoom>();
		// Tiles alternate between x -400 and 400 and drop 200 after each right-hand tile, giving
		// rows at y 200, 0, -200 and so on.
		int pos = 0;
		int hor = 0;
		float ver = 200f;
		foreach(ClubRoom room in SvRoomList){
			// 가로위치 처리
			if((pos & 1) == 0){
				hor = -400;
			}else{
				hor = 400;
			}
			// 세로위치 처리
			room.transform.localPosition = new Vector3(hor, ver, 0);
			if((pos & 1) != 0){
				ver -= 200;
			}
			pos++;
		}
		// 스크롤바 설정
		SvScrollBar = GameObject.Find("matching_Stroll").GetComponent<UIScrollBar>();
		// The page index and page total labels get their localised text here.
		SvScrollBar.transform.parent.FindChild("ScrollIndex").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_OLD_PAGENO);
		SvScrollBar.transform.parent.FindChild("ScrollTotal").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_TOT_PAGENO);
		SvBottomMenu = new BottomMenu();
		SvBottomMenu.Init();
		// 네트워크 로딩화면 설정
		SvNetLoad = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
	}
	// Use this for initialization
	void Start () {
		SvClubPlay = GameObject.Find("_ClubBase").GetComponent<ClubPlay>();
		// The ClubPlay camera's transform replaces any scroll panel set in the inspector.
		SvScrollPanel = SvClubPlay.uiCamera.transform;
	}
	// Update is called once per frame
	void Update () {
		// List refreshing and the page arrows run only while the player is in no room.
		if(SvClubPlay.currentRoom == null){
			if(SvView != float.MaxValue){
				if(SvView < Time.time){
					// On page 0 the whole page is fetched again, so new rooms can appear; on other
					// pages RefreshList refreshes only the rooms already shown, by id.
					if(SvCurPage == 0){
						RefreshListPage(0);
					}else{
						RefreshList();
					}
					SvView = Time.time + GlobalData.SvViewTime;
				}
			}
			// 화살표 반응 설정
			UpdatePageViewer();
		}
	}
	// Use this for initialization
	public void Init(){
	}
	/// <summary>
	/// The parameterless and account overloads restart at page 0; the account form goes through
	/// DeleteActivator with that account's login, guild and quickMate.
	/// </summary>
	public void UpdateList(UserAccountData userAccount){
		SvCurPage = 0;
		SvDataCnt = 0;
		UpdateList(SvDataCnt, userAccount);
	}
	public void UpdateList(){
		SvCurPage = 0;
		SvDataCnt = 0;
		UpdateList(SvDataCnt);
	}
	public void UpdateList(int page){
		UpdateList(page, null);
	}
	/// <summary>
	/// Clears every tile, locks, shows the loading screen, then requests listout_seq rooms from
	/// page * listout_seq in the QUICK or ROOM lobby chosen by SvQuick. Both request forms share
	/// the same reply and error callbacks. The call is dropped silently while another request holds
	/// SvLock.
	/// </summary>
	public void UpdateList(int page, UserAccountData userAccount){
		if(SvLock){ return; }
		// 클럽리스트 초기화
		foreach(ClubRoom room in SvRoomList){
			room.idPosition = null;
			room.gameObject.SetActiveRecursively(false);
		}
		SvNextTime = Time.time;	// 네트워크 타입아웃을 체크하기 위해 시작시간을 기록한다.
		SvNextCnt = 0;
		SvLock = true;
		// 네트워크
		SvNetLoad.Net_LoadingON_White();
		// 포지션 설정
		SvNetLoad.Net_LoadingPosition(0, 0);
		AccountManager.LOBBY_TYPE _type;
		if(SvQuick){
			_type = AccountManager.LOBBY_TYPE.QUICK;
		}else{
			_type = AccountManager.LOBBY_TYPE.ROOM;
		}
		if(userAccount == null){
			GlobalData.dataProtocol.AttachSolution(page * listout_seq, listout_seq, (int)_type, Recv_sendReqRoomList, Error_sendReqRoomList);
		}else{
			GlobalData.dataProtocol.DeleteActivator(page * listout_seq, listout_seq, (int)_type, userAccount.login, userAccount.GUILD_NM, userAccount.quickMate, Recv_sendReqRoomList, Error_sendReqRoomList);
		}
	}
	
	/// <summary>
	/// With changed user data the current page is reloaded. Otherwise the ids of occupied tiles are
	/// joined with spec_splits and sent through CopyConfig to refresh just those rooms. Nothing is
	/// sent when no tile holds a room.
	/// </summary>
	public void RefreshList(){
		if(GlobalData.isUserDataChange){
			RefreshListPage(SvCurPage);
		}else{
			if(SvLock || SvClubPlay.avataMgr == null){ return; }
			string louts = null;
			SvNextCnt = 0;
			foreach(ClubRoom room in SvRoomList){
				if(room.idPosition != null){
					if(louts == null){
						louts = room.idPosition;
					}else{
						louts = louts + GlobalData.spec_splits + room.idPosition;
					}
					SvNextCnt += listout_seq;
				}
			}
			if(louts == null){ return; }
			SvLock = true;
			GlobalData.dataProtocol.CopyConfig(louts, Recv_sendReqRoomList, Error_sendReqRoomList);
		}
	}
	/// <summary>
	/// Requests a page through DisconnectDirectory without clearing tiles or showing the loading
	/// screen, so the current tiles stay as they are while it is pending.
	/// </summary>
	public void RefreshListPage(int page){
		if(SvLock || SvClubPlay.avataMgr == null){ return; }
		SvNextCnt = 0;
		AccountManager.LOBBY_TYPE _type;
		if(SvQuick){
			_type = AccountManager.LOBBY_TYPE.QUICK;
		}else{
			_type = AccountManager.LOBBY_TYPE.ROOM;
		}
		SvLock = true;
		GlobalData.dataProtocol.DisconnectDirectory(page, listout_seq, (int)_type, Recv_sendReqRoomList, Error_sendReqRoomList);
	}
	/// <summary>
	/// Holds a received list back for GlobalData.SvRoomListDealy seconds, counting a negative value
	/// as zero. It then sets SvNextTime to float.MaxValue, replacing the start time UpdateList
	/// recorded, and hands the data to Recv_sendReqRoomList.
	/// </summary>
	private IEnumerator CoProc_ReqRoomListDealy(string XmlData){
		float delay = GlobalData.SvRoomListDealy;
		if(delay < 0f){ delay = 0f; }
		yield return new WaitForSeconds(delay);
		SvNextTime = float.MaxValue;
		Recv_sendReqRoomList(XmlData);
		yield break;
	}
	/// <summary>
	/// Unlocks the list and hides the loading screen so the next request can go out.
	/// </summary>
	private void Error_sendReqRoomList(){
		SvLock = false;
		SvNetLoad.Net_LoadingOFF();
	}
	//--------------------------------- CLUB ROOM ---------------------------------
	private ClubRoom.Person GetClubPerson(string innText){
		// With no separator, LastIndexOf gives -1, so the whole string becomes the token.
		string token = innText.Substring(innText.LastIndexOf(GlobalData.spec_splits)+1);
		int ret = 0;
		// The room tile's member icons: the host takes ClubRoom's second icon (entry), others the third.
		if(token == "M"){
			return ClubRoom.Person.entry;
		}else{
			return ClubRoom.Person.dataCount;
		}
	}
	/// <summary>
	/// Details of one room: host fields, settings, and per-slot player names, avatar ids and ready
	/// flags, each array sized to CastleConstant.PLAYER_MAX.
	/// </summary>
	public class ClubRooomInfo{
		public string MasterNM;
		public int MasterAvataID;
		public string MasterZIP;
		public string MasterPHOTO;
		public int MasterLv;
		public int CurCardID;
		/// <summary>
		/// Set while a room-info request is pending; UpdateRoomInfo sends no other request until it
		/// is cleared.
		/// </summary>
		public bool isLock = false;
		public int SetCardID;
		public string SetMasterNM;
		public string SetMapNM;
		public int SetGameMode;
		public bool Basic;
		public string RoomCode;
		public string[] PlayerNM = new string[CastleConstant.PLAYER_MAX];
		public int[] PlayerAvataID = new int[CastleConstant.PLAYER_MAX];
		public bool[] PlayerReady = new bool[CastleConstant.PLAYER_MAX];
		// The room's chat filter that joining gives (ClubPlay), and the room's song code.
		public string childFilter;
		public string bae;
		// The room's title (room info reply); ClubModifyRoom starts its edit from it.
		public string title;
		/// <summary>
		/// Turns a player's slot index into a position: the third slot gives SLOT_START + 2 *
		/// SLOT_MOVE, and a name in no slot gives -1.
		/// </summary>
		public int GetPositionNum(string uuid){
			int pos = ClubRoom.SLOT_START;
			foreach(string sName in PlayerNM){
				if(sName == uuid){ return pos; }
				pos += ClubRoom.SLOT_MOVE;
			}
			return -1;
		}
	}
	public ClubRooomInfo SvClubRoomInfo = new ClubRooomInfo();
	/// <summary>
	/// Returns true without sending when a room-info request is pending; otherwise it locks,
	/// queries the room with the stored RoomCode and returns false.
	/// </summary>
	public bool UpdateRoomInfo(string room){
		if(SvClubRoomInfo.isLock){ return true; }
		SvClubRoomInfo.isLock = true;
		GlobalData.dataProtocol.QuoteFunction(room, SvClubRoomInfo.RoomCode, Recv_sendReqRoomInfo, Error_sendReqRoomInfo);
		return false;
	}
	/// <summary>
	/// Clears the pending flag so UpdateRoomInfo can send again.
	/// </summary>
	private void Error_sendReqRoomInfo(){
		SvClubRoomInfo.isLock = false;
	}
	/// <summary>
	/// Clears the room entry in ClubPlay and shows the leave message for two seconds.
	/// </summary>
	public void BrokenClubRoom(bool kicked){
		SvClubPlay.SetClubEntry(null);
		SvClubPlay.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_CLUB_LEAVE), 2.0f);
	}
	/// <summary>
	/// Parses one member entry as an id, then the separator-joined ready state and gender. A bare
	/// id yields only the id, with ready NONE_SET and gender false, and skips the account lookup.
	/// </summary>
	private void SetClubPerson(string innText,bool bMaster, out string uid, out int userReady, out bool userGender){
		int searchMark = innText.IndexOf(GlobalData.spec_splits);// ';'
		userReady = (int)CastleConstant.READY_STATE.NONE_SET;
		userGender = false;
		if(searchMark < 0){
			// PersonID Only
			uid = innText;
			return;
		}
		uid = innText.Remove(searchMark);
		string personState = innText.Substring(searchMark+1);
		List<string> spliters = GetupClubPerson(personState);
		if(spliters.Count > 0){
			// A non-numeric ready token leaves userReady at 0, since int.TryParse writes zero on
			// failure.
			int.TryParse(spliters[0], out userReady);
		}
		if(spliters.Count > 1){
			if(spliters[1] == "M"){ userGender = true; }
		}
		// The local player in a non-host slot with ready state 0 gets auto-accept switched on in
		// ClubPlay.
		if(uid == GlobalData.myAccountInfo.idPosition && !bMaster && userReady == 0){ SvClubPlay.isUserAutoAccept = true; }
		UserAccountData userExist = null;
		// Lookup order is the cache, the local account, then the global search. When all miss, the
		// data is fetched from the server and the avatar loads later in Recv_sendReqUserData.
		if(AccountBook.TryGetValue(uid, out userExist)){
			SvClubPlay.SetLoadAvata(userExist);
		}else{
			userExist = null;
			if(uid == GlobalData.myAccountInfo.idPosition){
				userExist = GlobalData.myAccountInfo;
			}else{
				userExist = GlobalData.SearchUserAccountData(uid);
			}
			if(userExist != null){
				AccountBook.Add(uid, userExist);
				SvClubPlay.SetLoadAvata(userExist);
				// A photo frame is registered only for a nonzero PHOTO.
				if(userExist.PHOTO != 0){
					Material mat = SvClubPlay.portraitMgr.AddPhotoFrameUser(uid, userExist.PHOTO);
				}
			}else{
				GlobalData.dataProtocol.ShowForm(uid, "CLUBLIST", Recv_sendReqUserData, Error_sendReqUserData);
			}
		}
	}
	/// <summary>
	/// Splits on every separator and keeps empty pieces: with ';' as separator, "1;M" gives
	/// ["1","M"] and "1;" gives ["1",""].
	/// </summary>
	private List<string> GetupClubPerson(string srcMsg){
		List<string> vata = new List<string>();
		string work = srcMsg;
		while(work != null){
			string spliter = SplashClubPerson(work, out work);
			if(spliter != null){
				vata.Add(spliter);
			}else{
				break;
			}
		}
		return vata;
	}
	/// <summary>
	/// Returns the text before the first separator and puts the rest in nextMsg; with no separator
	/// the whole message comes back and nextMsg is null, ending GetupClubPerson's loop.
	/// </summary>
	private string SplashClubPerson(string msg, out string nextMsg){
		int searchMark = msg.IndexOf(GlobalData.spec_splits);// ';'
		if(searchMark < 0){
			nextMsg = null;
			return msg;
		}
		string splashMessage = msg.Remove(searchMark);
		nextMsg = msg.Substring(searchMark+1);
		return splashMessage;
	}
	private void Recv_sendReqUserData(string xmlData, string uid){
		// Replies are ignored once the player has left the room, or when no data arrived.
		if(SvClubPlay.currentRoom == null){ return; }
		if(xmlData == null){ return; }
		XmlDocument objDoc = new XmlDocument();
		// A null resolver stops the parser from fetching external DTDs or entities.
		objDoc.XmlResolver = null;
		try{
			objDoc.LoadXml(xmlData);
		}catch(XmlException){
		}
		XmlNode objRootNode = objDoc.FirstChild;
		XmlNode objResultNode = objRootNode.SelectSingleNode("RESULT");
		string strResult = objResultNode.InnerText;
		XmlNode objErrorNode = objRootNode.SelectSingleNode("ERROR_TYPE");
		string strError = objErrorNode.InnerText;
		// RESULT and ERROR_TYPE must both hold integers or int.Parse throws; only RESULT 1 builds
		// an account.
		int nResult = int.Parse(strResult);
		int.Parse(strError);
		
		if(nResult == 1)		// login successed
		{
			UserAccountData userAccount = new UserAccountData();
			// Each field is optional, and the numeric ones go through int.Parse.
			XmlNode node = objRootNode.SelectSingleNode("PUUID");
			if(node != null) userAccount.uuid = node.InnerText;
			node = objRootNode.SelectSingleNode("NAME");
			if(node != null) userAccount.login = node.InnerText;
			node = objRootNode.SelectSingleNode("QUICKMATE");
			if(node != null) userAccount.quickMate = node.InnerText;
			node = objRootNode.SelectSingleNode("GENDER");
			if(node != null) userAccount.GENDER = int.Parse(node.InnerText);
			node = objRootNode.SelectSingleNode("USERGUID");
			if(node != null) userAccount.userGUID = node.InnerText;
			node = objRootNode.SelectSingleNode("TITLE");
			if(node != null) userAccount.TITLE_GUIDE = node.InnerText;
			node = objRootNode.SelectSingleNode("GC");
			if(node != null) userAccount.GOLD = int.Parse(node.InnerText);
			node = objRootNode.SelectSingleNode("AVATAR");
			if(node != null) userAccount.avata = int.Parse(node.InnerText);
			node = objRootNode.SelectSingleNode("WINNING");
			if(node != null) userAccount.WINNING = int.Parse(node.InnerText);
			node = objRootNode.SelectSingleNode("MONEYLAST");
			if(node != null) userAccount.MONEYLAST = node.InnerText;
			node = objRootNode.SelectSingleNode("GUILD");
			if(node != null) userAccount.GUILD_NM = node.InnerText;
			node = objRootNode.SelectSingleNode("EXP");
			if(node != null) userAccount.exp = int.Parse(node.InnerText);
			node = objRootNode.SelectSingleNode("LV");
			if(node != null) userAccount.LV = int.Parse(node.InnerText);
			SvClubPlay.portraitMgr.AddPhotoFrameXML(objRootNode, "PUUID");
			string userCondition = userAccount.TITLE_GUIDE;
			// An empty or ITEM_PURCHASE_NONE title string gives the default avatar for the gender
			// derived from quickMate. Otherwise title, comment, guild name, guild master and guild
			// mark are cut from fixed offsets and lengths.
			if(userCondition == GlobalData.ITEM_PURCHASE_NONE || userCondition == string.Empty){
				GlobalData.SetDefaultAvatar(userAccount, GlobalData.IsFemale(userAccount.quickMate));
			}else{
				userAccount.TITLE_NAME = userCondition.Substring(GlobalData.START_TITLE_NAME, GlobalData.LEN_TITLE_NAME);
				userAccount.TITLE_COMMENT = userCondition.Substring(GlobalData.START_TITLE_ABOUT, GlobalData.LEN_TITLE_ABOUT);
				userAccount.GUILD_NAME = userCondition.Substring(GlobalData.START_GUILD_NAME, GlobalData.LEN_GUILD_NAME);
				userAccount.GUILD_MASTER = userCondition.Substring(GlobalData.START_GUILD_MASTER_NAME, GlobalData.LEN_GUILD_MASTER_NAME);
				userAccount.GUILD_MARK = userCondition.Substring(GlobalData.START_GUILD_MARK, GlobalData.LEN_GUILD_MARK);
			}
			
			// Keyed by the PUUID from the reply; an entry already cached is kept.
			if(!AccountBook.ContainsKey(userAccount.uuid)){
				AccountBook.Add(userAccount.uuid, userAccount);
			}
			SvClubPlay.AddDebugChat("#Player:" + uid);
			SvClubPlay.SetLoadAvata(userAccount);
		}
	}
	private void Error_sendReqUserData(string uid){
		// A failed user lookup shows the same room-leave message for two seconds.
		SvClubPlay.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_CLUB_LEAVE), 2.0f);
	}
	/// <summary>
	/// Room-detail panel under the MenuList object; Init finds its labels and sprites by child path
	/// and must run before UpdateMenu.
	/// </summary>
	private class BottomMenu {
		private UILabel titleLabel;
		private UILabel pageLabel;
		private UILabel onePrice;
		private UILabel moduleLabel;
		private UISlicedSprite PWbase;
		private UISprite SpecialS;
		private UISlicedSprite SpecialN;
		private UISprite QuickB;
		private UISlicedSprite QuickN;
		private UISprite BasicB;
		public BottomMenu(){
		}
		public void Init(){
			Transform SvPageVersus = GameObject.Find("MenuList").transform;
			titleLabel = SvPageVersus.FindChild("Title").GetComponent<UILabel>();
			pageLabel = SvPageVersus.FindChild("RoonNo").GetComponent<UILabel>();
			onePrice = SvPageVersus.FindChild("TextBase01/money").GetComponent<UILabel>();
			moduleLabel = SvPageVersus.FindChild("Base(horizontal)02/T_game_mode").GetComponent<UILabel>();
			PWbase = SvPageVersus.FindChild("BaseS/Normal").GetComponent<UISlicedSprite>();
			SpecialS = SvPageVersus.FindChild("NBase01/Sp_N").GetComponent<UISprite>();
			SpecialN = SvPageVersus.FindChild("SBase01/Sp_s").GetComponent<UISlicedSprite>();
			QuickB = SvPageVersus.FindChild("Normal2/N_N2").GetComponent<UISprite>();
			QuickN = SvPageVersus.FindChild("Special2/N_S2").GetComponent<UISlicedSprite>();
			BasicB = SvPageVersus.FindChild("Base01/Lock").GetComponent<UISprite>();
		}
		/// <summary>
		/// Writes the title and room number into labels. A password that is non-empty and not
		/// ITEM_PURCHASE_NONE gets the pressed and Lock sprites, otherwise normal and UnLock. Mode
		/// sprites are chosen for two mode groups, and a mode in neither group leaves them
		/// unchanged.
		/// </summary>
		public void UpdateMenu(string title, string roomNum, string pw, int gameMode, int button){
			moduleLabel.text = title;
			onePrice.text = roomNum;
			// use pw?
			if(pw != null && pw != string.Empty && pw != GlobalData.ITEM_PURCHASE_NONE){
				PWbase.spriteName = "N_tool_press";
				SpecialS.spriteName = "Lock";
			}else{
				PWbase.spriteName = "N_tool_normal";
				SpecialS.spriteName = "UnLock";
			}
			switch(gameMode){
			case 0:
			case GlobalData.GAME_MODE_MONEY:
			case GlobalData.GAME_MODE_ENERGY:
				SpecialN.spriteName = "N_tool_press";
				QuickB.spriteName = "N_N2";
				break;
			case GlobalData.GAME_MODE_MESSAGE:
			case GlobalData.GAME_MODE_SELECT_ENERGY:
			case GlobalData.GAME_MODE_SELECT_MONEY:
				SpecialN.spriteName = "N_tool_normal";
				QuickB.spriteName = "N_P2";
				break;
			}
		}
	}
}
