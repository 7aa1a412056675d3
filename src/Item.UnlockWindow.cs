using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// Members of the item screen that its other pieces call and that no piece held: the closet
/// unlock reply, the equip list refresh and the try-on of a bought or previewed item.
/// </summary>
public partial class Item : MonoBehaviour
{
	/// <summary>
	/// Reply to RequestClosetUnlockState: each item element the player owns ("item", its id in
	/// "code", its expiry read by DicInvenDateTime_Add into buq) is unlocked as a stage or a
	/// costume, the same way a purchase unlocks it; an item whose time has run out stays locked.
	/// The money nodes of the reply go to PHM.
	/// </summary>
	public void Recv_sendReqInventory(string xmlData)
	{
		bsc.Net_LoadingOFF();
		bun = false;
		retryCount = 0;
		if (xmlData == null)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41699)));
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch (XmlException) {
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41699)), xmlData);
			return;
		}
		XmlNode root = doc.FirstChild;
		DateTime now = GlobalData.GetServerTime();
		foreach (XmlNode ea in root.SelectNodes("item"))
		{
			XmlNode code = ea.SelectSingleNode("code");
			if (code == null)
				continue;
			int itemId = int.Parse(code.InnerText);
			if (DicInvenDateTime_Add(buq, itemId, ea, now) <= 0)
				continue;
			// The stage range is the one Recv_sendUseInventory unlocks stages by.
			if (itemId >= j.SelectionStream.ShowForm(41447) && itemId < j.SelectionStream.ShowForm(41451))
				UnlockStage(itemId.ToString());
			else
				UnlockCostume(itemId.ToString());
		}
		GlobalData.PHM.ApplyMoneyNode(root);
	}

	/// <summary>
	/// Equip-tab twin of GeneralItemScrollUpdate: shows the equip list (nextOutput) instead of the
	/// shop list and redraws its rows.
	/// </summary>
	private void EquipItemScrollUpdate()
	{
		if (!nextOutput.active)
		{
			nextOutput.SetActiveRecursively(true);
		}
		if (captionCollection.active)
		{
			captionCollection.SetActiveRecursively(false);
		}
		if (bud != null)
		{
			RepositionItem(true);
		}
	}

	// 구매한 장신구를 입어 본다: the bought part is put on and kept as the outfit to return to.
	private void EquipPars(ItemBOX itemBox)
	{
		if (itemBox == null)
			return;
		PreEquip(itemBox);
		SaveEquipInfos();
	}

	// 미리 입어 보기: the box's part goes into the slot of its part type.
	private void PreEquip(ItemBOX itemBox)
	{
		SetEquipPartsInfo(itemBox.iItemCode.ToString(), itemBox.byb);
	}

	// 세트 미리 입어 보기: each part that is set goes into its slot, as a bought pack is put on.
	private void PreEquip(EquipItemInfo info)
	{
		if (info.strLevel != DEF_ITEMS.pathInstance)
			SetEquipPartsInfo(info.strLevel, j.PaneLoader.ShowForm(11981));
		if (info.strBase != DEF_ITEMS.pathInstance)
			SetEquipPartsInfo(info.strBase, j.PaneLoader.ShowForm(12006));
		if (info.strEquipIndex != DEF_ITEMS.pathInstance)
			SetEquipPartsInfo(info.strEquipIndex, j.PaneLoader.ShowForm(11988));
		if (info.strEquipType != DEF_ITEMS.pathInstance)
			SetEquipPartsInfo(info.strEquipType, j.PaneLoader.ShowForm(11997));
	}

	// 의상 종류: the four part types SetEquipPartsInfo puts on the avatar.
	private bool isCostumeItem(ItemBOX itemBox)
	{
		return itemBox.byb == j.PaneLoader.ShowForm(12006) || itemBox.byb == j.PaneLoader.ShowForm(11988)
			|| itemBox.byb == j.PaneLoader.ShowForm(11997) || itemBox.byb == j.PaneLoader.ShowForm(11981);
	}

	// 입고 있던 옷을 기억한다: the worn parts go into bvx, slot for slot as PreEquip(EquipItemInfo) reads them.
	// bChangeItem then tells that a preview is on and bvx holds the outfit to return to.
	private void SaveEquipInfos()
	{
		bvx.strBase = GlobalData.myAccountInfo.nameCount;
		bvx.strEquipIndex = GlobalData.myAccountInfo.nextOutput;
		bvx.strEquipType = GlobalData.myAccountInfo.captionCollection;
		bvx.strLevel = GlobalData.myAccountInfo.queryCache;
		bChangeItem = true;
	}

	private void ClearEquipInfos()
	{
		bvx.strBase = DEF_ITEMS.pathInstance;
		bvx.strEquipIndex = DEF_ITEMS.pathInstance;
		bvx.strEquipType = DEF_ITEMS.pathInstance;
		bvx.strLevel = DEF_ITEMS.pathInstance;
		bChangeItem = false;
	}

	// 미리 입어 보기를 끝낸다: the kept parts go back on, then the kept record is emptied.
	public void PreUnEquip()
	{
		PreEquip(bvx);
		ClearEquipInfos();
	}

	// 버튼 글자: the first direct child that has a UILabel, or null when none has one.
	public static UILabel GetBtnLabel(Transform trans)
	{
		for (int i = 0; i < trans.GetChildCount(); ++i)
		{
			UILabel label = trans.GetChild(i).GetComponent<UILabel>();
			if (label != null)
				return label;
		}
		return null;
	}

	// The item the unlock window was opened for (the pester asks for it), the item a pester is being
	// sent for, the friend it goes to, and whether bvx holds the worn outfit during a preview.
	ItemBOX selectContentBox;
	ItemBOX m_ItemBox;
	string strFriendUid, strFriendNickname;
	bool bChangeItem;

	/// <summary>
	/// 잠긴 아이템 창: the unlock window (bsr) for a shop item, as BuyGenItemBox opens it for a general
	/// item: its price in its currency, the pester guide when pesters are on, and a preview of the item
	/// unless it is already worn. UnlockItem buys bsh at the price bsf; the window's cross reverts the stage.
	/// </summary>
	private void OpenUnlockWnd(ItemBOX itemBox)
	{
		// While a request runs the window stays shut, so a second purchase cannot begin.
		if (bsc.isLoading)
			return;
		bool bWearItem = CheckWearCostume(itemBox.iItemCode.ToString());
		bsh = itemBox.iItemCode;
		bsf = itemBox.dataCount.ToString();
		selectContentBox = itemBox;

		variableDisposed.SetActiveRecursively(true);
		bsr.ShowPester(GlobalData.bPesterEnable);
		bsr.m_nxLabel_RubyCost_Flush.text = itemBox.dataCount.ToString();
		bsr.m_nxLabel_GoldBuy_Flush.text = itemBox.strName;
		UISprite icon = bsr.m_nxSprite_GoldIcon_Big;
		icon.spriteName = itemBox.nameEnabled == ITEM.PAYMENT_CASH ? "GJ_10_9_WhiteBox2_topHandler" : "GJ_10_9_WhiteBox_topHandler";
		icon.transform.localScale = new Vector2(icon.sprite.inner.width, icon.sprite.inner.height);

		if (bWearItem)
			return;
		if (isCostumeItem(itemBox))
		{
			// The worn outfit is kept once: a preview already on (the style popup) is not kept over it.
			if (!bChangeItem)
				SaveEquipInfos();
			PreEquip(itemBox);
		}
		else if (bso == eITEM_CATEGORY.CSI_STAGE)
		{
			PreviewStage(itemBox.iItemCode.ToString());
		}
		else if (itemBox.byb == j.PaneLoader.ShowForm(66567))
		{
			// A pack: its parts are put on as the style popup does.
			if (!bChangeItem)
				SaveEquipInfos();
			EquipItemInfo info = new EquipItemInfo();
			if (info.Parsing(itemBox.pathInstance))
				PreEquip(info);
			btc.SetMode((AvataControl.eAvataMODE)j.SelectionStream.ShowForm(41815));
		}
	}

	/// <summary>
	/// 구매 버튼: the button's price label shows the cost, or the free text when there is none, and its
	/// sprite the icon of the currency, cash or else gold, the icons BuyGenItemBox uses.
	/// </summary>
	public static void SetBuyBtnIcon(Transform trans, string cost, int payment)
	{
		// A cost that is not a number is shown as free.
		int costValue;
		if (!int.TryParse(cost, out costValue))
			costValue = 0;
		SetBuyBtnIcon(trans, costValue, payment);
	}

	public static void SetBuyBtnIcon(Transform trans, int cost, int payment)
	{
		for (int i = 0; i < trans.GetChildCount(); ++i)
		{
			Transform child = trans.GetChild(i);
			UILabel label = child.GetComponent<UILabel>();
			if (label != null)
			{
				label.text = cost > 0 ? cost.ToString() : GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_FREE);
				continue;
			}
			UISprite sprite = child.GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.spriteName = payment == ITEM.PAYMENT_CASH ? "GJ_10_9_WhiteBox2_topHandler" : "GJ_10_9_WhiteBox_topHandler";
				sprite.transform.localScale = new Vector2(sprite.sprite.inner.width, sprite.sprite.inner.height);
			}
		}
	}

	// 조르기: the unlock window's pester button asks a friend to buy the item the window was opened for.
	public void OpenPester()
	{
		OpenPester(selectContentBox);
	}

	// The friend is picked in the surfing list (scene "Surfing"), which answers with OpenPester(uid, name,
	// portrait). A player without the stars a pester costs (PHM.lastWindow, the balance UnlockItem checks
	// before the same popup) gets the less-star popup instead.
	private void OpenPester(ItemBOX itemBox)
	{
		if (GlobalData.PHM.lastWindow < GlobalData.pesterStarCost)
		{
			OpenPopupLessStar();
			return;
		}
		m_ItemBox = itemBox;
		ClearPortrait();
		GameObject obj = GameObject.Find("Surfing");
		if (obj == null)
		{
			// With no member to show, the surfing box opens on the friend choice (SurfingBox.Start).
			GlobalData.myAccountInfo.targetUid = null;
			Application.LoadLevelAdditive("Surfing");
		}
		else
		{
			obj.GetComponent<SurfingBox>().SetFriendSelect();
		}
	}

	/// <summary>
	/// The surfing list's answer: a null uid means no friend was picked, and the preview is taken off.
	/// Otherwise the pester for m_ItemBox is asked to be confirmed (BtnProc_Pester).
	/// </summary>
	public void OpenPester(string uid, string name, string portrait)
	{
		if (uid == null)
		{
			PreUnEquip();
			ClearPortrait();
			return;
		}
		strFriendUid = uid;
		strFriendNickname = name;
		bsz.OpenShortTimePopup(name + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_MESSAGE_TO),
			GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_OK), null, gameObject, "BtnProc_Pester");
		bsz.SetPopupBack(ShortTimeMessage.eMSGBACK.Custom);
	}

	// The preview comes off whether the pester is sent or not. The item code travels in the message
	// body of the memo that goes to the friend's post box.
	private void BtnProc_Pester(GameObject obj)
	{
		bsz.Close_Popup();
		PreUnEquip();
		if (obj.name.IndexOf("Ok") >= 0 && m_ItemBox != null)
		{
			bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SENDING));
			GlobalData.dataProtocol.FreeControl(PHOTO.MODE_PFUSH, GlobalData.pesterStarCost, SLOT.DEFAULT_SLOT.ToString(),
				strFriendUid, m_ItemBox.iItemCode.ToString(), Recv_sendPesterGift, Error_sendPesterGift);
		}
		ClearPortrait();
	}

	// The portraits the surfing list cached are dropped.
	private void ClearPortrait()
	{
		if (bwr.GetPortraitCount() > 0)
			bwr.ClearMaterial();
	}

	// Reply of the pester memo, read as the memo reply (ProfileBox.Recv_sendMemoUseInventory): Status 0 is
	// stored; then the pester is logged and its stars are taken.
	private void Recv_sendPesterGift(string xmlData)
	{
		bsc.Net_LoadingOFF();
		if (xmlData == null)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_RECV_ERROR));
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch (XmlException) {
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_RECV_ERROR), xmlData);
			return;
		}
		if (int.Parse(doc.FirstChild.SelectSingleNode("Status").InnerText) != 0)
		{
			bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SEND_FAIL));
			return;
		}
		PBLogManager.Add_Pester(strFriendUid, strFriendNickname, m_ItemBox.strName);
		// Taken from the balance as the memo reply takes its cost (ProfileBox.Recv_sendMemoUseInventory).
		GlobalData.PHM.lastWindow -= GlobalData.pesterStarCost;
		bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SEND_SUCCESS));
	}

	private void Error_sendPesterGift()
	{
		bsc.Net_LoadingOFF();
		NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR));
	}
}
