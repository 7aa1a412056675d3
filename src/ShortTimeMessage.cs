/*
 * Runs the shared transient UI layer: timed toast messages, a general two-button popup, a tip box,
 * network-error panels, account and login forms, a free recharge popup and event advertisement
 * boxes, all placed under popupRoot and shown through popupCamera. Every Open method follows the
 * same order: InActivePopupBox hides whatever is open, ActiveCam turns the popup camera on, the
 * target panel is activated, its Animation is played and a sound is triggered. Button clicks
 * arrive as UIButtonMessage calls that carry the clicked button's GameObject, and each handler
 * switches on that object's name. The closeTime field, polled in Update, hides timed toasts and
 * notices, while Close_Popup and InActivePopupBox cancel it. Popups built on first use are cached
 * by name in prefabCache, and ad prefabs come from an asset bundle that LoadAd downloads once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ShortTimeMessage : MonoBehaviour
{
    /// <summary>
    /// These scene references are looked up again by name in Awake, which replaces any values
    /// assigned in the inspector.
    /// </summary>
    public GameObject popupCamera;
    public GameObject messageBox;
    public UISprite messageBackground;
    public UILabel messageLabel;
    public UISprite messageIcon;
    public GameObject blackMask;
    //! 경고 판넬 - 하트없음.
    private GameObject lessHeartPanel;
    /// <summary>
    /// Deadline in Time.time seconds for the timed toast or notice. Update compares it with a
    /// sentinel value read through gsResources.SoSakPrice and acts once the deadline passes.
    /// SetMessage sets it to Time.time plus the display time, so a toast shown at Time.time 10 for
    /// 2 seconds expires on the first frame after 12.
    /// </summary>
    public float closeTime = 0.0f;
    //! 경고 판넬 - 네트워크에러.
    private GameObject networkErrorPanel;
    //! 경고 판넬 - 확인유무.
    private GameObject errorConfirmPanel;
    //! 경고 판넬 - 질문확인.
    private GameObject errorQuestionPanel;
    //! 경고 판넬 - OK 보라색.
    private GameObject errorOkButton;
    //! 경고 판넬 - 에러내용.
    private UILabel errorLabel;
    //! 경고 판넬 - 덧글.
    private UILabel errorCommentLabel;
    /// <summary>
    /// Parent of every popup panel and prefab this class creates. InActivePopupBox deactivates its
    /// active children, CreateAdUI searches it for ad UI it already created, and
    /// ClosePopup_AutoCancel scans it for the open popup's cancel button.
    /// </summary>
    public Transform popupRoot;
    //! 초상화 자리를 만들어준다. 주인을 끊어주면서 이전에 나와有적던 것.
    private GameObject portraitSlot;
    /// <summary>
    /// portraitSlot is moved between popupRoot and whichever toast or popup shows a portrait.
    /// portraitHolder is the object that PortraitMgr.SetPortrait fills with the picture.
    /// </summary>
    private GameObject portraitHolder;
    /// <summary>
    /// Found by name in Awake and null when the scene has no such object. In that case
    /// ActivePortrait returns false and toasts show no portrait.
    /// </summary>
    private PortraitMgr portraitMgr;
    //! 노란색 알림판 ().
    public GameObject noticeBoard;
    //! 튜토리얼 팝업의 두 루트 (ShortTimeTutorial 이 켜고 끈다). 코드에서 찾지 않으니 프리팹에서 지정된다.
    public GameObject tutorialRoot;
    public GameObject dataRoot;
    private UILabel noticeLabel;
    //! 사운드.
    private NxSoundMgr soundMgr;
    /// <summary>
    /// Loaded from Resources in Awake and swapped into the shared audioSource by UISound_Positive
    /// and UISound_Negative. A second call replaces the clip of a sound that is still playing.
    /// </summary>
    private AudioClip positiveClip;
    private AudioClip negativeClip;
    private AudioSource audioSource;
    /// <summary>
    /// Cached references into the tip box hierarchy. Because this is a struct, Init has to be
    /// called on the tipBox field itself. Calling it on a copy would leave the field's references
    /// null.
    /// </summary>
    public struct Struct_ShortTimeTipBox
    {
        public GameObject root;
        public GameObject confirmButton;
        public UISprite iconSprite;
        public UISprite titleSprite;
        public UILabel titleLabel;
        public UILabel infoLabel;
        public UILabel buttonLabel;
        public GameObject boxTip;
        public UISprite tipSprite;
        public void Init()
        {
            // Init needs an active object named TipBox and every child listed below. Find skips
            // inactive objects, and a missing child makes Transform.Find return null, so reading
            // its name throws.
            GameObject tipBoxNewContainer = GameObject.Find("TipBox");
            root = tipBoxNewContainer;
            buttonLabel = null;
            // Each name is looked up with Transform.Find and then routed by the found child's own
            // name, so the order of this array does not matter.
            foreach (string part in new[] { "BoxUp", "BoxTip", "Popup_Info_Text", "Popup_Title_Text", "Popup_Title_Sprite", "Popup_Title" })
            {
                Transform _childObj = root.transform.Find(part);
               
                switch (_childObj.name)
                {
                    case "BoxUp":
                        {
                            GameObject tipBoxTipContainer = _childObj.gameObject;
                            confirmButton = tipBoxTipContainer;
                            // BoxUp serves as the confirm button, whose UIButtonMessage OpenTipBox
                            // rewires. Its first UILabel at any depth becomes the button caption.
                            buttonLabel = _childObj.GetComponentInChildren<UILabel>();
                            break;
                        }
                    case "BoxTip":
                        {
                            GameObject tipBoxTipContainer = _childObj.gameObject;
                            boxTip = tipBoxTipContainer;
                            // The tip window sprite is the child named Sprite under BoxTip.
                            // BtnProc_TipBox changes its enabled flag when the tip area is tapped.
                            UISprite tipBoxTipWindow = _childObj.Find("Sprite").GetComponent<UISprite>();
                            tipSprite = tipBoxTipWindow;
                            break;
                        }
                    case "Popup_Info_Text":
                        UILabel tipBoxHint = _childObj.GetComponent<UILabel>();
                        infoLabel = tipBoxHint;
                        break;
                    case "Popup_Title_Text":
                        UILabel tipBoxTitle = _childObj.GetComponent<UILabel>();
                        titleLabel = tipBoxTitle;
                        break;
                    case "Popup_Title_Sprite":
                        UISprite tipBoxBack = _childObj.GetComponent<UISprite>();
                        iconSprite = tipBoxBack;
                        break;
                    case "Popup_Title":
                        UISprite tipBoxIcon = _childObj.GetComponent<UISprite>();
                        titleSprite = tipBoxIcon;
                        break;
                };
            };
            
        }
    };
    /// <summary>
    /// Filled once by Awake through tipBox.Init. OpenTipBox and BtnProc_TipBox read it.
    /// </summary>
    public Struct_ShortTimeTipBox tipBox;
    /// <summary>
    /// References into the general popup under Popup_Mask, plus helpers that reset and restyle it.
    /// As with the tip box, these methods must be called on the popup field so that their writes
    /// persist.
    /// </summary>
    public struct Struct_ShortTimePopup
    {
        public UILabel infoLabel;
        public UILabel titleLabel;
        public UISprite iconSprite;
        public UISlicedSprite frameSprite;
        public GameObject button1;
        public UILabel button1Label;
        public UISlicedSprite button1Sprite;
        public GameObject button2;
        public UILabel button2Label;
        public UISlicedSprite button2Sprite;
        public GameObject root;
        public void Init()
        {
            // Like the tip box Init, this needs Popup_Mask to be active and each listed child to
            // exist. Otherwise the name read on a null Transform throws.
            GameObject popupContainer = GameObject.Find("Popup_Mask");
            root = popupContainer;
            foreach (string part in new[] { "btn_1", "btn_2", "Popup_BG", "Popup_Frame", "Popup_Info" })
            {
                Transform _childObj = root.transform.Find(part);
                switch (_childObj.name)
                {
                    case "btn_1":
                        {
                            GameObject popupBtnOneContainer = _childObj.gameObject;
                            button1 = popupBtnOneContainer;
                            // Each button's caption and sliced sprite are the first matching
                            // components on or under the button, found by FindObjectUI_BtnChild.
                            ShortTimeMessage.FindObjectUI_BtnChild(_childObj, out button1Label, out button1Sprite);
                            break;
                        }
                    case "btn_2":
                        {
                            GameObject popupBtnTwoContainer = _childObj.gameObject;
                            button2 = popupBtnTwoContainer;
                            ShortTimeMessage.FindObjectUI_BtnChild(_childObj, out button2Label, out button2Sprite);
                            break;
                        }
                    case "Popup_BG":
                        {
                            UISprite popupBackground = _childObj.GetComponent<UISprite>();
                            iconSprite = popupBackground;
                            break;
                        }
                    case "Popup_Frame":
                        {
                            UISlicedSprite popupBox = _childObj.GetComponent<UISlicedSprite>();
                            frameSprite = popupBox;
                            break;
                        }
                    case "Popup_Info":
                        {
                            foreach (string label in new[] { "Popup_Info_Text", "Popup_Info_Title" })
                            {
                                // A missing Popup_Info_Text or Popup_Info_Title child throws at
                                // GetComponent. The null check only covers a child that exists but
                                // has no UILabel.
                                UILabel popupInfoText = _childObj.Find(label).GetComponent<UILabel>();
                                if (popupInfoText != null)
                                {
                                    switch (popupInfoText.name)
                                    {
                                        case "Popup_Info_Text":
                                            infoLabel = popupInfoText;
                                            break;
                                        case "Popup_Info_Title":
                                            titleLabel = popupInfoText;
                                            break;
                                    };
                                };
                            };
                            break;
                        }
                };
            };
        }
        /// <summary>
        /// Returns everything OpenShortTimePopup may have changed to the base look: white,
        /// left-pivoted, empty info text at scale 17 with up to 80 lines; a hidden title and icon;
        /// button captions at scale 0.43; button sprites at scale 0.56 named skw_common_bt2_y and
        /// skw_common_bt2_p; and a grey frame at 0.7 scale lowered by 30. OpenShortTimePopup calls
        /// it on every open, so layout overrides applied afterwards by RecvRegCyletix or
        /// ShortTimePopup_Layout last only for that one popup.
        /// </summary>
        public void SetDefault()
        {
            if (infoLabel != null)
            {
                infoLabel.color = new Color32(255, 255, 255, 255);
                infoLabel.transform.localScale = new Vector3(17, 17, 0);
                infoLabel.transform.localPosition = Vector3.zero;
                infoLabel.text = "";
                infoLabel.maxLineCount = 80;
                infoLabel.pivot = UIWidget.Pivot.Left;
            }
            if (titleLabel != null)
                titleLabel.enabled = false;

            // The same two scale vectors are shared by both buttons, so the captions match each
            // other and the sprites match each other.
            Vector3 actionbar = new Vector3(0.43f, 0.43f, 0.43f);
            Vector3 actionSkill = new Vector3(0.56f, 0.56f, 0.56f);

            if (button1Label != null)
                button1Label.transform.localScale = actionbar;
            if (button2Label != null)
                button2Label.transform.localScale = actionbar;

            if (button1Sprite != null)
            {
                button1Sprite.transform.localScale = actionSkill;
                button1Sprite.spriteName = "skw_common_bt2_y";
            }
            if (button2Sprite != null)
            {
                button2Sprite.transform.localScale = actionSkill;
                button2Sprite.spriteName = "skw_common_bt2_p";
            }
            if (iconSprite != null)
            {
                iconSprite.enabled = false;
                iconSprite.transform.localEulerAngles = Vector3.zero;
            }
            if (frameSprite != null)
            {
                frameSprite.spriteName = "skw_mini_bt_gry";
                frameSprite.transform.localScale = new Vector3(0.7f, 0.7f, 0);
                frameSprite.transform.localPosition = new Vector3(0, -30f, 0);
            }
        }
        /// <summary>
        /// Swaps the two button sprite names relative to SetDefault. Both button sprites must have
        /// been found by Init, because neither is null-checked here. The next SetDefault puts them
        /// back.
        /// </summary>
        public void InvertButtonColor()
        {
            button1Sprite.spriteName = "skw_common_bt2_p";
            button2Sprite.spriteName = "skw_common_bt2_y";
        }
        /// <summary>
        /// Applies one recursive state to the root and every child, including buttons.
        /// OpenShortTimePopup therefore hides unused buttons only after calling this.
        /// </summary>
        public void SetActiveRecursively(bool enabled)
        {
            root.SetActiveRecursively(enabled);
        }
        /// <summary>
        /// Sets the icon sprite and its position, then its scale. A zero vScale means the sprite's
        /// own inner size: a sprite whose inner rect is 48 by 32 ends up at scale (48, 32, 1). The
        /// icon is enabled last, because SetDefault had hidden it.
        /// </summary>
        public void SetIcon(string spriteName, Vector3 vPos, Vector3 vScale)
        {
            iconSprite.spriteName = spriteName;
            iconSprite.transform.localPosition = vPos;
            if (vScale != Vector3.zero)
                iconSprite.transform.localScale = vScale;
            else
                iconSprite.transform.localScale = new Vector3(iconSprite.sprite.inner.width, iconSprite.sprite.inner.height, 1);
            iconSprite.enabled = true;
        }
    };
    /// <summary>
    /// Filled by Awake through popup.Init. OpenShortTimePopup, SetPopupBack, RecvRegCyletix and
    /// ShortTimePopup_Layout restyle it in place.
    /// </summary>
    public Struct_ShortTimePopup popup;
    public delegate void funcPopupConfirm();
    public funcPopupConfirm popupConfirm;
    public delegate void funcPopupText(string text);
    /// <summary>
    /// Set by OpenInputPassword. BtnProcessCyletix calls it with the MD5 of the typed text on
    /// confirm and with null on cancel, so the receiver must treat null as a cancel.
    /// </summary>
    public funcPopupText popupText;
    /// <summary>
    /// Created the first time the registration button is pressed, by adding an AccountNp component
    /// to this object, and reused after that.
    /// </summary>
    private AccountNp account;
    /// <summary>
    /// Popup instances built on first use, with the labels or inputs found in them. Each stays null
    /// until its Open method first builds it through Add_ShortTimePrefab, and later opens reuse the
    /// same object.
    /// </summary>
    private GameObject regCyletixResultPopup;
    private UILabel regCyletixResultLabel;
    private GameObject regCyletixPopup;
    private UILabel regCyletixLabel;
    private GameObject regCyletix2Popup;
    private UILabel regCyletix2Label;
    private GameObject registPasswordPopup;
    private UIInput passwordInput;
    private UIInput passwordConfirmInput;
    private GameObject inputPasswordPopup;
    /// <summary>
    /// Shared by the input-password, login and registration prefabs. Whichever of them was built
    /// last owns it, and the Open methods write their text through it.
    /// </summary>
    private UILabel popupTextLabel;
    private UIInput inputPasswordInput;
    //!
    private GameObject freeBlogPopup;
    private UILabel freeBlogLabel;
    public delegate void funcRecvPopupReult(int result);
    /// <summary>
    /// Stored by CheckFreeBlogPopup and called by BtnProcess_FreeBlog and WaitOpenBlogFunc. Those
    /// callers invoke it directly, so CheckFreeBlogPopup must have set it first.
    /// </summary>
    public funcRecvPopupReult recvPopupResult;
    //! 무료충전 팝업 결과: -1 하트 부족(아니오), 0 취소, 1 하트 사용(예).
    public const int SELECT_NO = -1;
    public const int SELECT_YES = 1;
    /// <summary>
    /// Instances created by the four-argument Add_ShortTimePrefab, keyed by prefab name, so
    /// reopening a popup reuses its object. ReleaseAdAsset clears this dictionary and sets it to
    /// null, and Add_ShortTimePrefab then creates a new one.
    /// </summary>
    private Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
    /// <summary>
    /// Resource key used by LoadResource to load this UI and by Awake to register the instance with
    /// gsResources.UpdateObject.
    /// </summary>
    private static string resourceName = "IlhCOw==";
    /// <summary>
    /// Found in Start, so it is still null during Awake. The event handlers check it before showing
    /// or hiding the loading indicator.
    /// </summary>
    private NetLoadScript netLoad;
    /// <summary>
    /// While this is false, both OpenNetworkError overloads show defaultErrorMsg instead of the
    /// message they are given. The xmlError marker case is the exception.
    /// </summary>
    private bool showServerErrorMsg = false;
    /// <summary>
    /// Both defaults are read in field initializers. These run when the component is constructed,
    /// before Awake, so GlobalData.ResultTextLoad must already be loaded by then.
    /// </summary>
    private string defaultErrorMsg = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";4"));
    private string defaultErrorComment = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";8"));
    /// <summary>
    /// Set by every OpenNetworkError variant. Btn_NetworkError ignores clicks unless this is false,
    /// and sets it again after handling a button.
    /// </summary>
    private bool networkErrorBusy = false;
    /// <summary>
    /// Copied from OpenNetworkError_Confirm. The OK button quits the application only when this is
    /// true.
    /// </summary>
    private bool confirmToQuit = false;
    private AsyncOperation loadLevelOp;
    /// <summary>
    /// The last ad UI instance created by CreateAdUI. Being static, it can be reached without a
    /// reference to this component, and it still points at that object after the bundle is
    /// released.
    /// </summary>
    public static GameObject adUIObject;
    /// <summary>
    /// Instantiates this UI from the resource at resourceName and returns its ShortTimeMessage
    /// component. The instance is given a fixed name, and the registration popup later finds the
    /// instance by that same string to receive its checkbox events.
    /// </summary>
    public static ShortTimeMessage LoadResource()
    {
        GameObject obj = gsResources.Load(resourceName);
        GameObject uiBase = Instantiate(obj) as GameObject;
        uiBase.name = "IlhCPw==";
        return uiBase.GetComponent<ShortTimeMessage>();
    }

    /// <summary>
    /// A non-null adBundleLoader marks that a bundle download has been started. adBundle holds the
    /// loaded bundle once SetAdUI has run.
    /// </summary>
    private LoadAssetBundleData adBundleLoader;
    private AssetBundle adBundle;
    /// <summary>
    /// Returns the first UILabel and the first UISlicedSprite found on trans or below it, in
    /// GetComponentInChildren order. Either one is null when none exists.
    /// </summary>
    public static void FindObjectUI_BtnChild(Transform trans, out UILabel ul, out UISlicedSprite us)
    {
        ul = trans.GetComponentInChildren<UILabel>();
        us = trans.GetComponentInChildren<UISlicedSprite>();
    }
    /// <summary>
    /// Binds by name every scene object the popups use, then fills the struct caches and computes
    /// the full-screen collider size. errorLabel, errorCommentLabel and noticeLabel call
    /// GetComponent directly on a Find result, so those objects must exist or Awake throws. The
    /// other lookups are null-checked.
    /// </summary>
    void Awake()
    {
        // When GlobalData.als is set, the instance is registered with gsResources under
        // resourceName.
        if (GlobalData.als)
            gsResources.UpdateObject(resourceName, this.gameObject);
        // Some names are passed through gsCast.SacDemo before the lookup, while others go to
        // GameObject.Find as written. Either way they must match active objects, because Find
        // skips inactive ones.
        messageBox = GameObject.Find(gsCast.SacDemo("IlhCOA=="));
        popupCamera = GameObject.Find(gsCast.SacDemo("IlhCRQ=="));
        popupRoot = GameObject.Find(gsCast.SacDemo("IlhCRg==")).transform;

        GameObject findObject = GameObject.Find(gsCast.SacDemo("IlhCRw=="));
        if (findObject)
            messageBackground = findObject.GetComponent<UISprite>();
        else messageBackground = null;

        findObject = GameObject.Find(gsCast.SacDemo("IlhCSA=="));
        if (findObject)
            messageLabel = findObject.GetComponent<UILabel>();
        else messageLabel = null;

        findObject = GameObject.Find("IlhCSQ=="); // sprite background
        if (findObject)
            messageIcon = findObject.GetComponent<UISprite>();
        else messageIcon = null;
        closeTime = 0.0f;

        lessHeartPanel = GameObject.Find("IlhCSg=="); //! 경고 판넬 - 하트없음.
        networkErrorPanel = GameObject.Find("IlhCTA=="); //! 경고 판넬 - 네트워크에러.
        errorConfirmPanel = GameObject.Find("IlhCTQ=="); //! 경고 판넬 - 확인유무.
        errorQuestionPanel = GameObject.Find("IlhCTg=="); //! 경고 판넬 - 질문확인.
        errorOkButton = GameObject.Find("IlhDAA=="); //! 경고 판넬 - OK 보라색.
        errorLabel = GameObject.Find("IlhDBA==").GetComponent<UILabel>(); //! 경고 판넬 - 에러내용.
        errorCommentLabel = GameObject.Find("IlhDBQ==").GetComponent<UILabel>(); //!< 경고 판넬 - 덧글.
        noticeBoard = GameObject.Find(gsCast.SacDemo("IlhDBg=="));
        noticeLabel = GameObject.Find(gsCast.SacDemo("IlhDCA==")).GetComponent<UILabel>();
        //! 초상화 자리를 만들어준다. 주인을 끊어주면서 이전에 나와有적던 것.
        portraitSlot = GameObject.Find(gsCast.SacDemo("IlhDCQ=="));
        portraitHolder = GameObject.Find(gsCast.SacDemo("IlhDCg=="));
        blackMask = GameObject.Find("IlhDDA==");

        // Both Init calls throw if their root or one of their listed children is missing, which
        // stops the rest of Awake.
        popup.Init();
        tipBox.Init();
        //! hide ui로 보이고 안보이고.
        popupCamera.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZAAEAGY="));

        // PortraitMgr may be absent. portraitMgr then stays null, and ActivePortrait refuses to
        // place portraits.
        findObject = GameObject.Find("IkRCOg==");
        if (findObject)
            portraitMgr = findObject.GetComponent<PortraitMgr>();
        else portraitMgr = null;

        // Each clip is null when its resource is missing. The AudioSource must be a component on
        // this same object.
        positiveClip = Resources.Load("IlhDDQ==", typeof(AudioClip)) as AudioClip;
        negativeClip = Resources.Load("IlhDDg==", typeof(AudioClip)) as AudioClip;
        audioSource = gameObject.GetComponent<AudioSource>();

        // screenRatio is width divided by height, times a looked-up factor. Only the x of
        // colliderSize is multiplied by screenRatio, so on a 1280 by 720 screen (ratio about 1.78)
        // x grows with the aspect while y and z stay fixed. Every full-screen popup collider takes
        // this size.
        screenRatio = ((float)Screen.width / (float)Screen.height) * (float)gsResources.SoSakPrice("ZACEADY=");
        colliderSize.Set(screenRatio * (float)gsResources.SoSakPrice("ZACEADs="), (float)gsResources.SoSakPrice("ZACEADo="), (float)gsResources.SoSakPrice("ZACEADw="));

        // The black mask is scaled to the same colliderSize, so it lines up with the popup
        // colliders.
        blackMask.transform.localScale = colliderSize;

        // soundMgr keeps the instance that the Open methods use for their opening sound. Several
        // click handlers call NxSoundMgr.CreateObject again instead.
        soundMgr = NxSoundMgr.CreateObject();
    }
    /// <summary>
    /// Runs after every Awake, so the network loading object set up elsewhere can be found here.
    /// netLoad stays null when that object is absent.
    /// </summary>
    void Start()
    {
        GameObject netLoadGameObject = GameObject.Find("IkUFDyM=");
        if (netLoadGameObject) netLoad = netLoadGameObject.GetComponent<NetLoadScript>();
    }

    /// <summary>
    /// Set in Awake from the screen size. It is public so other code can read the aspect factor.
    /// </summary>
    public float screenRatio;
    private Vector3 colliderSize;
    /// <summary>
    /// Polls closeTime once per frame. Nothing happens while closeTime equals the sentinel. Once
    /// the deadline has passed, closeTime is reset, so this block runs once per deadline. The
    /// notice board is deactivated only if its animation has stopped, and the message box collider
    /// and the popup camera get their looked-up states.
    /// </summary>
    void Update()
    {
        if (closeTime != (float)gsResources.SoSakPrice("ZACEATA="))
        {
            if (closeTime < Time.time)
            {
                closeTime = (float)gsResources.SoSakPrice("ZACEATQ=");
                // A notice whose animation is still playing is left on screen by this step.
                if (noticeBoard.active)
                {
                    if (!noticeBoard.animation.isPlaying)
                        noticeBoard.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACEATg="));
                }
                if (!noticeBoard.active)
                {
                    popupCamera.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACEAUA="));
                }
                // The message box collider is switched as the toast times out, so it stops or
                // starts catching taps together with the box.
                messageBox.GetComponent<BoxCollider>().enabled = 0 != (int)gsResources.SoSakPrice("ZACEAUQ=");
                popupCamera.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACEAUg="));
            }
        }
    }
    /// <summary>
    /// Both sound helpers share one AudioSource, so a new sound cuts off any clip that is still
    /// playing.
    /// </summary>
    public void UISound_Positive()
    {
        audioSource.audio.clip = positiveClip;
        audioSource.Play();
    }

    public void UISound_Negative()
    {
        audioSource.audio.clip = negativeClip;
        audioSource.Play();
    }
    /// <summary>
    /// Style selector for SetMessageBack and SetPopupBack, which react only to the first four
    /// values. Callers pass values cast from gsResources.SoSakPrice, so the numeric order of these
    /// members matters to them.
    /// </summary>
    public enum eMSGBACK
    {
        Basic,
        Update,
        Board,
        HeartZero,
        // 화면마다 쓰는 종류: 위 네 가지 외에는 배경을 바꾸지 않는다.
        NONE, BACK_NON, POPUP_BACK_IS_NONE, nothing, KEEP, Custom, BACK, BG, CLOSE, ERROR, NOTICE,
        GOTO_CLUB_MENU, GOTO_LOBBY, INVITE_POPUP, IGNORE_BLOCK, CASHSHOP_COMPLETESHOP, MSG_BACK_FADE05,
        MSG12, MSG14, DEPTH_SMALL, DEPTH_NORMAL, MSGBACK_RESTART_TURNON, MSGBACK_RESTART_TURNOFF,
        MSGBACK_TIMELEFT_YN, eMSGBACK_COMMAND1, eMSGBACK_COMMAND2, eMSGBACK_COMMAND3,
        eMSGBACK_ACCOUNTOUT, eMSGBACK_YELLOW, eMSGBACK_RED, dht,
    }

    /// <summary>
    /// Shortest overload: the toast stays for two seconds and shows no portrait.
    /// </summary>
    public void SetMessage(string msgText)
    {
        SetMessage(msgText, 2.0f);
    }
    public void SetMessage(string msgText, float time)
    {
        SetMessage(msgText, time, null, null);
    }
    public void SetMessage(string msgText, float time, string portrait_uid)
    {
        SetMessage(msgText, time, portrait_uid, null);
    }
    /// <summary>
    /// Shows the timed toast. It picks the icon and colours from the first character, sizes the
    /// background to the printed text, optionally attaches a portrait, plays the box animation and
    /// arms closeTime. msgText must have at least one character, because its first char is read.
    /// </summary>
    public void SetMessage(string msgText, float time, string portrait_uid, string portraitFile)
    {
        // 팝업 떠있는 도중에 ui에 걸린다해서 리턴. 보스등장중에 들어오면 화면 돌변이 점되서 리턴 시킴.
        if (true == popupCamera.active)
        {
            // The toast is dropped while another popup holds the camera: camera on with the
            // message box off means a dialog is showing. isPopup2 tests the same condition.
            if (false == messageBox.active)
                return;
        }

        // Plays the opening sound key shared by all the Open methods.
        soundMgr.Play("MC8wLzk=");
        // Closes every other popup under popupRoot and cancels any pending closeTime before this
        // toast takes over.
        InActivePopupBox();
        messageBox.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIADA="));
        char[] tmp = msgText.ToCharArray();
        // The first character selects one of three styles. Each style sets the icon state, the
        // label's x position, the label text (with a marker string removed in the first two), a
        // sound and a background style.
        if (tmp[0] == (int)gsResources.SoSakPrice("ZACIAEk=")) //! ▲ 기호.
        {
            if (messageIcon != null)
                messageIcon.enabled = 0 != (int)gsResources.SoSakPrice("ZACIAEw=");
            messageIcon.spriteName = "skw_pocket_icon_arow_green_u";
            messageLabel.gameObject.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIAIA="), messageLabel.gameObject.transform.localPosition.y, messageLabel.gameObject.transform.localPosition.z);
            messageLabel.text = msgText.Replace("ICc=", "");
            UISound_Negative();
            SetMessageBack((eMSGBACK)(int)gsResources.SoSakPrice("ZACIAIQ="));
        }
        else if (tmp[0] == (int)gsResources.SoSakPrice("ZACIAIg=")) //! ▼ 기호.
        {
            if (messageIcon != null)
                messageIcon.enabled = 0 != (int)gsResources.SoSakPrice("ZACIAJA=");
            messageIcon.spriteName = "skw_pocket_icon_arow_green_d";
            messageLabel.gameObject.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIAJQ="), messageLabel.gameObject.transform.localPosition.y, messageLabel.gameObject.transform.localPosition.z);
            messageLabel.text = msgText.Replace("IkU=", "");
            UISound_Positive();
            SetMessageBack((eMSGBACK)(int)gsResources.SoSakPrice("ZACIAJg="));
        }
        else
        {
            if (messageIcon != null)
                messageIcon.enabled = 0 != (int)gsResources.SoSakPrice("ZACIAKA=");
            messageBackground.spriteName = "skw_mini_bt_gry";
            messageLabel.gameObject.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIAKQ="), messageLabel.gameObject.transform.localPosition.y, messageLabel.gameObject.transform.localPosition.z);
            messageLabel.text = msgText;
            UISound_Positive();
            SetMessageBack((eMSGBACK)(int)gsResources.SoSakPrice("ZACIAKg="));
        }
        // The label scale is fixed before measuring, so the width computed below uses the scale
        // the text will be drawn at.
        messageLabel.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACIALA="), (float)gsResources.SoSakPrice("ZACIALQ="), (float)gsResources.SoSakPrice("ZACIALg="));
        // The width is measured on the original msgText, including any marker text that was
        // removed from the label.
        Vector2 tempSize = messageLabel.font.CalculatePrintedSize(msgText, 0 != (int)gsResources.SoSakPrice("ZACIAMw=="), messageLabel.symbolStyle);
        // Background width is the printed width times the label's x scale, plus padding. A
        // portrait or visible icon adds more room, and a result below the threshold is raised to a
        // looked-up minimum. For example, a printed width of 300 at scale 0.5 gives 150 plus
        // padding.
        float bgSizeX = tempSize.x * messageLabel.transform.localScale.x + (float)gsResources.SoSakPrice("ZACIAMQ==");
        if (portrait_uid != null || messageIcon.enabled)
            bgSizeX += (float)gsResources.SoSakPrice("ZACIAMg==");
        if (bgSizeX < (float)gsResources.SoSakPrice("ZACIANA=="))
            bgSizeX = (float)gsResources.SoSakPrice("ZACIANQ==");
        ActiveCam();
        if (portrait_uid != null)
        {
            // The portrait slot is placed at minus bgSizeX divided by a looked-up divisor, plus an
            // offset, so it follows the left side as the box widens. When placement succeeds, the
            // icon state and the label position are switched to the portrait layout.
            if (ActivePortrait(messageBox.transform, -bgSizeX / (float)gsResources.SoSakPrice("ZACIANg==") + (float)gsResources.SoSakPrice("ZACIANw=="), (float)gsResources.SoSakPrice("ZACIAOA=="), portrait_uid, portraitFile))
            {
                if (messageIcon != null)
                    messageIcon.enabled = 0 != (int)gsResources.SoSakPrice("ZACIAOQ==");
                messageLabel.gameObject.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIAOg=="), messageLabel.gameObject.transform.localPosition.y, messageLabel.gameObject.transform.localPosition.z);
            }
        }
        else
        {
            // Without a portrait, the slot goes back to popupRoot, and an enabled icon is placed
            // with the same edge formula instead.
            InActivePortrait();
            if (messageIcon.enabled)
            {
                messageIcon.transform.localPosition = new Vector3(-bgSizeX / (float)gsResources.SoSakPrice("ZACIAPQ==") + (float)gsResources.SoSakPrice("ZACIAPA=="), (float)gsResources.SoSakPrice("ZACIAPw=="), (float)gsResources.SoSakPrice("ZACIAQA=="));
            }
        }
        // The icon is drawn at its sprite's inner pixel size.
        if (messageIcon.enabled)
            messageIcon.transform.localScale = new Vector3(messageIcon.sprite.inner.width, messageIcon.sprite.inner.height, (float)gsResources.SoSakPrice("ZACIAQQ=="));

        // The collider state is set here and again in Update when the deadline passes, so the box
        // only intercepts taps while it is up.
        messageBox.GetComponent<BoxCollider>().enabled = 0 != (int)gsResources.SoSakPrice("ZACIAQg==");

        messageBackground.transform.localScale = new Vector3(bgSizeX, (float)gsResources.SoSakPrice("ZACIARQ=="), (float)gsResources.SoSakPrice("ZACIARg=="));
        // The box is moved to a fixed local height of 200 before its animation plays.
        // BtnProcess_FreeBlog overrides this position after calling SetMessage.
        messageBox.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIASA=="), 200, (float)gsResources.SoSakPrice("ZACIASg=="));

        messageBox.GetComponent<Animation>().Play();
        // Arms the timer that Update uses to hide the toast after time seconds.
        closeTime = Time.time + time;
    }
    /// <summary>
    /// Sets the toast's background sprite and label colour for Basic, Update, HeartZero or Board.
    /// Any other value leaves both unchanged.
    /// </summary>
    public void SetMessageBack(eMSGBACK type)
    {
        switch (type)
        {
            case eMSGBACK.Basic: // basic
                messageBackground.spriteName = "skw_mini_bt_gry";
                messageLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACITQ=="), (byte)(int)gsResources.SoSakPrice("ZACITg=="), (byte)(int)gsResources.SoSakPrice("ZACIUA=="), (byte)(int)gsResources.SoSakPrice("ZACIUQ=="));
                break;
            case eMSGBACK.Update: // update
                messageBackground.spriteName = "skw_mini_bt_gry_up";
                messageLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIUg=="), (byte)(int)gsResources.SoSakPrice("ZACIVA=="), (byte)(int)gsResources.SoSakPrice("ZACIVQ=="), (byte)(int)gsResources.SoSakPrice("ZACIVg=="));
                break;
            case eMSGBACK.HeartZero: // hart zero
                messageBackground.spriteName = "skw_mini_bt_red";
                messageLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIWA=="), (byte)(int)gsResources.SoSakPrice("ZACIWQ=="), (byte)(int)gsResources.SoSakPrice("ZACIWg=="), (byte)(int)gsResources.SoSakPrice("ZACIXA=="));
                break;
            case eMSGBACK.Board: // askq board
                messageBackground.spriteName = "skw_mini_bt_blu";
                messageLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIXQ=="), (byte)(int)gsResources.SoSakPrice("ZACIXg=="), (byte)(int)gsResources.SoSakPrice("ZACIYA=="), (byte)(int)gsResources.SoSakPrice("ZACIYQ=="));
                break;
        }
    }
    /// <summary>
    /// Same mapping as SetMessageBack, applied to the popup frame and info label. popup.Init must
    /// have found both.
    /// </summary>
    public void SetPopupBack(eMSGBACK type)
    {
        switch (type)
        {
            case eMSGBACK.Basic: // basic
                popup.frameSprite.spriteName = "skw_mini_bt_gry";
                popup.infoLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIYg=="), (byte)(int)gsResources.SoSakPrice("ZACIZA=="), (byte)(int)gsResources.SoSakPrice("ZACIZQ=="), (byte)(int)gsResources.SoSakPrice("ZACIZg=="));
                break;
            case eMSGBACK.Update: // update
                popup.frameSprite.spriteName = "skw_mini_bt_gry_up";
                popup.infoLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIaA=="), (byte)(int)gsResources.SoSakPrice("ZACIaQ=="), (byte)(int)gsResources.SoSakPrice("ZACIag=="), (byte)(int)gsResources.SoSakPrice("ZACIbA=="));
                break;
            case eMSGBACK.HeartZero: // hart zero
                popup.frameSprite.spriteName = "skw_mini_bt_red";
                popup.infoLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIbQ=="), (byte)(int)gsResources.SoSakPrice("ZACIbg=="), (byte)(int)gsResources.SoSakPrice("ZACIcA=="), (byte)(int)gsResources.SoSakPrice("ZACIcQ=="));
                break;
            case eMSGBACK.Board: // askq board
                popup.frameSprite.spriteName = "skw_mini_bt_blu";
                popup.infoLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACIcg=="), (byte)(int)gsResources.SoSakPrice("ZACIdA=="), (byte)(int)gsResources.SoSakPrice("ZACIdQ=="), (byte)(int)gsResources.SoSakPrice("ZACIdg=="));
                break;
        }
    }
    /// <summary>
    /// Returns the portrait slot to popupRoot and sets its active state, so a portrait attached to
    /// a toast or popup does not stay with it. A null slot is ignored.
    /// </summary>
    public void InActivePortrait()
    {
        if (portraitSlot == null)
            return;

        portraitSlot.transform.parent = popupRoot;
        portraitSlot.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIeA=="));
    }
    //! 초상화 자리를 parent 의 (x, y) 에 붙이고 uid 의 초상화를 건다. 초상화 관리자가 없으면 false.
    public bool ActivePortrait(Transform parent, float x, float y, string uid, string portraitFile)
    {
        if (portraitSlot == null || portraitMgr == null)
            return false;

        // After reparenting, x and y are set in the new parent's local space, while the slot keeps
        // its current z.
        portraitSlot.transform.parent = parent;
        portraitSlot.transform.localPosition = new Vector3(x, y, portraitSlot.transform.localPosition.z);
        portraitSlot.SetActiveRecursively(true);
        // The portrait is requested from PortraitMgr only after the slot is active. portraitFile
        // is passed through unchanged and may be null.
        portraitMgr.SetPortrait(uid, portraitHolder, portraitFile);
        return true;
    }
    /// <summary>
    /// Shows the no-hearts panel centred, with its collider sized to colliderSize, and arms
    /// closeTime for a looked-up number of seconds. It also sets the black mask state and plays the
    /// opening sound.
    /// </summary>
    public void Popup_LessHeart()
    {
        float smallSideRatio = Screen.width > Screen.height ? Screen.height : Screen.width;
        float largeSideSize = Screen.width < Screen.height ? Screen.height : Screen.width;
        float re = smallSideRatio / largeSideSize * (float)gsResources.SoSakPrice("ZACIeQ==");
        ActiveCam();
        InActivePopupBox();
        lessHeartPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIeg=="));
        lessHeartPanel.transform.localPosition = Vector3.zero;
        lessHeartPanel.GetComponent<BoxCollider>().size = colliderSize;
        lessHeartPanel.GetComponent<Animation>().Play();
        closeTime = Time.time + (float)gsResources.SoSakPrice("ZACIfA==");
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACIfQ==");
        soundMgr.Play("MC8wLzk=");
    }
    /// <summary>
    /// Opens the no-hearts panel and points its two buttons, found by name, at recvObject and
    /// funcName. A button that is not found is skipped.
    /// </summary>
    public void OpenLessHeart(GameObject recvObject, string funcName)
    {
        Popup_LessHeart();
        GameObject obj = GameObject.Find("IkQjFw=="); //buyButton
        if (obj)
        {
            obj.GetComponent<UIButtonMessage>().target = recvObject;
            obj.GetComponent<UIButtonMessage>().functionName = funcName;
        }
        obj = GameObject.Find("IkQjKw=="); //ADMobBtn
        if (obj)
        {
            obj.GetComponent<UIButtonMessage>().target = recvObject;
            obj.GetComponent<UIButtonMessage>().functionName = funcName;
        }
    }
    /// <summary>
    /// Shows the notice board with its animation and arms closeTime. Update deactivates the board
    /// only when its animation has stopped after the deadline.
    /// </summary>
    public void OpenShortTimeNotice(string noticeMsg)
    {
        noticeBoard.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIgQ=="));
        noticeBoard.animation.Play();
        ActiveCam();
        noticeLabel.text = noticeMsg;
        closeTime = Time.time + (float)gsResources.SoSakPrice("ZACIgg==");
    }
    /// <summary>
    /// Opens the general popup with up to two buttons. A null caption hides that button. Both
    /// visible buttons send funcName to the same recvObject, so the receiver tells them apart by
    /// the clicked button's name.
    /// </summary>
    public void OpenShortTimePopup(string sMessage, string btn_Conform, string btn_Cancel, GameObject recvObject, string funcName)
    {
        InActivePopupBox();
        float smallSideRatio = Screen.width > Screen.height ? Screen.height : Screen.width;
        float largeSideSize = Screen.width < Screen.height ? Screen.height : Screen.width;
        float re = smallSideRatio / largeSideSize * (float)gsResources.SoSakPrice("ZACIhA==");
        popup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIhQ=="));
        popup.root.transform.localPosition = Vector3.zero;
        popup.root.GetComponent<BoxCollider>().size = colliderSize;
        // SetDefault runs before the message is applied, which clears any restyling left over from
        // the previous popup.
        popup.SetDefault();
        popup.infoLabel.text = sMessage;
        popup.infoLabel.transform.localPosition = Vector3.zero;
        // The background style is chosen here. Callers such as PopupPasswordError may override it
        // after this method returns.
        SetPopupBack((eMSGBACK)(int)gsResources.SoSakPrice("ZACIhg=="));
        // recvObject and funcName are replaced together, so a funcName given with a null
        // recvObject is ignored and this object's default handler receives the click.
        if (recvObject == null)
        {
            recvObject = gameObject;
            funcName = "IxWfKos8tmRfhDA6vdt/";
        }
        if (btn_Conform != null)
        {
            popup.button1Label.text = btn_Conform;
            GameObject myBtn = popup.button1;
            if (null != myBtn)
            {
                UIButtonMessage uiBtnMsg = myBtn.GetComponent<UIButtonMessage>();
                uiBtnMsg.target = recvObject;
                uiBtnMsg.functionName = funcName;
            }
        }
        else popup.button1.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIiA=="));

        if (btn_Cancel != null)
        {
            popup.button2Label.text = btn_Cancel;
            GameObject myBtn = popup.button2;
            if (null != myBtn)
            {
                UIButtonMessage uiBtnMsg = myBtn.GetComponent<UIButtonMessage>();
                uiBtnMsg.target = recvObject;
                uiBtnMsg.functionName = funcName;
            }
        }
        else popup.button2.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIiQ=="));

        InActivePortrait();
        // Button positions depend on how many buttons are shown: one pair of fixed positions when
        // both are visible, and a separate position for confirm alone or cancel alone.
        if (btn_Conform != null && btn_Cancel != null)
        {
            popup.button1.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIiw=="), (float)gsResources.SoSakPrice("ZACIjA=="), (float)gsResources.SoSakPrice("ZACIjQ=="));
            popup.button2.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIjg=="), (float)gsResources.SoSakPrice("ZACIkA=="), (float)gsResources.SoSakPrice("ZACIkQ=="));
        }
        else if (btn_Conform != null)
        {
            popup.button1.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIkg=="), (float)gsResources.SoSakPrice("ZACIlA=="), (float)gsResources.SoSakPrice("ZACIlQ=="));
        }
        else if (btn_Cancel != null)
        {
            popup.button2.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACIlg=="), (float)gsResources.SoSakPrice("ZACImA=="), (float)gsResources.SoSakPrice("ZACImQ=="));
        }
        popup.root.GetComponent<Animation>().Play();
        messageBox.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIng=="));
        // Any open network-error panel is hidden, so the popup does not appear over it.
        if (networkErrorPanel != null)
            networkErrorPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACInw=="));
        ActiveCam();
        InActivePortrait();
        // The popup also gets a closeTime deadline, and Update acts on the camera once it passes.
        closeTime = Time.time + (float)gsResources.SoSakPrice("ZACIoA==");
        soundMgr.Play("MC8wLzk=");
    }
    //! 회원가입. 2013.12.2
    public void OpenRegistCyletix(string sMessage, funcPopupConfirm func)
    {
        // Each registration-style popup follows the same pattern: close the others, turn on the
        // camera, set the black mask, build the prefab once with clicks routed to this object's
        // default handler, then fill the label and animate.
        InActivePopupBox();
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACIoQ==");
        if (null == regCyletixPopup)
        {
            regCyletixPopup = Add_ShortTimePrefab("IksjFw==", gameObject, "IxWfKos8tmRfhDA6vdt/", out regCyletixLabel);
        }
        regCyletixLabel.text = sMessage;
        regCyletixPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIpA=="));
        regCyletixPopup.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    //! 회원가입. 2014.04.07
    public void OpenRegistCyletix2(string sMessage, funcPopupConfirm func)
    {
        InActivePopupBox();
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACIpg==");
        if (null == regCyletix2Popup)
        {
            regCyletix2Popup = Add_ShortTimePrefab("IksmJQ==", gameObject, "IxWfKos8tmRfhDA6vdt/", out regCyletix2Label);
        }
        regCyletix2Label.text = sMessage;
        regCyletix2Popup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIqA=="));
        regCyletix2Popup.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    //! 회원가입 - SOLMEVIA. 2013.05.17.
    public void OpenRegistPassword()
    {
        InActivePopupBox();
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACIqQ==");
        // The password inputs are located only when the prefab is first built. Each one is the
        // first UIInput among the children of a child with a given name.
        if (null == registPasswordPopup)
        {
            UILabel tempUILa;
            registPasswordPopup = Add_ShortTimePrefab("IkxaYiw9HVNySN2g", gameObject, "IxWfKos8tmRfhDA6vdt/", out tempUILa);
            for (int ifoo = 0; ifoo < registPasswordPopup.transform.GetChildCount(); ++ifoo)
            {
                Transform uiBottom = registPasswordPopup.transform.GetChild(ifoo);
                if (uiBottom.name == "IkYkOSU2JiwhLD8z")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        passwordConfirmInput = uiInput.GetComponent<UIInput>();
                        if (passwordConfirmInput != null)
                            break;
                    }
                }
                if (uiBottom.name == "IkU=")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        passwordInput = uiInput.GetComponent<UIInput>();
                        if (passwordInput != null)
                            break;
                    }
                }
            };
        }
        registPasswordPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIqg=="));
        registPasswordPopup.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    //! 아이디, 비번입력 - SOLMEVIA. 2013.11.28.
    public void OpenInputPassword(string text, funcPopupText func)
    {
        InActivePopupBox();
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACIqw==");
        // The callback is replaced on every open, even when the popup already exists.
        popupText = func;
        if (null == inputPasswordPopup)
        {
            inputPasswordPopup = Add_ShortTimePrefab("IkmmSx39ETS6PJkl", gameObject, "IxWfKos8tmRfhDA6vdt/", out popupTextLabel);
            for (int ifoo = 0; ifoo < inputPasswordPopup.transform.GetChildCount(); ++ifoo)
            {
                Transform uiBottom = inputPasswordPopup.transform.GetChild(ifoo);
                if (uiBottom.name == "IkU=")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        inputPasswordInput = uiInput.GetComponent<UIInput>();
                        if (inputPasswordInput != null)
                            break;
                    }
                }
            };
        }
        // popupTextLabel comes from the first UILabel under the prefab, so it is null-checked
        // before use.
        if (popupTextLabel != null)
        {
            popupTextLabel.text = text;
        }
        inputPasswordPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIrA=="));
        inputPasswordPopup.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    /// <summary>
    /// Shared click handler for the registration, password and input popups, reached through
    /// UIButtonMessage with the clicked button. It closes the popup camera first, acts on the
    /// button name, and every path ends with the click sound.
    /// </summary>
    private void BtnProcessCyletix(GameObject obj)
    {
        Close_Popup();
        if (obj.name != null)
        {
            switch (obj.name)
            {
                case "IkYpGhc6FCY4GyYuPy8xHyg4Nw==":
                    {
                        // A single AccountNp component is added on the first press and reused
                        // after that. RecvRegCyletix receives the outcome of the registration
                        // call.
                        if (null == account)
                            account = gameObject.AddComponent<AccountNp>();
                        account.RegistNexonPlay(RecvRegCyletix);
                        break;
                    }
                case "IkYpGjwzFDU0Oz8j":
                    {
                        break;
                    }
                case "IkU0HC4zPzEsPyM=":
                    {
                        OpenRegistPassword();
                        break;
                    }
                case "IkUnAys9PzUzLDA4LwYpHS4xOw==":
                    {
                        // The password checks run in order: minimum length, equality with the
                        // confirm field, then allowed character type. The first failure shows its
                        // message through PopupPasswordError, and nothing is sent.
                        if (passwordInput.text.Length < (int)gsResources.SoSakPrice("ZACIsA=="))
                        {
                            PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";0")));
                        }
                        else if (passwordInput.text != passwordConfirmInput.text)
                        {
                            PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";2")));
                        }
                        else if (!CheckJsNoteType.CheckCharType(passwordInput.text, (int)CheckJsNoteType.TypeStatic.ALLKR))
                        {
                            PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";4")));
                        }
                        else
                        {
                            GameObject obNetLoad = GameObject.Find("IkUFDyM=");
                            if (obNetLoad)
                                obNetLoad.GetComponent<NetLoadScript>().Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";6")));
                            // Only the MD5 of the password leaves this method. The reply and any
                            // error go to GlobalData.PHM's handlers.
                            GlobalData.dataProtocol.FreeEditor(FileHashUtil.Md5Sum(passwordInput.text), new NetCommander.RecvFuncXML(GlobalData.PHM.Recv_sendReqReward), new NetCommander.ErrorFunc(GlobalData.PHM.Error_sendReqReward));
                        }
                        break;
                    }
                case "IkYpNBs6JzsrKysveiovGjw6Jw==":
                    {
                        passwordInput.text = string.Empty;
                        passwordConfirmInput.text = string.Empty;
                        break;
                    }
                case "IkYpNBo6GSowGQ==":
                    {
                        // Confirm passes the MD5 hash of the entered text. The cancel case below
                        // clears the field and passes null.
                        popupText(FileHashUtil.Md5Sum(inputPasswordInput.text));
                        break;
                    }
                case "IkYpNBo6PTgxFBo6GQ==":
                    {
                        inputPasswordInput.text = string.Empty;
                        popupText(null);
                        break;
                    }
                case "IkU8ICEzPzUwNA==":
                    {
                        Close_Popup();
                        GlobalData.PHM.queryInstance += (int)gsResources.SoSakPrice("ZACItA==");
                        break;
                    }
                default: { break; }
            }
        }
        // The click sound plays for every button name, including unknown ones.
        var sound = NxSoundMgr.CreateObject().Play("MC8wLzc=");
    }
    /// <summary>
    /// Shows msg in a one-button popup handled by this object, then overrides the background chosen
    /// inside OpenShortTimePopup.
    /// </summary>
    public void PopupPasswordError(string msg)
    {
        OpenShortTimePopup(msg, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";4")), null, gameObject, "IxWfKos8tmRfhDA6vdt/");
        SetPopupBack((eMSGBACK)(int)gsResources.SoSakPrice("ZACItQ=="));
    }
    //! 회원가입 계정 등록. 2013.12.2
    private void RecvRegCyletix(bool result, string msg)
    {
        // On success, a dedicated result popup shows msg. On failure, the general popup is reused
        // and restyled with an icon and custom scales, which the next SetDefault undoes.
        if (result)
        {
            InActivePopupBox();
            ActiveCam();
            blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACIug==");
            if (null == regCyletixResultPopup)
            {
                regCyletixResultPopup = Add_ShortTimePrefab("IkYpMQs3KR4qKBUVKD8hLQgmLyAsODs="
            , gameObject, "IxWfKos8tmRfhDA6vdt/", out regCyletixResultLabel);
            }
            regCyletixResultLabel.text = msg;
            regCyletixResultPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACIvA=="));
            regCyletixResultPopup.GetComponent<Animation>().Play();
            soundMgr.Play("MC8wLzk=");
        }
        else
        {
            // A null confirm caption hides button1, so only the second button shows the looked-up
            // text.
            OpenShortTimePopup((msg)
    , null
    , GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";8"))
    , gameObject, "IxWfKos8tmRfhDA6vdt/");
            UILabel Lmsg = popup.infoLabel;
            Lmsg.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJAA=="), (float)gsResources.SoSakPrice("ZACJAQ=="), (float)gsResources.SoSakPrice("ZACJAg=="));
            Lmsg.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACJBA=="), (float)gsResources.SoSakPrice("ZACJBQ=="), (float)gsResources.SoSakPrice("ZACJBg=="));
            Lmsg.maxLineCount = (int)gsResources.SoSakPrice("ZACJCA==");
            // A zero scale makes SetIcon size the icon from its sprite's inner rect.
            popup.SetIcon("IksyKg=="
                , new Vector3((float)gsResources.SoSakPrice("ZACJCQ=="), (float)gsResources.SoSakPrice("ZACJCg=="), (float)gsResources.SoSakPrice("ZACJDA=="))
                 , Vector3.zero);
            popup.frameSprite.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJDQ=="), (float)gsResources.SoSakPrice("ZACJDg=="), (float)gsResources.SoSakPrice("ZACJEA=="));
            popup.button1Label.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJEQ=="), (float)gsResources.SoSakPrice("ZACJEg=="), (float)gsResources.SoSakPrice("ZACJFA=="));
            popup.frameSprite.spriteName = "skw_mini_bt_gry_up";
            blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJFQ==");
        }
    }
    // 크기를 자동으로 조절된다.
    public GameObject Add_ShortTimePrefab(string PrefabName)
    {
        // This overload always instantiates a new object and skips both the cache and the button
        // wiring, so repeated calls create duplicates under popupRoot.
        var loadUI = gsResources.Load((string)gsResources.SoSakPrice("ZACJFg==") + PrefabName);
        var ShortTimePrefab = Instantiate(loadUI) as GameObject;
        ShortTimePrefab.name = PrefabName;
        ShortTimePrefab.transform.parent = popupRoot;
        ShortTimePrefab.transform.localPosition = Vector3.zero;
        ShortTimePrefab.transform.localScale = Vector3.one;
        BoxCollider boxComponent = ShortTimePrefab.GetComponent<BoxCollider>();
        if (boxComponent != null)
            boxComponent.size = colliderSize;
        return ShortTimePrefab;
    }
    /// <summary>
    /// Convenience overload for callers that do not need the label.
    /// </summary>
    public GameObject Add_ShortTimePrefab(string PrefabName, GameObject target, string funcName)
    {
        UILabel uiText;
        return Add_ShortTimePrefab(PrefabName, target, funcName, out uiText);
    }
    /// <summary>
    /// Returns the cached instance for PrefabName or creates it. It then reparents the instance,
    /// resets position and scale, sizes any BoxCollider to colliderSize and rewires direct child
    /// buttons to target and funcName. uiText receives the first UILabel found in the hierarchy.
    /// </summary>
    public GameObject Add_ShortTimePrefab(string PrefabName, GameObject target, string funcName, out UILabel uiText)
    {
        GameObject ShortTimePrefab = null;
        // prefabCache is null after ReleaseAdAsset, so it is recreated here. Instances made before
        // the release are no longer found in it.
        if (prefabCache == null)
            prefabCache = new Dictionary<string, GameObject>();
        if (!prefabCache.TryGetValue(PrefabName, out ShortTimePrefab))
        {
            var loadUI = gsResources.Load((string)gsResources.SoSakPrice("ZACJFg==") + PrefabName);
            ShortTimePrefab = Instantiate(loadUI) as GameObject;
            ShortTimePrefab.name = PrefabName;
            prefabCache.Add(PrefabName, ShortTimePrefab);
        }
        // Reparenting and resetting happen on every call, so a cached popup returns to the centre
        // even if it was moved.
        ShortTimePrefab.transform.parent = popupRoot;
        ShortTimePrefab.transform.localPosition = Vector3.zero;
        ShortTimePrefab.transform.localScale = Vector3.one;
        BoxCollider boxComponent = ShortTimePrefab.GetComponent<BoxCollider>();
        if (boxComponent != null)
            boxComponent.size = colliderSize;
        uiText = SetUiBtnMsg(ShortTimePrefab.transform, target, funcName); // get label
        // When GlobalData.als is set, gsImage.ShortTimePrefabCustom receives the instance after
        // the buttons are wired.
        if (GlobalData.als) gsImage.ShortTimePrefabCustom(ShortTimePrefab);
        return ShortTimePrefab;
    }
    /// <summary>
    /// Rewires only the direct children that carry a UIButtonMessage, so deeper buttons keep their
    /// prefab targets. The returned label is the first UILabel at any depth under trans.
    /// </summary>
    public UILabel SetUiBtnMsg(Transform trans, GameObject target, string funcName)
    {
        UILabel uiText = trans.GetComponentInChildren<UILabel>();
        for (int ifoo = 0; ifoo < trans.GetChildCount(); ++ifoo)
        {
            Transform uiBottom = trans.GetChild(ifoo);
            UIButtonMessage uiBtnMsg = uiBottom.GetComponent<UIButtonMessage>();
            if (uiBtnMsg != null)
            {
                uiBtnMsg.target = target;
                uiBtnMsg.functionName = funcName;
            }
        };
        return uiText;
    }
    /// <summary>
    /// For callers that build their own popup: closes the others and turns on the camera,
    /// optionally with the black mask. ShowShortTimePrefab then activates and animates the object.
    /// </summary>
    public void ActiveShortTimePrefab(bool bBlackMask)
    {
        InActivePopupBox();
        ActiveCam();
        if (bBlackMask)
            ShowBlackMask();
    }
    public void ShowShortTimePrefab(GameObject obj)
    {
        obj.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJFw=="));
        obj.GetComponent<Animation>().Play();
    }
    /// <summary>
    /// Opens the tip box unless the general popup root is active, in which case nothing changes.
    /// The icon is scaled to its sprite's inner size, a null title hides the title label, a null
    /// recvObject sends the confirm click to this object's default handler, and a null buttonName
    /// uses a text looked up from GlobalData.ResultTextLoad.
    /// </summary>
    public void OpenTipBox(string title, string sprIcon, string text, string buttonName, GameObject recvObject, string recvFunc)
    {
        if (true == popup.root.active)
            return;

        InActivePopupBox();
        tipBox.infoLabel.text = text;
        UISprite tipUiSprite = tipBox.iconSprite;
        tipUiSprite.spriteName = sprIcon;
        tipUiSprite.transform.localScale = new Vector3(tipUiSprite.sprite.inner.width, tipUiSprite.sprite.inner.height, (float)gsResources.SoSakPrice("ZACJGA=="));
        tipBox.titleSprite.enabled = 0 != (int)gsResources.SoSakPrice("ZACJGQ==");
        if (title != null)
        {
            tipBox.titleLabel.text = title;
            tipBox.titleLabel.enabled = 0 != (int)gsResources.SoSakPrice("ZACJGg==");
        }
        else tipBox.titleLabel.enabled = 0 != (int)gsResources.SoSakPrice("ZACJHA==");
        var uiBtnMsg = tipBox.confirmButton.GetComponent<UIButtonMessage>();
        if (recvObject == null)
        {
            uiBtnMsg.target = gameObject;
            uiBtnMsg.functionName = "IxWfKos8tmRfhDA6vdt/";
        }
        else
        {
            uiBtnMsg.target = recvObject;
            uiBtnMsg.functionName = recvFunc;
        }
        tipBox.buttonLabel.text = buttonName != null ? buttonName : GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";A"));
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJHQ==");
        // The root is activated first and BoxTip's state is set afterwards, so the recursive call
        // on the root does not overwrite it.
        tipBox.root.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJHg=="));
        tipBox.boxTip.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJIA=="));
        tipBox.root.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    private void BtnProc_TipBox(GameObject obj)
    {
        //! TipBoxTAP.
        if (obj.name == "IkYkPyo/FBUoKD8hLQ==")
        {
            // The tip sprite's new enabled state is one of two looked-up values, chosen by its
            // current state.
            if (true == tipBox.tipSprite.enabled)
                tipBox.tipSprite.enabled = 0 != (int)gsResources.SoSakPrice("ZACJIQ==");
            else tipBox.tipSprite.enabled = 0 != (int)gsResources.SoSakPrice("ZACJIg==");
        }
    }
    //! 무료충전소. 2013.12.2
    public bool CheckFreeBlogPopup(funcRecvPopupReult recvFunc)
    {
        // Shows the free recharge popup only when GetPlayRemainSeconds equals a looked-up value,
        // stores recvFunc and returns true. Otherwise it returns false and leaves recvPopupResult
        // as it was.
        float remainHeart = GlobalData.PHM.GetPlayRemainSeconds();

        if (remainHeart == (float)gsResources.SoSakPrice("ZACJIw=="))
        {
            InActivePopupBox();
            ActiveCam();
            blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJJA==");
            if (null == freeBlogPopup)
            {
                freeBlogPopup = Add_ShortTimePrefab("IkQkFik0PzUuLD8jPiwjMjA8FAs2MjA8Hg=="
                                           , gameObject, "IxWfKos8tmRfhDA6vdt/", out freeBlogLabel);
            }
            int h = 0;
            int m = 0;
            int second = GlobalData.GetBonusPoint();
            // Hours and minutes come from GetBonusPoint. With divisor D and modulus M, h is
            // seconds / D and m is seconds % M, and the hours-only text is used when m is 0. For
            // example, with D and M both 100, a value of 250 gives h 2 and m 50.
            h = second / (int)gsResources.SoSakPrice("ZACJJQ==");
            second %= (int)gsResources.SoSakPrice("ZACJJg==");
            m = second;
            if (0 == second)
                freeBlogLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";E"), h);
            else freeBlogLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";J"), h, m); // 몇시간 몇분 뒤에 충전됩니다.
            freeBlogPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJJw=="));
            freeBlogPopup.GetComponent<Animation>().Play();
            soundMgr.Play("MC8wLzk=");
            recvPopupResult = recvFunc;

            return true;
        }
        return false;
    }
    /// <summary>
    /// Handles the free recharge popup's buttons after closing it. When the heart count of a
    /// looked-up type is zero, the named button reports a looked-up result at once. Otherwise it
    /// shows a restyled timed toast and reports through WaitOpenBlogFunc ten seconds later. Any
    /// other button reports a different looked-up result immediately.
    /// </summary>
    private void BtnProcess_FreeBlog(GameObject obj)
    {
        Close_Popup();
        if (obj.name == "IkM4Kz8uNCo8MSkXMSI=")
        {
            if (GlobalData.PHM.GetHeartCount(((PlayHeartManager.HEART_Type)(int)gsResources.SoSakPrice("ZACJKA==")))
                        == 0)
            {
                recvPopupResult((int)gsResources.SoSakPrice("ZACJKg=="));
            }
            else
            {
                int h = 0;
                int m = 0;
                int second = GlobalData.GetBonusPoint();
                h = second / (int)gsResources.SoSakPrice("ZACJLA==");
                second %= (int)gsResources.SoSakPrice("ZACJLQ==");
                m = second;
                if (0 == second) // 블로그 방문한 후[n]시간 뒤에 충전합니다.
                    SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";O"), h), 5.0f);
                else
                    SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";T"), h, m), 7.0f);
                // These overrides run after SetMessage and replace its scale, colour, background
                // and position for this one toast. The collider is turned off so taps pass
                // through.
                messageLabel.transform.localScale = new Vector3(0.34f, 0.38f, 0);
                messageLabel.color = new Color32((byte)(int)gsResources.SoSakPrice("ZACJLg=="), (byte)(int)gsResources.SoSakPrice("ZACJMA=="), (byte)(int)gsResources.SoSakPrice("ZACJMQ=="), (byte)(int)gsResources.SoSakPrice("ZACJMg=="));
                messageBackground.transform.localScale = new Vector3(45.3f, 26.6f, 0);
                messageBackground.spriteName = "skw_mini_bt_blu";
                messageBox.transform.localPosition = new Vector3(-573.3f, 60f, 0);
                messageBox.GetComponent<BoxCollider>().enabled = false;
                NxSoundMgr.CreateObject().Play("MC8wLzc=");
                // Unity stops this coroutine if this object is deactivated or destroyed, and
                // recvPopupResult is then never called for this click.
                Coroutine c = StartCoroutine(WaitOpenBlogFunc((int)gsResources.SoSakPrice("ZACJNA==")));
            }
        }
        else
        {
            recvPopupResult((int)gsResources.SoSakPrice("ZACJOQ=="));
        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled game time, so the delay stretches when Time.timeScale is
    /// lowered.
    /// </summary>
    IEnumerator WaitOpenBlogFunc(int param)
    {
        yield return new WaitForSeconds(10.0f);
        recvPopupResult(param);
    }
    /// <summary>
    /// Searches by name on each call. Both the popup and the tip box contain a Popup_Info_Text, so
    /// whichever active one Find reaches first is returned.
    /// </summary>
    public UILabel GetPopupLabel()
    {
        return GameObject.Find("Popup_Info_Text").GetComponent<UILabel>();
    }
    /// <summary>
    /// True whenever the popup camera is active, including while only a toast is shown.
    /// </summary>
    public bool isPopup()
    {
        return popupCamera.active;
    }
    /// <summary>
    /// Mirrors the early return in SetMessage: the first looked-up value is returned when the
    /// camera is on but the message box is off.
    /// </summary>
    public bool isPopup2()
    {
        if (true == popupCamera.active)
        {
            if (false == messageBox.active)
                return (int)gsResources.SoSakPrice("ZACJOg==") != 0;
        }
        return (int)gsResources.SoSakPrice("ZACJOw==") != 0;
    }
    /// <summary>
    /// Cancels any pending closeTime, sets the popup camera's active state and resets its scale.
    /// Unlike InActivePopupBox, it leaves the children of popupRoot active.
    /// </summary>
    public void Close_Popup()
    {
        if (closeTime != (float)gsResources.SoSakPrice("ZACJPA=="))
        {
            closeTime = (float)gsResources.SoSakPrice("ZACJPQ==");
            messageBox.GetComponent<BoxCollider>().enabled = 0 != (int)gsResources.SoSakPrice("ZACJPg==");
        }
        popupCamera.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJQQ=="));
        popupCamera.transform.localScale = Vector3.one;

    }
    //! Button of the star, benefit and teach boxes (CategoryLogic): closes them with the popup.
    private void BtnProcess_Recharge(GameObject obj)
    {
        Close_Popup();
    }
    private void BtnProc_ClosePopup()
    {
        Close_Popup();
    }
    public void ShowBlackMask()
    {
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJQg==");
    }
    /// <summary>
    /// Sets only the camera. ActiveCam(bool) also sets the black mask.
    /// </summary>
    public void ActiveCam()
    {
        popupCamera.active = 0 != (int)gsResources.SoSakPrice("ZACJRA==");
    }
    public void ActiveCam(bool bBlackMask)
    {
        popupCamera.active = 0 != (int)gsResources.SoSakPrice("ZACJRQ==");
        blackMask.active = bBlackMask;
    }
    /// <summary>
    /// Cancels a pending timer and deactivates every active child of popupRoot, including cached
    /// prefabs, ad UI and a portrait slot parked there. Every Open method calls it first, so only
    /// one popup is up at a time.
    /// </summary>
    public void InActivePopupBox()
    {
        if (closeTime != (float)gsResources.SoSakPrice("ZACJRg=="))
        {
            closeTime = (float)gsResources.SoSakPrice("ZACJSA==");
            messageBox.GetComponent<BoxCollider>().enabled = 0 != (int)gsResources.SoSakPrice("ZACJSQ==");
        }
        for (int ifoo = 0; ifoo < popupRoot.GetChildCount(); ++ifoo)
        {
            GameObject obj = popupRoot.GetChild(ifoo).gameObject;
            if (obj.active)
                obj.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJSg=="));
        };
        popupCamera.transform.localScale = Vector3.one;
    }

    //! 네트워크에러.
    private void SetNetworkError()
    {
        // Shared first step of every network error variant. It clears other popups, shows the
        // error panel with a full-screen collider and its animation, removes any portrait and
        // plays the negative sound. Each variant then chooses its sub-panels and texts.
        InActivePopupBox();
        ActiveCam();
        networkErrorPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJTA=="));
        float smallSideRatio = Screen.width > Screen.height ? Screen.height : Screen.width;
        float largeSideSize = Screen.width < Screen.height ? Screen.height : Screen.width;
        float re = smallSideRatio / largeSideSize * (float)gsResources.SoSakPrice("ZACJTQ==");
        networkErrorPanel.transform.localPosition = Vector3.zero;
        networkErrorPanel.GetComponent<BoxCollider>().size = colliderSize;
        networkErrorPanel.GetComponent<Animation>().Play();
        InActivePortrait();
        UISound_Negative();
    }
    // 네트워크 에러.
    public void OpenNetworkError(string msg)
    {
        SetNetworkError();
        errorConfirmPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJTg=="));

        // When server messages are allowed, a null or empty msg still falls back to
        // defaultErrorMsg.
        if (false != showServerErrorMsg)
        {
            if (msg != null && msg != string.Empty)
                errorLabel.text = msg;
            else errorLabel.text = defaultErrorMsg;
        }
        else
        {
            errorLabel.text = defaultErrorMsg;
        }
        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJUA==");
    }
    //! 네트워크 에러.
    public void OpenNetworkError(string msg, string xmlError)
    {
        // The raw xmlError is logged before any parsing.
        GlobalData.Log("IkMgChAgNh4CHSlTOzY0ER8IOzEeEg4UNiE=" + xmlError);
        SetNetworkError();
        errorConfirmPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJUQ=="));

        // xmlError must not be null, because IndexOf is called on it.
        int testIds = xmlError.IndexOf("IkU/PiEl");
        // When the marker is found at or after the looked-up index, the label shows xmlError from
        // a looked-up offset past the marker, ignoring msg and showServerErrorMsg. Otherwise the
        // same rules as the one-argument overload apply.
        if (testIds >= (int)gsResources.SoSakPrice("ZACJUg=="))
        {
            msg = xmlError.Substring(testIds + (int)gsResources.SoSakPrice("ZACJVA=="));
            errorLabel.text = msg;
        }
        else
        {
            if (false != showServerErrorMsg)
            {
                if (msg != null && msg != string.Empty)
                    errorLabel.text = msg;
                else errorLabel.text = defaultErrorMsg;
            }
            else
            {
                errorLabel.text = defaultErrorMsg;
            }
        }
        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJVQ==");
    }
    //! restart & quit. 2012.08.17
    public void OpenNetworkError_Confirm(string errorMsg, string WarningMsg, bool bConfirmToQuit)
    {
        // Question layout. errorMsg goes to the comment label, falling back to defaultErrorComment
        // when empty, and WarningMsg goes to the main label. bConfirmToQuit decides whether OK
        // quits.
        SetNetworkError();
        errorQuestionPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJVg=="));
        errorOkButton.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJVw=="));
        if (errorMsg != null && errorMsg != string.Empty)
            errorCommentLabel.text = errorMsg;
        else errorCommentLabel.text = defaultErrorComment;
        if (WarningMsg != null && WarningMsg != string.Empty)
            errorLabel.text = WarningMsg;
        else errorLabel.text = WarningMsg;
        confirmToQuit = bConfirmToQuit;
        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJWA==");
    }
    //! 네트워크 에러 - 재시작요청. 2013.03.18.
    public void OpenNetworkError_Restart(string errorMsg, string WarningMsg)
    {
        // Restart layout. It adjusts the question panel's position and two named children of the
        // error panel, sets the comment label's line width and the black mask, then fills the
        // texts as the confirm variant does.
        SetNetworkError();
        errorOkButton.active = 0 != (int)gsResources.SoSakPrice("ZACJWQ==");
        errorOkButton.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJWg=="));
        errorConfirmPanel.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJXA=="));
        errorQuestionPanel.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACJXQ=="), (float)gsResources.SoSakPrice("ZACJXg=="), (float)gsResources.SoSakPrice("ZACJYA=="));
        // Only direct children with the two given names are adjusted: the first gets a new scale
        // and the second a new position.
        for (int ifoo = 0; ifoo < networkErrorPanel.transform.GetChildCount(); ++ifoo)
        {
            Transform childObj = networkErrorPanel.transform.GetChild(ifoo);
            if (childObj.name == "IkYkHi0+A0osKDI=")
                childObj.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJYQ=="), (float)gsResources.SoSakPrice("ZACJYg=="), (float)gsResources.SoSakPrice("ZACJZA=="));
            else if (childObj.name == "IkYkHiguGDI=")
                childObj.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACJZQ=="), (float)gsResources.SoSakPrice("ZACJZg=="), (float)gsResources.SoSakPrice("ZACJaA=="));
        };
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJaQ==");
        errorCommentLabel.lineWidth = (int)gsResources.SoSakPrice("ZACJag==");
        if (errorMsg != null && errorMsg != string.Empty)
            errorCommentLabel.text = errorMsg;
        else errorCommentLabel.text = defaultErrorComment;
        if (WarningMsg != null && WarningMsg != string.Empty)
            errorLabel.text = WarningMsg;
        else errorLabel.text = WarningMsg;
        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJbA==");
    }
    /// <summary>
    /// Acts on the error panel's buttons only while networkErrorBusy is false. Restart, quit and OK
    /// set the flag again after acting. For every name, unknown ones included, the popup camera
    /// gets its looked-up state and the click sound plays.
    /// </summary>
    private void Btn_NetworkError(GameObject obj)
    {
        if (false == networkErrorBusy)
        {
            if (obj.name != null)
            {
                switch (obj.name)
                {
                    case "IkUnAys9Hj8=":
                        RestartPlay();
                        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJbQ==");
                        break;
                    // Assets are released before Application.Quit. Quit does nothing in the
                    // editor, so the lines after it still run there.
                    case "IkU8GzUgMyY5JQ==":
                        ReleaseAsset();
                        Application.Quit();
                        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJbg==");
                        break;
                    // OK quits only when the last OpenNetworkError_Confirm asked for it. Otherwise
                    // the button only closes the panel.
                    case "IkU8ND8/":
                        if (confirmToQuit)
                            Application.Quit();
                        networkErrorBusy = 0 != (int)gsResources.SoSakPrice("ZACJcA==");
                        break;
                    default: { break; }
                }
            }
            popupCamera.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJcQ=="));
            NxSoundMgr.CreateObject().Play("MC8wLzc=");
        }
    }
    //! for release all assets.
    private void ReleaseAsset()
    {
        // Releases the ad bundle and the popup cache, then asks CategoryLogic, when its object
        // exists, to release its own assets.
        ReleaseAdAsset();
        GameObject obj = GameObject.Find("IkQnFgIzFg8lLz8c");
        if (obj != null)
        {
            CategoryLogic category = obj.GetComponent<CategoryLogic>();
            category.ReleaseAsset();
        }
    }
    private void RestartPlay()
    {
        // Restarting is handed to the Android plugin manager's singleton.
        SOLMEVIAAndroidPluginManager.Instance().ReStart();
    }
    /// <summary>
    /// Starts an asynchronous scene load, keeps the operation in loadLevelOp and waits for it to
    /// finish.
    /// </summary>
    IEnumerator LoadLevelTitle()
    {
        loadLevelOp = Application.LoadLevelAsync("IlNOPg8h");
        GlobalData.Log("IkYpTE0sNh8TFg==");
        yield return loadLevelOp;
    }
    public delegate void ExcuteLoadAdUI();
    /// <summary>
    /// The pending callback runs only once. A second LoadAd before the download ends replaces it.
    /// </summary>
    private ExcuteLoadAdUI loadAdCallback;
    /// <summary>
    /// Loads the ad bundle once and calls the callback when it is ready. The first call starts the
    /// download, and SetAdUI then runs the callback. Later calls run the callback at once; while
    /// the first download is still running, CreateAdUI returns null because adBundle is not set
    /// yet.
    /// </summary>
    public void LoadAd(ExcuteLoadAdUI excuteLoadAdUI)
    {
        loadAdCallback = excuteLoadAdUI;
        if (adBundleLoader == null)
        {
            adBundleLoader = new LoadAssetBundleData();
            StartCoroutine(adBundleLoader.Load((string)gsResources.SoSakPrice("ZACJcg==")
            , SetAdUI));
        }
        else
        {
            ExcuteLoadadUIDelegate();
        }
    }
    private void SetAdUI(WWW WWW)
    {
        // The bundle is taken from the finished request, and CreateAdUI loads ad prefabs from it.
        adBundle = WWW.assetBundle;
        ExcuteLoadadUIDelegate();
    }
    private void ExcuteLoadadUIDelegate()
    {
        // Cleared after the call, so each LoadAd triggers the callback only once.
        if (loadAdCallback != null)
        {
            loadAdCallback();
            loadAdCallback = null;
        }
    }
    /// <summary>
    /// Returns an existing popupRoot child with this name if there is one, otherwise instantiates
    /// the prefab from the bundle. Returns null when the bundle is not loaded or does not contain
    /// the prefab. A new object is placed and sized like the other popups and kept in adUIObject.
    /// </summary>
    public GameObject CreateAdUI(string prefabname)
    {
        if (adBundle == null)
        {
            return null;
        }
        for (int ifoo = 0; ifoo < popupRoot.GetChildCount(); ++ifoo)
        {
            if (popupRoot.GetChild(ifoo).name == prefabname)
            {
                return popupRoot.GetChild(ifoo).gameObject;
            }
        };
        GameObject obj = adBundle.Load(prefabname, typeof(GameObject)) as GameObject;
        if (obj == null)
        {
            return null;
        }
        GameObject adObj = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
        if (adObj == null)
        {
            return null;
        }
        adUIObject = adObj;
        adUIObject.transform.parent = popupRoot;
        adUIObject.transform.localScale = Vector3.one;
        adUIObject.transform.localPosition = Vector3.zero;
        adUIObject.name = prefabname;
        BoxCollider collider = adUIObject.GetComponent<BoxCollider>();
        if (collider != null)
            collider.size = colliderSize;
        return adUIObject;
    }
    /// <summary>
    /// Drops the loader so the next LoadAd downloads again. Unload(false) frees the bundle but
    /// keeps objects already instantiated from it. The prefab cache is also cleared and set to
    /// null.
    /// </summary>
    public void ReleaseAdAsset()
    {
        if (adBundleLoader != null)
        {
            adBundleLoader = null;
        }
        if (adBundle != null)
        {
            adBundle.Unload(false);
            adBundle = null;
        }
        if (prefabCache != null)
        {
            prefabCache.Clear();
            prefabCache = null;
        }
    }

    /// <summary>
    /// Queue of events shown one after another. RecvFunc_LoadAd shows entry 0, and
    /// BtnProc_EventActiveBox removes it.
    /// </summary>
    List<ActiveEvent.EventDESIGN> eventList;
    /// <summary>
    /// Replaces the queue and shows its first entry once the ad bundle is ready. Any callback
    /// stored earlier in recvEventBox is kept.
    /// </summary>
    public void RecvFunc_EventActive(List<ActiveEvent.EventDESIGN> list)
    {
        eventList = list;
        LoadAd(RecvFunc_LoadAd);
    }

    public delegate void ExcuteRecvEventBox(int idx, bool bConfirm);
    ExcuteRecvEventBox recvEventBox;
    /// <summary>
    /// Also stores the callback that is reached when an event's aap equals the receive value.
    /// </summary>
    public void RecvFunc_EventActive(List<ActiveEvent.EventDESIGN> list, ExcuteRecvEventBox recvFunc)
    {
        eventList = list;
        recvEventBox = recvFunc;
        LoadAd(RecvFunc_LoadAd);
    }
    /// <summary>
    /// The list must be non-empty, since entry 0 is read. Nothing is shown when the bundle lacks
    /// that entry's prefab.
    /// </summary>
    void RecvFunc_LoadAd()
    {
        Close_Popup();
        GameObject adPrefab = CreateAdUI(eventList[0].aan);
        if (adPrefab != null)
        {
            ActiveEvent.OpenEventActiveBox(adPrefab, eventList[0], this, portraitMgr, gameObject, "IxWfKos8tmRfhDA6vdt/");
            soundMgr.Play("MC8wLzk=");
        }
    }

    System.Collections.Generic.List<ActiveEvent.EventDESIGN> singleEventList;
    /// <summary>
    /// Used for a single event and as the reply target of ActiveEvent.ReqEventActive. It hides the
    /// loading indicator first.
    /// </summary>
    public void RecvFunc_EventActiveSingle(System.Collections.Generic.List<ActiveEvent.EventDESIGN> list)
    {
        if (null != netLoad)
            netLoad.Net_LoadingOFF();

        singleEventList = list;
        LoadAd(RecvFunc_LoadAdSingle);
    }
    /// <summary>
    /// Read when the event queue runs out, to decide whether the ad assets are released.
    /// </summary>
    public bool keepAdAsset = false;
    void RecvFunc_LoadAdSingle()
    {
        Close_Popup();
        GameObject adPrefab = CreateAdUI(singleEventList[0].aan);
        if (adPrefab != null)
        {
            ActiveEvent.OpenEventActiveBox(adPrefab, singleEventList[0], this, portraitMgr, gameObject, "IxWfKos8tmRfhDA6vdt/");
            soundMgr.Play("MC8wLzk=");
        }
    }
    /// <summary>
    /// Handles the single-event box's buttons. A confirm-type name opens nextQuery if it is set,
    /// then acts on aap: a game-money request, a new event request that closes the popup and
    /// returns, or the recvEventBox callback. A web-view-type name opens the URL held in a named
    /// child label and returns. All remaining cases call BtnProc_EventActiveBox with null, which
    /// closes the popup and advances eventList.
    /// </summary>
    private void BtnProc_EventActiveSingle(GameObject obj)
    {
        // Names are matched with IndexOf against a looked-up bound, so the key only needs to
        // appear somewhere inside the button name.
        if (obj.name.IndexOf("IkYkOjw/KjEw") > (int)gsResources.SoSakPrice("ZACJcg=="))
        {
            if (singleEventList[0].nextQuery != null)
                ShowWebViewReciver(singleEventList[0].nextQuery);
            if (singleEventList[0].aap == (int)gsResources.SoSakPrice("ZACJcw==")) // PARAM URI
                GlobalData.PHM.RequestGameMoney();
            else if (singleEventList[0].aap == (int)gsResources.SoSakPrice("ZACJdA==")) // PARAM GPRC
            {
                if (null != netLoad)
                    netLoad.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";8")));
                // The reply to this request re-enters RecvFunc_EventActiveSingle, which shows the
                // next event box.
                ActiveEvent.ReqEventActive(singleEventList[0].idPosition, RecvFunc_EventActiveSingle);
                Close_Popup();
                return;
            }
            else if (singleEventList[0].aap == (int)gsResources.SoSakPrice("ZACJdQ==")) // PARAM RECV
            {
                if (null != recvEventBox)
                    recvEventBox(singleEventList[0].idPosition, (int)gsResources.SoSakPrice("ZACJdg==") != 0);
            }
        }
        else if (obj.name.IndexOf("IkY3OCYwMD4=") <= (int)gsResources.SoSakPrice("ZACJdw==")
            && obj.name.IndexOf("IkU2OzIpOzY1NiEtNzgsJA==") > (int)gsResources.SoSakPrice("ZACJeA==")) // 광고웹뷰
        {
            // The URL is the text of a child UILabel with a given name on the clicked button.
            for (int ifoo = 0; ifoo < obj.transform.GetChildCount(); ++ifoo)
            {
                Transform tmp = obj.transform.GetChild(ifoo);
                if (tmp.name == "IkYkNj4uLBUoKD8hLQ==") // webview2. Popup_Text
                {
                    string wwwp = tmp.GetComponent<UILabel>().text;
                    ShowWebViewReciver(wwwp);
                    return;
                }
            };
        }
        BtnProc_EventActiveBox(null);
    }
    /// <summary>
    /// Performs the same actions as the single-event handler, but for eventList. After any button
    /// that does not return early, the popup closes and entry 0 is removed. The next entry is shown
    /// while the count is above a looked-up bound. When the queue ends, the ad assets are released
    /// unless keepAdAsset is set.
    /// </summary>
    private void BtnProc_EventActiveBox(GameObject obj)
    {
        if (obj != null)
        {
            if (obj.name.IndexOf("IkYkOjw/KjEw") > (int)gsResources.SoSakPrice("ZACJeQ==")) // 이벤트확인
            {
                if (eventList[0].nextQuery != null)
                    ShowWebViewReciver(eventList[0].nextQuery);
                if (eventList[0].aap == (int)gsResources.SoSakPrice("ZACJeg==")) // PARAM URI
                    GlobalData.PHM.RequestGameMoney();
                else if (eventList[0].aap == (int)gsResources.SoSakPrice("ZACJfA==")) // PARAM GPRC
                {
                    if (null != netLoad)
                        netLoad.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";8")));
                    ActiveEvent.ReqEventActive(eventList[0].idPosition, RecvFunc_EventActiveSingle);
                    Close_Popup();
                    return;
                }
                else if (eventList[0].aap == (int)gsResources.SoSakPrice("ZACJfQ==")) // PARAM RECV
                {
                    if (null != recvEventBox)
                        recvEventBox(eventList[0].idPosition, (int)gsResources.SoSakPrice("ZACJfg==") != 0);
                }
            }
            else if (obj.name.IndexOf("IkY3OCYwMD4=") <= (int)gsResources.SoSakPrice("ZACJfw==")
                && obj.name.IndexOf("IkU2OzIpOzY1NiEtNzgsJA==") > (int)gsResources.SoSakPrice("ZACJgA==")) // 광고웹뷰
            {
                for (int ifoo = 0; ifoo < obj.transform.GetChildCount(); ++ifoo)
                {
                    Transform tmp = obj.transform.GetChild(ifoo);
                    if (tmp.name == "IkYkNj4uLBUoKD8hLQ==") // webview. Popup_Text
                    {
                        string wwwp = tmp.GetComponent<UILabel>().text;
                        ShowWebViewReciver(wwwp);
                        return;
                    }
                };
            }
        }
        // A null obj comes straight here, which is how BtnProc_EventActiveSingle reaches this
        // step.
        Close_Popup();
        eventList.RemoveAt((int)gsResources.SoSakPrice("ZACJgQ=="));
        if (eventList.Count > (int)gsResources.SoSakPrice("ZACJgg=="))
        {
            RecvFunc_LoadAd();
        }
        else if (false == keepAdAsset) // 월드맵에서만 캐싱을 위해 해제 X.
        {
            ReleaseAdAsset();
        }
    }
    /// <summary>
    /// URLs open through CategoryLogic when its object is in the scene, and through
    /// GlobalData.ShowWebView otherwise.
    /// </summary>
    private void ShowWebViewReciver(string url)
    {
        GameObject obj = GameObject.Find("IkQnFgIzFg8lLz8c");
        if (obj != null)
        {
            CategoryLogic category = obj.GetComponent<CategoryLogic>();
            category.ShowWebViewReciver(url);
        }
        else
        {
            GlobalData.ShowWebView(url);
        }
    }

    /// <summary>
    /// Simulates pressing cancel on each active popup under popupRoot that has more than a
    /// looked-up number of children. Children are scanned from a looked-up start index with a
    /// looked-up step. The last UIButtonMessage found is the fallback, and the last one whose name
    /// contains the cancel key is preferred. The chosen message is sent with the button's own
    /// GameObject, as a click would be, and no error is raised if the target lacks the method.
    /// </summary>
    public void ClosePopup_AutoCancel()
    {
        for (int ifoo = 0; ifoo < popupRoot.GetChildCount(); ++ifoo)
        {
            Transform uiBottom = popupRoot.GetChild(ifoo);
            int c = uiBottom.GetChildCount();
            if (uiBottom.gameObject.active)
            {
                if (c > (int)gsResources.SoSakPrice("ZACJgw=="))
                {
                    UIButtonMessage addCancel = null;
                    UIButtonMessage cancel = null;
                    for (int jfoo = (int)gsResources.SoSakPrice("ZACJhA=="); jfoo < c; jfoo += (int)gsResources.SoSakPrice("ZACJhw=="))
                    {
                        Transform uiBtn = uiBottom.GetChild(jfoo);
                        UIButtonMessage uiBtnMsg = uiBtn.GetComponent<UIButtonMessage>();
                        if (uiBtnMsg != null)
                        {
                            addCancel = uiBtnMsg;
                            if (uiBtn.name.IndexOf("IkY3OCYwMD4=") >= (int)gsResources.SoSakPrice("ZACJgg=="))
                                cancel = uiBtnMsg;
                        }
                    }
                    if (cancel != null && cancel.target != null)
                    {
                        cancel.target.SendMessage(cancel.functionName, cancel.gameObject, SendMessageOptions.DontRequireReceiver);
                    }
                    else if (addCancel != null && addCancel.target != null)
                    {
                        addCancel.target.SendMessage(addCancel.functionName, addCancel.gameObject, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        };
    }

    /// <summary>
    /// Applies a named layout variant on top of OpenShortTimePopup. Only one type key is handled,
    /// and any other type does nothing.
    /// </summary>
    public void ShortTimePopup_Layout(string type, int param, string msg, GameObject obj, string btnProc)
    {
        switch (type)
        {
            case "IkM+K24qBiwiKykFIzUrKzk9":
                {
                    OpenShortTimePopup(msg
                                    , GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";I"))
                                    , null, obj, btnProc);
                    // These scales, line limits and positions replace SetDefault's values for this
                    // popup only, because the next OpenShortTimePopup resets them.
                    popup.frameSprite.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJhg=="), (float)gsResources.SoSakPrice("ZACJiA=="), (float)gsResources.SoSakPrice("ZACJiQ=="));
                    popup.infoLabel.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJig=="), (float)gsResources.SoSakPrice("ZACJiw=="), (float)gsResources.SoSakPrice("ZACJjA=="));
                    popup.infoLabel.maxLineCount = (int)gsResources.SoSakPrice("ZACJjQ==");
                    popup.infoLabel.lineWidth = (int)gsResources.SoSakPrice("ZACJjg==");
                    popup.button1.transform.localPosition = new Vector3((float)gsResources.SoSakPrice("ZACJkA=="), (float)gsResources.SoSakPrice("ZACJkQ=="), (float)gsResources.SoSakPrice("ZACJkg=="));
                    popup.button1Sprite.transform.localScale = new Vector3((float)gsResources.SoSakPrice("ZACJlA=="), (float)gsResources.SoSakPrice("ZACJlQ=="), (float)gsResources.SoSakPrice("ZACJlg=="));
                    SetPopupBack((eMSGBACK)(int)gsResources.SoSakPrice("ZACJmA=="));
                    blackMask.active = (int)gsResources.SoSakPrice("ZACJmQ==") != 0;
                    break;
                }
            default: break;
        }
    }
    #region login processing
    public delegate void ICANLoginDelegate(string id, string password);
    ICANLoginDelegate loginCallback;
    private GameObject loginPopup;
    private GameObject loginExtraButton;
    private UIInput loginIdInput;
    private UIInput loginPasswordInput;
    /// <summary>
    /// Builds the login popup once and prefills it with the saved id and password, then sets the
    /// message and stores the callback. The extra button found by name is pointed at another object
    /// found by name, with a fixed function name.
    /// </summary>
    public void OpenICANLogin(string text, ICANLoginDelegate excuteLoginFun)
    {
        InActivePopupBox();
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJmg==");
        if (null == loginPopup)
        {
            loginPopup = Add_ShortTimePrefab("IkM3JwkwJjkjPi8rLToty6aNw6ruqrg="
                                             , gameObject, "IxWfKos8tmRfhDA6vdt/", out popupTextLabel);
            // Find searches the whole scene, so this depends on no other active object having the
            // same name as this button.
            loginExtraButton = GameObject.Find("IkYnDSUw");
            loginExtraButton.GetComponent<UIButtonMessage>().target = GameObject.Find("IkMv");
            loginExtraButton.GetComponent<UIButtonMessage>().functionName = "IkcqCCw5OTUu";
            for (int ifoo = 0; ifoo < loginPopup.transform.GetChildCount(); ++ifoo)
            {
                Transform uiBottom = loginPopup.transform.GetChild(ifoo);
                if (uiBottom.name == "IkU=")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        loginPasswordInput = uiInput.GetComponent<UIInput>();
                        if (loginPasswordInput != null)
                            break;
                    }
                    // The input is switched to password display when the saved password is longer
                    // than a looked-up length.
                    loginPasswordInput.text = GlobalData.LoadPassword();
                    if (GlobalData.LoadPassword().Length > (int)gsResources.SoSakPrice("ZACJmw=="))
                        loginPasswordInput.label.password = 0 != (int)gsResources.SoSakPrice("ZACJnA==");
                }
                else if (uiBottom.name == "IkU0GToFPw==")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        loginIdInput = uiInput.GetComponent<UIInput>();
                        if (loginIdInput != null)
                            break;
                    }
                    loginIdInput.text = GlobalData.LoadLoginId();
                }
            };
        }
        // text replaces the label only when it is longer than a looked-up length. text must not be
        // null.
        if (text.Length > (int)gsResources.SoSakPrice("ZACJnQ=="))
            popupTextLabel.text = text;
        loginCallback = excuteLoginFun;
        loginPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJng=="));
        loginPopup.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    /// <summary>
    /// Closes the camera first. Confirm sends the typed id and password only when both inputs were
    /// found. The other button sends two empty strings.
    /// </summary>
    private void BtnICANLogin(GameObject go)
    {
        Close_Popup();
        switch (go.name)
        {
            case "IkYpCh00MTM1JRo5JxsoLzA=":
                {
                    if (loginCallback != null)
                    {
                        if (loginIdInput != null)
                        {
                            if (loginPasswordInput != null)
                            {
                                loginCallback(loginIdInput.text, loginPasswordInput.text);
                            }
                        }
                    }
                    break;
                }
            case "IkU2NjEys6iWlKSgl6OumqSPpJA=":
                {
                    if (loginCallback != null)
                    {
                        // empty id and password.
                        loginCallback(string.Empty, string.Empty);
                    }
                    break;
                }
        }
    }
    #endregion

    #region registration processing
    private UIInput regIdInput;
    private UIInput regPasswordInput;
    private UIInput regPasswordConfirmInput;
    public delegate void ICANRegistrationDelegate(string id, string password);
    ICANRegistrationDelegate registrationCallback;
    private GameObject registrationPopup;
    /// <summary>
    /// Updated from the checkbox by CheckAgreement. Registration only proceeds while it is true.
    /// </summary>
    private bool agreementChecked = false;
    /// <summary>
    /// Builds the registration popup once: it connects the agreement checkbox to this UI and
    /// locates the id, password and confirm inputs. Later opens only update the text and the
    /// callback.
    /// </summary>
    public void OpenICANRegistration(string text, ICANRegistrationDelegate excuteRegFun)
    {
        InActivePopupBox();
        ActiveCam();
        blackMask.active = 0 != (int)gsResources.SoSakPrice("ZACJnw==");
        if (null == registrationPopup)
        {
            registrationPopup = Add_ShortTimePrefab("IkMjOx82NSwwICYiJyoCrJao1J66prA="
                                           , gameObject, "IxWfKos8tmRfhDA6vdt/", out popupTextLabel);

            UICheckbox uiCheckbox2 =
                GameObject.Find("IkYpCh00MTM6KjsfPz8sJy8wCwsHLDAPKyspJBkoJg==").GetComponent<UICheckbox>();
            // The receiver is found by the name LoadResource gives this instance, so the checkbox
            // reports to this object.
            uiCheckbox2.eventReceiver = GameObject.Find("IlhCPw==");
            for (int ifoo = 0; ifoo < registrationPopup.transform.GetChildCount(); ++ifoo)
            {
                Transform uiBottom = registrationPopup.transform.GetChild(ifoo);
                if (uiBottom.name == "IkU=")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        regPasswordInput = uiInput.GetComponent<UIInput>();
                        if (regPasswordInput != null)
                            break;
                    }
                }
                else if (uiBottom.name == "IkU3NQ88JgY/PyYuLzw0HwU=")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        regPasswordConfirmInput = uiInput.GetComponent<UIInput>();
                        if (regPasswordConfirmInput != null)
                            break;
                    }
                }
                else if (uiBottom.name == "IkU0GToFPw==")
                {
                    for (int jfoo = 0; jfoo < uiBottom.GetChildCount(); ++jfoo)
                    {
                        Transform uiInput = uiBottom.GetChild(jfoo);
                        regIdInput = uiInput.GetComponent<UIInput>();
                        if (regIdInput != null)
                            break;
                    }
                }
            };
        }
        if (text.Length > (int)gsResources.SoSakPrice("ZACJoA=="))
            popupTextLabel.text = text;
        registrationCallback = excuteRegFun;
        registrationPopup.SetActiveRecursively(0 != (int)gsResources.SoSakPrice("ZACJoQ=="));
        registrationPopup.GetComponent<Animation>().Play();
        soundMgr.Play("MC8wLzk=");
    }
    /// <summary>
    /// Confirm without the agreement shows a toast instead. With the agreement, matching passwords
    /// send the id and password to the callback, and a mismatch shows PopupPasswordError. Cancel
    /// sends empty strings. The two remaining buttons open web pages without closing the popup.
    /// </summary>
    private void BtnICANRegistration(GameObject go)
    {
        switch (go.name)
        {
            case "IkU2NjopGCwwNA==":
                {
                    if (false == agreementChecked)
                    {
                        Close_Popup();
                        // The toast text starts with a prefix added in front of the looked-up
                        // message, so SetMessage's first-character style check sees that prefix
                        // rather than the message itself.
                        SetMessage("IkU=" + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";X"))
                                  , (float)gsResources.SoSakPrice("ZACJog=="));
                    }
                    else
                    {
                        if (registrationCallback != null)
                        {
                            Close_Popup();

                            if (regIdInput != null)
                            {
                                if (regPasswordInput != null)
                                {
                                    if (regPasswordConfirmInput != null)
                                    {
                                        // Each input is null-checked in turn, so a missing field
                                        // skips the callback without any message.
                                        if (regPasswordInput.text != regPasswordConfirmInput.text)
                                        {
                                            PopupPasswordError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)(int)gsResources.SoSakPrice(";2")));
                                        }
                                        else if (true == agreementChecked)
                                        {
                                            registrationCallback(regIdInput.text, regPasswordInput.text);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            case "IkUvKywnOz8wLDc=":
                {
                    Close_Popup();
                    if (registrationCallback != null)
                    {
                        // empty id and password.
                        registrationCallback(string.Empty, string.Empty);
                    }
                    break;
                }
            case "IkQwLCwlPyYy":
                {
                    GlobalData.ShowWebView(GlobalData.webLinkURL8);
                    break;
                }
            case "IkRCPzEgMw==":
                {
                    GlobalData.ShowWebView(GlobalData.webLinkURL5);
                    break;
                }
        }
    }
    // 개인정보-약관-동의-체크.
    private void CheckAgreement()
    {
        // Reads the checkbox state again on each event, so agreementChecked matches what is on
        // screen, then plays the click sound when soundMgr exists.
        UICheckbox uiCheckbox2 = GameObject.Find("IkYpCh00MTM6KjsfPz8sJy8wCwsHLDAPKyspJBkoJg==").GetComponent<UICheckbox>();
        agreementChecked = uiCheckbox2.isChecked;
        UnityEngine.Debug.Log("IkMnIyQ4K3I=" + agreementChecked);
        if (null != soundMgr)
        {
            soundMgr.Play("MC8wLzc=");
        }
    }
    #endregion
}
