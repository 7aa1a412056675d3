/// <summary>
/// Node names of the server's XML replies. Each name stands as its own value.
/// </summary>
public static class kNET_KEY
{
	public const string CMD = nameof(CMD);
	public const string RESULT_CODE = nameof(RESULT_CODE);
	public const string UID = nameof(UID);
	public const string RECOMM_UID = nameof(RECOMM_UID);
	public const string PORTRAIT_ORIGIN_URLPATH = nameof(PORTRAIT_ORIGIN_URLPATH);
}
