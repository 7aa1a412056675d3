using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public partial class ChangePartsItemMeshTalbe
{
	public Dictionary<int, SChangeSetData> idPosition = new Dictionary<int, SChangeSetData>();

	
	public ChangePartsItemMeshTalbe()
	{
		LoadSetItemMeshTables();
	}

	/// <summary>
	/// Reads the sets from the text asset of this table's name, one element a set:
	/// id (the set's own mesh index) and valueA, valueB, valueC (its hair, body and trousers).
	/// </summary>
	void LoadSetItemMeshTables()
	{
		TextAsset asset = Resources.Load(nameof(ChangePartsItemMeshTalbe), typeof(TextAsset)) as TextAsset;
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
			SChangeSetData data = new SChangeSetData();
			data.id = int.Parse(row.Attributes["id"].Value);
			data.valueA = int.Parse(row.Attributes["valueA"].Value);
			data.valueB = int.Parse(row.Attributes["valueB"].Value);
			data.valueC = int.Parse(row.Attributes["valueC"].Value);
			idPosition[data.id] = data;
		}
	}
	
	
	/// <summary>
	/// Scans every set and returns the id of the first match; 0 means no set matched.
	/// </summary>
	public int GetChangePartsIndex(int hair, int body, int pant)
	{
		int index = 0;
		
		foreach(KeyValuePair<int, SChangeSetData> i in idPosition)
		{
			SChangeSetData data = i.Value;
			// A set with all three parts set needs all three to match; otherwise hair+body or
			// body+pant is enough. Dictionary order decides which match wins.
			if (data.valueA > 0 && data.valueB > 0 && data.valueC > 0)
			{
				if(data.valueA == hair && data.valueB == body && data.valueC == pant)
				{
					index = data.id;
					break;
				}
			}
			else if (data.valueA > 0 && data.valueB > 0)
			{
				if(data.valueA == hair && data.valueB == body)
				{
					index = data.id;
					break;
				}
			}
			else if (data.valueB > 0 && data.valueC > 0)
			{
				if(data.valueB == body && data.valueC == pant)
				{
					index = data.id;
					break;
				}
			}
		}
		
		return index;
	}

	
	public SChangeSetData GetChangePartsData(int changeSet)
	{
		SChangeSetData result                   = null;
		idPosition.TryGetValue(changeSet, out result);
		return result;
	}

	
	/// <summary>
	/// True only when a set with that key exists and holds a non-null value.
	/// </summary>
	public bool IsChangeParsData(int chageSet)
	{
		SChangeSetData result                   = null;
		idPosition.TryGetValue(chageSet, out result);
		
		if (result != null) 
		{
			return true;
		}
		
		return false;
	}
}
