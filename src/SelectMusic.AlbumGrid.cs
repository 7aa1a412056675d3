/*
 * Runs the album grid of the music select screen: play-list editing, the sort popup, the lock
 * popup, and a recycled pool of album tiles that scrolls with a camera. CreateAlbumItem builds a
 * fixed pool of tiles. RefreshMusicItems resets the camera and fills the pool through SetAlbums.
 * As the camera crosses columns, RepositionItems and SetPanelRow move and rebind tiles, and
 * rabiLineIndex records which song each tile shows. Cover materials are cached per album path in
 * albumMaterials once LoadAlbumImages has stored the asset bundle. The sort popup stores its
 * choice in GlobalData.nameHandle, and SortMusicList reads it only when the sort button is
 * pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SelectMusic : MonoBehaviour {

	/// <summary>
	/// Has three exits. When idPosition differs from atl it only opens the sort popup. When auf is
	/// false it shows a short notice and stops. Otherwise it toggles editing. SetPlayInfoBox(null)
	/// at the end is reached only on the toggle path, because the two earlier branches return.
	/// </summary>
	void BtnLatelyProcess (GameObject obj){
		if(GlobalData.myAccountInfo.idPosition != GlobalData.myAccountInfo.atl){
			OpenMusicSortPopup();
			return;
		}
		
		if( false == GlobalData.myAccountInfo.auf ){
			string messageText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98394));
			string subTittle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98398));
			messagePopup.OpenShortTimePopup( messageText, null, subTittle, null,null);
			messagePopup.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(98402));
			messagePopup.blackMask.active = j.SelectionStream.ShowForm(98406) != 0;
			return;
		}
		
		// lowResourceDevice (the name MusicItem reads) marks play-list editing mode; this branch
		// ends editing and saves, the else branch starts it.
		if(lowResourceDevice){
			ListMusicPlayEnd();
			
			// Clearing before the refill means songs removed while editing do not stay in
			// GlobalData.ahv, which is rebuilt from holdMusicKeys in the same order.
			GlobalData.ahv.Clear();
			for(int i=j.SelectionStream.ShowForm(98410);i<holdMusicKeys.Count;i+=j.SelectionStream.ShowForm(98414)){
				string musicName = holdMusicKeys[i];
				GlobalData.ahv.Add(musicName);
			}
			// With a non-empty list the message concatenates the title, the list's count and two
			// more texts; with an empty list only one title text is shown.
			if( GlobalData.ahv.Count > j.SelectionStream.ShowForm(98418) ){
				string tittle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98422));
				string messageText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98426));
				string subTittle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98430));
				messagePopup.SetMessage( tittle + j.PaneLoader.ShowForm(4084) + GlobalData.ahv.Count + messageText + j.PaneLoader.ShowForm(148588) + subTittle, j.SelectionStream.gpp(98462));
			}else{
				string tittle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98466));
				messagePopup.SetMessage( tittle, j.SelectionStream.gpp(98470));
			}
			
			messagePopup.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(98474));
			messagePopup.messageBox.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(98478) != 0;
			messagePopup.blackMask.active = j.SelectionStream.ShowForm(98482) != 0;
			
			// Saving comes after GlobalData.ahv is rebuilt, so the stored play list is the edited
			// selection; the BGM is then stopped and started again through InitAssetBGM.
			GlobalMusicManager.SaveMusicPlayList();
			GlobalData.ahw = j.SelectionStream.ShowForm(98486);
			GlobalMusicManager.StopAssetBGM ();
			GlobalMusicManager.InitAssetBGM (j.SelectionStream.gpp(98490));
		}else{
			eht.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98494));
			lowResourceDevice = j.SelectionStream.ShowForm(98498) != 0;
			// musicList is switched to holdMusicList before the category buttons are refreshed and
			// the grid is redrawn below.
			musicList = holdMusicList;
			eia = j.SelectionStream.ShowForm(98502) != 0;
			RefreshCategoryBtn(null);
			// holdMusicKeys is rebuilt in GlobalData.ahv order, keeping only names that match some
			// musicIndex in musicList; unmatched names are dropped, and a name listed twice in ahv
			// is added twice.
			holdMusicKeys.Clear();
			for(int listIndex=j.SelectionStream.ShowForm(98506);listIndex<GlobalData.ahv.Count;listIndex+=j.SelectionStream.ShowForm(98518)){
				string musicName = GlobalData.ahv[listIndex];
				for(int k=j.SelectionStream.ShowForm(98510);k<musicList.Count;k+=j.SelectionStream.ShowForm(98514)){
					if(musicList[k].musicIndex == musicName){
						holdMusicKeys.Add(musicName);
						break;
					}
				}
			}
			// Passing the full musicList count makes every song visible while editing.
			RefreshMusicItems( musicList.Count );
			
			string messageText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98522));
			string subTittle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98526));
			messagePopup.OpenShortTimePopup( messageText, subTittle, null,null,null);
			messagePopup.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(98530));
			messagePopup.blackMask.active = j.SelectionStream.ShowForm(98534) != 0;
		}
		SetPlayInfoBox(null);
	}
	
	/// <summary>
	/// Hides the other popup boxes and shows the popup camera and mask. It then builds the sort
	/// popup on first use, plays its animation and click sound, and marks the option currently
	/// stored in GlobalData.nameHandle.
	/// </summary>
	void OpenMusicSortPopup (){
		messagePopup.InActivePopupBox();
		messagePopup.popupCamera.active = j.SelectionStream.ShowForm(98538) != 0;
		messagePopup.blackMask.active = j.SelectionStream.ShowForm(98542) != 0;
	
		//Prefabチェック
		if( null == lockID ){
			UILabel titleText;
			// Runs only while lockID is null, so the prefab and the child scan below happen once;
			// later openings reuse lockID and the cached rabiTransforms.
			lockID = messagePopup.Add_ShortTimePrefab(j.PaneLoader.ShowForm(148605),this.gameObject,j.PaneLoader.ShowForm(148634), out titleText);
			
			// Only direct children of the popup are checked; a child whose name matches an entry
			// of rabiLatelyConditionObjPathFormat is stored in the matching rabiTransforms slot.
			for(int i = j.SelectionStream.ShowForm(98546); i < lockID.transform.GetChildCount();i += j.SelectionStream.ShowForm(98598)){
				Transform child = lockID.transform.GetChild(i);
				if(child.name == rabiLatelyConditionObjPathFormat[j.SelectionStream.ShowForm(98550)]){
					rabiTransforms[j.SelectionStream.ShowForm(98554)] = child;
				}
				if(child.name == rabiLatelyConditionObjPathFormat[j.SelectionStream.ShowForm(98558)]){
					rabiTransforms[j.SelectionStream.ShowForm(98562)] = child;
				}
				if(child.name == rabiLatelyConditionObjPathFormat[j.SelectionStream.ShowForm(98566)]){
					rabiTransforms[j.SelectionStream.ShowForm(98570)] = child;
				}
				if(child.name == rabiLatelyConditionObjPathFormat[j.SelectionStream.ShowForm(98574)]){
					rabiTransforms[j.SelectionStream.ShowForm(98578)] = child;
				}
				if(child.name == rabiLatelyConditionObjPathFormat[j.SelectionStream.ShowForm(98582)]){
					rabiTransforms[j.SelectionStream.ShowForm(98586)] = child;
				}
				if(child.name == rabiLatelyConditionObjPathFormat[j.SelectionStream.ShowForm(98590)]){
					rabiTransforms[j.SelectionStream.ShowForm(98594)] = child;
				}
			}
		}
		
		//アクティブ化
		lockID.SetActiveRecursively(j.SelectionStream.ShowForm(98602) != 0);
		// The animation is replayed on every opening, not just the first.
		lockID.GetComponent<Animation>().Play();
		
		soundMgr.Play(j.PaneLoader.ShowForm(33589));
		
		//必要なパラメータの設定
		PopupMusicSort_SetRadio( GlobalData.nameHandle );
		
	}
	
	/// <summary>
	/// Recolors every child of every radio group. Children of the group whose index equals radioNum
	/// get the white label and one sprite name, and all other groups get black and the other
	/// sprite. Children lacking a UILabel or a UISprite skip that part. A radioNum matching no
	/// group leaves every group unselected.
	/// </summary>
	private void PopupMusicSort_SetRadio(int radioNum){
		Color	black	= new Color32( (byte)j.SelectionStream.ShowForm(98606), (byte)j.SelectionStream.ShowForm(98610), (byte)j.SelectionStream.ShowForm(98614), (byte)j.SelectionStream.ShowForm(98618) );
		Color	white	= new Color32( (byte)j.SelectionStream.ShowForm(98622), (byte)j.SelectionStream.ShowForm(98626), (byte)j.SelectionStream.ShowForm(98630), (byte)j.SelectionStream.ShowForm(98634) );
		
		// Requires every rabiTransforms slot to have been filled by the child scan in
		// OpenMusicSortPopup, since each slot is dereferenced here.
		for(int col = j.SelectionStream.ShowForm(98638); col < rabiTransforms.Length; col+= j.SelectionStream.ShowForm(98650)){
			Transform	radioGroup	= rabiTransforms[col];
			for(int k = j.SelectionStream.ShowForm(98642); k < radioGroup.GetChildCount(); k += j.SelectionStream.ShowForm(98646)){
				UILabel		label	= radioGroup.GetChild(k).GetComponent<UILabel>();
				UISprite	sprite		= radioGroup.GetChild(k).GetComponent<UISprite>();
				// radioNum is compared with the index into rabiTransforms, so rabiTransforms and rabiLatelyConditionObjPathFormat must keep the same
				// order.
				if( col == radioNum ){
					if(label != null){
						label.color = white;
					}
					if(sprite != null){
						sprite.spriteName = j.PaneLoader.ShowForm(126374);
					}
				}else{
					if(label != null){
						label.color = black;
					}
					if(sprite != null){
						sprite.spriteName = j.PaneLoader.ShowForm(126425);
					}
				}
			}
		}
	
	
	}
	/// <summary>
	/// Dispatches on the pressed object's name: the sort button applies the stored option, the
	/// close button only closes, and any other name is tried as a radio option. Choosing a radio
	/// option changes only GlobalData.nameHandle and the visuals; musicList order changes only when
	/// the sort button is pressed.
	/// </summary>
	void BtnProc_MusicSort(GameObject obj){
		//並び替えボタンが押された場合
		
		if(obj.name == j.PaneLoader.ShowForm(32967)){
			SortMusicList();
			messagePopup.Close_Popup();
			// The grid is refreshed after sorting so the tiles are rebound to the new order.
			RefreshMusicItems(musicList.Count);
			return;
		}
		if(obj.name == j.PaneLoader.ShowForm(33851)){
			messagePopup.Close_Popup();
			return;
		}
		
		// A button whose name matches no entry in rabiLatelyConditionObjPathFormat changes nothing.
		for(int i = j.SelectionStream.ShowForm(98654); i < rabiLatelyConditionObjPathFormat.Length; i += j.SelectionStream.ShowForm(98658)){
			if(obj.name == rabiLatelyConditionObjPathFormat[i]){
				// The matched index serves both as the radio group index and as the sort key that
				// SortMusicList switches on.
				PopupMusicSort_SetRadio(i);
				GlobalData.nameHandle = i;
				break;
			}
		}
	}
	void SortMusicList(){
		// Values 0 to 5 pick a comparer; any other value matches no case and leaves musicList in
		// its current order.
		switch(GlobalData.nameHandle){
			case 0:
				musicList.Sort(new MusicSortIndex());
			break;
			case 1:
				musicList.Sort(new MusicSortEasy());
			break;
			case 2:
				musicList.Sort(new MusicSortNormal());
			break;
			case 3:
				musicList.Sort(new MusicSortHard());
			break;
			case 4:
				musicList.Sort(new MusicSortExtream());
			break;
			case 5:
				musicList.Sort(new MusicSort5k());
			break;
		}
	}
	
	void RequestTogether(int range){
		// Success goes to Recv_sendReqScoreTogether and failure to Error_sendReqScoreTogether.
		GlobalData.dataProtocol.FindPartition(j.SelectionStream.ShowForm(98662), Recv_sendReqScoreTogether, Error_sendReqScoreTogether);
	}
	
	void Error_sendReqScoreTogether(){
	}

	void IsWriteExternalMP3(string msg){
		// Triggered by the Android plugin's write-permission event; the download starts only when
		// msg equals the expected text exactly, and eid is reset on both paths.
		bool canMessage = msg.Equals(j.PaneLoader.ShowForm(3225));
		
		//Write許可された
		if(canMessage){
			DoDownLoadMP3();
		}else{
			messagePopup.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98678)), j.SelectionStream.gpp(98682));
		}
		
		eid = j.SelectionStream.ShowForm(98686) != 0;
	}
	
	void DoDownLoadMP3(){
		// The same soundPath is appended to both base strings by plain concatenation, so each base
		// must already end with its separator; selectedItem must be set before this runs.
		string url = GlobalData.resourceSvrURI + selectedItem.musicInfo.soundPath;
		string path = GlobalData.downloadPath + selectedItem.musicInfo.soundPath;
		DownLoadSound(url,path);
	}
	
	void OnEnable(){
		// Paired with OnDisable so the static event only reaches this instance while it is enabled
		// and does not keep a disabled one referenced.
		SOLMEVIAAndroidPluginManager.androidWriteExternalMemoryMP3+= IsWriteExternalMP3;	//Android戻りイベントに処理を登録
	}
	void OnDisable(){
		SOLMEVIAAndroidPluginManager.androidWriteExternalMemoryMP3-= IsWriteExternalMP3;	//Android戻りイベントに処理を削除
	}
	
	/*
		配置されているボタンのオブジェクトに画像を貼る処理
	*/
	void SetAlbums(){
		// Fills the first tiles with the first songs, clamping the count to the pool size. For
		// example, with visibleMusicCount 3 and a pool of 20, three tiles are filled. Covers are
		// applied only if the bundle is already loaded; otherwise LoadAlbumImages applies them
		// later.
		int pageLength = visibleMusicCount;
		if(pageLength > nCaseRabiCount){
			pageLength = nCaseRabiCount;
		}
		GlobalData.Log(j.PaneLoader.ShowForm(148676) + pageLength);
		for(int index = j.SelectionStream.ShowForm(98690); index < pageLength; index += j.SelectionStream.ShowForm(98702)){
			albumItems[index].GetComponent<MusicItem>().Set(musicList[index], j.SelectionStream.ShowForm(98694) != 0, index, j.SelectionStream.ShowForm(98698) * index, this);
			if(albumBundle != null){
				SetAlbumImage(albumItems[index].GetComponent<MusicItem>(),index);
			}
			rabiLineIndex[index] = index;
		}
	}
	
	/*
		楽曲のロック状態を更新
	*/
	void UpdateMusicLock(){
		// Recomputes saveHighScore for each song. In guest mode it depends only on whether
		// variableDisposed is zero. Otherwise a non-zero value is replaced once GetPlayYetCount
		// reports no remaining entries for that song and level. Writing back with RemoveAt then
		// Insert at the same index keeps the order and count of musicList.
		for(int index = j.SelectionStream.ShowForm(98706); index < musicList.Count; index += j.SelectionStream.ShowForm(98722)){
			MusicLoadManager.MusicInfo info = musicList[index];
			
			if(isGuestMode){
				if(info.variableDisposed == 0){
					info.saveHighScore = j.SelectionStream.ShowForm(98710);
				}else{
					info.saveHighScore = j.SelectionStream.ShowForm(98714);
				}
				
				musicList.RemoveAt(index);
				musicList.Insert(index, info);
			}else if(info.saveHighScore != 0){
				if(GetPlayYetCount(info.musicIndex, info.saveHighScore) == 0){
					info.saveHighScore = j.SelectionStream.ShowForm(98718);
					musicList.RemoveAt(index);
					musicList.Insert(index, info);
				}	
			}
		}
	}
	
	/*
		まだプレイしていない曲数をカウント
		
		@strPath    	楽曲パス
		@lockLevel		表示したい曲の解放レベル
		@return     	まだプレイしていない曲数
	*/
	int GetPlayYetCount(string strPath, int lockLevel){
		// While egn is set the count comes from a fixed value and rabiLatelyChecked is not refreshed.
		if(null !=clubPlay)
		{
			return j.SelectionStream.ShowForm(98726);
		}
		
		// The flags in rabiLatelyChecked are all reset before the scan, so after it returns they
		// describe only this song and lockLevel.
		int notPlayedCount = j.SelectionStream.ShowForm(98730);
		int playedCount = j.SelectionStream.ShowForm(98734);
		rabiLatelyChecked[j.SelectionStream.ShowForm(98738)] = rabiLatelyChecked[j.SelectionStream.ShowForm(98742)] = rabiLatelyChecked[j.SelectionStream.ShowForm(98746)] = rabiLatelyChecked[j.SelectionStream.ShowForm(98750)] =  rabiLatelyChecked[j.SelectionStream.ShowForm(98754)] = j.SelectionStream.ShowForm(98758) != 0;
		
		// Counts musicList entries with the same musicIndex, a levelNum above the threshold and
		// not above lockLevel, and a saveHighScore different from lockLevel. An entry counts as
		// not played when its score is below the level's needScore, when displayOrder is not an
		// integer, or when no score is recorded. levelNum is used directly as an index into
		// rabiLatelyChecked, so it must lie within that array.
		for(int index = j.SelectionStream.ShowForm(98762); index  < musicList.Count; index += j.SelectionStream.ShowForm(98802)){
			MusicLoadManager.MusicInfo info = musicList[index];

			if( (info.levelNum > j.SelectionStream.ShowForm(98766))  && (info.saveHighScore != lockLevel) ){

				if( info.musicIndex == strPath && info.levelNum <= lockLevel){
					int musicId;
					int score;
					int needScore;
					if(int.TryParse(info.displayOrder,out musicId) && GlobalData.aht!=null){
						// ハイスコア
						if(GlobalData.aht.TryGetValue(musicId,out score)){
							
							// One score threshold applies up to a certain level and a different
							// one above it.
							if(info.levelNum<=j.SelectionStream.ShowForm(98770)){
								needScore=j.SelectionStream.ShowForm(98774);
							}else{
								needScore=j.SelectionStream.ShowForm(98778);
							}
							
							if(score>=needScore){
								playedCount+=j.SelectionStream.ShowForm(98782);
							}else{
								rabiLatelyChecked[info.levelNum] = j.SelectionStream.ShowForm(98786) != 0;
								notPlayedCount+=j.SelectionStream.ShowForm(98790);
							}
							// Skips the fallback below so an entry with a recorded score is
							// counted only once.
							continue;
						}
					}
					rabiLatelyChecked[info.levelNum] = j.SelectionStream.ShowForm(98794) != 0;
					notPlayedCount+=j.SelectionStream.ShowForm(98798);
				}
			}		
		}
		
		return notPlayedCount;
	}
	
	/// <summary>
	/// Shows the lock popup for one song. It finds three icon sprites by child name and assigns an
	/// icon for each flag left false by GetPlayYetCount. Guest mode shows fixed text with all icons
	/// off; otherwise the text names the unmet requirement and the icons are laid out in a row.
	/// </summary>
	private void MusicLockPopup(MusicItem musicItem)
	{
		// Must run before the icons below, since it fills rabiLatelyChecked which decides which icons are shown.
		int notPlayedCount = GetPlayYetCount(musicItem.musicIndex, musicItem.saveHighScore);
		
		messagePopup.InActivePopupBox();
		
		messagePopup.popupCamera.active = j.SelectionStream.ShowForm(98806) != 0;
		messagePopup.blackMask.active = j.SelectionStream.ShowForm(98810) != 0;
		
		//Prefabチェック
		if( nextLine == null ){
			// eif is filled by Add_ShortTimePrefab only when the prefab is first created; later
			// openings reuse the label from that call.
			nextLine = messagePopup.Add_ShortTimePrefab(j.PaneLoader.ShowForm(148713),messagePopup.gameObject,j.PaneLoader.ShowForm(50921),out eif);
		}

		
		UISprite[] boxElements = new UISprite[j.SelectionStream.ShowForm(98814)];
		for(int i = j.SelectionStream.ShowForm(98818); i < nextLine.transform.GetChildCount(); i += j.SelectionStream.ShowForm(98850)){
			Transform child = nextLine.transform.GetChild(i);
			string childName = child.name;
			if(childName == j.PaneLoader.ShowForm(148742)){
				boxElements[j.SelectionStream.ShowForm(98838)] = child.GetComponent<UISprite>();
			}else if(childName == j.PaneLoader.ShowForm(148769)){
				boxElements[j.SelectionStream.ShowForm(98842)] = child.GetComponent<UISprite>();
			}else if(childName == j.PaneLoader.ShowForm(148796)){
				boxElements[j.SelectionStream.ShowForm(98846)] = child.GetComponent<UISprite>();
			}
		}
		// spriteCount advances only when an icon is assigned, so a level whose flag is true uses
		// no slot and the remaining icons follow on from one another.
		int spriteCount = j.SelectionStream.ShowForm(98854);
		if( false ==  rabiLatelyChecked[j.SelectionStream.ShowForm(98858)] ){
			boxElements[spriteCount].spriteName = j.PaneLoader.ShowForm(142602);
			spriteCount += j.SelectionStream.ShowForm(98862);
		}
		if( false ==  rabiLatelyChecked[j.SelectionStream.ShowForm(98866)] ){
			boxElements[spriteCount].spriteName = j.PaneLoader.ShowForm(142657);
			spriteCount += j.SelectionStream.ShowForm(98870);
		}
		if( false ==  rabiLatelyChecked[j.SelectionStream.ShowForm(98874)] ){
			boxElements[spriteCount].spriteName = j.PaneLoader.ShowForm(142716);
			spriteCount += j.SelectionStream.ShowForm(98878);
		}
		
		//表示メッセージ作成
		if(isGuestMode)
		{
			if(eif!=null)
			{
				eif.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98882));
				eif.transform.localPosition=new Vector3(j.SelectionStream.gpp(98886),j.SelectionStream.gpp(98890),j.SelectionStream.gpp(98894));
				eif.transform.localScale=new Vector3(j.SelectionStream.gpp(98898),j.SelectionStream.gpp(98902),j.SelectionStream.gpp(98906));
				eif.lineWidth = j.SelectionStream.ShowForm(98910);
			}
			
			for(int i = j.SelectionStream.ShowForm(98914); i < j.SelectionStream.ShowForm(98926); i += j.SelectionStream.ShowForm(98922)){
				boxElements[i].enabled = j.SelectionStream.ShowForm(98918) != 0;
			}			
		}else{
			//位置調整
			float x = j.SelectionStream.gpp(98930)* (notPlayedCount-j.SelectionStream.ShowForm(98934)) +  j.SelectionStream.gpp(98938);
			string message = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98942));
			// else-if chain: only the text for the first unmet flag is appended, even when several
			// are unmet.
			if(!rabiLatelyChecked[j.SelectionStream.ShowForm(98946)]){
				message += GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98950));
			}else if(!rabiLatelyChecked[j.SelectionStream.ShowForm(98954)]){
				message += GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98958));
			}else if(!rabiLatelyChecked[j.SelectionStream.ShowForm(98962)]){
				message += GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(98966));
			}
			if( eif != null ){
				eif.text = message;
			}

			for(int i=j.SelectionStream.ShowForm(98970);i<spriteCount;i+=j.SelectionStream.ShowForm(99002)){
				boxElements[i].enabled = j.SelectionStream.ShowForm(98974) != 0;
				// Scale comes from the sprite's inner rect times a factor, so each icon keeps its
				// atlas proportions.
				boxElements[i].transform.localScale = new Vector3(boxElements[i].sprite.inner.width * j.SelectionStream.gpp(98978), boxElements[i].sprite.inner.height * j.SelectionStream.gpp(98982), j.SelectionStream.gpp(98986));
				boxElements[i].transform.localPosition = new Vector3(x, j.SelectionStream.gpp(98990), j.SelectionStream.gpp(98994));
				x+= j.SelectionStream.gpp(98998);
			}
			
			//必要な分以外OFF
			for(int i=spriteCount;i<j.SelectionStream.ShowForm(99014);i+=j.SelectionStream.ShowForm(99010)){
				boxElements[i].enabled = j.SelectionStream.ShowForm(99006) != 0;
			}
		}
		
		//アクティブ化
		nextLine.SetActiveRecursively(j.SelectionStream.ShowForm(99018) != 0);
		nextLine.GetComponent<Animation>().Play();
		soundMgr.Play(j.PaneLoader.ShowForm(33589));
	}
	
	/*
		画像のボタンを生成する処理
	*/
	void CreateAlbumItem(){
		// Builds the tile pool under the object found by name, clamping the pool size so there are
		// never more tiles than loaded songs. Each tile is named by its creation index.
		albumItems = new List<GameObject>();
		childFilter = GameObject.Find(j.PaneLoader.ShowForm(148823));
		
		if(loadedMusicCount<nCaseRabiCount){
			nCaseRabiCount = loadedMusicCount;
		}
		// Loop runs to nCaseRabiCount inclusive, making one extra tile; that last tile is split off below as
		// the standalone item and removed from the grid list.
		for(int i = j.SelectionStream.ShowForm(99022); i <= nCaseRabiCount; i += j.SelectionStream.ShowForm(99038)){
			GameObject item = Instantiate(nextQuery, Vector3.zero, Quaternion.identity) as GameObject;
			item.transform.parent = childFilter.GetComponent<Transform>();
			item.transform.localScale = Vector3.one;
			// Tiles are laid out column-major: i divided by the row count gives the column (times
			// rabiLatelyFactorHold), i modulo the row count gives the row (times rabiLatelyFactorCommon, downward).
			item.transform.localPosition = new Vector3(i / j.SelectionStream.ShowForm(99026) * rabiLatelyFactorHold, -(i % j.SelectionStream.ShowForm(99030)) * rabiLatelyFactorCommon, j.SelectionStream.gpp(99034));
			item.name = i.ToString();
			albumItems.Add(item);
		}
		// Take the extra tile before RemoveAt so efa keeps exactly nCaseRabiCount grid tiles afterwards.
		keywordsInitialized = albumItems[nCaseRabiCount];
		// Reparenting to the grandparent takes the standalone tile out of the scrolled grid before
		// it is placed at a fixed position.
		keywordsInitialized.transform.parent = keywordsInitialized.transform.parent.parent;
		keywordsInitialized.transform.localPosition = new Vector3(j.SelectionStream.gpp(99042), j.SelectionStream.gpp(99046), j.SelectionStream.gpp(99050));
		albumItems.RemoveAt(nCaseRabiCount);
	}
	
	/*
		画像のロード終了時の処理
	*/
	void LoadAlbumImages(WWW www){
		// Called when the album bundle has downloaded. It stores the bundle and gives a material
		// to each tile whose rabiLineIndex reaches the threshold, skipping tiles still marked with
		// the reset value. If the profile box holds a pending dxn, the song whose displayOrder
		// matches is bound to the standalone tile and selected. dxn is cleared whether or not a
		// match was found, so this happens once.
		albumBundle = www.assetBundle;
		for(int panel = j.SelectionStream.ShowForm(99054); panel < nCaseRabiCount; panel += j.SelectionStream.ShowForm(99062)){
			int index = rabiLineIndex[panel];
			if(index >= j.SelectionStream.ShowForm(99058)){
				 UnityEngine.Material material;
				// A material is created only once for each albumPath and then shared; the "as
				// Texture" cast gives null when the loaded asset is not a texture.
				if(!albumMaterials.TryGetValue(musicList[index].albumPath, out material)){
			    	material = new UnityEngine.Material(Shader.Find(j.PaneLoader.ShowForm(22929)));
			    	material.mainTexture = albumBundle.Load(musicList[index].albumPath) as Texture;
			    	albumMaterials.Add(musicList[index].albumPath, material);
				}
				albumItems[panel].GetComponent<MusicItem>().SetMaterial(ref material);
			}
		}

		GameObject profileObject = GameObject.Find(j.PaneLoader.ShowForm(40672));
		if(profileObject != null){
			ProfileBox profileBox = profileObject.GetComponent<ProfileBox>();
			if(profileBox.dxn != null){
				for(int i = j.SelectionStream.ShowForm(99066); i < musicList.Count; i += j.SelectionStream.ShowForm(99070)){
					MusicLoadManager.MusicInfo info = musicList[i];
					if(info.displayOrder==profileBox.dxn){
						MusicItem	musicItem = keywordsInitialized.GetComponent<MusicItem>();
						musicItem.Set(musicList[i]);
						
						UnityEngine.Material	material;
						if(!albumMaterials.TryGetValue(musicList[i].albumPath, out material)){
					    	material = new UnityEngine.Material(Shader.Find(j.PaneLoader.ShowForm(22929)));
					    	material.mainTexture = albumBundle.Load(musicList[i].albumPath) as Texture;
					    	albumMaterials.Add(musicList[i].albumPath, material);
						}
						musicItem.SetMaterial(ref material);
						
						SelectMusicIcon(musicItem);
						break;
					}
				}
				profileBox.dxn = null;
			}
		}
	}
	
	/// <summary>
	/// Same cached-material lookup as LoadAlbumImages; does nothing until albumBundle has been set.
	/// </summary>
	void SetAlbumImage(MusicItem mItem, int MusicIndex){
		if(albumBundle != null){
			 UnityEngine.Material material;
			if(!albumMaterials.TryGetValue(musicList[MusicIndex].albumPath, out material)){
		    	material = new UnityEngine.Material(Shader.Find(j.PaneLoader.ShowForm(22929)));
		    	material.mainTexture = albumBundle.Load(musicList[MusicIndex].albumPath) as Texture;
		    	albumMaterials.Add(musicList[MusicIndex].albumPath, material);
			}
        	mItem.GetComponent<MusicItem>().SetMaterial(ref material);
		}
	}
	
	/*
		配置されているボタンのオブジェクトのｘ軸の座標を変更する処理
	*/
	private void SetPanelRow(int ListNum, int PanNum, float PosX)
	{
		// Walks a window of consecutive song indices from ListNum, advancing the panel index in
		// step, and stops once the panel index leaves the valid pool range. A panel already active
		// and showing song i is skipped. Within visibleMusicCount a panel is moved to PosX with y
		// and z kept, activated, rebound and recorded. Past visibleMusicCount an active panel is
		// hidden.
		for( int i = ListNum; i < ListNum+j.SelectionStream.ShowForm(99106); PanNum+=j.SelectionStream.ShowForm(99098), i+=j.SelectionStream.ShowForm(99102) ){
			
			if((PanNum >= nCaseRabiCount) || (PanNum < j.SelectionStream.ShowForm(99074)))
			{
				break;
			}
			if(rabiLineIndex[PanNum] == i)
			{
				if(albumItems[PanNum].active)
				{
					continue;
				}
			}
			if(i<visibleMusicCount){
				Vector3 listInfo = albumItems[PanNum].transform.localPosition;																			// 座標などセット
				albumItems[PanNum].transform.localPosition = new Vector3(PosX, listInfo.y, listInfo.z);
				if(!albumItems[PanNum].active){
					albumItems[PanNum].SetActiveRecursively(j.SelectionStream.ShowForm(99078) != 0);
				}
				if(i>=j.SelectionStream.ShowForm(99082))
				{
					albumItems[PanNum].GetComponent<MusicItem>().Set(musicList[i], j.SelectionStream.ShowForm(99086) != 0, i, i*j.SelectionStream.ShowForm(99090), this);
					SetAlbumImage(albumItems[PanNum].GetComponent<MusicItem>(),i);
				}
				// Record which song this panel now shows; rabiLineIndex is what the skip check above and
				// LoadAlbumImages read.
				rabiLineIndex[PanNum] = i;
			}else if(albumItems[PanNum].active){
				albumItems[PanNum].SetActiveRecursively(j.SelectionStream.ShowForm(99094) != 0);
			}
		}
	}
	
	/// <summary>
	/// The int cast truncates toward zero, so a camera offset less than one column below the origin
	/// still yields column 0.
	/// </summary>
	private int GetCoulmTopLeft(){
		// Converts the camera's x offset into a column number by dividing by the column width rabiLatelyFactorHold.
		return (int)((albumCamera.transform.localPosition.x - j.SelectionStream.gpp(99110)) / rabiLatelyFactorHold);
	}
	
	/*
		配置されているボタンのオブジェクトのｘ軸の座標を変更する処理を呼び出す処理
		
	*/
	private void RepositionItems()
	{
		// count is the number of pool columns. Work is done only when the camera's column differs
		// from the one cached in eil. Each on-screen column col uses pool column col % count, so
		// panels wrap around and are reused. For example, with count 5 and range 7, columns 7 to
		// 11 map to pool columns 2, 3, 4, 0, 1.
		int count = nCaseRabiCount / j.SelectionStream.ShowForm(99114);
		int range = GetCoulmTopLeft();
		
		if(eil != range)
		{
			eil = range;
			for(int i = j.SelectionStream.ShowForm(99118); i < count; i+= j.SelectionStream.ShowForm(99130))
			{
				int col = range + i;
				int num = col % count;
				int num2 = col * j.SelectionStream.ShowForm(99122);					// List
				int num3 = num * j.SelectionStream.ShowForm(99126);					// Pan
				SetPanelRow(num2, num3, col * rabiLatelyFactorHold);
			}
		}
	}
	
	/// <summary>
	/// Sets the visible count and disables the camera during the rebuild. It stops the spring and
	/// returns the camera to its stored ehw position, fills the first tiles, and resets eil and
	/// every rabiLineIndex entry so RepositionItems treats every panel as stale. It then sets
	/// dragging from the count, repositions, and enables the camera again.
	/// </summary>
	private void RefreshMusicItems(int showCount){
		visibleMusicCount = showCount;
		
		albumCamera.camera.enabled = j.SelectionStream.ShowForm(99134) != 0;

		SpringPosition	springPosition = albumCamera.GetComponent<SpringPosition>();
		if(springPosition != null){
			springPosition.enabled = j.SelectionStream.ShowForm(99138) != 0;
			springPosition.target = new Vector3(j.SelectionStream.gpp(99142), j.SelectionStream.gpp(99146), j.SelectionStream.gpp(99150));
		}
		albumCamera.transform.localPosition = ehw;
		
		SetAlbums();
		eil = j.SelectionStream.ShowForm(99154);
		
		for(int i=j.SelectionStream.ShowForm(99158); i<albumItems.Count;i+=j.SelectionStream.ShowForm(99166)){
			rabiLineIndex[i] = j.SelectionStream.ShowForm(99162);
		}
		
		UIDraggableCamera drag = albumCamera.GetComponent<UIDraggableCamera>();
		// With too few songs to scroll, the drag scale is zeroed and the per-tile and eeq drag
		// handlers are disabled so the grid cannot move; otherwise the handlers are enabled.
		if(visibleMusicCount <= j.SelectionStream.ShowForm(99170)){
			drag.scale = Vector2.zero;
			
			for(int i=j.SelectionStream.ShowForm(99174);i<albumItems.Count;i+=j.SelectionStream.ShowForm(99182)){
				albumItems[i].GetComponent<UIDragCamera>().enabled = j.SelectionStream.ShowForm(99178) != 0;
			}
			
			eeq.GetComponent<UIDragCamera>().enabled = j.SelectionStream.ShowForm(99186) != 0;
		
		}else{
			drag.scale = new Vector2(j.SelectionStream.gpp(99190), j.SelectionStream.gpp(99194));
			
			for(int i=j.SelectionStream.ShowForm(99198);i<albumItems.Count;i+=j.SelectionStream.ShowForm(99206)){
				albumItems[i].GetComponent<UIDragCamera>().enabled = j.SelectionStream.ShowForm(99202) != 0;
			}
			eeq.GetComponent<UIDragCamera>().enabled = j.SelectionStream.ShowForm(99210) != 0;
		}
		// Must run after eil and rabiLineIndex are reset, otherwise stale panels would be kept.
		RepositionItems();
		
		albumCamera.camera.enabled = j.SelectionStream.ShowForm(99214) != 0;
	}
	
	void BtnProc_MusicCategory(GameObject obj){
		// Category changes are ignored while lowResourceDevice is set.
		if(lowResourceDevice){
			return;
		}
		
		if(obj == null){
			// A null argument re-applies the last chosen category stored in urlCollection; if none
			// has been chosen yet, nothing happens.
			obj=urlCollection;
		}
		
		if(obj != null){
			// SelectMusicCategory's return value is taken as the number of songs to show in the
			// refreshed grid.
			int showCount = SelectMusicCategory(obj);
			RefreshMusicItems(showCount);
			RefreshCategoryBtn(obj);
			urlCollection = obj;
			soundMgr.Play(j.PaneLoader.ShowForm(37535));
		}
		
	}
}
