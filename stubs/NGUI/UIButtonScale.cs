// Stand-in for NGUI's UIButtonScale (NGUI is not in the first commit): scales its button up while hovered or pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	Vector3 mScale;
	bool mStarted = false;
	bool mHighlighted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mScale = transform.localScale;
	}

	void OnDisable()
	{
		if (mStarted) transform.localScale = mScale;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Start();
		transform.localScale = isPressed ? Vector3.Scale(mScale, pressed) : (mHighlighted ? Vector3.Scale(mScale, hover) : mScale);
	}

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		Start();
		transform.localScale = isOver ? Vector3.Scale(mScale, hover) : mScale;
		mHighlighted = isOver;
	}
}
