/*
 * Handles the server reply to a profile request and arranges the profile screen's buttons.
 * Recv_sendReqUserData drops replies for a uid other than drs, or any reply while dry is inactive.
 * Otherwise it parses the XML, copies each element into its field, refreshes labels and title, and
 * caches the raw reply in dwh by uid. Error_sendReqUserData retries through SendReqUserData,
 * counting idPosition up to nameEnabled. SetButtonPosition puts buttons into the fixed slots of
 * SetPositionButton and then calls ShowCommunityBtn, whose layout differs between the player's own
 * account and other users.
 */
using UnityEngine;
using System.Linq;
using System;

public partial class ProfileBox : UnityEngine.MonoBehaviour 
{
	void Recv_sendReqUserData( string xmlData, string uid )
	{
		// Replies whose uid differs from drs are dropped, so only the profile drs names gets
		// filled.
		if( drs != uid )
		{
			return;
		}

		if( !dry.active )
		{
			return;
		}

		// idPosition is also the retry counter read in Error_sendReqUserData. Once any reply
		// arrives, a later error callback retries only if 50 is still below nameEnabled.
		idPosition = 50;

		if(xmlData == null)
		{
			this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)32));
			return;
		}

		System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
		// With no resolver, LoadXml does not fetch external DTDs or entities named in the reply.
		xmlDoc.XmlResolver = null;

		try
		{
			xmlDoc.LoadXml( xmlData );
		}
		catch( System.Xml.XmlException )
		{
			// Malformed XML takes the two-argument NetworkError, which also hands the raw reply
			// text to ShortTimeMessage.
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)40), xmlData);
			return;
		}

		// Every element below is looked up by name as a direct child of this first node.
		System.Xml.XmlNode Body = xmlDoc.FirstChild;
		
		System.Xml.XmlNode ret = Body.SelectSingleNode("Result");
		string retCode = ret.InnerText;

		System.Xml.XmlNode req = Body.SelectSingleNode("REQ");
		string reqCode = req.InnerText;

		// int.Parse throws a FormatException on a non-numeric Result. Only the value 100 takes the
		// branch that fills the profile.
		int nRetCode = int.Parse(retCode);
		int.Parse(reqCode);

		if( nRetCode == 100 )
		{
			// In this first group, an element overwrites its field only when present. A missing
			// element leaves the value from the previously loaded profile in place.
			System.Xml.XmlNode userUid = Body.SelectSingleNode("UID");

			if( userUid != null )
			{
				drt = userUid.InnerText;
			}
			
			System.Xml.XmlNode BackgroundComment = Body.SelectSingleNode("BackgroundComment");

			if( BackgroundComment != null )
			{
				childFilter = BackgroundComment.InnerText;
			}
			
			System.Xml.XmlNode userImg = Body.SelectSingleNode("UserImg");

			if( userImg != null )
			{
				nextQuery = userImg.InnerText;
			}

			System.Xml.XmlNode userTarget = Body.SelectSingleNode("UserTarget");

			if( userTarget != null )
			{
				queryInstance = userTarget.InnerText;
			}

			System.Xml.XmlNode PortraitTag = Body.SelectSingleNode("PortraitTag");

			if( PortraitTag != null )
			{
				lastColor = PortraitTag.InnerText;
			}

			System.Xml.XmlNode ClanMark = Body.SelectSingleNode("ClanMark");
			
			if( ClanMark != null )
			{
				lastWindow = ClanMark.InnerText;
			}

			System.Xml.XmlNode CombackAll = Body.SelectSingleNode("CombackAll");

			if( CombackAll != null )
			{
				pathInstance = CombackAll.InnerText;
			}

			System.Xml.XmlNode RandomMQ = Body.SelectSingleNode("RandomMQ");

			if( RandomMQ != null )
			{
				reasonMap = RandomMQ.InnerText;
			}

			System.Xml.XmlNode BackgroundEmblem = Body.SelectSingleNode("BackgroundEmblem");

			if( BackgroundEmblem != null )
			{
				variableDisposed = BackgroundEmblem.InnerText;
			}

			System.Xml.XmlNode AccountIcon = Body.SelectSingleNode("AccountIcon");

			if( AccountIcon != null )
			{
				valuesMap = AccountIcon.InnerText;
			}

			System.Xml.XmlNode Accountproperty = Body.SelectSingleNode("Accountproperty");

			if( Accountproperty != null )
			{
				rootHandler = Accountproperty.InnerText;
			}

			System.Xml.XmlNode VariableEmblem = Body.SelectSingleNode("VariableEmblem");

			if( VariableEmblem != null )
			{
				namesCache = VariableEmblem.InnerText;
			}

			System.Xml.XmlNode MalePrimium_DC = Body.SelectSingleNode("MalePrimium_DC");

			if( MalePrimium_DC != null )
			{
				nextUri = MalePrimium_DC.InnerText;
			}

			System.Xml.XmlNode FemalePrimium_DC = Body.SelectSingleNode("FemalePrimium_DC");

			if( FemalePrimium_DC != null )
			{
				childVersion = FemalePrimium_DC.InnerText;
			}

			System.Xml.XmlNode ClanDailyRatio_DC = Body.SelectSingleNode("ClanDailyRatio_DC");

			if( ClanDailyRatio_DC != null )
			{
				outputEnabled = ClanDailyRatio_DC.InnerText;
			}

			System.Xml.XmlNode LVMaxPrimium_DC = Body.SelectSingleNode("LVMaxPrimium_DC");

			if( LVMaxPrimium_DC != null )
			{
				nameCount = LVMaxPrimium_DC.InnerText;
			}

			System.Xml.XmlNode RandomSong = Body.SelectSingleNode("RandomSong");

			if( RandomSong != null )
			{
				nextOutput = RandomSong.InnerText;
			}

			System.Xml.XmlNode ReleaseMQItemsTitle = Body.SelectSingleNode("ReleaseMQItemsTitle");

			if( ReleaseMQItemsTitle != null )
			{
				captionCollection = ReleaseMQItemsTitle.InnerText;
			}

			System.Xml.XmlNode ClanLaw = Body.SelectSingleNode("ClanLaw");

			if( ClanLaw != null )
			{
				queryCache = ClanLaw.InnerText;
			}

			System.Xml.XmlNode UserType = Body.SelectSingleNode("UserType");

			if( UserType != null )
			{
				dataCount = UserType.InnerText;
			}

			System.Xml.XmlNode AccountRank = Body.SelectSingleNode("AccountRank");

			if( AccountRank != null )
			{
				childLock = AccountRank.InnerText;
			}

			System.Xml.XmlNode QuestCountMax = Body.SelectSingleNode("QuestCountMax");

			if( QuestCountMax != null)
			{
				nextContainer = QuestCountMax.InnerText;
			}

			// From here on, a missing element resets its field to null (or to a default), so
			// nothing carries over from an earlier profile.
			System.Xml.XmlNode gRRRR = Body.SelectSingleNode("gRRRR");

			if(gRRRR != null)
			{
				propStoreToken = gRRRR.InnerText;
			}
			else
			{
				propStoreToken = null;
			}

			System.Xml.XmlNode qQQQQ = Body.SelectSingleNode("qQQQQ");

			if(qQQQQ != null)
			{
				queryToken = qQQQQ.InnerText;
			}
			else
			{
				queryToken = null;				
			}

			System.Xml.XmlNode userID_RenameReason = Body.SelectSingleNode("UserID_RenameReason");

			if(userID_RenameReason != null)
			{
				reasonInstance = userID_RenameReason.InnerText;
			}
			else
			{
				reasonInstance = null;				
			}
			
			System.Xml.XmlNode userID_RenameDate = Body.SelectSingleNode("UserID_RenameDate");

			if(userID_RenameDate != null)
			{
				versionInstance = userID_RenameDate.InnerText;
			}
			else
			{
				versionInstance = null;				
			}

			System.Xml.XmlNode cCCCC = Body.SelectSingleNode("cCCCC");

			if(cCCCC != null)
			{
				lockID = cCCCC.InnerText;
			}
			else
			{
				lockID = null;				
			}

			System.Xml.XmlNode Extra = Body.SelectSingleNode("Extra");
			if(Extra != null)
			{
				parentOptions = Extra.InnerText;
			}
			else
			{
				// Extra and reserved2 fall back to the literal "settingTarget" instead of null.
				parentOptions = "settingTarget";
			}

			System.Xml.XmlNode reserved2 = Body.SelectSingleNode("reserved2");
			if(reserved2 != null)
			{
				reasonDisposed = reserved2.InnerText;
			}
			else
			{
				reasonDisposed = "settingTarget";
			}

			System.Xml.XmlNode reserved3 = Body.SelectSingleNode("reserved3");
			if(reserved3 != null)
			{
				sessionHandle = reserved3.InnerText;
			}
			else
			{
				sessionHandle = null;
			}

			System.Xml.XmlNode reserved4 = Body.SelectSingleNode("reserved4");
			if(reserved4 != null)
			{
				previousWrapper = reserved4.InnerText;
			}
			else
			{
				previousWrapper = null;
			}

			// reserved4 gates reserved5 to reserved9. When it is present, all five are read. When
			// it is absent, only reserved7 is read and uriMap, propStoreEnabled, versionCount and
			// sessionMap are forced to null.
			if(previousWrapper != null)
			{
				System.Xml.XmlNode reserved5 = Body.SelectSingleNode("reserved5");
				if(reserved5 != null)
				{
					uriMap = reserved5.InnerText;
				}
				else
				{
					uriMap = null;
				}

				System.Xml.XmlNode reserved6 = Body.SelectSingleNode("reserved6");
				if(reserved6 != null)
				{
					propStoreEnabled = reserved6.InnerText;
				}
				else
				{
					propStoreEnabled = null;
				}

				System.Xml.XmlNode reserved7 = Body.SelectSingleNode("reserved7");
				if(reserved7 != null)
				{
					valuesHeader = reserved7.InnerText;
				}
				else
				{
					valuesHeader = null;
				}

				System.Xml.XmlNode reserved8 = Body.SelectSingleNode("reserved8");
				if(reserved8 != null)
				{
					versionCount = reserved8.InnerText;
				}
				else
				{
					versionCount = null;
				}

				System.Xml.XmlNode reserved9 = Body.SelectSingleNode("reserved9");
				if(reserved9 != null)
				{
					sessionMap = reserved9.InnerText;
				}
				else
				{
					sessionMap = null;
				}
			}
			else
			{
				System.Xml.XmlNode reserved7 = Body.SelectSingleNode("reserved7");
				if(reserved7 != null)
				{
					valuesHeader = reserved7.InnerText;
				}
				else
				{
					valuesHeader = null;
				}

				uriMap = null;
				propStoreEnabled = null;
				versionCount = null;
				sessionMap = null;
			}

			System.Xml.XmlNode reserved10 = Body.SelectSingleNode("reserved10");
			if(reserved10 != null)
			{
				nextLine = reserved10.InnerText;
			}
			else
			{
				nextLine = null;
			}

			System.Xml.XmlNode reserved11 = Body.SelectSingleNode("reserved11");
			if(reserved11 != null)
			{
				// reserved11 must be an integer or int.Parse throws. If it is absent, dru is 0.
				// dru's status bits are tested further down through GlobalData.HasStatus.
				dru = int.Parse(reserved11.InnerText);
			}
			else
			{
				dru = 0;
			}

			System.Xml.XmlNode cccccc = Body.SelectSingleNode("cccccc");
			if(cccccc != null)
			{
				// These four go into drv and only when present. A missing element leaves drv's
				// earlier value untouched.
				drv.idPosition = cccccc.InnerText;
			}

			System.Xml.XmlNode rrrrr = Body.SelectSingleNode("rrrrr");
			if(rrrrr != null)
			{
				// GetPosterUrl receives drt, so UID has to be read before this point.
				drv.dataCount = GetPosterUrl(drt, rrrrr.InnerText);
			}

			System.Xml.XmlNode qqqqq = Body.SelectSingleNode("qqqqq");
			if(qqqqq != null)
			{
				// qqqqq is kept only when its text is longer than 108 characters. Shorter text
				// leaves drv.childLock as it was.
				if(qqqqq.InnerText.Length > 108)
				{
					drv.childLock = qqqqq.InnerText;
				}
			}

			System.Xml.XmlNode RSPostID = Body.SelectSingleNode("RSPostID");
			if(RSPostID != null)
			{
				drv.nameEnabled = RSPostID.InnerText;
			}

			// A UID of three characters or fewer, for example "abc", opens a short popup, hides
			// dvj's black mask, clears dwg and returns. In that case the reply is not cached in
			// dwh and the profile is not shown.
			if(drt.Length <= 3)
			{
				string descTitle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)55);
				string descMessage = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)56);
				dvj.OpenShortTimePopup(descTitle, descMessage, null, this.gameObject, "settingToken");
				dvj.blackMask.active = false;
				dwg = false;
				return ;
			}

			// drw is only ever set to true here, never reset.
			if(GlobalData.HasStatus(dru, (euStatus)53))
			{
				drw = true;
			}

			// These steps run only after all fields are filled. keywordsInitialized keeps the
			// whole raw reply.
			dug.AddPhotoFrameXML(Body, "UID");
			SetProfileLabelText();
			dup = true;
			SetTitleTop(true);
			keywordsInitialized = xmlData;
		}
		else
		{
			// For a non-100 result, a two-second message is shown, but only if a ShortTimeMessage
			// object exists in the scene.
			GameObject goosmg = GameObject.Find("ShortTimeMessage");

			if(goosmg != null )
			{
				ShortTimeMessage msgBox = goosmg.GetComponent<ShortTimeMessage>();
				msgBox.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)37), 2f);
			}
		}

		// The first reply for each uid is kept, and later ones are ignored. Both the success path
		// and the non-100 path reach this point; the early returns above do not.
		if(!dwh.ContainsKey(uid))
		{
			dwh.Add(uid, xmlData);
		}
		dwg = false;
	}

	/// <summary>
	/// Returns drt, which a successful reply fills from its UID element.
	/// </summary>
	public string GetProifileUserUID()
	{
		return drt;
	}

	/// <summary>
	/// Returns captionCollection, which a reply fills from ReleaseMQItemsTitle.
	/// </summary>
	public string GetProfileNickName()
	{
		return captionCollection;
	}

	void Error_sendReqUserData( string uid )
	{
		if( drs != uid )
		{
			return;
		}

		// Example: idPosition 2 and nameEnabled 3 cause a resend with idPosition 3. The next
		// failure sees 3 < 3 as false, so the error popup opens, dup is set and dwg is cleared.
		if( idPosition < nameEnabled )
		{
			idPosition++;
			SendReqUserData(uid);
		}
		else
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)39));
			dup = true;
			dwg = false;
		}
	}

	void NetworkError(string desc)
	{
		// The one-argument form goes straight to dvj's network-error popup.
		dvj.OpenNetworkError(desc);
	}

	void NetworkError(string desc, string xmlError)
	{
		// The two-argument form first turns off dwc's loading indicator, then shows the error
		// together with the raw text. The message is skipped if no ShortTimeMessage object exists.
		dwc.Net_LoadingOFF();

		GameObject goosmg = GameObject.Find("ShortTimeMessage");

		if(goosmg != null )
		{
			ShortTimeMessage msgBox = goosmg.GetComponent<ShortTimeMessage>();
			msgBox.OpenNetworkError(desc, xmlError);
		}
	}	

	void Error_sendReqPortrait()
	{
	}	 

	/// <summary>
	/// Each object is checked through Unity's object truth test, so a destroyed or unassigned one
	/// is skipped. duo records the last state that was requested.
	/// </summary>
	public void ActiveCamera(bool bActive)
	{
		if(drx)
		{
			drx.active = bActive;
		}

		if( dry )
		{
			dry.active = bActive;	
		}

		if( drz )
		{
			drz.active = bActive;	
		}

		if( dsa )
		{
			dsa.active = bActive;
		}

		if( dsb )
		{
			dsb.active = bActive;
		}

		if( dsz )
		{
			dsz.active = bActive;
		}

		if( dta )
		{
			dta.active = bActive;
		}

		duo = bActive;
	}

	public void ActiveCamera2(bool bActive)
	{
		// Only drx and dry are toggled here, but duo is still updated.
		if(drx)
		{
			drx.active = bActive;
		}

		if( dry )
		{
			dry.active = bActive;
		}

		duo = bActive;
	}

	public string GetProfileSex()
	{
		return nextQuery;
	}

	public void CombackBlog()
	{
		if(dry != null)
		{
			// Reactivating dry matters for later loads, because Recv_sendReqUserData discards any
			// reply that arrives while dry is inactive.
			dry.active = true;
		}

		SetAlbumMode((BLOG_STATUS)0);
		Avata3D_Show();
		dwy = false;

		// GetComponent is called on dwa directly, so dwa itself must be assigned.
		BoxCollider boxCollider = dwa.GetComponent<BoxCollider>();
		if(boxCollider != null)
		{
			boxCollider.enabled = false;
		}
	}

	/// <summary>
	/// Goes back to the previous profile in the visit history. With no previous entry it quits the
	/// profile screen instead.
	/// </summary>
	public bool BeforeBlog()
	{
		if(duf.Count < 2 )
		{			
			QuitProfile((ProfileBox.enumQuit)1);
			return false;
		}

		HidePresentClothPopUp();

		// duf holds visited uids with the current one last.
		int count = duf.Count - 1;

		// Example: duf [A, B, C] gives count 2 and prevUid B.
		string prevUid = duf[count - 1];
		// When the previous entry is already the shown uid, the history is left unchanged.
		if(prevUid == drs)
		{
			return false;
		}

		// In the example, the current entry C is removed first, leaving [A, B], so B is last when
		// SetProfile loads it.
		duf.RemoveAt(count);
		SetProfile(prevUid);

		return true;
	}

	void HidePresentClothPopUp()
	{
		// The PresentClothBox component is searched for once and cached in dwb. If none is in the
		// scene, nothing happens.
		if(dwb == null)
		{
			GameObject goBox = GameObject.Find("PresentClothBox");
			if(goBox == null)
			{
				return ;
			}

			dwb = goBox.GetComponent<PresentClothBox>();
		}

		if(dwb)
		{
			dwb.HidePopUp();
		}
	}	
	

	/// <summary>
	/// Slot 0 hides the object and its children. Slots 1 to 5 activate it and place it on a grid
	/// with columns at x 10.5 and -59.5 and rows at y -3.5, 35.5 and 74.5. Any other value leaves
	/// the object untouched.
	/// </summary>
	void SetPositionButton(GameObject obj, int pos)
	{
		int test = pos;
		switch(test)
		{
		case 0:
			obj.SetActiveRecursively(false);
			break;
		case 1:
			obj.SetActiveRecursively(true);
			obj.transform.localPosition = new Vector3(10.5f, 35.5f, -10);
			break;
		case 2:
			obj.SetActiveRecursively(true);
			obj.transform.localPosition = new Vector3(10.5f, -3.5f, -10f);
			break;
		case 3:
			obj.SetActiveRecursively(true);
			obj.transform.localPosition = new Vector3(-59.5f, -3.5f, -10f);
			break;
		case 4:
			obj.SetActiveRecursively(true);
			obj.transform.localPosition = new Vector3(-59.5f, 35.5f, -10f);
			break;
		case 5:
			obj.SetActiveRecursively(true);
			obj.transform.localPosition = new Vector3(-59.5f, 74.5f, -10f);
			break;
		default:
			break;
		}
	}

	void SetButtonPosition(bool profileMode)
	{
		if(profileMode)
		{
			SetPositionButton(dsv, 5);
			SetPositionButton(dtb, 5);
		} else {
			SetPositionButton(dsv, 1);
			SetPositionButton(dtb, 3);
		}

		// Example, own account outside profile mode: dsv moves from slot 1 to slot 2, dso is
		// hidden, dsn takes slot 1 and dtb is hidden. dsq and dsr always end in slots 3 and 4.
		if(drs == GlobalData.myAccountInfo.idPosition)
		{
			SetPositionButton(dso, 0);

			if(!profileMode)
			{
				SetPositionButton(dsv, 2);
				SetPositionButton(dsn, 1);
				dtb.SetActiveRecursively(false);

			} else {
				SetPositionButton(dsn, 2);
				dtb.SetActiveRecursively(true);
			}			

		} else {

			if(profileMode)
			{
				SetPositionButton(dso, 3);
				SetPositionButton(dsv, 1);
			} else {
				SetPositionButton(dso, 4);
				SetPositionButton(dsv, 2);
			}
			SetPositionButton(dsn, 2);
			SetPositionButton(dss, 1);

		}

		SetPositionButton(dsq, 3);
		SetPositionButton(dsr, 4);
		if(drs == GlobalData.myAccountInfo.idPosition)
		{
			ShowCommunityBtn(true);
		} else {
			// For other users outside profile mode, the community buttons are hidden. In profile
			// mode, dwr decides.
			if(!profileMode)
			{
				ShowCommunityBtn(false);
			} else {
				ShowCommunityBtn(this.dwr);
			}
		}
	}

	void ShowCommunityBtn(bool enabled)
	{
		// posY is the row used for the upper buttons. test is dtg's y, and posX is dtg's x.
		float posY;
		float test;
		float posX;

		isZzakUser(drs);
		float posYBottom = -22.5f;

		if(drs == GlobalData.myAccountInfo.idPosition)
		{
			posX = -10f; 
		} else {
			posX = -16.5f;
		}

		// enabled picks the upper row, with y 74.5 and dtg's y 16.5, and shows cancelHandle.
		// Otherwise the lower row is used, with y 35.5 and dtg's y -3.5, and cancelHandle is
		// hidden.
		if(enabled)
		{
			posY = 74.5f; 
			test = 16.5f;
			cancelHandle.SetActiveRecursively(true);
		} else {
			posY = 35.5f; 
			test = -3.5f;
			cancelHandle.SetActiveRecursively(false);
		}



		if(drs == GlobalData.myAccountInfo.idPosition)
		{
			// When the own account has status 0, dsu joins the row and dtg moves from x -10 to
			// 48.5.
			if(GlobalData.HasStatus(GlobalData.myAccountInfo.atq, (euStatus)0))
			{
				dsu.transform.localPosition = new Vector3(-80.5f, posY, -10);
				posX = 48.5f;
				// dsu gets a different third argument to ButtonMask when today's group memo count
				// is below GlobalData.previousColor.
				if(GetComponent<ClanManager>().GetGroupMemoToday() < GlobalData.previousColor)
				{
					ButtonMask(dsu.transform, false, true);
				} else {
					ButtonMask(dsu.transform, false, false);
				}
			}

			dsw.transform.localPosition = new Vector3(-25.5f, posY, -10);
			dtf.transform.localPosition = new Vector3(32.5f, posY, -10);
			dss.SetActiveRecursively(false);
			dss.transform.localPosition = new Vector3(-22.5f, posY, -10);
			dst.SetActiveRecursively(false);
			dst.transform.localPosition = new Vector3(-80.5f, posY, -10);
			dsx.transform.localPosition = new Vector3(-22.5f, posY, -10);

			ButtonMask(dtf.transform, false, false);
			ButtonMask(dsw.transform, true, false);
			ButtonMask(dsx.transform, true, false);

			dsp.transform.localPosition = new Vector3(-35.5f, posYBottom, -10);
			dsl.transform.localPosition = new Vector3(-4.5f, posYBottom, -10);
			dte.transform.localPosition = new Vector3(-85.5f, posYBottom, -10);
			dtd.SetActiveRecursively(true);

		} else {
			// With GlobalData.alt set, dsp and dsl drop to the bottom row and dtg's x becomes -3.5
			// instead of -16.5.
			if(GlobalData.alt)
			{
				dsw.transform.localPosition = new Vector3(-80.5f, posY, -10);
				dsp.transform.localPosition = new Vector3(-35.5f, posYBottom, -10);
				dsl.transform.localPosition = new Vector3(-5.5f, posYBottom, -10);
				posX = -3.5f;
			} else {
				dsw.transform.localPosition = new Vector3(-25.5f, posY, -10);
				dsp.transform.localPosition = new Vector3(10.5f, posY, -10);
				dsl.transform.localPosition = new Vector3(-60.5f, posY, -10);
			}

			dte.transform.localPosition = new Vector3(-115.5f, posY, -10);
			dtf.transform.localPosition = new Vector3(25.5f, posY, -10);
			dss.transform.localPosition = new Vector3(-85.5f, posYBottom, -10);
			dss.SetActiveRecursively(false);
			dst.SetActiveRecursively(false);
			dsu.SetActiveRecursively(false);

			dsx.transform.localPosition = new Vector3(-67.5f, posY, -10);
			ButtonMask(dtf.transform, true, false);
			ButtonMask(dsl.transform, true, false);
			ButtonMask(dte.transform, true, false);
			ButtonMask(dsx.transform, true, false);

			// dte goes through ButtonMask a second time, now with dwq as the second argument
			// instead of true.
			ButtonMask(dte.transform, dwq, false);

			dtd.SetActiveRecursively(false);
		}

		dtg.transform.localPosition = new Vector3(posX, test, -10);
	}

	public void ClanMemoBtn_Disable()
	{
		ButtonMask(dsu.transform, false, true);
	}

	void SetTopBarLayout()
	{
		ZZAK_STATUS isTestUser = isZzakUser(drs);
		// Guide ids, users whose isZzakUser status is 0, and the own account get dsf centered and
		// duw at full scale.
		if(GlobalData.IsGuideID(drs) || isTestUser == 0 || drs == GlobalData.myAccountInfo.idPosition)
		{		
			dsf.transform.localPosition = new Vector3(0, 16.5f, -10);
			duw.localScale = Vector3.one;
			duw.localPosition = new Vector3(0f, 0f, -15f);
		} else {
			// Every other user gets dsf shifted right and duw scaled to 0.63 and moved left.
			dsf.transform.localPosition = new Vector3(7.5f, 16.5f, -10);

			if(isTestUser != 0)
			{
				ButtonMask(dsf.transform, false, false);
			} else {
				ButtonMask(dsf.transform, true, false);
			}
			
			duw.localScale = new Vector3(0.63f, 0.63f, 0.63f);
			duw.localPosition = new Vector3(-19f, 0f, -6f);
		}
		SetSpriteFavorite();
	}

	void SetBtnTipBox(Transform trans, float fShowTime)
	{
		// Only the first child named BtnToolTip is handled; the break below stops the search.
		for(int i = 0; i < trans.GetChildCount(); i++)
		{
			if(trans.GetChild(i).name == "BtnToolTip")
			{
				Transform tipBox = trans.GetChild(i);
				UILabel tipLabel = null;
				UISlicedSprite tipSprite = null;

				for(int j = 0; j < tipBox.GetChildCount(); j++)
				{
					// Each sprite or label child is expected to carry a UIColorChange as well,
					// since that component is enabled and disabled together with it.
					UIColorChange colorChange = tipBox.GetChild(j).GetComponent<UIColorChange>();
					UISlicedSprite sprite = tipBox.GetChild(j).GetComponent<UISlicedSprite>();
					UILabel label = tipBox.GetChild(j).GetComponent<UILabel>();
					if(sprite != null)
					{
						tipSprite = sprite;
						// A show time under one second hides the tip. Otherwise UIColorChange
						// begins at Time.time plus fShowTime.
						if(fShowTime < 1f)
						{
							sprite.enabled = false;
							colorChange.enabled = false;
						} else {
							sprite.enabled = true;
							colorChange.enabled = true;
							sprite.color = new Color32(79, 66, 53, 255);

							colorChange.SetChangeColor(0.11f, 1, 0.13f, 1, 0.6f);
							colorChange.delayTime = Time.time + fShowTime;
						}			
					} else if( label != null) {
						tipLabel = label;
						if(fShowTime < 1f)
						{
							label.enabled = false;
							colorChange.enabled = false;
						} else {
							label.enabled = true;
							colorChange.enabled = true;
							label.color = Color.white;
							colorChange.SetChangeColor(0.18f, 1, 0.1f, 1, 0f);
							colorChange.delayTime = Time.time + fShowTime;
						}	
					}
				}

				if(tipLabel != null)
				{
					if(tipSprite != null)
					{
						// Width is the label's printed width times its x scale, plus 50, clamped
						// to 115–350. Example: 40 × 2 gives 80, plus 50 makes 130, which stays. A
						// printed width of 30 at scale 2 gives 110, which is raised to 115.
						float width = tipLabel.font.CalculatePrintedSize(tipLabel.text, tipLabel.supportEncoding, tipLabel.symbolStyle).x * tipLabel.transform.localScale.x;
						width += 50f;
						if(width < 115f)
						{
							width = 115f;
						} else if(width > 350f){
							width = 350f;
						}

						// The sliced sprite's width goes into its y scale, with the x scale fixed
						// at 35.
						tipSprite.transform.localScale = new Vector3(35f, width, 1f);
					}
				}
				break;
			}
		}
	}

}
