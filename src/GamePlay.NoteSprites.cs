/*
 * Picks and places the pooled sprites that draw key notes during play, and builds that pool.
 * SetKeynoteMeshes creates the reusable objects; SetNoteTexture then runs per note index, taking a
 * pool slot by index modulo erx, choosing a sprite from the note type, lane bit fields and the fgb
 * mode, and writing depth, vertical position and bubble slot back onto the note. The counters ffx,
 * ffy, ffw and fbl carry across calls, so the resulting colors, depth alternation and bubble slots
 * depend on the order notes are passed in. SetLongNoteStart and SetShowQuestionNote later swap a
 * slot's sprite using the lane flags SetNoteTexture stored, and MusicPlay starts looping playback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GamePlay : MonoBehaviour {
	/// <summary>
	/// Besides choosing sprites, this writes back into err[i]: lane flags, currentPosition.y, apw
	/// and variableDisposed.
	/// </summary>
	private void SetNoteTexture(int i)
	{
		// Notes timed before activeSyncObject take their lane and height from the note at index
		// fec instead of their own neighbours.
		bool fib = err[i].time < activeSyncObject;
		
		// Time gaps to the previous and next note; the first and last notes get 0, which counts as
		// a short gap below.
		float diff1 = (i > 0) ? err[i].time - err[i-1].time : 0.0f;
		float diff2 = (i < err.Count-1) ? err[i+1].time - err[i].time : 0.0f;
		
		// Gaps under this many time units count as close together for coloring and scaling.
		float diffBorder = 0.39f;
		
		// Slots are reused round robin: with erx = 8, note 10 draws in slot 2.
		eqk = i % erx;
		ers[eqk].active = true;
		
		switch(err[i].keyNoteType)
		{
			case EKeyNoteType.hit:
				// The heart rolls below only run while ezi differs from ezj; a heart rewrites the
				// lane so that later (lane & ewx) == 4 checks pick GetHearNoteSprite.
				if(ezi != ezj)
				{
					if(eyp == 0.0f)
					{
						// With eyp at zero the heart is decided per note; a hit sets fbh, resets
						// fga to 12 or 15 and raises ffz to at least 3.
						if(GetNoteHeartProbability(i))
						{
							ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
							err[i].lane = (err[i].lane & ewy) + 4;
							if(eyp != 0.0f)
							{
								eys = Time.time + 1.0f;
							}
							fbh = true;
							
							if((err[i].lane & ewz) != 0)
								fga = 12;
							else
								fga = 15;
							
							if(ffz < 3)
								ffz = 3;
						}
					}
					else if(eyu < 18)
					{
						// Otherwise, while eyu is below 18, the decision is made from the lane,
						// and fga only grows by 1 or 2.
						if(GetNoteHeartRange(err[i].lane))
						{
							ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
							err[i].lane = (err[i].lane & ewy) + 4;
							if(eyp != 0.0f)
							{
								eys = Time.time + 1.0f;
							}
							if((err[i].lane & ewz) != 0)
								fga += 1;
							else
								fga += 2;
						}
					}
				}
				
				
				// The lane is rebuilt from err[fec]'s bits: cases 1 and 2 add 2, cases 0 and 3 add
				// 1; fgb keeps its previous value.
				if(fib)
				{
					KeyNote note = err[i];
					switch(err[fec].lane & ewx)
					{
						case 1:
						case 2:
							note.lane &= ewy;
							note.lane = note.lane + 2;
							break;
						case 0:
						case 3:
							note.lane &= ewy;
							note.lane = note.lane + 1;
							break;
					}
				}
				else
				{
					// Non-synced notes take their drawing mode from ewv.
					fgb = ewv;
				}

				// Mode 0 draws colored notes, mode 2 the hole2 and Heartnote2 sprites, any other
				// value hole1.
				if(fgb == 0)
				{
					if((err[i].lane & ewx) == 4)
					{
						ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
					}
					else if((err[i].lane & ewz) != 0)
					{
						if(diff1 >= diffBorder)
						{
							ffx = ffx + 1;
							ffy = 5;
						}
						ers[eqk].GetComponent<UISprite>().spriteName = GetColorNote_SpriteName(ffx, i);
					}
					else
					{
						// ffx advances once per cluster of close notes, at the note whose previous
						// gap is long and next gap short; ffy = 5 marks that a cluster was
						// entered. Example with gaps 0.5 then 0.2: the color advances, and the
						// following note with gaps 0.2 and 0.2 keeps it.
						if(diff1 < diffBorder || diff2 < diffBorder)
						{
							if(diff1 >= diffBorder && diff2 < diffBorder)
							{
								ffx = ffx + 1;
								ffy = 5;
							}
						}
						else
						{
							// An isolated note advances the color only right after a cluster, so a
							// run of isolated notes shares one color.
							if(ffy != 0)
							{
								ffx = ffx + 1;
								ffy = 0;
							}
						}
						ers[eqk].GetComponent<UISprite>().spriteName = GetColorNote_SpriteName(ffx, i);
					}
					
					ers[eqk].transform.localScale = epn;
				}
				else if(fgb == 2)
				{
					// The exa flag ORed into the lane marks that a hole2 sprite was used;
					// SetShowQuestionNote reads it later.
					if((err[i].lane & ewz) == 0)
					{
						switch(err[i].lane & ewx)
						{
							case 1:
							case 2:
								ers[eqk].GetComponent<UISprite>().spriteName = "hole2_R";
								break;
							case 0:
							case 3:
								ers[eqk].GetComponent<UISprite>().spriteName = "hole2_L";
								break;
						}
						err[i].lane = err[i].lane | exa;
						ers[eqk].transform.localScale = epn;
					}
					else
					{
						switch(err[i].lane & ewx)
						{
							case 1:
							case 2:
								ers[eqk].GetComponent<UISprite>().spriteName = "Heartnote2_R";
								break;
							case 0:
							case 3:
								ers[eqk].GetComponent<UISprite>().spriteName = "Heartnote2_L";
								break;
							case 4:
							   	ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
							break;
						}
						ers[eqk].transform.localScale = epo;						
					}
				}
				else
				{
					// The exc flag records that the hole1 sprite was used.
					ers[eqk].GetComponent<UISprite>().spriteName = "hole1";
					err[i].lane = err[i].lane | exc;
					ers[eqk].transform.localScale = epn;
				}
				break;

			case EKeyNoteType.start:
				// The front overlay is only shown when ezs is 0, matching the layout step at the
				// end of this case.
				if(ezs == 0)
				{
					erv[eqk].active = true;
				}
				

				if(fib)
				{
					KeyNote note = err[i];
					switch(err[fec].lane & ewx)
					{
						case 1:
						case 2:
							note.lane &= ewy;
							note.lane = note.lane + 2;
							break;
						case 0:
						case 3:
							note.lane &= ewy;
							note.lane = note.lane + 1;
							break;
					}
				}
				else
				{
					fgb = ewv;
				}
				
				if(fgb == 0)
				{
					if(diff1 >= diffBorder)
					{
						ffx = ffx + 1;
						ffy = 5;
					}
					ers[eqk].GetComponent<UISprite>().spriteName = GetColorLongNote_SpriteName(ffx);
					eru[eqk].GetComponent<UISprite>().spriteName = "Key_Rippled";
					erv[eqk].GetComponent<UISprite>().spriteName = "Heng_2";
					erw[eqk].GetComponent<UISprite>().spriteName = "Key_NotNet";
				}
				else if(fgb == 2)
				{
					switch(err[i].lane & ewx)
					{
						case 1:
						case 2:
							ers[eqk].GetComponent<UISprite>().spriteName = "hole2_2";
							eru[eqk].GetComponent<UISprite>().spriteName = "Key_Rippled";
							erv[eqk].GetComponent<UISprite>().spriteName = "Heng_2";
							erw[eqk].GetComponent<UISprite>().spriteName = "Key_NotNet";
							break;
						case 0:
						case 3:
							ers[eqk].GetComponent<UISprite>().spriteName = "hole2_1";
							eru[eqk].GetComponent<UISprite>().spriteName = "Key_Rippled";
							erv[eqk].GetComponent<UISprite>().spriteName = "Heng_2";
							erw[eqk].GetComponent<UISprite>().spriteName = "Key_NotNet";
							break;
					}
					
					err[i].lane = err[i].lane | exa;
				}
				else
				{
					ers[eqk].GetComponent<UISprite>().spriteName = "hole1";
					eru[eqk].GetComponent<UISprite>().spriteName = "Key_Rippled";
					erv[eqk].GetComponent<UISprite>().spriteName = "Heng_2";
					erw[eqk].GetComponent<UISprite>().spriteName = "Key_NotNet";
					err[i].lane = err[i].lane | exc;
				}

				ers[eqk].transform.localScale = epn;

				if(ezs == 0)
				{
					// Back overlay at depth 1 anchored bottom left and front at depth 2 anchored
					// bottom right, both at the note position; epr is changed in place, so its x
					// stays 15 for every later reader.
					eru[eqk].GetComponent<UISprite>().depth = 1;
					eru[eqk].GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomLeft;
					epr.Set(15.0f, epr.y, epr.z);
					eru[eqk].transform.localScale = epr;
					eru[eqk].transform.localPosition = err[i].currentPosition;

					erv[eqk].GetComponent<UISprite>().depth = 2;
					erv[eqk].GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomRight;
					erv[eqk].transform.localScale = epr;
					erv[eqk].transform.localPosition = err[i].currentPosition;
				}
				break;
				
			default:
				break;
		}
		
		// ewz notes sit on depths 2 and 3, others on 0 and 1; ffw parity alternates them so
		// neighbouring notes overlap in a steady order.
		if((err[i].lane & ewz) != 0)
		{
			if((ffw & 1) == 0)
			{
				ers[eqk].GetComponent<UISprite>().depth = 2;
			}
			else
			{
				ers[eqk].GetComponent<UISprite>().depth = 3;
			}
		}
		else
		{
			if((ffw & 1) == 0)
			{
				ers[eqk].GetComponent<UISprite>().depth = 0;
			}
			else
			{
				ers[eqk].GetComponent<UISprite>().depth = 1;
			}
		}
		
		// offset
		float offset = 0.0f;
		// Close notes are pushed apart vertically. Example: factor 0.05 gives offset 0.25 + 0.10 ×
		// 3.3333313 ≈ 0.58, plus 0.25 for each of this and the previous note that has the ewz bit.
		if (i > 0)
		{
			float factor = diff1 / exi * erp;		
			if(factor < 0.15f)
			{
				offset = 0.25f + (0.15f - factor) * 3.3333313f;
				if((err[i].lane & ewz) != 0)
				{
					offset += 0.25f;
				}
				if((err[i-1].lane & ewz) != 0)
				{
					offset += 0.25f;
				}
			}
		}
		
		// Default heights: 59.6 units of posyFactor for a note still at y 0, otherwise 56.5.
		float posyFactor = (ezo - epn.y) / 60.0f;		
		if(err[i].currentPosition.y == 0.0f)
		{
			err[i].currentPosition.y = posyFactor * 59.6f;
		}
		else
		{
			err[i].currentPosition.y = posyFactor * 56.5f;
		}

		// A synced note takes whichever of the two heights the note at fec does not use.
		if(fib)
		{
			if(err[fec].currentPosition.y <= (posyFactor * 56.5f))
			{
				err[i].currentPosition.y = (posyFactor * 59.6f);
			}
			else
			{
				err[i].currentPosition.y = posyFactor * 56.5f;
			}
		}
		else if(offset > 0.0f)
		{
			// offset is only positive when i > 0, so err[i-1] exists; the note moves up from a low
			// previous note and down from a high one.
			if(err[i-1].currentPosition.y < (posyFactor * 1.9f))
			{
				err[i].currentPosition.y = err[i-1].currentPosition.y + offset * posyFactor;
			}
			else
			{
				err[i].currentPosition.y = err[i-1].currentPosition.y - offset * posyFactor;
			}
		}
		
		// Mode ezs 3 shrinks every note to 0.89 of its scale, makes it partly transparent and
		// records the result in apw.
		if(ezs == 3)
		{
			bool isScaleTransform = true;
			// Scaling is kept for notes with no close neighbour, the first note, and notes that
			// follow an end or are themselves a start.
			if((diff1 < diffBorder) || (diff2 < diffBorder))
			{
				if(i > 0)
				{
					if((err[i-1].keyNoteType != EKeyNoteType.end) && (err[i].keyNoteType != EKeyNoteType.start))
					{
						isScaleTransform = false;
					}
				}
			}
			
			SetNoteHole(i, isScaleTransform);
			ers[eqk].transform.localEulerAngles = Vector3.zero;
			ers[eqk].transform.localScale *= 0.89f;			
			ers[eqk].GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.79f);			
			err[i].apw = ers[eqk].transform.localScale;
			
			if(isEventNotePlayBubble(i))
			{
				// Bubble objects are reused round robin through fbl modulo fbk; the slot index is
				// stored on the note in variableDisposed.
				int bid = fbl % fbk;
				err[i].variableDisposed = bid;
				Vector3 epv = feo[err[i].holeIndex].transform.localPosition;
				fbj[bid].transform.localPosition = new Vector3(epv.x, epv.y, epv.z - 1.0f);
				fbj[bid].GetComponent<UITexture>().color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
				fbl = fbl + 1;
			}
		}
		else if(fbm < fbo)
		{
			// Outside mode 3, only non-heart ewz notes can get a bubble, and it is not
			// repositioned here.
			if((err[i].lane & ewz) != 0)
			{
				if((err[i].lane & ewx) != 4)
				{
					if(UnityEngine.Random.Range(1, fbp) <= 1)
					{
						int bid = fbl % fbk;
						err[i].variableDisposed = bid;
						fbj[bid].GetComponent<UITexture>().color = Color.white;
						fbl = fbl + 1;
					}
				}
			}
		}
		// Advanced once per call, so the depth parity above flips for every note drawn.
		ffw = ffw + 1;
	}
	
	/// <summary>
	/// Returns false only when bubbles are allowed (fbm &lt; fbo), the note is not a hit, lastColor
	/// is below 1, the random roll succeeds, and either fbq is 0 or the sound is a big pop; every
	/// other case returns true.
	/// </summary>
	private bool isEventNotePlayBubble(int i)
	{
		if(fbm < fbo)
		{
			if(err[i].keyNoteType != EKeyNoteType.hit)
			{
				if(err[i].lastColor < 1)
				{
					// Random.Range with integers excludes the maximum, so with fbp = 5 the roll
					// returns 1 to 4 and succeeds one time in four.
					if(UnityEngine.Random.Range(1, fbp) <= 1)
					{
						if(fbq == 0)
						{
							return false;
						}
						else if(GameEffectFileUtil.isSoundBubblePopBig(err[i].soundIndex))
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Swaps a slot's current sprite for its long-note start variant; names not in the table are
	/// left unchanged, and mode ezs 5 skips this.
	/// </summary>
	private void SetLongNoteStart(int iMeshIdx, int iDirection)
	{
		if(ezs == 5)
		{
			return;
		}

		UISprite sprite = ers[iMeshIdx].GetComponent<UISprite>();
		string spriteName = sprite.spriteName;
		if(spriteName != null)
		{
			// The name-to-case table is built on first use and kept in fia for later calls.
			if(fia == null)
			{
				// default capacity: 6
				Dictionary<string, int> tempDict = new Dictionary<string, int>(6);
				tempDict.Add("Key_Block1", 0);
				tempDict.Add("hole1", 1);
				tempDict.Add("Key_Block2", 2);
				tempDict.Add("Key_Block3", 3);
				tempDict.Add("hole2_2", 4);
				tempDict.Add("hole2_1", 5);
				fia = tempDict;
			}

			int result;
			if(fia.TryGetValue(spriteName, out result))
			{
				switch(result)
				{
				case 0:
					sprite.spriteName = "Start_Block1";
					return;
				case 1:
					sprite.spriteName = "Start_Hole";
					return;
				case 2:
					sprite.spriteName = "Heartnote2_L";
					return;
				case 3:
					sprite.spriteName = "Heartnote2_R";
					return;
				case 4:
					sprite.spriteName = "hole2_R";
					return;
				case 5:
					sprite.spriteName = "hole2_L";
					return;
				default:
					return;
				}
			}
		}
	}
	/// <summary>
	/// Chooses a slot's sprite from the lane flags stored by SetNoteTexture: ewz selects
	/// Heartnote2, exa selects hole2 or the bubble sprite, neither selects the start sprites.
	/// </summary>
	private void SetShowQuestionNote(int index, int iMeshIdx, int iDirection)
	{
		if((iDirection & ewz) == 0)
		{
			if((iDirection & exa) == 0)
			{
				switch(iDirection & ewx)
				{
					case 1:
					case 2:
						ers[iMeshIdx].GetComponent<UISprite>().spriteName = "Start_Block1";
						break;
					case 0:
					case 3:
						ers[iMeshIdx].GetComponent<UISprite>().spriteName = "Start_Hole";
						break;
				    case 4:
					   	ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
					break;
				}
			}
			else
			{
				// A non-negative variableDisposed, as written when a bubble slot is assigned,
				// switches to the ffg sprite.
				if (err[index].variableDisposed >= 0.0f) {
					ers[eqk].GetComponent<UISprite>().spriteName = ffg;
				} else {
					switch(iDirection & ewx)
					{
						case 1:
						case 2:
							ers[iMeshIdx].GetComponent<UISprite>().spriteName = "hole2_R";
							break;
						case 0:
						case 3:
							ers[iMeshIdx].GetComponent<UISprite>().spriteName = "hole2_L";
							break;

					    case 4:
						   	ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
							break;
					}
				}
			}
		}
		else
		{
			switch(iDirection & ewx)
			{
				case 1:
				case 2:
					ers[iMeshIdx].GetComponent<UISprite>().spriteName = "Heartnote2_R";
					break;
				case 0:
				case 3:
					ers[iMeshIdx].GetComponent<UISprite>().spriteName = "Heartnote2_L";
					break;
			    case 4:
				   	ers[eqk].GetComponent<UISprite>().spriteName = GetHearNoteSprite();
				break;
			}
		}
	}
	
	/// <summary>
	/// Nothing happens if the clip is not ready yet; callers have to call again later.
	/// </summary>
	private void MusicPlay(float startTime, float vol)
	{
		if (GlobalMusicManager.sensor.clipReady)
	    {
			eqf = variableDisposed;
			// Playback starts and loops before eqm and the server time in fbx are recorded and the
			// characters switch to their play animation.
			GlobalMusicManager.sensor.timeSetAndPlay(startTime, vol);
            GlobalMusicManager.sensor.audioSource.loop = true;
            eqm = true;
            fbx = GlobalData.GetServerTime();
		    SetCharacters_AnimationState(EAniState.E_ANI_PLAY);
	    }
	}

    /// <summary>
    /// Coroutine that waits two frames and then ends; it only runs when started with
    /// StartCoroutine.
    /// </summary>
    private IEnumerator ReleaseAssets()
    {
		yield return null;
		yield return null;
	}

    /// <summary>
    /// Builds ery slots in each of four parallel arrays sharing one index: note, back and front
    /// overlays, and checker; all start inactive at epm.
    /// </summary>
    private void SetKeynoteMeshes()
    {
        ers = new GameObject[ery];
        eru = new GameObject[ery];
        erv = new GameObject[ery];
        erw = new GameObject[ery];        
        // ert caches each note's UISprite so it need not be looked up again.
        ert = new UISprite[ery];

        for (int i = 0; i < ery; i++)
        {
            ers[i] = Instantiate(eqr, Vector3.zero, Quaternion.identity) as GameObject;
            ers[i].transform.parent = erm;
            ers[i].transform.localScale = epn;
            ers[i].transform.localPosition = epm;
            ers[i].name = "Note_" + i;
	        ert[i] = ers[i].GetComponent<UISprite>();
            ers[i].active = false;
            
            eru[i] = Instantiate(eqs, Vector3.zero, Quaternion.identity) as GameObject;
            eru[i].transform.parent = erm;
            eru[i].transform.localScale = epr;
            eru[i].transform.localPosition = epm;
            eru[i].name = "EventeLongNote_back_" + i;
            eru[i].active = false;
            
            erv[i] = Instantiate(eqs, Vector3.zero, Quaternion.identity) as GameObject;
            erv[i].transform.parent = erm;
            erv[i].transform.localScale = epr;
            erv[i].transform.localPosition = epm;
            erv[i].name = "EventLongNote_Front_" + i;
            erv[i].active = false;
            
            erw[i] = Instantiate(eqr, Vector3.zero, Quaternion.identity) as GameObject;
            erw[i].transform.parent = erm;
            erw[i].transform.localScale = epr;
            erw[i].transform.localPosition = epm;
            erw[i].name = "EventLongNoteChecker_" + i;
            erw[i].active = false;
        }

        // The exit bar and the two long-note bars are sized from their sprite's inner rectangle in
        // the eqt atlas.
        reasonDisposed = Instantiate(eqr, Vector3.zero, Quaternion.identity) as GameObject;
        reasonDisposed.transform.parent = erm;
        reasonDisposed.transform.localScale = new Vector3(eqt.GetSprite("Key_Heng1").inner.width, eqt.GetSprite("Key_Heng1").inner.height, 1.0f);
        reasonDisposed.transform.localPosition = epm;
        reasonDisposed.name = "Exit_Bar";
        reasonDisposed.GetComponent<UISprite>().depth = 5;
        reasonDisposed.GetComponent<UISprite>().spriteName = "Key_Heng1";

        sessionHandle = Instantiate(eqr, Vector3.zero, Quaternion.identity) as GameObject;
        sessionHandle.transform.parent = erm;
        sessionHandle.transform.localScale = new Vector3(eqt.GetSprite("Key_Heng").inner.width, eqt.GetSprite("Key_Heng").inner.height, 1.0f);
        sessionHandle.transform.localPosition = epm;
        sessionHandle.name = "LongNote_Bar";
        sessionHandle.GetComponent<UISprite>().depth = 4;
        sessionHandle.GetComponent<UISprite>().spriteName = "Key_Heng";

        previousWrapper = Instantiate(eqr, Vector3.zero, Quaternion.identity) as GameObject;
        previousWrapper.transform.parent = erm;
        previousWrapper.transform.localScale = new Vector3(eqt.GetSprite("Key_Heng").inner.width, eqt.GetSprite("Key_Heng").inner.height, 1.0f);
        previousWrapper.transform.localPosition = epm;
        previousWrapper.name = "LongNote_Bar";
        previousWrapper.GetComponent<UISprite>().depth = 4;
        previousWrapper.GetComponent<UISprite>().spriteName = "Key_Heng";

        // The prefab and parent references are cleared here, so running this method again would
        // have no eqr to instantiate unless they are reassigned first.
        eqr = null;
        erm = null;
    }
}
