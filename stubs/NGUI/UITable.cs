// Stand-in for NGUI's UITable (NGUI is not in the first commit): lays its active children out in rows and columns,
// each taking the room of its widgets' bounds plus padding.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	bool repositionNow = false;

	bool mStarted = false;

	void Start() { mStarted = true; Reposition(); }

	void LateUpdate()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	public void Reposition()
	{
		if (!mStarted) { repositionNow = true; return; }
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
			if (transform.GetChild(i).gameObject.activeSelf) list.Add(transform.GetChild(i));
		int cols = columns > 0 ? columns : list.Count;
		if (cols == 0) return;
		int rows = (list.Count + cols - 1) / cols;
		Bounds[,] bounds = new Bounds[rows, cols];
		Bounds[] colBounds = new Bounds[cols];
		Bounds[] rowBounds = new Bounds[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			int r = i / cols, c = i % cols;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			Vector3 s = list[i].localScale;
			b = new Bounds(Vector3.Scale(b.center, s), Vector3.Scale(b.size, s));
			bounds[r, c] = b;
			colBounds[c].Encapsulate(b.max); colBounds[c].Encapsulate(b.min);
			rowBounds[r].Encapsulate(b.max); rowBounds[r].Encapsulate(b.min);
		}

		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
			{
				Bounds b = bounds[r, c];
				Transform t = list[r * cols + c];
				Vector3 pos = t.localPosition;
				pos.x = x + b.extents.x - b.center.x + padding.x;
				pos.y = -(y + b.extents.y + b.center.y) - padding.y;
				t.localPosition = pos;
				x += colBounds[c].size.x + padding.x * 2f;
			}
			y += rowBounds[r].size.y + padding.y * 2f;
		}
	}
}
