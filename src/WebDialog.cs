/// <summary>
/// Whether the plug-in's web view is up, from the visibility messages the plug-in sends
/// (SOLMEVIAAndroidPluginManager.andoridWebViewVisibleEvent): the close message hides it, any other shows it.
/// GamePlay waits with its automatic close while it is showing.
/// </summary>
public class WebDialog
{
	private bool showing;

	public WebDialog()
	{
		SOLMEVIAAndroidPluginManager.andoridWebViewVisibleEvent += OnVisibleEvent;
	}

	void OnVisibleEvent(string msg)
	{
		// The same close message RequestFriendList waits for.
		showing = msg != "PCCEVENT_WEBVIEW_CLOSED";
	}

	public bool isWebDialogShowing()
	{
		return showing;
	}
}
