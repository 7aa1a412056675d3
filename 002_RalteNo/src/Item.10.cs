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
		bsd = 0;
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
}
