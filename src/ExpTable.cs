using System.IO;
using System.Xml;

/// <summary>
/// The experience table (GlobalData.expTable), made once in GlobalData.Awake from the table file
/// in the layout that GlobalData.MakeExpTableXml writes: one row a level, each with the running exp total.
/// </summary>
public class ExpTable
{
	public int[] idPosition = new int[0];   // running exp total that starts each level, ascending
	public int afk;                         // number of rows
	public int nameEnabled;                 // highest level of the table

	public ExpTable()
	{
		LoadExpTable();
	}

	/// <summary>
	/// Reads the rows of the table file; with no file the table stays empty.
	/// </summary>
	public void LoadExpTable()
	{
		string path = GlobalData.rootDataPath + j.PaneLoader.ShowForm(18426);
		if (!File.Exists(path))
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(path);
		XmlNodeList rows = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480)).SelectNodes(j.PaneLoader.ShowForm(18469));
		idPosition = new int[rows.Count];
		afk = rows.Count;
		for (int i = 0; i < rows.Count; i++)
		{
			idPosition[i] = int.Parse(rows[i].SelectSingleNode(j.PaneLoader.ShowForm(18476)).InnerText);
			int level = int.Parse(rows[i].SelectSingleNode(j.PaneLoader.ShowForm(13818)).InnerText);
			if (level > nameEnabled)
			{
				nameEnabled = level;
			}
		}
	}
}
