/// <summary>
/// Values sent in place of the age and birthday a new member left empty. Their values are not
/// in the first commit: each stands under its own name.
/// </summary>
public static class DEF_CODE
{
	public const string DEF_AGE = nameof(DEF_AGE);
	public const string DEF_BIRTHDAY = nameof(DEF_BIRTHDAY);
}
