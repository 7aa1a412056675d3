/*
 * Builds one message row in an NGUI hierarchy. SetComponents finds the row's labels, texture, icon
 * sprite and box among its children by name, then fills in the message text and a formatted
 * receive time. It sizes the box from the rendered text width and arranges the row in one of two
 * mirrored layouts chosen by MESSAGESTATE. The child lookups use three static name tables that are
 * built on first use and shared by every instance. Release later destroys the texture and message
 * label components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageItem : MonoBehaviour
{
    /// <summary>
    /// Set from the width argument of SetComponents and used as a multiplier in the horizontal
    /// offsets of the box, the label and the atmosphere.
    /// </summary>
    public float idPosition;
    /// <summary>
    /// Receives the box height plus 33 at the end of SetComponents. With a line height of 20 and
    /// two extra lines, that is 75 + 40 + 33 = 148.
    /// </summary>
    public float nameEnabled;
    public int cbi;
    /// <summary>
    /// Found as the Atmosphere child named Need. SetComponents gives it the passed material and
    /// reads its x scale for the nameEnabled layout, and Release destroys it.
    /// </summary>
    public UITexture cbj;

    private UILabel msgLabel;

    private UILabel timeLabel;

    /// <summary>
    /// Only the first Atmosphere child found is kept, and later calls never replace it. The
    /// idPosition layout hides it with a zero scale.
    /// </summary>
    private Transform atmosphere;
    private Transform msgBox;

    private UISlicedSprite iconSprite;

    /// <summary>
    /// These name tables map child names to switch cases. Each one is created the first time it is
    /// needed and then shared by all instances.
    /// </summary>
    private static Dictionary<string, int> stripChildNames;

    private static Dictionary<string, int> atmosphereChildNames;

    private static Dictionary<string, int> childNames;

    // Methods
    public void SetComponents(int index, string msg, string time, MESSAGESTATE messageState, float width, ref Material mat)
    {
        // The code below dereferences the Strip/Msg, Strip/Time, Atmosphere/Need, Atmosphere/icon
        // and MsgBox children and a scene object named PayCamera without checks, so if any is
        // missing a NullReferenceException is thrown.
        this.cbi = index;
        this.idPosition = width;
        // Only direct children and their direct children are searched, and names that are not in
        // the tables are ignored. When names are duplicated, the later match wins for the labels,
        // texture, icon and box.
        for (int i = 0; i < base.gameObject.transform.childCount; i++)
        {
            Transform child = base.gameObject.transform.GetChild(i);
            string name = child.name;
            if (name != null)
            {
                int num2;
                if (childNames == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(3)
                    {
                        { "Strip", 0 },
                        { "Atmosphere", 1 },
                        { "MsgBox", 2 }
                    };
                    childNames = dictionary;
                }
                if (childNames.TryGetValue(name, out num2))
                {
                    switch (num2)
                    {
                        case 0:
                            {
                                for (int j = 0; j < child.transform.childCount; j++)
                                {
                                    string str2 = child.GetChild(j).name;
                                    if (str2 != null)
                                    {
                                        int num4;
                                        if (stripChildNames == null)
                                        {
                                            Dictionary<string, int> dictionary2 = new Dictionary<string, int>(2)
                                            {
                                                { "Msg", 0 },
                                                { "Time", 1 }
                                            };
                                            stripChildNames = dictionary2;
                                        }
                                        if (stripChildNames.TryGetValue(str2, out num4))
                                        {
                                            switch (num4)
                                            {
                                                case 0:
                                                    this.msgLabel = child.GetChild(j).GetComponent<UILabel>();
                                                    break;

                                                case 1:
                                                    this.timeLabel = child.GetChild(j).GetComponent<UILabel>();
                                                    break;
                                            }
                                        }
                                    }
                                }
                                continue;
                            }
                        case 1:
                            {
                                if (this.atmosphere == null)
                                {
                                    this.atmosphere = child;
                                }
                                for (int j = 0; j < child.transform.childCount; j++)
                                {
                                    string str2 = child.GetChild(j).name;
                                    if (str2 != null)
                                    {
                                        int num4;
                                        if (atmosphereChildNames == null)
                                        {
                                            Dictionary<string, int> dictionary3 = new Dictionary<string, int>(2)
                                            {
                                                { "Need", 0 },
                                                { "icon", 1 }
                                            };
                                            atmosphereChildNames = dictionary3;
                                        }
                                        if (atmosphereChildNames.TryGetValue(str2, out num4))
                                        {
                                            switch (num4)
                                            {
                                                case 0:
                                                    this.cbj = child.GetChild(j).GetComponent<UITexture>();
                                                    break;

                                                case 1:
                                                    this.iconSprite = child.GetChild(j).GetComponent<UISlicedSprite>();
                                                    // Points the drag component at the UIDraggableCamera
                                                    // on the PayCamera object, which makes dragging this
                                                    // widget drive that camera.
                                                    child.GetChild(j).GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("PayCamera").GetComponent<UIDraggableCamera>();
                                                    break;
                                            }
                                        }
                                    }
                                }
                                continue;
                            }
                        case 2:
                            this.msgBox = child;
                            this.msgBox.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("PayCamera").GetComponent<UIDraggableCamera>();
                            break;
                    }
                }
            }
        }

        this.msgLabel.text = msg;
        // GetString_DateTime parses the time string, so an unparseable time throws here.
        this.timeLabel.text = GetString_DateTime(time);
        this.timeLabel.color = (Color)new Color32(0x2c, 0x2e, 0x2e, 0xff);
        // This extra padding is added to the box width, and also to the label offset in the
        // idPosition layout.
        float num3 = 45f;
        // The rendered text width in pixels is the printed size in font units times the label's x
        // scale, truncated to an int.
        int num5 = (int)(this.msgLabel.font.CalculatePrintedSize(this.msgLabel.text, this.msgLabel.supportEncoding, this.msgLabel.symbolStyle).x * this.msgLabel.transform.localScale.x);
        // Line height, taken as the label's y scale truncated to an int.
        int num6 = (int)this.msgLabel.transform.localScale.y;
        int num7 = 400;
        // Text up to 400 wide stays on one line, with one line height added as margin. Wider text
        // wraps at 400.
        this.msgLabel.lineWidth = (num5 <= num7) ? (num5 + num6) : num7;
        // Counts the lines after the first, with an x scale of 20. For a width of 900, 900 % 400
        // is 100, so (900 + 20) / 400 gives 2. For exactly 800 the remainder is 0, so 820 / 400 -
        // 1 gives 1. For 300, 320 / 400 gives 0.
        int num8 = (num5 % num7) != 0 ? (num5 + (int)this.msgLabel.transform.localScale.x) / num7 : ((num5 + (int)this.msgLabel.transform.localScale.x) / num7) - 1;
        // The box text width is the raw width for single-line text and 400 once the text wraps.
        int num9 = num5 >= this.msgLabel.lineWidth ? this.msgLabel.lineWidth : num5;
        this.cbj.material = mat;
        // Padding derived from the line height; a line height of 20 gives 75.
        float num10 = (num6 * 2.5f) + 25f;
        float num11 = num10 + num9;
        // With a line height of 20 and a text width of 900, the box is 75 + 400 + 45 = 520 wide
        // and 75 + 2 * 20 = 115 tall.
        this.msgBox.localScale = new Vector3((num10 + num9) + num3, num10 + (num8 * num6), 50f);
        this.nameEnabled = (num10 + (num8 * num6)) + 33f;
        float num12 = 3f;
        // In nameEnabled, the atmosphere is placed beside the box, the box is pivoted right, the
        // sprite is MsgBox and the text is black. In idPosition, the atmosphere is hidden, the box
        // is pivoted left, the sprite is MsgBox_Red and the text is blue.
        if (messageState == MESSAGESTATE.nameEnabled)
        {
            // The box anchor moves left by 40 per unit of idPosition, then right by nine times the
            // texture's x scale plus a margin of 3.
            float num13 = -(this.idPosition * 40f) + (9f * this.cbj.transform.localScale.x) + num12;
            // The atmosphere moves down by one line height for each extra text line.
            this.atmosphere.localPosition = new Vector3(-this.idPosition * 41f + this.cbj.transform.localScale.x, 55f - (num8 * num6), 0f);
            this.atmosphere.localScale = Vector3.one;
            this.cbj.transform.localPosition = new Vector3(0f, 55f, 0f);
            this.iconSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
            // The label starts 5 left of the box anchor and sits half the box height below the
            // label's own y scale.
            this.msgLabel.transform.localPosition = new Vector3((float)(num13 - 5f), this.msgLabel.transform.localScale.y - (this.msgBox.localScale.y / 2f), 0f);
            this.msgLabel.color = (Color)new Color32(0, 0, 0, 0xff);
            this.msgBox.localPosition = new Vector3((num13), this.msgLabel.transform.localScale.y, 50f);
            (this.msgBox.gameObject.GetComponent<UISlicedSprite>()).spriteName = "MsgBox";
            (this.msgBox.gameObject.GetComponent<UISlicedSprite>()).pivot = UIWidget.Pivot.Right;
            this.msgBox.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0.0f));
            timeLabel.pivot = UIWidget.Pivot.Right;
            // The time label is right-pivoted and placed to the right of the box anchor by the
            // padding plus the text width, at a fixed y of 105.
            timeLabel.transform.localPosition = new Vector3((msgBox.localPosition.x + num11), 105f, 0f);
        }
        else if (messageState == MessageItem.MESSAGESTATE.idPosition)
        {
            // Uses the same anchor as the other branch but without the texture term. Its negation
            // below puts the box on the opposite side.
            float num13 = -(this.idPosition * 40f) + num12;
            // A zero scale hides the atmosphere and its icon without disabling them.
            this.atmosphere.localScale = Vector3.zero;
            this.cbj.transform.localPosition = new Vector3(0, 0, 0);
            this.iconSprite.transform.localPosition = new Vector3(0, 0, 0);
            // The label x is the box anchor minus the full box width, plus 5 and the 45 padding.
            this.msgLabel.transform.localPosition = new Vector3((float)(-num13 - this.msgBox.localScale.x + 5f + num3), this.msgLabel.transform.localScale.y - (this.msgBox.localScale.y / 2f), 0f);
            this.msgLabel.color = (Color)new Color32(0x13, 0x4a, 0x89, 0xff);
            this.msgBox.localPosition = new Vector3((-num13), this.msgLabel.transform.localScale.y, 50f);
            (this.msgBox.gameObject.GetComponent<UISlicedSprite>()).spriteName = "MsgBox_Red";
            (this.msgBox.gameObject.GetComponent<UISlicedSprite>()).pivot = UIWidget.Pivot.Left;
            this.msgBox.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0.0f));
            timeLabel.pivot = UIWidget.Pivot.Left;
            // Mirrors the other branch: the time label is the same distance from the box anchor,
            // but to the left of it and left-pivoted.
            timeLabel.transform.localPosition = new Vector3((msgBox.localPosition.x - num11), 105f, 0f);
        }

        // This is set after both branches, so the message label ends up left-pivoted in either
        // layout.
        this.msgLabel.pivot = UIWidget.Pivot.Left;
    }

    /// <summary>
    /// Destroys only the texture and label components, not their GameObjects. Passing true also
    /// allows destroying asset objects, so this should only be called on scene instances.
    /// </summary>
    public void Release()
    {
        UnityEngine.Object.DestroyImmediate(this.cbj, true);
        UnityEngine.Object.DestroyImmediate(this.msgLabel, true);
    }

    private string GetString_DateTime(string strRecvedTime)
    {
        // Parsed with the current culture's rules; an invalid string throws FormatException.
        DateTime recvedTime = Convert.ToDateTime(strRecvedTime);
        DateTime now = GlobalData.GetServerTime();
        string result;
        // Compares day, month and year against server time rather than local time. A message from
        // the previous day therefore gets the date format even if it arrived only minutes ago.
        if (recvedTime.Day != now.Day || recvedTime.Month != now.Month || recvedTime.Year != now.Year)
        {
            result = recvedTime.ToString(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MsgTimeFormatDate));
        }
        else
        {
            result = recvedTime.ToString(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MsgTimeFormatToday));
        }
        // After formatting, the AM and PM designators are replaced with texts from the same text
        // table.
        result = result.Replace(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MsgTimeAM), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MsgTimeAMText));
        result = result.Replace(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MsgTimePM), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MsgTimePMText));
        return result;
    }

    /// <summary>
    /// Selects the layout in SetComponents. The members share their names with the two float fields
    /// but are separate symbols.
    /// </summary>
    public enum MESSAGESTATE
    {
        idPosition,
        nameEnabled
    }
}
