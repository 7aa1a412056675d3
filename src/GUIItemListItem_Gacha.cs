/// <summary>
/// Stand-in for the hidden gacha list setting Item reads: item codes below SAFETY_ZONE are the gacha stones that
/// carry the choice marker. Its value is not in the first commit and is not to be guessed; like j.SelectionStream,
/// a number asked of it is 1.
/// </summary>
public static class GUIItemListItem_Gacha
{
	public static readonly int SAFETY_ZONE = 1;
}
