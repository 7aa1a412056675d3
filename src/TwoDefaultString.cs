/// <summary>
/// Stand-in for the hidden string table TwoDefaultString.data that ClubPlay reads by index. Its data is
/// not in the first commit and is not to be decoded or guessed: like j.PaneLoader, every index is
/// answered by one plain rule, a token of the table's name and the index (a valid XML name and path
/// part), so a name written under an index is read back under the same index.
/// </summary>
public static class TwoDefaultString
{
	public static readonly Table data = new Table();

	public sealed class Table
	{
		public string this[int index] { get { return "TwoDefaultString" + index; } }
	}
}
