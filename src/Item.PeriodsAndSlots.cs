/*
 * Keeps the item-mall state of Item in step with purchases and gifts, and drives a recycled scroll
 * list of costume or stage slots. Purchase and gift paths update the code lists bul, bum, bua and
 * bub, the per-code dictionaries buo and bup, and the end-date dictionary buq. AddItemBoxPeriod
 * and AddItemPeriod extend those end dates or move them ahead by a looked-up number of years, and
 * isUnlimitedPeriod later reads them back against server time. CreateCostumePanel builds the slot
 * pool bwa once and must run before SetDefaultCostume or RepositionItem. bwb records which entry
 * of the data list bud each slot shows, and slots are reused as the view scrolls. Selections are
 * kept in bwe and shown by BtnProc_Choice and ShowChoicePopup.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Item : MonoBehaviour
{
	/// <summary>
	/// 의상 아이템 구매처리
	/// </summary>
	/// <param name='code'>
	/// ※ itemBox.idPosition 
	/// </param>
	void UnlockCostume(string code)
	{
		// int.Parse throws a FormatException on a non-numeric code, so nothing is changed for such
		// input.
		int _code = int.Parse(code);
		if (!CheckCostumeList(_code))
		{
			this.bul.Add(_code);
		}

		ItemBOX _itemBox;
		// The mall box is looked up by the same code; when btw has no entry for it, only bul can
		// have changed.
		if (btw.TryGetValue(int.Parse(code), out _itemBox))
		{
			// The ContainsKey guard is needed because Dictionary.Add throws on a duplicate key;
			// repeated unlocks of one box keep the buo value from the first unlock.
			if (!buo.ContainsKey(_itemBox.iItemCode))
			{
				this.buo.Add(_itemBox.iItemCode, j.SelectionStream.ShowForm(42571));
			}
			// The purchased flag is set on every call, whether or not buo already held the code.
			_itemBox.bBoxPurchaced = j.SelectionStream.ShowForm(42575) != 0;
		}


	}
	/// <summary>
	/// 게임 스테이지 구매
	/// </summary>
	/// <param name='code'>
	/// Code.
	/// </param>
	void UnlockStage(string code)
	{
		// Follows the same steps as UnlockCostume, but on the stage collections bum and bup, with
		// separate lookup entries for the stored value and the purchased flag.
		int _code = int.Parse(code);
		if (!CheckStageList(_code))
		{
			this.bum.Add(_code);
		}

		ItemBOX _itemBox;
		if (this.btw.TryGetValue(int.Parse(code), out _itemBox))
		{
			if (!this.bup.ContainsKey(_itemBox.iItemCode))
			{
				this.bup.Add(_itemBox.iItemCode, j.SelectionStream.ShowForm(42579));
			}
			_itemBox.bBoxPurchaced = j.SelectionStream.ShowForm(42583) != 0;
		}

	}
	/// <summary>
	/// 아이템 몰 내의 이용권이 존재하는지 검사해서 
	/// </summary>
	/// <returns>
	/// The item box period.
	/// </returns>
	/// <param name='itemId'>
	/// Item identifier.
	/// </param>
	/// <param name='addPeriod'>
	/// Add period.
	/// </param>

	//ItemBox에 기간 추가
	bool AddItemBoxPeriod(int itemId, int addPeriod)
	{
		ItemBOX itemBox = null;
		// Ids at or below the looked-up bound, and ids with no btw entry, skip the box path and
		// return the fallback flag at the end.
		if (itemId > j.SelectionStream.ShowForm(42587))
		{
			if (btw.TryGetValue(itemId, out itemBox))
			{
				// The ItemBOX overload does the work, and its result becomes this method's result.
				return AddItemBoxPeriod(itemBox, addPeriod);
			}
		}
		return j.SelectionStream.ShowForm(42591) != 0;
	}

	/// <summary>
	/// 아이템 몰 박스에 해당하는 이용권 폼이 존재하는지 검사해서 
	/// </summary>
	/// <returns>
	/// The item box period.
	/// </returns>
	/// <param name='itemBox'>
	/// Item box.
	/// </param>
	/// <param name='addPeriod'>
	/// Add period.
	/// </param>
	bool AddItemBoxPeriod(ItemBOX itemBox, int addPeriod)
	{
		// 시간/일에 따른 구매 처리
		if (itemBox.byb != j.PaneLoader.ShowForm(66567))
		{
			// This branch is reached only when byb differs from the looked-up string; other boxes
			// return without touching buq. When a caller's addPeriod passes the threshold, it is
			// used instead of the box's own childLock period.
			int period;
			// 기간이 0 보다 크면 해당 만큼 구매로 보고
			// 아니면 디비에 정해진 기간 만큼 구매한 것으로 본다.
			if (addPeriod > j.SelectionStream.ShowForm(42595))
				period = addPeriod;
			else
				period = itemBox.childLock;

			// 기간을 추가한다.
			AddItemPeriod(itemBox, period);

			return j.SelectionStream.ShowForm(42599) != 0;
		}
		else
		{
			return j.SelectionStream.ShowForm(42603) != 0;
		}

	}

	/// <summary>
	/// 아이템 몰 구매후 기간을 처리
	/// </summary>
	/// <param name='itemBox'>
	/// Item box.
	/// </param>
	/// <param name='period'>
	/// Period.
	/// </param>
	void AddItemPeriod(ItemBOX itemBox, int period)
	{
		// Only boxes whose dataCount exceeds the looked-up bound get a period; for all others buq
		// is left unchanged, and that includes gift calls from AccepGiftItem.
		if (itemBox.dataCount > j.SelectionStream.ShowForm(42607))
		{
			System.DateTime endDate;
			// 기존에 구매한 내역이 있는지 
			if (buq.TryGetValue(itemBox.iItemCode, out endDate))
			{
				// 구매있으면 구매 기간 +(더하 기)
				if (period > j.SelectionStream.ShowForm(42611))
				{
					// The period is added to the stored end date, not to the current time, so
					// remaining time is kept: an end date three days ahead plus a period of 7 ends
					// ten days ahead.
					endDate = endDate.AddDays(period);
					// Remove followed by Add replaces the entry; Add alone would throw because the
					// key is already present.
					buq.Remove(itemBox.iItemCode);
					buq.Add(itemBox.iItemCode, endDate);
				}
				// 구매 영구 못박기
				else
				{
					// A period at or below the threshold is treated as a lasting purchase. The end
					// date is reset to server time plus a looked-up number of years, and any
					// earlier date is discarded.
					buq.Remove(itemBox.iItemCode);
					buq.Add(itemBox.iItemCode, GlobalData.GetServerTime().AddYears(j.SelectionStream.ShowForm(42615)));
				}
			}
			else
			{
				// 구매이력 없을시 현재일에 +(더하기)로
				if (period > j.SelectionStream.ShowForm(42619))
				{
					// With no earlier entry, the period is counted from the current server time.
					buq.Add(itemBox.iItemCode, GlobalData.GetServerTime().AddDays(period));
				}
				else
				{
					buq.Add(itemBox.iItemCode, GlobalData.GetServerTime().AddYears(j.SelectionStream.ShowForm(42623)));
				}
			}
		}
	}
	/// <summary>
	/// Applies the same period rules as the ItemBOX overload, but is keyed by a raw id and skips
	/// the dataCount check. AccepGiftItem uses it for ids that have no box in btw.
	/// </summary>
	void AddItemPeriod(int itemId, int period)
	{
		System.DateTime endDate;
		// 기존에 구매한 내역이 있는지 
		if (buq.TryGetValue(itemId, out endDate))
		{
			// 구매있으면 구매 기간 +(더하 기)
			if (period > j.SelectionStream.ShowForm(42627))
			{
				endDate = endDate.AddDays(period);
				buq.Remove(itemId);
				buq.Add(itemId, endDate);
			}
			// 구매 영구 못박기
			else
			{
				buq.Remove(itemId);
				buq.Add(itemId, GlobalData.GetServerTime().AddYears(j.SelectionStream.ShowForm(42631)));
			}
		}
		else
		{
			// 구매이력 없을시 현재일에 +(더하기)로
			if (period > j.SelectionStream.ShowForm(42635))
			{
				buq.Add(itemId, GlobalData.GetServerTime().AddDays(period));
			}
			else
			{
				buq.Add(itemId, GlobalData.GetServerTime().AddYears(j.SelectionStream.ShowForm(42639)));
			}
		}
	}

	/// <summary>
	/// Checks four id strings of the package in a fixed order and returns on the first one that
	/// isUnlimitedPeriod accepts; the remaining fields are not examined.
	/// </summary>
	bool isUnlimitedPackageItem(EquipItemInfo itemInfo)
	{
		if (isUnlimitedPeriod(itemInfo.strBase))
			return j.SelectionStream.ShowForm(42643) != 0;
		if (isUnlimitedPeriod(itemInfo.strEquipIndex))
			return j.SelectionStream.ShowForm(42647) != 0;
		if (isUnlimitedPeriod(itemInfo.strEquipType))
			return j.SelectionStream.ShowForm(42651) != 0;
		if (isUnlimitedPeriod(itemInfo.strLevel))
			return j.SelectionStream.ShowForm(42655) != 0;

		return j.SelectionStream.ShowForm(42659) != 0;
	}

	bool isUnlimitedPeriod(string strItemID)
	{
		// TryParse overwrites this initial value and sets itemID to 0 when parsing fails, so
		// unparsable strings and id 0 both return early without reading buq.
		int itemID = j.SelectionStream.ShowForm(42663);
		if (!int.TryParse(strItemID, out itemID) || itemID == 0)
			return j.SelectionStream.ShowForm(42667) != 0;
		System.DateTime itemBuyPeriod;
		if (buq.TryGetValue(itemID, out itemBuyPeriod))
		{
			// The days left from server time to the stored end date are compared with a looked-up
			// double threshold; ids missing from buq fall through to the final flag.
			if ((itemBuyPeriod - GlobalData.GetServerTime()).TotalDays > j.SelectionStream.gpq(42671))
				return j.SelectionStream.ShowForm(42679) != 0;
		}
		return j.SelectionStream.ShowForm(42683) != 0;
	}

	bool isStage(int itemID)
	{
		// A half-open range test: the lower bound is included and the upper bound is not.
		if (itemID >= j.SelectionStream.ShowForm(42687) && itemID < j.SelectionStream.ShowForm(42691))
			return j.SelectionStream.ShowForm(42695) != 0;
		return j.SelectionStream.ShowForm(42699) != 0;
	}

	/// <summary>
	/// 선물에 온 아이템을 완료처리
	/// </summary>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	/// <param name='period'>
	/// Period.
	/// </param>
	public void AccepGiftItem(int itemID, int period, int count)
	{
		ItemBOX itemBox;
		// Gifts for boxes in btw update client state directly, since the server has already
		// applied them; all other ids go to the else branch.
		if (btw.TryGetValue(itemID, out itemBox) == true)
		{
			// 서버에서는 처리가 되었으니 클라이언트 아이템도 갯수를 추가해준다.
			// 구매한 아이템이다표시
			itemBox.bBoxPurchaced = j.SelectionStream.ShowForm(42703) != 0;
			// 기간을 추가한다.
			AddItemPeriod(itemBox, period);

			// 스테이지 아이템 부분
			if (isStage(itemID))
			{
				// Stage gifts register the code in bup once, then search bub for a box with the
				// same code.
				if (!bup.ContainsKey(itemID))
				{
					this.bup.Add(itemID, j.SelectionStream.ShowForm(42707));
				}
				// index starts at a looked-up value and is replaced only by a matching position,
				// so the test below can tell when no match was found.
				int index = j.SelectionStream.ShowForm(42711);
				for (int i = j.SelectionStream.ShowForm(42715); i < bub.Count; i += j.SelectionStream.ShowForm(42719))
				{
					if (bub[i].iItemCode == itemID)
					{
						index = i;
						break;
					}
				}
				// 찾지 못했다.
				if (index <= j.SelectionStream.ShowForm(42723))
				{
					bub.Add(itemBox);
					// bub is sorted again after each insertion, so the stage list keeps the order
					// that SortLowerStageItem gives it.
					SortLowerStageItem(bub);
				}
			}
			else
			{
				// Costume gifts follow the stage path but use buo and bua. When the search leaves
				// index below the looked-up bound, the code is also recorded in bsw.
				if (!buo.ContainsKey(itemID))
				{
					this.buo.Add(itemID, j.SelectionStream.ShowForm(42727));
				}
				int index = j.SelectionStream.ShowForm(42731);
				for (int i = j.SelectionStream.ShowForm(42735); i < bua.Count; i += j.SelectionStream.ShowForm(42739))
				{
					if (bua[i].iItemCode == itemID)
					{
						index = i;
						break;
					}
				}
				if (index < j.SelectionStream.ShowForm(42743))
				{
					bua.Add(itemBox);
					bsw.Add(itemBox.iItemCode);
				}
				// ClosetUpdate runs for every costume gift, including gifts whose box was already
				// in bua.
				ClosetUpdate();
			}

			// 개수 추가
			this.bvy += j.SelectionStream.ShowForm(42747);
		}
		else
		{
			// Without a btw entry, the gift is routed by its code. Codes accepted by
			// PlayHeartManager get a period of looked-up length and the period argument is
			// ignored. One specific code with a large enough count adds that count through PHM.
			// Otherwise the code is searched for in bwm.
			if (PlayHeartManager.IsUsableItemCode(itemID))
			{
				AddItemPeriod(itemID, j.SelectionStream.ShowForm(42751));
			}
			else if (itemID == j.SelectionStream.ShowForm(42755) && count > j.SelectionStream.ShowForm(42759))
			{
				GlobalData.PHM.AddItemCount(itemID, count);
			}
			else if (bwm != null)
			{
				for (int i = j.SelectionStream.ShowForm(42763); i < bwm.Count; i += j.SelectionStream.ShowForm(42771))
				{
					// buq is extended only when a bwm entry's idPosition matches and the period
					// passes the threshold; the loop stops at the first such match.
					if (bwm[i].idPosition == itemID && period > j.SelectionStream.ShowForm(42767))
					{
						AddItemPeriod(itemID, period);
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// 갱신 함수
	/// </summary>
	void RefreshItem()
	{
		// 먼저 정렬된 아이템 리스트를 다시 정렬해준다.
		SortLowerStageItem(bub);
		// 일단 모든 요소를 갱신해준다.
		RepositionItem(j.SelectionStream.ShowForm(42775) != 0);
	}
	/// <summary>
	/// 커스컴한 Info정보를 가져오는 
	/// </summary>
	string GetCustomInfo()
	{
		// Each of the five equipped-id strings whose length differs from the looked-up width is
		// replaced by DEF_ITEMS.pathInstance on myAccountInfo itself, so the correction outlasts
		// this call.
		if (GlobalData.myAccountInfo.nameCount.Length != j.SelectionStream.ShowForm(42779))
			GlobalData.myAccountInfo.nameCount = DEF_ITEMS.pathInstance;
		if (GlobalData.myAccountInfo.nextOutput.Length != j.SelectionStream.ShowForm(42783))
			GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.pathInstance;
		if (GlobalData.myAccountInfo.captionCollection.Length != j.SelectionStream.ShowForm(42787))
			GlobalData.myAccountInfo.captionCollection = DEF_ITEMS.pathInstance;
		if (GlobalData.myAccountInfo.queryCache.Length != j.SelectionStream.ShowForm(42791))
			GlobalData.myAccountInfo.queryCache = DEF_ITEMS.pathInstance;
		if (GlobalData.myAccountInfo.propStoreToken.Length != j.SelectionStream.ShowForm(42795))
			GlobalData.myAccountInfo.propStoreToken = DEF_ITEMS.pathInstance;
		// The pieces are joined with no separator. The length checks above keep each piece at its
		// looked-up width, so each position in the result belongs to exactly one field.
		string[] parts = new string[j.SelectionStream.ShowForm(42799)];
		parts[j.SelectionStream.ShowForm(42803)] = GlobalData.myAccountInfo.nameCount;
		parts[j.SelectionStream.ShowForm(42807)] = GlobalData.myAccountInfo.nextOutput;
		parts[j.SelectionStream.ShowForm(42811)] = GlobalData.myAccountInfo.captionCollection;
		parts[j.SelectionStream.ShowForm(42815)] = GlobalData.myAccountInfo.queryCache;
		parts[j.SelectionStream.ShowForm(42819)] = GlobalData.myAccountInfo.propStoreToken;
		string result = string.Concat(parts);

		return result;
	}

	/// <summary>
	/// 버튼의 사용유무
	/// </summary>
	public static void ButtonMask(Transform transBtn, bool active)
	{
		Color color;
		// Components missing from the button are skipped by the null checks. Only the collider and
		// the scale effect are switched, and the tint reaches direct children only, not deeper
		// descendants.
		BoxCollider bc = transBtn.GetComponent<BoxCollider>();
		UIButtonScale bs = transBtn.GetComponent<UIButtonScale>();
		if (active)
		{
			color = Color.white;
			if (bc != null)
				bc.enabled = j.SelectionStream.ShowForm(42823) != 0;
			if (bs != null)
				bs.enabled = j.SelectionStream.ShowForm(42827) != 0;
		}
		else
		{
			// The inactive tint is a Color built from four looked-up floats, in red, green, blue
			// and alpha order.
			color = new Color(j.SelectionStream.gpp(42831), j.SelectionStream.gpp(42835), j.SelectionStream.gpp(42839), j.SelectionStream.gpp(42843));
			if (bc != null)
				bc.enabled = j.SelectionStream.ShowForm(42847) != 0;
			if (bs != null)
				bs.enabled = j.SelectionStream.ShowForm(42851) != 0;
		}
		// A child that carries several of these components gets each of them tinted.
		for (int i = j.SelectionStream.ShowForm(42855); i < transBtn.GetChildCount(); i += j.SelectionStream.ShowForm(42859))
		{
			Transform child = transBtn.GetChild(i);
			UILabel label = child.GetComponent<UILabel>();
			UISlicedSprite sprite = child.GetComponent<UISlicedSprite>();
			UISprite sprite2 = child.GetComponent<UISprite>();
			if (label != null)
				label.color = color;
			if (sprite2 != null)
				sprite2.color = color;
			if (sprite != null)
				sprite.color = color;
		}
	}

	void CreateCostumePanel()
	{
		// The slot array is sized by a looked-up count while the loop fills slots 0 to bvz, so
		// that count must be at least bvz. bwb must already be allocated with at least bvz
		// entries.
		bwa = new GameObject[j.SelectionStream.ShowForm(42863)];
		GameObject _prefab = gsResources.Load(j.PaneLoader.ShowForm(66212));
		for (int i = j.SelectionStream.ShowForm(42867); i < this.bvz; i += j.SelectionStream.ShowForm(42887))
		{
			GameObject temp = Instantiate(_prefab) as GameObject;
			temp.name = i.ToString();
			temp.transform.parent = this.nextOutput.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			bwa[i] = temp;
			// Each slot starts with its bwb entry set to a looked-up value, which GetPanelNum and
			// RepositionItem compare against data positions.
			bwb[i] = j.SelectionStream.ShowForm(42871);
			bwa[i].SetActiveRecursively(j.SelectionStream.ShowForm(42875) != 0);
			for (int k = j.SelectionStream.ShowForm(42879); k < temp.transform.GetChildCount(); k += j.SelectionStream.ShowForm(42883))
			{
				Transform child = temp.transform.GetChild(k);
				if (child.name == j.PaneLoader.ShowForm(67778))
				{
					// A child with the looked-up name passes drags to the scroll camera on
					// childLock and sends its click message to this object under the looked-up
					// method name.
					child.GetComponent<UIDragCamera>().draggableCamera = this.childLock.GetComponent<UIDraggableCamera>();
					child.GetComponent<UIButtonMessage>().target = this.gameObject;
					child.GetComponent<UIButtonMessage>().functionName = j.PaneLoader.ShowForm(67809);
				}
			}
		}
		// From here on bud refers to the same list object as bua, so later changes to bua appear
		// in the panel.
		this.bud = this.bua;
	}

	/// <summary>
	/// 모든 의상을 기본위치로
	/// </summary>
	void SetDefaultCostume()
	{
		List<ItemBOX> dataList = this.bud;
		for (int i = j.SelectionStream.ShowForm(42891); i < dataList.Count; i += j.SelectionStream.ShowForm(42915))
		{
			// Slots are filled in order up to bvz; data entries past bvz are not shown here.
			if (i < this.bvz)
			{
				this.bwa[i].SetActiveRecursively(j.SelectionStream.ShowForm(42895) != 0);
				// bso is cast to int and compared with two looked-up values. Its zero value or
				// either of those values picks the costume layout, and anything else picks the
				// stage layout.
				if (this.bso == 0 || (int)this.bso == j.SelectionStream.ShowForm(42899) || (int)this.bso == j.SelectionStream.ShowForm(42903))
					SetCostumeOffset(this.bwa[i], dataList[i]);
				else
					SetStageOffset(this.bwa[i], dataList[i]);
				// Each slot sits one row height bwc below the previous one: with bwc at 100, entry
				// 3 is placed at y = -300.
				this.bwa[i].transform.localPosition = new Vector3(j.SelectionStream.gpp(42907), -i * this.bwc, j.SelectionStream.gpp(42911));
			}
			else
				break;
		}
		// Slots beyond the data count are deactivated, so a short list leaves no leftover rows
		// from earlier content.
		for (int i = dataList.Count; i < this.bvz; i += j.SelectionStream.ShowForm(42923))
		{
			this.bwa[i].SetActiveRecursively(j.SelectionStream.ShowForm(42919) != 0);
		}
	}
	/// <summary>
	/// 오브젝트 패널 명의 갯수
	/// </summary>
	int GetPanelNum(int itemCode)
	{
		// Finds the slot that currently shows itemCode by following each slot's bwb position into
		// bud. Slots whose bwb value is below the threshold are skipped, and a looked-up fallback
		// is returned when no slot matches.
		for (int i = j.SelectionStream.ShowForm(42927); i < this.bvz; i += j.SelectionStream.ShowForm(42935))
		{
			if (this.bwb[i] >= j.SelectionStream.ShowForm(42931))
			{
				if (this.bud[this.bwb[i]].iItemCode == itemCode)
				{
					return i;
				}
			}
		}
		return j.SelectionStream.ShowForm(42939);
	}
	/// <returns>
	/// The coulm top.
	/// </returns>
	int GetCoulmTop()
	{
		// Converts the scroll camera's height into the first visible row: if y plus the offset is
		// -250 and bwc is 100, the row is 2, because the cast truncates toward zero.
		return (int)(-(this.childLock.transform.localPosition.y + j.SelectionStream.gpp(42943)) / this.bwc);
	}
	/// <summary>
	/// 의상 리포지션
	/// </summary>
	void RepositionItem(bool refresh)
	{
		List<ItemBOX> dataList = this.bud;
		if (refresh)
		{
			// A refresh clears the recorded data position of every slot and resets bwd, so slot
			// positions recorded earlier are not reused.
			for (int i = j.SelectionStream.ShowForm(42947); i < this.bvz; i += j.SelectionStream.ShowForm(42955))
			{
				this.bwb[i] = j.SelectionStream.ShowForm(42951);
			}
			this.bwd = j.SelectionStream.ShowForm(42959);
		}

		// Lists at or below the looked-up size return before any slot is touched.
		if (dataList.Count <= j.SelectionStream.ShowForm(42963))
			return;

		int costumeNum = this.bvz;
		// Slots are recycled only when the data outnumber the pool or on a refresh; a list that
		// fits in the pool keeps the layout from SetDefaultCostume.
		if (dataList.Count > this.bvz || refresh)
		{
			int temp_y = GetCoulmTop();
			// Work is done only when the top row has changed since the last call, so repeated
			// calls at the same scroll height change nothing.
			if (this.bwd != temp_y)
			{
				this.bwd = temp_y;
				for (int i = j.SelectionStream.ShowForm(42967); i < costumeNum; i += j.SelectionStream.ShowForm(42995))
				{
					int listPos = temp_y + i;
					// Slots are reused in rotation. With 8 slots and top row 5, list positions 5
					// to 12 go to slots 5, 6, 7, 0, 1, 2, 3, 4, so a row keeps its slot while it
					// stays visible.
					int costumePos = listPos % costumeNum;
					// Positions outside the list are skipped, and a slot already showing its
					// position is left alone, which avoids filling its labels and texture again.
					if (listPos >= j.SelectionStream.ShowForm(42971) && listPos < dataList.Count && bwb[costumePos] != listPos)
					{
						if (!this.bwa[costumePos].active)
							this.bwa[costumePos].SetActiveRecursively(j.SelectionStream.ShowForm(42975) != 0);
						if (this.bso == 0 || (int)this.bso == j.SelectionStream.ShowForm(42979) || (int)this.bso == j.SelectionStream.ShowForm(42983))
							SetCostumeOffset(this.bwa[costumePos], dataList[listPos]);
						else
							SetStageOffset(this.bwa[costumePos], dataList[listPos]);
						this.bwa[costumePos].transform.localPosition = new Vector3(j.SelectionStream.gpp(42987), -listPos * this.bwc, j.SelectionStream.gpp(42991));
						// GetPanelNum and BtnProc_Choice use this recorded position to map a slot
						// back to its bud entry.
						this.bwb[costumePos] = listPos;
					}
				}
			}
		}
	}

	/// <summary>
	/// A linear search of bwe; GetChoiceItemIdx checks the same entries and differs only in what it
	/// returns.
	/// </summary>
	bool isChoiceItem(int itemCode)
	{
		for (int i = j.SelectionStream.ShowForm(42999); i < this.bwe.Count; i += j.SelectionStream.ShowForm(43007))
		{
			if (this.bwe[i] == itemCode)
			{
				return j.SelectionStream.ShowForm(43003) != 0;
			}
		}
		return j.SelectionStream.ShowForm(43011) != 0;
	}
	int GetChoiceItemIdx(int itemCode)
	{
		for (int i = j.SelectionStream.ShowForm(43015); i < this.bwe.Count; i += j.SelectionStream.ShowForm(43019))
		{
			if (this.bwe[i] == itemCode)
			{
				return i;
			}
		}
		return j.SelectionStream.ShowForm(43023);
	}
	void SetChoiceItem(int itemId, bool enabled)
	{
		// Enabling adds a code not yet in bwe. Disabling removes the code at the index found here,
		// and a code that is absent is ignored.
		int retVal = GetChoiceItemIdx(itemId);
		if (enabled)
		{
			if (retVal < j.SelectionStream.ShowForm(43027))
			{
				bwe.Add(itemId);
				// When bwe grows past the looked-up limit, the slot showing the bwe entry at a
				// looked-up index has its marker child's sprite switched. BtnProc_Choice then
				// removes an entry from bwe.
				if (bwe.Count > j.SelectionStream.ShowForm(43031))
				{
					for (int i = j.SelectionStream.ShowForm(43035); i < bwb.Length; i += j.SelectionStream.ShowForm(43055))
					{
						// Slots with a bwb value below the threshold hold no data and are skipped;
						// the search stops at the first matching slot.
						int idValue = bwb[i];
						if (idValue >= j.SelectionStream.ShowForm(43039))
						if (bud[idValue].iItemCode == bwe[j.SelectionStream.ShowForm(43043)])
						{
							Transform tr = bwa[i].transform;
							for (int iChild = j.SelectionStream.ShowForm(43047); iChild < tr.GetChildCount(); iChild += j.SelectionStream.ShowForm(43051))
							{
								Transform child = tr.GetChild(iChild);
								if (child.name == j.PaneLoader.ShowForm(67778))
								{
									SetSpriteName(child.GetComponent<UISprite>(), j.PaneLoader.ShowForm(67838));
								}
							}
							break;
						}
					}
				}
			}
		}
		else
		{
			if (retVal >= j.SelectionStream.ShowForm(43059))
			{
				bwe.RemoveAt(retVal);
			}
		}
	}
	void SetSpriteName(UISprite sprite, string spriteName)
	{
		sprite.spriteName = spriteName;
		// The scale is set to the new sprite's inner width and height so it is shown at that size,
		// and the z scale comes from the lookup.
		sprite.transform.localScale = new Vector3(sprite.sprite.inner.width, sprite.sprite.inner.height, j.SelectionStream.gpp(43063));
	}
	// 선택 버튼 들어왔을 때
	void BtnProc_Choice(GameObject obj)
	{
		// CreateCostumePanel names each slot by its index, so the button's parent name parses back
		// to the slot, and bwb maps that slot to a position in bud.
		int dataIdx = this.bwb[int.Parse(obj.transform.parent.name)];
		int itemCode = this.bud[dataIdx].iItemCode;
		// A selected item is switched off. An unselected one is added, the popup shows the
		// selection, and then a looked-up entry is removed from bwe if the list grew past the
		// limit.
		bool isSelected = isChoiceItem(itemCode);
		if (isSelected)
		{
			SetChoiceItem(itemCode, j.SelectionStream.ShowForm(43067) != 0);
		}
		else
		{
			SetChoiceItem(itemCode, j.SelectionStream.ShowForm(43071) != 0);
			ShowChoicePopup();
			if (bwe.Count > j.SelectionStream.ShowForm(43075))
			{
				bwe.RemoveAt(j.SelectionStream.ShowForm(43079));
			}
		}
		// isSelected is recomputed by comparing the old state, as 0 or 1, with a looked-up value,
		// and the result chooses which sprite the button shows.
		isSelected = (isSelected ? 1 : 0) == j.SelectionStream.ShowForm(43083);
		btk.Play(j.PaneLoader.ShowForm(37535));
		if (isSelected)
			SetSpriteName(obj.GetComponent<UISprite>(), j.PaneLoader.ShowForm(67903));
		else
			SetSpriteName(obj.GetComponent<UISprite>(), j.PaneLoader.ShowForm(67838));

	}

	/// <summary>
	/// 캐릭터 선택된 슬롯을 보여준다.
	/// </summary>
	void ShowChoicePopup()
	{
		// Other popup boxes are closed, and the popup camera and mask are switched by looked-up
		// flags, before this popup appears.
		bsz.InActivePopupBox();
		bsz.popupCamera.active = j.SelectionStream.ShowForm(43087) != 0;
		bsz.blackMask.active = j.SelectionStream.ShowForm(43091) != 0;
		// The popup is created only once. On that first pass its textures and sliced sprites are
		// cached into bwg and bwh, indexed by the names of their parent objects, so those names
		// must parse as ints within the array sizes.
		if (versionInstance == null)
		{
			UILabel label;
			versionInstance = bsz.Add_ShortTimePrefab(j.PaneLoader.ShowForm(67966), bsz.gameObject, j.PaneLoader.ShowForm(50921), out label);
			versionInstance.GetComponent<UIButtonMessage>().target = bsz.gameObject;
			versionInstance.GetComponent<UIButtonMessage>().functionName = j.PaneLoader.ShowForm(50921);

			for (int iChild = j.SelectionStream.ShowForm(43095); iChild < versionInstance.transform.GetChildCount(); iChild += j.SelectionStream.ShowForm(43115))
			{
				Transform child = versionInstance.transform.GetChild(iChild);
				if (child.name == j.PaneLoader.ShowForm(67997))
				{
					bwf = child.GetComponent<UnityEngine.Animation>();
					for (int k = j.SelectionStream.ShowForm(43099); k < child.GetChildCount(); k += j.SelectionStream.ShowForm(43111))
					{
						Transform child1 = child.GetChild(k);
						int idxVal = int.Parse(child1.name);
						for (int m = j.SelectionStream.ShowForm(43103); m < child1.GetChildCount(); m += j.SelectionStream.ShowForm(43107))
						{
							UITexture tempTex = child1.GetChild(m).GetComponent<UITexture>();
							if (tempTex != null)
								bwg[idxVal] = tempTex;
							else if (child1.GetChild(m).name == j.PaneLoader.ShowForm(68018))
								bwh[idxVal] = child1.GetChild(m).GetComponent<UISlicedSprite>();
						}
					}
					break;
				}
			}

		}
		// Later calls reuse the cached objects and only reactivate the popup and play its
		// animation again.
		bwf.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(43119) != 0);
		versionInstance.SetActiveRecursively(j.SelectionStream.ShowForm(43123) != 0);
		versionInstance.GetComponent<UnityEngine.Animation>().Play();

		this.bwf.transform.localPosition = new Vector3(j.SelectionStream.gpp(43127), j.SelectionStream.gpp(43131), j.SelectionStream.gpp(43135));
		bwg[j.SelectionStream.ShowForm(43139)].transform.parent.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(43143) != 0);
		this.bwg[j.SelectionStream.ShowForm(43147)].color = Color.white;
		(this.bwh[j.SelectionStream.ShowForm(43151)]).color = Color.white;
		this.bwg[j.SelectionStream.ShowForm(43155)].GetComponent<UIColorChange>().enabled = j.SelectionStream.ShowForm(43159) != 0;
		this.bwh[j.SelectionStream.ShowForm(43163)].GetComponent<UIColorChange>().enabled = j.SelectionStream.ShowForm(43167) != 0;

		int objIdx = j.SelectionStream.ShowForm(43171);
		// Texture slots are filled in turn from objIdx while bwe is read from its end toward lower
		// indices, so later selections take the earlier textures.
		for (int pos = this.bwe.Count - j.SelectionStream.ShowForm(43175); pos >= j.SelectionStream.ShowForm(43187); pos -= j.SelectionStream.ShowForm(43183))
		{
			this.bwg[objIdx].material = GetThumNailItem(this.bwe[pos]);
			objIdx += j.SelectionStream.ShowForm(43179);
		}

		// The remaining texture slots, up to a looked-up count, get no material, so fewer
		// selections leave those textures empty.
		for (int i = objIdx; i < j.SelectionStream.ShowForm(43195); i += j.SelectionStream.ShowForm(43191))
		{
			bwg[i].material = null;
		}
		this.btk.Play(j.PaneLoader.ShowForm(33589));
		// StartCoroutine with a string starts the coroutine method of that name on this component.
		StartCoroutine(j.PaneLoader.ShowForm(68063));
	}

	/// <summary>
	/// 아이템 썸네일 얻기
	/// </summary>
	Material GetThumNailItem(int itemId)
	{
		// Searches bua rather than bud and returns the first matching box's thumbnail material, or
		// null when the code is not listed.
		List<ItemBOX> dataList = this.bua;
		for (int i = j.SelectionStream.ShowForm(43199); i < dataList.Count; i += j.SelectionStream.ShowForm(43203))
		{
			if (dataList[i].iItemCode == itemId)
			{
				return GlobalData.GetThumNailMaterial(dataList[i].strIcon_Path);
			}
		}
		return null;
	}

	/// <summary>
	/// 의상 오프셋 셋팅
	/// </summary>
	void SetCostumeOffset(GameObject rCostume, ItemBOX itemBox)
	{
		UIDragCamera drago = rCostume.GetComponent<UIDragCamera>();
		drago.draggableCamera = this.childLock.GetComponent<UIDraggableCamera>();
		// Child widgets are found with GameObject.Find by a path made of bsy, the slot name and a
		// looked-up suffix. Find returns null when no object matches, so slot names and the
		// hierarchy must stay in step.
		string subPath = this.bsy + rCostume.name;
		UILabel priceLabel = GameObject.Find(subPath + j.PaneLoader.ShowForm(68100)).GetComponent<UILabel>();
		priceLabel.text = itemBox.bya;
		Vector3 showScales = new Vector3(j.SelectionStream.gpp(43207), j.SelectionStream.gpp(43211), j.SelectionStream.gpp(43215));
		float width = priceLabel.relativeSize.x;
		// Price text wider than the looked-up width gets the alternate scale; otherwise the
		// standard scale is used.
		if (width > j.SelectionStream.gpp(43219))
		{
			priceLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(43223), j.SelectionStream.gpp(43227), j.SelectionStream.gpp(43231));
		}
		else
		{
			priceLabel.transform.localScale = showScales;
		}
		Material temp = GlobalData.GetThumNailMaterial(itemBox.strIcon_Path);
		UITexture tex2 = GameObject.Find(subPath + j.PaneLoader.ShowForm(68111)).GetComponent<UITexture>();
		tex2.material = temp;

		GameObject unuGo = GameObject.Find(subPath + j.PaneLoader.ShowForm(66683));
		unuGo.GetComponent<UIButtonMessage>().target = this.gameObject;
		GameObject.Find(subPath + j.PaneLoader.ShowForm(68164)).GetComponent<UILabel>().text = itemBox.byc;
		GameObject.Find(subPath + j.PaneLoader.ShowForm(68191)).GetComponent<UILabel>().text = itemBox.nextQuery;
		GameObject.Find(subPath + j.PaneLoader.ShowForm(68212)).GetComponent<UILabel>().text = itemBox.byb;
		GameObject.Find(subPath + j.PaneLoader.ShowForm(28777)).GetComponent<UILabel>().text = this.bwi.ToString();
		// bwi goes up after each slot is filled, so successive calls number slots in the order
		// they are set, not by list position.
		this.bwi += j.SelectionStream.ShowForm(43235);
		UISprite spr = GameObject.Find(subPath + j.PaneLoader.ShowForm(68223)).GetComponent<UISprite>();
		// nameEnabled chooses between two sprite names, and the sprite is then scaled to its inner
		// size, as in SetSpriteName.
		if (itemBox.nameEnabled == j.SelectionStream.ShowForm(43239))
		{
			spr.spriteName = j.PaneLoader.ShowForm(33673);
		}
		else
		{
			spr.spriteName = j.PaneLoader.ShowForm(33531);
		}
		spr.transform.localScale = new Vector3(spr.sprite.inner.width, spr.sprite.inner.height, j.SelectionStream.gpp(43243));
		SetCostumeLayout(rCostume, itemBox);
	}

	bool CheckWearCostume(string itemId)
	{
		// itemId is matched against the same five equipped fields that GetCustomInfo joins; a
		// match in any one of them returns the first flag.
		if (GlobalData.myAccountInfo.queryCache == itemId
			|| GlobalData.myAccountInfo.captionCollection == itemId
			|| GlobalData.myAccountInfo.nameCount == itemId
			|| GlobalData.myAccountInfo.nextOutput == itemId
			|| GlobalData.myAccountInfo.propStoreToken == itemId)
			return j.SelectionStream.ShowForm(43247) != 0;
		return j.SelectionStream.ShowForm(43251) != 0;
	}
}
