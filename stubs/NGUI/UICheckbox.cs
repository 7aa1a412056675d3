// Stand-in for NGUI's UICheckbox (NGUI is not in the first commit): an on/off state; a click flips it, and a
// change is sent to eventReceiver's functionName with the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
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
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }
}
