/// <summary>
/// The poster ("broadcast") of a profile: poster id, post id, poster picture url and link url.
/// </summary>
public class BROADCAST_INFO
{
	public string idPosition;
	public string nameEnabled;
	public string dataCount;    // poster picture url
	public string childLock;    // poster link url

	public void Clear()
	{
		idPosition = null;
		nameEnabled = null;
		dataCount = null;
		childLock = null;
	}
}
