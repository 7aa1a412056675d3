/*
 * Holds a text table keyed by TextDescInfo and fills placeholders in its entries. TextTableLoad
 * reads a tab-separated text asset into dicLabelInfo. UpdateDicLabelInfo does the same after
 * clearing the map first. Plural words and ordinal suffixes are switched on only when the loaded
 * key equals dataCount. The GetTextDesc, GetTextPlural and GetTextOrdinal overloads look an id up,
 * return null when it is absent, and replace up to three fixed placeholder tokens with their
 * arguments, in order. A load must run before any lookup, because dicLabelInfo starts out null.
 */
using System;
using System.Collections.Generic;

public partial class TextLoad
{
    /// <summary>
    /// Resource key of the table loaded last, copied from GlobalData.glDescKey on each load.
    /// </summary>
    private string idPosition;
    /// <summary>
    /// Id-to-text map shared by every lookup. It is created on the first load and reused after
    /// that, so entries from an earlier table remain unless UpdateDicLabelInfo clears them.
    /// </summary>
    public Dictionary<TextDescInfo, string> dicLabelInfo;
	public string nameEnabled;
    /// <summary>
    /// The one table key that turns on plural and ordinal handling when it equals the loaded key.
    /// </summary>
    private string dataCount;
    /// <summary>
    /// Plural replacement pairs (text to find, text to put in) that become pluralTable for that one
    /// table.
    /// </summary>
    private Dictionary<string, string> codeTable;
    /// <summary>
    /// Ordinal suffixes that become ordinalSuffixes for that one table; the list has four entries.
    /// </summary>
    private string[] codeList;
    /// <summary>
    /// Null unless the matching table is loaded. GetTextPlural checks for null before it calls
    /// ReplacePurural, which reads this table directly.
    /// </summary>
    private Dictionary<string, string> pluralTable;
    private string[] ordinalSuffixes;
    

    /// <summary>
    /// Only fixed data is filled here; no text is loaded until TextTableLoad runs.
    /// </summary>
    public TextLoad()
    {
        this.idPosition = string.Empty;
        this.dataCount = j.PaneLoader.ShowForm(150269);
        this.codeTable = new Dictionary<string, string>
        {
            {
                j.PaneLoader.ShowForm(103662),
                j.PaneLoader.ShowForm(150288)
            },

            {
                j.PaneLoader.ShowForm(103530),
                j.PaneLoader.ShowForm(150299)
            },

            {
                j.PaneLoader.ShowForm(33389),
                j.PaneLoader.ShowForm(150312)
            },

            {
                j.PaneLoader.ShowForm(150325),
                j.PaneLoader.ShowForm(150332)
            },

            {
                j.PaneLoader.ShowForm(150341),
                j.PaneLoader.ShowForm(150354)
            },

            {
                j.PaneLoader.ShowForm(150367),
                j.PaneLoader.ShowForm(150376)
            },

            {
                j.PaneLoader.ShowForm(150387),
                j.PaneLoader.ShowForm(150398)
            },

            {
                j.PaneLoader.ShowForm(150411),
                j.PaneLoader.ShowForm(150418)
            },

            {
                j.PaneLoader.ShowForm(150427),
                j.PaneLoader.ShowForm(150440)
            }
        };
        this.codeList = new string[]
		{
			j.PaneLoader.ShowForm(150453),
			j.PaneLoader.ShowForm(150458),
			j.PaneLoader.ShowForm(150463),
			j.PaneLoader.ShowForm(150468)
		};
    }
    
    public void UpdateDicLabelInfo()
    {
        // Clearing before the reload drops ids the new table lacks; TextTableLoad on its own only
        // adds or overwrites entries.
        if (this.dicLabelInfo != null)
        {
            this.dicLabelInfo.Clear();
        }
        this.TextTableLoad();
    }

	public string GetTextDesc(TextDescInfo eIndex)
	{
		string empty = string.Empty;
		// The out value is discarded and the text is read again through the indexer. A missing id
		// returns null instead of throwing.
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			return this.dicLabelInfo[eIndex];
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, int iIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			// Replace rewrites every occurrence of the first placeholder, not only the first one.
			text = text.Replace(j.PaneLoader.ShowForm(23145), iIndex.ToString());
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, float fIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			// float.ToString() formats with the current culture, so the decimal separator can
			// differ between machines.
			text = text.Replace(j.PaneLoader.ShowForm(23145), fIndex.ToString());
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, int iIndex1, int iIndex2)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), iIndex1.ToString());
			text = text.Replace(j.PaneLoader.ShowForm(150259), iIndex2.ToString());
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, string strIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), strIndex);
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, string strIndex, int iIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), strIndex);
			text = text.Replace(j.PaneLoader.ShowForm(150259), iIndex.ToString());
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, int iIndex, string strIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), iIndex.ToString());
			text = text.Replace(j.PaneLoader.ShowForm(150259), strIndex);
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, string strIndex1, string strIndex2)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), strIndex1);
			// The replacements run in order. If strIndex1 itself contains the second token, this
			// line rewrites that token as well.
			text = text.Replace(j.PaneLoader.ShowForm(150259), strIndex2);
			return text;
		}
		return null;
	}

	public string GetTextDesc(TextDescInfo eIndex, string strIndex1, string strIndex2, string strIndex3)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), strIndex1);
			text = text.Replace(j.PaneLoader.ShowForm(150259), strIndex2);
			text = text.Replace(j.PaneLoader.ShowForm(150264), strIndex3);
			return text;
		}
		return null;
	}

    /// <summary>
    /// Only the first key, in dictionary enumeration order, that passes the IndexOf test is
    /// replaced, everywhere it occurs, and the method returns at once. Later keys are never tried.
    /// Text with no matching key comes back unchanged.
    /// </summary>
    public string ReplacePurural(string text)
    {
        using (Dictionary<string, string>.Enumerator enumerator = this.pluralTable.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, string> current = enumerator.Current;
                if (text.IndexOf(current.Key) >= j.SelectionStream.ShowForm(101388))
                {

                    return text.Replace(current.Key, current.Value);
                }
            }
        }
        return text;
    }

	public string GetTextPlural(TextDescInfo eIndex, int iIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), iIndex.ToString());
			// The count is substituted before the plural swap, so the plural keys are matched
			// against the finished sentence. The swap happens only when the plural table is loaded
			// and the count is above the threshold.
			if (this.pluralTable != null && iIndex > j.SelectionStream.ShowForm(101392))
			{
				text = this.ReplacePurural(text);
			}
			return text;
		}
		return null;
	}

	public string GetTextPlural(TextDescInfo eIndex, string strIndex, int iIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			text = text.Replace(j.PaneLoader.ShowForm(23145), strIndex);
			text = text.Replace(j.PaneLoader.ShowForm(150259), iIndex.ToString());
			// The second placeholder holds the count here, and that count alone decides the plural
			// swap.
			if (this.pluralTable != null && iIndex > j.SelectionStream.ShowForm(101396))
			{
				text = this.ReplacePurural(text);
			}
			return text;
		}
		return null;
	}

	public string GetTextPlural(TextDescInfo eIndex, string strIndex)
	{
		int num;
		// A numeric string such as "12" goes to the int overload so it can take plural forms.
		// Input like "abc", "" or null falls back to plain substitution.
		if (int.TryParse(strIndex, out num))
		{
			return this.GetTextPlural(eIndex, num);
		}
		return this.GetTextDesc(eIndex, strIndex);
	}

	public string GetTextOrdinal(TextDescInfo eIndex, int iIndex)
	{
		string empty = string.Empty;
		if (this.dicLabelInfo.TryGetValue(eIndex, out empty))
		{
			string text = this.dicLabelInfo[eIndex];
			string arg;
			// Without suffixes (any table except the plural one) the bare number is used.
			if (this.ordinalSuffixes != null)
			{
				// Numbers past the end of the list share one fallback entry. With the four
				// suffixes, 2 gives "2" + ordinalSuffixes[2], while 7 uses the fallback entry.
				// iIndex must be zero or more to index the array.
				if (iIndex >= this.ordinalSuffixes.Length)
				{
					arg = iIndex + this.ordinalSuffixes[j.SelectionStream.ShowForm(101400)];
				}
				else
				{
					arg = iIndex + this.ordinalSuffixes[iIndex];
				}
			}
			else
			{
				arg = iIndex.ToString();
			}
			text = text.Replace(j.PaneLoader.ShowForm(23145), arg);
			return text;
		}
		return null;
	}
	/// <summary>
	/// Loads the text table (the text asset GlobalData.glDescKey) into dicLabelInfo: one line per
	/// text, the id (a TextDescInfo name or number), a tab, then the text. The table named by
	/// dataCount also takes the plural words (codeTable) and ordinal endings (codeList).
	/// </summary>
	public void TextTableLoad()
	{
		// Created once; later loads write into the same map.
		if (this.dicLabelInfo == null)
		{
			this.dicLabelInfo = new Dictionary<TextDescInfo, string>();
		}
		this.idPosition = GlobalData.glDescKey;
		// Plural and ordinal data are chosen before the asset loads, so they follow the key even
		// when the asset is missing.
		bool withPlural = this.idPosition == this.dataCount;
		this.pluralTable = withPlural ? this.codeTable : null;
		this.ordinalSuffixes = withPlural ? this.codeList : null;
		UnityEngine.TextAsset asset = UnityEngine.Resources.Load(this.idPosition, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		// A missing asset leaves dicLabelInfo exactly as it was.
		if (asset == null || asset.text == null)
		{
			return;
		}
		foreach (string line in asset.text.Split('\n'))
		{
			int tab = line.IndexOf('\t');
			TextDescInfo id;
			// Lines with no tab, or with the tab first (an empty id), are skipped, as are ids that
			// fail to parse. Enum.TryParse accepts both names and numeric strings, so "5" gives
			// (TextDescInfo)5 even when no member has that value.
			if (tab <= 0 || !Enum.TryParse<TextDescInfo>(line.Substring(0, tab).Trim(), out id))
			{
				continue;
			}
			// A later duplicate id overwrites the earlier one. TrimEnd removes the carriage return
			// left by CRLF line endings, and the literal two-character backslash-n becomes a real
			// line break. For example, "5\tA\\nB\r" stores A, a newline, then B.
			this.dicLabelInfo[id] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}
}
