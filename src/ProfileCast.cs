/*
 * Shows a profile's poster and lets the owner change it. LoadPosterTexture stores the uid and
 * broadcast info, then starts a coroutine. The coroutine reads the image from a local cache or
 * downloads it, and SetBallonPoster sizes a balloon around it. Button handlers are wired by
 * method-name strings through dyw popups and lead to a URL editor, the photo gallery or removal. A
 * picked photo is scaled and cropped in SetFileTexutre before upload. The Recv_ and Error_
 * callbacks parse the server's XML reply, update GlobalData.BroadCastInfo and profileBox.drv, and
 * clear posterLinkUrl and uploadTexture.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class ProfileCast : MonoBehaviour
{
	private ProfileBox profileBox;
	/// <summary>
	/// Uid whose poster is loaded. Matching it against GlobalData.myAccountInfo.idPosition marks
	/// the viewer as owner, and the coroutine drops any result whose uid no longer matches.
	/// </summary>
	private string posterUid;
	public ShortTimeMessage dyw;
	/// <summary>
	/// Upper bound for the square side that SetFileTexutre shrinks a picked photo to.
	/// </summary>
	private int maxPosterSize = 800;
	private BROADCAST_INFO broadcastInfo;
	private Texture2D uploadTexture;
	/// <summary>
	/// Set only when a link is submitted. A non-null value tells the reply callbacks that a link,
	/// not an image, was involved. OpenEditPosterPopup and every reply reset it to null.
	/// </summary>
	private string posterLinkUrl;
	//EditPosterMessage_alt
	private GameObject posterMenuPopup;
	private UILabel posterMenuLabel;
	//EditPosterMessageUrl
	private GameObject posterUrlPopup;
	private UILabel posterUrlLabel;
	private UIInput posterUrlInput;
	/// <summary>
	/// Lets BtnProc_EditPosterUrlBeginInput clear the input only on the first focus after
	/// OpenEditPosterUrl resets this flag.
	/// </summary>
	private bool posterUrlEditing = false;
	private bool showBallon = false;
	/// <summary>
	/// Set for the whole run of CoProc_PosterTexutre so LoadPosterTexture refuses to start a second
	/// load.
	/// </summary>
	private bool posterLoading = false;
	private int testImageIndex = 0;

	void Awake()
	{
		profileBox = GetComponent<ProfileBox>();
	}
	
	//################################################################

	void Start()
	{
	}

	void Update()
	{
	}
	//################################################################

	private void BtnProc_Poster(GameObject obj)
	{
		// The Sp_Poster sprite asks to confirm removal. The handler name is passed as a string, so
		// renaming BtnProc_RemovePoster breaks the popup.
		if(obj.name == "Sp_Poster")
		{
			dyw.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)8700), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)8701), 
														GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)10618), gameObject, "BtnProc_RemovePoster");
			dyw.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);
			return;
		}

		// The owner gets the edit menu. Anyone else only opens the stored link, if one exists.
		if(posterUid == GlobalData.myAccountInfo.idPosition)
		{
			OpenEditPosterPopup();
		}
		else
		{
			if(broadcastInfo != null)
				if(broadcastInfo.childLock != null)
					GlobalData.ShowWebView(broadcastInfo.childLock);
		}
	}
	//################################################################

	private void BtnProc_RemovePoster(GameObject obj)
	{
		dyw.Close_Popup();
		
		// Any button whose name contains Bt_OK confirms. Any other button only closes the popup.
		if(obj.name.IndexOf("Bt_OK") >= 0)
		{
			profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9990));
			// posterLinkUrl is normally null here, so Recv_sendRemovePoster takes its
			// image-removal branch.
			GlobalData.dataProtocol.SplitMemory(false, false, Recv_sendRemovePoster, Error_sendAddPosterJpg);
		}
	}
	//################################################################

	private void OpenEditPosterPopup()
	{
		dyw.InActivePopupBox();
		dyw.ActiveCam(true);
		
		// The prefab is created once and reused. Later calls only reactivate it.
		if(posterMenuPopup == null)
			posterMenuPopup = dyw.Add_ShortTimePrefab("Profile/PopupPosterMessage_alt",
											gameObject, "BtnProc_EditPosterPopup", out posterMenuLabel);

		// The label text depends on whether a link is already stored in childLock.
		if(broadcastInfo == null || broadcastInfo.childLock == null)
			posterMenuLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6307);
		else
			posterMenuLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6308);
		
		posterMenuPopup.SetActiveRecursively(true);
		posterMenuPopup.GetComponent<Animation>().Play();
		profileBox.dwf.Play("Stop");

		// Clearing this means an upload started from this menu counts as an image unless a URL is
		// submitted afterwards.
		posterLinkUrl = null;
	}

	private void OpenEditPosterUrl()
	{
		// Returns early because childLock is read below and needs broadcastInfo.
		if(broadcastInfo == null) return;
	
		dyw.InActivePopupBox();
		dyw.ActiveCam(true);
		
		if(posterUrlPopup == null)
		{
			// On first creation the input's begin-edit and submit events are routed by name to the
			// two handlers further down.
			posterUrlPopup = dyw.Add_ShortTimePrefab("Profile/PopupPosterUrl",
											gameObject, "BtnProc_EditPosterUrl", out posterUrlLabel);
			//Editbox
			posterUrlInput = ProfileBox.FindChildObject(posterUrlPopup.transform, "Sp_PosterUrlInput").GetComponent<UIInput>();
			posterUrlInput.eventReceiver = gameObject;
			posterUrlInput.functionName = "BtnProc_EditPosterUrlBeginInput";
			posterUrlInput.GetComponent<UIButtonMessage>().functionName = "BtnProc_EditPosterUrlInput";
		}

		if(broadcastInfo.childLock == null)
			posterUrlLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)8194);
		else
		{
			posterUrlLabel.text = broadcastInfo.childLock;
			posterUrlInput.text = broadcastInfo.childLock;
		}

		// A dim colour marks placeholder text until focus or submit switches it to white.
		posterUrlLabel.color = new Color32(198, 194, 173, 255);
		
		posterUrlEditing = false;
		posterUrlPopup.SetActiveRecursively(true);
		posterUrlPopup.GetComponent<Animation>().Play();
		profileBox.dwf.Play("Stop");
	}

	private void BtnProc_EditPosterPopup(GameObject obj)
	{
		switch(obj.name)
		{
		case "Bt_Button01":
			dyw.Close_Popup();
			OpenEditPosterUrl();
			break;
		case "Bt_Button02":
			dyw.Close_Popup();
			OpenPhotoGallery();
			break;
		case "Bt_Button03":
			// Bt_Button03 opens the existing link and leaves the menu open.
			if(broadcastInfo != null)
				if(broadcastInfo.childLock != null)
					GlobalData.ShowWebView(broadcastInfo.childLock);
			break;
		default:
			dyw.Close_Popup();
			break;
		}	
	}
	//################################################################

	private void BtnProc_EditPosterUrl(GameObject obj)
	{
		dyw.Close_Popup();
		
		if(obj.name.IndexOf("Bt_OK") >= 0)
		{
			// Empty input reopens the editor through BtnProc_EditRetry. So does input that
			// ProfileBox.CheckDunkChar flags.
			posterLinkUrl = posterUrlInput.text;
		
			if(posterLinkUrl.Length == 0)
			{
				dyw.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9041), 
														GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9042), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)9043), 
															gameObject, "BtnProc_EditRetry");
				dyw.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);
				return;
			}

			if(ProfileBox.CheckDunkChar(posterLinkUrl))
			{
				dyw.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6079), null, 
														GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6080), gameObject, "BtnProc_EditRetry");
				dyw.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);
				return;
			}
			
			if(posterLinkUrl.IndexOf("://") < 0)
				posterLinkUrl = "http://" + posterLinkUrl;

			profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7085));
			// The reply goes to the same callbacks as an image upload. The non-null posterLinkUrl
			// selects the link branch there.
			GlobalData.dataProtocol.EnableWindow(posterLinkUrl, Recv_sendAddPosterJpg, Error_sendAddPosterJpg);
		}
	}
	//################################################################

	private void BtnProc_EditRetry(GameObject obj)
	{
		dyw.Close_Popup();
		dyw.InActivePopupBox();
		dyw.ActiveCam(true);
		// Reopens the existing URL popup with its typed text intact. The popup must already have
		// been created by OpenEditPosterUrl.
		posterUrlPopup.SetActiveRecursively(true);
		posterUrlPopup.GetComponent<Animation>().Play();
	}

	private void BtnProc_EditRemove(GameObject obj)
	{
		dyw.Close_Popup();
		
		if(obj.name.IndexOf("Bt_OK") >= 0)
		{
			profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)8569));
			GlobalData.dataProtocol.SplitMemory(false, false, Recv_sendRemovePoster, Error_sendAddPosterJpg);
		}
	}
	//################################################################

	private void BtnProc_EditPosterUrlInput()
	{
		if(posterUrlInput.text.IndexOf("http://") < 0)
		{
			posterUrlInput.text = "http://" + posterUrlInput.text;
			posterUrlLabel.text = posterUrlInput.text;
		}
		posterUrlLabel.color = new Color32(255, 255, 255, 255);
	}

	private void BtnProc_EditPosterUrlBeginInput(GameObject obj)
	{
		if(!posterUrlEditing)
		{
			posterUrlEditing = true;
		
			// Placeholder text is wiped only when no link is stored. A stored link stays editable.
			if(broadcastInfo == null || broadcastInfo.childLock == null)
				posterUrlInput.text = string.Empty;
		}

		posterUrlLabel.color = new Color32(255, 255, 255, 255);
	}
	//################################################################

	public bool LoadPosterTexture(BROADCAST_INFO bi, string uid)
	{
		// Returns false while a load is running, and the caller's uid and info are then ignored.
		if(!posterLoading)
		{
			posterUid = uid;
			broadcastInfo = bi;
			showBallon = true;
			// bi.dataCount is used as the image URL.
			StartCoroutine(CoProc_PosterTexutre(bi.dataCount, uid));
			return true;
		}

		return false;
	}

	private IEnumerator CoProc_PosterTexutre(string url, string uid)
	{
		posterLoading = true;
		// The cache file is named after the last URL segment, so two URLs ending in the same file
		// name share one cache entry.
		string filename	= url.Substring(url.LastIndexOf("/") + 1);
		string cachePath			= GlobalData.rootDataPath + "/Poster/" + filename;
		string downloadUrl = url;
		WWW cache = null;
		
		yield return new WaitForSeconds(2.0f);

		FileInfo fi = new FileInfo(cachePath);

		if(fi.Exists)
		{
			cache = new WWW("file://" + cachePath);
			yield return cache;
		}
		else
		{
			cache = new WWW(downloadUrl);
			yield return cache;

			//File IO
			DirectoryInfo di = new DirectoryInfo(GlobalData.rootDataPath + "/Poster");
			
			if(!di.Exists)
				di.Create();
			
			UIRoulette.SaveFileWWW(cachePath, cache);
		}

		// The poster is applied only if loading succeeded and no newer uid replaced posterUid
		// during the waits.
		if(cache != null)
			if(cache.error == null)
				if(cache.texture != null)
					if(uid == posterUid)
					{
						if(profileBox.dsb.active)
						{
							SetBallonPoster(profileBox.dto, cache.texture);

							if(profileBox.dwb != null)
								if(profileBox.dwb.wearOnPresent.active)
									showBallon = true;

							if(profileBox.dwv && showBallon)
							{
								//Open Ballon
								profileBox.dtk.SetActiveRecursively(true);
								
								//Open title
								for(int i = 0; i < 4; i += 3)
									profileBox.dtl[i].gameObject.SetActiveRecursively(true);
								
								profileBox.dtk.animation.Play();

								GlobalMusicManager.Instance.OpenVoiceRndom(eVOICE.VOICE_VIPASIS_A, 1, 0.1f);
							}
						}
					}

		// This line is reached on every path. The flag is cleared even when loading failed.
		posterLoading = false;
		yield break;		
	}
	//################################################################

	private void SetBallonPoster(UITexture PosterTex, Texture2D tex)
	{
		// A fresh material is created on every call and made to show tex.
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		Material material = new Material(shader);
		material.mainTexture = tex;
		PosterTex.material = material;
		PosterTex.color = Color.white;
		PosterTex.enabled = true;

		//Ballon
		float picHeight = 150.0f;
		// Height is fixed at 150 and width follows the aspect ratio. A 400×300 texture gives
		// picWidth 200 and shadows at ±160. It also gives a body of 205×155, the Sp_Poster sprite
		// at x 85 and a collider of 252×175.5.
		float picWidth = (float)tex.width / (float)tex.height * picHeight;
		float newPosX = picWidth * 0.8f;
		Transform baseTransform = PosterTex.transform.parent;
		for(int i = 0; i < baseTransform.GetChildCount(); ++i)
		{
			Transform childTf = baseTransform.GetChild(i);
			
			switch(childTf.name)
			{
			case "Sp_XCenter":
				childTf.localScale = new Vector3(picWidth, picHeight, 1.0f);
				break;
			case "Sp_Body":
				childTf.localScale = new Vector3(picWidth + 5.0f, picHeight + 5.0f, 1.0f);
				break;
			case "Sp_ShadowLeft":
				childTf.localPosition = new Vector3(-newPosX, 0.0f, -5.0f);
				break;
			case "Sp_ShadowRight":
				childTf.localPosition = new Vector3(newPosX, 0.0f, -5.0f);
				break;
			case "Sp_Poster":
				bool eact = false;
				// The remove sprite and its collider are enabled only for the owner, and only when
				// the poster URL is not the default poster.
				if(posterUid == GlobalData.myAccountInfo.idPosition && broadcastInfo.dataCount != null)
					eact = broadcastInfo.dataCount != ProfileBox.GetPosterDefaultUrl();
				childTf.GetComponent<UISprite>().enabled = eact;
				childTf.GetComponent<BoxCollider>().enabled = eact;
				childTf.localPosition = new Vector3(picWidth / 2 - 15.0f, 10.0f, 1.0f);
				break;
			}
		}
		
		baseTransform.parent.GetComponent<BoxCollider>().size = new Vector3(picWidth * 1.26f, picHeight * 1.17f, 0.0f);
	}

	private void OpenPhotoGallery()
	{
		// Unused assets are freed and garbage is collected before the gallery opens.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		
		profileBox.dvf.isBoardOpen = true;
		
		// Android requests the gallery. The editors and the OSX web player load test images. Other
		// platforms do nothing here.
		if(Application.platform == RuntimePlatform.Android)
		{
			SOLMEVIAAndroidPluginManager.Instance().RequestPhotoGallery();
		}

		if(Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.OSXWebPlayer ||
			Application.platform == RuntimePlatform.OSXEditor)
		{
			TestImageLoad();
		}
	}

	public void photoLoaded(string msg)
	{
		string filepaths = msg;
		FileInfo fi = new FileInfo(filepaths);
		
		// A path that doesn't exist is treated like a cancel.
		if(fi.Exists)
		{
			StartCoroutine(SetFileTexutre("file://" + filepaths));
		}
		else
		{
			photoCancel(string.Empty);
		}
	}
	
	public void photoCancel(string msg)
	{
		dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7207), 2.0f);
	}

	private IEnumerator SetFileTexutre(string filename)
    {
		//Waiting
		profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7208));
		yield return new WaitForSeconds(0.5f);
		
		//WWW Loading
		WWW loader = new WWW(filename);
		
		yield return loader;
		
		//Sprite Texture Update
		if(loader.texture != null)
		{
			//Shrink And Cut
			Texture2D tex = loader.texture;
			// The shorter side is capped at 800. A 1600×1200 photo scales to 1066×800 and passes
			// through unchanged, since its 1.33 ratio is under 1.579. A 2000×1000 photo scales to
			// 1600×800, then is cropped centrally to 796×800. A 600×1200 photo keeps height 600,
			// scales to 600×1200, then is cropped to 600×386 starting at y 407.
			float fromAspect = (float)tex.height / (float)tex.width;
    		float toAspect	 = (float)tex.width / (float)tex.height;

    		int height = maxPosterSize; 

			if(tex.height < height)
				height = tex.height;
			else if(tex.width < height)
				height = tex.width;				
			
			int width, need_height;
			
			if(fromAspect < 1.0f)
			{
				width		= (int)(height * toAspect);
				need_height = height;
			}
			else
			{
				width		= height;
				need_height = (int)(height * fromAspect);
			}

			// The source texture is destroyed right after scaling, and only toSizetex is used
			// after this.
			Texture2D toSizetex = GlobalData.ScaleTexture(tex, width, need_height);
			
			GameObject.DestroyImmediate(tex);

			int cutX, cutY;

			if(fromAspect < 1.0f)
			{
				cutY = 0;
				cutX = (toSizetex.width - toSizetex.height) / 2;
			}
			else
			{
				cutX = 0;
				cutY = (toSizetex.height - toSizetex.width) / 2;
			}
			
			Texture2D cutTex = GlobalData.CropTexture(toSizetex, cutX, cutY, height, height);

    		GameObject.DestroyImmediate(cutTex);

			//Free Clip(Over Top)
			if(fromAspect > 1.579f)
			{
				cutX = 0;
				need_height = toSizetex.width * 773 / 1200;
				cutY = (toSizetex.height - need_height) / 2;
				width = toSizetex.width;
				cutTex = GlobalData.CropTexture(toSizetex, cutX, cutY, width, need_height);     
			}
			else if(toAspect > 1.579f)
			{
				cutY = 0;
				width = toSizetex.height * 1195 / 1200;
				cutX = (toSizetex.width - width) / 2;
				need_height = toSizetex.height;
				cutTex = GlobalData.CropTexture(toSizetex, cutX, cutY, width, need_height);
			}
			else
			{
				cutTex = toSizetex;
			}
			
			// Kept so Recv_sendAddPosterJpg can show it in the balloon after a successful upload.
			uploadTexture = cutTex;
			
			//Texture Upload
			GlobalData.dataProtocol.ShowForm(cutTex, Recv_sendAddPosterJpg, Error_sendAddPosterJpg);
		}
		else
		{
			// If the file gives no texture, the spinner is turned off with no message.
			profileBox.dwc.Net_LoadingOFF();
		}
    }
	//################################################################
	private void Recv_sendAddPosterJpg(string xmlData)
	{
		profileBox.dwc.Net_LoadingOFF();
	
		// A null reply, or XML that fails to parse, ends silently after the spinner turns off.
		if(xmlData == null)
			return;

		XmlDocument xdoc = new XmlDocument(); 
		xdoc.XmlResolver = null;

		try
		{
			xdoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			return;
		}
		
		// The first node must hold ServerRet and ReturnCode. A missing node or non-numeric text
		// throws. ReturnCode is parsed only for that check, and its value is discarded.
		XmlNode res		= xdoc.FirstChild;
		XmlNode svrRet  = res.SelectSingleNode("ServerRet");
		string svrResult	= svrRet.InnerText;
		XmlNode retCode = res.SelectSingleNode("ReturnCode");
		string retResult = retCode.InnerText;
		int getSvr	= int.Parse(svrResult);
		int.Parse(retResult);
		
		if(getSvr == 0)
		{
			XmlNode url	= res.SelectSingleNode("FileUrl");
			
			// A FileUrl in the reply means an image upload. Otherwise a pending posterLinkUrl
			// means a link was saved.
			if(url != null && url.InnerText.Length > 0)
			{
				dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)10004), 3.0f);
				// The returned file name is turned into the poster URL, and the same value is
				// copied into both BroadCastInfo and profileBox.drv.
				GlobalData.BroadCastInfo.dataCount = ProfileBox.GetPosterUrl(posterUid, url.InnerText);
				profileBox.drv.dataCount = GlobalData.BroadCastInfo.dataCount;

				SetBallonPoster(profileBox.dto, uploadTexture);
			}
			else if(posterLinkUrl != null)
			{
				dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6081), 3.0f);
				GlobalData.BroadCastInfo.childLock = posterLinkUrl;
				profileBox.drv.childLock = posterLinkUrl;
			}
		}
		else
		{
			dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7087), 3.0f);
		}

		uploadTexture = null;
		posterLinkUrl = null;
	}
	
	private void Error_sendAddPosterJpg()
	{
		// The same error handler serves both adding and removing.
		profileBox.dwc.Net_LoadingOFF();
		
		dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7086), 3.0f);
	}
	//################################################################

	private void Recv_sendRemovePoster(string xmlData)
	{
		profileBox.dwc.Net_LoadingOFF();
	
		if(xmlData == null)
			return;

		XmlDocument xdoc = new XmlDocument(); 
		xdoc.XmlResolver = null;

		try
		{
			xdoc.LoadXml(xmlData);
		}
		catch(XmlException)
		{
			return;
		}
		
		XmlNode res		= xdoc.FirstChild;
		XmlNode svrRet  = res.SelectSingleNode("ServerRet");
		string svrResult	= svrRet.InnerText;
		XmlNode retCode = res.SelectSingleNode("ReturnCode");
		string retResult = retCode.InnerText;
		int getSvr	= int.Parse(svrResult);
		int.Parse(retResult);
		
		if(getSvr == 0)
		{
			//UrlImage Remove
			if(posterLinkUrl != null)
			{
				// An empty link shows an extra message. Either way childLock is cleared in both
				// places.
				if(posterLinkUrl.Length == 0)
				{
					dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)6309), 3.0f);
					posterLinkUrl = null;
				}

				GlobalData.BroadCastInfo.childLock = null;
				profileBox.drv.childLock = null;
			}
			else
			{
				dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)10005), 3.0f);
				GlobalData.BroadCastInfo.dataCount = null;
				profileBox.drv.dataCount = null;

				// After image removal the default poster is loaded straight away. This bypasses
				// the posterLoading check in LoadPosterTexture.
				showBallon = true;
				StartCoroutine(CoProc_PosterTexutre(ProfileBox.GetPosterDefaultUrl(), posterUid));
			}
		}
		else
		{
			dyw.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)7092), 3.0f);
		}

		uploadTexture = null;
		posterLinkUrl = null;
	}
	//################################################################
	//Test
	private void TestImageLoader(string filename)
	{		
		string filepath	 = GlobalData.photoPath + filename;
		FileInfo fi;
		
		fi = new FileInfo(filepath);
		if(fi.Exists)
		{
			StartCoroutine(SetFileTexutre("file://" + filepath));
		}
	}
	
	private void TestImageLoad()
	{
		// The & 3 keeps the index between 0 and 3, so each call loads the next of four files in a
		// cycle.
		TestImageLoader("Piumon" + (testImageIndex & 3) + ".png");

		++testImageIndex;
	}
}
