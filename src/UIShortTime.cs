/// <summary>
/// Short-time popup kinds; ClubPlay passes the member names as the popup prefab and reply names.
/// </summary>
public class UIShortTime
{
	public enum eUI
	{
		JUST_MESSAGE,
		MATCH_ROOM_PASSWORD
	}
}
