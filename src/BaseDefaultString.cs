/// <summary>
/// Stand-in for the hidden string table BaseDefaultString.data that ClubPlay reads by index. Its data
/// is not in the first commit and is not to be decoded or guessed: like j.PaneLoader, every index is
/// answered by one plain rule, a token of the table's name and the index.
/// </summary>
public static class BaseDefaultString
{
	public static readonly Table data = new Table();

	public sealed class Table
	{
		public string this[int index] { get { return "BaseDefaultString" + index; } }
	}
}
