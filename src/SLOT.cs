/// <summary>
/// Post-box slots of the memo request (DataProtocol.FreeControl): the pester memo goes to DEFAULT_SLOT. Its number
/// is not in the first commit and reads 1, the number the constant-table stand-in gives for any id.
/// </summary>
public static class SLOT
{
	public const int DEFAULT_SLOT = 1;
}
