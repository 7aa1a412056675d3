using UnityEngine;

public class LoadingPopup : MonoBehaviour {

	float mOriginalScale;
	// Use this for initialization
	void Start () {

		// The shorter screen side over the longer one keeps the ratio at or below 1 in either
		// orientation, e.g. 1080x1920 gives 0.5625 * 2.1611 ≈ 1.22.
		float width = Screen.width > Screen.height ? Screen.height : Screen.width;
		float height = Screen.width < Screen.height ? Screen.height : Screen.width;
		mOriginalScale = ((float)width / (float)height) * 2.1611f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
