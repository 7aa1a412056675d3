using UnityEngine;

/// <summary>
/// A window whose popup ShortTimeTutorial checks before it shows a hint: the popup it opens
/// (popupWindow) or, in the rhythm lobby, its lock popup (popupLockWindow).
/// </summary>
public class PopupPacket
{
	public GameObject popupWindow;
	public GameObject popupLockWindow;
}
