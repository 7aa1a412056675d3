// Stand-in for the Facebook sign-in SDK: FacebookProxy (handed out by the Android plug-in), its
// login info, and Facebook_MGR (score posts). No Facebook service is reachable here, so nobody
// is signed in: a session or user login answers through the failure messages that the plug-in
// manager re-raises, unless a test names the signed-in account in SignedInUserId/SignedInAccessToken.
using UnityEngine;

public class FacebookProxy
{
	/// <summary>The account that the service would sign in: nobody (null) unless a test sets it.</summary>
	public static string SignedInUserId;
	public static string SignedInAccessToken;

	public FacebookLoginInfo fbLoginInfo = new FacebookLoginInfo();

	/// <summary>Answers FacebookSessionLoginSuccess(access token) or FacebookSessionLoginFailed(reason).</summary>
	public void OpenSession()
	{
		if (string.IsNullOrEmpty(SignedInAccessToken))
			PluginCallback.Send("FacebookSessionLoginFailed", "no Facebook service");
		else
			PluginCallback.Send("FacebookSessionLoginSuccess", SignedInAccessToken);
	}

	/// <summary>
	/// Asks for the user of the session's token. False when there is no token to ask with;
	/// otherwise the answer is FacebookUserLoginSuccess(user id) or FacebookUserLoginFailed(reason).
	/// </summary>
	public bool RequestFacebookLoginUser()
	{
		if (string.IsNullOrEmpty(fbLoginInfo.accesToken))
			return false;
		if (fbLoginInfo.accesToken == SignedInAccessToken && !string.IsNullOrEmpty(SignedInUserId))
			PluginCallback.Send("FacebookUserLoginSuccess", SignedInUserId);
		else
			PluginCallback.Send("FacebookUserLoginFailed", "no Facebook user for this token");
		return true;
	}

	/// <summary>A closed session's token is no longer valid.</summary>
	public void CloseSession()
	{
		fbLoginInfo.accesToken = string.Empty;
	}
}

public class FacebookLoginInfo
{
	public string userId = string.Empty;
	public string accesToken = string.Empty;

	/// <summary>Signed in once both the session token and the user id are known.</summary>
	public bool IsLogin()
	{
		return !string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(accesToken);
	}

	public void Clear()
	{
		userId = string.Empty;
		accesToken = string.Empty;
	}
}

public static class Facebook_MGR
{
	/// <summary>A wall post needs a signed-in Facebook user, and nobody is: the post is not made.</summary>
	public static void BragScoreOnFacebook(string kind, string title, string comment, string imageName)
	{
		Debug.Log("Facebook_MGR.BragScoreOnFacebook " + kind + ": not posted, nobody is signed in to Facebook");
	}
}
