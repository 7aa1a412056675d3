/*
 * Runs the purchase side of Item: sending a paid billboard message, unlocking or buying items with
 * one of two balances in GlobalData.PHM, previewing items in a style popup, and handling the
 * server's XML replies. Each request method checks input and balance locally, shows the loading
 * overlay through bsc, then calls GlobalData.dataProtocol with a Recv_ callback for replies and an
 * Error_ callback for failures. The reply handlers read a result node and an error-code node under
 * the first child, show server or local text, change the local balances, and mostly end by handing
 * the root to ApplyMoneyNode. Fields carry state between calls: bsh holds the item code, bsf the
 * price text, buz the box for the cash flow, and exactly one of bur or bus holds what the style
 * popup shows.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class Item : MonoBehaviour
{
	/// <summary>
	/// Checks run in a fixed order (empty text, bad word, ProfileBox.CheckDunkChar, then cash); the
	/// first failure shows its warning and returns without sending. The cash here is only compared
	/// against the price btv.nameEnabled; it is taken off in Recv_sendUseInventoryNotice once the
	/// server accepts.
	/// </summary>
	public void SendBillboardMessage(string msg)
	{
		// This runs before any check, so nextUri changes even when the message is rejected.
		nextUri.SetActiveRecursively(j.SelectionStream.ShowForm(41283) != 0);

		if (msg == null || msg == string.Empty)
		{
			WarningBillboardText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41299)));
			return;
		}
		
		if (GlobalData.IsBadWord(msg))
		{
			WarningBillboardText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41287)));
			return;
		}
		
		if (ProfileBox.CheckDunkChar(msg))
		{
			WarningBillboardText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41291)));
			return;
		}
		
		// String.Replace swaps every occurrence, not only the first one found by IndexOf.
		if (msg.IndexOf(j.PaneLoader.ShowForm(42776)) >= j.SelectionStream.ShowForm(41295))
			msg = msg.Replace(j.PaneLoader.ShowForm(42776), j.PaneLoader.ShowForm(42779) );
		
		// 보유하고 있는 캐쉬가 빌보드 가격보다 적다.
		if(GlobalData.PHM.queryInstance < btv.nameEnabled)
		{
			WarningBillboardText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41303)));
			return;
		}

		// 가격 보정치를 보낸다.
		int iAdj = j.SelectionStream.ShowForm(41307);
		
		// The checked text is kept in btu, and the same field is what goes into the request below.
		btu = msg;

		bww = j.SelectionStream.ShowForm(41311);

		bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41315)));

		// The price is sent as btv.nameEnabled and the adjustment as decimal text. Replies go to
		// Recv_sendUseInventoryNotice and failures to Error_sendUseInventory5.
		GlobalData.dataProtocol.DisconnectDirectory(j.SelectionStream.ShowForm(41319), btv.nameEnabled, iAdj.ToString(), btu, this.Recv_sendUseInventoryNotice, this.Error_sendUseInventory5);
	}
	
	/// <summary>
	/// Two bso values send the click to Btn_BuyGenItem instead. Otherwise the box for code bsh is
	/// looked up in btw; if it is missing, nothing is sent and no overlay is shown. The box's
	/// nameEnabled picks which balance the price is checked against: lastWindow in one case,
	/// queryInstance in the other.
	/// </summary>
	public void UnlockItem()
	{
		// 이용권 처리.
		if ((int)bso == j.SelectionStream.ShowForm(41323) || (int)bso == j.SelectionStream.ShowForm(41327))
		{
			Btn_BuyGenItem();
			return;
		}
		
		ItemBOX itemBox;
		if (btw.TryGetValue(bsh, out itemBox) == true)
		{
			int getValue = j.SelectionStream.ShowForm(41331);
			if (itemBox.nameEnabled == j.SelectionStream.ShowForm(41335))
			{
				// 구매 가격을 가져온다.
				getValue = int.Parse(bsf);
				
				// Only a price greater than the balance is refused. With a price of 500 and
				// lastWindow 300 the popup opens and nothing is sent; with a balance of exactly
				// 500 the request goes out.
				if (getValue > GlobalData.PHM.lastWindow)
				{
					variableDisposed.SetActiveRecursively(j.SelectionStream.ShowForm(41339) != 0);
					
					// 구매 장식을 제거 한다.
					PreUnEquip();
					// The preview is removed before the shortage popup opens, so the avatar and
					// stage go back to their state before the preview.
					RevertStage();
					
					OpenPopupLessStar();
					return;
				}
			} else if (itemBox.nameEnabled == j.SelectionStream.ShowForm(41343))
			{
				// 캐쉬 가격을 가져온다.
				getValue = int.Parse(bsf);
				if (getValue > GlobalData.PHM.queryInstance)
				{
					variableDisposed.SetActiveRecursively(j.SelectionStream.ShowForm(41347) != 0);
					
					// 구매 장식을 제거 한다.
					PreUnEquip();
					RevertStage();
					
					bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41351)), j.SelectionStream.gpp(41355));
					return;
				}
			}
			
			variableDisposed.SetActiveRecursively(j.SelectionStream.ShowForm(41359) != 0);

			bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41363)));
			// nameEnabled travels as the first argument. When it matches neither branch, getValue
			// keeps its starting value and bsf is never parsed. The balance is reduced only in
			// Recv_sendUseInventory, after a successful reply.
			GlobalData.dataProtocol.AttachSolution(itemBox.nameEnabled, getValue, bsh.ToString(), string.Empty, this.Recv_sendUseInventory, this.Error_sendUseInventory);
		}
	}

	private void CloseNotEnoughPopWnd()
	{
		// The popup is found by object name and destroyed at once instead of at the end of the
		// frame.
		GameObject getObject = GameObject.Find( j.PaneLoader.ShowForm(66618) );
		UnityEngine.Object.DestroyImmediate( getObject );
	}
	
	// Message
	public void Recv_sendUseInventoryNotice( string xmlData )
	{
		// 네트워크 대기 종료
		bsc.Net_LoadingOFF();
		
		// 어떤 경우이든, 오류 메시지 출력 한다.
		if (xmlData == null)
		{
			// A null reply counts as a network failure, and the user sees the error message.
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41367)) );
			return;
		}
			
		// 오류 처리 루틴
		XmlDocument doc = new XmlDocument();	
		try {
			doc.LoadXml( xmlData );
		} catch(XmlException xException) {
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41371)), xmlData);
			return;
		}
			
		// Both nodes are used without a null check, and both texts must be integers for int.Parse.
		// The parsed error code is thrown away, so only the result code picks the branch.
		XmlNode root = doc.FirstChild;	// 루트 노드부터 읽는다.
		XmlNode node = root.SelectSingleNode( j.PaneLoader.ShowForm(9891) );	// S_RESULT 를 읽는다.
		string sResult = node.InnerText;
		
		XmlNode node2 = root.SelectSingleNode( j.PaneLoader.ShowForm(9931) );	// ERROR_CODE
		string sErrorCode = node2.InnerText;
		
		int iResult = int.Parse(sResult);
		int.Parse(sErrorCode);

		// On success the local cash drops by the same btv.nameEnabled that SendBillboardMessage
		// checked. Then bry.SendGetMsgList refreshes the list, because the card count has changed.
		if(iResult == j.SelectionStream.ShowForm(41375))
		{
			string descGoto = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41379));

			bsz.OpenShortTimePopup( descGoto, null, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41383)), null, null);

			bsz.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(41387));
			
			// 캐쉬 소리
			btk.Play(j.PaneLoader.ShowForm(66649));
			
			// 차감
			GlobalData.PHM.queryInstance -= btv.nameEnabled;
			
			// 카드 갯수에 대한 변경이 생기므로 그것도 같이 처리 한다.
			bry.SendGetMsgList();
		}else{
			// Server text in S_TEXT is shown when present; otherwise a local fallback text is
			// used.
			XmlNode node3 = root.SelectSingleNode(j.PaneLoader.ShowForm(14329));	// S_TEXT
			
			if (node3 != null)
			{
				bsz.SetMessage(node3.InnerText, j.SelectionStream.gpp(41391));
			} else {
				bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41395)), j.SelectionStream.gpp(41399));
			}

			bsz.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(41403));
		}
			
		// 최근 항목의 포인트를 적는다
		GlobalData.PHM.ApplyMoneyNode(root);
	}


	// 서버 응답시 처리
	public void Recv_sendUseInventory( string xmlData )
	{
		// 네트워크 대기 종료
		bsc.Net_LoadingOFF();
		
		// 어떤 경우이든, 오류 메시지 출력 한다.
		if (xmlData == null)
		{
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41407)) );
			return;
		}
			
		// 오류 처리 루틴
		XmlDocument doc = new XmlDocument();	
		try {
			doc.LoadXml( xmlData );
		} catch(XmlException xException) {
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41411)), xmlData);
			return;
		}
			
		// Same parsing rules as the billboard reply: the first child is the root, both nodes must
		// exist, and their text must be numeric.
		XmlNode root = doc.FirstChild;	// 루트 노드부터 읽는다.
		XmlNode node = root.SelectSingleNode( j.PaneLoader.ShowForm(9891) );	// S_RESULT 를 읽는다.
		string sResult = node.InnerText;
		
		XmlNode node2 = root.SelectSingleNode( j.PaneLoader.ShowForm(9931) );	// ERROR_CODE
		string sErrorCode = node2.InnerText;
		
		int iResult = int.Parse(sResult);
		int.Parse(sErrorCode);
		
		// On success, the node read just below decides the path. If it is present, the server's
		// text is shown, the inventory is fetched again, and the preview is removed. If it is
		// absent, the unlock is applied locally: expiry, balance deduction, then stage, costume or
		// pack handling by code.
		if(iResult == j.SelectionStream.ShowForm(41415))
		{
			XmlNode node3 = root.SelectSingleNode(j.PaneLoader.ShowForm(66672));	// S_TEXT
			if (node3 != null)
			{
				// 골드 증 감
				
				bsz.SetMessage(node3.InnerText, j.SelectionStream.gpp(41419));
				
				// The inventory is requested from the server again instead of being updated
				// locally.
				GlobalData.PHM.RequestInventory();
				PreUnEquip();
			}else
			{
				XmlNode node4 = root.SelectSingleNode(j.PaneLoader.ShowForm(14329));	// S_TEXT
				
				if (node4 != null)
				{
					bsz.SetMessage(node4.InnerText, j.SelectionStream.gpp(41423));
					
				} else {
					bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41427), bsi), j.SelectionStream.gpp(41431));
				}

				bsz.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(41435));
			
				
				// UnlockStage and UnlockCostume take the item code as decimal text.
				string whyDesc = bsh.ToString();
				
				ItemBOX insideBox = null;
				// The expiry is extended from bsg only when the box is still found in btw.
				if (btw.TryGetValue(bsh, out insideBox))
				{
					// 유료 아이템이 있다는 가정하에 만료일을 갱신한다.
					AddItemBoxPeriod(insideBox, bsg);
				}
					
				// ■ 소모 아이템이라면 조금전에 구매한 가격만큼 실제 포인트를 차감시킨다
				if (bsf != string.Empty)
				{
					// The balance taken off matches the one UnlockItem checked. For example, bsf
					// "500" with lastWindow 1200 leaves 700. An empty bsf skips the deduction.
					if (insideBox.nameEnabled == j.SelectionStream.ShowForm(41439))
					{
						GlobalData.PHM.lastWindow -= int.Parse(bsf);

					} else if (insideBox.nameEnabled == j.SelectionStream.ShowForm(41443))
					{
						GlobalData.PHM.queryInstance -= int.Parse(bsf);
					}
				}

				// ■ 스테이지 아이템
				if (bsh >= j.SelectionStream.ShowForm(41447) && bsh < j.SelectionStream.ShowForm(41451))
				{
					// Codes inside a half-open range [lower, upper) are stage items. After the
					// unlock, the panel object is found by the name bsy + panel number + suffix,
					// and StageBtnEach selects it.
					UnlockStage(whyDesc);
				
					// ■ 해당 Stage 로 캐릭터 이동.
					int getPannel = GetPanelNum(bsh);
					// A panel number below this bound means no panel matched, so the character
					// stays where it is.
					if (getPannel >= j.SelectionStream.ShowForm(41455))
					{
						GameObject getObj = GameObject.Find(bsy + getPannel + j.PaneLoader.ShowForm(66683));
						if (getObj)
						{
							StageBtnEach(getObj);
							
							// 스테이지 해금 노래
							GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(41459), j.SelectionStream.gpp(41463));
							
						}
					}
				} else if (bsh >= j.SelectionStream.ShowForm(41467) && bsh < j.SelectionStream.ShowForm(41471))
				{
					// A second code range marks costume items. EquipPars plays the purchase
					// effect, and SaveEquipInfos keeps the new item as the current selection.
					UnlockCostume(whyDesc);

					// ■ 장신구라면 장신구 페이지에 해당하는 액션을 수행 합니다.
					// 구매 효과를 보여줍니다.
					EquipPars(insideBox);
					
					// 장신구는 그냥 선택해 놓는다.
					SaveEquipInfos();
					
					// 성우 소리
					if (insideBox != null)
					{
						// The byb text is compared with the same part label that the pack branch
						// pairs with strBase. That comparison picks one of two voices.
						if (insideBox.byb.CompareTo(j.PaneLoader.ShowForm(12006)) == 0)
						{
							GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(41475), j.SelectionStream.gpp(41479));
						} else
						{
							GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(41483), j.SelectionStream.gpp(41487));
						}
					} else
					{
						GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(41483), j.SelectionStream.gpp(41487));
					}
				} else if (insideBox.byb == j.PaneLoader.ShowForm(66567)) 
				{
					// ■ 의상 꾸미기 세트 구입 후 스타일 변경
					EquipItemInfo value = new EquipItemInfo();
					// A pack is handled only if its pathInstance parses into an EquipItemInfo.
					// Each of its four part codes that differs from DEF_ITEMS.pathInstance is
					// unlocked.
					if (value.Parsing(insideBox.pathInstance))
					{
						// GlobalData.amd is set before the parts are unlocked and equipped.
						GlobalData.amd = (j.SelectionStream.ShowForm(41491) != 0);
						
						if (value.strBase != DEF_ITEMS.pathInstance)
						{
							UnlockCostume(value.strBase);
						}
						if (value.strEquipIndex != DEF_ITEMS.pathInstance)
						{
							UnlockCostume(value.strEquipIndex);
						}
						if (value.strEquipType != DEF_ITEMS.pathInstance)
						{
							UnlockCostume(value.strEquipType);
						}
						if (value.strLevel != DEF_ITEMS.pathInstance)
						{
							UnlockCostume(value.strLevel);
						}
						
						// 만료시간 적용하기
						AddItemBoxPeriod(int.Parse(value.strBase), bsg);
						// AddItemBoxPeriod runs for all four codes, including those that equal the
						// default, so each code must parse as an integer.
						AddItemBoxPeriod(int.Parse(value.strEquipIndex), bsg);
						AddItemBoxPeriod(int.Parse(value.strEquipType), bsg);
						AddItemBoxPeriod(int.Parse(value.strLevel), bsg);
						
						// ■ 의상 꾸미기에 적당한것 장착
						SetEquipPartsInfo(value.strLevel, j.PaneLoader.ShowForm(11981) );
						SetEquipPartsInfo(value.strBase, j.PaneLoader.ShowForm(12006) );
						SetEquipPartsInfo(value.strEquipIndex, j.PaneLoader.ShowForm(11988) );
						SetEquipPartsInfo(value.strEquipType, j.PaneLoader.ShowForm(11997) );
						
						PreEquip(value);

						// 장신구는 그냥 선택해 놓는다.
						SaveEquipInfos();

						GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(41495), j.SelectionStream.gpp(41499));
					}
				}
				
				// 디폴트 갱신하는 코드
				RepositionItem(j.SelectionStream.ShowForm(41503) != 0);
			}
		}else{
			// A failed unlock shows server or fallback text and then removes the preview that was
			// shown before the purchase.
			XmlNode node3 = root.SelectSingleNode(j.PaneLoader.ShowForm(14329));	// S_TEXT
			if (node3 != null)
			{
				bsz.SetMessage(node3.InnerText, j.SelectionStream.gpp(41507));
			} else {
				bsz.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41511)), j.SelectionStream.gpp(41515));
			}
			
			bsz.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(41519));
			
			// 장식을 이전 상태로 되돌린다.
			PreUnEquip();
		}

		// 최근 항목의 포인트를 적는다
		GlobalData.PHM.ApplyMoneyNode(root);
	}


	/// <summary>
	/// Retries the purchase while retryCount is below maxRetryCount, adding one per attempt. The currency code is
	/// remapped before resending. The loading overlay stays up during retries and is closed only
	/// when the limit is reached.
	/// </summary>
	public void Error_sendUseInventory()
	{
		if (retryCount < maxRetryCount)
		{
			++retryCount;
			
			ItemBOX itemBox;
			if (btw.TryGetValue(bsh, out itemBox) == true)
			{
				// The first argument is the remapped value, while the price and code come again
				// from bsf and bsh. If bsh is no longer in btw, the attempt is still counted but
				// no request goes out.
				int doReplace = j.SelectionStream.ShowForm(41523);
				if (itemBox.nameEnabled == j.SelectionStream.ShowForm(41527))
				{
					doReplace = j.SelectionStream.ShowForm(41531);
				} else if (itemBox.nameEnabled == j.SelectionStream.ShowForm(41535))
				{
					doReplace = j.SelectionStream.ShowForm(41539);
				}
				
				GlobalData.dataProtocol.AttachSolution(doReplace, int.Parse(bsf), bsh.ToString(), string.Empty, this.Recv_sendUseInventory, this.Error_sendUseInventory);
			}
		} else
		{
			// NetworkError already closes the overlay, so the call below repeats that step.
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41543)));
			
			// 네트워크 대기 종료
			bsc.Net_LoadingOFF();
		}
	}
	
	//--------------------------------------------------------------------
	// 디폴트 파일 저장
	private void DefaultClosetSettingSave()
	{
		// The document holds an XML declaration, one root element and one child whose text is brz.
		// Saving to path bsb replaces any file already there.
		XmlDocument xmldoc = new XmlDocument();		

		XmlNode newExamine = xmldoc.AppendChild(	// CreateXmlDeclaration 추가
			xmldoc.CreateXmlDeclaration(j.PaneLoader.ShowForm(18451), j.PaneLoader.ShowForm(18458), string.Empty));

		XmlNode nodeDataStatic = xmldoc.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
		xmldoc.AppendChild(nodeDataStatic);

		// 몇가지 항목을 더 첨부 한다.
		XmlElement nodeNextEvent = xmldoc.CreateElement(j.PaneLoader.ShowForm(66692));
		nodeNextEvent.InnerText = brz;
		nodeDataStatic.AppendChild(nodeNextEvent);

		xmldoc.Save(bsb);
	}

	// ▩▨▦▨▩▨▦▩ Common Func	▩▨▦▨▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦▩▨▦	

	// 스테이지 이미지 주기
	private void StageLoad(string stageInfo)
	{
		// The search for the GlobalData object and its component only guards the method; gb is not
		// used afterwards. The texture is set on the material asset loaded through Resources.
		GameObject getObject = GameObject.Find(j.PaneLoader.ShowForm(51338) );
		if (getObject == null) {
			return;
		}
		
		GlobalData gb = getObject.GetComponent<GlobalData>();
		if (gb == null) {
			return;
		}
		
		Material adjWindow = Resources.Load(j.PaneLoader.ShowForm(66717) ) as Material;
		adjWindow.mainTexture = GlobalData.GetThumNailTexture(j.PaneLoader.ShowForm(51399) + stageInfo);
	}
	
	//--------------------------------------------------------------------
	// 의상 잠금 해제하기
	private void RequestClosetUnlockState()
	{
		// bun blocks a second request while it is set. It is assigned here before sending, and
		// again in Error_sendReqInventory when retries run out.
		if (bun)	return;
		
		// 네트워크 대기화면 가장 상층에서 그리기.
		bsc.Net_LoadingPosition(j.SelectionStream.gpp(41583), j.SelectionStream.gpp(41587));

		// default update
		bsc.Net_LoadingON_White();
		
		// bww is set before the inventory request is sent.
		bww = j.SelectionStream.ShowForm(41591);
		
		bun = (j.SelectionStream.ShowForm(41595) != 0);
		
		GlobalData.dataProtocol.CloseServer(this.Recv_sendReqInventory, this.Error_sendReqInventory);
	}
	
	// 시간계산: dicInvenDateTime 에 추가
	public static double DicInvenDateTime_Add(Dictionary<int, DateTime> dicInvenDateTime, int itemId, XmlNode _EA, DateTime dateSvrTime)
	{
		// Returns the seconds from dateSvrTime to the expiry text. A missing or empty node gives
		// the default value. For example, an expiry of 10:00:00 against a server time of 09:59:00
		// gives 60.
		double lines = j.SelectionStream.gpq(41607);
		TimeSpan remainingTime = new TimeSpan();
		
		XmlNode elem_ET = _EA.SelectSingleNode(j.PaneLoader.ShowForm(66770) );	// 만료일
		if(elem_ET != null)
		{
			if( elem_ET.InnerText != string.Empty )
			{
				// Convert.ToDateTime reads the text with the current culture and throws on text it
				// cannot parse.
				DateTime dtTempTime = System.Convert.ToDateTime(elem_ET.InnerText);
				
				// 남은 시간 계산
				remainingTime = dtTempTime - dateSvrTime;
				lines = remainingTime.TotalSeconds;
				
				// 유효 기간이 남아 있다면 추가
				if (lines > j.SelectionStream.gpq(41599))
				{
					// Only the first expiry stored for an id is kept; later ones for the same id
					// are ignored.
					if (dicInvenDateTime.ContainsKey(itemId) == false)
					{
						dicInvenDateTime.Add(itemId, dtTempTime);
					}
				}
				
			} else
			{
				lines = j.SelectionStream.gpq(41607);
			}
		}
		
		return lines;
	}
	
	public void Error_sendReqInventory()
	{
		if (retryCount < maxRetryCount)
		{
			// The same retry counter retryCount and limit maxRetryCount are shared with the purchase retries.
			retryCount += j.SelectionStream.ShowForm(41691);
			GlobalData.dataProtocol.CloseServer(this.Recv_sendReqInventory, this.Error_sendReqInventory);
		} else
		{
			// 네트워크 대기 종료
			bsc.Net_LoadingOFF();
			
			// bun is assigned here so that RequestClosetUnlockState reads it again on its next
			// call.
			bun = (j.SelectionStream.ShowForm(41695) != 0);
			
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41699)));
		}
	}
	
	//--------------------------------------------------------------------
	// 서버 오류시 메시지
	private void NetworkError( string desc )
	{
		// ■ 네트워크 대기 종료
		bsc.Net_LoadingOFF();
		
		// If the popup object is missing, no message is shown, but the overlay is still closed.
		GameObject magicalNull = GameObject.Find(j.PaneLoader.ShowForm(27508) );
		if (magicalNull)
		{
			ShortTimeMessage rdm = magicalNull.GetComponent<ShortTimeMessage> ();
			rdm.OpenNetworkError(desc);
		}
	}
	
	/// <summary>
	/// This overload also passes the raw reply text, so the popup can show the XML that failed to
	/// parse.
	/// </summary>
	private void NetworkError( string desc, string xmlError)
	{
		// ■ 네트워크 대기 종료
		bsc.Net_LoadingOFF();
		
		GameObject popBillUp = GameObject.Find(j.PaneLoader.ShowForm(27508) );
		
		if (popBillUp != null)
		{
			ShortTimeMessage mss = popBillUp.GetComponent<ShortTimeMessage>();
			mss.OpenNetworkError(desc, xmlError);
		}
	}
	
	// 해당하는 코드가 있는지 검색한다.
	private bool CheckCostumeList(int icode)
	{
		// Linear scan of bul. The first match returns one flag, and a list with no match, or an
		// empty list, returns the other.
		for(int i= j.SelectionStream.ShowForm(41703); i < bul.Count; i += j.SelectionStream.ShowForm(41711))
		{
			if (bul[i] == icode)
				return j.SelectionStream.ShowForm(41707) != 0;	
		}
		
		return j.SelectionStream.ShowForm(41715) != 0;	
	}
	
	private bool CheckStageList(int icode)
	{
		// Same scan over bum for stage codes.
		for(int i= j.SelectionStream.ShowForm(41719); i < bum.Count; i += j.SelectionStream.ShowForm(41727))
		{
			if (bum[i] == icode)
				return j.SelectionStream.ShowForm(41723) != 0;	
		}
		
		return j.SelectionStream.ShowForm(41731) != 0;	
	}
	
	// 샘플 화면을 보여 주세요.
	private void OpenStylePopup(ItemBOX itemBox)
	{
		// bur and bus never both hold a value: setting one clears the other. Later code uses this
		// to choose which item's data fills the popup.
		bur = itemBox;
		bus = null;
		
		bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41735)));

		// The overlay stays up while the coroutine loads the image from the item's path.
		StartCoroutine(_LoadStylePopupImage(itemBox.strEquipImagePath));
	}
	
	// 스타일
	private void OpenStylePopup(GeneralPrice genPrice)
	{
		bus = genPrice;
		bur = null;
		
		bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41739)));
		
		// 이미지 로딩
		StartCoroutine(_LoadStylePopupImage(genPrice.generalItemInfo.brp) );
	}
	
	// 스타일의 팝업창 만들기
	private void OpenStylePopup(Material mat)
	{
		// The popup is built only once, when propStoreToken is null. Its child widgets are found
		// by name and cached in buv, buw, buu, but, bux and buy for later calls.
		bsz.InActivePopupBox();
		
		bsz.ActiveCam(j.SelectionStream.ShowForm(41743) != 0);
		
		if (propStoreToken == null)
		{
			UILabel prefabLabel;
			propStoreToken = bsz.Add_ShortTimePrefab(j.PaneLoader.ShowForm(66790), gameObject, j.PaneLoader.ShowForm(66819), out prefabLabel);
			
			for(int i= j.SelectionStream.ShowForm(41747); i < propStoreToken.transform.GetChildCount(); i += j.SelectionStream.ShowForm(41779))
			{
				Transform getChild = propStoreToken.transform.GetChild(i);
				string childName = getChild.name;
				
				if (childName == null)
					continue;
				
				if (childName == j.PaneLoader.ShowForm(66854))
				{
					buv = ProfileBox.FindChildObject(getChild, j.PaneLoader.ShowForm(50958) ).GetComponent<UITexture>();
				} else if (childName == j.PaneLoader.ShowForm(10057))
				{
					buw = getChild.GetComponent<UITexture>();
				} else if (childName == j.PaneLoader.ShowForm(66879))
				{
					buu = getChild.GetComponent<UILabel>();
				} else if (childName == j.PaneLoader.ShowForm(10034))
				{
					but = getChild.GetComponent<UILabel>();
				} else if (childName == j.PaneLoader.ShowForm(66900))
				{
					bux = GlobalData.FindChildLabel(getChild);
				} else if (childName == j.PaneLoader.ShowForm(32967))
				{
					buy = GlobalData.FindChildLabel(getChild).GetComponent<UILabel>();
				}
			}
		}
		
		// In the offset layout, the collider centre is moved by -fXRecord, which cancels the
		// panel's x shift.
		if (btq.x < j.SelectionStream.gpp(41783))	{
			propStoreToken.transform.localPosition = Vector3.zero;
			propStoreToken.GetComponent<BoxCollider>().center = Vector3.zero;
		} else
		{
			float fXRecord = nameCount.transform.localPosition.x;
			
			propStoreToken.transform.localPosition = new Vector3(fXRecord, j.SelectionStream.gpp(41787), j.SelectionStream.gpp(41791));
			propStoreToken.GetComponent<BoxCollider>().center = new Vector3(-fXRecord, j.SelectionStream.gpp(41795), j.SelectionStream.gpp(41799));
		}
		
		// Every child that has a UIButtonMessage is pointed at this object, so button messages
		// come here.
		for(int i= j.SelectionStream.ShowForm(41803); i < propStoreToken.transform.GetChildCount(); i += j.SelectionStream.ShowForm(41807))
		{
			Transform getChild = propStoreToken.transform.GetChild(i);
			
			// default Btn 만 적용
			UIButtonMessage cdm = (getChild).GetComponent<UIButtonMessage>();
			if (cdm != null)
			{
				cdm.target = gameObject;
			}
		}
		
		// ■ 가격 매치 OR Style Card Max
		int checkItemCode = j.SelectionStream.ShowForm(41811);
		string returnName = null;
		// The current equipment is saved before a costume or pack preview is put on the avatar. A
		// pack also switches the avatar control to another mode.
		if (bur != null)
		{
			// ■ 아이템
			buu.text = bur.strDesc;	// 샘플 정보
			but.text = bur.strName;	// 아이템 이름
			
			returnName = bur.nextContainer;
			
			buv.material = GlobalData.GetMeshMaterial(bur.iItemCode);
			
			// ■ 코드를 추출
			checkItemCode = bur.iItemCode;
			
			// 의상에 대한 검증 - 저장 - 적용
			if (isCostumeItem(bur))
			{
				SaveEquipInfos();
				PreEquip(bur);
			} else if (bur.byb == j.PaneLoader.ShowForm(66567))
			{
				// ■ 팩일 경우 세트 정보를 파싱하여 장착한다.
				SaveEquipInfos();
				
				EquipItemInfo eii = new EquipItemInfo();
				if (eii.Parsing(bur.pathInstance))
				{
					PreEquip(eii);
				}
				
				// 팩 기능
				btc.SetMode((AvataControl.eAvataMODE)j.SelectionStream.ShowForm(41815));
			}
			
		} else if (bus != null)
		{
			// ■ 일반 상품
			buu.text = bus.generalItemInfo.brr;	// 샘플 정보
			but.text = bus.generalItemInfo.brq;		// 아이템 이름
			
			returnName = bus.generalItemInfo.brs;
			
			buv.material = GlobalData.GetMeshMaterial(bus.idPosition);

			// ■ 코드를 추출
			checkItemCode = bus.idPosition;
			
			// For a general item with no mesh material, the thumbnail material is used instead.
			if (buv.material == null)
			{
				buv.material = GlobalData.GetThumNailMaterial(bus.generalItemInfo.bro);
			}
		}
		
		// 보유하고 있다면 팝업 내부의 텍스트를 변경한다.
		if (PlayHeartManager.IsUsableItemCode(checkItemCode))
		{
			bux.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41819));
		} else
		{
			bux.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41823));
		}
		
		buw.material = mat;
		
		propStoreToken.SetActiveRecursively(j.SelectionStream.ShowForm(41827) != 0);
		propStoreToken.animation.Play();
			
		btk.Play(j.PaneLoader.ShowForm(33589));
		
		// 전용 보이스가 존재하면 그것을 재생하고, 없으면 기본 설명 소리.
		if (returnName != null)
		{
			if (GeneralItemTable.GetVoiceMaster(GlobalData.ajw) == returnName)
			{
				GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(41831), j.SelectionStream.ShowForm(41835), j.SelectionStream.gpp(41839));
				
				return;
			}
		}
		
		if (bur != null)
		{
			GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(41843), j.SelectionStream.ShowForm(41847), j.SelectionStream.gpp(41851));
		}
	}
	
	// ■ 버튼 종류에 따라 분기 처리
	private void BtnProc_StylePoup(GameObject obj)
	{
		// The button's name decides the action. The first kind closes the popup and opens the
		// unlock or the general-item purchase, whichever of bur or bus is set.
		if (obj.name.IndexOf(j.PaneLoader.ShowForm(40862) ) >= j.SelectionStream.ShowForm(41855))
		{
			bsz.Close_Popup();
			
			if (bur != null)
			{
				OpenUnlockWnd(bur);
			}
			
			if (bus != null)
			{
				BuyGenItemBox(bus);
			}
		} else if (obj.name.IndexOf(j.PaneLoader.ShowForm(66917) ) >= j.SelectionStream.ShowForm(41859))
		{
			PreUnEquip();
			
			string goingForward;
			
			int whatKey;
			if (bur != null)
			{
				goingForward = bur.nextContainer;
				whatKey = bur.iItemCode;
			} else
			{
				goingForward = bus.generalItemInfo.brs;
				whatKey = bus.generalItemInfo.idPosition;
			}
						
			// 확장자가 있나?
			if (goingForward.IndexOf( j.PaneLoader.ShowForm(66926) ) >= j.SelectionStream.ShowForm(41863))
			{
				GlobalData.ShowWebView(goingForward);
				
			} else
			{
				// For a usable item, only the sample voice and the text in bux change. A return of
				// 0 sets one text; a value above the bound adds the number to another text.
				if (PlayHeartManager.IsUsableItemCode(whatKey))
				{
					int feelState = GlobalMusicManager.OpenSampleVoice(whatKey);
					
					switch (feelState)
					{
					case 0:
						bux.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41867) );
						break;
						
					default:
						
						if (feelState > j.SelectionStream.ShowForm(41871))
						{
							bux.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41875) ) + j.PaneLoader.ShowForm(66933) + feelState;
						}
						
						break;
					}
					
					// Returning here keeps the popup open and skips clearing buw's material.
					return;
				}
				
				bsz.Close_Popup();
				
				bsq.OpenProfileBox(goingForward);
			}
		}else{
			bsz.Close_Popup();
		
			PreUnEquip();
		}

		buw.material = null;
	}
	
	// ■ 아이템 박스 구입하기
	private void OpenUnlockCash(ItemBOX itemBox)
	{
		// The box is stored in buz so that BtnProc_OpenInvenCash can open its unlock window after
		// the server replies.
		bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41879)));
		
		buz = itemBox;
		GlobalData.dataProtocol.CloseServer(itemBox.iItemCode, this.Recv_sendReqInventoryCash, this.Error_sendReqInventoryCash);
	}
	
	private void Recv_sendReqInventoryCash(string xmlData)
	{
		// 네트워크 대기 종료
		bsc.Net_LoadingOFF();
		
		if (xmlData == null)
		{
			NetworkError(j.PaneLoader.ShowForm(66966) );
			return;
		}
			
		// 오류 처리 루틴
		XmlDocument doc = new XmlDocument();	
		try {
			doc.LoadXml( xmlData );
		} catch(XmlException xException) {
			NetworkError(j.PaneLoader.ShowForm(67015), xmlData);
			return;
		}
			
		XmlNode root = doc.FirstChild;	// 루트 노드부터 읽는다.
		XmlNode node = root.SelectSingleNode( j.PaneLoader.ShowForm(9891) );	// S_RESULT 를 읽는다.
		string sResult = node.InnerText;
		
		XmlNode node2 = root.SelectSingleNode( j.PaneLoader.ShowForm(9931) );	// ERROR_CODE
		string sErrorCode = node2.InnerText;
		
		int iResult = int.Parse(sResult);
		int.Parse(sErrorCode);

		// On success with server text, a layout popup targeting this object opens. On failure with
		// server text, a message popup opens. With no text, only the overlay closes.
		if(iResult == j.SelectionStream.ShowForm(41883))
		{
			XmlNode node3 = root.SelectSingleNode( j.PaneLoader.ShowForm(14329) );	// S_TEXT
			if (node3 != null)
			{
				bsz.ShortTimePopup_Layout(j.PaneLoader.ShowForm(67072), j.SelectionStream.ShowForm(41887), node3.InnerText, gameObject, j.PaneLoader.ShowForm(67091));
			}
		}else{
			XmlNode node3 = root.SelectSingleNode(j.PaneLoader.ShowForm(14329) );	// S_TEXT
			
			if (node3 != null)
			{
				bsz.OpenShortTimePopup( node3.InnerText, null, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41891)), null, null);
				
				bsz.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(41895));
			}
		}
	}
	
	private void BtnProc_OpenInvenCash(GameObject obj)
	{
		// Depends on buz, which is set only by OpenUnlockCash.
		bsz.Close_Popup();
		
		OpenUnlockWnd(buz);
	}
	
	/// <summary>
	/// Failure only closes the overlay; there is no retry and no message.
	/// </summary>
	private void Error_sendReqInventoryCash()
	{
		// 네트워크 대기 종료
		bsc.Net_LoadingOFF();
	}

}
