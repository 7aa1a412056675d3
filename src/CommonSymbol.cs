/// <summary>
/// Separators Messenger joins a date and time with. Their values are not in the first commit, so
/// they follow the rule of the other constant tables (see SoundConstants): a string is its own name.
/// </summary>
public static class CommonSymbol
{
	public const string Connection = "Connection";
	public const string Space = "Space";
	public const string Maohao = "Maohao";
}
