// File name differs from the class: ITEM.cs and Item.cs are one file name on case-insensitive systems.
/// <summary>
/// Item codes shared by the shop and the club: song levels as MusicInfo.levelNum gives them
/// (ClubPlay.SetClubMusic: 1 easy, 2 normal, 3 hard), the currency types of a price as the shops
/// switch on them (CashShop: 1 and 2; which one is gold is probable), and the request form of the
/// general pen-pal message (Item.4, DataProtocol.FormatView), whose number is not in the first
/// commit and reads 1, the number the constant-table stand-in gives for any id.
/// </summary>
public static class ITEM
{
	public const int EASYMUSIC = 1;
	public const int NORMALMUSIC = 2;
	public const int HARDMUSIC = 3;

	public const int PAYMENT_GOLD = 1;
	public const int PAYMENT_CASH = 2;

	public const int FORM_PFUSH = 1;
}
