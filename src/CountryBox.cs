using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// The other half of CountryBox (Assembly-CSharp_v2_060.cs): the table of countries the box lists.
public partial class CountryBox
{
	// Fills countryTable from the text asset of this table's name: one element a country, with the
	// attributes code and name; the name is kept as stored, with the prefix that GetCountryName
	// drops.
	void LoadCountryTable()
	{
		this.countryTable = new Dictionary<int, string>();
		TextAsset asset = Resources.Load("CountryTable", typeof(TextAsset)) as TextAsset;
		if (asset == null || asset.text.Length == 0)
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		foreach (XmlNode row in doc.DocumentElement.ChildNodes)
		{
			if (row.Attributes == null)
			{
				continue;
			}
			this.countryTable[int.Parse(row.Attributes["code"].Value)] = row.Attributes["name"].Value;
		}
	}
}
