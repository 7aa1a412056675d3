/// <summary>
/// Resource names and addresses by key (an object name, a request address). The table is not in the
/// first commit; like the other hidden string tables it gives back a token of the key's own name.
/// </summary>
public static class ResourceData
{
	public static string GetResourceData(RESOURCE_DATA key)
	{
		return key.ToString();
	}
}
