/// <summary>
/// Payment type of a use-item request (DataProtocol.AttachSolution). The blog camera is paid from
/// PHM.lastWindow, the currency type 1 of the shops (ProfileBox_SelectAvata).
/// </summary>
public enum eCOST_TYPE
{
	eCOST_TYPE_BLOG_CAMERA = 1,
}
