using UnityEngine;
using LitJson;
using System;
using System.IO;
#if UNITY_IPHONE
#endif

public partial class GamePlay : MonoBehaviour
{
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private UITexture AnimationFlashPointer;
	private Transform Animation_sprite_ft;
	private float BreakShowZoomCount, Edit_Update_Time, ONGAME_WAITING_TIME, autoPlay_during, bgmVolume, bgmVolumeSpeed;
	private float coupleEndTime, cutScene, delayPlayMusic, effectVolumeSpeed, effectsoundVolume, effectsoundVolumeMaxValue;
	private float feverElapsed, fevertime, fpsTime, fv_game_center_message_time, gamePlay_during, gameStep, m_Animation_during;
	private float m_Score_Controller, m_fEditing_Rect_v3, m_fnextTimer, music_during, nowEffectsoundVolume, offsetPrev;
	private float pause_during, pause_during_time, seekRatio, skipStartTime, smoothSyncOffset, startEffectOffset;
	private float syncOffset, syncSpeed, syncTime, targetBgmVolume, targetEffectVolume, noteAreaScale;
	private GameObject ButtonConfig_Achievement, GAMEPAUSE_GobjectPointCancel, HitObject_ActiveArea, Pivot_ActiveArea;
	private GameObject editModeLine, editModeLineRight, pausePopup, scheduledTime;
	private UILabel DebuggingBoard, GAMEPLAY_Text_AudioCurrentValue, countLabel, gameCenterMsg;
	private Color FITIN_COLOR;
	private bool addFriendWscene_check, addLevelUpScene_check, currentActive, isActive, isAutoPlay, isGMode_Edit;
	private bool isMusicPlay { get { return eqm; } }
	private bool isNoteEdited, isStarted, lastState, myUseBackgroundMove, play_playableAddress, play_playableTrack;
	private UISprite back_ground_node, g_GameCenterBlack, m_FEVERColOnOff, m_FEVERFitFlash, m_FEVERFlash;
	private AudioSource breakSoundSource;
	private int calculationContrast, data_initialized, data_note, displayCount, editNoteIndex, fps, gIndex, iLastMusicTimer;
	private int iMusicTotalTime, judgeCount, releaseFlag, sceneState, smoothFps, startEffectType, totalNoteCount;
	private string gameTell;
	private Vector3 hidePosition, m_FEVERColOnOffScale, noteAreaOrigin;
	private Material myCameraMaterial, myFeverMaterial, mySlideBackground;
	private System.DateTime pause_during_point;
	private Vector3[] positionArray;
	private Vector2 startEffectPos;

	void BtnProc_CloseTopRanker(GameObject obj)
	{
		if (obj != null && obj.name == "TopRankerBrag")
		{
			Item.ButtonMask(obj.transform, true);
			string szUrl_title;
			string szComment;
			if (GlobalData.userInfo.childFilter.CompareTo("Normal") == 0)
			{
				if (GlobalData.gameMode == 1)
				{
					szUrl_title = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_UCheck_1);
					szComment = GlobalData.userInfo.nameEnabled + " : " + GlobalData.currentAddress +
						" " + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_UCheck_2, eue);
				}
				else
				{
					szUrl_title = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_1);
					szComment = GlobalData.userInfo.nameEnabled + " : " + GlobalData.currentAddress +
						" " + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_2, eue);
				}
			}
			else
			{
				if (GlobalData.gameMode == 1)
				{
					szUrl_title = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_UCheck_3);
					szComment = GlobalData.userInfo.nameEnabled + " : " + GlobalData.currentAddress +
						" " + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_UCheck_4, eue);
				}
				else
				{
					szUrl_title = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_3);
					szComment = GlobalData.userInfo.nameEnabled + " : " + GlobalData.currentAddress +
						" " + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Text_Result_Ranking_Comment_4, eue);
				}

			}

			Facebook_MGR.BragScoreOnFacebook("Brag", szUrl_title, szComment, "TopRankerImage");
			return;
		}

		m_Score_Controller = 0f;

		GameObject _BG_Gauge = GameObject.Find("BG_Gauge");
		if (_BG_Gauge != null)
			_BG_Gauge.SetActiveRecursively(false);

		if (addLevelUpScene_check)
			AddLevelUpScene();
		else if (addFriendWscene_check)
			AddRouletteScene();
		else
			OpenResultAddFriend();
	}


	void Update()
	{
		//-----------------------------------------------------------------------------------
		// 1. Wait for gameplay ready (note loading)
		if (autoPlay_during != 0f)
		{
			if (GlobalMusicManager.sensor.clipReady && play_playableTrack && play_playableAddress && isActive)
			{
				if ((autoPlay_during < Time.time) || (gameTell != null))
				{
					if (gameTell == null)
						gameTell = "Ready " + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.GamePlay_Normal_1);
					currentActive = lastState;
					ChangeState(GAMESTATE.INIT);
					autoPlay_during = 0f;
				}
			}
			return;
		}

		//-----------------------------------------------------------------------------------
		// 2. GamePlay normal Update.
		if (0 == (Time.frameCount % 20))
			System.GC.Collect();

		gamePlay_during = Time.time - gameStep;

		if (!isGMode_Edit)
		{
			if (Time.timeScale != 0f)
			{
				if (gamePlay_during <= 0f)
					return;

				if (evn == GAMESTATE.INIT && GlobalMusicManager.sensor.clipReady && play_playableTrack && play_playableAddress && isActive)
				{
					ChangeState(GAMESTATE.READY);
				}

				//awake이후 딜레이 시간후 음악틀어줌
				if (((gamePlay_during - delayPlayMusic) >= ONGAME_WAITING_TIME) && !isMusicPlay
					&& evn == GAMESTATE.READY && totalNoteCount > 0)
				{
					MusicPlay(0f, bgmVolume);

					if (eso.endTime > (GlobalMusicManager.sensor.audioSource.clip.length - 4f))
					{
						eso.endTime = GlobalMusicManager.sensor.audioSource.clip.length - 4f;
					}

					data_initialized = releaseFlag ^ ReleaseGameBerry();

					if (windowID > 0f)
					{
						SkipClubPlay(windowID);
					}
				}

				if (isMusicPlay)
				{
					music_during = GlobalMusicManager.sensor.audioSource.time;
				}

				if (evn == GAMESTATE.PLAY)
				{
					if ((music_during >= eso.startTime) && !isStarted && isMusicPlay)
					{
						isStarted = true;
						queryCache = gamePlay_during;
						if (startEffectType == 0)
						{
							startEffectPos.x = startEffectOffset * noteAreaScale + noteAreaOrigin.x;
							PlayParticleEffect(generatorAvailable, (Vector2)startEffectPos);
						}
					}

					if (isStarted)
					{
						propStoreToken = gamePlay_during - queryCache;
						float syncError = propStoreToken - syncOffset - music_during + eso.startTime;
						if (syncError > 0.05f || syncError < -0.05f)
						{
							syncOffset += syncError;
							syncSpeed = syncError;
							if (syncSpeed < 0f)
								syncSpeed = -syncSpeed;
							syncTime = Time.time;
						}

						if (smoothSyncOffset < syncOffset)
						{
							smoothSyncOffset += Time.fixedDeltaTime * syncSpeed;
							if (smoothSyncOffset > syncOffset)
								smoothSyncOffset = syncOffset;
						}
						else if (smoothSyncOffset > syncOffset)
						{
							smoothSyncOffset -= Time.fixedDeltaTime * syncSpeed;
							if (smoothSyncOffset < syncOffset)
								smoothSyncOffset = syncOffset;
						}
						CheckInput();
					}

					if (displayCount != 0)
					{
						countLabel.text = displayCount.ToString();
					}

					if ((music_during >= eso.endTime) && !isAutoPlay)
					{
						ChangeState(GAMESTATE.END);
					}
				}
			}
		}

		if (coupleEndTime != 0f)
		{
			addressID.transform.localRotation = Quaternion.Euler(0f, 0f, Time.time * 90f);
			if (coupleEndTime < Time.time)
			{
				EndCoupleTime();
			}
		}

		if (m_fnextTimer != 0f)
		{
			addressID.transform.localRotation = Quaternion.Euler(0f, 0f, Time.time * 90f);

			if (myFeverMaterial != null)
			{
				myFeverMaterial.mainTextureOffset = new Vector2((Time.time / 10f), 0f);
			}

			feverElapsed += Time.deltaTime;

			float FEVER_SHINE_SPEED = 2.0f;
			float shine_degree = Time.fixedTime * FEVER_SHINE_SPEED;
			int whole_number = ((int)shine_degree) & 1;
			float alpha = shine_degree % 1f;
			if (whole_number == 0)
				alpha = 1f - alpha;
			alpha /= 2f;
			m_FEVERFitFlash.color = new Color(1f, 1f, 1f, alpha + 0.5f);

			float xTimeScale = (m_fnextTimer - Time.time) / m_Animation_during;
			if (xTimeScale < 0.3f)
			{
				m_FEVERColOnOff.color = new Color(1f, 0f, 0f, alpha);
			}
			else
			{
				m_FEVERColOnOff.color = Color.white;
			}

			m_FEVERColOnOff.transform.localScale = new Vector3(xTimeScale * m_FEVERColOnOffScale.x, m_FEVERColOnOffScale.y, m_FEVERColOnOffScale.z);

			if (m_fnextTimer < Time.time)
			{
				FeverEnd();
			}
		}

		//Fitin / fitout
		if (fevertime != 0f)
		{
			addressID.transform.localRotation = Quaternion.Euler(0f, 0f, Time.time * 90f);

			if (myFeverMaterial != null)
			{
				myFeverMaterial.mainTextureOffset = new Vector2((Time.time / 10f), 0f);
			}

			feverElapsed += Time.deltaTime;

			float FEVER_SHINE_SPEED = 2.0f;
			float shine_degree = Time.fixedTime * FEVER_SHINE_SPEED;
			int whole_number = ((int)shine_degree) & 1;
			float alpha = shine_degree % 1f;
			if (whole_number == 0)
				alpha = 1f - alpha;

			float red, green, blue;
			red = FITIN_COLOR.r - (FITIN_COLOR.r * alpha * 0.5f);
			green = FITIN_COLOR.g - (FITIN_COLOR.g * alpha * 0.5f);
			blue = FITIN_COLOR.b - (FITIN_COLOR.b * alpha * 0.5f);
			m_FEVERFlash.color = new Color(red, green, blue, 1f);
			alpha /= 2f;
			m_FEVERFitFlash.color = new Color(1f, 1f, 1f, alpha + 0.5f);

			if (fevertime < Time.time)
			{
				BreakShowEnd();
			}
		}

		if (BreakShowZoomCount != 0f && music_during > BreakShowZoomCount)
		{
			if (music_during < (BreakShowZoomCount + 1f))
			{
				BreakShowStart();
			}
			BreakShowZoomCount = 0f;
		}

		if (pause_during_time != 0f)
		{
			if (((pause_during_point - System.DateTime.UtcNow).TotalMilliseconds) < 0.0)
			{
				isGMode_Edit = false;
				if (GlobalMusicManager.sensor.flx != 0f)
				{
					GlobalMusicManager.sensor.stop_re_play();
				}
				float curTime = Time.time - pause_during;
				gameStep += curTime;
				if (coupleEndTime != 0f)
				{
					coupleEndTime += curTime;
				}
				HitObject_ActiveArea.transform.localPosition = Vector3.zero;
				Pivot_ActiveArea.transform.localScale = Vector3.one;
				pausePopup.transform.localPosition = hidePosition;
				pausePopup.SetActiveRecursively(false);
				esn.cmrParty.Pause();
				esn.cmrField.Pause();

				Time.timeScale = 1f;
				pause_during_time = 0f;

				if (isAutoPlay)
				{
					if (fevertime != 0f)
					{
						BreakShowEnd();
					}
					SkipClubPlay();
				}

			}
		}

		UpdateActiveCamera();

		if (Input.GetKeyDown(KeyCode.Escape) && (evn == GAMESTATE.PLAY) && !isAutoPlay)
		{
			if (isGMode_Edit)
			{
				if (GAMEPAUSE_GobjectPointCancel.active)
				{
					GAMEPAUSE_GobjectPointCancel.transform.localPosition = hidePosition;
					GAMEPAUSE_GobjectPointCancel.SetActiveRecursively(false);
				}
				else
				{
					Pause();
				}
			}
			else
			{
				Pause();
			}
		}

		Edit_Update_Time = Time.time;

		//---------------------------------------------------------------------
		// 3. update for Gui texts and others (out of condition)
		if (MuscicPlayLimitTime_count != 0f)
		{
			if (MuscicPlayLimitTime_count > 0f)
			{
				MuscicPlayLimitTime_count -= Time.deltaTime;
				if (MuscicPlayLimitTime_count <= 0f)
				{
					MuscicPlayLimitTime_count = 0f;
					Animation_sprite_ft.localPosition = hidePosition;
					if (AnimationFlashPointer != null)
					{
						if (AnimationFlashPointer.material != null)
						{
							AnimationFlashPointer.enabled = false;
							DestroyImmediate(AnimationFlashPointer.material.mainTexture);
							DestroyImmediate(AnimationFlashPointer.material);
							AnimationFlashPointer.material = null;
						}
					}
					Color col = new Color(0f, 0f, 0f, 0f);
					back_ground_node.color = col;
					back_ground_node.enabled = false;
				}
				else
				{
					Color col = new Color(0f, 0f, 0f, MuscicPlayLimitTime_count);
					back_ground_node.color = col;
					if (AnimationFlashPointer != null)
					{
						AnimationFlashPointer.color = col;
					}
				}
			}
			else
			{
				MuscicPlayLimitTime_count += Time.deltaTime * 1f;
				GlobalData.five_star = 0;
				if (MuscicPlayLimitTime_count >= 0f)
				{
					MuscicPlayLimitTime_count = 0f;
					StartCoroutine(ReleaseAssets());
					sceneState = 0;

					if (GlobalData.userInfo.idPosition.Length == 0 && currentGoState == EXIT_TARGET.EXIT_TO_MODE)
					{
						currentGoState = EXIT_TARGET.EXIT_TO_RESULT;
					}
					if (isAutoPlay)
					{
						currentGoState = EXIT_TARGET.EXIT_TO_MAIN;
					}

					switch (currentGoState)
					{
						case EXIT_TARGET.EXIT_TO_MAIN:
							GlobalMusicManager.sensor.UnloadAllSoundAsset();
							Application.LoadLevel("EndingScene");
							GlobalData.ShowLoadingMessage("Now Loading");
							break;
						case EXIT_TARGET.EXIT_TO_RESULT:
							Application.LoadLevel("ResultScene");
							GlobalData.ShowLoadingMessage("Result,...");
							break;
						case EXIT_TARGET.EXIT_TO_MODE:
							Application.LoadLevel("ModeScene");
							GlobalData.ShowLoadingMessage("Check Complete!");
							break;
					}
				}

				// Black rectangle turn on when go out 
				back_ground_node.color = new Color(0f, 0f, 0f, 1f + MuscicPlayLimitTime_count);
			}
		}

		//---------------------------------------------------------------------
		// 4. Edit
		if (sceneState != 0 && evn == GAMESTATE.PLAY)
		{
			int cur_hole = EditingMode_FindNearHole();

			if (sceneState == 1 && calculationContrast >= 0)
			{
				ButtonConfig_Achievement.transform.localPosition = GetBubbleStar_StartPosition(calculationContrast, true);

				if (gIndex == 0)
				{
					scheduledTime.transform.localPosition = positionArray[cur_hole];
					if (Input.GetMouseButton(0) ||
						((Input.touchCount > 0) && ((Input.GetTouch(0)).phase == TouchPhase.Began)))
					{
						Vector2 v2;
						if (Input.touchCount > 0)
							v2 = (Input.GetTouch(0)).position;
						else
							v2 = Input.mousePosition;
						Vector3 vec = GetInputPos_KeyNoteArea(v2.x, v2.y);
						if (vec.y < 0f)
						{
							err[calculationContrast].holeIndex = cur_hole;
							isNoteEdited = true;
							Edit_Pause(false);
						}

					}
				}
				else
				{
					if (Input.GetMouseButton(0) || ((Input.touchCount > 0)
						&& ((Input.GetTouch(0)).phase == TouchPhase.Began)))
					{
						Vector2 v2;
						if (Input.touchCount > 0)
							v2 = (Input.GetTouch(0)).position;
						else
							v2 = Input.mousePosition;
						Vector3 vec = GetInputPos_KeyNoteArea(v2.x, v2.y);
						if (vec.y < 0f)
						{
							editModeLineRight.transform.localPosition = vec;
							editModeLine.transform.localPosition = vec;
						}
						float scale = m_fEditing_Rect_v3 / 100f;
						editModeLineRight.transform.localScale = new Vector3(71f, 440f, 1f);
						editModeLine.transform.localScale = new Vector3(438f * scale, 71f * scale, 1f);
					}
				}
			}

			string szType;
			if (calculationContrast < 0)
			{
				szType = data_note.ToString();
			}
			else
			{
				szType = "Note(" + calculationContrast + ")";
			}
			float BaseTime = GlobalMusicManager.sensor.audioSource.time;

			// cutScene : time when retreat music
			if (cutScene != 0f)
			{
				if (cutScene < Time.time)
				{
					Edit_SkipPlayAudio(0f);
					cutScene = 0f;
				}
				BaseTime = seekRatio * GlobalMusicManager.sensor.audioSource.clip.length;
			}

			DebuggingBoard.text = "Time:" + (int)BaseTime + " Type:" + szType
								+ " Notes:" + err.Count + " Music:"
								+ music_during + " Play:" + propStoreToken + " Sync:"
								+ smoothSyncOffset + " Judge:" + judgeCount + " Diff:"
								+ fps + " Path:" + err[editNoteIndex].pathInstance + " Long:"
								+ GetLongComboCount(editNoteIndex);

			if (fpsTime < Time.time)
			{
				int curFps = (int)((music_during - (propStoreToken - smoothSyncOffset)) * 1000f);
				if (smoothFps < curFps) smoothFps = curFps;
				fpsTime = Time.time + 0.5f;
				fps = smoothFps;
				smoothFps = 0;
			}
		}

		//=====================================================================
		// 5. Combo timer, and other
		if (nextTimer != 0f)
		{
			UpdateComboFontEffect();
		}

		UpdateSoundVolume();

		if (fv_game_center_message_time != 0f)
		{
			UpdateCenterMessage();
		}

		DisplayMusicTimer();

		// backround moving
		if (myUseBackgroundMove)
		{
			float FEVER_SCROLL_RADIAN = Time.time / 1f;
			float FEVER_SCROLL_RADIUS = 40f;
			float scroll_x = Mathf.Sin(FEVER_SCROLL_RADIAN);
			float scroll_y = Mathf.Cos(FEVER_SCROLL_RADIAN);
			float px = FEVER_SCROLL_RADIUS * scroll_y;
			float py = FEVER_SCROLL_RADIUS * scroll_x;

			if (mySlideBackground != null)
			{
				mySlideBackground.mainTextureOffset = new Vector2(px, py);
			}

			if (myCameraMaterial != null)
			{
				if (myCameraMaterial != mySlideBackground)
				{
					myCameraMaterial.mainTextureOffset = new Vector2(px, py);
				}
			}
		}

	}

	void DisplayMusicTimer()
	{
		if (isGMode_Edit || (evn != GAMESTATE.PLAY))
			return;
		float remainTime = GlobalMusicManager.sensor.audioSource.time;
		float timeError;
		if (skipStartTime != 0f)
		{
			timeError = skipStartTime - GlobalData.gamePauseTime;
			if (remainTime > skipStartTime)
			{
				remainTime -= timeError;
			}
		}
		else
		{
			timeError = 0f;
		}
		int iCurTime = (int)(remainTime);
		if (iLastMusicTimer == iCurTime) return;
		iLastMusicTimer = iCurTime;
		iMusicTotalTime = (int)(GlobalMusicManager.sensor.audioSource.clip.length - timeError);
		int min = iCurTime / 60;
		int sec = iCurTime % 60;
		string szSec = sec.ToString("00");
		GAMEPLAY_Text_AudioCurrentValue.text = min + ":" + szSec;
	}

	void SetCenterMessage(string msg, Color col, float viewTime, bool bBackGround, Color BgTexColor)
	{
		gameCenterMsg.text = msg;
		gameCenterMsg.color = col;
		fv_game_center_message_time = Time.time + viewTime;
		gameCenterMsg.gameObject.active = true;

		Vector3 vec3 = new Vector3(0f, 0f, -5f);
		gameCenterMsg.transform.localPosition = vec3;
		gameCenterMsg.transform.localScale = new Vector3(1f, 1f, 1f);

		if (bBackGround)
		{
			g_GameCenterBlack.gameObject.active = true;
			vec3.z = 0f;
			g_GameCenterBlack.transform.localPosition = vec3;
			g_GameCenterBlack.transform.localScale = new Vector3(offsetPrev + 40f, 100f, 1f);
			g_GameCenterBlack.color = BgTexColor;
			g_GameCenterBlack.enabled = true;
			g_GameCenterBlack.alpha = 0.5f;
		}
		else
		{
			g_GameCenterBlack.gameObject.active = false;
			g_GameCenterBlack.enabled = false;
		}

	}


	void SetCenterMessage(string msg, Color col, float viewTime)
	{
		SetCenterMessage(msg, col, viewTime, true, Color.white);
	}

	void UpdateCenterMessage()
	{
		float timeError = fv_game_center_message_time - Time.time;
		if (timeError < 1f)
		{
			gameCenterMsg.alpha = timeError;
			if (g_GameCenterBlack.enabled)
			{
				g_GameCenterBlack.alpha = timeError / 2f;
			}
			if (timeError < 0f)
			{
				gameCenterMsg.gameObject.active = false;
				g_GameCenterBlack.gameObject.active = false;
				fv_game_center_message_time = 0f;
			}
		}
	}

	void UpdateSoundVolume()
	{
		if (breakSoundSource != null)
		{
			if (breakSoundSource.isPlaying)
			{
				if (nowEffectsoundVolume < effectsoundVolume)
				{
					nowEffectsoundVolume += Time.deltaTime;
					if (nowEffectsoundVolume > effectsoundVolume) nowEffectsoundVolume = effectsoundVolume;
					breakSoundSource.volume = nowEffectsoundVolume * effectsoundVolumeMaxValue;
				}
				if (nowEffectsoundVolume > effectsoundVolume)
				{
					nowEffectsoundVolume -= Time.deltaTime;
					if (nowEffectsoundVolume < effectsoundVolume) nowEffectsoundVolume = effectsoundVolume;
					breakSoundSource.volume = nowEffectsoundVolume * effectsoundVolumeMaxValue;
				}
			}
		}

		if (targetBgmVolume >= 0f)
		{
			if (bgmVolume < targetBgmVolume)
			{
				bgmVolume += Time.deltaTime * bgmVolumeSpeed;
				if (bgmVolume > targetBgmVolume) { bgmVolume = targetBgmVolume; targetBgmVolume = -1f; }
			}
			if (bgmVolume > targetBgmVolume)
			{
				bgmVolume -= Time.deltaTime * bgmVolumeSpeed;
				if (bgmVolume < targetBgmVolume) { bgmVolume = targetBgmVolume; targetBgmVolume = -1f; }
			}
			GlobalMusicManager.sensor.audioSource.volume = bgmVolume;
		}

		if (targetEffectVolume >= 0f)
		{
			if (effectsoundVolumeMaxValue < targetEffectVolume)
			{
				effectsoundVolumeMaxValue += Time.deltaTime * effectVolumeSpeed;
				if (effectsoundVolumeMaxValue > targetEffectVolume) { effectsoundVolumeMaxValue = targetEffectVolume; targetEffectVolume = -1f; }
			}
			if (effectsoundVolumeMaxValue > targetEffectVolume)
			{
				effectsoundVolumeMaxValue -= Time.deltaTime * effectVolumeSpeed;
				if (effectsoundVolumeMaxValue < targetEffectVolume) { effectsoundVolumeMaxValue = targetEffectVolume; targetEffectVolume = -1f; }
			}
		}
		eventMusicTime();
	}

	AudioSource GetSoundEffect_NoteHit(int iCode)
	{
		AudioSource src;
		etr.TryGetValue(iCode, out src);
		return src;
	}
}
