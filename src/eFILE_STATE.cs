/// <summary>
/// Values 0 to 6 follow declaration order; inserting a member shifts every later one.
/// </summary>
public enum eFILE_STATE
{
	idPosition,
	nameEnabled,
	dataCount,
	childLock,
	nextQuery,
	childFilter,
	queryInstance,
	// The download states that DownProgress and FileDownLoader use.
	IDLE,
	NEED_CHECKING,
	DOWNLOAD_FINISHED,
	DOWNLOADING,
	NOMORE_CHECK,
}
