/// <summary>
/// Item codes of the message traffic (ProfileBox.SendPresentMemo sends the memo item's code). The
/// number is not in the first commit; it reads 1, the number the constant-table stand-in gives.
/// </summary>
public static class csTrafficMgr
{
	// Item code of a memo.
	public const int efj = 1;
}
