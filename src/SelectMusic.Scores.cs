/*
 * Handles the score, ranking and recent-player panels of the music select screen, plus its scene
 * changes. GetScoreList caches the score UI and either builds the guest records view or sends
 * score requests whose replies arrive through callbacks. SetCompInfo and SetAlbumComp then read
 * the shared scoreList to set star sprites, elapsed-time text and album markers. SetWeelkyRank
 * fills four ranker slots from one half of a ranker list and keeps that list so
 * SetWeekRankerToggle can redraw the other half. Every network error handler ends in NetworkError,
 * which stops the egg coroutine.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public partial class SelectMusic : MonoBehaviour {

	/// <summary>
	/// Dispatches on the pressed button's name, and any other name does nothing. The confirm path
	/// sets originalRow to 1 and goes to MyRoom, through the loading UI with ReturnMyroom as its
	/// callback when one exists, or by a direct scene load otherwise.
	/// </summary>
	void Btn_Popup(GameObject obj)
	{
		switch(obj.name){
		case "Button_1":
			// Cancel
			messagePopup.Close_Popup();
			break;
		case "Button_2":
			// Yes
			messagePopup.Close_Popup();
			GlobalData.originalRow = 1;
			if( loadingUI != null ){
				loadingUI.ActiveLoadingFunc( 0.5f, 0.5f, ReturnMyroom );
			}
			else {
				Application.LoadLevel("MyRoom");
				GlobalData.SetLoadingSceneName( "MyRoom" );
			}
			break;
		}
	}
	
	/// <summary>
	/// Assets and other scenes are released before the title coroutine starts, so the load runs
	/// with them already freed.
	/// </summary>
	public void MoveSceneTitle()
	{	// シーン移動
		ReleaseAssets();
		
		ReleaseOtherScene();
		
		// タイトルシーンへ移動
		this.StartCoroutine( "LoadLevelTitle" );
	}

	/// <summary>
	/// Each LoadLevel coroutine loads its scene and records its name in its first step, then ends
	/// at yield break without waiting for anything.
	/// </summary>
	IEnumerator LoadLevelGamePlay()
	{
		ReleaseAssets();

		Application.LoadLevel("GamePlay");
		GlobalData.SetLoadingSceneName( "GamePlay" );
		yield break ;
	}

	IEnumerator LoadLevelMyRoom()
	{
		Application.LoadLevel( "MyRoom" );
		GlobalData.SetLoadingSceneName( "MyRoom" );
		yield break ;
	}

	IEnumerator LoadLevelTitle()
	{
		Application.LoadLevel( NxLevelDefinition.SceneName_Title );
		GlobalData.SetLoadingSceneName( NxLevelDefinition.SceneName_Title );
		yield break ;
	}
	
	private void Error_sendReqReplayData()
	{
		// エラー表示
		NetworkError();
	}

	private void Recv_downReplayData(byte[] bin, string uID)
	{
		// A null buffer is treated as a failed download: the coroutine is stopped and no replay
		// stream is created, so GlobalData.MS keeps whatever it held before.
		if( bin == null )
		{	// 取得できるはずのデータなので、取得失敗ならば、エラー
			NetworkError();
			return;
		}

		// A fresh stream replaces any earlier replay data. Write leaves the position at the end of
		// the buffer, so a reader must seek back to 0 first.
		GlobalData.MS = new MemoryStream();
		
		GlobalData.MS.Seek( (long)0, SeekOrigin.Begin );
		GlobalData.MS.Write( bin, 0, bin.Length );		// バッファの書き込み

		// Length and Capacity are both set to the byte count, so the stream holds exactly the
		// downloaded bytes. An empty array gives a stream of length 0.
		GlobalData.MS.SetLength( bin.Length );
		GlobalData.MS.Capacity = bin.Length;
	}
	
	private void Error_downReplayData()
	{
		// エラー表示
		NetworkError();
	}

	private void LoadReplayListComplete()
	{
		// コルーチン終了
		StopCoroutine( egg );

		int i = 0;
		while( i < replayList.Count )
		{
			i += 1;
		}
	}

	/// <summary>
	/// Every error callback in this file ends here, so a failed request always stops the egg
	/// coroutine.
	/// </summary>
	private void NetworkError()
	{
		// コルーチン終了
		StopCoroutine( egg );
	}
	
	IEnumerator WaitForDownload()
	{
		yield return null;
	}
	
	/// <summary>
	/// Outside guest mode, the player's own score is requested only when commonCount is below 15105
	/// or myScoreInfo is null, and only when the current id differs from idPosition. The overall
	/// score request is always sent. Replies go to Recv_sendReqMyScore and Recv_sendReqScore, and
	/// failures go to Error_sendReqScore.
	/// </summary>
	private void GetScoreList()
	{
		ehn = GameObject.Find( "score.calcStarBase" ).GetComponent<UISprite>();
    	eho = GameObject.Find( "score.calcStarEx" ).GetComponent<UISprite>();
        sessionHandle = GameObject.Find( "Score.statData" );
	    ehm = GameObject.Find( "score.additionalCount" ).GetComponent<UISprite>();
		reasonDisposed = GameObject.Find( "Score.playTime" );
		
		// Both gray filter layers are enlarged to 20 on each axis when they exist. A missing layer
		// is skipped.
		GameObject block = GameObject.Find( "Action_LayerGrayFilter2" );
		if( block != null ){
			block.transform.localScale = new Vector3( 20.0f, 20.0f, 20.0f );
		}
		block = GameObject.Find( "Action_LayerGrayFilter4" );
		if( block != null ){
			block.transform.localScale = new Vector3( 20.0f, 20.0f, 20.0f );
		}
		scoreList = new List<PlayScoreInfo>();
		
		if( isGuestMode == true ){
			InitPlayRecords();
		}else{
			// 自分のスコア取得
			if( 15105 > GlobalData.commonCount || myScoreInfo == null ){
				if( GlobalData.selectInfo.currentId != GlobalData.selectInfo.idPosition ){
					GlobalData.dataProtocol.AttachSolution( GlobalData.selectInfo.idPosition, new NetCommander.RecvFuncXML(Recv_sendReqMyScore), new NetCommander.ErrorFunc(Error_sendReqScore));
				}
			}
			
			// 全体のスコア取得
			GlobalData.dataProtocol.AttachSolution( GlobalData.selectInfo.currentId, new NetCommander.RecvFuncXML(Recv_sendReqScore), new NetCommander.ErrorFunc(Error_sendReqScore));

		}
	}

	/// <summary>
	/// Returns the hours from playedTime to the server time. A play 30 hours ago gives 30.0, and a
	/// time after the server clock gives a negative value.
	/// </summary>
	private float GetMusicCompTime( System.DateTime playedTime )
	{
		TimeSpan t_span;
		DateTime dt = GlobalData.GetServerTime();
		dt = GlobalData.GetServerTime();
		t_span = (dt - playedTime);

		float fT = (float)t_span.TotalHours;

		return fT;
	}

	/// <summary>
	/// Looks up musicNum in scoreList, sets the star sprites, the stat label and the elapsed-time
	/// label from the first match, and returns its star count. It returns 0 when nothing matches.
	/// </summary>
	int SetCompInfo(  string musicNum )
	{
		int c_star = 0;
		string elapsedText = null;
		
		// 楽曲データ内の検索
		ehj = 0.0f;

		// Each non-matching entry before a match writes "0" to the label, and a match then
		// overwrites it. If nothing matches the label ends as "0", and an empty list leaves it
		// untouched.
		for( int i = 0; i < scoreList.Count ; i += 1)
		{
			if( scoreList[ i ].idPosition == musicNum )
			{
				PlayScoreInfo ps = scoreList[ i ];

				// 自己最高記録
				c_star = ps.nameEnabled;
				
				// With five stars the three star sprites are moved 34 units left and right of the
				// centre sprite, and then all three are shown.
				if( c_star == 5 ){
					
					// 星の表示位置を調整
					Vector3 ppv = ehn.transform.localPosition;
					ehm.transform.localPosition = new Vector3( ppv.x - 34.0f, ppv.y, ppv.z );		// 左側
					eho.transform.localPosition = new Vector3( ppv.x + 34.0f, ppv.y, ppv.z );		// 右側
	
					ehn.enabled = true;
					ehm.enabled = true;
					eho.enabled= true;
				}else{
					// Below five stars the side sprites sit 25 units from the centre. The left
					// sprite shows above 3, the centre above 4 and the right above 5.
					Vector3 ppv = ehn.transform.localPosition;					
					ehm.transform.localPosition = new Vector3( ppv.x - 25.0f, ppv.y, ppv.z );
					eho.transform.localPosition = new Vector3( ppv.x + 25.0f, ppv.y, ppv.z );

					if( c_star > 3 ){
						ehm.enabled =	true;
					}else{
						ehm.enabled = false;
					}
					if( c_star > 4 ){
						ehn.enabled = true;
					}else{
						ehn.enabled = false;
					}
					if( c_star > 5 ){
						eho.enabled = true;
					}else{
						eho.enabled = false;
					}
				}
				
				// 48時間以内なら経過時間を表示
				if( GetMusicCompTime(scoreList[ i ].eja) < 48 ){
					elapsedText = GlobalData.GetElapsedTimeString( ps.eja );
				}
				sessionHandle.GetComponent<UILabel>().text = ps.eiz.ToString();
				
				break;
			}
			sessionHandle.GetComponent<UILabel>().text = "0";
		}
		
		// 経過時間、または楽曲記録なしの表示
		UILabel tempLabel = reasonDisposed.GetComponent<UILabel>();	
		if( elapsedText != null){
			tempLabel.text = elapsedText;
			tempLabel.enabled = true;
		}else if( c_star == 0 ){
			tempLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TD_NotDataPlay);

			tempLabel.enabled = true;
			ehn.enabled = false;
			ehm.enabled = false;
			eho.enabled = false;
		}else{
			tempLabel.enabled = false;
		}
		
		// 再保存
		if( c_star > 0 ){
			GlobalData.myscoreMax = c_star;
		}else{
			GlobalData.myscoreMax = 0; 
		}
		return c_star;
	}
	
	/// <summary>
	/// Returns false when the album's fade-out object is missing or no score entry has the album's
	/// musicIndex. Otherwise it enables that sprite and returns true. compStar only decides which
	/// star value is read, and the sprite is enabled either way.
	/// </summary>
	private bool SetAlbumComp( int musicNum, int compStar )
	{
		GameObject baseObj = GameObject.Find("Box_Activity"+musicNum.ToString()+"/cs_os_fadeOut" );
		if( null == baseObj ){
			return false;
		}
		
		// 該当の楽曲のﾋｯﾄ
		UISprite tempSprite = baseObj.GetComponent<UISprite>();
		int it = 0;
		while( it < scoreList.Count )
		{
			if( musicList[ musicNum ].musicIndex == scoreList[ it ].idPosition )
			{
				PlayScoreInfo ps = scoreList[ it ];

				// 記録を更新しているかチェックした後、Active設定
				int tempCompStar;

				if( compStar >= 5 ){
					tempCompStar = compStar;
				}else{
					tempCompStar = ps.nameEnabled;
				}
				tempSprite.enabled = true;

				return true;
			}
			it += 1;
		}
		return false;
	}
	
	/// <summary>
	/// Calls SetAlbumComp with compStar 0 for each index in musicList, so the stars come from each
	/// score entry.
	/// </summary>
	private void SetAlbumComp_All()
	{
		// 全てのｱﾙﾊﾞﾑの達成度を設定
		int i = 0;
		while( i < musicList.Count )
		{
            SetAlbumComp( i, 0 );
			i += 1;
		}
	}

	/// <summary>
	/// Missing numeric child nodes default to 1 and a missing mid leaves idPosition null.
	/// Int32.Parse throws a FormatException on non-numeric text. Without playedtime, eja keeps
	/// whatever value the constructor gave it.
	/// </summary>
	private PlayScoreInfo ParsingPlayScore( XmlNode n )
	{
		PlayScoreInfo ps = new PlayScoreInfo();
		
		// XMLパース
		XmlNode node = n.SelectSingleNode("mid");
		if(node == null){
			ps.idPosition = null;
		}else{
			ps.idPosition = node.InnerText;
		}
		
		node = n.SelectSingleNode("uid");
		if(node == null){
			ps.eiz = 1;
		}else{
			ps.eiz = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("cc");
		if(node == null){
			ps.dataCount = 1;
		}else{
			ps.dataCount = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("ccc");
		if(node == null){
			ps.nextQuery = 1;
		}else{
			ps.nextQuery = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("aaa");
		if(node == null){
			ps.queryInstance = 1;
		}else{
			ps.queryInstance = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("lastscore");
		if(node == null){
			ps.nameEnabled = 1;
		}else{
			ps.nameEnabled = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("ppc");
		if(node == null){
			ps.childLock = 1;
		}else{
			ps.childLock = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("pwcsc");
		if(node == null){
			ps.childFilter = 1;
		}else{
			ps.childFilter = Int32.Parse(node.InnerText);
		}
		
		node = n.SelectSingleNode("lastcolor");
		if(node == null ){
			ps.lastColor = 1;
		}else{
			ps.lastColor = Int32.Parse(node.InnerText);
		}
		
		XmlNode pdc = n.SelectSingleNode("playedtime");
		if(pdc != null)
		{
			ps.eja = Convert.ToDateTime(pdc.InnerText);
		}
		
		return ps;
	}
	
	private void Error_sendReqScore()
	{
		NetworkError();
	}
	
	/// <summary>
	/// Random play starts at index 4 and full play at index 0. With random play, user_05 gets
	/// list[4] and user_02 gets list[7], so the list needs at least 8 entries. The list and mode
	/// are stored afterwards for SetWeekRankerToggle.
	/// </summary>
	private void SetWeelkyRank( List<Week_RANKER> list, bool bFullPlay )
	{
		// Random-play rankers start at index 4 and full-play rankers at index 0. Slots user_05
		// down to user_02 take indices start+0 to start+3, so the list needs at least 8 entries to
		// fill the random view.
		int indexCount;
		if( bFullPlay == false ){
			indexCount = 4;
		}else{
			indexCount = 0;
		}
		int i = 0;
		while( i < nextUri.transform.GetChildCount() )
		{
			Transform weekRankBase = nextUri.transform.GetChild(i);
			
			string childName = weekRankBase.name;		
			switch( childName ){
			case "user_02":
				SetWeekRankUser( list[indexCount+3], weekRankBase );
				break;
			case "user_03":
				SetWeekRankUser( list[indexCount+2], weekRankBase );
				break;
			case "user_04":
				SetWeekRankUser( list[indexCount+1], weekRankBase );
				break;
			case "user_05":
				SetWeekRankUser( list[indexCount+0], weekRankBase );
				break;
			case "user_06":
				// フルプレイかどうかのアイコン
				UISprite fullPlaySprite = weekRankBase.GetComponent<UISprite>();
				if( bFullPlay == true ){
					fullPlaySprite.spriteName = "icon_fullplay";
				}else{
					fullPlaySprite.spriteName = "icon_randomplay";
				}
				break;
			default:
				break;
			}
			
			i = i+1;
		}

		rankerList = list;
		ehs = bFullPlay;
	}

	void SetWeekRankerToggle()
	{
		if( rankerList == null )
		{
			return;
		}
		// Redraws the stored rankers with the mode flipped, so each call alternates between the
		// full-play and random-play halves.
		SetWeelkyRank(rankerList,(ehs==true)?false:true);
	}
	
	/// <summary>
	/// The transform must have both BlockSprite and NextSprite children, because both are used
	/// after the loop without a null check.
	/// </summary>
	private void SetWeekRankUser( Week_RANKER wr, Transform transWR )
	{
		UISprite summationSprite = null;
		UISprite lightSprite = null;

		int i = 0;
		while( i < transWR.GetChildCount() )
		{
			Transform tran1 = transWR.GetChild(i);
			UILabel label1 = tran1.GetComponent<UILabel>();
			
			// ｽﾃｰﾀｽ情報を設定する
			string childName = tran1.name;						
			switch( childName ){				
			case "NumberCountImage":
				
				// ユーザーのキャラクターを設定する
				Material portrait = portraitMgr.SetPortrait( wr.idPosition, tran1.gameObject, "NumberCountImage"+wr.dataCount );						
				break;
			case "MyNameLabel":
				label1.text = wr.nameEnabled;
				break;
			case "TimeLabel":
				label1.text = wr.ejb.ToString();
				break;
			case "BlockSprite":
				summationSprite = tran1.GetComponent<UISprite>();
				break;
			case "NextSprite":
				lightSprite = tran1.GetComponent<UISprite>();
				break;
			}					
			
			i = i + 1;
		}
		
		summationSprite.pivot = UIWidget.Pivot.Left;
		lightSprite.pivot = UIWidget.Pivot.Left;
		float fWidth = summationSprite.sprite.inner.width;
		float fHeight = summationSprite.sprite.inner.height;
		summationSprite.transform.localScale = new Vector3( fWidth, fHeight, 1.0f );
		float fWidth2 = lightSprite.sprite.inner.width;
		fHeight = lightSprite.sprite.inner.height;
		lightSprite.transform.localScale = new Vector3( fWidth2, fHeight, 1.0f );
		// fPanel is half the width difference between the two sprites. With widths 40 and 60 it is
		// 10, which puts BlockSprite at x 5 and NextSprite at x 15.
		float fPanel = (fWidth2 - fWidth) / 2.0f;
		
		// ユーザーキャラ・ブロックのX座標を調整
		summationSprite.transform.localPosition = new Vector3( fPanel - 5, -8.945f, 0.0f );
		lightSprite.transform.localPosition = new Vector3( fPanel + 5, -8.945f, 0.0f );
	}

	private void Error_sendReqTopScore()
	{
		rankerMusicIndex = 0;
		NetworkError();
	}
	
	/// <summary>
	/// Wires the play button to Btn_BreakIn, then shows the "not played yet" view when the current
	/// id equals idPosition and clubPlay is false. Otherwise it shows "NO DATA." and deactivates
	/// the play button.
	/// </summary>
	void InitPlayRecords()
	{
		previousWrapper = GameObject.Find( "TEXT_UserInfo" );
    	uriMap = GameObject.Find( "MotionShade/Object_ScoreBg1" );
		propStoreEnabled = GameObject.Find( "ButtonShade/bt_play" );
		
		eht = GameObject.Find( "tm_categoryPlayer02.0" ).GetComponent<UILabel>();

		propStoreEnabled.GetComponent<UIButtonMessage>().target = this.gameObject;
		propStoreEnabled.GetComponent<UIButtonMessage>().functionName = "Btn_BreakIn";
		
		// マイスコア情報の表示
		if( GlobalData.selectInfo.currentId == GlobalData.selectInfo.idPosition && (false == (bool)clubPlay) ){
				
			GameObject.Find( "TEXT_PlayMydataStart" ).GetComponent<UILabel>().enabled = true;
			GameObject.Find( "TEXT_MyStart" ).GetComponent<UILabel>().enabled = true;
			GameObject.Find( "BaseSprite" ).GetComponent<UISlicedSprite>().enabled = true;
		
			// まだプレイをしていません
			eht.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TD_NotDataMyName);
		}else{
			// プレイ情報がありません
			eht.text = "NO DATA.";
			propStoreEnabled.SetActiveRecursively( false );
		}
	}

	/// <summary>
	/// Destroys the grid rows named by index under uriMap, one per entry in lastPlayerList,
	/// skipping any not found. It then empties the list so the count starts again from zero.
	/// </summary>
	void ReleasePlayRecords()
	{
		int it = 0;
		while( it < lastPlayerList.Count )
		{
			GameObject g1 = GameObject.Find( uriMap.name+"/M_ScoreGrid/M_ScoreGrid_"+it );
			if( (bool)g1 )
			{
				DestroyImmediate( g1, false );
			}

			it = it + 1;
		}
		
		lastPlayerList.Clear();
	}

	/// <summary>
	/// Each entry gets a prefab instance named by its index, stacked 7 units apart from y 39. The
	/// third entry, index 2, lands at y 25.
	/// </summary>
	void SetRecordPlayerList( List<Lately_PLAYER> list )
	{
		GameObject resRankingBase = gsResources.Load( ehx ) as GameObject;
		
		int it = 0;
		while( it < list.Count )
		{
			GameObject tempObj = (GameObject.Instantiate(resRankingBase)) as GameObject;

			tempObj.name = it.ToString();

			// ﾗﾝｷﾝｸﾞｲﾝﾌｫ
			tempObj.transform.parent = uriMap.transform;
			tempObj.transform.localPosition = new Vector3( 0, 39-it*7, 0);
			tempObj.transform.localScale = Vector3.one;
			
			GameObject.Find( tempObj.name+"/Rank"  ).GetComponent<UILabel>().text = list[it].name;						// ﾕｰｻﾞ情報
			GameObject.Find( tempObj.name+"/AverageData"  ).GetComponent<UILabel>().text = list[it].strIntroduction.ToString();			// 最近
			GameObject.Find( tempObj.name+"/Ranking"    ).GetComponent<UILabel>().text = GlobalData.GetElapsedTimeString( list[it].dateTime );		// いつ
			portraitMgr.SetPortrait( list[it].id, GameObject.Find( tempObj.name+"/Obj_PortraitPos" ), "NumberCountImage"+list[it].code );							// ｱｲｺﾝ

						
			GameObject.Find( tempObj.name+"/Rank"  ).GetComponent<UIButtonMessage>().target =  this.gameObject;

			// The rating thresholds apply one after another. A rating of 2.5 enables NextGreen and
			// hides NextLight and NextLightTop, and leaves NextLightBottom and BlockSprite as the
			// prefab has them.
			if( list[it].rating < 5.0 ){
				GameObject.Find( tempObj.name+"/NextGreen"   ).GetComponent<UISprite>().enabled  = true;				
			}

			if( list[it].rating < 4.0 ){
				GameObject.Find( tempObj.name+"/NextLight"    ).GetComponent<UISprite>().enabled  = false;
			}	
			if( list[it].rating < 3.0 ){
				GameObject.Find( tempObj.name+"/NextLightTop"  ).GetComponent<UISprite>().enabled  = false;
			}	
			if( list[it].rating < 2.0 ){
				
				GameObject.Find( tempObj.name+"/NextLightBottom"  ).GetComponent<UISprite>().enabled  = false;
			}	
			if( list[it].rating < 1.0 ){
				
				GameObject.Find( tempObj.name+"/BlockSprite"   ).GetComponent<UISprite>().enabled  = false;
			}

			it = it + 1;
		}

	}

	/// <summary>
	/// Toggles item.musicIndex in holdMusicKeys, removing the first match or appending it when
	/// absent. It returns true either way. With a null list it returns false before setting eia.
	/// </summary>
	private bool SelectListMusicPlayer( MusicItem item )
	{
		if( null == holdMusicKeys )
			return false;
		
		eia = true;
		
		int index = 0;
		
		while( index < holdMusicKeys.Count )
		{
			
			if( holdMusicKeys[index] == item.musicIndex )
			{
				// リストから削除
				holdMusicKeys.RemoveAt( index );
				
				// 関数終了
				return true;
			}
			index = index + 1;
		}
		
		// 新規選択情報追加
		holdMusicKeys.Add( item.musicIndex );
		return true;
	}

	/// <summary>
	/// Restores the full music list from musicLoadManager, rebuilds the items for its count and
	/// reapplies the category with a null sender.
	/// </summary>
	void ListMusicPlayEnd()
	{
		eht.text = GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.TD_NotDataPlay );
		lowResourceDevice = false;
		musicList = musicLoadManager.mMusics;
		RefreshMusicItems( musicList.Count );
		BtnProc_MusicCategory( null );
	}
}
