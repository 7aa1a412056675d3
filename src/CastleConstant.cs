/// <summary>
/// Seat constants of the club room info (ClubList.ClubRooomInfo). PLAYER_MAX is the number of
/// seats, one per avatar position of ClubPlay; NONE_SET is a seat with no ready state given.
/// </summary>
public static class CastleConstant
{
	public const int PLAYER_MAX = 5;

	public enum READY_STATE
	{
		NONE_SET
	}
}
