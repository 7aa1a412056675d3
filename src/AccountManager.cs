/// <summary>
/// Lobby kinds of the club room list: ClubList asks the room list of the quick lobby or of the
/// room lobby and sends the kind as a number.
/// </summary>
public class AccountManager
{
	public enum LOBBY_TYPE
	{
		ROOM,
		QUICK
	}
}
