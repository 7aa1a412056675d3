/*
 * Runs the startup screen: it prepares shared text and a background logo, then either stops at an
 * exit popup, shows a data-cost warning popup, or asks the server for version information. Awake
 * must run before Start because Start, SetBackTexture and the popups rely on the text table and
 * background widgets that Awake fills in. Server contact begins in OpenServerInfo, which creates
 * the popup that RecvServerInfo, ErrorServerInfo and BtnProc_Market all use. GetServerInfo
 * downloads the XML with one retry and hands it to RecvServerInfo, which saves it and either opens
 * a popup, loads the next level or quits. The popup's button then reaches BtnProc_Market, which
 * reads the value RecvServerInfo stored in nameEnabled.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

public class NetCostLogic : MonoBehaviour
{
	UITexture	m_BgTextureWidget;
	private GameObject bgTextureObj;
	
	/// <summary>
	/// Created by OpenServerInfo, so every later popup call assumes OpenServerInfo has already run.
	/// </summary>
	ShortTimeMessage m_ServerMsgPopup;
	/// <summary>
	/// Filled from the server XML in RecvServerInfo and compared in BtnProc_Market to pick which
	/// store link to open; it stays null if the server sent no matching node.
	/// </summary>
	private string nameEnabled;

	private string ss_serverConnectErrorString = string.Empty;
		
	private void Awake()
	{		
		// The text table is loaded only on first use and then kept in GlobalData, so returning to
		// this scene does not load it again.
		GlobalData.PlaySound(j.PaneLoader.ShowForm(98423));
		
		if( GlobalData.ResultTextLoad == null )
		{
			GlobalData.ResultTextLoad = new TextLoad();
			GlobalData.ResultTextLoad.TextTableLoad();
		}

		m_BgTextureWidget = GameObject.Find(j.PaneLoader.ShowForm(98460)).GetComponent<UITexture>();
		
		bgTextureObj = GameObject.Find(j.PaneLoader.ShowForm(93962));
		LogoFade.SetLogo(bgTextureObj, m_BgTextureWidget);
	}
	
	// Use this for initialization
	private void Start()
	{
		GlobalData.InitDataPath();
		
		// The second argument is true only when the looked-up number is nonzero.
		gsResources.Init(j.PaneLoader.ShowForm(16038), j.SelectionStream.ShowForm(65920) != 0);
				
		ADBrix.StartUp();
				
		// 안드로이드 루팅검사
		if(Application.platform == RuntimePlatform.Android)
		{
			// If the check finds a flagged package, an exit popup whose confirm button targets
			// this object is shown and Start returns, so neither the option check nor the server
			// request happens.
			if( SOLMEVIAAndroidPluginManager.Instance().IsFindIllegalityPackage() == true )
			{
				GameObject lOriginObj = gsResources.Load(j.PaneLoader.ShowForm(98531));
				GameObject newObj = Instantiate(lOriginObj) as GameObject;
				UIButtonMessage m_exitPopupBtnConfirm = GameObject.Find(newObj.name + j.PaneLoader.ShowForm(98594)).GetComponent<UIButtonMessage>();
				m_exitPopupBtnConfirm.target = gameObject;

				SetBackTexture();
				return;
			}
			else
				GlobalData.PlaySound(j.PaneLoader.ShowForm(98647));
		}

		// When the saved option is on, a warning popup is shown instead of contacting the server.
		// Both of its buttons target the popup's own root object, so this component gets no
		// callback from it.
		if( IsTrueNetCostOption() == true )
		{	
			GameObject lOriginObj = gsResources.Load(j.PaneLoader.ShowForm(98696));			
			GameObject applyOption = Instantiate(lOriginObj) as GameObject;
			
			GameObject l_MsgBox = GameObject.Find(applyOption.name+j.PaneLoader.ShowForm(98759));
			UIButtonMessage m_okPopupBtnConfirm = l_MsgBox.GetComponent<UIButtonMessage>();
			m_okPopupBtnConfirm.target = GameObject.Find(applyOption.name);
			
			l_MsgBox = GameObject.Find(applyOption.name+j.PaneLoader.ShowForm(98594));
			UIButtonMessage m_exitPopupBtnConfirm = l_MsgBox.GetComponent<UIButtonMessage>();
			m_exitPopupBtnConfirm.target = m_okPopupBtnConfirm.target;			

			SetBackTexture();
		}
		else
		{
			OpenServerInfo();
		}
	}
	
	/// <summary>
	/// Puts the background material on the widget Awake found. The FitToScreen check keeps a second
	/// copy of the component from being added when this runs more than once.
	/// </summary>
	void SetBackTexture()
	{
		m_BgTextureWidget.material = Resources.Load(j.PaneLoader.ShowForm(98812)) as Material ;
		
		if(bgTextureObj.GetComponent<FitToScreen>() == null)
		{
			bgTextureObj.AddComponent<FitToScreen>();
		}
	}
	
	private void BtnProcExit()
	{
		Application.Quit();
	}
	
	#region APP_VERSION
	public void OpenServerInfo()
	{
		m_ServerMsgPopup = ShortTimeMessage.LoadResource();
		
		StartCoroutine(GetServerInfo());	
	}
	
	/// <summary>
	/// Returns false only when the XML fails to parse, after showing the error popup. Every other
	/// path returns true, so GetServerInfo retries only on a parse or transport failure. Nodes are
	/// checked in a fixed order: web-view text, then saving the file, then the popup cases, which
	/// return early, and only then the node1/node2 pair, which picks between loading the next level
	/// and quitting.
	/// </summary>
	private bool RecvServerInfo( string xmlData )
	{
		XmlDocument lXmlDoc = new XmlDocument();
		// With no resolver, parsing does not fetch external entities or DTDs.
		lXmlDoc.XmlResolver = null;
		
		try
		{
			lXmlDoc.LoadXml( xmlData );
		}
		catch( XmlException )
		{	
			ErrorServerInfo();
			
			return false;	
		}
		
		XmlNode pRootNode = lXmlDoc.FirstChild;
		
		XmlNode node = pRootNode.SelectSingleNode(j.PaneLoader.ShowForm(98863));
		if( null != node )
		{
			GlobalData.ShowWebView( node.InnerText );
		}
		
		node = pRootNode.SelectSingleNode( j.PaneLoader.ShowForm(13619) );
		if( null != node )
		{
			nameEnabled = node.InnerText;
		}
		
		XmlNode node1 = pRootNode.SelectSingleNode( j.PaneLoader.ShowForm(18670) );
		XmlNode node2 = pRootNode.SelectSingleNode( j.PaneLoader.ShowForm(15739) );
		
		// Stays null on platforms outside the two branches below.
		string l_strSaveFilePath = null;
		//1. figure out where to save file..
		if( (Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.OSXEditor) ||
		    (Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXDashboardPlayer) )
		{
			//when deploy on the desktop, save at data folder
			l_strSaveFilePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
		}
		else if(Application.platform == RuntimePlatform.Android  || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			//when deploy on the device, save at temperory folder
			l_strSaveFilePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
		}
		
		//2. check directory is exist
		FileInfo l_info = new FileInfo( l_strSaveFilePath );
		if(!l_info.Directory.Exists )
		{
			Directory.CreateDirectory( l_strSaveFilePath );
		}		
		
		//3. save xml file..
		if( null != l_strSaveFilePath )	lXmlDoc.Save( l_strSaveFilePath + j.PaneLoader.ShowForm(18643) );
		
		node = pRootNode.SelectSingleNode( j.PaneLoader.ShowForm(13619) );
		if( null != node )
		{
			nameEnabled = node.InnerText;

			// A popup opened here ends the method, so the next level is not loaded until the
			// player presses a button that reaches BtnProc_Market.
			m_ServerMsgPopup.OpenShortTimePopup( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Network_Connect_title),  GlobalData.ResultTextLoad.GetTextDesc( TextDescInfo.Network_Connect_Best ), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Network_Connect_Desc1), 
				                gameObject, j.PaneLoader.ShowForm(98882) );
			m_ServerMsgPopup.SetPopupBack( ShortTimeMessage.eMSGBACK.MSG_BACK_FADE05 );
			
			gsText.ResizeLabel(m_ServerMsgPopup.popup.infoLabel, TextAnchor.MiddleLeft);
			
			return true;
		}
		
		node = pRootNode.SelectSingleNode( j.PaneLoader.ShowForm(98911) );
		if( null != node )
		{
			nameEnabled = node.InnerText;

			// Unlike the popup above, this one has no third text line; null goes in its place.
			m_ServerMsgPopup.OpenShortTimePopup( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Network_Connect_title),  GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Network_Connect_DifferentVersion),
									   null, gameObject, j.PaneLoader.ShowForm(98882) );
			m_ServerMsgPopup.SetPopupBack( ShortTimeMessage.eMSGBACK.MSG_BACK_FADE05 );
			
			gsText.ResizeLabel(m_ServerMsgPopup.popup.infoLabel, TextAnchor.MiddleLeft);
			
			return true;
		} 	

		if( (null != node1) && (null != node2) )
		{	
			Application.LoadLevel( j.PaneLoader.ShowForm(98924) );
			GlobalData.PlaySound(j.PaneLoader.ShowForm(98949));	
		}
		else
		{
			Application.Quit();
		}
		
		return true;
	}
	#endregion
	
	#region BUTTON_PROC
	/// <summary>
	/// Always closes the popup first. The branch depends on the clicked object's name: one name
	/// opens a store link chosen by nameEnabled, where two values are handled and any other does
	/// nothing, and every other name loads the same level as the success path in RecvServerInfo.
	/// </summary>
	void BtnProc_Market( GameObject obj)
	{
		m_ServerMsgPopup.Close_Popup();

		if(obj.name == j.PaneLoader.ShowForm(16113) )
		{
			if( nameEnabled == null )	return;

			if( nameEnabled == j.PaneLoader.ShowForm(9456) )
				SOLMEVIAAndroidPluginManager.Instance().GoogleMaketLink();
			else if( nameEnabled == j.PaneLoader.ShowForm(9544) )
				SOLMEVIAAndroidPluginManager.Instance().TStoreMaketLink();
		}
		else
		{
			Application.LoadLevel( j.PaneLoader.ShowForm(98924) );
			GlobalData.PlaySound(j.PaneLoader.ShowForm(98949));
		}
	}
	#endregion
		
	#region RECV_SERVER_INFO
	private void ErrorServerInfo()
	{
		// The first argument is the field initialised to an empty string, which nothing in this
		// class changes.
		m_ServerMsgPopup.OpenNetworkError_Confirm(ss_serverConnectErrorString, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Network_Connect_300), true );
	}
	
	
	/// <summary>
	/// Builds the request URL from three looked-up parts and the name of the current market value.
	/// A second request, differing only in the middle part, is sent when the first one fails in
	/// transport or fails to parse. Example: the first response has bad XML, so RecvServerInfo
	/// returns false and the retry runs.
	/// </summary>
	public IEnumerator GetServerInfo()
	{
		bool IsReconnect = false;
		
		string strIAPItemDB = IapItemDb.Instance().iapMarket.ToString();

		WWW www = new WWW(j.PaneLoader.ShowForm(184718) + j.SelectionStream.ShowForm(126259) +
							j.PaneLoader.ShowForm(184850) + strIAPItemDB );
		// Yielding the WWW object suspends the coroutine until the download ends.
		yield return www;

		if(www.isDone)
		{
			if(www.error == null)
			{
				IsReconnect = RecvServerInfo(www.text );
			}
		}
		
		www.Dispose();
		www = null;
			
		// 정답 결과가 don은 되었지만 에러 일때 한번더 리트라이를 한다.
		if( IsReconnect == false )
		{
			
			WWW wwwRe = new WWW(j.PaneLoader.ShowForm(184718) + j.SelectionStream.ShowForm(126287) +
			                    j.PaneLoader.ShowForm(184850) + strIAPItemDB );
			yield return wwwRe;

			if( wwwRe.isDone )
			{
				
				if(wwwRe.error == null )
				{
					IsReconnect = RecvServerInfo( wwwRe.text );
					
					// RecvServerInfo has already opened ErrorServerInfo by this point, because
					// false only comes from a parse failure; this call opens a second confirm with
					// a different message.
					if( IsReconnect == false )
					{	
						// 두번 돌아도 버전 체크를 못하면 접속실패.
						m_ServerMsgPopup.OpenNetworkError_Confirm(ss_serverConnectErrorString, 
					                                               GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Network_Connect_207), true);
					}
				}
			}
			
			// Checked outside the isDone block, so a transport error on the retry shows the
			// generic error popup.
			if( wwwRe.error != null )
			{	
				ErrorServerInfo();
			}
			
			wwwRe.Dispose();
			wwwRe = null;
		}
	}
	#endregion
		
	#region Option
	/// <summary>
	/// Reads the saved option file from the same platform folder RecvServerInfo uses. Returns true
	/// only when the file exists and the option element's text equals one looked-up value; any
	/// other text gives false.
	/// </summary>
	bool IsTrueNetCostOption()
	{		
		string l_StrFilePath = string.Empty;
		//1. figure out where to save file..
		if( (Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.OSXEditor) ||
		   (Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXDashboardPlayer) )
		{
			//when deploy on the desktop, save at data folder
			l_StrFilePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
		}
		else if(Application.platform == RuntimePlatform.Android  || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			//when deploy on the device, save at temperory folder
			l_StrFilePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
		}
		
		string l_strFilePath = l_StrFilePath + j.PaneLoader.ShowForm(84466);
				
		FileInfo l_info = new FileInfo( l_strFilePath );
		if(l_info.Exists)
		{	
			StreamReader reader = new StreamReader(l_strFilePath);
			var doc = new XmlDocument();
			// Expects the root, user-data, option and option-value elements to be present, because
			// each is dereferenced without a null check.
			doc.LoadXml(reader.ReadToEnd());

			XmlNode goRoot = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480));
			XmlNode goUserData = goRoot.SelectSingleNode(j.PaneLoader.ShowForm(84495));
		
			XmlNode goOption = goUserData.SelectSingleNode(j.PaneLoader.ShowForm(41152));

			XmlNode node1 = goOption.SelectSingleNode(j.PaneLoader.ShowForm(84683));
			string onOff = node1.InnerText;
			
			reader.Close();
					
			if( onOff == j.PaneLoader.ShowForm(84525) )
				return true;
			else 
				return false;			
		}
		else
		{
			//option 옵션을 처음 실행시 저장하지 않기때문에 
			//파일이 없을때는 기본 설정으로 붙어야한다.
			return false;
		}
	}
	
	/// <summary>
	/// Turns the warning off by removing the option-value element and appending a new one with the
	/// same name and a fixed text. If the file does not exist yet, it writes the default option
	/// file with false instead. Both paths return true.
	/// </summary>
	public bool SaveOption_DataWarnigOff()
	{	
		string l_StrFilePath = string.Empty;
		//1. figure out where to save file..
		if( (Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.OSXEditor) ||
		   (Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXDashboardPlayer) )
		{
			//when deploy on the desktop, save at data folder
			l_StrFilePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
		}
		else if(Application.platform == RuntimePlatform.Android  || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			//when deploy on the device, save at temperory folder
			l_StrFilePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
		}
		
		string l_strFilePath = l_StrFilePath + j.PaneLoader.ShowForm(84466);
		
		FileInfo l_info = new FileInfo( l_strFilePath );
		if(l_info.Exists)
		{	
			StreamReader reader = new StreamReader(l_strFilePath);
			var doc = new XmlDocument();
			doc.LoadXml(reader.ReadToEnd());
			
			// The reader is closed before doc.Save so that it no longer holds the file open when
			// the file is rewritten.
			reader.Close();
			
			XmlNode goRoot = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480));
			XmlNode goUserData = goRoot.SelectSingleNode(j.PaneLoader.ShowForm(84495));
			
			XmlNode goOption = goUserData.SelectSingleNode(j.PaneLoader.ShowForm(41152));		

			XmlNode node1 = goOption.SelectSingleNode(j.PaneLoader.ShowForm(84683));
			goOption.RemoveChild(node1);

			node1 = doc.CreateElement(j.PaneLoader.ShowForm(84683));
			node1.InnerText = j.PaneLoader.ShowForm(84581);
			goOption.AppendChild(node1);

			doc.Save(l_strFilePath);	
				
			return true;
		}
		else
		{			
			if( !l_info.Directory.Exists )
			{
				// Creates the folder part of the path, not the file path, so the default-option
				// writer below can create the file inside it.
				DirectoryInfo info = Directory.CreateDirectory( l_StrFilePath );	
			}

			Option.SaveUserGameOptionDefault(l_strFilePath, false );
			
			return true;
		}
	}
	#endregion
}
