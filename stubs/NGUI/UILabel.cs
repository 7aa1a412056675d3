// Stand-in for NGUI's UILabel (NGUI is not in the first commit): a widget printing text in a font.
// It keeps the text and print settings (a label given no font has a blank one), wraps the text to lineWidth and reports its printed size; nothing is drawn.
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mMaxLineWidth = 0;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] bool mEncoding = true;
	[SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mPassword = false;

	/// <summary>The scene gave each label a font: a label given none prints in a blank font asset.</summary>
	public UIFont font
	{
		get { if (mFont == null) mFont = Resources.Load("UIFont", typeof(UIFont)) as UIFont; return mFont; }
		set { mFont = value; }
	}

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>NGUI 3's name of text.</summary>
	public string value { get { return text; } set { text = value; } }

	/// <summary>Widest a line may be, in pixels; 0 means no wrapping.</summary>
	public int lineWidth { get { return mMaxLineWidth; } set { mMaxLineWidth = value; } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
	public UIFont.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

	/// <summary>A password label prints one '*' for each character of its text.</summary>
	public bool password { get { return mPassword; } set { mPassword = value; } }

	public override Material material { get { return font.material ?? base.material; } set { base.material = value; } }

	/// <summary>The text as printed: starred when a password, wrapped to lineWidth and cut to maxLineCount lines.</summary>
	public string processedText { get { return Wrap(mPassword ? new string('*', mText.Length) : mText); } }

	/// <summary>Printed size in font heights (the transform's scale makes it pixels).</summary>
	public override Vector2 relativeSize
	{
		get
		{
			Vector2 size = font.CalculatePrintedSize(processedText, mEncoding, mSymbols);
			size.x = Mathf.Max(size.x, 0.01f);
			size.y = Mathf.Max(size.y, 1f);
			return size;
		}
	}

	/// <summary>Breaks lines wider than lineWidth at their last space (or, in a long word, before the
	/// character that does not fit) and keeps at most maxLineCount lines.</summary>
	string Wrap(string s)
	{
		float scale = transform != null ? transform.localScale.x : 1f;
		float width = (mMaxLineWidth > 0 && scale > 0f) ? mMaxLineWidth / scale : 0f;
		StringBuilder sb = new StringBuilder();
		int lines = 1, lineStart = 0, lastSpace = -1;
		float x = 0f;
		for (int i = 0; i < s.Length; ++i)
		{
			char c = s[i];
			int skip = (mEncoding && c == '[') ? UIFont.ParseSymbol(s, i) : 0;
			if (skip > 0) { sb.Append(s, i, skip); i += skip - 1; continue; }
			if (c != '\n' && (width <= 0f || x + UIFont.Advance(c) <= width || x == 0f))
			{
				if (c == ' ') lastSpace = sb.Length;
				sb.Append(c); x += UIFont.Advance(c);
				continue;
			}
			if (mMaxLineCount > 0 && lines == mMaxLineCount)
			{
				if (c != '\n' && c != ' ' && lastSpace > lineStart) sb.Length = lastSpace;
				break;
			}
			++lines;
			if (c == '\n' || c == ' ') { sb.Append('\n'); lineStart = sb.Length; lastSpace = -1; x = 0f; continue; }
			if (lastSpace > lineStart) { sb[lastSpace] = '\n'; lineStart = lastSpace + 1; }
			else { sb.Append('\n'); lineStart = sb.Length; }
			lastSpace = -1;
			sb.Append(c);
			x = 0f;
			string line = sb.ToString(lineStart, sb.Length - lineStart);
			for (int k = 0; k < line.Length; ++k)
			{
				int n = (mEncoding && line[k] == '[') ? UIFont.ParseSymbol(line, k) : 0;
				if (n > 0) k += n - 1; else x += UIFont.Advance(line[k]);
			}
		}
		return sb.ToString();
	}
}
