/// <summary>Album mode of the profile blog. ProfileBox.SetAlbumMode (ProfileBox.4) switches on these
/// values in this order: NORMAL 0, PHOTO 1 (album frame under the profile camera), ONLINE_CAM 2
/// (avatar and mini album portraits), PRESENT_CLOTH 3 (avatar hidden for the gift box).</summary>
public enum BLOG_STATUS
{
	NORMAL,
	PHOTO,
	ONLINE_CAM,
	PRESENT_CLOTH,
}
