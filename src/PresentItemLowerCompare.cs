/*
 * Orders SItemInfo values for sorting. When both items have category 0, the bonusIcon pairs decide
 * the order, and when both icons match, itemName is compared as an integer. When either category
 * is not 0, the items are ordered by itemCategory alone.
 */
using System.Collections.Generic;
using LitJson;

public class PresentItemLowerCompare : IComparer<SItemInfo>
{
	/// <summary>
	/// If only one item has category 0, control falls through to the category comparison. itemName
	/// is parsed only for two category-0 items outside the first two icon pairs, and a non-numeric
	/// name throws FormatException.
	/// </summary>
	public int Compare(SItemInfo x, SItemInfo y)
	{
		if (x.itemCategory == 0 && y.itemCategory == 0)
		{
			if (x.bonusIcon == j.SelectionStream.ShowForm(78492) && y.bonusIcon == j.SelectionStream.ShowForm(78496))
			{
				return j.SelectionStream.ShowForm(78500);
			}
			if (x.bonusIcon == j.SelectionStream.ShowForm(78504) && y.bonusIcon == j.SelectionStream.ShowForm(78508))
			{
				return j.SelectionStream.ShowForm(78512);
			}
			int num = int.Parse(x.itemName);
			int num2 = int.Parse(y.itemName);
			if (x.bonusIcon == j.SelectionStream.ShowForm(78516) && y.bonusIcon == j.SelectionStream.ShowForm(78520))
			{
				if (num < num2)
				{
					return j.SelectionStream.ShowForm(78524);
				}
				if (num == num2)
				{
					return j.SelectionStream.ShowForm(78528);
				}
				return j.SelectionStream.ShowForm(78532);
			}
			if (x.bonusIcon == j.SelectionStream.ShowForm(78536) && y.bonusIcon == j.SelectionStream.ShowForm(78540))
			{
				if (num < num2)
				{
					return j.SelectionStream.ShowForm(78544);
				}
				if (num == num2)
				{
					return j.SelectionStream.ShowForm(78548);
				}
				return j.SelectionStream.ShowForm(78552);
			}
			// Category-0 pairs whose icons match no listed combination all return this single
			// fixed value.
			return j.SelectionStream.ShowForm(78568);
		}
		else if (x.itemCategory < y.itemCategory)
		{
			return j.SelectionStream.ShowForm(78556);
		}
		if (x.itemCategory == y.itemCategory)
		{
			return j.SelectionStream.ShowForm(78560);
		}
		return j.SelectionStream.ShowForm(78564);
	}
}
