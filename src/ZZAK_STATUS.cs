/// <summary>
/// Four statuses valued 0 to 3; reordering members changes their numbers.
/// </summary>
public enum ZZAK_STATUS
{
	idPosition,
	nameEnabled,
	dataCount,
	childLock
}
