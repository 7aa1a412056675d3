using System.Collections.Generic;
using UnityEngine;

// The other half of CountryBox (Assembly-CSharp_v2_060.cs): the table of countries the box lists.
public partial class CountryBox
{
	// Fills countryTable with each country code that has a display name, the name being the one
	// that profiles show for that code; the codes run from 0 to the first code with no name.
	void LoadCountryTable()
	{
		this.countryTable = new Dictionary<int, string>();
		for (int code = 0; ; code++)
		{
			string name = ProfileBox.GetProfileText_NodeArea(code.ToString());
			if (string.IsNullOrEmpty(name))
				break;
			this.countryTable[code] = name;
		}
	}
}
