/*
 * Runs the general shop tab of the item screen. On the first SetGeneralShop call it turns the
 * server item table into a GeneralPrice list (bwm), builds a pooled scroller and finds voice items
 * whose stored hash has changed. Each refresh filters bwm into a full list and a voice-only list.
 * A purchase is a chain: BuyGenItem picks a confirm, style or buy path. BuyGenItemBox fills one of
 * three buy popups and leaves label references in fields. Btn_BuyGenItem or Btn_BuyDayFrame then
 * checks the balance and sends the request, recording the path in bww and the period in bxb.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class Item : MonoBehaviour
{
	/// <summary>
	/// Valid icon indexes run from 1 to bwl.Length - 1. Index 0 or any out-of-range value hides the
	/// mark. If the "SP_icon" child is missing, the object is left as it was.
	/// </summary>
	private void SetIconMark(GameObject go, int iconNum)
	{
		if (iconNum <= 0 || iconNum >= this.bwl.Length)
		{
			go.SetActiveRecursively(false);
		}
		else
		{
			Transform transform = ProfileBox.FindChildObject(go.transform, "SP_icon");
			if (transform != null)
			{
				UISprite component = transform.GetComponent<UISprite>();
				component.spriteName = this.bwl[iconNum];
				gsImage.Resize(component);
				go.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// The order comes entirely from the comparer. List.Sort is not stable, so items the comparer
	/// ranks equal may swap places. The costume and stage variants use the same comparers.
	/// </summary>
	private void SortLowerCostumeItem(List<Item.ItemBOX> list)
	{
		list.Sort(new Item.ItemBoxLowertCompare());
	}

	private void SortHighCostumeItem(List<Item.ItemBOX> list)
	{
		list.Sort(new Item.ItemBoxHighCompare());
	}

	private void SortLowerStageItem(List<Item.ItemBOX> list)
	{
		list.Sort(new Item.ItemBoxLowertCompare());
	}

	private void SortHighStageItem(List<Item.ItemBOX> list)
	{
		list.Sort(new Item.ItemBoxHighCompare());
	}

	/// <summary>
	/// Sets the prefab name source, the table transform (bwq) and the item table (bws), which
	/// SetGeneralShop needs later. The table is created only once, and repeat calls keep the
	/// existing one.
	/// </summary>
	private void InitGeneralShop()
	{
		this.parentOptions = gsResources.Load("GeneralShopItem");
		this.bwq = GameObject.Find("777_table").transform;
		if (this.bws == null)
		{
			this.bws = new GeneralItemTable();
		}
	}

	/// <summary>
	/// bwv doubles as the "already built" flag. The price list, scroller, CashItem wiring and voice
	/// check run only on the first call. This also keeps SetGenPriceList, which appends to bwm
	/// without clearing it, from adding duplicates.
	/// </summary>
	public void SetGeneralShop()
	{
		if (this.bwv == null)
		{
			// bwm has to be filled before GetGeneralList below, because the scroller count comes
			// from the filtered list.
			this.SetGenPriceList();
			this.bwv = base.GetComponent<Scroller>();
			this.bwv.Init("GeneralShopItem", this.bwq, this.childLock, 11, 2, new float[]
			{
				66f,
				131f
			}, 0.01f);
			this.bwv.SetDragCamera("777_scrollpanel");
			for (int i = 0; i < this.bwv.maxCount; i++)
			{
				// Slots in the scroller pool may be null and are skipped. Each live CashItem gets
				// a back reference to this shop so it can call into it.
				if (this.bwv._items[i] != null)
				{
					CashItem component = this.bwv._items[i].GetComponent<CashItem>();
					component.Init();
					component.avq = this;
				}
			}
			// The intro message appears only when at least one voice item needs updating. It
			// passes that count into the text.
			int num = this.CheckUpdateVoice();
			if (num > 0)
			{
				base.StartCoroutine(this._ShowBlackMask(3f, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UPDATE_VOICE_INTRODUCTION, num), 2f));
			}
		}
		// GetGeneralList(true) rebuilds the filtered lists on every call, so SetShowGenItem can
		// then index the cached list by scroller slot.
		this.bwv.SetScrollItem(this.GetGeneralList(true).Count, new Scroller.funcItemEvent(this.SetShowGenItem));
		this.bwv.Reposition(0);
	}

	/// <summary>
	/// With bUpdate false this returns the lists cached by the last update. A negative childLock
	/// normally hides an entry. If isValidItem finds an unexpired entry for the id, the value is
	/// treated as 1 and the entry is kept. bwn gets every kept entry and bwo gets the usable-item
	/// subset, which the voice category shows instead.
	/// </summary>
	private List<GeneralPrice> GetGeneralList(bool bUpdate)
	{
		if (bUpdate)
		{
			this.bwo.Clear();
			this.bwn.Clear();
			for (int i = 0; i < this.bwm.Count; i++)
			{
				GeneralPrice generalPrice = this.bwm[i];
				int num = generalPrice.childLock;
				if (num < 0 && this.isValidItem(generalPrice.idPosition))
				{
					num = 1;
				}
				if (num >= 0)
				{
					this.bwn.Add(generalPrice);
					if (PlayHeartManager.IsUsableItemCode(generalPrice.idPosition))
					{
						this.bwo.Add(generalPrice);
					}
				}
			}
		}
		if (this.bso == Item.eITEM_CATEGORY.CSI_VOICE)
		{
			return this.bwo;
		}
		return this.bwn;
	}

	/// <summary>
	/// An entry goes into bwp when it has a stored hash (extraName) that differs from
	/// GlobalMusicManager's current hash for the id. The entry must also be a usable item code with
	/// a voice directory and pass isValidItem. bwp is rebuilt from scratch on each call.
	/// </summary>
	private int CheckUpdateVoice()
	{
		this.bwp.Clear();
		for (int i = 0; i < this.bwm.Count; i++)
		{
			GeneralPrice generalPrice = this.bwm[i];
			if (generalPrice.extraName != null && PlayHeartManager.IsUsableItemCode(generalPrice.idPosition) && GlobalMusicManager.Instance.GetVoiceHash(generalPrice.idPosition) != generalPrice.extraName && GlobalMusicManager.Instance.isVoiceDirectory(generalPrice.idPosition) && this.isValidItem(generalPrice.idPosition))
			{
				this.bwp.Add(generalPrice);
			}
		}
		return this.bwp.Count;
	}

	public bool isUpdateVoice(int itemId)
	{
		for (int i = 0; i < this.bwp.Count; i++)
		{
			if (this.bwp[i].idPosition == itemId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes only the first entry with a matching id and stops there.
	/// </summary>
	public void RemoveUpdateVoice(int itemId)
	{
		for (int i = 0; i < this.bwp.Count; i++)
		{
			if (this.bwp[i].idPosition == itemId)
			{
				this.bwp.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// An entry counts as valid only if buq holds an expiry for the id and that expiry minus server
	/// time gives Days &gt;= 0. TimeSpan.Days truncates toward zero, so an expiry 23 hours in the
	/// past gives Days 0 and still counts as valid.
	/// </summary>
	private bool isValidItem(int itemId)
	{
		if (this.buq != null)
		{
			DateTime t;
			if (this.buq.TryGetValue(itemId, out t))
			{
				if ((t - GlobalData.GetServerTime()).Days >= 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// num is the scroller slot index. It must be below the count given to SetScrollItem, which
	/// matches the cached list only if no update happened since then.
	/// </summary>
	private void SetShowGenItem(int num, GameObject itemObj)
	{
		CashItem component = itemObj.GetComponent<CashItem>();
		if (component != null)
		{
			component.SetGeneralShop(this.GetGeneralList(false)[num]);
		}
	}

	/// <summary>
	/// brl picks the value passed as the second GeneralPrice argument: -1 becomes 21, 0 becomes 22
	/// and 1 becomes 23. Any other brl is an item code, kept only when the player holds more than
	/// zero of it. Otherwise num stays 0 and the entry is skipped.
	/// </summary>
	private void SetGenPriceList()
	{
		for (int i = 0; i < this.bws.idPosition.Count; i++)
		{
			SGeneralItemInfo sgeneralItemInfo = this.bws.idPosition[i];
			if (sgeneralItemInfo != null)
			{
				int num = 0;
				if (sgeneralItemInfo.brl == -1)
				{
					num = 21;
				}
				else if (sgeneralItemInfo.brl == 0)
				{
					num = 22;
				}
				else if (sgeneralItemInfo.brl == 1)
				{
					num = 23;
				}
				else
				{
					int num2 = 0;
					GlobalData.PHM.itemCounts.TryGetValue(sgeneralItemInfo.brl, out num2);
					if (num2 > 0)
					{
						num = sgeneralItemInfo.brl;
					}
				}
				if (num != 0)
				{
					GeneralPrice generalPrice = null;
					// For a brm entry a price is built only for id 2033506 while
					// PHM.variableDisposed is below bwt. Every other brm entry stays null and is
					// not added.
					if (sgeneralItemInfo.brm)
					{
						if (sgeneralItemInfo.idPosition == 2033506 && GlobalData.PHM.variableDisposed < this.bwt)
						{
							// num3 is the next step, one-based. With variableDisposed 4, num3 is
							// 5: the price is brn[4], the name gets 5 appended and the texture
							// loaded is "Name_char05".
							int num3 = GlobalData.PHM.variableDisposed + 1;
							generalPrice = new GeneralPrice(sgeneralItemInfo.idPosition, num, sgeneralItemInfo.brn[num3 - 1], sgeneralItemInfo.childLock, (ICONLEVEL)sgeneralItemInfo.lastWindow, sgeneralItemInfo.brk + num3);
							generalPrice.generalItemInfo = sgeneralItemInfo;
							Material nameMaterial = new Material(this.btp);
							nameMaterial.mainTexture = (Resources.Load("Textures/UI/Strings/Name_char" + num3.ToString("00")) as Texture2D);
							generalPrice.SetItemImage(nameMaterial, new Vector3(0.7f, 0.7f, 1f), null, new Vector3(20f, 15f, 0f));
						}
					}
					else
					{
						generalPrice = new GeneralPrice(sgeneralItemInfo.idPosition, num, sgeneralItemInfo.dataCount, sgeneralItemInfo.childLock, (ICONLEVEL)sgeneralItemInfo.lastWindow, sgeneralItemInfo.brk, sgeneralItemInfo.nameEnabled);
						generalPrice.generalItemInfo = sgeneralItemInfo;
						GlobalData.FrameItemInfo value = null;
						// The frame data table lists ids that get a frame image. Only rarelityType
						// 1 looks up a frame material by textureData.
						if (GlobalData.frameItemDataTable.TryGetValue(sgeneralItemInfo.idPosition, out value))
						{
							Material frameMaterial = null;
							switch (value.rarelityType)
							{
							case 0:
								break;
							case 1:
								this.bwr.m_PhotoFrameMaterial.TryGetValue(value.textureData, out frameMaterial);
								break;
							}
							if (frameMaterial != null)
							{
								generalPrice.SetItemImage(this.bsl, new Vector3(1.1f, 1.1f, 1f), frameMaterial, new Vector3(0f, 0.8f, 0f));
							}
							else
							{
								// If no frame material was found, including every rarelityType 0
								// entry, the item is skipped entirely and never reaches bwm.
								continue;
							}
						}
						else if (sgeneralItemInfo.idPosition == 1033511 || sgeneralItemInfo.idPosition == 1037512)
						{
							Material markMaterial = new Material(this.btp);
							markMaterial.mainTexture = (Resources.Load("Textures/UI/080/Mark_Frame_NEW") as Texture2D);
							generalPrice.SetItemImage(markMaterial, new Vector3(0.5f, 0.5f, 1f), null, Vector3.zero);
						}
						else
						{
							generalPrice.SetItemImage(null, new Vector3(1f, 1f, 1f), null, Vector3.zero);
						}
					}
					if (generalPrice != null)
					{
						// extraName carries the server-side voice hash that CheckUpdateVoice
						// compares against.
						generalPrice.extraName = sgeneralItemInfo.brt;
						this.bwm.Add(generalPrice);
					}
				}
			}
		}
	}

	public void RefreshGeneralObject()
	{
		this.SetGeneralShop();
	}

	/// <summary>
	/// btv keeps the selected price for the popup handlers and later buy buttons. A frame item gets
	/// a yes/no popup first when m_PhotoFrameUid holds the account's id. The wording changes when
	/// GlobalData.ajc equals this item's id. An item with style data (brp) goes to the style popup
	/// instead.
	/// </summary>
	public void BuyGenItem(GeneralPrice genPrice)
	{
		this.btv = genPrice;
		if (GlobalData.frameItemDataTable.ContainsKey(genPrice.idPosition) && this.bwr.m_PhotoFrameUid.ContainsKey(GlobalData.myAccountInfo.idPosition))
		{
			string message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_12_ITEM_TEXT_INFO_CHECK_ALREADY_HAVE);
			string messageValue = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_12_ITEM_TEXT_INFO_ALREADY_HAVE);
			if (GlobalData.ajc == this.btv.idPosition)
			{
				message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_10_ITEM_TEXT_INFO_HAVE_NOW);
				messageValue = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_10_ITEM_TEXT_INFO_USE_NOW);
			}
			this.bsz.OpenShortTimePopup(message, messageValue, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_COMMON_WORDS_YES), base.gameObject, "GameOrJpn_WindowGeneral2Btns");
			this.bsz.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);
			return;
		}
		if (genPrice.generalItemInfo.brp != null)
		{
			this.OpenStylePopup(genPrice);
			return;
		}
		this.BuyGenItemBox(genPrice);
	}

	/// <summary>
	/// Only "BTN_Okay1" continues the purchase, using the btv stored by BuyGenItem. Any other
	/// button just closes the popup. The button sound plays either way.
	/// </summary>
	private void BtnProcerss_PopupBuyGenItem(GameObject obj)
	{
		this.bsz.Close_Popup();
		if (obj.name == "BTN_Okay1")
		{
			this.BuyGenItemBox(this.btv);
		}
		this.btk.Play("Btn02");
	}

	/// <summary>
	/// dataCount is the currency: 0 opens the cash purchase, 1 and 2 read the two balances kept in
	/// PHM, and any other value is an item code looked up in itemCounts. text names the currency
	/// for messages. arg is a sprite name that is set only for currencies 1 and 2.
	/// </summary>
	private void BuyGenItemBox(GeneralPrice genPrice)
	{
		int num = 2147483647;
		string text = string.Empty;
		string arg = string.Empty;
		int currencyType = genPrice.dataCount;
		if (currencyType == 0)
		{
			this.OpenCashItem(genPrice);
			return;
		}
		if (currencyType == 1)
		{
			num = GlobalData.PHM.lastWindow;
			text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_9_DESC_ITEM_DESC_TOWARD);
			arg = "GJ_10_9_WhiteBox_topHandler";
		}
		else if (currencyType == 2)
		{
			num = GlobalData.PHM.queryInstance;
			arg = "GJ_10_9_WhiteBox2_topHandler";
			text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_11_DESC_ITEM_DESC_TOWARD);
		}
		else
		{
			GlobalData.PHM.itemCounts.TryGetValue(genPrice.dataCount, out num);
		}
		// bww is reset to 0 here. Btn_BuyDayFrame sets it to 1 and Btn_BuyGenItem to 2 when a
		// request is sent.
		this.bww = 0;
		// For id 1020000 no buy popup opens. When the price (nameEnabled) is above the balance a
		// short message is shown, otherwise the nickname popup opens.
		if (genPrice.idPosition == 1020000)
		{
			if (genPrice.nameEnabled > num)
			{
				this.bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_13_ITEM_TEXT_INFO_FOR_BUY_ITEM_LACK_CHAR_EX, text), 2f);
			}
			else
			{
				this.OpenNicknamePopup();
			}
			return;
		}
		if (genPrice.idPosition == 1050000)
		{
			this.nextUri.SetActiveRecursively(true);
			this.bst.mMemo.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_14_ITEM_TEXT_INFO_GIVE_CONFIRM_POPUP_TO_PERSON, genPrice.nameEnabled);
			this.bst.mSetq.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_14_ITEM_TEXT_INFO_GIVE_CONFIRM_POPUP_DESCRIPTION);
			this.bst.childLock.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_14_ITEM_TEXT_INFO_GIVE_CONFIRM_POPUP_CHECK);
			if (genPrice.dataCount == 2)
			{
				this.bst.mSchedule.spriteName = "GJ_10_9_WhiteBox2_topHandler";
			}
			else
			{
				this.bst.mSchedule.spriteName = "PlayMoneyForHeart";
			}
			this.bst.mCoupon.color = new Color32(255, 248, 213, 255);
			this.bst.mCoupon.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_GIFT_19_TITLE_Send_present);
			this.bst.mRemainTime.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_10_ITEM_TEXT_INFO_ITEM_PRICE);
			this.bst.mSetFilter_Result.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_14_ITEM_TEXT_INFO_GIVE_CONFIRM_POPUP_BUTTON);
		}
		else if (GlobalData.frameItemDataTable.ContainsKey(genPrice.idPosition) && genPrice.generalItemInfo.dataCount != 0 && genPrice.generalItemInfo.nextQuery != 0 && genPrice.generalItemInfo.queryInstance != 0)
		{
			this.rootHandler.SetActiveRecursively(true);
			if (PlayHeartManager.IsEventItemCode(genPrice.idPosition))
			{
				this.bss.ShowPester(true);
			}
			else
			{
				this.bss.ShowPester(false);
			}
			this.bss.mCoupon.text = genPrice.nameEnabled.ToString();
			this.bss.mCoupon.gameObject.active = false;
			this.bss.mDayPrice.text = "+" + genPrice.itemName;
			// bwx, bwz and bxa hold the labels of whichever layout is active, so the shared text
			// code below can fill them without knowing the layout.
			this.bwx = this.bss.mweekPrice;
			this.bwy = this.bss.mHireSprite;
			this.bwy.gameObject.active = true;
			this.bwy = this.bss.mLockSprite;
			this.bwy.spriteName = arg;
			// Scales the sprite to its atlas inner size so the swapped currency icon shows at its
			// own pixel size.
			this.bwy.transform.localScale = new Vector2((float)this.bwy.sprite.inner.width, (float)this.bwy.sprite.inner.height);
			this.bwy.gameObject.active = true;
			this.bss.mLockResult.color = new Color32(102, 181, 28, 255);
			this.bss.mLockResult.gameObject.active = true;
			this.bss.mHireResult.spriteName = "IC_icon_tool01_3";
			this.bwz = this.bss.mSetFilter;
			this.bwz.gameObject.active = true;
			this.bxa = this.bss.mResult;
			GlobalData.FrameItemInfo frameItemInfo = null;
			if (GlobalData.frameItemDataTable.TryGetValue(genPrice.idPosition, out frameItemInfo))
			{
				Material material = null;
				if (frameItemInfo.rarelityType == 1)
				{
					this.bwr.m_PhotoFrameMaterial.TryGetValue(frameItemInfo.textureData, out material);
				}
				if (this.bsl != null)
				{
					this.bss.mBanner1.material = this.bsl;
				}
				if (material != null)
				{
					this.bss.mBanner2.material = material;
				}
			}
			// Each period button gets its own price with the item's currency icon.
			Item.SetBuyBtnIcon(this.bss.mMemoItems, genPrice.generalItemInfo.dataCount, genPrice.dataCount);
			Item.SetBuyBtnIcon(this.bss.mSetqItems, genPrice.generalItemInfo.nextQuery, genPrice.dataCount);
			Item.SetBuyBtnIcon(this.bss.mLockItems, genPrice.generalItemInfo.queryInstance, genPrice.dataCount);
			this.bss.mCost.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_11_DESC_ITEM_DESC_IMPRESManCOVID_UNDER);
		}
		else
		{
			this.variableDisposed.SetActiveRecursively(true);
			if (PlayHeartManager.IsEventItemCode(genPrice.idPosition))
			{
				this.bsr.ShowPester(true);
			}
			else
			{
				this.bsr.ShowPester(false);
			}
			this.bsr.m_nxLabel_RubyCost_Flush.text = genPrice.nameEnabled.ToString();
			this.bsr.m_nxLabel_GoldBuy_Flush.text = "+" + genPrice.itemName;
			this.bwx = this.bsr.m_nxLabel_GoldCost_Flush;
			this.bwy = this.bsr.m_nxSprite_RubyIcon_Big;
			this.bwy.enabled = true;
			this.bwy = this.bsr.m_nxSprite_GoldIcon_Big;
			this.bwy.spriteName = arg;
			this.bwy.transform.localScale = new Vector2((float)this.bwy.sprite.inner.width, (float)this.bwy.sprite.inner.height);
			this.bsr.m_nxSpriteGoldBtn.color = new Color32(102, 181, 28, 255);
			this.bsr.m_nxSpriteRubyBtn.spriteName = "IC_icon_tool01_3";
			this.bwz = this.bsr.m_nxLabel_RubyBuy_Flush;
			this.bxa = this.bsr.m_nxLabel_Restart_Flush;
		}
		if (genPrice.idPosition == 1040000)
		{
			this.bwz.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_12_ITEM_DESC_ABLE_LEVEL, genPrice.childLock);
			this.bwx.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_10_10_ITEM_TEXT_INFO_ITEM_PRICE_NUMBER, GlobalData.GetMaxPoint() + 1);
		}
		else if (genPrice.idPosition == 1042511)
		{
			this.bwz.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_12_ITEM_DESC_ABLE_LEVEL, genPrice.childLock);
			this.bwx.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_13_2_ITEM_TEXT_INFO_ITEM_PRICE_NUMBER, genPrice.childLock) + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_12_DESC_ITEM_DESC_REQUIRE_SOMETHING_BUY);
		}
		else if (genPrice.idPosition != 1037512)
		{
			// The description depends on childLock and variableDisposed. Both zero shows the raw
			// brk text, and only variableDisposed above zero shows the rare-object text. Only
			// childLock above zero shows the plural notice. For any other mix, the description
			// label is set only when the price's own childLock is negative.
			if (this.btv.generalItemInfo.childLock == 0 && this.btv.generalItemInfo.variableDisposed == 0)
			{
				this.bwz.text = this.btv.generalItemInfo.brk;
			}
			else if (this.btv.generalItemInfo.childLock == 0 && this.btv.generalItemInfo.variableDisposed > 0)
			{
				this.bwz.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_08_STR_RARE_OBJECT, this.btv.generalItemInfo.variableDisposed);
			}
			else if (this.btv.generalItemInfo.childLock > 0 && this.btv.generalItemInfo.variableDisposed == 0)
			{
				this.bwz.text = GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.UI_09_STR_RARE_OBJECT_NOTICE, genPrice.childLock);
			}
			else if (genPrice.childLock < 0)
			{
				this.bwz.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_09_STR_RARE_OBJECT_NOTICE_24);
			}
			this.bwx.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_08_STR_RARE_OBJECT);
			if (PlayHeartManager.IsUsableItemCode(genPrice.idPosition))
			{
				this.bwx.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_08_STR_RARE_OBJECT) + this.bwx.text;
			}
		}
		// Items with an entry in buq get date and hour texts in place of the default frame text.
		if (this.buq.ContainsKey(genPrice.idPosition))
		{
			this.bxa.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_DATE_E);
			this.bwx.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_TIME_HOUR_FORMAT);
		}
		else
		{
			this.bxa.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_ITEM_FRAME);
		}
		this.btk.Play("Btn02");
	}

	/// <summary>
	/// The balance is compared with the listed price nameEnabled. When it falls short, currency 2
	/// opens its own popup and other currencies show a message naming the currency. On success, bxb
	/// is 0 and bww is 2 before the request goes out with the currency, price and id as text.
	/// </summary>
	public void Btn_BuyGenItem()
	{
		this.variableDisposed.SetActiveRecursively(true);
		int num = 2147483647;
		string text = string.Empty;
		int currencyType = this.btv.dataCount;
		if (currencyType == 1)
		{
			num = GlobalData.PHM.lastWindow;
			text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_6_DESC_ITEM_MONEY);
		}
		else if (currencyType == 2)
		{
			num = GlobalData.PHM.queryInstance;
			text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_7_DESC_ITEM_GEM);
		}
		else
		{
			GlobalData.PHM.itemCounts.TryGetValue(this.btv.dataCount, out num);
		}
		if (this.btv.nameEnabled > num)
		{
			if (this.btv.dataCount == 2)
			{
				this.OpenPopupLessStar();
			}
			else
			{
				this.bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_COMMON_SOME_THING_IS_INSUFFICIENCY, text), 2f);
			}
		}
		else
		{
			this.bxb = 0;
			this.bww = 2;
			this.bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_COMMON_RECV_WAIT));
			GlobalData.dataProtocol.AttachSolution(this.btv.dataCount, this.btv.nameEnabled, this.btv.idPosition.ToString(), string.Empty, new NetCommander.RecvFuncXML(this.Recv_sendUseInventory2), new NetCommander.ErrorFunc(this.Error_sendUseInventory2));
		}
	}

	/// <summary>
	/// This path is taken only for the special category and frame items, and everything else goes
	/// to UnlockItem. All three buy popups are hidden before the balance check, so a shortfall
	/// leaves none of them open.
	/// </summary>
	public void Btn_BuyDayFrame(int peridoType)
	{
		bool flag = GlobalData.frameItemDataTable.ContainsKey(this.btv.idPosition);
		if (this.bso == Item.eITEM_CATEGORY.CSI_SPECIAL)
		{
			if (!flag)
			{
				this.UnlockItem();
				return;
			}
			this.variableDisposed.SetActiveRecursively(false);
			this.rootHandler.SetActiveRecursively(false);
			this.nextUri.SetActiveRecursively(false);
			int val = 2147483647;
			string str = string.Empty;
			int currencyType = this.btv.dataCount;
			if (currencyType == 1)
			{
				val = GlobalData.PHM.lastWindow;
				str = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_6_DESC_ITEM_MONEY);
			}
			else if (currencyType == 2)
			{
				val = GlobalData.PHM.queryInstance;
				str = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_7_DESC_ITEM_GEM);
			}
			else
			{
				GlobalData.PHM.itemCounts.TryGetValue(this.btv.dataCount, out val);
			}
			if (this.btv.nameEnabled > val)
			{
				if (this.btv.dataCount == 2)
				{
					this.OpenPopupLessStar();
				}
				else
				{
					this.bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_COMMON_SOME_THING_IS_INSUFFICIENCY, str), 2f);
				}
				return;
			}
			this.bww = 1;
			this.bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UI_COMMON_RECV_WAIT));
			// bxb keeps the chosen period for the response. Periods 0, 1 and 2 send dataCount,
			// nextQuery or queryInstance from the item info, and any other value leaves num at
			// int.MaxValue.
			this.bxb = peridoType;
			int num = 2147483647;
			switch (this.bxb)
			{
			case 0:
				num = this.btv.generalItemInfo.dataCount;
				break;
			case 1:
				num = this.btv.generalItemInfo.nextQuery;
				break;
			case 2:
				num = this.btv.generalItemInfo.queryInstance;
				break;
			}
			// A failed frame request goes to its own error handler, while a successful one goes to
			// the same receive handler as Btn_BuyGenItem.
			GlobalData.dataProtocol.AttachSolution(this.btv.dataCount, num, this.btv.idPosition.ToString(), string.Empty, new NetCommander.RecvFuncXML(this.Recv_sendUseInventory2), new NetCommander.ErrorFunc(this.Error_sendUseInventory2ForFrame));
		}
		else
		{
			this.UnlockItem();
		}
	}
}
