/*
 * Handles the server reply and the retries for an item-use request, and drives the shop's sub-menu
 * tabs. The reply handler applies each use to shared GlobalData state, refreshes the inventory and
 * shows a message through bsz. The Error_* methods resend the request through
 * GlobalData.dataProtocol until the shared counter bww passes a limit. The tab handlers set
 * SetActiveUIBtnMessage and bxj, choose bxc, and may rebuild the lists bxf, bxg and bxh from bud.
 * They then restyle each object in bxd through SetSelectSubMenu or SetEventSubMenu, which call
 * SubMenuMask. FindSubMenmuGameObj fills bxd and must run before any of these.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public partial class Item : MonoBehaviour {
	
	/// <summary>
	/// Server reply to an item use request. Every path that gets past the parse checks ends in
	/// GlobalData.PHM.ApplyMoneyNode(node), except the cash-message branch, which returns early. The
	/// result and count nodes must both exist and hold integers, or this throws before any state
	/// changes.
	/// </summary>
	private void Recv_sendUseInventory2(string xmlData) {
		// Runs first, so the loading indicator is turned off on every path, including the early
		// returns for a null or malformed reply.
		bsc.Net_LoadingOFF();
		
		// retryCount is assigned on every reply, before any parse check.
		retryCount = j.SelectionStream.ShowForm(44939);
		
		// A null reply is reported through NetworkError and returns before any state changes.
		if (xmlData == null)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(44943)));
			return;
		}
		
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, LoadXml does not fetch external DTDs or entities that the reply names.
		xmlDocument.XmlResolver = null;
		// Only XmlException is caught here, so any other exception from LoadXml propagates to the
		// caller.
		try
		{
			xmlDocument.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(44947)));
			return;
		}
		
		// All lookups below are relative to the document's first child, so the reply's root
		// element must come first.
		XmlNode node = xmlDocument.FirstChild;
		
		XmlNode node_result = node.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		string result = node_result.InnerText;
		
		XmlNode node_count = node.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		string count = node_count.InnerText;

		int result_int = int.Parse(result);
		int count_int  = int.Parse(count);
		
		// node_err is optional. When present, its text is the message in both the success and the
		// failure branch.
		XmlNode node_err = node.SelectSingleNode(j.PaneLoader.ShowForm(14329));
		
		if (result_int == j.SelectionStream.ShowForm(44951))
		{
			XmlNode node_cashMsg = node.SelectSingleNode(j.PaneLoader.ShowForm(66672));
			// A cash message replaces the normal use handling. The state is saved and the method
			// returns before the final GlobalData.PHM.ApplyMoneyNode(node).
			if ( node_cashMsg != null )
			{
				bsz.SetMessage(node_cashMsg.InnerText, j.SelectionStream.gpp(44955));
				
				GlobalData.PHM.RequestInventory();
				
				return;
			}
			
			// voice_str holds the message shown after the branch work. A branch can set it to null
			// to suppress that message, as the voice-pack setup path does.
			string voice_str = null;
			
			if ( node_err != null )
			{
				voice_str = node_err.InnerText;
			}
			else
				voice_str = GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(44959) );
			
			GlobalData.FrameItemInfo item_info = null;
			// Photo-frame path. A frame item is identified by whether its id is present in
			// GlobalData.frameItemDataTable.
			if ( GlobalData.frameItemDataTable.TryGetValue( btv.idPosition, out item_info ) )
			{
				// Default day count, kept when bxb is not 0, 1 or 2. Otherwise bxb picks one of
				// three fields of btv.generalItemInfo.
				int expire_add_days = j.SelectionStream.ShowForm(44963);
				
				switch( bxb )
				{
					case 0:
						expire_add_days = btv.generalItemInfo.childLock;
						break;
					case 1:
						expire_add_days = btv.generalItemInfo.childFilter;
						break;
					case 2:
						expire_add_days = btv.generalItemInfo.lastColor;
						break;
				}
				
				// When the same frame is already applied, the duration is added to the existing
				// expiry; for example, an expiry on day 10 plus 7 days becomes day 17. A different
				// frame starts counting from the current time given by GlobalData.GetServerTime().
				if ( GlobalData.ajc == btv.idPosition )
				{
					GlobalData.ajb = GlobalData.ajb.AddDays(expire_add_days);
				}
				else
				{
					DateTime gps_today = GlobalData.GetServerTime();
					GlobalData.ajb = gps_today.AddDays(expire_add_days);
				}
				
				// Recording the frame id here makes a later use of the same frame take the extend
				// path above instead of restarting from server time.
				GlobalData.ajc = btv.idPosition;
				
				// bxb is reset once its days have been applied. Error_sendUseInventory2ForFrame
				// also resets it when it gives up.
				bxb = j.SelectionStream.ShowForm(44967);
				
				GlobalData.PHM.RequestInventory();
				
				Material photoFrameUser = null;
				// When bwr is null, no frame material is added, but the profile refresh and the
				// voice below still run.
				if ( bwr != null )
				{
					photoFrameUser = bwr.AddPhotoFrameUser(GlobalData.myAccountInfo.idPosition, btv.idPosition);
				}
				
				// The object is found by name in the scene. If it is absent, the profile update is
				// skipped without error.
				GameObject obj = GameObject.Find(j.PaneLoader.ShowForm(33735));
				if ( obj != null )
					obj.GetComponent<NetworkMyroom>().UpdateMyProfile();
				
				bool play_result = GlobalMusicManager.Instance.OpenVoice( (eVOICE)j.SelectionStream.ShowForm(44971), j.SelectionStream.gpp(44975) );
			}
			else if ( btv.idPosition == j.SelectionStream.ShowForm(44979) )
			{
				// Both counters are raised by fixed amounts before the inventory and the general
				// shop are refreshed.
				GlobalData.PHM.variableDisposed += j.SelectionStream.ShowForm(44983);
				GlobalData.aik                  += j.SelectionStream.ShowForm(44987);
				
				GlobalData.PHM.RequestInventory();
				
				SetGeneralShop();
			}
			else if ( btv.idPosition == j.SelectionStream.ShowForm(44991) )
			{
				// btv.childLock is passed as the amount to add for this item id. The inventory and
				// the shop are refreshed afterwards.
				int ui_gauge = GlobalData.PHM.AddItemCount(btv.idPosition, btv.childLock);
				
				GlobalData.PHM.RequestInventory();
				
				SetGeneralShop();
			}
			else if (PlayHeartManager.IsUsableItemCode(btv.idPosition))
                {
				// When SetVoiceItem returns true, the voice takes effect at once: background music
				// stops, a voice plays and the options are saved. Otherwise SetupVoicePack starts
				// with CompletedVoicePack as its callback, and voice_str is cleared so that only
				// the callback's message appears.
				if( GlobalMusicManager.SetVoiceItem(btv.idPosition) )
				{
					GlobalMusicManager.musicBack_.Stop();
					bool play_result = GlobalMusicManager.Instance.OpenVoice( (eVOICE)j.SelectionStream.ShowForm(44995), j.SelectionStream.gpp(44999) );
					
					Option.SaveGenericOption();
				}
				else
				{
					GlobalMusicManager.SetupVoicePack(btv.idPosition, bsz, bsc, CompletedVoicePack);
					voice_str = null;
				}
				
                // Removing any existing entry first keeps buq at one entry per id, so a repeated
                // use replaces the stored time. The new time is server time plus a fixed number of
                // years.
                if (buq.ContainsKey(btv.idPosition))
                    buq.Remove(btv.idPosition);
                buq.Add(btv.idPosition, GlobalData.GetServerTime().AddYears(j.SelectionStream.ShowForm(45003)));
                RefreshGeneralObject();
                GlobalData.PHM.RequestInventory();
				}
			else
			{
				// Default path for timed items. The period is added locally and the id is stored
				// in GlobalData.myAccountInfo.reasonInstance before the list is refreshed and saved.
				AddItemPeriod( btv.idPosition, btv.childLock );
				GlobalData.myAccountInfo.reasonInstance = btv.idPosition.ToString();
			
				RefreshGeneralObject();
			
				GlobalData.PHM.RequestInventory();
			}
			
			// Shown after all branch work, so the message appears once the local state has been
			// updated.
			if ( voice_str != null )
				bsz.SetMessage( voice_str, j.SelectionStream.gpp(45007) );
		}
		else
		{
			// Failure branch: the server's error text is preferred, and a stored text is used when
			// the error node is absent. No local item state is changed.
			if ( node_err != null )
				bsz.SetMessage(node_err.InnerText, j.SelectionStream.gpp(45011));
			else
				bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(45015) ), j.SelectionStream.gpp(45019));
			
			bsz.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(45023));
		}
		
		// Receives the reply's root node on both the success and the failure branch.
		GlobalData.PHM.ApplyMoneyNode( node );
	}
	
	/// <summary>
	/// Each failure adds to bww. Past the limit, a message is shown and retrying stops. Otherwise
	/// the same request is resent with this method as its error callback, so retries chain until
	/// the limit. bww is shared with the other Error_* methods.
	/// </summary>
	private void Error_sendUseInventory2() {
		bww += j.SelectionStream.ShowForm(45027);
		
		if (bww > j.SelectionStream.ShowForm(45031))
		{
			bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(45035) ), j.SelectionStream.gpp(45039));
			
			return;
		}
			
		// btv.nameEnabled is sent as the second argument. The frame variant sends a
		// period-dependent value instead.
		GlobalData.dataProtocol.AttachSolution(btv.dataCount,
										btv.nameEnabled,
										btv.idPosition.ToString(),
										string.Empty,
										Recv_sendUseInventory2,
										Error_sendUseInventory2);
		
	}
	/// <summary>
	/// Frame variant of the retry. The resent amount is the chosen period's price (btv.generalItemInfo
	/// through bxb, as Btn_BuyDayFrame sends it), and the error callback passed on is this method.
	/// Later failures therefore resend that price as well.
	/// </summary>
	private void Error_sendUseInventory2ForFrame() {
		// Uses the same bww counter as Error_sendUseInventory2, so failures on either path count
		// toward the same limit.
		bww += j.SelectionStream.ShowForm(45043);
		
		if (bww > j.SelectionStream.ShowForm(45047))
		{
			// Giving up also resets bxb, so no period choice is left over after the final failure.
			bxb = j.SelectionStream.ShowForm(45051);
			bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(45055) ), j.SelectionStream.gpp(45059));
			
			return;
		}
			
		// Fallback value, used when bxb is outside 0 to 2. Cases 0 to 2 read three other fields of
		// btv.generalItemInfo than the ones the reply handler uses for days.
		int expire_value = j.SelectionStream.ShowForm(45063);
		switch( bxb )
		{
			case 0:
				expire_value = btv.generalItemInfo.dataCount;
				break;
				
			case 1:
				expire_value = btv.generalItemInfo.nextQuery;
				break;
				
			case 2:					
				expire_value = btv.generalItemInfo.queryInstance;
				break;
		}
		
		GlobalData.dataProtocol.AttachSolution(btv.dataCount,
										expire_value,
										btv.idPosition.ToString(),
										string.Empty,
										Recv_sendUseInventory2,
										Error_sendUseInventory2ForFrame);
	}
	
	/// <summary>
	/// Retry for the notice request. Past the limit it returns with no message, unlike the two
	/// methods above. Otherwise it resends through DisconnectDirectory with
	/// Recv_sendUseInventoryNotice as the reply handler and itself as the error handler.
	/// </summary>
	private void Error_sendUseInventory5() {
		bww += j.SelectionStream.ShowForm(45067);
		if (bww > j.SelectionStream.ShowForm(45071))
			return;
		
		int cashLock = j.SelectionStream.ShowForm(45075);
		GlobalData.dataProtocol.DisconnectDirectory(j.SelectionStream.ShowForm(45079),
											j.SelectionStream.ShowForm(45083),
											cashLock.ToString(),
											btu,
											Recv_sendUseInventoryNotice,
											Error_sendUseInventory5
											);
	}
	
	/// <summary>
	/// Callback from the voice-pack setup. The list is refreshed and a completion message is shown
	/// only when GlobalMusicManager reports the pack as applied.
	/// </summary>
	private void CompletedVoicePack( bool sucess )
	{
		if( GlobalMusicManager.Instance.CompletedVoicePack(sucess, btv.idPosition, bsz) )
		{
			RefreshGeneralObject();
			
			bsz.SetMessage( GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(45087) ),
										   j.SelectionStream.gpp(45091) );
		}
	}
	
	
	/// <summary>
	/// Builds the popup once and caches it in reasonDisposed. Each later call reuses it,
	/// reactivates it, replays its Animation and plays the sound through btk.
	/// </summary>
	private void OpenPopupLessStar()
	{
		bsz.InActivePopupBox();
		bsz.popupCamera.active = j.SelectionStream.ShowForm(45095)!=0;
		bsz.blackMask.active = j.SelectionStream.ShowForm(45099)!=0;
		
		if( reasonDisposed == null )
		{
			UILabel main_label;
			reasonDisposed = bsz.Add_ShortTimePrefab(j.PaneLoader.ShowForm(40802), gameObject, j.PaneLoader.ShowForm(51875), out main_label );
		}
		
		reasonDisposed.SetActiveRecursively(j.SelectionStream.ShowForm(45103)!=0);
		
		bool play_result;
		
		play_result = reasonDisposed.GetComponent<Animation>().Play();
		
		play_result = btk.Play(j.PaneLoader.ShowForm(33589));
	}
	
	/// <summary>
	/// The popup is closed before the name test, whichever button was pressed. IndexOf returns -1
	/// when the text is absent. The cash shop opens only when btd also matches.
	/// </summary>
	private void BtnProc_LessStar( GameObject obj )
	{
		bsz.Close_Popup();

		if ( obj.name.IndexOf(j.PaneLoader.ShowForm(40862)) >= j.SelectionStream.ShowForm(45107) )
		{
			if ( btd == j.SelectionStream.gpp(45111) )
			{	
				InActive_Item_UI();
				
				bsq.m_CashShopManager.OpenCashShop(obj);
			}
		}
	}
	
	/// <summary>
	/// Children are matched by name into fixed array slots, so the order of bxd follows the slot
	/// indices and not the scene order. Every slot must be filled by a matching child, because the
	/// second loop dereferences each entry. bxd is appended to and never cleared here.
	/// </summary>
	private void FindSubMenmuGameObj()
	{
		UnityEngine.Transform scroll_child_tr = GameObject.Find(j.PaneLoader.ShowForm(68680)).transform;
		
		Transform[] subMenuButton_t = new Transform[j.SelectionStream.ShowForm(45115)];
		
		for(int i=j.SelectionStream.ShowForm(45119); i < scroll_child_tr.GetChildCount(); i += j.SelectionStream.ShowForm(45183) )
		{
			Transform child_tr = scroll_child_tr.GetChild(i);
			string child_name = child_tr.name;
			
			if ( child_name == j.PaneLoader.ShowForm(68757) )
				subMenuButton_t[j.SelectionStream.ShowForm(45155)] = child_tr;
			else if ( child_name == j.PaneLoader.ShowForm(68774) )
				subMenuButton_t[j.SelectionStream.ShowForm(45159)] = child_tr;
			else if ( child_name == j.PaneLoader.ShowForm(68795) )
				subMenuButton_t[j.SelectionStream.ShowForm(45163)] = child_tr;
			else if ( child_name == j.PaneLoader.ShowForm(68814) )
				subMenuButton_t[j.SelectionStream.ShowForm(45167)] = child_tr;
			else if ( child_name == j.PaneLoader.ShowForm(68833) )
				subMenuButton_t[j.SelectionStream.ShowForm(45171)] = child_tr;
			else if ( child_name == j.PaneLoader.ShowForm(68854) )
				subMenuButton_t[j.SelectionStream.ShowForm(45175)] = child_tr;
			else if ( child_name == j.PaneLoader.ShowForm(68875) )
				subMenuButton_t[j.SelectionStream.ShowForm(45179)] = child_tr;
		}

		for( int k=j.SelectionStream.ShowForm(45187); k < subMenuButton_t.Length; k += j.SelectionStream.ShowForm(45191) )
		{
			Transform get_trans = subMenuButton_t[k];
			
			// Only a sub-menu that has the named child gets its sprite resized. Every sub-menu is
			// still added to bxd.
			Transform sub_t = gsImage.GetChild( get_trans, j.PaneLoader.ShowForm(68896) );
			if(sub_t!=null)
			{
				gsImage.Resize( sub_t.GetComponent<UISprite>() );
			}
			
			bxd.Add(get_trans.gameObject);
		}
	}
	
	private void HideAllSubMenugGameObj()
	{
		for( int i=j.SelectionStream.ShowForm(45195); i<bxd.Count; i += j.SelectionStream.ShowForm(45203) )
		{
			GameObject obj = bxd[i];
			if( obj != null )	obj.SetActiveRecursively(j.SelectionStream.ShowForm(45199) != 0);
		}
	}
	
	/// <summary>
	/// Sets the enabled flag of each UIButtonMessage on the bxd objects. Null objects and objects
	/// without that component are skipped.
	/// </summary>
	private void SetActiveUIBtnMessage(bool active)
	{
		for( int i=j.SelectionStream.ShowForm(45207); i<bxd.Count; i += j.SelectionStream.ShowForm(45211) )
		{
			GameObject obj = bxd[i];
			if( obj != null )
			{
				UIButtonMessage uibm = obj.GetComponent<UIButtonMessage>();
				if(uibm!=null)	uibm.enabled = active;
			}
		}
	}
	
	/// <summary>
	/// Run before a handler rebuilds the filtered lists, so items from an earlier press are not
	/// added twice.
	/// </summary>
	private void ClearList()
	{
		bxe = null;
		bxf.Clear();
		bxg.Clear();
		bxh.Clear();
		bxi.Clear();
	}

	/// <summary>
	/// Sorts the items of bud into subsets by byb. Two byb values both go to bxg, and items with
	/// any other value go to no subset. bxi is cleared and left empty here.
	/// </summary>
	void OnEquipPress()
	{
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45215)!=0);
		bxj = (j.SelectionStream.ShowForm(45219)!=0);
		
		bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45223);
		
		ClearList();
		
		// bxe refers to the same list as bud. BtnPartsTab later restores the full list with bud =
		// bxe after it has pointed bud at a subset.
		bxe = bud;
		for(int i=j.SelectionStream.ShowForm(45227); i<bud.Count; i += j.SelectionStream.ShowForm(45231))
		{
			ItemBOX ib = bud[i];
			if (ib == null)
				continue;
			
			if (ib.byb == j.PaneLoader.ShowForm(12006))
			{
				bxf.Add(ib);
			}
			else if (ib.byb == j.PaneLoader.ShowForm(11988))
			{
				bxg.Add(ib);
			}
			else if (ib.byb == j.PaneLoader.ShowForm(11981))
			{
				bxg.Add(ib);
			}
			else if (ib.byb == j.PaneLoader.ShowForm(11997))
			{
				bxh.Add(ib);
			}
		}
		
		SetSelectSubMenu();
		
		bxj = (j.SelectionStream.ShowForm(45235)!=0);
		
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45239)!=0);
	}
	
	/// <summary>
	/// Differs from OnGeneraPress only in the value given to bxc. Neither rebuilds the item lists.
	/// </summary>
	void OnStagePress()
	{
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45243)!=0);
		bxj = (j.SelectionStream.ShowForm(45247)!=0);
		bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45251);
		
		SetEventSubMenu();
		
		bxj = (j.SelectionStream.ShowForm(45255)!=0);
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45259)!=0);
	}
	
	void OnGeneraPress()//일반 버튼
	{
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45263)!=0);
		bxj = (j.SelectionStream.ShowForm(45267)!=0);
		bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45271);
		
		SetEventSubMenu();
		
		bxj = (j.SelectionStream.ShowForm(45275)!=0);
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45279)!=0);
	}
	
	/// <summary>
	/// Uses the same byb filter as OnEquipPress, but styles the tabs with SetEventSubMenu, which
	/// has no selected-tab case.
	/// </summary>
	void OnClosetPress()
	{
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45283)!=0);
		bxj = (j.SelectionStream.ShowForm(45287)!=0);
		bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45291);
		
		ClearList();
	
		bxe = bud;
		for(int i=j.SelectionStream.ShowForm(45295); i<bud.Count;i+= j.SelectionStream.ShowForm(45299))
		{
			ItemBOX ib = bud[i];
			if (ib == null)
				continue;
			
			if (ib.byb == j.PaneLoader.ShowForm(12006))
			{
				bxf.Add(ib);
			}
			else if (ib.byb == j.PaneLoader.ShowForm(11988))
			{
				bxg.Add(ib);
			}
			else if (ib.byb == j.PaneLoader.ShowForm(11981))
			{
				bxg.Add(ib);
			}
			else if (ib.byb == j.PaneLoader.ShowForm(11997))
			{
				bxh.Add(ib);
			}
		}
		
		SetEventSubMenu();
		
		bxj = (j.SelectionStream.ShowForm(45303)!=0);
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45307)!=0);
	}
	
	/// <summary>
	/// Like OnVoicePress, this sets only bxc and restyles the tabs. The item lists are left as they
	/// are.
	/// </summary>
	void OnSpecialPress()
	{
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45311)!=0);
		bxj = (j.SelectionStream.ShowForm(45315)!=0);
		
		bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45319);
		
		SetSelectSubMenu();
		
		bxj = (j.SelectionStream.ShowForm(45323)!=0);
		
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45327)!=0);
	}
	
	void OnVoicePress()
	{
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45331)!=0);
		bxj = (j.SelectionStream.ShowForm(45335)!=0);
		
		bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45339);
		
		SetSelectSubMenu();
		
		bxj = (j.SelectionStream.ShowForm(45343)!=0);
		
		SetActiveUIBtnMessage(j.SelectionStream.ShowForm(45347)!=0);
	}
	
	/// <summary>
	/// The bxd index is compared with (int)bxc, so the enum values must match the slot order fixed
	/// in FindSubMenmuGameObj. The selected index is checked first, then changeLayerIndex, then the
	/// bso category. Within a category, itemTypeIndexBound splits the lower slots from the upper
	/// ones.
	/// </summary>
	void SetSelectSubMenu()
	{
		int selectSubMenunIndex = (int)bxc;
		int changeLayerIndex = j.SelectionStream.ShowForm(45351);
		int itemTypeIndexBound = j.SelectionStream.ShowForm(45355);
		
		for(int i=j.SelectionStream.ShowForm(45359); i<bxd.Count; i += j.SelectionStream.ShowForm(45455))
		{
			GameObject subMenu = bxd[i];
			if (subMenu == null )
				continue;
			
			if( i == selectSubMenunIndex )
			{
				SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45363)!=0), (j.SelectionStream.ShowForm(45367)!=0), (j.SelectionStream.ShowForm(45371)!=0));
				continue;
			}

			if( i == changeLayerIndex )
			{
				SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45375)!=0), (j.SelectionStream.ShowForm(45379)!=0), (j.SelectionStream.ShowForm(45383)!=0));
				continue;
			}
			
			if( bso == 0 )
			{
				if (i < itemTypeIndexBound)
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45387)!=0), (j.SelectionStream.ShowForm(45391)!=0), (j.SelectionStream.ShowForm(45395)!=0));
				else
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45399)!=0), (j.SelectionStream.ShowForm(45403)!=0), (j.SelectionStream.ShowForm(45407)!=0));
			}
			else if ( (int)bso == j.SelectionStream.ShowForm(45411) || (int)bso == j.SelectionStream.ShowForm(45415) )
			{
				if ( i >= itemTypeIndexBound )
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45419)!=0), (j.SelectionStream.ShowForm(45423)!=0), (j.SelectionStream.ShowForm(45427)!=0));
				else
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45431)!=0), (j.SelectionStream.ShowForm(45435)!=0), (j.SelectionStream.ShowForm(45439)!=0));
			}
			else
			{
				SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45443)!=0), (j.SelectionStream.ShowForm(45447)!=0), (j.SelectionStream.ShowForm(45451)!=0));
			}
		}
	}
	
	/// <summary>
	/// Same styling rules as SetSelectSubMenu, minus the selected-index check, so no tab gets the
	/// selected style.
	/// </summary>
	void SetEventSubMenu()
	{
		int changeLayerIndex = j.SelectionStream.ShowForm(45459);
		int itemTypeIndexBound = j.SelectionStream.ShowForm(45463);
		
		for(int i=j.SelectionStream.ShowForm(45467); i<bxd.Count; i += j.SelectionStream.ShowForm(45551))
		{
			GameObject subMenu = bxd[i];
			if (subMenu == null )
				continue;
			
			if( i == changeLayerIndex )
			{
				SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45471)!=0), (j.SelectionStream.ShowForm(45475)!=0), (j.SelectionStream.ShowForm(45479)!=0));
				continue;
			}
			
			if( bso == 0 )
			{
				if (i < itemTypeIndexBound)
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45483)!=0), (j.SelectionStream.ShowForm(45487)!=0), (j.SelectionStream.ShowForm(45491)!=0));
				else
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45495)!=0), (j.SelectionStream.ShowForm(45499)!=0), (j.SelectionStream.ShowForm(45503)!=0));
			}
			else if ( (int)bso == j.SelectionStream.ShowForm(45507) || (int)bso == j.SelectionStream.ShowForm(45511) )
			{
				if ( i >= itemTypeIndexBound )
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45515)!=0), (j.SelectionStream.ShowForm(45519)!=0), (j.SelectionStream.ShowForm(45523)!=0));
				else
					SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45527)!=0), (j.SelectionStream.ShowForm(45531)!=0), (j.SelectionStream.ShowForm(45535)!=0));
			}
			else
			{
				SubMenuMask(subMenu, (j.SelectionStream.ShowForm(45539)!=0), (j.SelectionStream.ShowForm(45543)!=0), (j.SelectionStream.ShowForm(45547)!=0));
			}
		}
	}
	
	/// <summary>
	/// The active state comes from comparing hide, as 0 or 1, with a constant. When activie is
	/// true, full scale and white are used. Otherwise a preset scale and colour are used. Only
	/// direct children that have a UIColorChange are recoloured.
	/// </summary>
	void SubMenuMask(GameObject go, bool hide, bool activie, bool fade)
	{
		if ( go == null )	return;
		
		go.SetActiveRecursively((hide ? 1 : 0) == j.SelectionStream.ShowForm(45555));
		
		Color setColor;
		float fadeValue;
		
		if ( activie )
		{
			go.transform.localScale = Vector3.one;
			setColor = Color.white;
			fadeValue = j.SelectionStream.gpp(45559);
			
		}
		else
		{
			go.transform.localScale = new Vector3( j.SelectionStream.gpp(45563), j.SelectionStream.gpp(45567), j.SelectionStream.gpp(45571) );
			setColor = new Color( j.SelectionStream.gpp(45575), j.SelectionStream.gpp(45579), j.SelectionStream.gpp(45583), j.SelectionStream.gpp(45587) );
			fadeValue = j.SelectionStream.gpp(45591);
		}
		
		for (int i=j.SelectionStream.ShowForm(45595); i<go.transform.GetChildCount(); i += j.SelectionStream.ShowForm(45603))
		{
			Transform subChildSpring = go.transform.GetChild(i);
			if ( subChildSpring != null )
			{
				UIColorChange selectBackCC = subChildSpring.GetComponent<UIColorChange>();
				if (selectBackCC != null)
				{
					// With fade set, the chosen colour keeps its RGB values but takes a fixed
					// alpha in place of its own.
					if ( fade )
					{
						selectBackCC.SetColor( new Color(setColor.r, setColor.g, setColor.b, j.SelectionStream.gpp(45599)) );
					}
					else
					{
						selectBackCC.SetColor(setColor);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ignored while bxj is set, when btd does not match, or when bsw is empty. Choosing the tab
	/// that is already selected also returns without change.
	/// </summary>
	public void BtnPartsTab(GameObject go)
	{
		if (bxj == true)
			return;
		
		if( btd != j.SelectionStream.gpp(45607) )
			return;
		
		if(bsw.Count==0)
			return;

		if ( bso == 0 )
		{
			string tab_name = go.name;
			
			if ( tab_name == j.PaneLoader.ShowForm(68757) )
			{
				if (bxc == 0)
					return;

				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45635);
				SetSelectSubMenu();
				// Restores the full list kept in bxe.
				bud = bxe;
			}
			else if ( tab_name == j.PaneLoader.ShowForm(68774) )
			{
				if ((int)bxc == j.SelectionStream.ShowForm(45639))
					return;

				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45643);
				SetSelectSubMenu();
				bud = bxf;
			}
			else if ( tab_name == j.PaneLoader.ShowForm(68795) )
			{
				if ((int)bxc == j.SelectionStream.ShowForm(45647))
					return;

				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45651);
				SetSelectSubMenu();
				bud = bxg;
			}
			else if ( tab_name == j.PaneLoader.ShowForm(68814) )
			{
				if ((int)bxc == j.SelectionStream.ShowForm(45655))
					return;

				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45659);
				SetSelectSubMenu();
				bud = bxh;
			}
			else if ( tab_name == j.PaneLoader.ShowForm(68833) )
			{
				if ((int)bxc == j.SelectionStream.ShowForm(45663))
					return;

				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45667);
				SetSelectSubMenu();
				bud = bxi;
			}
			else
			{
				return;
			}
		}
		else if ( (int)bso == j.SelectionStream.ShowForm(45671) || (int)bso == j.SelectionStream.ShowForm(45675) )
		{
			string tab_name = go.name;
			
			if ( tab_name == j.PaneLoader.ShowForm(68854) )
			{
				if ( (int)bxc == j.SelectionStream.ShowForm(45695) )
					return;
				
				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45699);
				SetSelectSubMenu();
				
				Active_Item_UI();
				
				// bso changes only after SetSelectSubMenu has run, so the tab styling above uses
				// the previous category.
				bso = (Item.eITEM_CATEGORY)j.SelectionStream.ShowForm(45703);
				
				childLock.GetComponent<UIDraggableCamera>().rootForBounds = nextOutput.transform;
			}
			else if ( tab_name == j.PaneLoader.ShowForm(68875) )
			{
				if((int)bxc == j.SelectionStream.ShowForm(45707))
					return;
				
				bxc = (Item.EShopSubMenun)j.SelectionStream.ShowForm(45711);
				SetSelectSubMenu();

				Active_Item_UI();

				bso = (Item.eITEM_CATEGORY)j.SelectionStream.ShowForm(45715);
				
				SetGeneralShop();
				
				childLock.GetComponent<UIDraggableCamera>().rootForBounds = captionCollection.transform;
				
				// This returns early and skips the camera and list reset below. The first category
				// tab falls through to that reset.
				return;
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
		
		// The camera's enabled flag is set before and again after the list rebuild. The spring
		// target and the position bth reset the scroll to its starting point.
		childLock.camera.enabled = (j.SelectionStream.ShowForm(45719)!=0);
		SpringPosition springDraggableCamera = childLock.camera.GetComponent<SpringPosition>();
		if(springDraggableCamera!=null)
		{
			springDraggableCamera.enabled = (j.SelectionStream.ShowForm(45723)!=0);
			springDraggableCamera.target = Vector3.zero;
		}
		childLock.transform.localPosition = bth;
		
		// Drag bounds follow the count of the list that bud now refers to.
		SetItemListDrag(bud.Count);
		
		RepositionItem((j.SelectionStream.ShowForm(45727)!=0));
		
		childLock.camera.enabled = (j.SelectionStream.ShowForm(45731)!=0);
	}

	/// <summary>
	/// genPrice is not read. The call only opens the nickname popup.
	/// </summary>
	private void OpenCashItem(GeneralPrice genPrice)
	{
		OpenNicknamePopup();
	}
	
	/// <summary>
	/// The popup is created once and cached in sessionHandle. bxm is set through the out parameter
	/// on that first creation and kept for later calls.
	/// </summary>
	void OpenNicknamePopup()
	{
		bsz.ActiveShortTimePrefab( j.SelectionStream.ShowForm(45735)!=0 );
		
		if( sessionHandle == null )
		{
			sessionHandle = bsz.Add_ShortTimePrefab(j.PaneLoader.ShowForm(68905), gameObject, j.PaneLoader.ShowForm(68934), out bxm );
		}
		
		if( bxm != null )
		{
			// Matching btv.dataCount gets a fixed text. Any other value gets a plural text built
			// with btv.nameEnabled.
			if( btv.dataCount == j.SelectionStream.ShowForm(45739) )
			{
				bxm.text = GlobalData.ResultTextLoad.GetTextDesc( (TextDescInfo)j.SelectionStream.ShowForm(45743) );
			}
			else
			{
				bxm.text =  GlobalData.ResultTextLoad.GetTextPlural( (TextDescInfo)j.SelectionStream.ShowForm(45747), btv.nameEnabled );
			}
		}
		
		bsz.ShowShortTimePrefab(sessionHandle);
		
		btk.Play(j.PaneLoader.ShowForm(33589));
	}

	/// <summary>
	/// The input popup is built once, and its UIInput is cached in bxk. The two FindChildObject
	/// results are used without null checks, so the prefab must contain those children.
	/// </summary>
	private void BtnProc_Nickname1( GameObject obj )
	{
		bsz.Close_Popup();

		if ( obj.name.IndexOf(j.PaneLoader.ShowForm(40862)) >= j.SelectionStream.ShowForm(45751) )
		{
			bsz.ActiveShortTimePrefab( j.SelectionStream.ShowForm(45755)!=0 );
			
			if( previousWrapper == null )
			{
				UILabel main_label;
				previousWrapper = bsz.Add_ShortTimePrefab(j.PaneLoader.ShowForm(68969), gameObject, j.PaneLoader.ShowForm(68998), out main_label );
				
				Transform input_parent = ProfileBox.FindChildObject(previousWrapper.transform, j.PaneLoader.ShowForm(69033));
				Transform input_trans = ProfileBox.FindChildObject(input_parent, j.PaneLoader.ShowForm(69044));

				bxk = input_trans.GetComponent<UIInput>();
			}
			
			bsz.ShowShortTimePrefab(previousWrapper);
			
			btk.Play(j.PaneLoader.ShowForm(33589));
		}
	}


}
