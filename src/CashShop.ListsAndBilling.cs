using System.Xml;
using LitJson;
using UnityEngine;

/// <summary>
/// The other half of the cash shop: the four lists behind the side buttons, the ruby price table,
/// and the store messages that CashShop.OnEnable attaches (a paid purchase is reported to the
/// server, then the balance is asked for again).
/// </summary>
public partial class CashShop
{
	// Which list the rows show: 0 none, 1 heart (ShowForm), 2 general (ProcessDatabase),
	// 3 ruby (ToggleDialog), 4 licence (FormatNode).
	private int _shownList;

	/// <summary>
	/// Reads the ruby prices from the text asset of this name: one element a row with the
	/// attributes count, price, icon, index (the store's product index) and discount.
	/// </summary>
	private void LoadRubyMaketTable()
	{
		_rubyDesc.Clear();
		TextAsset asset = Resources.Load( "RubyMaketTable", typeof(TextAsset) ) as TextAsset;
		if( asset == null || string.IsNullOrEmpty( asset.text ) )
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml( asset.text );
		foreach( XmlNode row in doc.DocumentElement.ChildNodes )
		{
			if( row.Attributes == null || row.Attributes["count"] == null || row.Attributes["price"] == null )
			{
				continue;
			}
			XmlAttribute icon = row.Attributes["icon"];
			XmlAttribute index = row.Attributes["index"];
			XmlAttribute discount = row.Attributes["discount"];
			_rubyDesc.Add( new RubyPrice(
				int.Parse( row.Attributes["count"].Value ),
				float.Parse( row.Attributes["price"].Value, System.Globalization.CultureInfo.InvariantCulture ),
				icon != null ? int.Parse( icon.Value ) : 0,
				index != null ? int.Parse( index.Value ) : _rubyDesc.size,
				discount != null ? discount.Value : null ) );
		}
	}

	/// <summary>
	/// Takes the rows of the shown list away. With true the shop closes too: its root and camera go
	/// inactive until one of the lists is opened again.
	/// </summary>
	public void ProcessDatabase( bool idPosition )
	{
		if( _noticeLabel == null )
		{
			_noticeLabel = GameObject.Find( "NoticeLabel" ).GetComponent<UILabel>();
			_noticeIcon = GameObject.Find( "NoticeIcon" ).GetComponent<UISprite>();
			_noticeButton = GameObject.Find( "NoticeButton" ).GetComponent<UISprite>();
		}
		for( int i = 0; i < _rubyList.size; i++ )
		{
			Destroy( _rubyList[i] );
		}
		_rubyList.Clear();
		_shownList = 0;
		_onList = false;
		if( idPosition )
		{
			awm.SetActiveRecursively( false );
			awl.gameObject.SetActiveRecursively( false );
		}
	}

	// 하트 (side button "sideBtnCode")
	public void ShowForm()
	{
		axa = SHOPSTATE.NORMAL;
		OpenList( 1, _heartDesc.size, _generalTexture );
	}

	// 일반 아이템 (side button "sideBtnDB")
	public void ProcessDatabase()
	{
		axa = SHOPSTATE.NORMAL;
		OpenList( 2, _imageDesc.size, _HeartTexture );
	}

	// 루비 (side button "sideBtnIAP")
	public void ToggleDialog()
	{
		axa = SHOPSTATE.NORMAL;
		OpenList( 3, _rubyDesc.size, _RubyTexture );
	}

	// 라이센스 (side button "sideBtnReload")
	public void FormatNode()
	{
		axa = SHOPSTATE.LICENSE;
		OpenList( 4, _starDesc.size, _childLockTexture );
	}

	/// <summary>
	/// Opens the shop on one list: a row a price, named by its index, whose button calls
	/// BtnProc_ShopItem. Only the chosen tab stays lit.
	/// </summary>
	private void OpenList( int list, int count, UISlicedSprite tab )
	{
		ProcessDatabase( false );
		awm.SetActiveRecursively( true );
		awl.gameObject.SetActiveRecursively( true );
		_scroller.gameObject.SetActiveRecursively( true );
		_noticeLabel.gameObject.active = false;
		_noticeIcon.gameObject.active = false;
		_noticeButton.gameObject.active = false;
		_generalTexture.enabled = tab == _generalTexture;
		_RubyTexture.enabled = tab == _RubyTexture;
		_HeartTexture.enabled = tab == _HeartTexture;
		_childLockTexture.enabled = tab == _childLockTexture;
		_shownList = list;
		for( int i = 0; i < count; i++ )
		{
			GameObject row = (GameObject)Instantiate( list == 3 ? awp : awq );
			row.name = i.ToString();
			row.transform.parent = _gridBox;
			row.transform.localScale = Vector3.one;
			UIButtonMessage message = row.GetComponent<UIButtonMessage>();
			message.target = gameObject;
			message.functionName = "BtnProc_ShopItem";
			UILabel label = row.GetComponentInChildren<UILabel>();
			if( label != null )
			{
				label.text = RowText( list, i );
			}
			_rubyList.Add( row );
		}
		_gridBox.GetComponent<UIGrid>().Reposition();
		SetItemCamera( count );
		_onList = true;
	}

	private string RowText( int list, int i )
	{
		switch( list )
		{
		case 1: return _heartDesc[i].idPosition + " / " + _heartDesc[i].nameEnabled;
		case 2: return _imageDesc[i].itemName + " / " + _imageDesc[i].nameEnabled;
		case 3: return _rubyDesc[i].idPosition + " / " + _rubyDesc[i].payment;
		default: return _starDesc[i].strDiscount + " / " + _starDesc[i].nameEnabled;
		}
	}

	/// <summary>
	/// A row of the shown list was pressed: rubies go to the store's count popup, general items to
	/// their purchase box, hearts and licences to the unlock box with their price and count.
	/// </summary>
	void BtnProc_ShopItem( GameObject obj )
	{
		int i = int.Parse( obj.name );
		switch( _shownList )
		{
		case 1:
			JoinDomain( _heartDesc[i].nameEnabled, _heartDesc[i].idPosition, "Char_Cash_Big", _heartDesc[i].idPosition.ToString() );
			break;
		case 2:
			ShowForm( _imageDesc[i] );
			break;
		case 3:
			ShowForm( _rubyDesc[i].nameEnabled, obj.GetComponentInChildren<UISprite>() ?? obj.GetComponent<UISprite>(), _rubyDesc[i].idPosition );
			break;
		case 4:
			JoinDomain( _starDesc[i].nameEnabled, _starDesc[i].idPosition, "Char_Cash_Big", _starDesc[i].strDiscount );
			break;
		}
	}

	/// <summary>
	/// The store's paid purchase (its purchase record as JSON, with the record itself and its
	/// signature): kept in _billingPurchase and reported to the server by SendPurchageResult.
	/// </summary>
	public void ShowForm( string idPosition )
	{
		JsonData purchase = JsonMapper.ToObject( idPosition );
		_billingPurchase = new BillingPurchase();
		_billingPurchase.idPosition = ReadJson( purchase, "orderId" );
		_billingPurchase.nameEnabled = ReadJson( purchase, "packageName" );
		_billingPurchase.dataCount = ReadJson( purchase, "productId" );
		_billingPurchase.childLock = ReadJson( purchase, "purchaseTime" );
		_billingPurchase.nextQuery = ReadJson( purchase, "purchaseState" );
		_billingPurchase.childFilter = ReadJson( purchase, "developerPayload" );
		_billingPurchase.queryInstance = ReadJson( purchase, "purchaseToken" );
		_billingPurchase.lastColor = ReadJson( purchase, "originalJson" );
		_billingPurchase.lastWindow = ReadJson( purchase, "signature" );
		_isProductConsumeSuccess = false;
		_tryCount = 0;
		SendPurchageResult();
	}

	static string ReadJson( JsonData data, string key )
	{
		return data.IsObject && data.ContainsKey( key ) && data[key] != null ? data[key].ToString() : null;
	}

	// 결제 API2 성공: the same purchase record as ShowForm(string).
	public void ToggleDialog( string idPosition )
	{
		ShowForm( idPosition );
	}

	// 상품 소모 성공
	public void EnableWindow( string idPosition )
	{
		_isProductConsumeSuccess = true;
		_billingPurchase = null;
	}

	/// <summary>
	/// The T store's paid purchase: its transaction id and receipt, separated by '|', kept in
	/// _tstorePurchase and reported to the server by SendTStoreResult.
	/// </summary>
	public void FreeControl( string idPosition )
	{
		string[] parts = idPosition.Split( '|' );
		_tstorePurchase = new TStorePurchage();
		_tstorePurchase.idPosition = parts[0];
		_tstorePurchase.nameEnabled = parts.Length > 1 ? parts[1] : string.Empty;
		_tryCount = 0;
		SendTStoreResult();
	}

	/// <summary>
	/// The balance after a reported purchase: the money nodes are applied to PHM, and a purchase
	/// that the server confirmed (virt_cash) ends with the completed message.
	/// </summary>
	private void Recv_sendReqInventory( string xmlData )
	{
		XmlNode root = _networkAlertManager.CheckResponse( xmlData );
		if( root == null )
		{
			Error_sendReqInventory();
			return;
		}
		_tryCount = 0;
		GlobalData.PHM.ApplyMoneyNode( root );
		if( _errorProcessString != null )
		{
			_errorProcessString = null;
			PurchageCompletedMsg();
			SendAfreecaSendPlayInfo( _selecetCategory );
		}
	}

	// 뉴스 팝업 확인
	void Btn_Full_Accecpt( GameObject obj )
	{
		_ShortTimeMessage.Close_Popup();
		if( this._newsPopup != null )
		{
			this._newsPopup.SetActiveRecursively( false );
		}
	}
}
