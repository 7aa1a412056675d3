/// <summary>
/// Name parts of the popup buttons that the BtnProc_* handlers test (ProfileBox_SelectAvata). The
/// first commit holds no value for them: each string is its own name.
/// </summary>
public static class BtnProcessTable
{
	public const string STRING_OK = nameof(STRING_OK);
	public const string STRING_CANCEL = nameof(STRING_CANCEL);
}
