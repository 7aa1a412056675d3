// Stand-in for the INI3 sign-in SDK: Ini3Proxy (handed out by the Android plug-in) and the auth
// info it reports. No INI3 service is reachable here, so every sign-in answers ini3FailedAuth.
// The game subscribes to no INI3 answer, so the plug-in manager has no handler for it and the
// answer is dropped there.
public class Ini3Proxy
{
	public void Ini3Auth(string userId, string password)
	{
		PluginCallback.Send("ini3FailedAuth", "no INI3 service");
	}

	public void Ini3AuthFacebook()
	{
		PluginCallback.Send("ini3FailedAuth", "no INI3 service");
	}
}

public class Ini3AuthInfo
{
	public string userid;
	public string userName;
}
