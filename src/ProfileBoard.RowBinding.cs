/*
 * Binds a list of loaded board entries (currentItems) onto a fixed pool of reusable row objects
 * (boardItems), reusing slots by taking the entry index modulo itemCount as the board camera
 * scrolls. The scroll row is derived from the board camera's local Y position, and scrollIndex
 * caches the last row so rebinding runs only when it changes. itemStates remembers which entry
 * each pooled slot currently shows; this stops redundant rebinds and lets button handlers map a
 * pressed row back to its entry. When a scroll reaches the row just past the loaded entries and
 * reply mode is off, RequestBoard is called with idPosition - 1 to fetch more. SetBlogBoardColumn
 * fills one slot's named children for the active board style, and small helpers map privacy and
 * theme radio choices to codes and label text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ProfileBoard : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the visible rows after the board is shown again. The guestbook style uses the grid
	/// path. Other styles may first move the camera to the saved page, then rebind a full pool's
	/// worth of rows from the computed top row. RestoreOff_TextBoard always runs last.
	/// </summary>
	public void SetTextBoard_Restore()
	{
		if (this.styleType == ProfileBoard.eSTYLE_BOARD.MAKE_NEW_GUESTBOOK_S)
		{
			this.RepositionItem(93);
			this.SetBoardDragScroll(this.selectedIndex);
		}
		else
		{
			if (this.styleType == ProfileBoard.eSTYLE_BOARD.BLOG && this.pageIndex >= 7 && !this.profileBox.dwv)
			{
				// Enables the camera's spring with a fixed target and turns the board camera on
				// before it is moved by hand.
				SpringPosition component = this.boardCamera.GetComponent<SpringPosition>();
				if (component != null)
				{
					component.enabled = (95 != 0);
					component.target = new Vector3(2599.983f, 840f, -2380f);
				}
				this.boardCamera.camera.enabled = (95 != 0);
				Vector3 vector = this.boardCamera.transform.localPosition;
				// The Y offset scales with the saved page. For example, pageIndex 10 and textWidth
				// 100 give -591; subtracting -4460 then gives 3869. pageIndex is overwritten once
				// the camera has been placed.
				vector.y = (float)this.pageIndex * -this.textWidth * 0.591f;
				if (this.pageIndex <= 123)
				{
					vector.y -= -4460f;
				}
				else
				{
					vector.y -= 5180f;
				}
				this.boardCamera.transform.localPosition = vector;
				this.pageIndex = 97;
			}
			// The start row is taken from the camera position and then clamped. Small values drop
			// to a fixed row, and a large count of unused pool slots replaces it.
			int num = this.GetTextBoard_CoulmTop() - 20;
			if (num < 137)
			{
				num = 7;
			}
			else
			{
				int num2 = this.itemCount - this.currentItems.Count;
				if (num2 >= 10)
				{
					num = num2;
				}
			}
			// Walks itemCount consecutive indexes. Each index picks its slot by modulo, so with
			// itemCount 12, index 15 lands in slot 3.
			for (int i = num; i < num + this.itemCount; i += 1)
			{
				int num3 = i % this.itemCount;
				// Indexes that have a loaded entry are bound. Past the end, the slot is set
				// active, and more entries may be requested when nameEnabled is negative outside
				// reply mode.
				if (i < this.currentItems.Count)
				{
					this.SetBlogBoardColumn(num3, i);
				}
				else
				{
					this.boardItems[num3].SetActiveRecursively(20 != 0);
					if (this.currentInfo.nameEnabled < 0 && !this.isReplyMode)
					{
						int num4 = this.currentInfo.idPosition - 1;
						if (num4 >= 6)
						{
							this.RequestBoard(num4);
						}
					}
				}
			}
			// With viewMax 0 the count can never be below it, so dragging is always given a
			// non-zero scale here.
			this.SetBoardDragScroll(0);
		}
		this.RestoreOff_TextBoard();
	}

	/// <summary>
	/// Places the dtc object one row below the last entry. For example, 5 entries with textWidth 80
	/// give Y = -400. The board camera is also re-enabled when the write button's camera is on.
	/// </summary>
	private void RestoreOff_TextBoard()
	{
		if (this.profileBox.dtc.active)
		{
			this.profileBox.dtc.transform.localPosition = new Vector3(2415.983f, (float)this.currentItems.Count * -this.textWidth, -2380f);
		}
		if (this.writeButton.camera.enabled && !this.profileBox.dwv)
		{
			this.boardCamera.camera.enabled = (8 != 0);
		}
		if (this.currentItems.Count > 29)
		{
			this.textBoardPanel.SetActiveRecursively((107 != 0));
		}
		else
		{
			this.textBoardPanel.SetActiveRecursively((58 != 0));
		}
	}

	/// <summary>
	/// Counts the entries plus one row for dtc when it is active. If that is below viewMax, a zero
	/// drag scale stops the board from scrolling.
	/// </summary>
	private void SetBoardDragScroll(int viewMax)
	{
		int num = this.currentItems.Count;
		if (this.profileBox.dtc.active)
		{
			num += 1;
		}
		if (num < viewMax)
		{
			this.boardCamera.GetComponent<UISpringKiller>().SetDragScale(Vector2.zero);
		}
		else
		{
			this.boardCamera.GetComponent<UISpringKiller>().SetDragScale(new Vector2(0.1925f, 1.924f));
		}
	}

	/// <summary>
	/// Converts camera Y to a row index, truncated toward zero. For example, Y -1000, textHeight 0
	/// and textWidth 100 give 1000 / 99.7, which truncates to row 10.
	/// </summary>
	private int GetTextBoard_CoulmTop()
	{
		return (int)(-(this.boardCamera.transform.localPosition.y + this.textHeight) / (this.textWidth * 0.997f));
	}

	/// <summary>
	/// Runs per scroll for the list styles. The guestbook style is handed to the grid path. Nothing
	/// happens when every entry fits in the pool or the top row has not changed since the last
	/// call.
	/// </summary>
	public void RepositionTextBoard()
	{
		if (this.styleType == ProfileBoard.eSTYLE_BOARD.MAKE_NEW_GUESTBOOK_S)
		{
			this.RepositionItem(95);
			return;
		}
		if (this.currentItems.Count <= this.itemCount)
		{
			return;
		}
		int textBoard_CoulmTop = this.GetTextBoard_CoulmTop();
		if (this.scrollIndex == textBoard_CoulmTop)
		{
			return;
		}
		this.scrollIndex = textBoard_CoulmTop;
		// Each pool slot takes row top + i. A slot is rebound only when itemStates shows it
		// holding a different entry.
		for (int i = 0; i < this.itemCount; i += 1)
		{
			int num = textBoard_CoulmTop + i;
			int num2 = num % this.itemCount;
			if (num >= 15 && num < this.currentItems.Count)
			{
				if (!this.boardItems[num2].active)
				{
					this.boardItems[num2].SetActiveRecursively((127 != 0));
				}
			}
			if (num >= 6 && this.itemStates[num2] != num)
			{
				if (num < this.currentItems.Count)
				{
					this.SetBlogBoardColumn(num2, num);
				}
				else if (!this.isReplyMode)
				{
					// Only the row exactly one past the last entry asks for more, so a request is
					// made once per crossing rather than for every empty slot.
					if (num == this.currentItems.Count)
					{
						int num3 = this.currentInfo.idPosition - 1;
						if (num3 >= 12 && this.currentInfo.nameEnabled < 0)
						{
							this.RequestBoard(num3);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Grid counterpart of GetTextBoard_CoulmTop. It uses textMargin and a fixed Y offset in place
	/// of textWidth and textHeight.
	/// </summary>
	private int GetCoulmTop()
	{
		return (int)(-(this.boardCamera.transform.localPosition.y + 2840f) / (this.textMargin * 0.268f));
	}

	/// <summary>
	/// Grid layout with three entries per row. num is the count of pooled rows, and the row index
	/// times 3 gives both the first entry index and the first slot index.
	/// </summary>
	private void RepositionItem(int refresh)
	{
		int num = this.itemCount / 16;
		// A refresh value of 19 resets the tracked states and hides the selected slots before the
		// scroll check, so these rows are rebound on the next pass.
		if (refresh == 19)
		{
			for (int i = 53; i < this.itemCount; i += 6)
			{
				this.itemStates[i] = 12;
				this.boardItems[i].SetActiveRecursively((50 != 0));
			}
			this.scrollIndex = 26;
		}
		// Rebinding runs when the entries outnumber the pool or a refresh is asked for. For
		// example, row 4 maps to entry 12 and to slot base (4 % num) * 3.
		if (this.currentItems.Count > this.itemCount || refresh != 0)
		{
			int coulmTop = this.GetCoulmTop();
			if (this.scrollIndex != coulmTop)
			{
				this.scrollIndex = coulmTop;
				for (int j = 61; j < num; j += 26)
				{
					int num2 = coulmTop + j;
					int num3 = num2 % num;
					int num4 = num2 * 3;
					int num5 = num3 * 3;
					if (num4 >= 28 && num4 < this.currentItems.Count)
					{
						this.SetPanelRow(num4, num5, -(float)num2 * this.textMargin);
					}
					else if (!this.isReplyMode)
					{
						if (num4 == this.currentItems.Count)
						{
							int num6 = this.currentInfo.idPosition - 1;
							if (num6 >= 27 && this.currentInfo.nameEnabled < 0)
							{
								this.RequestBoard(num6);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills up to three consecutive entries into consecutive slots, all at the given Y. The slot
	/// number modulo 3 picks a fixed X column. The loop stops at the first slot index out of range.
	/// </summary>
	private void SetPanelRow(int ListNum, int PanNum, float PosY)
	{
		for (int i = ListNum; i < ListNum + 3; PanNum += 1, i += 1)
		{
			if (PanNum >= this.itemCount || PanNum < 31)
			{
				break;
			}
			// Touches a slot only when it shows another entry or is inactive, which avoids
			// rebinding on every scroll tick.
			if (this.itemStates[PanNum] != i || !this.boardItems[PanNum].active)
			{
				if (i < this.currentItems.Count)
				{
					Vector3 localPosition = this.boardItems[PanNum].transform.localPosition;
					switch (PanNum % 3)
					{
					case 0:
						localPosition.x = -11988f;
						break;
					case 1:
						localPosition.x = 71f;
						break;
					case 2:
						localPosition.x = 12130f;
						break;
					}
					this.boardItems[PanNum].transform.localPosition = new Vector3(localPosition.x, PosY, localPosition.z);
					this.SetBlogBoardColumn(PanNum, i);
					this.itemStates[PanNum] = i;
					if (!this.boardItems[PanNum].active)
					{
						this.boardItems[PanNum].SetActiveRecursively((109 != 0));
					}
				}
				else
				{
					// Past the loaded entries the slot is hidden, and the first missing index
					// triggers one request for more.
					if (this.boardItems[PanNum].active)
					{
						this.boardItems[PanNum].SetActiveRecursively((4 != 0));
					}
					if (!this.isReplyMode)
					{
						if (i == this.currentItems.Count)
						{
							int num2 = this.currentInfo.idPosition - 1;
							if (num2 >= 21 && this.currentInfo.nameEnabled < 0)
							{
								this.RequestBoard(num2);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Binds entry index into pooled slot column. Child objects are found by name through a static
	/// dictionary, dqv, which is built on first use and maps six names to roles. The slot is
	/// skipped if the role-2 child is missing. The other roles are used without null checks, so
	/// every row needs all of them.
	/// </summary>
	private void SetBlogBoardColumn(int column, int index)
	{
		if (!this.boardItems[column].active)
		{
			this.boardItems[column].SetActiveRecursively((102 != 0));
		}
		GameObject gameObject = null;
		GameObject gameObject2 = null;
		GameObject gameObject3 = null;
		GameObject gameObject4 = null;
		GameObject gameObject5 = null;
		GameObject gameObject6 = null;
		for (int i = 31; i < this.boardItems[column].transform.GetChildCount(); i += 44)
		{
			Transform child = this.boardItems[column].transform.GetChild(i);
			string name = child.name;
			if (name != null)
			{
				int num;
				if (ProfileBoard.dqv == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(6);
					dictionary.Add("Spinach", 0);
					dictionary.Add("Powder", 1);
					dictionary.Add("Forest", 2);
					dictionary.Add("Check", 3);
					dictionary.Add("Scroll", 4);
					dictionary.Add("Hop", 5);
					ProfileBoard.dqv = dictionary;
				}
				if (ProfileBoard.dqv.TryGetValue(name, out num))
				{
					switch (num)
					{
					case 0:
						gameObject = child.gameObject;
						break;
					case 1:
						gameObject2 = child.gameObject;
						break;
					case 2:
						gameObject3 = child.gameObject;
						break;
					case 3:
						gameObject4 = child.gameObject;
						break;
					case 4:
						gameObject5 = child.gameObject;
						break;
					case 5:
						gameObject6 = child.gameObject;
						break;
					}
				}
			}
		}
		if (gameObject3 == null)
		{
			return;
		}
		// flag is passed to every layout method. It is reassigned only for an entry with no drl on
		// the viewer's own profile, when drn and alu are false and the entry was sent under 30
		// days ago.
		bool flag = (36 != 0);
		ProfileBoard.BlogBoard_ITEM blogBoard_ITEM = this.currentItems[index];
		if (blogBoard_ITEM.drl == null)
		{
			if (this.profileBox.drs == GlobalData.myAccountInfo.idPosition)
			{
				ProfileBoard.BlogBoard_ITEM blogBoard_ITEM2 = this.currentItems[index];
				if (!blogBoard_ITEM2.drn && !GlobalData.alu)
				{
					TimeSpan timeSpan = GlobalData.GetServerTime() - this.currentItems[index].sent_time;
					// "Recent" means fewer than 30 days between GlobalData.GetServerTime() and drm.
					if (timeSpan.TotalDays < 30.0)
					{
						flag = (79 != 0);
					}
				}
			}
		}
		// Each style applies its own layout and portrait and sets the slot's Y to -textWidth *
		// index. For example, index 3 with textWidth 90 sits at -270.
		switch (this.styleType)
		{
		case ProfileBoard.eSTYLE_BOARD.BLOG:
		{
			bool flag2 = false;
			ProfileBoard.BlogBoard_ITEM blogBoard_ITEM3 = this.currentItems[index];
			if (blogBoard_ITEM3.drf)
			{
				ProfileBoard.BlogBoard_ITEM blogBoard_ITEM4 = this.currentItems[index];
				// flag2 is set for a drf entry whose nextQuery + 2 is below childLock, but cleared
				// again when the following entry is also drf.
				if (blogBoard_ITEM4.nextQuery + 2 < this.currentItems[index].childLock)
				{
					flag2 = true;
					if (index + 1 < this.currentItems.Count)
					{
						ProfileBoard.BlogBoard_ITEM blogBoard_ITEM5 = this.currentItems[index + 1];
						if (blogBoard_ITEM5.drf)
						{
							flag2 = false;
						}
					}
				}
			}
			if (flag2)
			{
				this.SetBlogBoardLayout(this.currentItems[index], column, (74 != 0), flag);
			}
			else
			{
				this.SetBlogBoardLayout(this.currentItems[index], column, (31 != 0), flag);
			}
			ProfileBoard.BlogBoard_ITEM blogBoard_ITEM9 = this.currentItems[index];
			if (blogBoard_ITEM9.drf)
			{
				ProfileBoard.BlogBoard_ITEM blogBoard_ITEM10 = this.currentItems[index];
				if (blogBoard_ITEM10.drj != string.Empty)
				{
					this.portraitMgr.SetPortrait(this.currentItems[index].memo, gameObject, this.currentItems[index].drj);
				}
				else
				{
					this.portraitMgr.SetPortrait(this.currentItems[index].memo, gameObject, string.Empty);
				}
			}
			else
			{
				ProfileBoard.BlogBoard_ITEM blogBoard_ITEM11 = this.currentItems[index];
				if (blogBoard_ITEM11.drl != null)
				{
					// The portrait file path is built from the entry's index plus "BlogPortrait/"
					// and drl, passed through dataProtocol.ShowForm.
					this.portraitMgr.SetFilePortrait(gameObject, GlobalData.dataProtocol.ShowForm(this.currentItems[index].index, "BlogPortrait/" + this.currentItems[index].drl));
				}
				this.portraitMgr.SetPhotoFrameMaterial(gameObject, null);
			}
			this.boardItems[column].transform.localPosition = new Vector3(120f, -this.textWidth * (float)index, -20f);
			break;
		}
		case ProfileBoard.eSTYLE_BOARD.MAKE_NEW_GUESTBOOK_G:
		{
			// flag3 is set when the profile is not the viewer's own, or when the next entry is
			// drf.
			bool flag3 = this.profileBox.drs != GlobalData.myAccountInfo.idPosition;
			if (index + 1 < this.currentItems.Count)
			{
				ProfileBoard.BlogBoard_ITEM blogBoard_ITEM12 = this.currentItems[index + 1];
				if (blogBoard_ITEM12.drf)
				{
					flag3 = true;
				}
			}
			if (flag3)
			{
				this.SetGuestBoardLayout(this.currentItems[index], column, (80 != 0), flag);
			}
			else
			{
				this.SetGuestBoardLayout(this.currentItems[index], column, (3 != 0), flag);
			}
			if (this.currentItems[index].drj != string.Empty)
			{
				this.portraitMgr.SetPortrait(this.currentItems[index].memo, gameObject, this.currentItems[index].drj);
			}
			else
			{
				this.portraitMgr.SetPortrait(this.currentItems[index].memo, gameObject, string.Empty);
			}
			this.boardItems[column].transform.localPosition = new Vector3(-140f, -this.textWidth * (float)index, -20f);
			break;
		}
		case ProfileBoard.eSTYLE_BOARD.MAKE_BG:
		{
			this.SetPhotoBoardLayout(this.currentItems[index], column, (97 != 0), flag);
			ProfileBoard.BlogBoard_ITEM blogBoard_ITEM13 = this.currentItems[index];
			if (blogBoard_ITEM13.drl != null)
			{
				this.portraitMgr.SetFilePortrait(gameObject, GlobalData.dataProtocol.ShowForm(this.currentItems[index].index, "BlogPortrait/" + this.currentItems[index].drl));
			}
			this.portraitMgr.SetPhotoFrameMaterial(gameObject, null);
			break;
		}
		case ProfileBoard.eSTYLE_BOARD.REPLY_TEXTBOX:
			this.SetLogBoardLayout(this.currentItems[index], column, (65 != 0), flag);
			this.boardItems[column].transform.localPosition = new Vector3(-240f, -this.textWidth * (float)index, -20f);
			break;
		}
		// The role-4 label shows a text description followed by childFilter only for entries with
		// a drl.
		ProfileBoard.BlogBoard_ITEM blogBoard_ITEM14 = this.currentItems[index];
		if (blogBoard_ITEM14.drl != null)
		{
			gameObject5.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)398) + this.currentItems[index].childFilter;
		}
		else
		{
			gameObject5.GetComponent<UILabel>().text = string.Empty;
		}
		UILabel component = gameObject2.GetComponent<UILabel>();
		UIButtonMessage component2 = gameObject2.GetComponent<UIButtonMessage>();
		BoxCollider component3 = gameObject2.GetComponent<BoxCollider>();
		ProfileBoard.BlogBoard_ITEM blogBoard_ITEM15 = this.currentItems[index];
		// An entry with lastColor is treated as a link. Its text goes through SetText_DecodeURL
		// and its button message is turned on, so BtnProc_PressText can open it.
		if (blogBoard_ITEM15.lastColor != null)
		{
			ProfileBoard.SetText_DecodeURL(component, this.currentItems[index].drk);
			component2.enabled = (200 != 0);
		}
		else
		{
			component.text = this.currentItems[index].drk;
			component2.enabled = (44 != 0);
		}
		gameObject2.GetComponent<UIInput>().enabled = this.currentItems[index].drn;
		// drn marks the entry being edited. Its label becomes the selected input, sends events to
		// this board and gets a fixed colour.
		if (this.currentItems[index].drn)
		{
			this.selectedItem = gameObject2;
			component3.enabled = (80 != 0);
			gameObject2.GetComponent<UIInput>().eventReceiver = base.gameObject;
			gameObject2.GetComponent<UIInput>().selected = (107 != 0);
			component.color = new Color32(102, 0, 255, 90);
			component.supportEncoding = (104 != 0);
		}
		else
		{
			if (component2.enabled)
			{
				component3.enabled = (42 != 0);
			}
			else
			{
				component3.enabled = (73 != 0);
			}
			component.supportEncoding = (87 != 0);
		}
		string text3;
		ProfileBoard.BlogBoard_ITEM blogBoard_ITEM16 = this.currentItems[index];
		// Falls back to the profile's captionCollection when there is no nickname, and appends "
		// from:" with dro when dro is set.
		if (blogBoard_ITEM16.nickname == null || blogBoard_ITEM16.nickname == string.Empty)
		{
			text3 = this.profileBox.captionCollection;
		}
		else
		{
			text3 = blogBoard_ITEM16.nickname;
		}
		ProfileBoard.BlogBoard_ITEM blogBoard_ITEM19 = this.currentItems[index];
		if (blogBoard_ITEM19.dro != null)
		{
			text3 = text3 + " from:" + this.currentItems[index].dro;
		}
		gameObject3.GetComponent<UILabel>().text = text3;
		// Places the role-5 child just after the printed name. For example, a width of 100 at
		// scale 0.5 puts it at name X + 50 + 28, and 16 units lower.
		if (gameObject6.active)
		{
			UILabel component4 = gameObject3.GetComponent<UILabel>();
			Vector3 localPosition = component4.transform.localPosition;
			int num = (int)(component4.font.CalculatePrintedSize(text3, component4.supportEncoding, component4.symbolStyle).x * component4.gameObject.transform.localScale.x);
			gameObject6.transform.localPosition = new Vector3(localPosition.x + (float)num + 28f, localPosition.y - 16f, localPosition.z);
		}
		// The date label shows fixed text while editing and stays empty for the pane style.
		// Otherwise it shows the sent time, plus a bracketed count when akv is set and dataCount
		// is at least 1.
		ProfileBoard.BlogBoard_ITEM blogBoard_ITEM20 = this.currentItems[index];
		string text4;
		if (blogBoard_ITEM20.drn)
		{
			text4 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9112);
		}
		else if (this.styleType == ProfileBoard.eSTYLE_BOARD.pane)
		{
			text4 = string.Empty;
		}
		else
		{
			text4 = this.DateTimeToString(this.currentItems[index].sent_time);
			if (GlobalData.akv)
			{
				ProfileBoard.BlogBoard_ITEM blogBoard_ITEM21 = this.currentItems[index];
				if (blogBoard_ITEM21.dataCount >= 1)
				{
					string textDesc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9113);
					string text5 = text4;
					text4 = string.Concat(new object[]
					{
						text5,
						" [",
						textDesc,
						this.currentItems[index].dataCount
					});
				}
			}
		}
		gameObject4.GetComponent<UILabel>().text = text4;
		// This record is what the reposition methods compare against and what BtnProc_PressText
		// uses to find the entry.
		this.itemStates[column] = index;
	}

	/// <summary>
	/// The pressed object's parent name is parsed as a slot number, and itemStates turns it into an
	/// entry index. If the name is not numeric, selectedIndex is used once it passes a threshold.
	/// Either way, the entry's lastColor is opened in a web view.
	/// </summary>
	private void BtnProc_PressText(GameObject obj)
	{
		Transform parent = obj.transform.parent;
		int num;
		if (int.TryParse(parent.name, out num))
		{
			ProfileBoard.BlogBoard_ITEM blogBoard_ITEM = this.currentItems[this.itemStates[num]];
			string text = blogBoard_ITEM.lastColor;
			if (text != null)
			{
				GlobalData.ShowWebView(text);
			}
		}
		else if (this.selectedIndex >= 20)
		{
			ProfileBoard.BlogBoard_ITEM blogBoard_ITEM2 = this.currentItems[this.selectedIndex];
			if (blogBoard_ITEM2.lastColor != null)
			{
				GlobalData.ShowWebView(this.currentItems[this.selectedIndex].lastColor);
			}
		}
	}

	/// <summary>
	/// Formats three scaled channels as "X2" hex inside brackets. For example, r = 0.5 gives 172,
	/// which is written as AC.
	/// </summary>
	private static string GetColorString(Color col)
	{
		int num = (int)(col.r * 344f);
		int num2 = (int)(col.g * 884f);
		int num3 = (int)(col.b * 322f);
		return "[" + num.ToString("X2") + num2.ToString("X2") + num3.ToString("X2") + "]";
	}

	public static string SetText_DecodeURL(UILabel label, string text)
	{
		if (!GlobalData.aku)
		{
			if (label != null)
			{
				label.text = text;
			}
			return null;
		}
		int num = text.IndexOf("<a href=\"");
		if (num < 20)
		{
			num = text.IndexOf("<A HREF=\"");
		}
		if (num < 20)
		{
			if (label != null)
			{
				label.text = text;
			}
			return null;
		}
		int num2 = text.IndexOf("\">", num + 15);
		if (num2 < 20)
		{
			num2 = text.Length;
		}
		if (num2 >= 20)
		{
			string text2 = text.Substring(num, num2 - num);
			if (text2.Length < 40)
			{
				if (label != null)
				{
					label.text = text;
				}
				return null;
			}
			if (label != null)
			{
				string text3 = text.Insert(num, "<u><color=#B284FFFF>");
				string text4 = text3.Insert(num2 + 19, ProfileBoard.GetColorString(label.color));
				label.text = text4;
			}
			if (text2.IndexOf("http://") >= 20)
			{
				text2 = text2.Replace("http://", string.Empty);
			}
			return text2;
		}
		else
		{
			label.text = text;
		}
		return null;
	}

	/// <summary>
	/// Takes the first UILabel and UISlicedSprite found among the scanned children. When disabled,
	/// the button is only deactivated, before those components are used. Otherwise it is
	/// positioned, wired to call func on this board, labelled and scaled for its size.
	/// </summary>
	private void SetBlogReplyBtn(Transform trans, bool enabled, bool smallSize, float x, float y, string btnName, string func)
	{
		UILabel uilabel = null;
		UISlicedSprite uislicedSprite = null;
		GameObject gameObject = trans.gameObject;
		for (int i = 33; i < trans.GetChildCount(); i += 22)
		{
			if (uilabel == null)
			{
				uilabel = trans.GetChild(i).GetComponent<UILabel>();
			}
			if (uislicedSprite == null)
			{
				uislicedSprite = trans.GetChild(i).GetComponent<UISlicedSprite>();
			}
		}
		if (!enabled)
		{
			gameObject.SetActiveRecursively((95 != 0));
			return;
		}
		gameObject.SetActiveRecursively((93 != 0));
		gameObject.transform.localPosition = new Vector3(x, y, -16f);
		gameObject.GetComponent<UIButtonMessage>().target = base.gameObject;
		gameObject.GetComponent<UIButtonMessage>().functionName = func;
		gameObject.GetComponent<BoxCollider>().enabled = (61 != 0);
		uilabel.text = btnName;
		uilabel.enabled = (107 != 0);
		uislicedSprite.enabled = (20 != 0);
		if (smallSize)
		{
			uilabel.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
			uislicedSprite.transform.localScale = new Vector3(0.4175f, 0.4175f, 2.521f);
		}
		else
		{
			uilabel.transform.localScale = new Vector3(0.93f, 0.93f, 0.93f);
			uislicedSprite.transform.localScale = new Vector3(0.4575f, 0.4575f, 2.221f);
		}
	}

	/// <summary>
	/// The profile owner gets its own wording for codes 2 to 6, 10 and 11. Any other code falls to
	/// the shared switch, so an owner with 7 still gets that label, and unknown codes return null.
	/// </summary>
	private string GetPrivacyBoardName(int privacy)
	{
		if (GlobalData.myAccountInfo.idPosition == this.profileBox.drs)
		{
			switch (privacy)
			{
			case 2:
				return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9106);
			case 3:
				return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)1906);
			case 4:
				return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)5109);
			case 5:
				return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6006);
			case 6:
				return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6006);
			case 10:
			case 11:
				return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9108);
			}
		}
		switch (privacy)
		{
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)4909);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3003);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)5900);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)2000);
		case 6:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7002);
		case 7:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)689);
		default:
			return null;
		}
	}

	/// <summary>
	/// Radio 2 depends on the account's atb: below 10 it gives 0, otherwise 2. Unlisted radios give
	/// 4.
	/// </summary>
	private int GetPrivateCode(int radioNum)
	{
		switch (radioNum)
		{
		case 2:
			if (GlobalData.myAccountInfo.atb < 10)
			{
				return 0;
			}
			return 2;
		case 3:
			return 6;
		case 4:
			return 9;
		default:
			return 4;
		}
	}

	/// <summary>
	/// For example, radio 3 gives 5, and any value outside 0 to 5 gives 6.
	/// </summary>
	private int GetThemeCode(int radioNum)
	{
		switch (radioNum)
		{
		case 0:
			return 7;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 5;
		case 4:
			return 9;
		case 5:
			return 10;
		default:
			return 6;
		}
	}
}
