/*
 * Judges player touches against the notes in the visible window `err[eqi..eqh)`, then turns each
 * judgement into combo, score, gauge and effects. `HitKeynote` and `HitLongnoteEnd` find the note
 * a touch or release applies to. They call `SetJudge` or `SetJudgeLong` to classify timing. Those
 * call `CompleteUp` before growing the combo `eui`, and `SetComboLevelUp` for milestone effects.
 * Each note's drawn parts live in four parallel object arrays sharing the slot `index % erx`.
 * Thresholds and constants are read through `j.SelectionStream`, with `gpp` for floats and
 * `ShowForm` for ints.
 */
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Picks a timing window from how long ago the last accepted hit was (`exf`), using four tiers
	/// tested in order. It then walks the active notes and judges the first one the touch applies
	/// to. Finally it stamps `esa[touch]` with the touch time.
	/// </summary>
	private void HitKeynote(int touch)
	{
		float now = Time.time;
		float judgeLimit;
		bool ignoreLimit;

		// The tiers are tested in ascending `exf` offsets, so the first one whose limit is not yet
		// reached wins. The `else` tier applies once enough time has passed since the last hit.
		if (now < exf + j.SelectionStream.gpp(111688))
		{
			judgeLimit = j.SelectionStream.gpp(111692);
			ignoreLimit = j.SelectionStream.ShowForm(111696) != 0;
		}
		else if (now < exf + j.SelectionStream.gpp(111700))
		{
			judgeLimit = j.SelectionStream.gpp(111704);
			ignoreLimit = j.SelectionStream.ShowForm(111708) != 0;
		}
		else if (now < exf + j.SelectionStream.gpp(111712))
		{
			judgeLimit = j.SelectionStream.gpp(111716);
			ignoreLimit = j.SelectionStream.ShowForm(111720) != 0;
		}
		else
		{
			judgeLimit = j.SelectionStream.gpp(111724);
			ignoreLimit = j.SelectionStream.ShowForm(111728) != 0;
		}

		// Only notes still marked `apq` and with their judgement at the looked-up value are
		// considered. Notes whose `app` lies outside the looked-up open range are skipped rather
		// than ending the search.
		for (int i = eqi; i < eqh; i += j.SelectionStream.ShowForm(111824))
		{
			KeyNote note = err[i];
			if (!note.apq || (int)note.judgement != j.SelectionStream.ShowForm(111740))
				continue;

			bool judged = j.SelectionStream.ShowForm(111744) != 0;
			if (note.app >= j.SelectionStream.gpp(111748) || note.app <= j.SelectionStream.gpp(111752))
				continue;

			if (ezs == j.SelectionStream.ShowForm(111756) || CheckKeyNoteDirection(touch, note.lane))
			{
				// Mesh slot for this note, e.g. with `erx` 8 note 10 uses slot 2; `HideNoteMesh`
				// and the `ers` scale reset rely on it.
				eqk = i % erx;
				switch (note.keyNoteType)
				{
				case EKeyNoteType.idPosition:
					if (!ignoreLimit && note.app >= judgeLimit)
						break;

					// In the `ezs` mode matched here, a touch must land on the note's hole unless
					// `fef` is non-zero. Otherwise, notes with the `ewz` lane bit need at least a
					// looked-up number of touches, and with fewer the note sprite is only rescaled
					// to `epp`.
					if (ezs == j.SelectionStream.ShowForm(111760))
					{
						if (fef == 0 && !GetTouchPosition_NoteHole(touch, i))
							break;
					}
					else if ((note.lane & ewz) != 0 && GetTouchCount() < j.SelectionStream.ShowForm(111764))
					{
						ers[eqk].transform.localScale = epp;
						break;
					}

					// When `SetJudge` returns false the note stays on screen and only `exf` and
					// the hit effect are updated. On true the note's mesh is hidden.
					if (!SetJudge(i))
					{
						exf = now;
						judged = j.SelectionStream.ShowForm(111768) != 0;
						PlayHitEffect(j.SelectionStream.ShowForm(111772) != 0);
						break;
					}

					PlayHitEffect(j.SelectionStream.ShowForm(111776) != 0);
					note.apq = j.SelectionStream.ShowForm(111780) != 0;
					HideNoteMesh(eqk);
					exf = now;
					judged = j.SelectionStream.ShowForm(111784) != 0;
					break;

				case EKeyNoteType.nameEnabled:
					// A long note starts only if no touch holds it (`nextQuery` 0). `nextQuery`
					// stores the touch plus an offset so that `HitLongnoteEnd` can match the
					// releasing touch against the same sum. `eqj` counts held long notes and `ext`
					// remembers the first one held; both are undone when the hold ends.
					if (note.nextQuery == 0 && (ezs == 0 || GetTouchPosition_NoteHole(touch, i)))
					{
						note.nextQuery = touch + j.SelectionStream.ShowForm(111788);
						ets = j.SelectionStream.gpp(111792);
						fee = note.nextQuery;
						fed = i;
						SetLongNoteStart(eqk, note.lane);
						if (ezs == 0)
							erw[eqk].active = j.SelectionStream.ShowForm(111796) != 0;
						SetLongNoteCombo(j.SelectionStream.ShowForm(111800) != 0, i);
						SetJudge(i);
						eqj += j.SelectionStream.ShowForm(111804);
						if (ext == 0)
							ext = i;
					}
					judged = j.SelectionStream.ShowForm(111808) != 0;
					break;

				case EKeyNoteType.dataCount:
					break;
				}
			}
			else
			{
				// Touch not in this note's direction: the search ends when the note is still
				// beyond the window, or when it is a long note held by a different touch. In `ezs`
				// mode 0 it otherwise passes on with a miss effect.
				if (!ignoreLimit && note.app >= judgeLimit
					|| note.nextQuery > j.SelectionStream.ShowForm(111812) && note.nextQuery != touch + j.SelectionStream.ShowForm(111816))
					break;

				if (ezs == 0)
					PlayMissEffect(i);
			}

			// In `ezs` mode 0 only one note is examined per touch; other modes keep scanning until
			// a note is judged.
			if (ezs == 0 || !judged)
				break;
		}

		esa[touch] = Time.time;
	}

	/// <summary>
	/// Hides a note by moving all four of its parts (`ers`, `eru`, `erv`, `erw`) at the same slot
	/// to `epm` and setting their `active` from lookups; the slot is the note index modulo `erx`.
	/// </summary>
	private void HideNoteMesh(int iMeshIdx)
	{
		ers[iMeshIdx].transform.localPosition = epm;
		eru[iMeshIdx].transform.localPosition = epm;
		erv[iMeshIdx].transform.localPosition = epm;
		erw[iMeshIdx].transform.localPosition = epm;
		ers[iMeshIdx].active = j.SelectionStream.ShowForm(111828) != 0;
		eru[iMeshIdx].active = j.SelectionStream.ShowForm(111832) != 0;
		erv[iMeshIdx].active = j.SelectionStream.ShowForm(111836) != 0;
		erw[iMeshIdx].active = j.SelectionStream.ShowForm(111840) != 0;
	}

	private void HitLongnoteEnd(int touch)
	{
		HitLongnoteEnd(touch, j.SelectionStream.ShowForm(111844));
	}

	/// <summary>
	/// Starts at `idx` when it reaches the looked-up floor, otherwise at the window start `eqi`. A
	/// release matches only the long note whose `nextQuery` equals this touch plus the offset,
	/// unless `touch` is below the floor, which accepts any held long note.
	/// </summary>
	private void HitLongnoteEnd(int touch, int idx)
	{
		int start = idx >= j.SelectionStream.ShowForm(111848) ? idx : eqi;

		for (int i = start; i < eqh; i += j.SelectionStream.ShowForm(111936))
		{
			KeyNote note = err[i];
			if (!note.apq || (int)note.keyNoteType != j.SelectionStream.ShowForm(111852))
				continue;

			if (touch >= j.SelectionStream.ShowForm(111856) && note.nextQuery != touch + j.SelectionStream.ShowForm(111860))
				continue;

			// End time of the hold: start offset `app` plus the note length `_extra` scaled by
			// `eqc`. `GetLongComboCount` and `SetJudgeLong` use the same formula.
			float endTime = note.app + note._extra / j.SelectionStream.gpp(111864) * eqc;

			// Release inside the end window: judge the hold, play hit effects and undo the
			// bookkeeping done at hold start (`eqj`, `ext`).
			if (endTime < j.SelectionStream.gpp(111868) && endTime > j.SelectionStream.gpp(111872))
			{
				if (ezs == j.SelectionStream.ShowForm(111876) && touch != j.SelectionStream.ShowForm(111880))
					break;

				SetJudgeLong(i);
				if (note.nextContainer != 0 && eui >= note.nextContainer)
					PlayHitEffect(j.SelectionStream.ShowForm(111884) != 0);
				PlayHitEffect(j.SelectionStream.ShowForm(111888) != 0);
				StopParticleEffect(idAvailable);
				exj = j.SelectionStream.ShowForm(111892) != 0;
				eqj -= j.SelectionStream.ShowForm(111896);
				if (ext == i)
					ext = j.SelectionStream.ShowForm(111900);
				note.apq = j.SelectionStream.ShowForm(111904) != 0;
				HideNoteMesh(i % erx);
				if (ezs == j.SelectionStream.ShowForm(111908))
					LongNoteSlider_Hide(i);
				break;
			}

			// Outside the end window nothing is judged within the `exg` cooldown after the last
			// release. In the `ezs` mode matched here nothing is judged while the end is still
			// ahead. Otherwise the hold is judged through `SetJudgeLong` and gets a miss effect.
			if (Time.time < exg + j.SelectionStream.gpp(111912))
				break;

			if (ezs == j.SelectionStream.ShowForm(111916) && endTime < j.SelectionStream.gpp(111920))
				break;

			SetJudgeLong(i);
			PlayMissEffect(i);
			eqj -= j.SelectionStream.ShowForm(111924);
			if (ext == i)
				ext = j.SelectionStream.ShowForm(111928);
			HideNoteMesh(i % erx);
			if (ezs == j.SelectionStream.ShowForm(111932))
				LongNoteSlider_Hide(i);
			break;
		}

		// For a real touch index the touch stamp is reset and `exg` restarts the cooldown checked
		// above.
		if (touch >= j.SelectionStream.ShowForm(111940))
		{
			esa[touch] = j.SelectionStream.gpp(111944);
			exg = Time.time;
		}
	}

	/// <summary>
	/// With `bStart`, schedules the first tick time `aqe` and the tick total `reasonMap`. Later
	/// calls award at most one tick per call when its time has passed, then push `aqe` one interval
	/// on. A lagging hold therefore catches up over several calls.
	/// </summary>
	private void SetLongNoteCombo(bool bStart, int index)
	{
		float now = Time.time;
		KeyNote note = err[index];

		if (bStart)
		{
			note.aqe = now + j.SelectionStream.gpp(111948);
			note.reasonMap = GetLongComboCount(index);
		}
		else if (note.pathInstance < note.reasonMap && note.aqe < now)
		{
			CompleteUp();
			// `fem` is set by the `CompleteUp` call just above; the combo and the note's tick
			// count `pathInstance` grow only when it allows.
			if (fem)
			{
				eui += j.SelectionStream.ShowForm(111952);
				note.pathInstance += j.SelectionStream.ShowForm(111956);
			}
			if (eui >= euj)
				euj = eui;
			SetComboLevelUp(eui);

			note.aqe += j.SelectionStream.gpp(111960);
			// Resets the alpha `eqb` of `esj` and rescales `esl` from `nextOutput` for the tick's
			// visual pulse; `fdl` records which note produced it.
			eqb = j.SelectionStream.gpp(111964);
			esj.color = new Color(j.SelectionStream.gpp(111968), j.SelectionStream.gpp(111972), j.SelectionStream.gpp(111976), eqb);
			captionCollection.Set(nextOutput.x * j.SelectionStream.gpp(111980), nextOutput.y * j.SelectionStream.gpp(111984), nextOutput.z);
			esl.localScale = captionCollection;
			fdl = index;
		}
	}

	/// <summary>
	/// Tick count from the hold's time length: `length` divided by an interval plus a bias,
	/// truncated by the int cast and then offset. For example, 3.9 becomes 3 before the looked-up
	/// constant is added.
	/// </summary>
	private int GetLongComboCount(int index)
	{
		float length = err[index]._extra / j.SelectionStream.gpp(111988) * eqc;
		float count = length / j.SelectionStream.gpp(111992) + j.SelectionStream.gpp(111996);
		return (int)count + j.SelectionStream.ShowForm(112000);
	}

	/// <summary>
	/// Awards at once every tick the hold has not yet produced, then sets `pathInstance` to
	/// `reasonMap` so that `SetLongNoteCombo` adds no more.
	/// </summary>
	private void FinishLongCombo(int index)
	{
		KeyNote note = err[index];
		if (note.pathInstance < note.reasonMap)
		{
			int remaining = note.reasonMap - note.pathInstance;
			for (int i = j.SelectionStream.ShowForm(112004); i < remaining; i += j.SelectionStream.ShowForm(112012))
			{
				CompleteUp();
				eui += j.SelectionStream.ShowForm(112008);
				SetComboLevelUp(eui);
			}
			note.pathInstance += remaining;
		}
	}

	/// <summary>
	/// Animates the combo text `fac` from the moment `nextTimer` that `SetComboLevelUp` sets. In
	/// the first phase alpha ramps up linearly up to a cap and the scale pulses with a sine. In the
	/// second phase alpha falls linearly until the text is disabled and the timer is reset.
	/// </summary>
	private void UpdateComboFontEffect()
	{
		float elapsed = (Time.time - nextTimer) * j.SelectionStream.gpp(112016);
		float alpha;

		if (elapsed < j.SelectionStream.gpp(112020))
		{
			alpha = elapsed * j.SelectionStream.gpp(112024);
			if (alpha > j.SelectionStream.gpp(112028))
				alpha = j.SelectionStream.gpp(112032);

			float scale = Mathf.Sin(elapsed * j.SelectionStream.gpp(112036)) * j.SelectionStream.gpp(112040);
			fac.color = new Color(j.SelectionStream.gpp(112044), j.SelectionStream.gpp(112048), j.SelectionStream.gpp(112052), alpha);
			fac.transform.localScale = new Vector3(scale, scale, j.SelectionStream.gpp(112056));
		}
		else
		{
			alpha = j.SelectionStream.gpp(112060) - (elapsed - j.SelectionStream.gpp(112064)) * j.SelectionStream.gpp(112068);
			if (alpha <= j.SelectionStream.gpp(112072))
			{
				fac.enabled = j.SelectionStream.ShowForm(112076) != 0;
				nextTimer = j.SelectionStream.gpp(112080);
			}
			else if (alpha <= j.SelectionStream.gpp(112084))
			{
				fac.color = new Color(j.SelectionStream.gpp(112088), j.SelectionStream.gpp(112092), j.SelectionStream.gpp(112096), alpha);
			}
		}
	}

	/// <summary>
	/// In `ezs` mode 0 the current combo `eui` drives break and milestone reactions. A zero combo
	/// plays a break voice chosen by the previous combo `fel`, and specific combo values set the
	/// state `ewv`.
	/// </summary>
	private void SetComboLevelUp(int iCombo)
	{
		if (ezs == 0)
		{
			int combo = eui;
			if (combo == 0)
			{
				if (fel >= j.SelectionStream.ShowForm(112108))
				{
					esw.Play();
					GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(112112), j.SelectionStream.gpp(112116));
				}
				else
				{
					GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(112120), j.SelectionStream.ShowForm(112124), j.SelectionStream.gpp(112128));
				}

				if (ewv > j.SelectionStream.ShowForm(112132))
					ewv = j.SelectionStream.ShowForm(112136);
			}
			else if (combo == j.SelectionStream.ShowForm(112100))
			{
				if (ewv == 0)
				{
					fai = j.SelectionStream.gpp(112140);
					faj = fai;
					fal = j.SelectionStream.gpp(112144);
					ewv = j.SelectionStream.ShowForm(112148);
				}
				SetNoteScaleVector(j.SelectionStream.gpp(112152));
			}
			else if (combo == j.SelectionStream.ShowForm(112104))
			{
				ewv = j.SelectionStream.ShowForm(112156);
			}
		}

		if (iCombo == 0)
		{
			esk.enabled = j.SelectionStream.ShowForm(112160) != 0;
			esj.enabled = j.SelectionStream.ShowForm(112164) != 0;
		}

		// `fel` is overwritten only after the break branch above has read the previous combo.
		fel = iCombo;

		// Continues only for non-zero combos that are a multiple of the looked-up step or equal
		// the looked-up special value.
		if (iCombo == 0 || iCombo % j.SelectionStream.ShowForm(112168) != 0 && iCombo != j.SelectionStream.ShowForm(112172))
			return;

		float offsetY;
		if (ezs == 0)
			offsetY = j.SelectionStream.gpp(112176);
		else
			offsetY = j.SelectionStream.gpp(112180);

		fac.text = iCombo.ToString();
		fac.transform.localPosition = new Vector3(esb.localPosition.x - j.SelectionStream.gpp(112184), esb.localPosition.y + offsetY - j.SelectionStream.gpp(112188), j.SelectionStream.gpp(112192));
		fac.color = new Color(j.SelectionStream.gpp(112196), j.SelectionStream.gpp(112200), j.SelectionStream.gpp(112204), j.SelectionStream.gpp(112208));
		fac.transform.localScale = new Vector3(j.SelectionStream.gpp(112212), j.SelectionStream.gpp(112216), j.SelectionStream.gpp(112220));
		fac.enabled = j.SelectionStream.ShowForm(112224) != 0;
		// Restarting `nextTimer` makes `UpdateComboFontEffect` replay its fade-in and fade-out.
		nextTimer = Time.time;

		PlayParticleEffect(previousColor, new Vector2(esb.localPosition.x, esb.localPosition.y + offsetY));

		if (eto != null)
		{
			// `Random.Range` with int bounds excludes the upper one, so the index stays below
			// `eto.Length`.
			int soundIndex = UnityEngine.Random.Range(j.SelectionStream.ShowForm(112228), eto.Length);
			if (eto[soundIndex] != null)
				eto[soundIndex].Play();
		}
		else if (esv != null)
		{
			esv.Play();
		}

		GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(112232), j.SelectionStream.gpp(112236));

		// Fever is offered once (`fgt` 0) when the combo is high enough and
		// `GlobalData.PHM.lastWindow` has reached a positive `captionPosition`.
		if (fgt == 0 && iCombo >= j.SelectionStream.ShowForm(112240)
			&& GlobalData.captionPosition > j.SelectionStream.ShowForm(112244)
			&& GlobalData.PHM.lastWindow >= GlobalData.captionPosition
			&& fgr.material != null)
		{
			FeverReady();
		}
	}

	/// <summary>
	/// Keeps `keywordsLength` equal to `cos + (eui + k) * sin` for the combo `eui` after the next
	/// increment. On the next call it is compared exactly with `cos + eui * sin`. A mismatch above
	/// the looked-up combo floor sets `parentCancel` to `sin`; otherwise `parentCancel` becomes
	/// `cos` when it still holds the looked-up value. It also sets `fem`, which callers read before
	/// adding to the combo.
	/// </summary>
	private void CompleteUp()
	{
		float cos = Mathf.Cos(GlobalData.ahf);
		float sin = Mathf.Sin(GlobalData.ahf);
		float expected = cos + eui * sin;

		if (eui > j.SelectionStream.ShowForm(112248) && keywordsLength != expected)
			parentCancel = sin;
		else if (parentCancel == j.SelectionStream.gpp(112252))
			parentCancel = cos;

		keywordsLength = cos + (eui + j.SelectionStream.ShowForm(112256)) * sin;
		fem = j.SelectionStream.ShowForm(112260) != 0;
	}

	/// <summary>
	/// Applies the same check as `CompleteUp` to the score total `eue`, with `err.Count` as the
	/// angle. It must run before `eue` is increased, since `firstVariable` is compared against the
	/// current total and then set for `eue + sce`.
	/// </summary>
	private void UpdScramble(int sce)
	{
		float cos = Mathf.Cos(err.Count);
		float sin = Mathf.Sin(err.Count);
		float expected = cos + eue / j.SelectionStream.ShowForm(112264) * sin;

		if (eue > j.SelectionStream.ShowForm(112268) && firstVariable != expected)
			keywordsInstance = sin;
		else if (keywordsInstance == j.SelectionStream.gpp(112272))
			keywordsInstance = cos;

		firstVariable = cos + (eue + sce) / j.SelectionStream.ShowForm(112276) * sin;
	}

	/// <summary>
	/// Decodes the player's record byte for a note into judge bits, a long-end flag and an
	/// upper-bit combo level. It adds to the per-judge tally counters and returns the base score
	/// plus a combo bonus.
	/// </summary>
	private int GetRecordScoreMe(int index)
	{
		byte record = ewq[index];
		int judge = record & j.SelectionStream.ShowForm(112280);
		int longEnd = record & j.SelectionStream.ShowForm(112284);
		int comboLevel = record >> j.SelectionStream.ShowForm(112288);
		int score = j.SelectionStream.ShowForm(112292);

		if (longEnd != 0)
		{
			score += j.SelectionStream.ShowForm(112296);
			euo += j.SelectionStream.ShowForm(112300);
		}
		else
		{
			switch (judge)
			{
			case 1:
				score = j.SelectionStream.ShowForm(112304);
				euk += j.SelectionStream.ShowForm(112308);
				break;
			case 2:
				score = j.SelectionStream.ShowForm(112312);
				eul += j.SelectionStream.ShowForm(112316);
				break;
			case 3:
				score = j.SelectionStream.ShowForm(112320);
				eum += j.SelectionStream.ShowForm(112324);
				break;
			}
		}

		if (eui >= euj)
			euj = eui;

		// Integer bonus: multiplying before dividing keeps precision, and the division truncates.
		score += score * (comboLevel * j.SelectionStream.ShowForm(112328)) / j.SelectionStream.ShowForm(112332);
		return score;
	}

	/// <summary>
	/// The opponent's score for a note comes from the replay byte when `ewo` is set and one exists
	/// for this index. Otherwise it comes from a generated byte, whose combo level is taken from
	/// the running opponent combo `euq` instead of stored bits. A finished long note returns a
	/// fixed value without touching any counter.
	/// </summary>
	private int GetRecordScoreEnemy(int index, bool bLongNoteFisnish)
	{
		int score = j.SelectionStream.ShowForm(112336);

		if ((int)err[index].keyNoteType == j.SelectionStream.ShowForm(112340) && bLongNoteFisnish)
			return j.SelectionStream.ShowForm(112344);

		byte record;
		int judge, longEnd, comboLevel;

		if (ewo && index < ewp.replayData.Length)
		{
			record = ewp.replayData[index];
			judge = record & j.SelectionStream.ShowForm(112348);
			longEnd = record & j.SelectionStream.ShowForm(112352);
			comboLevel = record >> j.SelectionStream.ShowForm(112356);
		}
		else
		{
			record = GameSub.GetAutoBotNote(etu, GlobalData.ahk, GlobalData.listAccountInfo, err[index]);
			judge = record & j.SelectionStream.ShowForm(112360);
			longEnd = record & j.SelectionStream.ShowForm(112364);
			comboLevel = euq / j.SelectionStream.ShowForm(112368);
		}

		fen = judge;

		// Updates the opponent's tallies and combo `euq`; a plain miss may reset `euq`, depending
		// on `nextUserData`. `eup` keeps the highest `euq` seen.
		switch (judge)
		{
		case 0:
			if (longEnd == 0)
			{
				euv += j.SelectionStream.ShowForm(112372);
				if (nextUserData == j.SelectionStream.gpp(112376))
					euq = j.SelectionStream.ShowForm(112380);
			}
			break;
		case 1:
			score = j.SelectionStream.ShowForm(112384);
			eur += j.SelectionStream.ShowForm(112388);
			euq += j.SelectionStream.ShowForm(112392);
			break;
		case 2:
			score = j.SelectionStream.ShowForm(112396);
			eut += j.SelectionStream.ShowForm(112400);
			euq += j.SelectionStream.ShowForm(112404);
			break;
		case 3:
			score = j.SelectionStream.ShowForm(112408);
			euu += j.SelectionStream.ShowForm(112412);
			euq += j.SelectionStream.ShowForm(112416);
			break;
		}

		if (longEnd != 0)
		{
			score += j.SelectionStream.ShowForm(112420);
			eus += j.SelectionStream.ShowForm(112424);
			euq += j.SelectionStream.ShowForm(112428);
		}

		if (euq >= eup)
			eup = euq;

		score += score * (comboLevel * j.SelectionStream.ShowForm(112432)) / j.SelectionStream.ShowForm(112436);
		return score;
	}

	/// <summary>
	/// Packs the judgement, a combo bucket and a flag into `ewq[index]`, then scores by decoding it
	/// again, so packing and scoring cannot disagree.
	/// </summary>
	private int SetRecordScore(int index, EJudgement judge, bool bLongNoteFisnish)
	{
		int judgeBits = (int)judge & j.SelectionStream.ShowForm(112440);
		// Division binds tighter than the shift, so the combo is bucketed first and then moved
		// into the upper bits.
		int comboBits = eui / j.SelectionStream.ShowForm(112444) << j.SelectionStream.ShowForm(112448);
		byte flag;

		if ((int)judge == j.SelectionStream.ShowForm(112452))
			flag = (byte)j.SelectionStream.ShowForm(112456);
		else
			flag = (byte)j.SelectionStream.ShowForm(112460);

		// The end of a long note only ORs its flag into the byte written at the hold's start,
		// keeping that judgement and combo level.
		if ((int)err[index].keyNoteType == j.SelectionStream.ShowForm(112464) && bLongNoteFisnish)
			ewq[index] |= flag;
		else
			ewq[index] = (byte)(comboBits | judgeBits | flag);

		return GetRecordScoreMe(index);
	}

	private int GetFeverScore(int score)
	{
		return score;
	}

	/// <summary>
	/// Adds the player's and the opponent's note scores and updates the gauge `exr`. While
	/// `lastVariable` differs from the looked-up value, `GetFeverScore` returns the score
	/// unchanged, so e.g. 300 becomes 600. `fgi` keeps the first fever note and `fgj` the last.
	/// </summary>
	private void SetPlayScore(int index, bool bLongNoteFisnish)
	{
		int score = SetRecordScore(index, err[index].judgement, bLongNoteFisnish);

		if (lastVariable != j.SelectionStream.gpp(112468))
		{
			int feverBonus = GetFeverScore(score);
			fgg += feverBonus;
			score += feverBonus;
			if (fgi < j.SelectionStream.ShowForm(112472))
				fgi = index;
			fgj = index;
		}

		UpdScramble(score);

		int enemyScore = GetRecordScoreEnemy(index, bLongNoteFisnish);
		evd += enemyScore;

		// Opponent fever covers indices from `fgk` up to but not including `fgl`;
		// `FeverStartEnermy` fires on its first note.
		if (fgk > j.SelectionStream.ShowForm(112476) && index >= fgk && index < fgl)
		{
			int enemyBonus = GetFeverScore(enemyScore);
			fgm += enemyBonus;
			evd += enemyBonus;
			if (index == fgk)
				FeverStartEnermy();
		}

		eue += score;

		// `childUri` rises after a positive score and falls otherwise, bounded below, and divides
		// the score lead in the gauge formula.
		if (score > j.SelectionStream.ShowForm(112480))
			childUri += j.SelectionStream.gpp(112484);
		else
			childUri -= j.SelectionStream.gpp(112488);

		if (childUri < j.SelectionStream.gpp(112492))
			childUri = j.SelectionStream.gpp(112496);

		exr = ((float)eue - evd) / (logMap * childUri);
		exr += j.SelectionStream.gpp(112500);

		// The gauge is clamped to the range [`exm`, `exk`]. Reaching the lower bound without `fdq`
		// can change the game state when the `eyp`, `lastVariable` and `eww` conditions hold.
		if (exr < exm && !fdq)
		{
			exr = exm;
			if (eyp == j.SelectionStream.gpp(112504) && lastVariable == j.SelectionStream.gpp(112508) && !eww)
				ChangeState((GAMESTATE)j.SelectionStream.ShowForm(112512));
		}
		else if (exr > exk)
		{
			exr = exk;
		}
	}

	/// <summary>
	/// Classifies the note's offset `app` against four open ranges in order; the first match wins,
	/// and anything outside all of them is a miss. The return value tells `HitKeynote` whether the
	/// note is finished: false leaves it on screen.
	/// </summary>
	private bool SetJudge(int index)
	{
		int prevCombo = eui;
		KeyNote note = err[index];

		if (note.app < j.SelectionStream.gpp(112516) && note.app > j.SelectionStream.gpp(112520))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112524);
			CompleteUp();
		}
		else if (note.app < j.SelectionStream.gpp(112528) && note.app > j.SelectionStream.gpp(112532))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112536);
			CompleteUp();
		}
		else if (note.app < j.SelectionStream.gpp(112540) && note.app > j.SelectionStream.gpp(112544))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112548);
			CompleteUp();
		}
		else if (note.app < j.SelectionStream.gpp(112552) && note.app > j.SelectionStream.gpp(112556))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112560);
			CompleteUp();
		}
		else
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112564);
			PlayMissCombo();
		}

		if (fem)
		{
			eui += j.SelectionStream.ShowForm(112568);
			note.pathInstance += j.SelectionStream.ShowForm(112572);
		}

		if (eui >= euj)
			euj = eui;

		if (eui > prevCombo)
			SetComboLevelUp(eui);

		// In the `ezs` mode matched here, a non-miss on the same hole as the previous note may be
		// changed, always for one judgement value and for another only when a random draw gives 0.
		// Notes of type 0 then set `apx` and return early without `ShowJudge`.
		if (ezs == j.SelectionStream.ShowForm(112576) && note.judgement != 0)
		{
			if (index > j.SelectionStream.ShowForm(112580)
				&& note.holeIndex == err[index - j.SelectionStream.ShowForm(112584)].holeIndex)
			{
				if ((int)note.judgement == j.SelectionStream.ShowForm(112588))
				{
					note.judgement = (EJudgement)j.SelectionStream.ShowForm(112592);
				}
				else if ((int)note.judgement == j.SelectionStream.ShowForm(112596)
					&& UnityEngine.Random.Range(j.SelectionStream.ShowForm(112600), j.SelectionStream.ShowForm(112604)) == 0)
				{
					note.judgement = (EJudgement)j.SelectionStream.ShowForm(112608);
				}
			}

			if (note.keyNoteType == 0)
			{
				note.apx = j.SelectionStream.gpp(112612);
				return j.SelectionStream.ShowForm(112616) != 0;
			}
		}

		ShowJudge(index);
		return j.SelectionStream.ShowForm(112620) != 0;
	}

	private void ShowJudgeDelay(int index)
	{
		ShowJudge(index);
		err[index].apq = j.SelectionStream.ShowForm(112624) != 0;
		HideNoteMesh(index % erx);
	}

	/// <summary>
	/// Shows the judgement and, for lanes whose `ewx` bits match a looked-up value on a non-miss,
	/// adds couple time. In one `eyp` mode this only happens when `eyr` matches and `eys` has
	/// passed; the `ewz` lane bit picks the amount.
	/// </summary>
	private void ShowJudge(int index)
	{
		KeyNote note = err[index];
		eqk = index % erx;

		if (eyp == j.SelectionStream.gpp(112628))
		{
			if (eyr == j.SelectionStream.gpp(112632) && eys < Time.time
				&& (note.lane & ewx) == j.SelectionStream.ShowForm(112636) && note.judgement != 0)
			{
				if ((note.lane & ewz) != 0)
					StartCoupleTime(j.SelectionStream.ShowForm(112640));
				else
					StartCoupleTime(j.SelectionStream.ShowForm(112644));
			}
		}
		else if ((note.lane & ewx) == j.SelectionStream.ShowForm(112648) && note.judgement != 0)
		{
			if ((note.lane & ewz) != 0)
				SetCoupleTime_Heart(j.SelectionStream.ShowForm(112652));
			else
				SetCoupleTime_Heart(j.SelectionStream.ShowForm(112656));
		}

		// The judgement can be rewritten here for `ewz` lanes before the effect plays; the stored
		// judgement changes too.
		if ((int)note.judgement == j.SelectionStream.ShowForm(112660) && (note.lane & ewz) != 0)
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112664);

		PlayJudgeEffect(index, note.judgement, j.SelectionStream.ShowForm(112668) != 0);
	}

	/// <summary>
	/// Classifies the hold's end time with the same ordered ranges as `SetJudge`. The first two
	/// ranges pay out the remaining ticks through `FinishLongCombo`, and the rest break the combo.
	/// </summary>
	private void SetJudgeLong(int index)
	{
		KeyNote note = err[index];

		if (note.app + note._extra / j.SelectionStream.gpp(112672) * eqc < j.SelectionStream.gpp(112676)
			&& note.app + note._extra / j.SelectionStream.gpp(112680) * eqc > j.SelectionStream.gpp(112684))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112688);
			FinishLongCombo(index);
		}
		else if (note.app + note._extra / j.SelectionStream.gpp(112692) * eqc < j.SelectionStream.gpp(112696)
			&& note.app + note._extra / j.SelectionStream.gpp(112700) * eqc > j.SelectionStream.gpp(112704))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112708);
			FinishLongCombo(index);
		}
		else if (note.app + note._extra / j.SelectionStream.gpp(112712) * eqc < j.SelectionStream.gpp(112716)
			&& note.app + note._extra / j.SelectionStream.gpp(112720) * eqc > j.SelectionStream.gpp(112724))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112728);
			PlayMissCombo();
		}
		else if (note.app + note._extra / j.SelectionStream.gpp(112732) * eqc < j.SelectionStream.gpp(112736)
			&& note.app + note._extra / j.SelectionStream.gpp(112740) * eqc > j.SelectionStream.gpp(112744))
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112748);
			PlayMissCombo();
		}
		else
		{
			note.judgement = (EJudgement)j.SelectionStream.ShowForm(112752);
			PlayMissCombo();
		}

		if (eui >= euj)
			euj = eui;

		ShowJudgeLong(index);
	}

	private void ShowJudgeLong(int index)
	{
		eqk = index % erx;
		// `epq` is set to the lane position `ews * erp` at the note's current height and depth.
		epq.Set(ews * erp, err[index].currentPosition.y, err[index].currentPosition.z);

		if (ezs != 0)
			LongNoteSlider_Hide(index);

		PlayJudgeEffect(index, err[index].judgement, j.SelectionStream.ShowForm(112756) != 0);
	}

	/// <summary>
	/// Certain bubble and cymbal sounds return a fixed count. Otherwise it counts the other active
	/// notes in the window on the same hole, starting from a looked-up base.
	/// </summary>
	private int FindSameHoleCount(int index)
	{
		if (GameEffectFileUtil.isSoundBubblePopBig(err[index].soundIndex)
			|| GameEffectFileUtil.isSoundBubblePopSmall(err[index].soundIndex)
			|| GameEffectFileUtil.isSoundSymbal(err[index].soundIndex))
		{
			return j.SelectionStream.ShowForm(112760);
		}

		int count = j.SelectionStream.ShowForm(112764);
		for (int i = eqi; i < eqh; i += j.SelectionStream.ShowForm(112772))
		{
			if (err[i].apq && i != index && err[i].holeIndex == err[index].holeIndex)
				count += j.SelectionStream.ShowForm(112768);
		}
		return count;
	}
}
