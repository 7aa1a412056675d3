// Stand-in for NGUI's UIDraggableCamera (NGUI is not in the first commit): a camera that UIDragCamera drags.
// A drag moves the camera by -delta * scale; on release the momentum carries on and fades, and with
// MomentumAndSpring the view springs back inside rootForBounds.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;
	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;

	Vector3 mMomentum = Vector3.zero;
	bool mPressed = false;

	public Vector2 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	/// <summary>How far the view (the camera's orthographic rectangle) lies outside rootForBounds.</summary>
	Vector2 CalculateConstrainOffset()
	{
		if (rootForBounds == null || rootForBounds.childCount == 0) return Vector2.zero;
		Camera cam = GetComponent<Camera>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(rootForBounds);
		Vector3 bMin = rootForBounds.TransformPoint(b.min), bMax = rootForBounds.TransformPoint(b.max);
		float h = cam != null ? cam.orthographicSize : 1f, w = h * ((float)Screen.width / Mathf.Max(1, Screen.height));
		Vector3 c = transform.position;
		Vector2 offset = Vector2.zero;
		offset.x = Side(c.x - w, c.x + w, Mathf.Min(bMin.x, bMax.x), Mathf.Max(bMin.x, bMax.x));
		offset.y = Side(c.y - h, c.y + h, Mathf.Min(bMin.y, bMax.y), Mathf.Max(bMin.y, bMax.y));
		return offset;
	}

	static float Side(float viewMin, float viewMax, float min, float max)
	{
		if (viewMax - viewMin > max - min) return (min + max) * 0.5f - (viewMin + viewMax) * 0.5f;
		if (viewMin < min) return min - viewMin;
		if (viewMax > max) return max - viewMax;
		return 0f;
	}

	/// <summary>Moves the view back inside the bounds, at once or by a spring.</summary>
	bool ConstrainToBounds(bool immediate)
	{
		Vector2 offset = CalculateConstrainOffset();
		if (offset.sqrMagnitude <= 0f) return false;
		Vector3 world = transform.position + new Vector3(offset.x, offset.y, 0f);
		Vector3 pos = transform.parent != null ? transform.parent.InverseTransformPoint(world) : world;
		if (immediate) transform.localPosition = pos;
		else SpringPosition.Begin(gameObject, pos, 13f);
		return true;
	}

	public void Press(bool isPressed)
	{
		if (isPressed) mMomentum = Vector3.zero;
		mPressed = isPressed;
		if (!isPressed && dragEffect == UIDragObject.DragEffect.MomentumAndSpring) ConstrainToBounds(false);
	}

	public void Drag(Vector2 delta)
	{
		if (!enabled) return;
		foreach (SpringPosition sp in GetComponents<SpringPosition>()) sp.enabled = false;
		Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), new Vector3(-scale.x, -scale.y, 0f));
		transform.localPosition += offset;
		mMomentum = Vector3.Lerp(mMomentum, offset * (Time.deltaTime * 35f), 0.5f);
	}

	void Update()
	{
		if (mPressed) return;
		if (dragEffect == UIDragObject.DragEffect.None) { mMomentum = Vector3.zero; return; }
		if (mMomentum.sqrMagnitude > 0.0001f)
		{
			transform.localPosition += mMomentum;
			mMomentum = NGUIMath.SpringLerp(mMomentum, Vector3.zero, 9f, Time.deltaTime);
			if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring && mMomentum.sqrMagnitude <= 0.0001f) ConstrainToBounds(false);
		}
		else mMomentum = Vector3.zero;
	}
}

/// <summary>Stand-in for NGUI's UIDragCamera: passes presses and drags on its object to draggableCamera.</summary>
public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void OnPress(bool isPressed) { if (enabled && draggableCamera != null) draggableCamera.Press(isPressed); }
	void OnDrag(Vector2 delta) { if (enabled && draggableCamera != null) draggableCamera.Drag(delta); }
}
