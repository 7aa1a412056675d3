/// <summary>
/// Eight sort orders valued 0 to 7 in declaration order.
/// </summary>
public enum eSORT_TYPE
{
	idPosition,
	nameEnabled,
	dataCount,
	childLock,
	nextQuery,
	childFilter,
	queryInstance,
	lastColor
}
