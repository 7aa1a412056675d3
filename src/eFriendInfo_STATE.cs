/// <summary>
/// Twelve states valued 0 to 11 by position; reordering changes stored numbers. The four interest
/// ranking states that MessageNetworkManager names follow them (12 to 15).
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
    reasonMap,
    eFriendInfo_STATE_HelpKing,
    eFriendInfo_STATE_WinRuby,
    eFriendInfo_STATE_HighWinMouse,
    eFriendInfo_STATE_ChallengeKing
}
