/// <summary>
/// The only member is 1, so default(euStatus) is 0 and names no member.
/// </summary>
public enum euStatus
{
    idPosition = 1
}
