/// <summary>
/// Keys of the player's counted items. The value is not in the first commit, so it follows the
/// rule of the other constant tables (see SoundConstants): a string is its own name.
/// </summary>
public static class DeckData
{
	public const string _friend = "_friend";
	public const string atk = "atk";
}
