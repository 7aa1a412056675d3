/// <summary>
/// Memo modes of the post-box request (DataProtocol.FreeControl, as SERVER_CODE.MSGBOX_INSERT): MODE_PFUSH is the
/// pester memo Item sends. Its number is not in the first commit and reads 1, the number the constant-table
/// stand-in gives for any id.
/// </summary>
public static class PHOTO
{
	public const int MODE_PFUSH = 1;
}
