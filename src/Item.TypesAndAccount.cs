/*
 * Declares the item screen's nested types (state and tab enums, the ItemBOX record, two comparers
 * that order boxes, and a four-character parts parser) and the account and popup handlers of Item.
 * A nickname change runs through BtnProc_Nickname2, a confirmation popup, BtnProc_Nickname3, and
 * then the server reply in Recv_sendUseInventoryNick or Error_sendUseInventoryNick. The chosen
 * name is kept in bxl between these steps. Logout sends ToggleDialog and retries through
 * Error_sendLogOutDevice using logoutRetryCount; on success it clears login data and loads the
 * title scene. Three coroutines load a style image, play the pester animation and show a delayed
 * message.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

using LitJson;

using UnityEngine;


public partial class Item : MonoBehaviour
{
	/// <summary>
	/// The five tagged members are 0 to 4, and the members after FONT_TAG take 5 to 11 by implicit
	/// numbering, so idPosition is 5 and IS_STAGE is 11.
	/// </summary>
	enum eITEM_STATE
	{
		BUY_TAG = 0,
		HEART_TAG = 1,
		RUBY_TAG = 2,
		BOX_KEY = 3,
		FONT_TAG = 4,
		// The item screen's frame states (Item.ItemUpdate) and the tab waiting to be rebuilt.
		idPosition, nameEnabled, dataCount, childLock, nextQuery, IS_CLOSET, IS_STAGE
	};

	/// <summary>
	/// The explicit values run 0 to 5, so the tab members follow as CSI_CLOSET = 6 through
	/// CSI_VOICE = 11.
	/// </summary>
	enum eITEM_CATEGORY
	{
		PREMIUM = 0,
		HOT = 1,
		CHARACTOR_COSTUME = 2,
		ITEM_BOX = 3,
		ITEM_ATTRIBUTE = 4,
		EFFECT = 5,
		// The item screen's tabs.
		CSI_CLOSET, CSI_EQUIP, CSI_STAGE, CSI_GENERAL, CSI_SPECIAL, CSI_VOICE
	};

	public enum EPeriodType
	{
		NONE = -1,
		AWAKE_TICKET_24H = 0,
		AWAKE_TICKET_1H_7 = 1,
		HIT_TICKET_24H = 2,
	}

	/// <summary>
	/// Holds one item's row for the item screen. The comparers below read only bChoice,
	/// bBoxPurchaced, iStarCount, iBaseType and iItemCode.
	/// </summary>
	private sealed class ItemBOX
	{
		public int iItemKey;
		public string strName;
		public int iBaseType;
		public int iItemCode;
		public int iGroupCode;
		public string strDesc;
		public string strIcon_Path;
		public string strIcon_Path_White;
		public string strIcon_Path_Effect;
		public int iStarCount;
		public int iBuyPriceGold;
		public int iBuyPriceRuby;
		public bool bChoice;
		public bool bBoxPurchaced;
		public int iStarType;
		public string strApplyType;
		public string strEventTime;
		public string strEquipImagePath;
		public string strEquipItemEffect;
		public string strMoveObject;
		public string stateInfo;
		public int dataCount;           // price (0: free)
		public int nameEnabled;         // currency type of the price
		public int childLock;           // days of use (0: unlimited)
		public int lastColor;           // icon mark (SetIconMark)
		public string bya;              // price text
		public string byb;              // part type (SetEquipPartsInfo) or pack marker
		public string byc;
		public string byh;              // sale text
		public string nextQuery;
		public string nextContainer;    // voice master or web page of the item
		public string pathInstance;     // parts of a pack (EquipItemInfo.Parsing)
	}

	/// <summary>
	/// Orders boxes with chosen ones first. Chosen boxes come before unchosen ones, then
	/// unpurchased before purchased, then star count descending. When both star counts are 0, base
	/// type 2 precedes 1, and a 3/4 pair is ordered by item code descending. Example: stars 5 and 3
	/// give -1, so the 5-star box comes first.
	/// </summary>
	private sealed class ItemBoxLowertCompare : IComparer<ItemBOX>
	{
		public int Compare(ItemBOX x, ItemBOX y)
		{
			if (x.bChoice)
			{
				if (y.bChoice == false)
				{
					return -1;
				}
			}
			if (!x.bChoice && y.bChoice)
			{
				return 1;
			}
			if (x.bBoxPurchaced && !y.bBoxPurchaced)
			{
				return 1;
			}
			if (!x.bBoxPurchaced && y.bBoxPurchaced)
			{
				return -1;
			}
			// This branch runs only when both counts are 0. If just one is 0, the else branch
			// compares counts, so a starred box precedes an unstarred one. Base type pairs other
			// than 1/2 and 3/4 fall through to 0.
			if (x.iStarCount == 0 && y.iStarCount == 0)
			{
				if (x.iBaseType == 1 && y.iBaseType == 2)
				{
					return 1;
				}
				if (x.iBaseType == 2 && y.iBaseType == 1)
				{
					return -1;
				}
				if (x.iBaseType == 3 && y.iBaseType == 4)
				{
					if (x.iItemCode < y.iItemCode)
					{
						return 1;
					}
					if (x.iItemCode == y.iItemCode)
					{
						return 0;
					}
					return -1;
				}
				if (x.iBaseType == 4 && y.iBaseType == 3)
				{
					if (x.iItemCode < y.iItemCode)
					{
						return 1;
					}
					if (x.iItemCode == y.iItemCode)
					{
						return 0;
					}
					return -1;
				}
			}
			else
			{
				if (x.iStarCount < y.iStarCount)
				{
					return 1;
				}
				if (x.iStarCount == y.iStarCount)
				{
					return 0;
				}
				return -1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Uses the same rules as ItemBoxLowertCompare, except that chosen boxes sort last instead of
	/// first.
	/// </summary>
	private sealed class ItemBoxHighCompare : IComparer<ItemBOX>
	{
		public int Compare(ItemBOX x, ItemBOX y)
		{
			if (x.bChoice)
			{
				if (y.bChoice == false)
				{
					return 1;
				}
			}
			if (!x.bChoice && y.bChoice)
			{
				return -1;
			}
			if (x.bBoxPurchaced && !y.bBoxPurchaced)
			{
				return 1;
			}
			if (!x.bBoxPurchaced && y.bBoxPurchaced)
			{
				return -1;
			}
			if (x.iStarCount == 0 && y.iStarCount == 0)
			{
				if (x.iBaseType == 1 && y.iBaseType == 2)
				{
					return 1;
				}
				if (x.iBaseType == 2 && y.iBaseType == 1)
				{
					return -1;
				}
				if (x.iBaseType == 3 && y.iBaseType == 4)
				{
					if (x.iItemCode < y.iItemCode)
					{
						return 1;
					}
					if (x.iItemCode == y.iItemCode)
					{
						return 0;
					}
					return -1;
				}
				if (x.iBaseType == 4 && y.iBaseType == 3)
				{
					if (x.iItemCode < y.iItemCode)
					{
						return 1;
					}
					if (x.iItemCode == y.iItemCode)
					{
						return 0;
					}
					return -1;
				}
			}
			else
			{
				if (x.iStarCount < y.iStarCount)
				{
					return 1;
				}
				if (x.iStarCount == y.iStarCount)
				{
					return 0;
				}
				return -1;
			}
			return 0;
		}
	}

	sealed class EquipItemInfo
	{
		public string strBase = DEF_ITEMS.pathInstance;
		public string strEquipIndex = DEF_ITEMS.pathInstance;
		public string strEquipType = DEF_ITEMS.pathInstance;
		public string strLevel = DEF_ITEMS.pathInstance;
		/// <summary>
		/// Splits a parts code into its first four characters, one per field. For "1234", strBase
		/// is "1", strEquipIndex "2", strEquipType "3" and strLevel "4". A null or shorter string
		/// returns false and leaves the defaults in place, and characters past the fourth are
		/// ignored.
		/// </summary>
		public bool Parsing(string charParts)
		{
			if(charParts  != null)
			{
				if(charParts.Length>=4)
				{
					strBase = charParts.Substring (0, 1);
					strEquipIndex = charParts.Substring (1, 1);
					strEquipType = charParts.Substring (2, 1);
					strLevel = charParts.Substring (3, 1);
					return true;
				}
			}
			return false;
		}
	}

	/*===================================================================================
	 * 사용하는 닉네임 변경서 관련 NetCommander
	===================================================================================*/
	// 팝업 결과 처리 
	void BtnProc_Nickname2(GameObject obj)
	{
		bsz.Close_Popup ();
		// Only a button whose name contains "Ok" continues; any other button just closes the
		// popup.
		if(obj.name.IndexOf("Ok")>=0)
		{
			string msg = null;
			// The name is stored in bxl so that BtnProc_Nickname3 can send it after the
			// confirmation popup.
			bxl = bxk.value;
			// CheckNickname returns null for an accepted name; any other value is the message
			// shown to the user.
			msg = RegisterMember.CheckNickname (bxl);
			if(msg != null)
			{
				bsz.OpenShortTimePopup(msg,GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NICKNAME_CHECK_FAILED),null,gameObject,"Back_Next");
				bsz.SetPopupBack (ShortTimeMessage.eMSGBACK.BACK_NON);
			}
			else
			{
				bsz.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ARE_YOU_PROCEED,bxl),
				                           GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NICKNAME_REGIST_CHECK),
				                           GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CONFIRM),gameObject,"Back_Next3");

				bsz.popup.root.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
				bsz.SetPopupBack (ShortTimeMessage.eMSGBACK.BACK_NON);
				bsz.ShowBlackMask();
			}
		}
	}
	
	void BtnProc_Nickname3(GameObject obj)
	{
		// The request carries btv's dataCount, nameEnabled and idPosition along with the name in
		// bxl. The loading text stays on until Recv_sendUseInventoryNick or
		// Error_sendUseInventoryNick turns it off.
		bsz.Close_Popup ();
		if(obj.name.IndexOf("Ok")>=0)
		{
			// 대기중 ... 화면으로 
			bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CHECKING_NICKNAME));
			// 서버로 닉네임 변경을 요청한다.
			GlobalData.dataProtocol.AttachSolution(btv.dataCount,btv.nameEnabled,btv.idPosition.ToString(),bxl,new NetCommander.RecvFuncXML(Recv_sendUseInventoryNick),new NetCommander.ErrorFunc(Error_sendUseInventoryNick));
		}
	}
	
	void Recv_sendUseInventoryNick(string xmlData)
	{
		//----- 대기메시지 OFF ----- //
		bsc.Net_LoadingOFF();
		XmlDocument xmldoc = new XmlDocument();
		// With no resolver set, LoadXml does not fetch external DTDs or entities named in the
		// reply.
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			// Unparsable XML is reported as a network error and also skips the money update at the
			// end.
			bsz.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR_1));
			return;
		}
		
		// The reply's first node must be the response element, because an XML declaration before
		// it would become FirstChild instead.
		XmlNode xmlResponse = xmldoc.FirstChild;
		if(xmlResponse != null)
		{
			XmlNode xmlResult = xmlResponse.SelectSingleNode("result");
			XmlNode nxResultMessage = xmlResponse.SelectSingleNode("errorCode");
			//---기본이 되는 변수 선언---
			int result = Int32.Parse(xmlResult.InnerText);
			Int32.Parse(nxResultMessage.InnerText);
			
			// A result of 0 means success. Any other value shows the server's resultMessage, or a
			// stock error text when that node is absent.
			if(result == 0)
			{
				SucessChangeNickname();
			}
			else
			{
				//---기본이 되는 변수 선언---
				string errText = "";
				XmlNode xnResultMessage		= xmlResponse.SelectSingleNode("resultMessage");
				if(xnResultMessage != null)
				{
					errText = 	xnResultMessage.InnerText;
				}
				else
				{
					errText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR_2);
				}
				
				bsz.OpenShortTimePopup(errText, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CONFIRM), null,gameObject,"Back_Next");
				bsz.ShowBlackMask();
				bsz.SetPopupBack (ShortTimeMessage.eMSGBACK.BACK_NON);
			}
			// This runs for success and failure alike, so the money values in the reply are
			// applied even when the change was refused.
			GlobalData.PHM.ApplyMoneyNode(xmlResponse);
		}
	}
	
	void Error_sendUseInventoryNick()
	{
		//----- 대기메시지 OFF ----- //
		bsc.Net_LoadingOFF();
		bsz.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR_3), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CONFIRM), null,gameObject,"Back_Next");
		bsz.ShowBlackMask();
		bsz.SetPopupBack (ShortTimeMessage.eMSGBACK.BACK_NON);
	}
	
	void SucessChangeNickname()
	{
		bsz.OpenShortTimePopup (GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CONFIRM), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NICKNAME_SUCESS_CHANGE), null,gameObject,"Back_Next2");
		bsz.ShowBlackMask();
		bsz.SetPopupBack (ShortTimeMessage.eMSGBACK.BACK_NON);

		GameObject mainObject = GameObject.Find("ContainerBase");

		if(mainObject!=null)
		{
			// Sets CategoryLogic's m_fTouchElapsed to two seconds past the current time; nothing
			// happens if ContainerBase is not in the scene.
			mainObject.GetComponent<CategoryLogic>().m_fTouchElapsed = Time.time + 2.0f;
		}
	}

	/*===================================================================================
	 * 로그아웃 요청 NetCommander
	===================================================================================*/
	void BtnProc_LogOut()
	{	
		bsz.Close_Popup ();
		
		// Resets the retry counter so every logout request gets the full maxRetryCount retries in
		// Error_sendLogOutDevice.
		logoutRetryCount = 0;
		
		/// 대기중 ... 화면으로 
		bsc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PROGRESSING_LOGOUT));
		
		// The reply goes to Recv_sendLogOutDevice and a failure to Error_sendLogOutDevice, which
		// may resend this same request.
		GlobalData.dataProtocol.ToggleDialog( new NetCommander.RecvFuncXML(Recv_sendLogOutDevice), new NetCommander.ErrorFunc(Error_sendLogOutDevice) );
	}
	
	void Recv_sendLogOutDevice(string xmlData)
	{
		//----- 대기메시지 OFF ----- //
		bsc.Net_LoadingOFF();
		
		// A null reply is handled as a network error, the same way as unparsable XML.
		if(xmlData != null)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			try{
				xmldoc.LoadXml( xmlData );
			}catch( XmlException )
			{
				NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR_4) );
				return;
			}
			XmlNode xmlResponse = xmldoc.FirstChild;
			XmlNode xmlResult			= xmlResponse.SelectSingleNode("result");
			string result				= xmlResult.InnerText;
			XmlNode nxResultMessage		= xmlResponse.SelectSingleNode("errorCode");
			string nxResultCode			= nxResultMessage.InnerText;
			
			//---기본이 되는 변수 선언---
			
			int resultValue = int.Parse(result);
			int errorCode = int.Parse(nxResultCode);
			// Logout takes effect only when both result and errorCode are 0; any other pair just
			// leaves the loading text off with no popup.
			if(resultValue == 0 && errorCode == 0)
			{
				// An NX login also unregisters through the Android plugin before the type is reset
				// to LOGIN_NON and saved.
				if(GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.LOGIN_NX )
				{
					SOLMEVIAAndroidPluginManager.Instance().NXUnregister();
				}
				GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.LOGIN_NON;

				GlobalData.PHM.SaveLoginType();
				
				// The three account fields are emptied before ResetLoginData runs.
				GlobalData.myAccountInfo.idPosition = string.Empty;
				GlobalData.myAccountInfo.nameEnabled = string.Empty;
				GlobalData.myAccountInfo.dataCount = string.Empty;
				
				GlobalMusicManager.sensor.audioSource.Stop();
				
				GlobalData.aic = 1;
				GlobalData.ResetLoginData();
				GameObject maindata = GameObject.Find("ContainerBase");
				if(maindata != null)
				{
					// Assets held by ContainerBase's CategoryLogic are released before the title
					// scene is loaded.
					maindata.GetComponent<CategoryLogic>().ReleaseAsset();
				}
				Application.LoadLevel( NxLevelDefinition.SceneName_Title );
				
				GlobalData.Log("Scene_Character_Selection");
			}
		}
		else
		{
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR_4) );
		}
	}
	
	void Error_sendLogOutDevice()
	{
		// Retries up to maxRetryCount times and keeps the loading text on between tries. Only the last
		// failure turns it off and shows the error.
		if(logoutRetryCount < maxRetryCount)
		{
			logoutRetryCount++;
			// 재시도를 요청한다.
			GlobalData.dataProtocol.ToggleDialog( new NetCommander.RecvFuncXML(Recv_sendLogOutDevice), new NetCommander.ErrorFunc(Error_sendLogOutDevice) );
		}
		else
		{
			//----- 대기메시지 OFF ----- //
			bsc.Net_LoadingOFF();
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR_5) );
		}
	}

	// 스타일 이미지를 로컬 또는 웹에서 읽어 스타일 팝업을 연다
	IEnumerator _LoadStylePopupImage(string fileName)
	{
		// The image is looked for under rootDataPath first, and otherwise fetched from
		// resourceSvrURI under the same relative path.
		string localPath = GlobalData.rootDataPath + "Item/Equip/" + fileName;
		string webPath = GlobalData.resourceSvrURI + "Item/Equip/" + fileName;
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		WWW www = null;

		yield return new WaitForSeconds(0.1f);

		FileInfo fileInfo = new FileInfo(localPath);
		if(fileInfo.Exists)
		{
			www = new WWW("file://" + localPath);
			yield return www;
		}
		else
		{
			// A downloaded image is written to the local path, creating Item/Equip/ first, so a
			// later call reads it from disk.
			www = new WWW(webPath);
			yield return www;

			DirectoryInfo dirInfo = new DirectoryInfo(GlobalData.rootDataPath + "Item/Equip/");
			if(!dirInfo.Exists)
			{
				dirInfo.Create();
			}
			UIRoulette.SaveFileWWW(localPath, www);
		}

		// The loading text goes off whether or not the image loaded.
		bsc.Net_LoadingOFF();

		// A WWW error or a missing texture leads to the fallbacks. OpenUnlockWnd runs when bur is
		// set and BuyGenItemBox when bus is set; both run if both are set, and neither if neither
		// is.
		if(www != null && www.error == null && www.texture != null)
		{
			// The material uses the Unlit/Transparent Colored shader found at the start.
			Material material = new Material(shader);
			material.mainTexture = www.texture;
			OpenStylePopup(material);
		}
		else
		{
			if(bur != null)
			{
				OpenUnlockWnd(bur);
			}
			if(bus != null)
			{
				BuyGenItemBox(bus);
			}
		}
	}
	
	IEnumerator _PlayPesterAnimation()
	{
		// Each stage checks versionInstance.active separately, so deactivating it during the
		// one-second wait skips the second animation.
		yield return new WaitForSeconds(0.3f);
		// 팝업 애니메이션
		if(versionInstance.active)
		{
			bwf.gameObject.SetActiveRecursively(true);
			bwf.Play();
			bwg[1].GetComponent<UIColorChange>().SetChangeColor(0.841201f, 0.133058f, 0.744121f,
			                                                           0.841201f, 0);
			bwh[0].GetComponent<UIColorChange>().SetChangeColor(0.210333f, 0.553342f, 0.511764f,
			                                                           0.210333f, 0);
			
			yield return new WaitForSeconds(1f);
		}
		// 뚜껑 애니메이션
		if(versionInstance.active)
		{
			// Activates the parent of bwg[0] along with its children, then plays that parent's
			// default animation.
			bwg[0].transform.parent.gameObject.SetActiveRecursively(true);
			bwg[0].transform.parent.animation.Play();
		}
	}

	IEnumerator _ShowBlackMask(float delay, string strTxt, float fDelay)
	{
		// After delay seconds, shows strTxt through bsz for fDelay; SetMessage and SetMessageBack
		// are the only calls made.
		yield return new WaitForSeconds(delay);
		
		bsz.SetMessage(strTxt,fDelay);
		bsz.SetMessageBack(ShortTimeMessage.eMSGBACK.BACK_NON);
	}
}
