/*
 * Runs the friend-request and heart-sending flows of a profile panel, opens and closes the
 * present-cloth box, and greys out or restores its buttons. A button handler sends a friend
 * request, and each network reply comes back to a receive callback that parses an XML root with
 * COMMAND and RETURN children and branches on the COMMAND code. The success branches update the
 * global friend and world lists or the heart counts, open a result popup and re-enable the heart
 * button. Every receive and error callback first clears dwg, the in-flight flag, and the heart
 * error callbacks count failures in dxd.
 */
using UnityEngine;
using System.Xml;


public partial class ProfileBox : MonoBehaviour
{
	#region BTN PROCEDURE

	//친구 추가
	private void BtnProc_AddFriend(GameObject obj)
	{
		// dvj's popup is closed on every click, even when the clicked object is not the friend
		// button.
		dvj.Close_Popup();

		// Only an object whose name contains "친구" sends the request; any other object just closes
		// the popup.
		if (obj.name.IndexOf("친구") >= 0)
		{
			// Recv_sendUpFriendState reads dxc: 0 decrements GlobalData.PHM.lastColor, and 1
			// spends a base heart instead.
			dxc = 0;

			GlobalData.RequestNotice(drs, new NetCommander.RecvFuncXML(Recv_sendUpFriendState), new NetCommander.ErrorFunc(Error_sendUpFriendState));

			// Set after the request is issued; Recv_sendUpFriendState or Error_sendUpFriendState
			// clears it.
			dwg = true;

			Enable_BtnZzak(true);
		}
	}

	#endregion BTN PROCEDURE

	public void SetPresentClothObject(GameObject go)
	{
		// ShowPresentClothBox takes the PresentClothBox component from this object instead of
		// loading the scene.
		this.propStoreCache = go;
	}

	private void ShowPresentClothBox()
	{
		SetAlbumMode(BLOG_STATUS.PRESENT_CLOTH);

		drx.active = true;

		// When dwb is unset and no object has been stored, the scene is loaded additively, and dwb
		// stays null and nothing is shown by this call.
		if (dwb == null)
		{
			if (valuesToken == null)
			{
				valuesToken = GameObject.Find("NGUI_SystemUI");
			}

			if (this.propStoreCache == null)
			{
				Application.LoadLevelAdditive("LT_PresentClothUI");

				GlobalData.Log("LT_MyClothes");
			}
			else
			{
				// The NGUI_SystemUI root is hidden while the box is open; HidePresentClothBox
				// reactivates it.
				if (valuesToken != null)
				{
					if (valuesToken.active == true)
						valuesToken.SetActiveRecursively(false);
				}

				dwb = this.propStoreCache.GetComponent<PresentClothBox>();

				dwb.Show();
			}
		}
		else
		{
			if (dwb == null)
			{
				dwb = this.propStoreCache.GetComponent<PresentClothBox>();
			}

			dwb.Show();
		}

		// The 3D avatar is hidden on every path, including the scene-load path.
		Avata3D_Hide();
	}

	private void HidePresentClothBox()
	{
		if (dwb == null)
		{
			// When dwb is unset, the clone is found by name; if it is absent, the method returns
			// and leaves the system UI as it is.
			GameObject tmp = GameObject.Find("Plunder_ClothUIBox(Clone)");

			if (tmp == null)
				return;

			dwb = tmp.GetComponent<PresentClothBox>();
		}

		dwb.Hide();

		if (valuesToken != null)
		{
			if (valuesToken.active == false)
				valuesToken.SetActiveRecursively(true);
		}
	}
	
	public void RegistCyletixPlay()
	{
		if(dve != null)
			dve.RegistCyletixPlay();
	}

	private void ResultPopup()
	{
		ClosePopupWindow();
	}

	/// <summary>
	/// active switches the collider and the press-scale component and picks the tint; bScale picks
	/// the size set: false gives a 90x288 collider and 90x90 sliced sprites, true gives 110x350 and
	/// 110x110.
	/// </summary>
	private void ButtonMask(Transform transBtn, bool active, bool bScale)
	{
		Color col;
		Vector3 removeEtc;
		// TARGET의 Collider에 접근해 enabled
		BoxCollider boxCollider = transBtn.GetComponent<BoxCollider>();
		UIButtonScale buttonScale = transBtn.GetComponent<UIButtonScale>();

		if (active)
		{
			col = Color.white;

			if (boxCollider != null)
			{
				boxCollider.enabled = true;
			}

			if (buttonScale != null)
			{
				buttonScale.enabled = true;
			}
		}
		else
		{
			// The grey tint is 122/255 on each channel with alpha 68/255, about 0.48 grey at 0.27
			// opacity.
			col = new Color(122f / 255f, 122f / 255f, 122f / 255f, 68f / 255f);

			if (boxCollider != null)
			{
				boxCollider.enabled = false;
			}

			if (buttonScale != null)
			{
				buttonScale.enabled = false;
			}
		}

		if (bScale == false)
		{
			// 박스 콜라이더 크기 조정(몸체페이지에서한)
			boxCollider.size = new Vector3(90.0f, 288.0f, 0);
			removeEtc = new Vector3(90.0f, 90.0f, 1.0f);
		}
		else
		{
			boxCollider.size = new Vector3(110.0f, 350.0f, 0);
			removeEtc = new Vector3(110.0f, 110.0f, 1.0f);
		}


		// Only direct children are tinted, and only the children that carry a sliced sprite are
		// rescaled.
		for (int ii = 0; ii < transBtn.GetChildCount(); ii += 1)
		{
			Transform child = transBtn.GetChild(ii);
			UILabel label = child.GetComponent<UILabel>();
			UISlicedSprite slicedSprite = child.GetComponent<UISlicedSprite>();
			UISprite sprite = child.GetComponent<UISprite>();

			//Label 색상 조정
			if (label != null)
			{
				label.color = col;
			}

			//Sprite 색상 조정
			if (sprite != null)
			{
				sprite.color = col;
			}

			if (slicedSprite != null)
			{
				child.localScale = removeEtc;		// 크기 조정
				slicedSprite.color = col;
			}
		}
	}

	private void Enable_BtnZzak(bool active)
	{
		GameObject boxCollider = dsf;
		// dsf is the button being masked, and dwq chooses its size set.
		ButtonMask(boxCollider.transform, active, dwq);
	}

	//하트 버튼 활성화
	private void Enable_BtnHeart(bool active)
	{
		// The collider is set to 110x110 in both branches and never disabled, so only dwp's tint
		// (white or red-pink) and the scale animation change.
		UIButtonScale uiBtnScale = dsp.GetComponent<UIButtonScale>();

		//활성화
		if (active)
		{
			dwp.color = new Color(1.0f, 1.0f, 1.0f);
			uiBtnScale.enabled = true;

			dsp.GetComponent<BoxCollider>().size = new Vector3(110.0f, 110.0f);
		}
		//비활성화
		else
		{
			dwp.color = new Color(1.0f, 122 / 255.0f, 122 / 255.0f);
			uiBtnScale.enabled = false;

			dsp.GetComponent<BoxCollider>().size = new Vector3(110.0f, 110.0f);
		}
	}

	//친구신청 콜백
	private void Recv_sendUpFriendState(string xmlData)
	{
		dwg = false;

		// A null reply is treated as a network failure: an error message is shown and nothing else
		// happens.
		if (xmlData == null)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eErr_Friend_Network));

			return;
		}

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;

		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eErr_Friend_XML), xmlData);
		}

		// Only COMMAND decides the branch here; CHAR_INFORM, when present, replaces the popups
		// with a ticker message.
		XmlNode root = xmlDoc.FirstChild;

		XmlNode commandNode = root.SelectSingleNode("COMMAND");
		string command = commandNode.InnerText;

		XmlNode returnNode = root.SelectSingleNode("RETURN");
		string retrun = returnNode.InnerText;

		int com = int.Parse(command);
		int.Parse(retrun);

		string informTxt = null;
		XmlNode inform = root.SelectSingleNode("CHAR_INFORM");

		if (inform != null)
		{
			informTxt = inform.InnerText;
		}

		//친구신청 성공시
		if (com == 51)
		{
			float wscreen = Screen.width > Screen.height ? (float)Screen.width : (float)Screen.height;
			float hscreen = Screen.width < Screen.height ? (float)Screen.width : (float)Screen.height;

			//친구신청
			if (dxc == 0)
			{
				// dxc is 0 when BtnProc_AddFriend sent the request.
				GlobalData.PHM.lastColor--;
			}
			//친구삭제
			else if (dxc == 1)
			{
				GlobalData.PHM.UseBaseHeart();
			}

			//짝 여부 체크
			if ((int)isZzakUser(drs) == 0)
			{
				// Built from this profile's cached string fields; each int.Parse throws if its
				// field is not numeric.
				UserAccountData friend = new UserAccountData();

				friend.idPosition = drt;
				friend.nameEnabled = captionCollection;
				friend.level = int.Parse(dataCount);
				friend.exp = int.Parse(childLock);
				friend.childFilter = nextQuery;
				friend.atb = int.Parse(childFilter);
				friend.queryInstance = queryInstance;
				friend.lastColor = lastColor;
				friend.ate = int.Parse(reasonMap);
				friend.lastWindow = variableDisposed;
				friend.ath = int.Parse(valuesMap);
				friend.pathInstance = int.Parse(rootHandler);
				friend.atf = int.Parse(childVersion);
				friend.atg = int.Parse(outputEnabled);
				friend.nextContainer = int.Parse(nameCount);
				friend.ati = nextOutput;
				friend.atj = queryCache;
				friend.att = GlobalData.GetServerTime();	//내 하트

				//잠금해제 체크
				XmlNode unlock = root.SelectSingleNode("VALID_OPEN");

				// The VALID_OPEN value, or "0" when the node is absent, goes to both the world
				// entry and the friend-list entry under the same id drt.
				if (unlock != null)
				{
					friend.nextQuery = unlock.InnerText;
				}
				else
				{
					friend.nextQuery = "0";
				}
				
				GlobalData.worldList.Add(friend);

				SFriendData slotAccount = new SFriendData();
				
				slotAccount.idPosition = drt;
				slotAccount.nameEnabled = friend.nextQuery;

				GlobalData.friendList.Add(slotAccount);

				//팝업
				if (informTxt == null)
				{
					//로드중이랑 팝업이랑 겹치는현상 방지
					if (friend.nextQuery != "-1")
					{
						dse.SetActiveRecursively(true);

						OpenPopupWindow(POPUP_STATUS.FRIEND_ADD_SUCCESS);
					}
					else
					{
						// A VALID_OPEN value of "-1" hides dse and shows TREE_OPEN_ADULTER instead
						// of the success popup.
						dse.SetActiveRecursively(false);

						OpenPopupWindow(POPUP_STATUS.TREE_OPEN_ADULTER);
					}
				}
			}
			//이미 짝이면
			else
			{
				// Already a pair: the cancel popup opens only when the server sent no CHAR_INFORM
				// text.
				if (informTxt == null)
				{
					dse.SetActiveRecursively(true);

					OpenPopupWindow(POPUP_STATUS.FRIEND_CANCEL);
				}
			}

			//전광판
			if (informTxt != null)
			{
				// A 3-second message; success uses the small backing and failure the normal one.
				dvj.SetMessage(informTxt, 3.0f);
				dvj.SetMessageBack(ShortTimeMessage.eMSGBACK.DEPTH_SMALL);
			}
		}
		//실패
		else
		{
			//전광판
			if (informTxt != null)
			{
				dvj.SetMessage(informTxt, 3.0f);
				dvj.SetMessageBack(ShortTimeMessage.eMSGBACK.DEPTH_NORMAL);
			}
		}
	}

	private void Error_sendUpFriendState()
	{
		// Only the in-flight flag is cleared; no message is shown and no button changes.
		dwg = false;
	}
	
	//서버에서 하트소모 동의를 받으면
	private void Recv_UseHeartFromServer(string xmlData)
	{
		dwg = false;

		// A null reply returns early, and the heart button is not re-enabled.
		if (xmlData == null)
			return;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;

		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
		}

		XmlNode root = xmlDoc.FirstChild;

		XmlNode commandNode = root.SelectSingleNode("COMMAND");
		string command = commandNode.InnerText;

		XmlNode returnNode = root.SelectSingleNode("RETURN");
		string retrun = returnNode.InnerText;

		int com = int.Parse(command);
		int ret = int.Parse(retrun);

		//성공시
		if (com == 3201)
		{
			// Code 3201 means the server agreed to the heart use; SaveAction then sends the heart,
			// and its reply arrives at Recv_sendHeart.
			GlobalData.dataProtocol.SaveAction(drs, new NetCommander.RecvFuncXML(Recv_sendHeart), new NetCommander.ErrorFunc(Error_sendHeart));
		}
		else
		{
			OpenPopupWindow(POPUP_STATUS.HEART_USE);

			Enable_BtnHeart(true);
		}
	}
	private void Error_RecvHeart()
	{
		dwg = false;

		// dxd counts heart request failures and stops at 1024; Error_sendGHeart, Error_sendHeart
		// and Error_sendHeartFree use the same cap.
		if (dxd < 1024)
		{
			dxd++;
		}
	}
	
	//항상 주기적으로 하트 확인
	private void Recv_sendGHeart(string xmlData)
	{
		dwg = false;

		if (xmlData == null)
			return;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;

		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
		}

		XmlNode root = xmlDoc.FirstChild;

		XmlNode commandNode = root.SelectSingleNode("COMMAND");
		string command = commandNode.InnerText;

		XmlNode returnNode = root.SelectSingleNode("RETURN");
		string retrun = returnNode.InnerText;

		int com = int.Parse(command);
		int ret = int.Parse(retrun);

		//성공시
		if (com == 3141)
		{
			// Code 3141 is success: a heart is added through duc, the profile name is added to the
			// channel users, and for a pair user the pair heart time is reset.
			dvu.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eProfile_GetGMiniHeart);

			OpenPopupWindow(POPUP_STATUS.RESULT_HEART_GOLD);

			int tmSec = duc.AddItemHeart();

			GlobalData.AddChannelUser(captionCollection);

			if ((int)isZzakUser(drs) == 1)
			{
				bool enable = Reset_ZzakHeartTime(drs);
			}
		}
		//결과팝업
		else
		{
			// On failure dvx is set to 1.5 s from now; Recv_sendHeart uses 3 s for the same field.
			dvx = Time.time + 1.5f;

			if (ret == 108)
			{
				// RETURN 108 opens a registration prompt whose callback is RegistCyletixPlay,
				// which forwards to dve when dve is set.
				dvj.OpenRegistCyletix(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ePlayHeart_IsMissing), RegistCyletixPlay);
			}
			else
			{
				OpenPopupWindow(POPUP_STATUS.RESULT_HEART_GOLD_MISS);
			}
		}
		// Runs after any parsed reply; a null reply returns before reaching it.
		Enable_BtnHeart(true);
	}

	private void Error_sendGHeart()
	{
		dwg = false;

		if (dxd < 1024)
		{
			dxd++;
		}
		Enable_BtnHeart(true);
	}

	//하트 보내기 성공 콜백
	private void Recv_sendHeart(string xmlData)
	{
		dwg = false;

		if (xmlData == null)
			return;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;

		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
		}

		XmlNode root = xmlDoc.FirstChild;

		XmlNode commandNode = root.SelectSingleNode("COMMAND");
		string command = commandNode.InnerText;

		XmlNode returnNode = root.SelectSingleNode("RETURN");
		string retrun = returnNode.InnerText;

		int com = int.Parse(command);
		int.Parse(retrun);

		//성공시
		if (com == 3121)
		{
			// Code 3121 is success: a base heart is spent through duc, and pair users get their
			// heart time reset.
			dvu.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eProfile_UseHeart);

			OpenPopupWindow(POPUP_STATUS.HEART_CERTIFY);

			duc.UseBaseHeart();

			GlobalData.AddChannelUser(captionCollection);

			if ((int)isZzakUser(drs) == 1)
			{
				Reset_ZzakHeartTime(drs);
			}
		}
		else
		{
			dvx = Time.time + 3.0f;

			OpenPopupWindow(POPUP_STATUS.RESULT_HEART_GOLD_MISS);
		}
		Enable_BtnHeart(true);
	}

	private void Error_sendHeart()
	{
		dwg = false;

		if (dxd < 1024)
		{
			dxd++;
		}
		Enable_BtnHeart(true);
	}

	//무료 하트 보내기 성공 콜백
	private void Recv_sendHeartFree(string xmlData)
	{
		dwg = false;

		if (xmlData == null)
			return;

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;

		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
		}

		XmlNode root = xmlDoc.FirstChild;

		XmlNode commandNode = root.SelectSingleNode("COMMAND");
		string command = commandNode.InnerText;

		XmlNode returnNode = root.SelectSingleNode("RETURN");
		string retrun = returnNode.InnerText;

		int com = int.Parse(command);
		int.Parse(retrun);

		//성공시
		if (com == 3151)
		{
			// Code 3151 is success; VIP_ITEM and VIP_PRODUCT are optional and update
			// GlobalData.aij and aik only when present.
			XmlNode itemNode = root.SelectSingleNode("VIP_ITEM");

			if (itemNode != null)
			{
				GlobalData.aij = int.Parse(itemNode.InnerText);
			}

			XmlNode productNode = root.SelectSingleNode("VIP_PRODUCT");

			if (productNode != null)
			{
				GlobalData.aik = int.Parse(productNode.InnerText);
			}

			dvu.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.eProfile_UseHeart);

			OpenPopupWindow(POPUP_STATUS.HEART_CERTIFY_VIP);

			GlobalData.AddChannelUser(captionCollection);

			int val = GlobalData.GetIdType(drs);			//내가 아닌지 체크하여 친구들에게 보낸 중이면 즉시 결과를 적용해 준다.(시간 단축 효과)

			// A non-negative result is an index into GlobalData.worldList, and that entry's atm is
			// zeroed.
			if (val >= 0)
			{
				GlobalData.worldList[val].atm = 0;
			}

			if (dve != null)
			{
				dve.m_Myroom.cvw = false;											//읽기 방지기능 수정
				dve.m_MatchUser.RefreshTodayStar(false);
			}
		}
		else if (GlobalData.childManager > 0)
		{
			// Both failure branches open the same popup whatever GlobalData.childManager holds.
			OpenPopupWindow(POPUP_STATUS.RESULT_HEART_VIP_MISS);
		}
		//미리 간보기
		else
		{
			OpenPopupWindow(POPUP_STATUS.RESULT_HEART_VIP_MISS);
		}

		Enable_BtnHeart(true);
	}

	private void Error_sendHeartFree()
	{
		// Unlike the other heart error callbacks, this one leaves the heart button as it is.
		dwg = false;

		if (dxd < 1024)
		{
			dxd++;
		}
	}
	
	private void SetProfileSub(bool bCast)
	{
		// The five labels in dxe take fixed keys with the dxg settings in cast mode, and profile
		// values with the dxf settings otherwise.
		if (bCast)
		{
			// In cast mode each label gets a fixed key instead of a profile value.
			SetProfileText(dxe[0], "LastName", dxg[0]);
			SetProfileText(dxe[1], "FirstName", dxg[1]);
			SetProfileText(dxe[2], "BloodType", dxg[2]);
			SetProfileText(dxe[3], "BirthPlace", dxg[3]);
			SetProfileText(dxe[4], "Birthday", dxg[4]);
		}
		else
		{
			SetProfileText(dxe[0], GetProfileText_NodeArea(rootHandler), dxf[0]);
			SetProfileText(dxe[1], GetProfileText_NodeHeight(reasonMap), dxf[1]);
			SetProfileText(dxe[2], GetProfileText_NodeJob(valuesMap), dxf[2]);
			SetProfileText(dxe[3], GetProfileText_NodeHobby(outputEnabled), dxf[3]);
			// childVersion is parsed with int.Parse, so a non-numeric value throws here before dxh
			// is updated.
			SetProfileText(dxe[4], GlobalData.GetGradeText(int.Parse(childVersion), childFilter), dxf[4]);
		}
		// dxh records which of the two modes was applied last.
		dxh = bCast;
	}
}
