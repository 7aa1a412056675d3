/// <summary>
/// Completion grades of a play record, lowest first. SelectMusic.SetPlayRecord shows the base marks
/// above NONE, the A mark above B, the AA mark above A and the AAA mark above ERROR.
/// </summary>
public static class PlayCompAverage
{
	public const int NONE = 0;
	public const int B = 1;
	public const int A = 2;
	public const int ERROR = 3;
}
