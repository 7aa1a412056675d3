// Stand-in for NGUI's UIViewport (NGUI is not in the first commit): fits its camera's screen rectangle between
// two corner objects seen by sourceCamera, and sets its orthographic size to fullSize over the covered height.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft == null || bottomRight == null || sourceCamera == null || mCam == null) return;
		Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
		Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
		Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
		float size = fullSize * rect.height;
		if (rect.x != mCam.rect.x || rect.y != mCam.rect.y || rect.width != mCam.rect.width || rect.height != mCam.rect.height) mCam.rect = rect;
		if (mCam.orthographicSize != size) mCam.orthographicSize = size;
	}
}
