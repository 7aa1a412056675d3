/// <summary>
/// The screen size that the shop windows were laid out for (UnlockWndScript, UnlockWndScript_Frame), 9:16 as the cash
/// shop's own base ratio (CashShop.Start: 9.0f / 16.0f).
/// </summary>
public static class DEF
{
	public const float FLOAT_WIDTH_SIZE = 720f;
	public const float FLOAT_HEIGHT_SIZE = 1280f;
}
