using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The cash price table (GlobalData.cpData): price rows by cash shop index.
/// </summary>
public class CashPriceTable
{
	public Dictionary<int, CashPriceInfo> idPosition = new Dictionary<int, CashPriceInfo>();

	public CashPriceTable()
	{
		LoadCashPriceTable();
	}

	/// <summary>
	/// Reads the rows from the text asset of this table's name, one element a row with the
	/// attributes index and price, at most GlobalData.CASH_PRICE_TABLE_TOTAL_COUNT rows.
	/// </summary>
	void LoadCashPriceTable()
	{
		TextAsset asset = Resources.Load(nameof(CashPriceTable), typeof(TextAsset)) as TextAsset;
		if (asset == null || string.IsNullOrEmpty(asset.text))
		{
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		foreach (XmlNode row in doc.DocumentElement.ChildNodes)
		{
			if (idPosition.Count >= GlobalData.CASH_PRICE_TABLE_TOTAL_COUNT)
			{
				break;
			}
			if (row.Attributes == null || row.Attributes["index"] == null || row.Attributes["price"] == null)
			{
				continue;
			}
			CashPriceInfo info = new CashPriceInfo();
			info.index = int.Parse(row.Attributes["index"].Value);
			info.abr = double.Parse(row.Attributes["price"].Value, System.Globalization.CultureInfo.InvariantCulture);
			idPosition[info.index] = info;
		}
	}

	/// <summary>
	/// Gives null when the index has no row, and the caller then sends nothing.
	/// </summary>
	public CashPriceInfo GetCashPriceInfo(int index)
	{
		CashPriceInfo result = null;
		idPosition.TryGetValue(index, out result);
		return result;
	}
}
