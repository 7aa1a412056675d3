/*
 * Runs an in-game shop screen. At startup it builds fixed price tables, lays out the scrolling
 * item grid and drag camera for the screen's aspect ratio, and wires up side buttons, the Escape
 * key and confirmation popups. Purchases paid from an in-game balance go through the unlock window
 * and then a GlobalData.dataProtocol request; its callbacks show a result, refresh the inventory
 * and apply returned money. Real-money purchases open a count popup that hands a store item id to
 * IapItemDb, and plugin events subscribed in OnEnable report back. The result is then sent to the
 * server with retries, and the balance is requested again after a short delay. Many handlers share
 * _tryCount as a retry counter and _price as the pending general item, so each purchase path sets
 * or resets them before sending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;


public partial class CashShop : MonoBehaviour
{
	/// <summary>
	/// Derived in Start from the screen's long-to-short side ratio; used to place the drag camera
	/// and the grid.
	/// </summary>
	private float _shopOffsetX;
	/// <summary>
	/// Transform of the "UIDraggableCamera" object found in Start; SetItemCamera moves it, and
	/// CheckWindow, ShowForm and WaitAndCameraON hide it.
	/// </summary>
	public UnityEngine.Transform awl;
	/// <summary>
	/// The "AuraRoot" object; on screens narrower than 9:16, Start scales it down together with the
	/// grid.
	/// </summary>
	public UnityEngine.GameObject awm;
	/// <summary>
	/// Grid container "NewShopGrid", placed two cells left of the offset and scaled down on narrow
	/// screens.
	/// </summary>
	private UnityEngine.Transform _gridBox;
	private UISlicedSprite _generalTexture;
	private UISlicedSprite _RubyTexture;
	private UISlicedSprite _HeartTexture;
	private UISlicedSprite _childLockTexture;
	/// <summary>
	/// Prefab loaded in Start from "Prf_NewShop_RubyItem"; awq below comes from
	/// "Prf_NewShop_CashShopItem".
	/// </summary>
	public UnityEngine.GameObject awp;
	public UnityEngine.GameObject awq;
	/// <summary>
	/// All five lists are created in Start. The heart, star and general lists get fixed entries
	/// there, and the ruby list is filled by LoadRubyMaketTable.
	/// </summary>
	private BetterList<UnityEngine.GameObject> _rubyList;
	private BetterList<RubyPrice> _rubyDesc;
	private BetterList<HeartPrice> _heartDesc;
	private BetterList<StarPrice> _starDesc;
	private BetterList<GeneralPrice> _imageDesc;
	private UnityEngine.Transform _scroller;
	private UISprite _noticeIcon;
	private UISprite _noticeButton;
	private UILabel _noticeLabel;
	/// <summary>
	/// Shop state read by ProcessMenuItem when _price is null: LICENSE sends a DeletePath request,
	/// NORMAL sends an AttachSolution request, and any other value sends nothing.
	/// </summary>
	public SHOPSTATE axa;
	private NetworkAlertManager _networkAlertManager;
	/// <summary>
	/// Retry counter shared by all the network error handlers here. Each flow sets or resets it
	/// before sending, and the handlers give up once it passes 1 or 3.
	/// </summary>
	private int _tryCount;
	/// <summary>
	/// Arguments of the last JoinDomain call. Error_sendUseInventory resends the position and,
	/// after a second failure, shows the two strings in the error form.
	/// </summary>
	private int _backUpIDPosition;
	private string _backUpIDImagePath;
	private string _backUpIDNamePath;
	private ShortTimeMessage _ShortTimeMessage;
	private UnityEngine.GameObject _unlockBox;
	private UnlockWndScript _unlockWnd;
	private UnityEngine.GameObject _normalBox;
	private UnlockWndScript_Frame _normalWnd;
	private UnityEngine.GameObject _childLockBox;
	private UnlockWndScript_Billboard _childLockWnd;
	public UnityEngine.GameObject queryInstance;
	/// <summary>
	/// Price and item id saved by JoinDomain; ProcessMenuItem sends them when _price is null.
	/// </summary>
	private int _buyPrice;
	private int _buyItemId;
	/// <summary>
	/// Base drag camera position worked out in Start after the aspect correction; SetItemCamera
	/// returns the camera to it or offsets it from there.
	/// </summary>
	private UnityEngine.Vector3 _dragbarPosition;
	private PortraitMgr _portraitMgr;
	private CategoryLogic _categoryLogic;
	private NxSoundMgr _effectSound;
	private bool _onList;
	/// <summary>
	/// Set by WaitAndCameraON once the camera is hidden; while it is true, EnableWindow does
	/// nothing.
	/// </summary>
	private bool _cameraHidden;
	/// <summary>
	/// Pending general item, set by ShowForm(GeneralPrice) and cleared by JoinDomain. When it is
	/// null, ProcessMenuItem uses the _buyPrice path; otherwise it uses this item's fields, which
	/// Recv_sendUseInventory2 and Error_sendUseInventory2 also read.
	/// </summary>
	private GeneralPrice _price;
	/// <summary>
	/// Count popup built on first use by ShowForm(int, UISprite, float) and reused afterwards;
	/// _billingLabel comes from that build, and _billingIcon is its child named "IconLock".
	/// </summary>
	private UnityEngine.GameObject _billingPopup;
	private UISprite _billingIcon;
	private UILabel _billingLabel;
	private BillingPurchase _billingPurchase;
	/// <summary>
	/// Read by recv_PurchaseResultSuccess: false starts CosumeProduct, true clears
	/// _billingPurchase.
	/// </summary>
	private bool _isProductConsumeSuccess;
	/// <summary>
	/// Cleared by SendPurchageResult; recv_PurchaseResultSuccess sets it to the server's
	/// "virt_cash" text.
	/// </summary>
	private string _errorProcessString;
	private UnityEngine.GameObject _newsPopup;
	private UILabel _newsLabel;
	/// <summary>
	/// TStore purchase whose two values SendTStoreResult sends; it is cleared when the result is
	/// accepted or the retries run out.
	/// </summary>
	private TStorePurchage _tstorePurchase;
	private string _shopTextA = string.Empty;
	private string _shopTextB = string.Empty;
	/// <summary>
	/// Category index saved by ShowForm(int, UISprite, float); when Yes is pressed,
	/// BtnProc_BillingPopup turns it into a store item id.
	/// </summary>
	private int _selecetCategory = 0;
	/// <summary>
	/// Developer data passed to PopPurchaseDialog: "payload" for market 0 and an empty string for
	/// the two other markets handled.
	/// </summary>
	private string _vendorData = string.Empty;
	
	// Use this for initialization
	void Awake()
	{
		// 기타 메세지
		UnityEngine.GameObject shortTimePopup = UnityEngine.GameObject.Find( "ShortTimeMessage" );
		// A missing "ShortTimeMessage" object leaves the field null.
		if( shortTimePopup  )
		{
			_ShortTimeMessage = shortTimePopup.GetComponent<ShortTimeMessage>();
		}
		else
		{
			_ShortTimeMessage = null;
		}
		
		
		// Unlike the popup and category lookups, these three boxes are not null-checked.
		// GetComponent on a null result throws, so the scene must contain UnlockBox, NormalBox and
		// ChildLockBox.
		_unlockBox = UnityEngine.GameObject.Find( "UnlockBox" );
		_unlockWnd = _unlockBox.GetComponent<UnlockWndScript>();
		
		// 일반 아이템
		_normalBox = UnityEngine.GameObject.Find( "NormalBox" );
		_normalWnd = _normalBox.GetComponent<UnlockWndScript_Frame>();
		
		_childLockBox = UnityEngine.GameObject.Find( "ChildLockBox" );
		_childLockWnd = _childLockBox.GetComponent<UnlockWndScript_Billboard>();
		
		// Update checks this object's active flag to decide whether Escape closes a window.
		queryInstance = UnityEngine.GameObject.Find( "Get_Ruby" );
		
		
		#region 카테고리 메뉴
		shortTimePopup =
			UnityEngine.GameObject.Find( "ContainerBase" );
		if( shortTimePopup  )
		{
			// Gives CategoryLogic its back reference to this shop during Awake, before any Start
			// runs.
			_categoryLogic = shortTimePopup.GetComponent<CategoryLogic>();
			_categoryLogic.m_CashShop = this;
		}
		else
		{
			_categoryLogic = null;
		}
		#endregion
		
		// 사운드
		_effectSound = NxSoundMgr.CreateObject();
		
	}
	
	void Start()
	{
		// Frees assets that are no longer referenced before the shop loads its prefabs and builds
		// its tables.
		Resources.UnloadUnusedAssets();
		
		// The lists are created here rather than in Awake, so no table can be used until Start has
		// run.
		_rubyList = new BetterList<UnityEngine.GameObject>();
		_rubyDesc = new BetterList<RubyPrice>();
		_heartDesc = new BetterList<HeartPrice>();
		_starDesc = new BetterList<StarPrice>();
		_imageDesc = new BetterList<GeneralPrice>();
		
		//루비 가격 테이블을 읽어온다
		LoadRubyMaketTable();
		
		
		HeartPrice newHeartDesc;
		// Four fixed heart entries (1/34, 2/80, 3/134, 5/200), with icon levels ONE to FOUR.
		newHeartDesc = new HeartPrice( 1, 34, ICONLEVEL.ONE );
		_heartDesc.Add( newHeartDesc );
		newHeartDesc = new HeartPrice( 2, 80, ICONLEVEL.TWO );
		_heartDesc.Add( newHeartDesc );
		newHeartDesc = new HeartPrice( 3, 134, ICONLEVEL.THREE );
		_heartDesc.Add( newHeartDesc );
		newHeartDesc = new HeartPrice( 5, 200, ICONLEVEL.FOUR );
		_heartDesc.Add( newHeartDesc );
		
		StarPrice newStarDesc;
		// Six fixed star entries: the first uses ICONLEVEL.ZERO with the heart date text, and the
		// rest use recovery texts 1 to 5 with rising icon levels.
		newStarDesc = new StarPrice( 1, 50, ICONLEVEL.ZERO, 
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_HEARTDATE ) );
		_starDesc.Add( newStarDesc );
		newStarDesc = new StarPrice( 1, 15, ICONLEVEL.ONE,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM__RECOVERY1 ) );
		_starDesc.Add( newStarDesc );	
		newStarDesc = new StarPrice( 2, 28, ICONLEVEL.TWO,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM__RECOVERY2 ) );
		_starDesc.Add( newStarDesc );
		newStarDesc = new StarPrice( 3, 57, ICONLEVEL.THREE,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM__RECOVERY3 ) );
		_starDesc.Add( newStarDesc );
		newStarDesc = new StarPrice( 4, 130, ICONLEVEL.FOUR,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM__RECOVERY4 ) );
		_starDesc.Add( newStarDesc );
		newStarDesc = new StarPrice( 5, 215, ICONLEVEL.FIVE,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM__RECOVERY5 ) );
		_starDesc.Add( newStarDesc );
		
		
		// 이미지 추가사항
		PortraitMgr portraitMgr = null;
		// Both lookups are optional. Without PortraitMgr no item gets an image; without the
		// preview texture, the material passed to SetItemImage is null.
		Material portraitMat = null;
		
		
		UnityEngine.GameObject _myRoom = UnityEngine.GameObject.Find( "PortraitMgr" );
		if( _myRoom )
		{
			portraitMgr = _myRoom.GetComponent<PortraitMgr>();
		}
		
		_myRoom = UnityEngine.GameObject.Find( "Preview_UI_Texture" );
		if( _myRoom )
		{
			portraitMat = _myRoom.GetComponent<UITexture>().material;
		}
		
		GeneralPrice newGenPriceDesc;
		
		// Arguments: item id, currency type (2 is checked against the queryInstance balance),
		// price, number of days, icon and description. For example, item 4 costs 568 for 30 days.
		newGenPriceDesc = new GeneralPrice(
			1,
			2, 28, 1,
			ICONLEVEL.ZERO,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_ACCESSDESC2 ) );
		// Items 1 and 2 pair the preview with noImageMat and items 3 and 4 with noDataMat; all
		// four use the same two scale vectors.
		if( portraitMgr != null )
		{
			newGenPriceDesc.SetItemImage( portraitMat, new Vector3( 0.0674f, 0.0943f, 0.087f ),
				portraitMgr.noImageMat, new Vector3( 0.155f, 0.212f, 0.26f ) );
		}
		_imageDesc.Add( newGenPriceDesc );
		
		newGenPriceDesc = new GeneralPrice(
			2,
			2, 88, 7,
			ICONLEVEL.ONE,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_ACCESSDESC7 ) );
		if( portraitMgr != null )
		{
			newGenPriceDesc.SetItemImage( portraitMat, new Vector3( 0.0674f, 0.0943f, 0.087f ),
				portraitMgr.noImageMat, new Vector3( 0.155f, 0.212f, 0.26f ) );
		}
		_imageDesc.Add( newGenPriceDesc );
		
		newGenPriceDesc = new GeneralPrice(
			3,
			2, 108, 3,
			ICONLEVEL.ZERO,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_ACCESSDESC4 ) );
		if( portraitMgr != null )
		{
			newGenPriceDesc.SetItemImage( portraitMat, new Vector3( 0.0674f, 0.0943f, 0.087f ),
				portraitMgr.noDataMat, new Vector3( 0.155f, 0.212f, 0.26f ) );
		}
		_imageDesc.Add( newGenPriceDesc );
		
		newGenPriceDesc = new GeneralPrice(
			4,
			2, 568, 30,
			ICONLEVEL.ONE,
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_ACCESSDESC30 ) );
		if( portraitMgr != null )
		{
			newGenPriceDesc.SetItemImage( portraitMat, new Vector3( 0.0674f, 0.0943f, 0.087f ),
				portraitMgr.noDataMat, new Vector3( 0.155f, 0.212f, 0.26f ) );
		}
		_imageDesc.Add( newGenPriceDesc );
		
		// Dividing the longer side by the shorter makes the result the same in either orientation:
		// at 1280x720 or 720x1280, 1280 / 720 * 630 = 1120.
		float originScreenW = Screen.width > Screen.height ? Screen.width : Screen.height;
		float originScreenH = Screen.width < Screen.height ? Screen.width : Screen.height;
		_shopOffsetX = originScreenW / originScreenH * 630.0f;
		
		// None of these Find calls is null-checked, so every named object must exist in the scene.
		_scroller = UnityEngine.GameObject.Find( "ScrollView" ).GetComponent<Transform>();
		
		Vector3 _dragRatio = UnityEngine.GameObject.Find( "DragPanel" ).GetComponent<Transform>().localScale;
		float _dragScale = _dragRatio.x;
		
		awl = UnityEngine.GameObject.Find("UIDraggableCamera").GetComponent<Transform>();
		// Only a starting position; the aspect-corrected _dragbarPosition replaces it at the end
		// of Start.
		awl.localPosition = new Vector3( -_shopOffsetX, 96.0f, 0.0f );
		
		awm = UnityEngine.GameObject.Find("AuraRoot");
		
		_gridBox = UnityEngine.GameObject.Find("NewShopGrid").GetComponent<Transform>();
		float _returnedCameraWidth = _gridBox.gameObject.GetComponent<UIGrid>().cellWidth;
		float _returnedCameraHeight = _gridBox.gameObject.GetComponent<UIGrid>().cellHeight;
		// Puts the grid two cell widths left of the camera's x and 0.4 of a cell height up. For
		// example, with an offset of 1120 and 200-wide cells, x = -1520.
		_gridBox.localPosition = new Vector3( -_shopOffsetX - (_returnedCameraWidth * 2), 
			_returnedCameraHeight * 0.4f, 0.0f );
		
		_generalTexture = UnityEngine.GameObject.Find("NormalCategoryPanel").GetComponent<UISlicedSprite>();
		_RubyTexture = UnityEngine.GameObject.Find("RubyCategoryPanel").GetComponent<UISlicedSprite>();
		_HeartTexture = UnityEngine.GameObject.Find("ImageCategoryPanel").GetComponent<UISlicedSprite>();
		_childLockTexture = UnityEngine.GameObject.Find("ChildLockCategoryPanel").GetComponent<UISlicedSprite>();
		gsText.SetTabButton_CashShop( UnityEngine.GameObject.Find("BtnPanel").transform );
		
		awp = gsResources.Load( "Prf_NewShop_RubyItem" );
		awq = gsResources.Load( "Prf_NewShop_CashShopItem" );
		
		// 기타 메세지 불러오기
		_networkAlertManager = UnityEngine.GameObject.Find("NetworkAlertManager").GetComponent<NetworkAlertManager>();
		
		// 데이터베이스 셋팅
		ShowForm();
		
		ProcessDatabase( true );
		
		// 화면 비율에 맞춘다
		float _milestone = 9.0f/16.0f;
		// Width over height of the current screen, compared with 9:16 (0.5625).
		float _dpWidth = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
		float _current = _dpWidth - _milestone;
		
		Vector3 _dragbar_originRatio = new Vector3(1.0f, 1.0f, 1.0f);
		_dragbarPosition = new Vector3( -_shopOffsetX, 96.0f, 0.0f );
		
		// At 9:16 or wider, only the scroller's x scale grows. At 16:9, 1.778 - 0.5625 = 1.215, so
		// x = 1 + 1.215 / 0.33 ≈ 4.68.
		if( _current >= 0.0f )
		{
			_dragbar_originRatio.x = _dragbar_originRatio.x + 
				_dragbar_originRatio.x * (_current/0.33f);
		}
		else
		{
			// Narrower than 9:16, e.g. 480x960: _dpWidth 0.5 gives _scaleDown 0.889 for the grid
			// and aura, and _scaleUp 0.611, which moves the camera 61.1% of the way from its x
			// toward the grid's x.
			float _scaleDown = _dpWidth / _milestone;
			float _scaleUp = 1.5f - _scaleDown;
			
			Vector3 _scaleRatio = new Vector3(_scaleDown, 
				_scaleDown, 1.0f );
			_gridBox.localScale = _scaleRatio;
			awm.transform.localScale = _scaleRatio;
			
			 _dragbarPosition = new Vector3(_dragbarPosition.x- 
				(_dragbarPosition.x - _gridBox.localPosition.x) * _scaleUp,
			_dragbarPosition.y, _dragbarPosition.z );
			
		}
		
		// Applied after both branches; in the narrow case the scroller keeps scale 1.
		_scroller.localScale = _dragbar_originRatio;
		awl.localPosition = _dragbarPosition;
		
		// 포트레이트 매니저를 캐쉬에 가져온다
		_myRoom = UnityEngine.GameObject.Find("PortraitMgr");
		// Second lookup of PortraitMgr, stored in a field for ShowForm(GeneralPrice) and
		// Recv_sendUseInventory2.
		if( _myRoom != null )
		{
			_portraitMgr = _myRoom.GetComponent<PortraitMgr>();
		}
		
		// 클릭 대기 상태로 만든다
		_onList = false;
	}
	
	void Update()
	{
		// keyevent backbutton;
		if( queryInstance.active == true )
		{
			if( Input.GetKeyDown( KeyCode.Escape ) == true )
			{
				if( _unlockBox.transform.GetChild(0).gameObject.active == true )
				{
					_unlockBox.SetActiveRecursively( false );
					_effectSound.Play( "UI_ESC" );
				}
				else if( _normalBox.transform.GetChild(0).gameObject.active == true )
				{
					_normalBox.SetActiveRecursively( false );
					_effectSound.Play( "UI_ESC" );
				}
				else if( _childLockBox.transform.GetChild(0).gameObject.active == true )
				{
					_childLockBox.SetActiveRecursively( false );
					_effectSound.Play( "UI_ESC" );
				}
			}
		}
	}
	
	// itemCount 는 슬롯에 등록된 물약, 스텟초기화 아이템을 얼마나 표시해야하나 정보.
	private void SetItemCamera( int itemCount )
	{
		// The camera is switched on only while its spring and position are changed, and is
		// switched off again at the end.
		awl.GetComponent<Camera>().enabled = true;
		SpringPosition springPosi = awl.GetComponent<SpringPosition>();
		
		if( springPosi != null )
		{
			springPosi.enabled = true;
			springPosi.target = Vector3.zero;
		}
		
		// With no items, the camera returns to _dragbarPosition with drag scale (-200, 200).
		// Otherwise it sits 35 right and 55 up from there, and the scale's second value grows to
		// 270.
		if( itemCount <= 0 )
		{
			awl.localPosition = _dragbarPosition;
			awl.gameObject.GetComponent<UIDraggableCamera>().scale =
				new Vector2( -200.0f,200.0f );
		}
		else
		{
			awl.localPosition = _dragbarPosition + new Vector3(35.0f, 55.0f, 0.0f);;
			awl.gameObject.GetComponent<UIDraggableCamera>().scale =
				new Vector2( -200.0f,270.0f );
		}
		
		awl.GetComponent<Camera>().enabled = false;
	}
	
	// 측면 버튼 클릭 처리
	private void ControlMenu( GameObject gameObject )
	{
		// Dispatches on the clicked object's name; unknown names do nothing. DB, IAP, Code, Reload
		// and Help also play "UI_SIDE".
		switch( gameObject.name )
		{
		case "sideBtnDB":
			ProcessDatabase();
			// SIDEBTN MUSIC
			_effectSound.Play( "UI_SIDE" );
			break;
		case "sideBtnIAP":
			ToggleDialog();
			// SIDEBTN MUSIC
			_effectSound.Play( "UI_SIDE" );
			break;
		case "sideBtnCode":
			ShowForm();
			// SIDEBTN MUSIC
			_effectSound.Play( "UI_SIDE" );
			break;
		case "sideBtnReload":
			FormatNode();
			// SIDEBTN MUSIC
			_effectSound.Play( "UI_SIDE" );
			break;
		case "sideBtnSound":
			EnableWindow();
			break;
		case "sideBtnHelp":
			// Hides the scroller now; WaitAndCameraON hides the camera 0.4 s later and sets
			// _cameraHidden.
			_scroller.gameObject.SetActiveRecursively( false );
			Coroutine _goScenario =
				StartCoroutine(WaitAndCameraON());
			// SIDEBTN MUSIC
			_effectSound.Play( "UI_SIDE" );
			break;
		case "sideBtnCS":
			GlobalData.Log( "ControlMenu - sideBtnCS" );
			// Opens a confirmation popup whose buttons call Btn_CookieTransOK on this object.
			_ShortTimeMessage.OpenShortTimePopup(
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_COOKIE_TRANS_TITLE ),
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_COOKIE_TRANS_DESC ),
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_COOKIE_TRANS_OK ),
				this.gameObject,
				"Btn_CookieTransOK" );
			break;
		}
	}
	
	void Btn_CookieTransOK( GameObject obj )
	{
		_ShortTimeMessage.Close_Popup();
		
		GlobalData.Log( "Btn_OK_CookieTrans Clicked " + obj.name );
		
		// Only "Yes" sends the request; any other button just closes the popup.
		if( obj.name == "Yes" ) 
		{
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_COME_ON ),
				0.5f );
			// Blocks taps on the message box while the request is pending, until a callback turns
			// the collider back on.
			_ShortTimeMessage.
				messageBox.GetComponent<BoxCollider>().enabled = false;
			
			GlobalData.dataProtocol.AllocateTreeNode( 
				recv_PurchaseResultSuccessForCookie, 
				error_PurchaseResultFailedForCookie );
		}
		
	}
	
	void recv_PurchaseResultSuccessForCookie( string xmlString )
	{
		GlobalData.Log( "recv_PurchaseResultSuccessForCookie 1"+ xmlString);
		XmlDocument xdoc = new XmlDocument();
		try
		{
			xdoc.LoadXml( xmlString );
		}
		catch( System.Xml.XmlException )
		{
		}
		
		// Status, ErrorCode and cash are read as children of the document's first node.
		XmlNode _root = xdoc.FirstChild;
		
		XmlNode _subItem = _root.SelectSingleNode( "Status" );
		String _statusNum = _subItem.InnerText;
		
		GlobalData.Log( "recv_PurchaseResultSuccess 2"+ _subItem.InnerText);
		
		// A nonzero Status closes the popup and re-enables taps but does not return, so the
		// ErrorCode check still runs.
		if( int.Parse(_subItem.InnerText) != 0 )
		{
			GlobalData.Log("printRecvFuncA statue");
			
			_ShortTimeMessage.Close_Popup();
			
			_ShortTimeMessage.
				messageBox.GetComponent<BoxCollider>().enabled = true;
		}
		
		_subItem = _root.SelectSingleNode( "ErrorCode" );
		_statusNum = _subItem.InnerText;
		
		GlobalData.Log( "recv_PurchaseResultSuccess 3"+ _subItem.InnerText);
		
		// Any nonzero ErrorCode stops processing; only 200 and 201 also show a message.
		if( int.Parse(_subItem.InnerText) != 0 )
		{
			if( int.Parse(_subItem.InnerText) == 200 )
			{
				_ShortTimeMessage.Close_Popup();
				
				_ShortTimeMessage.
					messageBox.GetComponent<BoxCollider>().enabled = true;
				_ShortTimeMessage.SetMessage( 
					GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ERROR_MESSAGE_DESC3 ),
					0.5f );
			}
			else if( int.Parse(_subItem.InnerText) == 201 )
			{
				GlobalData.Log("printRecvFuncA _ruby_number");
				
				_ShortTimeMessage.Close_Popup();
				
				_ShortTimeMessage.
					messageBox.GetComponent<BoxCollider>().enabled = true;
				_ShortTimeMessage.SetMessage( 
					"쿠키 부족 메세지란다 얘들아~~",
					0.5f );
			}
			
			return;
		}
		
		XmlNode item = _root.SelectSingleNode( "cash" );
		if( item != null )
		{
			// The returned amount is added to the local GlobalData.PHM.queryInstance balance and
			// shown in the message; for example, a cash value of 30 raises the balance by 30.
			int cashNum = int.Parse( item.InnerText);
			
			// be used popup message
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_EVENT_CLEAR_PURCHASE_MSG2, cashNum.ToString() ),
				0.5f );
			
			_ShortTimeMessage.
				messageBox.GetComponent<BoxCollider>().enabled = true;
			
			GlobalData.PHM.
				queryInstance += cashNum;
			
			GlobalData.Log("recv_Point 6 finish5");
			
		}
		
		
	}
	
	void error_PurchaseResultFailedForCookie()
	{
		// error popup message
		_ShortTimeMessage.SetMessage(
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ERROR ),
			0.5f );
		_ShortTimeMessage.
			messageBox.GetComponent<BoxCollider>().enabled = true;
	}
	
	public void EnableWindow()
	{
		// Does nothing once the help button has hidden the camera. Otherwise it reruns the
		// database step, turns on the manager's gameLink and camera if that object is found, and
		// plays the button sound.
		if( _cameraHidden == false )
		{
			ProcessDatabase( true );
			
			UnityEngine.GameObject cashshopManager =
				UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(33413));
			if( cashshopManager )
			{
				cashshopManager.GetComponent<CashShopManager>().
					gameLink.active = true;
				cashshopManager.GetComponent<CashShopManager>().cam.
					enabled = true;
			}
			
			_effectSound.Play( "UI_BTN" );
		}
	}
	
	//에러팝업
	public void CheckWindow( string idPosition, string nameEnabled )
	{
		// Puts the given text in front of the success text and sizes the icon to its sprite's
		// inner size, then hides the button, camera and scroller so that only the notice shows.
		_noticeLabel.transform.localPosition = new Vector3( 0.0f, 0f, 0.0f);
		_noticeLabel.text = idPosition + GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_SUCCESS_BUY_HEAD ) ;
		
		_noticeIcon.spriteName = nameEnabled;
		float util = _noticeIcon.sprite.inner.width;
		float _ret2 = _noticeIcon.sprite.inner.height;
		_noticeIcon.transform.localScale = new Vector3( util, _ret2 , 0.0f );
		
		_noticeButton.gameObject.active = false;
		
		awl.gameObject.SetActiveRecursively( false );
		_scroller.gameObject.SetActiveRecursively( false );
	}
	
	public void ShowForm( string idPosition, string nameEnabled, bool dataCount )
	{
		_noticeLabel.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f);
		
		// The flag chooses the network error text when true; Error_sendUseInventory passes true
		// after its retry fails.
		if( dataCount == true )
		{
			//db load 실패
			_noticeLabel.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NET_ERROR );
		}
		else
		{
			_noticeLabel.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_SUCCESS_BUY_RELO );
		}
		
		// Unlike CheckWindow, this also hides the icon.
		_noticeIcon.gameObject.active = false;
		_noticeButton.gameObject.active = false;
		
		awl.gameObject.SetActiveRecursively( false );
		_scroller.gameObject.SetActiveRecursively( false );
	}
	
	
	IEnumerator WaitAndCameraON() 
	{
		yield return new WaitForSeconds( 0.4f );
		
		awl.gameObject.SetActiveRecursively( false );
		_cameraHidden = true;
	}
	
	/// <summary>
	/// The arguments are saved first so Error_sendUseInventory can resend them. The price is
	/// checked against the GlobalData.PHM.queryInstance balance.
	/// </summary>
	public void JoinDomain( int idPosition, int nameEnabled, 
		string dataCount, string childLock )
	{
		// 백업
		_tryCount = 0;
		_backUpIDPosition = idPosition;
		_backUpIDImagePath = dataCount;
		_backUpIDNamePath = childLock;
		
		
		// A price above the balance only shows a message and the unlock window stays closed; for
		// example, price 100 with a balance of 80.
		if( idPosition > GlobalData.PHM.queryInstance )
		{
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_GOTO_LICENSE_DESC ),
				0.5f );
		}
		else
		{
			// Clearing _price makes ProcessMenuItem take the _buyPrice/_buyItemId path.
			_price = null;
			
			_buyPrice = idPosition;
			_buyItemId = nameEnabled;
			
			_unlockBox.SetActiveRecursively( true );
			
			
			_unlockWnd.ShowPester( true );
			_unlockWnd.m_nxLabel_RubyCost_Flush.text =
				idPosition.ToString();
			
			_unlockWnd.m_nxLabel_GoldBuy_Flush.text =
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NEED_LICENSE_DESC, nameEnabled );
			
			//license 가격표시
			UILabel temp = _unlockWnd.m_nxLabel_GoldCost_Flush;
			UISprite involve = _unlockWnd.m_nxSprite_RubyIcon_Big;
			if( axa == SHOPSTATE.EQUIP )
			{
				involve.spriteName = "Get_Cash";
			}
			else
				involve.spriteName = "Get_Cash";
			
			involve.
				enabled = true;
			
			involve = _unlockWnd.m_nxSprite_GoldIcon_Big;
			involve.spriteName = "Char_Cash_Big";
			// Sizes the icon to its sprite's inner size so it keeps its pixel dimensions.
			involve.transform.localScale =
				new Vector2(involve.sprite.inner.width, involve.sprite.inner.height);
			_unlockWnd.m_nxSpriteGoldBtn.
				color = new Color32(63,60,42,255);
			
			_unlockWnd.m_nxSpriteRubyBtn.
				spriteName = "Get_Cash";
			
			UILabel temp2 = _unlockWnd.m_nxLabel_RubyBuy_Flush;
			UILabel temp3 = _unlockWnd.m_nxLabel_Restart_Flush;
			temp2.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NEED_LICENSE_INFO );
			temp3.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NEED_LICENSE_INFO2 );
			temp.text = 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NEED_LICENSE_INFO3 );
			
			//이펙트
			_effectSound.Play( "UI_BTN" );
		}
	}
	
	public void ShowForm( GeneralPrice idPosition )
	{
		// 백업
		_price = idPosition;
		
		// 기존에 가지고 있다면
		if( _portraitMgr.m_PhotoFrameUid.ContainsKey( 
				GlobalData.myAccountInfo.idPosition)) 
		{
			_ShortTimeMessage.OpenShortTimePopup(
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ERROR2 ),
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_HAVE_CARD_DESC ),
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_COME_ON ),
				this.gameObject,
				"BtnProcerss_PopupBuyGenItem" );
			
			return;
		}
		BuyGenItemBox( idPosition );
	}
	void BtnProcerss_PopupBuyGenItem( GameObject obj )
	{
		if( obj.name == "Yes" )
		{
			BuyGenItemBox( _price );
		}
		
		_ShortTimeMessage.Close_Popup();
		_effectSound.Play( "UI_SIDE" );
	}
	
	void BuyGenItemBox( GeneralPrice genPrice )
	{
		int ownCash = 0;
		
		string _dbMsg = string.Empty;
		
		string getImagePath = string.Empty;
		
		// dataCount chooses the balance and icon: 1 uses PHM.lastWindow with "Get_Cash_Big", 2
		// uses PHM.queryInstance with "Char_Cash_Big". Any other value leaves the balance at 0, so
		// any positive price counts as too expensive.
		switch( genPrice.dataCount )
		{
		case 1:
			ownCash = GlobalData.PHM.lastWindow;
			
			_dbMsg = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_CHILDSLOT );
			getImagePath = "Get_Cash_Big";
			break;
			
		case 2:
		{
			ownCash = GlobalData.PHM.queryInstance;
			
			getImagePath = "Char_Cash_Big";
			_dbMsg = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ROOM_HEARTPOINT );
		}
			break;
		}
		
		// Starts at 1 here, so in Error_sendUseInventory2 the first failure raises it to 2 and
		// shows the failure message.
		_tryCount = 1;
		//가격꺼내온다
		if( genPrice.nameEnabled > ownCash )
		{
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_LICENSE_NOT_ENIOUGH, _dbMsg),
				0.5f );
			
			return;
		}
		
		_unlockBox.SetActiveRecursively( true );
		
		_unlockWnd.ShowPester( true );
		_unlockWnd.m_nxLabel_RubyCost_Flush.text =
			genPrice.nameEnabled.ToString();
		
		_unlockWnd.m_nxLabel_GoldBuy_Flush.text =
			"" + genPrice.itemName;
		
		UILabel temp = _unlockWnd.m_nxLabel_GoldCost_Flush;
		UISprite involve = _unlockWnd.m_nxSprite_RubyIcon_Big;
		involve.
			enabled = true;
		
		involve = _unlockWnd.m_nxSprite_GoldIcon_Big;
		involve.spriteName = getImagePath;
		involve.transform.localScale =
			new Vector2(involve.sprite.inner.width, involve.sprite.inner.height);
		_unlockWnd.m_nxSpriteGoldBtn.
			color = new Color32(63,60,42,255);
		
		_unlockWnd.m_nxSpriteRubyBtn.
			spriteName = "Get_Cash";
		
		UILabel temp2 = _unlockWnd.m_nxLabel_RubyBuy_Flush;
		UILabel temp3 = _unlockWnd.m_nxLabel_Restart_Flush;
		// Uses the plural form for genPrice.childLock; for item 4 that is 30.
		temp2.text = GlobalData.ResultTextLoad.GetTextPlural( TextDescInfo.TEXT_COME_ON_CLICK_DESC2, genPrice.childLock );
		temp3.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_ARE_YOU_SURE );
		temp.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NEED_LICENSE_INFO3 );
		
		//이펙트
		_effectSound.Play( "UI_BTN" );
	}
	
	public void ProcessMenuItem()
	{
		// The unlock window closes before the request is sent, so the result comes back as a
		// message.
		_unlockBox.SetActiveRecursively( false ); // 구매창
		// A null _price means JoinDomain set up this purchase; otherwise the general item's own
		// currency, price and id are sent.
		if( _price == null )
		{
			if( axa == SHOPSTATE.LICENSE )
			{
				GlobalData.dataProtocol.DeletePath( 
					CommanderOption.NETWORK_WEAR_TYPE, 
					_buyPrice, 
					Recv_sendUseInventory, 
					Error_sendUseInventory );
				
			}
			else if( axa == SHOPSTATE.NORMAL )
			{
				GlobalData.dataProtocol.AttachSolution(
					CommanderOption.NETWORK_USE_ITEM_TYPE,
					_buyPrice,
					((int)ITEMCHANNEL.ONE).ToString(),
					_buyItemId.ToString(),
					Recv_sendUseInventory, 
					Error_sendUseInventory );
			}
		}
		else
		{
			GlobalData.dataProtocol.AttachSolution(
				_price.dataCount,
				_price.nameEnabled, _price.idPosition.ToString(),
				string.Empty,
				Recv_sendUseInventory2, 
				Error_sendUseInventory2 );
		}
	}
	
	private void Recv_sendUseInventory( string xmlData )
	{
		// A non-null node from CheckResponse counts as success; only then are the inventory
		// refreshed and the returned money applied.
		XmlNode itemSet =
			_networkAlertManager.CheckResponse( xmlData );
		GlobalData.Log( xmlData );				
		if( itemSet != null )
		{
			// 구매 완료 메세지 
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_LOVEROOM_TITLE_011 ),
				0.5f );
			_ShortTimeMessage.SetMessageBack( ShortTimeMessage.
			                                 eMSGBACK.CASHSHOP_COMPLETESHOP  );
			
			
			GlobalData.PHM.
				RequestInventory();
			GlobalData.PHM.ApplyMoneyNode( itemSet );
		}
		else
		{
			// 구매 실패 메세지
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PURCHASE_FAIL ),
				0.5f );
		}
	}
	
	private void Error_sendUseInventory()
	{
		// JoinDomain resets the counter to 0, so the first failure makes it 1 and resends once as
		// DeletePath with the saved price. The second failure makes it 2 and shows the error form
		// with the saved strings.
		_tryCount += 1;
		if( _tryCount > 1 )
		{
			ShowForm(
				_backUpIDImagePath,
				_backUpIDNamePath,
				true );
		}
		else
		{
			GlobalData.dataProtocol.DeletePath( 
				CommanderOption.NETWORK_WEAR_TYPE, 
				_backUpIDPosition, 
				Recv_sendUseInventory, 
				Error_sendUseInventory );
		}
	}
	
	//네트워크 요청
	private void Recv_sendUseInventory2( string xmlData )
	{
		XmlNode itemSet =
			_networkAlertManager.CheckResponse( xmlData );
		
		if( itemSet != null )
		{
			
			// 구매 완료 메세지 
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_LOVEROOM_TITLE_011 ),
				0.5f );
			
			
			// 상품에 따라 처리
			if( _price.idPosition == 1 ||
			   _price.idPosition == 2 )
			{
				GlobalData.ajc = _price.idPosition;
				GlobalData.ajb =
					GlobalData.GetServerTime().AddDays( _price.childLock );
				
				
				GlobalData.PHM.
					RequestInventory();
				
				// 포트레이트 셋팅
				if( _portraitMgr != null )
				{
					Material getRet = _portraitMgr.AddPhotoFrameUser(
						GlobalData.myAccountInfo.idPosition,
						_price.idPosition );
				}
				
				// 유저 정보 갱신
				UnityEngine.GameObject getMyroomObj = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(33735));
				if( getMyroomObj != null )
				{
					getMyroomObj.GetComponent<NetworkMyroom>().
						UpdateMyProfile();
				}
				
				// 이펙트
				GlobalMusicManager.Instance.OpenVoice( eVOICE.PURCHASE, 0.3f );
			}
			// Returned money is applied for every successful item, not only items 1 and 2.
			GlobalData.PHM.ApplyMoneyNode( itemSet );
		}
		else
		{
			// 구매 실패 메세지
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PURCHASE_FAIL ),
				0.5f );
		}
	}
	
	private void Error_sendUseInventory2()
	{
		// A second failure only shows the failure message; otherwise the same request is sent
		// again with the _price fields.
		_tryCount += 1;
		if( _tryCount > 1 )
		{
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PURCHASE_FAIL ),
				0.5f );
			return;
		}
		
		GlobalData.dataProtocol.AttachSolution(
			_price.dataCount,
			_price.nameEnabled, _price.idPosition.ToString(),
			string.Empty,
			Recv_sendUseInventory2, 
			Error_sendUseInventory2 );
	}
	
	public void ShowForm( int idPosition, UISprite nameEnabled, float dataCount )
	{
		// 인터넷에 연결되지 않았거나 회원가입을 하지 않았을 경우 가입 화면을 연다.
		if( !GlobalData.als )
		{
			if( GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.NEXON && GlobalData.PHM.namesCache == 0 )
			{
				_ShortTimeMessage.OpenRegistCyletix( 
					GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_HAVE_ACCOUNT_DESC ),
					_categoryLogic.RegistCyletixPlay );
				return;
			}
		}
		
		_selecetCategory = idPosition;
		
		//버튼 비활성
		_ShortTimeMessage.InActivePopupBox();
		
		_ShortTimeMessage.popupCamera.active = true;
		
		// The count popup is built once and then reused. Later calls only rebind its buttons to
		// BtnProc_BillingPopup on this object.
		if( this._billingPopup == null )
		{
			// No, Yes
			this._billingPopup = _ShortTimeMessage
				.Add_ShortTimePrefab( "Prf_ITEM_CountPopup", this.gameObject,
				 "BtnProc_BillingPopup", out _billingLabel );
			
			// lock icon
			int index;
			// Checks children 3, 7, 11 and so on for one named "IconLock"; if several match, the
			// last one wins, and if none does, _billingIcon is not assigned.
			for( index = 3; index < this._billingPopup.transform.GetChildCount(); index+=4 )
			{
				Transform x = this._billingPopup.transform.GetChild( index );
				if(x.name == "IconLock")
				{				
					this._billingIcon = x.GetComponent<UISprite>();
				}
			}
		}
		else
		{
			UILabel temp = _ShortTimeMessage.SetUiBtnMsg( this._billingPopup.transform, this.gameObject,
				"BtnProc_BillingPopup" );
		}
		
		// The count is cast to int, so 2.9 shows as 2.
		this._billingLabel.text = 
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_BUY_GOODS_DESC, 
			                           (int)dataCount );
		this._billingIcon.spriteName = 
			nameEnabled.spriteName;
		
		this._billingIcon.spriteName = 
			nameEnabled.spriteName;
		
		// Draws the icon at 80% of the source sprite's inner size.
		this._billingIcon.transform.localScale =
			new Vector3( nameEnabled.sprite.inner.width * 0.8f, 
				nameEnabled.sprite.inner.height * 0.8f, 0.0f );
		
		this._billingPopup.SetActiveRecursively( true );
		bool ret0 = this._billingPopup.GetComponent<Animation>().Play();
		
		bool ret = _effectSound.Play( "UI_BTN" );
	}
	
	void BtnProc_BillingPopup( GameObject obj )
	{
		_ShortTimeMessage.Close_Popup();
		
		if( obj.name == "No" ) 
		{
			return;
		}
		
		int backupProcess = _selecetCategory;
		
		GlobalData.Log
			( "---@Btn_Process_BillingPopup - " +  _selecetCategory );
		
		// Store purchases start only on Android; on other platforms, Yes just closes the popup.
		if( Application.platform == RuntimePlatform.Android )
		{
			_ShortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PURCHAS_DESC ), 0.5f );			
			
			_ShortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = false;
			
			// Market 0 passes "payload" as developer data, while Item_Zenvitia and Item_new pass
			// an empty string; any other market value opens no dialog.
			if( IapItemDb.Instance().iapMarket == 0 )
			{
				_vendorData = "payload";
				IapItemDb.Instance().PopPurchaseDialog( IapItemDb.Instance().ItemId( backupProcess ), _vendorData );
				
			}
			else if( IapItemDb.Instance().iapMarket == Item_Infor_info.Item_Zenvitia )
			{
				_vendorData = string.Empty;
				IapItemDb.Instance().PopPurchaseDialog( IapItemDb.Instance().ItemId( backupProcess ), _vendorData );
			}
			else if( IapItemDb.Instance().iapMarket == Item_Infor_info.Item_new )
			{
				_vendorData = string.Empty;
				IapItemDb.Instance().PopPurchaseDialog( IapItemDb.Instance().ItemId( backupProcess ), _vendorData );
			}
		}
	}
	
	public void ProcessDatabase( string idPosition )
	{	
		GlobalData.Log( "확인해 주세요 // billingPurchageSuccessEvent" );
		
		_ShortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PURCHAS_COMPLETE ), 0.5f );
	}
	
	
	public void FormatNode( string idPosition )
	{
		if( idPosition == "OK" )
		{
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PACKET_CASH_SEND_COMPLETE ), 0.5f );
		}
		else
		{
			_ShortTimeMessage.SetMessage( 
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PACKET_CASH_SEND_COMPLETE ), 0.5f );
		}
	}
	
	private void SendPurchageResult()
	{
		// Sends the package from IapItemDb, the market number, the stored purchase's two values
		// and an MD5 of the first value. _billingPurchase must be set before this runs.
		var _package = IapItemDb.Instance().FormatNode;		
		
		GlobalData.Log("SendPurchageResult -----  _package = " + _package);
		
		_errorProcessString = null;
		
		GlobalData.dataProtocol.UpdateDeployment(
			_package, 
			IapItemDb.Instance().iapMarket.ToString(),
			_billingPurchase.lastColor,
			_billingPurchase.lastWindow,
			FileHashUtil.Md5Sum( _billingPurchase.lastColor ),
			string.Empty,
			string.Empty,
			recv_PurchaseResultSuccess, 
			error_PurchaseResultFailed );
	}
	
	void recv_PurchaseResultSuccess( string xmlString )
	{
		XmlDocument xdoc = new XmlDocument();
		
		GlobalData.Log
			("recv_PurchaseResultSuccess" + xmlString );
		GlobalData.Log
			("recv_PurchaseResultSuccess // check");
		
		try
		{
			xdoc.LoadXml( xmlString );
		}
		catch( System.Xml.XmlException )
		{
		}
		
		XmlNode _root = xdoc.FirstChild;
		
		XmlNode _subItem = _root.SelectSingleNode( "Status" );
		String _statusNum = _subItem.InnerText;
		
		GlobalData.Log( "recv_PurchaseResultSuccess 2"+ _subItem.InnerText);
		
		// A nonzero Status closes the popup, refreshes the balance and stops; the product is not
		// consumed on this path.
		if( int.Parse(_subItem.InnerText) != 0 )
		{
			GlobalData.Log("printRecvFuncA statue");
			
			_ShortTimeMessage.Close_Popup();
			
			_ShortTimeMessage.
				messageBox.GetComponent<BoxCollider>().enabled = true;
			
			StartCoroutine( RequestRubyCount() );
			
			return;
		}
		
		_subItem = _root.SelectSingleNode( "ErrorCode" );
		_statusNum = _subItem.InnerText;
		
		GlobalData.Log( "recv_PurchaseResultSuccess 3"+ _subItem.InnerText);
		
		// A nonzero ErrorCode closes the popup only for 200 and 201, and every nonzero code stops
		// without refreshing the balance.
		if( int.Parse(_subItem.InnerText) != 0 )
		{
			if( int.Parse(_subItem.InnerText) == 200 )
			{
				GlobalData.Log("printRecvFuncA _ruby_number");
				
				_ShortTimeMessage.Close_Popup();
				
				_ShortTimeMessage.
					messageBox.GetComponent<BoxCollider>().enabled = true;
			}
			else if( int.Parse(_subItem.InnerText) == 201 )
			{
				GlobalData.Log("printRecvFuncA _ruby_number");
				
				_ShortTimeMessage.Close_Popup();
				
				_ShortTimeMessage.
					messageBox.GetComponent<BoxCollider>().enabled = true;
			}
			
			return;
		}
		
		// 캐쉬 결제 성공
		if( _isProductConsumeSuccess == false )
		{
			var _package = IapItemDb.Instance().FormatNode;		
			
			StartCoroutine( CosumeProduct( _package ) );
		}
		else
		{
			_billingPurchase = null;
		}
		
		XmlNode item = _root.SelectSingleNode( "virt_cash" );
		if( item != null )
		{
			_errorProcessString = item.InnerText;
		}
		
		_ShortTimeMessage.Close_Popup();
		_ShortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = true;
		
		// Reset so the balance request gets its own full set of retries in Error_sendReqInventory.
		_tryCount = 0;
		StartCoroutine( RequestRubyCount() );
		
	}
	
	void error_PurchaseResultFailed()
	{
		_tryCount +=1;
		
		GlobalData.Log("error_PurchaseResultFailed 0");
		
		// Counts failures in the shared _tryCount. Starting from 0, the result is resent after
		// failures 1 to 3, and the fourth failure gives up and closes the popup.
		if( _tryCount > 3 )
		{
			
			GlobalData.Log("error_PurchaseResultFailed 1");
			
			_ShortTimeMessage.Close_Popup();
			
			_ShortTimeMessage.
				messageBox.GetComponent<BoxCollider>().enabled = true;
			
			return;
		}
		
		SendPurchageResult();
	}
	
	IEnumerator RequestRubyCount() 
	{
		// Waits 0.3 s before asking the server for the balance.
		yield return new WaitForSeconds( 0.3f );
		
		GlobalData.dataProtocol.CloseServer(
			Recv_sendReqInventory, 
			Error_sendReqInventory );
	}
	
	private void Error_sendReqInventory()
	{
		_tryCount +=1;
		// Retries through RequestRubyCount until the counter passes 3, then resets it to 0 and
		// stops.
		if( _tryCount > 3 )
		{
			
			GlobalData.Log("Error_sendReqInventory 1");
			
			_tryCount = 0;
			
			return;
		}
		
		StartCoroutine( RequestRubyCount() );
	}
	
	void OpenNewsGPopup( string serverMsg )
	{
		_ShortTimeMessage.InActivePopupBox();
		
		_ShortTimeMessage.popupCamera.active = true;
		_ShortTimeMessage.blackMask.active = false;
		// Built once; _newsLabel comes from that build, and later calls reuse both and just
		// replace the text. The black mask is switched off for this popup.
		if( this._newsPopup == null )
		{
			// No, Yes
			this._newsPopup = _ShortTimeMessage
				.Add_ShortTimePrefab( "ShortPopBoxMessageNolabelPrefab", this.gameObject,
			                     "Btn_Full_Accecpt", out _newsLabel );
		}
		
		this._newsLabel.text = serverMsg;
		
		this._newsPopup.SetActiveRecursively( true );
		this._newsPopup.GetComponent<Animation>().Play();
		
		_effectSound.Play( "UI_BTN" );


	}
	
	void PurchageCompletedMsg()
	{
		// 구매 완료 메세지 
		_ShortTimeMessage.Close_Popup();
		
		_ShortTimeMessage.SetMessage( 
			GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_LOVEROOM_TITLE_011 ),
			0.5f );
		
		// 이펙트
		GlobalMusicManager.Instance.OpenVoice( eVOICE.PURCHASE, 0.3f );
	}
	
	IEnumerator CosumeProduct( string sku ) 
	{
		
		GlobalData.Log( "CosumeProduct 1" );
		
		// Waits 0.3 s before asking the Android plugin to consume the product.
		yield return new WaitForSeconds( 0.3f );
		
		
		GlobalData.Log( "CosumeProduct 2" );
		
		SOLMEVIAAndroidPluginManager.Instance().ConsumeProduct( sku );
	}
	
	
	// 결제상세
	void OnEnable()
	{		
		// Each plugin event gets a handler here, and OnDisable removes the same handler. A
		// disabled shop therefore stops receiving events, and enabling it again does not add a
		// second copy.
		SOLMEVIAAndroidPluginManager.billingPurchageSuccessEvent += ShowForm;
		SOLMEVIAAndroidPluginManager.billingPurchageFailEvent += ProcessDatabase;
		SOLMEVIAAndroidPluginManager.billingConsumeSuccessEvent += EnableWindow;
		SOLMEVIAAndroidPluginManager.billingConsumeFailEvent += CheckWindow;
		
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent += ToggleDialog;
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent += FormatNode;		
		
		SOLMEVIAAndroidPluginManager.tstorePurchaseCancleEvent += JoinDomain;
		SOLMEVIAAndroidPluginManager.tstoreItemQueryErrorEvent += ProcessMenuItem;
		SOLMEVIAAndroidPluginManager.tstoreItemPurchageErrorEvent += SplitMemory;
		SOLMEVIAAndroidPluginManager.tstoreItemPurchaseCompleteEvent += FindPartition;
		SOLMEVIAAndroidPluginManager.tstoreItemAuthErrorEvent += ExtractAssistant;
		SOLMEVIAAndroidPluginManager.tstoreItemAuthInfoEvent += ViewStub;
		SOLMEVIAAndroidPluginManager.tstoreErrorEvent += DeleteActivator;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestSuccessEvent += FreeControl;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestErrorEvent += RegisterDialog;
		
		SOLMEVIAAndroidPluginManager.afreecaSuccessSendPlaymentInfoEvent += OnSuccessAfreecaSendPlaymentInfo;
		SOLMEVIAAndroidPluginManager.afreecaFailedSendPlaymentInfoEvent += OnFailedAfreecaSendPlaymentInfo;
	}
	
	void OnDisable()
	{
		SOLMEVIAAndroidPluginManager.billingPurchageSuccessEvent -= ShowForm;
		SOLMEVIAAndroidPluginManager.billingPurchageFailEvent -= ProcessDatabase;
		SOLMEVIAAndroidPluginManager.billingConsumeSuccessEvent -= EnableWindow;
		SOLMEVIAAndroidPluginManager.billingConsumeFailEvent -= CheckWindow;
		
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent -= ToggleDialog;
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent -= FormatNode;		
		
		SOLMEVIAAndroidPluginManager.tstorePurchaseCancleEvent -= JoinDomain;
		SOLMEVIAAndroidPluginManager.tstoreItemQueryErrorEvent -= ProcessMenuItem;
		SOLMEVIAAndroidPluginManager.tstoreItemPurchageErrorEvent -= SplitMemory;
		SOLMEVIAAndroidPluginManager.tstoreItemPurchaseCompleteEvent -= FindPartition;
		SOLMEVIAAndroidPluginManager.tstoreItemAuthErrorEvent -= ExtractAssistant;
		SOLMEVIAAndroidPluginManager.tstoreItemAuthInfoEvent -= ViewStub;
		SOLMEVIAAndroidPluginManager.tstoreErrorEvent -= DeleteActivator;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestSuccessEvent -= FreeControl;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestErrorEvent -= RegisterDialog;
		
		SOLMEVIAAndroidPluginManager.afreecaSuccessSendPlaymentInfoEvent -= OnSuccessAfreecaSendPlaymentInfo;
		SOLMEVIAAndroidPluginManager.afreecaFailedSendPlaymentInfoEvent -= OnFailedAfreecaSendPlaymentInfo;
	}
	
	public void CheckWindow( string idPosition )
	{
		GlobalData.Log( "utilityCheckWindow - " );
	}
	
	public void JoinDomain( string idPosition )
	{
		GlobalData.Log( "utilityJoinDomain - " );
		_ShortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_PURCHASE_CANCEL ), 0.5f );
	}
	
	public void ProcessMenuItem( string idPosition )
	{
		GlobalData.Log( "tstoreItemQueryErrorEvent - " );
		_ShortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_NOT_QUEARY_ITEM ), 0.5f );
	}
	
	
	public void SplitMemory( string idPosition )
	{
		GlobalData.Log( "utilitySplitMemory - " );
		_ShortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_BUY_ITEM_FAIL ), 0.5f );
	}
	
	public void FindPartition( string idPosition )
	{
		GlobalData.Log( "utilityFindPartition - " );
	}
	
	public void ExtractAssistant( string idPosition )
	{
		GlobalData.Log( "tstoreItemAuthErrorEvent - " );
		
		// On an auth error, asks IapItemDb to authorize its current package again.
		IapItemDb.Instance().AuthItem(
			IapItemDb.Instance().FormatNode );
	}
	
	public void ViewStub( string idPosition )
	{
		GlobalData.Log( "tstoreItemAuthInfoEvent - " );
	}

	public void DeleteActivator( string idPosition )
	{
		GlobalData.Log( "tstoreErrorEvent - " );
		
		_ShortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TEXT_DISCOU_CONNECTION ), 0.5f );
	}
	
	private void SendTStoreResult()
	{
		// Same request as SendPurchageResult, but built from _tstorePurchase, which must be set
		// before this runs.
		var _package = IapItemDb.Instance().FormatNode;		
		
		GlobalData.dataProtocol.UpdateDeployment(
			_package, 
			IapItemDb.Instance().iapMarket.ToString(),
			_tstorePurchase.idPosition,
			_tstorePurchase.nameEnabled,
			FileHashUtil.Md5Sum( _tstorePurchase.idPosition ),
			string.Empty,
			string.Empty,
			RecvTstoreResult, 
			error_TStoreResultFailed );
	}
	
	private void RecvTstoreResult( string xmlString )
	{
		XmlDocument xdoc = new XmlDocument();
		
		try
		{
			// Unlike the other parsers here, unreadable XML logs the text and stops.
			xdoc.LoadXml( xmlString );
		}
		catch( System.Xml.XmlException )
		{
			GlobalData.Log( xmlString );
			return;
		}
		
		XmlNode _root = xdoc.FirstChild;
		
		XmlNode _subItem = _root.SelectSingleNode( "Status" );
		String _statusNum = _subItem.InnerText;
		
		GlobalData.Log( "recv_PurchaseResultSuccess 2"+ _subItem.InnerText);
		
		if( int.Parse(_subItem.InnerText) != 0 )
		{
			GlobalData.Log("printRecvFuncA statue");
			
			_ShortTimeMessage.Close_Popup();
			
			_ShortTimeMessage.
				messageBox.GetComponent<BoxCollider>().enabled = true;
			
			StartCoroutine( RequestRubyCount() );
			
			return;
		}
		
		_subItem = _root.SelectSingleNode( "ErrorCode" );
		_statusNum = _subItem.InnerText;
		
		GlobalData.Log( "recv_PurchaseResultSuccess 3"+ _subItem.InnerText);
		
		if( int.Parse(_subItem.InnerText) != 0 )
		{
			if( int.Parse(_subItem.InnerText) == 200 )
			{
				GlobalData.Log("printRecvFuncA _ruby_number");
				
				_ShortTimeMessage.Close_Popup();
				
				_ShortTimeMessage.
					messageBox.GetComponent<BoxCollider>().enabled = true;
			}
			else if( int.Parse(_subItem.InnerText) == 201 )
			{
				GlobalData.Log("printRecvFuncA _ruby_number");
				
				_ShortTimeMessage.Close_Popup();
				
				_ShortTimeMessage.
					messageBox.GetComponent<BoxCollider>().enabled = true;
			}
			
			return;
		}
		
		// 캐쉬 결제 성공
		_ShortTimeMessage.Close_Popup();
		_ShortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = true;
		
		StartCoroutine( RequestRubyCount() );
		_tstorePurchase = null;
	}
	
	private void error_TStoreResultFailed()
	{
		_tryCount +=1;
		
		GlobalData.Log("error_PurchaseResultFailed 0");
		
		// Shares _tryCount with the other handlers; once it passes 3, the user sees a message and
		// the stored purchase is dropped.
		if( _tryCount > 3 )
		{
			_ShortTimeMessage.SetMessage( "Purchase result could not be sent.", 0.5f );
			
			GlobalData.Log("error_PurchaseResultFailed 1");
			
			_tstorePurchase = null;
			return;
		}
		
		SendTStoreResult();
	}
	
	public void RegisterDialog( string idPosition )
	{
		GlobalData.Log( "tstorePlaymentRequestErrorEvent - " );
		
		// Shows the event's string itself as the message.
		_ShortTimeMessage.SetMessage( idPosition, 0.5f );
	}
	
	// AfreecaTV
	void SendAfreecaSendPlayInfo(int index)
	{
		// Reports only for the Item_mock market, only on Android, and only when GlobalData.cpData
		// has an entry for index; the value is sent with GooglePlay and KRW.
		if( IapItemDb.Instance().iapMarket == Item_Infor_info.Item_mock )
		{
			CashPriceInfo cashPriceInfo = GlobalData.cpData.GetCashPriceInfo(index);
			
			if( cashPriceInfo != null )
			{
				if( Application.platform == RuntimePlatform.Android )
				{					
					SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().SendPlaymentInfo(AfreecaMarketType.GooglePlay, cashPriceInfo.abr, AfreecaCurrency.KRW);
				}
			}
		}
	}
	
	private void OnSuccessAfreecaSendPlaymentInfo(string empity)
	{
		GlobalData.Log("-OnSuccessAfreecaSendPlaymentInfo--");
		GlobalData.Log("-OnSuccessAfreecaSendPlaymentInfo--");
		GlobalData.Log("-OnSuccessAfreecaSendPlaymentInfo--");
		GlobalData.Log("-OnSuccessAfreecaSendPlaymentInfo--");
	}
	
	private void OnFailedAfreecaSendPlaymentInfo(string errormsg)
	{
		GlobalData.Log("-OnFailedAfreecaSendPlaymentInfo--");
		GlobalData.Log("-OnFailedAfreecaSendPlaymentInfo--");
		GlobalData.Log("-OnFailedAfreecaSendPlaymentInfo--");
		GlobalData.Log("-OnFailedAfreecaSendPlaymentInfo--");
	}
}
