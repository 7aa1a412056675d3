/*
 * Runs the profile screen's exits and side actions. It leaves the profile for song selection, the
 * lobby, My Room or whatever scene lies underneath, and it plays the close animations and fades.
 * It also sends favorite and paid-photo requests and opens the friend-add popup. The methods share
 * the profile key drs, which is compared against the own account's idPosition to tell one's own
 * profile from others. The photo index dxb, the favorite action dxa and the lazily built popup
 * prefabs pathID and captionPosition are also shared. Network requests are asynchronous: a sender
 * sets a field or turns on the loading text, and the matching Recv_ or Error_ callback reads that
 * field and turns the loading text off.
 */
using System.Collections;
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public partial class ProfileBox : MonoBehaviour {
	
	/// <summary>
	/// Copies the shown profile's data into GlobalData.myAccountInfo before leaving for song
	/// selection. There are three routes. If dve exists, it replaces any existing SelectMusic
	/// object. Otherwise, if a LoadingUI is found, the additive load runs after the loading
	/// transition. With neither, SelectMusic replaces the whole scene.
	/// </summary>
	public void OpenSelectMusic(string uid)
	{
		//cachPlayData
		GlobalData.myAccountInfo.atl = uid;
		
		GlobalData.myAccountInfo.rootHandler = captionCollection;
		GlobalData.myAccountInfo.childVersion = GlobalData.GetAgeGroupText(childFilter);
		GlobalData.myAccountInfo.outputEnabled = nameCount;
		GlobalData.myAccountInfo.namesCache = queryInstance;

		// int.Parse throws a FormatException if rootHandler is not an integer string, which stops
		// the rest of the method.
		GlobalData.myAccountInfo.nextUri = GlobalData.GetItemName(int.Parse(rootHandler));
		GlobalData.myAccountInfo.mainTexture = dva.mainTexture;
		// aip is built from the own account's id and aiq from the uid argument, each with a null
		// second argument.
		GlobalData.aip = dug.SetPhotoFrameUid(GlobalData.myAccountInfo.idPosition, null);
		GlobalData.aiq = dug.SetPhotoFrameUid(uid, null);
	
		//근처 zzak을 찾는 모드
		bool bSurfingMode = SurfingZzakMode(false);

		HidePresentClothBox();
		SetAlbumMode(BLOG_STATUS.NORMAL);
		
		if(dve != null)
		{
			// The old SelectMusic releases its assets before dve removes it, and then dve opens a
			// fresh one.
			GameObject selectMusic = GameObject.Find(SelectMusic.Name);
			if(selectMusic)
			{
				SelectMusic select = selectMusic.GetComponent<SelectMusic>();
				select.ReleaseAssets();
				dve.Remove_SelectMusic();
			}
			
			dve.OpenSelectMusic(true);
		}
		else
		{
			// LoadingUI is looked up only once and then kept in duh for later calls.
			if(duh == null)
			{  
				GameObject tmpMenuLoading = GameObject.Find("LoadingUI");
				if(tmpMenuLoading != null)
				{
					duh = tmpMenuLoading.GetComponent<LoadingUI>();
				}
			}
			
			if(duh)
			{
				// As with BackToMyroom further down, a parameterless method is the callback, so
				// this runs the additive OpenSelectMusic overload after the loading effect.
				duh.ActiveLoadingFunc(0.5f, 0.5f, OpenSelectMusic);
				
			}
			else
			{
				Avata3D_Close();
				Application.LoadLevel("SelectMusic");
				GlobalData.Log("NextScene = SelectMusicLoadScene");
			}
		}

		// Runs on every route, after the scene change has been started.
		HideWishItem();
		ShowPartBalloon();
	}

	#region PopMessage_프로파일
	//프로파일을 닫기
	private void BtnProc_QuitProfile(GameObject obj)
	{
		// 팝업을 닫는다
		dvj.Close_Popup();
		QuitProfile(enumQuit.QUIT_LOBBY);
	}
	
	// Where QuitProfile leaves to. BeforeBlog quits with value 1 when no earlier profile is left.
	enum enumQuit
	{
		/// <summary>
		/// Value 0. QuitProfile casts eQuit to int and passes it to the close voice.
		/// </summary>
		QUIT_SELECTMUSIC,
		QUIT_LOBBY
	}

	/// <summary>
	/// Tears the profile UI down in a fixed order. It closes the popups and the surfing mode,
	/// clears the portrait list and request, disables dragging, shows the loading object and closes
	/// the avatar. Then it starts the dwl coroutine and plays a close voice.
	/// </summary>
	private void QuitProfile(enumQuit eQuit)
	{
		HidePresentClothPopUp();
		
		dum = false;
		
		// Only a return to the lobby leaves openThemeTalk on for dvf.
		if(eQuit == enumQuit.QUIT_LOBBY)
		{
			dvf.openThemeTalk = true;
		}
		else
		{
			dvf.openThemeTalk = false;
		}
		
		if(dtb.active)
		{
			dtb.SetActiveRecursively(false);
		}
		
		dtj.SetActiveRecursively(false);

		//근처 zzak을 찾는 모드
		SurfingZzakMode(false);
		
		HidePresentClothBox();
		
		duf.Clear();
		dug.CancelPortrait();
		
		//드래그
		drx.GetComponent<UIDraggableCamera>().enabled = false;
		
		dyc.gameObject.active = false;
		
		//로딩창 켜기
		dsb.active = true;
		
		//image 초기화
		dto.mainTexture = null;
		HideWishItem();
		HidePartBalloon();
		
		Avata3D_Close();
		
		StartCoroutine(dwl);
		
		// The voice index is the enum value: 0 for QUIT_SELECTMUSIC and 1 for QUIT_LOBBY.
		GlobalMusicManager.Instance.OpenVoiceRnd(eVOICE.eVOICE_CLOSE, (int)eQuit, GlobalData.ahu.LoadVocabulary((int)TextTableStates.VOCABULARY_MINI_ALBUM));
	}
	#endregion
	
	/// <summary>
	/// Gives control back to the first scene found, checked in a fixed order: SelectMusic, RankBox,
	/// dve, then Messenger. It re-enables that scene's camera and returns at once, so at most one
	/// scene is reactivated. If none exists, it reloads MainScene.
	/// </summary>
	private void ReadyReturnScene()
	{
		GameObject objScene1 = GameObject.Find(SelectMusic.Name);
		if(objScene1)
		{
			SelectMusic script = objScene1.GetComponent<SelectMusic>();
			script.ActiveCamera(true);
			return;
		}
		
		GameObject objScene2 = GameObject.Find(RankBox.Name);
		if(objScene2)
		{
			RankBox script = objScene2.GetComponent<RankBox>();
			script.ActiveCamera(true);
			return;
		}
		
		
		if(dve != null)
		{
			dve.ActiveCamera(true);
			
			if(dve.cku)
			{
				if(dve.m_MatchUser.nextLine)
				{
					// The match-board request is resent only when the match list shows the board
					// (csi MATCH_BOARD, as MatchUser tests it); cku is cleared only then.
					if(dve.m_MatchUser.csi == eSORT_TYPE.MATCH_BOARD)
					{
						if(dve.m_Myroom != null)
						{
							dve.m_Myroom.m_bMatchBoxOpened = false;
							dve.m_Myroom.MatchPlayBoarderRequest(0);
						}
						
						dvf.openThemeTalk = false;
						
						dve.cku = false;
					}
				}
			}
			
			// ckf is cleared on every return to dve, whether or not the match-board request was
			// resent.
			dve.ckf = false;
			return;
		}
		
		GameObject objScene5 = GameObject.Find(Messenger.Name);
		if(objScene5)
		{
			Messenger script = objScene5.GetComponent<Messenger>();
			script.ActiveCamera(true);
			return;
		}
		
		// 어떤 씬도 없으면 그냥 리로딩
		ReleaseAsset();
		Application.LoadLevel("MainScene");
		GlobalData.Log("NextScene = MainScene");
	}
	
	#region ProfileBox 애니메이션
	/// <summary>
	/// With bPlay true, it plays the default clip on each panel and picks one of two blog close
	/// clips. With bPlay false, it stops the same animations, including dti whether or not it is
	/// active, and turns off the button fade on dwa.
	/// </summary>
	private void PlayCloseAnimation(bool bPlay)
	{
		if(bPlay)
		{
			dth.GetComponent<Animation>().Play();
			dtw.GetComponent<Animation>().Play();
			dtx.GetComponent<Animation>().Play();
			messageMap.GetComponent<Animation>().Play();
			
			if(dti.active)
			{
				dti.animation.Play("XGUI_MiniAlbum_Right");
			}
			
			// An exact float comparison. A drag-camera scale.y of -100 selects
			// "SST_blog_Close_Top", and any other value selects "SST_Blog_Close".
			if(drx.GetComponent<UIDraggableCamera>().scale.y == -100)
			{
				//블로그 close 에니메이션
				dvf.childFilter.GetComponent<Animation>().Play("SST_blog_Close_Top");
			}
			else
			{
				//블로그 close 에니메이션
				bool bResult5 = dvf.childFilter.GetComponent<Animation>().Play("SST_Blog_Close");	
			}
		}
		else
		{
			//정지 시키자
			dth.GetComponent<Animation>().Stop();
			dtw.GetComponent<Animation>().Stop();
			dtx.GetComponent<Animation>().Stop();
			messageMap.GetComponent<Animation>().Stop();
			
			dvf.childFilter.GetComponent<Animation>().Stop();
			dti.animation.Stop();
			
			//버튼 fade출력 변경
			dwa.GetComponent<UIColorChange>().enabled = false;
			
		}
	}
	#endregion
	
	/// <summary>
	/// Yields once and finishes after 0.2 seconds.
	/// </summary>
	IEnumerator WaitCloseCamera()
	{
		yield return new WaitForSeconds(0.2f);
	}
	
	#region fadeblog
	/// <summary>
    /// 블로그 상단 페이드 off
    /// </summary>
	void BlogTopFadeOff(bool enabled)
	{
		// Fade speed passed to every SetChangeColor call below.
		float fSpeed = 300.0f;
		
		if(enabled == false)
		{
			dsa.active = true;
		}
		
		// Goes through only the direct children of dth, plus the first grandchild of each child
		// that has children. Deeper objects are not faded.
		for(int i = 0; i < dth.transform.GetChildCount(); ++i)
		{
			Transform child = dth.transform.GetChild(i);
			if(child.GetChildCount() > 0)
			{
				UIColorChange childMiniColor = child.GetChild(0).GetComponent<UIColorChange>();
				
				if(childMiniColor != null)
				{
					if(enabled)
					{
						// With enabled true, each color fades toward (0.859, 0.897, 0.879) with
						// alpha 0. With false, it snaps back to opaque white and dsa is shown.
						childMiniColor.SetChangeColor(0.859f,0.897f,0.879f,0.0f,fSpeed);
					}
					else
					{
						childMiniColor.SetColor(new Color(1,1,1,1));
					}
				}
			}
			
			
			UIColorChange colorChange = child.GetComponent<UIColorChange>();
			
			if(colorChange != null)
			{
				if(enabled)
				{
					colorChange.SetChangeColor(0.859f,0.897f,0.879f,0.0f,fSpeed);
				}
				else
				{
					colorChange.SetColor(new Color(1,1,1,1));
				}
			}
		}	
	}
	#endregion
	
	/// <summary>
	/// dvx is reset to 0 whenever Unity sends this focus message.
	/// </summary>
	void OnApplicationFocus()
	{
		dvx = 0;
	}
	
	#region 프로필보드의 tip에 대한 처리
	// 프로필보드의 tip에 대한 처리
	public void BtnProcess_Tip(GameObject obj)
	{
		UISprite spriteRole = dvj.tipBox.tipSprite;
		
		string strObjectName = obj.name;
		
		// Only the NAME_MANDU button is handled. Buttons with any other name do nothing.
		switch(strObjectName)
		{
		case DB_PROFILE.NAME_MANDU:
			{
				//AR, AP포인트에 대해 설명해준다
				dvj.OpenTipBox(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_TIP_MEDAL),PlayTooltip.Tex_Medal, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_TIP_MEDAL_DES1) + "\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_TIP_MEDAL_DES2) + "\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_TIP_MEDAL_DES3),null,null,null);
				spriteRole.spriteName = PlayTooltip.Spr_Footer;

				// Scales the footer sprite to 55% of its inner width and 60% of its inner height.
				// An inner rectangle of 100 by 40 gives a scale of 55 by 24.
				spriteRole.transform.localScale = new Vector3(spriteRole.sprite.inner.width*0.55f,spriteRole.sprite.inner.height*0.6f,1.0f);
				
			}
			break;
		}
	}
	#endregion
	
	#region PopMessage_즐겨찾기
	//즐겨찾기에 대한 동작 구현
	private void RegistFavorite()
	{
		// Whether drs is in constSetSongColorFilesName decides whether the popup offers removal
		// ("AvataDeleteFavorite") or adding ("AvataSetFavorite").
		int nFindIdx = GlobalData.constSetSongColorFilesName.IndexOf(drs);
		if(nFindIdx >= 0)
		{
			dvj.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_CANCLE,captionCollection),GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_HEADER),GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_GUIDE),gameObject,"AvataDeleteFavorite");
		}
		else
		{
			dvj.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_REQUEST,captionCollection),GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_HEADER_2),GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_GUIDE_2),gameObject,"AvataSetFavorite");

			dvj.popup.titleLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD);
			// The add popup gets its own title text and positions for the title and info labels.
			dvj.popup.titleLabel.transform.localPosition = new Vector3(93.0f,61.0f,0.0f);
			dvj.popup.titleLabel.enabled = true;

			dvj.popup.infoLabel.transform.localPosition = new Vector3(2.0f, 2.0f, 0.0f);
		}
		
		dvj.SetPopupBack(ShortTimeMessage.eMSGBACK.MSGBACK_RESTART_TURNOFF);
	}
	
	//팝업의 버튼 동작을 처리
	void BtnProc_RegistFavorite(GameObject obj)
	{
		// Found before the popup closes. It decides whether the request removes (dxa "2") or adds
		// (dxa "1") the favorite.
		int nFindIdx = GlobalData.constSetSongColorFilesName.IndexOf(drs);
		
		//패널 닫기
		dvj.Close_Popup();
		
		// Only a button whose name contains STRING_OK sends a request. Any other button just
		// closes the popup.
		if(obj.name.IndexOf(BtnProcessTable.STRING_OK) >= 0)
		{
			if(nFindIdx >= 0)
			{
				//해지
				dxa = "2";
				dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_CANCLE_FAVORITE_AVATA));
			}
			else
			{
				//등록
				dxa = "1";
				dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_SETTING_FAVORITE_AVATA));
			}
			
			// dxa must be set before this call, because Recv_sendUpdFavoriteState reads it to
			// decide which change to apply locally.
			GlobalData.dataProtocol.ViewStub(drs, dxa, Recv_sendUpdFavoriteState, Error_sendUpdFavoriteState);
		}
	}
	/// <summary>
	/// Sets the favorite icon from whether drs is in the favorites list.
	/// </summary>
	private void SetSpriteFavorite()
	{
		int nFindIdx = GlobalData.constSetSongColorFilesName.IndexOf(drs);
		if(nFindIdx >= 0)
		{
			SetSpriteFavorite(true);
		}
		else
		{
			SetSpriteFavorite(false);
		}
	}
	private void SetSpriteFavorite(bool enabled)
	{
		if(enabled)
		{
			dwz.spriteName = ProfileBtn.Spr_favoriteEnable;	
		}
		else
		{
			dwz.spriteName = ProfileBtn.Spr_favoriteDisable;
		}
	}
	
	/// <summary>
	/// Server reply to the favorite request. The loading text is turned off first. A null reply or
	/// XML that fails to parse ends the method without any message.
	/// </summary>
	private void Recv_sendUpdFavoriteState(String xmlData)
	{	
		dwc.Net_LoadingOFF();
		
		if(xmlData == null)
		{
			return;
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		
		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch(XmlException xmlEx)
		{
			return;
		}
		
		XmlNode root = xmlDoc.FirstChild;		
		XmlNode stateNode = root.SelectSingleNode("state");
		string strState = stateNode.InnerText;
		
		XmlNode codeNode = root.SelectSingleNode("code");
		string strCode = codeNode.InnerText;
		int.Parse(strState);
		int nCode = int.Parse(strCode);
		
		// A code of 0 means success, and only then is the local list changed and saved. Any other
		// code shows the server's message node, or the default failure text when there is none.
		if(nCode == 0)
		{
			if(dxa == "1")//추가
			{
				dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_SUCESS),1.5f);
				GlobalData.constSetSongColorFilesName.Add(drs);
				GlobalData.SaveSongColorList();
				SetSpriteFavorite(true);
			}
			else//삭제
			{
				int nFindIdx = GlobalData.constSetSongColorFilesName.IndexOf(drs);
				GlobalData.constSetSongColorFilesName.RemoveAt(nFindIdx);
				GlobalData.SaveSongColorList();
				dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_CANCLE_SUCESS),1.5f);
				SetSpriteFavorite(false);
			}
			
			dvj.SetMessageBack(ShortTimeMessage.eMSGBACK.MSGBACK_RESTART_TURNON);
			
			// Drops the GET_AVATA_INFO code and clears the refresh flags on dvh and dve, so those
			// screens reload favorite data.
			MessageNetworkManager.DelCode(MessageNetWork.GET_AVATA_INFO);
			
			if(dvh != null)
			{
				dvh.favoriteRefreshed = false;
			}
			
			if(dve != null)
			{
				dve.clz = false;
			}
		}
		else
		{
			XmlNode messageNode = root.SelectSingleNode("message");
			if(messageNode != null)
			{
				dvj.SetMessage(messageNode.InnerText,1.5f);
			}
			else
			{
				dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_FAIL_FAVORITE_AVATA),1.5f);
			}
			
			dvj.SetMessageBack(ShortTimeMessage.eMSGBACK.MSGBACK_RESTART_TURNON);
		}
	}
	
	/// <summary>
	/// Called on a network failure. Nothing in the local list changes.
	/// </summary>
	private void Error_sendUpdFavoriteState()
	{	
		dwc.Net_LoadingOFF();
		dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_FAIL_FAVORITE_AVATA),1.5f);
	}
	#endregion
	
	#region 미니앨범 사진보기
	//미니앨범 사진보기
	private void ShowMiniAlbumPhoto()
	{
		// dxb is set by ShowMiniAlbumPhoto(int) before it calls this method.
		string imagepath = dtr[dxb];
		bool btnSound = NxSoundMgr.CreateObject().Play(SndPath.GUI + "se_OK_button");
		
		//글자만 안보이는 방식
		SetAlbumMode(BLOG_STATUS.ONLINE_CAM);
		
		// A null material means the photo is not available yet. For other users' profiles, that
		// triggers a throttled request.
		Material uiTexture = dug.SetFilePortrait(idHandle, GlobalData.dataProtocol.ToggleDialog(drs, imagepath));
		
		if(uiTexture == null)
		{
			if(drs != GlobalData.myAccountInfo.idPosition)
			{
				DateTime dtTime;
				if(GlobalData.makeQueueDateTimeTable.TryGetValue(imagepath,out dtTime))
				{
					// Requests are throttled per image path. An entry from 12:00 checked at 12:05
					// gives 5 minutes, so the method returns and skips the voice step below. At
					// 12:12 the entry is 12 minutes old, so it is removed and a new request is
					// sent.
					if((GlobalData.GetServerTime() - dtTime).TotalMinutes < 10.0)
					{
						//10분이 지나지 않았으면 명단을 업데이트 하지 않는다
						return;
					}
					else
					{
						GlobalData.makeQueueDateTimeTable.Remove(imagepath);
					}
				}
				// 카메라 갱신 대기시간이 30개 넘어가면 수거한다
				if(GlobalData.makeQueueDateTimeTable.Count > 30)
				{
					GlobalData.makeQueueDateTimeTable.Clear();
				}
				
				// 카메라 갱신 대기시간에 올려놓느다
				GlobalData.makeQueueDateTimeTable.Add(imagepath, GlobalData.GetServerTime());
				
				GlobalData.dataProtocol.FindPartition(drs,dxb, Recv_sendUpdPortrait, Error_sendsendUpdPortrait);
			}
		}
		
		//자신이 착용한 카메라는 예외 처리
		if(drs != GlobalData.myAccountInfo.idPosition)
		{
			// A hall voice plays only on another user's profile, when nextQuery matches the voice
			// string for ajw and that voice's master is not drs.
			if(nextQuery == GeneralItemTable.GetVoiceGenString(GlobalData.ajw))
			{
				if(GeneralItemTable.GetVoiceMaster(GlobalData.ajw) != drs)
				{
					bool isSoundPlayed = GlobalMusicManager.Instance.OpenVoiceRndom(eVOICE.eVOICE_HALL, 0, 0.5f);
				}
			}
		}
	}
	
	private void Recv_sendUpdPortrait(String xmlData)
	{	
	}
	
	private void Error_sendsendUpdPortrait()
	{
	}
	
	#endregion
 
 
	#region 미니앨범 비용지불처리
	/// <summary>
	/// Entry point for tapping a photo. Indices of dts or above are ignored. The photo is free when
	/// alg is 0, when isZzakUser(drs) is not ZZAK_STATUS.idPosition, or on one's own profile.
	/// Otherwise a still-valid paid entry in baseConectDateTimeTable is needed, or the payment
	/// popup opens.
	/// </summary>
	private void ShowMiniAlbumPhoto(int photoNum)
	{
		if(dts <= photoNum) {return;}
		
		dxb = photoNum;
		
		//무료로 볼수 있는 유저인지를 검사
		if(GlobalData.alg == 0 || isZzakUser(drs) != ZZAK_STATUS.idPosition || drs == GlobalData.myAccountInfo.idPosition)
		{
			//일단은 비용을 지불 없이 사진을 본다
			ShowMiniAlbumPhoto();
			return;
		}

		DateTime dtTime;
		// Entries hold expiry times, not purchase times. With alg 30 and a payment at 10:00, the
		// expiry is 10:30. At 10:20 the span is -10 minutes, so the photo is free. At 10:31 the
		// span is +1, so the entry is purged and payment is asked again.
		if(GlobalData.baseConectDateTimeTable.TryGetValue(drs,out dtTime))
		{
			DateTime dtCurrentTime = GlobalData.GetServerTime();
			TimeSpan timeSpan = dtCurrentTime - dtTime;
			
			if(timeSpan.TotalMinutes < 0.0)
			{
				ShowMiniAlbumPhoto();
				return;
			}
			
			// 비용지불 유지대기시간에서 유효기간이 지난 유저를 삭제 처리
			List<string> arrUid = new List<string>();
			foreach(KeyValuePair<string, DateTime> val in GlobalData.baseConectDateTimeTable)
			{
				timeSpan = dtCurrentTime - val.Value;
				
				if(timeSpan.TotalMinutes >= 0.0)
				{
					arrUid.Add(val.Key);
				}
			}
			
			foreach(string key in arrUid)
			{
				GlobalData.baseConectDateTimeTable.Remove(key);
			}
			
		}
		
		//만두1개 삽니까?
		OpenMiniAlbumPay();
	}
	
	/// <summary>
	/// The payment popup is built once and cached in pathID. Its texts, the cost alf, duration alg
	/// and cancelHandle, are set only when it is first built, so later openings show the values
	/// from that time.
	/// </summary>
	private void OpenMiniAlbumPay()
	{
		dvj.InActivePopupBox();
		dvj.ActiveCam(true);
		
		if(pathID == null)
		{
			UILabel label;
			pathID = dvj.Add_ShortTimePrefab("MiniAlbum_Pay",gameObject, "Prefab_MiniAlbum_Pay", out label);
			label = FindChildObject(pathID.transform,"Label_OK_Title").GetComponent<UILabel>();
			
			label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_VIEWCAMERA,GlobalData.alf);
			
			label = FindChildObject(pathID.transform,"Label_OK_SubTitle").GetComponent<UILabel>();

			// The longer stock text, which includes cancelHandle, is used only when cancelHandle
			// is positive.
			if(GlobalData.cancelHandle > 0)
			{
				label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_STOCKINFO,GlobalData.alg,GlobalData.cancelHandle);
			}
			else
			{
				label.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_STOCKINFO_2,GlobalData.alg);
			}
		}
		
		pathID.SetActiveRecursively(true);
		pathID.GetComponent<Animation>().Play();
		dwf.Play(SndPath.GUI + "eff_0_open");
	}

	void BtnProc_MiniAlbumPayPopup(GameObject obj)
	{
		dvj.Close_Popup();
		
		if(obj.name.IndexOf(BtnProcessTable.STRING_OK) >= 0)
		{
			// The request is sent only if the balance in PHM.lastWindow covers the cost alf.
			// Otherwise the "buy more" popup opens instead.
			if(GlobalData.PHM.lastWindow >= GlobalData.alf)
			{
				dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_VIEW_CAMERA));
				
				// Sends the blog-camera cost type, the amount alf, the first character of BO_GI_0
				// and the profile key drs.
				GlobalData.dataProtocol.AttachSolution((int)eCOST_TYPE.eCOST_TYPE_BLOG_CAMERA,GlobalData.alf,
				                             CategoryConstString.BO_GI_0.Substring(0,1),
				           	                 drs, Recv_sendUseInventory_AlbumPay, Error_sendUseInventory_AlbumPay);
			}
			else
			{
				OpenPopupLessStar();
			}
		}
	}
	
	/// <summary>
	/// Payment reply. A null reply only logs "3". Unparseable XML goes to NetworkError. Success
	/// needs both state and code to be 0.
	/// </summary>
	private void  Recv_sendUseInventory_AlbumPay(String xmlData)
	{	
		dwc.Net_LoadingOFF();
		
		if(xmlData == null)
		{
			GlobalData.Log("3");
			
			return;
		}

		XmlDocument xmlDoc = new XmlDocument();
		
		try
		{
			xmlDoc.LoadXml(xmlData);
		}
		catch(XmlException xmlEx)
		{
			NetworkError(null);
			return;
		}
		
		XmlNode root = xmlDoc.FirstChild;		
		XmlNode stateNode = root.SelectSingleNode("state");
		string strState = stateNode.InnerText;
		GlobalData.Log("state=="+stateNode.InnerText);
		
		XmlNode codeNode = root.SelectSingleNode("code");
		string strCode = codeNode.InnerText;
		GlobalData.Log("code=="+strCode);
		
		int nState = int.Parse(strState);
		int nCode = int.Parse(strCode);
		
		if((nState == 0)&&(nCode == 0))
		{
			//사진 보기 허락
			ShowMiniAlbumPhoto();
			
			//강제보기에서 풀 스톡 소비
			GlobalData.PHM.lastWindow -= GlobalData.alf;
			
			//강제 비용지불 대기
			GlobalData.baseConectDateTimeTable.Add(drs,GlobalData.GetServerTime().AddMinutes(GlobalData.alg));
		}
		else
		{
			dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_FAIL_VIEW_CAMERA),1.5f);
		}
		
		//최신화
		GlobalData.PHM.ApplyMoneyNode(root);
	}
	
	public void Error_sendUseInventory_AlbumPay()
	{
		dwc.Net_LoadingOFF();
		dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_NET_FAIL_VIEW_CAMERA),1.5f);
	}
	
	//스로를 구입하라는 팝업
	private void OpenPopupLessStar()
	{
		dvj.InActivePopupBox();
		dvj.ActiveCam(true);
		
		// Built once and cached in captionPosition, then reactivated and animated on each call.
		if(captionPosition == null)
		{
			UILabel label;
			captionPosition = dvj.Add_ShortTimePrefab("MiniAlbum_Err_Pay",gameObject, "Prefab_Error_Pay", out label);
		}
		
		captionPosition.SetActiveRecursively(true);
		
		captionPosition.GetComponent<Animation>().Play();
		NxSoundMgr.CreateObject().Play(SndPath.GUI + "eff_0_open");
	}
	
	void BtnProc_StarShop(GameObject obj)
	{
		dvj.Close_Popup();
		
		if(obj.name.IndexOf(BtnProcessTable.STRING_OK) >= 0)
		{
			if(dve != null)
			{
				// Inside dve, the profile closes toward song selection and dve opens the heart
				// shop. Outside it, the player goes to My Room with RE_MYROOM_CENTER.
				QuitProfile(enumQuit.QUIT_SELECTMUSIC);
				dve.OpenHeartShop(obj);
			}
			else
			{
				BackToMyroom_Loading((int)GlobalData.eEndGame.RE_MYROOM_CENTER);
			}
		}
	}
	
	#endregion
	
	#region 특별 아이템 상점을 만나다---------------------------

	private void BackToMyroom_Loading(int gOpenMenu)
	{
		// The menu to open is stored in GlobalData.aid before the scene change.
		GlobalData.aid = gOpenMenu;
		
		GameObject backToMyroom = GameObject.Find("LoadingUI");
		
		if(backToMyroom != null)
		{
			duh = backToMyroom.GetComponent<LoadingUI>();
			// Waits for the loading transition when a LoadingUI exists. Otherwise it switches
			// scenes at once.
			duh.ActiveLoadingFunc(0.5f, 0.5f, BackToMyroom);
		}
		else
		{
			BackToMyroom();
		}
		
	}
	
	public void BtnProc_HeartShop(GameObject obj)
	{
		dvj.Close_Popup();
		
		// Unlike the other handlers, this one tests for an exact cancel name. Every other button
		// name goes on to the shop.
		if(obj.name == BtnProcessTable.STRING_CANCEL)
		{
			return;
		}
		
		if(dve != null)
		{
			QuitProfile(enumQuit.QUIT_SELECTMUSIC);
			dve.OpenHeartShop(obj);
		}
		else
		{
			BackToMyroom_Loading((int)GlobalData.eEndGame.RE_MYROOM_CENTER);
		}
	}
	
	//다른씬을 해제
	private void ReleaseOtherScene()
	{
		if(dve != null)
		{
			dve.ReleaseAsset();
			GlobalData.UnloadThumNailAsset();
		}
		
		GameObject objScene18 = GameObject.Find(Messenger.Name);
		if(objScene18 != null)
		{
			Messenger script = objScene18.GetComponent<Messenger>();
			script.ReleaseAssets();
		}
		
		GameObject rank = GameObject.Find(RankBox.Name);
		if(rank != null)
		{
			RankBox script = rank.GetComponent<RankBox>();
			script.ReleaseAsset();
		}
		
		GameObject avata = GameObject.Find(AvataManager.Name);
		if(avata != null)
		{
			AvataManager script = avata.GetComponent<AvataManager>();
			script.ReleaseAsset();
		}
		
		// Finds the object named by ShowForm's result and, if one exists, releases the ProfileBox
		// on it.
		GameObject profile = GameObject.Find(j.PaneLoader.ShowForm(40672));
		if(profile != null)
		{
			ProfileBox script = profile.GetComponent<ProfileBox>();
			script.ReleaseAsset();
		}
	}
	
	private void BackToMyroom()
	{
		// Releases this screen's own assets first, then the other scenes', and then replaces
		// everything with MyRoom.
		ReleaseAsset();
		ReleaseOtherScene();
		
		if(duh != null)
		{
			duh.ActiveLoading(true);
			
		}
		
		Application.LoadLevel("MyRoom");
		GlobalData.Log("NextScene = MyRoom");
	}
	
	
	/// <summary>
	/// Loads SelectMusic on top of the current scene and turns off this screen's camera, so the
	/// profile stays loaded underneath.
	/// </summary>
	private void OpenSelectMusic()
	{
		Avata3D_Close();
		Application.LoadLevelAdditive("SelectMusic");
		GlobalData.Log("LoadMode = Additive, NextScene = SelectMusicLoadScene");
		
		ActiveCamera(false);
	}
	
	#endregion
	
	#region 친구에 대한 팝업
	
	private void AddFriendPopup()
	{
		// The friend count must be below the limit from GetMaxPoint before any other check runs; otherwise
		// the fourth failure message is shown.
		if(GlobalData.friendList.Count < GlobalData.GetMaxPoint())
		{
			// Guide accounts cannot be added and get failure message 1.
			if(GlobalData.IsGuideID(drs))
			{
				dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_FAIL_1),1.5f);	
				return;
			}
			else
			{
				if(GlobalData.HasPrefix(captionCollection))
				{
					// Applies only when HasPrefix(captionCollection) holds. With aki at 0 and
					// gqo() returning 0, 0 >= 0 is true, so message 3 is shown. With a positive
					// aki the limit message is 2.
					if((GlobalData.gqo()) >= GlobalData.aki)
					{
						if(GlobalData.aki == 0)
						{
							dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_FAIL_3));	
						}
						else
						{
							dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_FAIL_2));	
						}
						
						return;
					}
				}
			}
			
			// Confirmation popup prefixed "FRIEND_ADD_", answered through "Popup_AddFriend", with
			// a timed yes/no background.
			dvj.OpenShortTimePopup("FRIEND_ADD_" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD,captionCollection),GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_HEADER),GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_GUIDE),gameObject,"Popup_AddFriend");
			
			dvj.SetPopupBack(ShortTimeMessage.eMSGBACK.MSGBACK_TIMELEFT_YN);
			
			// Places drs's portrait at 0.5 and 0.77 of the popup root, then resizes the icon and
			// moves the info label to fit it.
			dvj.ActivePortrait(dvj.popup.root.transform,0.5f,0.77f,drs,DB_PROFILE.NAME_AVATA+queryCache);
			dvj.popup.iconSprite.transform.localScale = new Vector3(30,30,0);//카메라가 속한 화분의 스프라이트 크기
			dvj.popup.infoLabel.transform.localPosition = new Vector3(-15,7,0);//카메라 스톡이미지 위치
			dvj.ShowBlackMask();
		}
		else
		{
			dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_ROOK_ADD_FAIL_4));	
		}
	}
	#endregion
}
