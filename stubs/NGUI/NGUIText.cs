// Stand-in for NGUI's NGUIText (NGUI is not in the first commit): only the text alignment that labels take.
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}
