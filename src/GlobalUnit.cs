/// <summary>
/// Shared unit texts of the song select screen (the separator of a play time, for example).
/// </summary>
public static class GlobalUnit
{
	public enum eTEMP_TSC_ID
	{
		T6
	}

	/// <summary>
	/// The text of a unit. Its words are not in the first commit, so, as in the other string tables,
	/// the text is the token of its own id.
	/// </summary>
	public static string GetCommonTempTscFromTo(eTEMP_TSC_ID id)
	{
		return id.ToString();
	}
}
