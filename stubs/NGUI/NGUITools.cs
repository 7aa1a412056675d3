// Stand-in for NGUI's NGUITools (NGUI is not in the first commit): the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Destroys the object (a GameObject is first taken out of its parent, as NGUI does).</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	/// <summary>The first camera that draws the given layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & layerMask) != 0) return cam;
		return null;
	}

	/// <summary>The nearest T on go or on one of its parents, or null.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			foreach (Component c in t.gameObject.GetComponents(typeof(T)))
				if (c != null) return (T)c;
		}
		return null;
	}
}
