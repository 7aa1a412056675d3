/// <summary>
/// Category words sent with requests; BO_GI_0's first letter goes with the mini-album payment
/// (ProfileBox_SelectAvata). The first commit holds no value for it: the string is its own name.
/// </summary>
public static class CategoryConstString
{
	public const string BO_GI_0 = nameof(BO_GI_0);
}
