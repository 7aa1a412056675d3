// Stand-in for the Prime31 plug-ins: EtceteraAndroid (its web view) and the P31 and P31RestKit
// namespaces, which the game imports without using anything in them.
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>Off a device there is no in-app web view: the page goes to the player's OpenURL.</summary>
	public static void showWebView(string url)
	{
		Application.OpenURL(url);
	}
}

namespace P31
{
	/// <summary>The game imports this namespace and uses nothing in it.</summary>
	internal static class P31Namespace
	{
	}
}

namespace P31RestKit
{
	/// <summary>The game imports this namespace and uses nothing in it.</summary>
	internal static class P31RestKitNamespace
	{
	}
}
