/// <summary>
/// The friend data of the signed-in player (GlobalData.friendInfo); made anew at start and at
/// each log-out.
/// </summary>
public class NxFriendData
{
}
