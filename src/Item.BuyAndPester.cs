/*
 * Shows a buy popup for costume items and lets the user send a request message about an item,
 * while the chosen item is previewed on the avatar. OpenUnlockWnd either fills the pester panel
 * itself or passes the item to OpenBuyCostumePopup. Both store the item in selectContentBox, which
 * BtnProc_BuyCostume and OpenPester() read later. The request runs through OpenPester, the friend
 * selection, OpenPester(uid, name, portrait), OpenPesterGiftPopup, BtnProc_Pester and
 * CompletePester, and the server reply arrives in Recv_sendPesterGift or Error_sendPesterGift.
 * Before a preview, SaveEquipInfos copies the equipped items into bvx; PreUnEquip puts them back
 * and clears the copy.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

using LitJson;

public partial class Item : MonoBehaviour
{
    /// <summary>
    /// Fills the pester panel for a clicked item and previews it. Item codes at or above
    /// VALUE.ITEM_UID_FOR_BUY_COSTUME go to the buy popup instead. The wear check runs before the
    /// loading guard, so it is evaluated even when the method then returns without showing
    /// anything.
    /// </summary>
    private void OpenUnlockWnd(ItemBOX itemBox)
    {
        bool bWearItem = CheckWearCostume(itemBox.iItemCode.ToString(DEF_ITEMS.EMPTY));

        if (bsc.isLoading)
            return;

        bool bErrorPlay = btk.Play(LocalizedString.asset.NET_ERROR_SOUND);

        if (itemBox.iItemCode >= VALUE.ITEM_UID_FOR_BUY_COSTUME)
        {
            OpenBuyCostumePopup(itemBox,bWearItem);
            return;
        }
        
        goPester.SetActiveRecursively(true);
        if (itemBox.byb == LocalizedString.asset.COSTUME_TYPE_BACKGROUND)
            pesterPopup.ShowPester(VALUE.ACTIVE_VALUE == VALUE.BUY_CLOTH_LIFETIME);
        else
            pesterPopup.ShowPester(VALUE.ACTIVE_VALUE == VALUE.OPEN_TIMER);
        pesterPopup.costLabel.text = LocalizedString.asset.COST_PREFIX + itemBox.dataCount;
        pesterPopup.nickname.text = LocalizedString.asset.NICKNAME_PREFIX + strMyNickname;

        pesterPopup.bubleText.enabled = VALUE.ACTIVE_VALUE == VALUE.BUBBLE_FLAG_TRUE;

        // After the sprite name changes, the badge's scale is set to the new sprite's inner size
        // so the transform matches it. A payment value that is neither gold nor cash leaves the
        // sprite as it was.
        if (itemBox.nameEnabled == ITEM.PAYMENT_GOLD)
        {
            UISprite sprite = pesterPopup.pesterSprite;
            sprite.spriteName = LocalizedString.asset.PESTER_MBTN_COIN_ON;
            sprite.transform.localScale = new Vector2(sprite.sprite.inner.width,sprite.sprite.inner.height);
        }
        else if (itemBox.nameEnabled == ITEM.PAYMENT_CASH)
        {
            UISprite sprite = pesterPopup.pesterSprite;
            sprite.spriteName = LocalizedString.asset.PESTER_MBTN_CASH_ON;
            sprite.transform.localScale = new Vector2(sprite.sprite.inner.width, sprite.sprite.inner.height);
        }

        UILabel pesterInfo = pesterPopup.pesterType;
        UILabel limitInfo = pesterPopup.limit;
        UILabel buttonInfo = pesterPopup.btnLabel;
        // A limit of 0 shows the no-limit text. Any other value, including a negative one, is
        // passed to the count text.
        if (itemBox.limitCount == 0)
            limitInfo.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_LIMIT_NONE);
        else
            limitInfo.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_LIMIT_COUNT, itemBox.limitCount);

        // The sub-pester rectangle's colour and sprite are reset on every opening, so values from
        // a previously shown item don't carry over.
        pesterPopup.subPesterRect.color = new Color32((byte)LocalizedString.asset.NOT_EQUIP_RGB.red,
                                                        (byte)LocalizedString.asset.NOT_EQUIP_RGB.green,
                                                        (byte)LocalizedString.asset.NOT_EQUIP_RGB.blue,
                                                        (byte)LocalizedString.asset.NOT_EQUIP_RGB.alpha);

        pesterPopup.subPesterName.spriteName = LocalizedString.asset.SUB_PESTER_NONE;
        
        // Only an item that is not already worn is previewed. A worn item only gets the
        // already-wearing button text.
        if(bWearItem)//이미 착용중인 아이템일 경우...
        {
            buttonInfo.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_ALREADY_WEAR);
        }
        else
        {
            buttonInfo.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_ASK_WEAR);

            // The snapshot is taken only while bChangeItem is false. PreUnEquip raises the flag
            // before restoring, and ClearEquipInfos lowers it again.
            if(isCostumeItem(itemBox))
            {
                if(!bChangeItem) SaveEquipInfos();
                PreEquip(itemBox);
            }
            else if(itemBox.byb.CompareTo(LocalizedString.asset.COSTUME_TYPE_BACKGROUND)==0)
            {
                PreviewStage(itemBox.iItemCode.ToString());
            }
            else if (itemBox.byb == LocalizedString.asset.COSTUME_TYPE_PROFILE)
            {
                // Profile items always overwrite the snapshot. Their instance path is parsed into
                // an EquipItemInfo, which is previewed only if parsing succeeds. The avatar is
                // switched to preview mode either way.
                SaveEquipInfos();
                EquipItemInfo equipInfo = new EquipItemInfo();
                if (equipInfo.Parsing(itemBox.pathInstance))
                {
                    PreEquip(equipInfo);
                }

                bool bSetMode = btc.SetMode(AvataControl.eAvataMODE.PREVIEW);

            }
        }

        pesterInfo.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_PESTER_TYPE);
        
        // Stored last so that the button handlers and OpenPester() act on this item.
        selectContentBox = itemBox;
    }

    /// <summary>
    /// Builds the buy popup once and refreshes it for each item. SetPesterToday runs first so that
    /// curPesterCount is current when the pester button is masked at the end.
    /// </summary>
    private void OpenBuyCostumePopup(ItemBOX itemBox, bool bWearItem)
    {
        SetPesterToday();

        bsz.InActivePopupBox();
        bsz.ActiveCam();
        bsz.popupBox.transform.localScale = popupLocalScale;
        // The popup prefab is created only on the first call. Its direct children are matched by
        // name to cache the price buttons, the text and icon widgets and the pester button; a
        // child with any other name is ignored. The position and collider offsets are also applied
        // only at creation.
        if (null == contentInstance)
        {
            UILabel btnLabel;
            contentInstance = bsz.Add_ShortTimePrefab(LocalizedString.asset.BUY_CLOTH_PATH, gameObject, LocalizedString.asset.BUY_CLOTH_POPUP_NAME, out btnLabel);
            for (int i = 0; i < contentInstance.transform.GetChildCount(); ++i)
            {
                Transform t = contentInstance.transform.GetChild(i);                
                switch (t.name)
                {
                    case LocalizedString.asset.COIN_BTN_NAME:
                        costumeBuyBtns[BUY_BTN_COIN] = t;
                        break;
                    case LocalizedString.asset.CHILDFILTER_BTN_NAME:
                        costumeBuyBtns[BUY_BTN_CHILD_FILTER] = t;
                        break;
                    case LocalizedString.asset.GOLD_BTN_NAME:
                        costumeBuyBtns[BUY_BTN_GOLD] = t;
                        break;
                    case LocalizedString.asset.EXPLAIN_TRANS_SIZE_NAME:
                        explainText = t.GetComponent<UILabel>();
                        break;
                    case LocalizedString.asset.ICON_TEXTURE_NAME:
                        explainTexture = t.GetComponent<UITexture>();
                        break;
                    case LocalizedString.asset.GIFT_CHARACTER_TRANS_NAME:
                        characterMsgTrans = t.GetComponent<UILabel>();
                        break;
                    case LocalizedString.asset.PESTER_BTN_NAME:
                        btnPester = t;
                        break;
                    default:
                        break;
                }
            }

            contentInstance.transform.localPosition = new Vector3(-34,0,-1);
            contentInstance.GetComponent<BoxCollider>().center = new Vector3(-18,-186, -10000);
        }

        selectContentBox = itemBox;
        // Each price button shows its own amount, but all three use the item's nameEnabled value
        // to choose the cash or coin badge.
        SetBuyBtnIcon(costumeBuyBtns[BUY_BTN_COIN], itemBox.dataCount, itemBox.nameEnabled);
        SetBuyBtnIcon(costumeBuyBtns[BUY_BTN_CHILD_FILTER], itemBox.childFilter, itemBox.nameEnabled);
        SetBuyBtnIcon(costumeBuyBtns[BUY_BTN_GOLD], itemBox.iBuyPriceGold, itemBox.nameEnabled);

        // When buyPopupType is 0, the cancel and OK buttons are also given the default amounts and
        // the default masks. Any other value only switches their masks to the generator variants.
        if(GlobalData.buyPopupType == 0)
        {
            SetBuyBtnIcon(costumeBuyBtns[BUY_BTN_CANCEL], LocalizedString.asset.DEFAULT_BUY_WINDOW_CASH, itemBox.nameEnabled);
            SetBuyBtnIcon(costumeBuyBtns[BUY_BTN_OK], LocalizedString.asset.DEFAULT_BUY_WINDOW_GOLD, itemBox.nameEnabled);
            PresentClothPopUp.ButtonMask(costumeBuyBtns[BUY_BTN_CANCEL], LocalizedString.asset.BUY_BUTTON_CANCEL);
            PresentClothPopUp.ButtonMask(costumeBuyBtns[BUY_BTN_OK], LocalizedString.asset.BUY_BUTTON_OK);
        }
        else
        {
            PresentClothPopUp.ButtonMask(costumeBuyBtns[BUY_BTN_CANCEL], LocalizedString.asset.BUY_BUTTON_CANCEL_GENERATOR);            
            PresentClothPopUp.ButtonMask(costumeBuyBtns[BUY_BTN_OK], LocalizedString.asset.BUY_BUTTON_OK_GENERATOR);
        }

        // As in OpenUnlockWnd, only an item that is not already worn is previewed, and only the
        // costume types accepted by isCostumeItem. Backgrounds and profiles are not previewed
        // here.
        if (bWearItem)//이미 착용중인 아이템일 경우
        {
            characterMsgTrans.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_ALREADY_WEAR);
        }
        else
        {
            characterMsgTrans.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_ASK_WEAR);
            if (isCostumeItem(itemBox))
            {
                if(!bChangeItem) SaveEquipInfos();
                PreEquip(itemBox);
            }
        }

        explainText.text = itemBox.strName;
        explainTexture.mainTexture = GlobalData.GetMakeTexture2D(itemBox.strIcon_Path);

        contentInstance.SetActiveRecursively(true);        
        bool bAnimationPlay = contentInstance.GetComponent<Animation>().Play();

        // If pester is disabled, the button is hidden entirely. Otherwise it gets the limit mask
        // once today's sends reach VALUE.MAX_PESTER_COUNT: with a maximum of 3 and curPesterCount
        // at 3, the limit mask is used, and at 2 the available mask.
        if (GlobalData.bPesterEnable)
        {
            if (curPesterCount >= VALUE.MAX_PESTER_COUNT)
            {                
                PresentClothPopUp.ButtonMask(btnPester, LocalizedString.asset.PESTER_BTN_LIMIT);
            }
            else
            {
                PresentClothPopUp.ButtonMask(btnPester, LocalizedString.asset.PESTER_BTN_AVAILABLE);
            }
        }
        else
        {
            btnPester.gameObject.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// A cost that does not parse as an int becomes 0, and the int overload then shows it like any
    /// other value.
    /// </summary>
    public static void SetBuyBtnIcon(Transform trans, string cost, int payment)
    {
        int costValue = 0;
        bool bParse = int.TryParse(cost, out costValue);
        SetBuyBtnIcon(trans, costValue, payment);
    }

    /// <summary>
    /// Only direct children are scanned. The value label gets the plural cost text when cost is at
    /// least VALUE.MIN_COST and the free text otherwise. The badge gets the cash sprite only for
    /// ITEM.PAYMENT_CASH; every other payment value, gold or unknown, gets the coin sprite.
    /// </summary>
    public static void SetBuyBtnIcon(Transform trans, int cost, int payment)
    {   
        for (int i = 0; i < trans.GetChildCount(); ++i)
        {
            Transform child = trans.GetChild(i);
            if (child.name == LocalizedString.asset.VALUE_TRANS_NAME)
            {
                UILabel label = child.GetComponent<UILabel>();
                if (cost >= VALUE.MIN_COST)
                    label.text = GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.BUY_COST, cost);
                else
                    label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_FREE);
            }
            else if (child.name == LocalizedString.asset.BUY_BUTTON_COIN_TYPE)
            {
                UISprite sprite = child.GetComponent<UISprite>();
                if (payment == ITEM.PAYMENT_CASH)
                {
                    sprite.spriteName = LocalizedString.asset.PESTER_MBTN_CASH_ON;
                    // The cash sprite is resized with the coin button width, and the coin sprite
                    // below with the gold button width.
                    gsImage.Resize(sprite, LocalizedString.asset.COIN_BTN_SPRITE_WIDTH);
                }
                else
                {
                    sprite.spriteName = LocalizedString.asset.PESTER_MBTN_COIN_ON;
                    gsImage.Resize(sprite, LocalizedString.asset.GOLD_BTN_SPRITE_WIDTH);
                }
            }
        }        
    }    

    /// <summary>
    /// Only the four COSTUME_TYPE values listed here count as costumes. Background and profile
    /// items fall through to their own branches in OpenUnlockWnd.
    /// </summary>
    private bool isCostumeItem(ItemBOX itemBox)
    {
        if (itemBox.byb.CompareTo(LocalizedString.asset.COSTUME_TYPE_HEADEAR) == 0 ||
            itemBox.byb.CompareTo(LocalizedString.asset.COSTUME_TYPE_HEADBAND) == 0 ||
            itemBox.byb.CompareTo(LocalizedString.asset.COSTUME_TYPE_FACEACC) == 0 ||
            itemBox.byb.CompareTo(LocalizedString.asset.COSTUME_TYPE_CLOTH) == 0 )            
            return true;
        else
            return false;
    }

    /// <summary>
    /// Returns the UILabel of the first direct child that has one, or null when no child has a
    /// label or there are no children.
    /// </summary>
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

    /// <summary>
    /// Handles the buy popup's buttons by the clicked object's name, after closing the current
    /// popup.
    /// </summary>
    private void BtnProc_BuyCostume(GameObject obj)
    {
        bsz.Close_Popup();

        string message = null;
        // The change-item button is matched by substring, unlike the exact-name switch below. It
        // only restores the saved equipment.
        if (obj.name.IndexOf(LocalizedString.asset.BUTTON_CHANGE_ITEM_NAME) >= 0)
        {
            PreUnEquip();
            return;
        }

        // tmpBool only chooses between two wordings of each confirmation text. It depends on the
        // item's payment and on which constant VALUE.ACTIVE_VALUE equals.
        bool tmpBool;
        if (selectContentBox.payment == ITEM.PAYMENT_GOLD)
            tmpBool = VALUE.ACTIVE_VALUE == VALUE.ON_BUYWINDOW_NAMEENABLE;          
        else
            tmpBool = VALUE.ACTIVE_VALUE == VALUE.ON_BUYWINDOW_NAMENOT_ENABLE; 

        switch (obj.name)
        {
            // Each price button only prepares a confirmation. It builds the message, stores the
            // price as a string in buyType and stores the currency in buyPayType for the purchase
            // that follows.
            case LocalizedString.asset.COIN_BTN_NAME:
                if(tmpBool)
                    message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_COIN_CONFIRM, selectContentBox.itemName, selectContentBox.cost);
                else
                    message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_COIN_CONFIRM2, selectContentBox.itemName, selectContentBox.cost);
                buyType = selectContentBox.cost.ToString();
                buyPayType = COIN_TYPE;
                break;
            case LocalizedString.asset.CHILDFILTER_BTN_NAME:
                if (tmpBool)
                    message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_CHILD_FILTER_CONFIRM, selectContentBox.itemName, selectContentBox.childFilter);
                else
                    message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_CHILD_FILTER_CONFIRM2, selectContentBox.itemName, selectContentBox.childFilter);
                buyType = selectContentBox.childFilter.ToString();
                buyPayType = CHILD_FILTER_TYPE;
                break;
            case LocalizedString.asset.GOLD_BTN_NAME:
                if (tmpBool)
                    message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_GOLD_CONFIRM, selectContentBox.itemName, selectContentBox.gold);
                else
                    message = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_GOLD_CONFIRM2, selectContentBox.itemName, selectContentBox.gold);
                buyType = selectContentBox.gold.ToString();
                buyPayType = GOLD_TYPE;
                break;
            // The OK button name starts the unlock; the price branches above only ask for
            // confirmation.
            case LocalizedString.asset.BUTTON_OK_POPUP_NAME:
                UnlockItem();
                break;
            case LocalizedString.asset.PESTER_BTN_NAME:
                OpenPester(selectContentBox);
                break;
            default:
                break;
        }

        // Only the three price buttons set message, so only they open the confirmation popup. It
        // is opened under BUY_CLOTH_POPUP_NAME with this object as its receiver.
        if (null != message)
        {
            string titleName = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_TITLE);
            string btnOkName = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BUY_OK);
            bsz.OpenShortTimePopup(message, titleName, btnOkName,
                                                  gameObject, LocalizedString.asset.BUY_CLOTH_POPUP_NAME);

            bsz.SetPopupBack(ShortTimeMessage.eMSGBACK.Custom);

            bsz.okButton.active = true;
        }
    }

    /// <summary>
    /// Clears cached portrait materials only when some exist, passing the friend list's
    /// present-icon check to ClearMaterial.
    /// </summary>
    private void ClearPortrait()
    {
        if (bwr.GetPortraitCount() > 0)
        {
            int removeCount = bwr.ClearMaterial(friendListMgr.delegateCheckUid.isPresentIconUser);
        }
    }

    /// <summary>
    /// 펜팔 포스팅 창을 먼저 띄운다
    /// </summary>
    /// <param name="itemBox">BOX를 클릭한 아이템</param>
    private void OpenPester(ItemBOX itemBox)
    {
        // A user with fewer stars than the pester cost is sent to the not-enough-stars popup, and
        // no item is stored.
        if (GlobalData.userInfo.starCount < GlobalData.pesterStarCost)
        {
            OpenPopupLessStar();
            return;
        }

        // The item must be kept because the friend choice arrives later through OpenPester(uid,
        // name, portrait), which passes m_ItemBox on to the message popup.
        m_ItemBox = itemBox; //먼저 저장

        ClearPortrait();
        // If the friend-selection object is not in the scene, its scene is loaded additively with
        // no friend preselected. Otherwise the loaded object is asked to select a friend again.
        GameObject obj = GameObject.Find(LocalizedString.asset.SURFING_BOX_NAME);

        // 친구 서핑 판별
        if (!obj)
        {
            GlobalData.myAccountInfo.selectFriend = null;
            Application.LoadLevelAdditive(LocalizedString.asset.SURFING_BOX_NAME);
            GlobalData.IsReceiveSNS(LocalizedString.asset.INPUT_WINDOW_NAME);
        }
        else
        {
            SurfingBox surfingBox = obj.GetComponent<SurfingBox>();
            surfingBox.SetFriendSelect();
        }

    }

    /// <summary>
    /// Chooses which item to request. For the two single-item buy types, a minimal ItemBOX carrying
    /// only the code and name is built from m_SingleItemBox. Otherwise the item from the last popup
    /// is used.
    /// </summary>
    public void OpenPester()
    {
        if (itemBuyType == BUY_ITEM_TYPE.SINGLE_ITEM || itemBuyType == BUY_ITEM_TYPE.SINGLE_ITEM_1)
        {
            ItemBOX itemBox = new ItemBOX();
            itemBox.iItemCode = m_SingleItemBox.uid;
            itemBox.strName = m_SingleItemBox.name;
            // The single item's texture is kept in m_SingleItemTexture and loaded from the icon
            // path when missing, because OpenPesterGiftPopup falls back to it when no icon is
            // found for the item code.
            m_SingleItemTexture = m_SingleItemBox.texture;
            if (m_SingleItemTexture == null)
            {
                m_SingleItemTexture = GlobalData.GetMakeTexture2D(m_SingleItemBox.photo.iconPath);
            }
            OpenPester(itemBox);
        }
        else
        {
            OpenPester(selectContentBox);
        }
        
                
    }

    /// <summary>
    /// BTN에서 받은 데이터 전송
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="name"></param>
    /// <param name="portrait"></param>
    public void OpenPester(string uid, string name, string portrait)
    {
        // A null uid means the friend selection ended without a choice, so the preview is undone
        // and the portraits are cleared. Otherwise the friend's uid, name and portrait are kept
        // for the popup and for the send.
        if (uid != null)
        {
            strFriendUid = uid;
            strFriendNickname = name;
            strFriendProfile = portrait;
            OpenPesterGiftPopup(m_ItemBox);//펜팔 포스팅 창으로 이동            
        }
        else
        {
            PreUnEquip();
            ClearPortrait();
        }
    }

    /// <summary>
    /// Shows the request message popup for itemBox. The prefab is chosen by
    /// GlobalData.generatorAvailable only when reasonInstance is first created; later calls reuse
    /// it and only refresh its contents.
    /// </summary>
    private void OpenPesterGiftPopup(ItemBOX itemBox)
    {
        bsz.InActivePopupBox();
        bsz.ActiveCam();
        bsz.ShowBlackMask();
        if (null == reasonInstance)
        {
            UILabel btn_label;
            if(GlobalData.generatorAvailable==0)
                reasonInstance = bsz.Add_ShortTimePrefab(LocalizedString.asset.PESTER_TYPE_PATH, gameObject, LocalizedString.asset.PESTER_TYPE_POPUP_NAME, out btn_label); //이전 펜팔기능
            else
                reasonInstance = bsz.Add_ShortTimePrefab(LocalizedString.asset.PESTER_TYPE_PATH_GENERATOR, gameObject, LocalizedString.asset.PESTER_TYPE_POPUP_NAME, out btn_label); // 범용 펜팔기능
            // Direct children are matched by name. The two friend panels are searched one level
            // deeper with ProfileBox.FindChildObject for their nickname label and icon texture.
            for (int i = 0; i < reasonInstance.transform.GetChildCount(); ++i)
            {
                Transform t = reasonInstance.transform.GetChild(i);
                switch (t.name)
                {
                    case LocalizedString.asset.PESTER_INPUT_TRANS_NAME2:
                        pesterText = t.GetComponent<UILabel>();
                        break;
                    case LocalizedString.asset.FRIEND_NICK_TEXT_NAME:
                        friendNickname = ProfileBox.FindChildObject(t, LocalizedString.asset.FRIEND_NICK_NAME_TEXT_NAME).GetComponent<UILabel>();
                        friendPhoto = ProfileBox.FindChildObject(t, LocalizedString.asset.ICON_TEXTURE_NAME).GetComponent<UITexture>();
                        break;
                    case LocalizedString.asset.FRIEND_NICK_TEXT_NAME2:
                        friendNickname2 = ProfileBox.FindChildObject(t, LocalizedString.asset.FRIEND_NICK_NAME_TEXT_NAME).GetComponent<UILabel>();
                        friendPhoto2 = ProfileBox.FindChildObject(t, LocalizedString.asset.ICON_TEXTURE_NAME).GetComponent<UITexture>();
                        break;
                    // The input and its button message are pointed at this object, with function
                    // names taken from the asset strings.
                    case LocalizedString.asset.PESTER_POSTING_INPUT_NAME:
                        pesterInputText = t.GetComponent<UIInput>();
                        pesterInputText.eventReceiver = gameObject;
                        pesterInputText.functionName = LocalizedString.asset.PESTER_INPUT_FUNC_NAME;
                        t.GetComponent<UIButtonMessage>().functionName = LocalizedString.asset.PESTER_BEGIN_INPUT_FUNC_NAME;
                        break;
                    case LocalizedString.asset.PESTER_POSTING_VALUE_NAME:
                        pesterInputTransText = t.GetComponent<UILabel>();
                        break;
                    default:
                        break;
                }
            }
        }

        m_ItemBox = itemBox;        
        friendNickname.text = PBLogManager.Replace_LF(itemBox.strName);
        // When the item code has no icon texture, the texture kept by OpenPester() is used.
        friendPhoto.mainTexture = GlobalData.GetItemIconTexture(itemBox.iItemCode);
        if (null == friendPhoto.mainTexture)
        {
            friendPhoto.mainTexture = m_SingleItemTexture;
        }

        // With generatorAvailable at 0, the second panel shows the chosen friend and loads their
        // portrait from the profile URL prefix plus strFriendProfile. Otherwise it shows the
        // user's own nickname and generatorTexture.
        if (GlobalData.generatorAvailable == 0)
        {           
            friendNickname2.text = strFriendNickname;
            pesterInputTransText.text = strFriendNickname + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_MESSAGE_TO);//이전 펜팔기능

            Material portraitMat = bwr.SetPortrait(strFriendUid, friendPhoto2.gameObject, LocalizedString.asset.MAXCACHING_PROFILE_URL + strFriendProfile);
        }
        else
        {
            friendNickname2.text = GlobalData.myAccountInfo.nickname;//범용 펜팔기능
            friendPhoto2.mainTexture = generatorTexture; 
        }

        // The input is emptied, and the guide text and colour are restored, on every opening.
        // Resetting bFirstInputText makes the first touch on the input clear it again in
        // BtnProc_PesterBeginInput.
        pesterInputText.text = string.Empty;

        pesterText.color = new Color32((byte)LocalizedString.asset.INPUT_TEXT_RGB.red,
                                                        (byte)LocalizedString.asset.INPUT_TEXT_RGB.green,
                                                        (byte)LocalizedString.asset.INPUT_TEXT_RGB.blue,
                                                        (byte)LocalizedString.asset.INPUT_TEXT_RGB.alpha);
               

        pesterText.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_INPUT_GUIDE);

        bFirstInputText = false;

        reasonInstance.SetActiveRecursively(true);
        bool bAnimationPlay = reasonInstance.animation.Play();
        
        bool ret = btk.Play(LocalizedString.asset.MENU_POPUP_CLOSE);
    }
        
    /// <summary>
    /// Counts the requests sent since midnight of the current server day into curPesterCount. The
    /// send times are loaded on first use from a file named from GlobalData.filename. For example,
    /// at 14:30 sendAvailableTime is 14 * 60 + 30 = 870 minutes. A send at 09:00 the same day is
    /// 330 minutes old and is counted; a send at 20:00 the previous day is 1110 minutes old and is
    /// not.
    /// </summary>
    private void SetPesterToday()
    {
        // When generatorAvailable is 0 this returns at once, so curPesterCount is not recomputed
        // here and no bvp is created.
        if (GlobalData.generatorAvailable == 0 )
            return;

        DateTime time = GlobalData.GetServerTime();
        double sendAvailableTime = time.Hour * 60 + time.Minute;

        // bvp and listFileName are set up once. Later calls reuse the list already in memory,
        // which Recv_sendPesterGift appends to.
        if (null == bvp)
        {
            listFileName = GlobalData.filename + LocalizedString.asset.PESTER_TIMELIST_NAME;
            bvp = new List<DateTime>();
            bool ret = PBLogManager.LoadDateTimeList(listFileName, bvp,sendAvailableTime);
        }
        
        curPesterCount = 0;
        for (int i = 0; i < bvp.Count; ++i)
        {
            if ((time - bvp[i]).TotalMinutes < sendAvailableTime)
            {
                ++curPesterCount;
            }
        }
    }

    /// <summary>
    /// Both buttons close the popup and restore the equipment worn before the preview. Only the OK
    /// button, matched by substring, sends the typed text.
    /// </summary>
    private void BtnProc_Pester(GameObject obj)
    {
        bsz.Close_Popup();  
        
        PreUnEquip();

        if (obj.name.IndexOf(LocalizedString.asset.BTN_PESTER_OK) >= 0)//펜팔 수정 확인
        {
            CompletePester(pesterInputText.text);
        }
        else//펜팔 수정 취소 누르면 캐시 파일 비우기
        {   
            ClearPortrait();
        }
    }

    /// <summary>
    /// The text is checked first for special characters and then for banned words. A failing check
    /// shows a warning and stops before anything is sent. The loading text shown here is turned off
    /// in Recv_sendPesterGift or Error_sendPesterGift.
    /// </summary>
    private void CompletePester(string text)
    {
        if (GlobalData.bActiveSpecialString(text))
        {
            WarningPesterText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SPECIAL_CHAR));
            return;
        }

        if (ProfileBox.CheckDunkChar(text))
        {
            WarningPesterText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_BAD_WORD));
            return;
        }

        bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SENDING));
        
        // With generatorAvailable at 0, the message is followed by strDescript and the item uid
        // and sent with the star cost and strFriendUid. The other path sends the raw text with the
        // item uid.
        if (GlobalData.generatorAvailable == 0)
        {
            text = text + strDescript + m_ItemBox.uid;//이전 펜팔 기능            
            GlobalData.dataProtocol.FreeControl(PHOTO.MODE_PFUSH,
                                                  GlobalData.pesterStarCost,
                                                  SLOT.DEFAULT_SLOT.ToString(),
                                                  strFriendUid,
                                                  text,
                                                  Recv_sendPesterGift,
                                                  Error_sendPesterGift);
        }
        else
        {
            //범용 펜팔 기능
            GlobalData.dataProtocol.FormatView( text,
                                                    m_ItemBox.uid,
                                                    ITEM.FORM_PFUSH,
                                                    Recv_sendPesterGift,
                                                    Error_sendPesterGift);
        }

        // Portraits are cleared right after the request is issued, without waiting for the reply.
        ClearPortrait();
    }    

    /// <summary>
    /// Shows the warning in a short popup whose button name is BTN_PESTER_GIFT.
    /// </summary>
    private void WarningPesterText(string text)
    {
        bsz.OpenShortTimePopup(text, null, LocalizedString.asset.BTN_OK_TEXT, gameObject, LocalizedString.asset.BTN_PESTER_GIFT);
        bsz.SetPopupBack(ShortTimeMessage.eMSGBACK.Custom);        
    }

    /// <summary>
    /// Reopens the cached request popup as it was left. Unlike OpenPesterGiftPopup, it does not
    /// reset the input text or the guide.
    /// </summary>
    private void BtnProc_RetryPester(GameObject obj)
    {
        bsz.Close_Popup();
        bsz.InActivePopupBox();
        bsz.ActiveCam();
        bsz.ShowBlackMask();

        reasonInstance.SetActiveRecursively(true);
        bool bAnimationPlay = reasonInstance.animation.Play();

        bool ret = btk.Play(LocalizedString.asset.MENU_POPUP_CLOSE);
    }

    /// <summary>
    /// Handles the send reply. A null reply, or XML that fails to parse, shows a network error. The
    /// XML is parsed with no resolver, so no external resources are loaded.
    /// </summary>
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

        try
        {
            doc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_RECV_ERROR), xmlData);
            return;
        }
        // The error and type nodes are read under the document's first child. int.Parse throws on
        // any text that is not an integer.
        XmlNode root = doc.FirstChild;
        XmlNode errorNode = root.SelectSingleNode(LocalizedString.asset.XML_ERROR);

        string errorCode = errorNode.InnerText;
        XmlNode typeNode = root.SelectSingleNode(LocalizedString.asset.XML_TYPE);

        string result = typeNode.InnerText;

        int errCode = int.Parse(errorCode);
        int resultCode = int.Parse(result);

        string message = null;
        XmlNode desc = root.SelectSingleNode(LocalizedString.asset.XML_MESSAGE);

        if (desc != null)
        {
            message = desc.InnerText;    
        }
        
        // On success, the send time is recorded if the list is loaded, and the star cost is taken
        // off the local count whichever message is shown. The PBLogManager.Add_Pester entry is
        // written only when the server sends no message of its own; that default case also resumes
        // to the friend list instead of STANDBY.
        if (errCode == ERROR.SUCCESS_)
        {
            // bvp exists only after SetPesterToday has loaded it, so a send made when
            // generatorAvailable is 0 is not recorded or saved.
            if (bvp != null)
            {
                bvp.Add(GlobalData.GetServerTime());
                PBLogManager.SaveDateTimeList(listFileName, bvp);
            }
            if (message != null)
            {
                bsz.SetMessage(message, RESUME_TYPE.STANDBY);
            }
            else
            {
                if (GlobalData.generatorAvailable == 0)
                {
                    bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SEND_SUCCESS), RESUME_TYPE.ALLFRIENDLIST);
                }
                else
                {
                    bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SEND_SUCCESS_GENERATOR), RESUME_TYPE.ALLFRIENDLIST);
                }

                PBLogManager.Add_Pester(strFriendUid, strFriendNickname, m_ItemBox.itemName);
            }

            GlobalData.userInfo.starCount -= GlobalData.pesterStarCost;
        }
        else
        {
            // A failure shows the server's message if there is one, and the generic failure text
            // otherwise. Stars and the send list are left unchanged.
            if (message != null)
            {
                bsz.SetMessage(message, RESUME_TYPE.STANDBY);
            }
            else
            {
                bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PESTER_SEND_FAIL), RESUME_TYPE.STANDBY);
            }
        }
    }

    /// <summary>
    /// A transport error turns off the loading text and shows the network error; nothing is
    /// recorded.
    /// </summary>
    private void Error_sendPesterGift()
    {
        bsc.Net_LoadingOFF();
        NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR));
    }

    /// <summary>
    /// Switches the guide text to the INPUT_TRANS colour.
    /// </summary>
    public void BtnProc_PesterInputMemo()
    {
        pesterText.color = new Color32((byte)LocalizedString.asset.INPUT_TRANS_RGB.red,
                                                        (byte)LocalizedString.asset.INPUT_TRANS_RGB.green,
                                                        (byte)LocalizedString.asset.INPUT_TRANS_RGB.blue,
                                                        (byte)LocalizedString.asset.INPUT_TRANS_RGB.alpha);
    }

    /// <summary>
    /// The first touch after the popup opens clears the input once. Later touches keep the typed
    /// text and only change the guide colour.
    /// </summary>
    private void BtnProc_PesterBeginInput(GameObject obj)
    {
        if (!bFirstInputText)
        {
            bFirstInputText = true;
            pesterInputText.text = string.Empty;
        }
        pesterText.color = new Color32((byte)LocalizedString.asset.SELECT_INPUTTRANS_RGB.red,
                                                (byte)LocalizedString.asset.SELECT_INPUTTRANS_RGB.green,
                                                (byte)LocalizedString.asset.SELECT_INPUTTRANS_RGB.blue,
                                                (byte)LocalizedString.asset.SELECT_INPUTTRANS_RGB.alpha);
    }

    /// <summary>
    /// Copies the four equipped slots into bvx, the snapshot that PreUnEquip later restores.
    /// </summary>
    private void SaveEquipInfos()
    {
        bvx.head = GlobalData.myAccountInfo.equipHead;
        bvx.headband = GlobalData.myAccountInfo.equipHeadband;
        bvx.cloth = GlobalData.myAccountInfo.equipCloth;
        bvx.acc = GlobalData.myAccountInfo.equipAcc;
    }

    /// <summary>
    /// Empties the snapshot and lowers bChangeItem, which lets the next preview take a fresh
    /// snapshot.
    /// </summary>
    private void ClearEquipInfos()
    {
        bvx.head= DEF_ITEMS.EMPTY;
        bvx.headband = DEF_ITEMS.EMPTY;
        bvx.cloth = DEF_ITEMS.EMPTY;
        bvx.acc = DEF_ITEMS.EMPTY;

        bChangeItem = false;
    }

    /// <summary>
    /// bChangeItem is raised before PreEquip(bvx) puts the saved items back. The snapshot is
    /// cleared only afterwards, so the restore still sees the saved values.
    /// </summary>
    public void PreUnEquip()
    {        
        bChangeItem = true;
        PreEquip(bvx);
        ClearEquipInfos();
    }

    /// <summary>
    /// Marks an item row under path as unlocked. The row's back sprite, equip button label and
    /// remaining-count label are found by joining path with fixed suffixes, so all three objects
    /// must exist. The button text is stage-equip for stages and equip otherwise.
    /// </summary>
    private void UnlockItem(string code, string path, bool bStage)
    {
        UISlicedSprite backSprite = GameObject.Find(path + LocalizedString.asset.BACK_SPRITE_NAME).GetComponent<UISlicedSprite>();
        UILabel button = GameObject.Find(path + LocalizedString.asset.BTN_EQUIP_NAME).GetComponent<UILabel>();
        UILabel showCount = GameObject.Find(path + LocalizedString.asset.TEXT_REMAIN).GetComponent<UILabel>();
        backSprite.color = Color.white;
        if (bStage)
            button.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_STAGE_EQUIP);
        else
            button.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_EQUIP);

        ItemBOX box;
        // int.Parse throws when the code is not numeric. A code that is not in btw leaves
        // the remaining-count label unchanged.
        if (btw.TryGetValue(int.Parse(code), out box))
        {
            // A count of 0 shows the none text. Any other count shows the generic remaining text,
            // which is given no number.
            if (box.dataCount == 0)
                showCount.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_REMAIN_NONE);
            else
                showCount.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_REMAIN);
        }
    }
}
