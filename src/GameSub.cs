/*
 * Provides static helpers for the play screen. One rolls a judgement byte for each note of a
 * computer-driven player. The other builds the weekly ranker popup from a prefab and points its
 * buttons back at the given GamePlay object. The only shared state is static: a table of roll
 * bounds indexed by play level, and a map from child names to popup slots that is built on first
 * use.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameSub : MonoBehaviour 
{
	// 플러그인 로드 확률.
	static int[] iTableLoadError = new int[] { 100, 1000, 10000 };

	/// <summary>
	/// Maps popup child names to the switch cases in OpenTopRanker. It is filled once, on the first
	/// matching pass, and then shared by every later call.
	/// </summary>
	static Dictionary<string, int> rankerItemTable;

	// Auto BOT(사람)이 주어진 확률대로 미스를 만들어 냄.
	public static byte GetAutoBotNote(bool bNpc, int playLevel, UserAccountData userAccount, KeyNote keyNote)
	{
		byte result;
		
		// 레이어는 플레이어 Level에 따라서 Random. //////////////
		int rnd;
		
		// Non-NPC players roll 0..169 with flat odds. 155 values give PERFECT (about 91%), 5 give
		// COOL, 3 give GOOD and the last 7 give BAD.
		if (bNpc == false)
		{
			// 자동 or 에어는 0 ~ 155 퍼펙트. (15등급).	155 => 10만점
			rnd = UnityEngine.Random.Range(0, 170);
			if (rnd < 155)
			{
				result = ( byte )KeyNote.JUDGE_COLOR.PERFECT;
			}
			else if (rnd < 160)
			{
				result = ( byte )KeyNote.JUDGE_COLOR.COOL;
			}
			else if (rnd < 163)
			{
				result = ( byte )KeyNote.JUDGE_COLOR.GOOD;
			}
			else
			{
				result = ( byte )KeyNote.JUDGE_COLOR.BAD;
			}
		}
		else
		{
			// AUTOBOT
			int levelF = userAccount.level * 5;

			// NPCs roll from minus five times the account level up to 1999. A higher level only
			// adds values under 170, which raises the PERFECT share. At level 10 the roll spans
			// -50..1999, and 220 of its 2050 values land on PERFECT.
			rnd = UnityEngine.Random.Range(-levelF, 2000);
			if (rnd < 170)
			{
				result = (byte)KeyNote.JUDGE_COLOR.PERFECT;
			}
			else if (rnd < 1680)
			{
				result = (byte)KeyNote.JUDGE_COLOR.COOL;
			}
			else if (rnd < 1900)
			{
				result = (byte)KeyNote.JUDGE_COLOR.GOOD;
			}
			else
			{
				result = (byte)KeyNote.JUDGE_COLOR.BAD;
			}
		}

		//20131115 Model Error 대책.
		if (userAccount.atl == GlobalData.GetGuideID())
		{
			// The guide account turns half of its notes into MODELER_ERROR, whatever was rolled
			// above.
			if (UnityEngine.Random.Range(0, 2) == 1)
			{
				result = (byte)KeyNote.JUDGE_COLOR.MODELER_ERROR;
			}
		}
		else
		// 안전 플레이어가 플러그인을 로드하지 못할 확률.
		{
			if (bNpc == false)
			{
				// All other non-NPC accounts get PLUGIN_ERROR on one roll in 300.
				if (UnityEngine.Random.Range(0, 300) == 1)
				{
					result = (byte)KeyNote.JUDGE_COLOR.PLUGIN_ERROR;
				}
			}
			else	// NPC
			{
				// The factor is 9.3, so account level 10 gives an upper bound of 94. The lower
				// bound comes from iTableLoadError with playLevel clamped to its last index, so
				// playLevel 5 reads 10000.
				float profit = 930000.0f / 100000f;
				int level = (int)(userAccount.level * profit) + 1;
				if (UnityEngine.Random.Range(iTableLoadError[Mathf.Min(playLevel, iTableLoadError.Length - 1)], level) == 1)
				{
					result = (byte)KeyNote.JUDGE_COLOR.PLUGIN_ERROR;
				}
			}
		}
		
		// 스코어 채점에 영향을 끼치지 않는 부분. /////////////////
		if ((result != 0) &&
			(keyNote.keyNoteType == EKeyNoteType.LongNote /* slide key */))
		{
			// On long notes any nonzero result is made to carry BAD. MISS is replaced by BAD, and
			// any other value keeps its own bits and gains BAD's.
			if (result == (byte)KeyNote.JUDGE_COLOR.MISS)
			{
				result = (byte)KeyNote.JUDGE_COLOR.BAD;
			} else
			{
				result |= (byte)KeyNote.JUDGE_COLOR.BAD;
			}
		}
		
		return result;
	}	

	public static GameObject OpenTopRanker(GamePlay gamePlay, int score, int param)
	{
		string str = "Score_WeekRanker";
		
		// Loads the week ranker prefab by name, instantiates it, renames the copy and places it at
		// z -300.
		GameObject ShortNet = Resources.Load("Prefabs/etc/" + str) as GameObject;
		GameObject Obj = Instantiate(ShortNet) as GameObject;
		Obj.name = "NCollbackGUI";
		Obj.transform.localPosition = new Vector3(0, 0, -300);
		
		// Both the button on the object named Message and the one under Up_Icon are aimed at
		// BtnProc_CloseTopRanker on gamePlay, so GamePlay handles closing the popup.
		Transform go = GameObject.Find("Message").transform;
		UIButtonMessage cb = go.GetComponent<UIButtonMessage>();

		string destMethod = "BtnProc_CloseTopRanker";
		
		cb.target = gamePlay.gameObject;
		cb.functionName = destMethod;
		
		// Each direct child is matched by name through rankerItemTable. Names not in the table,
		// and MyRank, keep whatever the prefab gives them.
		for (int i = 0; i < go.GetChildCount(); ++i)
		{
			Transform item = go.GetChild(i);
			UILabel txt = item.GetComponent<UILabel>();
			UISprite spr = item.GetComponent<UISprite>();
			UIButtonMessage cbb = null;
			string prefab_name = item.name;

			if (prefab_name == null)
			{
				continue;
			}
			
			if (rankerItemTable == null)
			{
				Dictionary<string, int> dic = new Dictionary<string, int>(10);
				dic.Add("MyRank", 0);
				dic.Add("Score", 2);
				dic.Add("Ranker1" , 1);
				dic.Add("Diamond_Icon" , 3);
				dic.Add("New_Icon" , 4);
				dic.Add("Goal_Icon" , 5);
				dic.Add("Up_Icon" , 6);
				rankerItemTable = dic;
			}
			
			int index;
			if (!rankerItemTable.TryGetValue(prefab_name, out index))
			{
				continue;
			}
			else
			{
				switch (index)
				{
					case 0:
						continue;

					case 1:
					{
						GlobalData.FitLabelWidth(79403, GlobalData.currentAddress, txt);
						continue;
					}

					case 2:
					{
						txt.text = score.ToString();
						continue;
					}

					case 3:
					{
						// param packs two flags. A quotient by 10000 equal to 1 shows the plain
						// window sprite instead of the diamond, and a zero remainder shows the
						// goal icon below. For example, 10000 gives the window here and the goal
						// there.
						if (param / 10000 != 1)
						{
							spr.spriteName = "Score_Diamaond";
						}
						else
						{
							spr.spriteName = "Score_Window_new";
						}
						continue;
					}

					case 4:
					{
						// New_Icon follows the account's childFilter: only "0" shows the new
						// sprite.
						if (GlobalData.myAccountInfo.childFilter == "0")
						{
							spr.spriteName = "Score_New";
						}
						else
						{
							spr.spriteName = "Score_Window_new";
						}
						continue;
					}

					case 5:
					{
						if ((param % 10000) == 0)
						{
							spr.spriteName = "Score_Goal";
						}
						else
						{
							spr.spriteName = "Score_Window_new";
						}
						continue;
					}

					case 6:
					{
						// Up_Icon is the only case that leaves the switch. It reaches the button
						// wiring and label text below, which every other case skips.
						break;
					}

					default:
					{
						continue;
					}
				}

				cbb = item.GetComponentInChildren<UIButtonMessage>();
				if (cbb != null)
				{
					cbb.target = gamePlay.gameObject;
					cbb.functionName = destMethod;
				}
				
				item.GetComponentInChildren<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)79040);
			}
		}
		
		gsImage.Relocation_WeekRanker(go);
		
		return Obj;
	}
}
