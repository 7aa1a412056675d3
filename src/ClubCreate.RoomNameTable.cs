using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public partial class ClubCreate
{
	/// <summary>
	/// Reads the room titles from the text asset of the table's name, one element a row with the
	/// attribute name. Gives null when there is no title, so SetDefault keeps its own title.
	/// </summary>
	List<string> LoadRoomNameTable()
	{
		TextAsset asset = Resources.Load("RoomNameTable", typeof(TextAsset)) as TextAsset;
		if (asset == null || string.IsNullOrEmpty(asset.text))
		{
			return null;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		List<string> table = new List<string>();
		foreach (XmlNode row in doc.DocumentElement.ChildNodes)
		{
			if (row.Attributes != null && row.Attributes["name"] != null)
			{
				table.Add(row.Attributes["name"].Value);
			}
		}
		return (table.Count > 0) ? table : null;
	}
}
