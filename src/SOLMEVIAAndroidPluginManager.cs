/*
 * Lets the game talk to the Android activity in both directions: outbound methods call Java
 * methods on the activity object, and inbound handlers take string replies and raise them again as
 * static events. The first Awake names the GameObject after the class. It then hands that name,
 * the send ID and the API key to the activity, so the activity knows which object to address its
 * replies to. Because the events and the status flags are static, subscribers never need a
 * reference to the component. Most requests return nothing, and their outcome, if any, arrives
 * later as a separate message; only the registration ID read and the storage size check return a
 * value directly. Two handlers also store a yes/no flag that a getter reads later.
 */
using UnityEngine;

/// <summary>
/// Single bridge between the game and the Android activity. Calls go out through _plugin; results
/// come back as Unity messages sent to this object by name, each re-raised as a static event.
/// _plugin is set only on Android. Off Android, the calls a player reaches there (closing the
/// session, the market links, a notice link) do nothing; the other outbound calls throw.
/// </summary>
public class SOLMEVIAAndroidPluginManager : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake and never replaced, so Instance() returns null until that Awake
	/// has run and the first copy from then on.
	/// </summary>
	private static SOLMEVIAAndroidPluginManager _instance;

	/// <summary>
	/// Starts true and changes only through SetActivateGCM; it holds what was last sent to the
	/// activity, not a value read back from it.
	/// </summary>
	private static bool isGCMActivated = true;
	/// <summary>
	/// Static, so every copy of the component shares the one activity reference fetched by the
	/// first Awake.
	/// </summary>
	private static AndroidJavaObject _plugin;
	
	/// <summary>
	/// Awake reads this and apiKey once and passes them to the activity, so they must be filled in
	/// on the component beforehand; changing either field later sends nothing.
	/// </summary>
	public string sendID = string.Empty;
	public string apiKey = string.Empty;
	
	/// <summary>
	/// Cache for getRegisterID; it is written only on Android, so it stays null everywhere else.
	/// </summary>
	private static string registerid;
	
	private string unregistered;
	private string error;
	private string message;
	
	/// <summary>
	/// Both flags default to false and are set only by their inbound handlers, so they read false
	/// until the activity first answers.
	/// </summary>
	private static bool isValidSession;
	private static bool isFindIllegalityPackage;
	
	/// <summary>
	/// Created in the first Awake on every platform; a copy that skips setup leaves all four null,
	/// so its proxy getters return null.
	/// </summary>
	private FacebookProxy facebookProxy;
	private AfreecaProxy afreecaProxy;
	private iCanProxy icanProxy;
	private Ini3Proxy ini3Proxy;
	
	/// <summary>
	/// If an event has no subscriber, the matching message is dropped; nothing is queued or
	/// replayed, so subscribe before making the request.
	/// </summary>
	public static event System.Action<string> gcmMessageEvent;
	public static event System.Action<string> gcmRegisterEvent;
	public static event System.Action<string> gcmUnregisterEvent;
	public static event System.Action<string> gcmRecoverableErrorEvent;
	public static event System.Action<string> gcmErrorEvent;
	public static event System.Action<string> gcmDeletedMessageEvent;
	
	/// <summary>
	/// Raised only after isFindIllegalityPackage has been stored, so listeners already see the new
	/// value through IsFindIllegalityPackage().
	/// </summary>
	public static event System.Action<string> findIllgalityPackgaeEvent;
	public static event System.Action<string> nxSetValidSessionEvent;
	public static event System.Action<string> nxLoginSuccessEvent;
	public static event System.Action<string> nxLoginFailedEvent;
	public static event System.Action<string> nxLogoutEvent;
	public static event System.Action<string> nxUnregisterEvent;
	public static event System.Action<string> nxGetLocalUserSuccessEvent;
	public static event System.Action<string> nxGetLocalUserFailedEvent;
	public static event System.Action<string> nxSendMessageEvent;
	public static event System.Action<string> nxGetFriendListSuccessEvent;
	public static event System.Action<string> nxGetFriendListFailedEvent;
	public static event System.Action<string> nxSetPlayPointSuccessEvent;
	public static event System.Action<string> nxSetPlayPointFailedEvent;
	public static event System.Action<string> nxSendMessageSuccessEvent;
	public static event System.Action<string> nxSendMessageFailedEvent;
	
	public static event System.Action<string> nxGoInviteSMSSuccessEvnet;
	public static event System.Action<string> nxGoInviteSMSFailedEvent;
	public static event System.Action<string> nxGoInviteEmailSuccessEvent;
	public static event System.Action<string> nxGoInviteEmailFailedEvent;
	public static event System.Action<string> nxGoInviteNXPSuccessEvent;
	public static event System.Action<string> nxGoInviteNXPFailedEvent;
	
	public static event System.Action<string> nxGameServiceQuitEvent;
	
	public static event System.Action<string> photoGallerySelectEvent;
	public static event System.Action<string> photoGallerySelectInfoEvent;
	public static event System.Action<string> photoGallerySelectInfoFailEvent;
	public static event System.Action<string> photoGallerySelectResizeInfoEvent;
	public static event System.Action<string> photoGallerySelectReiszeInfoFailEvent;
	public static event System.Action<string> photoGallerySelectCancleEvent;
	
	public static event System.Action<string> cameraCancleEvent;
	public static event System.Action<string> cameraTakePictureEvent;
	
	public static event System.Action<string> billingSetupSuccesEvent;
	public static event System.Action<string> billingSetupFailEvent;
	public static event System.Action<string> billingPurchageSuccessEvent;
	public static event System.Action<string> billingPurchageFailEvent;
	public static event System.Action<string> billingConsumeSuccessEvent;
	public static event System.Action<string> billingConsumeFailEvent;
	
	// API2 Added
	public static event System.Action<string> billingSetupAPI2SuccesEvent;
	public static event System.Action<string> billingSetupAPI2FailedEvent;
	public static event System.Action<string> billingPurchageAPI2SuccessEvent;
	public static event System.Action<string> billingPurchageAPI2FailEvent;
	
	public static event System.Action<string> tstoreInitErrorEvent;
	public static event System.Action<string> tstorePurchaseCancleEvent;
	public static event System.Action<string> tstoreItemQueryErrorEvent;
	public static event System.Action<string> tstoreItemPurchageErrorEvent;
	public static event System.Action<string> tstoreItemPurchaseCompleteEvent;
	public static event System.Action<string> tstoreItemAuthErrorEvent;
	public static event System.Action<string> tstoreItemAuthInfoEvent;
	public static event System.Action<string> tstoreErrorEvent;
	public static event System.Action<string> tstorePlaymentRequestSuccessEvent;
	public static event System.Action<string> tstorePlaymentRequestErrorEvent;
	
	public static event System.Action<string> andoridKeyboardCancleEvent;

	public static event System.Action<string> androidWriteExternalMemoryPlay;
	public static event System.Action<string> androidWriteExternalMemoryMP3;
	
	public static event System.Action<string> andoridWebViewVisibleEvent;
	
	public static event System.Action<string> inviteInstallUserEvent;
	public static event System.Action<string> androidModelEvent;
	public static event System.Action<string> androidTotalMemEvent;
	
	public static event System.Action<string> FacebookSessionLoginSuccessEvent;
	public static event System.Action<string> FacebookSessionLoginFailedEvent;
	public static event System.Action<string> FacebookUserLoginSuccessEvent;
	public static event System.Action<string> FacebookUserLoginFailedEvent;
	
	public static event System.Action<string> afreecaSuccessAuthorizEvent;
	public static event System.Action<string> afreecaFailedAuthorizeEvent;
	public static event System.Action<string> afreecaSuccessUnAuthorizEvent;
	/// <summary>
	/// This event and iCanSuccessAuthEvent are the only ones whose payload is an object rather than
	/// a string.
	/// </summary>
	public static event System.Action<AfreecaUserInfo> afreecaSuccessGetUserInfoEvent;
	public static event System.Action<string> afreecaFailedGetUserInfoEvent;
	public static event System.Action<string> afreecaSuccessSendGroupMessageEvent;
	public static event System.Action<string> afreecaFailedSendGroupMessageEvent;
	public static event System.Action<string> afreecaSuccessSendPlaymentInfoEvent;
	public static event System.Action<string> afreecaFailedSendPlaymentInfoEvent;
	
	public static event System.Action<iCanAuthInfo> iCanSuccessAuthEvent;
	public static event System.Action<string> iCanFailedAuthEvent;
	public static event System.Action<string> iCanSuccessRegEvent;
	public static event System.Action<string> iCanFailedRegEvent;
	
	/// <summary>
	/// Returns null if called before the first Awake, for example from another object's Awake that
	/// happens to run earlier.
	/// </summary>
	public static SOLMEVIAAndroidPluginManager Instance()
	{
		return _instance;
	}
	
	public bool IsGCMActivated()
	{
		return isGCMActivated;
	}
	
	public bool IsValidSession()
	{
		return isValidSession;
	}
	
	public bool IsFindIllegalityPackage()
	{
		return isFindIllegalityPackage;
	}
	
	/// <summary>
	/// On Android this reads the activity's static registrationID field on every call and refreshes
	/// the cache; elsewhere it returns the cache, which is always null there.
	/// </summary>
	public static string getRegisterID()
	{
		if(Application.platform == RuntimePlatform.Android)
			registerid = _plugin.GetStatic<string>("registrationID");
		return registerid;
	}
	
	/// <summary>
	/// Exposes the shared activity object; it is null off Android, so a caller must check it before
	/// calling through it.
	/// </summary>
	public AndroidJavaObject GetPlugin()
	{
		return _plugin;
	}
	
	public FacebookProxy GetFacebookProxy()
	{
		return facebookProxy;
	}
	
	public AfreecaProxy GetAfreecaProxy()
	{
		return afreecaProxy;
	}
	
	public iCanProxy GetICanProxy()
	{
		return icanProxy;
	}
	
	public Ini3Proxy GetIni3Proxy()
	{
		return ini3Proxy;
	}
	
	void Awake()
	{
		// Only the first copy does the setup; any later copy skips it and only reaches
		// DontDestroyOnLoad.
		if(_instance==null)
		{
			_instance = this;
			// The GameObject is renamed before setObjectName sends the name, so the activity
			// addresses its replies to this object; renaming it later would cut off every inbound
			// message.
			gameObject.name = GetType().ToString();
			
			// The sign-in proxies exist on every platform, and the SDKs answer this object
			// (PluginCallback) by the handler names below, as the activity does on a device.
			facebookProxy = new FacebookProxy();
			afreecaProxy = new AfreecaProxy();
			icanProxy = new iCanProxy();
			ini3Proxy = new Ini3Proxy();
			PluginCallback.receiver = this;
			
			// The proxies and receiver are set before this return, so they exist off Android even
			// though the Java setup below never runs there.
			if(Application.platform != RuntimePlatform.Android)
				return;
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			// UnityPlayer.currentActivity is the activity hosting Unity; every Java method below
			// is looked up on it by name at call time, so a missing method fails only when that
			// call is made.
			_plugin = jc.GetStatic<AndroidJavaObject>("currentActivity");
			_plugin.Call("setSendID", sendID);
			_plugin.Call("setApiKey", apiKey);
			_plugin.Call("setObjectName", gameObject.name);
		}
		// Runs for every copy, including one that skipped setup.
		DontDestroyOnLoad (this);
	}
	
	void Start()
	{
	}
	
	
	void OnGUI()
	{
	}
	
	/// <summary>
	/// From here on the handlers are reached from the activity by method name, so each must keep
	/// its exact spelling and case; renaming one silently stops its event.
	/// </summary>
	void OnGCMMessage(string msg)
	{
		if(gcmMessageEvent != null)
		{
			// A multicast event runs its subscribers in order; if one throws, the rest are skipped
			// and the exception leaves this handler.
			gcmMessageEvent(msg);
		}
	}
	
	void OnGCMRegister(string msg)
	{
		if(gcmRegisterEvent != null)
		{
			gcmRegisterEvent(msg);
		}
	}
	
	void OnGCMUnregister(string msg)
	{
		if(gcmUnregisterEvent != null)
		{
			gcmUnregisterEvent(msg);
		}
	}

	void OnGCMRecoverableError(string msg)
	{
		if(gcmRecoverableErrorEvent != null)
		{
			gcmRecoverableErrorEvent(msg);
		}
	}

	void OnGCMError(string msg)
	{
		if(gcmErrorEvent != null)
		{
			gcmErrorEvent(msg);
		}
	}

	void OnGCMDeletedMessage(string msg)
	{
		if(gcmDeletedMessageEvent != null)
		{
			gcmDeletedMessageEvent(msg);
		}
	}
	
	public void GCMRegister()
	{
		_plugin.Call("GCMRegister");
	}
	
	public void GCMUnregister()
	{
		_plugin.Call("GCMUnregister");
	}
	
	/// <summary>
	/// The flag is updated before the Java call, so it changes even when the call that follows
	/// fails off Android.
	/// </summary>
	public void SetActivateGCM(bool bActive)
	{
		isGCMActivated = bActive;
		// CallStatic targets a static method on the activity's Java class, not the instance Call
		// used by most methods here; the Java side must declare it static.
		_plugin.CallStatic("SetActivateGCM", bActive);
	}
	
	public void CheckIllegalityPackage()
	{
		_plugin.CallStatic("CheckIllegalityPackage");
	}
	
	public void findIllgalityPackgae(string msg)
	{
		// Only the exact string "1" counts as found; "0" or "true" gives false, and a null message
		// throws before the event is raised.
		isFindIllegalityPackage = msg.Equals("1");
		
		if(findIllgalityPackgaeEvent != null)
		{
			findIllgalityPackgaeEvent(msg);
		}
	}
	
	public void GetValidSession()
	{
		Debug.Log("GetValidSession Called!");
		// Returns nothing; IsValidSession() keeps its old value until nxSetValidSession receives a
		// message.
		_plugin.Call("IsValidSession");
	}
	
	public void nxSetValidSession(string msg)
	{
		// Same rule as findIllgalityPackgae: only "1" marks the session valid, and the flag is
		// stored before listeners run, so they can read IsValidSession().
		isValidSession = msg.Equals("1");
		Debug.Log("check valid session : "+isValidSession);
		if(nxSetValidSessionEvent != null)
		{
			nxSetValidSessionEvent(msg);
		}
		
	}
	
	public void nxLoginSuccess(string msg)
	{
		if(nxLoginSuccessEvent != null)
		{
			nxLoginSuccessEvent(msg);
		}
	}
	
	public void nxLoginFailed(string msg)
	{
		if(nxLoginFailedEvent != null)
		{
			nxLoginFailedEvent(msg);
		}
	}
	
	public void nxLogout(string msg)
	{
		if(nxLogoutEvent != null)
		{
			nxLogoutEvent(msg);
		}
	}
	
	public void nxUnregister(string msg)
	{
		if(nxUnregisterEvent != null)
		{
			nxUnregisterEvent(msg);
		}
	}
	
	private void nxGetLocalUserSuccess(string msg)
	{
		if(nxGetLocalUserSuccessEvent != null)
		{
			nxGetLocalUserSuccessEvent(msg);
		}
	}
	
	private void nxGetLocalUserFailed(string msg)
	{
		if(nxGetLocalUserFailedEvent != null)
		{
			nxGetLocalUserFailedEvent(msg);
		}
	}
	
	/// <summary>
	/// Inbound handler, spelled with a lowercase n; NxSendMessage further down is the outbound call
	/// that takes a user ID and text.
	/// </summary>
	public void nxSendMessage(string msg)
	{
		if(nxSendMessageEvent != null)
		{
			nxSendMessageEvent(msg);
		}
	}

	private void nxGetFriendListSuccess(string msg)
	{
		if(nxGetFriendListSuccessEvent != null)
		{
			nxGetFriendListSuccessEvent(msg);
		}
	}

	private void nxGetFriendListFailed(string msg)
	{
		if(nxGetFriendListFailedEvent != null)
		{
			nxGetFriendListFailedEvent(msg);
		}
	}
	
	private void nxGameServiceQuit(string msg)
	{
		if(nxGameServiceQuitEvent != null)
		{
			nxGameServiceQuitEvent(msg);
		}
	}
	
	private void nxSetPlayPointSuccess(string msg)
	{
		if(nxSetPlayPointSuccessEvent != null)
		{
			nxSetPlayPointSuccessEvent(msg);
		}
	}
	
	private void nxSetPlayPointFailed(string msg)
	{
		if(nxSetPlayPointFailedEvent != null)
		{
			nxSetPlayPointFailedEvent(msg);
		}
	}
	
	private void nxSendMessageSuccess(string msg)
	{
		if(nxSendMessageSuccessEvent != null)
		{
			nxSendMessageSuccessEvent(msg);
		}
	}
	
	private void nxSendMessageFailed(string msg)
	{
		if(nxSendMessageFailedEvent != null)
		{
			nxSendMessageFailedEvent(msg);
		}
	}
	
	private void nxGoInviteSMSSuccess(string msg)
	{
		if(nxGoInviteSMSSuccessEvnet != null)
		{
			nxGoInviteSMSSuccessEvnet(msg);
		}
	}
	
	private void nxGoInviteSMSFailed(string msg)
	{
		if(nxGoInviteSMSFailedEvent != null)
		{
			nxGoInviteSMSFailedEvent(msg);
		}
	}
	
	private void nxGoInviteEmailSuccess(string msg)
	{
		if(nxGoInviteEmailSuccessEvent != null)
		{
			nxGoInviteEmailSuccessEvent(msg);
		}
	}
	
	private void nxGoInviteEmailFailed(string msg)
	{
		if(nxGoInviteEmailFailedEvent != null)
		{
			nxGoInviteEmailFailedEvent(msg);
		}
	}
	
	private void nxGoInviteNXPSuccess(string msg)
	{
		if(nxGoInviteNXPSuccessEvent != null)
		{
			nxGoInviteNXPSuccessEvent(msg);
		}
	}
	
	private void nxGoInviteNXPFailed(string msg)
	{
		if(nxGoInviteNXPFailedEvent != null)
		{
			nxGoInviteNXPFailedEvent(msg);
		}
	}
	
	/// <summary>
	/// Outbound calls from here on return as soon as the Java method returns; any outcome reaches
	/// the game only through the events above.
	/// </summary>
	public void NXPlayLogin()
	{
		_plugin.Call("NXPlayLogin");
	}
	
	public void NXLocalUser()
	{
		_plugin.Call("NXLocalUser");
	}

	public void NxFriendList()
	{
		_plugin.Call("NXGetFriendList");
	}
	
	public void NxSetPlayPoint(string userId)
	{
		// The user ID is forwarded unchanged; this class neither checks nor stores it.
		_plugin.Call("NxSetPlayPoint", userId);
	}
	
	public void NxSendMessage(string userId ,string msg)
	{
		_plugin.Call("NxSendMessage", userId, msg);
	}
	
	public void NxGoInviteSMS()
	{
		_plugin.Call("NxGoInviteSMS");
	}
	
	public void NxGoInviteEmail()
	{
		_plugin.Call("NxGoInviteEmail");
	}
	
	public void NxGoInviteNXP()
	{
		_plugin.Call("NxGoInviteNXP");
	}
	
	public void NxPlayLogout()
	{
		_plugin.Call("NXPlayLogout");
	}
	
	public void NXUnregister()
	{
		_plugin.Call("NXUnregister");
	}
	
	public void StartSetupBilling(string base64EncodedPublicKey)
	{
		// Passes the key string unchanged to the activity; nothing here keeps a copy of it.
		_plugin.Call("StartSetupBilling", base64EncodedPublicKey);
	}
	
	public void billingSetupSucces(string msg)
	{
		if(billingSetupSuccesEvent != null)
		{
			billingSetupSuccesEvent(msg);
		}
	}
	
	public void billingSetupFail(string msg)
	{
		if(billingSetupFailEvent != null)
		{
			billingSetupFailEvent(msg);
		}
	}
	
	public void PuchageProduct(string sku)
	{
		_plugin.Call("PuchageProduct", sku);
	}
	
	/// <summary>
	/// Capitalised unlike its neighbours; the activity must send exactly this name for
	/// billingPurchageSuccessEvent to fire.
	/// </summary>
	public void BillingPurchaseSuccess(string msg)
	{
		if(billingPurchageSuccessEvent != null)
		{
			billingPurchageSuccessEvent(msg);
		}
	}
	
	public void billingPurchageFail(string msg)
	{
		if(billingPurchageFailEvent != null)
		{
			billingPurchageFailEvent(msg);
		}
	}
	
	public void ConsumeProduct(string sku)
	{
		_plugin.Call("ConsumeProduct", sku);
	}
	
	public void billingConsumeSuccess(string msg)
	{
		if(billingConsumeSuccessEvent != null)
		{
			billingConsumeSuccessEvent(msg);
		}
	}
	
	public void billingConsumeFail(string msg)
	{
		if(billingConsumeFailEvent != null)
		{
			billingConsumeFailEvent(msg);
		}
	}
	
	public void StartSetupBillingAPI2()
	{
		// The API2 calls take no key and have their own setup and purchase events, kept apart from
		// the keyed billing events above.
		_plugin.Call("StartSetupBillingAPI2");
	}
	
	public void billingSetupAPI2Succes(string msg)
	{
		Debug.Log("billingSetupAPI2Succes");
		if(billingSetupAPI2SuccesEvent != null)
		{
			billingSetupAPI2SuccesEvent(msg);
		}
	}
	
	public void billingSetupAPI2Failed(string msg)
	{
		Debug.Log("billingSetupAPI2Failed");
		if(billingSetupAPI2FailedEvent != null)
		{
			billingSetupAPI2FailedEvent(msg);
		}
	}
	
	public void PuchageProductAPI2(string sku)
	{
		_plugin.Call("PuchageProductAPI2", sku);
	}

	public void billingPurchageAPI2Success(string msg)
	{
		if(billingPurchageAPI2SuccessEvent != null)
		{
			billingPurchageAPI2SuccessEvent(msg);
		}	
	}
	
	public void billingPurchageAPI2Fail(string msg)
	{
		if(billingPurchageAPI2FailEvent != null)
		{
			billingPurchageAPI2FailEvent(msg);
		}
	}

	public void UnbindAPI2Service(){
		// The Java method is named UnBindService, not after this C# method, so search for that
		// string when tracing it.
		_plugin.Call ("UnBindService");
	}

	public void tstoreInitError(string msg)
	{
		if(tstoreInitErrorEvent != null)
		{
			tstoreInitErrorEvent(msg);
		}
	}
	
	public void tstorePurchaseCancle(string msg)
	{
		if(tstorePurchaseCancleEvent != null)
		{
			tstorePurchaseCancleEvent(msg);
		}
	}
	
	public void tstoreItemQueryError(string msg)
	{
		if(tstoreItemQueryErrorEvent != null)
		{
			tstoreItemQueryErrorEvent(msg);
		}
	}
	
	public void tstoreItemPurchageError(string msg)
	{
		if(tstoreItemPurchageErrorEvent != null)
		{
			tstoreItemPurchageErrorEvent(msg);
		}
	}
	
	public void tstoreItemPurchaseComplete(string msg)
	{
		if(tstoreItemPurchaseCompleteEvent != null)
		{
			tstoreItemPurchaseCompleteEvent(msg);
		}
	}
	
	public void tstoreItemAuthError(string msg)
	{
		if(tstoreItemAuthErrorEvent != null)
		{
			tstoreItemAuthErrorEvent(msg);
		}
	}
	
	public void tstoreItemAuthInfo(string msg)
	{
		if(tstoreItemAuthInfoEvent != null)
		{
			tstoreItemAuthInfoEvent(msg);
		}
	}
	
	public void tstoreError(string msg)
	{
		if(tstoreErrorEvent != null)
		{
			tstoreErrorEvent(msg);
		}
	}
	
	public void tstorePlaymentRequestSucces(string msg)
	{
		if(tstorePlaymentRequestSuccessEvent != null)
		{
			tstorePlaymentRequestSuccessEvent(msg);
		}
	}
	
	public void tstorePlaymentRequestError(string msg)
	{
		if(tstorePlaymentRequestErrorEvent != null)
		{
			tstorePlaymentRequestErrorEvent(msg);
		}
	}
	
	public void CloseFacebookSession()
	{
		if (_plugin == null) return;
		_plugin.Call("RequestCloseSession");		
	}
	
	public void RequestPhotoGallery()
	{
		// The Java name is RquestPhotoGallery and must match the activity's method exactly, so
		// keep the string as it is.
		_plugin.Call("RquestPhotoGallery");
	}
	
	public void photoGallerySelect(string msg)
	{
		Debug.Log("photoGallerySelect call : "+msg+"\n");
		if(photoGallerySelectEvent != null)
		{
			photoGallerySelectEvent(msg);
		}
	}
	
	public void RequestPhotoGalleryInfo()
	{
		_plugin.Call("RequestPhotoGallerySelectInfo");
	}
	
	public void photoGallerySelectInfo(string msg)
	{
		Debug.Log("photoGallerySelecInfo call : "+msg+"\n");
		if(photoGallerySelectInfoEvent != null)
		{
			photoGallerySelectInfoEvent(msg);
		}
	}
	
	public void photoGallerySelectInfoFail(string msg)
	{
		if(photoGallerySelectInfoFailEvent != null)
		{
			photoGallerySelectInfoFailEvent(msg);
		}
	}
	
	public void RequestPhotoGallerySelectResizeIfno()
	{
		// Calls RequestPhotoGallerySelectResize on the Java side; the C# name differs from it.
		_plugin.Call("RequestPhotoGallerySelectResize");
	}
	
	public void photoGallerySelectResizeFile(string msg)
	{
		Debug.Log("photoGallerySelectResizeFile call : "+msg+"\n");
		if(photoGallerySelectResizeInfoEvent != null)
		{
			photoGallerySelectResizeInfoEvent(msg);
		}
	}
	
	public void photoGallerySelectResizeFileFail(string msg)
	{
		Debug.Log("photoGallerySelectResizeFileFail call : "+msg+"\n");
		if(photoGallerySelectReiszeInfoFailEvent != null)
		{
			photoGallerySelectReiszeInfoFailEvent(msg);
		}
	}
	
	public void photoGallerySelectCancle(string msg)
	{
		Debug.Log("photoGallerySelectCancle call : "+msg+"\n");
		if(photoGallerySelectCancleEvent != null)
		{
			photoGallerySelectCancleEvent(msg);
		}
	}
	
	public void RequestCamera()
	{
		_plugin.Call("RequestCamera");	
	}
	
	public void cameraCancle(string msg)
	{
		Debug.Log("Camear Cancle Event");
		if(cameraCancleEvent != null)
		{
			cameraCancleEvent(msg);
		}
		
	}
	
	public void cameraTakePicture(string msg)
	{
		Debug.Log("Camear Take Picture Event"+msg);
		if(cameraTakePictureEvent != null)
		{
			cameraTakePictureEvent(msg);
		}
		
	}
	
	public void ConfigureGameOption()
	{
		// A static Java method, like SetActivateGCM and CheckIllegalityPackage.
		_plugin.CallStatic("ConfigureGameOption");
	}
	
	public void keyboardCancle(string msg)
	{
		if(andoridKeyboardCancleEvent != null)
		{
			andoridKeyboardCancleEvent(msg);
		}
	}
	
	/// <summary>
	/// A message-based check: the answer can only come back through androidWriteExternalMemoryPlay,
	/// unlike IsEnoughExteranlStorage below, which returns its result directly.
	/// </summary>
	public void IsEnoughExternalStoragePlay()
	{
		_plugin.Call("IsEnoughExternalStoragePlay");
	}

	public void enoughExternalStoargePlay(string msg)
	{
		Debug.Log("enoughExternalStoargePlay");
		if(androidWriteExternalMemoryPlay!=null)
		{
			androidWriteExternalMemoryPlay(msg);
		}
	}

	public void IsWriteExternalStorageMP3()
	{
		_plugin.Call("IsWriteExternalStorageMP3");
	}
	
	public void writeExternalStoargeMP3(string msg)
	{
		Debug.Log("writeExternalStoargeMP3");
		if(androidWriteExternalMemoryMP3!=null)
		{
			androidWriteExternalMemoryMP3(msg);
		}
	}
	
	/// <summary>
	/// Blocks until the Java method returns and turns its result into a bool. Because bytelength is
	/// an int, the largest size it can ask about is 2,147,483,647 bytes, just under 2 GiB.
	/// </summary>
	public bool IsEnoughExteranlStorage(int bytelength)
	{
		return _plugin.Call<bool>("IsEnoughExteranlStorage", bytelength);
	}
	
	public void TStoreMaketLink()
	{
		if (_plugin == null) return;
		_plugin.Call("TStoreMaketLink");
	}
	
	public void GoogleMaketLink()
	{
		if (_plugin == null) return;
		_plugin.Call("GoogleMaketLink");
	}
	
	public void ShowWebView(string url)
	{
		// The URL is forwarded as given; this class does not check it.
		_plugin.Call("ShowWebView", url);
	}
	
	public void IsShowWebView()
	{
		// Returns nothing; the visibility can only come back as a string through
		// andoridWebViewVisibleEvent.
		_plugin.Call("IsShowWebView");
	}
	
	public void GetVisibieWebView(string msg)
	{
		if(andoridWebViewVisibleEvent != null)
		{
			andoridWebViewVisibleEvent(msg);
		}
	}
	
	public void TnkActionComplete()
	{
		_plugin.Call("TnkActionComplete"); 
	}
	
	public void GetInviteInstallUser()
	{
		_plugin.Call("GetInviteInstallUser");
	}
	
	public void GetInviteInstallUserFileName(string msg)
	{
		Debug.Log("GetInviteInstallUserFileName : "+msg);
		if(inviteInstallUserEvent != null)
		{
			inviteInstallUserEvent(msg);
		}
	}
	
	public void GetAndroidModel()
	{
		// Nothing is returned; listeners see the model name only as a string on androidModelEvent,
		// when the activity sends GetAndroidModelName.
		_plugin.Call("GetAndroidModel");
	}
	
	public void GetAndroidModelName(string msg)
	{
		Debug.Log("GetAndroidModelName : "+msg);
		if(androidModelEvent!=null)
		{
			androidModelEvent(msg);
		}
	}
	
	public void GetAndroidTotalMemory()
	{
		_plugin.Call("GetAndroidTotalMemory");
	}
	
	/// <summary>
	/// The size arrives as a string, so listeners have to parse it themselves.
	/// </summary>
	public void GetAndroidTotalMemorySize(string msg)
	{
		if(androidTotalMemEvent != null)
		{
			androidTotalMemEvent(msg);
		}
	}
	
	public void ReStart()
	{
		_plugin.Call("ReStart");
	}
	
	public void ShowNotifyCation(string url)
	{
		if (_plugin == null) return;
		_plugin.Call("ShowNotifyCation",url);
	}
	
	public void ADBrixFirstTimeExperience(string name) {
		// Each of the three ADBrix calls forwards one name string to the Java method of the same
		// name.
		_plugin.Call("ADBrixFirstTimeExperience", name);
	}

	public void ADBrixRetention(string name) {
		 _plugin.Call("ADBrixRetention", name);
	}
	
	public void ADBrixBuy(string name) {
		 _plugin.Call("ADBrixBuy", name);	
	}
	
	/// <summary>
	/// Answers of the sign-in SDKs (Facebook, Afreeca, iCAN), sent to this object by name like
	/// the handlers above. The Afreeca user info and the iCAN account come as objects.
	/// </summary>
	public void FacebookSessionLoginSuccess(string msg)
	{
		if(FacebookSessionLoginSuccessEvent != null)
		{
			FacebookSessionLoginSuccessEvent(msg);
		}
	}
	
	public void FacebookSessionLoginFailed(string msg)
	{
		if(FacebookSessionLoginFailedEvent != null)
		{
			FacebookSessionLoginFailedEvent(msg);
		}
	}
	
	public void FacebookUserLoginSuccess(string msg)
	{
		if(FacebookUserLoginSuccessEvent != null)
		{
			FacebookUserLoginSuccessEvent(msg);
		}
	}
	
	public void FacebookUserLoginFailed(string msg)
	{
		if(FacebookUserLoginFailedEvent != null)
		{
			FacebookUserLoginFailedEvent(msg);
		}
	}
	
	public void afreecaSuccessAuthoriz(string msg)
	{
		if(afreecaSuccessAuthorizEvent != null)
		{
			afreecaSuccessAuthorizEvent(msg);
		}
	}
	
	public void afreecaFailedAuthorize(string msg)
	{
		if(afreecaFailedAuthorizeEvent != null)
		{
			afreecaFailedAuthorizeEvent(msg);
		}
	}
	
	public void afreecaSuccessUnAuthoriz(string msg)
	{
		if(afreecaSuccessUnAuthorizEvent != null)
		{
			afreecaSuccessUnAuthorizEvent(msg);
		}
	}
	
	/// <summary>
	/// Hands the same object reference to listeners; nothing here keeps it.
	/// </summary>
	public void afreecaSuccessGetUserInfo(AfreecaUserInfo msg)
	{
		if(afreecaSuccessGetUserInfoEvent != null)
		{
			afreecaSuccessGetUserInfoEvent(msg);
		}
	}
	
	public void afreecaFailedGetUserInfo(string msg)
	{
		if(afreecaFailedGetUserInfoEvent != null)
		{
			afreecaFailedGetUserInfoEvent(msg);
		}
	}
	
	public void afreecaSuccessSendGroupMessage(string msg)
	{
		if(afreecaSuccessSendGroupMessageEvent != null)
		{
			afreecaSuccessSendGroupMessageEvent(msg);
		}
	}
	
	public void afreecaFailedSendGroupMessage(string msg)
	{
		if(afreecaFailedSendGroupMessageEvent != null)
		{
			afreecaFailedSendGroupMessageEvent(msg);
		}
	}
	
	public void afreecaSuccessSendPlaymentInfo(string msg)
	{
		if(afreecaSuccessSendPlaymentInfoEvent != null)
		{
			afreecaSuccessSendPlaymentInfoEvent(msg);
		}
	}
	
	public void afreecaFailedSendPlaymentInfo(string msg)
	{
		if(afreecaFailedSendPlaymentInfoEvent != null)
		{
			afreecaFailedSendPlaymentInfoEvent(msg);
		}
	}
	
	/// <summary>
	/// Like afreecaSuccessGetUserInfo, this passes an object straight to listeners instead of a
	/// string.
	/// </summary>
	public void iCanSuccessAuth(iCanAuthInfo msg)
	{
		if(iCanSuccessAuthEvent != null)
		{
			iCanSuccessAuthEvent(msg);
		}
	}
	
	public void iCanFailedAuth(string msg)
	{
		if(iCanFailedAuthEvent != null)
		{
			iCanFailedAuthEvent(msg);
		}
	}
	
	public void iCanSuccessReg(string msg)
	{
		if(iCanSuccessRegEvent != null)
		{
			iCanSuccessRegEvent(msg);
		}
	}
	
	public void iCanFailedReg(string msg)
	{
		if(iCanFailedRegEvent != null)
		{
			iCanFailedRegEvent(msg);
		}
	}
}
