/// <summary>
/// Request type codes sent with inventory requests (DataProtocol.FreeControl). The code numbers are
/// not in the first commit; like the constant-table stand-in (j.SelectionStream) a number reads 1.
/// </summary>
public static class SERVER_CODE
{
	// Sending a memo to the mailbox of another member (ProfileBox.SendPresentMemo).
	public static readonly int MSGBOX_INSERT = j.SelectionStream.ShowForm(0);
}
