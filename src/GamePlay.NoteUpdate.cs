/*
 * Advances the GamePlay note track each frame and turns note timing and pointer input into
 * judgements and effects. UpdateKeynote first calls UPdateKeyNoteSpeed, which eases exi and
 * timerCollection toward values picked from eui bands, and then stamps exh with Time.time so the
 * next call can measure the frame gap. It then walks the note window err from eqi to eqh, moving
 * each note's pooled sprites in slot i % erx and animating their scale. Each note is judged by
 * time (ewm), by ewp.replayData, or left waiting for hits; afterwards eqi slides past finished
 * notes. PlayMissEffect, PlayHitEffect and PlayMissCombo show outcomes, and CheckInput,
 * CheckKeyNoteDirection, GetTouchCount and GetTouchPosition_NoteHole read mouse and touch input
 * through the shared esa timestamps and the ezk side flag.
 */
using System;
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Its result is the target num, but its main work is on fields: exi moves toward num by num2
	/// per call, and timerCollection moves toward namesList by Time.deltaTime times a gpp rate.
	/// Each is clamped so it lands on its target instead of overshooting. For example, with exi at
	/// 2.0, num at 1.5 and num2 at 0.3, one call gives 1.7 and the next gives 1.4, which is clamped
	/// to 1.5.
	/// </summary>
	private float UPdateKeyNoteSpeed()
	{
		float num;
		float num2;
		// While exh equals this gpp value a fixed step is used; otherwise the step grows with the
		// seconds since exh, which UpdateKeynote writes right after calling this method.
		if (exh == j.SelectionStream.gpp(110816))
		{
			num2 = j.SelectionStream.gpp(110820);
		}
		else
		{
			num2 = (Time.time - exh) * j.SelectionStream.gpp(110824);
		}
		int temp;
		// With ezs at 0, num is picked from eui plus a bonus while fcy is set, testing the largest
		// threshold first so the first band reached wins. The GlobalData.ahk test selects the
		// fourth band whenever none of the first three matched.
		if (ezs == 0)
		{
			temp = eui;
			if (fcy)
			{
				temp += j.SelectionStream.ShowForm(110828);
			}
			if (temp >= j.SelectionStream.ShowForm(110832))
			{
				num = j.SelectionStream.gpp(110836);
			}
			else if (temp >= j.SelectionStream.ShowForm(110840))
			{
				num = j.SelectionStream.gpp(110844);
			}
			else if (temp >= j.SelectionStream.ShowForm(110848))
			{
				num = j.SelectionStream.gpp(110852);
			}
			else if (temp >= j.SelectionStream.ShowForm(110856) || GlobalData.ahk == j.SelectionStream.ShowForm(110860))
			{
				num = j.SelectionStream.gpp(110864);
			}
			else if (temp >= j.SelectionStream.ShowForm(110868))
			{
				num = j.SelectionStream.gpp(110872);
			}
			else
			{
				num = j.SelectionStream.gpp(110876);
			}
		}
		else
		{
			// With any other ezs, num is fixed and eui instead picks namesList, the target for
			// timerCollection, testing thresholds from the lowest up.
			num = j.SelectionStream.gpp(110880);
			temp = eui;
			if (fcy)
			{
				temp += j.SelectionStream.ShowForm(110884);
			}
			if (temp < j.SelectionStream.ShowForm(110888))
			{
				namesList = j.SelectionStream.gpp(110892);
			}
			else if (temp < j.SelectionStream.ShowForm(110896))
			{
				namesList = j.SelectionStream.gpp(110900);
			}
			else if (temp < j.SelectionStream.ShowForm(110904))
			{
				namesList = j.SelectionStream.gpp(110908);
			}
			else if (temp < j.SelectionStream.ShowForm(110912))
			{
				namesList = j.SelectionStream.gpp(110916);
			}
			else if (temp < j.SelectionStream.ShowForm(110920))
			{
				namesList = j.SelectionStream.gpp(110924);
			}
			else
			{
				namesList = j.SelectionStream.gpp(110928);
			}
		}
		// timerCollection eases on every call, even when ezs is 0 and namesList keeps whatever
		// value it last held.
		if (timerCollection < namesList)
		{
			timerCollection += Time.deltaTime * j.SelectionStream.gpp(110932);
			if (timerCollection > namesList)
			{
				timerCollection = namesList;
			}
		}
		else if (timerCollection > namesList)
		{
			timerCollection -= Time.deltaTime * j.SelectionStream.gpp(110936);
			if (timerCollection < namesList)
			{
				timerCollection = namesList;
			}
		}
		if (exi < num)
		{
			exi += num2;
			if (exi > num)
			{
				exi = num;
			}
		}
		else if (exi > num)
		{
			exi -= num2;
			if (exi < num)
			{
				exi = num;
			}
		}
		return num;
	}
	/// <summary>
	/// Runs once per update over the note window and ends with UpdateKeyNoteHole. A note's timing
	/// lives in app, which drops by Time.fixedDeltaTime per call whatever the real frame time is.
	/// Its sprites live in pooled arrays indexed by eqk = i % erx, so a slot is reused once eqi has
	/// moved past it.
	/// </summary>
	private void UpdateKeynote()
	{
		// num counts inactive notes met in the loop and num2 records the index of the first active
		// one; together they drive the hide pass after the loop.
		int num = j.SelectionStream.ShowForm(110940);
		int num2 = j.SelectionStream.ShowForm(110944);
		// num3 is the track origin in local x; erp converts track units to local units throughout
		// this method.
		float num3 = ewt * erp;
		float num4 = j.SelectionStream.gpp(110948);
		// Must run before exh is overwritten below, because it measures its step from the previous
		// exh.
		UPdateKeyNoteSpeed();
		float num6;
		// num6 is the x position past which notes begin their scale animations, chosen from eui
		// bands.
		if (eui < j.SelectionStream.ShowForm(110952))
		{
			num6 = j.SelectionStream.gpp(110956) * erp;
		}
		else if (eui < j.SelectionStream.ShowForm(110960))
		{
			num6 = j.SelectionStream.gpp(110964) * erp;
		}
		else if (eui < j.SelectionStream.ShowForm(110968))
		{
			num6 = j.SelectionStream.gpp(110972) * erp;
		}
		else
		{
			num6 = j.SelectionStream.gpp(110976) * erp;
		}
		exh = Time.time;
		for (int i = eqi; i < eqh; i += j.SelectionStream.ShowForm(111324))
		{
			// eqk is a field; PlayMissEffect recomputes it with the same formula.
			eqk = i % erx;
			KeyNote keyNote = err[i];
			// Inactive notes are only counted and take no part in movement or judging.
			if (!keyNote.apq)
			{
				num += j.SelectionStream.ShowForm(111320);
				continue;
			}
			if (num2 < j.SelectionStream.ShowForm(110980))
			{
				num2 = i;
			}
			// tempStartTime keeps app from before this step, so a threshold crossing is caught
			// exactly once: the old value is above the threshold and the new value is at or below
			// it.
			float tempStartTime = keyNote.app;
			keyNote.app -= Time.fixedDeltaTime;
			if (ezs == 0)
			{
				// A note reaches num3 when app hits 0, and a larger exi slows its approach; for
				// example, app 0.5, exi 2 and erp 100 place it at num3 + 25.
				keyNote.currentPosition.x = num3 + keyNote.app / exi * erp;
			}
			else
			{
				float num7 = timerCollection;
				// Notes with a hole index take the hole's own time from fey instead of
				// timerCollection. On arrival, aps stores app and the slot's ert sprite is
				// recolored; from then on SetPosition_KeyNoteHole places the note.
				if (keyNote.holeIndex >= j.SelectionStream.ShowForm(110984))
				{
					num7 = fey[keyNote.holeIndex];
					if (tempStartTime > num7)
					{
						if (keyNote.app <= num7)
						{
							keyNote.aps = keyNote.app;
							ert[eqk].color = new Color(j.SelectionStream.gpp(110988), j.SelectionStream.gpp(110992), j.SelectionStream.gpp(110996), j.SelectionStream.gpp(111000));
						}
					}
					if (keyNote.app <= num7)
					{
						SetPosition_KeyNoteHole(i, tempStartTime);
					}
				}
				else if (tempStartTime < j.SelectionStream.gpp(111004))
				{
					// A note without a hole whose previous time is below the gpp limit is
					// deactivated, and the return leaves UpdateKeynote at once, so later notes,
					// the hide pass and UpdateKeyNoteHole do not run on this call.
					keyNote.apq = j.SelectionStream.ShowForm(111008) != 0;
					return;
				}
				// num8 is the smaller of the gpp limit and num7; the hole highlight fires when app
				// crosses it.
				float num8 = j.SelectionStream.gpp(111012);
				if (num7 < num8)
				{
					num8 = num7;
				}
				if (tempStartTime > num8)
				{
					if (keyNote.app <= num8)
					{
						// Highlights only for the first note, for a change of hole from the
						// preceding note (index i minus a ShowForm step), or for an arrival gap in
						// aps above the gpp limit, so chained notes on one hole do not fire it
						// again.
						if (i == 0 || keyNote.holeIndex != err[i - j.SelectionStream.ShowForm(111016)].holeIndex || keyNote.aps - err[i - j.SelectionStream.ShowForm(111020)].aps > j.SelectionStream.gpp(111024))
						{
							// A lastColor at or above the threshold sets few for that index;
							// otherwise a particle plays at hole position feq plus offset epl. few
							// for the note's own hole is set in both cases.
							if (keyNote.lastColor >= j.SelectionStream.ShowForm(111028))
							{
								few[keyNote.lastColor] = j.SelectionStream.gpp(111032);
							}
							else
							{
								PlayParticleEffect(lineMap, new Vector2(feq[keyNote.holeIndex].x + epl.x, feq[keyNote.holeIndex].y + epl.y));
							}
							few[keyNote.holeIndex] = j.SelectionStream.gpp(111036);
						}
					}
				}
				// When fef matches, crossing the gpq time stores the note index in fej and calls
				// Edit_Pause; firstCaption is shown only for a matching note type while feg is 0.
				if (fef == j.SelectionStream.ShowForm(111040))
				{
					if (tempStartTime > j.SelectionStream.gpq(111044))
					{
						if (keyNote.app <= j.SelectionStream.gpq(111052))
						{
							fej = i;
							if ((int)keyNote.keyNoteType == j.SelectionStream.ShowForm(111060) && feg == 0)
							{
								firstCaption.SetActiveRecursively(j.SelectionStream.ShowForm(111064) != 0);
							}
							Edit_Pause(j.SelectionStream.ShowForm(111068) != 0);
						}
					}
				}
			}
			if (keyNote.currentPosition.x < num6)
			{
				// Unjudged notes shrink at a rate that depends on the ewz bit. Once either axis
				// would reach its gpp floor, the mesh is hidden and the note deactivated.
				if (keyNote.judgement == EJudgement.NotYet)
				{
					float num9 = j.SelectionStream.gpp(111072);
					float num10 = j.SelectionStream.gpp(111076);
					float num11;
					if ((keyNote.lane & ewz) != 0)
					{
						num11 = j.SelectionStream.gpp(111080);
					}
					else
					{
						num11 = j.SelectionStream.gpp(111084);
					}
					if (ers[eqk].transform.localScale.x > j.SelectionStream.gpp(111088))
					{
						num9 = ers[eqk].transform.localScale.x - Time.fixedDeltaTime * num11;
					}
					if (ers[eqk].transform.localScale.y > j.SelectionStream.gpp(111092))
					{
						num10 = ers[eqk].transform.localScale.y - Time.fixedDeltaTime * num11;
					}
					if (num9 > j.SelectionStream.gpp(111096) && num10 > j.SelectionStream.gpp(111100))
					{
						ers[eqk].transform.localScale = new Vector2(num9, num10);
					}
					else
					{
						HideNoteMesh(eqk);
						keyNote.apq = j.SelectionStream.ShowForm(111104) != 0;
					}
				}
				else if ((keyNote.lane & exb) != 0)
				{
					SetShowQuestionNote(i, eqk, keyNote.lane);
					// Masking lane to exa | ewz | ewx clears exb, so SetShowQuestionNote and its
					// particle run only once per note.
					keyNote.lane &= exa | ewz | ewx;
					PlayParticleEffect(parentColor, new Vector2(keyNote.currentPosition.x + epl.x, keyNote.currentPosition.y + epl.y));
				}
				else if ((keyNote.lane & ewz) != 0)
				{
					// Notes with the ewz bit grow toward epo, clamped per axis. The scale is
					// written only when it differs from the default pair.
					float num12 = j.SelectionStream.gpp(111108);
					float num13 = j.SelectionStream.gpp(111112);
					if (ers[eqk].transform.localScale.x < epo.x)
					{
						num12 = ers[eqk].transform.localScale.x + Time.fixedDeltaTime * j.SelectionStream.gpp(111116);
						if (num12 > epo.x)
						{
							num12 = epo.x;
						}
					}
					if (ers[eqk].transform.localScale.y < epo.y)
					{
						num13 = ers[eqk].transform.localScale.y + Time.fixedDeltaTime * j.SelectionStream.gpp(111120);
						if (num13 > epo.y)
						{
							num13 = epo.y;
						}
					}
					if (num12 != j.SelectionStream.gpp(111124) || num13 != j.SelectionStream.gpp(111128))
					{
						ers[eqk].transform.localScale = new Vector2(num12, num13);
					}
					// The optional overlay fbj[variableDisposed] follows the note, offset in z by
					// a gpp value. Its size is tied to the note's x scale and grows by
					// currentVariable once the note is full size.
					if (keyNote.variableDisposed >= j.SelectionStream.ShowForm(111132))
					{
						if (num4 < j.SelectionStream.gpp(111136))
						{
							num4 = GetNoteScaleBPM();
						}
						int num14 = keyNote.variableDisposed;
						if (!fbj[num14].active)
						{
							fbj[num14].active = j.SelectionStream.ShowForm(111140) != 0;
						}
						Vector3 v3Position6 = keyNote.currentPosition;
						fbj[num14].transform.localPosition = new Vector3(v3Position6.x, v3Position6.y, v3Position6.z - j.SelectionStream.gpp(111144));
						v3Position6 = ers[eqk].transform.localScale;
						float num15 = v3Position6.x * j.SelectionStream.gpp(111148);
						if (v3Position6.x >= epo.x)
						{
							num15 += j.SelectionStream.gpp(111152) * currentVariable;
						}
						fbj[num14].transform.localScale = new Vector3(num15, num15, j.SelectionStream.gpp(111156));
					}
				}
				else if (ext != 0)
				{
					// With ext set, Once notes pulse near their hit time: scale = epn + epn * (c -
					// |app|) for the gpp value c, applied only while |app| is under its own gpp
					// limit.
					if (keyNote.keyNoteType == EKeyNoteType.Once)
					{
						if (keyNote.app < j.SelectionStream.gpp(111160))
						{
							float num16 = Mathf.Abs(keyNote.app);
							if (num16 < j.SelectionStream.gpp(111164))
							{
								Vector3 v3Scale3 = epn + epn * (j.SelectionStream.gpp(111168) - num16);
								ers[eqk].transform.localScale = v3Scale3;
							}
						}
					}
				}
			}
			// Written after the scale animations; the long-note branch below may overwrite it with
			// a clamped x.
			ers[eqk].transform.localPosition = keyNote.currentPosition;
			// Three judging modes: ewm judges by time through SetJudge, ewn with ewo copies
			// judgements from ewp.replayData by note index, and otherwise notes wait for input and
			// are only checked for lateness here.
			if (ewm)
			{
				if (keyNote.app <= j.SelectionStream.gpp(111172))
				{
					SetJudge(i);
					// A non-zero nextContainer is compared with eui; reaching it plays an extra
					// PlayHitEffect before the standard one.
					if (keyNote.nextContainer != 0)
					{
						if (eui >= keyNote.nextContainer)
						{
							PlayHitEffect(j.SelectionStream.ShowForm(111176) != 0);
						}
					}
					PlayHitEffect(j.SelectionStream.ShowForm(111180) != 0);
					keyNote.apq = j.SelectionStream.ShowForm(111184) != 0;
					PlayParticleEffect(sessionMap, new Vector2(keyNote.currentPosition.x + epl.x, keyNote.currentPosition.y + epl.y));
				}
			}
			else if (ewn && ewo)
			{
				if (keyNote.app <= j.SelectionStream.gpp(111188))
				{
					// replayData must hold an entry for every note index that reaches this point.
					keyNote.judgement = (EJudgement)ewp.replayData[i];
					ShowJudge(i);
					if (keyNote.nextContainer != 0)
					{
						if (eui >= keyNote.nextContainer)
						{
							PlayHitEffect(j.SelectionStream.ShowForm(111192) != 0);
						}
					}
					PlayHitEffect(j.SelectionStream.ShowForm(111196) != 0);
					keyNote.apq = j.SelectionStream.ShowForm(111200) != 0;
					PlayParticleEffect(sessionMap, new Vector2(keyNote.currentPosition.x + epl.x, keyNote.currentPosition.y + epl.y));
				}
			}
			else
			{
				switch (keyNote.keyNoteType)
				{
				case EKeyNoteType.Once:
					// A judgement other than the ShowForm value triggers ShowJudgeDelay once app
					// drops below apx, and the break skips the miss check. A note still at the
					// matching value past the gpp limit goes to PlayMissEffect.
					if ((int)keyNote.judgement != j.SelectionStream.ShowForm(111204))
					{
						if (keyNote.app < keyNote.apx)
						{
							ShowJudgeDelay(i);
							break;
						}
					}
					if (keyNote.app <= j.SelectionStream.gpp(111208))
					{
						if ((int)keyNote.judgement == j.SelectionStream.ShowForm(111212))
						{
							PlayMissEffect(i);
						}
					}
					break;
				case EKeyNoteType.LongNote:
					// In this ezs mode long notes are only timed: nextQuery 0 past the limit is a
					// miss, otherwise SetLongNoteCombo runs. When the end time app + _extra / c *
					// eqc falls below the limit, HitLongnoteEnd is called.
					if (ezs == j.SelectionStream.ShowForm(111216))
					{
						if (keyNote.nextQuery == 0)
						{
							if (keyNote.app <= j.SelectionStream.gpp(111220))
							{
								PlayMissEffect(i);
							}
						}
						else
						{
							SetLongNoteCombo(j.SelectionStream.ShowForm(111224) != 0, i);
						}
						if (keyNote.app + keyNote._extra / j.SelectionStream.gpp(111228) * eqc < j.SelectionStream.gpp(111232))
						{
							HitLongnoteEnd(j.SelectionStream.ShowForm(111236), i);
						}
						break;
					}
					if (keyNote.app < j.SelectionStream.gpp(111240))
					{
						// The head is raised in depth, and its x becomes propStoreToken wrapped to
						// a period of eqc times a gpp value, mapped into erp units.
						ers[eqk].GetComponent<UISprite>().depth = j.SelectionStream.ShowForm(111244);
						ers[eqk].transform.localPosition = new Vector3(propStoreToken % (eqc * j.SelectionStream.gpp(111248)) * erp / (eqc * j.SelectionStream.gpp(111252)), keyNote.currentPosition.y, keyNote.currentPosition.z);
					}
					// With nextQuery 0 the note can miss past the limit, and only the erv body
					// follows the head.
					if (keyNote.nextQuery == 0)
					{
						if (keyNote.app <= j.SelectionStream.gpp(111256))
						{
							PlayMissEffect(i);
						}
						erv[eqk].transform.localPosition = keyNote.currentPosition;
					}
					else
					{
						if (keyNote.app < j.SelectionStream.gpp(111260))
						{
							// The eru sprite stretches from the head to a fixed x built from gpp
							// values, never below the gpp minimum, and is switched on.
							float num17 = j.SelectionStream.gpp(111264) * erp / (eqc * j.SelectionStream.gpp(111268)) - keyNote.currentPosition.x;
							if (num17 < j.SelectionStream.gpp(111272))
							{
								num17 = j.SelectionStream.gpp(111276);
							}
							epr.Set(num17 + j.SelectionStream.gpp(111280), epr.y, epr.z);
							eru[eqk].GetComponent<UISlicedSprite>().active = j.SelectionStream.ShowForm(111284) != 0;
							eru[eqk].transform.localScale = epr;
						}
						erw[eqk].GetComponent<UISprite>().depth = j.SelectionStream.ShowForm(111288);
						erw[eqk].transform.localScale = epn;
						// The tail erw sits at the end time mapped the same way as the head,
						// ((_extra / c * eqc + app) / exi - exd) * erp + num3, so it moves at the
						// same speed exi.
						epq.Set(((keyNote._extra / j.SelectionStream.gpp(111292) * eqc + keyNote.app) / exi - exd) * erp + num3, keyNote.currentPosition.y, keyNote.currentPosition.z);
						erw[eqk].transform.localPosition = epq;
						eru[eqk].transform.localPosition = keyNote.currentPosition;
						erv[eqk].transform.localPosition = keyNote.currentPosition;
						// Held heads stop at ews * erp instead of passing it, and the tail is
						// pinned there once it arrives. The idAvailable particle starts once,
						// guarded by exj, which PlayMissEffect clears when it stops the particle.
						if (keyNote.currentPosition.x < ews * erp)
						{
							keyNote.currentPosition.x = ews * erp;
							if (erw[eqk].transform.localPosition.x < ews * erp)
							{
								erw[eqk].transform.localPosition = keyNote.currentPosition;
							}
							if (!exj)
							{
								PlayParticleEffect(idAvailable, new Vector2(ews * erp + epl.x, keyNote.currentPosition.y + epl.y));
								exj = j.SelectionStream.ShowForm(111296) != 0;
							}
							SetLongNoteCombo(j.SelectionStream.ShowForm(111300) != 0, i);
						}
						// Once the end time passes, HitLongnoteEnd runs and the break skips the
						// body sizing below.
						if (keyNote.app + keyNote._extra / j.SelectionStream.gpp(111304) * eqc < j.SelectionStream.gpp(111308))
						{
							HitLongnoteEnd(j.SelectionStream.ShowForm(111312), i);
							break;
						}
					}
					// Body length is the hold duration in track units, (_extra / c * eqc / exi -
					// exe) * erp.
					epr.Set((keyNote._extra / j.SelectionStream.gpp(111316) * eqc / exi - exe) * erp, epr.y, epr.z);
					erv[eqk].transform.localScale = epr;
					ers[eqk].transform.localPosition = keyNote.currentPosition;
					if (keyNote.currentPosition.x < ews * erp)
					{
						keyNote.currentPosition.x = ews * erp;
						ers[eqk].transform.localPosition = keyNote.currentPosition;
					}
					break;
				case EKeyNoteType.LongNoteL:
					break;
				}
			}
		}
		// Hides the slots of finished notes and advances eqi so the next call starts at the first
		// active note. For example, with eqi at 10, notes 10 and 11 done and 12 active, slots for
		// 10 and 11 are hidden and eqi becomes 12.
		if (num > j.SelectionStream.ShowForm(111328) && eqi < num2)
		{
			for (int k = eqi; k < num2; k += j.SelectionStream.ShowForm(111332))
			{
				eqk = k % erx;
				HideNoteMesh(eqk);
			}
			eqi = num2;
		}
		// With fef non-zero, active notes are hit on time with no input. Notes of the matching
		// type get HitKeynote at the start when nextQuery is 0 and HitLongnoteEnd at their end
		// time; all others get HitKeynote.
		if (fef != 0)
		{
			for (int l = eqi; l < eqh; l += j.SelectionStream.ShowForm(111368))
			{
				if (!err[l].apq)
				{
					continue;
				}
				if ((int)err[l].keyNoteType == j.SelectionStream.ShowForm(111336))
				{
					if (err[l].app <= j.SelectionStream.gpp(111340))
					{
						if (err[l].nextQuery == 0)
						{
							HitKeynote(j.SelectionStream.ShowForm(111344));
						}
					}
					if (err[l].app + err[l]._extra / j.SelectionStream.gpp(111348) * eqc < j.SelectionStream.gpp(111352))
					{
						HitLongnoteEnd(j.SelectionStream.ShowForm(111356), l);
					}
				}
				else if (err[l].app <= j.SelectionStream.gpp(111360))
				{
					HitKeynote(j.SelectionStream.ShowForm(111364));
				}
			}
		}
		UpdateKeyNoteHole();
	}
	/// <summary>
	/// Refreshes hit feedback. ezk, written by CheckKeyNoteDirection from the pointer's screen
	/// side, decides which of num and num2 gets the non-default factor. With ezs 0, esb, esd and
	/// esc are rescaled and particles play at esd and esc; once eui passes the threshold, the esj
	/// label is shown with alpha eqb and esl is enlarged.
	/// </summary>
	private void PlayHitEffect(bool perfect)
	{
		float num = j.SelectionStream.gpp(111372);
		float num2 = j.SelectionStream.gpp(111376);
		if (!ezk)
		{
			num2 = j.SelectionStream.gpp(111380);
		}
		else
		{
			num = j.SelectionStream.gpp(111384);
		}
		if (ezs == 0)
		{
			nextUri.Set(epy.x, epy.y * eqa, epy.z);
			esb.localScale = nextUri;
			outputEnabled.Set(namesCache.x * num, namesCache.y * num, namesCache.z);
			esd.localScale = outputEnabled;
			childVersion.Set(epz.x * num2, epz.y * num2, epz.z);
			esc.localScale = childVersion;
			PlayParticleEffect(propStoreEnabled, new Vector2(esd.localPosition.x, esd.localPosition.y));
			PlayParticleEffect(valuesHeader, new Vector2(esc.localPosition.x, esc.localPosition.y));
		}
		if (eui > j.SelectionStream.ShowForm(111388))
		{
			eqb = j.SelectionStream.gpp(111392);
			esj.color = new Color(j.SelectionStream.gpp(111396), j.SelectionStream.gpp(111400), j.SelectionStream.gpp(111404), eqb);
			esj.enabled = j.SelectionStream.ShowForm(111408) != 0;
			esk.enabled = j.SelectionStream.ShowForm(111412) != 0;
			captionCollection.Set(nextOutput.x * j.SelectionStream.gpp(111416), nextOutput.y * j.SelectionStream.gpp(111420), nextOutput.z);
			esl.localScale = captionCollection;
		}
	}
	/// <summary>
	/// Miss bookkeeping: vibrates while the account flag auh is set, adds to eun and clears the esj
	/// text. When lastVariable equals the gpp value, eui is reset and passed to SetComboLevelUp.
	/// </summary>
	private void PlayMissCombo()
	{
		if (GlobalData.myAccountInfo.auh)
		{
			Handheld.Vibrate();
		}
		eun += j.SelectionStream.ShowForm(111424);
		esj.text = string.Empty;
		if (lastVariable == j.SelectionStream.gpp(111428))
		{
			eui = j.SelectionStream.ShowForm(111432);
			SetComboLevelUp(eui);
		}
	}
	/// <summary>
	/// Marks note i missed and tears down its visuals. Once notes show the judge; other notes
	/// record the result in ewq, stop a running hold particle and are hidden. Depending on eyp and
	/// related flags, the miss may also switch the character's animation or call
	/// SetCoupleTime_Heart.
	/// </summary>
	private void PlayMissEffect(int i)
	{
		// Slot for note i, passed to HideNoteMesh below.
		eqk = i % erx;
		PlayMissCombo();
		err[i].judgement = (EJudgement)j.SelectionStream.ShowForm(111436);
		if (err[i].keyNoteType == EKeyNoteType.Once)
		{
			ShowJudge(i);
			// Only with ezs non-zero is a Once note deactivated and hidden; with ezs 0 it stays
			// active and esr plays.
			if (ezs != 0)
			{
				err[i].apq = j.SelectionStream.ShowForm(111440) != 0;
				HideNoteMesh(eqk);
			}
			else
			{
				esr.Play();
			}
		}
		else
		{
			ewq[i] = (byte)j.SelectionStream.ShowForm(111444);
			// Stops the hold particle started in UpdateKeynote and clears exj so it can start
			// again for a later note.
			if (exj)
			{
				StopParticleEffect(idAvailable);
				exj = j.SelectionStream.ShowForm(111448) != 0;
			}
			if (ezs == 0)
			{
				PlayParticleEffect(currentAddress, new Vector2(eps.x, ewu));
			}
			else
			{
				LongNoteSlider_Hide(i);
				PlayJudgeEffect(i, (EJudgement)j.SelectionStream.ShowForm(111452), j.SelectionStream.ShowForm(111456) != 0);
			}
			err[i].apq = j.SelectionStream.ShowForm(111460) != 0;
			HideNoteMesh(eqk);
		}
		if (ezs == 0)
		{
			// With ezs 0, faj is divided by a gpp value and fal is reset.
			faj /= j.SelectionStream.gpp(111464);
			fal = j.SelectionStream.gpp(111468);
		}
		if (eyp == j.SelectionStream.gpp(111472) && eww)
		{
			if (activeVariable == j.SelectionStream.gpp(111476))
			{
				CharacterData characterData = epf.GetComponent<CharacterData>();
				if (characterData.GetContinueDanceTime() == j.SelectionStream.gpp(111480))
				{
					// The int overload of Random.Range excludes its upper bound, so this fires for
					// one of its (max - min) outcomes.
					if (UnityEngine.Random.Range(j.SelectionStream.ShowForm(111484), j.SelectionStream.ShowForm(111488)) == 0)
					{
						// Remaining dance time is read before SetAnimationState and written back
						// after it, so the switch carries the remaining time over.
						float fRemain = characterData.GetContinueDanceTimeRemain(j.SelectionStream.ShowForm(111492));
						characterData.SetAnimationState((EAniState)j.SelectionStream.ShowForm(111496));
						characterData.SetContinueDanceTime(fRemain);
						fhi = j.SelectionStream.ShowForm(111500);
					}
				}
			}
		}
		if (eyp != j.SelectionStream.gpp(111504))
		{
			// A returned value at or below the ShowForm limit ends couple time.
			if (SetCoupleTime_Heart(j.SelectionStream.ShowForm(111508)) <= j.SelectionStream.ShowForm(111512))
			{
				EndCoupleTime();
			}
		}
	}
	/// <summary>
	/// Resets the three pin transforms to epm unless eql, assigned a fixed ShowForm value here, is
	/// true and propStoreToken has reached the gpp value.
	/// </summary>
	private void UpdatePin()
	{
		eql = j.SelectionStream.ShowForm(111516) != 0;
		if (!(eql && propStoreToken >= j.SelectionStream.gpp(111520)))
		{
			reasonDisposed.transform.localPosition = epm;
			sessionHandle.transform.localPosition = epm;
			previousWrapper.transform.localPosition = epm;
		}
	}
	private void CheckInput()
	{
		// On the two platforms compared by number, plus OSXEditor, mouse buttons map to
		// HitKeynote, HitLongnoteEnd and esq.Play(). A fixed ShowForm value stands in for the
		// touch index.
		if ((int)Application.platform == j.SelectionStream.ShowForm(111524) || (int)Application.platform == j.SelectionStream.ShowForm(111528) || Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Input.GetMouseButtonDown(j.SelectionStream.ShowForm(111532)))
			{
				HitKeynote(j.SelectionStream.ShowForm(111536));
			}
			if (Input.GetMouseButtonUp(j.SelectionStream.ShowForm(111540)))
			{
				HitLongnoteEnd(j.SelectionStream.ShowForm(111544));
			}
			if (Input.GetMouseButtonDown(j.SelectionStream.ShowForm(111548)))
			{
				esq.Play();
			}
		}
		// Touches are polled up to erz at a time. Each index i is passed to HitKeynote on Began
		// and to HitLongnoteEnd on the two phases compared by number, the same numbering
		// GetTouchPosition_NoteHole uses for esa and Input.GetTouch.
		int i = j.SelectionStream.ShowForm(111552);
		while (i < ((Input.touchCount >= erz) ? erz : Input.touchCount))
		{
			eqp = Input.GetTouch(i).phase;
			if (eqp == TouchPhase.Began)
			{
				HitKeynote(i);
			}
			if ((int)eqp == j.SelectionStream.ShowForm(111556) || (int)eqp == j.SelectionStream.ShowForm(111560))
			{
				HitLongnoteEnd(i);
			}
			i += j.SelectionStream.ShowForm(111564);
		}
	}
	/// <summary>
	/// Checks the pointer side against the note's direction bits and stores the side in ezk for
	/// PlayHitEffect. num keeps only the ewx bits of KeyDirection. The pointer is the touch, the
	/// mouse, or fek while either of two keys is held.
	/// </summary>
	private bool CheckKeyNoteDirection(int touch, int KeyDirection)
	{
		int num = KeyDirection & ewx;
		Vector3 vector;
		if ((int)Application.platform == j.SelectionStream.ShowForm(111568) || (int)Application.platform == j.SelectionStream.ShowForm(111572) || Application.platform == RuntimePlatform.OSXEditor)
		{
			if (Input.GetKey((KeyCode)j.SelectionStream.ShowForm(111576)) || Input.GetKey((KeyCode)j.SelectionStream.ShowForm(111580)))
			{
				vector = fek;
			}
			else
			{
				vector = Input.mousePosition;
			}
		}
		else
		{
			vector = Input.GetTouch(touch).position;
		}
		if (feh != 0)
		{
			// This early return comes before ezk is written, so ezk keeps its previous side.
			if (GetLoopYou())
			{
				return j.SelectionStream.ShowForm(111584) != 0;
			}
		}
		if (vector.x < Screen.width * j.SelectionStream.gpp(111588))
		{
			ezk = j.SelectionStream.ShowForm(111592) != 0;
		}
		else
		{
			ezk = j.SelectionStream.ShowForm(111596) != 0;
		}
		// Only notes with exa set and ewz clear are checked against the side; every other note
		// returns the final ShowForm value.
		if ((KeyDirection & exa) != 0 && (KeyDirection & ewz) == 0)
		{
			if (!ezk)
			{
				if (num == j.SelectionStream.ShowForm(111600) || num == j.SelectionStream.ShowForm(111604))
				{
					return j.SelectionStream.ShowForm(111608) != 0;
				}
			}
			else if (num == 0 || num == j.SelectionStream.ShowForm(111612))
			{
				return j.SelectionStream.ShowForm(111616) != 0;
			}
		}
		return j.SelectionStream.ShowForm(111620) != 0;
	}
	/// <summary>
	/// Counts esa slots below erz whose timestamp differs from the gpp value and lies within
	/// addressHeader seconds of now. For example, addressHeader 0.2, Time.time 10.0 and esa {9.9,
	/// 9.5} give a count of one.
	/// </summary>
	private int GetTouchCount()
	{
		int num = j.SelectionStream.ShowForm(111624);
		for (int i = j.SelectionStream.ShowForm(111628); i < erz; i += j.SelectionStream.ShowForm(111640))
		{
			if (esa[i] != j.SelectionStream.gpp(111632))
			{
				if (Time.time - esa[i] < addressHeader)
				{
					num += j.SelectionStream.ShowForm(111636);
				}
			}
		}
		return num;
	}
	/// <summary>
	/// Decides whether input covers the hole or holes of note index; with fef set the answer is
	/// fixed. On desktop, a two-hole note (ewz bit and lastColor at or above the threshold) tests
	/// the pointer against the second hole only; otherwise the first hole is tested.
	/// </summary>
	private bool GetTouchPosition_NoteHole(int iTouch, int index)
	{
		if (fef != 0)
		{
			return j.SelectionStream.ShowForm(111644) != 0;
		}
		if ((int)Application.platform == j.SelectionStream.ShowForm(111648) || (int)Application.platform == j.SelectionStream.ShowForm(111652) || Application.platform == RuntimePlatform.OSXEditor)
		{
			if ((err[index].lane & ewz) != 0)
			{
				if (err[index].lastColor >= j.SelectionStream.ShowForm(111656))
				{
					return CheckInput_KeyNoteHole2(Input.mousePosition.x, Input.mousePosition.y, index);
				}
			}
			return CheckInput_KeyNoteHole(Input.mousePosition.x, Input.mousePosition.y, index);
		}
		Vector3 touchPosition;
		bool isInput1;
		bool isInput2;
		int num = Input.touchCount;
		// Caps the scan below at erz touches, the same cap GetTouchCount uses.
		if (num > erz)
		{
			num = erz;
		}
		Touch touch = Input.GetTouch(iTouch);
		touchPosition = touch.position;
		isInput1 = CheckInput_KeyNoteHole(touchPosition.x, touchPosition.y, index);
		// A two-hole note needs both holes covered: touch iTouch is tested against both, and each
		// recent touch then fills in whichever hole is still missing.
		if ((err[index].lane & ewz) != 0)
		{
			if (err[index].lastColor >= j.SelectionStream.ShowForm(111660))
			{
				isInput2 = CheckInput_KeyNoteHole2(touchPosition.x, touchPosition.y, index);
				if (!isInput1 && !isInput2)
				{
					return j.SelectionStream.ShowForm(111664) != 0;
				}
				// iIndex serves as both the esa slot and the Input.GetTouch index.
				for (int iIndex = j.SelectionStream.ShowForm(111668); iIndex < num; iIndex += j.SelectionStream.ShowForm(111680))
				{
					if (esa[iIndex] != j.SelectionStream.gpp(111672))
					{
						if (Time.time - esa[iIndex] < addressHeader)
						{
							touchPosition = Input.GetTouch(iIndex).position;
							if (isInput1)
							{
								isInput2 = CheckInput_KeyNoteHole2(touchPosition.x, touchPosition.y, index);
							}
							else
							{
								isInput1 = CheckInput_KeyNoteHole(touchPosition.x, touchPosition.y, index);
							}
							if (isInput1)
							{
								if (isInput2)
								{
									return j.SelectionStream.ShowForm(111676) != 0;
								}
							}
						}
					}
				}
				return j.SelectionStream.ShowForm(111684) != 0;
			}
		}
		return isInput1;
	}
}
