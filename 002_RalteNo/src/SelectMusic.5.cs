using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SelectMusic : MonoBehaviour {

	void BtnLatelyProcess (GameObject obj){
		// Any other position opens the sort popup instead of handling the play list.
		if(GlobalData.agv.idPosition != GlobalData.agv.atl){
			OpenMusicSortPopup();
			return;
		}
		
		// When auf is false only a short message popup is shown and the play list is left
		// untouched.
		if( false == GlobalData.agv.auf ){
			string messageText = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98394));
			string subTittle = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98398));
			efy.OpenShortTimePopup( messageText, null, subTittle, null,null);
			efy.SetPopupBack((ShortTimeMessage.eMSGBACK)class_id.SelectionStream.ShowForm(98402));
			efy.dataCount.active = class_id.SelectionStream.ShowForm(98406) != 0;
			return;
		}
		
		// egl marks play-list editing mode; this branch ends editing and saves, the else branch
		// starts it.
		if(egl){
			ListMusicPlayEnd();
			
			// The saved list is rebuilt from egk in order, so songs removed while editing are
			// dropped.
			GlobalData.ahv.Clear();
			for(int i=class_id.SelectionStream.ShowForm(98410);i<egk.Count;i+=class_id.SelectionStream.ShowForm(98414)){
				string musicName = egk[i];
				GlobalData.ahv.Add(musicName);
			}
			if( GlobalData.ahv.Count > class_id.SelectionStream.ShowForm(98418) ){
				string tittle = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98422));
				string messageText = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98426));
				string subTittle = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98430));
				efy.SetMessage( tittle + class_id.PaneLoader.ShowForm(4084) + GlobalData.ahv.Count + messageText + class_id.PaneLoader.ShowForm(148588) + subTittle, class_id.SelectionStream.gpp(98462));
			}else{
				string tittle = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98466));
				efy.SetMessage( tittle, class_id.SelectionStream.gpp(98470));
			}
			
			efy.SetMessageBack((ShortTimeMessage.eMSGBACK)class_id.SelectionStream.ShowForm(98474));
			efy.nameEnabled.GetComponent<BoxCollider>().enabled = class_id.SelectionStream.ShowForm(98478) != 0;
			efy.dataCount.active = class_id.SelectionStream.ShowForm(98482) != 0;
			
			// Save only after ahv has been refilled so the stored list matches what was shown.
			GlobalMusicManager.SaveMusicPlayList();
			GlobalData.ahw = class_id.SelectionStream.ShowForm(98486);
			GlobalMusicManager.StopAssetBGM ();
			GlobalMusicManager.InitAssetBGM (class_id.SelectionStream.gpp(98490));
		}else{
			eht.text = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98494));
			egl = class_id.SelectionStream.ShowForm(98498) != 0;
			egi = egj;
			eia = class_id.SelectionStream.ShowForm(98502) != 0;
			RefreshCategoryBtn(null);
			// egk is refilled only with play-list entries that still match a song in egi, so names
			// with no song are left out.
			egk.Clear();
			for(int listIndex=class_id.SelectionStream.ShowForm(98506);listIndex<GlobalData.ahv.Count;listIndex+=class_id.SelectionStream.ShowForm(98518)){
				string musicName = GlobalData.ahv[listIndex];
				for(int k=class_id.SelectionStream.ShowForm(98510);k<egi.Count;k+=class_id.SelectionStream.ShowForm(98514)){
					// break keeps one entry per list name even if several songs share the same
					// childLock.
					if(egi[k].childLock == musicName){
						egk.Add(musicName);
						break;
					}
				}
			}
			RefreshMusicItems( egi.Count );
			
			string messageText = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98522));
			string subTittle = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98526));
			efy.OpenShortTimePopup( messageText, subTittle, null,null,null);
			efy.SetPopupBack((ShortTimeMessage.eMSGBACK)class_id.SelectionStream.ShowForm(98530));
			efy.dataCount.active = class_id.SelectionStream.ShowForm(98534) != 0;
		}
		SetPlayInfoBox(null);
	}
	
	void OpenMusicSortPopup (){
		efy.InActivePopupBox();
		efy.idPosition.active = class_id.SelectionStream.ShowForm(98538) != 0;
		efy.dataCount.active = class_id.SelectionStream.ShowForm(98542) != 0;
	
		//Prefabチェック
		if( null == lockID ){
			UILabel titleText;
			lockID = efy.Add_ShortTimePrefab(class_id.PaneLoader.ShowForm(148605),this.gameObject,class_id.PaneLoader.ShowForm(148634), out titleText);
			
			for(int i = class_id.SelectionStream.ShowForm(98546); i < lockID.transform.GetChildCount();i += class_id.SelectionStream.ShowForm(98598)){
				Transform child = lockID.transform.GetChild(i);
				if(child.name == eic[class_id.SelectionStream.ShowForm(98550)]){
					eib[class_id.SelectionStream.ShowForm(98554)] = child;
				}
				if(child.name == eic[class_id.SelectionStream.ShowForm(98558)]){
					eib[class_id.SelectionStream.ShowForm(98562)] = child;
				}
				if(child.name == eic[class_id.SelectionStream.ShowForm(98566)]){
					eib[class_id.SelectionStream.ShowForm(98570)] = child;
				}
				if(child.name == eic[class_id.SelectionStream.ShowForm(98574)]){
					eib[class_id.SelectionStream.ShowForm(98578)] = child;
				}
				if(child.name == eic[class_id.SelectionStream.ShowForm(98582)]){
					eib[class_id.SelectionStream.ShowForm(98586)] = child;
				}
				if(child.name == eic[class_id.SelectionStream.ShowForm(98590)]){
					eib[class_id.SelectionStream.ShowForm(98594)] = child;
				}
			}
		}
		
		//アクティブ化
		lockID.SetActiveRecursively(class_id.SelectionStream.ShowForm(98602) != 0);
		bool resultPlay = lockID.GetComponent<Animation>().Play();
		
		bool resultTrigger = egh.Play(class_id.PaneLoader.ShowForm(33589));
		
		//必要なパラメータの設定
		PopupMusicSort_SetRadio( GlobalData.nameHandle );
		
	}
	
	/// <summary>
	/// Highlights the radio group whose index equals radioNum and draws all others in the second
	/// style.
	/// </summary>
	private void PopupMusicSort_SetRadio(int radioNum){
		Color	black	= new Color32( (byte)class_id.SelectionStream.ShowForm(98606), (byte)class_id.SelectionStream.ShowForm(98610), (byte)class_id.SelectionStream.ShowForm(98614), (byte)class_id.SelectionStream.ShowForm(98618) );
		Color	white	= new Color32( (byte)class_id.SelectionStream.ShowForm(98622), (byte)class_id.SelectionStream.ShowForm(98626), (byte)class_id.SelectionStream.ShowForm(98630), (byte)class_id.SelectionStream.ShowForm(98634) );
		
		for(int col = class_id.SelectionStream.ShowForm(98638); col < eib.Length; col+= class_id.SelectionStream.ShowForm(98650)){
			Transform	radioGroup	= eib[col];
			for(int k = class_id.SelectionStream.ShowForm(98642); k < radioGroup.GetChildCount(); k += class_id.SelectionStream.ShowForm(98646)){
				UILabel		label	= radioGroup.GetChild(k).GetComponent<UILabel>();
				UISprite	sprite		= radioGroup.GetChild(k).GetComponent<UISprite>();
				// radioNum is compared with the index into eib, so eib and eic must keep the same
				// order.
				if( col == radioNum ){
					if(label != null){
						label.color = white;
					}
					if(sprite != null){
						sprite.spriteName = class_id.PaneLoader.ShowForm(126374);
					}
				}else{
					if(label != null){
						label.color = black;
					}
					if(sprite != null){
						sprite.spriteName = class_id.PaneLoader.ShowForm(126425);
					}
				}
			}
		}
	
	
	}
	void BtnProc_MusicSort(GameObject obj){
		//並び替えボタンが押された場合
		
		if(obj.name == class_id.PaneLoader.ShowForm(32967)){
			SortMusicList();
			efy.Close_Popup();
			RefreshMusicItems(egi.Count);
			return;
		}
		if(obj.name == class_id.PaneLoader.ShowForm(33851)){
			efy.Close_Popup();
			return;
		}
		
		// A button whose name matches no entry in eic changes nothing.
		for(int i = class_id.SelectionStream.ShowForm(98654); i < eic.Length; i += class_id.SelectionStream.ShowForm(98658)){
			if(obj.name == eic[i]){
				PopupMusicSort_SetRadio(i);
				// The chosen order is stored but applied only when the sort button is pressed.
				GlobalData.nameHandle = i;
				break;
			}
		}
	}
	void SortMusicList(){
		// Values outside 0 to 5 leave the list order unchanged.
		switch(GlobalData.nameHandle){
			case 0:
				egi.Sort(new MusicSortIndex());
			break;
			case 1:
				egi.Sort(new MusicSortEasy());
			break;
			case 2:
				egi.Sort(new MusicSortNormal());
			break;
			case 3:
				egi.Sort(new MusicSortHard());
			break;
			case 4:
				egi.Sort(new MusicSortExtream());
			break;
			case 5:
				egi.Sort(new MusicSort5k());
			break;
		}
	}
	
	void RequestTogether(int range){
		GlobalData.ahd.FindPartition(class_id.SelectionStream.ShowForm(98662), Recv_sendReqScoreTogether, Error_sendReqScoreTogether);
	}
	
	void Error_sendReqScoreTogether(){
	}

	void IsWriteExternalMP3(string msg){
		// Download starts only when the platform reply equals the expected text; any other reply
		// shows a message.
		bool canMessage = msg.Equals(class_id.PaneLoader.ShowForm(3225));
		
		//Write許可された
		if(canMessage){
			DoDownLoadMP3();
		}else{
			efy.SetMessage(GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98678)), class_id.SelectionStream.gpp(98682));
		}
		
		eid = class_id.SelectionStream.ShowForm(98686) != 0;
	}
	
	void DoDownLoadMP3(){
		string url = GlobalData.versionCount + efh.edm;
		string path = GlobalData.sessionMap + efh.edm;
		DownLoadSound(url,path);
	}
	
	void OnEnable(){
		// Registered in OnEnable and removed in OnDisable so a disabled screen does not receive
		// storage-permission replies.
		SOLMEVIAAndroidPluginManager.androidWriteExternalMemoryMP3+= IsWriteExternalMP3;	//Android戻りイベントに処理を登録
	}
	void OnDisable(){
		SOLMEVIAAndroidPluginManager.androidWriteExternalMemoryMP3-= IsWriteExternalMP3;	//Android戻りイベントに処理を削除
	}
	
	/*
		配置されているボタンのオブジェクトに画像を貼る処理
	*/
	void SetAlbums(){
		// Fill at most as many tiles as exist, even when more songs are shown.
		int pageLength = eik;
		if(pageLength > eii){
			pageLength = eii;
		}
		GlobalData.gqn(class_id.PaneLoader.ShowForm(148676) + pageLength);
		for(int index = class_id.SelectionStream.ShowForm(98690); index < pageLength; index += class_id.SelectionStream.ShowForm(98702)){
			efa[index].GetComponent<MusicItem>().Set(egi[index], class_id.SelectionStream.ShowForm(98694) != 0, index, class_id.SelectionStream.ShowForm(98698) * index, this);
			if(eff != null){
				SetAlbumImage(efa[index].GetComponent<MusicItem>(),index);
			}
			// Remember that panel index holds song index, matching the initial layout.
			eij[index] = index;
		}
	}
	
	/*
		楽曲のロック状態を更新
	*/
	void UpdateMusicLock(){
		// Items are replaced via RemoveAt and Insert at the same index, which keeps the list
		// length and order during the loop.
		for(int index = class_id.SelectionStream.ShowForm(98706); index < egi.Count; index += class_id.SelectionStream.ShowForm(98722)){
			MusicLoadManager.MusicInfo info = egi[index];
			
			// In egm mode every lock is reset from variableDisposed; otherwise a lock is cleared
			// only when no qualifying song is left unplayed.
			if(egm){
				if(info.variableDisposed == 0){
					info.nextContainer = class_id.SelectionStream.ShowForm(98710);
				}else{
					info.nextContainer = class_id.SelectionStream.ShowForm(98714);
				}
				
				egi.RemoveAt(index);
				egi.Insert(index, info);
			}else if(info.nextContainer != 0){
				if(GetPlayYetCount(info.childLock, info.nextContainer) == 0){
					info.nextContainer = class_id.SelectionStream.ShowForm(98718);
					egi.RemoveAt(index);
					egi.Insert(index, info);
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
		// While egn is set the count comes from a fixed value and eie is not refreshed.
		if(null !=egn)
		{
			return class_id.SelectionStream.ShowForm(98726);
		}
		
		int notPlayedCount = class_id.SelectionStream.ShowForm(98730);
		int playedCount = class_id.SelectionStream.ShowForm(98734);
		// Clear the per-level flags before counting so flags from an earlier song do not remain.
		eie[class_id.SelectionStream.ShowForm(98738)] = eie[class_id.SelectionStream.ShowForm(98742)] = eie[class_id.SelectionStream.ShowForm(98746)] = eie[class_id.SelectionStream.ShowForm(98750)] =  eie[class_id.SelectionStream.ShowForm(98754)] = class_id.SelectionStream.ShowForm(98758) != 0;
		
		for(int index = class_id.SelectionStream.ShowForm(98762); index  < egi.Count; index += class_id.SelectionStream.ShowForm(98802)){
			MusicLoadManager.MusicInfo info = egi[index];

			if( (info.eec > class_id.SelectionStream.ShowForm(98766))  && (info.nextContainer != lockLevel) ){

				// Only songs at the same path with a level up to lockLevel count toward unlocking.
				if( info.childLock == strPath && info.eec <= lockLevel){
					int musicId;
					int score;
					int needScore;
					if(int.TryParse(info.dataCount,out musicId) && GlobalData.aht!=null){
						// ハイスコア
						if(GlobalData.aht.TryGetValue(musicId,out score)){
							
							// Low levels and higher levels have different score thresholds.
							if(info.eec<=class_id.SelectionStream.ShowForm(98770)){
								needScore=class_id.SelectionStream.ShowForm(98774);
							}else{
								needScore=class_id.SelectionStream.ShowForm(98778);
							}
							
							if(score>=needScore){
								playedCount+=class_id.SelectionStream.ShowForm(98782);
							}else{
								eie[info.eec] = class_id.SelectionStream.ShowForm(98786) != 0;
								notPlayedCount+=class_id.SelectionStream.ShowForm(98790);
							}
							// A song with a stored high score has already been counted, so the
							// not-played step below is skipped.
							continue;
						}
					}
					// Reached when the id cannot be parsed or no score exists; such a song counts
					// as not played.
					eie[info.eec] = class_id.SelectionStream.ShowForm(98794) != 0;
					notPlayedCount+=class_id.SelectionStream.ShowForm(98798);
				}
			}		
		}
		
		return notPlayedCount;
	}
	
	private void MusicLockPopup(MusicItem musicItem)
	{
		// Must run before the icons below, since it fills eie which decides which icons are shown.
		int notPlayedCount = GetPlayYetCount(musicItem.dataCount, musicItem.pathInstance);
		
		efy.InActivePopupBox();
		
		efy.idPosition.active = class_id.SelectionStream.ShowForm(98806) != 0;
		efy.dataCount.active = class_id.SelectionStream.ShowForm(98810) != 0;
		
		//Prefabチェック
		if( nextLine == null ){
			nextLine = efy.Add_ShortTimePrefab(class_id.PaneLoader.ShowForm(148713),efy.gameObject,class_id.PaneLoader.ShowForm(50921),out eif);
		}

		
		UISprite[] boxElements = new UISprite[class_id.SelectionStream.ShowForm(98814)];
		for(int i = class_id.SelectionStream.ShowForm(98818); i < nextLine.transform.GetChildCount(); i += class_id.SelectionStream.ShowForm(98850)){
			Transform child = nextLine.transform.GetChild(i);
			string childName = child.name;
			if(childName == class_id.PaneLoader.ShowForm(148742)){
				boxElements[class_id.SelectionStream.ShowForm(98838)] = child.GetComponent<UISprite>();
			}else if(childName == class_id.PaneLoader.ShowForm(148769)){
				boxElements[class_id.SelectionStream.ShowForm(98842)] = child.GetComponent<UISprite>();
			}else if(childName == class_id.PaneLoader.ShowForm(148796)){
				boxElements[class_id.SelectionStream.ShowForm(98846)] = child.GetComponent<UISprite>();
			}
		}
		// spriteCount packs the icons for unmet levels to the front of boxElements, in level
		// order.
		int spriteCount = class_id.SelectionStream.ShowForm(98854);
		if( false ==  eie[class_id.SelectionStream.ShowForm(98858)] ){
			boxElements[spriteCount].spriteName = class_id.PaneLoader.ShowForm(142602);
			spriteCount += class_id.SelectionStream.ShowForm(98862);
		}
		if( false ==  eie[class_id.SelectionStream.ShowForm(98866)] ){
			boxElements[spriteCount].spriteName = class_id.PaneLoader.ShowForm(142657);
			spriteCount += class_id.SelectionStream.ShowForm(98870);
		}
		if( false ==  eie[class_id.SelectionStream.ShowForm(98874)] ){
			boxElements[spriteCount].spriteName = class_id.PaneLoader.ShowForm(142716);
			spriteCount += class_id.SelectionStream.ShowForm(98878);
		}
		
		//表示メッセージ作成
		if(egm)
		{
			if(eif!=null)
			{
				eif.text = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98882));
				eif.transform.localPosition=new Vector3(class_id.SelectionStream.gpp(98886),class_id.SelectionStream.gpp(98890),class_id.SelectionStream.gpp(98894));
				eif.transform.localScale=new Vector3(class_id.SelectionStream.gpp(98898),class_id.SelectionStream.gpp(98902),class_id.SelectionStream.gpp(98906));
				eif.lineWidth = class_id.SelectionStream.ShowForm(98910);
			}
			
			for(int i = class_id.SelectionStream.ShowForm(98914); i < class_id.SelectionStream.ShowForm(98926); i += class_id.SelectionStream.ShowForm(98922)){
				boxElements[i].enabled = class_id.SelectionStream.ShowForm(98918) != 0;
			}			
		}else{
			//位置調整
			float x = class_id.SelectionStream.gpp(98930)* (notPlayedCount-class_id.SelectionStream.ShowForm(98934)) +  class_id.SelectionStream.gpp(98938);
			string message = GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98942));
			if(!eie[class_id.SelectionStream.ShowForm(98946)]){
				message += GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98950));
			}else if(!eie[class_id.SelectionStream.ShowForm(98954)]){
				message += GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98958));
			}else if(!eie[class_id.SelectionStream.ShowForm(98962)]){
				message += GlobalData.ais.GetTextDesc((TextDescInfo)class_id.SelectionStream.ShowForm(98966));
			}
			if( eif != null ){
				eif.text = message;
			}

			for(int i=class_id.SelectionStream.ShowForm(98970);i<spriteCount;i+=class_id.SelectionStream.ShowForm(99002)){
				boxElements[i].enabled = class_id.SelectionStream.ShowForm(98974) != 0;
				boxElements[i].transform.localScale = new Vector3(boxElements[i].sprite.inner.width * class_id.SelectionStream.gpp(98978), boxElements[i].sprite.inner.height * class_id.SelectionStream.gpp(98982), class_id.SelectionStream.gpp(98986));
				boxElements[i].transform.localPosition = new Vector3(x, class_id.SelectionStream.gpp(98990), class_id.SelectionStream.gpp(98994));
				x+= class_id.SelectionStream.gpp(98998);
			}
			
			//必要な分以外OFF
			for(int i=spriteCount;i<class_id.SelectionStream.ShowForm(99014);i+=class_id.SelectionStream.ShowForm(99010)){
				boxElements[i].enabled = class_id.SelectionStream.ShowForm(99006) != 0;
			}
		}
		
		//アクティブ化
		nextLine.SetActiveRecursively(class_id.SelectionStream.ShowForm(99018) != 0);
		bool resultPlay = nextLine.GetComponent<Animation>().Play();
		bool resultTrigger = egh.Play(class_id.PaneLoader.ShowForm(33589));
	}
	
	/*
		画像のボタンを生成する処理
	*/
	void CreateAlbumItem(){
		efa = new List<GameObject>();
		childFilter = GameObject.Find(class_id.PaneLoader.ShowForm(148823));
		
		// Clamp the tile count to the number of songs available so fewer tiles are built than
		// there are songs.
		if(eez<eii){
			eii = eez;
		}
		// Loop runs to eii inclusive, making one extra tile; that last tile is split off below as
		// the standalone item and removed from the grid list.
		for(int i = class_id.SelectionStream.ShowForm(99022); i <= eii; i += class_id.SelectionStream.ShowForm(99038)){
			GameObject item = Instantiate(nextQuery, Vector3.zero, Quaternion.identity) as GameObject;
			item.transform.parent = childFilter.GetComponent<Transform>();
			item.transform.localScale = Vector3.one;
			// Tiles are laid out column-major: i divided by the row count gives the column (times
			// eig), i modulo the row count gives the row (times eih, downward).
			item.transform.localPosition = new Vector3(i / class_id.SelectionStream.ShowForm(99026) * eig, -(i % class_id.SelectionStream.ShowForm(99030)) * eih, class_id.SelectionStream.gpp(99034));
			item.name = i.ToString();
			efa.Add(item);
		}
		// Take the extra tile before RemoveAt so efa keeps exactly eii grid tiles afterwards.
		keywordsInitialized = efa[eii];
		// Reparent the extra tile one level up so it is no longer part of the scrolling grid.
		keywordsInitialized.transform.parent = keywordsInitialized.transform.parent.parent;
		keywordsInitialized.transform.localPosition = new Vector3(class_id.SelectionStream.gpp(99042), class_id.SelectionStream.gpp(99046), class_id.SelectionStream.gpp(99050));
		efa.RemoveAt(eii);
	}
	
	/*
		画像のロード終了時の処理
	*/
	void LoadAlbumImages(WWW www){
		eff = www.assetBundle;
		// Panels whose recorded song index is below the threshold hold no song and get no
		// material.
		for(int panel = class_id.SelectionStream.ShowForm(99054); panel < eii; panel += class_id.SelectionStream.ShowForm(99062)){
			int index = eij[panel];
			if(index >= class_id.SelectionStream.ShowForm(99058)){
				 UnityEngine.Material material;
				// Materials are cached by texture name in efg, so each album texture is loaded and
				// wrapped only once.
				if(!efg.TryGetValue(egi[index].nextQuery, out material)){
			    	material = new UnityEngine.Material(Shader.Find(class_id.PaneLoader.ShowForm(22929)));
			    	material.mainTexture = eff.Load(egi[index].nextQuery) as Texture;
			    	efg.Add(egi[index].nextQuery, material);
				}
				efa[panel].GetComponent<MusicItem>().SetMaterial(ref material);
			}
		}

		GameObject profileObject = GameObject.Find(class_id.PaneLoader.ShowForm(40672));
		if(profileObject != null){
			ProfileBox profileBox = profileObject.GetComponent<ProfileBox>();
			if(profileBox.dxn != null){
				for(int i = class_id.SelectionStream.ShowForm(99066); i < egi.Count; i += class_id.SelectionStream.ShowForm(99070)){
					MusicLoadManager.MusicInfo info = egi[i];
					if(info.dataCount==profileBox.dxn){
						MusicItem	musicItem = keywordsInitialized.GetComponent<MusicItem>();
						musicItem.Set(egi[i]);
						
						UnityEngine.Material	material;
						if(!efg.TryGetValue(egi[i].nextQuery, out material)){
					    	material = new UnityEngine.Material(Shader.Find(class_id.PaneLoader.ShowForm(22929)));
					    	material.mainTexture = eff.Load(egi[i].nextQuery) as Texture;
					    	efg.Add(egi[i].nextQuery, material);
						}
						musicItem.SetMaterial(ref material);
						
						SelectMusicIcon(musicItem);
						break;
					}
				}
				// Clearing dxn makes the profile song be picked only once after images load.
				profileBox.dxn = null;
			}
		}
	}
	
	void SetAlbumImage(MusicItem mItem, int MusicIndex){
		if(eff != null){
			 UnityEngine.Material material;
			if(!efg.TryGetValue(egi[MusicIndex].nextQuery, out material)){
		    	material = new UnityEngine.Material(Shader.Find(class_id.PaneLoader.ShowForm(22929)));
		    	material.mainTexture = eff.Load(egi[MusicIndex].nextQuery) as Texture;
		    	efg.Add(egi[MusicIndex].nextQuery, material);
			}
        	mItem.GetComponent<MusicItem>().SetMaterial(ref material);
		}
	}
	
	/*
		配置されているボタンのオブジェクトのｘ軸の座標を変更する処理
	*/
	private void SetPanelRow(int ListNum, int PanNum, float PosX)
	{
		// Walks one column: list index i and panel index PanNum advance together, so each panel in
		// the column is matched to the song at the same row.
		for( int i = ListNum; i < ListNum+class_id.SelectionStream.ShowForm(99106); PanNum+=class_id.SelectionStream.ShowForm(99098), i+=class_id.SelectionStream.ShowForm(99102) ){
			
			// Stop once the panel index leaves the tile pool, so a column near the end of efa is
			// cut short instead of indexing past it.
			if((PanNum >= eii) || (PanNum < class_id.SelectionStream.ShowForm(99074)))
			{
				break;
			}
			// A panel that already shows this song and is active needs no rebuild; skipping it
			// avoids reloading its material on every scroll step.
			if(eij[PanNum] == i)
			{
				if(efa[PanNum].active)
				{
					continue;
				}
			}
			// Only indices below the shown count get a song; panels beyond it are hidden so a
			// partly filled last column shows no stale tiles.
			if(i<eik){
				Vector3 listInfo = efa[PanNum].transform.localPosition;																			// 座標などセット
				efa[PanNum].transform.localPosition = new Vector3(PosX, listInfo.y, listInfo.z);
				if(!efa[PanNum].active){
					efa[PanNum].SetActiveRecursively(class_id.SelectionStream.ShowForm(99078) != 0);
				}
				if(i>=class_id.SelectionStream.ShowForm(99082))
				{
					efa[PanNum].GetComponent<MusicItem>().Set(egi[i], class_id.SelectionStream.ShowForm(99086) != 0, i, i*class_id.SelectionStream.ShowForm(99090), this);
					SetAlbumImage(efa[PanNum].GetComponent<MusicItem>(),i);
				}
				// Record which song this panel now shows; eij is what the skip check above and
				// LoadAlbumImages read.
				eij[PanNum] = i;
			}else if(efa[PanNum].active){
				efa[PanNum].SetActiveRecursively(class_id.SelectionStream.ShowForm(99094) != 0);
			}
		}
	}
	
	private int GetCoulmTopLeft(){
		// Converts the camera's x offset into a column number by dividing by the column width eig.
		return (int)((eeu.transform.localPosition.x - class_id.SelectionStream.gpp(99110)) / eig);
	}
	
	/*
		配置されているボタンのオブジェクトのｘ軸の座標を変更する処理を呼び出す処理
		
	*/
	private void RepositionItems()
	{
		// Number of tile columns in the pool; columns are recycled modulo this count as the view
		// scrolls.
		int count = eii / class_id.SelectionStream.ShowForm(99114);
		int range = GetCoulmTopLeft();
		
		// Rebuild only when the leftmost visible column changes, so small drags within a column
		// cost nothing.
		if(eil != range)
		{
			eil = range;
			for(int i = class_id.SelectionStream.ShowForm(99118); i < count; i+= class_id.SelectionStream.ShowForm(99130))
			{
				int col = range + i;
				// The same physical column of panels is reused for every column that is congruent
				// modulo count.
				int num = col % count;
				int num2 = col * class_id.SelectionStream.ShowForm(99122);					// List
				int num3 = num * class_id.SelectionStream.ShowForm(99126);					// Pan
				SetPanelRow(num2, num3, col * eig);
			}
		}
	}
	
	private void RefreshMusicItems(int showCount){
		// Remember how many songs are shown; SetAlbums and SetPanelRow limit themselves to this
		// count.
		eik = showCount;
		
		// Camera is disabled while the grid is rebuilt and enabled again at the end, so the moves
		// in between are not drawn half done.
		eeu.camera.enabled = class_id.SelectionStream.ShowForm(99134) != 0;

		SpringPosition	springPosition = eeu.GetComponent<SpringPosition>();
		if(springPosition != null){
			springPosition.enabled = class_id.SelectionStream.ShowForm(99138) != 0;
			springPosition.idPosition = new Vector3(class_id.SelectionStream.gpp(99142), class_id.SelectionStream.gpp(99146), class_id.SelectionStream.gpp(99150));
		}
		// Reset the scroll position to the stored start before the tiles are filled.
		eeu.transform.localPosition = ehw;
		
		SetAlbums();
		// Reset the cached column so RepositionItems below always rebuilds instead of seeing an
		// unchanged column.
		eil = class_id.SelectionStream.ShowForm(99154);
		
		for(int i=class_id.SelectionStream.ShowForm(99158); i<efa.Count;i+=class_id.SelectionStream.ShowForm(99166)){
			// Mark every panel as showing no song so the skip check in SetPanelRow cannot keep an
			// old tile after a new song list.
			eij[i] = class_id.SelectionStream.ShowForm(99162);
		}
		
		UIDraggableCamera drag = eeu.GetComponent<UIDraggableCamera>();
		// With few songs dragging is turned off on the camera, every tile and eeq; otherwise
		// dragging is re-enabled with a drag limit.
		if(eik <= class_id.SelectionStream.ShowForm(99170)){
			drag.mz = Vector2.zero;
			
			for(int i=class_id.SelectionStream.ShowForm(99174);i<efa.Count;i+=class_id.SelectionStream.ShowForm(99182)){
				efa[i].GetComponent<UIDragCamera>().enabled = class_id.SelectionStream.ShowForm(99178) != 0;
			}
			
			eeq.GetComponent<UIDragCamera>().enabled = class_id.SelectionStream.ShowForm(99186) != 0;
		
		}else{
			drag.mz = new Vector2(class_id.SelectionStream.gpp(99190), class_id.SelectionStream.gpp(99194));
			
			for(int i=class_id.SelectionStream.ShowForm(99198);i<efa.Count;i+=class_id.SelectionStream.ShowForm(99206)){
				efa[i].GetComponent<UIDragCamera>().enabled = class_id.SelectionStream.ShowForm(99202) != 0;
			}
			eeq.GetComponent<UIDragCamera>().enabled = class_id.SelectionStream.ShowForm(99210) != 0;
		}
		// Must run after eil and eij are reset, otherwise stale panels would be kept.
		RepositionItems();
		
		eeu.camera.enabled = class_id.SelectionStream.ShowForm(99214) != 0;
	}
	
	void BtnProc_MusicCategory(GameObject obj){
		if(egl){
			return;
		}
		
		// A null button reuses the last chosen category, so the list can be refreshed without a
		// click.
		if(obj == null){
			obj=urlCollection;
		}
		
		if(obj != null){
			int showCount = SelectMusicCategory(obj);
			RefreshMusicItems(showCount);
			RefreshCategoryBtn(obj);
			urlCollection = obj;
			bool resultPlay = egh.Play(class_id.PaneLoader.ShowForm(37535));
		}
		
	}
}
