/*
 * Shows a paged set of notice images before loading the next scene. Start hides the notice camera,
 * reads a day-of-month opt-out file and, through ReqInstFriend, either requests the notice list at
 * once or first uploads invited-install data from an Android plugin and then requests it. Images
 * are fetched one at a time: each recvImageFile callback requests the next entry of images until
 * downloadCount reaches images.Count, then shows the first image and reveals the window after a
 * delay. Buttons and swipes move noticeIdx through noticeImages. isLoading blocks button handling
 * while a load runs, and loadingRoutineName names the coroutine that is started and stopped around
 * each load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;

using System.Text;

using System.Xml;
using System.Xml.XPath;

using UnityEngine;
using LitJson;

public partial class Notice : MonoBehaviour
{
	private AsyncOperation m_async;

	/// <summary>
	/// Textures in the order they arrived; null textures are skipped, so this list can end up
	/// shorter than images.
	/// </summary>
	public List<Texture2D> noticeImages = new List<Texture2D>();

	/// <summary>
	/// Index into noticeImages of the image on screen; buttons advance it and swipes wrap it at
	/// both ends.
	/// </summary>
	public int noticeIdx = 0;

	private UITexture noticeTexture;

	private Material noticeMaterial;

	/// <summary>
	/// Upper bound on retryCount, which error_recvImageFile checks before giving up with a network
	/// error.
	/// </summary>
	private int maxRetryCount = j.SelectionStream.ShowForm(78392);

	private int retryCount;

	/// <summary>
	/// Download sources, requested one after another by indexing with downloadCount.
	/// </summary>
	public List<string> images = new List<string>();

	/// <summary>
	/// Read at noticeIdx by the web-view button, so entries are addressed by image position.
	/// </summary>
	public List<string> urls = new List<string>();

	public enum eScene_Phase
	{
		kTouch,
		kLoadingNotice,
		kError
	}

	public eScene_Phase scenePhase;

	private bool isLoading = false;

	private Dictionary<int, string> noticeTable = new Dictionary<int, string>();

	private int noticeReqType;

	private UISlicedSprite loadingImage;

	private UILabel versionData;

	private GameObject dragContent;

	/// <summary>
	/// Changes once per received image; it also selects which entry of images is requested next and
	/// names each index marker.
	/// </summary>
	private int downloadCount;

	private GameObject instObject;

	private GameObject instInfoObject;

	private bool isTodayNoSee = false;

	private GameObject noticeWindow;

	private GameObject alphaCutiong;

	/// <summary>
	/// Full path of the opt-out XML file, rebuilt on each read and write from the platform's data
	/// folder.
	/// </summary>
	private string xmlTodayChk = string.Empty;

	/// <summary>
	/// Coroutine name given to the string overloads of StartCoroutine and StopCoroutine; Unity can
	/// stop a coroutine by name only if it was started by name.
	/// </summary>
	private string loadingRoutineName = j.PaneLoader.ShowForm(26225);

	private DateTime dateLastW;

	private bool isCheckedToday;

	private NxSoundMgr mNxSoundManager;

	private FileInfo fileInfoRead;

	/// <summary>
	/// Static, so the name-to-case table is built once by BtnProc and then shared by every Notice
	/// instance.
	/// </summary>
	private static Dictionary<string, int> btnNameMap;

	/// <summary>
	/// Caches scene objects and loaded assets that Start, the callbacks and the button handlers all
	/// use, and creates the notice window from a prefab.
	/// </summary>
	private void Awake()
	{
		gsResources.UpdateNode(j.PaneLoader.ShowForm(119506), GameObject.Find(j.PaneLoader.ShowForm(91404)));
		GameObject original = gsResources.Load(j.PaneLoader.ShowForm(57002));
		noticeWindow = UnityEngine.Object.Instantiate(original) as GameObject;
		noticeWindow.SetActiveRecursively(j.SelectionStream.ShowForm(78016) != 0);
		dragContent = GameObject.Find(j.PaneLoader.ShowForm(119541));
		dragContent.SetActiveRecursively(j.SelectionStream.ShowForm(78020) != 0);
		isLoading = (j.SelectionStream.ShowForm(78024) != 0);
		noticeReqType = j.SelectionStream.ShowForm(78028);
		loadingImage = GameObject.Find(j.PaneLoader.ShowForm(119614)).GetComponent<UISlicedSprite>();
		loadingImage.enabled = (j.SelectionStream.ShowForm(78032) != 0);
		versionData = GameObject.Find(j.PaneLoader.ShowForm(119707)).GetComponent<UILabel>();
		noticeMaterial = (Resources.Load(j.PaneLoader.ShowForm(119792)) as Material);
		noticeTexture = GameObject.Find(j.PaneLoader.ShowForm(119843)).GetComponent<UITexture>();
		instObject = GameObject.Find(j.PaneLoader.ShowForm(119977));
		instInfoObject = (Resources.Load(j.PaneLoader.ShowForm(120084)) as GameObject);
		alphaCutiong = GameObject.Find(j.PaneLoader.ShowForm(120135));

		Material mat = (Resources.Load(j.PaneLoader.ShowForm(66717)) as Material);
		// The room background texture is chosen by a fixed prefix joined to the account's
		// propStoreToken.
		mat.mainTexture = GlobalData.instance.GetMyRoomStageBgTexture(j.PaneLoader.ShowForm(51399) + GlobalData.myAccountInfo.propStoreToken);
	}

	/// <summary>
	/// While enabled, the plugin's invite event delivers a file path to UploadInstFriends;
	/// OnDisable removes the handler again.
	/// </summary>
	private void OnEnable()
	{
		SOLMEVIAAndroidPluginManager.inviteInstallUserEvent += UploadInstFriends;
	}

	private void OnDisable()
	{
		SOLMEVIAAndroidPluginManager.inviteInstallUserEvent -= UploadInstFriends;
	}

	/// <summary>
	/// The camera is hidden first so nothing shows until WaitOpenNoiceWindow enables it, and the
	/// sound manager must exist before any callback plays a sound.
	/// </summary>
	private void Start()
	{
		HideNoticeCamera();
		isCheckedToday = CheckTodayNoSee();
		mNxSoundManager = NxSoundMgr.CreateObject();
		GetNotice();

		#region Music Setting
		// When the opt-out check matched today, playing music is set to a fixed volume.
		if (isCheckedToday)
		{
			if (GlobalMusicManager.sensor.audioSource.isPlaying)
			{
				GlobalMusicManager.sensor.audioSource.volume = j.SelectionStream.gpp(78036);
			}
		}
		#endregion
	}

	private void Update()
	{
		// Forces a full garbage collection on every frame whose count is a multiple of a fixed
		// interval.
		if (Time.frameCount % j.SelectionStream.ShowForm(78040) == 0)
		{
			System.GC.Collect();
		}
		// Only in the one phase matched here does a mouse-button release quit the application.
		if (scenePhase != eScene_Phase.kTouch && scenePhase == (eScene_Phase)j.SelectionStream.ShowForm(78044))
		{
			if (Input.GetMouseButtonUp(j.SelectionStream.ShowForm(78048)))
			{
				Application.Quit();
			}
		}

		if (Input.GetKeyDown((KeyCode)j.SelectionStream.ShowForm(78052)))
		{
			noticeWindow.SetActiveRecursively(j.SelectionStream.ShowForm(78056) != 0);
		}
	}

	private void GetNotice()
	{
		isLoading = (j.SelectionStream.ShowForm(78060) != 0);
		ReqInstFriend();
	}

	/// <summary>
	/// Runs after all images are in: waits a fixed delay, plays a sound, enables the notice camera,
	/// plays the fade animation and sets the music volume.
	/// </summary>
	private IEnumerator WaitOpenNoiceWindow()
	{
		WaitForSeconds wait = new WaitForSeconds(j.SelectionStream.gpp(127491));
		yield return wait;
		mNxSoundManager.Play(j.PaneLoader.ShowForm(40460));
		ShowNoticeCamera();
		alphaCutiong.GetComponent<Animation>().Play();
		#region Music Setting
		if (GlobalMusicManager.sensor.audioSource.isPlaying)
		{
			GlobalMusicManager.sensor.audioSource.volume = j.SelectionStream.gpp(127499);
		}
		#endregion
	}

	private void Error_sendReqNotice()
	{
		string textDesc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(78120));
		NetworkError(textDesc);
	}

	/// <summary>
	/// Stops the spinner coroutine by name and parks dragContent at a fixed position; desc is not
	/// shown to the user here.
	/// </summary>
	private void NetworkError(string desc)
	{
		scenePhase = (eScene_Phase)j.SelectionStream.ShowForm(78124);
		StopCoroutine(loadingRoutineName);
		dragContent.transform.localPosition = new Vector3(j.SelectionStream.gpp(78128), j.SelectionStream.gpp(78132), j.SelectionStream.gpp(78136));
	}

	/// <summary>
	/// Shows desc and xmlError through ShortTimeMessage when its object exists; when it does not,
	/// only the phase changes.
	/// </summary>
	private void NetworkError(string desc, string xmlError)
	{
		scenePhase = (eScene_Phase)j.SelectionStream.ShowForm(78140);
		GameObject gameObject = GameObject.Find(j.PaneLoader.ShowForm(27508));
		if (gameObject != null)
		{
			ShortTimeMessage shortTimeMessage = gameObject.GetComponent<ShortTimeMessage>();
			shortTimeMessage.OpenNetworkError(desc, xmlError);
		}
	}

	/// <summary>
	/// Download callback that also drives the chain. Each call adds an index marker under
	/// instObject, keeps a non-null texture and either requests the next entry of images with
	/// itself as callback or, once downloadCount reaches images.Count, finishes loading.
	/// </summary>
	public void recvImageFile(Texture2D tex, string uID)
	{
		downloadCount += j.SelectionStream.ShowForm(78144);
		GameObject gameObject = UnityEngine.Object.Instantiate(instInfoObject) as GameObject;
		gameObject.name = downloadCount.ToString();
		gameObject.transform.parent = instObject.transform;
		gameObject.transform.localPosition = new Vector3(j.SelectionStream.gpp(78148), j.SelectionStream.gpp(78152), j.SelectionStream.gpp(78156));
		gameObject.transform.localScale = new Vector3(j.SelectionStream.gpp(78160), j.SelectionStream.gpp(78164), j.SelectionStream.gpp(78168));
		if (tex != null)
		{
			noticeImages.Add(tex);
		}
		if (downloadCount >= images.Count)
		{
			retryCount = j.SelectionStream.ShowForm(78172);
			versionData.text = string.Empty;
			isLoading = (j.SelectionStream.ShowForm(78176) != 0);
			StopCoroutine(loadingRoutineName);
			loadingImage.enabled = (j.SelectionStream.ShowForm(78180) != 0);
			// By this point noticeImages must hold at least one texture, because null results were
			// not added above.
			ApplyNoticeImage(noticeImages[j.SelectionStream.ShowForm(78184)]);
			instObject.GetComponent<UITable>().Reposition();
			FocusIndexPoint();
			// The window is revealed only after the delay in WaitOpenNoiceWindow, once the table
			// and focus marker are in place.
			Coroutine coroutine = StartCoroutine(WaitOpenNoiceWindow());
		}
		else
		{
			GlobalData.dataProtocol.ProcessDatabase(images[downloadCount], string.Empty, recvImageFile, error_recvImageFile);
		}
	}

	/// <summary>
	/// On a failed image this requests the whole notice list again instead of the single image;
	/// retryCount is reset only when every image has arrived.
	/// </summary>
	public void error_recvImageFile()
	{
		if (retryCount < maxRetryCount)
		{
			retryCount += j.SelectionStream.ShowForm(78188);
			isLoading = (j.SelectionStream.ShowForm(78192) != 0);
			GlobalData.dataProtocol.ProcessMenuItem(noticeReqType, Recv_sendReqNotice, Error_sendReqNotice);
		}
		else
		{
			string textDesc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(78196));
			NetworkError(textDesc);
		}
	}

	/// <summary>
	/// Every notice image shares one material, so switching images means swapping its mainTexture.
	/// </summary>
	public void ApplyNoticeImage(Texture2D tex)
	{
		noticeMaterial.mainTexture = tex;
		noticeTexture.material = noticeMaterial;
	}

	/// <summary>
	/// Click handler that dispatches on the clicked object's name and does nothing while isLoading
	/// is set.
	/// </summary>
	private void BtnProc(GameObject obj)
	{
		if (isLoading)
		{
			return;
		}
		string name = obj.name;
		if (name != null)
		{
			if (btnNameMap == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(78200));
				dictionary.Add(j.PaneLoader.ShowForm(12715), j.SelectionStream.ShowForm(78204));
				dictionary.Add(j.PaneLoader.ShowForm(63028), j.SelectionStream.ShowForm(78208));
				dictionary.Add(j.PaneLoader.ShowForm(120240), j.SelectionStream.ShowForm(78212));
				btnNameMap = dictionary;
			}

			int num;
			if (btnNameMap.TryGetValue(name, out num))
			{
				switch (num)
				{
					// Saves the opt-out if it is ticked, then shows the next image or, past the
					// last one, loads the next scene.
					case 0:
						GetCheckTodayNoSee();
						noticeIdx += j.SelectionStream.ShowForm(78216);
						if (noticeIdx < noticeImages.Count)
						{
							ApplyNoticeImage(noticeImages[noticeIdx]);
							FocusIndexPoint();
						}
						else
						{
							GoNextScene();
						}
						mNxSoundManager.Play(j.PaneLoader.ShowForm(66479));
						return;
					// Skips the remaining notices. These steps match GoNextScene except that
					// unused assets are not unloaded.
					case 1:
						mNxSoundManager.Play(j.PaneLoader.ShowForm(32688));
						HideNoticeCamera();
						isLoading = (j.SelectionStream.ShowForm(78220) != 0);
						loadingImage.enabled = (j.SelectionStream.ShowForm(78224) != 0);
						StartCoroutine(loadingRoutineName);
						m_async = Application.LoadLevelAsync(j.PaneLoader.ShowForm(41152));
						GlobalData.Log(j.PaneLoader.ShowForm(41165));
						return;
					case 2:
						break;
					default:
						return;
				}
				// Opens the current image's link only when noticeIdx is above a fixed bound and
				// its URL is not empty.
				if (noticeIdx > j.SelectionStream.ShowForm(78228))
				{
					if (urls[noticeIdx] != string.Empty)
					{
						GlobalData.ShowWebView(urls[noticeIdx]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Spinner loop that never ends on its own. After each fixed wait it adds one frame's
	/// deltaTime, not the wait length, and when the total passes a threshold it resets the total
	/// and turns the image by a fixed step.
	/// </summary>
	public IEnumerator RotateLoadingImage()
	{
		float current = j.SelectionStream.gpp(127523);
		float fraction = j.SelectionStream.gpp(127527);
		while (true)
		{
			current += Time.deltaTime;
			yield return new WaitForSeconds(j.SelectionStream.gpp(127531));
			if (current > j.SelectionStream.gpp(127539))
			{
				current = j.SelectionStream.gpp(127543);
				fraction -= j.SelectionStream.gpp(127547);
				if (loadingImage != null)
				{
					loadingImage.transform.localEulerAngles = new Vector3(j.SelectionStream.gpp(127551), j.SelectionStream.gpp(127555), fraction);
				}
			}
		}
	}

	/// <summary>
	/// Starts the download chain at images[downloadCount]; recvImageFile and error_recvImageFile
	/// carry it on from there.
	/// </summary>
	private void DownLoadNoticeImage()
	{
		isLoading = (j.SelectionStream.ShowForm(78232) != 0);
		loadingImage.enabled = (j.SelectionStream.ShowForm(78236) != 0);
		Coroutine coroutine = StartCoroutine(loadingRoutineName);
		GlobalData.dataProtocol.ProcessDatabase(images[downloadCount], string.Empty, recvImageFile, error_recvImageFile);
	}

	private void HideNoticeCamera()
	{
		// NoticeSwipeCtrl raycasts through the camera on this same object, so disabling it also
		// hides the window.
		GameObject.Find(j.PaneLoader.ShowForm(120343)).camera.enabled = (j.SelectionStream.ShowForm(78268) != 0);
	}

	private void ShowNoticeCamera()
	{
		GameObject.Find(j.PaneLoader.ShowForm(120343)).camera.enabled = (j.SelectionStream.ShowForm(78272) != 0);
	}

	private void GoNextScene()
	{
		HideNoticeCamera();
		isLoading = (j.SelectionStream.ShowForm(78276) != 0);
		// Unloads assets that are no longer referenced before the next scene starts loading.
		Resources.UnloadUnusedAssets();
		loadingImage.enabled = (j.SelectionStream.ShowForm(78280) != 0);
		StartCoroutine(loadingRoutineName);
		m_async = Application.LoadLevelAsync(j.PaneLoader.ShowForm(41152));
		GlobalData.Log(j.PaneLoader.ShowForm(41165));
	}

	/// <summary>
	/// Chooses a folder by platform; on any other platform the folder part stays empty and the file
	/// name is used as a relative path. It then compares the stored day-of-month with today's.
	/// </summary>
	private bool CheckTodayNoSee()
	{
		string a = string.Empty;
		if ((int)Application.platform == j.SelectionStream.ShowForm(78284) || (int)Application.platform == j.SelectionStream.ShowForm(78288) || (int)Application.platform == j.SelectionStream.ShowForm(78292) || Application.platform == RuntimePlatform.OSXEditor)
		{
			a = Application.dataPath + j.PaneLoader.ShowForm(8403);
		}
		else if ((int)Application.platform == j.SelectionStream.ShowForm(78296) || (int)Application.platform == j.SelectionStream.ShowForm(78300))
		{
			a = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
		}
		xmlTodayChk = a + j.PaneLoader.ShowForm(120376);
		FileInfo fileInfo = new FileInfo(xmlTodayChk);
		if (fileInfo.Exists)
		{
			dateLastW = fileInfo.LastWriteTime;
			StreamReader streamReader = new StreamReader(xmlTodayChk);
			XmlDocument xmlDocument = new XmlDocument();
			// A null resolver stops the XML loader from resolving external resources.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(streamReader.ReadToEnd());
			XmlNode xmlNode = xmlDocument.SelectSingleNode(j.PaneLoader.ShowForm(8480));
			XmlNode xmlNode2 = xmlNode.SelectSingleNode(j.PaneLoader.ShowForm(120407));
			string innerText = xmlNode2.InnerText;
			int day = DateTime.Today.Day;
			string str = day.ToString();
			streamReader.Close();
			// Only the day number is stored, so a file written on the 14th compares "14" with "14"
			// and matches again on the 14th of a later month.
			if (innerText == str)
			{
				return j.SelectionStream.ShowForm(78304) != 0;
			}
			return j.SelectionStream.ShowForm(78308) != 0;
		}
		return j.SelectionStream.ShowForm(78312) != 0;
	}

	/// <summary>
	/// Writes the file only when the opt-out box is ticked, replacing its contents with a root
	/// element whose child holds today's day-of-month, the layout CheckTodayNoSee reads.
	/// </summary>
	private void GetCheckTodayNoSee()
	{
		if (isTodayNoSee)
		{
			string text = string.Empty;
			if ((int)Application.platform == j.SelectionStream.ShowForm(78316) || (int)Application.platform == j.SelectionStream.ShowForm(78320) || (int)Application.platform == j.SelectionStream.ShowForm(78324) || Application.platform == RuntimePlatform.OSXEditor)
			{
				text = Application.dataPath + j.PaneLoader.ShowForm(8403);
			}
			else if ((int)Application.platform == j.SelectionStream.ShowForm(78328) || (int)Application.platform == j.SelectionStream.ShowForm(78332))
			{
				text = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
			}
			xmlTodayChk = text + j.PaneLoader.ShowForm(120376);
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration(j.PaneLoader.ShowForm(18451), j.PaneLoader.ShowForm(18458), string.Empty));
			XmlNode xmlNode = xmlDocument.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
			xmlDocument.AppendChild(xmlNode);
			XmlElement xmlElement = xmlDocument.CreateElement(j.PaneLoader.ShowForm(120407));
			xmlElement.InnerText = DateTime.Today.Day.ToString();
			xmlNode.AppendChild(xmlElement);
			xmlDocument.Save(xmlTodayChk);
		}
	}

	/// <summary>
	/// Records only the checkbox state; the file is written later, when the next button is pressed.
	/// </summary>
	private void TodayNoSeeCheck()
	{
		UICheckbox component = GameObject.Find(j.PaneLoader.ShowForm(120440)).GetComponent<UICheckbox>();
		isTodayNoSee = component.isChecked;
		if (mNxSoundManager != null)
		{
			mNxSoundManager.Play(j.PaneLoader.ShowForm(37535));
		}
	}

	private void NetworkErrorOKBtn()
	{
		Application.Quit();
	}

	/// <summary>
	/// Moves forward and wraps to a fixed start index past the end; noticeImages must not be empty.
	/// </summary>
	public void LeftSwipeAction()
	{
		noticeIdx += j.SelectionStream.ShowForm(78336);
		if (noticeIdx < noticeImages.Count)
		{
			ApplyNoticeImage(noticeImages[noticeIdx]);
			FocusIndexPoint();
		}
		else
		{
			noticeIdx = j.SelectionStream.ShowForm(78340);
			ApplyNoticeImage(noticeImages[noticeIdx]);
			FocusIndexPoint();
		}
	}

	/// <summary>
	/// Moves back and, below a fixed bound, wraps to Count minus a fixed offset.
	/// </summary>
	public void RightSwipeAction()
	{
		noticeIdx -= j.SelectionStream.ShowForm(78344);
		if (noticeIdx < j.SelectionStream.ShowForm(78348))
		{
			noticeIdx = noticeImages.Count - j.SelectionStream.ShowForm(78352);
			ApplyNoticeImage(noticeImages[noticeIdx]);
			FocusIndexPoint();
		}
		else
		{
			ApplyNoticeImage(noticeImages[noticeIdx]);
			FocusIndexPoint();
		}
	}

	/// <summary>
	/// On editor and desktop platforms, under a fixed override or when the app is not installed,
	/// the notice list is requested at once. One other platform goes through the plugin, whose
	/// event later calls UploadInstFriends, and another requests at once. Any remaining platform
	/// requests nothing.
	/// </summary>
	private void ReqInstFriend()
	{
		if ((int)Application.platform == j.SelectionStream.ShowForm(78356) || (int)Application.platform == j.SelectionStream.ShowForm(78360) || (int)Application.platform == j.SelectionStream.ShowForm(78364) || Application.platform == RuntimePlatform.OSXEditor || j.SelectionStream.ShowForm(78368) != 0 || !GlobalData.isAppInstalled)
		{
			GlobalData.dataProtocol.ProcessMenuItem(noticeReqType, Recv_sendReqNotice, Error_sendReqNotice);
		}
		else if ((int)Application.platform == j.SelectionStream.ShowForm(78372))
		{
			SOLMEVIAAndroidPluginManager.Instance().GetInviteInstallUser();
		}
		else if ((int)Application.platform == j.SelectionStream.ShowForm(78376))
		{
			GlobalData.dataProtocol.ProcessMenuItem(noticeReqType, Recv_sendReqNotice, Error_sendReqNotice);
		}
	}

	/// <summary>
	/// msg is a file path. Its bytes are read as UTF-8 text and sent with ReplaceStream, and the
	/// file is deleted once the send has been issued. When no file exists, the notice list is
	/// requested directly.
	/// </summary>
	private void UploadInstFriends(string msg)
	{
		string xmLData;
		FileInfo fileInfo = new FileInfo(msg);
		if (fileInfo.Exists)
		{
			FileStream fileStream = new FileStream(msg, (FileMode)j.SelectionStream.ShowForm(78380), (FileAccess)j.SelectionStream.ShowForm(78384));
			BinaryReader binaryReader = new BinaryReader(fileStream, new UTF8Encoding());
			byte[] bytes = binaryReader.ReadBytes((int)fileStream.Length);
			xmLData = Encoding.UTF8.GetString(bytes);
			binaryReader.Close();
			fileStream.Close();
			GlobalData.dataProtocol.ReplaceStream(xmLData, Recv_sendUploadInstFriend, Error_sendUploadInstFriend);
			fileInfo.Delete();
		}
		else
		{
			GlobalData.dataProtocol.ProcessMenuItem(noticeReqType, Recv_sendReqNotice, Error_sendReqNotice);
		}
	}

	/// <summary>
	/// A null reply returns before the notice request, so no notices are loaded on that path.
	/// </summary>
	private void Recv_sendUploadInstFriend(string xmlData)
	{
		if (xmlData == null)
		{
			return;
		}
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		try
		{
			xmlDocument.LoadXml(xmlData);
		}
		catch (XmlException)
		{
		}
		XmlNode xmlNode = xmlDocument.FirstChild;
		XmlNode xmlNode2 = xmlNode.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		string innerText = xmlNode2.InnerText;
		XmlNode xmlNode3 = xmlNode.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		string innerText2 = xmlNode3.InnerText;
		// int.Parse throws FormatException on non-numeric text, which would stop the notice
		// request below.
		int num = int.Parse(innerText);
		int num2 = int.Parse(innerText2);
		GlobalData.dataProtocol.ProcessMenuItem(noticeReqType, Recv_sendReqNotice, Error_sendReqNotice);
	}

	/// <summary>
	/// A failed upload still goes on to request the notice list, so notices do not depend on the
	/// upload.
	/// </summary>
	private void Error_sendUploadInstFriend()
	{
		GlobalData.dataProtocol.ProcessMenuItem(noticeReqType, Recv_sendReqNotice, Error_sendReqNotice);
	}
}
