using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public partial class CharacterMeshTable
{
	public Dictionary<int, SMeshTableData> idPosition                   = new Dictionary<int, SMeshTableData>();
	
	
	public CharacterMeshTable()
	{
		LoadMeshTables();
	}

	/// <summary>
	/// Reads the meshes from the text asset of this table's name, one element a mesh with the
	/// attributes id, name, category, option and limit.
	/// </summary>
	void LoadMeshTables()
	{
		TextAsset asset = Resources.Load(nameof(CharacterMeshTable), typeof(TextAsset)) as TextAsset;
		if (asset == null || asset.text.Length == 0)
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		foreach (XmlNode row in doc.DocumentElement.ChildNodes)
		{
			if (row.Attributes == null)
			{
				continue;
			}
			SMeshTableData data = new SMeshTableData();
			data.id = int.Parse(row.Attributes["id"].Value);
			data.name = row.Attributes["name"].Value;
			data.category = byte.Parse(row.Attributes["category"].Value);
			data.option = int.Parse(row.Attributes["option"].Value);
			data.limit = int.Parse(row.Attributes["limit"].Value);
			idPosition[data.id] = data;
		}
	}
	
	
	/// <summary>
	/// Returns the struct's default value when the index is absent, so callers cannot tell a
	/// missing row from an empty one.
	/// </summary>
	public SMeshTableData GetMeshTableData(int a_Index)
	{
		SMeshTableData result;
		idPosition.TryGetValue(a_Index, out result);
		return result;
	}
}
