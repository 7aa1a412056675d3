/// <summary>
/// Ids of the club user info card's buttons and headers; ClubPlay uses the member names as child
/// object names and as label parts.
/// </summary>
public class TextDesc
{
	public enum ButtonTextId
	{
		CLUBPLAY_USER_INFO_REQ_MIDDLE,
		CLUBPLAY_USER_INFO_KICK,
		CLUBPLAY_USER_INFO_CLOSE,
		CLUB_ICON_READY
	}

	public enum HeaderTextId
	{
		CLUBPLAY_USER_INFO_CLUBCHIEF,
		CLUBPLAY_USER_INFO_CLUBNAME,
		CLUBPLAY_USER_INFO_LEVELCLASS,
		CLUB_SCOREBOARD_MVP
	}
}
