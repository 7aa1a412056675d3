// Stand-in for NGUI's UIScrollBar (NGUI is not in the first commit): keeps the scroll value and bar size (both
// 0..1) and places its foreground along its background to match.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public UISprite background;
	public UISprite foreground;
	public Direction direction = Direction.Horizontal;

	[SerializeField] float mScroll = 0f;
	[SerializeField] float mSize = 1f;

	public float scrollValue
	{
		get { return mScroll; }
		set { float v = Mathf.Clamp01(value); if (mScroll != v) { mScroll = v; ForceUpdate(); } }
	}

	public float barSize
	{
		get { return mSize; }
		set { float v = Mathf.Clamp01(value); if (mSize != v) { mSize = v; ForceUpdate(); } }
	}

	void ForceUpdate()
	{
		if (background == null || foreground == null) return;
		Vector3 full = background.transform.localScale;
		float along = direction == Direction.Horizontal ? full.x : full.y;
		float length = along * mSize;
		float start = (along - length) * mScroll;
		Vector3 scale = foreground.transform.localScale;
		Vector3 pos = background.transform.localPosition;
		if (direction == Direction.Horizontal) { scale.x = length; pos.x += start; }
		else { scale.y = length; pos.y -= start; }
		foreground.transform.localScale = scale;
		foreground.transform.localPosition = new Vector3(pos.x, pos.y, foreground.transform.localPosition.z);
	}
}
