/*
 * Resets the child widgets of one reused board row before a post is shown in it, with one layout
 * for guest messages, one for private-board messages and one for photo posts. Each layout walks
 * the row's direct children, looks up each child's name in a static name-to-case table built on
 * first use, and runs the matching switch case to set visibility, position, scale, sprite or
 * collider. The tables live in static fields, so every ProfileBoard shares them. Most cases leave
 * their widget hidden, so after a call only a few parts of the row are visible, such as the date
 * label in the guest layout and the photo texture in the photo layout.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ProfileBoard : MonoBehaviour
{
	/// <summary>
	/// Lays out one board row at boardItems[column] for a guest or private-board message. Children are
	/// matched by name, and any child whose name is not in the table is left as it was. Every
	/// listed child is reset on each call, so a reused row keeps nothing from the post it showed
	/// before.
	/// </summary>
	private void SetGuestBoardLayout(ProfileBoard.BlogBoard_ITEM board, int column, bool bReplyBtn, bool bPhotoBtn)
	{
		// The four post values are read once here for the cases that branch on them.
		bool isPrivate = board.drf;
		string imageUrl = board.drl;
		bool isNotice = board.drn;
		string writerId = board.memo;
		GameObject gameObject = this.boardItems[column];
		// A false drf gives the guest layout with the bg_blog_msg background. A true drf gives the
		// private layout, with the photo background, a photo slot and an empty reply button.
		if (!isPrivate)
		{
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				Transform child = gameObject.transform.GetChild(i);
				string childName = child.name;
				if (childName != null)
				{
					if (ProfileBoard.dqy == null)
					{
						// This table is built on the first named child ever seen and kept in a
						// static field, so every row and every ProfileBoard share it. A name added
						// here needs a matching case below.
						ProfileBoard.dqy = new Dictionary<string, int>(17)
						{
							{ "icon_bg", 0 },
							{ "reply_btn", 1 },
							{ "writer_label", 2 },
							{ "diary_title", 3 },
							{ "content_label", 4 },
							{ "date_label", 5 },
							{ "delete_btn", 6 },
							{ "gauge", 7 },
							{ "suspension", 8 },
							{ "block_label", 9 },
							{ "line", 10 },
							{ "idcode_label", 11 },
							{ "support_comment", 12 },
							{ "support_label", 13 },
							{ "Container", 14 }
						};
					}
					int index;
					// Lookup uses the dictionary's default exact string comparison, so a child
					// whose name differs even in letter case is skipped untouched.
					if (ProfileBoard.dqy.TryGetValue(childName, out index))
					{
						switch (index)
						{
						case 0:
							// icon_bg is hidden, but it still gets the white tint, a 178x60 scale
							// at (16, 38) and no rotation, so it is fully set whenever it is
							// shown.
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(16f, 38f, 0f);
							child.transform.localScale = new Vector3(178f, 60f, 1f);
							child.transform.localEulerAngles = Vector3.zero;
							child.gameObject.GetComponent<UISlicedSprite>().color = Color.white;
							child.gameObject.GetComponent<UISlicedSprite>().spriteName = "bg_blog_msg";
							break;
						case 1:
							// There are three outcomes. A notice always gets the notice text and
							// the Blog_Noti_Btn02 sprite, whatever bReplyBtn says. A normal post
							// gets the reply text and msgbox_Btn only when bReplyBtn is true.
							// Otherwise both strings passed are empty.
							if (!isNotice)
							{
								if (bReplyBtn)
								{
									this.SetBlogReplyBtn(child, false, false, 0f, 0f, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BlogReply), "msgbox_Btn");
								}
								else
								{
									this.SetBlogReplyBtn(child, false, false, 0f, 0f, string.Empty, string.Empty);
								}
							}
							else
							{
								this.SetBlogReplyBtn(child, false, false, 0f, 0f, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BlogNotice), "Blog_Noti_Btn02");
							}
							break;
						case 2:
							child.gameObject.SetActiveRecursively(false);
							break;
						case 3:
							child.gameObject.active = false;
							break;
						case 4:
							child.gameObject.active = false;
							break;
						case 5:
							// date_label is one of the few children this branch turns on. It is
							// left-pivoted at (50, 21) with its collider disabled.
							child.gameObject.active = true;
							child.transform.localPosition = new Vector3(50f, 21f, 0f);
							child.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
							child.GetComponent<BoxCollider>().enabled = false;
							break;
						case 6:
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(133f, 30f, 0f);
							child.GetComponent<UILabel>().color = new Color32(171, 103, 32, 255);
							child.gameObject.GetComponent<UILabel>().maxLineCount = 1;
							break;
						case 7:
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(6f, 14f, 0f);
							child.localScale = new Vector2(214f, 26f);
							break;
						case 8:
							child.gameObject.active = false;
							break;
						case 9:
							// block_label is hidden, yet its Bar_Block sprite and an 80x80
							// collider centered at (20, -4) are set and enabled, so those settings
							// are in place whenever it is turned on.
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(110f, -19f, 0f);
							child.localScale = new Vector2(150f, 60f);
							child.GetComponent<UISlicedSprite>().spriteName = "Bar_Block";
							child.GetComponent<BoxCollider>().center = new Vector3(20f, -4f, 0f);
							child.GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 5f);
							child.GetComponent<BoxCollider>().enabled = true;
							break;
						case 10:
							// line keeps whatever active state it had. Only its placement, its
							// 650x2 scale and its pivot are reset.
							child.transform.localPosition = new Vector3(-20f, 10f, 0f);
							child.transform.localScale = new Vector3(650f, 2f, 1f);
							child.gameObject.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
							break;
						case 11:
							// The writer code is shown only when the viewer owns the board
							// (profileBox.drs) or wrote the post, and never on a notice. Anyone else gets
							// it hidden.
							if (this.profileBox.drs != GlobalData.myAccountInfo.idPosition && writerId != GlobalData.myAccountInfo.idPosition)
							{
								child.gameObject.SetActiveRecursively(false);
							}
							else if (!isNotice)
							{
								// This is reached only for a non-notice post where the viewer owns
								// the board or wrote the post. A notice written by the viewer
								// falls through to the hiding else below.
								child.gameObject.SetActiveRecursively(true);
								child.transform.localPosition = new Vector3(55f, 15f, 0f);
								child.transform.localScale = Vector3.one;
							}
							else
							{
								child.gameObject.SetActiveRecursively(false);
							}
							break;
						case 12:
							child.gameObject.active = false;
							break;
						case 13:
							child.gameObject.active = false;
							break;
						case 14:
							child.gameObject.SetActiveRecursively(false);
							// Only the Container's direct children are cleared. Labels get empty
							// text, and sliced sprites become white Bar_Blank at 30x26, so a
							// reused row shows no leftover marks.
							for (int j = 0; j < child.GetChildCount(); j++)
							{
								UILabel label = child.GetChild(j).GetComponent<UILabel>();
								if (label != null)
								{
									label.text = string.Empty;
								}
								UISlicedSprite sprite = child.GetChild(j).GetComponent<UISlicedSprite>();
								if (sprite != null)
								{
									sprite.spriteName = "Bar_Blank";
									sprite.transform.localScale = new Vector3(30f, 26f, 1f);
									sprite.color = Color.white;
								}
							}
							// The Container's x moves left 100 units for each guestBookPos step
							// above 5. For example, 7 gives 1435 - 100*2 = 1235 and 6 gives 1335,
							// while 5 or less uses 1465.
							if ((float)this.guestBookPos > 5f)
							{
								child.transform.localPosition = new Vector3(1435f - 100f * ((float)this.guestBookPos - 5f), -5f, 0f);
							}
							else
							{
								child.transform.localPosition = new Vector3(1465f, -5f, 0f);
							}
							break;
						}
					}
				}
			}
		}
		else
		{
			// This is called once per row, before the loop, so its work happens before any child
			// of this row is reset.
			this.GetPrivacyBoardName(board.queryInstance);
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				Transform child = gameObject.transform.GetChild(i);
				string childName = child.name;
				if (childName != null)
				{
					if (ProfileBoard.dqz == null)
					{
						// This is a separate table from the guest one, with the same name-to-case
						// mapping and built lazily the same way. Each table must stay in step with
						// its own switch statement.
						ProfileBoard.dqz = new Dictionary<string, int>(17)
						{
							{ "icon_bg", 0 },
							{ "reply_btn", 1 },
							{ "writer_label", 2 },
							{ "diary_title", 3 },
							{ "content_label", 4 },
							{ "date_label", 5 },
							{ "delete_btn", 6 },
							{ "gauge", 7 },
							{ "suspension", 8 },
							{ "block_label", 9 },
							{ "line", 10 },
							{ "idcode_label", 11 },
							{ "support_comment", 12 },
							{ "support_label", 13 },
							{ "Container", 14 }
						};
					}
					int index;
					if (ProfileBoard.dqz.TryGetValue(childName, out index))
					{
						switch (index)
						{
						case 0:
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(16f, 38f, 0f);
							child.transform.localScale = new Vector3(178f, 60f, 1f);
							child.transform.localEulerAngles = Vector3.zero;
							child.gameObject.GetComponent<UISlicedSprite>().color = Color.white;
							child.gameObject.GetComponent<UISlicedSprite>().spriteName = "bg_blog_msg_photo";
							break;
						case 1:
							this.SetBlogReplyBtn(child, false, false, 0f, 0f, string.Empty, string.Empty);
							break;
						case 2:
							child.gameObject.SetActiveRecursively(false);
							break;
						case 3:
							child.gameObject.active = false;
							break;
						case 4:
							child.gameObject.active = false;
							break;
						case 5:
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(50f, 21f, 0f);
							child.gameObject.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
							// date_label stays hidden, but its collider is enabled only when
							// board.drp is non-null.
							if (board.drp == null)
							{
								child.GetComponent<BoxCollider>().enabled = false;
							}
							else
							{
								child.GetComponent<BoxCollider>().enabled = true;
							}
							break;
						case 6:
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(133f, 30f, 0f);
							child.GetComponent<UILabel>().color = new Color32(171, 103, 32, 255);
							child.gameObject.GetComponent<UILabel>().maxLineCount = 1;
							break;
						case 7:
							// In this layout the gauge child serves as the photo slot. With a
							// non-null imageUrl it gets a 126x139 scale at (16, -48) and its
							// UITexture is enabled. With a null imageUrl it is scaled to zero and
							// the texture is disabled. Its active state is left as it was.
							if (imageUrl != null)
							{
								child.localPosition = new Vector2(16f, -48f);
								child.localScale = new Vector2(126f, 139f);
								child.gameObject.GetComponent<UITexture>().enabled = true;
							}
							else
							{
								child.localScale = Vector2.zero;
								child.gameObject.GetComponent<UITexture>().enabled = false;
							}
							break;
						case 8:
							child.gameObject.active = false;
							break;
						case 9:
							child.gameObject.active = false;
							break;
						case 10:
							child.transform.localPosition = new Vector3(-20f, 10f, 0f);
							child.transform.localScale = new Vector3(650f, 2f, 1f);
							child.gameObject.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
							break;
						case 11:
							// Unlike the guest layout, only the board owner sees the writer code
							// here; having written the post is not enough.
							if (this.profileBox.drs == GlobalData.myAccountInfo.idPosition && !isNotice)
							{
								child.gameObject.SetActiveRecursively(true);
								child.transform.localPosition = new Vector3(55f, 15f, 0f);
								child.transform.localScale = Vector3.one;
							}
							else
							{
								child.gameObject.SetActiveRecursively(false);
							}
							break;
						case 12:
							child.gameObject.active = false;
							// support_comment and support_label share the position (305, -26). The
							// comment sprite is set to Icon_Set while it is hidden.
							child.GetComponent<UISprite>().spriteName = "Icon_Set";
							child.transform.localPosition = new Vector3(305f, -26f, 0f);
							break;
						case 13:
							child.gameObject.active = false;
							child.transform.localPosition = new Vector3(305f, -26f, 0f);
							break;
						case 14:
							// Container is only hidden here; its children are not cleared as they
							// are in the guest branch.
							child.gameObject.SetActiveRecursively(false);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lays out one board row at boardItems[column] for a photo post. Children are matched by name through
	/// the cached table, and unknown names are skipped.
	/// </summary>
	private void SetPhotoBoardLayout(ProfileBoard.BlogBoard_ITEM board, int column, bool bReplyBtn, bool bPhotoBtn)
	{
		bool isPrivate = board.drf;
		string imageUrl = board.drl;
		bool isNotice = board.drn;
		string writerId = board.memo;
		GameObject gameObject = this.boardItems[column];
		// No case here reads the post values or the bool arguments, so every photo row gets the
		// same arrangement.
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			Transform child = gameObject.transform.GetChild(i);
			string childName = child.name;
			if (childName != null)
			{
				if (ProfileBoard.dra == null)
				{
					// The case numbers differ from the guest tables. date_label, delete_btn and
					// suspension all map to 6 and share one hiding case, and gauge is 5, so
					// entries cannot be copied between tables without renumbering.
					ProfileBoard.dra = new Dictionary<string, int>(17)
					{
						{ "icon_bg", 0 },
						{ "reply_btn", 1 },
						{ "writer_label", 2 },
						{ "diary_title", 3 },
						{ "content_label", 4 },
						{ "date_label", 6 },
						{ "delete_btn", 6 },
						{ "gauge", 5 },
						{ "suspension", 6 },
						{ "block_label", 7 },
						{ "line", 8 },
						{ "idcode_label", 9 },
						{ "support_comment", 10 },
						{ "support_label", 11 },
						{ "Container", 12 }
					};
				}
				int index;
				if (ProfileBoard.dra.TryGetValue(childName, out index))
				{
					switch (index)
					{
					case 0:
						child.gameObject.active = false;
						child.transform.localPosition = new Vector3(16f, 38f, 0f);
						child.transform.localScale = new Vector3(178f, 60f, 1f);
						child.transform.localEulerAngles = Vector3.zero;
						child.gameObject.GetComponent<UISlicedSprite>().color = Color.white;
						child.gameObject.GetComponent<UISlicedSprite>().spriteName = "bg_blog_photo";
						break;
					case 1:
						this.SetBlogReplyBtn(child, false, false, 0f, 0f, string.Empty, string.Empty);
						break;
					case 2:
						child.gameObject.SetActiveRecursively(false);
						break;
					case 3:
						child.gameObject.active = false;
						break;
					case 4:
						child.gameObject.active = false;
						break;
					case 5:
						// gauge is switched on as the photo frame, 126x139 at (16, -48), with its
						// UITexture enabled. It is one of the few children left visible.
						child.gameObject.active = true;
						child.transform.localPosition = new Vector3(16f, -48f, 0f);
						child.localScale = new Vector2(126f, 139f);
						child.gameObject.GetComponent<UITexture>().enabled = true;
						break;
					case 6:
						child.gameObject.active = false;
						break;
					case 7:
						child.gameObject.active = false;
						child.transform.localPosition = new Vector3(110f, -19f, 0f);
						child.localScale = new Vector2(150f, 60f);
						// Here block_label takes the Bar_Gauge sprite instead of the guest
						// layout's Bar_Block, with the same collider box, and it stays hidden.
						child.GetComponent<UISlicedSprite>().enabled = true;
						child.GetComponent<UISlicedSprite>().spriteName = "Bar_Gauge";
						child.GetComponent<BoxCollider>().center = new Vector3(20f, -4f, 0f);
						child.GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 5f);
						child.GetComponent<BoxCollider>().enabled = true;
						break;
					case 8:
						child.transform.localPosition = new Vector3(-20f, 10f, 0f);
						child.transform.localScale = new Vector3(650f, 2f, 1f);
						child.gameObject.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
						break;
					case 9:
						// idcode_label is always hidden in photo rows, whoever owns the board or
						// wrote the post.
						child.gameObject.SetActiveRecursively(false);
						break;
					case 10:
						child.gameObject.active = false;
						break;
					case 11:
						child.gameObject.active = false;
						break;
					case 12:
						// Container is hidden without clearing its children.
						child.gameObject.SetActiveRecursively(false);
						break;
					}
				}
			}
		}
	}
}
