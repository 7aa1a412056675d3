// Stand-in for the iCAN account SDK: iCanProxy (handed out by the Android plug-in) and the
// account info it reports. No iCAN service is reachable here, so nobody is signed in: a login
// answers through the failure messages that the plug-in manager re-raises, unless a test names
// the signed-in account in SignedInAccount; a registration always answers as failed.
using UnityEngine;

public class iCanProxy
{
	/// <summary>The account that the service would sign in: nobody (null) unless a test sets it.</summary>
	public static global::iCanAuthInfo SignedInAccount;

	/// <summary>The code of a registration answer without a service: none of the codes that the game names.</summary>
	public const int NoService = -1;

	/// <summary>Signs in with account and password: iCanSuccessAuth(account info) or iCanFailedAuth(reason).</summary>
	public void iCanAuthInfo(string account, string password)
	{
		if (SignedInAccount != null && SignedInAccount.GetUserAccount() == account && SignedInAccount.GetUserPassword() == password)
			PluginCallback.Send("iCanSuccessAuth", SignedInAccount);
		else
			PluginCallback.Send("iCanFailedAuth", "no iCAN service");
	}

	/// <summary>Signs in with the Facebook account: succeeds only for a signed-in account that has a Facebook token.</summary>
	public void AuthFacebook()
	{
		if (SignedInAccount != null && !string.IsNullOrEmpty(SignedInAccount.GetUserFBToken()))
			PluginCallback.Send("iCanSuccessAuth", SignedInAccount);
		else
			PluginCallback.Send("iCanFailedAuth", "no iCAN service");
	}

	public void iCanRegistration(string account, string password)
	{
		PluginCallback.Send("iCanFailedReg", NoService.ToString());
	}

	/// <summary>The support page address for this user: with no account service, the page given.</summary>
	public string UserSupportURL(string url)
	{
		return url;
	}

	public void CallAdMobMarketingReporter()
	{
		Debug.Log("iCanProxy.CallAdMobMarketingReporter: no marketing service here");
	}

	public void BindingUser()
	{
		Debug.Log("iCanProxy.BindingUser: no iCAN account to bind");
	}

	/// <summary>A wall post needs a signed-in Facebook user, and nobody is: the post is not made.</summary>
	public void BragScoreOnFacebook(string kind, string title, string comment, string imageName)
	{
		Debug.Log("iCanProxy.BragScoreOnFacebook " + kind + ": not posted, nobody is signed in to Facebook");
	}
}

public class iCanAuthInfo
{
	private string account = string.Empty;
	private string password = string.Empty;
	private string fbToken = string.Empty;

	public void SetUserAccount(string value) { account = value; }
	public void SetUserPassword(string value) { password = value; }
	public void SetUserFBToken(string value) { fbToken = value; }
	public string GetUserAccount() { return account; }
	public string GetUserPassword() { return password; }
	public string GetUserFBToken() { return fbToken; }
}
