// Stand-in for NGUI's UIScrollBar (NGUI is not in the first commit): keeps the scroll value and bar size, both 0..1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;
	[SerializeField] float mSize = 1f;

	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }
	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
