/*
 * Runs one play of the rhythm stage, as part of GamePlay, from setup to the result screens.
 * SetStage loads the stage bundle, and SetStagePrefab places it and then starts the animation
 * load. SetGame, which RestartGame also runs, zeroes the per-play counters, timers and panel
 * positions. FixedUpdate drives each fixed step: during PLAY it advances notes, keynotes, pins and
 * camera; during RESULT it steps through a timed sequence of the complete popup, stars and a
 * win/lose celebration, then opens one follow-up (top ranker, level up, roulette, lobby or the
 * friend panel). Pause, Resume and ResumeClub share _bPause, Time.timeScale and the popup
 * animations, and the follow-up scenes continue the chain through RemoveLevelUpScene and
 * RemoveRouletteScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GamePlay : MonoBehaviour 
{
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private Transform _AUTO_Popup, _CamPosition, _ParRoot, _PopupComplete, _ResultPanel, _vClubAttack_Host_Word, _vClubAttack_Target;
	private Transform _vClubAttack_Target_Word;
	private string _AdvertisingString, _AdvertismentEndRank_Dead;
	private GameObject _AdvertisingText000, _NotePanelScale, _TutorialCircle, _bgPause, _objStage, disableObject, m_ParticleBone_Final;
	private GameObject m_ParticleComplete, m_ParticleResult, _PartnerObject, _PlayObject, _objRoulettePlayObj;
	private GameObject[] _ResultParticle, _ResultParticle_ScorePlus2, _ResultParticle_Star, _ResultParticle_Start;
	private Animation _AniResult, _ResultHitArin, _ResultHitArit;
	/// <summary>
	/// In the code shown, only Pasue_SetSync changes _BonusSyncCount: the first press button raises
	/// it while it is below 4, and the normal button lowers it while it is above 1.
	/// </summary>
	private int _BonusSyncCount, _nBonusScore, _nCameraChangeTimer, _nCameraIndex, _nClubPlayerStatus, _nDeadSync;
	private int _nDisplayBonusScore, _nDisplayScore, _nEffect_Judge_Index, _nEndSync, _nJudgeIndex, _nJudgeTimeCount;
	private int _nKeynoteIndex, _nMultiplyCount, _nNoteIndex, _nNote_HitBestCount, _nNote_HitCombo, _nNote_HitComboMax;
	private int _nNote_HitGoodCount, _nNote_HitMissCount, _nNote_HitNormalCount, _nNote_HitTotalCount, _nNowCombo;
	private int _nPinIndex, _nPlayCharacterCount, _nPlayCharacter_WaitFinalCount, _nResendRestartID, _nResultStarIndex;
	private int _nResultStep, _nStarPositionCount, _nTopRankerBonus;
	private AudioSource _MultiplyPsw, _MultiplyPswAni, _ResultCountSound, _ResultFanfare;
	private bool _bAddResult_LevelUp, _bCameraResult, _bCheckTopRanker, _bFinishLoad, _bGuestPlay, _bPause, _bPlayingGame;
	private bool _bResultSceneAddScene_Roulette, _bisClubPlay;
	private UISprite _StarSprite0, _StarSprite1, _StarSprite2, _StarSprite3, _StarSprite4;
	private AssetBundle _bundle;
	/// <summary>
	/// In RESULT state, START makes FixedUpdate load the result sounds and stop for that step, and
	/// NULL makes it stop; any other value lets the timed result sequence run.
	/// </summary>
	private GamePlay.EResultStage _eResultStage;
	private float _fCamearaIntervalAnimSpeed, _fCameraTimer, _fDeadParticleTimer, _fDisableObjectTimePoint, _fEffectTimer;
	private float _fKeynoteTimer, _fMusicTimeCheck, _fNotePanelSpeed, _fNotePanelSpeedOrg, _fNoteTimer, _fPauseLockTimer;
	private float _fPinTimer, _fPlayTime, _fResultAddSceneTimePoint, _fResultScorePlusTimePoint, _fResultSyncTimePoint;
	private float _fScoreResultWaitTimePoint, _fStageWaitTimer, _fTimeStartPoint, _fTimeTotal, _fTweenMoveTimer;
	private float[] _fJudgeTimes;
	/// <summary>
	/// Resume sets this to the current UTC time plus 20.1 milliseconds.
	/// </summary>
	private System.DateTime _fResumeTimePoint;
	private UILabel _labelBonus, _labelJudge, _labelScore, _nCheckedSync_LabelSync;
	/// <summary>
	/// RestartGame does not clear this list; it sets each entry's m_fDeadTimer to
	/// _fDeadParticleTimer.
	/// </summary>
	private System.Collections.Generic.List<NotePanelParticle> _listNotePanelParticle = new System.Collections.Generic.List<NotePanelParticle>();
	// The judge state of the note being pressed: fPushTime is when the press began.
	private struct NoteJudge { public float fPushTime; }
	private NoteJudge _NoteJudge;
	private WebDialog _WebDialog = new WebDialog();
	private Vector3 _vInnerPosition, _vOutPosition, _vParticleOutPosition;
	private Vector3[] _vRoulette4PosList;
	private GamePlay.ClubPlayInfo _winPlayer;
	private GamePlay.EPlayData_State m_ePlayData_State;
    #region FUNTION - DATA
    /// <summary>
    /// Dims every UILabel, UISprite and UISlicedSprite under trans, trans included, and sets their
    /// alpha to 0.7. The label and sprite passes divide each colour channel by 3, so (0.9, 0.6,
    /// 0.3) becomes (0.3, 0.2, 0.1). The sliced sprite pass multiplies each current channel by 0.5.
    /// Nothing here undoes the change, and a second call dims the colours again.
    /// </summary>
    void SetGrayDisable(Transform trans) 
    {
        UILabel[] labels = trans.GetComponentsInChildren<UILabel>();
        UISprite[] sprites = trans.GetComponentsInChildren<UISprite>();
        UISlicedSprite[] Slsprites = trans.GetComponentsInChildren<UISlicedSprite>();
        
        foreach(UILabel label in labels) 
        {
            Color col = label.color;
            label.color = new Color(col.r / 3.0f, col.g / 3.0f, col.b / 3.0f, 0.7f);
        }
        foreach(UISprite check in sprites) 
        {
            Color col = check.color;
            check.color = new Color(col.r / 3.0f, col.g / 3.0f, col.b / 3.0f, 0.7f);
        }
        foreach (UISlicedSprite check in Slsprites)
        {
            Color col = check.color;
            check.color = new Color(col.r * 0.5f, col.g * 0.5f, col.b * 0.5f, 0.7f);
        }
    }
    /// <summary>
    /// Loads the stage bundle of the level being played (GlobalData.playLevel.queryInstance, the stage that
    /// UpdateCamera tests against the special stages) with the shared bundle loader. SetStagePrefab places
    /// it and goes on to the dance animations.
    /// </summary>
    void SetStage()
    {
        StartCoroutine(GlobalData.assetLoader.Load("Stage/" + GlobalData.playLevel.queryInstance, SetStagePrefab));
    }
    /// <summary>
    /// Callback that SetStage hands to the bundle loader. The main asset is instantiated at the
    /// origin under Root/Poster_Obj_Root with unit scale. Unload(false) then releases the bundle
    /// while the instantiated stage stays in the scene, which is why _bundle is set to null right
    /// after. The animation bundle load starts only once the stage is placed, so LoadAnimationList
    /// runs after _objStage is set.
    /// </summary>
    void SetStagePrefab(WWW www) 
    {
        _bundle = www.assetBundle;
        _objStage = Instantiate(_bundle.mainAsset, Vector3.zero, Quaternion.identity) as GameObject;
        _objStage.transform.parent = GameObject.Find("Root/Poster_Obj_Root").GetComponent<Transform>();
        _objStage.transform.localScale = Vector3.one;
        GC.Collect();
        _bundle.Unload(false);
        _bundle = null;

        ApplyShaderToBundleObject(_objStage);

        IEnumerator iter = GlobalData.assetLoader.Load("Charactor/character_animation/light_BJ00_ConvertAnim", LoadAnimationList);
        StartCoroutine(iter);
    }
    /// <summary>
    /// For each renderer under obj, every shared material gets its shader replaced by the one
    /// Shader.Find returns for that shader's own name. All names are read first and then all are
    /// reassigned. Because shared materials are changed, every object using the same material sees
    /// the new shader.
    /// </summary>
    void ApplyShaderToBundleObject(GameObject obj) 
    {
        Transform[] trans = obj.GetComponentsInChildren<Transform>();

        foreach (Transform child in trans)
        {
            if (child.renderer != null)
            {
                Material[] mat = child.renderer.sharedMaterials;
                if (mat.Length > 0)
                {
                    string[] shaderNames = new string[mat.Length];
                    for (int i = 0; i < mat.Length; i++)
                    {
                        shaderNames[i] = mat[i].shader.name;
                    }
                    for (int j = 0; j < mat.Length; j++)
                    {
                        mat[j].shader = Shader.Find(shaderNames[j]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Resets the state of one play. _fTimeStartPoint takes the current _fTimeTotal, so the endTime
    /// that FixedUpdate measures during RESULT starts from zero at this call. Score, bonus, hit
    /// counts and combos go to zero, and their displayed copies are set to match. The result panel
    /// is put at _vInnerPosition, while the club attack words and the pause background are parked
    /// at _vOutPosition and the background is deactivated.
    /// </summary>
    void SetGame() 
    {
        _bPause = false;
        _fMusicTimeCheck = 0.0f;
        _fPlayTime = 0.0f;
        _fTimeStartPoint = _fTimeTotal;
        _fNoteTimer = 0.0f;
        _fKeynoteTimer = 0.0f;
        _fPinTimer = 0.0f;
        _fCameraTimer = 0.0f;
        _fEffectTimer = 0.0f;

        _nNoteIndex = 0;
        _nKeynoteIndex = 0;
        _nPinIndex = 0;
        _nCameraIndex = 0;

        _bFinishLoad = false;
        _bCameraResult = true;
        _bPlayingGame = true;

        eue = 0;
        _nDisplayScore = eue;
        _nNote_HitTotalCount = 0;
        _nBonusScore = 0;
        _nDisplayBonusScore = _nBonusScore;
        _nJudgeIndex = 0;
        _labelJudge.text = string.Empty;

        _nNote_HitBestCount = 0;
        _nNote_HitGoodCount = 0;
        _nNote_HitNormalCount = 0;
        _nNote_HitMissCount = 0;
        _nNote_HitCombo = 0;
        _nNote_HitComboMax = 0;

        _nEffect_Judge_Index = 0;
        _nPlayCharacterCount = 2;
        _nPlayCharacter_WaitFinalCount = 5;
        _nDeadSync = 10;
        _nEndSync = 3;
        _NoteJudge.fPushTime = 0;
        _nResendRestartID = 21;

        GlobalMusicManager.sensor.Stop();

        // A player counts as a guest when the SNS ID is empty or the user ID starts with 'G'.
        if (GlobalData.IsEmptyID(GlobalData.g_stUserInfo.snsID) || GlobalData.g_stUserInfo.userID.ToCharArray()[0] == 'G')
            _bGuestPlay = true;
        else
            _bGuestPlay = false;

        // Only the first _nJudgeTimeCount judge times are cleared, so _fJudgeTimes must hold at
        // least that many entries.
        for (int i = 0; i < _nJudgeTimeCount; ++i)
            _fJudgeTimes[i] = 0.0f;

        _ResultPanel.localPosition = _vInnerPosition;
        _vClubAttack_Target.localPosition = _vOutPosition;
        _vClubAttack_Host_Word.localPosition = _vOutPosition;
        _vClubAttack_Target_Word.localPosition = _vOutPosition;

        _bgPause.transform.localPosition = _vOutPosition;

        _bgPause.SetActiveRecursively(false);
    }

    /// <summary>
    /// Restarts the current stage in place. The sensor is flagged paused before SetGame stops it,
    /// the score and bonus labels are rewritten from the zeroed values, and every live note panel
    /// particle gets _fDeadParticleTimer as its dead timer. The characters then return to IDLE and
    /// the party camera stops.
    /// </summary>
    void RestartGame() 
    {
		GlobalMusicManager.sensor._isPause = true;

        SetGame();

        _labelScore.text = eue.ToString();
        _labelBonus.text = _nBonusScore.ToString();


        for (int i = 0; i < _listNotePanelParticle.Count; ++i)
            _listNotePanelParticle[i].m_fDeadTimer = _fDeadParticleTimer;

        // All four result particle arrays are indexed up to _nStarPositionCount, so each must be
        // at least that long; the final bone and complete particles are parked at the same out
        // position.
        for (int i = 0; i < _nStarPositionCount; ++i) 
        {
            _ResultParticle[i].transform.localPosition = _vParticleOutPosition;
            _ResultParticle_Start[i].transform.localPosition = _vParticleOutPosition;
            _ResultParticle_Star[i].transform.localPosition = _vParticleOutPosition;
            _ResultParticle_ScorePlus2[i].transform.localPosition = _vParticleOutPosition;
		}

		m_ParticleBone_Final.transform.localPosition = _vParticleOutPosition;
        m_ParticleComplete.transform.localPosition = _vParticleOutPosition;

		SetCharacters_AnimationState(EAniState.IDLE);

		esn.cmrParty.StopCam();
    }

	/// <summary>
	/// In club play a focus change goes to ResumeClub and never opens the pause popup. Otherwise
	/// the game pauses only while in PLAY and not already paused, so Pause's switch to Resume is
	/// never reached from here.
	/// </summary>
	void OnApplicationFocus()
	{
        if (_bisClubPlay)
        {
            ResumeClub();
            return;
        }

        if (_bPause == false && m_ePlayData_State == EPlayData_State.PLAY)
            Pause();
	}

    /// <summary>
    /// The application pause message follows the same rule as OnApplicationFocus.
    /// </summary>
    void OnApplicationPause() 
    {
        if (_bisClubPlay)
        {
            ResumeClub();
            return;
        }

        if (_bPause == false && m_ePlayData_State == EPlayData_State.PLAY)
            Pause();
    }

    /// <summary>
    /// Toggles pause: when not paused it freezes the game and opens the pause popup, and when
    /// already paused it calls Resume. Nothing happens while _fPauseLockTimer is nonzero or while
    /// _AUTO_Popup is anywhere other than _vOutPosition.
    /// </summary>
    void Pause() 
    {
        if (_fPauseLockTimer != 0.0f || _AUTO_Popup.localPosition != _vOutPosition)
            return;

        if (_bPause == false)
        {
            GlobalData.ShowWaitNetworkUI(false);
            // With Time.timeScale at 0, scaled time stops, so Time.time stays at the value stored
            // in _fMusicTimeCheck until time runs again.
            Time.timeScale = 0;

            _bPause = true;
            GlobalMusicManager.sensor.Stop();
            _fMusicTimeCheck = Time.time;

            _bgPause.SetActiveRecursively(true);
            _bgPause.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            _TutorialCircle.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            _TutorialCircle.GetComponent<Animation>().Play();
            // The x scale is the current note speed relative to the original: a speed of 3 against
            // an original of 2 gives 1.5.
            _NotePanelScale.transform.localScale = new Vector3(_fNotePanelSpeed / _fNotePanelSpeedOrg, 1.0f, 1.0f);

            esn.cmrField.Pause();
            esn.cmrParty.Pause();

            // Passing null refreshes the sync label from _BonusSyncCount without changing the
            // count, then plays the sync popup animation.
            Pasue_SetSync(null);
            _AniResult.Play("Result_OpenPopup");
        }
        else
        {
            Resume();
        }
    }

    /// <summary>
    /// Club play is never left paused. In PLAY with _nClubPlayerStatus 1, this stops time, the
    /// sensor and both cameras, clears _bPause and goes straight into Resume without showing the
    /// pause popup. Any other state or status leaves everything running.
    /// </summary>
    void ResumeClub()
    {
        if(m_ePlayData_State == EPlayData_State.PLAY)
        {
            if (_nClubPlayerStatus == 1)
            {
                Time.timeScale = 0;
                GlobalMusicManager.sensor.Stop();
                // Here _fMusicTimeCheck is set 0.1 seconds before the current time, whereas Pause
                // stores Time.time itself.
                _fMusicTimeCheck = Time.time - 0.1f;
                _bPause = false;

                esn.cmrField.Pause();
                esn.cmrParty.Pause();

                Resume();
            }
        }
    }

    /// <summary>
    /// Starts the resume: it hides the network wait UI, sets _fResumeTimePoint 20.1 milliseconds
    /// ahead in UTC, parks the tutorial circle, starts a 0.25 second tween timer and plays the
    /// close popup animation. This method does not itself clear _bPause or restore Time.timeScale.
    /// </summary>
    void Resume() 
    {
        GlobalData.ShowWaitNetworkUI(false);
        _fResumeTimePoint = DateTime.UtcNow;
        _fResumeTimePoint = _fResumeTimePoint.AddMilliseconds(20.1f);

        _TutorialCircle.transform.localPosition = _vOutPosition;
        _fTweenMoveTimer = 0.25f;

        _AniResult.Play("Result_ClosePopup");
    }

    /// <summary>
    /// Handles the sync buttons of the pause popup and refreshes their label. The Sync_Label lookup
    /// is cached after its first success; while no such object exists, the method returns before
    /// changing the count or playing the animation. FirstPress_Btn adds 1 up to 4 and Normal_Btn
    /// subtracts 1 down to 1; any other name only refreshes the label. A positive count shows with
    /// a plus sign, so 3 shows as "+3", while 0 shows as "0".
    /// </summary>
    void Pasue_SetSync(GameObject obj) 
    {
        if (_nCheckedSync_LabelSync == null)
        {
            if (GameObject.Find("Sync_Label") == null)
                return;

            _nCheckedSync_LabelSync = GameObject.Find("Sync_Label").GetComponent<UILabel>();
        }
        if (obj != null)
        {
            string name = obj.name;
            switch (name)
            {
                case "FirstPress_Btn":
                    {
                        if (_BonusSyncCount < 4)
                            _BonusSyncCount += 1;
                        break;
                    }
                case "Normal_Btn":
                    {
                        if (_BonusSyncCount > 1)
                            _BonusSyncCount -= 1;
                        break;
                    }
            }
        }

        if (_BonusSyncCount > 0)
            _nCheckedSync_LabelSync.text = "+" + _BonusSyncCount.ToString();
        else
            _nCheckedSync_LabelSync.text = _BonusSyncCount.ToString();


		_AniResult.Play("Result_SyncBonus_Popup");
    }

    /// <summary>
    /// Does nothing while _fStageWaitTimer is nonzero or the game is paused. In PLAY, the per-step
    /// updates run in the order below while _bPlayingGame is set. In RESULT, each phase of the
    /// result sequence is gated by its own time point compared with endTime, and a time point of
    /// zero keeps that phase off.
    /// </summary>
    void FixedUpdate()
    {
        if (_fStageWaitTimer != 0.0f)
            return;

        if (_bPause == false)
        {
            if (m_ePlayData_State == EPlayData_State.PLAY)
            {
                if (_bPlayingGame)
                {
                    UpdateNotePanel();
                    SetKeynote();
                    UpdateKeynote();
                    UpdatePin();
                    UpdateCamera();
                }
            }
            else if (m_ePlayData_State == EPlayData_State.RESULT)
            {
                if (_eResultStage == EResultStage.START)
                {
                    LoadResutSoundAsset();
                    return;
                }
                else if (_eResultStage == EResultStage.NULL)
                    return;


                // endTime is the time passed since SetGame copied _fTimeTotal into
                // _fTimeStartPoint, and every result time point below is compared with it.
                float endTime = _fTimeTotal - _fTimeStartPoint;
                esn.cmrParty.isResultMode = true;


                // The complete popup takes two steps. Step 0 shows the popup, plays one of the two
                // multiply sounds, shows any advertising message and moves its time point 1 second
                // on. Step 1, reached a second later, sets the time point to 0, so this block
                // stops running.
                if (_fScoreResultWaitTimePoint != 0.0f && endTime >= _fScoreResultWaitTimePoint)
                {
                    switch (_nResultStep)
                    {
                        case 0:
                            {
                                _PopupComplete.gameObject.SetActiveRecursively(true);
                                SetGameRsult(1);
                                _PopupComplete.localPosition = _vInnerPosition;

                                // A multiply count above 1 plays the animated sound at full
                                // volume; a count of 1 or less plays the plain one at 0.7.
                                if (_nMultiplyCount > 1)
                                { _MultiplyPswAni.Play(); _MultiplyPswAni.volume = 1.0f; }
                                else
                                { _MultiplyPsw.Play(); _MultiplyPsw.volume = 0.7f; }


                                if (_bisClubPlay)
                                {
                                    GameObject selectObj = GameObject.Find("Particle_Complet");
                                    selectObj.SetActiveRecursively(false);
                                }

                                if (_AdvertisingString != null)
                                {
                                    SetCenterMessage(_AdvertisingString, Color.white, 3.0f);
                                    _AdvertisingText000.transform.localPosition = new Vector3(4.028564f, 54.55612f, -0.4736768f);
                                    _AdvertisingText000.transform.localScale = new Vector3(7.122114f, 7.156944f, 1.0f);
                                }


                                _fScoreResultWaitTimePoint = _fScoreResultWaitTimePoint + 1.0f;

                                break;
                            }
                        case 1:
                            {
                                _fScoreResultWaitTimePoint = 0.0f;
                                break;
                            }
                    }
                    _nResultStep += 1;
                }

                // While _nResultStarIndex is below _nNowCombo, one star is shown each time endTime
                // reaches the time point, which then moves 0.25 seconds on. The first star adds
                // another 0.5 seconds, plays the hit animations for one and two combos and sets
                // the sync time point to the current endTime, so the sync block below runs on this
                // same pass. With _nNowCombo at 2 and the time point at t, the first star shows at
                // t and the second when endTime reaches t + 0.75.
                if (endTime >= _fResultScorePlusTimePoint)
                {
                    if (_nResultStarIndex < _nNowCombo)
                    {
                        ShowParticle_ScoreStar(_nResultStarIndex);

                        _fResultScorePlusTimePoint = _fResultScorePlusTimePoint + 0.25f;

                        _nResultStarIndex += 1;
                        if (_nResultStarIndex == 1)
                        {
                            if (_nNowCombo >= 1)
                            {
                                _ResultHitArit.Play();
                            }

                            if (_nNowCombo >= 2)
                            {
                                _ResultHitArin.Play();
                            }

                            _fResultScorePlusTimePoint = _fResultScorePlusTimePoint + 0.5f;
                            _fResultSyncTimePoint = endTime;
                        }
                    }

                    // Once every star is shown, this branch runs a single time. It moves the time
                    // point on by 1 second and arms the sync step. With zero combos, the sync step
                    // is armed on the first pass.
                    if (_nResultStarIndex == _nNowCombo)
                    {
                        _fResultScorePlusTimePoint = _fResultScorePlusTimePoint + 1.0f;
                        _fResultSyncTimePoint = endTime;
                        _nResultStarIndex += 1;
                    }
                }

                // Runs once each time the sync point is set: it clears the point and schedules the
                // follow-up scene 0.5 seconds later. The celebration inside runs only with at
                // least one combo and a multiply count above 1.
                if (_fResultSyncTimePoint != 0 && endTime >= _fResultSyncTimePoint)
                {
                    _fResultSyncTimePoint = 0;
                    _fResultAddSceneTimePoint = endTime + 0.5f;

                    // Outside club play, a multiply count of 2 makes the player win and the
                    // partner lose, with camera 25 and the WIN voice; a count of 3 swaps the two,
                    // with camera 26 and the LOVE voice. Any other count leaves the animations,
                    // camera and voice unchanged, although the fanfare and badge still play.
                    if (_nNowCombo > 0 && _nMultiplyCount > 1)
                    {
                        _ResultFanfare.Play();
                        _ResultFanfare.volume = 1.0f;
                        esn.cmrParty.StopCam();

                        // Each entry in fbt gets HIT_WIN if it is _winPlayer and HIT_LOSE
                        // otherwise. Camera 25 with the WIN voice plays when _winPlayer is fbu;
                        // otherwise camera 26 plays with the LOVE voice, both at 1.5 times the
                        // interval speed.
                        if (_bisClubPlay)
                        {
                            foreach (ClubPlayInfo data in fbt)
                            {
                                if (data == _winPlayer)
                                    data.fij.SetAnimationState(EAniState.HIT_WIN);
                                else
                                    data.fij.SetAnimationState(EAniState.HIT_LOSE);
                            }

                            if (_winPlayer == fbu)
                            {
                                esn.cmrParty.ActiveCam(25, _fCamearaIntervalAnimSpeed * 1.5f);

                                GlobalMusicManager.Instance.OpenVoice(eVOICE.WIN, 3.0f);
                            }
                            else
                            {
                                esn.cmrParty.ActiveCam(26, _fCamearaIntervalAnimSpeed * 1.5f);

                                GlobalMusicManager.Instance.OpenVoice(eVOICE.LOVE, 3.0f);
                            }
                        }
                        else if (_nMultiplyCount == 2)
                        {
                            if (_PlayObject && _PartnerObject)
                            {
                                _PlayObject.GetComponent<CharacterData>().SetAnimationState(EAniState.HIT_WIN);
                                _PartnerObject.GetComponent<CharacterData>().SetAnimationState(EAniState.HIT_LOSE);
                            }

                            esn.cmrParty.ActiveCam(25, _fCamearaIntervalAnimSpeed * 1.5f);

                            GlobalMusicManager.Instance.OpenVoice(eVOICE.WIN, 3.0f);
                        }
                        else if (_nMultiplyCount == 3)
                        {
                            if (_PlayObject && _PartnerObject)
                            {
                                _PlayObject.GetComponent<CharacterData>().SetAnimationState(EAniState.HIT_LOSE);
                                _PartnerObject.GetComponent<CharacterData>().SetAnimationState(EAniState.HIT_WIN);
                            }

                            esn.cmrParty.ActiveCam(26, _fCamearaIntervalAnimSpeed * 1.5f);

                            GlobalMusicManager.Instance.OpenVoice(eVOICE.LOVE, 3.0f);
                        }

                        GameObject _IntroduceImg = GameObject.Find("Result_Introduce_img");
                        UISprite _IntroduceSp_BG = GameObject.Find("BG_Image").GetComponent<UISprite>();

                        if (_IntroduceImg != null)
                        {
                            UISprite _IntroduceSp = _IntroduceImg.GetComponent<UISprite>();

                            // A _nNowCombo from 1 to 7 picks the badge background and its chorus
                            // sprite; any other value keeps whatever sprite names the two already
                            // had.
                            switch (_nNowCombo)
                            {
                                case 1:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_1Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_G_Chorus";
                                        break;
                                    }
                                case 2:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_2Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_G_Chorus";
                                        break;
                                    }
                                case 3:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_3Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_V_Chorus";
                                        break;
                                    }
                                case 4:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_4Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_V_Chorus";
                                        break;
                                    }
                                case 5:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_5Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_r_Chorus";
                                        break;
                                    }
                                case 6:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_6Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_r_Chorus";
                                        break;
                                    }
                                case 7:
                                    {
                                        _IntroduceSp_BG.spriteName = "Gyoobi_Story_Result_Badge_7Combo";
                                        _IntroduceSp.spriteName = "Gyoobi_Story_Result_Badge_r_Chorus";
                                        break;
                                    }
                            }

                            // Each sprite is scaled to the inner rectangle of its current atlas
                            // entry, so after a name change the badge shows at the size of its new
                            // image.
                            _IntroduceSp_BG.transform.localScale = new Vector3(_IntroduceSp_BG.sprite.inner.width, _IntroduceSp_BG.sprite.inner.height, 1.0f);
                            _IntroduceSp.enabled = true;
                            _IntroduceSp.transform.localScale = new Vector3(_IntroduceSp.sprite.inner.width * 1.0f, _IntroduceSp.sprite.inner.height * 1.0f, 1.0f);
                        }

                        _IntroduceImg.transform.parent.GetComponent<Animation>().Play();

                        GameObject Obj = GameObject.Find("Particle_Complet");

                        if (Obj != null)
                        {
                            Obj.GetComponent<Animation>().Play();
                        }


                        // The complete position curve coroutine starts only when
                        // _nCameraChangeTimer is positive.
                        if (_nCameraChangeTimer > 0)
                        {
                            StartCoroutine(_CompletePositionCurve());
                        }

                        // The end rank message appears only when no advertising message was shown
                        // in step 0.
                        if (_AdvertismentEndRank_Dead != null && _AdvertisingString == null)
                        {
                            SetCenterMessage(_AdvertismentEndRank_Dead, Color.white, 3.0f);
                            _AdvertisingText000.transform.localPosition = new Vector3(4.028564f, 54.55612f, -0.4736768f);
                            _AdvertisingText000.transform.localScale = new Vector3(7.122114f, 7.156944f, 1.0f);
                        }
                    }
                }

                // Picks exactly one follow-up, in this priority: the top ranker popup when
                // _bCheckTopRanker is set and IsClubTopRanker agrees, then the level up scene, the
                // roulette scene, the lobby for club play, and otherwise the friend result panel.
                // Whichever is chosen, the complete popup is then parked and the play's sound
                // assets are released.
                if (_fResultAddSceneTimePoint != 0 && endTime >= _fResultAddSceneTimePoint)
                {
                    if (_bCheckTopRanker && IsClubTopRanker())
                    {
                        // A non-null disableObject stops a second top ranker popup from opening,
                        // and the popup's 15 second deadline is checked at the end of every step.
                        if (disableObject == null)
                        {
                            disableObject = GameSub.OpenTopRanker(this, eue + _nTopRankerBonus, GetRecord_PlayParam());
                            _fDisableObjectTimePoint = Time.time + 15.0f;
                        }


                        GlobalMusicManager.Instance.OpenVoice(eVOICE.WAIT, 0.0f);
                    }
                    else if (_bAddResult_LevelUp)
                    {
                        AddLevelUpScene();
                    }
                    else if (_bResultSceneAddScene_Roulette)
                    {
                        AddRouletteScene();
                    }
                    else if (_bisClubPlay)
                    {
                        GameClosing(EXIT_TARGET.LOBBY);
                    }
                    else
                    {
                        OpenResultAddFriend();
                    }

                    _fResultAddSceneTimePoint = 0.0f;

                    _PopupComplete.localPosition = _vOutPosition;
                    GlobalMusicManager.sensor.UnloadAllSoundAsset();
                    ReleaseMobileSoundEffectAsset();

                    if (GlobalData.g_stUserInfo.objectID.Length > 0)
                    {
                        StartCoroutine(_CheckDevicePropertiesRunnable());
                    }

                    if (_bResultSceneAddScene_Roulette)
                    {
                        Resources.UnloadUnusedAssets();
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                }

                // After the 15 seconds pass, the top ranker popup is closed unless a web dialog is
                // showing; while one is showing, the check repeats every step.
                if (_fDisableObjectTimePoint != 0)
                {
                    if (Time.time > _fDisableObjectTimePoint)
                    {
                        if (_WebDialog.isWebDialogShowing() == false)
                        {
                            BtnProc_CloseTopRanker(null);
                        }
                    }
                }
            }
        }
    }
    
    // A partner (짝) is a user on the player's friend list, as ProfileBox.isZzakUser tells.
    private bool isZzak(string uid)
    {
        return GlobalData.hasFriendUID.Contains(uid);
    }

    /// <summary>
    /// OpenResultAddFriend enables the partner request button only when this returns false. It
    /// returns true in four cases: the empty ID is found among the friends, a saved
    /// ZZAK_REQUEST_TIME is not earlier than the server time, the SNS ID is empty, or the user ID
    /// has the prefix and the user level is at or above g_nRequireLevel.
    /// </summary>
    private bool isRequestZzak()
    {
        if (isZzak(string.Empty)){
            return true;
        }
        else if(GlobalData.GetSavedTime("ZZAK_REQUEST_TIME") >= GlobalData.GetServerTime()){
            return true;
        }
        else if ( GlobalData.IsEmptyID(GlobalData.g_stUserInfo.snsID) || (GlobalData.HasPrefix(GlobalData.g_stUserInfo.userID) && GlobalData.GetUserLevel() >= GlobalData.g_nRequireLevel) )  
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lights star number starCount. Indexes 0 to 4 pick their own sprite and any other value
    /// reuses star 4, so a sixth or seventh combo replays on the last star. The shared result
    /// particle is moved under _ParRoot and played at the star's local x and y, then the star
    /// switches to its on image and the count sound plays.
    /// </summary>
    void ShowParticle_ScoreStar(int starCount)
    {
        UISprite selectStar;

        switch(starCount)
        {
            case 0:
                selectStar = _StarSprite0;
                break;
            case 1: 
                selectStar = _StarSprite1; 
                break;
            case 2:
                selectStar = _StarSprite2; 
                break;
            case 3: 
                selectStar = _StarSprite3; 
                break;
            case 4: 
                selectStar = _StarSprite4; 
                break;
            default: 
                selectStar = _StarSprite4; 
                break;
        }

        
        
        m_ParticleResult.transform.parent = _ParRoot;
        PlayParticleEffect(m_ParticleResult, 
            new Vector2(selectStar.transform.localPosition.x, selectStar.transform.localPosition.y));

        selectStar.spriteName = "StatusBar_StarOn";

        _ResultCountSound.Play();
    }

    /// <summary>
    /// Loads the level up scene additively, so the current scene stays loaded, and switches the
    /// global state; RemoveLevelUpScene continues the chain afterwards.
    /// </summary>
    void AddLevelUpScene()
    {
        Application.LoadLevelAdditive("LevelUpAni");

        GlobalData.ChangeState("Level_Up_State");
    }

    /// <summary>
    /// Hides the level up objects that exist and continues with the next follow-up in the same
    /// order FixedUpdate uses: the roulette scene when it is pending, otherwise the friend result
    /// panel.
    /// </summary>
    public void RemoveLevelUpScene()
    {
        GameObject obj_Root = GameObject.Find("_LevelUp_Root");
        if (obj_Root != null)
            obj_Root.SetActiveRecursively(false);

        GameObject obj_Parent = GameObject.Find("_LevelUp_State/_LevelUp_Parent");
        if (obj_Parent != null)
            obj_Parent.SetActiveRecursively(false);


        if (_bResultSceneAddScene_Roulette)
            AddRouletteScene();
        else
            OpenResultAddFriend();


    }

    /// <summary>
    /// In club play this leaves for the lobby. Otherwise the camera moves to _vInnerPosition, the
    /// result panel animation plays, the partner request button is enabled only when isRequestZzak
    /// returns false, and the FEVER sound plays.
    /// </summary>
    public void OpenResultAddFriend()
    {
        if (_bisClubPlay)
            GameClosing(EXIT_TARGET.LOBBY);
        else
        {
            _CamPosition.localPosition = _vInnerPosition;
            _ResultPanel.animation.Play();

            if (isRequestZzak() == false)
            {
                Enable_BtnZzak(true);
            }

            NxSoundMgr.CreateObject().Play("FEVER");
        }
    }

    /// <summary>
    /// Sets up the roulette follow-up. The party camera is stopped and its animation disabled, so
    /// the fixed position and angles below hold. The roulette items are built only when UIRoulette
    /// has no list yet. Then the roulette scene loads additively, and the playing character is
    /// placed and set to the ROULETTE animation.
    /// </summary>
    void AddRouletteScene()
    {
        esn.cmrParty.StopCam();
		esn.cmrParty.animation.enabled = false;
		esn.cmrParty.transform.localPosition = new Vector3(0.86f, 29.06f, -12.39f);
        esn.cmrParty.transform.eulerAngles = new Vector3(22.26f, 13.57f, 4.7f);
        esn.cmrParty.transform.localScale = Vector3.one;

        if (UIRoulette.rouletteItemList == null)
        {
            UIRoulette.rouletteItemList = new BetterList<UIRoulette.RouletteItem>();
			int textNext = 1701;
            // i takes the values 1700, 1702, 1704 and 1706, so four items are built with
            // nameStringKey i % 8 = 4, 6, 0, 2. Key 0 gets an empty name; the others take ROULETTE
            // texts 1701, 1703 and 1705 in that order. In the switch, key 0 gets the buff image
            // and key 2 the item2 image, while keys 4 and 6 match no case and keep the itemUrl a
            // new RouletteItem starts with.
            for (int i = 1700; i < 1700+8; i += 2)
            {
                UIRoulette.RouletteItem item = new UIRoulette.RouletteItem();
                item.nameStringKey = i % 8;
                if (item.nameStringKey == 0)
                    item.nameString = String.Empty;
                else
                {
                    item.nameString = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ROULETTE, textNext);
                    textNext += 2;
                }

                switch (item.nameStringKey)
                {
                    case 0:
                        {
                            item.itemUrl = "ButtonReward_buff";
                            break;
                        }
                    case 1:
                        {
                            item.itemUrl = "ButtonReward_item1";
                            break;
                        }
                    case 2:
                        {
                            item.itemUrl = "ButtonReward_item2";
                            break;
                        }
                    case 3:
                        {
                            item.itemUrl = null;
                            break;
                        }
                }
                

                UIRoulette.rouletteItemList.Add(item);
            }
            UIRoulette.rouletteExclusiveItemURL = "ButtonReward_item2";
            UIRoulette.rouletteExclusiveTextNick = "Roulette_Gyoobee_Cheer";
        }
        Application.LoadLevelAdditive("NextAni");

        GlobalData.ChangeState("Roulette_Sing_State");

        // In club play fbu goes to slot 0 of _vRoulette4PosList, and the other entries of fbt fill
        // slots 1, 2 and onward in list order, so the list needs one slot per entry. The roulette
        // object becomes fbu's character.
        if (_bisClubPlay)
        {
            int characterCount = 1;
            Vector3[] charaterPosition;
			charaterPosition = _vRoulette4PosList;

            foreach (ClubPlayInfo data in fbt)
            {
                if (data == fbu)
                {
                    data.fij.transform.localPosition = charaterPosition[0];
                    _objRoulettePlayObj = data.fij.gameObject;
                }
                else
                {
					data.fij.transform.localPosition = charaterPosition[characterCount];
					characterCount = characterCount + 1;
                }
            }
        }
        else
            _objRoulettePlayObj = _PlayObject;

     
        // Unity's object test skips the animation when there is no play object.
        if (_objRoulettePlayObj)
            _objRoulettePlayObj.GetComponent<CharacterData>().SetAnimationState(EAniState.ROULETTE);

        GlobalMusicManager.Instance.OpenVoice(eVOICE.CHEER, 5.0f);
    }

    /// <summary>
    /// Hides the roulette root if it is found, gives the party camera back the animation that
    /// AddRouletteScene turned off, and starts camera 25 at twice the interval speed. It then
    /// leaves for the lobby in club play or opens the friend result panel.
    /// </summary>
    public void RemoveRouletteScene()
    {
        GameObject obj_Root = GameObject.Find("_RouletteRoot");
        if (obj_Root != null)
            obj_Root.SetActiveRecursively(false);
		
		esn.cmrParty.animation.enabled = true;

        esn.cmrParty.ActiveCam(25, _fCamearaIntervalAnimSpeed * 2.0f);

        if (_bisClubPlay)
        {
            GameClosing(EXIT_TARGET.LOBBY);
        }
        else
            OpenResultAddFriend();
    }
    #endregion
}
