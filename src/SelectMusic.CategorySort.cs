/*
 * Sorts the shared musicList for whichever category button the player picks, and labels,
 * highlights or hides the category buttons to match. SelectMusicCategory and SetCategoryBtn each
 * turn a button's object name into a case number through a lazily built map cached in a field,
 * then pick a comparer or a counting helper. The comparers all place entries with id below 890
 * first in ascending id order, then order the rest by a category-specific key, with descending id
 * breaking ties. The GetSortList* helpers are meant to run right after a sort and rely on that
 * ordering; the GetListMusicCount_* helpers need no particular order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SelectMusic : MonoBehaviour
{
	/// <summary>
	/// Returns 0 when the name is null, is not in the map, or is the event case while ein is null;
	/// otherwise it sorts musicList in place and returns what that case's helper gives back. The
	/// map is built on the first call and cached in eix, so later calls only do the lookup.
	/// </summary>
	private int SelectMusicCategory(GameObject obj)
	{
		string cap = obj.name;
		if (cap != null) {
			Dictionary<string, int> cast;
			if (eix == null) {
				cast = new Dictionary<string, int>(5);
				cast.Add(j.PaneLoader.ShowForm(145240), 0);
				cast.Add(j.PaneLoader.ShowForm(148846), 1);
				cast.Add(j.PaneLoader.ShowForm(148875), 2);
				cast.Add(j.PaneLoader.ShowForm(148908), 3);
				cast.Add(j.PaneLoader.ShowForm(148937), 4);
				cast.Add(j.PaneLoader.ShowForm(148972), 5);
				cast.Add(j.PaneLoader.ShowForm(148997), 6);
				cast.Add(j.PaneLoader.ShowForm(149026), 7);
				cast.Add(j.PaneLoader.ShowForm(149053), 8);
				cast.Add(j.PaneLoader.ShowForm(149080), 9);
				cast.Add(j.PaneLoader.ShowForm(149119), 10);
				cast.Add(j.PaneLoader.ShowForm(149146), 11);
				eix = cast;
			}
			int categoryIndex;
			// Each case sets the info text, sorts, and then scans, in that order, because the
			// GetSortList* helpers read the freshly sorted list.
			if (eix.TryGetValue(cap, out categoryIndex)) {
				switch (categoryIndex) {
				case 0:
					SetInfoBoxText(eim[5]);
					// With isGuestMode set, entries are ordered by variableDisposed instead of by
					// id.
					if (isGuestMode) {
						musicList.Sort(new MusicSortTrial());
					}
					else {
						musicList.Sort(new MusicSortIndex());
					}
					// The all-songs case returns the full length of the list rather than a scanned
					// boundary.
					return musicList.Count;
				case 1:
					SetInfoBoxText(eim[6]);
					musicList.Sort(new MusicSortEasy());
					return GetSortListCount(9);
				case 2:
					SetInfoBoxText(eim[7]);
					musicList.Sort(new MusicSortNormal());
					return GetSortListCount(7);
				case 3:
					SetInfoBoxText(eim[8]);
					musicList.Sort(new MusicSortHard());
					return GetSortListCount(9);
				case 4:
					SetInfoBoxText(eim[9]);
					musicList.Sort(new MusicSortExtream());
					return GetSortListCount(9);
				case 5:
					SetInfoBoxText(eim[10]);
					musicList.Sort(new MusicSort5k());
					// Levels 9 and 10 are both accepted, so the boundary falls at the first entry
					// whose level is neither of them.
					return GetSortListCount(9, 10);
				case 6:
					SetInfoBoxText(eim[11]);
					musicList.Sort(new MusicSortKpop());
					// Unlike the level cases, this returns how many entries at id 890 or above
					// carry the tag, not an index.
					return GetSortListCategory("kpop");
				case 7:
					SetInfoBoxText(eim[12]);
					musicList.Sort(new MusicSortPop());
					return GetSortListCategory("popular");
				case 8:
					SetInfoBoxText(eim[13]);
					musicList.Sort(new MusicSortJam());
					return GetSortListCategory("jam");
				case 9:
					SetInfoBoxText(eim[14]);
					musicList.Sort(new MusicSortTaiwanPop());
					return GetSortListCategory("taiwan");
				case 10:
					SetInfoBoxText(eim[15]);
					musicList.Sort(new MusicSortHot());
					return GetSortListMark_NewHot();
				case 11:
					// The event case does nothing and falls through to return 0 while ein is null.
					if (ein != null) {
						SetInfoBoxText(ein);
						musicList.Sort(new MusicSortEvent());
						return GetSortListMark(eio);
					}
					break;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Writes the text only when ego exists and the two account fields differ; otherwise the call
	/// does nothing.
	/// </summary>
	private void SetInfoBoxText(string strText)
	{
		if (ego != null)
		{
			if (GlobalData.myAccountInfo.atl != GlobalData.myAccountInfo.idPosition)
			{
				ego.text = strText;
			}
		}
	}

	/// <summary>
	/// Skips entries below 890 and returns the position, in the full list, of the first entry whose
	/// levelNum differs from level. Example: sorted ids 10, 900 (level 9), 901 (level 9), 902
	/// (level 3) with level 9 give 3. An empty list, or one where every entry matches or is below
	/// 890, gives 0.
	/// </summary>
	private int GetSortListCount(int level)
	{ 
		for (int i = 0; i < musicList.Count; i++)
		{
			MusicLoadManager.MusicInfo item = musicList[i];
			if (item.id < 890)
			{
				continue;
			}
			if (musicList[i].levelNum != level)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Same scan as the one-level overload, except an entry stops the scan only when its levelNum
	/// matches neither argument.
	/// </summary>
	private int GetSortListCount(int level, int level2)
	{
		for (int i = 0; i < musicList.Count; i++)
		{
			MusicLoadManager.MusicInfo item = musicList[i];
			if (item.id < 890)
			{
				continue;
			}
			if (musicList[i].levelNum != level && musicList[i].levelNum != level2)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the position of the first entry at id 890 or above whose queryInstance is 0, or 0
	/// when there is none.
	/// </summary>
	private int GetSortListMark()
	{
		for (int i = 0; i < musicList.Count; i++)
		{
			MusicLoadManager.MusicInfo item = musicList[i];
			if (item.id < 890)
			{
				continue;
			}
			if (musicList[i].queryInstance == 0)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Pairs with MusicSortHot, which ranks queryInstance 1 first and then 2. The scan stops at the
	/// first entry, id 890 or above, with any other value.
	/// </summary>
	private int GetSortListMark_NewHot()
	{
		for (int i = 0; i < musicList.Count; i++)
		{
			MusicLoadManager.MusicInfo item = musicList[i];
			if (item.id < 890)
			{
				continue;
			}
			if (musicList[i].queryInstance != 1 && musicList[i].queryInstance != 2)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the position of the first entry, id 890 or above, whose queryInstance differs from
	/// mark, or 0 if there is no such entry.
	/// </summary>
	private int GetSortListMark(int mark)
	{
		for (int i = 0; i < musicList.Count; i++)
		{
			MusicLoadManager.MusicInfo item = musicList[i];
			if (item.id < 890)
			{
				continue;
			}
			if (musicList[i].queryInstance != mark)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Counts every matching entry at id 890 or above wherever it sits in the list, so it does not
	/// depend on the sort order.
	/// </summary>
	private int GetSortListCategory(string cate)
	{
		int count = 0;
		for (int i = 0; i < musicList.Count; i++)
		{
			MusicLoadManager.MusicInfo item = musicList[i];
			if (item.id < 890)
			{
				continue;
			}
			if (musicList[i].eel == cate)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// This helper and the other GetListMusicCount_* counters below include entries with id below
	/// 890, unlike the GetSortList* scans.
	/// </summary>
	private int GetListMusicCount_Level(int level)
	{
		int count = 0;
		for (int i = 0; i < musicList.Count; i++)
		{
			if (musicList[i].levelNum == level)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts every entry with a positive queryInstance; this count is used for the queryToken
	/// button.
	/// </summary>
	private int GetListMusicCount_Hot()
	{
		int count = 0;
		for (int i = 0; i < musicList.Count; i++)
		{
			if (musicList[i].queryInstance > 0)
			{
				count++;
			}
		}
		return count;
	}

	private int GetListMusicCount_Mark(int mark)
	{
		int count = 0;
		for (int i = 0; i < musicList.Count; i++)
		{
			if (musicList[i].queryInstance == mark)
			{
				count++;
			}
		}
		return count;
	}

	private int GetListMusicCount_Category(string cate)
	{
		int count = 0;
		for (int i = 0; i < musicList.Count; i++)
		{
			if (musicList[i].eel == cate)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Labels each child of propStoreToken with the song count for its category, using its own
	/// cached map, eiy, built on the first call. Here the last key maps to 10, while the same key
	/// maps to 11 in eix.
	/// </summary>
	public void SetCategoryBtn()
	{
		for (int i = 0; i < propStoreToken.transform.GetChildCount(); i++)
		{
			Transform child = propStoreToken.transform.GetChild(i);
			int markCount;
			string cap = child.name;
			// Children whose names are not in the map are left unchanged.
			if (cap != null) {
				Dictionary<string, int> cast;
				if (eiy == null) {
					cast = new Dictionary<string, int>(5);
					cast.Add(j.PaneLoader.ShowForm(145240), 0);
					cast.Add(j.PaneLoader.ShowForm(148846), 1);
					cast.Add(j.PaneLoader.ShowForm(148875), 2);
					cast.Add(j.PaneLoader.ShowForm(148908), 3);
					cast.Add(j.PaneLoader.ShowForm(148937), 4);
					cast.Add(j.PaneLoader.ShowForm(148972), 5);
					cast.Add(j.PaneLoader.ShowForm(148997), 6);
					cast.Add(j.PaneLoader.ShowForm(149026), 7);
					cast.Add(j.PaneLoader.ShowForm(149053), 8);
					cast.Add(j.PaneLoader.ShowForm(149080), 9);
					cast.Add(j.PaneLoader.ShowForm(149146), 10);
					eiy = cast;
				}
				int categoryIndex;
				if (eiy.TryGetValue(cap, out categoryIndex)) {
					switch (categoryIndex) {
					case 0:
						SetCategoryBtn_Label(child, musicList.Count);
						break;
					case 1:
						// The Easy, Hard and Extreme buttons all count level 9, so they show the
						// same number.
						SetCategoryBtn_Label(child, GetListMusicCount_Level(9));
						break;
					case 2:
						SetCategoryBtn_Label(child, GetListMusicCount_Level(7));
						break;
					case 3:
						SetCategoryBtn_Label(child, GetListMusicCount_Level(9));
						break;
					case 4:
						SetCategoryBtn_Label(child, GetListMusicCount_Level(9));
						break;
					case 5:
						SetCategoryBtn_Label(child, GetListMusicCount_Level(9) + GetListMusicCount_Level(10));
						break;
					case 6:
						SetCategoryBtn_Label(child, GetListMusicCount_Category("kpop"));
						break;
					case 7:
						SetCategoryBtn_Label(child, GetListMusicCount_Category("popular"));
						break;
					case 8:
						SetCategoryBtn_Label(child, GetListMusicCount_Category("jam"));
						break;
					case 9:
						SetCategoryBtn_Label(child, GetListMusicCount_Category("taiwan"));
						break;
					case 10:
						markCount = GetListMusicCount_Mark(eio);
						// The event button stays visible only when ein is set and at least one
						// entry has queryInstance equal to eio; otherwise it and all its children
						// are deactivated.
						if (ein != null && markCount > 0)
						{
							SetCategoryBtn_Label(child, markCount);
						}
						else
						{
							child.gameObject.SetActiveRecursively(false);
						}
						break;
					}
				}
			}
		}
		// The queryToken button is not a child of propStoreToken, so it is labelled separately
		// after the loop.
		SetCategoryBtn_Label(queryToken.transform, GetListMusicCount_Hot());
	}

	/// <summary>
	/// Highlights the button whose object is SelectedObj and dims all the others, queryToken
	/// included. If SelectedObj matches none of them, every button ends up dimmed.
	/// </summary>
	private void RefreshCategoryBtn(GameObject SelectedObj)
	{
		for (int i = 0; i < propStoreToken.transform.GetChildCount(); i++)
		{
			Transform child = propStoreToken.transform.GetChild(i);
			if (child.gameObject == SelectedObj)
			{
				SetCategoryBtn(child.gameObject, true);
			}
			else
			{
				SetCategoryBtn(child.gameObject, false);
			}
		}
		if (SelectedObj == queryToken)
		{
			SetCategoryBtn(queryToken, true);
		}
		else
		{
			SetCategoryBtn(queryToken, false);
		}
	}

	/// <summary>
	/// Restyles each direct child by the first component found, checked in the order UILabel,
	/// UISlicedSprite, UISprite. A label keeps its RGB and gets alpha 1 or 0.6, while sprites
	/// become opaque white or white at 0.5 alpha. The object's own animation is played or stopped
	/// if it has one.
	/// </summary>
	private void SetCategoryBtn(GameObject obj, bool enabled)
	{
		Transform transform = obj.transform;
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			Transform child = transform.GetChild(i);
			UILabel label = child.GetComponent<UILabel>();
			UISlicedSprite slicedSprite = child.GetComponent<UISlicedSprite>();
			UISprite sprite = child.GetComponent<UISprite>();
			if (label != null)
			{
				Color color = label.color;
				if (enabled)
				{
					label.color = new Color(color.r, color.g, color.b, 1f);
				}
				else
				{
					label.color = new Color(color.r, color.g, color.b, 0.6f);
				}
			}
			else if (slicedSprite != null)
			{
				if (enabled)
				{
					slicedSprite.color = Color.white;
				}
				else
				{
					slicedSprite.color = new Color(1f, 1f, 1f, 0.5f);
				}
			}
			else if (sprite != null)
			{
				if (enabled)
				{
					sprite.color = Color.white;
				}
				else
				{
					sprite.color = new Color(1f, 1f, 1f, 0.5f);
				}
			}
		}
		if (obj.animation != null)
		{
			if (enabled)
			{
				obj.animation.Play();
			}
			else
			{
				obj.animation.Stop();
			}
		}
	}

	/// <summary>
	/// Writes count only into the first direct child that has a UILabel; buttons with no such child
	/// keep their text.
	/// </summary>
	private void SetCategoryBtn_Label(Transform trans, int count)
	{
		for (int i = 0; i < trans.GetChildCount(); i++)
		{
			Transform child = trans.GetChild(i);
			UILabel label = child.GetComponent<UILabel>();
			if (label != null)
			{
				label.text = count.ToString();
				break;
			}
		}
	}

	/// <summary>
	/// Plain holder of score fields; nothing in this file reads or writes it.
	/// </summary>
	public class PlayScoreInfo
	{
		public string idPosition;
		public int eiz;
		public int nameEnabled;
		public int dataCount;
		public int childLock;
		public int nextQuery;
		public int childFilter;
		public int queryInstance;
		public int lastColor;
		public DateTime eja;
	}

	/// <summary>
	/// Clears parentPropStore, activates ees and eet, then looks up the button named by the first
	/// map key and routes it through BtnProc_MusicCategory as if it had been clicked.
	/// GameObject.Find returns null when no active object has that name.
	/// </summary>
	public void ShowClub_SelectMusic()
	{
		GlobalData.parentPropStore = string.Empty;
		ees.SetActiveRecursively(true);
		eet.SetActiveRecursively(true);
		GameObject categroy = GameObject.Find(j.PaneLoader.ShowForm(145240));
		BtnProc_MusicCategory(categroy);
		// The loading timer starts only when loadingUI is assigned.
		if (loadingUI != null)
		{
			loadingUI.ActiveLoadingTimer(0.1f, 5f);
		}
	}

	/// <summary>
	/// Plain holder of ranking fields; nothing in this file uses it.
	/// </summary>
	private sealed class Week_RANKER
	{
		public string idPosition;
		public string nameEnabled;
		public string dataCount;
		public int ejb;
		public int ejc;
	}

	#region ordering methods

	/// <summary>
	/// Every comparer puts entries below 890 first, in id order, before all others. The
	/// GetSortList* scans skip those same entries, so boundary indexes count only entries at 890 or
	/// above.
	/// </summary>
	private sealed class MusicSortIndex : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Orders entries at id 890 or above by id alone, highest first. Example: ids 5, 950 and
		/// 900 sort as 5, 950, 900.
		/// </summary>
		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortEasy : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Maps levelNum to a rank, and lower ranks sort first. Level 9 maps to 1, as does level 0,
		/// so the two share the front of the list at id 890 and above. Any levelNum outside 0 to 11
		/// throws IndexOutOfRangeException.
		/// </summary>
		private int[] idPosition = new int[12]
		{
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			8,
			9,
			1,
			10,
			10
		};

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			// Both ranks are looked up before comparing; equal ranks fall through to descending
			// id.
			int rankX = idPosition[x.levelNum];
			int rankY = idPosition[y.levelNum];
			if (rankX > rankY)
			{
				return 1;
			}
			if (rankX < rankY)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortNormal : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Level 5 maps to 0 and so sorts first, then levels 0 and 9 at rank 1. Level 7 maps to 6.
		/// </summary>
		private int[] idPosition = new int[12]
		{
			1,
			3,
			2,
			4,
			5,
			0,
			6,
			7,
			8,
			1,
			9,
			9
		};

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			int rankX = idPosition[x.levelNum];
			int rankY = idPosition[y.levelNum];
			if (rankX > rankY)
			{
				return 1;
			}
			if (rankX < rankY)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortHard : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Identical to the Normal table except that levels 1 and 2 keep their own order here,
		/// mapping to 2 and 3.
		/// </summary>
		private int[] idPosition = new int[12]
		{
			1,
			2,
			3,
			4,
			5,
			0,
			6,
			7,
			8,
			1,
			9,
			9
		};

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			int rankX = idPosition[x.levelNum];
			int rankY = idPosition[y.levelNum];
			if (rankX > rankY)
			{
				return 1;
			}
			if (rankX < rankY)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortExtream : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Level 9 maps to 10 here, the highest value in the table, so level-9 entries sort after
		/// every other level.
		/// </summary>
		private int[] idPosition = new int[12]
		{
			1,
			2,
			3,
			4,
			5,
			0,
			6,
			7,
			8,
			10,
			9,
			9
		};

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			int rankX = idPosition[x.levelNum];
			int rankY = idPosition[y.levelNum];
			if (rankX > rankY)
			{
				return 1;
			}
			if (rankX < rankY)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSort5k : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Holds the same values as the Extreme table; levels 9 and 10 map to 10 and 9.
		/// </summary>
		private int[] idPosition = new int[12]
		{
			1,
			2,
			3,
			4,
			5,
			0,
			6,
			7,
			8,
			10,
			9,
			9
		};

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			int rankX = idPosition[x.levelNum];
			int rankY = idPosition[y.levelNum];
			if (rankX > rankY)
			{
				return 1;
			}
			if (rankX < rankY)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortHot : IComparer<MusicLoadManager.MusicInfo>
	{
		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			// Maps queryInstance to a rank, so that 1 comes first, then 2, then 0, then 3 through
			// 7 in order. A queryInstance outside 0 to 7 throws IndexOutOfRangeException. The
			// array is rebuilt on every comparison.
			int[] array = new int[8]
			{
				2,
				0,
				1,
				3,
				4,
				5,
				6,
				7
			};
			int rankX = array[x.queryInstance];
			int rankY = array[y.queryInstance];
			if (rankX > rankY)
			{
				return 1;
			}
			if (rankX < rankY)
			{
				return -1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortKpop : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Entries whose eel equals this tag sort before the rest. Two entries that both carry it,
		/// or both lack it, are ordered by descending id.
		/// </summary>
		private string idPosition = "kpop";

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			string categoryX = x.eel;
			string categoryY = y.eel;
			// The tag test runs only when the two categories differ; equal categories go straight
			// to the id tie-break.
			if (categoryX != categoryY)
			{
				if (categoryX == idPosition)
				{
					return -1;
				}
				if (categoryY == idPosition)
				{
					return 1;
				}
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortPop : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Same scheme as MusicSortKpop, keyed on this tag.
		/// </summary>
		private string idPosition = "popular";

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			string categoryX = x.eel;
			string categoryY = y.eel;
			if (categoryX != categoryY)
			{
				if (categoryX == idPosition)
				{
					return -1;
				}
				if (categoryY == idPosition)
				{
					return 1;
				}
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortJam : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Same scheme as MusicSortKpop, keyed on this tag.
		/// </summary>
		private string idPosition = "jam";

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			string categoryX = x.eel;
			string categoryY = y.eel;
			if (categoryX != categoryY)
			{
				if (categoryX == idPosition)
				{
					return -1;
				}
				if (categoryY == idPosition)
				{
					return 1;
				}
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortTaiwanPop : IComparer<MusicLoadManager.MusicInfo>
	{
		/// <summary>
		/// Same scheme as MusicSortKpop, keyed on this tag.
		/// </summary>
		private string idPosition = "taiwan";

		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			string categoryX = x.eel;
			string categoryY = y.eel;
			if (categoryX != categoryY)
			{
				if (categoryX == idPosition)
				{
					return -1;
				}
				if (categoryY == idPosition)
				{
					return 1;
				}
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

	private sealed class MusicSortTrial : IComparer<MusicLoadManager.MusicInfo>
	{
		public int Compare(MusicLoadManager.MusicInfo x, MusicLoadManager.MusicInfo y)
		{
			if (y.id < 890)
			{
				return x.id < 890 ? x.id.CompareTo(y.id) : 1;
			}
			if (x.id < 890)
			{
				return -1;
			}
			// Higher variableDisposed values sort first. Example: values 3 and 1 put the entry
			// with 3 ahead, whatever their ids.
			int trialX = x.variableDisposed;
			int trialY = y.variableDisposed;
			if (trialX > trialY)
			{
				return -1;
			}
			if (trialX < trialY)
			{
				return 1;
			}
			if (x.id < y.id)
			{
				return 1;
			}
			if (x.id > y.id)
			{
				return -1;
			}
			return 0;
		}
	}

    private sealed partial class MusicSortEvent : IComparer<MusicLoadManager.MusicInfo>
    {
    }
    #endregion
}
