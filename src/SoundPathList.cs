/// <summary>
/// Named sound effects played through NxSoundMgr. Their file names are not in the first commit, so,
/// as in the constant tables, each entry is its own name.
/// </summary>
public static class SoundPathList
{
	public const string GAMEPLAY_GAMEGUEST_ROULETTE_OPEN = "GAMEPLAY_GAMEGUEST_ROULETTE_OPEN";
}
