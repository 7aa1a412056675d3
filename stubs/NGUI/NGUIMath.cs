// Stand-in for NGUI's NGUIMath (NGUI is not in the first commit): spring damping and widget bounds.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>How far a spring of this strength closes the gap in deltaTime seconds (0..1).</summary>
	public static float SpringLerp(float strength, float deltaTime)
	{
		return 1f - Mathf.Exp(-strength * deltaTime);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	/// <summary>Corners (min, max) of a widget in its own transform's local space, from pivot and relativeSize.</summary>
	public static void WidgetCorners(UIWidget w, out Vector2 min, out Vector2 max)
	{
		Vector2 size = w.relativeSize;
		int p = (int)w.pivot;
		float x0 = (p % 3 == 0) ? 0f : (p % 3 == 1 ? -0.5f : -1f);
		float y0 = (p / 3 == 0) ? -1f : (p / 3 == 1 ? -0.5f : 0f);
		min = new Vector2(x0 * size.x, y0 * size.y);
		max = new Vector2(min.x + size.x, min.y + size.y);
	}

	/// <summary>Bounds of every enabled widget under root, in root's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		bool any = false;
		Vector3 lo = Vector3.zero, hi = Vector3.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			Vector2 min, max;
			WidgetCorners(w, out min, out max);
			Vector3 a = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3(min.x, min.y, 0f)));
			Vector3 b = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3(max.x, max.y, 0f)));
			Vector3 l = Vector3.Min(a, b), h = Vector3.Max(a, b);
			if (!any) { lo = l; hi = h; any = true; }
			else { lo = Vector3.Min(lo, l); hi = Vector3.Max(hi, h); }
		}
		return new Bounds((lo + hi) * 0.5f, hi - lo);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }
}
