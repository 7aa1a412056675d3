/// <summary>
/// Names of the profile entries: tip buttons (NAME_MANDU, the medal tip) and the avatar portrait
/// key prefix (ProfileBox_SelectAvata). The first commit holds no value for
/// them: each string is its own name (const, as BtnProcess_Tip switches on them).
/// </summary>
public static class DB_PROFILE
{
	public const string NAME_MANDU = nameof(NAME_MANDU);
	public const string NAME_AVATA = nameof(NAME_AVATA);
}
