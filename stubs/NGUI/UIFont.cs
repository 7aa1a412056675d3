// Stand-in for NGUI's UIFont (NGUI is not in the first commit). There is no font art, so measuring uses a plain
// advance in units of the font height: 1/2 for a narrow (Latin) character, 1 for a wide one (Hangul, CJK, full-width).
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	[SerializeField] Material mMat;

	public Material material { get { return mMat; } set { mMat = value; } }

	/// <summary>Width of one character in font heights.</summary>
	public static float Advance(char c)
	{
		return (c >= 0x1100 && c <= 0x11FF) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
			|| (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFF00 && c <= 0xFF60) ? 1f : 0.5f;
	}

	/// <summary>Length of an NGUI colour code ([rrggbb] or [-]) starting at index, or 0.</summary>
	public static int ParseSymbol(string text, int index)
	{
		if (index + 2 < text.Length && text[index] == '[' && text[index + 1] == '-' && text[index + 2] == ']') return 3;
		if (index + 7 < text.Length && text[index] == '[' && text[index + 7] == ']')
		{
			for (int i = 1; i < 7; ++i) if (System.Uri.IsHexDigit(text[index + i]) == false) return 0;
			return 8;
		}
		return 0;
	}

	/// <summary>Size of the printed text in font heights: the widest line by the number of lines.
	/// With encoding on, colour codes take no room.</summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float x = 0f, maxX = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '\n') { maxX = Mathf.Max(maxX, x); x = 0f; ++lines; continue; }
			if (c < ' ') continue;
			if (encoding && c == '[')
			{
				int skip = ParseSymbol(text, i);
				if (skip > 0) { i += skip - 1; continue; }
			}
			x += Advance(c);
		}
		maxX = Mathf.Max(maxX, x);
		return new Vector2(maxX, lines);
	}
}
