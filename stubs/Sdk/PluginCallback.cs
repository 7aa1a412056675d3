// Stand-in for the way the Android SDKs answer the game: on a device the activity calls
// UnitySendMessage(object name, method, message) and the message reaches the plug-in object
// (SOLMEVIAAndroidPluginManager) on the main thread at a later frame. Here the stand-ins below
// answer the same way: by method name, to the registered receiver, on the next frame.
using System.Collections;
using UnityEngine;

public static class PluginCallback
{
	/// <summary>
	/// The object that receives the answers. The plug-in manager registers itself in Awake, as it
	/// passes its object name to the activity on a device. With no receiver an answer is lost.
	/// </summary>
	public static MonoBehaviour receiver;

	public static void Send(string method, object message)
	{
		if (receiver == null)
		{
			Debug.Log("PluginCallback " + method + ": no receiver, answer dropped");
			return;
		}
		receiver.StartCoroutine(Deliver(receiver, method, message));
	}

	static IEnumerator Deliver(MonoBehaviour to, string method, object message)
	{
		yield return null;
		if (to != null)
			to.gameObject.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
	}
}
