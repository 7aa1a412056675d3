// Stand-in for NGUI's UIRoot (NGUI is not in the first commit): scales the UI so that one unit is one pixel
// (automatic) or so that the screen height is manualHeight units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 800;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight
	{
		get
		{
			int height = Mathf.Max(2, Screen.height);
			if (automatic) return Mathf.Clamp(height, minimumHeight, maximumHeight);
			return manualHeight;
		}
	}

	public float pixelSizeAdjustment { get { return (float)activeHeight / Mathf.Max(2, Screen.height); } }

	void Update()
	{
		float size = 2f / activeHeight;
		transform.localScale = new Vector3(size, size, size);
	}
}
