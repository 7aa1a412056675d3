/*
 * Shows a scrolling list of event entries and handles taps on them, a popup for entering a
 * recommender's nickname, and the exit back to the MyRoom scene. Awake finds the scene objects,
 * lays them out for the screen's aspect ratio, and builds a small pool of row objects. Start asks
 * the server for the list through JoinDevice. RepositionItem runs every frame: it maps the scroll
 * camera's position to a top row and rebinds pooled rows to entries in eventList with
 * SetEventItem. Taps on rows arrive in BtnProcess, which uses rowItemIndex to turn a pooled row
 * back into the event it currently shows.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class EventBox : MonoBehaviour
{
	private ShortTimeMessage shortMessage;
	private PortraitMgr portraitMgr;
	private LoadingUI loadingUI;
	/// <summary>
	/// Shared loading indicator: each network request turns its text on, and the error callbacks
	/// here turn it off.
	/// </summary>
	public NetLoadScript bfm;
	private List<EVENT_Box> eventList = new List<EVENT_Box>();
	private GameObject scrollCam;
	private Vector3 scrollCamStartPos = new Vector3(0f, 0f, 0f);
	private AsyncOperation asyncLoad;
	private int rowCount = 1;
	/// <summary>
	/// Pool of reusable row objects, created once in CreateRollPanel and named by their slot number
	/// so BtnProcess can parse the slot back out.
	/// </summary>
	private GameObject[] rowObjects;
	/// <summary>
	/// Maps a pool slot to the eventList index it currently shows; -1 means the slot is empty or
	/// hidden.
	/// </summary>
	private int[] rowItemIndex = new int[1];
	private string receivedUrl;
	/// <summary>
	/// Time before which Escape is ignored, so one press closes only one layer.
	/// </summary>
	private float nextKeyTime;
	/// <summary>
	/// Vertical spacing between rows, used both to place rows and to turn the camera position into
	/// a top row in GetCoulmTop.
	/// </summary>
	private float rowHeight = 115f;
	private GameObject nickObject;
	private GameObject listRoot;
	private GameObject recommPopup;
	private UIInput recommInput;
	/// <summary>
	/// Last top row that RepositionItem bound, so rows are rebound only when scrolling crosses a
	/// row boundary.
	/// </summary>
	private int lastTopRow = -1;

	public EventBox()
	{
	}

	/// <summary>
	/// Coroutine that stores the uid in the account info before starting the asynchronous load of
	/// the Lobby scene.
	/// </summary>
	private IEnumerator LoadLevelProfileBox(string uid)
	{
		GlobalData.myAccountInfo.atl = uid;
		asyncLoad = Application.LoadLevelAsync("Lobby");
		GlobalData.Log("LobbY");
		yield return asyncLoad;
	}

	private void Awake()
	{
		// The scene lookups below run after this additive load is started.
		Application.LoadLevelAdditive("data_additive");
		GlobalData.Log("EventCheck");
		// scrollCam and listRoot must be found before CreateRollPanel, which parents rows to
		// listRoot and wires them to the scroll camera.
		scrollCam = GameObject.Find("Scroll_Cam");
		nickObject = GameObject.Find("temp_nick");
		listRoot = GameObject.Find("temp_talk");
		shortMessage = ShortTimeMessage.LoadResource();
		GameObject gameObject = GameObject.Find("ProfileImgCtrl");
		// Reuses a scene PortraitMgr if one exists; otherwise adds one to this object.
		if (gameObject)
		{
			portraitMgr = gameObject.GetComponent<PortraitMgr>();
		}
		else
		{
			portraitMgr = base.gameObject.AddComponent<PortraitMgr>();
		}
		bfm = GameObject.Find("ShortMSG/NetLoadCircleObject").GetComponent<NetLoadScript>();
		ScreenSet();
		CreateRollPanel();
		// Keeps the ad asset loaded while this screen is open; the quit paths release it before
		// leaving.
		shortMessage.keepAdAsset = true;
	}

	private void Start()
	{
		scrollCam.transform.localPosition = scrollCamStartPos;
		bfm.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_LOADING_LIST));
		// The reply goes to Recv_sendReqEventList and a failure goes to Error_sendReqEventList.
		GlobalData.dataProtocol.JoinDevice(new NetCommander.RecvFuncXML(Recv_sendReqEventList), new NetCommander.ErrorFunc(Error_sendReqEventList));
	}

	private void Update()
	{
		if (nextKeyTime < Time.time)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Debounces Escape for half a second. An open popup is closed first, and only with
				// no popup does Escape leave the screen.
				nextKeyTime = Time.time + 0.5f;
				if (shortMessage.isPopup())
				{
					shortMessage.ClosePopup_AutoCancel();
				}
				else
				{
					QuitEventBox();
				}
			}
		}
		// Called with false every frame; it rebinds rows only when the top row changes.
		RepositionItem(false);
	}

	/// <summary>
	/// Fills one row from an entry by matching child names. An empty or null talk or alert text
	/// hides both the label and its background sprite.
	/// </summary>
	private void SetEventItem(int pNum, EVENT_Box evBox, GameObject pObj)
	{
		if (!pObj.active)
		{
			pObj.SetActiveRecursively(true);
		}
		Transform transforms = pObj.transform;
		for (int i = 0; i < transforms.GetChildCount(); i++)
		{
			Transform child = transforms.GetChild(i);
			UILabel component = child.GetComponent<UILabel>();
			UISlicedSprite uISlicedSprite = child.GetComponent<UISlicedSprite>();
			switch (child.name)
			{
				case "temp_nick":
				{
					component.text = evBox.nickName;
					break;
				}
				case "temp_talk":
				{
					if (evBox.talkText == null || !(evBox.talkText != string.Empty))
					{
						component.enabled = false;
					}
					else
					{
						component.enabled = true;
						component.text = evBox.talkText;
					}
					break;
				}
				case "temp_alert":
				{
					if (evBox.alertText == null || !(evBox.alertText != string.Empty))
					{
						component.enabled = false;
					}
					else
					{
						component.enabled = true;
						component.text = evBox.alertText;
					}
					break;
				}
				case "temp_Short_back":
				{
					if (evBox.talkText == null || !(evBox.talkText != string.Empty))
					{
						uISlicedSprite.enabled = false;
					}
					else
					{
						uISlicedSprite.enabled = true;
					}
					break;
				}
				case "temp_Short_alert":
				{
					if (evBox.alertText == null || !(evBox.alertText != string.Empty))
					{
						uISlicedSprite.enabled = false;
					}
					else
					{
						uISlicedSprite.enabled = true;
					}
					break;
				}
				case "temp_profile":
				{
					if (evBox.portraitUid == null)
					{
						// With no portrait uid, the material is cleared so a recycled row does not
						// keep the previous entry's picture.
						child.GetComponent<UITexture>().material = null;
					}
					else
					{
						portraitMgr.SetFilePortrait(child.gameObject, evBox.portraitUid);
					}
					break;
				}
				case "ItemGrid":
				{
					// Every label under ItemGrid gets the same item text.
					for (int j = 0; j < child.GetChildCount(); j++)
					{
						UILabel uILabel = child.GetChild(j).GetComponent<UILabel>();
						if (uILabel != null)
						{
							uILabel.text = evBox.itemText;
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Routes taps from the back button, the item area of a row, and the row body. For rows, the
	/// object's name (or its parent's name) is parsed as a pool slot and looked up in rowItemIndex
	/// to find the event.
	/// </summary>
	private void BtnProcess(GameObject obj)
	{
		int num;
		switch (obj.name)
		{
			case "temp_back":
			{
				QuitEventBox();
				break;
			}
			case "ItemGrid":
			{
				if (int.TryParse(obj.transform.parent.name, out num))
				{
					int item = rowItemIndex[num];
					// With no action URL, the tap sends DeleteActivator for the event and waits
					// for Recv_sendUpdateEvent; otherwise the action URL is opened in the web
					// view.
					if (eventList[item].actionUrl == null || !(eventList[item].actionUrl != string.Empty))
					{
						bfm.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_LOADING_UPDATE));
						GlobalData.dataProtocol.DeleteActivator(eventList[item].eventIdx, new NetCommander.RecvFuncXML(Recv_sendUpdateEvent), new NetCommander.ErrorFunc(Error_sendUpdateEvent));
					}
					else
					{
						bool flag = GlobalData.ShowWebView(eventList[item].actionUrl);
					}
				}
				break;
			}
			default:
			{
				// Only direct children of the list root count as rows; other unnamed buttons fall
				// through and do nothing.
				if (obj.transform.parent == listRoot.transform)
				{
					if (int.TryParse(obj.name, out num))
					{
						int item1 = rowItemIndex[num];
						if (eventList[item1].linkUrl != null)
						{
							if (eventList[item1].linkUrl.IndexOf("http://") < 0)
							{
								bool flag = GlobalData.ShowWebView(eventList[item1].linkUrl);
							}
							else
							{
								SOLMEVIAAndroidPluginManager.Instance().ShowNotifyCation(eventList[item1].linkUrl);
							}
						}
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Sends FreeControl for the given event index and shares the update callbacks with the item
	/// tap path. The bConfirm argument is not read.
	/// </summary>
	private void RecvEventActiveBox(int idx, bool bConfirm)
	{
		bfm.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_LOADING_ACTIVE));
		GlobalData.dataProtocol.FreeControl(idx, new NetCommander.RecvFuncXML(Recv_sendUpdateEvent), new NetCommander.ErrorFunc(Error_sendUpdateEvent));
	}

	private void Error_sendReqEventList()
	{
		bfm.Net_LoadingOFF();
		shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_ERROR_LIST), 2f);
	}

	private void OpenRecivedUrl(GameObject obj)
	{
		if (receivedUrl != null)
		{
			GlobalData.ShowWebView(receivedUrl);
		}
	}

	private void Error_sendUpdateEvent()
	{
		bfm.Net_LoadingOFF();
		shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_ERROR_UPDATE), 2f);
	}

	private void NetworkError(string desc)
	{
		shortMessage.OpenNetworkError(desc);
	}

	/// <summary>
	/// Unlike the one-argument overload, this looks up the message controller by object name
	/// instead of using the cached shortMessage.
	/// </summary>
	private void NetworkError(string desc, string xmlError)
	{
		bfm.Net_LoadingOFF();
		GameObject gameObject = GameObject.Find("Shortmsg_ctrl");
		if (gameObject != null)
		{
			ShortTimeMessage component = gameObject.GetComponent<ShortTimeMessage>();
			component.OpenNetworkError(desc, xmlError);
		}
	}

	/// <summary>
	/// Hides any current popup, its camera and its black mask, then shows the recommender popup.
	/// The popup is built once and cached; its first UIInput under the "INPUT" child is kept in
	/// recommInput and cleared on every open.
	/// </summary>
	private void OpenPopupRegistRecomm(string msg)
	{
		shortMessage.InActivePopupBox();
		shortMessage.popupCamera.active = false;
		shortMessage.blackMask.active = false;
		if (recommPopup == null)
		{
			UILabel uILabel;
			recommPopup = shortMessage.Add_ShortTimePrefab("Prefabs/UI/REGREC_PopUp_Popup", base.gameObject, "BtnProc_RegRecomm", out uILabel);
			int i = 0;
			while (i < recommPopup.transform.GetChildCount())
			{
				Transform child = recommPopup.transform.GetChild(i);
				if (child.name == "INPUT")
				{
					int j = 0;
					while (j < child.GetChildCount())
					{
						Transform transforms = child.GetChild(j);
						recommInput = transforms.GetComponent<UIInput>();
						if (recommInput == null)
						{
							j++;
						}
						else
						{
							break;
						}
					}
				}
				i++;
			}
		}
		if (recommInput != null)
		{
			recommInput.text = string.Empty;
		}
		recommPopup.SetActiveRecursively(true);
		recommPopup.GetComponent<Animation>().Play();
	}

	/// <summary>
	/// The popup is closed before validation, so an empty nickname or the player's own name shows
	/// an error popup instead of the input popup.
	/// </summary>
	private void BtnProc_RegRecomm(GameObject obj)
	{
		shortMessage.Close_Popup();
		switch (obj.name)
		{
			case "Btn_OK":
			{
				if (recommInput.text == string.Empty)
				{
					PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_EMPTY_NICK));
					return;
				}
				if (recommInput.text == GlobalData.myAccountInfo.nameEnabled)
				{
					PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_SELF_NICK));
					return;
				}
				bfm.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_LOADING));
				// Sends the typed nickname with the "regLikeName" tag; the reply is parsed in
				// Recv_sendReqFriendUIDbyNickID.
				GlobalData.dataProtocol.SaveAction(recommInput.text, "regLikeName", new NetCommander.RecvFuncXML(Recv_sendReqFriendUIDbyNickID), new NetCommander.ErrorFunc(Error_sendReqsendReqFriendUIDbyNickID));
				break;
			}
			case "Btn_CANCEL":
			{
				RecommCompleted();
				break;
			}
		}
	}

	private void RecommCompleted()
	{
		shortMessage.Close_Popup();
	}

	/// <summary>
	/// Reads the R node under the first XML node: 1 shows a success popup with the entered
	/// nickname, 2 shows not found, and any other value shows nothing. Malformed XML opens the
	/// network error instead.
	/// </summary>
	private void Recv_sendReqFriendUIDbyNickID(string xmlData)
	{
		bfm.Net_LoadingOFF();
		XmlDocument xmlDocument = new XmlDocument();
		// Clearing the resolver stops LoadXml from fetching external entities or DTDs named in the
		// server reply.
		xmlDocument.XmlResolver = null;
		try
		{
			xmlDocument.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			shortMessage.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_XML_ERROR));
			return;
		}
		XmlNode xmlNode = xmlDocument.FirstChild;
		xmlNode.SelectSingleNode("SN");
		if (xmlNode != null)
		{
			XmlNode xmlNodes1 = xmlNode.SelectSingleNode("R");
			// int.Parse throws if R is missing or not numeric; only XmlException from loading is
			// caught above.
			int num = int.Parse(xmlNodes1.InnerText);
			if (num == 1)
			{
				PopupRecommSucess(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_SUCCESS, recommInput.text));
				return;
			}
			else if (num != 2)
			{
				return;
			}
			else
			{
				PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_NOT_FOUND));
				return;
			}
		}
		return;
	}

	private void Error_sendReqsendReqFriendUIDbyNickID()
	{
		PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RECOMM_NET_ERROR));
	}

	private void BtnProc_Popup(GameObject obj)
	{
		OpenPopupRegistRecomm(string.Empty);
	}

	private void PopupPasswordError(string msg)
	{
		// The popup's OK button is routed to BtnProcess, where its name matches no case.
		shortMessage.OpenShortTimePopup(msg, null, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BTN_OK), base.gameObject, "BtnProcess");
		shortMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.ERROR);
	}

	private void PopupRecommSucess(string msg)
	{
		shortMessage.OpenShortTimePopup(msg, null, GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.BTN_OK), base.gameObject, "BtnProcess");
		shortMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.NOTICE);
	}

	/// <summary>
	/// Returns 0 when the node is absent. A node that is present but not numeric makes int.Parse
	/// throw.
	/// </summary>
	private static int GetInt_InnerText(XmlNode n, string nodeName)
	{
		XmlNode xmlNodes = n.SelectSingleNode(nodeName);
		if (xmlNodes != null)
		{
			return int.Parse(xmlNodes.InnerText);
		}
		return 0;
	}

	/// <summary>
	/// Returns null, not an empty string, when the node is absent.
	/// </summary>
	private static string GetString_InnerText(XmlNode n, string nodeName)
	{
		XmlNode xmlNodes = n.SelectSingleNode(nodeName);
		if (xmlNodes != null)
		{
			return xmlNodes.InnerText;
		}
		return null;
	}

	/// <summary>
	/// Builds rowCount hidden row instances under listRoot. Both the row and its ItemGrid child
	/// send clicks to BtnProcess, and UIDragCamera lets a drag on a row scroll the list camera.
	/// </summary>
	private void CreateRollPanel()
	{
		rowObjects = new GameObject[this.rowCount];
		GameObject gameObject = gsResources.Load("Prefabs/UI/REGREC_Row");
		for (int i = 0; i < this.rowCount; i++)
		{
			GameObject gameObject1 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			gameObject1.name = i.ToString();
			gameObject1.transform.parent = listRoot.transform;
			gameObject1.transform.localScale = Vector3.one;
			gameObject1.transform.localPosition = Vector3.zero;
			UIButtonMessage component = gameObject1.GetComponent<UIButtonMessage>();
			component.target = base.gameObject;
			component.functionName = "BtnProcess";
			UIDragCamera uIDragCamera = gameObject1.GetComponent<UIDragCamera>();
			if (uIDragCamera)
			{
				uIDragCamera.draggableCamera = this.scrollCam.GetComponent<UIDraggableCamera>();
			}
			int j = 0;
			while (j < gameObject1.transform.GetChildCount())
			{
				Transform child = gameObject1.transform.GetChild(j);
				if (child.name == "ItemGrid")
				{
					UIButtonMessage uIButtonMessage = child.GetComponent<UIButtonMessage>();
					uIButtonMessage.target = base.gameObject;
					uIButtonMessage.functionName = "BtnProcess";
				}
				j++;
			}
			this.rowObjects[i] = gameObject1;
			// rowItemIndex is created with one element, so this loop relies on rowCount staying at
			// 1 unless both sizes change together.
			this.rowItemIndex[i] = -1;
			this.rowObjects[i].SetActiveRecursively(false);
		}
	}

	private int GetCoulmTop()
	{
		// Converts camera height to a row index with a 180-unit offset, truncating toward zero.
		// For example, y = -410 gives -(-410 + 180) / 115 = 2. At the start position y = 0 it
		// gives (int)(-1.56) = -1.
		return (int)(-(this.scrollCam.transform.localPosition.y + 180f) / this.rowHeight);
	}

	/// <summary>
	/// A refresh hides and unbinds every slot, sets the drag scale by list size, and resets the
	/// camera. Afterward, when the list is longer than the pool or a refresh was asked for, each
	/// visible index is bound to slot index % rowCount.
	/// </summary>
	private void RepositionItem(bool refresh)
	{
		List<EVENT_Box> eVENTBoxes = this.eventList;
		if (refresh)
		{
			for (int i = 0; i < this.rowCount; i++)
			{
				this.rowItemIndex[i] = -1;
				this.rowObjects[i].SetActiveRecursively(false);
			}
			UIDraggableCamera component = this.scrollCam.GetComponent<UIDraggableCamera>();
			// With fewer than six entries both drag scales are zeroed; otherwise x is -1 and y is
			// 1.
			if (eVENTBoxes.Count < 6)
			{
				component.scale.x = 0f;
				component.scale.y = 0f;
				component.dragEffect = UIDragObject.DragEffect.Momentum;
			}
			else
			{
				component.scale.x = -1f;
				component.scale.y = 1f;
				component.dragEffect = UIDragObject.DragEffect.None;
			}
			this.scrollCam.transform.localPosition = this.scrollCamStartPos;
			// lastTopRow is set to 0 while the top row at the start position is -1, so the rebind
			// loop below runs on a refresh.
			this.lastTopRow = 0;
		}
		if (eVENTBoxes.Count <= 0)
		{
			return;
		}
		int num = this.rowCount;
		if (eVENTBoxes.Count > this.rowCount || refresh)
		{
			int coulmTop = GetCoulmTop();
			if (this.lastTopRow != coulmTop)
			{
				this.lastTopRow = coulmTop;
				for (int j = 0; j < num; j++)
				{
					int num1 = coulmTop + j;
					int num2 = num1 % num;
					int num3 = num1;
					int num4 = num2;
					// The index >= 0 check comes before rowItemIndex[num4], so a negative
					// remainder from a negative row index never indexes the array. A slot that
					// already shows this index is skipped.
					if (num3 < eVENTBoxes.Count && num3 >= 0 && this.rowItemIndex[num4] != num3)
					{
						if (!this.rowObjects[num4].active)
						{
							this.rowObjects[num4].SetActiveRecursively(true);
						}
						SetEventItem(num3, eVENTBoxes[num3], this.rowObjects[num4]);
						// Places the row by its list index. Index 3 lands at y = -345 with the
						// 115-unit row height.
						this.rowObjects[num4].transform.localPosition = new Vector3(0f, num3 * -this.rowHeight, 0f);
						this.rowItemIndex[num4] = num3;
					}
				}
			}
		}
	}

	private void ScreenSet()
	{
		// Scales the layout width to the screen's long-to-short ratio over an 853-unit base. A
		// 1920×1080 screen gives 1920 / 1080 × 853 ≈ 1516, which places the window and back button
		// at half that width.
		float single = (Screen.width <= Screen.height ? Screen.height : Screen.width);
		float single1 = (Screen.width >= Screen.height ? Screen.height : Screen.width);
		float single2 = single / single1 * 853f;
		GameObject gameObject = GameObject.Find("NormalWindow");
		gameObject.transform.localPosition = new Vector3(-single2 / 2f, 0f, -2f);
		gameObject = GameObject.Find("temp_back");
		gameObject.transform.localPosition = new Vector3(single2 / 2f - 22f, 300f, 0f);
		float single3 = single / single1 / 1f;
		// The background is stretched only when the ratio is below 2.
		if (single3 < 2f)
		{
			gameObject = GameObject.Find("VOBG");
			gameObject.transform.localScale = new Vector3(single3, 768f, 1f);
		}
		UITexture component = GameObject.Find("temp_nick_background").GetComponent<UITexture>();
		component.transform.localScale = new Vector3(single2, 300f, 1f);
		GameObject.Find("temp_nick_Text").transform.localScale = new Vector3(single2 * 0.923f, 85f, 1f);
		GameObject gameObject1 = GameObject.Find("_win_BG");
		// Repeats the tiled background texture about five times per 473 units of layout width, so
		// the tiling follows the screen width.
		float single4 = single2 / 473f * 5f;
		Shader shader = Shader.Find("UnityShade/NonAlphaUnlitAdd");
		Material material = new Material(shader);
		material.mainTexture = Resources.Load("win_BG") as Texture2D;
		material.mainTextureScale = new Vector2(1f * single4, 1f);
		gameObject1.GetComponent<UITexture>().material = material;
		gameObject1.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
		gameObject1.transform.localScale = new Vector3(single2, 679f, 0f);
	}

	/// <summary>
	/// With a LoadingUI in the scene, it fades first and leaves through BackToMyroom. Otherwise the
	/// ad and portrait assets are released and MyRoom is loaded at once.
	/// </summary>
	private void QuitEventBox()
	{
		bool flag = NxSoundMgr.CreateObject().Play("Snd_Etc_Close");
		GameObject gameObject = GameObject.Find("LoadingUI");
		if (gameObject != null)
		{
			loadingUI = gameObject.GetComponent<LoadingUI>();
			loadingUI.ActiveLoadingFunc(0f, 0.6f, new LoadingUI.FadeFunc(BackToMyroom));
		}
		else
		{
			shortMessage.ReleaseAdAsset();
			portraitMgr.ReleaseAsset();
			Application.LoadLevel("MyRoom");
			GlobalData.Log("MyRooM");
		}
	}

	private void BackToMyroom()
	{
		if (loadingUI != null)
		{
			loadingUI.ActiveLoading(false);
		}
		shortMessage.ReleaseAdAsset();
		portraitMgr.ReleaseAsset();
		Application.LoadLevel("MyRoom");
		GlobalData.Log("MyRooM");
	}

	/// <summary>
	/// Data for one list entry, read by SetEventItem for display and by BtnProcess for the URLs and
	/// the event index sent to the server.
	/// </summary>
	private sealed class EVENT_Box
	{
		public string portraitUid;

		public string nickName;

		public string talkText;

		public string alertText;

		public string itemText;

		public int eventIdx;

		public string linkUrl;

		public string actionUrl;

		public List<ActiveEvent.EventDESIGN> designs;

		public EVENT_Box()
		{
		}
	}
}
