/*
 * Works out the end-of-play result (rank, bonus scores, win or loss), sends it to the server
 * through GlobalData.dataProtocol and records a successful reply, switches the game between its
 * CLEAR, STAGEVIEW and COUNT states, loads the result sounds, and runs the per-call camera, HUD
 * and note-spawn updates. SetGameRsult calls GameResult_SetWinLose before ConfirmLevelInfo,
 * because the winLoseType it sets is one of the values sent. The COUNT state stores totalPlayTime
 * in queryToken, which the result code then compares with eso.duration to choose between replay
 * and rival scores. Shared fields carry work across calls: ChangeState sets the fade target that
 * UpdateNotePanel advances, UpdateCameraSkip primes the slot UpdateCamera waits for, and
 * SetKeynote keeps nextNoteIndex so each note is spawned once.
 */
using UnityEngine;
using System;

public partial class GamePlay : MonoBehaviour
{
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private int badCount, bonusHitCount, bonusParam1, bonusParam2, bonusScore, coupleIconCount, divideCount;
	/// <summary>
	/// levelInfoSendState stays 0 until Recv_sendLevelInfo accepts a reply, and any other value
	/// makes ConfirmLevelInfo return without sending.
	/// </summary>
	private int editMode, gaugeType, goodCount, greatCount, levelInfoSendState, maxRank, missCount, myBonusScore;
	private int nextCameraIndex, noteCountPerDivision, perfectCount, playMode, resultRank, resultStep, rivalBadCount;
	private int rivalBonusScore, rivalComboCount, rivalGoodCount, rivalGreatCount, rivalMissCount, rivalPerfectCount;
	private int savedRank, scoreRate, specialNoteIndex, specialStageA, specialStageB, stockCount, targetComboCount;
	private int targetNoteCount, usedItemId, usedSkillId, winLoseResult, winLoseType, nextNoteIndex, rivalScore;
	/// <summary>
	/// displayMyScore and displayRivalScore are the values the labels show, rolled toward the real
	/// scores by UpdateNotePanel.
	/// </summary>
	private float beatInterval, beatTime, displayMyScore, displayRivalScore, fadeBase, fadeCurrent, fadeSpeed;
	private float fadeTarget, gaugeScaleX, keynoteRecordFlag, latencyOffset, lifeGauge, lifeGaugeDanger, lifeGaugeEmpty;
	private float lifeGaugeMax, lifeGaugeMin, lifeGaugeWarning, musicOffset, nextNoteWait, noteSpeed, playStartTime;
	private float resultTimer, resultWaitTime, savedPlayState, specialNoteTime, titleFadeTime, totalPlayTime;
	/// <summary>
	/// canPlayDangerSound lets the danger sound play once each time the gauge falls below
	/// lifeGaugeDanger, and it is set again when the gauge gets back to lifeGaugeWarning.
	/// </summary>
	private bool bonusEnabled, canPlayDangerSound, isClubMode, isKeynoteRecording, isRivalGhost, skipLevelInfo;
	private bool useBubblePop, useTargetCombo;
	private UILabel centerMessageLabel, myScoreLabel, rivalFeverLabel, rivalScoreLabel;
	private UISprite[] coupleIcons, stockSprites;
	private AudioSource dangerSound, paperSound, resultBgm, stampSound;
	private UISprite fadeSprite, feverGaugeSprite, lifeGaugeSprite, resultNum0UI, resultNum1UI, resultNum2UI, resultNum3UI;
	private UISprite resultNum4UI, titleSprite;
	private Transform frameA, frameB, frameC, leftPanel, notePanel, resultInfoTransform, resultPanel, rightPanel, titleTransform;
	private Vector3 frameScaleA, frameScaleAEnd, frameScaleB, frameScaleBEnd, frameScaleC, frameScaleCEnd, showPosition;
	private Vector3 titleScale, titleScaleEnd;
	private UISlider lifeGaugeSlider;
	private string myResultIcon, playRecordKey, rivalResultIcon, startMessage;
	private int playRoomId;
	private Texture myResultLevel, rivalResultLevel;
	private AssetBundle resultSoundBundle;
	private GamePlay.EResultSoundLoadState resultSoundLoadState;
	private LoadAssetBundleData resultSoundLoader;
	private GamePlay.ClubPlayInfo topClubMember;
    /// <summary>
    /// Builds the result screen. It fixes resultRank, the bonus scores and winLoseResult, sends the
    /// level info when the play counts, fills in both result panels and picks savedRank. Steps that
    /// read resultRank depend on this order.
    /// </summary>
    private void SetGameRsult(int iPlayState)
	{
		bool	bPlayResult		= true;
		int		iPlayState2		= 0;
		UILabel GameResultUI	= GameObject.Find( "ResultWindow/Info/GameResultUI" ).GetComponent<UILabel>();
		resultNum0UI	= GameObject.Find( "ResultWindow/Info/Num0UI" ).GetComponent<UISprite>();
		resultNum1UI	= GameObject.Find( "ResultWindow/Info/Num1UI" ).GetComponent<UISprite>();
		resultNum2UI	= GameObject.Find( "ResultWindow/Info/Num2UI" ).GetComponent<UISprite>();
		resultNum3UI	= GameObject.Find( "ResultWindow/Info/Num3UI" ).GetComponent<UISprite>();
		resultNum4UI	= GameObject.Find( "ResultWindow/Info/Num4UI" ).GetComponent<UISprite>();
		GameResultUI.text	= GlobalData.currentAddress;
		// Counts every hit grade (a miss counts nothing) per million notes; e.g. 950 hits of 1000
		// notes gives 950000, which gives scoreRate 95.
		int	iScore	= ( perfectCount + greatCount + goodCount + badCount ) * 1000000 / err.Count;
		// Ranks from the highest: 950000+ with eui at least 5 gives 5, with at least 2 gives 4,
		// 900000+ with at least 10 gives 3, otherwise 900000+ gives 2, 800000+ gives 1, and lower
		// gives 0.
		if( iScore >= 950000 && eui >= 5 )
		{
			resultRank	= 5;
		}
		else if( iScore >= 950000 && eui >= 2 )
		{
			resultRank	= 4;
		}
		else if( iScore >= 900000 && eui >= 10 )
		{
			resultRank	= 3;
		}
		else if( iScore >= 900000 )
		{
			resultRank	= 2;
		}
		else if( iScore >= 800000 )
		{
			resultRank	= 1;
		}
		else
		{
			resultRank	= 0;
		}
		// Short plays are capped by elapsed time since playStartTime: under 10 s gives rank 0, and
		// under 25 s caps it at 2.
		float	fDeltaUItime	= ( Time.time - playStartTime );
		if( fDeltaUItime < 10.0f )
		{
			resultRank	= 0;
		}
		else if( fDeltaUItime < 25.0f && resultRank > 2 )
		{
			resultRank	= 2;
		}
		else if( fDeltaUItime < 40.0f && resultRank > 5 )
		{
			resultRank	= 5;
		}
		// A rank-0 play with no misses, where eui reaches the note count, is raised to 2.
		if( resultRank == 0 && missCount == 0 )
		{
			if( eui >= err.Count )
			{
				resultRank	= 2;
			}
		}
		// Only under work status 1 and rank 2: output 0 with eui of 5 or more, or output 1 with 20
		// or more, raises the rank to 3. Within this branch the rank is then capped at maxRank.
		if( GlobalData.currentWorkStatus == 1 && resultRank ==2 && GlobalData.currentOutput >= 0  )
		{
			if( GlobalData.currentOutput == 0 && eui >= 5 )
			{
				resultRank	= 3;
			}
			else if( GlobalData.currentOutput == 1 )
			{
				if( eui >= 20 )
				{
					resultRank	= 3;
				}
				else if( eui >= 10 )
				{
					resultRank	= 2;
				}
			}
			if( resultRank > maxRank )
			{
				resultRank	= maxRank;
			}
		}
		
		scoreRate	= iScore / 10000;

		// A bonus still pending is taken back out of eue, and its parameters are cleared.
		if( bonusEnabled && bonusScore > 0 )
		{
			eue		-= bonusScore;
			bonusScore	= 0;
			bonusParam1	= 0;
			bonusParam2	= 0;
		}
		if( !GlobalData.noBonusMode )
		{
			myBonusScore	= GlobalData.GetBonusRate();
			// The bonus is a rate per 50 of the score, with the multiply done first in integers;
			// e.g. rate 5 on 100000 gives 10000.
			myBonusScore	= eue * myBonusScore / 50;
			rivalBonusScore	= GlobalData.playerData.GetRivalBonusRate( GlobalData.rivalLevel.characterId );
			rivalBonusScore	= rivalScore * rivalBonusScore / 50;
		}
		else
		{
			myBonusScore	= 0;
			rivalBonusScore	= 0;
		}
		// If parentCancel equals the cosine of GlobalData.playCheckValue, iPlayState2 becomes 1.
		// If keywordsInstance equals the cosine of the note count, bPlayResult becomes false.
		if( parentCancel == Mathf.Cos( GlobalData.playCheckValue ) )
		{
			iPlayState2	= 1;
		}
		if( keywordsInstance == Mathf.Cos( (float)err.Count ) )
		{
			bPlayResult	= false;
		}
		if( bPlayResult && iPlayState2 == 0 )
		{
			//	NOP
		}
		else
		{
			// When either check trips, myBonusScore becomes -eue, so every later eue +
			// myBonusScore total is 0. The rank is set to 2, and the second ConfirmLevelInfo
			// branch is not taken.
			myBonusScore	= -eue;
			resultRank		= 2;
		}
		// Once queryToken has reached eso.duration while ewo is set, the replay score in ewp takes
		// the place of the rival score plus bonus.
		if( ewo && queryToken >= eso.duration )
		{
			winLoseResult	= GameResult_SetWinLose( eue + myBonusScore, ewp.replayStatus.score );
		}
		else
		{
			winLoseResult	= GameResult_SetWinLose( eue + myBonusScore, rivalScore + rivalBonusScore );
		}
		// When GetLoopVeta holds, rank 6 is set before ConfirmLevelInfo, so the server gets 6 even
		// when the maxOpenRank cap below later lowers resultRank to 5.
		if( GetLoopVeta() && !skipLevelInfo )
		{
			resultRank		= 6;
			ConfirmLevelInfo();
		}
		else if( bPlayResult && iPlayState2 == 0 && !skipLevelInfo )
		{
			ConfirmLevelInfo();
		}
		SetPlayResult( "PlayResultUI", myResultIcon, myResultLevel, eue + myBonusScore, eui + iPlayState2, perfectCount, greatCount, goodCount, badCount, missCount, myBonusScore );
		// Outside club mode the second panel shows the rival or replay. In club mode it shows the
		// club ranking instead.
		if( isClubMode == false )
		{
			resultInfoTransform.FindChild("NoChange").gameObject.SetActiveRecursively( false );
			if( ewo && queryToken >= eso.duration )
			{
				SetPlayResult( "Template/After", rivalResultIcon, rivalResultLevel, ewp.replayStatus.score, ewp.replayStatus.maxCombo, ewp.replayStatus.great, ewp.replayStatus.good, ewp.replayStatus.cool, ewp.replayStatus.bad, ewp.replayStatus.miss, rivalBonusScore );
			}
			else
			{
				SetPlayResult( "Template/After", rivalResultIcon, rivalResultLevel, rivalScore + rivalBonusScore, rivalComboCount, rivalPerfectCount, rivalGreatCount, rivalGoodCount, rivalBadCount, rivalMissCount, rivalBonusScore );
			}
		}
		else
		{
			resultInfoTransform.FindChild("Staff").gameObject.SetActiveRecursively( true );
			SetPlayResult_ClubRank();
		}
		// savedRank never goes above GlobalData.maxOpenRank. resultRank is cut only when it also
		// passes 5, so it may stay above savedRank.
		if( resultRank > GlobalData.maxOpenRank )
		{
			savedRank	= GlobalData.maxOpenRank;
			if( resultRank > 5 )
			{
				resultRank = 5;
			}
		}
		else
		{
			savedRank	= resultRank;
		}
		if( isKeynoteRecording )
		{
			if( keynoteRecordFlag == 1.0f )
			{
				SaveKeynoteHoleData();
			}
		}
		// After a rank-0 result, the next button gets another sprite, scaled to 1.15 times that
		// sprite's inner size, and is disabled.
		if( resultRank == 0 )
		{
			GameObject	NextButton	= GameObject.Find( "ScreenWindow/NextButton" );
			if( NextButton != null )
			{
				UISprite	ButtonUI	= NextButton.GetComponent<UISprite>();
				ButtonUI.spriteName	= "association3";
				ButtonUI.transform.localScale	= new  Vector3(
						ButtonUI.sprite.inner.width * 1.15f,
						ButtonUI.sprite.inner.height * 1.15f,
						1.0f );
				ButtonUI.enabled		= false;
			}
		}
		GlobalData.messageMap	= "sound_clear";
	}
	/// <summary>
	/// Sends this play's record to the server once. It does nothing for a level with an empty
	/// idPosition, or once a reply has been accepted.
	/// </summary>
	private void ConfirmLevelInfo()
	{
		if( GlobalData.playLevel.idPosition.Length == 0 )
		{
			return;
		}
		int	iNewInfo;
		// SplitMemory runs and sets iNewInfo before the sent-state check below, so it is called
		// even when nothing is sent.
		if( GlobalData.SplitMemory( GlobalData.playLevel.levelCode ) )
		{
			iNewInfo	= 1;
		}
		else
		{
			iNewInfo	= 0;
		}
		if( levelInfoSendState != 0 )
		{
			return;
		}
		int	iLevelScore, iClearFlag;
		// The comparison values follow the same replay-or-rival choice as SetGameRsult. With a
		// replay, the clear flag is 0; otherwise it is the rival bonus.
		if( ewo && queryToken >= eso.duration )
		{
			iLevelScore	= ewp.replayStatus.score;
			iClearFlag	= 0;
		}
		else
		{
			iLevelScore	= rivalScore + rivalBonusScore;
			iClearFlag	= rivalBonusScore;
		}
		string	strRecordID_Other	= String.Empty;
		// Club members with a positive queryInstance are joined as "idPosition,queryInstance|"
		// entries, e.g. two members give "a,3|b,7|". The string stays empty outside club mode.
		if( isClubMode )
		{
			ClubPlayInfo	Temp;
			foreach( ClubPlayInfo clubInfo in fbt )
			{
				Temp	= (ClubPlayInfo)clubInfo;
				if( Temp.queryInstance > 0 )
				{
					strRecordID_Other	+= Temp.idPosition.idPosition + "," + Temp.queryInstance + "|";
				}
			}
		}
		GlobalData.dataProtocol.ProcessDatabase(	GlobalData.playLevel.levelCode,
								playRecordKey,
								GetRecord_PlayParam(),
								eue + myBonusScore,
								bonusScore,
								bonusHitCount,
								myBonusScore,
								eui,
								iLevelScore,
								iClearFlag,
								rivalComboCount,
								resultRank,
								winLoseType,
								stockCount,
								usedItemId,
								usedSkillId,
								GlobalData.playLevel.childFilter,
								iNewInfo,
								GlobalData.playOption,
								playRoomId,
								GlobalData.playLevel.lastWindow,
								GlobalData.rivalLevel.lastWindow,
								GlobalData.playerData.GetParam( 1 ),
								(int)idDisposed,
								strRecordID_Other,
								new NetCommander.RecvFuncXML( Recv_sendLevelInfo ),
								new NetCommander.ErrorFuncParm( Error_sendLevelInfo ) );
	}
	/// <summary>
	/// Reply to ConfirmLevelInfo. RECV001 is the result code, as in the other replies of this class; a
	/// good reply marks the level info as sent (levelInfoSendState), so ConfirmLevelInfo sends it no more.
	/// A missing, unreadable or failed reply is retried the way Error_sendLevelInfo retries.
	/// </summary>
	private void Recv_sendLevelInfo(string xmlData)
	{
		if( xmlData == null )
		{
			Error_sendLevelInfo( null );
			return;
		}
		System.Xml.XmlDocument	document	= new System.Xml.XmlDocument();
		try
		{
			document.LoadXml( xmlData );
		}
		catch( System.Xml.XmlException )
		{
			Error_sendLevelInfo( null );
			return;
		}
		int	result	= int.Parse( document.FirstChild.SelectSingleNode( "RECV001" ).InnerText );
		if( result != (int)NetCommander.RESULT.CALL_BACK_ERR_NONE )
		{
			Error_sendLevelInfo( null );
			return;
		}
		levelInfoSendState	= 1;
	}
	/// <summary>
	/// Returns 0 for a loss, 1 for a win or 2 for a draw, and stores the detail code in winLoseType
	/// for ConfirmLevelInfo.
	/// </summary>
	private	int		GameResult_SetWinLose( int myScore, int yourScore )
	{
		int	iResult;
		if( isClubMode == true )
		{
			int				iBestSyncCount	= 0;
			ClubPlayInfo	FirstMemberInfo	= null;
			// The strict comparison keeps the first member met when sync counts tie. A member is
			// chosen only when some syncCount is above 0.
			foreach( ClubPlayInfo clubInfo in fbt )
			{
				if( clubInfo.syncCount > iBestSyncCount )
				{
					iBestSyncCount	= clubInfo.syncCount;
					FirstMemberInfo	= clubInfo;
				}
			}
			topClubMember	= FirstMemberInfo;
			// Club mode reads resultRank, so it must run after the rank is worked out. Rank 0 or
			// no sync gives type 0, fbu being the top member wins with type 1, and anyone else on
			// top gives type 2 with a loss.
			if( resultRank == 0 || iBestSyncCount == 0 )
			{
				winLoseType	= 0;
				return	0;
			}
			else if( FirstMemberInfo == fbu )
			{
				winLoseType	= 1;
				return	1;
			}
			else
			{
				winLoseType	= 2;
				return	0;
			}
		}
		// An empty life gauge loses (type 3) whatever the scores. Otherwise, win, loss and draw
		// take an even type against a live rival and the next odd type against a ghost (4/5, 6/7,
		// 8/9).
		if( lifeGauge <= lifeGaugeEmpty )
		{
			iResult	= 0;
			winLoseType	= 3;
		}
		else if( myScore > yourScore )
		{
			iResult	= 1;
			if( !isRivalGhost )
			{
				winLoseType	= 4;
			}
			else
			{
				winLoseType	= 5;
			}
		}
		else if( myScore < yourScore )
		{
			iResult	= 0;
			if( !isRivalGhost )
			{
				winLoseType	= 6;
			}
			else
			{
				winLoseType	= 7;
			}
		}
		else
		{
			iResult	= 2;
			if( !isRivalGhost )
			{
				winLoseType	= 8;
			}
			else
			{
				winLoseType	= 9;
			}
		}
		return	iResult;
	}
	private	void	ChangeState( GAMESTATE state )
	{
		// The state is stored before the per-state setup, so code run from the setup already sees
		// the new state.
		evn	= state;
		switch( state )
		{
			case	GAMESTATE.CLEAR:
				// Sets the note panel to zero, sets the gauge width to gaugeScaleX, and hides the
				// side and result panels.
				notePanel.localPosition	= new Vector3( 0, 0, 0 );
				Vector3	TempSize	= new Vector3( gaugeScaleX, 1.0f, 1.0f );
				uriDisposed.transform.localScale	= TempSize;
				leftPanel.localPosition	= hidePosition;
				rightPanel.localPosition	= hidePosition;
				resultPanel.localPosition	= hidePosition;
				break;
			case	GAMESTATE.STAGEVIEW:
				if( isClubMode )
				{
					StartCoroutine( "SyncTimerExitMessage" );
				}
				GlobalData.SetAutoRotate( false );
				// Frees unused assets and runs a full collection before play starts, then waits
				// for finalizers.
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
				leftPanel.localPosition	= showPosition;
				rightPanel.localPosition	= showPosition;
				resultPanel.localPosition	= hidePosition;
				SetCharacters_AnimationState( EAniState.IDLE );
				// Range over ints excludes the upper bound, so cameras 0 to 2 are picked, each
				// with its own blend time.
				switch( UnityEngine.Random.Range( 0, 3 ) )
				{
					case	0:
						esn.cmrParty.ActiveCam( 0, 1.0f );
						break;
					case	1:
						esn.cmrParty.ActiveCam( 1, 1.5f );
						break;
					case	2:
						esn.cmrParty.ActiveCam( 2, 1.75f );
						break;
				}
				// The screen fades from black up to fadeBase at 1 unit per second. UpdateNotePanel
				// does the stepping.
				fadeTarget	= fadeBase;
				fadeCurrent	= 0.0f;
				fadeSpeed	= 1.0f;
				StartCoroutine( _ResetFadeRunnable() );
				int	drawFirm	= GetListNote_DoubleCount();
				if( divideCount > 0 )
				{
					if( playMode == 0 )
					{
						targetNoteCount	= drawFirm;
					}
					else if( useBubblePop )
					{
						targetNoteCount	= GetListNote_BubblePopBigCount();
					}
					else
					{
						targetNoteCount	= 0;
					}
					if( targetNoteCount > 0 )
					{
						// The +1 makes sure the divisions cover every note; e.g. 100 target notes
						// over 3 divisions gives 34 per division (102 total). When there are no
						// target notes, the full note count is divided instead.
						noteCountPerDivision	= targetNoteCount / divideCount + 1;
					}
					else
					{
						noteCountPerDivision	= err.Count / divideCount + 1;
					}
				}
				// A preset target combo is kept. Otherwise it is 30% of the double-note count, at
				// least 10; e.g. 50 gives 15, and 20 gives 6, raised to 10.
				if( useTargetCombo && targetComboCount == 0 )
				{
					targetComboCount	= (int)( drawFirm * 0.3f );
					if( targetComboCount < 10 )
					{
						targetComboCount	= 10;
					}
				}
				if( startMessage != null && !isClubMode )
				{
					SetCenterMessage( startMessage, Color.white, 1.0f, true, new Color( 0, 0, 0 ) );
					centerMessageLabel.transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
					// The start message is cleared once shown, so a later return to this state
					// does not show it again.
					startMessage	= null;
				}
				if( GlobalData.playLevel.queryInstance == specialStageA )
				{
					esn.cmrParty.camera.farClipPlane	= 20;
					esn.cmrParty.camera.backgroundColor	= new Color( 0.4f, 0.4f, 0.4f, 1.0f );
				}
				else if( GlobalData.playLevel.queryInstance == specialStageB )
				{
					esn.cmrParty.camera.farClipPlane	= 15;
					esn.cmrParty.camera.backgroundColor	= new Color( 0.4f, 0.4f, 0.4f, 1.0f );
				}
				// A level with an empty idPosition counts as one of today's trials. The same empty
				// idPosition stops ConfirmLevelInfo from sending.
				if( GlobalData.playLevel.idPosition.Length == 0 )
				{
					SelectMusic.IncTodayTrialCount();
				}
				break;
			case	GAMESTATE.COUNT:
				// queryToken must be set here, before the result code compares it with
				// eso.duration.
				queryToken	= totalPlayTime;
				// Each timed effect whose end time is still nonzero is closed now, so none runs on
				// into the result.
				if( coupleEndTime != 0.0f )
				{
					EndCoupleTime();
				}
				if( lastVariable != 0.0f )
				{
					FeverEnd();
				}
				if( nextUserData != 0.0f )
				{
					FevertEndEnemy();
				}
				if( activeVariable != 0.0f )
				{
					BreakShowEnd();
				}
				GameObject	goPauseButton	= GameObject.Find( "ScreenWindow/PauseButton" );
				if( goPauseButton != null )
				{
					goPauseButton.active	= false;
				}
				leftPanel.localPosition	= hidePosition;
				rightPanel.localPosition	= hidePosition;
				notePanel.localPosition	= hidePosition;
				GlobalMusicManager.sensor.Stop();
				esn.cmrParty.ActiveCam( 7, beatTime * 0.6f );
				savedPlayState	= variableDisposed;
				SetCharacters_AnimationState( EAniState.RESULT );
				break;
		}
	}
	/// <summary>
	/// Marks the load as running and starts the bundle coroutine. The result timer only starts in
	/// the completion callback.
	/// </summary>
	private	void	LoadResutSoundAsset()
	{
		resultSoundLoadState	= GamePlay.EResultSoundLoadState.LOADING;
		resultSoundLoader	= new LoadAssetBundleData();
		StartCoroutine( resultSoundLoader.Load( "ResultSound", new LoadAssetBundleData.m_function( CompleteResultSondAsset ) ) );
	}
	private	void	CompleteResultSondAsset( WWW www )
	{
		resultSoundLoadState	= GamePlay.EResultSoundLoadState.LOADED;
		resultSoundBundle	= www.assetBundle;
		// The clips come from the bundle, so ReleaseResultSoundAsset's Unload(true) also destroys
		// them. Release must therefore wait until the result sounds are no longer needed.
		stampSound.audio.clip	= resultSoundBundle.Load( "se_result_stamp", typeof( AudioClip ) ) as AudioClip;
		paperSound.audio.clip	= resultSoundBundle.Load( "se_result_paper", typeof( AudioClip ) ) as AudioClip;
		resultBgm.audio.clip	= resultSoundBundle.Load( "se_result_bgm", typeof( AudioClip ) ) as AudioClip;
		SetGameResultTime();
	}
	private	void	SetGameResultTime()
	{
		// The result sequence restarts at step 0 after a 3.25 s wait, and currentContainer and
		// timerDisposed are reset to match.
		resultWaitTime	= 3.25f;
		resultStep	= 0;
		resultTimer	= 0.0f;
		currentContainer	= 3.25f;
		timerDisposed	= 0.0f;
	}
	private	void	ReleaseResultSoundAsset()
	{
		if( resultSoundBundle != null )
		{
			resultSoundBundle.Unload( true );
			resultSoundBundle	= null;
		}
	}
	private	void	UpdateCameraSkip()
	{
		// Camera slots are 2.5 beats long. Setting the next index to the current slot + 1 makes
		// UpdateCamera wait for the next slot boundary; e.g. beatInterval 0.5 with propStoreToken
		// 10 is slot 8, so the switch comes at slot 9.
		nextCameraIndex	= (int)( propStoreToken / ( beatInterval * 2.5f ) ) + 1;
	}
	private	void UpdateCamera()
	{
		if( GlobalData.playLevel.fixedCamera ) 
		{
			return;
		}
		// Changes camera once when the current slot reaches nextCameraIndex, then waits for the
		// next slot.
		if( (int)( propStoreToken / ( beatInterval * 2.5f ) ) == nextCameraIndex )
		{
			int	iRand	= UnityEngine.Random.Range( 0, 4 );
			// During couple time or fever, cameras 0 and 1 are replaced by 2 or 3. During break
			// show, Range(2, 3) always gives camera 2.
			if( coupleEndTime != 0.0f || lastVariable != 0.0f )
			{
				if( iRand == 0 || iRand == 1 )
				{
					iRand	= UnityEngine.Random.Range( 2, 4 );
				}
			}
			else if( activeVariable != 0.0f )
			{
				iRand	= UnityEngine.Random.Range( 2, 3 );
			}
			// Slots 0 and 1 only advance the index, so the opening camera is kept.
			if( nextCameraIndex > 1 )
			{
				esn.cmrParty.ActiveCam( iRand, beatInterval * 2.5f );
			}
			nextCameraIndex	+= 1;
		}
	}
	private	void	UpdateNotePanel()
	{
		float	fTemp;
		if( !isClubMode )
		{
			fTemp	= eue;
			if( fTemp != displayMyScore )
			{
				if( displayMyScore < fTemp )
				{
					// The shown score moves by 300 × fixedDeltaTime per call and is clamped so it
					// never passes the real score; e.g. a step of 0.02 gives 6 points per call.
					displayMyScore	+= Time.fixedDeltaTime * 300.0f;
					if( displayMyScore > fTemp )
					{
						displayMyScore	= fTemp;
					}
				}
				else if( displayMyScore > fTemp )
				{
					displayMyScore	-= Time.fixedDeltaTime * 300.0f;
					if( displayMyScore < fTemp )
					{
						displayMyScore	= fTemp;
					}
				}
				myScoreLabel.text	= ((int)displayMyScore).ToString();
			}
			fTemp	= rivalScore;
			if( fTemp != displayRivalScore )
			{
				if( displayRivalScore < fTemp )
				{
					displayRivalScore	+= Time.fixedDeltaTime * 300.0f;
					if( displayRivalScore > fTemp )
					{
						displayRivalScore	= fTemp;
					}
				}
				else if( displayRivalScore > fTemp )
				{
					displayRivalScore	-= Time.fixedDeltaTime * 300.0f;
					if( displayRivalScore < fTemp )
					{
						displayRivalScore	= fTemp;
					}
				}
				rivalScoreLabel.text	= ((int)displayRivalScore).ToString();
			}
		}
		// Makes a sawtooth value fTemp3 in [0, 0.5) from fixedTime, reversed on even tenths of a
		// second. The pulses below map it to 0.25–0.5 brightness.
		float	fTemp2	= ( Time.fixedTime * 10.0f );
		int		iFix	= ( (int)fTemp2 & 1 );
		float	fTemp3	= ( fTemp2 % 0.5f );
		if( iFix == 0 )
		{
			fTemp3	= 0.5f - fTemp3;
		}
		if( nextUserData != 0.0f )
		{
			// An enemy fever whose end time has passed is ended here. Until then the rival labels
			// pulse red.
			if( nextUserData < Time.time )
			{
				FevertEndEnemy();
			}
			else
			{
				fTemp	= 0.25f + fTemp3 / 2.0f;
				Color	TempColor	= new Color( 1.0f, fTemp, fTemp, 1.0f );
				rivalScoreLabel.color	= TempColor;
				rivalFeverLabel.color	= TempColor;
			}
		}
		if( stockCount > 0 )
		{
			fTemp	= 0.25f + fTemp3 / 2.0f;
			// Only the first stockCount sprites pulse, capped at the array length.
			int	iCount	= stockCount;
			if( iCount > stockSprites.Length )
			{
				iCount	= stockSprites.Length;
			}
			for( int iIndex = 0; iIndex < iCount; iIndex += 1 )
			{
				stockSprites[iIndex].color	= new Color( fTemp, fTemp, fTemp, 1.0f );
			}
		}
		if( gaugeType == 1 )
		{
			if( lastVariable == 0.0f )
			{
				fTemp	= 0.25f + fTemp3 / 2.0f;
				feverGaugeSprite.color	= new Color( 1.0f, 1.0f, 1.0f, fTemp );
			}
		}
		if( coupleEndTime != 0.0f )
		{
			if( stockCount > 0 )
			{
				fTemp	= 0.2f + fTemp3 / 2.0f;
			}
			else
			{
				fTemp	= 0.3f + fTemp3 / 2.0f;
			}
			for( int iIndex = 0; iIndex < 4; iIndex += 1 )
			{
				if( iIndex < coupleIconCount )
				{
					UISprite	SpriteUI	= coupleIcons[iIndex].GetComponent<UISprite>();
					SpriteUI.color	= new Color( fTemp, fTemp, fTemp, 1.0f );
				}
			}
		}
		if( editMode == 0 )
		{
			// The slider moves toward lifeGauge at 2 units per second (fixedDeltaTime / 0.5) and
			// stays within lifeGaugeMin..lifeGaugeMax.
			if( lifeGauge != lifeGaugeSlider.value )
			{
				fTemp	= lifeGaugeSlider.value;
				if( fTemp < lifeGauge )
				{
					fTemp	+= Time.fixedDeltaTime / 0.5f;
					if( fTemp > lifeGauge )
					{
						fTemp	= lifeGauge;
					}
				}
				else if( fTemp > lifeGauge )
				{
					fTemp	-= Time.fixedDeltaTime / 0.5f;
					if( fTemp < lifeGauge )
					{
						fTemp	= lifeGauge;
					}
				}
				if( fTemp < lifeGaugeMin )
				{
					fTemp	= lifeGaugeMin;
				}
				if( fTemp > lifeGaugeMax )
				{
					fTemp	= lifeGaugeMax;
				}
				lifeGaugeSlider.value	= fTemp;
			}
			// Below the warning level, the gauge blinks red.
			if( lifeGauge < lifeGaugeWarning )
			{
				fTemp2	= fTemp3;
				lifeGaugeSprite.color	= new Color( 1.0f, fTemp2, fTemp2, 1.0f );
				if( canPlayDangerSound && lifeGauge < lifeGaugeDanger )
				{
					dangerSound.Play();
					canPlayDangerSound	= false;
				}
			}
			else
			{
				canPlayDangerSound	= true;
				lifeGaugeSprite.color	= Color.white;
			}
		}
		else
		{
			Edit_AudioSlider();
		}
		if( playMode == 0 )
		{
			// The frames shrink (A at 2 per second in y, B and C at 7 in x and y) until A reaches
			// its end height. Then all three snap to their end scales.
			if( frameScaleA.y > frameScaleAEnd.y )
			{
				frameScaleA.y	-= Time.fixedDeltaTime * 2.0f;
				frameA.localScale	= frameScaleA;
				frameScaleB.x	-= Time.fixedDeltaTime * 7.0f;
				frameScaleB.y	-= Time.fixedDeltaTime * 7.0f;
				frameScaleC.x	-= Time.fixedDeltaTime * 7.0f;
				frameScaleC.y	-= Time.fixedDeltaTime * 7.0f;
				frameB.localScale	= frameScaleB;
				frameC.localScale	= frameScaleC;
			}
			else
			{
				frameA.localScale	= frameScaleAEnd;
				frameB.localScale	= frameScaleBEnd;
				frameC.localScale	= frameScaleCEnd;
			}
		}
		else
		{
			frameA.localScale	= Vector3.zero;
			frameB.localScale	= Vector3.zero;
			frameC.localScale	= Vector3.zero;
		}
		if( titleSprite.color.a < 1.0f )
		{
			// Alpha is 4.5 × the elapsed time, so the title is fully shown after about 0.22 s.
			// Scale shrinks at 2 per second until the snap to titleScaleEnd.
			titleFadeTime	+= Time.fixedDeltaTime * 3;
			fTemp	= titleFadeTime * 1.5f;
			if( fTemp >= 1.5f )
			{
				fTemp	= 1.5f;
			}
			titleSprite.color	= new Color(
					1.0f,
					1.0f,
					1.0f,
					fTemp );
			titleScale.x	-= Time.fixedDeltaTime * 2.0f;
			titleScale.y	-= Time.fixedDeltaTime * 2.0f;
			titleTransform.localScale	= titleScale;
		}
		else
		{
			titleSprite.color	= Color.white;
			titleTransform.localScale	= titleScaleEnd;
		}
		// The fade uses Time.deltaTime at fadeSpeed. On reaching a target other than fadeBase, it
		// heads back to fadeBase at speed 1, so a new target gives a flash that returns to
		// fadeBase.
		if( fadeTarget != fadeCurrent )
		{
			if( fadeCurrent < fadeTarget )
			{
				fadeCurrent	+= Time.deltaTime * fadeSpeed;
				if( fadeCurrent > fadeTarget )
				{
					fadeCurrent	= fadeTarget;
					if( fadeTarget != fadeBase )
					{
						fadeSpeed	= 1.0f;
						fadeTarget	= fadeBase;
					}
				}
			}
			if( fadeCurrent > fadeTarget )
			{
				fadeCurrent	-= Time.deltaTime * fadeSpeed;
				if( fadeCurrent < fadeTarget )
				{
					fadeCurrent	= fadeTarget;
					if( fadeTarget != fadeBase )
					{
						fadeSpeed	= 1.0f;
						fadeTarget	= fadeBase;
					}
				}
			}
			fadeSprite.color	= new Color( fadeCurrent, fadeCurrent, fadeCurrent, 1.0f );
		}
	}
	/// <summary>
	/// Spawns every note due within the look-ahead window and stores the wait until the next one in
	/// nextNoteWait. This is 0 when none remain.
	/// </summary>
	private	void	SetKeynote()
	{
		float	fTemp;
		// latencyOffset is in milliseconds, hence × 0.001. With noteSpeed 2, the window is 0.8 s,
		// so a note at 10.5 s with offset 10.0 is spawned.
		float	offset	= propStoreToken - musicOffset - latencyOffset * 0.001f;
		float	now		= noteSpeed * 0.4f;
		nextNoteWait				= 0.0f;
		// Notes are scanned from nextNoteIndex and the scan stops at the first note outside the
		// window, so notes are taken in list order.
		for( int iIndex = nextNoteIndex; iIndex < err.Count; iIndex++ )
		{
			fTemp	= err[iIndex].time - offset;
			if( fTemp < now )
			{
				if( nextNoteIndex < err.Count )
				{
					nextNoteIndex++;
				}
				// A note already past (fTemp ≤ 0) is still consumed but gets no setup or texture.
				if( fTemp > 0.0f )
				{
					err[iIndex].app	= fTemp;
					err[iIndex].aps	= fTemp;
					err[iIndex].nextQuery	= 0;
					err[iIndex].isHit	= false;
					err[iIndex].moveDeltaY	= 0.0f;
					SetNoteTexture( iIndex );
					if( (int)err[iIndex].keyNoteType == 2 )
					{
						// For a type-2 note, the end time is _extra / 7.5 beats after its time,
						// plus 1.6 s; e.g. _extra 15 at beatInterval 0.5 gives time + 2.6.
						specialNoteTime	= err[iIndex]._extra / 7.5f * beatInterval + err[iIndex].time + 1.6f;
						specialNoteIndex	= iIndex;
					}
				}
			}
			else
			{
				nextNoteWait	= fTemp;
				break;
			}
		}
	}
}
