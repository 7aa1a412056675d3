using LitJson;

/// <summary>
/// The signed-in player of the outside sign-in service (GlobalData.personalInfo); made anew at
/// start and at each log-out, filled by SetLocalUser from the service's local-user reply.
/// </summary>
public class NXUserData
{
	public string dataCount;    // first field sent with the service request
	public string childLock;    // second field sent with the service request
	public string lastColor;    // third field sent with the service request
	public string nextQuery;    // name shown to the player

	/// <summary>
	/// Takes the fields of the local-user JSON; each is read under the key of its own name, and a
	/// key that is missing leaves its field as it was.
	/// </summary>
	public void SetLocalUser(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return;
		}
		JsonData data = JsonMapper.ToObject(json);
		if (!data.IsObject)
		{
			return;
		}
		dataCount = Read(data, nameof(dataCount), dataCount);
		childLock = Read(data, nameof(childLock), childLock);
		lastColor = Read(data, nameof(lastColor), lastColor);
		nextQuery = Read(data, nameof(nextQuery), nextQuery);
	}

	static string Read(JsonData data, string key, string current)
	{
		return data.ContainsKey(key) && data[key] != null ? data[key].ToString() : current;
	}
}
