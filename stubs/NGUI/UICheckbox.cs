// Stand-in for NGUI's UICheckbox (NGUI is not in the first commit): an on/off state shown by its check sprite's
// alpha; a click flips it, and a change is sent to eventReceiver's functionName with the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (checkSprite != null) checkSprite.alpha = value ? 1f : 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }
}
