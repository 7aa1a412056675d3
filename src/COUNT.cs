/// <summary>
/// Named small counts, used as plain numbers and as case labels (GamePlay.SetCoupleTime_Heart).
/// </summary>
public static class COUNT
{
	public const int ZERO = 0;
	public const int ONE = 1;
	public const int TWO = 2;
	public const int THREE = 3;
	public const int FOUR = 4;
	public const int FIVE = 5;
	public const int SIX = 6;
	public const int SEVEN = 7;
}
