using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// The other half of NetworkTitle: the area table, the user record of a reply, the replies to the
// portrait and notice requests, and the buttons of the login reply's popups.
public partial class NetworkTitle
{
	/// <summary>
	/// Reads the area names (code to name) that profiles show into the own account's area table,
	/// from the text asset of that name: one element an area, with the attributes code and name.
	/// </summary>
	private void LoadAreaTable()
	{
		TextAsset asset = Resources.Load("AreaTable", typeof(TextAsset)) as TextAsset;
		if (asset == null || asset.text.Length == 0)
			return;

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		foreach (XmlNode row in doc.DocumentElement.ChildNodes)
		{
			if (row.Attributes == null)
				continue;
			GlobalData.myAccountInfo.aud[row.Attributes["code"].Value] = row.Attributes["name"].Value;
		}
	}

	/// <summary>
	/// Copies the user record of a reply into the own account: its nodes carry the record's field
	/// names, as the settings reply that DataProtocol parses does; then the packed customizing
	/// string is split into its parts.
	/// </summary>
	public static void SetUserData(XmlNode root)
	{
		GlobalData.dataProtocol.ShowForm(root.OuterXml);
		CustumizingDataParsing();
	}

	/// <summary>
	/// Reply to the portrait check. Success (major 1, as for the user data) fetches the profile
	/// image from the path the user record gave; any other result logs in without the image. A
	/// missing or broken reply is retried as a failed request.
	/// </summary>
	private void recvResultRequirePortrait(string xmlData)
	{
		if (null == xmlData)
		{
			Error_TryRecvProfileImage();
			return;
		}

		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			Error_TryRecvProfileImage();
			return;
		}
		XmlNode root = xmldoc.FirstChild;

		Count_Err_Net = 0;
		int major = int.Parse(root.SelectSingleNode("result").InnerText);
		if (major == 1)
		{
			string RootPath = null;
			GlobalData.myAccountInfo.aub.TryGetValue(4, out RootPath);

			GlobalData.dataProtocol.ShowForm("profile/" + RootPath, GlobalData.myAccountInfo.idPosition,
			                        new NetCommander.RecvFuncImage(recvImageFile),
			                        new NetCommander.ErrorFunc(error_recvImageFile));
		}
		else
		{
			isBusy = false;
			RegisterLogin_Popup(GlobalData.myAccountInfo.nameEnabled);
		}
	}

	/// <summary>
	/// Reply to the notice request: keeps the path of each notice text ("path" nodes) and
	/// downloads them; a failed result shows the network error.
	/// </summary>
	private void Recv_sendReqNotice(string xmlData)
	{
		isBusy = false;
		m_AttentionSprite.enabled = false;
		netLoadScript.Net_LoadingOFF();

		if (null == xmlData)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_19));
			return;
		}

		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_20));
			return;
		}
		XmlNode root = xmldoc.FirstChild;

		int major = int.Parse(root.SelectSingleNode("result").InnerText);
		int minor = int.Parse(root.SelectSingleNode("result_minor").InnerText);
		if (major != 1)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_21, major, minor));
			return;
		}

		NetworkPath.Clear();
		foreach (XmlNode node in root.SelectNodes("path"))
		{
			NetworkPath.Add(node.InnerText);
		}
		DownLoadNoticeText();
	}

	/// <summary>
	/// Button of the new-version notice (NEXON service reply 2): the first ("left") button opens
	/// the store page of the game; the other only closes the notice.
	/// </summary>
	private void BtnProc_UpdateApp(GameObject gobj)
	{
		scriptMessage.Close_Popup();

		if (gobj.name.IndexOf("left") >= 0)
			Application.OpenURL(GlobalData.marketURL);
	}

	/// <summary>
	/// Button of the account-number error (NEXON service reply -227): the game starts again from
	/// the title scene's checks.
	/// </summary>
	private void BtnProc_ServerRank_RestartSystem(GameObject gobj)
	{
		scriptMessage.Close_Popup();
		Application.LoadLevel(NxLevelDefinition.SceneName_Title);
	}

	/// <summary>
	/// Buttons of the login retry offer (login reply 8): the first ("left") asks for the password
	/// again and logs in anew, as BtnProc_PassLogin does; the other returns to the login screen.
	/// </summary>
	private void BtnProc_ProceedLogin(GameObject gobj)
	{
		scriptMessage.Close_Popup();

		if (gobj.name.IndexOf("left") >= 0)
			scriptMessage.OpenInputPassword(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_EnterYourPassword), new ShortTimeMessage.funcPopupText(InputPassLogin));
		else
			CancelLogin();
	}
}
