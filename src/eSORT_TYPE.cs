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
	lastColor,
	// Sort orders that callers name, after the eight above.
	DIARY,
	MATCH_BOARD,
	MATCH_INTER,
	MATCH_LIST,
	MATCH_TABLE,
	MATCH_TOGE,
	MATCH_USER_CHAT,
	MY_BOARD,
	MY_ROOM,
	PROFILE_ZB,
}
