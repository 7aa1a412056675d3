/// <summary>
/// The playing user as the play scene reads it (GlobalData.g_stUserInfo): SNS id (empty when
/// none), user id (guest ids start with 'G') and the device object id (empty when none).
/// </summary>
public class StUserInfo
{
	public string snsID    = string.Empty;
	public string userID   = string.Empty;
	public string objectID = string.Empty;
}
