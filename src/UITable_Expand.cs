using UnityEngine;

/// <summary>
/// A one-column table of the match box whose rows are measured by one named part of each row
/// (its frame), so pieces that hang out of a row do not push the next row down.
/// </summary>
public class UITable_Expand : UITable
{
	public void Reposition(string frameName)
	{
		float y = 0f;
		for (int k = 0; k < transform.childCount; k++)
		{
			Transform row = transform.GetChild(k);
			if (!row.gameObject.activeSelf)
				continue;
			Transform frame = row;
			for (int i = 0; i < row.childCount; i++)
			{
				if (row.GetChild(i).name == frameName)
				{
					frame = row.GetChild(i);
					break;
				}
			}
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(frame);
			Vector3 pos = row.localPosition;
			pos.y = -y - padding.y;
			row.localPosition = pos;
			y += b.size.y * row.localScale.y + padding.y * 2f;
		}
	}
}
