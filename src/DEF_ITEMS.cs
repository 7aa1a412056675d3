/// <summary>
/// Keys of the default items (male and female hair, costume and the rest) in the item tables.
/// The values themselves are not in the first commit: each key stands under its own name, so
/// keys never collide and a value written under a key is read back under it.
/// </summary>
public static class DEF_ITEMS
{
	public const string EMPTY = "";
	public const string idPosition = nameof(idPosition);
	public const string nameEnabled = nameof(nameEnabled);
	public const string dataCount = nameof(dataCount);
	public const string childLock = nameof(childLock);
	public const string nextQuery = nameof(nextQuery);
	public const string childFilter = nameof(childFilter);
	public const string queryInstance = nameof(queryInstance);
	public const string lastColor = nameof(lastColor);
	public const string reasonMap = nameof(reasonMap);
	public const string pathInstance = nameof(pathInstance);
	public const string MALE_DEFAULT = nameof(MALE_DEFAULT);
	public const string FEMALE_DEFAULT = nameof(FEMALE_DEFAULT);
}
