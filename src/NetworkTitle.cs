/*
 * Runs the title screen and its login flow. Awake finds and styles the scene's UI objects and
 * starts the music, Start runs the ShowTitle coroutine, and Update drives a small phase machine on
 * Scene_Phase while animating title elements each frame. Login buttons go through BtnProcess and
 * start one of several paths: guest or password login through dataProtocol requests, or plugin
 * logins whose success and failure events are wired in OnEnable and removed in OnDisable. Server
 * replies arrive as XML in the Recv_* callbacks, which read result and result_minor codes to
 * choose the next request, a popup or GoNextScene, while the matching Error_* callbacks retry
 * using the shared Count_Err_Net. isBusy blocks BtnProcess while a request is in flight, and the
 * NetworkError helpers set an error phase and open a popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public partial class NetworkTitle : MonoBehaviour
{
	private int CurrMenu;
	private bool IsRequestLogin;
	private UITexture DownTex4 = null;
	private GameObject m_LoginMsgObj = null;
	private GameObject m_LoginNickText = null;
	private UILabel m_LogintNickLabel = null;
	private GameObject m_LoginFailObj = null;
	private UILabel m_LogintFailLabel = null;
	private UISlicedSprite m_AttentionSprite = null;
	private GameObject m_IsThisDeviceObj = null;
	private AsyncOperation m_AsyncOperation = null;
	private GameObject m_SendIsActiveDeviceObj = null;
	private UILabel dispDv_label = null;
	private UILabel dv_label = null;
	/// <summary>
	/// Paths that DownLoadNoticeText requests one after another through JoinDomain; each reply
	/// overwrites the notice label.
	/// </summary>
	private List<string> NetworkPath = new List<string>();
	private GameObject m_NoFindIdObj = null;
	private GameObject m_AskActiveDeviceObj = null;
	private GameObject m_LoginObject = null;
	private GameObject m_RegObject = null;
	private GameObject RegSend = null;
	private GameObject m_RegCommunity = null;
	private GameObject m_ConPassObjList = null;
	/// <summary>
	/// When true, Awake loads the TestServerManager scene additively, and the ConPassList objects
	/// are shown and hidden together with the login areas.
	/// </summary>
	private bool isTestServer = false;
	private GameObject m_PassLoginObj = null;
	private GameObject m_WithServerObject = null;
	private UISprite RegConfirm = null;
	private UISprite RegRule = null;
	private UISprite m_BtnAutoLogin = null;
	private GameObject m_RotateObj = null;

	/// <summary>
	/// Set by Update in the SelectPhaseStart phase; while it is still false, CallNotice also
	/// switches the phase to NoticeShow.
	/// </summary>
	private bool login = false;
	/// <summary>
	/// The state Update switches on each frame; see the enum at the end of the class for the
	/// values.
	/// </summary>
	public eScene_Phase Scene_Phase;

	private UITexture m_UserTex = null;
	/// <summary>
	/// While true, BtnProcess ignores every button press. Request senders set it and most receive
	/// and failure handlers clear it, so a handler that leaves it set keeps the buttons locked.
	/// </summary>
	private bool isBusy = false;

	/// <summary>
	/// Retry counter shared by every Error_* handler and reset to 0 by the successful receivers.
	/// Each handler resends while the counter is below Limit_Err_Net: with the limit of 3 the
	/// counter goes 0→1, 1→2, 2→3 on three resends, and the fourth failure shows the error.
	/// </summary>
	private int Count_Err_Net = 0;
	private int Limit_Err_Net = 3;
	private GameObject linkScroll = null;
	private AsyncOperation m_NoticeAsyncOperation = null;
	private int retryRegDevice = 0;

	private GameObject m_NoticeBtn = null;
	private GameObject m_NoticeText = null;
	private GameObject m_LoadingObj = null;
	private GameObject m_TitleNameObj = null;
	private GameObject m_TitleBackObj = null;

	private UITexture m_TitleLogoTex = null;
	private UITexture m_TouchTex = null;
	private UITexture m_TitleCharTex = null;
	private UITexture BackgroundTex = null;
	private UITexture m_TitleLightTex = null;
	private UITexture m_UpdateApkTex = null;

	/// <summary>
	/// Popup and message helper found in Awake; nearly every dialog, error box and password prompt
	/// goes through it.
	/// </summary>
	private ShortTimeMessage scriptMessage = null;

	private GameObject captionObj = null;

	/// <summary>
	/// Set by LoginWindow_Popup; once true, Update no longer treats a tap as "skip the title".
	/// </summary>
	private bool IsLoginWindowOpen = false;
	/// <summary>
	/// Set by ShowTitle once the touch prompt is shown; taps only skip the title after this point,
	/// and the update-APK blink in Update only starts then.
	/// </summary>
	private bool IsTitleReady = false;
	private float m_TitleScaleX;

	/// <summary>
	/// The coroutines are started by name so that Update can stop ShowTitle with
	/// StopCoroutine(string), which only stops coroutines that were started with the string
	/// overload.
	/// </summary>
	private string m_ShowTitleRoutine = "ShowTitle";
	private string m_ShowTitle2Routine = "ShowTitle2";

	/// <summary>
	/// When true, the next OnApplicationFocus call reopens a login area and clears the flag.
	/// GetNPAccount sets it before handing control to the plugin, and the error helpers set it so
	/// that returning to the app brings the login choices back.
	/// </summary>
	private bool _isAppFocusFinished = false;

	private Material updateApkMaterial;
	private Material disableAPKMaterial;
	private Animation attentionAnim;

	private NxSoundMgr soundMgr;

	private NetLoadScript netLoadScript = null;

	/// <summary>
	/// Seconds the touch prompt has been visible; Update derives the prompt's fade-in and fade-out
	/// alpha from it.
	/// </summary>
	private float m_TouchTime = 0.0f;

	/// <summary>
	/// Time.time at or after which Update next checks whether the background music is still
	/// playing.
	/// </summary>
	private float m_NextBgmCheckTime = 0.0f;

	private GameObject m_TrialPopup = null;
	private LoadingUI loader = null;

	/// <summary>
	/// The link mode and password from the last ShowForm request on the NX path, kept so that
	/// Error_NexonService can resend the same arguments.
	/// </summary>
	private string m_NexonLinkMode;
	private string m_NexonPassword;

	/// <summary>
	/// Counts minor code 8 replies in Recv_sendLogin. On the first three such replies (count 0, 1,
	/// 2) a proceed popup opens; from the fourth (count 3) a blocking error opens instead.
	/// </summary>
	private int m_LoginRetryCount = 0;

	#region Unity Life Cycle

	/// <summary>
	/// The events are reached through the type name, so they are static and outlive this component.
	/// OnDisable removes exactly the same handlers so that a disabled or destroyed title object
	/// stops receiving plugin callbacks.
	/// </summary>
	private void OnEnable()
	{
		SOLMEVIAAndroidPluginManager.nxLoginSuccessEvent += NXLoginSuccess;
		SOLMEVIAAndroidPluginManager.nxLoginFailedEvent += NXLoginFailed;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserSuccessEvent += SetLocalUserSuccess;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserFailedEvent += SetLocalUserFailed;
		SOLMEVIAAndroidPluginManager.nxSetValidSessionEvent += SetValidateSession;
		SOLMEVIAAndroidPluginManager.nxGameServiceQuitEvent += ErrorNxGameServiceQuit;
		SOLMEVIAAndroidPluginManager.FacebookSessionLoginSuccessEvent += FacebookSessionLoginSuccess;
		SOLMEVIAAndroidPluginManager.FacebookSessionLoginFailedEvent += FacebookSessionLoginFailed;
		SOLMEVIAAndroidPluginManager.FacebookUserLoginSuccessEvent += FacebookUserLoginSuccess;
		SOLMEVIAAndroidPluginManager.FacebookUserLoginFailedEvent += FacebookUserLoginFailed;
		
		SOLMEVIAAndroidPluginManager.afreecaSuccessAuthorizEvent += OnSuccessAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaFailedAuthorizeEvent += OnFailedAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaSuccessUnAuthorizEvent += OnSuccessUnAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaSuccessUnAuthorizEvent += OnSuccessUnAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaSuccessGetUserInfoEvent += OnSuccessGetUserInfo;
		SOLMEVIAAndroidPluginManager.afreecaFailedGetUserInfoEvent += OnFailedGetUserInfo;
		
		SOLMEVIAAndroidPluginManager.iCanSuccessAuthEvent += OnSuccessICanAuth;
		SOLMEVIAAndroidPluginManager.iCanFailedAuthEvent += OnFailedICanAuth;
		SOLMEVIAAndroidPluginManager.iCanSuccessRegEvent += OnSuccessICanReg;
		SOLMEVIAAndroidPluginManager.iCanFailedRegEvent += OnFailedICanReg;
	}

	/// <summary>
	/// Mirrors OnEnable one for one. A handler added there but not removed here would still be
	/// called after the scene changes.
	/// </summary>
	private void OnDisable()
	{
		SOLMEVIAAndroidPluginManager.nxLoginSuccessEvent -= NXLoginSuccess;
		SOLMEVIAAndroidPluginManager.nxLoginFailedEvent -= NXLoginFailed;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserSuccessEvent -= SetLocalUserSuccess;
		SOLMEVIAAndroidPluginManager.nxGetLocalUserFailedEvent -= SetLocalUserFailed;
		SOLMEVIAAndroidPluginManager.nxSetValidSessionEvent -= SetValidateSession;
		SOLMEVIAAndroidPluginManager.nxGameServiceQuitEvent -= ErrorNxGameServiceQuit;
		SOLMEVIAAndroidPluginManager.FacebookSessionLoginSuccessEvent -= FacebookSessionLoginSuccess;
		SOLMEVIAAndroidPluginManager.FacebookSessionLoginFailedEvent -= FacebookSessionLoginFailed;
		SOLMEVIAAndroidPluginManager.FacebookUserLoginSuccessEvent -= FacebookUserLoginSuccess;
		SOLMEVIAAndroidPluginManager.FacebookUserLoginFailedEvent -= FacebookUserLoginFailed;
		
		SOLMEVIAAndroidPluginManager.afreecaSuccessAuthorizEvent -= OnSuccessAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaFailedAuthorizeEvent -= OnFailedAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaSuccessUnAuthorizEvent -= OnSuccessUnAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaSuccessUnAuthorizEvent -= OnSuccessUnAuthorize;
		SOLMEVIAAndroidPluginManager.afreecaSuccessGetUserInfoEvent -= OnSuccessGetUserInfo;
		SOLMEVIAAndroidPluginManager.afreecaFailedGetUserInfoEvent -= OnFailedGetUserInfo;
		
		SOLMEVIAAndroidPluginManager.iCanSuccessAuthEvent -= OnSuccessICanAuth;
		SOLMEVIAAndroidPluginManager.iCanFailedAuthEvent -= OnFailedICanAuth;
		SOLMEVIAAndroidPluginManager.iCanSuccessRegEvent -= OnSuccessICanReg;
		SOLMEVIAAndroidPluginManager.iCanFailedRegEvent -= OnFailedICanReg;
	}

	/// <summary>
	/// Acts only when _isAppFocusFinished is set. It reopens one login area chosen first by
	/// GlobalData.plType (PLATFORM_KOR shows RegId) and then by runtime platform, and it clears the
	/// flag so the reopening happens once per request.
	/// </summary>
	private void OnApplicationFocus()
	{
		if(_isAppFocusFinished)
		{
			if( ePLATFORM_TYPE.PLATFORM_KOR == GlobalData.plType)
			{
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					m_RegObject.SetActiveRecursively(true);
					m_RegObject.animation.Play("Cooperation_Intro");
				}
				else
				{
					m_RegObject.SetActiveRecursively(true);
					m_RegObject.animation.Play("showBox");
				}
			}
			else if( Application.platform == RuntimePlatform.Android )
			{
				m_NoFindIdObj.SetActiveRecursively(true);
				RegRule.spriteName = "Btn_NPLogin";
				m_NoFindIdObj.animation.Play("default");
			}
			else if( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				m_LoginObject.SetActiveRecursively(true);
				m_LoginObject.animation.Play("default");
			}

			_isAppFocusFinished = false;
		}
	}

	void Awake () 
	{
		isBusy = false;

		// The network loading overlay is created once. The depth of 100 on its child camera makes
		// it draw over the scene's other cameras, and it stays hidden until a handler shows it.
		GameObject loadingPrefab = gsResources.Load ("Prefabs/normal/Loading-IphoneNetwork");
		m_LoadingObj = (GameObject) Instantiate (loadingPrefab);
		m_LoadingObj.transform.GetChild( 0 ).camera.depth = 100;
		m_LoadingObj.SetActiveRecursively (false);

		UILabel buildLabel = GameObject.Find ("Version").GetComponent<UILabel>();
		// The second part is padded to five digits by "D5"; for example 42 is shown as "00042".
		buildLabel.text = GlobalData.dataProtocol.nameEnabled + " " + GlobalData.dataProtocol.aeo.ToString("D5");

		captionObj = GameObject.Find ("ResourceVersion");
		captionObj.SetActiveRecursively (false);
		
		GameObject m_CurNetOnList = GameObject.Find("LoadNetwork");
		if( m_CurNetOnList ) 
			netLoadScript = m_CurNetOnList.GetComponent<NetLoadScript>();
		LoadAreaTable();

		scriptMessage = GameObject.Find("ShortTimeMessage").GetComponent<ShortTimeMessage>();

		m_TitleNameObj = GameObject.Find("TitleName");
		m_TitleBackObj = GameObject.Find("TitleBack");
		m_TitleLogoTex = GameObject.Find("TitleLogo").GetComponent<UITexture>();
		m_TouchTex = GameObject.Find("TouchToStart").GetComponent<UITexture>();
		m_TitleLightTex = GameObject.Find("TitleLight").GetComponent<UITexture>();
		m_UpdateApkTex = GameObject.Find("UpdateNewApk").GetComponent<UITexture>();
		m_TitleCharTex = GameObject.Find("TitleCharacter").GetComponent<UITexture>();
		BackgroundTex = GameObject.Find("NoticeBackground").GetComponent<UITexture>();

		// The aspect ratio becomes the horizontal texture scale, so the background image repeats
		// in proportion to screen width; on a 1920x1080 screen it repeats about 1.78 times across.
		float width  = ((float)Screen.width / (float)Screen.height);
		Shader noWriteShaderTrue = Shader.Find("Unlit/NoWrite_VColored");
		Material FilterMateiral = new Material(noWriteShaderTrue);
		
		FilterMateiral.mainTexture = Resources.Load("Atlas_Image/Background/T_GameStart_Back_default") as Texture2D;
		FilterMateiral.mainTextureScale = new Vector2(width * 1.0f, 1.0f);
		
		BackgroundTex.GetComponent<UITexture>().material = FilterMateiral;
		BackgroundTex.transform.localScale = new Vector3(1280f, 720f, 1f);

		m_RotateObj = GameObject.Find("TitleRotate");
		attentionAnim = m_TitleNameObj.GetComponent<Animation>();

		// For example a 4:3 screen gives a ratio of 1.333 and m_TitleScaleX of 1.0.
		float ratio = (float)Screen.width / (float)Screen.height;
		m_TitleScaleX = ratio * 0.75f;

		Vector3 charScale = m_TitleCharTex.transform.localScale;
		// Places the light at 45% of the character's width and height from its centre (half of the
		// size times 0.9), at z -1 so it sits in front, and starts it fully transparent so
		// ShowTitle can fade it in.
		m_TitleLightTex.transform.localPosition = new Vector3(charScale.x / 2f * 0.9f, charScale.y / 2f * 0.9f, -1f);
		m_TitleLightTex.color = new Color(1f, 1f, 1f, 0f);

		Material titleMaterial;
		GameObject autoLoginBg;
		// A userDataCache of 0 hides the title character and shows the background at full
		// brightness; any other value loads the character image and dims the background to half
		// brightness behind it.
		if (GlobalData.userDataCache == 0)
		{
			m_TitleCharTex.GetComponent<TexFadeOff>().enabled = false;
			m_TitleCharTex.enabled = false;
			BackgroundTex.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
			buildLabel.color = Color.white;
		}
		else
		{
			titleMaterial = new Material(GlobalData.thumbNailShader);
			titleMaterial.mainTexture = Resources.Load("Image/TitleCharacter") as Texture2D;
			m_TitleCharTex.material = titleMaterial;
			m_TitleCharTex.color = Color.white;
			BackgroundTex.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			buildLabel.color = Color.white;

			autoLoginBg = GameObject.Find ("Bg_S_Btn_02_bg");
			if(autoLoginBg != null)
				autoLoginBg.SetActiveRecursively(false);
		}

		// 1.7777778 is the 16:9 ratio, so the title name keeps a scale of 1 on a 16:9 screen and
		// is stretched to about 1.33 on a 4:3 screen.
		m_TitleNameObj.transform.localScale = new Vector3(1.7777778f / ratio, 1f, 1f);
		m_TitleNameObj.SetActiveRecursively(false);
		m_TouchTex.gameObject.active = false;

		// Base paths and start-up info are loaded only while mainSvrURI is still null, so they are
		// not loaded a second time once set.
		if (GlobalData.mainSvrURI == null)
		{
			GlobalData.InitDataPath();
			GlobalData.LoadBeginInfo();
		}

		// Music is started only if nothing is playing, so a track that is already running keeps
		// going instead of restarting.
		if(!GlobalMusicManager.sensor.audioSource.isPlaying)
		{
			GlobalMusicManager.sensor.audioSource.clip = Resources.Load("Sound/NPC/BGM/mainmainmain", typeof(AudioClip)) as AudioClip;
			GlobalMusicManager.sensor.audioSource.Play();
			GlobalMusicManager.sensor.audioSource.loop = true;
			GlobalMusicManager.sensor.audioSource.volume = 1.0f;
		}
		
		GlobalMusicManager.InitVoice();
		GlobalData.PHM.LoadLoginType();
		GlobalData.PHM.LoadQuickOption();

		updateApkMaterial = Resources.Load("Image/UpdateApk") as Material;
		disableAPKMaterial = Resources.Load("Image/DisableAPK") as Material;
		// The update-APK texture starts on the disabled material; Update then switches between the
		// two materials to make it blink.
		m_UpdateApkTex.material = disableAPKMaterial;

		soundMgr = NxSoundMgr.CreateObject();
		GlobalData.messageMap = "Error";

		if(isTestServer)
		{
			UnityEngine.Application.LoadLevelAdditive("TestServerManager") ;

			GlobalData.Log("Load TestServerManager~~~~~~~~~~") ;
		}

		Material new_tex;
		ePLATFORM_TYPE platform = GlobalData.plType;
		// The Android platform type swaps in a smaller 480x160 logo placed 120 units above the
		// centre.
		if( ePLATFORM_TYPE.PLATFORM_ANDROID == platform)
		{
			new_tex = new Material(GlobalData.thumbNailShader);
			new_tex.mainTexture = Resources.Load("Image/TitleLow_480") as Texture2D;
			m_TitleLogoTex.material = new_tex;
			m_TitleLogoTex.transform.localScale = new Vector3(480f, 160f, 1f);
			m_TitleLogoTex.transform.localPosition = new Vector3(0f, 120f, 0f);
			m_TitleLogoTex.color = new Color32(255, 255, 255, 255);
		}
	}
	
	void Start () 
	{
		// LoginInit has to run before InActiveNotice because it is the step that finds the notice
		// button and text objects InActiveNotice hides.
		ADBrix.FirstTimeExperience(ADBrix.EFirstTimeExperience.TITLE_VIEW);
		Scene_Phase = eScene_Phase.EnterAniStart;
		LoginInit();
		InActiveNotice();
		StartCoroutine(m_ShowTitleRoutine);
	}
	#endregion

	IEnumerator ShowTitle()
	{
		// The final wait before the title name; it is cut to 0.5 seconds when the policy box has
		// already made the player wait.
		float delay = 1.5f;
		yield return new WaitForSeconds(0.5f);

		// On PLATFORM_KOR, unless the saved login type is NEXON, the title waits for the
		// PolicyBox, checking every 0.1 seconds until it is closed.
		if (ePLATFORM_TYPE.PLATFORM_KOR == GlobalData.plType && PlayHeartManager.LOGIN_TYPE.NEXON != GlobalData.PHM.loginType)
		{
			PolicyBox.Create();
			yield return new WaitForSeconds(0.5f);
			delay = 0.5f;

			while (PolicyBox.isActive)
				yield return new WaitForSeconds(0.1f);
		}

		// Showing the touch prompt and setting IsTitleReady is what allows a tap in Update to skip
		// ahead to ShowTitle2.
		m_TouchTex.gameObject.active = true;
		m_TitleLightTex.GetComponent<UIColorChange>().SetChangeColor(1.0f, 1.0f, 1.0f, 1.0f, 0.0f);
		IsTitleReady = true;
		yield return new WaitForSeconds(delay);
		
		// Random.Range with integer arguments excludes the upper bound, so the roll is 1, 2 or 3;
		// the hour runs from 0 to 23.
		int Check_PackCount = Random.Range(1, 4);
		int OknameCount = System.DateTime.Now.Hour;
		string strName = null;
		
		// Reassigning Check_PackCount inside a case does not re-enter the switch. Example: roll 1
		// at 03:00 becomes 2 with no name voice; roll 2 at 10:00 keeps 2 and sets the title name;
		// roll 3 at 15:00 becomes 0 and plays the afternoon voice; roll 3 at 21:00 sets the
		// evening name.
		switch(Check_PackCount)
		{
		case 1:
			if((OknameCount >= 0) && (OknameCount < 6))
			{
				Check_PackCount = 2;
			}
			else
			{
				strName = "bti_title_name";
			}
			break;
		case 2:
			if((OknameCount < 7) || (OknameCount >= 13))
			{
				Check_PackCount = 3;
			}
			else
			{
				strName = "bti_title_name";
			}
			break;
		case 3:
			if((OknameCount >= 13) && (OknameCount < 19))
			{
				Check_PackCount = 0;
			}
			else
			{
				strName = "bti_eveningname";
			}
			break;
		}
		
		// Only the 0 result chosen above (roll 3 between 13:00 and 18:59) plays the afternoon
		// voice; every other outcome plays the generic effect voice.
		if(Check_PackCount == 0)
		{
			soundMgr.Play("Voice/Title_Voice/Title_Voice_afternoon");
		}
		else 
		{
			soundMgr.Play("Voice/Title_Voice/Title_Voice_effect");
		}
		
		// Opening the login window here sets IsLoginWindowOpen, so from now on Update ignores taps
		// on the title.
		m_TitleNameObj.SetActiveRecursively (true);
		attentionAnim.Play();
		
		LoginWindow_Popup();
		FadeOn_Background();
		
		// The name voice waits one second so it follows the voice that has just started instead of
		// overlapping it.
		if( null != strName)
		{
			yield return new WaitForSeconds(1.0f);
			soundMgr.Play(strName);
		}
	}

	// ----------------------------------------------------------------------
	IEnumerator ShowTitle2()
	{
		// Started when the player taps before ShowTitle finishes. It skips the waits and the
		// policy box and uses the same roll-and-hour choice of voices, then hides the touch prompt
		// and opens the login window.
		int Check_PackCount = Random.Range(1, 4);
		int OknameCount = System.DateTime.Now.Hour;
		string strName = null;
		
		switch(Check_PackCount)
		{
		case 1:
			if((OknameCount >= 0) && (OknameCount < 6))
			{
				Check_PackCount = 2;
			}
			else
			{
				strName = "bti_title_name";
			}
			break;
		case 2:
			if((OknameCount < 7) || (OknameCount >= 13))
			{
				Check_PackCount = 3;
			}
			else
			{
				strName = "bti_title_name";
			}
			break;
		case 3:
			if((OknameCount >= 13) && (OknameCount < 19))
			{
				Check_PackCount = 0;
			}
			else
			{
				strName = "bti_eveningname";
			}
			break;
		}
		
		if(Check_PackCount == 0)
		{
			soundMgr.Play("Voice/Title_Voice/Title_Voice_afternoon");
		}
		else 
		{
			soundMgr.Play("Voice/Title_Voice/Title_Voice_effect");
		}
		
		m_TouchTex.gameObject.active = false;
		m_TitleNameObj.SetActiveRecursively (true);
		m_TitleNameObj.GetComponent<Animation>().Play();

		LoginWindow_Popup();
		FadeOn_Background();
		
		if( null != strName)
		{
			yield return new WaitForSeconds(1.0f);
			soundMgr.Play(strName);
		}
	}	
	
	void FadeOn_Background()
	{
		BackgroundTex.GetComponent<UIColorChange>().SetChangeColor(0.3f, 0.3f, 0.3f, 1.0f, 0.5f);
	}

	#region Login State
	// ----------------------------------------------------------------------

	void Show_nlsText (string text)
	{
		// Shows a progress text 200 units below the centre and hides every login or prompt area
		// that is currently active, so only the message remains on screen.
		netLoadScript.Net_LoadingONText(text);
		netLoadScript.messageLabel.transform.localPosition = new Vector3( 0, -200, 0 );

		if( m_AskActiveDeviceObj.active )
			m_AskActiveDeviceObj.SetActiveRecursively( false );
		
		if( m_NoFindIdObj.active )
			m_NoFindIdObj.SetActiveRecursively( false );
		
		// m_ConPassObjList is checked for null because LoginInit fills it with GameObject.Find,
		// which returns null when no active object has that name.
		if (null != m_ConPassObjList)
		{
			if (m_ConPassObjList.active)
				m_ConPassObjList.SetActiveRecursively( false ) ;
		}
		
		if( m_LoginObject.active )
			m_LoginObject.SetActiveRecursively( false );
		
		if( m_RegObject.active )
			m_RegObject.SetActiveRecursively( false );
	}

	public void Loading_InputProfile () 
	{
		Show_nlsText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_Delivering) );
	}

	private void Update()
	{
		// Once per second the background music is restarted if it has stopped.
		if (m_NextBgmCheckTime < Time.time)
		{
			if (!GlobalMusicManager.sensor.isPlay())
				GlobalMusicManager.sensor.audioSource.Play();

			m_NextBgmCheckTime = Time.time + 1.0f;
		}

		float fadeIn, fadeOut;
		switch(Scene_Phase)
		{	
		// LoginMsgShow waits for the nickname message animation to end, then starts the
		// move-to-server animation and moves to LoginMsgHide. That phase waits again and then
		// hands off to Update_IsSeeNotice, which loads the next scene once the link scroll is
		// idle.
		case eScene_Phase.LoginMsgShow:
			if (!m_LoginNickText.animation.IsPlaying("BTN_Login_Area_03"))
			{
				m_LoginNickText.animation.Play("BTN_Login_Area_To_Server");
				Scene_Phase = eScene_Phase.LoginMsgHide;
			}
			break;
		case eScene_Phase.LoginMsgHide:
			if (!m_LoginNickText.animation.IsPlaying("BTN_Login_Area_To_Server"))
			{
				Update_IsSeeNotice();
			}
			break;
		// On Android, login becomes true once the NoFindId "default" animation has finished; on
		// iPhone it becomes true at once.
		case eScene_Phase.SelectPhaseStart:
			if(Application.platform == RuntimePlatform.Android)
			{
				if (!m_NoFindIdObj.animation.IsPlaying("default"))
				{
					login = true;
				}
			}
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				login = true;
			}
			break;
		case eScene_Phase.NoticeShow:
			Update_IsSeeNotice();
			break;
		// After NetworkError sets this phase, the next mouse-up or tap quits the application.
		case eScene_Phase.NetworkError:
			if (Input.GetMouseButtonUp(0))
				UnityEngine.Application.Quit();
			break;
		}

		// Pressing the 1 key plays a title voice and shows the loading overlay.
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			soundMgr.Play("Voice/Title_Voice/Title_Voice_01");
			m_LoadingObj.SetActiveRecursively(true);
		}

		if (!IsLoginWindowOpen)
		{
			// && binds tighter than ||, so this reads as: a mouse press, or at least one touch
			// whose first touch has just begun.
			if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if (IsTitleReady)
				{
					// Swaps the running ShowTitle for ShowTitle2, which skips straight to the
					// title name and the login window.
					StopCoroutine(m_ShowTitleRoutine);
					StartCoroutine(m_ShowTitle2Routine);
				}
			}
		}

		if (!attentionAnim.isPlaying && IsTitleReady)
		{
			// (int)(Time.time * 2) changes every half second and its low bit alternates, so the
			// material switches twice a second; at t = 1.2 the value is 2 (update material), at t
			// = 1.6 it is 3 (disabled material).
			if (((int)(Time.time * 2.0) & 1) == 0)
				m_UpdateApkTex.material = updateApkMaterial;
			else
				m_UpdateApkTex.material = disableAPKMaterial;
		}

		// Spins the rotating object by 10 degrees per second, clockwise as seen with a negative z
		// angle.
		m_RotateObj.transform.eulerAngles = new Vector3(0f, 0f, Time.time * -10f);

		if (m_TouchTex.gameObject.active)
		{
			m_TouchTime += Time.deltaTime;
			if (m_TouchTex.enabled)
			{
				// Alpha rises from 0 to 1 during the first second, then falls as 2 − m_TouchTime,
				// for example 0.5 at 1.5 seconds. At 2 seconds the texture is disabled, which
				// stops the fade because the whole block only runs while it is enabled.
				if (m_TouchTime < 1.0f)
				{
					fadeIn = m_TouchTime * 1.0f;
					if (fadeIn > 1.0f)
						fadeIn = 1.0f;
					m_TouchTex.color = new Color(1f, 1f, 1f, fadeIn);
				}
				else
				{
					fadeOut = 2.0f - m_TouchTime;
					if (fadeOut > 0.0f)
						m_TouchTex.color = new Color(1f, 1f, 1f, fadeOut);
					else
						m_TouchTex.enabled = false;
				}
			}
		}
	}	

	/// <summary>
	/// The delay lets the button's animation play before the request. Mode 0 sends a login with an
	/// empty password; mode 1 starts the NX account path and, if GetNPAccount refuses, restores the
	/// button sprite, clears isBusy and shows the login areas again.
	/// </summary>
	IEnumerator WaitTryLogin(int LoginNum, float time)
	{
		yield return new WaitForSeconds(time);

		if (LoginNum == 0)
		{
			InputPassLogin(string.Empty);
		}
		else if (LoginNum == 1)
		{
			RegRule.spriteName = "Btn_NPLogin_On";
			if (!GetNPAccount())
			{
				RegRule.spriteName = "Btn_NPLogin";
				isBusy = false;
				scriptMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_OrtherDevice), 2.0f);
				m_AskActiveDeviceObj.SetActiveRecursively(true);
				if (isTestServer)
					m_ConPassObjList.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Password popup callback: null means the player cancelled and leads to CancelLogin, while any
	/// string, including an empty one, is sent with the saved rewardState as a GUEST login.
	/// 0.4392157 is 112/255, which dims the auto-login button while the request runs.
	/// </summary>
	void InputPassLogin(string inputText)
	{
		if (null != inputText)
		{
			GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.GUEST;
			GlobalData.dataProtocol.ProcessDatabase( GlobalData.PHM.rewardState, inputText, new NetCommander.RecvFuncXML(Recv_sendLogin), new NetCommander.ErrorFunc(Error_sendLogin) );
			m_BtnAutoLogin.color = new Color(1f, 1f, 1f, 0.4392157f);
			m_AttentionSprite.enabled = true;
			Show_nlsText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_Connecting) );
		}
		else
		{
			CancelLogin();
		}
	}

	private void BtnProc_PassLogin(GameObject gobj)
	{
		// A button whose name contains "left" is treated as confirm and opens the password input;
		// any other button cancels.
		scriptMessage.Close_Popup();
            
		if(gobj.name.IndexOf("left") >= 0)
		{
			scriptMessage.OpenInputPassword(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_EnterYourPassword), new ShortTimeMessage.funcPopupText(InputPassLogin));
		}
		else
		{
			CancelLogin();						
		}
	}

	/// <summary>
	/// Undoes a login attempt: hides the loader, clears isBusy so BtnProcess accepts presses again,
	/// brings the login areas back and restores the auto-login button to full white.
	/// </summary>
	private void CancelLogin() 
	{
		netLoadScript.Net_LoadingOFF();
		isBusy = false;
		m_NoFindIdObj.SetActiveRecursively(true);
		m_AskActiveDeviceObj.SetActiveRecursively(true);
		if (isTestServer)
			m_ConPassObjList.SetActiveRecursively(true);

		m_BtnAutoLogin.color = Color.white;
	}

	private void BtnProcess(GameObject gobj)
	{
		// Every button press while a request is in flight is dropped here, which keeps a second
		// login from starting on top of the first.
		if (isBusy)
			return;

		switch (gobj.name)
		{
		// Guest login does not call the server here; it goes straight to the InputProfile scene
		// behind the loader.
		case "Btn_GuestLogin":
			DownTex4.enabled = true;
			m_AttentionSprite.enabled = true;
			netLoadScript.Net_LoadingON();
			StartCoroutine(LoadLevelInputProfile());
			break;
		case "Btn_FacebookLogin":
			SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().OpenSession();
			Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_27));
			break;
		// isBusy is set before the delayed coroutine starts so that repeated presses during the
		// 0.5-second wait are ignored.
		case "Btn_NexonLogin":
			isBusy = true;
			m_NoFindIdObj.SetActiveRecursively(false);
			if (isTestServer)
			{
				if (null != m_ConPassObjList)
					m_ConPassObjList.SetActiveRecursively(false);
			}
			StartCoroutine(WaitTryLogin(1, 0.5f));
			m_AskActiveDeviceObj.GetComponent<Animation>().Play("BTN_Login_Area_02");
			break;
		case "Btn_AfreecaLogin":
			Show_nlsText("Afreeca 로그인 중입니다.");
			Login_Afreeca();
			break;
		// Unlike the NX button this path does not set isBusy; the password request that follows is
		// what shows the loader.
		case "Btn_PassLogin":
			StartCoroutine(WaitTryLogin(0, 0.5f));
			m_AskActiveDeviceObj.SetActiveRecursively(false);
			if (isTestServer)
				m_ConPassObjList.SetActiveRecursively(false);
			m_NoFindIdObj.GetComponent<Animation>().Play("BTN_Login_Area_02");
			break;
		case "Btn_Cancel":
			break;
		case "Btn_ActiveDevice":
			ActiveDevice();
			break;
		case "Btn_ClosePassLogin":
			m_PassLoginObj.SetActiveRecursively(false);
			break;
		case "Btn_WithServer":
			break;
		// Toggles the confirm sprite on each press, working as a checkbox.
		case "Btn_RegConfirm":
			if (RegConfirm.enabled)
				RegConfirm.enabled = false;
			else
				RegConfirm.enabled = true;
			break;
		case "Btn_TrialLogin":
			OpenTrialLoginPopup();
			break;
		case "Btn_ICANLogin":
			LoginICAN();
			break;
		case "Btn_ICANRegist":
			RegICAN();
			break;
		// On a phone this button starts the ICAN social login; elsewhere it runs the same steps as
		// Btn_NexonLogin.
		case "Btn_SNSLogin":
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				LoginICANFacebook();
			}
			else
			{
				isBusy = true;
				m_NoFindIdObj.SetActiveRecursively(false);
				if (isTestServer)
				{
					if (null != m_ConPassObjList)
						m_ConPassObjList.SetActiveRecursively(false);
				}
				StartCoroutine(WaitTryLogin(1, 0.5f));
				m_AskActiveDeviceObj.GetComponent<Animation>().Play("BTN_Login_Area_02");
			}
			break;
		}
	}

	/// <summary>
	/// The popup prefab is created on first use and kept in m_TrialPopup, so later calls only
	/// reactivate it and replay its animation. Its buttons report back to BtnProc_TrialPopup by
	/// method name.
	/// </summary>
	private void OpenTrialLoginPopup()
	{
		scriptMessage.InActivePopupBox();
		scriptMessage.popupCamera.active = true;
		scriptMessage.blackMask.active = true;

		if (null == m_TrialPopup)
		{
			UILabel popupLabel = null;
			m_TrialPopup = scriptMessage.Add_ShortTimePrefab("Prefabs/normal/Popup_Trial_Login", gameObject, "BtnProc_TrialPopup", out popupLabel);
			if (null != popupLabel)
				popupLabel.text = SelectMusic.GetTrialCountPopupText();
		}

		m_TrialPopup.SetActiveRecursively(true);
		m_TrialPopup.GetComponent<Animation>().Play();
		soundMgr.Play("Voice/Title_Voice/Title_Voice");
	}

	private void BtnProc_TrialPopup(GameObject gobj)
	{
		// Only a "left" button starts trial mode. If a LoadingUI object exists, the start waits
		// for its fade callback; otherwise it begins at once.
		scriptMessage.Close_Popup();

		if (gobj.name.IndexOf("left") >= 0)
		{
			GameObject loadingObj = GameObject.Find("LoadingUI");
			if (null != loadingObj)
			{
				loader = loadingObj.GetComponent<LoadingUI>();
				loader.ActiveLoadingFunc(0.5f, 1.0f, new LoadingUI.FadeFunc(StartTrialMode));
			}
			else
			{
				StartTrialMode();
			}
		}
	}

	private void StartTrialMode()
	{
		// loader is only set when BtnProc_TrialPopup found a LoadingUI. In that case the loading
		// UI is hidden and the scene loads one second later through CoProc_LoadLevelSelectMusic;
		// without it SelectMusic loads straight away.
		ADBrix.FirstTimeExperience(ADBrix.EFirstTimeExperience.TRIAL_START);
		SelectMusic.GetTodayTrialCount();

		if (null != loader)
		{
			loader.ActiveLoading(false);
			StartCoroutine("CoProc_LoadLevelSelectMusic");
		}
		else
		{
			Application.LoadLevel("SelectMusic");
			GlobalData.Log("LoadLevel SelectMusic");
		}
	}

	IEnumerator CoProc_LoadLevelSelectMusic()
	{
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("SelectMusic");
		GlobalData.Log("LoadLevel SelectMusic");
	}

	/// <summary>
	/// Moves to the phase in which Update waits for the login area animation and then sets login.
	/// </summary>
	private void LoadingEnd()
	{
		Scene_Phase = eScene_Phase.SelectPhaseStart;
	}

	/// <summary>
	/// Caches the login UI by name. GameObject.Find skips inactive objects, so each object is
	/// looked up before anything hides it; PassLoginPopup, for instance, is found first and hidden
	/// only afterwards.
	/// </summary>
	private void LoginInit()
	{
		DownTex4 = GameObject.Find("DownLoadWindow").GetComponent<UITexture>();
		DownTex4.enabled = false;

		m_NoFindIdObj = GameObject.Find("NoFindId");
		m_AskActiveDeviceObj = GameObject.Find("AskActiveDevice");
		m_LoginObject = GameObject.Find("SendLogin");
		m_RegObject = GameObject.Find("RegId");
		RegSend = GameObject.Find("RegSend");
		m_RegCommunity = GameObject.Find("Server_Reg_AppVer");
		m_ConPassObjList = GameObject.Find("ConPassList");
		m_PassLoginObj = GameObject.Find("PassLoginPopup");
		m_WithServerObject = GameObject.Find("WithServerPopup");
		RegConfirm = GameObject.Find("RegConfirm").GetComponent<UISprite>();
		m_PassLoginObj.SetActiveRecursively(false);
		RegRule = GameObject.Find("RegRule").GetComponent<UISprite>();
		m_BtnAutoLogin = GameObject.Find("BtnAutoLogin").GetComponent<UISprite>();

		m_LoginMsgObj = GameObject.Find("Login_Dynamic_Area");
		m_LoginNickText = GameObject.Find("Login_Dynamic_01_Text");
		m_LogintNickLabel = GameObject.Find("ctrolLogin_Dynamic_01_Text").GetComponent< UILabel >();
		m_LoginFailObj = GameObject.Find("Login_Dynamic_02_Text");
		m_AttentionSprite = GameObject.Find("Background_Sleeped").GetComponent<UISlicedSprite>();
		m_AttentionSprite.enabled = false;

		m_IsThisDeviceObj = GameObject.Find("IsThisDevice");
		m_SendIsActiveDeviceObj = GameObject.Find("SendIsActiveDevice");

		m_UserTex = GameObject.Find("UserTex").GetComponent<UITexture>();
		// The user picture gets its own material with the placeholder profile image; recvImageFile
		// later replaces the texture when a real one arrives.
		m_UserTex.material = new Material( Shader.Find("Unlit/NoWrite_VColored"));
		m_UserTex.material.mainTexture = Resources.Load("Image/profile_popup_unknown", typeof(Texture)) as Texture;

		dispDv_label = GameObject.Find("DispDvLabel").GetComponent<UILabel>();
		dv_label = GameObject.Find("DvLabel").GetComponent<UILabel>();

		linkScroll = GameObject.Find ("Link_Scroll");
		m_NoticeBtn = GameObject.Find ("NoticeBtn");
		m_NoticeText = GameObject.Find ("NoticeText");
	}

	/// <summary>
	/// Moving NoFindId to x = 2000 pushes it off screen without deactivating it. The LoginMsgShow
	/// phase then lets Update chain the message animations and move on to the next scene.
	/// </summary>
	public void GuestLogin_Popup(string guestId)
	{
		netLoadScript.Net_LoadingOFF();
		m_AttentionSprite.enabled = false;
		DownTex4.enabled = false;

		m_NoFindIdObj.transform.localPosition = new Vector3(2000f, 0f, 0f);
		m_LogintNickLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_GuestWaitShow, guestId);
		m_LoginNickText.animation.Play("BTN_Login_Area_03");

		Scene_Phase = eScene_Phase.LoginMsgShow;
		soundMgr.Play("Voice/Title_Voice/Title_Voice");
	}

	/// <summary>
	/// Resets the login window to its idle look: clears isBusy, hides the loaders, resets the login
	/// button sprite and plays the intro animations. IsLoginWindowOpen also stops title taps in
	/// Update.
	/// </summary>
	public void LoginWindow_Popup()	
	{
		IsLoginWindowOpen = true;
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		m_AttentionSprite.enabled = false;
		DownTex4.enabled = false;

		RegRule.spriteName = "Btn_NPLogin";
		m_BtnAutoLogin.color = Color.white;

		RegSend.animation.Play("Cooperation_Intro");
		m_RegCommunity.animation.Play("default");

		if (isTestServer)
		{
			m_ConPassObjList.transform.localPosition = new Vector3(0f, -150f, 0f);
			m_ConPassObjList.animation.Play();
		}
	}		
	
	private bool GetNPAccount ()
	{
		// The login type is set before the platform check, so it reads NEXON even when the method
		// then refuses on a non-Android device.
		GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.NEXON;

		if(Application.platform != RuntimePlatform.Android)
		{
			scriptMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_OrtherDevice), 2.0f);
			return false;
		}
		// The focus flag makes OnApplicationFocus reopen a login area when the app regains focus.
		// The session answer arrives later through nxSetValidSessionEvent, handled in
		// SetValidateSession.
		_isAppFocusFinished = true;
		SOLMEVIAAndroidPluginManager.Instance().GetValidSession();
		
		return true;
	}	

	/// <summary>
	/// Reply to the device registration request. A minor code of 1 saves the NEXON login type and
	/// goes to MyRoom, 0 fetches account data through FormatNode and saves GUEST, -1 shows an empty
	/// network error, and any other code shows both codes.
	/// </summary>
	public void Recv_resultDeviceID(string xmlData)
	{ 
		dv_label.text = string.Empty;
		// Resetting the counter on any reply, even a failing one, gives the next request its full
		// set of retries.
		Count_Err_Net = 0; //재시도 횟수 초기화

		if (null == xmlData)
		{
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_03));
			return;
		}

		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (System.Xml.XmlException)
		{
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_04));
			return;
		}
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server

		tmp = root.SelectSingleNode("result_minor");
		string resultMinor = tmp.InnerText; //from server

		int major = int.Parse(resultMajor);
		int minor = int.Parse(resultMinor);
		if (minor == -1)
		{
			NetworkErrorNP(string.Empty);
		}
		else if (minor == 1)
		{
			GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.NEXON;
			GlobalData.PHM.SaveLoginType();
			GoNextScene(true);
		}
		else if (minor == 0)
		{
			GlobalData.dataProtocol.FormatNode(new NetCommander.RecvFuncXML(RecvReqAccountData), new NetCommander.ErrorFunc(Error_sendReqAccountData));
			GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.GUEST;
			GlobalData.PHM.SaveLoginType();
		}
		else
		{
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_05, resultMajor, resultMinor));
		}
	}

	/// <summary>
	/// Resends the same ProcessDatabase request while the shared counter is below the limit,
	/// keeping isBusy set during the retry.
	/// </summary>
	private void Error_resultDeviceID()
	{
		if (Count_Err_Net < Limit_Err_Net)
		{
			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.ProcessDatabase(new NetCommander.RecvFuncXML(Recv_resultDeviceID), new NetCommander.ErrorFunc(Error_resultDeviceID));
		}
		else
		{
			NetworkErrorNP(string.Empty);
		}
	}

	/// <summary>
	/// Starts the account-data request behind the loader; RecvReqAccountData or
	/// Error_sendReqAccountData takes it from there.
	/// </summary>
	void GuestLogin()
	{
		m_AttentionSprite.enabled = true;
		netLoadScript.Net_LoadingON();
		isBusy = true;

		GlobalData.dataProtocol.FormatNode(new NetCommander.RecvFuncXML(RecvReqAccountData), new NetCommander.ErrorFunc(Error_sendReqAccountData));
	}

	// GuestLogin 패킷에 대한 응답 
	private void RecvReqAccountData(string xmlData)
	{
		// Reply to the account-data request, which is shared by the guest, device and login paths.
		// major 0 with minor 1 means the device has to be activated first, so the device prompt is
		// shown and nothing else is read.
		dv_label.text = string.Empty;
		Count_Err_Net = 0; //재시도 횟수 초기화

		if (null == xmlData)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_07)); 
			return;
		}

		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (System.Xml.XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_08)); 
			return;
		}
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server

		tmp = root.SelectSingleNode("result_minor");
		string resultMinor = tmp.InnerText; //from server

		int major = int.Parse(resultMajor);
		int minor = int.Parse(resultMinor);
		if (major == 0 && minor == 1)
		{
			IsActiveThisDevice();
			return;
		}

		tmp = root.SelectSingleNode("ns");
		if (null != tmp)
		{
			string ns = tmp.InnerText;
			// The server sends the literal text "null" for a missing ns. In that case the id is
			// left as it is.
			if (ns.CompareTo("null") != 0)
			{
				GlobalData.myAccountInfo.idPosition = ns;
			}
		}

		tmp = root.SelectSingleNode("ui");
		if (null != tmp)
		{
			string ui = tmp.InnerText;
			if (ui.CompareTo("null") != 0)
			{
				GlobalData.myAccountInfo.nameEnabled = ui;
			}
		}

		tmp = root.SelectSingleNode("si");
		if (null != tmp)
		{
			string si = tmp.InnerText; //from server
			if (si.CompareTo("null") != 0)
			{
				GlobalData.myAccountInfo.childLock = si;
			}
		}

		// A user with both idPosition and nameEnabled set is known, so their user data is
		// requested; otherwise the player goes to InputProfile to create a profile.
		isBusy = false;
		if (GlobalData.myAccountInfo.idPosition != string.Empty && GlobalData.myAccountInfo.nameEnabled != string.Empty)
		{
			isBusy = true;
			GlobalData.dataProtocol.ProcessDatabase(string.Empty, new NetCommander.RecvFuncXML(Recv_sendReqUserData), new NetCommander.ErrorFuncParm(Error_sendReqUserData));
		}
		else
		{
			GoNextScene(false);
		}
	}
	
	/// <summary>
	/// Reply to the NX service request. Optional fields are stored first, and then result_minor
	/// picks the next step: 1 goes to profile input, 0 registers the device, the negative codes
	/// open error popups, 2 and 3 show a notice, and anything else shows result_text or the two
	/// codes.
	/// </summary>
	private void Recv_reqNexonService(string xmlData)
	{
		Count_Err_Net = 0; //재시도 횟수 초기화
		dv_label.text = string.Empty;
		isBusy = false;
		netLoadScript.Net_LoadingOFF();

		if(null == xmlData)
		{
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_11)); 
			return;
		}

		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (System.Xml.XmlException)
		{
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_12)); 
			return;
		}
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server

		tmp = root.SelectSingleNode("result_minor");
		string resultMinor = tmp.InnerText; //from server

		// Each optional node is applied only when present, so a reply without it leaves the
		// previous value in place.
		tmp = root.SelectSingleNode("nx_id");
		if( null != tmp )
			GlobalData.dataProtocol.idPosition.fullPath = tmp.InnerText;

		tmp = root.SelectSingleNode("appver");
		if( null != tmp )
			GlobalData.dataProtocol.idPosition.delay = float.Parse(tmp.InnerText);

		tmp = root.SelectSingleNode("adminact");
		if( null != tmp )
			GlobalData.ajz = true;

		tmp = root.SelectSingleNode("KeyChangeType");
		if( null != tmp )
			GlobalData.aga = int.Parse(tmp.InnerText);

		int major = int.Parse(resultMajor);
		int minor = int.Parse(resultMinor);

		if (major != 0)
			NetworkError(string.Empty);

		if (minor == 1)
		{
			GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.NEXON;
			Loading_InputProfile();
			StartCoroutine(LoadLevelInputProfile());
			return;
		}

		if( minor == 0 ) {	//디바이스 아이디가 서버에 없음 => registerID 서버에 전송
			GlobalData.dataProtocol.ProcessDatabase( new NetCommander.RecvFuncXML(Recv_resultDeviceID), new NetCommander.ErrorFunc(Error_resultDeviceID) );
		} else if( minor == -1 ) {// 인증 과정 중 문제가 있어 처리 불가 		
			scriptMessage.OpenNetworkError_Confirm( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network1), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network2), true );
		} else if( minor == -11 ) {
			scriptMessage.OpenNetworkError_Confirm( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network3), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network4), true );
		} else if( minor == -111 ) { // 디바이스 ID 값의 오류  
			scriptMessage.OpenNetworkError_Confirm( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network5), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network6), true );
		} else if ( minor == 2 || minor == 3 ) {
			XmlNode uiNode = root.SelectSingleNode("ui");
			string popupText = string.Empty;
			if (null != uiNode)
				popupText = uiNode.InnerText;

			string callbackName;
			if (minor == 2)
				callbackName = "BtnProc_UpdateApp";
			else
				callbackName = string.Empty;

			scriptMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_sty_31, popupText), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_Notice_33), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_Dressed_EquipExplanation_Button_OK), gameObject, callbackName );
			captionObj.SetActiveRecursively(true);
			captionObj.GetComponent< Animation >().Play("Login_Notice_ON");
		} else if( minor == -227 ) {// account num error
			// Code -227 opens a popup with no second button and blocks background clicks, leaving
			// only the restart callback.
			scriptMessage.OpenShortTimePopup( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_14), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_Notice_33), null, gameObject, "BtnProc_ServerRank_RestartSystem" );
			scriptMessage.SetPopupBack( ShortTimeMessage.eMSGBACK.IGNORE_BLOCK );
		} else {
			XmlNode local_result_text_node = root.SelectSingleNode("result_text");
			if(null == local_result_text_node)
			{
				NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_13, resultMajor, resultMinor));
			}
			else
			{
				XmlNode local_nextCommand_node = root.SelectSingleNode("nextCommand");
				scriptMessage.OpenNetworkError_Confirm( local_result_text_node.InnerText,
				                                        local_nextCommand_node.InnerText, true );
			}
		}
	}
	
	/// <summary>
	/// Resends ShowForm with the link mode and password stored in m_NexonLinkMode and
	/// m_NexonPassword, so a retry repeats the exact request that failed.
	/// </summary>
	private void Error_NexonService(string uid)
	{
		if(Count_Err_Net < Limit_Err_Net) 
		{
			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.ShowForm( GlobalData.personalInfo.dataCount, GlobalData.personalInfo.childLock, GlobalData.personalInfo.lastColor, m_NexonLinkMode, m_NexonPassword, new NetCommander.RecvFuncXML(Recv_reqNexonService), new NetCommander.ErrorFuncParm(Error_NexonService) );
		} 
		else 
		{
			NetworkErrorNP(string.Empty); 
		}
	}

	private void BtnProcess_RegistNexonGuest(GameObject gobj)
	{
		// Btn_Left selects link mode "Y" and Btn_Right "N"; any other name keeps the previous
		// mode. The stored password is cleared so a later retry does not reuse an old one.
		scriptMessage.Close_Popup();

		switch (gobj.name)
		{
		case "Btn_Left":
			m_NexonLinkMode = "Y";
			break;
		case "Btn_Right":
			m_NexonLinkMode = "N";
			break;
		}

		m_NexonPassword = null;
		GlobalData.dataProtocol.ShowForm( GlobalData.personalInfo.dataCount, GlobalData.personalInfo.childLock, GlobalData.personalInfo.lastColor, m_NexonLinkMode, null, new NetCommander.RecvFuncXML(Recv_reqNexonService), new NetCommander.ErrorFuncParm(Error_NexonService) );
		captionObj.GetComponent<Animation>().Play("Login_Notice_OFF");
	}
	
	private void BtnProcess_RegistNexonGuest2(GameObject gobj)
	{
		// Btn_Left asks for a password, which InputPassNPLogin then sends with link mode "Y".
		// Btn_Right delegates and returns early because BtnProcess_RegistNexonGuest plays the
		// notice-off animation itself.
		switch (gobj.name)
		{
		case "Btn_Left":
			scriptMessage.OpenInputPassword(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_Connect_Blocked), new ShortTimeMessage.funcPopupText(InputPassNPLogin));
			break;
		case "Btn_Right":
			BtnProcess_RegistNexonGuest(gobj);
			return;
		}

		captionObj.GetComponent<Animation>().Play("Login_Notice_OFF");
	}
	
	private void BtnProcess_RegNxGuestFailed(GameObject gobj)
	{
		// Any button in the failure popup cancels the login attempt.
		CancelLogin();	       			
	}

	private void InputPassNPLogin(string text)
	{
		// A null text means the password prompt was cancelled. Otherwise the password is stored
		// for Error_NexonService and sent with link mode "Y".
		if(null == text) 
		{
			CancelLogin();
			return;
		}

		m_NexonPassword = text;

		GlobalData.dataProtocol.ShowForm( GlobalData.personalInfo.dataCount, GlobalData.personalInfo.childLock, GlobalData.personalInfo.lastColor, "Y", m_NexonPassword, new NetCommander.RecvFuncXML(Recv_reqNexonService), new NetCommander.ErrorFuncParm(Error_NexonService) );
	}

	/// <summary>
	/// Reply to the user-data request. major 1 passes the parsed root to SetUserData and then
	/// fetches the profile image; any other major shows both codes.
	/// </summary>
	private void Recv_sendReqUserData(string xmlData)
	{
		Count_Err_Net = 0; //재시도 횟수 초기화
		dv_label.text = string.Empty;
		isBusy = false;

		if (null == xmlData)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_19)); 
			return;
		}

		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (System.Xml.XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_20)); 
			return;
		}
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server

		tmp = root.SelectSingleNode("result_minor");
		string resultMinor = tmp.InnerText; //from server

		int major = int.Parse(resultMajor);
		int minor = int.Parse(resultMinor);
		if (major == 1)
		{
			SetUserData(root);
			TryRecvProfileImage();
		}
		else
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_21, major, minor));
		}
	}

	/// <summary>
	/// Retries pass myAccountInfo.idPosition as the first argument, while the first request in
	/// RecvReqAccountData passes string.Empty.
	/// </summary>
	private void Error_sendReqUserData(string uid)
	{
		if(Count_Err_Net < Limit_Err_Net) 
		{
			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.ProcessDatabase( GlobalData.myAccountInfo.idPosition, new NetCommander.RecvFuncXML(Recv_sendReqUserData), new NetCommander.ErrorFuncParm(Error_sendReqUserData) );
		} 
		else 
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_22));
		}
	}

	/// <summary>
	/// Resends the FormatNode account request until the shared limit is reached, then shows a
	/// network error.
	/// </summary>
	private void Error_sendReqAccountData()
	{
		if(Count_Err_Net < Limit_Err_Net) 
		{
			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.FormatNode(new NetCommander.RecvFuncXML(RecvReqAccountData), new NetCommander.ErrorFunc(Error_sendReqAccountData));
		} 
		else 
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_44));
		}
	}

	/// <summary>
	/// 가져온 데이터를 각 클래스와 LocalMemory 에 파싱
	/// </summary>
	private static void CustumizingDataParsing()
	{
		// "default" or an empty lastWindow selects the default avatar. Otherwise the string is cut
		// into five 128-character pieces at offsets 0, 128, 256, 384 and 512, so it needs at least
		// 640 characters or Substring throws ArgumentOutOfRangeException.
		if (GlobalData.myAccountInfo.lastWindow == "default" || GlobalData.myAccountInfo.lastWindow == string.Empty)
		{
			GlobalData.SetDefaultAvatar(GlobalData.myAccountInfo, GlobalData.IsFemale(GlobalData.myAccountInfo.childFilter));
		}
		else
		{
			GlobalData.myAccountInfo.nameCount = GlobalData.myAccountInfo.lastWindow.Substring(0, 128);
			GlobalData.myAccountInfo.nextOutput = GlobalData.myAccountInfo.lastWindow.Substring(128, 128);
			GlobalData.myAccountInfo.captionCollection = GlobalData.myAccountInfo.lastWindow.Substring(256, 128);
			GlobalData.myAccountInfo.queryCache = GlobalData.myAccountInfo.lastWindow.Substring(384, 128);
			GlobalData.myAccountInfo.propStoreToken = GlobalData.myAccountInfo.lastWindow.Substring(512, 128);
			CustumizingDataReform();
		}
	}

	/// <summary>
	/// If queryCache holds DEF_ITEMS.pathInstance, the default items are applied. Otherwise, when
	/// IsSetItem accepts queryCache and nameCount is still pathInstance, nameCount gets idPosition
	/// or nextQuery depending on IsFemale, and nextOutput and captionCollection are reset to
	/// pathInstance.
	/// </summary>
	private static void CustumizingDataReform()
	{
		if (GlobalData.myAccountInfo.queryCache == DEF_ITEMS.pathInstance) 
		{
			GlobalData.SetDefaultItems(GlobalData.myAccountInfo, GlobalData.IsFemale(GlobalData.myAccountInfo.childFilter));
		}
		else
		{
			if (GlobalData.IsSetItem(GlobalData.myAccountInfo.queryCache)) 
			{
				if (GlobalData.myAccountInfo.nameCount == DEF_ITEMS.pathInstance)
				{
					if (GlobalData.IsFemale(GlobalData.myAccountInfo.childFilter))
						GlobalData.myAccountInfo.nameCount = DEF_ITEMS.idPosition;
					else
						GlobalData.myAccountInfo.nameCount = DEF_ITEMS.nextQuery;
				}
			}
			
			GlobalData.myAccountInfo.nextOutput = DEF_ITEMS.pathInstance;
			GlobalData.myAccountInfo.captionCollection = DEF_ITEMS.pathInstance;
		}
	}

	/// <summary>
	/// Shared reply handler for the password login and for the plugin logins that send their auth
	/// info through ShowForm. major 0 with minor 1 leads to the device prompt; otherwise optional
	/// fields are stored and result_minor chooses the outcome.
	/// </summary>
	private void Recv_sendLogin(string xmlData)
	{
		dv_label.text = string.Empty;
		isBusy = false;
		netLoadScript.Net_LoadingOFF();

		if (null == xmlData)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_23)); 
			return;
		}
		
		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (System.Xml.XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_24)); 
			return;
		}
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server

		tmp = root.SelectSingleNode("result_minor");
		string resultMinor = tmp.InnerText; //from server

		int major = int.Parse(resultMajor);
		int minor = int.Parse(resultMinor);

		if (major == 0 && minor == 1)
		{
			IsActiveThisDevice();
			return;
		}

		tmp = root.SelectSingleNode("nx_id");
		if(null!=tmp)
			GlobalData.dataProtocol.idPosition.fullPath = tmp.InnerText;

		tmp = root.SelectSingleNode("appver");
		if(null!=tmp)
			GlobalData.dataProtocol.idPosition.delay = float.Parse(tmp.InnerText);

		tmp = root.SelectSingleNode("adminact");
		if(null!=tmp)
			GlobalData.ajz = true;

		tmp = root.SelectSingleNode("KeyChangeType");
		if (null != tmp)
			GlobalData.aga = int.Parse(tmp.InnerText);
			
		tmp = root.SelectSingleNode("keywords_initialized");
		if (null != tmp)
			GlobalData.sessionKey = tmp.InnerText;

		GlobalData.Log("키워드 변경속도 시연자료 : " + GlobalData.sessionKey);
			
		tmp = root.SelectSingleNode("backup_mode");
		if (null != tmp)
		{
			GlobalData.urlCollection = tmp.InnerText;
			GlobalData.Log("backup_mode : " + GlobalData.urlCollection);
		}

		// The stored choice is saved and becomes the rewardState that InputPassLogin sends with
		// the next login.
		tmp = root.SelectSingleNode("choice");
		if (null != tmp)
		{
			GlobalData.PHM.rewardState = int.Parse(tmp.InnerText);
			GlobalData.PHM.SaveRewardState();
		}

		switch(minor)
		{
			case 1://로그인 성공
				GlobalData.PHM.SaveLoginType();
				GoNextScene(true);
				break;
			// Code 2 saves the login type and continues with the account-data request, the same
			// route the guest flow uses.
			case 2:
				GlobalData.PHM.SaveLoginType();
				GlobalData.dataProtocol.FormatNode(new NetCommander.RecvFuncXML(RecvReqAccountData), new NetCommander.ErrorFunc(Error_sendReqAccountData));
				break;
			case 4:
				scriptMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network1), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network2), true);
				break;
			case 5:
				scriptMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network3), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network4), true);
				break;
			case -1:
				scriptMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network5), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network6), true);
				break;
			// Code 6 asks for a password; the answer comes back through InputPassLogin and a new
			// login request.
			case 6:
				scriptMessage.OpenInputPassword(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_EnterYourPassword), new ShortTimeMessage.funcPopupText(InputPassLogin));
				break;
			// The counter is increased after the check, so the blocking error first appears on the
			// fourth code 8 reply.
			case 8:
				if (m_LoginRetryCount >= 3)
				{
					scriptMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_16), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_45), true);
				}
				else
				{
					scriptMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_49), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_47), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_48), gameObject, "BtnProc_ProceedLogin");
					scriptMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.IGNORE_BLOCK);
				}
				m_LoginRetryCount += 1;
				break;
			// Both codes reuse the ICAN failure handler, which restores the login buttons and
			// shows the failure message.
			case -10:
				OnFailedICanAuth(string.Empty);
				break;
			case -20:
				OnFailedICanAuth(string.Empty);
				break;
			default:
				XmlNode resultTextNode = root.SelectSingleNode("result_text");
				if (null == resultTextNode)
				{
					NetworkErrorLogin(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_16, resultMajor, resultMinor));
				}
				else
				{
					string nextCmd = string.Empty;
					XmlNode nextCmdNode = root.SelectSingleNode("nextCommand");
					if (null != nextCmdNode)
					{
						nextCmd = nextCmdNode.InnerText;
					}
					scriptMessage.OpenNetworkError_Confirm(resultTextNode.InnerText, nextCmd, true);
				}
				break;
		}
	}

	/// <summary>
	/// Reply to the registration ID sent from GoNextScene; it only logs the result code.
	/// </summary>
	public void RecvResultGCMRegistered( string xmlText )
	{
		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml(xmlText);
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server
		GlobalData.Log("RecvResultGCMRegistered " + resultMajor);

		if( int.Parse(tmp.InnerText) == 0 )
		{
			return;
		}
	}	
	
	/// <summary>
	/// Login failures are not retried; the error popup opens straight away.
	/// </summary>
	private void Error_sendLogin() 
	{
		NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_28));
	}

	/// <summary>
	/// Both empty-input handlers clear isBusy, move the message area into view at y = -100 and show
	/// the matching text through OtherError.
	/// </summary>
	private void EmptyPassInputFailWindow() 
	{
		isBusy = false;
		m_LoginMsgObj.transform.localPosition = new Vector3(0f, -100f, 0f);
		OtherError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_Empty_Password) );
	}
	
	private void EmptyNickInputFailWindow() 
	{
		isBusy = false;
		m_LoginMsgObj.transform.localPosition = new Vector3(0f, -100f, 0f);
		OtherError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_Empty_Nickname) );
	}
	
	/// <summary>
	/// The first profile-image check sends an empty string; retries in Error_TryRecvProfileImage
	/// send "ImgListChk".
	/// </summary>
	public void TryRecvProfileImage()
	{
		isBusy = true;

		GlobalData.dataProtocol.CheckWindow(string.Empty, new NetCommander.RecvFuncXML(recvResultRequirePortrait), new NetCommander.ErrorFunc(Error_TryRecvProfileImage));
	}

	/// <summary>
	/// Retries the profile-image check until the shared limit, then shows a download error.
	/// </summary>
	public void Error_TryRecvProfileImage()
	{
		if(Count_Err_Net < Limit_Err_Net) 
		{
			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.CheckWindow( "ImgListChk", new NetCommander.RecvFuncXML( recvResultRequirePortrait ), new NetCommander.ErrorFunc( Error_TryRecvProfileImage ) );
		} 
		else 
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Net_Ims_DownLoad_Fail));
		}
	}	

	/// <summary>
	/// A null texture is skipped, but the welcome popup is shown either way, so a missing picture
	/// never stops the login.
	/// </summary>
	public void recvImageFile ( Texture2D tex, string uID )
	{
		Count_Err_Net = 0; //재시도 횟수 초기화

		if (null != tex)
		{
			m_UserTex.material.mainTexture = tex;
			GlobalData.myAccountInfo.textureList.Add(tex);
		}

		isBusy = false;

		RegisterLogin_Popup(GlobalData.myAccountInfo.nameEnabled);
	}

	/// <summary>
	/// Retries fetch "profile/" plus the aub entry at key 4. When that key is missing, TryGetValue
	/// leaves RootPath null and the path becomes just "profile/". After the last retry the login
	/// goes on without a picture.
	/// </summary>
	public void error_recvImageFile ()
	{
		if(Count_Err_Net < Limit_Err_Net) 
		{
			string RootPath = null ;
			GlobalData.myAccountInfo.aub.TryGetValue( 4, out RootPath );

			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.ShowForm( "profile/" + RootPath, GlobalData.myAccountInfo.idPosition, 
			                        new NetCommander.RecvFuncImage(recvImageFile), 
			                        new NetCommander.ErrorFunc(error_recvImageFile) );
		} 
		else 
		{
			isBusy = false;
			RegisterLogin_Popup( GlobalData.myAccountInfo.nameEnabled );
		}
	}
	
	/// <summary>
	/// Shows the welcome message with the nickname and enters LoginMsgShow, after which Update
	/// plays the message animations and goes on to the next scene.
	/// </summary>
	public void RegisterLogin_Popup(string nickName)
	{
		dv_label.text = string.Empty;
		netLoadScript.Net_LoadingOFF();
		m_AttentionSprite.enabled = false;
		DownTex4.enabled = false;

		m_NoFindIdObj.transform.localPosition = new Vector3(2000f, 0f, 0f);
		m_LogintNickLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_GateWaitShow, nickName);
		m_LoginNickText.animation.Play("BTN_Login_Area_03");
		
		Scene_Phase = eScene_Phase.LoginMsgShow;
		soundMgr.Play("Voice/Title_Voice/Title_Voice");
	}
	
	/// <summary>
	/// Shows the invalid-device message and sets NetworkErrorNP, a phase that Update does not act
	/// on, so a tap here does not quit.
	/// </summary>
	public void NoFindId_Popup()
	{
		netLoadScript.Net_LoadingOFF();
		m_AttentionSprite.enabled = false;
		DownTex4.enabled = false;
		
		m_LoginMsgObj.transform.localPosition = new Vector3(0f, -100f, 0f);
		OtherError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_InValid_DeviceID) );
		
		Scene_Phase = eScene_Phase.NetworkErrorNP;
	}
	
	/// <summary>
	/// Plays the password failure animation and sets PassWordErrorNP; Update takes no per-frame
	/// action for this phase.
	/// </summary>
	public void FailPassword_Popup()
	{
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		m_AttentionSprite.enabled = false;
		DownTex4.enabled = false;
		
		m_LoginMsgObj.transform.localPosition = new Vector3(0f, -100f, 0f);
		m_LoginFailObj.animation.Play();
		
		Scene_Phase = eScene_Phase.PassWordErrorNP;
	}
	
	/// <summary>
	/// The AsyncOperation is kept in m_AsyncOperation; the coroutine waits until the load
	/// completes.
	/// </summary>
	IEnumerator LoadLevelMyRoom()
	{
		m_AsyncOperation = Application.LoadLevelAsync("MyRoom");
		GlobalData.Log("LoadLevel MyRoom");
		yield return m_AsyncOperation;
	}
	
	IEnumerator LoadLevelInputProfile()
	{
		m_AsyncOperation = Application.LoadLevelAsync("InputProfile");
		GlobalData.Log("LoadLevelInputProfile");
		yield return m_AsyncOperation;
	}	

	/// <summary>
	/// Hides the loaders, moves NoFindId off screen and plays the device-activation prompt, whose
	/// Btn_ActiveDevice button leads to ActiveDevice.
	/// </summary>
	public void IsActiveThisDevice()
	{
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		m_AttentionSprite.enabled = false;
		DownTex4.enabled = false;
		
		m_NoFindIdObj.transform.localPosition = new Vector3(2000f, 0f, 0f);
		m_LoginMsgObj.transform.localPosition = new Vector3(0f, -100f, 0f);
		
		m_SendIsActiveDeviceObj.animation.Play();
	}

	/// <summary>
	/// Sends the activation request behind the loader and sets isBusy until a reply arrives.
	/// </summary>
	public void ActiveDevice()
	{
		m_AttentionSprite.enabled = true;
		netLoadScript.Net_LoadingON();
		isBusy = true;

		GlobalData.dataProtocol.ShowForm( new NetCommander.RecvFuncXML(RecvActiveDevice), new NetCommander.ErrorFunc(ErrorActiveDevice) );
	}
	
	/// <summary>
	/// Only major 1 with minor 1 goes on to the account-data request; any other pair takes no
	/// action here.
	/// </summary>
	public void RecvActiveDevice(string xmlData)
	{
		dv_label.text = string.Empty;
		Count_Err_Net = 0; //재시도 횟수 초기화

		if (null == xmlData)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_35)); 
			return;
		}

		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
		xmldoc.XmlResolver = null;
		try
		{
			xmldoc.LoadXml(xmlData);
		}
		catch (System.Xml.XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_36)); 
			return;
		}
		System.Xml.XmlNode root = xmldoc.FirstChild;

		System.Xml.XmlNode tmp = root.SelectSingleNode("result");
		string resultMajor = tmp.InnerText; //from server

		tmp = root.SelectSingleNode("result_minor");
		string resultMinor = tmp.InnerText; //from server

		if (int.Parse(resultMajor) == 1 && int.Parse(resultMinor) == 1)
		{
			GlobalData.dataProtocol.FormatNode(new NetCommander.RecvFuncXML(RecvReqAccountData), new NetCommander.ErrorFunc(Error_sendReqAccountData));
		}
	}

	/// <summary>
	/// Retries the activation request until the shared limit, then shows a network error.
	/// </summary>
	public void ErrorActiveDevice()
	{
		if(Count_Err_Net < Limit_Err_Net) 
		{
			Count_Err_Net += 1;
			isBusy = true;

			GlobalData.dataProtocol.ShowForm( new NetCommander.RecvFuncXML(RecvActiveDevice), new NetCommander.ErrorFunc(ErrorActiveDevice) );
		} 
		else 
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_37));
		}
	}
	
	/// <summary>
	/// The NetworkError phase makes Update quit the app on the next tap or mouse-up. Setting the
	/// focus flag makes a later return to the app reopen a login area.
	/// </summary>
	private void NetworkError(string desc)
	{
		Scene_Phase = eScene_Phase.NetworkError;
		netLoadScript.Net_LoadingOFF();
		DownTex4.enabled = false;
		scriptMessage.OpenNetworkError(desc);
		_isAppFocusFinished = true;
	}
	
	/// <summary>
	/// This overload looks the ShortTimeMessage object up again instead of using scriptMessage, and
	/// it does nothing more when that object cannot be found.
	/// </summary>
	private void NetworkError(string desc, string xmlError)
	{
		netLoadScript.Net_LoadingOFF();
		Scene_Phase = eScene_Phase.NetworkError;
		
		GameObject tmpPopup = GameObject.Find("ShortTimeMessage");
		if (null != tmpPopup)
		{
			ShortTimeMessage scriptMessageLocal = tmpPopup.GetComponent<ShortTimeMessage>();
			scriptMessageLocal.OpenNetworkError(desc, xmlError);
		}
	}

	/// <summary>
	/// Also resets the saved login type to NONE, so the type saved for the failed attempt is
	/// cleared. Its phase is not handled in Update, so the confirm popup, not a tap, decides what
	/// happens next.
	/// </summary>
	private void NetworkErrorNP(string desc)
	{
		Scene_Phase = eScene_Phase.NetworkErrorNP;
		netLoadScript.Net_LoadingOFF();
		DownTex4.enabled = false;
		GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.NONE;
		GlobalData.PHM.SaveLoginType();
		scriptMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network1), desc, true);
		_isAppFocusFinished = true;
	}	

	/// <summary>
	/// Same steps as NetworkErrorNP but with the NetworkErrorLogin phase, which the plugin and
	/// login-reply failures use.
	/// </summary>
	private void NetworkErrorLogin(string desc)
	{
		Scene_Phase = eScene_Phase.NetworkErrorLogin;
		netLoadScript.Net_LoadingOFF();
		DownTex4.enabled = false;
		GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.NONE;
		GlobalData.PHM.SaveLoginType();
		scriptMessage.OpenNetworkError_Confirm(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Network1), desc, true);
		_isAppFocusFinished = true;
	}

	/// <summary>
	/// Quits the application when the error popup's OK button is pressed.
	/// </summary>
	private void NetworkErrorOKBtn()
	{
		UnityEngine.Application.Quit();
	}

	private void CloseWindow()
	{
		scriptMessage.Close_Popup();
	}

	/// <summary>
	/// The label is found by a path built from the failure object's own name, so renaming that
	/// object breaks the lookup.
	/// </summary>
	private void OtherError(string desc)
	{
		UILabel a = GameObject.Find (m_LoginFailObj.name+"/Login_Dynamic_02_Text").GetComponent<UILabel>();
		a.text =  desc;
		
		m_LoginFailObj.animation.Play ();
	}
	
	/// <summary>
	/// Called every frame from Update until the link scroll stops animating, then loads the next
	/// scene as a known user.
	/// </summary>
	private void Update_IsSeeNotice()
	{
		if(!linkScroll.animation.isPlaying)
		{
			GoNextScene(true);
		}
	}

	private void ShowNoticeBtn()
	{
		Scene_Phase = eScene_Phase.NoticeShow;
		linkScroll.animation.Play("BTN_Login_Area_03");
	}

	/// <summary>
	/// Opens the notice area behind the loader and requests menu item 0; Recv_sendReqNotice takes
	/// the reply.
	/// </summary>
	private void CallNotice()
	{
		if (!login)
			Scene_Phase = eScene_Phase.NoticeShow;

		ActiveNotice();
		isBusy = true;
		m_AttentionSprite.enabled = true;
		netLoadScript.Net_LoadingON();

		GlobalData.dataProtocol.ProcessMenuItem(0, new NetCommander.RecvFuncXML(Recv_sendReqNotice), new NetCommander.ErrorFunc(Error_sendReqNotice));
	}

	private void Error_sendReqNotice()
	{
	}

	/// <summary>
	/// One request goes out per stored path. Every reply goes to Recv_downTextDataPath and
	/// overwrites the same label, so the last reply to arrive is the one shown.
	/// </summary>
	private void DownLoadNoticeText()
	{
		isBusy = true;
		m_AttentionSprite.enabled = true;
		netLoadScript.Net_LoadingON();

		foreach (string path in NetworkPath)
		{
			GlobalData.dataProtocol.JoinDomain(path, new NetCommander.RecvFuncXML(Recv_downTextDataPath), new NetCommander.ErrorFunc(Error_downTextDataPath));
		}
	}

	/// <summary>
	/// The first reply clears isBusy and hides the loaders even when more path requests are still
	/// pending.
	/// </summary>
	public void Recv_downTextDataPath(string noticeText)
	{
		isBusy = false;
		DownTex4.enabled = false;
		m_AttentionSprite.enabled = false;

		netLoadScript.Net_LoadingOFF();
		UILabel a = GameObject.Find("Notice_Text").GetComponent< UILabel >();
		a.text =  noticeText;
	}

	public void Error_downTextDataPath()
	{
	}

	/// <summary>
	/// Frees unused assets and starts loading MyRoom in the background, keeping the operation in
	/// m_NoticeAsyncOperation.
	/// </summary>
	private void GoNoticeScene()
	{
		isBusy = true;
		Resources.UnloadUnusedAssets();
		m_AttentionSprite.enabled = true;

		netLoadScript.Net_LoadingON();
		m_NoticeAsyncOperation = Application.LoadLevelAsync( "MyRoom" );
		GlobalData.Log("LoadLevel MyRoom");
	}
	
	/// <summary>
	/// true means a known user: on Android the registration ID from getRegisterID is sent without
	/// an error callback, and MyRoom loads at once. false sends the player to InputProfile through
	/// the asynchronous loader. registerID starts empty, so non-Android platforms skip the send.
	/// </summary>
	private void GoNextScene(bool isCreatedUser)
	{
		ADBrix.FirstTimeExperience(ADBrix.EFirstTimeExperience.LOGIN_DONE);

		if (isCreatedUser)
		{
			Resources.UnloadUnusedAssets();
			DownTex4.enabled = true;
			m_AttentionSprite.enabled = true;
			netLoadScript.Net_LoadingON();

			string registerID = string.Empty;
			if (Application.platform == RuntimePlatform.Android)
				registerID = SOLMEVIAAndroidPluginManager.getRegisterID();

			if (registerID.Length > 0)
			{
				GlobalData.dataProtocol.ViewStub( registerID, new NetCommander.RecvFuncXML(RecvResultGCMRegistered), null);
				GlobalData.Log("GCM registerID : " + registerID);
			}
			else
			{
				GlobalData.Log("GCM registerID empty");
			}

			Application.LoadLevel("MyRoom");
			GlobalData.Log("LoadLevel MyRoom");
		}
		else
		{
			DownTex4.enabled = true;
			m_AttentionSprite.enabled = true;
			Loading_InputProfile();
			Resources.UnloadUnusedAssets();
			StartCoroutine(LoadLevelInputProfile());
		}
	}
	
	/// <summary>
	/// Hides the notice objects and returns to SelectPhaseStart, where Update waits for the login
	/// area.
	/// </summary>
	private void ExitNotice()
	{
		m_NoticeBtn.SetActiveRecursively(false);
		m_NoticeText.SetActiveRecursively(false);
		Scene_Phase = eScene_Phase.SelectPhaseStart;
	}

	private void ActiveNotice()
	{
		m_NoticeBtn.SetActiveRecursively(true);
		m_NoticeText.SetActiveRecursively(true);
	}

	private void InActiveNotice()
	{
		m_NoticeBtn.SetActiveRecursively(false);
		m_NoticeText.SetActiveRecursively(false);
	}
	#endregion

	#region NX_plugin_event
	/// <summary>
	/// After the plugin login, sets the play point and asks for the local user, which
	/// SetLocalUserSuccess handles. Clearing the focus flag keeps OnApplicationFocus from reopening
	/// a login area once the plugin screen closes.
	/// </summary>
	private void NXLoginSuccess(string JSonString)
	{
		Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_AccLogin));

		SOLMEVIAAndroidPluginManager.Instance().NxSetPlayPoint(string.Empty);
		SOLMEVIAAndroidPluginManager.Instance().NXLocalUser();

		m_NoFindIdObj.SetActiveRecursively(false);
		_isAppFocusFinished = false;
	}

	/// <summary>
	/// The error helper sets the focus flag, and the line after it sets it again, so the login area
	/// returns when the app regains focus.
	/// </summary>
	private void NXLoginFailed(string JSonString)
	{
		NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_38));
		m_NoFindIdObj.SetActiveRecursively (false); 
		_isAppFocusFinished = true;
	}
	
	/// <summary>
	/// On Android the user JSON is stored and the NX service request is sent. On other platforms
	/// the player goes to MyRoom or to InputProfile depending on whether nameEnabled is empty.
	/// </summary>
	private void SetLocalUserSuccess (string JSonString)
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			GlobalData.personalInfo.SetLocalUser(JSonString);
			m_AttentionSprite.enabled = true;

			Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Net_Ims_DownLoad_Player_Info));
			isBusy = true;
			SendRequestNexonService();
		}
		else if (GlobalData.myAccountInfo.nameEnabled == string.Empty)
		{
			GoNextScene(false);
		}
		else
		{
			GoNextScene(true);
		}
	}

	/// <summary>
	/// A failed local-user lookup shows an error and logs out of the plugin session.
	/// </summary>
	private void SetLocalUserFailed (string JSonString)
	{
		NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_39));
		
		SOLMEVIAAndroidPluginManager.Instance().NxPlayLogout();
	}

	/// <summary>
	/// An invalid session starts a full plugin login; a valid one skips straight to the local-user
	/// lookup.
	/// </summary>
	private void SetValidateSession(string JSonString)
	{
		if (!SOLMEVIAAndroidPluginManager.Instance().IsValidSession())
		{
			SOLMEVIAAndroidPluginManager.Instance().NXPlayLogin();
		}
		else
		{
			Show_nlsText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_AccLogin) );
			SOLMEVIAAndroidPluginManager.Instance().NXLocalUser();
		}
	}
	
	/// <summary>
	/// Handles the plugin's quit event the same way as a failed local-user lookup: error popup,
	/// then logout.
	/// </summary>
	private void ErrorNxGameServiceQuit(string JsonString)
	{
		NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_39));
		
		SOLMEVIAAndroidPluginManager.Instance().NxPlayLogout();
	}
	
	/// <summary>
	/// First NX service request, sent with a null link mode and password; later requests come from
	/// the register and password handlers.
	/// </summary>
	private void SendRequestNexonService()
	{
		GlobalData.dataProtocol.ShowForm( GlobalData.personalInfo.dataCount, GlobalData.personalInfo.childLock, GlobalData.personalInfo.lastColor, null, null, new NetCommander.RecvFuncXML(Recv_reqNexonService), new NetCommander.ErrorFuncParm(Error_NexonService) );
	}
	#endregion

	#region FaceBook_plugin_event
	/// <summary>
	/// Stores the access token and asks the proxy for the user. If the request starts, the register
	/// areas are hidden behind a progress text; otherwise the session is closed and a login error
	/// is shown.
	/// </summary>
	private void FacebookSessionLoginSuccess(string accessToken)
	{
		GlobalData.Log("FacebookSessionLoginSuccess");
		SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.accesToken = accessToken;
		
		if(SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().RequestFacebookLoginUser())
		{
			RegSend.SetActiveRecursively(false);
			m_RegCommunity.SetActiveRecursively(false);
			Show_nlsText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Login_Connecting) );
		}
		else
		{
			SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().CloseSession();
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_40));
		}
	}

	/// <summary>
	/// Clears the stored login info, closes the session and puts the register buttons back so the
	/// player can choose again.
	/// </summary>
	private void FacebookSessionLoginFailed(string msg)
	{
		GlobalData.Log("FacebookSessionLoginFailed : " + msg);
		SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.Clear();
		SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().CloseSession();
		
		scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_40), 0.0f);	
		
		dv_label.text = string.Empty;
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		RegSend.SetActiveRecursively(true);
		m_RegCommunity.SetActiveRecursively(true);
	}

	/// <summary>
	/// Stores the user ID and checks IsLogin; when that check fails, the session is closed and an
	/// error shown. Otherwise the ID goes to the Ini3 proxy for authentication.
	/// </summary>
	private void FacebookUserLoginSuccess(string userID)
	{
		GlobalData.Log("FacebookUserLoginSuccess : " + userID);
		SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.userId = userID;
		Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_41));
		
		if(!SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.IsLogin())
		{
			SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().CloseSession();
			NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_43));
			
			return ;
		}
		
		Ini3Proxy ini3Proxy = SOLMEVIAAndroidPluginManager.Instance().GetIni3Proxy();
		if( null != ini3Proxy)
		{
			ini3Proxy.Ini3Auth(userID, "Nexon");
		}
		m_AskActiveDeviceObj.GetComponent<Animation>().Play("BTN_Login_Area_02");
	}
	
	/// <summary>
	/// Clears the stored info and closes the session before showing the login error.
	/// </summary>
	private void FacebookUserLoginFailed(string msg)
	{
		GlobalData.Log("FacebookUserLoginFailed : " + msg);
		SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().fbLoginInfo.Clear();
		SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().CloseSession();
		
		NetworkErrorNP(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_43));
	}
	#endregion

	#region Afreeca_plugin_event
	/// <summary>
	/// In the editor a fixed sample user goes straight to OnSuccessGetUserInfo, so the server login
	/// can run without the device plugin. On a device, an authorized user's info is requested
	/// directly; otherwise Authorize runs first and OnSuccessAuthorize asks for the info.
	/// </summary>
	private void Login_Afreeca()
	{
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			AfreecaUserInfo afreecaUserInfo = new AfreecaUserInfo();
			afreecaUserInfo.userId = "11111";
			afreecaUserInfo.nickName = "unity";
			afreecaUserInfo.clanId = "222222";
			afreecaUserInfo.clanName = "222222";
			afreecaUserInfo.clanRegTime = GlobalData.GetServerTime().ToString("yyyy-MM-dd");
			afreecaUserInfo.clanMaster = true;
			afreecaUserInfo.profileUrl = "111";
			afreecaUserInfo.messageAllow = false;
			OnSuccessGetUserInfo(afreecaUserInfo);
			return ;
		}
		
		if(IsAfreecaAuthorized())
		{
			SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().GetUserInfo();
		}
		else
		{
			SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().Authorize();
		}
	}
	
	/// <summary>
	/// Returns false on any platform other than Android, so Login_Afreeca then calls Authorize.
	/// </summary>
	private bool IsAfreecaAuthorized()
	{
		GlobalData.Log("IsAfreecaAuthorized");
		if(Application.platform == RuntimePlatform.Android)
			return SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().IsAuthorized();

		return false ;
	}
	
	/// <summary>
	/// Continues the Authorize path by fetching the user info.
	/// </summary>
	private void OnSuccessAuthorize( string empity )
	{
		SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().GetUserInfo();
	}
	
	/// <summary>
	/// Three codes are treated as recoverable: each shows a short message, hides the loader, brings
	/// back the register area and sets the focus flag. An invalid client ID and every unknown code
	/// go to NetworkErrorLogin instead.
	/// </summary>
	private void OnFailedAuthorize( string empiry )
	{
		int err = SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().GetErrorCode();
		AfreecaErrorCode errCode = (AfreecaErrorCode)err;
		switch (errCode) 
		{
		case AfreecaErrorCode.Error_Authorize_Invalid_ClientId: 
			NetworkErrorLogin(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_42));		
			break;
		case AfreecaErrorCode.Error_Authorize_FaceBook_Connect_Failed:
			scriptMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_server_store_16), 0.0f);
			_isAppFocusFinished = true;
			netLoadScript.Net_LoadingOFF();
			m_RegObject.SetActiveRecursively(true);
			break;
		case AfreecaErrorCode.Error_Authorize_Not_Have_Naver_Application:
			scriptMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_server_store_17), 0.0f);
			_isAppFocusFinished = true;
			netLoadScript.Net_LoadingOFF();
			m_RegObject.SetActiveRecursively(true);
			break;
		case AfreecaErrorCode.Error_Authorize_User_Cancel:
			scriptMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_server_store_18), 0.0f);
			_isAppFocusFinished = true;
			netLoadScript.Net_LoadingOFF();
			m_RegObject.SetActiveRecursively(true);
			break;
		default:
			NetworkErrorLogin("Afreeca authorize error");
			break;
		}
	}
	
	/// <summary>
	/// Handler for the un-authorize event; it takes no action.
	/// </summary>
	private void OnSuccessUnAuthorize(string empity)
	{
	}
	
	private void OnFailedUnAuthorize(string empity)
	{
	}
	
	/// <summary>
	/// Sends the user info to the server as an AFREECA login, with the reply going to the shared
	/// Recv_sendLogin, and stores clanMaster in RegisterMember.bnx.
	/// </summary>
	private void OnSuccessGetUserInfo(AfreecaUserInfo afreecaUserInfo)
	{
		Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_41));
		GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.AFREECA;
		GlobalData.dataProtocol.ShowForm(afreecaUserInfo, new NetCommander.RecvFuncXML(Recv_sendLogin), new NetCommander.ErrorFunc(Error_sendLogin) );
		RegisterMember.bnx = afreecaUserInfo.clanMaster ;
	}
	
	/// <summary>
	/// An invalid access code or refresh code starts authorization again; any other error ends in
	/// NetworkErrorLogin.
	/// </summary>
	private void OnFailedGetUserInfo(string errormsg)
	{
		int errCode = SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().GetErrorCode();
		if( errCode == (int)AfreecaErrorCode.Error_GetUserInfo_Invalid_Access_Code)
		{
			Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_41));
			SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().Authorize();
		}
		else if( errCode == (int)AfreecaErrorCode.Error_GetUserInfo_Invalid_Refresh_Code)
		{
			Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_41));
			SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().Authorize();
		}
		else
		{
			NetworkErrorLogin(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_42));
		}
	}
	#endregion

	#region INI3_plugin_event
	/// <summary>
	/// Makes sure a directory exists at the path stored in GlobalData.valuesHeader, then opens the
	/// login dialog, whose answer comes to LoginIni3.
	/// </summary>
	private void LoginIN3()
	{
		GlobalData.Log("LoginIN3");
		GlobalData.valuesHeader = GlobalData.rootDataPath + "/WORLD1.sav";
		DirectoryInfo dir = new DirectoryInfo(GlobalData.valuesHeader);
		if(dir.Exists == false)
			dir.Create();

		scriptMessage.OpenICANLogin ( string.Empty, new ShortTimeMessage.ICANLoginDelegate( LoginIni3 ) );
	}

	/// <summary>
	/// Does nothing when the plugin has no Ini3 proxy; otherwise it shows progress, sets isBusy,
	/// opens the social session and starts the proxy's social authentication.
	/// </summary>
	private void LoginINI3Facebook()
	{
		Ini3Proxy ini3Proxy = SOLMEVIAAndroidPluginManager.Instance().GetIni3Proxy();
		if( null != ini3Proxy)
		{
			Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_29));
			isBusy = true;
			SOLMEVIAAndroidPluginManager.Instance().GetFacebookProxy().OpenSession();
			ini3Proxy.Ini3AuthFacebook();
		}
	}

	/// <summary>
	/// An empty name or password is ignored without any message. In the Windows and OSX editors and
	/// the Windows player, placeholder auth info skips the plugin and goes straight to
	/// OnSuccessIni3Auth.
	/// </summary>
	public void LoginIni3( string name, string password )
	{
		if (name.Length == 0 || password.Length == 0)
		{
			return ;
		}
		GlobalData.SaveLoginId(name);
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
		|| Application.platform == RuntimePlatform.OSXEditor)
		{
			Ini3AuthInfo ini3AuthInfo = new Ini3AuthInfo();
			ini3AuthInfo.userid = "name_by_unity_editor";
			ini3AuthInfo.userName = "password_by_unity_editor";
			OnSuccessIni3Auth(ini3AuthInfo);
			return ;
		}
		
		Ini3Proxy ini3Proxy = SOLMEVIAAndroidPluginManager.Instance().GetIni3Proxy();
		if( null != ini3Proxy)
		{
			isBusy = true;
			ini3Proxy.Ini3Auth(name, password);
			Show_nlsText("사용자 확인중 입니다.");
		}
	}	

	/// <summary>
	/// Records INI3 as the login type, hides the register areas and sends the auth info to the
	/// server; the reply comes to Recv_sendLogin.
	/// </summary>
	public void OnSuccessIni3Auth(Ini3AuthInfo ini3AuthInfo)
	{
		GlobalData.Log("OnSuccessIni3Auth userid : " + ini3AuthInfo.userid);
		GlobalData.Log("OnSuccessIni3Auth userName : " + ini3AuthInfo.userName);
		GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.INI3;
		
		RegSend.SetActiveRecursively(false);
		m_RegCommunity.SetActiveRecursively(false);
		
		GlobalData.dataProtocol.ShowForm(ini3AuthInfo, new NetCommander.RecvFuncXML(Recv_sendLogin), new NetCommander.ErrorFunc(Error_sendLogin) );
		
		Show_nlsText("서버 접속중 입니다.");
	}
	
	/// <summary>
	/// Clears isBusy, hides the loader, restores the register areas, shows the failure text and
	/// closes any open social session.
	/// </summary>
	public void OnFailedIni3Auth(string empity)
	{
		GlobalData.Log("OnFailedIni3Auth");
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		RegSend.SetActiveRecursively(true);
		m_RegCommunity.SetActiveRecursively(true);

		scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_30), 0.0f);
		SOLMEVIAAndroidPluginManager.Instance().CloseFacebookSession();
	}
	#endregion

	#region ICAN_plugin_event
	/// <summary>
	/// Sets both uriMap and propStoreEnabled to the same .sav path, makes sure a directory exists
	/// there, and opens the login dialog bound to the two-argument LoginICAN overload.
	/// </summary>
	private void LoginICAN()
	{
		GlobalData.Log("LoginICAN");
		GlobalData.uriMap = GlobalData.rootDataPath + "/ICAN.sav";
		GlobalData.propStoreEnabled = GlobalData.rootDataPath + "/ICAN.sav";
		DirectoryInfo dir = new DirectoryInfo(GlobalData.uriMap);
		if(dir.Exists == false)
			dir.Create();

		scriptMessage.OpenICANLogin ( string.Empty, new ShortTimeMessage.ICANLoginDelegate( LoginICAN ) );
	}
	
	/// <summary>
	/// Starts the proxy's social authentication; the result arrives through the iCan auth events
	/// wired in OnEnable.
	/// </summary>
	private void LoginICANFacebook()
	{
		iCanProxy proxy = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
		if( null != proxy)
		{
			proxy.AuthFacebook();
		}
	}
	
	/// <summary>
	/// Opens the registration dialog, whose answer comes to RegistrationICAN.
	/// </summary>
	private void RegICAN()
	{
		GlobalData.Log("RegICAN");
		scriptMessage.OpenICANRegistration ( string.Empty, new ShortTimeMessage.ICANRegistrationDelegate (RegistrationICAN) );
	}
	
	/// <summary>
	/// An empty name or password is ignored. The ID and password are saved before authentication,
	/// and desktop platforms build the auth info locally and call OnSuccessICanAuth directly
	/// instead of the plugin.
	/// </summary>
	public void LoginICAN( string name, string password )
	{
		if (name.Length == 0 || password.Length == 0)
		{
			return ;
		}
		GlobalData.SaveLoginId(name);
		GlobalData.SavePassword(password);
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
		|| Application.platform == RuntimePlatform.OSXEditor)
		{
			iCanAuthInfo icanAuthInfo = new iCanAuthInfo();
			icanAuthInfo.SetUserAccount(name);
			icanAuthInfo.SetUserPassword(password);
			OnSuccessICanAuth(icanAuthInfo);
			return ;
		}
		
		iCanProxy proxy = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
		if( null != proxy)
		{
			isBusy = true;
			proxy.iCanAuthInfo(name, password);
			Show_nlsText("iCAN 사용자 확인중 입니다.");
		}
	}			
	
	/// <summary>
	/// Records ICAN as the login type, triggers the proxy's marketing report, hides the register
	/// areas and sends the auth info to the server; the reply is handled in Recv_sendLogin.
	/// </summary>
	public void OnSuccessICanAuth(iCanAuthInfo icanAuthInfo)
	{
		GlobalData.Log("OnSuccessICanAuth : " + icanAuthInfo.GetUserAccount());
		GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.ICAN;
		iCanProxy proxy = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
		proxy.CallAdMobMarketingReporter();
		RegSend.SetActiveRecursively(false);
		m_RegCommunity.SetActiveRecursively(false);
		
		GlobalData.dataProtocol.ShowForm(icanAuthInfo, new NetCommander.RecvFuncXML(Recv_sendLogin), new NetCommander.ErrorFunc(Error_sendLogin) );
		
		Show_nlsText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_41));
	}
	
	/// <summary>
	/// Also reached from Recv_sendLogin for server codes -10 and -20. It clears isBusy, restores
	/// the register areas, shows the failure text and closes the social session.
	/// </summary>
	public void OnFailedICanAuth(string empity)
	{
		GlobalData.Log("OnFailedICanAuth");
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		RegSend.SetActiveRecursively(true);
		m_RegCommunity.SetActiveRecursively(true);

		scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_30), 0.0f);
		SOLMEVIAAndroidPluginManager.Instance().CloseFacebookSession();
	}
	
	/// <summary>
	/// Empty input is ignored; otherwise the proxy registers the account and reports through the
	/// iCan registration events.
	/// </summary>
	public void RegistrationICAN(string id, string password)
	{
		if (id.Length == 0 || password.Length == 0)
		{
			return ;
		}
		
		iCanProxy proxy = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
		if( null != proxy)
		{
			isBusy = true;
			proxy.iCanRegistration(id, password);
			Show_nlsText("사용자 등록중 입니다.");
		}
	}
	
	/// <summary>
	/// Clears isBusy and the loader, then reports success; the player still has to log in
	/// afterwards.
	/// </summary>
	public void OnSuccessICanReg(string empty)
	{
		isBusy = false;
		netLoadScript.Net_LoadingOFF();
		scriptMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_32), 0.0f);
	}
	
	/// <summary>
	/// The error code arrives as text and is parsed first, so a non-numeric code makes int.Parse
	/// throw FormatException. Codes 1, 2 and 3 have their own messages; any other value gets the
	/// default one.
	/// </summary>
	public void OnFailedICanReg(string errorCode)
	{
		int err = int.Parse(errorCode);
		isBusy = false;
		netLoadScript.Net_LoadingOFF();

		switch(err)
		{
		case 1:
			scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_33), 0.0f);
			break;
		case 2:
			scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_34), 0.0f);
			break;
		case 3:
			scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_35), 0.0f);
			break;
		default:
			scriptMessage.SetMessage("\n" + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.E_Netsys_Error_36), 0.0f);
			break;			
		}
	}
	#endregion

	/// <summary>
	/// Update acts on LoginMsgShow, LoginMsgHide, SelectPhaseStart, NoticeShow and NetworkError.
	/// The other values are set by handlers, but Update does nothing for them.
	/// </summary>
	public enum eScene_Phase
	{
		LoginMsgShow = 0,
		NetworkError = 1,
		NetworkErrorNP = 2,
		NoticeShow = 3,
		SelectPhaseStart = 4,
		EnterAniStart = 5,
		LoginMsgHide = 6,
		NetworkErrorLogin = 7,
		PassWordErrorNP = 8,
	}
}
