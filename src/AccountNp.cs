/*
 * Runs an account check through an Android plugin. RegistNexonPlay stores the caller's callback in
 * idPosition and starts GetNPAccount, which asks the plugin for a valid session. Plugin events,
 * hooked in OnEnable and unhooked in OnDisable, drive the rest: a plugin login if needed, a
 * local-user fetch, then a request through GlobalData.dataProtocol whose XML reply decides the
 * result. Each path ends by hiding the loading overlay and passing a bool and a message to
 * idPosition, so RegistNexonPlay must run before any event arrives, because it sets netLoad, which
 * these handlers use.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 이 클라스는 넥슨 네트웍을 담당하고 있습니다.
/// 넥슨의 State Server 에 대한 데이터는 이곳에서 관리합니다.
/// </summary>
public class AccountNp : MonoBehaviour
{
	/// <summary>
	/// Registers the nexon play.
	/// </summary>
	/// <param name="resultFunc">Result func.</param>
	public void RegistNexonPlay(funcRecvRegNexon resultFunc) {
	    // Reuses the NetLoadScript on a scene object found by name if there is one, or else adds
	    // one here. netLoad must be set before GetNPAccount, because NetLoadOn dereferences it.
	    GameObject loadNet = GameObject.Find(j.PaneLoader.ShowForm(28207));
	    if (loadNet != null) netLoad = loadNet.GetComponent<NetLoadScript>();
	    else netLoad = this.gameObject.AddComponent<NetLoadScript>();
	    // Stored before GetNPAccount because, on a platform mismatch, the callback fires
	    // synchronously inside that call.
	    idPosition = resultFunc;
	    GetNPAccount();
	}
	public delegate void funcRecvRegNexon(bool result, string msg);

	/// <summary>
	/// Every outcome path null-checks this before invoking it, so leaving it null just drops the
	/// result.
	/// </summary>
	public funcRecvRegNexon idPosition = null;


	/// <summary>
	/// Handlers are attached only while the component is enabled, so events raised while it is
	/// disabled are missed and the overlay stays up.
	/// </summary>
	private void OnEnable()
	{
		SOLMEVIAAndroidPluginManager.nxLoginSuccessEvent += NXLoginSuccess;
		SOLMEVIAAndroidPluginManager.nxLoginFailedEvent += NXLoginFailed;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserSuccessEvent += SetLocalUserSuccess;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserFailedEvent += SetLocalUserFailed;
		SOLMEVIAAndroidPluginManager.nxSetValidSessionEvent += SetValidateSession;
		SOLMEVIAAndroidPluginManager.nxGameServiceQuitEvent += ErrorNxGameServiceQuit;
	}

	private void OnDisable()
	{
		SOLMEVIAAndroidPluginManager.nxLoginSuccessEvent -= NXLoginSuccess;
		SOLMEVIAAndroidPluginManager.nxLoginFailedEvent -= NXLoginFailed;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserSuccessEvent -= SetLocalUserSuccess;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserFailedEvent -= SetLocalUserFailed;
		SOLMEVIAAndroidPluginManager.nxSetValidSessionEvent -= SetValidateSession;
		SOLMEVIAAndroidPluginManager.nxGameServiceQuitEvent -= ErrorNxGameServiceQuit;
	}

	private NetLoadScript netLoad;
	private bool viewFlag = false;
	/// <summary>
	/// Retry counter for the service request: Recv_reqNexonService resets it and Error_NexonService
	/// raises it.
	/// </summary>
	private int cntErrorNxServce;

	private void OnApplicationFocus()
	{
		// viewFlag is set by NetLoadOn and NetLoadOff, and regaining focus closes a running
		// overlay only when it is set.
		if(viewFlag) {
			if(netLoad != null && netLoad.isLoading == true) netLoad.Net_LoadingOFF();
		}
	}

	private void NetLoadOn(string text)
	{
		// If the overlay is already showing, only its label changes, so consecutive steps update
		// one overlay instead of reopening it.
		if (netLoad.isLoading) netLoad.messageLabel.text = text;
		else netLoad.Net_LoadingONText(text);

		viewFlag = j.SelectionStream.ShowForm(25956) != 0;
	}

	private void NetLoadOff()
	{
		netLoad.Net_LoadingOFF();

		viewFlag = j.SelectionStream.ShowForm(25960) != 0;
	}



	//==============================================================================================
	//============================================================================= Account Network
	//==============================================================================================
	private bool GetNPAccount()
	{
		// The platform enum is compared as an int. On a mismatch the callback gets its result at
		// once and no plugin call is made.
		if ((int)Application.platform != j.SelectionStream.ShowForm(25964)) {
			if (idPosition != null) idPosition(j.SelectionStream.ShowForm(25968) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(25972)));
			return j.SelectionStream.ShowForm(25976) != 0;
		}

		NetLoadOn(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(25980)));
		// The session result arrives later through SetValidateSession, so the return value only
		// reports that the request was sent.
		SOLMEVIAAndroidPluginManager.Instance().GetValidSession();
		return j.SelectionStream.ShowForm(25984) != 0;
	}


	//com.nexon.pccommon.guestcert.callback
	private void SetValidateSession(string JSonString)
	{
		// With no valid session, a plugin login starts and continues in NXLoginSuccess or
		// NXLoginFailed. With a valid session, login is skipped and the local user is fetched
		// directly.
		if (SOLMEVIAAndroidPluginManager.Instance().IsValidSession() == false)
		{
			NetLoadOn(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(25988)));
			SOLMEVIAAndroidPluginManager.Instance().NXPlayLogin();
		}
		else
		{
			NetLoadOn(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(25992)));
			SOLMEVIAAndroidPluginManager.Instance().NXLocalUser();
		}
	}

	private void NXLoginSuccess(string JSonString)
	{
		NetLoadOn(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(25996)));
		SOLMEVIAAndroidPluginManager.Instance().NXLocalUser();
	}

	private void NXLoginFailed(string JSonString)
	{
		NetLoadOff();

		if (idPosition != null) idPosition(j.SelectionStream.ShowForm(26000) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26004)));
	}


	private void SetLocalUserSuccess(string JSonString)
	{
		// The platform is checked again here. On a mismatch the overlay closes and the callback
		// gets a result without any server request.
		if ((int)Application.platform == j.SelectionStream.ShowForm(26008))
		{
			NetLoadOn(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26012)));

			// The plugin's JSON is loaded into personalInfo first, because the request below reads
			// dataCount, childLock and lastColor from it.
			GlobalData.personalInfo.SetLocalUser(JSonString);

			GlobalData.dataProtocol.ShowForm(
				GlobalData.personalInfo.dataCount,
				GlobalData.personalInfo.childLock,
				GlobalData.personalInfo.lastColor,
				j.PaneLoader.ShowForm(29461),
				Recv_reqNexonService,
				Error_NexonService
			);
		}
		else
		{
			NetLoadOff();

			if (idPosition != null) idPosition(j.SelectionStream.ShowForm(26016) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26020)));
		}
	}

	private void SetLocalUserFailed(string JSonString)
	{
		NetLoadOff();

		if (idPosition != null) idPosition(j.SelectionStream.ShowForm(26024) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26028)));
	}


	private void Recv_reqNexonService(string xmlData)
	{
		// Any reply resets the counter, so a later failure gets the full set of retries again.
		cntErrorNxServce = j.SelectionStream.ShowForm(26032);

		NetLoadOff();


		// A null reply means no response came back. It is reported as a network error and the
		// request is not retried.
		if (xmlData == null) //정상통신이 안된다!
		{
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26036)));
			return; //실패의 경우 exp에 대한 키값이 온다고 약속되여있다
		}

		XmlDocument xmlDoc_Result = new XmlDocument();
		// Clearing XmlResolver keeps the parser from fetching external entities or DTDs named in
		// the reply.
		xmlDoc_Result.XmlResolver = null;
		try { xmlDoc_Result.LoadXml(xmlData); }
		catch (XmlException) { NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26040))); return; }

		// Both values are read from child nodes of the document's first node and parsed as
		// integers. The NP check is tested first, so it wins when both would match.
		XmlNode selectResult = xmlDoc_Result.FirstChild;

		XmlNode checkNpNode = selectResult.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		string npStrKey = checkNpNode.InnerText;

		XmlNode checkAdultNode = selectResult.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		string adultStrKey = checkAdultNode.InnerText;


		int isNp = int.Parse(npStrKey);
		int isAdult = int.Parse(adultStrKey);

		if (idPosition != null)
		{
			if (isNp == j.SelectionStream.ShowForm(26044))
			{ // 바른 NP계정 로그인 체크
				idPosition(j.SelectionStream.ShowForm(26048) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26052), GlobalData.personalInfo.nextQuery));
				// Only the NP success branch records and saves the login type.
				GlobalData.PHM.loginType = (PlayHeartManager.LOGIN_TYPE)j.SelectionStream.ShowForm(26056);
				GlobalData.PHM.SaveLoginType();
			}
			else if (isAdult == j.SelectionStream.ShowForm(26060))
			{ // 성인인증 실패 체크
				idPosition(j.SelectionStream.ShowForm(26064) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26068), GlobalData.personalInfo.nextQuery));
			}
			else
			{ // 성인인증 성공
				idPosition(j.SelectionStream.ShowForm(26072) != 0, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26076)));
			}
		}
	}

	private void Error_NexonService(string uid)
	{
		// The same request is resent while the counter is below the limit, adding the step each
		// time. For example, with a limit of 2 and a step of 1, counting from 0, two resends
		// happen before the error. The final failure passes an empty message so that
		// NetworkErrorNP substitutes its default text.
		if (cntErrorNxServce < j.SelectionStream.ShowForm(26080))
		{
			cntErrorNxServce += j.SelectionStream.ShowForm(26084);
			GlobalData.dataProtocol.ShowForm(
				GlobalData.personalInfo.dataCount,
				GlobalData.personalInfo.childLock,
				GlobalData.personalInfo.lastColor,
				j.PaneLoader.ShowForm(29461),
				Recv_reqNexonService,
				Error_NexonService
			);
		}
		else NetworkErrorNP(string.Empty);
	}

	private void NetworkErrorNP(string msg)
	{
		NetLoadOff();

		// A null or empty message falls back to a default text, which is how the final failure in
		// Error_NexonService gets a message.
		if (msg == null || msg == string.Empty) msg = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(26088));

		if (idPosition != null) idPosition(j.SelectionStream.ShowForm(26092) != 0, msg);
	}

	private void ErrorNxGameServiceQuit(string JsonString)
	{
	}
}
