/*
 * Plays hit sounds, and drives the editor's pause, seek and long-note adjustments. It also moves
 * playback to a new point, loads and saves per-chart note data, and fills the result screens. Both
 * seek paths, Edit_SkipPlayAudio and SkipClubPlay, run the same reset. They clear checked notes in
 * the eqi..eqh window, hide note meshes and clear the judgement text slots. They then derive eqg,
 * queryCache and propStoreToken from the new audio time and move eqi and eqh to the first note
 * after it. OnSliderChange, Edit_AudioSlider and Edit_SkipPlayAudio pass the slider position
 * through fdt, fdu and fdv, and SaveKeynoteHoleData writes the record layout that ParsingSbc
 * reads.
 */
using System;
using System.IO;

using UnityEngine;

public partial class GamePlay : MonoBehaviour {

	/// <summary>
	/// Starts or stops a note's sound. Playing sets the note's loopingLong flag; stopping leaves
	/// that flag as it is.
	/// </summary>
	private void PlaySound_NoteHit (Int32 index, float volume, bool bPlay)
	{
		if (ezs == 0) return;
		if (GlobalData.myAccountInfo.soundHitDisable == false) return;
		if (err[index].soundIndex == 0) return;			// 노트 인덱스가 0인 경우는 거부

		AudioSource source = err[index].audioSource;
		// A note without its own AudioSource falls back to a shared source: fcp for keyNoteType 2,
		// fcl when the lane shares a bit with ewz, otherwise fcq.
		if (source == null) {
			if ((int)err[index].keyNoteType == 2) {
				source = fcp;
			}
			else if ((err[index].lane & ewz) != 0) {
				source = fcl;
			}
			else {
				source = fcq;
			}
		}

		// For keyNoteType 4 the chosen source is kept in etl.
		if ((int)err[index].keyNoteType == 4) {
			etl = source;
		}

		if (bPlay) {
			source.volume = volume * ety;
			source.Play();
			err[index].loopingLong = true;
		} else {
			source.Stop();
		}
	}

	/// <summary>
	/// Plays one hit sound, or two for a big bubble pop. The volume is always scaled by ety.
	/// </summary>
	private void PlaySound_NormalHit (Int32 index, Int32 bubbleCombo, Int32 bubbleCount, bool bBubblePop)
	{
		if (ezs == 0) return;
		if (GlobalData.myAccountInfo.soundHitDisable == false) return;
		if (err[index].soundIndex == 0) return;				// 노트 인덱스가 0인 경우는 거부

		AudioSource source = err[index].audioSource;

		// A note without its own source gets no sound when bubbleCount is nonzero.
		if (source == null && bubbleCount != 0) {
			return;
		}

		if (source != null) {
			// A big bubble pop plays on the note's own source at pitch 1 and full volume. The
			// source is then cleared, so a second sound also plays on fcq. Any other sound on an
			// own source is played by the code below with the category pitch.
			if (GameEffectFileUtil.isSoundBubblePopBig(err[index].soundIndex)) {
				source.pitch = 1.0f;
				source.volume = 1.0f * ety;
				source.Play();
				source = null;
			}
		}

		if (source == null) {
			source = fcq;
		}

		float fPitch;
		float fVolume;
		// Worked values: a cymbal plays at pitch 1.5 and volume 1.0, a normal note at 1.5 and 0.7,
		// and anything else at 1.0 and 0.5, each volume times ety.
		if (GameEffectFileUtil.isSoundSymbal(err[index].soundIndex)) {
			fPitch = 1.5f;
			fVolume = 1.0f;
		} else if (GameEffectFileUtil.isSoundNormalNote(err[index].soundIndex)) {
			fPitch = 1.5f;
			fVolume = 0.7f;
		} else {
			fPitch = 1.0f;
			fVolume = 0.5f;
		}

		source.pitch = fPitch;
		source.volume = fVolume * ety;

		source.Play();
		err[index].loopingLong = true;

		// fdo is incremented on every hit that reaches this point.
		fdo += 1;
	}

	/// <summary>
	/// Nudges the star point of the selected long note (index fej). It only runs when fef is 1, the
	/// note is keyNoteType 4, and the note has both a hole and a longerDegree.
	/// </summary>
	private void Edit_LongNoteStarBar (Int32 btnProc)
	{
		if (fef != 1)		return;
		if (fej < 0)	return;
		if ((int)err[fej].keyNoteType != 4) return;
		if (err[fej].holeIndex < 0) return;
	
		Int32 nextLongerIndex = err[fej].holeIndex;
		Int32 iLonger = err[fej].longerDegree;

		if (iLonger >= 0) {
			float DegV2 = ffs[iLonger].fir;
			float IncV2 = ffs[iLonger].fis;
			float posX = feq[nextLongerIndex].x;
			float posY = feq[nextLongerIndex].y;
			// btnProc 0 and 1 change fis by plus or minus 1, and 2 and 3 change fir by minus or
			// plus 2. Any other value re-applies the current values unchanged. Example: fis 10
			// with btnProc 1 gives 9.
			switch (btnProc) {
				case 0:		IncV2 += 1.0f;		break;
				case 1:		IncV2 -= 1.0f;		break;
				case 2:		DegV2 -= 2.0f;		break;
				case 3:		DegV2 += 2.0f;		break;
			}

			ffs[iLonger].SetStar(posX, posY, IncV2, DegV2, false);
			LongNoteSlider_UpdateStar(fej);

			// The pair is stored as (increment, degree) in v2StarPos, which SaveKeynoteHoleData
			// writes out truncated to whole numbers. fdq is set after each change.
			err[fej].v2StarPos = new Vector2(IncV2, DegV2);
			fdq = true;
		}
	}

	/// <summary>
	/// Toggles the editor pause with Time.timeScale. fdr records whether the game is paused.
	/// </summary>
	private void Edit_Pause (bool enabled) {

		if (enabled == false) {
			// On resume, stop_re_play is called only when sensor.flx is nonzero and the game was
			// actually paused. fej is then reset to 0 and the first caption is hidden.
			if (GlobalMusicManager.sensor.flx != 0.0f) {
				if (fdr) {
					GlobalMusicManager.sensor.stop_re_play();
				}
			}

			Time.timeScale = 1.0f;
			fdr = false;
			fej = 0;
			if (firstCaption.active) {
				firstCaption.SetActiveRecursively( false );
			}
		} else {
			// On pause, the sensor is stopped only on the first pause, so a repeated call does not
			// stop it twice. The highlighted note sprite is restored to opaque white.
			if (fdr == false) GlobalMusicManager.sensor.Stop();
			Time.timeScale = 0.0f;

			if (fej >= 0) {
				ers[(fej) % erx].GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}

			fdr = true;
		}
	}

	/// <summary>
	/// Slider callback. It ignores changes when fef is 0.
	/// </summary>
	private void OnSliderChange (float fStepValue) {
		if (fef == 0)   return;

		float fChk = fStepValue - fds;
		// An fdv of 0.07 or more is cleared and the change is dropped; Edit_AudioSlider and the
		// skip methods set fdv. Otherwise, a move of more than 0.01 from fds sets a seek deadline
		// of 0.8 s ahead and remembers the new fraction in fdu.
		if (fdv >= 0.07f) {
			fdv = 0.0f;
		} else if (fChk > +0.01f || fChk < -0.01f) {
			fdt = Time.time + 0.8f;
			fdu = fStepValue;
		}
	}

	private void Edit_SkipPlayAudio (float SkipTime) {

		float startSec;
		// -10 is a sentinel meaning "seek to fraction fdu of the clip". Example: fdu 0.5 on a 180
		// s clip gives 90 s. Other values are relative offsets from the current time, clamped at
		// 0, and the call is abandoned when the result reaches the clip end.
		if (SkipTime == -10.0f) {
			startSec = fdu * GlobalMusicManager.sensor.audioSource.clip.length;
		} else {
			startSec = GlobalMusicManager.sensor.audioSource.time + SkipTime;
			if (startSec < 0.0f) {
				startSec = 0.0f;
			} else if (startSec >= GlobalMusicManager.sensor.audioSource.clip.length) {
				return;
			}
		}

		// Only the playback position is set here; unlike SkipClubPlay, Play is not called.
		GlobalMusicManager.sensor.audioSource.time = startSec;
		if (feu) feu.enabled = false;

		//////////////////////////// 배경 판정 /////////////////////////////////
		eui = 0;
		// Un-checks every note in the active eqi..eqh window and hides its long slider, so nothing
		// judged before the jump stays on screen.
		for (Int32 j = eqi; j < eqh; j++) {
			if (err[j].bChecked == true) {
				if (err[j].longerDegree >= 0) LongNoteSlider_Hide(j);		// 이전의 롱 슬라이더 정보를 Off
				err[j].nextQuery = -1;
				err[j].bChecked = false;
			}
		}

		for (Int32 i = 0; i < ery; i++) {
			HideNoteMesh(i);
		}

		// 판정 문구 초기화
		for (Int32 i = 0; i < fff; i++) {
			fep[i].enabled = false;
			fep[i].spriteName = ffh;
			fer[i] = 0.0f;
			fes[i] = 0;
			few[i] = 0.0f;
			fex[i] = 0.0f;
			fey[i] = 0.0f;
			fez[i] = messageEnabled;
		}

		// propStoreToken ends up equal to eqg up to float rounding. Example: startSec 30, offset
		// 0.2 and Time.time 100 give eqg 30.2, queryCache 69.8 and propStoreToken 30.2.
		eqg = startSec + eso.offset;
		queryCache = Time.time - eqg;			// 스킵한 만큼 과거 시간 추측
		propStoreToken = Time.time - queryCache;		// 스킵한 만큼 과거 시간 추측

		// 노트 재배치
		Int32 indexDetail = 0;
		// Both eqi and eqh move to the first note later than the new time. If no note is later,
		// they keep their old values.
		while (indexDetail < err.Count) {
			if (err[indexDetail].time > propStoreToken) {
				eqi = indexDetail;
				eqh = indexDetail;
				break;
			}
			indexDetail++;
		}

		// 노트 정보 재배치
		Int32 index = eqi;
		// Clears the judgement and the loopingLong flag of every note from eqi to the end, so
		// those notes can be judged again.
		while (index < err.Count) {
			err[index].judgement = EJudgement.other;
			err[index].loopingLong = false;
			index++;
		}

		fdv = fdu;

		if (eyp == 0.0f) SetCharacters_AnimationContinueDance();
		UpdateCameraSkip();
	}

	/// <summary>
	/// While no seek is pending (fdt is 0) and nothing is touched or clicked, the slider follows
	/// the playback fraction. Example: 45 s of a 180 s clip gives 0.25.
	/// </summary>
	private void Edit_AudioSlider ()
	{
		if (fdt == 0.0f) {
			if (GetTouchCount() == 0) {
				if (Input.GetMouseButton(0) == false) {
					esm.value = GlobalMusicManager.sensor.audioSource.time / GlobalMusicManager.sensor.audioSource.clip.length;
					fdv = esm.value;
				}
			}
		}
	}
	
	/// <summary>
	/// Derives the play position from server time elapsed since fbx, plus windowID seconds.
	/// </summary>
	void SkipClubPlay () {
		TimeSpan span1 = GlobalData.GetServerTime() - fbx;
		float ajustedElapsedTime = (float)span1.TotalSeconds + windowID;

		SkipClubPlay(ajustedElapsedTime);
	}

	void SkipClubPlay (float audioTime)
	{
		if (eqm == false)    return;

		// Once past ajustedPlaySceneTime, the position jumps forward to ajustedPlaySceneSkip.
		// Example: a scene time of 60, a skip of 75 and an audioTime of 62 give 77. The fct, fcy,
		// fcw (2 s ahead) and fcv fields are set for that jump.
		if (GlobalData.ajustedPlaySceneSkip != 0.0f && audioTime > GlobalData.ajustedPlaySceneTime) {
			audioTime += GlobalData.ajustedPlaySceneSkip - GlobalData.ajustedPlaySceneTime;
			fct = 1.0f;
			fcy = false;
			fcw = Time.time + 2.0f;
			fcv = audioTime;
		}

		// The position is clamped to 0.6 s before the clip end, and playback restarts there.
		float limitTime = GlobalMusicManager.sensor.audioSource.clip.length - 0.6f;
		if (audioTime > limitTime) audioTime = limitTime;

		GlobalMusicManager.sensor.audioSource.time = audioTime;
		GlobalMusicManager.sensor.audioSource.Play();

		if (feu) {
			feu.enabled = false;
		}

		//////////////////////////// 배경 판정 /////////////////////////////////
		eui = 0;
		for (Int32 j = eqi; j < eqh; j++) {
			if (err[j].bChecked == true) {
				if (err[j].longerDegree >= 0) LongNoteSlider_Hide(j);		// 이전의 롱 슬라이더 정보를 Off
				err[j].nextQuery = -1;
				err[j].bChecked = false;
			}
		}

		for (Int32 i = 0; i < ery; i++) {
			HideNoteMesh(i);
		}

		// 판정 문구 초기화
		for (Int32 i = 0; i < fff; i++) {
			fep[i].enabled = false;
			fep[i].spriteName = ffh;
			fer[i] = 0.0f;
			fes[i] = 0;
			few[i] = 0.0f;
			fex[i] = 0.0f;
			fey[i] = 0.0f;
			fez[i] = messageEnabled;
		}

		eqg = audioTime + eso.offset;
		queryCache = Time.time - eqg;			// 스킵한 만큼 과거 시간 추측
		propStoreToken = Time.time - queryCache;				// 스킵한 만큼 과거 시간 추측
		
		fde = 0.0f;
		fdf = 0.0f;
		fdg = 0.0f;

		// 노트 재배치
		eqi = err.Count;
		eqh = eqi;

		Int32 indexDetail2 = 0;
		while (indexDetail2 < err.Count) {
			if (err[indexDetail2].time > propStoreToken + 0.3f) {
				eqi = indexDetail2;
				eqh = indexDetail2;
				break;
			}
			indexDetail2++;
		}

		// 노트 정보 재배치
		Int32 indexDetail3 = eqi;
		while (indexDetail3 < err.Count) {
			err[indexDetail3].judgement = EJudgement.other;
			err[indexDetail3].loopingLong = false;
			indexDetail3++;
		}

		fdv = fdu;

		if (eyp == 0.0f) SetCharacters_AnimationContinueDance();
		UpdateCameraSkip();
	}

	/// <summary>
	/// Writes fdw and fdx, then six Int32 per note, then the song id. Example: 100 notes make 8 +
	/// 100 × 24 + 4 = 2412 bytes. FileMode.Create replaces any existing _OT file.
	/// </summary>
	void SaveKeynoteHoleData ()
	{
		FileStream stream = new FileStream( GlobalData.rootDataPath + "Resource/Chart/LMS/" + GlobalData.parentPropStore + "_OT", FileMode.Create, FileAccess.Write );
		BinaryWriter bw = new BinaryWriter( stream );

		// Int32.Parse throws if parentPropStore is not numeric, and by then the file has already
		// been created.
		Int32 songtime = Int32.Parse( GlobalData.parentPropStore );	// 곡 아이디
		bw.Write(fdw);						// 악보 체크용
		bw.Write(fdx);						// 악보 체크용
		for (Int32 index = 0; index < err.Count; index++) {
			bw.Write(err[index].holeIndex);
			bw.Write((int)(err[index].noteStartPos.x));
			bw.Write((int)(err[index].noteStartPos.y));
			bw.Write((int)(err[index].noteStartPos.z));
			bw.Write((int)(err[index].v2StarPos.x));
			bw.Write((int)(err[index].v2StarPos.y));
		}
		bw.Write( songtime );
		bw.Close( );
		stream.Close( );
	}

	/// <summary>
	/// Looks for the data in this order: the _OT file on disk, the _OT asset from fce, the _KT
	/// file, then the _KT asset. The first one found is parsed and true is returned. If none is
	/// found, every holeIndex is set to -1 and false is returned.
	/// </summary>
	bool LoadKeynoteHoleData (Int32 totalCount, int skipStartIndex, int skipEndIndex)
	{
		TextAsset assetList = null;

		FileInfo fileinfo = new FileInfo( GlobalData.rootDataPath + "Resource/Chart/LMS/" + GlobalData.parentPropStore + "_OT");
		if (this.fce != null) {
			assetList = this.fce.Load(GlobalData.parentPropStore + "_OT", typeof(TextAsset)) as TextAsset;
		}

		if ( fileinfo.Exists == true ) {
			FileStream stream = new FileStream( GlobalData.rootDataPath + "Resource/Chart/LMS/" + GlobalData.parentPropStore + "_OT", FileMode.Open, FileAccess.Read );
			BinaryReader br = new BinaryReader( stream );
			ParsingSbc(ref br, totalCount, skipStartIndex, skipEndIndex );
			br.Close( );
			stream.Close( );
			return true;
		}

		else if (assetList != null) {
			MemoryStream stream = new MemoryStream( assetList.bytes );
			BinaryReader br = new BinaryReader( stream );
			ParsingSbc(ref br, totalCount, skipStartIndex, skipEndIndex );
			br.Close( );
			stream.Close( );
			return true;
		}

		fileinfo = new FileInfo( GlobalData.rootDataPath + "Resource/Chart/LMS/" + GlobalData.parentPropStore + "_KT");

		if (this.fce != null) {
			assetList = this.fce.Load(GlobalData.parentPropStore + "_KT", typeof(TextAsset)) as TextAsset;
		}

		if ( fileinfo.Exists == true ) {
			FileStream stream = new FileStream( GlobalData.rootDataPath + "Resource/Chart/LMS/" + GlobalData.parentPropStore + "_KT", FileMode.Open, FileAccess.Read );
			BinaryReader br = new BinaryReader( stream );
			ParsingSb(ref br );
			br.Close( );
			stream.Close( );
			return true;
		}

		else if (assetList != null) {
			MemoryStream stream = new MemoryStream( assetList.bytes );
			BinaryReader br = new BinaryReader( stream );
			ParsingSb(ref br );
			br.Close( );
			stream.Close( );
			return true;
		}

		for (Int32 index = 0; index < err.Count; index++) {
			err[index].holeIndex = -1;
		}

		return false;
	}

	/// <summary>
	/// Reads the _OT layout. If the header does not match fdw and fdx, nothing else is read and err
	/// is left unchanged. Records in [skipStartIndex, skipEndIndex) are read and discarded, and the
	/// rest fill err in order. Example: totalCount 10 and skip 3..5 put records 0-2 and 5-9 into
	/// err[0..7]. A skipStartIndex of 0 disables skipping.
	/// </summary>
	void ParsingSbc (ref BinaryReader br, Int32 totalCount, int skipStartIndex, int skipEndIndex)
	{
		Int32 iWidth = br.ReadInt32();
		Int32 iHeight = br.ReadInt32();
		if (iWidth == fdw) {
			if (iHeight == fdx) {
				Int32 index = 0;
				for (Int32 indexC = 0; indexC < totalCount; indexC++)
				{
					if (skipStartIndex == 0 || (indexC < skipStartIndex || indexC >= skipEndIndex)) {
						err[index].holeIndex = br.ReadInt32();
						err[index].noteStartPos.x = br.ReadInt32();
						err[index].noteStartPos.y = br.ReadInt32();
						err[index].noteStartPos.z = br.ReadInt32();
						err[index].v2StarPos.x = br.ReadInt32();
						err[index].v2StarPos.y = br.ReadInt32();
						index++;
					} else {		// 스킵 인덱스 구간은 안 읽음
						Int32 skip;
						skip = br.ReadInt32();
						skip = br.ReadInt32();
						skip = br.ReadInt32();
						skip = br.ReadInt32();
						skip = br.ReadInt32();
						skip = br.ReadInt32();
					}
				}
			}
		}
	}

	/// <summary>
	/// The _KT layout has no header: it holds one holeIndex Int32 for each note in err.
	/// </summary>
	void ParsingSb (ref BinaryReader br)
	{
		for (Int32 index = 0; index < err.Count; index++) {
			err[index].holeIndex = br.ReadInt32();
		}
	}

	/// <summary>
	/// Fills one result panel. Each child is looked up by path under panelPath, and most missing
	/// children are skipped.
	/// </summary>
	void SetPlayResult (string panelPath, string name, Texture portrait, Int32 score, Int32 maxCombo, Int32 great, Int32 good, Int32 cool, Int32 bad, Int32 miss, Int32 bonus)
	{
		string path = panelPath + "Panel_Name/lb_Name";
		GameObject panelName = GameObject.Find(path);
		if( panelName != null ) panelName.GetComponent<UILabel>().text = name;

		path = panelPath + "Panel_Score/pf_Score";
		GameObject panelScore = GameObject.Find(path);
		// score / 100000 is integer division. Example: 350000 gives 3, so the third argument is
		// 3.6. For maxCombo, 2500 / 1010 gives 2, so it is 2.41.
		if( panelScore != null ) panelScore.GetComponent<UIScoreUp>().SetupScore(0, score, 0.6f + (score / 100000));

		path = panelPath + "Panel_Combo/pf_Combo";
		GameObject panelCombo = GameObject.Find(path);
		if( panelCombo != null ) panelCombo.GetComponent<UIScoreUp>().SetupScore(0, maxCombo, 0.41f + (maxCombo / 1010));

		UILabel panelbonus = null;
		UISprite paneluiSprite = null;

		path = panelPath + "Panel_Bonus/lb_Bonus_Point";
		GameObject panelBonus = GameObject.Find(path);
		if( panelBonus != null ) panelbonus = panelBonus.GetComponent<UILabel>();

		path = panelPath + "Panel_Bonus/bg_Bonus";
		GameObject panelBonusLabel = GameObject.Find(path);
		if( panelBonusLabel != null ) paneluiSprite = panelBonusLabel.GetComponent<UISprite>();

		// In arcade play the bonus label and background are shown; otherwise the label shows "+"
		// and the raw bonus with no separators.
		if (GlobalData.isArcadePlay) {
			panelbonus.enabled = true;
			paneluiSprite.enabled = true;
		} else {
			panelbonus.text = "+" + bonus;		// 콤마없는 숫자가 필요
		}

		if (portrait != null) {
			path = panelPath + "Panel_Portrait/bg_Portrait";
			GameObject panelPortrait = GameObject.Find(path);
			if( panelPortrait != null ) {
				UITexture uiTexture = panelPortrait.GetComponent<UITexture>();
				// A new Unlit/Texture material is created for the portrait on each call.
				uiTexture.material = new Material(Shader.Find("Unlit/Texture"));
				uiTexture.material.mainTexture = portrait;
			}
		}

		path = panelPath + "Panel_Great/pf_Great";
		GameObject panelGreat = GameObject.Find(path);
		if( panelGreat != null ) panelGreat.GetComponent<UIScoreUp>().SetupScore(0,  great, 1.0f);

		path = panelPath + "Panel_Good/pf_Good";
		GameObject panelGood = GameObject.Find(path);
		if( panelGood != null ) panelGood.GetComponent<UIScoreUp>().SetupScore(0,  good, 1.2f);

		path = panelPath + "Panel_Cool/pf_Cool";
		GameObject panelCool = GameObject.Find(path);
		if( panelCool != null ) panelCool.GetComponent<UIScoreUp>().SetupScore(0,  cool, 1.4f);

		path = panelPath + "Panel_Bad/pf_Bad";
		GameObject panelBad = GameObject.Find(path);
		if( panelBad != null ) panelBad.GetComponent<UIScoreUp>().SetupScore(0,  bad, 1.6f);

		path = panelPath + "Panel_Miss/pf_Miss";
		GameObject panelMiss = GameObject.Find(path);
		if( panelMiss != null ) panelMiss.GetComponent<UIScoreUp>().SetupScore(0,  miss, 1.8f);

		// sum is a float, so each ratio is a fractional share. Example: great 60 out of 80 gives
		// 0.75. The bars are skipped when sum is 0, which avoids dividing by zero.
		float sum = great + good + cool + bad + miss;
		if (sum > 0) {
			path = panelPath + "Bar1/bg_Bar1";
			GameObject bg_Bar1 = GameObject.Find(path);
			if( bg_Bar1 != null ) bg_Bar1.GetComponent<UIGageUp>().SetupGage(3.0f, great / sum, 1.7f);

			path = panelPath + "Bar2/bg_Bar2";
			GameObject bg_Bar2 = GameObject.Find(path);
			if( bg_Bar2 != null ) bg_Bar2.GetComponent<UIGageUp>().SetupGage(6.0f, good / sum, 1.7f);

			path = panelPath + "Bar3/bg_Bar3";
			GameObject bg_Bar3 = GameObject.Find(path);
			if( bg_Bar3 != null ) bg_Bar3.GetComponent<UIGageUp>().SetupGage(9.0f, cool / sum, 1.7f);

			path = panelPath + "Bar4/bg_Bar4";
			GameObject bg_Bar4 = GameObject.Find(path);
			if( bg_Bar4 != null ) bg_Bar4.GetComponent<UIGageUp>().SetupGage(12.0f, bad / sum, 1.7f);
			
			path = panelPath + "Bar5/bg_Bar5";
			GameObject bg_Bar5 = GameObject.Find(path);
			if( bg_Bar5 != null ) bg_Bar5.GetComponent<UIGageUp>().SetupGage(15.0f, miss / sum, 1.7f);
		}
	}

	/// <summary>
	/// Fills up to eight club result rows from fhv when it is set, otherwise from fbt. Rows with no
	/// entry are deactivated. The PortraitMgr is added on first use.
	/// </summary>
	void SetPlayResult_ClubRank ()
	{
		if (fdy == null) {
			fdy = this.gameObject.AddComponent<PortraitMgr>();
		}

		Transform detailParent = evu.FindChild( "pl_result/club_detail" );

		for (Int32 i = 0; i < 8; i++) {

			ClubPlayInfo info = null;

			if (fhv != null) {
				if (i < fhv.Count) info = fhv[i];
			} else {
				if (i < fbt.Length) info = fbt[i];
			}

			Transform comp = detailParent.FindChild( "pf_Name_Info" + (i + 1) );
			if (info != null) {
				comp.FindChild( "lb_Name" ).GetComponent<UILabel>().text = info.idPosition.nameEnabled;
				comp.FindChild( "Panel_Score/pf_Score" ).GetComponent<UIScoreUp>().SetupScore(0,  info.fie, 0.6f + (info.fie / 100000) );
				comp.FindChild( "Panel_Combo/pf_Combo" ).GetComponent<UIScoreUp>().SetupScore(0,  info.nameEnabled, 0.41f + (info.nameEnabled / 1010) );

				Transform uiPortrait = comp.FindChild( "bg_Portrait1" );
				if (uiPortrait != null) {
					UITexture uiTexture = uiPortrait.GetComponent<UITexture>();
					// The player's own row uses evk. Other players with a portrait path longer
					// than 5 characters load it through fdy from serverAddr plus the path.
					// Everyone else gets the default material, which is loaded on first need.
					if (info.idPosition.idPosition == GlobalData.myAccountInfo.idPosition) {
						uiTexture.material = new Material(Shader.Find("Unlit/Texture"));
						uiTexture.material.mainTexture = evk;
					} else if (info.idPosition.PortraitPath != null && info.idPosition.PortraitPath.Length > 5) {
						fdy.SetPortrait(info.idPosition.idPosition, uiPortrait.gameObject, GlobalData.serverAddr + info.idPosition.PortraitPath);
					} else {
						if (fdy.defaultMat == null) fdy.LoadGuestMaterial();
						uiTexture.material = fdy.defaultMat;
					}
				}
			} else {
				comp.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
