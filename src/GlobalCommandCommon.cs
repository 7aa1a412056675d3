/// <summary>
/// Command numbers Messenger sends with the friend notification and auto-friend requests. The
/// first commit gives no values, so they are numbered by position, each one distinct.
/// </summary>
public static class GlobalCommandCommon
{
	public static class eCOUSE_COMMAND
	{
		public const int CMD_COUCE_REGIST = 0;
		public const int CMD_COUCE_CANCLE = 1;
		public const int CMD_NORMAL_FRIEND = 2;
		public const int CMD_OTO_FRIEND = 3;
	}
}
