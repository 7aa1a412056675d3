/// <summary>
/// Folders of the sound effects under NxSoundMgr's "SFX/" resources, one per group of effects.
/// </summary>
public static class SndPath
{
	public const string GUI = "GUI/";
}
