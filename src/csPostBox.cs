/// <summary>
/// Mailbox limits (ProfileBox.SendPresentMemo). The number is not in the first commit; it reads 1,
/// the number the constant-table stand-in gives for any id.
/// </summary>
public static class csPostBox
{
	// Free mailbox slots a memo needs (compared with PlayHeartManager.lastWindow).
	public const int efn = 1;
}
