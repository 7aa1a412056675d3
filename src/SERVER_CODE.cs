/// <summary>
/// Request type codes sent with inventory requests (DataProtocol.FreeControl). The code numbers are
/// not in the first commit; each reads 1, the number the constant-table stand-in gives for any id.
/// </summary>
public static class SERVER_CODE
{
	// Sending a memo to the mailbox of another member (ProfileBox.SendPresentMemo).
	public const int MSGBOX_INSERT = 1;
}
