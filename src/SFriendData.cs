/// <summary>
/// A friend entry of the friend, invited and order lists: the friend's id and the name or
/// state text that goes with it.
/// </summary>
public struct SFriendData
{
	public string idPosition;
	public string nameEnabled;
}
