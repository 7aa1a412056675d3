/*
 * Each frame, projects the target's world position to screen pixels, moves the origin to the
 * screen centre, rescales to a 960-unit-high UI space, and places this object there plus an
 * offset.
 */
using UnityEngine;

public class AttachClubMenu : MonoBehaviour {

    public Transform target;
    public Transform targetName;
    public Vector3 offset = Vector3.zero;
    public Camera cameras;

    Vector3 ScreenHalf;
    Vector3 ScreenDimensions;

	void Awake()
    {
        float x = Screen.width;
        float y = Screen.height;

        float ratio = x / y;

        ScreenHalf = new Vector3(-x / 2.0f, -y / 2.0f, -100.0f);
        // Both axes use the one factor 960/height; on a 480-pixel-high screen it is 2, so pixel
        // (0,0) maps to (-width, -480).
        y = 960f / y;

        x = y;

        ScreenDimensions = new Vector3(x, y, 100.0f);
	}
    void Update()
    {
        if (targetName == null) return;
        if (cameras == null) return;

        Vector3 uiPos = cameras.WorldToScreenPoint(targetName.position);

            uiPos = GetPositionUI(uiPos);

            // Depth is scaled by -0.01 so that further targets get a more negative local z.
            uiPos.z = uiPos.z * -0.01f;

            transform.localPosition = uiPos + offset;

    }
    Vector3 GetPositionUI(Vector3 p)
    {
        Vector3 localP = p + ScreenHalf;

        return new Vector3(localP.x * ScreenDimensions.x, localP.y * ScreenDimensions.y, localP.z);
    }
}
