/// <summary>
/// One row of the client string table (ClientStringTable): its text.
/// </summary>
public struct StringTableData
{
	public string aeh;
}
