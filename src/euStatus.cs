/// <summary>
/// The only member is 1, so default(euStatus) is 0 and names no member.
/// </summary>
public enum euStatus
{
    idPosition = 1,
    // States that callers name, after the one above.
    BLOCK_FRIEND,
    BROAD_GET_DONE,
    TUTO_PRESENT_ITEMS,
}
