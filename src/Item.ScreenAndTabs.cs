/*
 * Runs the item window as a frame-driven state machine and handles its tabs, item buttons, part
 * equipping and the save on exit. ItemUpdate switches on the eITEM_STATE held in bsp. Each case
 * toggles panels, cameras and springs from flags read through j.SelectionStream, then writes the
 * next state into bsp. Active_Item_UI and InActive_Item_UI set bsp to start or end that sequence.
 * BtnProc_Tab picks the category in bso and the list in bud, then refreshes the view, and the item
 * buttons either open an unlock popup or equip through EquipPars and SetEquipPartsInfo, which
 * rewrite the slot fields of GlobalData.myAccountInfo. On close, InActive_Item_UI sends the look
 * to the server only if it changed, and Recv_sendUpdateUserData and Error_sendUpdateUserData
 * confirm or retry that request.
 */
using UnityEngine;
using System;
using System.Xml;

public partial class Item : MonoBehaviour{
   /// <summary>
   /// Each call does the work of at most one state and then stores the next state in bsp, so a
   /// transition that needs several steps runs over consecutive calls rather than in one.
   /// </summary>
   public void ItemUpdate(float dTime)
   {
       switch(bsp)  //프레임 단위 돌아
       {
           // This state does no work and leaves bsp unchanged, so the machine rests here until
           // Active_Item_UI or InActive_Item_UI writes a new state.
           case eITEM_STATE.idPosition :
                   break;

           case eITEM_STATE.nameEnabled : 
                 //아이템 기본   
                 if(!idPosition.active)
                 {
                   idPosition.SetActiveRecursively(j.SelectionStream.ShowForm(40555) != 0);
                 }
                   nameEnabled.SetActiveRecursively(j.SelectionStream.ShowForm(40559) != 0);
                   dataCount.SetActiveRecursively(j.SelectionStream.ShowForm(40563) != 0);
                 if(!queryInstance.active)
                 {
                     queryInstance.SetActiveRecursively(j.SelectionStream.ShowForm(40567) != 0);
                 }
                   // GetComponent returns null when a camera has no SpringPosition, which is why
                   // both springs are null-checked before use.
                   SpringPosition springQuery=childLock.camera.GetComponent<SpringPosition>();
                   SpringPosition spring2Query=nextQuery.camera.GetComponent<SpringPosition>();
                   if(springQuery != null)
                   {
                       springQuery.enabled=j.SelectionStream.ShowForm(40571) != 0;
                       // Setting the target to Vector3.zero makes an enabled spring ease the
                       // camera's local position toward the origin.
                       springQuery.target=Vector3.zero;
                   }
                   if(spring2Query != null)
                   {
                       spring2Query.enabled=j.SelectionStream.ShowForm(40575) != 0;
                       spring2Query.target=Vector3.zero;  
                   }
                   childLock.active=j.SelectionStream.ShowForm(40579) != 0;
                   nextQuery.active=j.SelectionStream.ShowForm(40583) != 0;
                   // bsp is written last in this case, so the following ItemUpdate call runs
                   // whichever state this value names.
                   bsp=(eITEM_STATE)j.SelectionStream.ShowForm(40587);
                   // bud stays null until BtnProc_Tab or BtnProcess_Exit assigns one of the item
                   // lists, so the default costume is reapplied only once a list exists.
                   if(bud != null)
                   {
                       SetDefaultCostume();
                   }
                   break;

           case eITEM_STATE.dataCount :
                   // The camera is looked up by name on every entry to this state, and the line
                   // throws if no object with that name exists.
                   GameObject.Find(j.PaneLoader.ShowForm(64507)).camera.enabled=j.SelectionStream.ShowForm(40591) != 0;

                   // BtnProc_Tab points rootForBounds at captionCollection only in its shop branch
                   // and at nextOutput in every other branch, so this comparison decides between
                   // the shop list and the equipment list.
                   if(childLock.GetComponent<UIDraggableCamera>().rootForBounds == captionCollection.transform)
                   {                       
                      GeneralItemScrollUpdate();
                   }
                   else
                   {                       
                      EquipItemScrollUpdate();
                   }
                   childLock.active=j.SelectionStream.ShowForm(40595) != 0;
                   nextQuery.active=j.SelectionStream.ShowForm(40599) != 0;
                   bsp=(eITEM_STATE)j.SelectionStream.ShowForm(40603);
                   break;

           case eITEM_STATE.childLock :
                   // Unlike the nameEnabled state, this toggle runs whatever queryInstance's
                   // current active state is.
                   queryInstance.SetActiveRecursively(j.SelectionStream.ShowForm(40607) != 0);
                   childLock.active=j.SelectionStream.ShowForm(40611) != 0;
                   nextQuery.active=j.SelectionStream.ShowForm(40615) != 0;
                   bsp=(eITEM_STATE)j.SelectionStream.ShowForm(40619);
                   break;

           case eITEM_STATE.nextQuery:
                   // The three panels opened in the nameEnabled state are switched here using
                   // flags from a different set of entries.
                   idPosition.SetActiveRecursively(j.SelectionStream.ShowForm(40623) != 0);
                   nameEnabled.SetActiveRecursively(j.SelectionStream.ShowForm(40627) != 0);
                   dataCount.SetActiveRecursively(j.SelectionStream.ShowForm(40631) != 0);
                   bsp=(eITEM_STATE)j.SelectionStream.ShowForm(40635);
                   // The sound on bsq.m_SoundMgr is started only if bsq.m_SoundMgr.ReservationSoundTrack is not already playing, so
                   // re-entering this state does not stack audio.
                   if(!bsq.m_SoundMgr.ReservationSoundTrack.isPlaying ) 
                   {
                       bsq.m_SoundMgr.Play(j.PaneLoader.ShowForm(66367));
                   }
                   break;

           default :break;
       }
       
   }
   
   /****************************************************************************************
   // 아이템창 
   ****************************************************************************************/
   public void Active_Item_UI()
   {
       // Only sets the starting state; the panels change on the next ItemUpdate call, not here.
       bsp = (eITEM_STATE)j.SelectionStream.ShowForm(40639);
       SetCamera_OnAirTime(j.SelectionStream.gpp(40643));
   }
   private void CustumizingDataReform()
   {
       // Empty slots are repaired only when queryCache holds DEF_ITEMS.pathInstance, with the
       // gender taken from GlobalData.IsFemale(childFilter); InActive_Item_UI calls this first so
       // that GetCustomInfo reads the repaired slots.
       if(GlobalData.myAccountInfo.queryCache==DEF_ITEMS.pathInstance)
       {
           GlobalData.FixEmptyItems(GlobalData.myAccountInfo,GlobalData.IsFemale(GlobalData.myAccountInfo.childFilter));
       }
   }
   private void BtnProcess_Exit()
   {
       // btd is checked with exact float inequality; BtnProc_Tab and ShopBtn use the same kind of
       // gate, so a single btd value allows or blocks all three handlers.
       if(btd != j.SelectionStream.gpp(40647))
           return;
       
       btk.Play(j.PaneLoader.ShowForm(32688));
       // Closing the window runs first, so the save request in InActive_Item_UI goes out before
       // bud is switched back.
       InActive_Item_UI();

       // The first matching category wins: 0 maps to bua, and the other values read from
       // j.SelectionStream map to btz, bub, bxe and buc. A bso matching none of them leaves bud
       // unchanged.
       if((int)bso == j.SelectionStream.ShowForm(40651))
       {
           bud = btz;
       }
       else if((int)bso == 0)
       {
           bud = bua;
       }        
       else if((int)bso == j.SelectionStream.ShowForm(40655))
       {
           bud = bub;
       }     
       else if((int)bso == j.SelectionStream.ShowForm(40659))
       {
           bud = bxe;
       }
       else if((int)bso == j.SelectionStream.ShowForm(40663))
       {
           bud = buc;
       }       
   }

   public void InActive_Item_UI()
   {
       //캐릭터 데이타 서버에 업데이트               
       CustumizingDataReform();
       if(bwe != null)
       {
           // bsu holds the current custom-info string, and bui is rebuilt from scratch on every
           // call.
           bsu = GetCustomInfo(); 
           bui = string.Empty;
           for(int i = j.SelectionStream.ShowForm(40667); i < bwe.Count; i += j.SelectionStream.ShowForm(40671))
           {
               // Each entry of bwe is formatted with the same format string and appended with no
               // separator between entries.
               bui += bwe[i].ToString(j.PaneLoader.ShowForm(10996));
           }
           // A request goes out only if the custom info differs from bta, the ID string differs
           // from the account's queryToken, or reasonInstance differs from btb. Closing the window
           // with none of these changed sends nothing.
           if(bta != bsu || GlobalData.myAccountInfo.queryToken != bui || btb != GlobalData.myAccountInfo.reasonInstance)
           {
               // When bwe yields no text, buj takes the format string itself, so the item-list
               // argument passed to ProcessDatabase is never empty.
               buj = bui == string.Empty ? j.PaneLoader.ShowForm(10996) : bui;
               GlobalData.dataProtocol.ProcessDatabase(string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , string.Empty
                                , bsu
                                , buj
                                , GlobalData.myAccountInfo.reasonInstance
                                , new NetCommander.RecvFuncXML(Recv_sendUpdateUserData)
                                , new NetCommander.ErrorFunc(Error_sendUpdateUserData)); 
               // The account fields and btb are updated as soon as the request is sent, without
               // waiting for the reply. bta is set only by Recv_sendUpdateUserData on a success
               // code, so after a failed request bta still differs from bsu and the next close
               // sends again.
               GlobalData.myAccountInfo.lastWindow=bsu;
               GlobalData.myAccountInfo.queryToken=bui;
               btb=GlobalData.myAccountInfo.reasonInstance;
           }
       }
       // Whether or not a request was sent, the machine moves to its closing state and the avatar
       // mode is switched.
       bsp=(eITEM_STATE)j.SelectionStream.ShowForm(40675);
       bool boRetValue = btc.SetMode((AvataControl.eAvataMODE)j.SelectionStream.ShowForm(40679));
       ClearEquipInfos(); //InActive_Item_UI할때 마다 장착한 아이템 정보 클리어    
   }
   public void Recv_sendUpdateUserData(string xmlData)
   {
       // Any reply, even one that fails to parse, resets retryCount, so the next failed request
       // gets the full retry budget again.
       retryCount = j.SelectionStream.ShowForm(40683);
       bsc.Net_LoadingOFF();
       if(xmlData == null)
       {
           NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(40687)));
           return;
       }
       
       XmlDocument doc = new XmlDocument();
       // With a null XmlResolver, LoadXml does not fetch external entities or DTDs that the reply
       // refers to.
       doc.XmlResolver = null;
       try
       {
           doc.LoadXml(xmlData);
       }
       catch (XmlException)
       {
           // Malformed XML is reported together with the raw reply text.
           NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(40691)), xmlData);
           return;
       }

       // Both values are read from children of the document's first node; if a child is missing,
       // SelectSingleNode returns null before InnerText is read.
       XmlNode root = doc.FirstChild;
       XmlNode first = root.SelectSingleNode(j.PaneLoader.ShowForm(9891));
       string errorCode = first.InnerText;
       XmlNode second = root.SelectSingleNode(j.PaneLoader.ShowForm(9931));
       string message = second.InnerText;
       // int.Parse throws on text that is not numeric, and no handler here catches that.
       int tmpRetCode = int.Parse(errorCode);
       int.Parse(message);
       
       // Only this result code copies bsu into bta, which marks the sent look as confirmed for the
       // comparison in InActive_Item_UI; any other code leaves bta as it was.
       if(tmpRetCode == j.SelectionStream.ShowForm(40695))
       {
         bta = bsu;
       }
   }
   public void Error_sendUpdateUserData()
   {   
       // Retries reuse the payload cached in bsu and buj by InActive_Item_UI, so a retry resends
       // exactly the look captured on exit even if state changed since. Recv_sendUpdateUserData
       // resets retryCount, each retry raises it, and only while retryCount stays below maxRetryCount is another request
       // sent; otherwise the player gets a network error instead of an endless loop.
       if(retryCount < maxRetryCount)
       {
           retryCount++;
           GlobalData.dataProtocol.ProcessDatabase(string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , string.Empty
                                                            , bsu
                                                            , buj
                                                            , GlobalData.myAccountInfo.reasonInstance
                                                            , new NetCommander.RecvFuncXML(Recv_sendUpdateUserData)
                                                            , new NetCommander.ErrorFunc(Error_sendUpdateUserData));           
       }
       else
       {
       // retryCount is not reset on this path, so until a reply reaches Recv_sendUpdateUserData,
       // later failed saves report the error at once without retrying.
       NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(40699)));    
       }      
   }



/****************************************************************************************
// 아이템 카테고리 선택
//**************************************************************************************/

    private void ShowTabBtn(int sel)
    {
        // corNor is the label colour for tabs that are not selected; the selected tab's label is
        // always white.
        Color corNor = new Color32((byte)j.SelectionStream.ShowForm(40703),(byte)j.SelectionStream.ShowForm(40707),(byte)j.SelectionStream.ShowForm(40711),(byte)j.SelectionStream.ShowForm(40715));
        new Color32((byte)j.SelectionStream.ShowForm(40719),(byte)j.SelectionStream.ShowForm(40723),(byte)j.SelectionStream.ShowForm(40727),(byte)j.SelectionStream.ShowForm(40731));

        // The loop reads bto at the same index as btn, so bto must be at least as long as btn. A
        // sel the loop never reaches, such as -1, shows every tab in its unselected look.
        for(int i = j.SelectionStream.ShowForm(40735); i < btn.Length; i += j.SelectionStream.ShowForm(40739))
        {   
            if(i == sel)
            {
                // The selected tab gets sprite btl and every other tab gets btm, so calling this
                // once restyles the whole row.
                btn[i].spriteName = btl;
                bto[i].color = Color.white;
            }
            else
            {
                btn[i].spriteName = btm;
                bto[i].color = corNor;
            }
        }
    }

    private void BtnProc_Tab(GameObject obj)
    {
        if(btd != j.SelectionStream.gpp(40743)) 
            return;

        new Color32((byte)j.SelectionStream.ShowForm(40747),(byte)j.SelectionStream.ShowForm(40751),(byte)j.SelectionStream.ShowForm(40755),(byte)j.SelectionStream.ShowForm(40759));
        new Color32((byte)j.SelectionStream.ShowForm(40763),(byte)j.SelectionStream.ShowForm(40767),(byte)j.SelectionStream.ShowForm(40771),(byte)j.SelectionStream.ShowForm(40775));
        // A null obj is the first-open path. It uses the default category buk chosen by
        // SetTabPosition, so SetTabPosition must have run before. It skips Active_Item_UI, the
        // click sound and the shared tail below.
        if(obj == null) // 첫시작
        {   
            bso = buk;
            ShowTabBtn((int)bso);
            childLock.GetComponent<UIDraggableCamera>().rootForBounds =nextOutput.transform;
            bud = bua;
            ClosetUpdate();
            return;
        }
        else if(obj.name == (string)j.PaneLoader.ShowForm(66384))
        {
            // Each named branch returns at once if its category is already active, so clicking the
            // current tab again plays no sound and reloads nothing.
            if((int)bso == j.SelectionStream.ShowForm(40803))
            return;
            
            // Every switching branch follows the same order: restart the window states, restyle
            // the tabs, set bso, set the drag bounds, choose bud, then refresh.
            Active_Item_UI();
            ShowTabBtn(j.SelectionStream.ShowForm(40807));
            bso = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40811);
            childLock.GetComponent<UIDraggableCamera>().rootForBounds = nextOutput.transform;
            bud = btz; 
            ClosetUpdate();
        }
        else if(obj.name == (string)j.PaneLoader.ShowForm(66403))
        {
            // This tab's category value is compared with 0 directly rather than with an entry read
            // from j.SelectionStream.
            if((int)bso == 0)
            return;
        
            Active_Item_UI();
            ShowTabBtn(j.SelectionStream.ShowForm(40815));
            bso = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40819);
            childLock.GetComponent<UIDraggableCamera>().rootForBounds =nextOutput.transform;
            bud = bua;

        }
        else if(obj.name == (string)j.PaneLoader.ShowForm(66420))
        {
            if((int)bso == j.SelectionStream.ShowForm(40823))
            return;

            Active_Item_UI();
            ShowTabBtn(j.SelectionStream.ShowForm(40827));
            bso = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40831);
            childLock.GetComponent<UIDraggableCamera>().rootForBounds = nextOutput.transform;
            bud = bub;
          
        }
        else if(obj.name == (string)j.PaneLoader.ShowForm(66437)) // shop Active
        {
        	// The shop branch sets the bounds to captionCollection, which makes the dataCount
        	// state run GeneralItemScrollUpdate. It plays its own sound and returns before the
        	// shared tail, so bud and the list drag are not touched here.
        	if((int)bso == j.SelectionStream.ShowForm(40835))
            return;

            Active_Item_UI();
        	ShowTabBtn(j.SelectionStream.ShowForm(40839));
            bso = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40843);
            childLock.GetComponent<UIDraggableCamera>().rootForBounds =captionCollection.transform;
            SetGeneralShop();
            bool boRetvalue = NxSoundMgr.CreateObject().Play((string)j.PaneLoader.ShowForm(66479));    
            return;
        }
        else if(obj.name == (string)j.PaneLoader.ShowForm(66458))
        {
            // This tab is ignored when bso matches either of two category values.
            if((int)bso == j.SelectionStream.ShowForm(40847) || (int)bso == j.SelectionStream.ShowForm(40851))
            return;
            
            Active_Item_UI();
            ShowTabBtn(j.SelectionStream.ShowForm(40855));
            bso = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40859);

            childLock.GetComponent<UIDraggableCamera>().rootForBounds = nextOutput.transform;
            bud = buc;
            ClosetUpdate();
        }

        // Every non-shop tab switch ends here: sound, hide the sub-menus, set drag from the size
        // of the new list, then reposition. bud must be non-null at this point.
        bool boRetValue2 = NxSoundMgr.CreateObject().Play((string)j.PaneLoader.ShowForm(66479));    
        HideAllSubMenugGameObj();
        SetItemListDrag(bud.Count);

        RepositionItem(j.SelectionStream.ShowForm(40863) != 0);
    }
    private void SetTabPosition()
    {
        float[] Global_PosX;
        // GlobalData.rootSyncObject selects both the default tab stored in buk and which array of
        // x positions lays out the tabs.
        if(GlobalData.rootSyncObject == j.SelectionStream.ShowForm(40867))
        {
            buk = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40875);    
            Global_PosX = bts;
        }
        else if(GlobalData.rootSyncObject == j.SelectionStream.ShowForm(40871))
        {
            buk = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40879);
            Global_PosX = btt;
        }
        else
        {
            buk = (eITEM_CATEGORY)j.SelectionStream.ShowForm(40883);
            Global_PosX = btr;
        }

        // Global_PosX is indexed with the same i as btn, so each chosen array must be at least as
        // long as btn or the read throws.
        for(int i = j.SelectionStream.ShowForm(40887); i < btn.Length; i += j.SelectionStream.ShowForm(40907))
        {
            Transform base_Obj = btn[i].transform.parent;
            float posX = Global_PosX[i];
            Vector3 savePos = base_Obj.localPosition;

            // Only tabs whose x is above this threshold get their collider and widgets set from
            // these flags; tabs at or below it keep their current enabled state.
            if(posX > j.SelectionStream.gpp(40891))
            {
                base_Obj.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(40895) != 0;
                btn[i].enabled = j.SelectionStream.ShowForm(40899) != 0;
                bto[i].enabled = j.SelectionStream.ShowForm(40903) != 0;
            }

            // Only x changes; each tab parent keeps its current y and z.
            base_Obj.localPosition = new Vector3(posX, savePos.y, savePos.z);
        }

    }
    private bool SetItemListDrag(int listCount)                
    {
        // Example: with a threshold of N, a list of N items gets a zero drag scale and cannot be
        // scrolled, while N+1 items get the scale read from j.SelectionStream.
        if(listCount <= j.SelectionStream.ShowForm(40911))
        {
            childLock.GetComponent<UISpringKiller>().SetDragScale(Vector2.zero);
            return j.SelectionStream.ShowForm(40915) != 0;
        }
        else
        {
            childLock.GetComponent<UISpringKiller>().SetDragScale(new Vector2(j.SelectionStream.gpp(40919),j.SelectionStream.gpp(40923)));
            return j.SelectionStream.ShowForm(40927) != 0;
        }	

    }
    private void ShopBtn(GameObject obj)
    {
        // The same btd gate as the tab and exit buttons applies here.
        if(btd != j.SelectionStream.gpp(40931))
            return;
        
        // The window is closed first, so any changed look is sent to the server before the cash
        // shop opens.
        InActive_Item_UI();
        bsq.m_CashShopManager.OpenCashShop(obj);
      
    }



 /****************************************************************************************
// 아이템창 의상 구현 실 데이타
//**************************************************************************************/
     private void GeneralItemScrollUpdate()
     {
         // The shop container is turned on only if it is off, and the equipment list root is
         // turned off only if it is on.
         if(!captionCollection.active)
         {
             captionCollection.active = j.SelectionStream.ShowForm(40955) != 0;
         }
         if(nextOutput.active)
         {
             nextOutput.SetActiveRecursively(j.SelectionStream.ShowForm(40959) != 0);
         }
         
         int items_Count = j.SelectionStream.ShowForm(40963);
         items_Count   = GetGeneralList(j.SelectionStream.ShowForm(40967) != 0).Count;
         
         UISpringKiller boardChildLock = childLock.GetComponent<UISpringKiller>();
         // Small lists snap their spring to btj and cannot be dragged; larger lists snap to bti
         // and get a drag scale. The list count decides this the same way as in SetItemListDrag.
         if(items_Count <= j.SelectionStream.ShowForm(40971))
         {
             boardChildLock.KillSpringPos(btj);
             boardChildLock.SetDragScale(Vector2.zero);
         }
         else
         {
             boardChildLock.KillSpringPos(bti);
             boardChildLock.SetDragScale(new Vector2(j.SelectionStream.gpp(40975),j.SelectionStream.gpp(40979)));
         }

         // The grid in bwv is repositioned last, after the container's active state and drag
         // settings are in place.
         bwv.Reposition(j.SelectionStream.ShowForm(40983) != 0);

     }



     // 장비 아이템 카테고리 카메라 On/Off.
     private void ItemViewCmrSwitch(eITEM_CATEGORY category)
     {
       // Only category 0 and one other value change the two cameras; any other category leaves
       // them as they are.
       if((int)category == 0)
       {
           childLock.active=j.SelectionStream.ShowForm(40991) != 0;
           nextQuery.active=j.SelectionStream.ShowForm(40995) != 0;
       }
       else if((int)category == j.SelectionStream.ShowForm(40987))
       {
           childLock.active=j.SelectionStream.ShowForm(40999) != 0;
           nextQuery.active=j.SelectionStream.ShowForm(41003) != 0;
       }
     }

    private void StageBtnEach(GameObject obj)
    {
        // The button's parent name must be a numeric key into bwb, which maps it to an index in
        // bud; int.Parse throws on any other name.
        int idx = bwb[int.Parse(obj.transform.parent.name)];
        int itemID = bud[idx].iItemCode;
        string pathInstance = itemID.ToString(j.PaneLoader.ShowForm(10996));
        ItemBOX itemBox;
        // An item code with no entry in btw makes the click do nothing.
        if(!btw.TryGetValue(itemID, out itemBox))
        {
            return;
        }

        // && binds tighter than ||, so the item counts as locked if (its count is over the
        // threshold and CheckWearCostume passes) or (it is not purchased and its count is over the
        // threshold).
        if(itemBox.dataCount > j.SelectionStream.ShowForm(41007) && CheckWearCostume(pathInstance)
        || !itemBox.bBoxPurchaced && itemBox.dataCount > j.SelectionStream.ShowForm(41011))
        {
            // A locked item opens the unlock window unless it is already the selected stage and
            // its childLock is at or below the threshold.
            if(GlobalData.myAccountInfo.propStoreToken != pathInstance || itemBox.childLock > j.SelectionStream.ShowForm(41015))
            {
                bsh = itemID;
                bsf = itemBox.dataCount.ToString();
                bsg = j.SelectionStream.ShowForm(41019);
                bsi = itemBox.bya;
                OpenUnlockWnd(itemBox);
                return;
            }            
        }
        bool boRetvalue = btk.Play(j.PaneLoader.ShowForm(30847)); 

        // Selecting the stage that is already active only plays the click and changes nothing
        // else.
        if(GlobalData.myAccountInfo.propStoreToken == pathInstance)
        {
            return;
        }

        GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(41023), j.SelectionStream.ShowForm(41027), j.SelectionStream.gpp(41031));

        GameObject retobj = GameObject.Find(j.PaneLoader.ShowForm(51338));
        // If the named object or its GlobalData component is missing, the method stops before
        // changing the preview texture or the stored token.
        if(retobj==null)return;
        GlobalData comobj = retobj.GetComponent<GlobalData>();
        if(comobj==null)return;

        Material mtrDemo = GameObject.Find(j.PaneLoader.ShowForm(66496)).GetComponent<UITexture>().material;
        Texture retTex = GlobalData.GetThumNailTexture(j.PaneLoader.ShowForm(51399)+pathInstance);

        mtrDemo.mainTexture = retTex;
        // The token is stored after the texture is swapped, so the next click on the same item
        // takes the early return above.
        GlobalData.myAccountInfo.propStoreToken=pathInstance;        
        RepositionItem(j.SelectionStream.ShowForm(41035) != 0);

    }

    private void CostumeBtnEach(GameObject obj)
    {
        // In this one category, costume buttons act as stage buttons and are handled entirely by
        // StageBtnEach.
        if((int)bso == j.SelectionStream.ShowForm(41039))
        {
            StageBtnEach(obj);
            return;
        }

        int index = bwb[int.Parse(obj.transform.parent.name)];	
        int idPosition = bud[index].iItemCode;
        string pathInstance= idPosition.ToString(j.PaneLoader.ShowForm(10996));
        ItemBOX itemBox;
        if(!btw.TryGetValue(idPosition, out itemBox))
        {
            return;
        }

        if(itemBox.dataCount > j.SelectionStream.ShowForm(41043) && CheckWearCostume(pathInstance)
        || !itemBox.bBoxPurchaced && itemBox.dataCount > j.SelectionStream.ShowForm(41047))
        {
            // These fields are filled before any popup opens, so they describe the item the popup
            // is about.
            bsh = idPosition;
            bsf = itemBox.dataCount.ToString();
            bsg = j.SelectionStream.ShowForm(41051);
            bsi = itemBox.bya;
            if(itemBox.byb == j.PaneLoader.ShowForm(66567))
            {
                EquipItemInfo packageInfo = new EquipItemInfo();
                // A package whose data fails to parse, or that is not unlimited, falls through to
                // the checks below instead of showing this popup.
                if(packageInfo.Parsing(itemBox.pathInstance))
                {
                    if(isUnlimitedPackageItem(packageInfo))
                    {
                        bsz.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41055)), null, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41059)), null, null);
                        bsz.popup.infoLabel.maxLineCount = j.SelectionStream.ShowForm(41063);
                        bsz.popup.root.transform.localScale = new Vector3(j.SelectionStream.gpp(41067), j.SelectionStream.gpp(41071), j.SelectionStream.gpp(41075));
                        bsz.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(41079));
                        bsz.ShowBlackMask();
                        return;    
                    }    
                }
            }
            // Locked items are routed by byb and ownership: this byb value opens the cash unlock;
            // an unpurchased item with an equip image opens the style popup; anything else plays a
            // voice line and opens the unlock window.
            if(itemBox.byb == j.PaneLoader.ShowForm(66576))
            {
                 OpenUnlockCash(itemBox);   
            }
            else
            if(itemBox.strEquipImagePath != null && !itemBox.bBoxPurchaced)
            {
                OpenStylePopup(itemBox);
            }
            else
            {
                GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(41083), j.SelectionStream.ShowForm(41087), j.SelectionStream.gpp(41091));
                OpenUnlockWnd(itemBox);
            }
        }
        else
        {
            // Only items that pass the lock test reach EquipPars.
            EquipPars(itemBox);
        }
    }

/****************************************************************************************
// 파츠 파싱
//**************************************************************************************/
    private void SetEquipPartsInfo(string sItemID,string type)
    {
        // The type string chooses which slot field of myAccountInfo receives sItemID. A type that
        // matches no branch changes nothing.
        if(type == j.PaneLoader.ShowForm(12006))
        {
                // While GlobalData.amc is false, only this slot is written and queryCache is reset
                // to DEF_ITEMS.pathInstance.
                if(!GlobalData.amc)
                {
                    GlobalData.myAccountInfo.nameCount = sItemID;
                    GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                }
                else if(GlobalData.IsSetItem(GlobalData.myAccountInfo.queryCache))
                {
                    GlobalData.myAccountInfo.nameCount = sItemID;
                }
                else
                {
                    // A set item not yet recorded in queryCache has its slots refilled:
                    // captionCollection and nextOutput take defaults chosen by whether childFilter
                    // equals the compared string, then queryCache is cleared.
                    GlobalData.amc=j.SelectionStream.ShowForm(41203) != 0;
                    GlobalData.myAccountInfo.nameCount = sItemID;
                    if(GlobalData.myAccountInfo.queryCache!=DEF_ITEMS.pathInstance)
                    {
                        if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                        {
                            GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.queryInstance;   
                            GlobalData.myAccountInfo.nextOutput=DEF_ITEMS.childFilter;                    
                        }
                        else
                        {
                            GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.dataCount;   
                            GlobalData.myAccountInfo.nextOutput=DEF_ITEMS.nameEnabled;                     
                        }
                        GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                    }
                }
               
                // is_headOpen starts from one flag and is replaced by another only if every step
                // succeeds: the table lookup, the integer parse, the mesh lookup, the name test
                // and the category test.
                bool is_headOpen=j.SelectionStream.ShowForm(41207) != 0;
                string headOpen_check=string.Empty;
                if (GlobalData.prohibitionWordsTable.TryGetValue (GlobalData.myAccountInfo.nextOutput, out headOpen_check))
                {
                    int headMeshID=0;
                    if(int.TryParse(headOpen_check,out headMeshID)==true)
                    {
                        SMeshTableData headParts =  GlobalData.cmData.GetMeshTableData(headMeshID);
                        if (headParts != null)
                        {
                            // The mesh name is tested against the same string that selects the
                            // second type branch below.
                            if(headParts.name.Contains(j.PaneLoader.ShowForm(11988)))
                            {
                                if(headParts.category==j.SelectionStream.ShowForm(41211))
                                {
                                    is_headOpen=j.SelectionStream.ShowForm(41215) != 0;
                                }
                            }
                        }
                    }
                }
                // When the test passes, nextOutput goes back to its default for the current
                // childFilter, replacing whatever the lookup found.
                if(is_headOpen)
                {
                    if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                    {
                        GlobalData.myAccountInfo.nextOutput=DEF_ITEMS.childFilter; 
                    }
                    else
                    {
                        GlobalData.myAccountInfo.nextOutput=DEF_ITEMS.nameEnabled; 
                    }
                }
        }
        else if(type == j.PaneLoader.ShowForm(11988))
        {
                if (!GlobalData.amc)
                {
                    GlobalData.myAccountInfo.nextOutput = sItemID;
                    GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                }
                else if (GlobalData.IsSetItem(GlobalData.myAccountInfo.queryCache))
                {
                    // When a set item is in queryCache, picking this part ends the set: amc is
                    // rewritten, captionCollection is refilled from its default and queryCache is
                    // cleared.
                    GlobalData.amc=j.SelectionStream.ShowForm(41219) != 0;
                    GlobalData.myAccountInfo.nextOutput = sItemID;
                    if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                    {
                        GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.queryInstance;   
                    }
                    else
                    {
                        GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.dataCount;   
                    }
                    GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                }
                else
                {  
                     GlobalData.amc=j.SelectionStream.ShowForm(41223) != 0;
                     GlobalData.myAccountInfo.nextOutput = sItemID;
                     if(GlobalData.myAccountInfo.queryCache!=DEF_ITEMS.pathInstance)
                     {
                        if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                        {
                            GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.queryInstance;   
                            GlobalData.myAccountInfo.nameCount = DEF_ITEMS.nextQuery;
                        }
                        else
                        {
                            GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.dataCount;    
                            GlobalData.myAccountInfo.nameCount = DEF_ITEMS.idPosition;
                        }
                        GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                     }
                }

                bool is_headOpen=j.SelectionStream.ShowForm(41227) != 0;
                string headOpen_check=string.Empty;
                // The lookup key is sItemID, which this branch has just stored in nextOutput.
                if (GlobalData.prohibitionWordsTable.TryGetValue (sItemID , out headOpen_check))
                {
                    int headMeshID=0;
                    if(int.TryParse(headOpen_check,out headMeshID)==true)
                    {
                        SMeshTableData headParts =  GlobalData.cmData.GetMeshTableData(headMeshID);
                        if (headParts != null)
                        {
                            if(headParts.name.Contains(j.PaneLoader.ShowForm(11988)))
                            {
                                if(headParts.category==j.SelectionStream.ShowForm(41231))
                                {
                                    is_headOpen=j.SelectionStream.ShowForm(41235) != 0;
                                }
                            }
                        }
                    }
                }
                // The two slots exclude each other here: a piece that passes the test clears
                // nameCount to DEF_ITEMS.pathInstance, while any other piece restores nameCount to
                // its default, but only if nameCount was empty.
                if(is_headOpen)
                {
                    GlobalData.myAccountInfo.nameCount=DEF_ITEMS.pathInstance;
                }
                else if(GlobalData.myAccountInfo.nameCount==DEF_ITEMS.pathInstance)
                {
                    if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                    {
                        GlobalData.myAccountInfo.nameCount = DEF_ITEMS.nextQuery;
                    }
                    else
                    {
                        GlobalData.myAccountInfo.nameCount = DEF_ITEMS.idPosition;
                    }
                } 
        }
        else if(type == j.PaneLoader.ShowForm(11997))
        {
                 if(!GlobalData.amc)
                {
                    GlobalData.myAccountInfo.captionCollection=sItemID;
                    GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                }
                else if(GlobalData.IsSetItem(GlobalData.myAccountInfo.queryCache))
                {
                     // Leaving a set through this slot also restores nextOutput, while nameCount
                     // keeps its value.
                     GlobalData.amc=j.SelectionStream.ShowForm(41239) != 0;

                     if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                     {
                         GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.childFilter; 
                     }
                     else
                     {
                         GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.nameEnabled; 
                     }
                     GlobalData.myAccountInfo.captionCollection = sItemID;
                     GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                }
                else
                {
                      GlobalData.amc=j.SelectionStream.ShowForm(41243) != 0;
                      GlobalData.myAccountInfo.captionCollection=sItemID;
                      if(GlobalData.myAccountInfo.queryCache!=DEF_ITEMS.pathInstance)
                      {
                          // Both nextOutput and nameCount are refilled, but only when queryCache
                          // was not already empty.
                          if(GlobalData.myAccountInfo.childFilter==j.PaneLoader.ShowForm(10993))
                          {
                              GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.childFilter; 
                              GlobalData.myAccountInfo.nameCount = DEF_ITEMS.nextQuery;
                          }
                          else
                          {
                              GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.nameEnabled; 
                              GlobalData.myAccountInfo.nameCount = DEF_ITEMS.idPosition;
                          }
                          GlobalData.myAccountInfo.queryCache=DEF_ITEMS.pathInstance;
                      }
                }
        }
        else if(type == j.PaneLoader.ShowForm(11981))
        {
                 if(!GlobalData.amc)
                {
                    // In both amc paths the fields written depend only on IsSetItem(sItemID); the
                    // two paths differ just in which entry supplies the value written to amc.
                    if(GlobalData.IsSetItem(sItemID))
                    {
                        // A set item clears nextOutput and captionCollection but keeps nameCount;
                        // a non-set item in this slot clears all three.
                        GlobalData.amc=j.SelectionStream.ShowForm(41247) != 0;
                        GlobalData.myAccountInfo.queryCache = sItemID;
                        GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.pathInstance;
                        GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.pathInstance;
                    }
                    else
                    {
                        GlobalData.amc=j.SelectionStream.ShowForm(41251) != 0;
                        GlobalData.myAccountInfo.queryCache = sItemID;
                        GlobalData.myAccountInfo.nameCount = DEF_ITEMS.pathInstance;
                        GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.pathInstance;
                        GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.pathInstance;
                    }
                }
                else if(GlobalData.IsSetItem(sItemID))
                {
                    GlobalData.amc=j.SelectionStream.ShowForm(41255) != 0;
                    GlobalData.myAccountInfo.queryCache = sItemID;
                    GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.pathInstance;
                    GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.pathInstance;
                }
                else
                {
                    GlobalData.amc=j.SelectionStream.ShowForm(41259) != 0;
                    GlobalData.myAccountInfo.queryCache = sItemID;
                    GlobalData.myAccountInfo.nameCount = DEF_ITEMS.pathInstance;
                    GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.pathInstance;
                    GlobalData.myAccountInfo.captionCollection=DEF_ITEMS.pathInstance;
                }
        }        	        
    }

    private void WarningBillboardText(string msg)
    {    
        // This component's gameObject and a name string are passed along with the message, so the
        // popup can report back to this object.
        bsz.OpenShortTimePopup(msg, null, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41263)), gameObject, j.PaneLoader.ShowForm(66585));
        bsz.SetPopupBack((ShortTimeMessage.eMSGBACK) j.SelectionStream.ShowForm(41267));
    }
    private void BtnProc_ShortMsg(GameObject obj)
    {
        // Only the button whose name matches closes the popup; clicks from any other object are
        // ignored.
        if(obj.name == j.PaneLoader.ShowForm(40752))
        {
            bsz.InActivePopupBox();
            bsz.popupCamera.active = j.SelectionStream.ShowForm(41271) != 0;
            bsz.blackMask.active = j.SelectionStream.ShowForm(41275) != 0;
            // nextUri is switched recursively, so all of its children follow the same flag.
            nextUri.SetActiveRecursively(j.SelectionStream.ShowForm(41279) != 0);
        }
    }

}
