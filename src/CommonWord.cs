/// <summary>
/// Shared words that name an input source. The first commit holds no value for them: each string
/// is its own name. EN_BOARDINPUT names the blog board's write field (ProfileBoard.InputBoard).
/// </summary>
public static class CommonWord
{
	public const string EN_BOARDINPUT = nameof(EN_BOARDINPUT);
}
