// Stand-in for the Afreeca sign-in SDK: AfreecaProxy (handed out by the Android plug-in), the
// user info it reports and its enums. No Afreeca service is reachable here, so nobody is
// authorized: each request answers through the failure messages that the plug-in manager
// re-raises, with error code NoService, unless a test names the signed-in user in SignedInUser.
public class AfreecaProxy
{
	/// <summary>The user that the service would authorize: nobody (null) unless a test sets it.</summary>
	public static AfreecaUserInfo SignedInUser;

	/// <summary>The error code of an answer without a service: none of the codes that the game names.</summary>
	public const int NoService = -1;

	private bool authorized;
	private int errorCode;

	public bool IsAuthorized()
	{
		return authorized;
	}

	/// <summary>The code of the last failed request.</summary>
	public int GetErrorCode()
	{
		return errorCode;
	}

	public void Authorize()
	{
		authorized = SignedInUser != null;
		Answer(authorized, "afreecaSuccessAuthoriz", "afreecaFailedAuthorize", string.Empty);
	}

	public void UnAuthorize()
	{
		authorized = false;
		PluginCallback.Send("afreecaSuccessUnAuthoriz", string.Empty);
	}

	public void GetUserInfo()
	{
		Answer(authorized && SignedInUser != null, "afreecaSuccessGetUserInfo", "afreecaFailedGetUserInfo", SignedInUser);
	}

	public void SendGroupMessage(string message, AfreecaGroupMessageType type)
	{
		Answer(authorized, "afreecaSuccessSendGroupMessage", "afreecaFailedSendGroupMessage", string.Empty);
	}

	public void SendPlaymentInfo(AfreecaMarketType market, double price, AfreecaCurrency currency)
	{
		Answer(authorized, "afreecaSuccessSendPlaymentInfo", "afreecaFailedSendPlaymentInfo", string.Empty);
	}

	private void Answer(bool success, string successMethod, string failedMethod, object result)
	{
		if (success)
		{
			errorCode = 0;
			PluginCallback.Send(successMethod, result);
		}
		else
		{
			errorCode = NoService;
			PluginCallback.Send(failedMethod, "no Afreeca service");
		}
	}
}

public class AfreecaUserInfo
{
	public string userId;
	public string nickName;
	public string clanId;
	public string clanName;
	public string clanRegTime;
	public bool clanMaster;
	public string profileUrl;
	public bool messageAllow;
}

public enum AfreecaErrorCode
{
	Error_Authorize_Invalid_ClientId = 1,
	Error_Authorize_FaceBook_Connect_Failed,
	Error_Authorize_Not_Have_Naver_Application,
	Error_Authorize_User_Cancel,
	Error_GetUserInfo_Invalid_Access_Code,
	Error_GetUserInfo_Invalid_Refresh_Code,
}

/// <summary>The game picks the type by number from its hidden table and names none.</summary>
public enum AfreecaGroupMessageType
{
}

public enum AfreecaMarketType
{
	GooglePlay,
}

public enum AfreecaCurrency
{
	KRW,
}
