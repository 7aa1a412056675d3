/// <summary>
/// Names for the profile memo popup (ProfileBox.ShowPresentMemo, WarnigMemoText). The prefab name is
/// hidden and not in the first commit: it reads as a token of its own name, as the hidden tables do.
/// The popup's buttons report to the handler that ProfileBox defines for them.
/// </summary>
public static class csProfilePopup
{
	// Prefab of the memo popup.
	public static readonly string efJ = typeof(csProfilePopup).Name + ".efJ";
	// Button handler on the profile box (OKMenu, CancelMenu, BTNWindowClose).
	public const string eft = "BtnProc_PresentMemo";
}
