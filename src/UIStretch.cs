using UnityEngine;

/// <summary>
/// It's common to have a background sprite serve as the griphandle for some operation.
/// This script makes it easy to stretch out a widget to be anchored at the corner, be it at the bottom right, or top left corners.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Stretch")]
public class UIStretch : MonoBehaviour
{
	/// <summary>
	/// Camera to be used to draw the background. Set this value if the panel is not under any specific camera.
	/// </summary>

	public Camera uiCamera;

	/// <summary>
	/// Stretch method.
	/// </summary>

	public Style style = Style.None;

	/// <summary>
	/// How much to stretch the widget by.
	/// </summary>

	public Vector2 relativeSize = Vector2.one;

	Transform mTrans;
	UIRoot mRoot;

	/// <summary>
	/// Retrieve the camera if possible.
	/// </summary>

	void OnEnable ()
	{
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		// The root is found only on enable; moving under another root is seen only after
		// re-enabling.
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}

	/// <summary>
	/// Update the stretch method.
	/// </summary>

	void Update ()
	{
		if (uiCamera != null)
		{
			if (style != Style.None)
			{
				if (mTrans == null) mTrans = transform;

				Rect rect = uiCamera.pixelRect;

				float sw = rect.width;
				float sh = rect.height;

				// Adjust the screen size to the root's reference height
				if (mRoot != null && !mRoot.automatic)
				{
					if (sh > j.SelectionStream.gpp(10573))
					{
						// Converts pixels to the root's fixed height, e.g. manualHeight 720 on a
						// 2560x1440 view gives scale 0.5, so 1280x720.
						float scale = mRoot.manualHeight / sh;
						sw *= scale;
						sh *= scale;
					}
				}

				// Stretch the sprite
				Vector3 scale2 = mTrans.localScale;

				// Here both axes follow the height alone, so the widget keeps its shape whatever
				// the screen width.
				if ((int)style == j.SelectionStream.ShowForm(10577))
				{
					scale2.x = relativeSize.x * sh;
					scale2.y = relativeSize.y * sh;
				}
				else
				{
					if ((int)style == j.SelectionStream.ShowForm(10581) || (int)style == j.SelectionStream.ShowForm(10585)) scale2.x = relativeSize.x * sw;
					if ((int)style == j.SelectionStream.ShowForm(10589) || (int)style == j.SelectionStream.ShowForm(10593)) scale2.y = relativeSize.y * sh;
				}

				// Set the new scale
				if (mTrans.localScale != scale2) mTrans.localScale = scale2;
			}
		}
	}

	/// <summary>
	/// Backdrop style determines how the background panel will be stretched
	/// </summary>

	public enum Style
	{
		/// <summary>
		/// Styles are compared by integer value, so reordering or inserting members changes which
		/// branch runs.
		/// </summary>
		None,			// No stretching
		Vertical,
		Horizontal,
		Both,
		BasedOnHeight,
	}
}
