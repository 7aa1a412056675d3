// Stand-in for NGUI's UISlider (NGUI is not in the first commit): a 0..1 value and the full size of its bar.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Vector2 fullSize = Vector2.zero;

	[SerializeField] float rawValue = 1f;

	public float value { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}
