using UnityEngine;

public class LogoFade : MonoBehaviour {
	private bool mSettingLogo = true;
	private UITexture mLogo;
	private AsyncOperation mAsync;
	private bool mRootFade = false;

	private void Awake() 
	{

		#if UNITY_IPHONE
			Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
		#elif UNITY_ANDROID
			Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
		#endif

		mLogo = GameObject.Find("Logo").GetComponent<UITexture>();
		LogoFade.SetLogo(GameObject.Find("Logo_Logo1"), mLogo);
		mLogo.color = new Color(1f, 1f, 1f, 0f);
		mRootFade = true;
	}

	public static void SetLogo(GameObject cameraObject, UITexture ut) 
	{
		
		float curWidth = Screen.width;
		float curHeigh = Screen.height;
		float curRatio = (float)curWidth / (float)curHeigh;
		
		Material mm = new Material(Shader.Find("Transparent/Diffuse"));
		cameraObject.AddComponent<FitToScreen>();
		
		Texture2D t2 = Resources.Load("Logo") as Texture2D;
		Vector3 scale = new Vector3(0.51f, 0.51f, 1);
		
		
		ut.transform.localScale = scale;
		
		mm.mainTexture = t2;
		ut.material = mm;
		
	}

	private void Start () {

		#if UNITY_IPHONE
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				mSettingLogo = true;
		#elif UNITY_ANDROID
			if(Application.platform == RuntimePlatform.Android)
			{

				mSettingLogo = false;
				// 디바이스 정보 가져오기.
				SOLMEVIAAndroidPluginManager.Instance().GetAndroidModel();
				// 디바이스 메모리 가져오기.
				SOLMEVIAAndroidPluginManager.Instance().GetAndroidTotalMemory();


			}
		#endif
	}

	
	private void FixedUpdate()
	{
		if(mRootFade)
		{
			mLogo.color += new Color(Time.fixedDeltaTime * 0.7f, Time.fixedDeltaTime * 0.7f, Time.fixedDeltaTime * 0.7f, Time.fixedDeltaTime * 0.7f);
			
			if(mLogo.color.a >= 1f)
			{
				mLogo.color = new Color(1f, 1f, 1f, 1f);
				mRootFade = false;
			}
		}
		
	}

	private void Update()
	{
		if(mLogo.color.a >= 1f)
		{
			if(mSettingLogo)
			{ 
				LoadLevelDataDownLoad();
			}
		}
	}

	private void LoadLevelDataDownLoad()
	{

		Application.LoadLevel(NxLevelDefinition.SceneName_Title);
	
		GlobalData.msg_info = "LoadedTitle";
	}

	private void GetAndroidModel(string msg)
	{
		#if UNITY_ANDROID
		GlobalData.mPhoneType = msg;
		SOLMEVIAAndroidPluginManager.Instance().CheckIllegalityPackage();
		#endif
	}

	private void FindIllegalityPackage(string msg)
	{

		#if UNITY_ANDROID
		mSettingLogo = true;
		
		if(SOLMEVIAAndroidPluginManager.Instance().IsFindIllegalityPackage())
		{
			GlobalData.msg_info = "FindIllegality";
		}
		else
		{
			GlobalData.msg_info = "Didn'tFindIllegality";
		}
		#endif
	}

	private void OnEnable()
	{
		SOLMEVIAAndroidPluginManager.androidModelEvent += GetAndroidModel;
		SOLMEVIAAndroidPluginManager.androidTotalMemEvent += GetTotalMemory;
		SOLMEVIAAndroidPluginManager.findIllgalityPackgaeEvent += FindIllegalityPackage;
	}
	
	private void OnDisable()
	{
		SOLMEVIAAndroidPluginManager.androidModelEvent -= GetAndroidModel;
		SOLMEVIAAndroidPluginManager.androidTotalMemEvent -= GetTotalMemory;
		SOLMEVIAAndroidPluginManager.findIllgalityPackgaeEvent -= FindIllegalityPackage;
	}

	/// <summary>
	/// Android total memory.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void GetTotalMemory(string msg)
	{
		GlobalData.sessionID = int.Parse (msg) / 1024;
		GlobalData.msg_info = "MemSize " + GlobalData.sessionID + " - Mb";
	}
}
