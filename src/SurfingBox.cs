/*
 * Drives a scrollable grid of user portraits. Entries live in mList and are shown on a fixed pool
 * of recycled panel objects (listPan), while listPanIndex records which entry each panel currently
 * shows. Start picks a mode: another user's list via SetProfileMaster, club invitation, or the own
 * selection list. Each mode resets the panels, clears mList and restores the camera, spring and
 * label layout. As the draggable camera scrolls, RepositionItem maps the visible rows onto the
 * pool and SetPanelRow rebinds only panels whose entry changed. A tapped panel comes back through
 * BtnProcess, which finds its entry and then sends a club invite, opens the free-blog popup, or
 * opens the profile box or an item pester.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class SurfingBox : MonoBehaviour
{
	/// <summary>
	/// One list entry; being a struct, an entry read from mList is a copy, so changing it does not
	/// alter the list.
	/// </summary>
	private struct SURFING_INFO
	{
		public string	uid;
		public string	nickname;
		public string	sex;
		public string	portrait;
		public int		ustatus;
		public int		club_icon;

		/// <summary>
		/// Leaves club_icon at 0, which SetPanel treats as the no-club case: surfBlackDomain
		/// nickname color and a hidden club icon sprite.
		/// </summary>
		public void SetInfo( string id, string nick, string sex, string portrait, int ustatus )
		{
			this.uid		= id;
			this.nickname	= nick;
			this.sex		= sex;
			this.portrait	= portrait;
			this.ustatus	= ustatus;
			this.club_icon	= 0;
		}
		
		public void SetInfo( string id, string nick, string sex, string portrait, int ustatus, int clubicon )
		{
			this.uid		= id;
			this.nickname	= nick;
			this.sex		= sex;
			this.portrait	= portrait;
			this.ustatus	= ustatus;
			this.club_icon	= clubicon;
		}
	};
	
	private const int		idPosition				= 150;

	/// <summary>
	/// Caches scene objects by name; the profile effect starts shown only when PROFILE_3D_MODE is
	/// on.
	/// </summary>
	void Awake()
	{
		surfingList = UnityEngine.GameObject.Find("Surfing_List").transform;

		userID_label	= GameObject.Find("label_UserID").GetComponent<UILabel>();
		title_label		= GameObject.Find("Surfing_Title_Label").GetComponent<UILabel>();

		profileFX		= GameObject.Find("profile_FX");
		profileFX.active= GlobalData.PROFILE_3D_MODE == true;

		// Grandparent of the user ID label, moved as a whole by the mode setters; _initLocalPos
		// keeps the list's starting position so ShowListFriend offsets from it instead of adding
		// shifts up.
		ListPartsTrans	= userID_label.transform.parent.parent;
		_initLocalPos	= surfingList.localPosition;
	}

	// Use this for initialization
	void Start()
	{
		// Reuses a scene PortraitMgr or attaches one to this object, so porMgr is set after Start.
		GameObject obj = GameObject.Find("PortraitMgr");
		if( obj ){
			porMgr = obj.GetComponent<PortraitMgr>();
		}else{
			porMgr = gameObject.AddComponent<PortraitMgr>();
		}

		// When found, the profile box gets this component in its dwe field; when absent,
		// profilebox stays null and OpenProfileBox loads the scene instead.
		obj = GameObject.Find(j.PaneLoader.ShowForm(40672));
		if( obj ){
			profilebox = obj.GetComponent<ProfileBox>();

			profilebox.dwe = this;
		}

		obj = GameObject.Find("_ClubBase");
		if( obj != null ){
			clubPlay = obj.GetComponent<ClubPlay>();
			// Club invitation mode can only be on when _ClubBase exists and the global flag is
			// nonzero.
			isClubInvite = GlobalData.FRIEND_BOX_MODE_CLUB_INVITE != 0;

			clubPlay.surfingBox = this;
		}

		// list Init
		for( int i = 0 ; i < noSopCnt ; i++ ){
			listPan[i] = null;
		}

		// The draggable camera computes its bounds from the list root found by dortCamCentor.
		SurfingCamera = GameObject.Find("profile_list_camera");
		surfPar = GameObject.Find("Surfing_Tree");
		surfList = GameObject.Find(dortCamCentor);
		SurfingCamera.GetComponent<UIDraggableCamera>().rootForBounds = surfList.transform;
		
		float baseAspect = GlobalData.surfingBaseAspect;
		float aspect = (float)Screen.width / (float)Screen.height;
		
		// Only screens narrower than the base aspect are squeezed horizontally: with a base of 1.5
		// and a 4:3 screen (about 1.333), X scale becomes about 0.889; wider screens keep their
		// scale.
		if ( aspect - baseAspect < 0.0f ) {
			float camsca = aspect / baseAspect;
			Vector3 sca = new Vector3( camsca , 1.0f ,1.0f);
			surfPar.transform.localScale = sca;
			surfList.transform.localScale = sca;
		}
		
		myList = GameObject.Find("My_Portrait_label").GetComponent<UILabel>();

		// A stored target uid wins over club invitation, which wins over the own selection list.
		if( GlobalData.myAccountInfo.targetUid != null  )
		{
			SetProfileMaster(	GlobalData.myAccountInfo.targetUid,
								GlobalData.myAccountInfo.rootHandler, 
								GlobalData.myAccountInfo.outputEnabled, 
								GlobalData.myAccountInfo.namesCache);
		}
		else if( isClubInvite )
		{
			SetClubInviteSelect();
		}
		else
		{
			SetFriendSelect();
		}
	}

	// Update is called once per frame
	void Update()
	{
		// With more entries than surfing_count_bigger_than, refresh is true on every frame while
		// the camera is active, which drops all cached panel bindings so the visible rows are
		// bound again each frame.
		if( SurfingCamera.active ) {
			if( mList.Count > GlobalData.surfing_count_bigger_than ) {
				// list の再計算
				RepositionItem( true );
			}
		}
	}

	/// <summary>
	/// Builds a local entry and appends it; unlike SurfingList_XmlParsing there is no duplicate
	/// check.
	/// </summary>
	private void SetSurfingData( string uid, string nickname, string sex, string portrait, int uStatus )
	{
		SURFING_INFO info = new SURFING_INFO();
		info.SetInfo( uid, nickname, sex, portrait, uStatus );
		mList.Add( info );
	}

	private void SetSurfingData( string uid, string nickname, string sex, string portrait, int uStatus, int clubIcon )
	{
		SURFING_INFO info = new SURFING_INFO();
		info.SetInfo( uid, nickname, sex, portrait, uStatus, clubIcon );
		mList.Add( info );
	}

	/// <summary>
	/// Entries in display order; listPanIndex stores indexes into this list.
	/// </summary>
	private List<SURFING_INFO> mList = new List<SURFING_INFO>();

	// 投げ輪 / リスト
	public	GameObject SurfingCamera;
	private	Transform surfingList;
	public	GameObject surfPar;
	private	GameObject surfList;

	private Vector3 _initLocalPos;

	private UILabel myList;

	//UID
	private string  userID = null;

	//Nickname
	private string  userNickname = null;

	//SurfingGridパネル
	private UILabel userID_label;
	private UILabel title_label;

	private Transform ListPartsTrans;

	//標準パネル
	private GameObject profileFX;

	public bool profilePester = false;

	public bool isRecvFriend;

	private PortraitMgr porMgr;

	//SurfingList
	private GameObject[]	listPan			= new GameObject[GlobalData.surfingListMaxCnt];
	/// <summary>
	/// Parallel to listPan: the mList index each panel shows, or -1 when unbound, which makes
	/// SetPanelRow rebind it.
	/// </summary>
	private int[]			listPanIndex	= new int[GlobalData.surfingListMaxCnt];

	private string			profilePan				= GlobalData.SURFING_MSG_PROFILE_PAN;
	private string			dortCamCentor			= GlobalData.SURFING_MSG_PROFILE_LIST_PROFIL;

	//Prefab Path
	private string			listFather				= GlobalData.surfingListFather;
	private Vector3			dortCamInitPos			= GlobalData.surfingDortCamInitPos;

	private float			interval_X				= GlobalData.surfingInterval_X;
	private float			interval_Y				= GlobalData.surfingInterval_Y;

	/// <summary>
	/// In idPosition mode a param below surfingRowAindividual turns the drag effect off, otherwise
	/// momentum and spring are used; the other two modes always use momentum and spring with their
	/// own scales.
	/// </summary>
	void FixedCamera( eFixedDragCam CamMode,int param )
	{
		UIDraggableCamera drag;
		drag = SurfingCamera.GetComponent<UIDraggableCamera>();
		switch( CamMode )
		{
		case eFixedDragCam.idPosition:
			if( param < GlobalData.surfingRowAindividual ) {
				drag.scale.x	= GlobalData.surfingDortCamMomentumAmount_X;
				drag.scale.y	= GlobalData.surfingDortCamMomentumAmount_Y;
				drag.dragEffect			= UIDragObject.DragEffect.None;
			} else {
				drag.scale.x	= GlobalData.surfingDortCamMomentumAmount_XX;
				drag.scale.y	= GlobalData.surfingDortCamMomentumAmount_YY;
				drag.dragEffect			= UIDragObject.DragEffect.MomentumAndSpring;
			}
			break;
		case eFixedDragCam.nameEnabled:
			drag.scale.x		= GlobalData.surfingDortCamMomentumAmount_XXX;
			drag.scale.y		= GlobalData.surfingDortCamMomentumAmount_YYY;
			drag.dragEffect				= UIDragObject.DragEffect.MomentumAndSpring;
			break;
		case eFixedDragCam.dataCount:
			drag.scale.x		= GlobalData.surfingDortCamMomentumAmount_XXXX;
			drag.scale.y		= GlobalData.surfingDortCamMomentumAmount_YYYY;
			drag.dragEffect				= UIDragObject.DragEffect.MomentumAndSpring;
			break;
		}
	}

	//通信エラー
	private void	Error_sendReqFriend()
	{
		// Each failure below getFriendMax only shows the empty-list text and counts up; once the
		// count reaches getFriendMax the network error popup shows instead. The count is not reset
		// here.
		isRecvFriend = false;

		if( getFriendCnt < getFriendMax ) {
			getFriendCnt++;
			
			myList.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FRIENDBOX_EMPTY);
		} else {
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR) );
		}
	}

	//通信エラー表示
	private void	NetworkError( string desc )
	{
		GameObject	obj;
		ShortTimeMessage	shortMess;
		
		// Without a ShortTimeMessage object in the scene the error is not shown.
		obj = GameObject.Find("ShortTimeMessage");
		if( obj != null ) {
			shortMess = obj.GetComponent<ShortTimeMessage>();		// Popup_Camera shortTimeMessage 参照
			shortMess.OpenNetworkError(desc);
		}
	}
	//通信エラー表示
	private void	NetworkError( string desc, string xmlError )
	{
		GameObject	obj;
		ShortTimeMessage	shortMess;
		
		// Same as above, also passing the XML error text to the popup.
		obj = GameObject.Find("ShortTimeMessage");
		if( obj != null ) {
			shortMess = obj.GetComponent<ShortTimeMessage>();		// Popup_Camera shortTimeMessage 参照
			shortMess.OpenNetworkError(desc, xmlError);
		}
	}
	
	//自分候補選択状態設定
	public bool	SetProfileMaster( string szUid,string szNickName,string szPop,string szPortrait )
	{
		// A new target resets the pool, clears the list and requests that user's friends with
		// Recv_sendReqFriend and Error_sendReqFriend as callbacks, hiding camera and tree
		// meanwhile; the same uid again keeps the loaded list and only shows the camera.
		if( userID != szUid )
		{
			InitProfilePanel();
			mList.Clear();
			
			userID			= szUid;

			listCnt			= 0;
			isRecvFriend	= false;
			GlobalData.dataProtocol.ProcessDatabase( userID, new NetCommander.RecvFuncXML(Recv_sendReqFriend), new NetCommander.ErrorFunc(Error_sendReqFriend)  );	// 選んだ人のフレンドリストを取得
			
			WarningIconText( surfingList, 1 );

			userNickname	= szNickName;

			userID_label.text = userNickname + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FRIENDBOX_POST_SURFLIST);
			title_label.text = "";

			userID_label.transform.localPosition = new Vector3(GlobalData.surfingNickNamePos_X, GlobalData.surfingNickNamePos_Y, GlobalData.surfingNickNamePos_Z);
			userID_label.pivot = UIWidget.Pivot.TopLeft;
			
			ActiveCamera( false );
		}
		else
		{
			ActiveCamera( true );
		}

		// From here on every call resets camera position, drag state, panel bindings, spring
		// target and name pane position, whether or not a request was sent.
		SurfingCamera.camera.enabled = GlobalData.surfingScrollCamera;

		SurfingCamera.transform.localPosition = dortCamInitPos;

		SurfingCamera.GetComponent<UIDraggableCamera>().enabled = GlobalData.surfingDragCameraEnableFlg;
		RepositionItem(GlobalData.FRONT_REPOS_FLAG);

		SpringPosition spring;
		
		spring = SurfingCamera.GetComponent<SpringPosition>();
		if( spring != null ) {
			spring.enabled = GlobalData.surfingDortCamInitPos_XY_Sring;
			spring.target = new Vector3(GlobalData.surfingTargetInitPos_X, GlobalData.surfingTargetInitPos_Y, GlobalData.surfingTargetInitPos_Z);
		}
		
		SurfingCamera.camera.enabled = GlobalData.surfingEnableCameraFlg;

		profilebox.Avata3D_Hide();

		prevStartNum	= GlobalData.INIT_PREV_START_NUM;
		profilePester	= GlobalData.surfingProfilePesterOnFlg;

		profileFX.active	= GlobalData.surfingInitProfileFx;	// profileFX の表示設定
		
		ListPartsTrans.localPosition	= new Vector3(GlobalData.surfingInitNamePaneiX, GlobalData.surfingInitNamePaneiY, GlobalData.surfingInitNamePaneiZ);
		return GlobalData.surfingReturnBackButton;
	}

	// 投げ輪選択
	public void SetFriendSelect()
	{
		// Uses the default title, then SetListFriend runs after panels and list have been reset.
		SetFriendSelect( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FRIENDBOX_THROWSELECT) );
		SetListFriend();
	}

	/// <summary>
	/// Sets userID to the own account, so a later SetProfileMaster with any other uid starts a
	/// fresh request; unlike SetProfileMaster it requests nothing, plays the name pane animation
	/// and leaves enabling the camera to CoProc_WaitShow.
	/// </summary>
	public void SetFriendSelect( string titleText )
	{
		InitProfilePanel();
		mList.Clear();
		
		userID			= GlobalData.myAccountInfo.idPosition;
		userNickname	= GlobalData.myAccountInfo.nameEnabled;

		listCnt			= 0;
		
		WarningIconText( surfingList, 0 );

		userID_label.text = titleText;
		title_label.text = "";

		userID_label.transform.localPosition = new Vector3(GlobalData.surfingNickNamePos_X, GlobalData.surfingNickNamePos_Y, GlobalData.surfingNickNamePos_Z);
		userID_label.pivot = UIWidget.Pivot.TopLeft;

		ActiveCamera( false );

		SurfingCamera.camera.enabled = GlobalData.surfingScrollCamera;

		SurfingCamera.transform.localPosition = dortCamInitPos;

		SurfingCamera.GetComponent<UIDraggableCamera>().enabled = GlobalData.surfingDragCameraEnableFlg;
		RepositionItem(GlobalData.FRONT_REPOS_FLAG);
		
		SpringPosition spring;
		
		spring = SurfingCamera.GetComponent<SpringPosition>();
		if( spring != null ) {
			spring.enabled = GlobalData.surfingDortCamInitPos_XY_Sring;
			spring.target = new Vector3(GlobalData.surfingTargetInitPos_X, GlobalData.surfingTargetInitPos_Y, GlobalData.surfingTargetInitPos_Z);
		}
		
		prevStartNum	= GlobalData.INIT_PREV_START_NUM;
		profilePester	= GlobalData.surfingProfilePesterOnFlg;
		
		profileFX.active = GlobalData.surfingExitProfileFx;

		ListPartsTrans.localPosition = new Vector3(GlobalData.surfingExitNamePaneiX, GlobalData.surfingExitNamePaneiY, GlobalData.surfingExitNamePaneiZ);
		ListPartsTrans.animation.Play();

		StartCoroutine( CoProc_WaitShow() );
	}
	
	/// <summary>
	/// After fateTime seconds the camera is enabled only if the tree is still active, so a view
	/// hidden meanwhile stays hidden; the drag component is set either way.
	/// </summary>
	private IEnumerator CoProc_WaitShow()
	{
		yield return new WaitForSeconds( GlobalData.fateTime );
		
		if( surfPar.active ) {
			SurfingCamera.camera.enabled = GlobalData.surfingEnableCameraFlg;
		}
		
		SurfingCamera.GetComponent<UIDraggableCamera>().enabled = GlobalData.surfingDragCameraEnableFlg;
	}

	/// <summary>
	/// Linear search by uid, -1 when absent; used to drop duplicates while parsing.
	/// </summary>
	private int FindListSurfingInfo( string uid )
	{
		for( int index = 0 ; index < mList.Count ; index++ ) {
			if( mList[index].uid == uid ) {
				return index;
			}
		}
		return -1;
	}
	
	private void ShowListFriend()
	{
		listCnt = mList.Count;

		// An empty list shows the warning layout and shifts the list by surfingShowList_addClude
		// from its starting position; otherwise the camera drag is tuned for the entry count.
		if( listCnt == 0 ) {
			WarningIconText( surfingList, 0 );
			Vector3	pos = _initLocalPos;
			surfingList.localPosition = new Vector3( pos.x + GlobalData.surfingShowList_addClude, pos.y, pos.z );
		} else {
			FixedCamera( eFixedDragCam.dataCount, listCnt );
		}

		// Binds each panel i starting at entry i, with Y placing it in row i / surfingItemPanes.
		for( int i = 0 ; i < noSopCnt ; i++ ) {
			SetPanelRow(i,i,-(i/GlobalData.surfingItemPanes) * interval_Y );		// liset の位置
		}
	}

	/// <summary>
	/// Returns surfingList_XmlParsing_Stop for an empty nickname or uid, a nickname IsBadWord
	/// rejects, or a uid already in mList; otherwise registers the photo frame, appends the entry
	/// and returns surfingList_XmlParsing_Continue.
	/// </summary>
	private bool SurfingList_XmlParsing( System.Xml.XmlNode nodeItem )
	{
		System.Xml.XmlNode nodeID		= nodeItem.SelectSingleNode(GlobalData.surfingElement_XmlParsing_UID);
		System.Xml.XmlNode nodeNickName	= nodeItem.SelectSingleNode(GlobalData.surfingElement_XmlParsing_NickName);
		System.Xml.XmlNode nodeLevel	= nodeItem.SelectSingleNode(GlobalData.surfingElement_XmlParsing_Level);
		System.Xml.XmlNode nodeSex		= nodeItem.SelectSingleNode(GlobalData.surfingElement_XmlParsing_Sex);
		System.Xml.XmlNode nodeClubIcon	= nodeItem.SelectSingleNode(GlobalData.element_XmlParsing_ClubIcon);

		if( nodeNickName.InnerText.Length == 0 || nodeID.InnerText.Length == 0 || GlobalData.IsBadWord( nodeNickName.InnerText ) == true ) {
			return GlobalData.surfingList_XmlParsing_Stop;
		}
		if( ( FindListSurfingInfo( nodeID.InnerText )) >= 0 ) {
			return GlobalData.surfingList_XmlParsing_Stop;
		}

		porMgr.AddPhotoFrameXML( nodeItem, GlobalData.surfingElement_XmlParsing_UID );

		SURFING_INFO info = new SURFING_INFO();
		if( nodeID != null ) {
			info.uid			= nodeID.InnerText;
		}
		if( nodeNickName != null ) {
			info.nickname		= nodeNickName.InnerText;
		}
		if( nodeSex != null ) {
			info.sex			= nodeSex.InnerText;
		}
		if( nodeLevel != null ) {
			// The portrait key is the surfingCharacter_XmlParsing_Portrait prefix followed by the
			// level text; ustatus stays 0 for parsed entries.
			info.portrait		= GlobalData.surfingCharacter_XmlParsing_Portrait + nodeLevel.InnerText ;	
		}
		// An absent or empty club icon keeps 0, the no-club value.
		if( nodeClubIcon != null ) {
			if( nodeClubIcon.InnerText.Length > 0 ) {
				info.club_icon	= int.Parse(nodeClubIcon.InnerText);
			}
		}
		mList.Add( info );

		return GlobalData.surfingList_XmlParsing_Continue;
	}

	//Camera操作
	public void ActiveCamera( bool bActive ){
		// Camera and tree are shown or hidden together; a missing one is skipped.
		if( SurfingCamera ){
			SurfingCamera.active	= bActive;
		}
		if( surfPar ){
			surfPar.active	= bActive;
		}
	}

	//Pester有効無効
	private Item item = null;
	/// <summary>
	/// Caches Item from Bottom_List_Center on first use and does nothing without it. On completion
	/// it passes the entry of the last tapped panel (dragNum through listPanIndex), otherwise it
	/// clears the pester with nulls.
	/// </summary>
	private void ItemPester( bool bCompleted )
	{
		if( item == null ) {
			GameObject obj = GameObject.Find("Bottom_List_Center");
			if( obj != null ) {
				item = obj.GetComponent<Item>();
			}
		}

		if( item == null ) {
			return;
		}

		if( bCompleted ) {
			SURFING_INFO si = mList[listPanIndex[dragNum]];
			item.OpenPester( si.uid, si.nickname, si.portrait );
		} else {
			item.OpenPester( null, null, null );
		}
	}

	private void ClubPlayInvite( SURFING_INFO si )
	{
		if( clubPlay == null ) {
			return;
		}

		clubPlay.InviteSurfing( si.uid, si.nickname, si.sex, si.portrait );
	}
	
	//プロフィールボックスを開く
	private void OpenProfileBox( string uid )
	{
		// In pester mode the tapped entry goes to the pester instead of opening a profile.
		if( profilePester )
		{
			ItemPester( true );
			
			ActiveCamera( false );
			return;
		}

		if( profilebox != null )
		{
			// The grid stays visible when SetProfile returns false.
			if( profilebox.SetProfile( uid ) )
			{
				ActiveCamera( false );
			}
		}
		else
		{
			// Without a profile box in the scene, the uid is passed through GlobalData and the
			// profile scene is loaded additively; its Start then reads atl.
			GlobalData.myAccountInfo.atl = uid;

			ActiveCamera( false );
			Application.LoadLevelAdditive( j.PaneLoader.ShowForm(40672) );
			GlobalData.SetBackScene( GlobalData.surfingBackScene );
		}
	}
	
	// 無料ブログPopupで選択されたボタンからの返り値受け取る
	public void RecvFreeBlogPopup( int result )
	{
		switch( result ) {
		// No calls OpenLessHeart through the profile box and does not open the profile.
		case ShortTimeMessage.SELECT_NO:
			//いいえ
			if( profilebox != null ) {
				ShortTimeMessage		avatarBtn;
				avatarBtn = profilebox.dvj;
				avatarBtn.OpenLessHeart( profilebox.gameObject, "HeartHitItem" );
			}

			break;
		// Yes sends the heart request with GetBonusPoint and opens the profile at once without
		// waiting for the reply; Recv_UseHeartDate also calls OpenProfileBox when the reply
		// matches the ok values.
		case ShortTimeMessage.SELECT_YES:
			//はい
			int my_time = GlobalData.GetBonusPoint();
			bool tempBool;
			
			tempBool = GlobalData.PHM.SendUseHeart( my_time,
							new NetCommander.RecvFuncXML( Recv_UseHeartDate ),
							new NetCommander.ErrorFunc( Error_UseHeartDate ) );
			OpenProfileBox(blogUid);
			
			break;
		}
	}//RecvFreeBlogPopup()
	
	//Recv
	public void Recv_UseHeartDate( string xmlData )
	{
		// A null reply or malformed XML ends without effect; a null XmlResolver keeps the parser
		// from loading external resources.
		if( xmlData == null ) {

			return;
		}
		System.Xml.XmlDocument	xmlDoc = new System.Xml.XmlDocument();
		xmlDoc.XmlResolver = null;
		try {
			xmlDoc.LoadXml(xmlData);
		}
		catch( System.Xml.XmlException ) {
			return;
		}
		// Time and arousal are read from the first node and both must equal their ok constants
		// before the free time is set and the profile opens.
		System.Xml.XmlNode	root_node	= xmlDoc.FirstChild;
		System.Xml.XmlNode	time_node;
		string				timeParam;
		
		time_node	= root_node.SelectSingleNode(GlobalData.blogRecvTime);
		timeParam	= time_node.InnerText;
		
		System.Xml.XmlNode	arousal_node;
		string				arousalParam;
		
		arousal_node	= root_node.SelectSingleNode(GlobalData.blogRecvArousal);
		arousalParam	= arousal_node.InnerText;
		
		int ret_time;
		int ret_arousal;
		
		ret_time		= int.Parse(timeParam);
		ret_arousal	= int.Parse(arousalParam);
		
		if( (ret_time == GlobalData.surfingFreeBlogTimeOk)
			&& (ret_arousal == GlobalData.surfingFreeBlogArouOk) )
		{
			int freeTime = GlobalData.GetBonusPoint();		// 無料ブログ時間
			GlobalData.PHM.SetFreeTime( (float)freeTime );
			//プロフィールボックスを開く
			OpenProfileBox(blogUid);
		}
	}//Recv_UseHeartDate

	//Error
	public void Error_UseHeartDate()
	{
		
	}//Error_UseHeartData

	//ボタン処理
	private void BtnProcess( GameObject obj )
	{
		// Portrait panels are named by pool index in Create_ProfilePanel, so a numeric name
		// identifies the panel and listPanIndex maps it to the entry. When parsing fails TryParse
		// sets dragNum to 0 and the name is matched against the dialog buttons below.
		if (int.TryParse(obj.name, out dragNum))
		{
			SURFING_INFO si		= mList[listPanIndex[dragNum]];
			string		uid		= si.uid;
			
			if( isClubInvite ) {
				//クラブ招待Topからの処理
				ClubPlayInvite( si );
				return;
			}
			// Outside pester mode, when ToggleDialog returns false the uid is kept in blogUid and
			// the free-blog popup may be shown; if it is, the profile opens later from
			// RecvFreeBlogPopup.
			if( !profilePester ) {
				if( !(GlobalData.ToggleDialog( uid, si.nickname) ) ) {
					blogUid = uid;
					
					//無料ブログポップアップを表示
					if( profilebox.dvj.CheckFreeBlogPopup( new ShortTimeMessage.funcRecvPopupReult( RecvFreeBlogPopup ) ) ) {
						return;
					}
				}
			}
			
			OpenProfileBox(uid);
			return;
		}

		switch( obj.name )
		{
		case "Yes_show_Button":
			// Leaves for the private scene only when bThrow is set.
			if( bThrow ) {
				Application.LoadLevel( GlobalData.privateScene );
				GlobalData.SetBackScene( GlobalData.privateBackScene );
			}
			break;
		case "No_Hide_Button":
			ComebackBlog();
			{
				bool temp_bool;
				temp_bool = NxSoundMgr.CreateObject().Play("cmn_sfx_001");
			}
			break;
		}
	}
	
	//ブログ戻り
	public bool ComebackBlog()
	{
		// Undoes OpenProfileBox for pester or profile box mode and returns true; returns false
		// when neither applies.
		if( profilePester )
		{
			ItemPester( false );
			
			ActiveCamera( true );
			
			// ポートレイトのキャンセル
			porMgr.CancelPortrait();

			return true;
		}
		else if( profilebox != null )
		{
			profilebox.CombackBlog();
			profilebox.Avata3D_Show();
			
			ActiveCamera( true );

			// ポートレイトのキャンセル
			porMgr.CancelPortrait();
		}
		else
		{
			return false;
		}

		return true;
	}

	
	//Portrait関連
	private void InitProfilePanel()
	{
		// Creates missing panels, reactivates all and unbinds them with -1, so the next
		// SetPanelRow fills every panel.
		for( int i = 0 ; i < noSopCnt ; i++ ) {
			if( listPan[i] == null ) {
				Create_ProfilePanel(i);
			}
			listPan[i].SetActiveRecursively( GlobalData.FRIEND_BOX_PORTRAIT_INIT_OK );
			listPanIndex[i] = -1;
		}
	}

	//SurfingGridのポートレイトを作成する
	public void Create_ProfilePanel( int iSurfing )
	{
		string path		= profilePan;
		int		iNum	= iSurfing;

		GameObject uPrefab = gsResources.Load( path );

		// The first call for a slot instantiates it; later calls only reactivate it and clear its
		// portrait texture, so no previous user's picture remains.
		if ( listPan[iNum] == null ){

			//Instantiate the object
			GameObject uInstantiate = Instantiate(uPrefab) as GameObject;

			//Set name
			uInstantiate.name = iSurfing.ToString();

			// With an integer surfAllocNum of 4, panel 5 gets X = -(4 - 5 % 4) * interval_X = -3 *
			// interval_X and Y = -(5 / 4) * interval_Y = -interval_Y; X runs from -4 * interval_X
			// in the first column to -interval_X in the last.
			float	X = GlobalData.surfAllocNum - iNum % GlobalData.surfAllocNum;
			float	Y = iNum/GlobalData.surfAllocNum;

			X = X *  interval_X;
			Y = -Y * interval_Y;
			X = -X;

			uInstantiate.transform.parent = surfList.transform;						// 親コンポーネント設定
			uInstantiate.transform.localScale = new Vector3(GlobalData.FRIEND_BOX_LIST_SCALE_1,
															GlobalData.FRIEND_BOX_LIST_SCALE_1,
															GlobalData.FRIEND_BOX_LIST_SCALE_1);	// 大きさ変更(初期化)

			uInstantiate.transform.localPosition = new Vector3( X, Y, GlobalData.FRIEND_BOX_LIST_SCALE_FRANE_POS_Z);						// サイズ変更・移動

			// タッチボタン設定(UIButtonMessage)
			UIButtonMessage umes = uInstantiate.GetComponent<UIButtonMessage>();
			// Tap messages from the panel go to the Dial_PlayerBox object.
			umes.target = GameObject.Find("Dial_PlayerBox");

			// When the prefab has a UIDragCamera, dragging a portrait drags the list camera.
			UIDragCamera udrag = uInstantiate.GetComponent<UIDragCamera>();
			if( udrag ) {
				udrag.draggableCamera = SurfingCamera.GetComponent<UIDraggableCamera>();
			}

			listPan[iNum] = uInstantiate;
		} else {
			//Active on listPan
			listPan[iNum].SetActiveRecursively( GlobalData.FRIEND_BOX_PORTRAIT_INIT_OK );

			string texPath = listFather + iSurfing + GlobalData.picSearch[GlobalData.surfingSearch_portraitP];
			UITexture texture_portrait = GameObject.Find(texPath).GetComponent<UITexture>();
			texture_portrait.mainTexture = null;
		}
	}

	private void SetPanelRow( int ListNum, int PanNum, float PosY )
	{
		// Walks up to FRIEND_BOX_PANEL_TO_LIST_ROW entries from ListNum, stepping the entry by
		// FRIENDBOX_PANE_NUM_ADD and the panel by FRIEND_BOX_PANEL_ADD_TO_PANEL_COLUMN, and stops
		// once the panel index leaves the pool.
		for( int i = ListNum ; i < ListNum + GlobalData.FRIEND_BOX_PANEL_TO_LIST_ROW && PanNum < noSopCnt && PanNum >= GlobalData.FRIENDBOX_PANE_NUM_MIN_0 ; i += GlobalData.FRIENDBOX_PANE_NUM_ADD ) {
			// A panel already bound to entry i is only reactivated, so its portrait is not set
			// again; otherwise it is moved to PosY keeping X and Z, filled and bound, or hidden
			// when i is past the end of mList.
			if( listPanIndex[PanNum] != i ) {
				if( i < mList.Count ) {
					listPan[PanNum].transform.localPosition = new Vector3(listPan[PanNum].transform.localPosition.x, PosY, listPan[PanNum].transform.localPosition.z);
					
					SetPanel( mList[i], PanNum );
					listPanIndex[PanNum] = i;
					
					if( false == listPan[PanNum].active ) {
						listPan[PanNum].SetActiveRecursively( GlobalData.FRIEND_BOX_PORTRAIT_INIT_OK );
					}
				} else {
					if( listPan[PanNum].active ) {
						listPan[PanNum].SetActiveRecursively( GlobalData.FRIEND_BOX_PORTRAIT_INIT_NG );
					}
				}
			} else {
				if( !listPan[PanNum].active ) {
					listPan[PanNum].SetActiveRecursively( GlobalData.FRIEND_BOX_PORTRAIT_INIT_OK );
				}
			}
			
			PanNum	+= GlobalData.FRIEND_BOX_PANEL_ADD_TO_PANEL_COLUMN;
		}
	}

	private void SetPanel( SURFING_INFO sf, int PanNum )
	{
		// Children are matched by name and others are left alone; nickname color and club icon
		// visibility both depend on whether club_icon is zero.
		Transform tans = listPan[PanNum].transform;
		
		for( int j = 0 ; j < tans.GetChildCount() ; j++ ) {
			Transform Trans = tans.GetChild(j);
			
			switch( Trans.name ) {
			case GlobalData.FRIENDBOX_PANEL_NICK:
				//listName
				UILabel uLabel = Trans.GetComponent<UILabel>();
				uLabel.text = sf.nickname;
				
				if( sf.club_icon == 0 ) {
					uLabel.color = new Color32(GlobalData.surfBlackDomain,
												GlobalData.surfBlackDomain,
												GlobalData.surfBlackDomain,
												GlobalData.surfIconC_255);
				} else {
					uLabel.color = new Color32(GlobalData.surfWhiteNotDomain,
												GlobalData.surfWhiteNotDomain,
												GlobalData.surfWhiteNotDomain,
												GlobalData.surfIconC_255);
				}
				break;
			case GlobalData.FRIENDBOX_PANEL_CHARA:
				//Getting Texture
				porMgr.SetPortrait( sf.uid, Trans.gameObject, sf.portrait );
				break;
			case GlobalData.FRIENDBOX_PANEL_GENDER:
				MatchUser.SetSpriteGender( sf.sex, sf.ustatus , Trans.GetComponent<UISprite>() );
				break;
			case GlobalData.FRIENDBOX_PANEL_CLUB_ICON:
				UISprite	uSprite;
				
				uSprite = Trans.GetComponent<UISprite>();
				if( sf.club_icon == 0 ) {
					uSprite.enabled = false;
				} else {
					uSprite.enabled = true;
				}
				break;
			}
		}
	}

	private int GetCoulmTop()
	{
		// Rows scrolled past: with surfingTopColumnDivPosY 0 and interval_Y 100, a camera Y of
		// -250 gives 2.5, truncated to 2; the cast truncates toward zero, so a slightly positive Y
		// also gives 0.
		return (int)( -(SurfingCamera.transform.localPosition.y + GlobalData.surfingTopColumnDivPosY) / interval_Y);
	}

	//リポジショニング
	private void RepositionItem( bool refresh )
	{
		// Number of panel rows in the pool, reused as a ring.
		int ColumnMax = noSopCnt / GlobalData.surfingColumnMax;

		// 初期化 panel の項目を初期化
		if( refresh ) {
			for( int i = 0 ; i < noSopCnt ; i++ ) {
				listPanIndex[i] = -1;
			}
			// Resetting prevStartNum makes the top-row check below pass.
			prevStartNum			= GlobalData.INIT_PREV_START_NUM;
		}

		// Without refresh, a list that fits in the pool is not laid out again here.
		if( mList.Count > noSopCnt || refresh ) {
			int surfingTopCulumn = GetCoulmTop(); //どのくらいスクロールしているのかcolumn数

			// Row num uses panel row num % ColumnMax: with ColumnMax 5 and top row 7, rows 7 to 11
			// use panel rows 2, 3, 4, 0, 1, so a row scrolling out frees its panels for the row
			// scrolling in.
			if( prevStartNum != surfingTopCulumn ) {
				prevStartNum = surfingTopCulumn;

				for( int i = 0 ; i < ColumnMax ; i++ ) {

					int num			= surfingTopCulumn + i;
					int PanelRow	= num % ColumnMax;
					
					int setList		= num * GlobalData.FRIEND_BOX_TO_LIST_ROW;
					int setPanel	= PanelRow * GlobalData.FRIEND_BOX_TO_PANEL_ROW;

					// Rows below surfingMinListCountNum or starting past the list end are skipped
					// and keep their panels as they were.
					if( setList >= GlobalData.surfingMinListCountNum ) {

						if( setList < mList.Count ) {
							SetPanelRow(setList, setPanel, -num * interval_Y);		// liset の位置
						}

					}
				}
			}
		}
	}

	/// <summary>
	/// Restyles sprites directly under trans. Type 0 only toggles each with surfingNames; other
	/// types set Black_Background's sprite and size, enable sprites with surfingColorOn, scale each
	/// to its outer size and keep the last Left-pivot sprite and the last other sprite.
	/// </summary>
	public static void WarningIconText( Transform trans  , int type  ){
		
		float width_1_21 = GlobalData.surfingWidthCorrection_2x1;
		float width_2_21 = GlobalData.surfingWidthCorrection_2x2;

		Transform tans_off = null;
		Transform tans_on = null;

		for( int j = 0 ; j < trans.GetChildCount() ; j++ ) {
			Transform	Trans = trans.GetChild(j);

			UISprite uSprite = Trans.GetComponent<UISprite>();

			if( type == 0 ) {
				if( uSprite != null ) {
					uSprite.enabled	= GlobalData.surfingNames;
				}
			} else {
				if( uSprite != null ) {
					if( uSprite.name == "Black_Background" ) {
						uSprite.spriteName = GlobalData.surfingBlackBackgroundSprite;
						uSprite.transform.localScale = new Vector3( uSprite.sprite.inner.width,
						                                            uSprite.sprite.inner.height,
						                                            GlobalData.surfingTitlePositionduring_Z );
					}

					uSprite.enabled = GlobalData.surfingColorOn;
					
					float width		= uSprite.sprite.outer.width;
					float height	= uSprite.sprite.outer.height;

					if( uSprite.pivot == UIWidget.Pivot.Left ) {
						width_1_21	= width;
						
						tans_off	= uSprite.transform;
					} else {
						width_2_21	= width;
						
						tans_on		= uSprite.transform;
					}

					uSprite.transform.localScale = new Vector3(width,
								                               height,
					                                           GlobalData.surfingPortraitPositionZ);
				}
			}
		}

		// width
		if( tans_off != null ) {
			// Both sprites must be found; the shared X base is (width_2_21 - width_1_21) /
			// surfingWidthCorrectionPos, e.g. widths 120 and 80 with a divisor of 2 give 20.
			if( tans_on != null ) {
				float width = (width_2_21 - width_1_21) / GlobalData.surfingWidthCorrectionPos;
			
				Vector3 tans2 = new Vector3(width + GlobalData.surfingPortraitPosition_X, GlobalData.surfingPortraitPosition_Y, GlobalData.surfingPortraitPosition_Z);
				Vector3 tans1 = new Vector3(width - GlobalData.surfingClearPostion_X, GlobalData.surfingClearPostion_Y, GlobalData.surfingClearPostion_Z);
				
				tans_off.localPosition = tans2;
				tans_on.localPosition = tans1;
			}
		}
	}

	private	bool		bThrow;
	
	//一回で表示できる最大人数
	private int			noSopCnt = GlobalData.surfingListMaxCnt;
	
	//今までどれくらい取ったか
	private	int			listCnt;

	/// <summary>
	/// Uid of the tapped entry, held while the free-blog popup and heart request are pending and
	/// read by OpenProfileBox afterwards.
	/// </summary>
	private	string		blogUid;

	/// <summary>
	/// Top row last laid out by RepositionItem; INIT_PREV_START_NUM makes the next layout run.
	/// </summary>
	private	int			prevStartNum;

	/// <summary>
	/// Failed friend requests counted by Error_sendReqFriend against getFriendMax.
	/// </summary>
	private	int				getFriendCnt;
	private	int				getFriendMax		= GlobalData.surfingGetFriendMax;

	//Club招待リスト取得状態
	private	bool			isClubInvite;

	public ProfileBox		profilebox;

	public ClubPlay			clubPlay;
	
	/// <summary>
	/// Pool index of the last tapped portrait panel; ItemPester reads the entry through it.
	/// </summary>
	private	int				dragNum = 0;

	//ブログ連続呼び出しフラグ
	public bool				isBlogSkip;
}//SurfingBox
