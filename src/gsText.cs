/*
 * Puts text from the shared text table onto UI labels and shrinks labels to fit a width. The tab
 * helpers find UILabel components among a transform's children and look up a TextDescInfo by a
 * game object's name in the static idPosition map. They pass that id to LabelPrint, which fetches
 * the text through GlobalData.ResultTextLoad. When GlobalData.als is set, LabelPrint narrows the
 * label's x scale step by step until the printed width fits. The width helpers all measure width
 * the same way: printed font width times local x scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class gsText
{
    /// <summary>
    /// Maps object names to text ids. It is filled once by the static constructor and only read
    /// afterwards; a name missing from it leaves its label untouched.
    /// </summary>
    private static Dictionary<string, TextDescInfo> idPosition;
	
	static gsText()
	{
		gsText.idPosition = new Dictionary<string, TextDescInfo>
		{
			{
				j.PaneLoader.ShowForm(87743),
				(TextDescInfo)j.SelectionStream.ShowForm(101552)
			},

			{
				j.PaneLoader.ShowForm(87760),
				(TextDescInfo)j.SelectionStream.ShowForm(101556)
			},

			{
				j.PaneLoader.ShowForm(87789),
				(TextDescInfo)j.SelectionStream.ShowForm(101560)
			},

			{
				j.PaneLoader.ShowForm(87816),
				(TextDescInfo)j.SelectionStream.ShowForm(101564)
			},

			{
				j.PaneLoader.ShowForm(87876),
				(TextDescInfo)j.SelectionStream.ShowForm(101568)
			},

			{
				j.PaneLoader.ShowForm(87847),
				(TextDescInfo)j.SelectionStream.ShowForm(101572)
			},

			{
				j.PaneLoader.ShowForm(87932),
				(TextDescInfo)j.SelectionStream.ShowForm(101576)
			},

			{
				j.PaneLoader.ShowForm(87662),
				(TextDescInfo)j.SelectionStream.ShowForm(101580)
			},

			{
				j.PaneLoader.ShowForm(87694),
				(TextDescInfo)j.SelectionStream.ShowForm(101584)
			},

			{
				j.PaneLoader.ShowForm(87677),
				(TextDescInfo)j.SelectionStream.ShowForm(101588)
			},

			{
				j.PaneLoader.ShowForm(87722),
				(TextDescInfo)j.SelectionStream.ShowForm(101592)
			},

			{
				j.PaneLoader.ShowForm(112445),
				(TextDescInfo)j.SelectionStream.ShowForm(101596)
			},

			{
				j.PaneLoader.ShowForm(66458),
				(TextDescInfo)j.SelectionStream.ShowForm(101600)
			},

			{
				j.PaneLoader.ShowForm(66384),
				(TextDescInfo)j.SelectionStream.ShowForm(101604)
			},

			{
				j.PaneLoader.ShowForm(66403),
				(TextDescInfo)j.SelectionStream.ShowForm(101608)
			},

			{
				j.PaneLoader.ShowForm(66437),
				(TextDescInfo)j.SelectionStream.ShowForm(101612)
			},

			{
				j.PaneLoader.ShowForm(66420),
				(TextDescInfo)j.SelectionStream.ShowForm(101616)
			},

			{
				j.PaneLoader.ShowForm(101757),
				(TextDescInfo)j.SelectionStream.ShowForm(101620)
			},

			{
				j.PaneLoader.ShowForm(101788),
				(TextDescInfo)j.SelectionStream.ShowForm(101624)
			},

			{
				j.PaneLoader.ShowForm(101819),
				(TextDescInfo)j.SelectionStream.ShowForm(101628)
			},

			{
				j.PaneLoader.ShowForm(101850),
				(TextDescInfo)j.SelectionStream.ShowForm(101632)
			},

			{
				j.PaneLoader.ShowForm(150473),
				(TextDescInfo)j.SelectionStream.ShowForm(101636)
			},

			{
				j.PaneLoader.ShowForm(150504),
				(TextDescInfo)j.SelectionStream.ShowForm(101640)
			},

			{
				j.PaneLoader.ShowForm(150533),
				(TextDescInfo)j.SelectionStream.ShowForm(101644)
			}
		};
	}

	/// <summary>
	/// Six consecutive talk numbers, starting at the base offset, map to six text ids. Any other
	/// number gives null.
	/// </summary>
	public static string GetBoardTalkName(int talkNum)
	{
		switch (talkNum - j.SelectionStream.ShowForm(101424))
		{
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(101428));
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(101432));
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(101436));
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(101440));
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(101444));
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(101448));
		default:
			return null;
		}
	}

	public static void SetThmemTalkButton(int tankNum, Transform tran)
	{
		// Only the first child that carries a UILabel gets the name; the loop breaks right after
		// it.
		for (int i = j.SelectionStream.ShowForm(101452); i < tran.GetChildCount(); i += j.SelectionStream.ShowForm(101460))
		{
			UILabel component = tran.GetChild(i).GetComponent<UILabel>();
			if (component != null)
			{
				gsText.LabelPrint(component, j.SelectionStream.ShowForm(101456), gsText.GetBoardTalkName(tankNum));
				break;
			}
		}
	}

	public static void SetTabButton_RhythmDate(GameObject obj, int lineWidth)
	{
		Transform transform = obj.transform;
		for (int i = j.SelectionStream.ShowForm(101464); i < transform.GetChildCount(); i += j.SelectionStream.ShowForm(101468))
		{
			UILabel component = transform.GetChild(i).GetComponent<UILabel>();
			if (component != null)
			{
				TextDescInfo desc;
				// The lookup uses obj's own name, not the child's. The loop stops at the first
				// label found, even when the name is not in the map.
				if (gsText.idPosition.TryGetValue(obj.name, out desc))
				{
					gsText.LabelPrint(component, lineWidth, desc);
				}
				break;
			}
		}
	}
	public static void SetTabButton_RhythmDate(GameObject obj)
	{
		// Passes a fixed default width.
		gsText.SetTabButton_RhythmDate(obj, j.SelectionStream.ShowForm(101472));
	}

	public static void SetTabButton_Item(UILabel[] ul)
	{
		for (int i = j.SelectionStream.ShowForm(101476); i < ul.Length; i += j.SelectionStream.ShowForm(101484))
		{
			TextDescInfo desc;
			// Each label is matched by its parent's name, so every label in the array must have a
			// parent.
			if (gsText.idPosition.TryGetValue(ul[i].transform.parent.name, out desc))
			{
				gsText.LabelPrint(ul[i], j.SelectionStream.ShowForm(101480), desc);
			}
		}
	}

	public static void SetLabelText(Transform trans, TextDescInfo text)
	{
		for (int i = j.SelectionStream.ShowForm(101488); i < trans.GetChildCount(); i += j.SelectionStream.ShowForm(101496))
		{
			Transform child = trans.GetChild(i);
			UILabel component = child.GetComponent<UILabel>();
			if (component != null)
			{
				gsText.LabelPrint(component, j.SelectionStream.ShowForm(101492), text);
				break;
			}
		}
	}

	public static void SetTabButton_PresentBox(Transform trans)
	{
		// Children are matched by their own names, then SetLabelText writes to the first label
		// among that child's own children.
		for (int i = j.SelectionStream.ShowForm(101500); i < trans.GetChildCount(); i += j.SelectionStream.ShowForm(101504))
		{
			Transform child = trans.GetChild(i);
			TextDescInfo text;
			if (gsText.idPosition.TryGetValue(child.name, out text))
			{
				gsText.SetLabelText(child, text);
			}
		}
	}

	public static void SetTabButton_CashShop(Transform trans)
	{
		for (int i = j.SelectionStream.ShowForm(101508); i < trans.GetChildCount(); i += j.SelectionStream.ShowForm(101516))
		{
			Transform child = trans.GetChild(i);
			UILabel component = child.GetComponent<UILabel>();
			// Unlike the other tab helpers, this does not stop at the first label: every child
			// label whose own name is in the map gets its text.
			if (component != null)
			{
				TextDescInfo desc;
				if (gsText.idPosition.TryGetValue(child.name, out desc))
				{
					gsText.LabelPrint(component, j.SelectionStream.ShowForm(101512), desc);
				}
			}
		}
	}

	public static float GetLabelWidth(UILabel label)
	{
		// Printed font width times local x scale, so lowering the scale lowers the result.
		return (float)(label.font.CalculatePrintedSize(label.text, label.supportEncoding, label.symbolStyle).x * (double)label.transform.localScale.x);
	}

	public static void SetLabelBox(UILabel label, UISlicedSprite us, float addWidth)
	{
		float labelWidth = gsText.GetLabelWidth(label);
		Vector3 localScale = us.transform.localScale;
		// Only x is resized, to the label width plus addWidth; y and z keep their values.
		us.transform.localScale = new Vector3(labelWidth + addWidth, localScale.y, localScale.z);
	}

	public static void SetLabelBox(UILabel label, UISlicedSprite us)
	{
		// Passes a fixed default margin.
		gsText.SetLabelBox(label, us, j.SelectionStream.gpp(101520));
	}

	public static void ResizeLabel(UILabel ul, float lineWidth)
	{
		// The width is truncated to an int before the comparison. With lineWidth 100, a width of
		// 100.7 counts as 100 and needs no shrinking.
		int num = (int)gsText.GetLabelWidth(ul);
		float y = ul.transform.localScale.y;
		while ((float)num > lineWidth)
		{
			// Each pass lowers x by a fixed step and keeps the original y; z is reset to a
			// constant.
			ul.transform.localScale = new Vector3(ul.transform.localScale.x - j.SelectionStream.gpp(101524), y, j.SelectionStream.gpp(101528));
			num = (int)gsText.GetLabelWidth(ul);
		}
	}

	/// <summary>
	/// Re-anchors the label: each TextAnchor has the widget pivot of the same place (MiddleLeft
	/// gives Left), in the same order.
	/// </summary>
	public static void ResizeLabel(UILabel ul, TextAnchor anchor)
	{
		ul.pivot = (UIWidget.Pivot)(int)anchor;
	}

	public static void ResizeLabel2(UILabel ul, float lineWidth)
	{
		int num = (int)gsText.GetLabelWidth(ul);
		while ((float)num > lineWidth)
		{
			// Unlike ResizeLabel, both x and y shrink by fixed steps on each pass, and z is reset.
			ul.transform.localScale = new Vector3(ul.transform.localScale.x - j.SelectionStream.gpp(101532), ul.transform.localScale.y - j.SelectionStream.gpp(101536), j.SelectionStream.gpp(101540));
			num = (int)gsText.GetLabelWidth(ul);
		}
	}

	public static void LabelPrint(UILabel label, int width, string text)
	{
		// Fitting runs only when GlobalData.als is set; otherwise the text is assigned at the
		// label's current scale.
		if (GlobalData.als)
		{
			float y = label.transform.localScale.y;
			// The new text is measured rather than label.text, because the new text is assigned
			// only after fitting.
			int num = (int)(label.font.CalculatePrintedSize(text, label.supportEncoding, label.symbolStyle).x * (double)label.transform.localScale.x);
			// The scale only ever goes down here, so a label shrunk for long text stays narrow
			// when it later gets shorter text.
			while (num > width)
			{
				label.transform.localScale = new Vector3(label.transform.localScale.x - j.SelectionStream.gpp(101544), y, j.SelectionStream.gpp(101548));
				num = (int)(label.font.CalculatePrintedSize(text, label.supportEncoding, label.symbolStyle).x * (double)label.transform.localScale.x);
			}
		}
		label.text = text;
	}

	/// <summary>
	/// Sets the label to format with text in place of {0} (for example "x{0}" and "3" give "x3").
	/// </summary>
	public static void LabelPrint(UILabel label, string format, string text)
	{
		label.text = string.Format(format, text);
	}

	public static void LabelPrint(UILabel ul, int width, TextDescInfo desc)
	{
		// An id that is absent from the table gives null, and that null is passed on as the text.
		string textDesc = GlobalData.ResultTextLoad.GetTextDesc(desc);
		gsText.LabelPrint(ul, width, textDesc);
	}
}
