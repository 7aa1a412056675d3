using UnityEngine;

/// <summary>
/// Keeps its object stretched to the screen: the x scale follows the screen's width-to-height
/// ratio (the height it had at start stays), and is set again whenever the screen size changes.
/// </summary>
public class FitToScreen : MonoBehaviour
{
	private Vector3 baseScale;
	private int fitWidth;
	private int fitHeight;

	void Start()
	{
		baseScale = transform.localScale;
		Fit();
	}

	void Update()
	{
		if (fitWidth != Screen.width || fitHeight != Screen.height)
			Fit();
	}

	void Fit()
	{
		fitWidth = Screen.width;
		fitHeight = Screen.height;
		float ratio = (float)fitWidth / (float)fitHeight;
		transform.localScale = new Vector3(baseScale.y * ratio, baseScale.y, baseScale.z);
	}
}
