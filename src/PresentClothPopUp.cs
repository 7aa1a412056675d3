/*
 * A popup that shows an item being given to another user and reports the chosen period and the
 * typed text back to the caller. InitControls runs first and caches child widgets. It finds each
 * one by the popup's own GameObject name plus a fixed suffix, and points each button message back
 * at this object. Show then fills the labels, price icon, layout and three period buttons from an
 * SItemInfo, stores the two callbacks and activates the hierarchy. Button presses reach OnPresent
 * or OnCancle, which call the stored callbacks, and Hide deactivates everything and clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using P31;
using TStore;


public class PresentClothPopUp : MonoBehaviour {

	/// <summary>
	/// Receives the text typed in the input field and the period picked by OnPresent (14, 21 or
	/// 28).
	/// </summary>
	public delegate void OnExcutePresent(string msg,int selPeriod);
	public delegate void OnExcuteCancle();
	
	
	/// <summary>
	/// Set by Show and cleared by Hide; OnPresent and OnCancle call them only when non-null, so a
	/// press after Hide does nothing.
	/// </summary>
	OnExcutePresent		m_funcExcutePresent	= null;
	OnExcuteCancle		m_funcExcuteCancle	= null;
	
	/// <summary>
	/// Slots 0, 1 and 2 hold the silver, gold and cash lock buttons found under _BtnLockList; Show
	/// checks only slot 0 for null, so it assumes that when slot 0 is set, the other two are set as
	/// well.
	/// </summary>
	GameObject[]		m_listBtnBase = new GameObject[3];
	UITexture			m_uiMat;
	UILabel				m_uiItemNamesTitle;
	
	UILabel				m_uiBtnName;
	UILabel				m_uiBtnLock;
	UILabel				m_uiBtnQuery;
	UILabel				m_uiBtnFilter;
	UILabel				m_uiPeriodLabel;
	
	UISlicedSprite		m_uiInputSprite;
	
	
	UISprite			m_uiIconPt;

	GameObject			m_objBtnLockBtn;
	GameObject			m_objBtnLockBase;

		
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// GameObject.Find only returns active objects, so this must run while the popup hierarchy is
	/// active, and before Show, which reads the cached references.
	/// </summary>
	public void InitControls()
	{
		GameObject obj = null;
		
		string strObjName = gameObject.name;
		
		//item name display
		obj = GameObject.Find( strObjName + "_SpriItemName_Label" );
		if( obj != null )
			m_uiItemNamesTitle	= obj.GetComponent<UILabel>();
		
		obj = GameObject.Find( strObjName + "_SpriBtnLock" );
		if( obj != null )
			m_uiBtnLock = obj.GetComponent<UILabel>();

		
		obj = GameObject.Find( strObjName + "_SpriInputMsg_Name" );
		if( obj != null )
			m_uiBtnName = obj.GetComponent<UILabel>();

		//lock buttons actually.
		m_objBtnLockBtn = GameObject.Find( strObjName + "_BtnLock" );

		obj = GameObject.Find( strObjName + "_BtnLockList" );
		if( obj != null )
		{
			LinkedList<UnityEngine.Object> childrenBtn = new LinkedList<UnityEngine.Object>();

			foreach( Transform t in obj.transform )
				childrenBtn.AddLast( t );

			foreach( UnityEngine.Object childBtn in childrenBtn )	
			{
				// Only these four child names are recognised and any other child is ignored; the
				// silver, gold and cash buttons send OnPresent, and the Pt button sends
				// OnInputMemo.
				switch( childBtn.name )
				{
				case "_SpriBtnSilverLock":
					// The list was filled from obj.transform, so each element is a Transform and
					// the cast back holds.
					SetupBtnMsg( ((Transform)childBtn).gameObject, "OnPresent" );
					m_listBtnBase[0] = ((Transform)childBtn).gameObject;
					break;
				case "_SpriBtnGoldLock":
					SetupBtnMsg( ((Transform)childBtn).gameObject, "OnPresent" );
					m_listBtnBase[1] = ((Transform)childBtn).gameObject;
					break;
				case "_SpriBtnCashLock":
					SetupBtnMsg( ((Transform)childBtn).gameObject, "OnPresent" );
					m_listBtnBase[2] = ((Transform)childBtn).gameObject;
					break;
				case "_SpriBtnPtLock":
					SetupBtnMsg( ((Transform)childBtn).gameObject, "OnInputMemo" );
					m_objBtnLockBase = ((Transform)childBtn).gameObject;
					break;
				default:
					break;
				}
			}
		}

		
		// present
		obj = GameObject.Find( strObjName + "_BtnPresent" );
		if( obj != null ) SetupBtnMsg( obj, "OnPresent" );
		
		// cancel
		obj = GameObject.Find( strObjName + "_BtnCancel" );
		if( obj != null ) SetupBtnMsg( obj, "OnCancle" );
		
		
		//unit display texture
		obj = GameObject.Find( strObjName + "_TextItem" );
		if( obj != null )
			m_uiMat	= (UITexture)obj.GetComponent<UITexture>();
		
		//price icon
		obj = GameObject.Find( strObjName + "_UiIconFlower" );
		if( obj != null ) m_uiIconPt = obj.GetComponent<UISprite>();
		
		// days display
		obj = GameObject.Find( strObjName + "_TextQuery" );
		if( obj != null ) m_uiBtnQuery = obj.GetComponent<UILabel>();
		
		// nickname guide
		obj = GameObject.Find( strObjName + "_TextValue" );
		if( obj != null ) m_uiBtnFilter = obj.GetComponent<UILabel>();
		
		// period display
		obj = GameObject.Find( strObjName + "_TextPeriod" );
		if( obj != null ) m_uiPeriodLabel = obj.GetComponent<UILabel>();
		
		// nickname input
		obj = GameObject.Find( strObjName + "_SpriInputMsg" );
		// The input object must carry both UIInput and UIButtonMessage, because neither
		// GetComponent result is null-checked.
		if( obj != null )
		{
			m_uiInputSprite		= (UISlicedSprite)obj.GetComponent<UISlicedSprite>();
			
			UIInput uiInput		= obj.GetComponent<UIInput>();
			// Submitting the field sends BtnProc_InputMemo to this object, and pressing it sends
			// BtnProc_BeginInput.
			uiInput.eventReceiver		= gameObject;
			uiInput.functionName		= "BtnProc_InputMemo";
			
			obj.GetComponent<UIButtonMessage>().target		= gameObject;
			obj.GetComponent<UIButtonMessage>().functionName	= "BtnProc_BeginInput";
		}
	}
	
	
	/// <summary>
	/// Leaves the object untouched when it has no UIButtonMessage.
	/// </summary>
	void SetupBtnMsg( GameObject obj, string funcName )
	{
		UIButtonMessage buttonMsg = obj.GetComponent<UIButtonMessage>();
		if( buttonMsg != null )
		{
			buttonMsg.target		= gameObject;
			buttonMsg.functionName	= funcName;
		}
	}
	
	/// <summary>
	/// Looks only at direct children, in child order, and returns the first UILabel; null when none
	/// has one.
	/// </summary>
	UILabel GetBtnLabel( Transform trans )
	{
		for( int i = 0; i < trans.GetChildCount(); i++ )
		{
			UILabel btnLabel = trans.GetChild(i).GetComponent<UILabel>();
			if( btnLabel != null )
				return btnLabel;
		}
		
		return null;
	}
	
	
	//show window
	public void Show( 	SItemInfo sItem,
						Material		mat,
						string			nickId,
						int				fndPeriod,
						int				saleMode,
						OnExcutePresent	presentFun,
		                OnExcuteCancle	cancleFun
	                )
	{
		// days comes from childLock and fills the lock label; price is later used as the day count
		// for the plural text.
		int					priceSilver		= sItem.priceSilver;
		int					priceGold		= sItem.priceGold;
		string				priceCash		= sItem.priceCash;
		string				days			= sItem.childLock;
		int					price			= sItem.price;
		
		// 구매조건이 만족(사용가능)하면 true.
		bool bPreSell;
		// Zero or more counts as usable; for example -1 makes bPreSell false, so a button stays
		// active only if its own field equals GIFT_BUY_INHERITANCE.
		if( 0 <= fndPeriod ) // usable
			bPreSell = true;
		else // not usable.
			bPreSell = false;

		// preview.
		if( m_uiMat != null ) m_uiMat.material = mat;
		// text display
		if( m_uiItemNamesTitle != null ) m_uiItemNamesTitle.text = sItem.dlc;
		if( m_uiBtnLock != null ) m_uiBtnLock.text = days.ToString();

		//describe user current status
		if( m_uiBtnName != null )
		{
			// The test-account check comes first and overrides both usable and not-usable texts.
			if( GlobalData.isTestAccount( priceSilver ) ) m_uiBtnName.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.REQ_GIFT_ONLYDEVELOPER );
			else if( bPreSell == true )
			{
				string tmpDesc = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.REQ_GIFT_USABLE );
				m_uiBtnName.text = nickId + "님\n" + tmpDesc;
			}
			else m_uiBtnName.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REQ_GIFT_FMT, nickId);
		}

		if( m_uiBtnFilter != null )
		{
			m_uiBtnFilter.color = new Color32( 0xff, 0xff, 0xff, 0xff );
			m_uiBtnFilter.text  = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PRESENT_NICKNAME);
		}
		
		if( m_uiInputSprite != null )
			m_uiInputSprite.GetComponent<UIInput>().text = string.Empty;

		// This branch uses m_uiPeriodLabel, m_uiBtnQuery and m_uiBtnLock without null checks, so
		// InitControls must have found all three.
		if( priceGold == 0 )
		{
			if( m_uiIconPt != null ) m_uiIconPt.enabled = true;

			m_uiPeriodLabel.enabled = true;

			m_uiPeriodLabel.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.PRESENT_PERIOD );
			m_uiBtnQuery.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.PRESENT_NICKNAME );
			m_uiPeriodLabel.transform.localPosition = new Vector3( -67.0f, 0.0f, 0.0f );
			m_uiBtnQuery.transform.localPosition = new Vector3( 56.0f, 0.0f, 0.0f );

			m_uiBtnLock.transform.localPosition = new Vector3( 27.0f, 7.0f, 0.0f );
			m_uiBtnLock.pivot = UIWidget.Pivot.BottomLeft;
		}
		else
		{
			if( m_uiIconPt != null )
			{
				m_uiIconPt.enabled = false;
				
				// A priceGold value matching neither constant keeps the previous sprite name; the
				// scale is then set to the sprite's inner size.
				if( priceGold == Item.PRICE_TYPE_SILVER )
					m_uiIconPt.spriteName = "zem_Taupe";
				else if( priceGold == Item.PRICE_TYPE_GOLD )
					m_uiIconPt.spriteName = "gew_gold";

				m_uiIconPt.transform.localScale = new Vector3( m_uiIconPt.sprite.inner.width, m_uiIconPt.sprite.inner.height, 1 );
			}

			if(m_uiBtnQuery != null)
			{
				string	strDays;
				strDays = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PRESENT_FOR);
				// For example, price 3 appends the plural day text for 3, while price 1, 0 or
				// negative appends DAY_UNBIND.
				if(price > 1){
					strDays += GlobalData.ResultTextLoad.GetTextPlural( TextDescInfo.DAY_BIND, price);
				}else{
					strDays += GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.DAY_UNBIND);
				}
				m_uiBtnQuery.text = strDays;
				
				m_uiBtnQuery.transform.localPosition  = new Vector3( -56.0f, 0.0f, 0.0f );
				m_uiBtnLock.transform.localPosition = new Vector3( -18.0f, 0.0f, 0.0f );
			}

			if( m_uiPeriodLabel != null )
				m_uiPeriodLabel.enabled = false;

			if( m_uiBtnLock != null )
				m_uiBtnLock.pivot = UIWidget.Pivot.Right;
		}


		//button state
		bool[] listActive = new bool[3];
		// Index 0 follows childLock, index 1 nextQuery and index 2 childFilter, matching the
		// buttons in m_listBtnBase and the arguments passed to SetBuyBtnIcon.
		if( bPreSell || sItem.childLock == GlobalData.GIFT_BUY_INHERITANCE )
			listActive[0] = true;
		else
			listActive[0] = false;
		if( bPreSell || sItem.nextQuery == GlobalData.GIFT_BUY_INHERITANCE )
			listActive[1] = true;
		else
			listActive[1] = false;		
		if( bPreSell || sItem.childFilter == GlobalData.GIFT_BUY_INHERITANCE )
			listActive[2] = true;
		else
			listActive[2] = false;
		
		if( m_listBtnBase[0] != null )
		{
			Item.SetBuyBtnIcon( m_listBtnBase[0].transform, sItem.childLock, sItem.priceGold );
			Item.SetBuyBtnIcon( m_listBtnBase[1].transform, sItem.nextQuery, sItem.priceGold );
			Item.SetBuyBtnIcon( m_listBtnBase[2].transform, sItem.childFilter, sItem.priceGold );
			ButtonMask( m_listBtnBase[0].transform, listActive[0] );
			ButtonMask( m_listBtnBase[1].transform, listActive[1] );
			ButtonMask( m_listBtnBase[2].transform, listActive[2] );

			// specific case.
			if ( saleMode == 0 )
			{
				GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.PTSHOP_DISABLE_REASON );

				// When saleMode is 0, buttons 1 and 2 get icon type 0 and are masked whatever
				// listActive said; only button 0 keeps its computed state.
				Item.SetBuyBtnIcon( m_listBtnBase[1].transform, 0, sItem.priceGold );
				ButtonMask( m_listBtnBase[1].transform, false );	

				Item.SetBuyBtnIcon( m_listBtnBase[2].transform, 0, sItem.priceGold );
				ButtonMask( m_listBtnBase[2].transform, false );	
			}

		}
			
		// Each Show replaces the callbacks from the previous call.
		m_funcExcutePresent	= presentFun;
		m_funcExcuteCancle	= cancleFun;
		// This activates every child, including the lock button, which is why the lock button is
		// switched off again below when fndPeriod is not positive.
		gameObject.SetActiveRecursively( true );

		if( m_objBtnLockBtn != null )
		{
			// Since fndPeriod > 0 here implies bPreSell, the price label is cleared and the three
			// currency sprites are hidden; at exactly 0 the item is usable but the lock button is
			// hidden.
			if ( fndPeriod > 0 )
			{	
				foreach( Transform t in m_objBtnLockBtn.transform )
				{
					switch( t.name )
					{
					case "_SpriBtnPrice":

						if( bPreSell )
						{
							t.GetComponent<UILabel>().text = string.Empty;
						}
						else
						{
							t.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextPlural( TextDescInfo.USABLE_DAY_BD, fndPeriod );
						}
						
						break;
					case "_SpriBtnSilver":
						if( bPreSell ) t.GetComponent<UISlicedSprite>().enabled = false;
						else t.GetComponent<UISlicedSprite>().enabled = true;
						break;
					case "_SpriBtnGold":
						if( bPreSell ) t.GetComponent<UISprite>().enabled = false;
						else t.GetComponent<UISprite>().enabled = true;						
						break;
					case "_SpriBtnCash":
						if( bPreSell ) t.GetComponent<UISprite>().enabled = false;
						else t.GetComponent<UISprite>().enabled = true;						
						break;
					default:
						break;
					}
				}
		
				m_objBtnLockBtn.SetActiveRecursively( true );
			}
			else
			{
				m_objBtnLockBtn.SetActiveRecursively( false );
			}
		}
	}
	
	
	/// <summary>
	/// Active gives opaque white and enables the collider and press scaling; inactive gives black
	/// at 0.7 alpha and disables the collider, so the button no longer takes clicks. Only direct
	/// children are tinted.
	/// </summary>
	public static void ButtonMask( Transform transBtn, bool active )
	{
		Color	color;
		BoxCollider	colider	= ( BoxCollider )transBtn.GetComponent<BoxCollider>();
		UIButtonScale	scale		= (UIButtonScale)transBtn.GetComponent<UIButtonScale>();
		
		if( active == true )
		{
			color = Color.white;
			
			if( colider != null ) colider.enabled = true;
			if( scale != null ) scale.enabled = true;
		}
		else
		{
			color = new Color( 0.0f, 0.0f, 0.0f, 0.7f );
			
			if( colider != null ) colider.enabled = false;
			if( scale != null ) scale.enabled = false;
		}

		for( int i = 0; i < transBtn.GetChildCount(); i++ )
		{
			Transform trans = transBtn.GetChild(i);
			
			UILabel		label	= trans.GetComponent<UILabel>();
			UISlicedSprite	obj		= (UISlicedSprite)trans.GetComponent<UISlicedSprite>();
			UISprite	sprite	= trans.GetComponent<UISprite>();
			
			if( label != null ) label.color = color;
			if( sprite != null ) sprite.color = color;
			if( obj != null ) obj.color = color;
		}
	}

	
	void BtnProc_InputMemo()
	{
	}

	/// <summary>
	/// Resets the guide label to opaque white; m_uiBtnFilter must have been found by InitControls.
	/// </summary>
	void BtnProc_BeginInput( GameObject obj )
	{
		m_uiBtnFilter.color = new Color32( 0xff, 0xff, 0xff, 0xff );
	}
	
	/// <summary>
	/// Clearing the callbacks after deactivation means a late message to OnPresent or OnCancle
	/// calls nothing.
	/// </summary>
	public void Hide()
	{
		gameObject.SetActiveRecursively( false );

		m_funcExcutePresent = null;
		m_funcExcuteCancle = null;
	}
	
	void OnPresent( GameObject obj )
	{
		// Any other name keeps the default of 14, so _BtnPresent and the silver button both give
		// 14 days.
		int selPeriod = 14;
		switch( obj.name )
		{
		case "_SpriBtnSilverLock":	selPeriod = 14;	break;
		case "_SpriBtnGoldLock":	selPeriod = 21;	break;
		case "_SpriBtnCashLock":	selPeriod = 28;	break;
		default:					break;
		}
		
		// m_uiInputSprite must be set and carry a UIInput, since its text is read without a null
		// check.
		if( m_funcExcutePresent != null )
			m_funcExcutePresent( m_uiInputSprite.GetComponent<UIInput>().text, selPeriod );
	}
	
	/// <summary>
	/// The pressed object is ignored; only the stored cancel callback runs.
	/// </summary>
	void OnCancle( GameObject obj )
	{
		if( m_funcExcuteCancle != null )
			m_funcExcuteCancle( );
	}
}
