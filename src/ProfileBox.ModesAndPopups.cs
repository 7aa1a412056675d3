/*
 * Switches the profile screen to another member and sets its display modes and popups. SetProfile
 * is the entry point. It resets labels, flags, portraits and popups, and stores the new uid in
 * drs. It then gets the member's data in one of two ways: sendReqUserDataCache replays a cached
 * reply from dwh or loads the own account, while SendReqUserData sends a server request. Both lead
 * to Recv_sendReqUserData. SetProfile next picks a board type and community mode, then calls
 * SetProfileMode, SurfingZzakMode and SetAlbumMode. SetAlbumMode ends in SetTitleTop, which reads
 * dtu and isAlbumView as those calls left them. Nearly every flag, index, coordinate and text id
 * is read through j.SelectionStream or j.PaneLoader rather than written as a literal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

public partial class ProfileBox : MonoBehaviour 
{
	/// <summary>
	/// Builds the title label from a board or album text id, an optional caption override, and
	/// either the member's name or the profile text. The label is scaled, then fitted with
	/// GlobalData.FitLabelWidth.
	/// </summary>
	public void SetTitleTop( bool enabled )
	{
		// hideTitle overrides the argument, so a true argument still clears the title when
		// hideTitle is set.
		if (enabled == false || hideTitle)
		{
			titleLabel.text = "";
			// The early-return path sets home and owner button state here, because the code below
			// is skipped.
			homeButton.enabled = (j.SelectionStream.ShowForm(87992) != 0) ? true : false;
			ownerButton.enabled = (j.SelectionStream.ShowForm(87996) != 0) ? true : false;

			return;
		}

		string strTitle;
		
		// The text id comes from dvf.boardType. Any board type not listed, as well as idPosition,
		// falls to the default id. Album view ignores the board and uses a single id.
		if(isAlbumView == false)
		{
			switch (dvf.boardType)
			{
			case ProfileBoard.eBLOG_BOARD.nameEnabled:
				strTitle = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88000));
				break;
			case ProfileBoard.eBLOG_BOARD.dataCount:
				strTitle = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88004));
				break;
			case ProfileBoard.eBLOG_BOARD.nextQuery:
				strTitle = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88008));
				break;
			case ProfileBoard.eBLOG_BOARD.idPosition:
			default:
				strTitle = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88012));
				break;
			}
		}
		else
		{
			strTitle = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88016));
		}

		if(captionShown == false)
		{
			// When captionShown is false and dtu equals either of two values from the stream, this
			// title replaces the one chosen from the board above.
			if( (int)dtu == j.SelectionStream.ShowForm(88020) || (int)dtu == j.SelectionStream.ShowForm(88024) )
			{
				strTitle = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88028));
			}
		}

		// strText feeds only the second format below, the one used when useProfileName is false.
		string strText = GetProfileText_NodeArea( rootHandler );

		string t;
		if(useProfileName)
		{
			string w = profileInfo.nameEnabled;
			// A null or empty profile name falls back to captionCollection. For example,
			// nameEnabled "" makes w equal captionCollection, which is then wrapped between two
			// j.PaneLoader strings.
			if(w == null || w.Length == 0)
			{
				w = captionCollection;
			}

			t = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88032)
							, j.PaneLoader.ShowForm(132499)
							, j.PaneLoader.ShowForm(132518) + w + j.PaneLoader.ShowForm(4899)
							, strTitle );
		}
		else
		{
			t = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88036)
										,strText
										,captionCollection
										,strTitle );
		}

		// The scale is set before FitLabelWidth receives the text and label, so the fit runs on
		// the label at this scale.
		titleLabel.transform.localScale =	new Vector3(j.SelectionStream.ShowFloat(88040)
															, j.SelectionStream.ShowFloat(88044)
															, j.SelectionStream.ShowFloat(88048) );
		GlobalData.FitLabelWidth(j.SelectionStream.ShowForm(88052)
							,t
							,titleLabel );

		homeButton.enabled = (j.SelectionStream.ShowForm(88056) != 0) ? true : false;

		// The owner button is changed only on the own profile, where drs equals the account id.
		// For other members it keeps whatever state it had before.
		if(drs == GlobalData.myAccountInfo.idPosition)
			ownerButton.enabled = (j.SelectionStream.ShowForm(88060) != 0) ? true : false;
	}

	/// <summary>
	/// Overload that takes its board type from the stream.
	/// </summary>
	void SetProfileMode( bool profileMode )
	{
		// profile mode
		SetProfileMode(profileMode, (ProfileBoard.eBLOG_BOARD)j.SelectionStream.ShowForm(88064));
	}

	/// <summary>
	/// Switches between board mode (profileMode false) and profile mode. Board mode points the
	/// draggable camera at rootLock, sets dvf's board, lowers and hides the avatar, and lets
	/// parentColor's UIDragCamera drive the camera. Profile mode bounds the camera to messageMap,
	/// raises and starts or shows the avatar, detaches the drag camera and refreshes the title.
	/// </summary>
	void SetProfileMode( bool profileMode, ProfileBoard.eBLOG_BOARD boardType )
	{
		SpringPosition springPos = drx.GetComponent<SpringPosition>();
		// SpringPosition is optional and null-checked. UIDraggableCamera is not, so drx must carry
		// one or the access below throws a NullReferenceException.
		if (springPos != null)
		{
			springPos.enabled = (j.SelectionStream.ShowForm(88068) != 0) ? true : false;
			springPos.target = new Vector3(j.SelectionStream.ShowFloat(88072), j.SelectionStream.ShowFloat(88076), j.SelectionStream.ShowFloat(88080));
		}

		UIDraggableCamera camera = drx.GetComponent<UIDraggableCamera>();

		camera.enabled = (j.SelectionStream.ShowForm(88084) != 0) ? true : false;
		drx.camera.enabled = (j.SelectionStream.ShowForm(88088) != 0) ? true : false;

		if (profileMode == false)
		{
			// Board mode stops the spring at boardSpringTarget, while profile mode stops it at
			// Vector3.zero.
			drx.GetComponent<UISpringKiller>().KillSpring( boardSpringTarget );

			camera.rootForBounds	= rootLock.transform;

			SetButtonPosition(j.SelectionStream.ShowForm(88092) != 0 ? true : false);
			isAlbumView = (j.SelectionStream.ShowForm(88096) != 0) ? true : false;
			dvf.SetBoard( boardType );

			Vector3 pos = avatarRoot.transform.localPosition;
			// AvataDown plays only when the avatar's local y is below a stream threshold.
			// SetProfile sets that position just before calling this method.
			if( pos.y < j.SelectionStream.ShowFloat(88100))
			{
				avatarRoot.animation.Play("AvataDown");
			}

			Avata3D_Hide();

			// Board mode hands this camera to parentColor's UIDragCamera, so dragging that object
			// moves the board view. Profile mode clears it to null.
			parentColor.GetComponent<UIDragCamera>().draggableCamera = camera;
		}
		else
		{
			drx.GetComponent<UISpringKiller>().KillSpring( Vector3.zero );

			camera.rootForBounds	= messageMap.transform;
			// camera.scale.y is assigned twice in this branch. The second value is the one that
			// remains when the method returns.
			camera.scale.y	= j.SelectionStream.ShowFloat(88104);

			SetButtonPosition(j.SelectionStream.ShowForm(88108) != 0 ? true : false );
			isAlbumView = (j.SelectionStream.ShowForm(88112) != 0) ? true : false;

			camera.scale.y		= j.SelectionStream.ShowFloat(88116);

			// AvataUp plays only when the avatar's local y is above a stream threshold.
			if( avatarRoot.transform.localPosition.y > j.SelectionStream.ShowFloat(88120))
			{
				avatarRoot.animation.Play("AvataUp");
			}

			// avatarLoaded decides between Avata3D_Begin and Avata3D_Show. SetProfile resets
			// avatarLoaded from the stream before it calls this method.
			if (avatarLoaded == false)
			{
				Avata3D_Begin();
			}
			else
			{
				Avata3D_Show();
			}

			parentColor.GetComponent<UIDragCamera>().draggableCamera = null;

			parentPropStore.SetActiveRecursively(j.SelectionStream.ShowForm(88124) != 0 ? true : false );
			drx.camera.enabled = (j.SelectionStream.ShowForm(88128) != 0) ? true : false;

			SetTitleTop(j.SelectionStream.ShowForm(88132) != 0 ? true : false );
		}
	}

	/// <summary>
	/// Loads a new member into the box. The order matters: stop the old coroutine, clear the old
	/// member's state, set drs, start the data request, decide board and community mode, apply the
	/// modes, then record szUid in duf. When isBusy is set, nothing is changed and a stream value
	/// is returned.
	/// </summary>
	public bool SetProfile(string szUid)
	{
		if (isBusy)
		{
			return j.SelectionStream.ShowForm(88136) != 0;
		}

		// Stops the coroutine held in dwl, so work for the previous member does not run on after
		// the state below is reset.
		StopCoroutine( dwl );

		PlayCloseAnimation(j.SelectionStream.ShowForm(88140) != 0 ? true : false );

		closeRequested = (j.SelectionStream.ShowForm(88144) != 0) ? true : false;

		if(dve != null)
		{
			if (dve.returnToBrowser == true)
			{
				dvf.browserCameraMode = (j.SelectionStream.ShowForm(88148) != 0) ? true : false;
				dve.returnToBrowser = (j.SelectionStream.ShowForm(88152) != 0) ? true : false;
			}
			else
			{
				dvf.browserCameraMode = (j.SelectionStream.ShowForm(88156) != 0) ? true : false;
			}
		}

		closeAnimation.Play("Base");


		// dui becomes a future time in seconds. For example, Time.time 12.0 plus an offset of 0.5
		// gives 12.5.
		dui = Time.time + j.SelectionStream.ShowFloat(88160);



		fadeValue = j.SelectionStream.ShowFloat(88164);

		surfingButton.enabled = (j.SelectionStream.ShowForm(88168) != 0) ? true : false;
		surfingButton.color = Color.white;
		surfingButton.spriteName = surfingButtonSprite;


		surfingIcon.enabled = (j.SelectionStream.ShowForm(88172) != 0) ? true : false;

		variableDisposed = "";
		captionCollection = "";

		GlobalData.profileState = j.SelectionStream.ShowForm(88176);

		selectedItem = null;
		sessionHandle = null;
		nextLine = null;

		useProfileName = (j.SelectionStream.ShowForm(88180) != 0) ? true : false;

		// Clears the old member's info, theme and labels before drs changes.
		profileInfo = new UserAccountData();
		themeInfo.mainTexture = null;

		ClearProfileLabelText();

		drs = szUid;

		hideTitle = (j.SelectionStream.ShowForm(88184) != 0) ? true : false;
		profileLoaded = (j.SelectionStream.ShowForm(88188) != 0) ? true : false;
		portraitRequested = (j.SelectionStream.ShowForm(88192) != 0) ? true : false;
		albumLoaded = (j.SelectionStream.ShowForm(88196) != 0) ? true : false;
		wishLoaded = (j.SelectionStream.ShowForm(88200) != 0) ? true : false;

		SetLabel_LevelSex("");


		levelSexIcon.enabled = (j.SelectionStream.ShowForm(88204) != 0) ? true : false;

		if (showNewBadge)
			newBadge.enabled = (j.SelectionStream.ShowForm(88208) != 0) ? true : false;

		// The start, end and step of this loop all come from the stream. The end must not exceed
		// the lengths of dvb, dvc and dvd, or indexing throws.
		for (int i = j.SelectionStream.ShowForm(88212); i < j.SelectionStream.ShowForm(88232); i += j.SelectionStream.ShowForm(88228))
		{
			dug.SetPortrait_Shadow(dvb[i].gameObject);

			(dvc[i]).color = Color.white;

			dvb[i].enabled = (j.SelectionStream.ShowForm(88216) != 0) ? true : false;
			dvc[i].enabled = (j.SelectionStream.ShowForm(88220) != 0) ? true : false;
			dvd[i] = j.SelectionStream.ShowFloat(88224);
		}

		// The main portrait is requested for szUid, the new member, since drs was already set to
		// it above.
		dug.SetPortrait(szUid, portraitRenderer.gameObject, "");

		ActiveCamera(j.SelectionStream.ShowForm(88236) != 0 ? true : false);


		bool enabled;
		// The heart button takes one flag when offline or on the own profile, and another for
		// other members online. Its BoxCollider is toggled with it, so input follows visibility.
		if (GlobalData.isOnline == false || drs == GlobalData.myAccountInfo.idPosition)
		{
			enabled = (j.SelectionStream.ShowForm(88240) != 0) ? true : false;
		}
		else
		{
			enabled = (j.SelectionStream.ShowForm(88244) != 0) ? true : false;
		}

		heartButton.enabled = enabled;
		heartButton.GetComponent<BoxCollider>().enabled = enabled;

		keywordsInitialized = null;

		showWishItems = (j.SelectionStream.ShowForm(88248) != 0) ? true : false;


		userDataLoaded = (j.SelectionStream.ShowForm(88252) != 0) ? true : false;

		// The cache check comes first, so an own-account uid that has a dwh entry replays the
		// cache. Both cache paths run through a coroutine that waits one frame.
		if (dwh.ContainsKey(szUid) == true)				// cache exist?
		{
			StartCoroutine(sendReqUserDataCache(szUid));
		}

		else if (szUid == GlobalData.myAccountInfo.idPosition)		// it's me?
		{
			StartCoroutine(sendReqUserDataCache(szUid));
		}

		else												// no cache
		{
			// The cache is cleared in full, not entry by entry, once its count exceeds a stream
			// limit. This happens just before a new uncached request.
			if (dwh.Count > j.SelectionStream.ShowForm(88256))
			{
				dwh.Clear();
			}

			// idPosition here is this box's own field, not GlobalData.myAccountInfo.idPosition.
			idPosition = j.SelectionStream.ShowForm(88260);
			SendReqUserData(szUid);
		}

		Enable_BtnHeart(j.SelectionStream.ShowForm(88264) != 0 ? true : false);
		SetTopBarLayout();

		// These defaults can be replaced below, first by dve.pendingCategory and then by
		// pendingCommunityId.
		bool isCommunity = (j.SelectionStream.ShowForm(88268) != 0) ? true : false;
		avatarLoaded = (j.SelectionStream.ShowForm(88272) != 0) ? true : false;
		dvf.categoryId = j.SelectionStream.ShowForm(88276);
		dvf.pageIndex = j.SelectionStream.ShowForm(88280);
		dvf.openThemeTalk = (j.SelectionStream.ShowForm(88284) != 0) ? true : false;

		ProfileBoard.eBLOG_BOARD boardType = (ProfileBoard.eBLOG_BOARD)j.SelectionStream.ShowForm(88288);
		// A pending category from dve overrides the default board. It is reset after
		// use so it applies to one SetProfile call only.
		if (dve != null)
		{
			// A pendingCategory at or above a stream threshold is used as a category id. A
			// pendingCategory equal to another stream value opens theme talk, using the code from
			// dve.m_MatchUser.
			if (dve.pendingCategory >= j.SelectionStream.ShowForm(88292))
			{
				isCommunity = (j.SelectionStream.ShowForm(88296) != 0) ? true : false;

				dvf.categoryId = dve.pendingCategory;
				dvf.pageIndex = j.SelectionStream.ShowForm(88300);
				dve.pendingCategory = j.SelectionStream.ShowForm(88304);

				boardType = (ProfileBoard.eBLOG_BOARD)j.SelectionStream.ShowForm(88308);
			}
			else if (dve.pendingCategory == j.SelectionStream.ShowForm(88312))
			{
				isCommunity = (j.SelectionStream.ShowForm(88316) != 0) ? true : false;

				dvf.openThemeTalk = (j.SelectionStream.ShowForm(88320) != 0) ? true : false;
				dvf.themeTalkCode = dve.m_MatchUser.GetThemeTalkCode();

				dve.pendingCategory = j.SelectionStream.ShowForm(88324);
			}
		}

		// pendingCommunityId is used only when isCommunity is still true at this point, and is
		// then reset. If isCommunity is false, the id stays pending for a later call.
		if( pendingCommunityId != 0)
		{
			if(isCommunity == true)
			{
				isCommunity = (j.SelectionStream.ShowForm(88328) != 0) ? true : false;

				// An id below a stream threshold selects a fixed category from the stream.
				// Otherwise pendingCommunityId itself becomes dvf.categoryId.
				if(pendingCommunityId < j.SelectionStream.ShowForm(88332))
				{
					boardType = (ProfileBoard.eBLOG_BOARD)j.SelectionStream.ShowForm(88336);
					dvf.categoryId = j.SelectionStream.ShowForm(88340);
				}
				else
				{
					boardType = (ProfileBoard.eBLOG_BOARD)j.SelectionStream.ShowForm(88344);
					dvf.categoryId = pendingCommunityId;
				}

				dvf.pageIndex = j.SelectionStream.ShowForm(88348);
				pendingCommunityId = j.SelectionStream.ShowForm(88352);
			}
		}

		// The avatar position is set before SetProfileMode because that method reads avatarRoot's
		// local y to decide whether AvataUp or AvataDown plays.
		if (isCommunity == false)
		{
			avatarRoot.transform.localPosition		= new Vector3(j.SelectionStream.ShowFloat(88356), j.SelectionStream.ShowFloat(88360), j.SelectionStream.ShowFloat(88364));
		}
		else
		{
			avatarRoot.transform.localPosition		= new Vector3(j.SelectionStream.ShowFloat(88368), j.SelectionStream.ShowFloat(88372), j.SelectionStream.ShowFloat(88376));
		}

		SetProfileMode( isCommunity, boardType );

		presentBox.SetActiveRecursively(j.SelectionStream.ShowForm(88380) != 0 ? true : false );		// present box
		HidePartBalloon();

		if (zzakTipButton.active)
		{
			SetBtnTipBox(zzakTipButton.transform, j.SelectionStream.ShowFloat(88384));
		}

		// The stream flag decides whether SurfingZzakMode enters the Surfing scene or leaves it.
		bool isSurfingMode = SurfingZzakMode(j.SelectionStream.ShowForm(88388) != 0 ? true : false );

		HidePresentClothBox();
		// SetAlbumMode first hides the popup recorded in dsm. Avata3D_Hide runs after it,
		// including after the ONLINE_CAM branch, which calls Avata3D_Show.
		SetAlbumMode((BLOG_STATUS)j.SelectionStream.ShowForm(88392));
		Avata3D_Hide();

		profilePanel.transform.localPosition		= new Vector3(j.SelectionStream.ShowFloat(88396), j.SelectionStream.ShowFloat(88400), j.SelectionStream.ShowFloat(88404));

		// The three layoutValues indices and their values all come from the stream.
		layoutValues[j.SelectionStream.ShowForm(88408)] = j.SelectionStream.ShowForm(88412);
		layoutValues[j.SelectionStream.ShowForm(88416)] = j.SelectionStream.ShowForm(88420);
		layoutValues[j.SelectionStream.ShowForm(88424)] = j.SelectionStream.ShowForm(88428);

		isZzakUser(szUid);
		ClosePopupWindow();


		// szUid is appended only when duf is empty, or when duf holds more entries than a stream
		// threshold and the entry at Count minus a stream offset differs from szUid. Otherwise
		// nothing is added.
		if( duf.Count == 0 || ( duf.Count > j.SelectionStream.ShowForm(88432) && duf[duf.Count - j.SelectionStream.ShowForm(88436)] != szUid ) )
			duf.Add( szUid );

		dvf.InitBlogPanelPos();

		childLine.SetActiveRecursively(j.SelectionStream.ShowForm(88440) != 0 ? true : false );
		wallpaperObject.SetActiveRecursively(j.SelectionStream.ShowForm(88444) != 0 ? true : false );
		previousData.SetActiveRecursively(j.SelectionStream.ShowForm(88448) != 0 ? true : false );
		return j.SelectionStream.ShowForm(88452) != 0 ? true : false;
	}



	/// <summary>
	/// Cache path. One frame later it replays the cached reply (dwh) or loads the own account; a
	/// uid with neither is only logged.
	/// </summary>
	public IEnumerator sendReqUserDataCache ( string uid )
	{
		// StartCoroutine runs the body immediately up to the first yield. Waiting one frame makes
		// the reply handled after SetProfile has applied its modes and popups, not in the middle
		// of that call.
		yield return null;

		string xmlData;
		// A cached entry goes to Recv_sendReqUserData, the same handler the server reply uses, so
		// cached and fresh data share one path.
		if (dwh.TryGetValue(uid, out xmlData))
		{
			Recv_sendReqUserData(xmlData, uid);
		}
		else if (uid == GlobalData.myAccountInfo.idPosition)
		{
			LoadMyAccountData();
		}
		else
		{
			Debug.Log("SetProfile() sessionPool is found but friendState undefined.");
		}

		yield break;
	}

	void SendReqUserData( string uid )
	{
		string	s;
		// The location string is sent only when the location state differs from a stream value. It
		// is formatted with a format string from j.PaneLoader; otherwise null is passed.
		if (GlobalData.locationInfo.state != j.SelectionStream.ShowFloat(88456) )
		{
			s = GlobalData.locationInfo.value.ToString(j.PaneLoader.ShowForm(13763));
		}
		else
		{
			s = null;
		}

		int	cacheExists;

		ZZAK_STATUS type = isZzakUser(uid);

		// The cache flag sent to the server depends on the target: the own account, the two listed
		// ZZAK_STATUS values, or a friend. Friends are split by whether they are in
		// the category list.
		if (uid == GlobalData.myAccountInfo.idPosition)			// me	
		{
			cacheExists = j.SelectionStream.ShowForm(88460);
		}
		else if ((int)type == j.SelectionStream.ShowForm(88464) || (int)type == j.SelectionStream.ShowForm(88468))
		{
			cacheExists = j.SelectionStream.ShowForm(88472);
		}
		else			// friend ( request FriendList )
		{
			// A null dve is treated like a uid missing from the match list.
			if (dve != null && dve.m_MatchUser.isListMatchUser(uid) == true)
			{
				cacheExists = j.SelectionStream.ShowForm(88476);
			}
			else
			{
				cacheExists = j.SelectionStream.ShowForm(88480);
			}
		}

		// The uid is passed together with both callbacks, so the reply and error handlers know
		// which member the result belongs to.
		GlobalData.dataProtocol.ShowForm(uid, cacheExists, s, GlobalData.myAccountInfo.childFilter
										, new NetCommander.RecvFuncXMLwithUID(Recv_sendReqUserData)
										, new NetCommander.ErrorFuncwithUID(Error_sendReqUserData));
	}


	/// <summary>
	/// Hides every popup and resets dsm, so no popup stays visible after a profile change.
	/// </summary>
	void ClosePopupWindow()
	{
		// close all popup

		dsm = (POPUP_STATUS)j.SelectionStream.ShowForm(88484);
		popupAddZzak.SetActiveRecursively(j.SelectionStream.ShowForm(88488) != 0 ? true : false );
		popupGiftStar.SetActiveRecursively(j.SelectionStream.ShowForm(88492) != 0 ? true : false );
		popupNotice.SetActiveRecursively(j.SelectionStream.ShowForm(88496) != 0 ? true : false );
		popupConfirm.SetActiveRecursively(j.SelectionStream.ShowForm(88500) != 0 ? true : false );
		popupInfo.SetActiveRecursively(j.SelectionStream.ShowForm(88504) != 0 ? true : false );
		popupMessage.SetActiveRecursively(j.SelectionStream.ShowForm(88508) != 0 ? true : false );
	}

	/// <summary>
	/// Shows the add/cancel popup with the given tip text. It sets the portrait for drs, places the
	/// popup, plays its effect and sounds, and disables the zzak button.
	/// </summary>
	void SetPopup_AddZzak( string text )
	{
		// popup - 'start zzak'

		GameObject profileImgPanelE = GameObject.Find("profile_img_panel_E");
		// The portrait is set only when profile_img_panel_E is found. TipLabel_E below has no such
		// check, so it must exist in the scene or GetComponent throws.
		if (profileImgPanelE != null)
		{
			dug.SetPortrait(drs, profileImgPanelE, null);
		}

		popupAddZzak.transform.localPosition		= new Vector3(j.SelectionStream.ShowFloat(88512), j.SelectionStream.ShowFloat(88516), j.SelectionStream.ShowFloat(88520));

		// The collider is sized to dvy, the same value OpenPopupWindow uses for the other popups.
		popupAddZzak.GetComponent<BoxCollider>().size		= dvy;

		popupAddZzak.GetComponent<Animation>().Play("kim202_popup_send_eff");
		popupAddZzak.GetComponent<AudioSource>().Play();

		Enable_BtnZzak(j.SelectionStream.ShowForm(88524) != 0 ? true : false);

		UILabel	tipText		= GameObject.Find("TipLabel_E").GetComponent<UILabel>();

		tipText.text			= text;

		NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(132710));

		// The stream voice plays only when BlogVoiceFriend returns false.
		if(!BlogVoiceFriend())
		{
			GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(88528), j.SelectionStream.ShowFloat(88532));
		}
	}


	/// <summary>
	/// Opening a popup first hides the one recorded in dsm. This must run before
	/// dsm is overwritten, or the old popup would stay on screen.
	/// </summary>
	public void OpenPopupWindow( POPUP_STATUS type )
	{
		Vector3		zeroPos		= dvy;

		// This switch hides the previous popup. If dsm is NONE or any value not listed, nothing is
		// hidden here. Both friend statuses share popupAddZzak.
		switch (dsm)
		{
		case POPUP_STATUS.FRIEND_CANCEL:
		case POPUP_STATUS.FRIEND_ADD_SUCCESS:
			popupAddZzak.SetActiveRecursively(j.SelectionStream.ShowForm(88540) != 0 ? true : false );
			break;
		case POPUP_STATUS.RESULT_HEART_GOLD:
			popupGiftStar.SetActiveRecursively(j.SelectionStream.ShowForm(88544) != 0 ? true : false );
			break;
		case POPUP_STATUS.HEART_USE:
			popupNotice.SetActiveRecursively(j.SelectionStream.ShowForm(88548) != 0 ? true : false );
			break;
		case POPUP_STATUS.HEART_CERTIFY:
			popupInfo.SetActiveRecursively(j.SelectionStream.ShowForm(88552) != 0 ? true : false );
			break;
		case POPUP_STATUS.HEART_CERTIFY_VIP:
			popupConfirm.SetActiveRecursively(j.SelectionStream.ShowForm(88556) != 0 ? true : false );
			break;
		case POPUP_STATUS.RESULT_HEART_GOLD_MISS:
			popupMessage.SetActiveRecursively(j.SelectionStream.ShowForm(88560) != 0 ? true : false );
			break;
		}

		// dsm is updated before the show switch. In the NONE branch, ClosePopupWindow then writes
		// dsm again from the stream.
		dsm = type;

		switch (type)
		{
		// NONE means close, and closes every popup, not just the current one.
		case POPUP_STATUS.NONE:			// close
			{
				ClosePopupWindow();
			}
			break;
		case POPUP_STATUS.FRIEND_CANCEL:
			{
				// Both friend statuses use SetPopup_AddZzak and differ only in the text id, which
				// is formatted with captionCollection.
				SetPopup_AddZzak(GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88564), captionCollection));
			}
			break;
		case POPUP_STATUS.FRIEND_ADD_SUCCESS:
			{
				SetPopup_AddZzak(GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88568), captionCollection));
			}
			break;
		case POPUP_STATUS.RESULT_HEART_GOLD:
			{
				// For the gift popup, PlayPopup_GiftStar activates it and runs its animations, and
				// the collider is sized afterwards.
				PlayPopup_GiftStar();
				popupGiftStar.GetComponent<BoxCollider>().size	= zeroPos;
			}
			break;
		case POPUP_STATUS.HEART_USE:
			{
				popupNotice.SetActiveRecursively(j.SelectionStream.ShowForm(88572) != 0 ? true : false );
				popupNotice.GetComponent<Animation>().Play("kim202_popup_send_eff");
				popupNotice.GetComponent<BoxCollider>().size = zeroPos;

				NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(132710));
			}
			break;
		case POPUP_STATUS.HEART_CERTIFY:
			{
				popupInfo.SetActiveRecursively(j.SelectionStream.ShowForm(88576) != 0 ? true : false );
				popupInfo.GetComponent<Animation>().Play("kim202_popup_send_eff");
				popupInfo.GetComponent<BoxCollider>().size = zeroPos;

				NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(132710));
			}
			break;
		case POPUP_STATUS.HEART_CERTIFY_VIP:
			{
				popupConfirm.SetActiveRecursively(j.SelectionStream.ShowForm(88580) != 0 ? true : false );
				popupConfirm.GetComponent<Animation>().Play("kim202_popup_send_eff");
				popupConfirm.GetComponent<BoxCollider>().size = zeroPos;

				NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(132710));
			}
			break;
		case POPUP_STATUS.RESULT_HEART_GOLD_MISS:
			{
				ZZAK_STATUS zStatus = isZzakUser(drs);

				// The message with a count is used only when the zzak status matches a stream
				// value and GlobalData.childManager exceeds a threshold. The count is passed into
				// the text.
				if ((int)zStatus == j.SelectionStream.ShowForm(88584) && GlobalData.childManager > j.SelectionStream.ShowForm(88588))
					popupMessageLabel.text = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88592), GlobalData.childManager);
				else
					popupMessageLabel.text = GlobalData.ResultTextLoad.GetTextDesc ((TextDescInfo)j.SelectionStream.ShowForm(88596));


				popupMessage.SetActiveRecursively(j.SelectionStream.ShowForm(88600) != 0 ? true : false );
				popupMessage.GetComponent<Animation>().Play("kim202_popup_send_eff");
				popupMessage.GetComponent<BoxCollider>().size = zeroPos;

				NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(132710));
			}
			break;
		}
	}

	/// <summary>
	/// Searches only two levels: each direct child is checked, then that child's own children,
	/// before moving on to the next child. The first match is returned. Deeper descendants are
	/// never found, and null is returned when nothing matches.
	/// </summary>
	public static Transform FindChildObject(Transform trans, string name)
	{// Transform 객체에 검색명 name 이 있는지 확인
		for (int i = j.SelectionStream.ShowForm(88604); i < trans.GetChildCount(); i += j.SelectionStream.ShowForm(88616))
		{
			Transform tChild = trans.GetChild(i);
			if (tChild.name == name)
			{
				return tChild;
			}

			for (int k = j.SelectionStream.ShowForm(88608); k < tChild.GetChildCount(); k += j.SelectionStream.ShowForm(88612))
			{
				Transform tGrandChild = tChild.GetChild(k);
				if (tGrandChild.name == name)
				{
					return tGrandChild;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Activates the gift popup, starts the star animations, and styles the confirm button.
	/// </summary>
	void PlayPopup_GiftStar()
	{
		popupGiftStar.SetActiveRecursively(j.SelectionStream.ShowForm(88620) != 0 ? true : false );

		// Each lookup is null-checked, so a missing child only skips its animation.
		Transform t = FindChildObject(popupGiftStar.transform, "kim202_popup_confirm_star");
		if (t != null)
		{
			t.animation.Play();

			t = FindChildObject(t, "Star");
			if (t != null)
			{
				t.animation.Play();
			}
		}

		t = FindChildObject(popupGiftStar.transform, "Star");
		if (t != null)
		{
			t.animation.Play();
		}

		t = FindChildObject(popupGiftStar.transform, "btn1_confirm_02");
		if (t != null)
		{
			UISprite sprt = t.GetComponent<UISprite>();

			// "W" picks one sprite and label colour, and any other nextQuery picks the other. The
			// int channels are cast to byte unchecked, so a value above 255 keeps only its low
			// eight bits.
			if (nextQuery == "W")
			{
				sprt.spriteName = j.PaneLoader.ShowForm(33560);
				giftStarLabel.color = new Color32((byte)j.SelectionStream.ShowForm(88624), (byte)j.SelectionStream.ShowForm(88628), (byte)j.SelectionStream.ShowForm(88632), (byte)j.SelectionStream.ShowForm(88636));
			}
			else
			{
				sprt.spriteName = j.PaneLoader.ShowForm(67137);
				giftStarLabel.color = new Color32((byte)j.SelectionStream.ShowForm(88640), (byte)j.SelectionStream.ShowForm(88644), (byte)j.SelectionStream.ShowForm(88648), (byte)j.SelectionStream.ShowForm(88652));
			}
		}

		popupGiftStar.animation.Play("kim202_popup_send_eff");

		NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(132801));

		// The stream voice plays only when BlogVoiceGift returns false.
		if(!BlogVoiceGift())
		{
			GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(88656), j.SelectionStream.ShowFloat(88660));
		}
	}




	//
	//	ALBUM MODE
	//

	// 타입에 따라 앨범 페이지 모드 설정
	public void SetAlbumMode( BLOG_STATUS mode )
	{
		// The popup recorded in dsm is hidden before the mode changes, through a status read from
		// the stream. A mode not listed below runs only this call, the childLine check and
		// SetTitleTop.
		OpenPopupWindow((POPUP_STATUS)j.SelectionStream.ShowForm(88720));

		switch (mode)
		{
		case BLOG_STATUS.NORMAL:
			{
				dtu = (BLOG_STATUS)j.SelectionStream.ShowForm(88724);
				drx.active = j.SelectionStream.ShowForm(88728) != 0 ? true : false;

				currentAddress.transform.localPosition	= dud;

				windowHeader.SetActiveRecursively(j.SelectionStream.ShowForm(88732) != 0 ? true : false );
				// Only PHOTO parents albumFrame under drx. NORMAL, PRESENT_CLOTH and ONLINE_CAM
				// put it back under albumFrameParent and then set its local position and scale.
				albumFrame.transform.parent			= albumFrameParent.transform;
				albumFrame.transform.localPosition	= new Vector3(j.SelectionStream.ShowFloat(88736), j.SelectionStream.ShowFloat(88740), j.SelectionStream.ShowFloat(88744));
				albumFrame.transform.localScale		= new Vector3(j.SelectionStream.ShowFloat(88748), j.SelectionStream.ShowFloat(88752), j.SelectionStream.ShowFloat(88756));
			}
			break;
		case BLOG_STATUS.PRESENT_CLOTH:
			{
				windowHeader.SetActiveRecursively(j.SelectionStream.ShowForm(88760) != 0 ? true : false );
				drx.active = j.SelectionStream.ShowForm(88764) != 0 ? true : false;
				dtu = (BLOG_STATUS)j.SelectionStream.ShowForm(88768);

				currentAddress.transform.localPosition	= dud;
				Avata3D_Hide();
				ShowCommunityBtn(j.SelectionStream.ShowForm(88772) != 0 ? true : false );

				albumFrame.transform.parent			= albumFrameParent.transform;
				albumFrame.transform.localPosition	= new Vector3(j.SelectionStream.ShowFloat(88776), j.SelectionStream.ShowFloat(88780), j.SelectionStream.ShowFloat(88784));
				albumFrame.transform.localScale		= new Vector3(j.SelectionStream.ShowFloat(88788), j.SelectionStream.ShowFloat(88792), j.SelectionStream.ShowFloat(88796));
			}
			break;
		case BLOG_STATUS.ONLINE_CAM:
			{
				// This overload of SetProfileMode takes its board type from the stream. In profile
				// mode it also calls SetTitleTop, which runs again at the end of this method.
				SetProfileMode(j.SelectionStream.ShowForm(88800) != 0 ? true : false );

				drx.active = j.SelectionStream.ShowForm(88804) != 0 ? true : false;

				dtu = (BLOG_STATUS)j.SelectionStream.ShowForm(88808);

				currentAddress.transform.localPosition	= due;

				windowHeader.SetActiveRecursively(j.SelectionStream.ShowForm(88812) != 0 ? true : false );

				albumFrame.transform.parent			= albumFrameParent.transform;
				albumFrame.transform.localPosition	= new Vector3(j.SelectionStream.ShowFloat(88816), j.SelectionStream.ShowFloat(88820), j.SelectionStream.ShowFloat(88824));
				albumFrame.transform.localScale		= new Vector3(j.SelectionStream.ShowFloat(88828), j.SelectionStream.ShowFloat(88832), j.SelectionStream.ShowFloat(88836));

				Avata3D_Show();
				HideWishItem();
				HidePartBalloon();
				ShowCommunityBtn(j.SelectionStream.ShowForm(88840) != 0 ? true : false );
				wishItemPanel.SetActiveRecursively(j.SelectionStream.ShowForm(88844) != 0 ? true : false );

				// The portrait request is sent once per member: portraitRequested is set after the
				// call, and SetProfile resets it. The loop walks all of dvb, so dvc must be at
				// least as long.
				if (portraitRequested == false)
				{
					GlobalData.dataProtocol.CheckWindow(drs
													, new NetCommander.RecvFuncXML(Recv_sendReqPortrait)
													, new NetCommander.ErrorFunc(Error_sendReqPortrait));
					portraitRequested = (j.SelectionStream.ShowForm(88848) != 0) ? true : false;

					for(int i = j.SelectionStream.ShowForm(88852); i < dvb.Length; i += j.SelectionStream.ShowForm(88864))
					{
						dvb[i].enabled = (j.SelectionStream.ShowForm(88856) != 0) ? true : false;
						dvc[i].enabled = (j.SelectionStream.ShowForm(88860) != 0) ? true : false;
					}
				}
			}
			break;
		case BLOG_STATUS.PHOTO:
			{
				dtu = (BLOG_STATUS)j.SelectionStream.ShowForm(88868);
				drx.active = j.SelectionStream.ShowForm(88872) != 0 ? true : false;

				currentAddress.transform.localPosition	= dud;

				windowHeader.SetActiveRecursively(j.SelectionStream.ShowForm(88876) != 0 ? true : false );

				albumFrame.transform.parent			= drx.transform;
				albumFrame.transform.localPosition	= new Vector3(j.SelectionStream.ShowFloat(88880), j.SelectionStream.ShowFloat(88884), j.SelectionStream.ShowFloat(88888));
				albumFrame.transform.localScale		= new Vector3(j.SelectionStream.ShowFloat(88892), j.SelectionStream.ShowFloat(88896), j.SelectionStream.ShowFloat(88900));

				// Wish items and balloons appear only in album view with showWishItems set.
				// Outside album view, dvf.AlbumBackMode runs instead.
				if (isAlbumView && showWishItems)
				{
					wishItemPanel.SetActiveRecursively(j.SelectionStream.ShowForm(88904) != 0 ? true : false );
					ShowWishItem();
					ShowPartBalloon();
				}
				else
				{
					if (isAlbumView == false)
						dvf.AlbumBackMode();
				}
			}
			break;
		}

		// childLine changes only when captionShown is set and the mode differs from a stream
		// value.
		if (captionShown && (int)mode != j.SelectionStream.ShowForm(88908))
		{
			childLine.SetActiveRecursively(j.SelectionStream.ShowForm(88912) != 0 ? true : false );
		}

		// SetTitleTop runs last because it reads the dtu value set in the branches above.
		SetTitleTop( j.SelectionStream.ShowForm(88916) != 0 ? true : false );
	}




	/// <summary>
	/// Waits one frame, then passes the current member to GlobalData.myAccountInfo before the Surfing
	/// scene loads, so that scene can read them on start.
	/// </summary>
	IEnumerator LoadLevelInputProfile()
	{
		// After the wait, the member fields are copied into GlobalData.myAccountInfo. The scene is
		// then loaded asynchronously, and ao.isDone is polled once per frame until it finishes.
		yield return null;

		GlobalData.myAccountInfo.targetUid = drs;
		GlobalData.myAccountInfo.rootHandler = captionCollection;
		GlobalData.myAccountInfo.namesCache = queryCache;
		GlobalData.myAccountInfo.outputEnabled = nameCount;

		AsyncOperation ao = Application.LoadLevelAdditiveAsync("Surfing");

		while (ao.isDone == false)
			yield return null;

		GlobalData.Log("ProfileBox.LoadLevelInputProfile() isdone");

		// drx is activated only when LoadLevelInputProfile_U00 returns 1.
		drx.active = this.LoadLevelInputProfile_U00() == 1 ? true : false;
	}

	public bool SurfingZzakMode(bool enabled)
	{
		// GameObject.Find returns only active objects, so an inactive Surfing object counts as
		// absent and leads to another additive load.
		GameObject surfingObj = GameObject.Find("Surfing");

		BoxCollider boxCollider = surfingButton.GetComponent<BoxCollider>();

		if (enabled)
		{
			// The stream status passed here makes SetAlbumMode close the current popup and refresh
			// the title before surfing starts.
			SetAlbumMode((BLOG_STATUS)j.SelectionStream.ShowForm(88920));

			// When no Surfing object exists the scene is loaded additively, and the member is
			// passed through GlobalData.myAccountInfo. Otherwise the loaded SurfingBox is reused and
			// given the member directly.
			if (surfingObj == null)
			{
				GlobalData.myAccountInfo.targetUid			 = drs;
				GlobalData.myAccountInfo.rootHandler		 = captionCollection;
				GlobalData.myAccountInfo.namesCache		 = queryCache;
				GlobalData.myAccountInfo.outputEnabled			 = nameCount;

                Application.LoadLevelAdditive("Surfing");

				GlobalData.Log("ProfileBox.SurfingZzakMode() {to Surfing}");

				drx.active = j.SelectionStream.ShowForm(88924) != 0 ? true : false;
			}
			else
			{
                // profilebox is filled only when it is null, so an existing link is kept.
                dwe = surfingObj.GetComponent<SurfingBox>();
                if (dwe.profilebox == null)
                    dwe.profilebox = this;

                dwe.SetProfileMaster(drs, captionCollection, nameCount, queryCache);
                drx.active = j.SelectionStream.ShowForm(88928) != 0 ? true : false;
			}

			if (boxCollider != null)
			{
				boxCollider.enabled = j.SelectionStream.ShowForm(88932) != 0 ? true : false;
			}
			isSurfing = j.SelectionStream.ShowForm(88936) != 0 ? true : false;

			return j.SelectionStream.ShowForm(88940) != 0 ? true : false;
		}
		else
		{
			// ComebackBlog is called only when this box was surfing and the Surfing object is
			// found. The collider and isSurfing are reset either way.
			if (isSurfing)
			{
				if (surfingObj != null)
				{
					dwe = surfingObj.GetComponent<SurfingBox>();
					dwe.ComebackBlog();
				}
			}

			if (boxCollider != null)
			{
				boxCollider.enabled = j.SelectionStream.ShowForm(88944) != 0 ? true : false;
			}

			isSurfing = j.SelectionStream.ShowForm(88948) != 0 ? true : false;

			return j.SelectionStream.ShowForm(88952) != 0 ? true : false;
		}
	}
}
