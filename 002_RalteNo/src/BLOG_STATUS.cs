/// <summary>Album mode of the profile blog.</summary>
public enum BLOG_STATUS
{
	NORMAL,
	PHOTO,
	PRESENT_CLOTH,
	ONLINE_CAM,
}
