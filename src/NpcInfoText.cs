/// <summary>
/// Stand-in for the hidden NPC settings table NetworkMyroom reads: its data is not in the first commit and is not
/// to be guessed; like j.SelectionStream, a number asked of it is 1.
/// </summary>
public static class NpcInfoText
{
	public static class ModifyPortraitNpc
	{
		// Minutes after which a portrait change asked of the NPC has run out.
		public static readonly int expiredTime = 1;
	}
}
