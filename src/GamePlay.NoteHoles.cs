/*
 * Runs the round targets ("holes") that notes fly into: it sets them up, moves each note toward
 * its hole every step, tests touches against a hole and plays the effects, sounds and counter
 * changes when a note is judged. Per-hole state lives in parallel arrays indexed by hole number:
 * feq holds positions, fes counters, fez sizes, fer fade-in and fet cooldown times. IniKeyNoteHole
 * must run before the other methods, because they all read these arrays. SetPosition_KeyNoteHole
 * writes each note's currentPosition and assigns spare meshes for paired notes. PlayJudgeEffect
 * later reads those positions, looks up the meshes with GetDummyNoteMeshIndex and hides them.
 * CheckInput_KeyNoteHole uses fez as the hit radius, so every size change made elsewhere also
 * changes the touch area.
 */
using UnityEngine;
using System;

public partial class GamePlay : MonoBehaviour {
	private void PlayJudgeEffect(int index, EJudgement eJudge, bool bLongNoteFisnish)    { Vector2 effPos, effPosMP;
		GameObject part = sessionMap;	bool winSkip = false;	int queryInstance = err[index].holeIndex;	int lastColor = err[index].lastColor;
		int comboRate = 1;    bool continueEnabled = false;
		
		// effPos is the note's current position shifted by epl; GetInputPos_KeyNoteArea subtracts
		// the same epl, so effects and input share one space.
		effPos = new Vector2(err[index].currentPosition.x + epl.x, err[index].currentPosition.y + epl.y);
		// With ezs == 0 the hole-side effect sits on the hole, raised by totalQuery; otherwise it
		// goes to the fixed point (eps.x, ewu).
		if(ezs == 0) {
			effPosMP = feq[queryInstance] + epl;
			effPosMP.y += totalQuery;
		} else {
			effPosMP = new Vector2(eps.x, ewu);
		}

		// An unfinished LongNoteL swaps in the versionCount effect and sets the hole counter to 1,
		// and continueEnabled makes it skip the whole counter block below. A finished one only
		// marks winSkip.
		if(err[index].keyNoteType == EKeyNoteType.LongNoteL) {
			if(!bLongNoteFisnish) {
				part = versionCount;
				if(queryInstance >= 0) { fes[queryInstance] = 1; }
				continueEnabled = true;
			} else {
				winSkip = true;
			}
		} else if((err[index].lane & ewz) != 0) {
			winSkip = true;
		}
		
		if(ezs == 0) {	
			if(err[index].holeIndex >= 0 && !continueEnabled) {
				if (eJudge != EJudgement.nextQuery) {
					// The hole counter becomes comboRate. When it is already 1 or more, the combo
					// label is placed at a fixed offset (-96, -48) from the hole and shows the
					// count. The counter is then incremented, so a counter of 3 shows "3" and
					// leaves 4.
					comboRate = fes[queryInstance];
					if(comboRate >= 1) {
						effPosMP.y += rootCall;
						Vector3 bubbleStartPos = feq[queryInstance];
						ffc.transform.localPosition = new Vector3(bubbleStartPos.x - 96f, bubbleStartPos.y - 48f, VECTOR3_AXIS_MAX);
						ffc.transform.localScale = new Vector3(38f, 74f, 1f);
						ffd.enabled = true;
						ffd.text = fes[queryInstance].ToString();
						handlerPosition = rootCall;
					} else if(err[index].keyNoteType == EKeyNoteType.LongNote) {
						// Integer division, so _extra 700 gives comboRate 2 and anything under 330
						// gives 0.
						comboRate = err[index]._extra / 330;
					}

					fes[queryInstance]++;
				} else {
					fes[queryInstance] = 0;
					fet[queryInstance] = Time.time + 0.8f;
					ffb[0] = 74;
					ffb[2] = 38;
					if(KeyNoteSide_Check2(queryInstance) < 0) {
						SetActiveCameraEffect(1);
					} else {
						SetActiveCameraEffect(2);
					}
					if(GameEffectFileUtil.isSoundSymbal(err[index].soundIndex)) {
						fep[queryInstance].spriteName = ffh;
					}
					
					AudioSource aud = err[index].audioSource;
					if(aud != null) {
						if(aud.isPlaying) { aud.Stop(); }
					}
				}

				if(eJudge != EJudgement.nextQuery) {
					float backColor = fez[queryInstance];
					if(fet[queryInstance] < Time.time) {
						// Doubles the size until it reaches firstMessage, then pins it at twice
						// firstMessage. For example, with firstMessage 1, a size of 0.6 becomes
						// 1.2, and the next hit sets it to 2.
						if(backColor < firstMessage) { backColor *= 2f; } else { backColor = firstMessage * 2f; }
						fez[queryInstance] = backColor;
					}

					int sameHoleCnt = FindSameHoleCount(index);
					bool holdOn = false;
					if(GameEffectFileUtil.isSoundBubblePopSmall(err[index].soundIndex) || GameEffectFileUtil.isSoundSymbal(err[index].soundIndex) || GameEffectFileUtil.isSoundBubblePopBig(err[index].soundIndex)) { holdOn = true; }

					// If the next note in the list has an aps more than 0.1 smaller, this note
					// counts as having no same-hole partner.
					int sameMotion = index + 1;
					if(sameMotion < err.Count) {
						if(err[index].aps - err[sameMotion].aps > 0.1f) {
							sameHoleCnt = 0;
						}
					}

					if(err[index].keyNoteType == EKeyNoteType.LongNote && sameHoleCnt == 0) {
						fes[queryInstance] = -1;
						fep[queryInstance].enabled = true;
					}

					if(backColor > firstMessage - 0.5f || holdOn) {
						fep[queryInstance].spriteName = ffi;
						eJudge = EJudgement.nextQuery;
						winSkip = true;

						// On these conditions the hole resets to its start state: counter 0, its
						// sprite, and the messageEnabled size for holdOn sounds.
						if(sameHoleCnt == 0 || err[index].keyNoteType == EKeyNoteType.LongNoteL || lastColor >= 1 || GameEffectFileUtil.isSoundSymbal(err[index].soundIndex)) {
							fes[queryInstance] = 0;
							if(holdOn) { fez[queryInstance] = messageEnabled; }
							fep[queryInstance].spriteName = ffh;
							fep[queryInstance].enabled = true;
							winSkip = true;
						}
					}

					bool bPlayDestroySoundEffect = false;
					// Runs only for a real nextQuery that was not forced above.
					if(eJudge == EJudgement.nextQuery && winSkip == false) {
						Transform comboPart = urlCollection.transform.GetChild(0);
						ParticleSystem comboBubbleScript1 = comboPart.GetComponent<ParticleSystem>();
						if(comboRate >= 1) {
							// Effect size grows with combo and is capped at 1.25. For example,
							// comboRate 30 gives 30/300 + 0.96 = 1.06, and comboRate 87 or more
							// reaches the cap.
							float comboEffect = comboRate / 300f + 0.96f;
							if(comboEffect > 1.25f) { comboEffect = 1.25f; }
							ffv.SetBubbleLight(feq[queryInstance], comboEffect + 0.5f);
							comboBubbleScript1.startSize = comboEffect;
							handlerPosition = rootCall;
						} else {
							ffv.SetBubbleLight(feq[queryInstance], 0.6f);
							comboBubbleScript1.startSize = 0.96f;
						}

						if(err[index].keyNoteType == EKeyNoteType.LongNote) {
							if(GlobalData.myAccountInfo.aug) {
								if(etm != null) {
									etm.Play();
									etm.volume = 0.7f * ety;
								}
							}
							
							SetActiveCameraEffect(0);
						}

						if(GameEffectFileUtil.isSoundSymbal(err[index].soundIndex)) {
							SetActiveCameraEffect(3);
						}
						bPlayDestroySoundEffect = true;
					}

					// A single LongNote with no partner hole plays its hit sound here only while
					// app is above 0.6.
					if(err[index].app > 0.6f) {
					    if(err[index].keyNoteType == EKeyNoteType.LongNote && lastColor < 1) {
					        PlaySound_NormalHit(index, comboRate, sameHoleCnt, bPlayDestroySoundEffect);
					    }
					}
				}


				few[queryInstance] = 1.1f;
			}
		}

		switch(eJudge) {
		case EJudgement.nextQuery:			
			if(winSkip) {
				PlayParticleEffect(keywordsInitialized, effPosMP);
				PlayParticleEffect(part, effPos);
			} else {
				if(ezs == 0 && bLongNoteFisnish)
				{
					PlayParticleEffect_Front(urlCollection, effPosMP);
				}
				else
					PlayParticleEffect(urlCollection, effPosMP);
				PlayParticleEffect(lockID, effPos);
			}
			break;
		case EJudgement.childLock:
			PlayParticleEffect(windowHeader, effPosMP);
			PlayParticleEffect(part, effPos);
			break;
		case EJudgement.dataCount:
			PlayParticleEffect(parentPropStore, effPosMP);
			PlayParticleEffect(part, effPos);
			break;
		case EJudgement.nameEnabled:
			PlayParticleEffect(nextLine, effPosMP);
			PlayParticleEffect(part, effPos);
			break;
		case EJudgement.idPosition:
			PlayParticleEffect(currentAddress, effPosMP);
			if(err[index].keyNoteType == EKeyNoteType.Once) { ets = 0.15f; }
			break;
		}

		// For paired notes, handling runs only if GetDummyNoteMesh gave this note a spare mesh; if
		// it did not, GetDummyNoteMeshIndex returns -1 and the block is skipped.
		if(ezs == 0 && lastColor >= 0) {
			int indexNote = GetDummyNoteMeshIndex(index);
			if(indexNote >= 0) {
				if(eJudge != EJudgement.nextQuery) {
					float backColor = fez[lastColor];
					// A non-nextQuery judgement shrinks the partner hole by 0.933 each time.
					backColor *= 0.933f;
					fez[lastColor] = backColor;

					if('+' == (char) eJudge) {
						ffv.SetBubbleLight(feq[lastColor], 0.666f);
					}

					if(err[index].app > 0.6f) {
						if(eJudge == EJudgement.childLock) {
                            PlaySound_NoteHit(index, 2f, false);
						} else {
						    PlaySound_NoteHit(index, 1f, false);
						}
					}
				} else {
					PlaySound_NoteHit(index, 1f, false);
				}
				
				// Effects now move to the spare mesh's position on the partner hole.
				Vector3 inTran = ers[indexNote].transform.localPosition;
				effPos = new Vector2(inTran.x + epl.x, ers[indexNote].transform.localPosition.y + epl.y);
				effPosMP = new Vector2(effPos.x, effPos.y);
				effPosMP.y += totalQuery;

				switch(eJudge) {
				case EJudgement.nextQuery:
					PlayParticleEffect(previousData, effPos);
					PlayParticleEffect(dataInstance, effPosMP);
					SetActiveCameraEffect(4);
					break;
				case EJudgement.dataCount:
					PlayParticleEffect(idHandle, effPos);
					PlayParticleEffect(childTimer, effPosMP);
					break;
				case EJudgement.childLock:
					PlayParticleEffect(idHandle, effPos);
					PlayParticleEffect(childTimer, effPosMP);
					break;
				case EJudgement.nameEnabled:
					PlayParticleEffect(idHandle, effPos);
					PlayParticleEffect(messageMap, effPosMP);
					break;
				case EJudgement.idPosition:
					PlayParticleEffect(idHandle, effPos);
					PlayParticleEffect(rootLock, effPosMP);
					break;
				}

				feo[queryInstance].GetComponent<UISprite>().enabled = true;
				feo[lastColor].GetComponent<UISprite>().enabled = true;
				fer[queryInstance] = 1f;
				fer[lastColor] = 1f;

				feu.enabled = true;
				few[lastColor] = 1f;

				// Both holes take four times this hole's size, capped at rootData. For example, a
				// size of 0.3 gives 1.2 unless rootData is smaller.
				float backColor2 = fez[queryInstance] * 4f;
				if(backColor2 > rootData) { backColor2 = rootData; }
				fez[queryInstance] = backColor2;
				fez[lastColor] = backColor2;

				HideNoteMesh(indexNote);
			}
		}

		err[index].judgement = eJudge;
		SetPlayScore(index, bLongNoteFisnish);

		// A note carrying a marker index shows that marker. Each non-nextQuery judgement raises
		// fbm by one and shows a plural message built from fbr and fbm.
		if(err[index].variableDisposed >= 0) {
		    fbj[err[index].variableDisposed].active = true;

			if(eJudge != EJudgement.nextQuery) {
				fbm += 1;
				SetCenterMessage(GlobalData.ResultTextLoad.GetTextPlural(TextDescInfo.StageResult_CoinDesc, fbr, fbm), Color.white, 1.6f);
				ete.Play();
			}
		}
	}

	/// <summary>
	/// Resets every hole: sprites hidden, counters -1, cooldowns and fades 0, size messageEnabled.
	/// It also finds the shared combo, centre and result objects by scene name and clears the
	/// spare-mesh slots.
	/// </summary>
	private void IniKeyNoteHole() {
		// Every hole is set up (the other hole loops touch each one), its objects found by the
		// index in the name.
		for(int i = 0; i < fff; i += 1) {
			feo[i] = GameObject.Find("BubblePair_Light_L0" + i);
			feq[i] = feo[i].transform.localPosition;
			fep[i] = feo[i].GetComponent<UISprite>();
			fep[i].enabled = false;
			fep[i].spriteName = ffh;
			fer[i] = 0f;
			fes[i] = -1;
			fev[i] = GameObject.Find("BubblePair_Front_L0" + i).GetComponent<UISprite>();
			fev[i].enabled = false;
			fev[i].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			fet[i] = 0f;
			few[i] = 0f;
			fex[i] = 0f;
			fey[i] = 0f;
			fez[i] = messageEnabled;
		}

		ffv.Init_BubbleLight();
		ffb[0] = 74f;
		ffb[1] = 125f;
		ffb[2] = 38f;

		GameObject goBubbleIncrease = GameObject.Find("Background_EFF");
		GameObject goBubbleCenter = GameObject.Find("Bubble_Center"); 
		feu = goBubbleCenter.GetComponent<UISprite>();
		feu.enabled = false;
		GameObject goCam2 = GameObject.Find("Mapui_Placer3");
		ffa = goCam2.GetComponent<Camera>();
		ffc = GameObject.Find("BubbleCombo_Object");
		ffd = GameObject.Find("BubbleCombo_Text").GetComponent<UILabel>();
		ffd.enabled = false;
		handlerPosition = 0.05f;
		// With ezs nonzero, three scene objects are hidden by scaling them to zero rather than by
		// deactivating them.
		if(ezs == 0) {
			goBubbleIncrease.active = true;
		} else {
			GameObject go = GameObject.Find("HoldNoteBubble_Top");
			go.transform.localScale = Vector3.zero;
			go = GameObject.Find("ResultScore_EFF");
			go.transform.localScale = Vector3.zero;
			go = GameObject.Find("ResultBubble_Timing");
			go.transform.localScale = Vector3.zero;
		}

		// A slot value of -1 means no note owns that spare mesh, so GetDummyNoteMeshIndex finds
		// nothing until one is assigned.
		for(int i = 0; i < ffj; i++) { ffk[i] = -1; }
		userDataInitialized = GameObject.Find("StageResult_ReportSet");
		userDataInitialized.active = false;
		nextSession = GameObject.Find("Button_Next");
		nextSession.active = false;
		cancel = GameObject.Find("Button_Cancel");
		cancel.active = false;
		lastKeywords = GameObject.Find("Button_Fevercutin");
		lastKeywords.active = false;
		LongNoteSlider_Init();
	}

	/// <summary>
	/// Returns the spare mesh already owned by this note if a slot holds its index. Otherwise it
	/// takes slot ffl &amp; 3, which cycles through four slots, overwrites that slot's owner and
	/// activates the mesh. Slot i maps to ers[ery - 1 - i]. For example, ery 20 and ffl 5 give slot
	/// 1 and ers[18].
	/// </summary>
	private GameObject GetDummyNoteMesh(int index) {
		int end = ery - 1;
		for(int i = 0; i < ffj; i++) { if(ffk[i] == index) { return ers[end - i]; } }

		int loc1 = ffl & 3;
		GameObject obj = ers[end - loc1];
		ffk[loc1] = index;

		obj.active = true;
		ffl++;
		return obj;
	}

	/// <summary>
	/// Does the same slot lookup without assigning anything, and returns -1 when the note owns no
	/// spare mesh.
	/// </summary>
	private int GetDummyNoteMeshIndex(int index) {
		int end = ery - 1;
		for(int i = 0; i < ffj; i++) { if(ffk[i] == index) { return end - i; } }
		return -1;
	}

	/// <summary>
	/// Called each step for one note. While app &gt; 0, progress1 = app / aps falls from 1 to 0 and
	/// moves the note from apv to the hole. At 0 or below, the note rests on the hole and only its
	/// hit sound, rotation and partner mesh are handled.
	/// </summary>
	private void SetPosition_KeyNoteHole(int index, float lastLifeTime) {
		float progress1;
		Vector3 effPos;
		Vector3 scale;

		// Mesh and sprite slots are reused cyclically. For example, erx 8 and note 10 use slot 2.
		int queryInstance = index % erx;
		int queryInstance2 = err[index].holeIndex;
		int lastColor = err[index].lastColor;	//다음 홀 번호. -1이면 반대편에 롱노트 디비 없음.

		if(err[index].app > 0f) {
			progress1 = err[index].app / err[index].aps;
		
			Vector3 holeCenterPos = feq[queryInstance2];
			// The pair (xFrom, yTo) is the vector (sizeX, sizeY) rotated by progress1 radians.
			// Holes lower than y -34 use a narrow, twice-as-tall vector, and LongNoteL makes it
			// 10% shorter.
			float angleY = Mathf.Sin(progress1 * 1f);
			float angleX = Mathf.Cos(progress1 * 1f);
			float sizeX = 1f;
			float sizeY;
			
			if(holeCenterPos.y < -34f) {
				sizeX = 0.29f;
				sizeY = 814f;
			} else {
				sizeY = 408f;
			}
			
			if(err[index].keyNoteType == EKeyNoteType.LongNoteL)
			{//long note
				sizeY *= 0.9f;
			}
			
			float xFrom = sizeX * angleX - sizeY * angleY;
			float yTo = sizeX * angleY + sizeY * angleX;
			
			if(err[index].noteStartPos.z != 0f) {
				// With a nonzero z the scale shrinks toward the uniform size apw.x * z instead of
				// toward zero as progress1 rises.
				float zoom = err[index].apw.x * err[index].noteStartPos.z;
				Vector3 endPos = new Vector3(zoom, zoom, 0f);
				scale = endPos + (err[index].apw - endPos) * (1f - progress1);
			} else {
				scale = err[index].apw * (1f - progress1);
			}

			// The position is hole - p * (hole - apv + (1 - p) * curve). At p 1 that gives apv,
			// and at p 0 it gives the hole. The curve term is weighted by p(1-p), so it vanishes
			// at both ends and peaks at p 0.5.
			effPos = holeCenterPos - err[index].apv;
			effPos += new Vector3(xFrom, yTo, 0f) * (1f - progress1);
			effPos *= progress1;
			effPos = holeCenterPos - effPos;

			ers[queryInstance].transform.localScale = scale;
			err[index].currentPosition = effPos;
			// Alpha is full from p 0.5 down and fades above it; p 0.75 gives 0.5. Depth runs from
			// 10 at the start to 90 at the hole.
			float maxColor = (1f - progress1) * 2f;
			if(maxColor > 1f) { maxColor = 1f; }
			ert[queryInstance].color = new Color(1f, 1f, 1f, maxColor);

			ert[queryInstance].depth = (int) ((1f - progress1) * 80f) + 10;

			// On the first step for a hidden hole, its sprite is turned on fully transparent.
			if(!fep[queryInstance2].enabled) {
				fep[queryInstance2].enabled = true;
				fer[queryInstance2] = 0f;
				fep[queryInstance2].color = new Color(1f, 1f, 1f, 0f);
				ers[queryInstance].transform.localRotation = Quaternion.Euler(Vector3.zero);
			} else {
				float gapInstance = fer[queryInstance2];
				// Fade-in adds fixedDeltaTime * 7.2 per step and stops at 1. For example, at 0.02
				// s per step this is 0.144, so about seven steps.
				if(gapInstance < 1f) {
					gapInstance += Time.fixedDeltaTime * 7.2f;
					if(gapInstance > 1f) { gapInstance = 1f; }
					fer[queryInstance2] = gapInstance;
					fep[queryInstance2].color = new Color(1f, 1f, 1f, gapInstance);
				}
				
				if(err[index].lastColor >= 0) {
					float backColor = fez[queryInstance2];
					// A paired note grows its hole by fixedDeltaTime * 3.6 per step while the size
					// is below nextData.
					if(nextData > backColor) {
						float backColorAdd = Time.fixedDeltaTime * 3.6f;
						fez[queryInstance2] = backColor + backColorAdd;
					}
				} else {
					bool bubbleSymbal = GameEffectFileUtil.isSoundSymbal(err[index].soundIndex);
					bool bubbleSmallBigger = false;
					
					if(fbi) {
                        if(err[index].keyNoteType != EKeyNoteType.LongNoteL) {
                            bubbleSmallBigger = GameEffectFileUtil.isSoundBubblePopBig(err[index].soundIndex);
                        }
					}
					
					if(bubbleSymbal || bubbleSmallBigger) {
						float backColor2 = fez[queryInstance2];
						// Single cymbal or pop-big sounds keep the hole at least messageEnabled
						// plus a bonus. The bonus is 1 - p/3, times 0.125 for cymbal or 0.02
						// otherwise; for example, p 0.6 gives 0.8 * 0.125 = 0.1.
						float backColorAdd2 = 1f - progress1 * 0.333f;
						if(backColorAdd2 > 1f) { 
							backColorAdd2 = 1f;
							if(fep[queryInstance2].spriteName != ffg) fep[queryInstance2].spriteName = ffg;
						}
						
						if(bubbleSymbal) {
							backColorAdd2 *= 0.125f;
						} else {
							backColorAdd2 *= 0.02f;
						}
						
						if(backColor2 < messageEnabled + backColorAdd2) {
							fez[queryInstance2] = messageEnabled + backColorAdd2; 
						}
					}

					if(err[index].variableDisposed >= 0) {
						GameObject oneMarker = fbj[err[index].variableDisposed];
						if(!fbj[err[index].variableDisposed].active) {
							oneMarker.active = true;
						}
						
						// Marker scale is websiteJumpPoint + trackedFrameScale * currentVariable.
						// The hole sprite is then set to half alpha, over the fade value written
						// above.
						float subX = websiteJumpPoint + trackedFrameScale * currentVariable;
						oneMarker.transform.localScale = new Vector3(subX, subX, 1f);
						
						fep[queryInstance2].color = new Color(1f, 1f, 1f, 0.5f);
					}
				}
			}

			//hitsound timing
			if(GlobalData.ahl != 0.6f) {
				if(!err[index].bChecked) {
					if(err[index].app <= GlobalData.ahl) {
						if(err[index].lastColor >= 0) {
						    PlaySound_NoteHit(index, 1f, false);
						} else if(err[index].keyNoteType == EKeyNoteType.LongNote) {
							if(err[index].nextQuery == 0) {	//순수hit
								ett = 1.03f;
								ets = 1.01f;
							} else {	//DummyHit
								ett = 0.606f;
								ets = 0.99f;
							}
							PlaySound_NoteHit(index, ett, false);
						} else {
							PlaySound_NormalHit(index, fes[queryInstance2], FindSameHoleCount(index), false);
						}
						err[index].bChecked = true;
					}
				}
			}


			// The partner note reuses this note's curve, scale, sprite, alpha and depth, aimed at
			// hole lastColor through its spare mesh.
			if(lastColor >= 0) {
				GameObject ers2 = GetDummyNoteMesh(index);
				UISprite ers3 = ers2.GetComponent<UISprite>();

				effPos = feq[lastColor] - err[index].apv;
				effPos += new Vector3(xFrom, yTo, 0f) * (1f - progress1);
				effPos *= progress1;
				effPos = feq[lastColor] - effPos;
				ers2.transform.localScale = scale;
				ers2.transform.localPosition = effPos;
				ers3.spriteName = ert[queryInstance].spriteName;
				ers3.color = new Color(1f, 1f, 1f, maxColor);

				ers3.depth = (int) ((1f - progress1) * 80f) + 10;

				if(!fep[lastColor].enabled) {
					fep[lastColor].enabled = true;
					fer[lastColor] = 0f;
					fep[lastColor].color = new Color(1f, 1f, 1f, 0f);
					ers[queryInstance].transform.localRotation = Quaternion.Euler(Vector3.zero);
				} else {
					float gapInstance = fer[lastColor];
					if(gapInstance < 1f) {
						gapInstance += Time.fixedDeltaTime * 7.2f;
						if(gapInstance > 1f) { gapInstance = 1f; }
						fer[lastColor] = gapInstance;
						fep[lastColor].color = new Color(1f, 1f, 1f, gapInstance);
					}

					float backColor2 = fez[lastColor];
					// The partner hole grows the same way, but only up to messageEnabled.
					if(messageEnabled > backColor2) {
						float backColorAdd2 = Time.fixedDeltaTime * 3.6f;
						fez[lastColor] = backColor2 + backColorAdd2;
					}
				}
			}
		} else {
			err[index].currentPosition = feq[queryInstance2];
			if(lastLifeTime > 0f) {
				if(err[index].app <= 0f) {
					ers[queryInstance].transform.localScale = err[index].apw * 0.8f;
					// While the hole's cooldown has passed, its object grows by 10% each step, and
					// this compounds: five steps give about 1.61 times.
					if(fet[queryInstance2] < Time.time) {
						scale = feo[queryInstance2].transform.localScale;
						scale *= 1.1f;
						feo[queryInstance2].transform.localScale = scale;
					}

					few[queryInstance2] = 0.01f;
					fex[queryInstance2] = 0.01f;

					//hitsound timing
					if(!err[index].bChecked) {
						if(err[index].lastColor >= 0) {
						    PlaySound_NoteHit(index, 1f, false);
						} else if(err[index].keyNoteType == EKeyNoteType.LongNote) {
							if(err[index].nextQuery == 0) {	//순수hit
								ett = 1.03f;
								ets = 1.01f;
							} else {	//DummyHit
								ett = 0.606f;
								ets = 0.99f;
							}
							
							PlaySound_NoteHit(index, ett, false);
						} else {
							PlaySound_NormalHit(index, fes[queryInstance2], FindSameHoleCount(index), false);
						}
						err[index].bChecked = true;
					}
				}
			}

			if(err[index].keyNoteType == EKeyNoteType.LongNote)
			{
				if(err[index].nextQuery != 0)
				{
					// A LongNote with nonzero nextQuery spins in proportion to the elapsed -app.
					// It is scaled uniformly to 3 * epn.x plus progress2 * currentVariable, where
					// progress2 is capped at 0.33.
					float rotationT = -err[index].app * angleEnabled;
					ers[queryInstance].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, rotationT));

					Vector3 scaleTemp = epn;
					float progress2 = eui / categoryItems + currencyDef;
					if(progress2 > 0.33f) { progress2 = 0.33f; }
					scaleTemp.x = scaleTemp.x * 3f + progress2 * currentVariable;
					scaleTemp.y = scaleTemp.x;
					ers[queryInstance].transform.localScale = scaleTemp;

					if(fep[queryInstance2].enabled)
					{
						fez[queryInstance2] = 0.25f;
						fex[queryInstance2] = 2f;
					}
				}
			}

			if(lastColor >= 0) {
				GameObject ers2 = GetDummyNoteMesh(index);
				// The partner mesh rests on its hole at full size apw.
				ers2.transform.localScale = err[index].apw;
				ers2.transform.localPosition = feq[lastColor];
				few[lastColor] = 0.01f;
				fex[lastColor] = 0.01f;
			}
		}
		
		if(err[index].keyNoteType == EKeyNoteType.LongNoteL) {
			if(err[index].longerDegree < 0) { LongNoteSlider_Set(index); }
			// The slider is updated only while app is below 1E+10.
			if(err[index].app < 1E+10f) { LongNoteSlider_Update(index); }
			LongNoteSlider_UpdateStar(index);
		}
	}

	/// <summary>
	/// Maps a screen point to hole space. It centres x by subtracting half of ewj and scales by
	/// futureAdjustment / ewk. When evw is nonzero it also stretches x by evw and shifts it by evx,
	/// and in both cases it removes the epl offset.
	/// </summary>
	private Vector3 GetInputPos_KeyNoteArea(float fx, float fy) {
		float worldToUI = futureAdjustment / ewk;
		Vector3 vec = new Vector3(fx - ewj / 2, fy, VECTOR3_AXIS_MAX) * worldToUI;
		
		if(evw != 0f) {
			vec.x *= evw;
			vec -= epl;
			vec.x -= evx;
		} else {
			vec -= epl;
		}

		return vec;
	}

	private bool CheckInput_KeyNoteHole(float fx, float fy, int index) {
		int queryInstance = err[index].holeIndex;
		if(queryInstance >= 0) {
			// Compares squared distances, so no square root is needed. The radius is the hole size
			// times 118; for example, size 1 accepts an offset of (100, 50), since 12500 < 13924.
			// A note with no hole never hits.
			Vector3 vec = feq[queryInstance] - GetInputPos_KeyNoteArea(fx, fy);
			float distance = (vec.x * vec.x) + (vec.y * vec.y);
			float tapArea = fez[queryInstance] * 118f;
			tapArea *= tapArea;

			if(distance < tapArea) { return true; }
		}

		return false;
	}
}
