/*
 * Fills in one store-list entry for a costume or a stage, setting text, sprite names, colours,
 * positions and visibility on widgets found by name under the entry's GameObject. Each layout
 * method sorts an entry into one of three cases: dataCount is zero, the item code is a key of a
 * per-type dictionary (buo for costumes, bup for stages), or anything else, which shows the count.
 * SetStageOffset wires up a stage entry's fixed parts and then calls SetStageLayout. PreviewStage
 * stores propStoreToken in bwk before loading another stage so RevertStage can load it back. The
 * child-name tables bxv and bxw are built lazily on first use and kept for later calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using P31RestKit;

public partial class Item : MonoBehaviour
{
    /// <summary>
    /// Looks up three widgets by full scene path (bsy plus the entry name) and the others among the
    /// entry's direct children, then fills them in. GameObject.Find returns null for a missing
    /// path, so the chained GetComponent throws if the entry lacks LineUp, LineDown or
    /// NoButtonLabel.
    /// </summary>
    private void SetCostumeLayout(GameObject rCostume, ItemBOX itemBox)
    {
        string baseName = this.bsy + rCostume.name;

        UILabel obtainLabel = null;
        UISprite obtainLabelSprite = null;
        UISprite lineUp = GameObject.Find(baseName + "/LineUp(UI Root)").GetComponent<UISprite>();
        UISlicedSprite lineDown = GameObject.Find(baseName + "/LineDown(UI Root)").GetComponent<UISlicedSprite>();
        UILabel noButtonLabel = GameObject.Find(baseName + "/NoButtonLabel(UI Root)").GetComponent<UILabel>();

        UILabel sell = null;
        UISlicedSprite colorSprite = null;
        UILabel n = null;
        UISprite o = null;
        GameObject ro = null;

        // Only direct children are scanned, and names not in the table are ignored. If two
        // children share a name, the later one wins. If an expected child is missing, its variable
        // stays null and the first later use of it throws.
        for (int i = 0; i < rCostume.transform.GetChildCount(); i += 1)
        {
            Transform child = rCostume.transform.GetChild(i);
            if (child.name != null)
            {
                // The name-to-case table is built once, on the first child of the first call, and
                // reused by every later call. Its capacity of 7 matches the seven names added.
                if(bxv == null)
                {
                    Dictionary<string, int> tempDict = new Dictionary<string, int>(7);
					tempDict.Add("ObtainLabel", 0);
					tempDict.Add("ObtainLabelSprite", 1);
					tempDict.Add("Sell", 2);
					tempDict.Add("N", 3);
					tempDict.Add("ColorSprite", 4);
					tempDict.Add("O", 5);
					tempDict.Add("Ro", 6);
					bxv = tempDict;
                }

                int childType;
                if(bxv.TryGetValue(child.name, out childType))
                {
                    switch (childType)
                    {
                        case 0:
                            obtainLabel = child.GetComponent<UILabel>();
                            break;
                        case 1:
                            obtainLabelSprite = child.GetComponent<UISprite>();
                            break;
                        case 2:
                            sell = child.GetComponent<UILabel>();
                            break;
                        case 3:
                            n = child.GetComponent<UILabel>();
                            break;
                        case 4:
                            colorSprite = child.GetComponent<UISlicedSprite>();
                            break;
                        case 5:
                            o = child.GetComponent<UISprite>();
                            break;
                        case 6:
                            ro = child.gameObject;
                            break;
                    }
                }
            }
        }

        // The O sprite shows only for an owned item whose code is below SAFETY_ZONE, and only
        // while the account's counterL lacks the TUTO_PRESENT_ITEMS status. Its final visibility
        // matters later: the equipped case at the childLock test reads o.gameObject.active, and
        // the 365-day case can switch it off.
        if (itemBox.dataCount > 0 && itemBox.iItemCode < GUIItemListItem_Gacha.SAFETY_ZONE
            && !GlobalData.HasStatus(GlobalData.myAccountInfo.counterL, euStatus.TUTO_PRESENT_ITEMS))
        {
            o.gameObject.active = true;
            if (this.isChoiceItem(itemBox.iItemCode))
            {
                this.SetSpriteName(o, "popup_gacha_stone_1");
            }
            else
            {
                this.SetSpriteName(o, "popup_gacha_stone_0");
            }
        }
        else
        {
            o.gameObject.active = false;
        }

        // Clears the button mask and resets the icon mark before branching. Without this, state
        // set on these widgets by an earlier call could carry over. Only branches that call
        // ButtonMask(parentTransform, true) end up masked.
        Transform parentTransform = noButtonLabel.transform.parent;
        Item.ButtonMask(parentTransform, false);
        this.SetIconMark(ro, 0);

        // The code is formatted with DEF_ITEMS.pathInstance as its format string before the equip
        // check. The result picks between the ITEM_CLEAR_* texts with the orange bar and the plain
        // texts with the blue bar.
        string idPosString = itemBox.iItemCode.ToString(DEF_ITEMS.pathInstance);
        lineUp.enabled = true;
        bool isCostumeEquip = this.CheckWearCostume(idPosString);
        // Not owned: only the N label shows, at (0, 17), and all four count and validity widgets
        // are hidden.
        if (itemBox.dataCount == 0)
        {
            if (!isCostumeEquip)
            {
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INPUT);
                noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_BUY);
                lineDown.spriteName = "rectangle_blue";
            }
            else
            {
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_INPUT);
                noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_BUY);
                lineDown.spriteName = "rectangle_orange";
                lineUp.enabled = true;
            }
            n.transform.localPosition = new Vector3(0f, 17f, 0f);
            n.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
            n.enabled = true;

            obtainLabel.enabled = false;
            sell.enabled = false;
            colorSprite.enabled = false;
            obtainLabelSprite.enabled = false;
        }
        else if (this.buo.ContainsKey(itemBox.iItemCode))
        {
            obtainLabel.transform.localPosition = new Vector3(-488f, 116f, 0f);
            obtainLabelSprite.enabled = false;
            string expirationMessage = string.Empty;
            DateTime expiration;
            // If there is no expiration entry, or GetTimeSpanString returns an empty string,
            // expirationMessage stays empty and the DESC_ONLY text set just below applies.
            if (this.buq.TryGetValue(itemBox.iItemCode, out expiration))
            {
                TimeSpan ts = expiration - GlobalData.GetServerTime();
                expirationMessage = GlobalData.GetTimeSpanString(ts);
                if (expirationMessage != string.Empty)
                {
                    // Example: an expiration 30 days away gives TotalDays 30, so the entry shows
                    // VALIDITY_LEFT_DAYS with the span string. At 400 days it shows
                    // VALIDITY_DAYS_UNLIMITED and hides O instead.
                    if (ts.TotalDays < 365.0f)
                    {
                        sell.text = GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.VALIDITY_LEFT_DAYS, expirationMessage);
                    }
                    else
                    {
                        sell.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_DAYS_UNLIMITED);
                        o.gameObject.active = false;

                    }
                }
            }

            if (expirationMessage == string.Empty)
            {
                sell.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_DAYS_UNLIMITED_DESC_ONLY);
            }
            sell.enabled = true;
            colorSprite.enabled = true;
            colorSprite.transform.localScale = new Vector3(1f, 0.8f, 1f);
            colorSprite.color = new Color32(0x00, 0x00, 0x00, 0x64);
            colorSprite.transform.localPosition = new Vector3(130.5f, 22f, 0f);
            sell.transform.localPosition = new Vector3(-501f, 97f, 0f);

            if (isCostumeEquip)
            {
                n.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_INPUT);
                lineUp.enabled = true;
                // Example: childLock 0 gives the orange clear-buy button with the mask on.
                // childLock 5 with O still visible gives the blue buy button with no mask. A
                // hidden O, from the conditions at the top or the 365-day case, also leads to the
                // masked orange state.
                if (itemBox.childLock < 1 || !o.gameObject.active)
                {
                    lineDown.spriteName = "rectangle_orange";
                    noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_BUY);
                    Item.ButtonMask(parentTransform, true);
                }
                else
                {
                    noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_BUY);
                    lineDown.spriteName = "rectangle_blue";
                }
            }
            else
            {
                n.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INPUT);
                noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_BUY);
                lineDown.spriteName = "rectangle_blue";
            }
            n.transform.localPosition = new Vector3(0f, 10f, 0f);
            n.enabled = true;
            obtainLabel.enabled = false;

            // This writes into the ItemBOX passed in, so any caller holding the same object sees
            // the flag.
            itemBox.bBoxPurchaced = true;
        }
        else
        {
            // Owned with a count: the count label is coloured by nameEnabled (0 gives one colour,
            // anything else the other). When nextQuery is set, the button text becomes the sale
            // variant.
            obtainLabel.text = itemBox.dataCount.ToString();
            if (itemBox.nameEnabled == 0)
            {
                obtainLabel.color = new Color32(0xd7, 0x6b, 0x2e, 0xff);
            }
            else
            {
                obtainLabel.color = new Color32(0x4a, 0x8a, 0xd3, 0xff);
            }
            obtainLabel.transform.localPosition = new Vector3(0f, 20.7f, 0f);
            obtainLabel.transform.localScale = new Vector3(0.85f, 0.8f, 1f);

            if (itemBox.nextQuery != null)
            {
                noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_SELL_SALE);
            }
            else
            {
                noButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_SELL);
            }

            lineDown.spriteName = "rectangle_blue";

            // When byh is set, its string is shown as the validity text over a translucent overlay
            // tinted differently from the usual dark one. Otherwise the text is derived from
            // childLock.
            if (itemBox.byh != null)
            {
                colorSprite.color = new Color32(0x77, 0x00, 0xff, 0xb4);
                colorSprite.transform.localScale = new Vector3(1f, 0.8f, 1f);
                colorSprite.transform.localPosition = new Vector3(131f, 22f, 0f);
                sell.transform.localPosition = new Vector3(-502.5f, 97f, 0f);
                sell.text = itemBox.byh;
                obtainLabelSprite.enabled = true;
                obtainLabel.enabled = true;
            }
            else
            {
                colorSprite.color = new Color32(0x00, 0x00, 0x00, 0x64);
                // Example: childLock 0 shows VALIDITY_UNREGISTERED, and any value from 1 to 10
                // shows the DESC_ONLY text. 30 shows VALIDITY_DAYS with 30. A negative value skips
                // the first test and falls into the second (below 11) case.
                if (itemBox.childLock == 0)
                {
                    sell.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_UNREGISTERED);
                }
                else if (itemBox.childLock < 11)
                {
                    sell.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_DAYS_UNLIMITED_DESC_ONLY);
                }
                else
                {
                    sell.text = GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.VALIDITY_DAYS, itemBox.childLock);
                }
                colorSprite.transform.localScale = new Vector3(1f, 0.8f, 1f);
                colorSprite.transform.localPosition = new Vector3(131f, 22f, 0f);
                sell.transform.localPosition = new Vector3(-501f, 97f, 0f);
                obtainLabelSprite.enabled = true;
                obtainLabel.enabled = true;
            }
            sell.enabled = true;
            colorSprite.enabled = true;
            n.enabled = false;
            // Replaces the neutral icon mark set before branching with the item's lastColor. Only
            // this branch does so.
            SetIconMark(ro, itemBox.lastColor);
            // The mask is applied whenever childLock is zero or negative, whichever validity text
            // was chosen above.
            if (itemBox.childLock < 1)
            {
                Item.ButtonMask(parentTransform, true);
            }
        }
    }

    /// <summary>
    /// Wires a stage entry's fixed parts, then defers the state-dependent widgets to
    /// SetStageLayout. Each path lookup throws if that child is missing.
    /// </summary>
    private void SetStageOffset(GameObject rStage, ItemBOX itemBox)
    {
        itemBox.iItemCode.ToString();
        UIDragCamera dragScroll = rStage.GetComponent<UIDragCamera>();
        // Hands drags on this entry to the UIDraggableCamera found on the childLock object, so
        // dragging the entry scrolls that camera's view.
        dragScroll.draggableCamera = this.childLock.GetComponent<UIDraggableCamera>();
        string baseName = this.bsy + rStage.name;

        UILabel tl = GameObject.Find(baseName + "/TL(Clone)").GetComponent<UILabel>();
        tl.text = itemBox.bya;

        // The thumbnail material is fetched through GlobalData from strIcon_Path and assigned to
        // the Frame Lable texture.
        Material materialFrame = GlobalData.GetThumNailMaterial(itemBox.strIcon_Path);

        UITexture frameLable = GameObject.Find(baseName + "/Frame Lable").GetComponent<UITexture>();
        frameLable.material = materialFrame;

        GameObject.Find(baseName + "/ItemNumberN").GetComponent<UILabel>().text = itemBox.dataCount.ToString();
        GameObject buy = GameObject.Find(baseName + "/Buy Button");
        // Points the buy button's UIButtonMessage at this component's GameObject, so the button's
        // message is delivered here.
        buy.GetComponent<UIButtonMessage>().target = this.gameObject;
        GameObject.Find(baseName + "/LineB").GetComponent<UILabel>().text = itemBox.byb;

        UISprite choiceStone = GameObject.Find(baseName + "/Icon Choice Stone").GetComponent<UISprite>();
        // The choice-stone sprite depends only on nameEnabled: 0 gives the blue variant and any
        // other value the pale yellow one.
        if (itemBox.nameEnabled == 0)
        {
            choiceStone.spriteName = "Icon_Stone_Choice_blue";
        }
        else
        {
            choiceStone.spriteName = "Icon_Stone_Choice_pale_Yellow";
        }

        // Runs last, after the fixed wiring above, to set the ownership-dependent texts, colours
        // and button state.
        this.SetStageLayout(rStage, itemBox);
    }

    /// <summary>
    /// Saves the propStoreToken value in bwk before loading the requested stage, and keeps the
    /// requested code in bwj. RevertStage reloads whatever bwk holds, so it restores the earlier
    /// stage only after this has run.
    /// </summary>
    private void PreviewStage(string itemcode)
    {
        bwk = GlobalData.myAccountInfo.propStoreToken;
        bwj = itemcode;
        this.StageLoad(bwj);
    }

    public void RevertStage()
    {
        this.StageLoad(bwk);
    }

    /// <summary>
    /// Same three-case layout as SetCostumeLayout but for stages: it uses its own table bxw, checks
    /// bup instead of buo, and shares buq for expirations. The same child names map to different
    /// roles here: ObtainLabel is the count (sellNumber), ObtainLabelSprite is curtainSprite, and
    /// Sell holds the validity text (obtainLabel).
    /// </summary>
    private void SetStageLayout(GameObject rStage, ItemBOX itemBox)
    {
        string baseName = this.bsy + rStage.name;

        UILabel sellNumber = null;
        UISprite curtainSprite = null;
        UISprite dropLine = GameObject.Find(baseName + "/LineUp(UI Root)").GetComponent<UISprite>();
        UISlicedSprite lineDown = GameObject.Find(baseName + "/LineDown(UI Root)").GetComponent<UISlicedSprite>();
        UILabel sellLabel = GameObject.Find(baseName + "/NoButtonLabel(UI Root)").GetComponent<UILabel>();

        UILabel obtainLabel = null;
        UISlicedSprite colorSprite = null;
        UILabel n = null;
        UISprite o = null;
        GameObject ro = null;

        for (int i = 0; i < rStage.transform.GetChildCount(); i += 1)
        {
            Transform child = rStage.transform.GetChild(i);
            if (child.name != null)
            {
                if (bxw == null)
                {
                    Dictionary<string, int> tempDict = new Dictionary<string, int>(7);
                    tempDict.Add("ObtainLabel", 0);
                    tempDict.Add("ObtainLabelSprite", 1);
                    tempDict.Add("Sell", 2);
                    tempDict.Add("N", 3);
                    tempDict.Add("ColorSprite", 4);
                    tempDict.Add("O", 5);
                    tempDict.Add("Ro", 6);
                    bxw = tempDict;
                }

                int childType;
                if (bxw.TryGetValue(child.name, out childType))
                {
                    switch (childType)
                    {
                        case 0:
                            sellNumber = child.GetComponent<UILabel>();
                            break;
                        case 1:
                            curtainSprite = child.GetComponent<UISprite>();
                            break;
                        case 2:
                            obtainLabel = child.GetComponent<UILabel>();
                            break;
                        case 3:
                            n = child.GetComponent<UILabel>();
                            break;
                        case 4:
                            colorSprite = child.GetComponent<UISlicedSprite>();
                            break;
                        case 5:
                            o = child.GetComponent<UISprite>();
                            break;
                        case 6:
                            ro = child.gameObject;
                            break;
                    }
                }
            }
        }

        // Unlike the costume layout, O is always switched on here. Only the 365-day case below
        // hides it again.
        o.gameObject.active = true;
        Transform parentTransform = sellLabel.transform.parent;
        Item.ButtonMask(parentTransform, false);
        this.SetIconMark(ro, 0);

        string idPosString = itemBox.iItemCode.ToString(DEF_ITEMS.pathInstance);
        bool isCostumeEquip = this.CheckWearCostume(idPosString);

        dropLine.enabled = true;
        // Not owned: shows the PREVIEW or ITEM_CLEAR_PREVIEW text at (0, 17) and hides the count,
        // validity, overlay and curtain.
        if (itemBox.dataCount == 0)
        {
            if (!isCostumeEquip)
            {
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PREVIEW);
                sellLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_BUY);
                lineDown.spriteName = "rectangle_blue";
            }
            else
            {
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_PREVIEW);
                sellLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_BUY);
                lineDown.spriteName = "rectangle_orange";
                dropLine.enabled = true;
            }
            n.transform.localPosition = new Vector3(0f, 17f, 0f);
            n.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
            n.enabled = true;

            sellNumber.enabled = false;
            obtainLabel.enabled = false;
            colorSprite.enabled = false;
            curtainSprite.enabled = false;
        }
        else if (this.bup.ContainsKey(itemBox.iItemCode))
        {
            sellNumber.transform.localPosition = new Vector3(-488f, 116f, 0f);
            curtainSprite.enabled = true;
            // childLock 0 shows VALIDITY_UNREGISTERED without looking at buq. For other values, a
            // missing expiration falls back to the DESC_ONLY text.
            if (itemBox.childLock == 0)
            {
                obtainLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_UNREGISTERED);
            }
            else
            {
                string expirationMessage = string.Empty;
                DateTime expiration;
                if (this.buq.TryGetValue(itemBox.iItemCode, out expiration))
                {
                    TimeSpan ts = expiration - GlobalData.GetServerTime();
                    // The text comes from GetRemainTimeString on the expiration itself, while ts
                    // is used only for the 365-day threshold. Example: 100 days left is below 365,
                    // so VALIDITY_LEFT_DAYS is shown.
                    expirationMessage = GlobalData.GetRemainTimeString(expiration);
                    if (expirationMessage != string.Empty)
                    {
                        if (ts.TotalDays < 365.0f)
                        {
                            obtainLabel.text = GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.VALIDITY_LEFT_DAYS, expirationMessage);
                        }
                        else
                        {
                            obtainLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_DAYS_UNLIMITED);
                            o.gameObject.active = false;
                        }
                    }
                }
                else
                {
                    obtainLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_DAYS_UNLIMITED_DESC_ONLY);
                }
            }
            obtainLabel.enabled = true;
            colorSprite.enabled = true;
            colorSprite.transform.localScale = new Vector3(1f, 0.8f, 1f);
            colorSprite.color = new Color32(0x00, 0x00, 0x00, 0x64);
            colorSprite.transform.localPosition = new Vector3(130.5f, 22f, 0f);
            obtainLabel.transform.localPosition = new Vector3(-501f, 97f, 0f);

            if (isCostumeEquip)
            {
                n.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_PREVIEW);
                dropLine.enabled = true;
                // Example: childLock 10 or less, including 0, gives the orange clear-buy button,
                // and 11 or more gives the blue buy button. No button mask is applied in this
                // method.
                if (itemBox.childLock <= 10)
                {
                    sellLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_CLEAR_BUY);
                    lineDown.spriteName = "rectangle_orange";
                }
                else
                {
                    sellLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_BUY);
                    lineDown.spriteName = "rectangle_blue";
                }
            }
            else
            {
                n.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
                n.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PREVIEW);
                sellLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_BUY);
                lineDown.spriteName = "rectangle_blue";
            }
            n.transform.localPosition = new Vector3(0f, 10f, 0f);
            n.enabled = true;
            sellNumber.enabled = false;

            itemBox.bBoxPurchaced = true;
        }
        else
        {
            sellNumber.text = itemBox.dataCount.ToString();
            if (itemBox.nameEnabled == 0)
            {
                sellNumber.color = new Color32(0xd7, 0x6b, 0x2e, 0xff);
            }
            else
            {
                sellNumber.color = new Color32(0x4a, 0x8a, 0xd3, 0xff);
            }
            sellNumber.transform.localPosition = new Vector3(0f, 20.7f, 0f);
            sellNumber.transform.localScale = new Vector3(0.85f, 0.8f, 1f);
            sellLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ITEM_SELL);

            if (itemBox.childLock == 0)
            {
                obtainLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.VALIDITY_UNREGISTERED);
            }
            else
            {
                obtainLabel.text = GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.VALIDITY_DAYS, itemBox.childLock);
            }
            colorSprite.transform.localScale = new Vector3(1f, 0.8f, 1f);
            colorSprite.color = new Color32(0x00, 0x00, 0x00, 0x64);
            colorSprite.transform.localPosition = new Vector3(131f, 22f, 0f);
            obtainLabel.transform.localPosition = new Vector3(-501f, 97f, 0f);
            obtainLabel.enabled = true;

            colorSprite.enabled = true;
            lineDown.spriteName = "rectangle_blue";
            curtainSprite.enabled = true;
            sellNumber.enabled = true;
            n.enabled = false;
            // Sets the icon mark from lastColor. The other two branches keep the neutral mark set
            // before branching.
            SetIconMark(ro, itemBox.lastColor);
        }
    }
}
