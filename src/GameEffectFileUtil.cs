/*
 * Resolves an integer effect code to a file name and sorts each resolved code into one of five
 * static code lists, based on which substrings the name contains. GetFileName looks first in
 * GlobalData.m_effectDict and falls back to a hard-wired table. Only when a name is found does it
 * append the code to a list. The isSound* queries read those lists, so they answer true only for
 * codes passed through GetFileName since the last Init. GetSoundListIndex is independent and folds
 * note data into a single integer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameEffectFileUtil
{
	/// <summary>
	/// Filled only by GetFileName and emptied only by Init; the four lists below follow the same
	/// rule.
	/// </summary>
	private static List<int> symbalCodes = new List<int>();

	private static List<int> bubblePopBigCodes = new List<int>();

	private static List<int> bubblePopSmallCodes = new List<int>();

	private static List<int> normalNoteCodes = new List<int>();

	private static List<int> bubblePopLongCodes = new List<int>();

	/// <summary>
	/// A missing dictionary, or a code absent from it, falls back to the switch; a code matching
	/// neither source returns null and is not recorded anywhere.
	/// </summary>
	public static string GetFileName(int effectCode)
	{
		string value = null;
		if (GlobalData.m_effectDict == null || !GlobalData.m_effectDict.TryGetValue(effectCode, out value))
		{
			// The cases are offsets from a base value, so a code equal to base + 12 picks case 12.
			// Offsets with no case drop into a second offset switch and then into an equality
			// chain.
			switch (effectCode - j.SelectionStream.ShowForm(105212))
			{
			case 0:
				value = j.PaneLoader.ShowForm(160804);
				break;
			case 12:
				value = j.PaneLoader.ShowForm(161003);
				break;
			case 13:
				value = j.PaneLoader.ShowForm(161044);
				break;
			case 18:
				value = j.PaneLoader.ShowForm(160621);
				break;
			case 19:
				value = j.PaneLoader.ShowForm(160656);
				break;
			case 20:
				value = j.PaneLoader.ShowForm(160691);
				break;
			case 22:
				value = j.PaneLoader.ShowForm(160722);
				break;
			case 24:
				value = j.PaneLoader.ShowForm(160761);
				break;
			case 26:
				value = j.PaneLoader.ShowForm(161085);
				break;
			case 27:
				value = j.PaneLoader.ShowForm(161124);
				break;
			case 28:
				value = j.PaneLoader.ShowForm(161163);
				break;
			case 29:
				value = j.PaneLoader.ShowForm(161241);
				break;
			case 31:
				value = j.PaneLoader.ShowForm(161202);
				break;
			case 32:
				value = j.PaneLoader.ShowForm(161385);
				break;
			case 33:
				value = j.PaneLoader.ShowForm(161424);
				break;
			case 34:
				value = j.PaneLoader.ShowForm(161463);
				break;
			case 35:
				value = j.PaneLoader.ShowForm(161498);
				break;
			case 36:
				value = j.PaneLoader.ShowForm(161541);
				break;
			case 37:
				value = j.PaneLoader.ShowForm(161586);
				break;
			case 38:
				value = j.PaneLoader.ShowForm(161633);
				break;
			case 39:
				value = j.PaneLoader.ShowForm(161680);
				break;
			case 40:
				value = j.PaneLoader.ShowForm(161727);
				break;
			case 41:
				value = j.PaneLoader.ShowForm(161766);
				break;
			case 42:
				value = j.PaneLoader.ShowForm(161801);
				break;
			case 43:
				value = j.PaneLoader.ShowForm(161846);
				break;
			case 44:
				value = j.PaneLoader.ShowForm(161883);
				break;
			case 45:
				value = j.PaneLoader.ShowForm(161916);
				break;
			case 46:
				value = j.PaneLoader.ShowForm(161951);
				break;
			case 47:
				value = j.PaneLoader.ShowForm(161982);
				break;
			case 48:
				value = j.PaneLoader.ShowForm(162021);
				break;
			case 49:
				value = j.PaneLoader.ShowForm(162064);
				break;
			case 50:
				value = j.PaneLoader.ShowForm(162101);
				break;
			case 51:
				value = j.PaneLoader.ShowForm(162142);
				break;
			case 52:
				value = j.PaneLoader.ShowForm(162177);
				break;
			default:
				// A second base covers offsets 0 to 2. Anything else reaches the single-code
				// comparisons below, and if none of those match, value stays null.
				switch (effectCode - j.SelectionStream.ShowForm(105216))
				{
				case 0:
					value = j.PaneLoader.ShowForm(161274);
					break;
				case 1:
					value = j.PaneLoader.ShowForm(161311);
					break;
				case 2:
					value = j.PaneLoader.ShowForm(161348);
					break;
				default:
					if (effectCode == j.SelectionStream.ShowForm(105220))
					{
						value = j.PaneLoader.ShowForm(160533);
					}
					else if (effectCode == j.SelectionStream.ShowForm(105224))
					{
						value = j.PaneLoader.ShowForm(160574);
					}
					else if (effectCode == j.SelectionStream.ShowForm(105228))
					{
						value = j.PaneLoader.ShowForm(160919);
					}
					else if (effectCode == j.SelectionStream.ShowForm(105232))
					{
						value = j.PaneLoader.ShowForm(160841);
					}
					else if (effectCode == j.SelectionStream.ShowForm(105236))
					{
						value = j.PaneLoader.ShowForm(160882);
					}
					else if (effectCode == j.SelectionStream.ShowForm(105240))
					{
						value = j.PaneLoader.ShowForm(160956);
					}
					break;
				}
				break;
			}
		}
		// The tests run in order, so a name matching several substrings lands only in the first
		// matching list. Add appends on every call, so looking up the same code twice stores it
		// twice.
		if (value != null)
		{
			// IndexOf returns -1 when the substring is absent, so each test depends on the
			// threshold it is compared against.
			if (value.IndexOf(j.PaneLoader.ShowForm(162216)) > j.SelectionStream.ShowForm(105244) || value.IndexOf(j.PaneLoader.ShowForm(162229)) > j.SelectionStream.ShowForm(105248))
			{
				symbalCodes.Add(effectCode);
			}
			else if (value.IndexOf(j.PaneLoader.ShowForm(162242)) > j.SelectionStream.ShowForm(105252))
			{
				normalNoteCodes.Add(effectCode);
			}
			else if (value.IndexOf(j.PaneLoader.ShowForm(162263)) > j.SelectionStream.ShowForm(105256))
			{
				bubblePopSmallCodes.Add(effectCode);
			}
			else if (value.IndexOf(j.PaneLoader.ShowForm(162292)) > j.SelectionStream.ShowForm(105260))
			{
				bubblePopBigCodes.Add(effectCode);
			}
			else if (value.IndexOf(j.PaneLoader.ShowForm(162317)) > j.SelectionStream.ShowForm(105264))
			{
				bubblePopLongCodes.Add(effectCode);
			}
		}
		return value;
	}

	/// <summary>
	/// Call this before a round of GetFileName lookups; otherwise the isSound* queries still report
	/// codes recorded earlier.
	/// </summary>
	public static void Init()
	{
		symbalCodes.Clear();
		bubblePopBigCodes.Clear();
		bubblePopSmallCodes.Clear();
		normalNoteCodes.Clear();
		bubblePopLongCodes.Clear();
	}

	/// <summary>
	/// The start value, first index and step come from calls. An empty list returns the start value
	/// unchanged, and a null list throws at list.Count.
	/// </summary>
	public static int GetSoundListIndex(List<KeyNote> list)
	{
		int num = j.SelectionStream.ShowForm(105268);
		for (int i = j.SelectionStream.ShowForm(105272); i < list.Count; i += j.SelectionStream.ShowForm(105280))
		{
			// time is scaled and then truncated toward zero by the cast. For example, with time
			// 1.75 and a factor of 100 the term is 175, plus lane, XOR holeIndex. In C#'s default
			// unchecked context the sum wraps on overflow.
			num += list[i].holeIndex ^ (list[i].lane + (int)(list[i].time * j.SelectionStream.gpp(105276)));
		}
		return num;
	}

	/// <summary>
	/// This is a linear scan that returns false for any code never classified here or cleared by
	/// Init; the four checks below work the same way.
	/// </summary>
	public static bool isSoundSymbal(int iCode)
	{
		for (int i = j.SelectionStream.ShowForm(105284); i < symbalCodes.Count; i += j.SelectionStream.ShowForm(105292))
		{
			if (iCode == symbalCodes[i])
			{
				return true;
			}
		}
		return false;
	}

	public static bool isSoundBubblePopBig(int iCode)
	{
		for (int i = j.SelectionStream.ShowForm(105300); i < bubblePopBigCodes.Count; i += j.SelectionStream.ShowForm(105308))
		{
			if (iCode == bubblePopBigCodes[i])
			{
				return true;
			}
		}
		return false;
	}

	public static bool isSoundNormalNote(int iCode)
	{
		for (int i = j.SelectionStream.ShowForm(105316); i < normalNoteCodes.Count; i += j.SelectionStream.ShowForm(105324))
		{
			if (iCode == normalNoteCodes[i])
			{
				return true;
			}
		}
		return false;
	}

	public static bool isSoundBubblePopSmall(int iCode)
	{
		for (int i = j.SelectionStream.ShowForm(105332); i < bubblePopSmallCodes.Count; i += j.SelectionStream.ShowForm(105340))
		{
			if (iCode == bubblePopSmallCodes[i])
			{
				return true;
			}
		}
		return false;
	}

	public static bool isSoundBubblePopLong(int iCode)
	{
		for (int i = j.SelectionStream.ShowForm(105348); i < bubblePopLongCodes.Count; i += j.SelectionStream.ShowForm(105356))
		{
			if (iCode == bubblePopLongCodes[i])
			{
				return true;
			}
		}
		return false;
	}
}
