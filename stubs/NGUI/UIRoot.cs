// Stand-in for NGUI's UIRoot (NGUI is not in the first commit): scales the UI so that one unit is one pixel
// (automatic) or so that the screen height is manualHeight units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 800;

	void Update()
	{
		float size = 2f / (automatic ? Mathf.Max(2, Screen.height) : manualHeight);
		transform.localScale = new Vector3(size, size, size);
	}
}
