/// <summary>
/// Twelve states valued 0 to 11 by position; reordering changes stored numbers.
/// </summary>
public enum eFriendInfo_STATE
{
    idPosition,
    nameEnabled,
    dataCount,
    childLock,
    nextQuery,
    childFilter,
    queryInstance,
    lastColor,
    lastWindow,
    nextContainer,
    pathInstance,
    reasonMap
}
