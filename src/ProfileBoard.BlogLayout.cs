/*
 * Lays out one blog board column by walking the direct children of boardItems[column] and
 * switching on each child's name, so one set of named children serves two looks: an entry view
 * when board.drf is false and a reply view when it is true. Each case sets that child's
 * visibility, position, scale, sprite or label styling, while children whose names match no case
 * are left as they were. The decisions read the board item's fields, the flags passed in, the
 * current account id in GlobalData and the class's shared fields profileBox, json and boardItems.
 * Reply buttons are configured through SetBlogReplyBtn.
 */
using UnityEngine;


public partial class ProfileBoard : MonoBehaviour
{
    /// <summary>
    /// Returns nothing; the result is the changed state of the column's children. bNextReply is
    /// read only in the reply view's title case, and bPhotoBtn only in the entry view's photo case.
    /// </summary>
    void SetBlogBoardLayout(BlogBoard_ITEM board, int column, bool bNextReply, bool bPhotoBtn)
    {
       
        // drf picks between the two layouts below, while drl, drn and memo feed the attachment,
        // lock and writer checks made inside the cases.
        bool isReply = board.drf;
        string attachment = board.drl;
        bool isLocked = board.drn;
        string writerId = board.memo;
        // column must be a valid index into boardItems; there is no bounds check here.
        GameObject columnData = boardItems[column];

        if (!isReply)
        {
            // Looked up once before the loop, because both the number badge and the tag position
            // depend on it; null hides the badge and moves the tag left.
            string privacyBoardName = GetPrivacyBoardName(board.queryInstance);
            // Only direct children are visited here; grandchildren are touched only inside the
            // number case.
            for (int i = 0; i < columnData.transform.childCount; i++)
            {
                Transform target = columnData.transform.GetChild(i);//search layout
                switch (target.name)
                {
                    case "bg":
                        target.gameObject.active = true;
                        target.localPosition = new Vector3(0.0f, 0f, -150f);
                        // The entry background is 600 units tall, against 598 in the reply view.
                        target.localScale = new Vector3(470f, 600f, 1f);
                        target.localEulerAngles = Vector3.zero;
                        target.gameObject.GetComponent<UISlicedSprite>().color = Color.white;
                        target.gameObject.GetComponent<UISlicedSprite>().spriteName = "060500_UnknownMsgBg";
                        break;
                    case "reply":
                        target.gameObject.SetActiveRecursively(true);
                        // Unlocked entries pass true with the of70000_3 text and the reply sprite
                        // at x -175, while locked entries pass false with the of70000_5 text and
                        // the info sprite at x -210. The third argument is the same expression in
                        // both calls.
                        if (!(isLocked))
                        {
                            SetBlogReplyBtn(target, true, (!json.Profile.glr && MultiBlogStatus.UserBlogInitID != GlobalData.myAccountInfo.idPosition), -175f, 250f, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.of70000_3), "90_blog_reply_1_n");
                        }
                        else
                        {
                            SetBlogReplyBtn(target, false, (!json.Profile.glr && MultiBlogStatus.UserBlogInitID != GlobalData.myAccountInfo.idPosition), -210f, 250f, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.of70000_5), "90_blog_info_n");
                        }
                        break;
                    case "photo":
                        // With bPhotoBtn the whole photo subtree is activated and its clicks are
                        // routed to this object. The sprite and box collider on the photo object
                        // itself are then disabled, so that object neither draws its own sprite
                        // nor takes clicks through that collider.
                        if(bPhotoBtn)
                        {
                            target.gameObject.SetActiveRecursively(true);
                            target.localPosition = new Vector3(125f, -478f, -150f);
                            target.GetComponent<UIButtonMessage>().target = this.gameObject;
                            target.GetComponent<BoxCollider>().enabled = false;
                            target.GetComponent<UISprite>().enabled = false;
                        }
                        else
                        {
                            target.gameObject.SetActiveRecursively(false);
                        }
                        break;
                    case "icon":
                        target.gameObject.active = false;
                        break;
                    case "tittle":
                        target.gameObject.SetActiveRecursively(true);
                        break;
                    case "number":
                        if (privacyBoardName != null)
                        {
                            int r2 = 0;
                            // Every direct child of number is styled by the components it carries:
                            // a UILabel receives the privacy board name with a z scale of 0, and a
                            // UISlicedSprite receives a background. A child holding both
                            // components gets both.
                            while (r2 < target.GetChildCount())
                            {
                                UILabel label = target.GetChild(r2).GetComponent<UILabel>();
                                if (label != null)
                                {
                                    label.transform.localScale = new Vector3(1f, 1f, 0f);
                                    label.text = privacyBoardName;
                                }
                                UISlicedSprite labelB = target.GetChild(r2).GetComponent<UISlicedSprite>();
                                if (labelB != null)
                                {

                                    // Theme talk codes get the themetalk background sprite; any
                                    // other code gets the speech box sprite.
                                    if (!isThemeTalkCode(board.queryInstance))
                                    {
                                        labelB.spriteName = "mc_speech_box";
                                    }
                                    else
                                    {
                                        labelB.spriteName = "themetalk_board_bg";
                                    }
                                    labelB.color = Color.white;
                                }
                                r2 += 1;
                            }
                            // The subtree is activated only after its labels and sprites are set,
                            // and is then placed at x -175, left of centre.
                            target.gameObject.SetActiveRecursively(true);
                            target.localPosition = new Vector3(-175f, -160.5f, -154f);
                        }
                        else
                        {
                            target.gameObject.SetActiveRecursively(false);
                        }
                        break;
                    case "icon2":
                        target.gameObject.active = true;
                        target.localPosition = new Vector3(0.0f, -229f, -150f);
                        target.GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                        target.GetComponent<BoxCollider>().enabled = false;
                        break;
                    case "icon3":
                        target.gameObject.active = true;
                        target.localPosition = new Vector3(0.0f, -480f, -150f);
                        // Dividing by 255 maps 0–255 channel values into Color's 0–1 range. For
                        // example, 248/255 ≈ 0.973 and 120/255 ≈ 0.471, which gives (1, 0.973,
                        // 0.471, 1).
                        target.gameObject.GetComponent<UILabel>().color = new Color(255f / 255f, 248f / 255f, 120f / 255f, 1f);
                        target.gameObject.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
                        break;
                    case "icon4":
                        if (attachment != null)
                        {
                            target.gameObject.active = true;
                            // Assigning a Vector2 converts it with z set to 0. So icon4 sits at
                            // depth 0 instead of the -150 most children use, and its scale z also
                            // becomes 0.
                            target.localPosition = new Vector2(0f, 2.54f);
                            target.localScale = new Vector2(738f, 754f);
                        }
                        else
                        {
                            target.gameObject.active = false;
                        }
                        break;
                    case "frame":
                        target.gameObject.active = false;
                        break;
					case "ThemeTalkIcon":
                        {
							// Only theme talk codes show this icon, and unlike icon2 and the reply
							// frame its box collider is left enabled, so it can take clicks.
							bool isThemeTalk = isThemeTalkCode(board.queryInstance);
                            UISlicedSprite colider = target.GetComponent<UISlicedSprite>();
                            if (isThemeTalk)
                            {
                                target.gameObject.active = true;
                                target.localPosition = new Vector3(-205.6f, 254.93f, -150f);
                                target.localScale = new Vector2(53f, 53f);
                                colider.spriteName = "hotarea_empty";
                                colider.GetComponent<BoxCollider>().center = new Vector3(0.4f, -0.4f, -1f);
                                colider.GetComponent<BoxCollider>().size = new Vector3(52.19998f, 51.59998f, 1.6f);
                                colider.GetComponent<BoxCollider>().enabled = true;
                            }
                            else
                            {
                                target.gameObject.active = false;
                            }
                            break;
                        }

                    case "tag":
                        // When the number badge is shown at x -175, the tag starts at x -120.
                        // Without the badge it starts at -234.97, a shift of 114.97 units.
                        if (privacyBoardName != null)
                        {
                            target.localPosition = new Vector3(-120f, -258.87f, -150f);
                        }
                        else
                        {
                            target.localPosition = new Vector3(-234.97f, -258.87f, -150f);
                        }
                        // The tag keeps a top-left pivot, so the x values above mark where its
                        // text begins.
                        target.localScale = new Vector3(1f, 1f, 0f);
                        target.GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
                        break;

                    case "main_Lable":
                        // Only when profileBox.drs equals the current user's id and the entry is
                        // unlocked; replies also accept the entry's writer.
                        if (profileBox.drs == GlobalData.myAccountInfo.idPosition && (!isLocked))
                        {
                            target.gameObject.SetActiveRecursively(true);
                            target.localPosition = new Vector3(10.0f, 166f, -150f);
                        }
                        else
                        {
                            target.gameObject.SetActiveRecursively(false);
                        }
                        break;
                    case "date":
                        target.gameObject.active = true;
                        break;
                    case "info":
                        // In the entry view info is shown at (-17, 60); the reply view hides it.
                        target.gameObject.active = true;
                        target.localPosition = new Vector3(-17, 60, -150f);
                        break;
                }

            }
        }
        else
        {
            // Same walk over direct children, written with a while loop and a manual counter that
            // is advanced after every case.
            int num = 0;
            while (num < columnData.transform.childCount)
            {
                Transform board2 = columnData.transform.GetChild(num);
                switch (board2.name)
                {
                    case "bg":
                        board2.gameObject.active = true;
                        board2.localPosition = new Vector3(0.0f, 0f, -150f);
                        board2.localScale = new Vector3(470f, 598f, 1f);
                        board2.localEulerAngles = Vector3.zero;
                        // A non-null drp gives the bubble a dark grey tint; Color32(88, 85, 91,
                        // 255) converts to about (0.345, 0.333, 0.357, 1). Otherwise the tint is
                        // white.
                        if (board.drp != null)
                        {
                            board2.gameObject.GetComponent<UISlicedSprite>().color = new Color32(88, 85, 91, 255);
                        }
                        else
                        {
                            board2.gameObject.GetComponent<UISlicedSprite>().color = Color.white;
                        }
                        board2.gameObject.GetComponent<UISlicedSprite>().spriteName = "speech_bubble_nonsticker_";
                        break;
                    case "reply":
                        // Here the reply button is always passed true, with empty text and sprite
                        // name, whatever the lock state.
                        SetBlogReplyBtn(board2, true, (!json.Profile.glr && MultiBlogStatus.UserBlogInitID != GlobalData.myAccountInfo.idPosition), -175f, 250f, string.Empty, string.Empty);
                        break;
                    case "photo":
                        board2.gameObject.SetActiveRecursively(false);
                        break;
                    case "icon":
                        // In the reply view the icon ends up inactive whatever memo holds.
                        if (board.memo == GlobalData.myAccountInfo.idPosition)
                        {
                            board2.gameObject.active = false;
                        }
                        else
                        {
                            board2.gameObject.active = false;
                        }
                        break;
                    case "tittle":
                        // The title shows only when bNextReply is set. It is then recoloured and
                        // wired to call OnBlogReply on this object; otherwise it is hidden.
                        if (bNextReply)
                        {
                            board2.gameObject.active = true;
                            board2.gameObject.GetComponent<UILabel>().color = new Color32(187, 135, 139, 255);
                            board2.gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
                            board2.gameObject.GetComponent<UIButtonMessage>().functionName = "OnBlogReply";
                            board2.transform.localPosition = new Vector3(-175f, 210f, -150f);
                        }
                        else
                        {
                            board2.gameObject.active = false;
                        }
                        break;
                    case "number":
                        // The number badge is never shown in the reply view, and ThemeTalkIcon and
                        // icon4 below are hidden as well.
                        board2.gameObject.active = false;
                        break;
                    case "icon2":
                        board2.gameObject.active = true;
                        board2.localPosition = new Vector3(0.0f, -229f, -150f);
                        board2.GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                        board2.GetComponent<BoxCollider>().enabled = false;
                        break;
                    case "icon3":
                        board2.gameObject.active = true;
                        board2.localPosition = new Vector3(0.0f, -480f, -150f);
                        board2.gameObject.GetComponent<UILabel>().color = new Color32(190, 190, 170, 255);
                        board2.gameObject.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
                        break;
                    case "icon4":
                        board2.gameObject.active = false;
                        break;
                    case "frame":
                        {
                            UISlicedSprite labelBkg = board2.GetComponent<UISlicedSprite>();
                            // The frame appears only when an attachment is present. Its collider
                            // is sized to 99 by 99 but left disabled, so the frame takes no clicks
                            // through it.
                            if (attachment != null)
                            {
                                board2.gameObject.active = true;
                                // The two-argument Vector3 constructor leaves z at 0, so the frame
                                // and its scale sit at depth 0.
                                board2.localPosition = new Vector3(0f, -2.3808f);
                                board2.localScale = new Vector3(52.8f, 52.80005f);
                                labelBkg.spriteName = "90_season_frame_study";
                                labelBkg.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, -1.1f);
                                labelBkg.GetComponent<BoxCollider>().size = new Vector3(99f, 99f, 1f);
                                labelBkg.GetComponent<BoxCollider>().enabled = false;
                            }
                            else
                            {
                                board2.gameObject.active = false;
                            }
                            break;
                        }
                    case "ThemeTalkIcon":
                        board2.gameObject.active = false;
                        break;
                    case "tag":
                        // The reply tag has a fixed x of -185, because the reply view never shows
                        // the number badge that the entry view makes room for.
                        board2.localPosition = new Vector3(-185, -249.72f, -150f);
                        board2.localScale = new Vector3(1f, 1f, 0f);
                        board2.GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
                        break;
                    case "main_Lable":
                        // Here either the profileBox.drs owner or the writer stored in memo may
                        // see the label, and only while the reply is unlocked. Both failing
                        // branches hide it.
                        if (profileBox.drs == GlobalData.myAccountInfo.idPosition || writerId == GlobalData.myAccountInfo.idPosition)
                        {
                            if (!(isLocked))
                            {
                                board2.gameObject.SetActiveRecursively(true);
                                board2.localPosition = new Vector3(10.0f, -210f, -150f);
                            }
                            else
                            {
                                board2.gameObject.SetActiveRecursively(false);
                            }
                        }
                        else
                        {
                            board2.gameObject.SetActiveRecursively(false);
                        }
                        break;
                    case "date":
                        board2.gameObject.active = true;
                        // The date takes the 93_blog_13 sprite at (10, 166), the same spot the
                        // entry view gives main_Lable.
                        board2.GetComponent<UISprite>().spriteName = "93_blog_13";
                        board2.localPosition = new Vector3(10, 166, -150f);
                        break;
                    case "info":
                        // Info and its children are hidden in the reply view.
                        board2.gameObject.SetActiveRecursively(false);
                        break;
                }
                num += 1;
            }
        }

    }

}
