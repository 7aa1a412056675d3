/*
 * Handles post and reply actions on the board list: laying out a row, inserting a new local post
 * or reply into currentItems, routing clicks from rows and popups, and filling the photo view. Row
 * buttons find their post by parsing the parent object's name as a row number and mapping it
 * through itemStates to a currentItems index. The inserting methods set lastWindow and
 * nextContainer, then call SetTextBoard_Restore and show textBoardPanel. BtnProcess_BlogBoardText
 * and BtnProcess_Erase test lastWindow >= 0 to tell that an entry is already open. Popup flows
 * keep their target between clicks in fields: namesCache for the reply popup, and nextUri with
 * selectedBoardItem for erasing.
 */
using UnityEngine;
using System;
using LitJson;
using P31RestKit;

public partial class ProfileBoard : MonoBehaviour
{
	/// <summary>
	/// Sets up the pooled row object boardItems[column] for board by switching on the name of each
	/// direct child. Children with other names are left as they were. bReplyBtn shows the reply
	/// button, and it hides bEraseBoard and LeaveHistory. bPhotoBtn shows or hides the whole
	/// bWritePhoto subtree.
	/// </summary>
	void SetLogBoardLayout(BlogBoard_ITEM board, int column, bool bReplyBtn, bool bPhotoBtn)
	{
		bool bAlign_Reply = board.drf;
		string sHP = board.drl;
		bool bAlign_Photo = board.drn;
		string strNickName = board.memo;

		// 배열이 바뀌었을때 버그를 방지하기 위해 명칭으로 검색하지 않는다.
		GameObject clone = boardItems[column];
		for (int i = 0; i < clone.transform.childCount; i++)
		{
			Transform child = clone.transform.GetChild (i);
			switch (child.name) {
				case "spr_Bg":
					child.gameObject.active = true;
					child.localPosition = new Vector3(-30f, 25f, -1f);
					child.localScale = new Vector3(540, 250, 1);
					child.localEulerAngles = Vector3.zero;
					(child.gameObject.GetComponent<UISlicedSprite>()).color = 
						new Color32(0, 0, 0, 100);
					child.gameObject.GetComponent<UISlicedSprite>().spriteName = 
						"slot_03";
					break;
				case "bReply":
					string sBtnText;
					// An index above zero picks the first button text; zero or a negative index
					// picks the second.
					if (board.index > 0) 
					{
						sBtnText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NEXT_MEMBER_REPLY_TEXTFIELD);
					} 
					else 
					{
						sBtnText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FRIEND_FILTER_FRIEND_PROFILE);
					}
					SetBlogReplyBtn(child, bReplyBtn, bAlign_Reply, 0f, 0f, sBtnText, "soundBtnCommon");
					break;
				case "bWritePhoto":
					child.gameObject.SetActiveRecursively(bPhotoBtn);
					break;
				case "bEraseBoard":
					child.gameObject.active = !bReplyBtn;
					break;
				case "PortraitBtn_Photo":
					// Both portrait buttons follow the same rule: they are hidden whenever
					// board.dri is true.
					child.gameObject.active = !board.dri;
					break;
				case "PortraitBtn":
					child.gameObject.active = !board.dri;
					break;
				case "bPhoto":
					child.gameObject.active = false;
					child.localPosition = new Vector3(-47, 57, 0);
					(child.GetComponent<UILabel>()).color = new Color32(100, 0, 0, 255);
					child.GetComponent<UILabel>().text = "사진 : " + strNickName;
					break;
				case "New Data":
					child.gameObject.active = false;
					break;
				case "objTraceout":
					child.gameObject.SetActiveRecursively(false);
					break;
				case "LeaveHistory":
					child.gameObject.SetActiveRecursively(!bReplyBtn);
					child.localPosition = new Vector3(60, 85, 0);
					break;
				case "LeaveCount":
					// Each child of LeaveCount may carry a label, a sliced sprite or both, and
					// each component found is styled on its own. The label shows the time elapsed
					// since board.sent_time.
					for (int g = 0; g < child.GetChildCount(); g++)
					{
						UILabel childLaben = child.GetChild(g).GetComponent<UILabel>();

						if (childLaben != null)
						{
							childLaben.transform.localScale = new Vector3(25, 26, 1);
							gsText.LabelPrint(childLaben, "+172462", GlobalData.GetElapsedTimeString(board.sent_time));
						}

						UISlicedSprite childSprite = child.GetChild(g).GetComponent<UISlicedSprite>();
						if (childSprite != null)
						{
							childSprite.spriteName = "fone_02_2x2";
							childSprite.transform.localScale = new Vector3(60, 40, 1);
							childSprite.color = new Color32(30, 30, 30, 255);
						}
					}
					break;
			}
                }
	}

	/// <summary>
	/// Builds an empty reply owned by the current account, with replyDescText as its text, and
	/// inserts it right after the post at index. With ReposCam the camera drops by index *
	/// textWidth * 0.001 from cameraTopPos; for example, index 3 with textWidth 100 gives a y
	/// offset of -0.3.
	/// </summary>
	public void SetBoadrdReply(int index, bool ReposCam)
	{
		if (ReposCam)
			boardCamera.transform.localPosition = cameraTopPos + new Vector3(0, -(index * textWidth)*0.001f, -37.11E-05f);
		BlogBoard_ITEM newone = new BlogBoard_ITEM();
		newone.sent_time = GlobalData.GetServerTime();
		newone.drk = replyDescText;
		newone.memo = GlobalData.myAccountInfo.idPosition;
		newone.nickname = GlobalData.myAccountInfo.nameEnabled;
		newone.drj = "(" + GlobalData.myAccountInfo.atj;
		newone.drf = false;
		newone.drn = false;
		newone.drl = null;
		newone.drp = null;
		newone.dro = null;
		newone.lastColor = null;
		// The reply is inserted directly after the post at index, so every later entry in currentItems
		// shifts down by one; any stored index into currentItems past index is stale after this call.
		currentItems.Insert(index+1, newone);

		// lastWindow points at the inserted reply and nextContainer at the post before it. Because
		// lastWindow is now zero or more, BtnProcess_BlogBoardText refuses to start another entry.
		lastWindow = index+1;
		nextContainer = index;
		SetTextBoard_Restore();
		textBoardPanel.SetActiveRecursively(true);
	}

	/// <summary>
	/// Works like SetBoadrdReply, but also copies the target post's memo and nickname into drp and
	/// dro and sets queryInstance to 0. index is the entry the reply goes after, which
	/// BtnProc_ReplyTo locates by id.
	/// </summary>
	void SetBoadrdReplyTo(BlogBoard_ITEM board, int index, bool ReposCam)
	{
		if (ReposCam)
			boardCamera.transform.localPosition = cameraTopPos + new Vector3(0, -(index * textWidth)*0.001f, -37.11E-05f);
		BlogBoard_ITEM newone = new BlogBoard_ITEM();
		newone.sent_time = GlobalData.GetServerTime();
		newone.drk = replyDescText;
		newone.memo = GlobalData.myAccountInfo.idPosition;
		newone.nickname = GlobalData.myAccountInfo.nameEnabled;
		newone.drj = "(" + GlobalData.myAccountInfo.atj;
		newone.drf = false;
		newone.drn = false;
		newone.drl = null;
		newone.drp = board.memo;
		newone.lastColor = null;
		newone.dro = board.nickname;
		newone.queryInstance = 0;
		currentItems.Insert(index+1, newone);

		lastWindow = index+1;
		nextContainer = index;
		SetTextBoard_Restore();
		textBoardPanel.SetActiveRecursively(true);
	}

	public void BtnProcess_BlogBoardComent(GameObject obj)
	{
		// The parent object's name is the visible row number, and dpe maps that row to an index in
		// currentItems; int.Parse throws if the parent is not named with a number.
		int iNum = int.Parse(obj.transform.parent.gameObject.name);
		int BoardNum = itemStates[iNum];

		if (isReplyMode)
			return;

		// A reply entry is only opened when no item is selected. The click sound still plays
		// either way, unless reply mode returned early.
		if (selectedItem == null)
		{
			SetBoadrdReply(BoardNum, true);
		}

		NxSoundMgr.CreateObject().Play(strOptionSoundList[(int)eSoundDefaultPortrait.BTN_COMMON]);
	}

	/// <summary>
	/// Returns true on every path. It does nothing in reply mode, while an entry is open, or
	/// outside board time on boards other than FRIEND_DEVOTEE. nameCount carries the chosen theme
	/// code into ProcWriteBoard's queryInstance.
	/// </summary>
	public bool BtnProcess_BlogBoardText(GameObject obj)
	{
		if (isReplyMode)
			return true;
		if  (lastWindow >= 0)
			return true;

		if (boardType != eBLOG_BOARD.FRIEND_DEVOTEE)
		{
			if (isBoardTime() == false)
				return true;
		}

		// With openThemeTalk set, the talk popup is skipped and the post is written directly under
		// themeTalkCode.
		if (openThemeTalk)
		{
			nameCount = themeTalkCode;
			ProcWriteBoard();
			return true;
		}

		nameCount = 0;
		if (boardType == eBLOG_BOARD.FRIEND_DEVOTEE)
		{
			ProcWriteBoard();
		}
		else
		{
			// When GlobalData.alo is set, the user picks a talk type in a popup first. Otherwise
			// the post is written at once with nameCount 0.
			if (GlobalData.alo)
			{
				PopupSelectTalk();
			}
			else
			{
				ProcWriteBoard();
			}
		}

		return true;
	}

	/// <summary>
	/// The popup prefab is created only once and cached in textBoardItem. Later calls just
	/// reactivate it and replay its animation.
	/// </summary>
	void PopupSelectTalk()
	{
		shortTimeMessage.InActivePopupBox();
		shortTimeMessage.popupCamera.active = true;
		shortTimeMessage.blackMask.active = false;

		if (textBoardItem == null)
		{
			UILabel kLabel;
			textBoardItem = shortTimeMessage.Add_ShortTimePrefab("Blog/BlogWrite/PopUp_Talk", gameObject, "ShortTimeMessageBox", out kLabel);
		}

		textBoardItem.SetActiveRecursively(true);
		textBoardItem.GetComponent<Animation>().Play();
	}

	/// <summary>
	/// Names found in textBoardPartNames act as radio buttons: they select a theme, remember its
	/// index and set nameCount, and the popup stays open. Any other name closes the popup first.
	/// BtnTalkFriend and BtnTalkOfficial then write with the current nameCount, BtnTalkPrivacy
	/// opens the theme popup, and BtnTalkNotice only resets nameCount.
	/// </summary>
	void BtnProc_SelectTalkBoard(GameObject obj)
	{
		for (int i=0; i<textBoardPartNames.Length; i++)
		{
			if (obj.name == textBoardPartNames[i])
			{
				PopupThemeBoard_SetRadio(i);
				textItemIndex = i;
				nameCount = GetThemeCode(i);
				return;
			}
		}

		shortTimeMessage.Close_Popup();

		switch (obj.name)
		{
			case "BtnTalkFriend":
				ProcWriteBoard();
				break;
			case "BtnTalkPrivacy":
				PopupThemeBoard();
				break;
			case "BtnTalkOfficial":
				ProcWriteBoard();
				break;
			case "BtnTalkNotice":
				nameCount = 0;
				break;
		}
	}

	/// <summary>
	/// On the first call this creates the theme popup and fills textBoardParts slots 0 to 5 from
	/// the children whose names match textBoardPartNames. Every opening restores the radio state
	/// and nameCount from textItemIndex, so an earlier choice is kept.
	/// </summary>
	void PopupThemeBoard()
	{
		shortTimeMessage.InActivePopupBox();
		shortTimeMessage.popupCamera.active = true;
		shortTimeMessage.blackMask.active = false;

		if (textBoardBottomItem == null)
		{
			UILabel kLabel;
			textBoardBottomItem = shortTimeMessage.Add_ShortTimePrefab("Blog/BlogWrite/PopUP_Theme", gameObject, "ShortTimeMessageBox", out kLabel);

			for (int i=0; i<textBoardBottomItem.transform.GetChildCount(); i++)
			{
				Transform obj = textBoardBottomItem.transform.GetChild(i);
				if (obj.name == textBoardPartNames[0])
					textBoardParts[0] = obj;
				if (obj.name == textBoardPartNames[1])
					textBoardParts[1] = obj;
				if (obj.name == textBoardPartNames[2])
					textBoardParts[2] = obj;
				if (obj.name == textBoardPartNames[3])
					textBoardParts[3] = obj;
				if (obj.name == textBoardPartNames[4])
					textBoardParts[4] = obj;
				if (obj.name == textBoardPartNames[5])
					textBoardParts[5] = obj;
			}
		}

		textBoardBottomItem.SetActiveRecursively(true);
		textBoardBottomItem.GetComponent<Animation>().Play();

		profileBox.dwf.Play("Alpha");
		PopupThemeBoard_SetRadio(textItemIndex);
		nameCount = GetThemeCode(textItemIndex);
	}

	/// <summary>
	/// The part at radioNum gets white labels and the "on" sprite; every other part gets dark
	/// labels and the "off" sprite. An out-of-range radioNum turns all parts off. Every
	/// textBoardParts entry must be non-null, because GetChildCount is called on each one.
	/// </summary>
	void PopupThemeBoard_SetRadio(int radioNum)
	{
		Color color_End = new Color32(25, 25, 25, 255);
		Color color_Start = new Color32(255, 255, 255, 255);

		for (int i=0; i<textBoardParts.Length; i++)
		{
			Transform tf = textBoardParts[i];
			for (int j=0; j<tf.GetChildCount(); j++)
			{
				UILabel kLabel = tf.GetChild(j).GetComponent<UILabel>();
				UISprite sprite = tf.GetChild(j).GetComponent<UISprite>();

				if (i == radioNum)
				{
					if (kLabel != null)
						kLabel.color = color_Start;
					if (sprite != null)
						sprite.spriteName = "btn_92_1x4_radio_on";
				}
				else
				{
					if (kLabel != null)
						kLabel.color = color_End;
					if (sprite != null)
						sprite.spriteName = "btn_92_1x4_radio_off";
				}
			}
		}
	}

	/// <summary>
	/// Does nothing, not even play the sound, while selectedItem is set. Otherwise it inserts a new
	/// post with boardDescText and queryInstance = nameCount at the top of currentItems, so every
	/// existing entry shifts down by one. drj is filled only on FRIEND_DEVOTEE boards.
	/// </summary>
	void ProcWriteBoard()
	{
		if (selectedItem == null)
		{
			BlogBoard_ITEM newone = new BlogBoard_ITEM();
			newone.sent_time = GlobalData.GetServerTime();
			newone.drk = boardDescText;
			newone.memo = GlobalData.myAccountInfo.idPosition;
			newone.nickname = GlobalData.myAccountInfo.nameEnabled;
			newone.drf = false;
			newone.drn = false;
			newone.drl = null;
			newone.drp = null;
			newone.dro = null;
			newone.lastColor = null;
			newone.queryInstance = nameCount;
			if (boardType == eBLOG_BOARD.FRIEND_DEVOTEE)
			{
				newone.drj = "(" + GlobalData.myAccountInfo.atj;
			}
			currentItems.Insert(0, newone);

			// The new post sits at position 0, so both the open-entry marker and the container are
			// 0.
			lastWindow = 0;
			nextContainer = 0;
			SetTextBoard_Restore();
			textBoardPanel.SetActiveRecursively(true);

			NxSoundMgr.CreateObject().Play(strOptionSoundList[(int)eSoundDefaultPortrait.BTN_COMMON]);
		}
	}

	/// <summary>
	/// Passes the post's index to profileBox.dww, then opens the profile for the post's memo. New
	/// items fill memo from myAccountInfo.idPosition.
	/// </summary>
	void BtnProc_ShowLog(GameObject obj)
	{
		int num = int.Parse(obj.transform.parent.gameObject.name);
		int boardNum = itemStates[num];

		profileBox.dww = currentItems[boardNum].index;
		profileBox.SetProfile(currentItems[boardNum].memo);
	}

	/// <summary>
	/// Ignored in reply mode and on FRIEND_DEVOTEE boards. Row clicks on someone else's post cache
	/// it in namesCache and open the popup.
	/// </summary>
	public void BtnProc_ReplyTo(GameObject obj)
	{
		if (isReplyMode)
			return;
		if (boardType == eBLOG_BOARD.FRIEND_DEVOTEE)
			return;

		// namesCache holds the currentItems index of the post picked in the last reply popup; popup buttons
		// are handled only while it is zero or more.
		if (namesCache >= 0)
		{
			// The close button looks for the first entry whose index equals the cached post's
			// nameEnabled and inserts a reply-to after it. For example, if that value is 42 and
			// currentItems[5].index is 42, the reply goes in at 6. If no entry matches, nothing is
			// inserted.
			if (obj.name.IndexOf("bPopupClose") >= 0)
			{
				shortTimeMessage.Close_Popup();

				int iReplyLowerNum = -1;
				for (int i=0; i<currentItems.Count; i++)
				{
					if (currentItems[i].index == currentItems[namesCache].nameEnabled)
					{
						iReplyLowerNum = i;
						break;
					}
				}

				if (iReplyLowerNum >= 0)
				{
					SetBoadrdReplyTo(currentItems[namesCache], iReplyLowerNum, true);
				}
				return;
			}
		}
		if (namesCache >= 0)
		{
			if (obj.name.IndexOf("wCopyClose") >= 0)
			{
				shortTimeMessage.Close_Popup();
				return;
			}
		}

		int num;
		// Buttons whose parent name is not a number fall through without effect here. Clicking
		// your own post (memo equal to your idPosition) opens no popup. board.dri chooses which
		// set of popup texts is shown.
		if (int.TryParse(obj.transform.parent.name, out num))
		{
			int boardNum = itemStates[num];

			BlogBoard_ITEM kBlogBoard = currentItems[boardNum];
			if (kBlogBoard.memo != GlobalData.myAccountInfo.idPosition)
			{
				namesCache = boardNum;

				if (kBlogBoard.dri)
					shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(
							TextDescInfo.GET_DONATION_DESCRIPTION, currentItems[boardNum].nickname), 
							GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLAN_ANCIENT_RECRUIT_OK_BUTTON), 
							GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.GET_CASH_DIALOG_CASH_BUTTON_AMBIGUOUS_CANCEL), 
							gameObject, "BtnProc_Reply");
				else
					shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(
							TextDescInfo.BOARD_TO_GET_COUPON, currentItems[boardNum].nickname), 
							GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TEXT_BUY), 
							GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TEXT_CANCEL), 
							gameObject, "BtnProc_Reply");

				shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);
			}
		}
	}

	/// <summary>
	/// Stores the row's currentItems index in pathInstance before requesting replies keyed by that
	/// post's nameEnabled.
	/// </summary>
	public void BtnProcess_ShowMoreReply(GameObject obj)
	{
		int num = int.Parse(obj.transform.parent.gameObject.name);
		int boardNum = itemStates[num];
		pathInstance = boardNum;
		RequestBoardReply(currentItems[boardNum].nameEnabled);
		NxSoundMgr.CreateObject().Play(strOptionSoundList[(int)eSoundDefaultPortrait.BTN_COMMON]);
	}

	/// <summary>
	/// Erasing takes two steps. bEraseBoard stores the target and opens a confirm popup;
	/// bEraseOK_Erase then erases it, and bEraseOK_Remain clears nextUri. The sound plays for any
	/// button name.
	/// </summary>
	public void BtnProcess_Erase(GameObject obj)
	{
		switch (obj.name)
		{
			case "bEraseBoard":
				// nextUri >= 0 means a confirmation is still pending, so a second press is
				// ignored. If an entry is open and profileBox.dwv is false, the button cancels
				// that entry instead of erasing.
				if (nextUri >= 0) return;
				if (profileBox.dwv == false && lastWindow >= 0)
				{
					CancelInputBoard();
					return;
				}
				
				int num = int.Parse(obj.transform.parent.gameObject.name);
				int boardNum = itemStates[num];
				nextUri = currentItems[boardNum].index;
				// The item is saved along with its id, because the currentItems index may no longer be
				// valid by the time the confirm button is pressed.
				selectedBoardItem = currentItems[boardNum];

				string strEraseBoard = string.Empty;
				// The prompt depends on the post: drf false gives one text, drf true on your own
				// post gives a second, and drf true on another user's post gives a third that
				// includes their nickname.
				if (currentItems[boardNum].drf == false)
				{
					strEraseBoard = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BOARD_TO_RECEIVE_THIS_COUPON);
				}
				else if (currentItems[boardNum].memo == GlobalData.myAccountInfo.idPosition)
				{
					strEraseBoard = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.LOOK_OF_DONATION_DESCRIPTION);
				}
				else
				{
					strEraseBoard = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BOARD_TO_DONATION_THIS, currentItems[boardNum].nickname);
				}
				shortTimeMessage.OpenShortTimePopup(strEraseBoard, 
						GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CLAN_ANCIENT_RECRUIT_OK_BUTTON), 
						GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TEXT_CANCEL), 
								gameObject, "BtnProc_Erase");
				break;
			case "bEraseOK_Erase":
				EraseBoard(nextUri, selectedBoardItem);
				shortTimeMessage.Close_Popup();
				break;
			case "bEraseOK_Remain":
				nextUri = -1;
				shortTimeMessage.Close_Popup();
				break;
                }

		NxSoundMgr.CreateObject().Play(strOptionSoundList[(int)eSoundDefaultPortrait.BTN_COMMON]);
	}

	/// <summary>
	/// Stores the row's currentItems index in childVersion before handing the click to
	/// PortraitBtnProc.
	/// </summary>
	public void BtnProcess_UploadPhoto(GameObject obj)
	{
		int num = int.Parse(obj.transform.parent.gameObject.name);
		int boardNum = itemStates[num];
		childVersion = boardNum;
		PortraitBtnProc (obj);
		NxSoundMgr.CreateObject().Play(strOptionSoundList[(int)eSoundDefaultPortrait.BTN_COMMON]);
	}

	/// <summary>
	/// selectedIndex is always set, but the photo view is filled only when board.drl is non-null.
	/// The image comes from the file name that ShowForm builds from the post index and drl.
	/// </summary>
	void ShowBoardPhoto(int index)
	{
		BlogBoard_ITEM board = currentItems[index];

		selectedIndex = index;
		if(board.drl != null)
		{
			profileBox.dtv = false;
			profileBox.SetAlbumMode(BLOG_STATUS.PHOTO);
			profileBox.childLine.SetActiveRecursively(false);
			portraitMgr.FuncAlbumLoaded = profileBox.PhotoAlbumLoaded;
			Material mat = portraitMgr.SetFilePortrait(profileBox.idHandle, 
						GlobalData.dataProtocol.ShowForm(board.index, board.drl));
			UIButtonMessage buttonMessage = profileBox.dvm.GetComponent<UIButtonMessage>();
			BoxCollider buttonCollider = profileBox.dvm.GetComponent<BoxCollider>();
			// A non-null lastColor makes the text go through SetText_DecodeURL, and the label
			// becomes clickable, routing to BtnProc_ShowSmallPicNick. Otherwise the raw text is
			// shown and the label's button and collider are switched off.
			if (board.lastColor != null)
			{
				string smallNick = SetText_DecodeURL(profileBox.dvm, board.drk);
				profileBox.dvm.supportEncoding = false;
				buttonMessage.enabled = true;
				buttonMessage.target = gameObject;
				buttonMessage.functionName = "BtnProc_ShowSmallPicNick";
				buttonCollider.enabled = true;
			}
			else
			{
				profileBox.dvm.text = board.drk;
				buttonMessage.enabled = false;
				buttonCollider.enabled = false;
			}
			profileBox.dvk.text = board.nickname;
			profileBox.dvl.text = DateTimeToString(board.sent_time);
			// When GlobalData.akv is set and dataCount is at least 1, the label and count are
			// appended after four spaces. For example, dataCount 3 gives "<date>    <label>3". In
			// every other case only the date is shown.
			if (GlobalData.akv)
			{
				string address;
				if(currentItems[index].dataCount >= 1)
				{
					address = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BOARD_WRITE_DAY_FAVORITE);
					profileBox.dvl.text = 
						DateTimeToString(board.sent_time) + "    " + address + currentItems[index].dataCount;
				}
				else
					profileBox.dvl.text = DateTimeToString(board.sent_time);
			}
			else
			{
				profileBox.dvl.text = DateTimeToString(board.sent_time);
			}
			profileBox.dvn.text = GlobalData.ResultTextLoad.GetTextDesc(
							TextDescInfo.PROFILE_LEVEL_SET) + board.childFilter;
			profileBox.dvo.text = GlobalData.ResultTextLoad.GetTextDesc(
							TextDescInfo.RANK_OF_LOOKUP) + board.nextQuery;
			// nextQuery 0 chooses a different rank caption; the sprite is the same in both
			// branches.
			if (board.nextQuery == 0)
			{
				profileBox.dvr.text = GlobalData.ResultTextLoad.GetTextDesc(
								TextDescInfo.FOR_RANK_OF_FRIENDS_AND_FAMILY);
				profileBox.dvs.spriteName = "btn_depth01_brd_2x2";
			}
			else
			{
				profileBox.dvr.text = GlobalData.ResultTextLoad.GetTextDesc(
								TextDescInfo.RANK_OF_PLAY_PEOPLE_WORLD_RANK);
				profileBox.dvs.spriteName = "btn_depth01_brd_2x2";
			}

			// The stamp and board name are shown only when queryInstance is a theme-talk code;
			// otherwise both are disabled.
			if (isThemeTalkCode(board.queryInstance))
			{
				profileBox.dvp.text = GetPrivacyBoardName(board.queryInstance);
				profileBox.dvq.spriteName = "commu_stamp";
				profileBox.dvp.enabled = true;
				profileBox.dvq.enabled = true;
			}
			else
			{
				profileBox.dvp.enabled = false;
				profileBox.dvq.enabled = false;
			}
			profileBox.parentPropStore.SetActiveRecursively(false);
		}
	}
}
