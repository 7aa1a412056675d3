/// <summary>
/// Item codes of the gift items that PresentItemHighCompare orders pair by pair. The first commit
/// holds no values for them (PresentItemLowerCompare reads its pair codes from the hidden table):
/// each stands under a distinct number of its own, outside the item codes, so no two collide and
/// no real item is taken for one.
/// </summary>
public static class ProtoCode
{
	public const int Gift_CoinStorage = -1;
	public const int Gift_DropGold = -2;
	public const int Gift_RuneGaugeRecover = -3;
	public const int Gift_Chameleon = -4;
	public const int Gift_QuestDandelionSoup = -5;
	public const int Gift_QuestBottlePostCard = -6;
	public const int Gift_QuestDandelionExtract = -7;
	public const int Gift_QuestBlueLetter = -8;
}
