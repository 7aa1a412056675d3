/*
 * Runs the write flow for a profile's guest board and bulletin board, plus the list refresh and
 * reply reload requests. Tapping an entry photo can set the profile or show the photo. For a new
 * entry, InputBoard checks the typed text and CompletedBoardText stores it into the pending entry
 * at currentItems[lastWindow]. A confirmation popup then routes to the BtnProcess_* or privacy
 * handlers, which call UploadBoardText or UploadBoardPhoto, which call UpdateBoard or
 * UpdateBoardTo; Recv_sendUpdateBoard applies the server reply. The methods share lastWindow,
 * nextContainer (below kNULL for a new post, otherwise the parent entry's position for a reply),
 * nameCount, the two texture buffers and the isRefreshing flag, which allows one request at a
 * time.
 */
using UnityEngine;
using System;
using System.Xml;
using LitJson;

public partial class ProfileBoard : MonoBehaviour {
	/// <summary>
	/// The parent GameObject's name must be integer text (int.Parse throws otherwise); it indexes
	/// itemStates, which gives the position in currentItems. On the guest board only entries with
	/// drf false act; on the other board entries with drf true act, and otherwise an entry with drl
	/// shows its photo.
	/// </summary>
	public void MessageBoard_Phtoback(GameObject obj){
		int offset = int.Parse(obj.transform.parent.gameObject.name);
		int nEncoding = itemStates[offset];

		if(eBLOG_BOARD.nameEnabled == boardType){
			if(currentItems[nEncoding].drf == false){
				if(currentItems[nEncoding].memo != profileBox.drs){			
					// When ToggleDialog returns false, memo is kept in reasonCode; if
					// CheckFreeBlogPopup returns true, the method stops and RecvFreeBlogPopup
					// decides later. If CheckFreeBlogPopup returns false, SetProfile runs at once.
					if( !GlobalData.ToggleDialog( currentItems[nEncoding].memo, profileBox.captionCollection) ){
						reasonCode = currentItems[nEncoding].memo;
						
						if( shortTimeMessage.CheckFreeBlogPopup(this.RecvFreeBlogPopup) ){
							
							return;
						}
					}
					
					bool bRES = profileBox.SetProfile(currentItems[nEncoding].memo);
				}
			}
		}else{
			if(currentItems[nEncoding].drf){				
				if(currentItems[nEncoding].memo != profileBox.drs){			
					if( !GlobalData.ToggleDialog( currentItems[nEncoding].memo, profileBox.captionCollection) ){
						reasonCode = currentItems[nEncoding].memo;
						
						if( shortTimeMessage.CheckFreeBlogPopup(this.RecvFreeBlogPopup) ){
							
							return;
						}
					}
					
					bool bRES = profileBox.SetProfile(currentItems[nEncoding].memo);
					// Returns here so an entry that switched the profile does not also open its
					// photo below.
					return;
				}
			}
			if(currentItems[nEncoding].drl != null){
			
				// While an input entry is open (lastWindow at or above dBoardAllWriteWindow) and
				// dsBlockWatch is false, the tap cancels the pending input instead of showing the
				// photo.
				if(!profileBox.dsBlockWatch && lastWindow >= dBoardAllWriteWindow){
					CancelInputBoard();return;
				}
				ShowBoardPhoto(nEncoding);
			}
		}
	}
	
	/// <summary>
	/// Handles the free-use popup result: 0 opens the BLOG popup window, 1 does nothing, 2 sends a
	/// heart-use request whose reply goes to Recv_UseHeartDate; any other value is ignored.
	/// </summary>
	public void RecvFreeBlogPopup(int result)
	{
		switch( result )
		{
		case 0:		// 셋업 창으로 이동
			{
				profileBox.OpenPopupWindow( POPUP_STATUS.BLOG );
			}break;
		
		case 1:		// 취소
			break;
		
		case 2:		// 하트사용
			{ 
				int uid = GlobalData.GetBonusPoint();
				
				bool bReq = GlobalData.PHM.SendUseHeart(	uid,
														this.Recv_UseHeartDate,
														this.Error_UseHeartDate );

			}break;
		}
	}
	
	/// <summary>
	/// Null or malformed XML is dropped without a message. Success needs ErrorCode and MemberList
	/// under the first node both equal to 1; both must parse as integers.
	/// </summary>
	public void Recv_UseHeartDate(string xmlData)
	{
		if(null == xmlData){		return;}		
		XmlDocument xmlDoc = new XmlDocument();
		try{
			xmlDoc.LoadXml(xmlData);
		}catch(XmlException){
			return;
		}
		
		XmlNode xmlRoot = xmlDoc.FirstChild;		
		XmlNode errorCode = xmlRoot.SelectSingleNode("ErrorCode");
		string ERROR_CODE = errorCode.InnerText;
		XmlNode querySet = xmlRoot.SelectSingleNode("MemberList");
		string MEMBER_LIST = querySet.InnerText;
		
		int errorID = int.Parse(ERROR_CODE);
		int memberListID = int.Parse(MEMBER_LIST);
		if(1 == errorID && 1 == memberListID){
			int uid = GlobalData.GetBonusPoint();
			
			// After the heart is applied, the SetProfile call stopped in MessageBoard_Phtoback is
			// repeated with the saved reasonCode.
			GlobalData.PHM.SetFreeTime((float)uid);
			
			// 하트 회원 정보를 갱신했다면 재시도
			if(null != reasonCode){
				profileBox.SetProfile(reasonCode);
			}
		}
	}
	
	public void Error_UseHeartDate()
	{
	}
	
	
	private void InputProc(){ InputBoard(UIInput.current.name);}
	/// <summary>
	/// Sends the input only while an input entry is open, matching the lastWindow check in
	/// MessageBoard_Phtoback.
	/// </summary>
	private void BtnProcess_BlogBoardInput(GameObject obj){
		if(lastWindow >= dBoardAllWriteWindow) {
			InputBoard(CommonWord.EN_BOARDINPUT);
		}
	}
			
	/// <summary>
	/// Acts only on the board input name and only while selectedItem is set; every other name is
	/// ignored.
	/// </summary>
	private void InputBoard(string name)
	{
		if(null == name){return;}
		
		if(name == CommonWord.EN_BOARDINPUT){
			if(selectedItem != null){
				UILabel kLabel = selectedItem.GetComponent<UILabel>();
				// On a bad word the input is selected again and the label recolored, leaving the
				// pending entry open for editing.
				if( GlobalData.IsBadWord( kLabel.text ) ){
					shortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CHECK_SNS), globalData.COLOR_RED);
					
					selectedItem.GetComponent<UIInput>().selected = true;
					kLabel.color = new Color(globalData.COLOR_WHITE,globalData.COLOR_WHITE,globalData.COLOR_WHITE,globalData.COLOR_WHITE);
					return;
				}
				// By operator precedence this cancels for a new post still showing boardDescText,
				// for a reply still showing replyDescText, or for empty text in either mode.
				// Example: nextContainer at kNULL with empty text goes to CancelInputBoard.
				if(nextContainer < kNULL && kLabel.text == boardDescText || (nextContainer >= kNULL && kLabel.text == replyDescText || kLabel.text == string.Empty)){
					CancelInputBoard();
				}
				else{
					// The text is stored into the pending entry before any popup, so each popup
					// handler later uploads currentItems[lastWindow].
					CompletedBoardText();
				
					if(nextContainer < kNULL){
						if(boardType == eBLOG_BOARD.nameEnabled){
							// The last string argument names the handler method in this class that
							// the popup calls with the pressed button.
							shortTimeMessage.OpenShortTimePopup(	GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REG_GUEST_BOOK), 
															GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REG_POP_DESC1), 
															GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REGISTRATION), 
															this.gameObject, 
															"BtnProcess_BoardPhoto" );
						}else{
							if( GlobalData.instSystem ){
								// Image buffers are cleared so a later privacy confirmation takes
								// the text upload path in BtnProc_PrivacyBoard.
								eraseImageData = null;
								warehouseData = null;
								
								// 첫 등록때만 짧은글을 유지, 그외는 전체 노출
								if( GlobalData.premiumChat && nameCount == 0){
									PopupPrivacyBoard();
								}
								else{
									shortTimeMessage.OpenShortTimePopup(	GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REG_BULLETIN_BOARD), 
																	GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REG_POP_DESC2), 
																	GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REGISTRATION), 
																	this.gameObject, 
																	"BtnProc_PrivacyBoard" );
								}
								
								NxSoundMgr.CreateObject().Play( "PopupOpen" );
							}else{
								shortTimeMessage.OpenShortTimePopup(	GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REG_BULLETIN_BOARD), 
																GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REG_POP_DESC2), 
																GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REGISTRATION), 
																this.gameObject, 
																"BtnProcess_BoardPhoto" );
							
								// 강제 설정
								shortTimeMessage.popup.titleLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ALL_SEE);
								// After opening the popup its title text is replaced, the title is
								// hidden and the info label is moved to the center.
								shortTimeMessage.popup.titleLabel.transform.localPosition = new Vector3(0,globalData.SHORT_Y+32,0);
								shortTimeMessage.popup.titleLabel.enabled = false;
								shortTimeMessage.popup.infoLabel.transform.localPosition = new Vector3(0,0,0);
							}
						}
					}
					else{
							// Replies always go through the comment guide popup to
							// BtnProcess_BoardPhoto, whose deny path uploads text.
							shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INFO_MSG), 
															GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.COMMENT_GUIDE_MSG), 
															GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REGISTRATION), 
															this.gameObject, "BtnProcess_BoardPhoto" );
					}
				} 
			}
		}
	}
			
	/// <summary>
	/// lastWindow must be a valid position in currentItems, because the pending entry there is
	/// removed. Afterwards there is no pending entry, and lastWindow is kINVALID.
	/// </summary>
	public void CancelInputBoard()
	{
		eraseSwitch = 0;
		eraseGlobal = false;
		shortTimeMessage.Close_Popup();
		shortTimeMessage.SetMessage( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CANCELED_MSG), globalData.COLOR_RED );
		
		currentItems.RemoveAt(lastWindow);			
		selectedItem = null;
		lastWindow = kINVALID;
		
		SetTextBoard_Restore();
	}
	
	
	private void BtnProcess_HidePhoto(GameObject obj)
	{
		shortTimeMessage.Close_Popup();
		if(obj.name == "confirm"){
			UploadBoardText();
		}
		else if(obj.name == "deny"){
			CancelInputBoard();
		}
		NxSoundMgr.CreateObject().Play( "PopupOpen" );
	}
		
	/// <summary>
	/// Image buffers are cleared before branching, so confirm starts a fresh photo selection
	/// through PortraitBtnProc and deny sends text only.
	/// </summary>
	private void BtnProcess_BoardPhoto(GameObject obj)
	{
		warehouseData = null;
		eraseImageData = null;
		shortTimeMessage.Close_Popup();
		if(obj.name == "confirm"){
			PortraitBtnProc(obj);
		}
		else if(obj.name == "deny"){
			// 짧은글 보내기를 누름
			if(GlobalData.premiumChat){
				PopupPrivacyBoard();
			}
			else{
				UploadBoardText();
			}
		}
		
		NxSoundMgr.CreateObject().Play( "PopupOpen" );
	}
	
	private void BtnProcess_BoardReply(GameObject obj)
	{
		if(obj.name == "confirm"){
			// Sets the privacy code to EVERY_SEE before uploading, because UpdateBoard and
			// UpdateBoardTo send nameCount with the post.
			nameCount = (int)ePrivacy.EVERY_SEE;
			UploadBoardText();
			shortTimeMessage.Close_Popup();
		}
		else if(obj.name == "deny"){
			CancelInputBoard();
		}
		NxSoundMgr.CreateObject().Play( "PopupOpen" );
	}
		
	private bool isThemeTalkCode(int code)
	{
		// Half-open range: kMIRROR_THEME_INSTANT is included and kMIRROR_BIRTHDAY_GET is excluded.
		return ((code >= kMIRROR_THEME_INSTANT && code < kMIRROR_BIRTHDAY_GET) ? (bool)true : (bool)false);
	}
		
	private void PopupPrivacyBoard()
	{
		// With a nonzero privacy code and a pending entry whose queryInstance is a theme code, the
		// popup is skipped. Text is uploaded when warehouseData is null, otherwise the photo is
		// uploaded with idx kNULL.
		if(nameCount != 0)
		{
			if(lastWindow >= kNULL && isThemeTalkCode(currentItems[lastWindow].queryInstance)){
				if(warehouseData == null){
					UploadBoardText();
				}else{
					UploadBoardPhoto(kNULL, eraseImageData, warehouseData);
				}
				return;
			}
		}
		
		
		shortTimeMessage.InActivePopupBox();
		shortTimeMessage.popupCamera.active = true;
		shortTimeMessage.blackMask.active = true;
		
		// The privacy prefab is created once and cached in replyBoardItem; its children are
		// matched by name into replyParts, so those names must match replyPartNames.
		if (null == replyBoardItem)
		{
			UILabel prefabLabel;
			replyBoardItem = shortTimeMessage.Add_ShortTimePrefab(	"PsBoard_Privacy",
										this.gameObject, 
										"BtnProc_PrivacyBoard", out prefabLabel );
		
			for(int i = 0; i < replyBoardItem.transform.GetChildCount(); i++)
			{
				Transform child = replyBoardItem.transform.GetChild(i);
				if(child.name == replyPartNames[0]){
					replyParts[0] = child;
				}
				if(child.name == replyPartNames[1]){
					replyParts[1] = child;
				}
				if(child.name == replyPartNames[2]){
					replyParts[2] = child;
				}
				if(child.name == replyPartNames[3]){
					replyParts[3] = child;
				}
			}
		}
		
		for(int j = 0; j < replyParts[0].GetChildCount(); j++){
			UILabel tgLabel = replyParts[0].transform.GetChild(j).GetComponent<UILabel>();
			
			if(null != tgLabel){
				// The label text under the first part depends on whether primeCode is at least 1.
				if(GlobalData.t_playerBlogData.primeCode >= 1){
					tgLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.OPEN_ALL_VIEW );
				}else{
					tgLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.OPEN_ALL_VIEW_SILVER_PERIOD );
				}
			}
		}
		
		replyBoardItem.SetActiveRecursively(true);
		replyBoardItem.GetComponent<Animation>().Play();

		// The radio highlights the EVERY_SEE slot, while nameCount becomes PREMIUM; a later radio
		// tap replaces nameCount with GetPrivateCode of that slot.
		PopupPrivacyBoard_SetRadio( (int)ePrivacy.EVERY_SEE);
		nameCount = (int)ePrivacy.PREMIUM;
	}
	
	/// <summary>
	/// The ePrivacy values from PREMIUM to SPECIFIED_FRIENDS are used directly as replyParts
	/// positions, so they must stay within its four slots. The slot equal to radioNum gets the
	/// checked sprite and color_T; every other slot gets the normal sprite and color_F.
	/// </summary>
	private void PopupPrivacyBoard_SetRadio(int radioNum){
		Color color_F = new Color32(255,200,190,255);
		Color color_T = new Color32(240,189,138,255);
			
		for(int i = (int)ePrivacy.PREMIUM; i <= (int)ePrivacy.SPECIFIED_FRIENDS; i++){
			Transform parentChild = replyParts[i];
			
			for(int j = 0; j < parentChild.GetChildCount(); j++){
				UILabel label = parentChild.GetChild(j).GetComponent<UILabel>();
				UISprite sprite = parentChild.GetChild(j).GetComponent<UISprite>();
				
				if(i == radioNum){
					if(null != label)		label.color = color_T;
					if(null != sprite)		sprite.spriteName = "w_privacy_check";
				}else{
					if(null != label)		label.color = color_F;
					if(null != sprite)		sprite.spriteName = "w_privacy_nomal";
				}
			}
		} 
	}
	
	
	private void BtnProc_PrivacyBoard(GameObject obj)
	{
		// The upload is sent before the popup closes. warehouseData decides between text and
		// photo, as in PopupPrivacyBoard.
		if(obj.name == "btn_ok"){
			if(warehouseData == null){
				UploadBoardText();
			}else{
				UploadBoardPhoto(kNULL, eraseImageData, warehouseData);
			}
			
			shortTimeMessage.Close_Popup();
			return;
		}else if(obj.name == "btn_cancel"){
			CancelInputBoard();
			return;
		}
		
		// Any other button is treated as a radio choice when its name matches a replyPartNames
		// entry.
		for(int i = 0; i < replyPartNames.Length; i++)
		{
			if(obj.name == replyPartNames[i]){
				PopupPrivacyBoard_SetRadio(i);
				
				nameCount = (int)GetPrivateCode(i);
				break;
			}
		}
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// A new post goes to UpdateBoard with idx kNULL. A reply passes the parent's index and uses
	/// UpdateBoardTo when the pending entry has a non-empty drp. The board is restored at once,
	/// before the server answers.
	/// </summary>
	private void UploadBoardText()
	{
		BlogBoard_ITEM compareBoard = currentItems[lastWindow];
		if(nextContainer < kNULL){
			UpdateBoard(compareBoard.drk, kNULL, null, null);
		}else{
			
			if(currentItems[lastWindow].drp != null && currentItems[lastWindow].drp != string.Empty)
				UpdateBoardTo(compareBoard.drk, currentItems[nextContainer].index,
						currentItems[lastWindow].drp, currentItems[lastWindow].dro);
			else UpdateBoard(compareBoard.drk, currentItems[nextContainer].index, null, null);
		}
		SetTextBoard_Restore();
	}
	
	private void UploadBoardPhoto(int idx, Texture2D texThumb, Texture2D tex)
	{		
		// Photo with text uses idx at or below kNULL and is sent only for a new post, not a reply; an
		// idx above kNULL sends the photo with an empty note.
		if(lastWindow >= kNULL && idx <= kNULL){
			// A reply (nextContainer at or above kNULL) with idx at or below kNULL sends nothing.
			// Example: lastWindow kINVALID and idx equal to kNULL skip this branch and send an
			// empty note.
			BlogBoard_ITEM compareBoard = currentItems[lastWindow];
			if(nextContainer < kNULL){
				UpdateBoard(compareBoard.drk, idx, texThumb, tex);
			}
		}else if(idx >= kNULL){
			UpdateBoard(string.Empty, idx, texThumb, tex);
		}	
	}
	
	
	/// <summary>
	/// Needs selectedItem and a valid lastWindow. For a reply, the entry is linked to its parent
	/// through nameEnabled and copies the parent's childLock.
	/// </summary>
	private void CompletedBoardText()
	{
		UILabel thislabel = selectedItem.GetComponent<UILabel>();
		BlogBoard_ITEM tempBoard = currentItems[lastWindow];
		tempBoard.drk = thislabel.text;
		tempBoard.writeDone = true;
		tempBoard.sent_time = GlobalData.GetServerTime();
		tempBoard.childFilter = kNULL;
		if(nextContainer >= kNULL){
			tempBoard.nameEnabled = currentItems[nextContainer].index;
			tempBoard.childLock = currentItems[nextContainer].childLock;
			tempBoard.nextQuery = kNULL;
		}
	
		// The changed entry is written back with remove and insert at the same position, so
		// lastWindow still points to it for the upload.
		currentItems.RemoveAt(lastWindow);
		
		currentItems.Insert(lastWindow, tempBoard);

		// The input is locked and grayed out so it cannot be edited while the upload is pending.
		selectedItem.GetComponent<UIInput>().enabled = false;		
		selectedItem.GetComponent<BoxCollider>().enabled = false;
		selectedItem.GetComponent<UILabel>().color = new Color(	globalData.COLOR_GRAY,
																globalData.COLOR_GRAY, 
																globalData.COLOR_GRAY, 
																globalData.COLOR_GRAY);
		selectedItem = null;
	}
	
	public bool RequestBoard(int idx, int type)
	{
		if(isRefreshing)  return false;
		
		// With a negative idx and a positive doneImage, the request is anchored on doneImage with
		// sortingKey kNULL; otherwise it is anchored on idx. A negative idx sets removeFlag in
		// both cases.
		if(idx < kNULL && doneImage > kNULL){
			backupIndex = doneImage;
			sortingKey = kNULL;
			presetQuery= nameNext;
			removeFlag = true;
		}
		else{
			backupIndex = idx;
			sortingKey = nameNext;
			presetQuery= captionCollection;
			
			if(idx < kNULL){
				removeFlag = true;
			}
		}
		
		refreshOption = type;
		cameraEnabled = variableDisposed;
		// A PICTURE request replaces optionCode and sends BOARD_LIST_FRESH as presetQuery.
		if(type == (int)eTheme.PICTURE){
			optionCode = userHisValue;
			presetQuery = (int)BOARD_REQUEST.BOARD_LIST_FRESH;
		}else{
			optionCode = kEMPTY;
		}
		
		GlobalData.dataProtocol.ReplaceStream(profileBox.drs, 
									backupIndex, 
									sortingKey, 
									kNULL, 
									presetQuery, 
									optionCode, 
									type, 
									cameraEnabled, 
									this.Recv_sendReqBoard, 
									this.Error_sendReqBoard );
		
		// isRefreshing stays set until a receive handler or the last retry clears it; while it is set,
		// RequestBoard returns false and other requests are skipped.
		isRefreshing = true;
		// Retries count up from kNULL until requestCount reaches dRETRY; the request fields above
		// are kept so Error_sendReqBoard can resend them.
		requestCount = kNULL;
		
		return true;
	}
	
	public bool RequestBoard(int idx)
	{
		int type = (int)eTheme.BOARD;
		// The guest board asks for the GUEST theme; every other board asks for BOARD.
		if(boardType == eBLOG_BOARD.nameEnabled){
			type = (int)eTheme.GUEST;
		}
		
		return RequestBoard(idx, type);
	}
	
	private void Error_sendReqBoard()
	{
		// Resends with the stored fields until requestCount reaches dRETRY, then shows a receive
		// failure and clears isRefreshing.
		if (requestCount < dRETRY)
		{
			requestCount++;

			GlobalData.dataProtocol.ReplaceStream(profileBox.drs, 
										backupIndex, 
										sortingKey, 
										kNULL, 
										presetQuery, 
										optionCode, 
										refreshOption, 
										cameraEnabled, 
										this.Recv_sendReqBoard, 
										this.Error_sendReqBoard );

			return;
		}
		
		shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SER_RECEV_FAIL), globalData.COLOR_RED);
		isRefreshing = false;
	}
	
	// 댓글을 위한 게시물 재검색
	private void RequestBoardReply(int idx)
	{
		if(isRefreshing) return;
		
		int lastIndex = 0;
		// Finds the first top-level entry (drf false) whose index equals idx; if there is none,
		// nothing is sent.
		for(;lastIndex < currentItems.Count; lastIndex++){
			if(	currentItems[lastIndex].index == idx && currentItems[lastIndex].drf == false ){
				break;
			}
		}
		if(lastIndex == currentItems.Count)return;
		
		int lastNext = kNULL;
		int lastBoard= kNULL;
		int offset = lastIndex+1;
		// Scans only the replies directly after that post, stopping at the first entry that is not
		// a reply to idx; the last match supplies nextQuery.
		for(; offset < currentItems.Count; offset++){
			if(	currentItems[offset].nameEnabled == idx && currentItems[offset].drf == true){
				lastNext = currentItems[offset].nextQuery;
				lastBoard= offset;
				continue;
			}
			break;
		}
		if(lastBoard == 0) return;
		
		// The reload starts just after the last loaded reply. Example: a last reply with nextQuery
		// 7 gives captionSnippet 8.
		captionSnippet = lastNext+1;
		backupIndex = idx;
		
		cameraEnabled = variableDisposed;
		GlobalData.dataProtocol.ReplaceStream(profileBox.drs, 
									backupIndex, 
									nameNext, 
									captionSnippet, 
									queryCache, 
									kEMPTY, 
									(int)BOARD_REQUEST.BOARD_LIST_FRESH, 
									cameraEnabled, 
									this.Recv_sendReqBoardReply, 
									this.Error_sendReqBoardReply );
		

		requestCount = kNULL;
		isRefreshing = true;
	}

	private void Error_sendReqBoardReply()
	{
		// Resends with the stored backupIndex, captionSnippet and cameraEnabled until requestCount
		// reaches dRETRY.
		if (requestCount < dRETRY)
		{
			requestCount++;
			GlobalData.dataProtocol.ReplaceStream(profileBox.drs, 
										backupIndex, 
										nameNext, 
										captionSnippet, 
										captionCollection, 
										kEMPTY, 
										(int)BOARD_REQUEST.BOARD_LIST_FRESH, 
										cameraEnabled, 
										this.Recv_sendReqBoardReply, 
										this.Error_sendReqBoardReply );

			return;
		}

		shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SER_RECEV_FAIL), globalData.COLOR_RED);
		isRefreshing = false;
	}
	// 댓글을 위한 게시물 재검색 끝
	
	
	
	private void UpdateBoard(string note, int idx, Texture2D texThumb, Texture2D tex)
	{
		// If a request is already running the call is dropped with no loading text, and the
		// pending entry stays as it is.
		if(isRefreshing) return;
		
		isRefreshing = true;	
		profileBox.dwc.Net_LoadingONText(

			GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UPLOADING_WAIT));

		// Both textures are needed for the photo upload through AllocateTreeNode; otherwise only
		// the text is sent through BatchBuildBitmap. nameCount goes along as the privacy code.
		if(null != texThumb && null != tex){
			GlobalData.dataProtocol.AllocateTreeNode(profileBox.drs, note, idx, 
										GlobalData.t_playerBlogData.primeCode, 
										GlobalData.t_playerBlogData.childFilter,
										nameCount, 
										variableDisposed, texThumb, tex, 
										this.Recv_sendUpdateBoard, 
										this.Error_sendUpdateBoard );
		}else{
			GlobalData.dataProtocol.BatchBuildBitmap(profileBox.drs, note, idx, 
										GlobalData.t_playerBlogData.primeCode, 
										GlobalData.t_playerBlogData.childFilter,
										nameCount, 
										variableDisposed, 
										this.Recv_sendUpdateBoard, 
										this.Error_sendUpdateBoard );
		}
	}
	
	/// <summary>
	/// Same guard and loading text as UpdateBoard, but it also sends the target touid and tonickid;
	/// the reply goes to the same handlers.
	/// </summary>
	private void UpdateBoardTo(string note, int idx, string touid, string tonickid){
		if(isRefreshing) return;
		
		isRefreshing = true;
		profileBox.dwc.Net_LoadingONText(
			
			GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UPLOADING_WAIT));
		
		GlobalData.dataProtocol.LoadAssistant(profileBox.drs, note, idx, touid, tonickid,
										GlobalData.t_playerBlogData.primeCode, 
										GlobalData.t_playerBlogData.childFilter,
										nameCount, 
										variableDisposed, 
										this.Recv_sendUpdateBoard, 
										this.Error_sendUpdateBoard );
	}

	private void Recv_sendUpdateBoard(string xmlData){
		// isRefreshing and the loading text are cleared first, so the early returns below still
		// unlock the board.
		isRefreshing = false;
		profileBox.dwc.Net_LoadingOFF();
		requestCount = kNULL;
		
		if(null == xmlData){
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.READBULLETIN) );return;
		}
	
		XmlDocument xmlDoc = new XmlDocument();
		try{
			xmlDoc.LoadXml(xmlData);
		}catch(XmlException){
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SERVERREADMORE), xmlData );
			return;
		}	

		XmlNode xmlRoot = xmlDoc.FirstChild;		
		XmlNode errorCode = xmlRoot.SelectSingleNode("ErrorCode");
		string ERROR_CODE = errorCode.InnerText;
		XmlNode querySet = xmlRoot.SelectSingleNode("MemberList");
		string MEMBER_LIST = querySet.InnerText;

		int errorID = int.Parse(ERROR_CODE);
		int memberListID = int.Parse(MEMBER_LIST);
		if(1 == errorID){
			XmlNode xmlCode= xmlRoot.SelectSingleNode("secretcode");
			XmlNode xmlPhoto=xmlRoot.SelectSingleNode("fileportrait");
			
			// Success branch: an optional secretcode node gives the new index, and an optional
			// non-empty fileportrait other than the literal toll00 registers the local textures
			// and sets drl.
			int lastWinIDX = childVersion;
			// childVersion, when set, overrides lastWindow as the entry to update; it is reset to
			// kINVALID on success and on failure.
			if(lastWinIDX < kNULL)lastWinIDX = lastWindow;
			
			bool btyne = false;
			BlogBoard_ITEM copyBoard = currentItems[lastWinIDX];
			
			if(null != xmlPhoto)
			{
				if(xmlPhoto.InnerText != string.Empty){
					if(xmlPhoto.InnerText != "toll00"){
						portraitMgr.FilePortrait_AddTexture(xmlPhoto.InnerText, eraseImageData, warehouseData);
						copyBoard.drl = xmlPhoto.InnerText;
						btyne = true;
					}
				}
			}
			
			if(null != xmlCode){
				copyBoard.index = int.Parse(xmlCode.InnerText);
				btyne = true;
			}
			
			if(btyne){
				// The entry is written back only when one of those nodes changed it. A
				// queryInstance of 0 takes the current privacy code, and lastColor is rebuilt from
				// drk.
				if(copyBoard.queryInstance == 0){copyBoard.queryInstance = nameCount;}
				
				copyBoard.lastColor = SetText_DecodeURL(null, copyBoard.drk);				
				
				currentItems.RemoveAt(lastWinIDX);
				currentItems.Insert(lastWinIDX, copyBoard);
				
				SetTextBoard_Restore();
			}
			
			// A WRITEBOARD plane clears its four drawing lists after a successful post.
			if(myPlaneType == eProfilePlaneType.WRITEBOARD){
				paintCount.Clear();
				strokeArray.Clear();
				eraseCount.Clear();
				kernelArray.Clear();
			}
			
			lastWindow = kINVALID;
			childVersion=kINVALID;
			if(profileBox.dvf != null){
				profileBox.dvf.displayUpdate = false;
			}
			shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BULLETIN_REPORT), globalData.COLOR_GREEN);
			
			if(copyBoard.drf == false && boardType != eBLOG_BOARD.nameEnabled){
				// Top-level posts on the non-guest board are recorded in allPopMessage with the
				// server time, only the first time for each index.
				if(GlobalData.allPopMessage.ContainsKey(copyBoard.index) == false){
					GlobalData.allPopMessage.Add(copyBoard.index, GlobalData.GetServerTime());
				}
			}
			
			if(boardType == eBLOG_BOARD.nameEnabled){
				PBLogManager.Add_GuestBoard(profileBox.drs, profileBox.GetProfileNickName());
			}else{
				if(copyBoard.drf == true && nextContainer >= kNULL){
					PBLogManager.Add_Reply(profileBox.drs, profileBox.GetProfileNickName(), currentItems[nextContainer].index);
				}	
			}
		}else{
			//ERROR
			if(memberListID == 0){
				shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.UPLOAD_FAIL), globalData.COLOR_RED);
			}
			else if(memberListID == 5){
				shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BLOG_GRADE_CHANGED), globalData.COLOR_RED);				
			}
			else if(memberListID == 9){
				shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CONTENTS_ENCORED), globalData.COLOR_RED);
			}
			else{
				shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.HAS_FAIL), globalData.COLOR_RED);
			}
			
			currentItems.RemoveAt(lastWindow);
			selectedItem = null;
			lastWindow = kINVALID;
			childVersion = kINVALID;
			
			SetTextBoard_Restore();
		}
		
		// Reached by both branches but not by the early returns above, which keep the erase state
		// and image buffers.
		eraseSwitch = 0;
		eraseGlobal = false;
		warehouseData = null;
		eraseImageData = null;
	}
		
	/// <summary>
	/// No retry here. Unlike the failure branch above, currentItems, lastWindow and the image
	/// buffers are left as they are; only the busy flag and loading text are cleared.
	/// </summary>
	private void Error_sendUpdateBoard()
	{
		isRefreshing = false;
		profileBox.dwc.Net_LoadingOFF();
				
		NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.REGISTREAD_FAIL) );
	}
}
