/*
 * Runs the options screen as a Unity MonoBehaviour. Awake finds the scene objects by name and
 * reads the XML option file into the account flags and a set of per-option state strings. It then
 * draws the on/off buttons from those flags and prepares the tabs, voice list, clause texts and
 * scroll panel; Start afterwards spawns the tutorial object that later calls depend on. UI buttons
 * reach BtnProcess, or a handler passed by name to a popup, and each toggle updates one flag,
 * copies its file text into the matching state string and reorders two sprites. Leaving through
 * QuitOption writes those strings back to the XML file, reports a changed GlobalData.ajx to the
 * server, waits a bounded time for that reply and loads the next scene asynchronously. Server
 * calls come back through Recv_ and Error_ pairs that share retryCount, maxRetryCount and the
 * netLoader loading indicator, while a separate small binary file keeps GlobalData.ajw.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

//-- Generic Unity Related References
using UnityEngine;
using j;


public partial class Option : MonoBehaviour
{
    /// <summary>
    /// Which view the lower scroll panel shows. NoticeBtnProcess and HelpBtnProcess both move it to
    /// NOTICE when a single text is opened. ExitScrollBtnProcess reads it to decide whether Exit
    /// leaves the panel through ScrollObjectActive (MAIN) or sets the list objects again and resets
    /// it to MAIN (NOTICE, HELP).
    /// </summary>
    private enum SCROLLBOX_STATE
    {
        MAIN,
        NOTICE,
        HELP
    };

    private enum TAB_STATE
    {
        SET,
        ALARM,
        TUTORIAL
    }

    /// <summary>
    /// Pending scene load from LoadLevelMyRoom or LoadLevelTitle; those coroutines yield on it, so
    /// they resume only after Unity finishes the load.
    /// </summary>
    private AsyncOperation asyncOperation = null;

    /// <summary>
    /// Root of the option window, found in Awake. Awake switches it once right after the settings
    /// are drawn, and QuitOption switches it again together with the three tab pages.
    /// </summary>
    private GameObject optionBoxParent = null;
    /// <summary>
    /// Label for the gem count, found in InitOption; SyncBtn rewrites its text, so InitOption must
    /// have run before any SyncBtn call.
    /// </summary>
    private UILabel gemLabel;
    /// <summary>
    /// Retry counter shared by several requests. The logout, account, coupon, registration and
    /// block-pack replies reset it, and the retrying Error_ handlers compare it with maxRetryCount
    /// before resending, so requests that overlap count against one common limit.
    /// </summary>
    private int retryCount;
    /// <summary>
    /// Limit for retryCount, read once in the constructor; at or above it the Error_ handlers show
    /// a network error instead of resending.
    /// </summary>
    private int maxRetryCount;

    // - 데이터 파일 위치
    private string optionFilePath;
    /// <summary>
    /// Decimal text of the gem count. InitOption takes it from GlobalData.myAccountInfo.aue,
    /// SyncBtn parses and steps it, and SaveUserGameOption writes it as the first option element,
    /// so it has to stay a parsable integer.
    /// </summary>
    private string gemCount;     // - 보석 상태
    /// <summary>
    /// Each ...State string keeps one option in the text form of the file (see OnOffText).
    /// LoadUserGameOption fills it, the matching toggle method rewrites it, and SaveUserGameOption
    /// writes it unchanged; changing an account flag without updating its string leaves the file as
    /// it was.
    /// </summary>
    private string bgmState;     // - 배경음 상태

    private string effectSoundState;     // - 효과음 상태

    private string vibrationState;     // - 진동 상태

    /// <summary>
    /// File text for GlobalData.myAccountInfo.optionK, rewritten by LowModeOnOff.
    /// </summary>
    private string lowModeState;

    /// <summary>
    /// Voice code that drives the voice label. BtnProc_SelectVoice sets it from a pressed button's
    /// name, or from GlobalData.ajw when called with null, and CompletedVoicePack passes whatever
    /// value it holds when a download ends.
    /// </summary>
    private int selectedVoice = 0;

    /// <summary>
    /// Account flag behind each string: heartPresentState optionD, starPresentState optionE,
    /// messageState optionF, profileState optionG, pushState optionH, data3gState optionI,
    /// memoryState GlobalData.ajx, talkReplyState optionJ. profileFriendState has no flag on this
    /// screen and is only read and written back.
    /// </summary>
    private string heartPresentState;
    private string starPresentState;
    private string messageState;
    private string profileState;
    private string profileFriendState;
    private string pushState;
    private string data3gState;     // - 데이터 3G  사용 여부
    private string memoryState;
    private string talkReplyState;

    /// <summary>
    /// The three tab pages. PushSetBtn, PushAlertBtn and PushTutorialBtn set all three at once,
    /// each with its own constants, and QuitOption sets all three again before leaving.
    /// </summary>
    private GameObject infoParent;
    private GameObject alertParent;
    private GameObject tutorialParent;

    private TAB_STATE tabState = TAB_STATE.SET;

    /// <summary>
    /// Instance of the tutorial prefab created in Start. QuitOption, MoveSceneTitle and the
    /// tutorial buttons call its Tutorial component, so they rely on Start having run and on the
    /// prefab carrying that component.
    /// </summary>
    private GameObject tutorial;
    /// <summary>
    /// Loading indicator found in Awake; requests turn it on, and a reply, NetworkError or a final
    /// failure turns it off.
    /// </summary>
    private NetLoadScript netLoader = null;
    /// <summary>
    /// Range read from constants in the constructor and passed unchanged by Error_sendUpdBlockPack
    /// when it resends the block-pack request.
    /// </summary>
    private int blockPackStart = 0;
    private int blockPackEnd;

    // - Account 초기화
    private GameObject accountParent;
    /// <summary>
    /// Title object switched together with accountParent by ScrollObjectActive.
    /// </summary>
    private GameObject titleRenew = null;

    private List<string> noticeTitles;
    /// <summary>
    /// Objects of the scroll panel found in LoadTextAsset. NoticeBtnProcess switches staticList and
    /// oneCellText, HelpBtnProcess switches namesList and oneCellText, and ExitScrollBtnProcess
    /// sets all three; the label found by oneCellText's name receives the chosen text.
    /// </summary>
    private GameObject staticList;
    private GameObject namesList;
    private GameObject oneCellText;
    private Dictionary<string, string> noticeDic;
    /// <summary>
    /// Maps a help button's label text to its body text for HelpBtnProcess; a label with no entry
    /// leaves the body null.
    /// </summary>
    private Dictionary<string, string> helpDic;
    /// <summary>
    /// voiceGrid is found by name, voiceGridParent is its parent and voiceBox sits three levels
    /// above that, so the voice popup hierarchy must keep this depth of nesting.
    /// </summary>
    private GameObject voiceBox;
    private GameObject voiceGridParent;
    private GameObject voiceGrid;
    /// <summary>
    /// Lower scroll box root; InitButtonTabs switches it only when GlobalData.amb is set.
    /// </summary>
    private GameObject scrollBoxParent;
    /// <summary>
    /// Cameras of the scroll panel. ScrollCmrOnOff switches both, WaitDynamicCamera activates and
    /// re-enables scrollCamera after the panel animation, and DragCameraPosInit finds scrollCamera
    /// again by name, which works only while it is active.
    /// </summary>
    private GameObject scrollCameraBox;

    private GameObject scrollCamera;

    private SCROLLBOX_STATE scrollBoxState = SCROLLBOX_STATE.MAIN;
    /// <summary>
    /// noticeUrls holds the text addresses from the notice reply; noticeTexts gets one entry per
    /// finished download, in the order the downloads finish, which need not match noticeUrls.
    /// NoticeBtnProcess indexes noticeTexts by a button's name, and after a failed request
    /// noticeTexts holds only serverCheckNotice.
    /// </summary>
    private List<string> noticeUrls;
    private List<string> noticeTexts;

    /// <summary>
    /// GlobalData.ajx as it stood when Awake finished loading the file. LoadLevelMyRoom and LogOut
    /// compare the current value with it and send the enable or disable login action only when
    /// MemoOnOff has changed it.
    /// </summary>
    private bool memoryOptionOnOpen = false;

    /// <summary>
    /// Sound manager created in Awake; handlers play their effects through it, so none of them may
    /// run before Awake.
    /// </summary>
    private NxSoundMgr soundMgr = null;
    /// <summary>
    /// Popup helper found in Awake; the coupon, account removal, promotion and voice pack paths
    /// show their messages through it.
    /// </summary>
    private ShortTimeMessage shortTimeMessage = null;
    /// <summary>
    /// Time.time before which Escape is ignored; Update pushes it forward on each accepted press.
    /// </summary>
    private float escapeKeyDelay = 0;
    /// <summary>
    /// Time.time before which the coupon button and the promotion buttons are ignored. The coupon
    /// path sets it on press, and both coupon reply handlers set it again, so a new press waits
    /// until the reply plus the cooldown.
    /// </summary>
    private float buttonDelay = 0;

    /// <summary>
    /// Coupon popup, built on first use by OpenInCouponPopupPopup and reused on later openings.
    /// </summary>
    private GameObject couponPopup;

    /// <summary>
    /// Coupon text field inside couponPopup; it stays null when the child path is not found, and
    /// BrnProc_InCoupon then sends nothing.
    /// </summary>
    private UIInput couponInput = null;
    /// <summary>
    /// Set while a login-setting update is pending; the update's reply and error handlers set it
    /// again, and LoadLevelMyRoom polls it before loading the scene.
    /// </summary>
    private bool isUpdatingUserData = false;

    /// <summary>
    /// Localized names indexed by voice code, built in the constructor; BtnProc_SelectVoice uses
    /// them for codes below this array's length and falls back to voiceItems for larger codes.
    /// </summary>
    private string[] voiceNames;

    /// <summary>
    /// Voice item codes the player holds, built once on the first OpenVoiceBox from
    /// GlobalData.PHM.itemTimes; later changes to itemTimes are not picked up while this screen
    /// lives.
    /// </summary>
    private List<int> ownedVoices = null;
    private GameObject voiceButtonPrefab = null;

    /// <summary>
    /// Buttons created by OpenVoiceBox on its first call that finds owned voices; later calls only
    /// reposition the grid and show the box.
    /// </summary>
    private List<GameObject> voiceButtons = null;

    /// <summary>
    /// Voice code to Voice_ITEM, filled once by SetVoiceItem. OpenVoiceBox makes buttons only for
    /// owned codes found here, and BtnProc_SelectVoice takes item names from here for codes beyond
    /// voiceNames.
    /// </summary>
    private Dictionary<int, Voice_ITEM> voiceItems;

    /// <summary>
    /// Tab sprites and labels found in InitButtonTabs. The Push...Btn methods give the active tab
    /// tabOnSpriteName and tabOnColor and the others the off values, so InitButtonTabs must run
    /// before the first of them.
    /// </summary>
    private UISlicedSprite setTabSprite, alarmTabSprite, tutorialTabSprite;
    private UILabel setTabLabel, alarmTabLabel, tutorialTabLabel;

    /// <summary>
    /// Sprite names and label colors for the two tab states, set in the constructor.
    /// </summary>
    private string tabOnSpriteName;
    private string tabOffSpriteName;
    private Color tabOnColor;
    private Color tabOffColor;

    /// <summary>
    /// One object and one cached text per clause, sized in the constructor. InitClauses fills the
    /// objects; a null text means the clause has not been read yet, and InitTextAssetList and
    /// MenuActive fill it.
    /// </summary>
    private GameObject[] clauseObjects;
    private string[] clauseTexts;

    /// <summary>
    /// Title of the clause panel, found in InitClauses; its parent carries the Animation that
    /// WaitDynamicCamera plays and waits for.
    /// </summary>
    private UILabel clauseTitle;
    /// <summary>
    /// Downloads counted so far by Recv_downTextDataPath; DownLoadNoticeText resets it before
    /// starting.
    /// </summary>
    private int noticeDownloadCount = 0;

    // - 서버와 통신 안될때 임시 공지 (shown in the notice list when the notice request fails)
    private string serverCheckNotice;


    /// <summary>
    /// Runs before Awake, so it only fills plain fields from constants and localized texts and does
    /// no scene lookups. GlobalData.ResultTextLoad must already be loaded when the component is
    /// created.
    /// </summary>
    public Option()
        :
        base()
    {
        maxRetryCount = SelectionStream.ShowForm(77924);

        optionFilePath = string.Empty;
        gemCount = string.Empty;		// - 보석 상태
        bgmState = string.Empty;

        effectSoundState = string.Empty;

        vibrationState = string.Empty;

        lowModeState = string.Empty;

        heartPresentState = string.Empty;
        starPresentState = string.Empty;
        messageState = string.Empty;
        profileState = string.Empty;
        profileFriendState = string.Empty;
        pushState = string.Empty;
        data3gState = string.Empty;     // - 데이터 3G  사용 여부
        memoryState = string.Empty;
        talkReplyState = string.Empty;

        blockPackStart = SelectionStream.ShowForm(77928);
        blockPackEnd = SelectionStream.ShowForm(77932);

        noticeTitles = new List<string>();
        noticeDic = new Dictionary<string, string>();
        helpDic = new Dictionary<string, string>();

        noticeUrls = new List<string>();
        noticeTexts = new List<string>();

        // voiceNames is sized from one constant and six entries are set at constant indices.
        // Entries not set stay null, and BtnProc_SelectVoice then leaves the voice label text as
        // it is for those codes.
        string[] b = new string[SelectionStream.ShowForm(77936)];
        b[SelectionStream.ShowForm(77940)] = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend241);
        b[SelectionStream.ShowForm(77948)] = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend242);
        b[SelectionStream.ShowForm(77956)] = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend243);
        b[SelectionStream.ShowForm(77964)] = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend244);
        b[SelectionStream.ShowForm(77972)] = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend245);
        b[SelectionStream.ShowForm(77980)] = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend246);
        voiceNames = b;

        tabOnSpriteName = PaneLoader.ShowForm(36120);
        tabOffSpriteName = PaneLoader.ShowForm(36179);
        tabOnColor = UnityEngine.Color.white;
        // Off color of the tab labels, built from four byte constants in red, green, blue, alpha
        // order.
        tabOffColor = new Color32((byte)SelectionStream.ShowForm(77988), (byte)SelectionStream.ShowForm(77992), (byte)SelectionStream.ShowForm(77996), (byte)SelectionStream.ShowForm(78000));

        // Both arrays have their own size constants; the loops in InitClauses, MenuActive and
        // LoadTextAsset use further constants as bounds, and those must stay inside these sizes.
        clauseObjects = new GameObject[SelectionStream.ShowForm(78004)];
        clauseTexts = new string[SelectionStream.ShowForm(78008)];
    }

    /// <summary>
    /// Name and version of the small binary file that LoadGenericOption and SaveGenericOption use;
    /// the reader accepts only the version written here.
    /// </summary>
    private static string genericOptionFileName = PaneLoader.ShowForm(119485);
    private static int genericOptionVersion = SelectionStream.ShowForm(78012);



    /// <summary>
    /// Order matters here. LoadUserGameOption must set the flags before InitOption draws them,
    /// InitButtonTabs must find the tab objects before PushSetBtn colors them, and InitClauses must
    /// find clauseTitle and the clause objects before LoadTextAsset fills them and before
    /// ScrollObjectActive starts WaitDynamicCamera. GameObject.Find returns null for absent or
    /// inactive objects, so each object looked up must be active when Awake runs.
    /// </summary>
    private void Awake()
    {

        // - 해상력에 따른 오브젝트 스케일 조절 (공통)
        gsResources.UpdateNode(PaneLoader.ShowForm(110747), GameObject.Find(PaneLoader.ShowForm(91340)));//"Option_Box_Parent"));

        gsResources.UpdateNode(PaneLoader.ShowForm(110778), GameObject.Find(PaneLoader.ShowForm(110827)));//"Option_Box_Title_On_Renew"));

        gsResources.UpdateNode(PaneLoader.ShowForm(110860), GameObject.Find(PaneLoader.ShowForm(110897)));//"Option_Info_Parent_G"));

        gsResources.UpdateNode(PaneLoader.ShowForm(110918), GameObject.Find(PaneLoader.ShowForm(110957)));//"Option_Alert_Parent_G"));

        gsResources.UpdateNode(PaneLoader.ShowForm(110980), GameObject.Find(PaneLoader.ShowForm(111025)));//"Option_Tutorial_Parent_G"));

        gsResources.UpdateNode(PaneLoader.ShowForm(111054), GameObject.Find(PaneLoader.ShowForm(111087)));//"Option_ButtonCube_Parent"));

        // - 한글 대응
        if (GlobalData.als == true)
        {
            // Runs only when GlobalData.als is set; it rescales each child of one object that
            // carries a UILabel and skips the other children.
            Transform tr = GameObject.Find(PaneLoader.ShowForm(111104)).transform;
            for (int i = SelectionStream.ShowForm(75580); i < tr.GetChildCount(); i += SelectionStream.ShowForm(75596))
            {
                UILabel lb = tr.GetChild(i).GetComponent<UILabel>();
                if (lb != null)
                {
                    lb.transform.localScale = new Vector3(SelectionStream.gpp(75584), SelectionStream.gpp(75588), SelectionStream.gpp(75592));
                }
            }
        }

        // - 네트워크 다이얼로그
        this.netLoader = GameObject.Find(PaneLoader.ShowForm(28207)).GetComponent<NetLoadScript>();//"DataLoader").GetComponent<NetLoadScript>();


        // - 데이터 파일 위치
        string dataPath = string.Empty;
        // Picks the base folder from the integer value of Application.platform. The first group of
        // values, plus OSXEditor, uses Application.dataPath and the second uses
        // persistentDataPath; on any other platform dataPath stays empty and the file name alone
        // becomes optionFilePath.
        if ((int)Application.platform == SelectionStream.ShowForm(75600) || (int)Application.platform == SelectionStream.ShowForm(75604) ||
                    (int)Application.platform == SelectionStream.ShowForm(75608) || Application.platform == RuntimePlatform.OSXEditor)
        {
            dataPath = Application.dataPath + PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == SelectionStream.ShowForm(75612) || (int)Application.platform == SelectionStream.ShowForm(75616))
        {
            dataPath = Application.persistentDataPath + PaneLoader.ShowForm(8434);
        }
        // Full path of the XML option file that LoadUserGameOption reads and SaveUserGameOption
        // writes.
        optionFilePath = dataPath + PaneLoader.ShowForm(84466);//"/UserGameOption.xml";

        // - 비활성화 아이템 취득
        this.optionBoxParent = GameObject.Find(PaneLoader.ShowForm(111127));//"Option_Box_Parent");

        // - 설정값 로드
        this.LoadUserGameOption();

        // - 유저 데이터의 설정값 셋팅
        this.InitOption();

        // - 시작할때 켜주면 옛날에는 버튼이 풀로 나왔으나 지금은 눌려서 기존 이미지 노출로 안보인다. 그래서 켰다 껐다 한번 해주면 된다.
        // - 하지만 한번 하면 클라이언트 이전화면에 잠시 노출되는 부분때문에 껐다가 켜도록 한다.
        this.optionBoxParent.SetActiveRecursively(SelectionStream.ShowForm(75620) != 0);

        // - 설정창
        this.infoParent = GameObject.Find(PaneLoader.ShowForm(110897));//"Option_Info_Parent_G");

        // - 알림설정창
        this.alertParent = GameObject.Find(PaneLoader.ShowForm(110957));//"Option_Alert_Parent_G");

        // - 튜토리얼 메뉴
        this.tutorialParent = GameObject.Find(PaneLoader.ShowForm(111025));//"Option_Tutorial_Parent_G");

        // - Account 초기화
        this.accountParent = GameObject.Find(PaneLoader.ShowForm(111210));//"Option_Account_Parent");

        // accountParent, found just above, also forms the path used to find scrollCameraBox on the
        // next line, so these lookups have to stay in this order.
        this.titleRenew = GameObject.Find(PaneLoader.ShowForm(110827));//"Option_Box_Title_On_Renew");

        // - 스크롤 카메라
        this.scrollCameraBox = GameObject.Find(this.accountParent.name + PaneLoader.ShowForm(111241));//"/ScrollBox_CameraBox");
        this.scrollCamera = GameObject.Find(PaneLoader.ShowForm(111264));//"ScrollTex_Camera");

        // - 하단 스크롤 
        this.scrollBoxParent = GameObject.Find(PaneLoader.ShowForm(111287));//"Option_ScrollBox_Parent");

        // Found by name; its parents are then walked up to reach voiceGridParent and voiceBox.
        this.voiceGrid = GameObject.Find(PaneLoader.ShowForm(111402));//"Option_Voice_Grid_B");
        this.voiceGridParent = voiceGrid.transform.parent.gameObject;
        this.voiceBox = voiceGridParent.transform.parent.parent.parent.gameObject;

        // SetVoiceItem fills voiceItems before BtnProc_SelectVoice needs it. With null,
        // BtnProc_SelectVoice only takes GlobalData.ajw and refreshes the label and buttons, so it
        // does not touch shortTimeMessage or soundMgr, which are set later in Awake; it does write
        // the binary voice file.
        SetVoiceItem();
        BtnProc_SelectVoice(null);


        // After the first voice refresh the voice box is set from a constant; OpenVoiceBox,
        // BtnProc_SelectVoice and the Escape handler switch it later.
        this.voiceBox.SetActiveRecursively(SelectionStream.ShowForm(75624) != 0);

        // Both lists are laid out from constants before the tabs and clauses are set up; they
        // touch only their own objects.
        this.LayoutTutorialList();
        this.LayoutPolicyList();

        this.InitButtonTabs();      // - 탭버튼 초기화

        this.InitClauses();     // - 약관 초기화

        this.PushSetBtn();      // - 버튼 초기화


        // LoadTextAsset needs the clause objects found by InitClauses above; the two scroll calls
        // then set the panel cameras and objects from constants.
        this.LoadTextAsset();       // - 약관 로드
        this.ScrollCmrOnOff(SelectionStream.ShowForm(75628) != 0);     // - 스크롤창 카메라 비활성화
        this.ScrollObjectActive(SelectionStream.ShowForm(75632) != 0);       // - 스크롤창 초기화

        // xs ends up as the longer screen side and ys as the shorter, so the ratio is the same in
        // portrait and landscape. For example, 1280 x 720 and 720 x 1280 both give 1280 / 720,
        // about 1.78, before the constant factor.
        float xs;
        if (Screen.width > Screen.height)
        {
            xs = Screen.width;
        }
        else
        {
            xs = Screen.height;
        }

        float ys;
        if (Screen.width < Screen.height)
        {
            ys = Screen.width;
        }
        else
        {
            ys = Screen.height;
        }

        float best = (xs / ys) * SelectionStream.gpp(75636);
        GameObject backTexture = GameObject.Find(PaneLoader.ShowForm(111425));//"Option_BackTexture");
        // Only the x scale of the back texture follows the screen ratio; y and z come from
        // constants.
        backTexture.transform.localScale = new Vector3(best, SelectionStream.gpp(75640), SelectionStream.gpp(75644));

        // - 효과음 출력
        soundMgr = NxSoundMgr.CreateObject();
        
        // soundMgr is created just above; the open effect plays here once per Awake.
        soundMgr.Play(PaneLoader.ShowForm(40460));//"EffectSound/IGEFFT_OPTION_OPEN");

        // - 서버와 통신 안될때 임시 공지 
        this.serverCheckNotice = PaneLoader.ShowForm(111462);// "원활한 서버점검을 진행중입니다.\n재접속 후 이용해주세요.";

        // - 팝업 메시지 초기화
        shortTimeMessage = GameObject.Find(PaneLoader.ShowForm(16005)).GetComponent<ShortTimeMessage>();      //"ShortTimeMsgRoot").GetComponent<ShortTimeMessage> ();

        // - 유저 정보에 따른 데이터 출력
        memoryOptionOnOpen = GlobalData.ajx;

        // Hides the login button when GlobalData.als is set, on one platform value, or for a guest
        // login; both the recursive switch and the object's own active flag are set. Otherwise the
        // button keeps its place and only its sprite changes.
        GameObject accountLogin = GameObject.Find(PaneLoader.ShowForm(111475));//"Menu_Account_Login");
        if (GlobalData.als || (int)Application.platform == SelectionStream.ShowForm(75648) || GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.GUEST)
        {
            accountLogin.SetActiveRecursively(SelectionStream.ShowForm(75656) != 0);
            accountLogin.active = SelectionStream.ShowForm(75660) != 0;
        }
        else
        {
            UISprite bl = accountLogin.GetComponent<UISprite>();
            bl.spriteName = PaneLoader.ShowForm(111592);
        }
        LayoutLogoutButton();
    }

    /// <summary>
    /// Chooses the icon and colors of the logout button by login type. Guest gets a white
    /// background and a custom text color; Facebook, GACHA and the default case get a custom
    /// background with white text, and any other type falls to the default case.
    /// </summary>
    private void LayoutLogoutButton()
    {
        switch (GlobalData.PHM.loginType)
        {
            case PlayHeartManager.LOGIN_TYPE.GUEST:
                LayoutLogoutButton(
                    PaneLoader.ShowForm(111777),//"cube_window_btn_guestlogout",
                    Color.white,
                    new Color32((byte)SelectionStream.ShowForm(75708), (byte)SelectionStream.ShowForm(75712), (byte)SelectionStream.ShowForm(75716), (byte)SelectionStream.ShowForm(75720)));
                break;
            case PlayHeartManager.LOGIN_TYPE.FACEBOOK:
                LayoutLogoutButton(
                    PaneLoader.ShowForm(111708),//"cube_window_btn_fblogout",
                    new Color32((byte)SelectionStream.ShowForm(75692), (byte)SelectionStream.ShowForm(75696), (byte)SelectionStream.ShowForm(75700), (byte)SelectionStream.ShowForm(75704)),
                    Color.white);
                break;
            case PlayHeartManager.LOGIN_TYPE.GACHA:
                LayoutLogoutButton(
                    PaneLoader.ShowForm(111641),//"cube_window_btn_gglogout",
                    new Color32((byte)SelectionStream.ShowForm(75676), (byte)SelectionStream.ShowForm(75680), (byte)SelectionStream.ShowForm(75684), (byte)SelectionStream.ShowForm(75688)),
                    Color.white);
                break;
            default:
                LayoutLogoutButton(
                    PaneLoader.ShowForm(111836),//"cube_window_btn_nxlogout",
                    new Color32((byte)SelectionStream.ShowForm(75724), (byte)SelectionStream.ShowForm(75728), (byte)SelectionStream.ShowForm(75732), (byte)SelectionStream.ShowForm(75736)),
                    Color.white);
                break;
        }
    }

    /// <summary>
    /// Styles the children of the logout button by name: the icon sprite gets iconName and is
    /// resized, the sliced background gets color and the text sprite gets textColor. Other children
    /// are untouched, and nothing happens when the button is not found.
    /// </summary>
    private void LayoutLogoutButton(string iconName, Color color, Color textColor)
    {
        GameObject obj = GameObject.Find(PaneLoader.ShowForm(111899));//"Menu_Account_LogOut");
        if (obj != null)
        {
            for (int i = SelectionStream.ShowForm(75740); i < obj.transform.GetChildCount(); i += SelectionStream.ShowForm(75760))
            {
                Transform tr = obj.transform.GetChild(i);
                string childName = tr.name;
                if (childName == PaneLoader.ShowForm(88091))//"Face":
                {
                    UISprite bl = tr.GetComponent<UISprite>();
                    bl.spriteName = iconName;
                    gsImage.Resize(bl);
                }
                else if (childName == PaneLoader.ShowForm(63871))//"Back":
                {
                    UISlicedSprite bl = tr.GetComponent<UISlicedSprite>();
                    bl.color = color;
                }
                else if (childName == PaneLoader.ShowForm(103041))//"Text":
                {
                    UISprite bl = tr.GetComponent<UISprite>();
                    bl.color = textColor;
                }
            }
        }
    }

    /// <summary>
    /// Switches both scroll cameras together; both objects are found in Awake, so this must not run
    /// earlier.
    /// </summary>
    private void ScrollCmrOnOff(bool isOn)
    {
        this.scrollCameraBox.camera.enabled = isOn;
        this.scrollCamera.camera.enabled = isOn;
    }

    /// <summary>
    /// Switches the account panel and its title. Only activation also sets the two cameras and
    /// starts WaitDynamicCamera; deactivation leaves the cameras as they are. Each activation
    /// starts its own coroutine, so repeated calls run several at once.
    /// </summary>
    private void ScrollObjectActive(bool isActive)
    {
        this.accountParent.SetActiveRecursively(isActive);
        this.titleRenew.SetActiveRecursively(isActive);

        if (isActive) {

            this.scrollCameraBox.camera.enabled = (SelectionStream.ShowForm(75764) != 0);
            this.scrollCamera.active = (SelectionStream.ShowForm(75768) != 0);

            this.StartCoroutine(WaitDynamicCamera());
        }
    }

    /// <summary>
    /// Plays the Animation on clauseTitle's parent, checks at a fixed interval until it stops, then
    /// brings up scrollCamera and recenters it. Without an Animation the loop is skipped and the
    /// camera comes up at once.
    /// </summary>
    IEnumerator WaitDynamicCamera()
    {
        Transform tr = this.clauseTitle.transform.parent;
        Animation anim = tr.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play();
        }

        while (anim != null)
        {
            yield return new WaitForSeconds(SelectionStream.gpp(127367));

            if (anim.isPlaying == false)
            {
                break;
            }
        }


        // scrollCamera is made active before DragCameraPosInit, which finds it with
        // GameObject.Find and would get null for an inactive object; its enabled state is set
        // before and after that call.
        this.scrollCamera.active = SelectionStream.ShowForm(127375) != 0;
        this.scrollCamera.camera.enabled = SelectionStream.ShowForm(127379) != 0;

        this.DragCameraPosInit();

        this.scrollCamera.camera.enabled = SelectionStream.ShowForm(127383) != 0;
    }

    /// <summary>
    /// Lays out the tutorial list: moves it, gives each row's collider one fixed size, and styles
    /// each row's children by name. The first named child is left as is, the second gets a label
    /// color and scale, and every other child becomes a sliced sprite with fixed scale, sprite name
    /// and position.
    /// </summary>
    private void LayoutTutorialList()
    {
        Transform tr = GameObject.Find(PaneLoader.ShowForm(111930)).transform;
        tr.localPosition = new Vector3(SelectionStream.gpp(75772), SelectionStream.gpp(75776), SelectionStream.gpp(75780));

        for (int i = SelectionStream.ShowForm(75784); i < tr.GetChildCount(); i += SelectionStream.ShowForm(75900))
        {
            Transform line = tr.GetChild(i);
            line.GetComponent<BoxCollider>().size = new Vector3(SelectionStream.gpp(75788), SelectionStream.gpp(75792), SelectionStream.gpp(75796));

            for (int k = SelectionStream.ShowForm(75800); k < line.GetChildCount(); k += SelectionStream.ShowForm(75896))
            {
                Transform obj = line.GetChild(k);
                string objName = obj.name;
                if (objName == PaneLoader.ShowForm(63871))//"back":
                {
                }
                else if (objName == PaneLoader.ShowForm(63935))//"box":
                {
                    (obj.GetComponent<UILabel>()).color = new Color32((byte)SelectionStream.ShowForm(75820), (byte)SelectionStream.ShowForm(75824), (byte)SelectionStream.ShowForm(75828), (byte)SelectionStream.ShowForm(75832));
                    obj.localScale = new Vector3(SelectionStream.gpp(75836), SelectionStream.gpp(75840), SelectionStream.gpp(75844));
                }
                else
                {
                    obj.localScale = new Vector3(SelectionStream.gpp(75848), SelectionStream.gpp(75852), SelectionStream.gpp(75856));
                    (obj.GetComponent<UISlicedSprite>()).spriteName = PaneLoader.ShowForm(111993);
                    obj.localPosition = new Vector3(SelectionStream.gpp(75860), SelectionStream.gpp(75864), SelectionStream.gpp(75868));
                    char[] lineName = line.name.ToCharArray();
                    // Tints the row sprite by one character of the row's own name, masked with a
                    // constant: a zero result takes the custom color, any other result white. A
                    // row name shorter than that index throws IndexOutOfRangeException.
                    if ((lineName[SelectionStream.ShowForm(75872)] & SelectionStream.ShowForm(75876)) == 0)
                    {
                        (obj.GetComponent<UISlicedSprite>()).color = new Color32((byte)SelectionStream.ShowForm(75880), (byte)SelectionStream.ShowForm(75884), (byte)SelectionStream.ShowForm(75888), (byte)SelectionStream.ShowForm(75892));
                    }
                    else
                    {
                        (obj.GetComponent<UISlicedSprite>()).color = UnityEngine.Color.white;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same layout as LayoutTutorialList for the policy list, with its own constants.
    /// </summary>
    private void LayoutPolicyList()
    {
        Transform tr = GameObject.Find(PaneLoader.ShowForm(112034)).transform;
        tr.localPosition = new Vector3(SelectionStream.gpp(75904), SelectionStream.gpp(75908), SelectionStream.gpp(75912));

        for (int i = SelectionStream.ShowForm(75916); i < tr.GetChildCount(); i += SelectionStream.ShowForm(76032))
        {
            Transform line = tr.GetChild(i);
            line.GetComponent<BoxCollider>().size = new Vector3(SelectionStream.gpp(75920), SelectionStream.gpp(75924), SelectionStream.gpp(75928));
            for (int k = SelectionStream.ShowForm(75932); k < line.GetChildCount(); k += SelectionStream.ShowForm(76028))
            {
                Transform obj = line.GetChild(k);
                string objName = obj.name;
                if (objName == PaneLoader.ShowForm(63871))//"back":
                {
                }
                else if (objName == PaneLoader.ShowForm(63935))//"box":
                {
                    (obj.GetComponent<UILabel>()).color = new Color32((byte)SelectionStream.ShowForm(75952), (byte)SelectionStream.ShowForm(75956), (byte)SelectionStream.ShowForm(75960), (byte)SelectionStream.ShowForm(75964));
                    obj.localScale = new Vector3(SelectionStream.gpp(75968), SelectionStream.gpp(75972), SelectionStream.gpp(75976));
                }
                else
                {
                    obj.localScale = new Vector3(SelectionStream.gpp(75980), SelectionStream.gpp(75984), SelectionStream.gpp(75988));
                    (obj.GetComponent<UISlicedSprite>()).spriteName = PaneLoader.ShowForm(111993);
                    obj.localPosition = new Vector3(SelectionStream.gpp(75992), SelectionStream.gpp(75996), SelectionStream.gpp(76000));
                    char[] lineName = line.name.ToCharArray();
                    // The test is the reverse of LayoutTutorialList: here a non-zero masked
                    // character takes the custom color and zero gives white.
                    if ((lineName[SelectionStream.ShowForm(76004)] & SelectionStream.ShowForm(76008)) != 0)
                    {
                        (obj.GetComponent<UISlicedSprite>()).color = new Color32((byte)SelectionStream.ShowForm(76012), (byte)SelectionStream.ShowForm(76016), (byte)SelectionStream.ShowForm(76020), (byte)SelectionStream.ShowForm(76024));
                    }
                    else
                    {
                        (obj.GetComponent<UISlicedSprite>()).color = UnityEngine.Color.white;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Runs after Awake; loads the tutorial prefab, replaces the reference with a new instance and
    /// renames it, so later lookups by that name find the instance.
    /// </summary>
    private void Start()
    {
        // - 튜토리얼 시작  
        this.tutorial = gsResources.Load(PaneLoader.ShowForm(81846));//"Tutorial");
        // Instantiate returns Object; the as-cast yields null if the loaded asset is not a
        // GameObject, and the rename on the next line would then throw.
        this.tutorial = UnityEngine.Object.Instantiate(this.tutorial, new Vector3(SelectionStream.gpp(76036), SelectionStream.gpp(76040), SelectionStream.gpp(76044)), Quaternion.identity) as GameObject;
        this.tutorial.name = PaneLoader.ShowForm(18493);//"Tutorial";

    }

    /// <summary>
    /// Handles the Escape key at most once per delay. The checks run from the innermost popup out:
    /// an active clause popup is closed and nothing else happens; otherwise an active voice box is
    /// closed; otherwise an existing popup object with the lookup name is destroyed; only when none
    /// applies does QuitOption run.
    /// </summary>
    private void Update()
    {
        if (escapeKeyDelay < Time.time)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GameObject menuOption = GameObject.Find(PaneLoader.ShowForm(112113));//"MenuOption");
                GameObject menuClause = GameObject.Find(PaneLoader.ShowForm(112130));//"Menu_Clause");
                // The delay is set before anything is closed, so every accepted press starts the
                // wait even when it only closes a popup.
                escapeKeyDelay = Time.time + SelectionStream.gpp(76052);

                if (menuClause != null)
                {
                    if (menuClause.active == true)
                    {
                        menuClause.SetActiveRecursively(SelectionStream.ShowForm(76056) != 0);
                        return;
                    }
                }

                if (this.voiceBox.active == true)
                {
                    this.voiceBox.SetActiveRecursively(SelectionStream.ShowForm(76060) != 0);
                }
                else if (menuOption != null)
                {
                    // DestroyImmediate removes the object at once, so the next Escape after the
                    // delay no longer finds it and falls through to QuitOption.
                    UnityEngine.Object.DestroyImmediate(menuOption);
                }
                else
                {
                    this.QuitOption();
                }
            }
        }
    }

    /// <summary>
    /// Leaves the screen only when the Tutorial component's eom flag is set; otherwise the request
    /// is ignored. The option file is saved before the pages are switched and the scene load
    /// starts, so the last toggles reach the file.
    /// </summary>
    private void QuitOption()
    {
        if (this.tutorial.GetComponent<Tutorial>().eom == false)
        {
            return;
        }

        // ReleaseTurorial runs before the save; MoveSceneTitle calls it too on the logout path.
        this.tutorial.GetComponent<Tutorial>().ReleaseTurorial();

        this.SaveUserGameOption();

        this.optionBoxParent.SetActiveRecursively(SelectionStream.ShowForm(76064) != 0);
        this.infoParent.SetActiveRecursively(SelectionStream.ShowForm(76068) != 0);
        this.alertParent.SetActiveRecursively(SelectionStream.ShowForm(76072) != 0);
        this.tutorialParent.SetActiveRecursively(SelectionStream.ShowForm(76076) != 0);

        this.StartCoroutine(LoadLevelMyRoom());
    }

    // - 버튼 클릭시 이벤트
    private void BtnProcess(GameObject obj)
    {
        // Dispatches a UI button by its GameObject name, and the first matching name wins. Every
        // branch ends with the close sound at the bottom except the one that opens the scroll
        // panel, which plays its own sound and returns.
        GameObject menuOption = null;
        string btnName = obj.name;

        // - 설정창 나가기
        if (btnName == PaneLoader.ShowForm(63028))//"Back_Btn":
        {
            QuitOption();
        }
        // - 계정 로그 아웃 
        else if (btnName == PaneLoader.ShowForm(112153))//"LogOut_Btn":
        {
            this.LogOut();
        }
        else if (btnName == PaneLoader.ShowForm(112172))//"InitAccount_Btn":
        {
            // Both account buttons call SyncBtn, each with its own constant flag; SyncBtn steps
            // the gem text up or down within its ranges.
            this.SyncBtn(SelectionStream.ShowForm(76276) != 0);
        }
        else if (btnName == PaneLoader.ShowForm(112187))//"DelAccount_Btn":
        {
            this.SyncBtn(SelectionStream.ShowForm(76280) != 0);
        }
        // - [브금] On/Off
        else if (btnName == PaneLoader.ShowForm(112204))//"BackSound_OnOff":
        {
            this.BackBGMOnOff();
        }
        // - [연출음] On/Off
        else if (btnName == PaneLoader.ShowForm(112217))//"EffectSound_OnOff":
        {
            this.EffectBGMOnOff();
        }
        // - [진동] On/Off
        else if (btnName == PaneLoader.ShowForm(112236))//"Vib_OnOff":
        {
            this.VibOnOff();
        }
        // - [목소리] On/Off
        else if (btnName == PaneLoader.ShowForm(112249))//"Voice_OnOff":
        {
            this.VoiceOnOff();
        }
        else if (btnName == PaneLoader.ShowForm(84566))//"LowMode_OnOff":
        {
            LowModeOnOff();
        }
        else if (btnName == PaneLoader.ShowForm(112266))//"BtnHeartPresent_Onoff":
        {
            HeartPresentOnOff();
        }
        else if (btnName == PaneLoader.ShowForm(112297))//"BtnStarPresent_Onoff":
        {
            StarPresentOnOff();
        }
        else if (btnName == PaneLoader.ShowForm(112326))//"BtnMsg_Onoff":
        {
            MsgOnOff();
        }
        else if (btnName == PaneLoader.ShowForm(112339))//"BtnProfile_Onoff":
        {
            ProfileOnOff();
        }
        else if (btnName == PaneLoader.ShowForm(112360))//"BtnTakiTalk_Onoff":
        {
            RythmtokReplyOnOff();
        }
        // - 스케쥴링 알림 설정
        else if (btnName == PaneLoader.ShowForm(112383))
        {
            PushOnOff();
        }
        // - 통신사 데이터 사용 설정
        else if (btnName == PaneLoader.ShowForm(112398))//"Data3gOnOff":
        {
            Data3gOnOff();
        }
        // - 메모리 사용
        else if (btnName == PaneLoader.ShowForm(112417))//"MemoryOnOff":
        {
            MemoOnOff();
        }
        // - 알림 설정 페이지
        else if (btnName == PaneLoader.ShowForm(112432))//"PushSetBtn":
        {
            PushSetBtn();
        }
        else if (btnName == PaneLoader.ShowForm(112445))//"NoticeSetBtn":
        {
            // Opens GlobalData.webLinkURL6 in the web view directly instead of going through
            // BtnAlertList.
            GlobalData.ShowWebView(GlobalData.webLinkURL6);
        }
        // - 알림센터
        else if (btnName == PaneLoader.ShowForm(112476))//"PushAlertBtn":
        {
            PushAlertBtn();
        }
        // - 튜토리얼 설정 페이지
        else if (btnName == PaneLoader.ShowForm(112493))//"PushTutorialSetBtn":
        {
            PushTutorialBtn();
        }
        else if (btnName == PaneLoader.ShowForm(112516))//"BtnNotice_apphelp":
        {
            // These buttons pass a second lookup name to BtnAlertList, which opens the matching
            // web page, clause, popup or notification.
            this.BtnAlertList(PaneLoader.ShowForm(95891));//"HelpCenter_VisitBtn");
        }
        else if (btnName == PaneLoader.ShowForm(112541))//"BtnNotice_Youtube":
        {
            this.BtnAlertList(PaneLoader.ShowForm(113186));
        }
        else if (btnName == PaneLoader.ShowForm(112562))
        {
            this.BtnAlertList(PaneLoader.ShowForm(113203));
        }
        else if (btnName == PaneLoader.ShowForm(112581))//"BtnNotice_Personal":
        {
            this.BtnAlertList(PaneLoader.ShowForm(113218));
        }
        else if (btnName == PaneLoader.ShowForm(112600))//"BtnNotice_Center":
        {
            this.BtnAlertList(PaneLoader.ShowForm(113233));
        }
        // - 버전 확인
        else if (btnName == PaneLoader.ShowForm(112629))//"BtnNotice_Update":
        {
            this.BtnAlertList(PaneLoader.ShowForm(113258));//"HelpCenter_VesionLabel");
        }
        else if (btnName == PaneLoader.ShowForm(112656))
        {
            this.BtnAlertList(PaneLoader.ShowForm(113281));
        }
        else if (btnName == PaneLoader.ShowForm(112683))//"BtnNotice_Player":
        {
            this.BtnAlertList(PaneLoader.ShowForm(75307));
        }
        else if (btnName == PaneLoader.ShowForm(112708))//"BtnNotice_growthReports":
        {
            this.BtnAlertList(PaneLoader.ShowForm(113304));
        }
        // - 튜토리얼
        else if (btnName == PaneLoader.ShowForm(112733))
        {
            // Each tutorial button starts the tutorial object from Start at a different
            // TUTORIALSCENESTATE.
            this.tutorial.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.TSS_MYROOMFIRST);
        }
        else if (btnName == PaneLoader.ShowForm(112756))
        {
            this.tutorial.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.MENUCATEGORY);
        }
        else if (btnName == PaneLoader.ShowForm(112787))
        {
            this.tutorial.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.MENUMUSIC);
        }
        else if (btnName == PaneLoader.ShowForm(112812))
        {
            this.tutorial.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.BACK);
        }
        else if (btnName == PaneLoader.ShowForm(112839))
        {
            this.tutorial.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.PAYMENTSTATUS);
        }
        else if (btnName == PaneLoader.ShowForm(112870))
        {
            this.tutorial.GetComponent<Tutorial>().Init(TUTORIALSCENESTATE.CHILDLOCK);
        }
        // - 약관의 상세설명 팝업을 닫는다.
        else if (btnName == PaneLoader.ShowForm(32967))//"MenuClauseCloseBtn":
        {
            // Destroys the popup created by the version branch of BtnAlertList, which gives it the
            // same lookup name.
            menuOption = GameObject.Find(PaneLoader.ShowForm(112113));//"MenuOption");
            UnityEngine.Object.DestroyImmediate(menuOption);
        }
        // - 스크롤창 버튼
        else if (btnName == PaneLoader.ShowForm(112903))//"ExitScrollBtn":
        {
            // Passes the current scrollBoxState; ExitScrollBtnProcess resets the field when a
            // single text was open.
            ExitScrollBtnProcess(scrollBoxState);
        }
        else if (btnName == PaneLoader.ShowForm(112930))
        {
            // - 버튼 클릭시 소리 
            soundMgr.Play(PaneLoader.ShowForm(32688));//"EffectSound/IGEFFT_OPTION_EVENT");

            this.ScrollObjectActive(SelectionStream.ShowForm(76308) != 0);
            // Returns early, so the close sound at the end does not play after the event sound.
            return;
        }
        else if (btnName == PaneLoader.ShowForm(112953))
        {
            // One named button selects a voice here; the code buttons built by OpenVoiceBox call
            // BtnProc_SelectVoice directly through their UIButtonMessage.
            this.BtnProc_SelectVoice(obj);
        }
        else if (btnName == PaneLoader.ShowForm(112976))//"Voice_Btn":
        {
            this.voiceBox.SetActiveRecursively(SelectionStream.ShowForm(76312) != 0);
        }
        else if (btnName == PaneLoader.ShowForm(112999))//"TableInputBtn":
        {
            // Opens the coupon popup at most once per cooldown; the cooldown is pushed forward
            // before the popup opens.
            if (this.buttonDelay < Time.time)
            {
                this.buttonDelay = Time.time + SelectionStream.gpp(76316);

                this.OpenInCouponPopupPopup();
            }
        }
        else if (btnName == PaneLoader.ShowForm(113022) ||//"Promotion_Login":
                 btnName == PaneLoader.ShowForm(113045) ||//"Promotion_Cancel":
                 btnName == PaneLoader.ShowForm(113068) ||
                 btnName == PaneLoader.ShowForm(113091) ||
                 btnName == PaneLoader.ShowForm(113118) ||
                 btnName == PaneLoader.ShowForm(113153))
        {
            // These promotion buttons check buttonDelay but do not move it. A guest login gets a
            // timed message; any other login opens the registration popup, which is handed
            // RegistCyletixPlay as its callback.
            if (this.buttonDelay < Time.time)
            {
                if (GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.GUEST)
                {
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox8), SelectionStream.gpp(76328));
                }
                else
                {
                    this.shortTimeMessage.OpenRegistCyletix2(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Congress1), this.RegistCyletixPlay);
                }
            }
        }

        // Played after every branch that does not return early, including those that already
        // played another sound.
        soundMgr.Play(PaneLoader.ShowForm(66479));// "EffectSound/IGEFFT_OPTION_CLOSE");
    }

    /// <summary>
    /// Callback given to OpenRegistCyletix2; it shows a timed localized message with its own
    /// duration constant.
    /// </summary>
    private void RegistCyletixPlay()
    {
        this.shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Congress2), SelectionStream.gpp(76340));
    }

    /// <summary>
    /// Clears other popups, shows the popup camera and mask, then shows the coupon popup and plays
    /// its animation. The popup and its input field are looked up only on the first call; later
    /// calls reuse them.
    /// </summary>
    private void OpenInCouponPopupPopup()
    {
        shortTimeMessage.InActivePopupBox();
        this.shortTimeMessage.popupCamera.active = SelectionStream.ShowForm(76344) != 0;
        this.shortTimeMessage.blackMask.active = SelectionStream.ShowForm(76348) != 0;


        if (this.couponPopup == null)
        {
            UILabel label = null;
            // The popup gets this object and a handler name as a string, and its buttons are wired
            // to that method name.
            this.couponPopup = shortTimeMessage.Add_ShortTimePrefab(PaneLoader.ShowForm(113325),//"Option_Sub_Popup",
                this.gameObject,
                PaneLoader.ShowForm(113352),// "BrnProc_InCoupon",
                out label);

            Transform inputBox = ProfileBox.FindChildObject(this.couponPopup.transform, PaneLoader.ShowForm(113385));//"Cherry01/InputBox");
            if (inputBox != null)
            {
                this.couponInput = inputBox.GetComponent<UIInput>();
            }
        }

        this.couponPopup.SetActiveRecursively(SelectionStream.ShowForm(76352) != 0);

        // The popup must carry an Animation component, or Play is called on null and throws.
        this.couponPopup.GetComponent<Animation>().Play();

        // - 버튼 클릭시 소리 
        soundMgr.Play(PaneLoader.ShowForm(33589));// "EffectSound/IGEFFT_OPTION_EVENT");
    }

    /// <summary>
    /// Runs for any button of the coupon popup. The popup closes first, and only a button whose
    /// name contains the lookup text sends a request; an empty input shows a timed message instead.
    /// Otherwise the coupon text goes to the server, with Recv_sendReqEventPartner and
    /// Error_sendReqEventPartner handling the result.
    /// </summary>
    private void BrnProc_InCoupon(UnityEngine.GameObject obj)
    {
        this.shortTimeMessage.Close_Popup();
        if (obj.name.IndexOf(PaneLoader.ShowForm(40862)) >= SelectionStream.ShowForm(76356))
        {
            if (this.couponInput != null)
            {
                if (this.couponInput.text.Length == 0)
                {
                    this.shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Global123), SelectionStream.gpp(76364));
                    return;
                }

                // The indicator goes on before the request; both coupon handlers turn it off.
                this.netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Eventlist1));
                GlobalData.dataProtocol.NavigateNode(PaneLoader.ShowForm(113410),// "Present_mail60", 
                                            this.couponInput.text,
                                            this.Recv_sendReqEventPartner,
                                            this.Error_sendReqEventPartner);
            }
        }
    }

    /// <summary>
    /// The parameter has the same name as the field, and the switch reads the parameter. MAIN
    /// leaves the panel through ScrollObjectActive; NOTICE and HELP set the list objects and
    /// oneCellText from constants and reset the field to MAIN, so the next Exit leaves the panel.
    /// </summary>
    private void ExitScrollBtnProcess(SCROLLBOX_STATE scrollBoxState)
    {
        switch (scrollBoxState)
        {
            case SCROLLBOX_STATE.MAIN:
                this.ScrollObjectActive(SelectionStream.ShowForm(76372) != 0);
                break;

            case SCROLLBOX_STATE.NOTICE:
                this.staticList.SetActiveRecursively(SelectionStream.ShowForm(76376) != 0);
                this.namesList.SetActiveRecursively(SelectionStream.ShowForm(76380) != 0);
                this.oneCellText.SetActiveRecursively(SelectionStream.ShowForm(76384) != 0);
                this.scrollBoxState = SCROLLBOX_STATE.MAIN;
                break;

            case SCROLLBOX_STATE.HELP:
                this.staticList.SetActiveRecursively(SelectionStream.ShowForm(76392) != 0);
                this.namesList.SetActiveRecursively(SelectionStream.ShowForm(76396) != 0);
                this.oneCellText.SetActiveRecursively(SelectionStream.ShowForm(76400) != 0);
                this.scrollBoxState = SCROLLBOX_STATE.MAIN;
                break;
        }
    }

    /// <summary>
    /// The button's name is the index into noticeTexts, so notice buttons must be named 0, 1, 2 and
    /// so on. A non-numeric name throws FormatException and an index past the downloaded texts
    /// throws ArgumentOutOfRangeException. The label is found again by oneCellText's name, so the
    /// first active object with that name receives the text.
    /// </summary>
    private void NoticeBtnProcess(GameObject obj)
    {
        string message = string.Empty;
        int number = Int32.Parse(obj.name);

        message = this.noticeTexts[number];
        this.staticList.SetActiveRecursively(SelectionStream.ShowForm(76408) != 0);
        this.oneCellText.SetActiveRecursively(SelectionStream.ShowForm(76412) != 0);
        GameObject.Find(this.oneCellText.name).GetComponent<UILabel>().text = message;

        this.DragCameraPosInit();

        this.scrollBoxState = SCROLLBOX_STATE.NOTICE;
    }

    /// <summary>
    /// Reads the text of the label under the pressed button, found by a path built from the
    /// button's name, and shows the helpDic entry for that text; a text without an entry leaves the
    /// label null. The state becomes NOTICE, so Exit takes the NOTICE branch of
    /// ExitScrollBtnProcess.
    /// </summary>
    private void HelpBtnProcess(GameObject obj)
    {
        string gameObjName = GameObject.Find(obj.name + PaneLoader.ShowForm(63181)).GetComponent<UILabel>().text;//"/Label").GetComponent<UILabel>().text;
        string textBoom = string.Empty;

        this.helpDic.TryGetValue(gameObjName, out textBoom);

        this.namesList.SetActiveRecursively(SelectionStream.ShowForm(76420) != 0);
        this.oneCellText.SetActiveRecursively(SelectionStream.ShowForm(76424) != 0);
        GameObject.Find(this.oneCellText.name).GetComponent<UILabel>().text = textBoom;

        this.DragCameraPosInit();

        this.scrollBoxState = SCROLLBOX_STATE.NOTICE;
    }

    // - [스크롤창] 가운데 위치로 
    private void DragCameraPosInit()
    {
        // Finds the scroll camera by name, which needs it active, and puts it back at a fixed
        // local position. A SpringPosition moves its object toward target while enabled, so its
        // enabled state is set from a constant and its target is reset to the origin as well.
        GameObject cameraObj = GameObject.Find(PaneLoader.ShowForm(111264));//"ScrollTex_Camera");
        cameraObj.camera.transform.localPosition = new Vector3(SelectionStream.gpp(76432), SelectionStream.gpp(76436), SelectionStream.gpp(76440));

        SpringPosition spring;
        spring = cameraObj.camera.GetComponent<SpringPosition>();
        if (spring != null)
        {
            spring.enabled = SelectionStream.ShowForm(76444) != 0;
            spring.target = UnityEngine.Vector3.zero;
        }
    }

    /// <summary>
    /// Before leaving for the next scene, sends the login setting when GlobalData.ajx differs from
    /// its value at opening, then polls isUpdatingUserData at a fixed interval. The loop ends when
    /// the flag is false or when waitCount passes its limit, so a lost reply delays the scene
    /// change by a bounded number of intervals; the load then starts either way.
    /// </summary>
    private IEnumerator LoadLevelMyRoom()
    {
        // - 메모리 설정이 변경되었으면 서버에 설정을 보낸다.
        if (this.memoryOptionOnOpen != GlobalData.ajx)
        {
            int action;
            if (GlobalData.ajx)
                action = (int)ActionState.ENABLE_LOGIN;
            else
                action = (int)ActionState.DISABLE_LOGIN;

            // The flag is set before the request goes out, so a reply handled during the call is
            // not overwritten afterwards.
            this.isUpdatingUserData = SelectionStream.ShowForm(127415) != 0;
            // The action tells the server whether GlobalData.ajx is now set (ENABLE_LOGIN) or not
            // (DISABLE_LOGIN).
            GlobalData.dataProtocol.ShowForm(action, new NetCommander.RecvFuncXML(this.Recv_sendUpdateUserData), new NetCommander.ErrorFunc(this.Error_sendUpdateUserData));
        }
        else
        {
            this.isUpdatingUserData = SelectionStream.ShowForm(127419) != 0;
        }

        int waitCount = SelectionStream.ShowForm(127423);
        while (this.isUpdatingUserData)
        {
            waitCount += SelectionStream.ShowForm(127427);
            yield return new WaitForSeconds(SelectionStream.gpp(127431));

            if (waitCount > SelectionStream.ShowForm(127439))
            {
                break;
            }
        }

        // Loads the scene asynchronously; yielding on the operation keeps the coroutine alive
        // until the load finishes.
        this.asyncOperation = Application.LoadLevelAsync(PaneLoader.ShowForm(41152));//"MyRoom");
        GlobalData.Log(PaneLoader.ShowForm(41165));//"MainScene Start");
        yield return this.asyncOperation;

        yield break;
    }


    /// <summary>
    /// Reply to the login-setting update; the XML is not read, and only the flag polled by
    /// LoadLevelMyRoom is set.
    /// </summary>
    private void Recv_sendUpdateUserData(string xmlData)
    {
        this.isUpdatingUserData = SelectionStream.ShowForm(76448) != 0;
    }

    /// <summary>
    /// Error of the same update; it only sets the polled flag and does not resend.
    /// </summary>
    private void Error_sendUpdateUserData()
    {
        this.isUpdatingUserData = SelectionStream.ShowForm(76452) != 0;
    }

    /// <summary>
    /// Reports a changed GlobalData.ajx the same way as LoadLevelMyRoom but does not wait for that
    /// reply. It then shows the loading text and sends the logout request, whose result goes to
    /// Recv_sendLogOutDevice and Error_sendLogOutDevice.
    /// </summary>
    private void LogOut()
    {
        // - 계정로그인 설정이 변경되었으면 서버에 설정을 보낸다.
        if (this.memoryOptionOnOpen != GlobalData.ajx)
        {
            int action;
            if (GlobalData.ajx)
                action = (int)ActionState.ENABLE_LOGIN;
            else
                action = (int)ActionState.DISABLE_LOGIN;

            this.isUpdatingUserData = SelectionStream.ShowForm(76464) != 0;
            GlobalData.dataProtocol.ShowForm(action, new NetCommander.RecvFuncXML(this.Recv_sendUpdateUserData), new NetCommander.ErrorFunc(this.Error_sendUpdateUserData));

        }

        // The loading indicator shows a logout text while the request is pending.
        this.netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option296));
        GlobalData.dataProtocol.ToggleDialog(Recv_sendLogOutDevice, Error_sendLogOutDevice);
    }

    // - 부모계정 로그아웃
    private void Recv_sendLogOutDevice(string xmlData)
    {
        // Resets the shared retry counter as soon as any reply arrives, before the reply is
        // checked.
        this.retryCount = SelectionStream.ShowForm(76472);

        // A null reply shows a network error through NetworkError, which also hides the loading
        // indicator.
        if (xmlData == null)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog93));
            GlobalData.Log(PaneLoader.ShowForm(9771));//"recv to null xmlData");
            return;
        }

        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        // With no resolver the parser fetches no external DTDs or entities named in the reply.
        xmlDoc.XmlResolver = null;

        try
        {
            // Malformed XML ends here with an error that carries the raw text; the XmlException
            // does not leave the method.
            xmlDoc.LoadXml(xmlData);
        }
        catch (System.Xml.XmlException)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog94), xmlData);
            return;
        }

        // FirstChild is the first node of the document, so the reply must begin with its root
        // element rather than a declaration. A missing actions or flag node then throws
        // NullReferenceException, and non-numeric text throws FormatException in Int32.Parse.
        System.Xml.XmlNode root = xmlDoc.FirstChild;
        System.Xml.XmlNode actions = root.SelectSingleNode(PaneLoader.ShowForm(9891));//"actions");
        string strActions = actions.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33228)+actions.InnerText);//"actions " + 
        System.Xml.XmlNode flag = root.SelectSingleNode(PaneLoader.ShowForm(9931));//"flag");
        string strFlag = flag.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33304) + strFlag);//"flag " + 

        int actionNumber = Int32.Parse(strActions);
        int flagNumber = Int32.Parse(strFlag);

        // Only when both actions and flag equal their Success values is the device logged out
        // locally; any other pair leaves the screen as it is.
        if (actionNumber == (int)ReturnToAction.Success && flagNumber == (int)ReturnToFlag.Success)
        {
            // Platform logouts depend on the current type: GACHA unregisters through the plugin,
            // one other type has its proxy unauthorized, and the Facebook session is closed for
            // every type.
            if (GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.GACHA)
            {
                SOLMEVIAAndroidPluginManager.Instance().NXUnregister();
            }

            if (GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.AFREECA)
            {
                SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().UnAuthorize();
            }
            
            SOLMEVIAAndroidPluginManager.Instance().CloseFacebookSession();
                    
            // The login type falls back to GUEST and is saved, and three account fields are
            // emptied before the title scene is loaded.
            GlobalData.PHM.loginType = PlayHeartManager.LOGIN_TYPE.GUEST;
            GlobalData.PHM.SaveLoginType();

            GlobalData.myAccountInfo.idPosition = string.Empty;
            GlobalData.myAccountInfo.nameEnabled = string.Empty;
            GlobalData.myAccountInfo.dataCount = string.Empty;

            // MoveSceneTitle starts LoadLevelTitle, whose first step requests the load right away,
            // so the music stop and GlobalData.aic below run after the load was requested.
            this.MoveSceneTitle();
            GlobalMusicManager.sensor.audioSource.Stop();

            GlobalData.aic = SelectionStream.ShowForm(76504);
        }
    }

    /// <summary>
    /// Resends the logout request with the same callbacks until retryCount reaches maxRetryCount;
    /// then it hides the loading indicator and shows the network error.
    /// </summary>
    private void Error_sendLogOutDevice()
    {
        if (this.retryCount < this.maxRetryCount)
        {
            this.retryCount += SelectionStream.ShowForm(76508);
            GlobalData.dataProtocol.ToggleDialog(Recv_sendLogOutDevice, Error_sendLogOutDevice);

        }
        else
        {
            this.netLoader.Net_LoadingOFF();
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog96));
        }
    }

    /// <summary>
    /// Reply to the account removal sent by BtnProc_RevmoeAccount2. The loading indicator goes off
    /// first, then the same null and parse checks as the logout reply run, without the raw text in
    /// the parse error.
    /// </summary>
    private void Recv_sendAccountLeave(string xmlData)
    {
        this.netLoader.Net_LoadingOFF();
        this.retryCount = SelectionStream.ShowForm(76516);

        if (xmlData == null)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog93));
            GlobalData.Log(PaneLoader.ShowForm(9771));//"recv to null xmlData");
            return;
        }

        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (System.Xml.XmlException)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog94));
            return;
        }

        System.Xml.XmlNode root = xmlDoc.FirstChild;
        System.Xml.XmlNode actions = root.SelectSingleNode(PaneLoader.ShowForm(9891));//"actions");
        string strActions = actions.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33228) + actions.InnerText);//"actions " + 

        System.Xml.XmlNode flag = root.SelectSingleNode(PaneLoader.ShowForm(9931));//"flag");
        string strFlag = flag.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33304) + strFlag);//"flag " + 

        int actionNumber = Int32.Parse(strActions);
        // The parsed flag is discarded; non-numeric flag text still throws FormatException here.
        // Only actions decides the outcome.
        Int32.Parse(strFlag);

        // - 계정 제거
        if (actionNumber == (int)ReturnToAction.Success)
        {
            string title = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option216);
            string msg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option217);
            // On success a popup with the localized title and message is shown, routed back to
            // this object by handler name, given the ACCOUNTOUT back action and the black mask;
            // any other action only shows a timed message.
            this.shortTimeMessage.OpenShortTimePopup(title, msg, null, this.gameObject, PaneLoader.ShowForm(113423));
            this.shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.eMSGBACK_ACCOUNTOUT);
            this.shortTimeMessage.ShowBlackMask();
        }
        else
        {
            this.shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option218), SelectionStream.gpp(76548));
        }
    }

    /// <summary>
    /// No retry here, unlike the logout path: one failure hides the indicator and shows the error.
    /// </summary>
    private void Error_sendAccountLeave()
    {
        this.netLoader.Net_LoadingOFF();
        this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog95));
    }

    /// <summary>
    /// Reply to the coupon request. It resets retries, starts the button cooldown and hides the
    /// indicator before looking at the reply, so these happen for null and broken replies too.
    /// </summary>
    private void Recv_sendReqEventPartner(string xmlData)
    {
        this.retryCount = SelectionStream.ShowForm(76556);

        this.buttonDelay = Time.time + SelectionStream.gpp(76560);

        this.netLoader.Net_LoadingOFF();

        if (xmlData == null)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ShortMsg5));
            return;
        }

        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (System.Xml.XmlException)
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog94), xmlData);
            return;
        }

        System.Xml.XmlNode root = xmlDoc.FirstChild;
        System.Xml.XmlNode actions = root.SelectSingleNode(PaneLoader.ShowForm(9891));// "actions");
        string strActions = actions.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33228) + actions.InnerText); //"actions " + actions.InnerText );

        System.Xml.XmlNode flag = root.SelectSingleNode(PaneLoader.ShowForm(9931));//"flag");
        string strFlag = flag.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33304) + strFlag);//"flag " + 

        int actionNumber = Int32.Parse(strActions);
        Int32.Parse(strFlag);


        ShortTimeMessage.eMSGBACK back = ShortTimeMessage.eMSGBACK.NONE;

        // On success an optional node's text is opened in the web view and the popup's back action
        // becomes CLOSE; otherwise it stays NONE.
        if (actionNumber == (int)ReturnToAction.Success)
        {
            System.Xml.XmlNode registData = root.SelectSingleNode(PaneLoader.ShowForm(14097));//"registDate");
            if (registData != null)
            {
                GlobalData.ShowWebView(registData.InnerText);
            }
            back = ShortTimeMessage.eMSGBACK.CLOSE;
        }

        // The message node is shown whether or not the action succeeded, with the back action
        // chosen above; a reply without it shows nothing more.
        System.Xml.XmlNode message = root.SelectSingleNode(PaneLoader.ShowForm(14329));//"message");
        if (message != null)
        {
            shortTimeMessage.OpenShortTimePopup(message.InnerText, null,
                                   GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option213),
                                   null, null);
            this.shortTimeMessage.SetPopupBack(back);
            this.shortTimeMessage.blackMask.active = SelectionStream.ShowForm(76588) != 0;
        }
    }

    private void Error_sendReqEventPartner()
    {
        // A failed coupon request sets the cooldown and takes the loading indicator down. No
        // message is shown.
        this.buttonDelay = Time.time + SelectionStream.gpp(76592);
        this.netLoader.Net_LoadingOFF();
    }


    /// <summary>
    /// Hides the loading indicator, then shows desc through the ShortTimeMessage on the reload
    /// controller object found by name; without that object nothing is shown.
    /// </summary>
    private void NetworkError(string desc)
    {
        this.netLoader.Net_LoadingOFF();

        GameObject reloadController = GameObject.Find(PaneLoader.ShowForm(27508));//"NetReloadController");

        if (reloadController != null)
        {
            reloadController.GetComponent<ShortTimeMessage>().OpenNetworkError(desc);
        }
    }

    /// <summary>
    /// Same as the one-argument overload, but also passes the raw reply text to OpenNetworkError.
    /// </summary>
    private void NetworkError(string desc, string xmlError)
    {
        this.netLoader.Net_LoadingOFF();

        GameObject reloadController = GameObject.Find(PaneLoader.ShowForm(27508));//"NetReloadController");

        if (reloadController != null)
        {
            ShortTimeMessage message = reloadController.GetComponent<ShortTimeMessage>();
            message.OpenNetworkError(desc, xmlError);
        }
    }


    /// <summary>
    /// Clears the login data and releases the tutorial before the title scene load starts;
    /// Recv_sendLogOutDevice calls it after a successful logout.
    /// </summary>
    public void MoveSceneTitle()
    {
        GlobalData.ResetLoginData();

        this.tutorial.GetComponent<Tutorial>().ReleaseTurorial();     // - 튜토리얼 메모리 해제

        this.StartCoroutine(LoadLevelTitle());
    }

    /// <summary>
    /// Starts the async load of the title scene and yields until it finishes.
    /// </summary>
    private IEnumerator LoadLevelTitle()
    {
        this.asyncOperation = Application.LoadLevelAsync(PaneLoader.ShowForm(16833));//"TitleScene");
        GlobalData.Log(PaneLoader.ShowForm(16844));//"before load title1");
        yield return this.asyncOperation;

        yield break;
    }

    /// <summary>
    /// Quits the application; Application.Quit has no effect in the editor.
    /// </summary>
    private void NetworkErrorOKBtn()
    {
        Application.Quit();
    }

    // - [브금] On/Off
    private void BackBGMOnOff()
    {
        // The flag is turned into 0 or 1 and compared with a constant, and the comparison result
        // becomes the new flag. The string field then holds the flag as the file stores it
        // (OnOffText), and SaveUserGameOption writes it as it is.
        GlobalData.myAccountInfo.optionA = (GlobalData.myAccountInfo.optionA ? 1 : 0) == SelectionStream.ShowForm(76596);
        // The string copy is what SaveUserGameOption writes. GlobalData.myAccountInfo.optionA alone would not
        // reach the file.
        this.bgmState = OnOffText(GlobalData.myAccountInfo.optionA);

        // Both sprites stay in place; the state is shown by the pair of depths each branch gives
        // them, since the sprite with the higher depth is drawn on top.
        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(113456)).GetComponent<UISlicedSprite>();//"Option_BackSound_Button_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(113571)).GetComponent<UISlicedSprite>();//"Option_BackSound_Button_Off");

        if (GlobalData.myAccountInfo.optionA == true)
        {
            // Unlike most toggles this one also acts at once, starting or stopping the background
            // music through GlobalMusicManager.
            GlobalMusicManager.InitAssetBGM();
            onGround.depth = SelectionStream.ShowForm(76600);
            offGround.depth = SelectionStream.ShowForm(76604);
        }
        else
        {
            GlobalMusicManager.StopAssetBGM();
            onGround.depth = SelectionStream.ShowForm(76608);
            offGround.depth = SelectionStream.ShowForm(76612);
        }
    }

    // - [연출음] On/Off
    private void EffectBGMOnOff()
    {
        // Same pattern as BackBGMOnOff for optionB and effectSoundState; only the sprites change,
        // with no sound call.
        GlobalData.myAccountInfo.optionB = (GlobalData.myAccountInfo.optionB ? 1 : 0) == SelectionStream.ShowForm(76616);
        this.effectSoundState = OnOffText(GlobalData.myAccountInfo.optionB);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(113688)).GetComponent<UISlicedSprite>();//"Option_EffectSound_Button_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(113809)).GetComponent<UISlicedSprite>();//"Option_EffectSound_Button_Off");

        if (GlobalData.myAccountInfo.optionB == true)
        {
            onGround.depth = SelectionStream.ShowForm(76620);
            offGround.depth = SelectionStream.ShowForm(76624);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(76628);
            offGround.depth = SelectionStream.ShowForm(76632);
        }
    }

    // - [진동] On/Off
    private void VibOnOff()
    {
        // Same pattern for optionC and vibrationState.
        GlobalData.myAccountInfo.optionC = (GlobalData.myAccountInfo.optionC ? 1 : 0) == SelectionStream.ShowForm(76636);
        this.vibrationState = OnOffText(GlobalData.myAccountInfo.optionC);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(113932)).GetComponent<UISlicedSprite>();//"Option_Vib_Button_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(114047)).GetComponent<UISlicedSprite>();//"Option_Vib_Button_Off");

        if (GlobalData.myAccountInfo.optionC == true)
        {
            onGround.depth = SelectionStream.ShowForm(76640);
            offGround.depth = SelectionStream.ShowForm(76644);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(76648);
            offGround.depth = SelectionStream.ShowForm(76652);
        }
    }

    private void LowModeOnOff()
    {
        // Same pattern for optionK and lowModeState; InitOption does not set this pair, so its
        // depths change only here.
        GlobalData.myAccountInfo.optionK = (GlobalData.myAccountInfo.optionK ? 1 : 0) == SelectionStream.ShowForm(76656);
        this.lowModeState = OnOffText(GlobalData.myAccountInfo.optionK);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(114164)).GetComponent<UISlicedSprite>();//"Option_LowMode_Button_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(114281)).GetComponent<UISlicedSprite>();//"Option_LowMode_Button_Off");

        if (GlobalData.myAccountInfo.optionK == true)
        {
            onGround.depth = SelectionStream.ShowForm(76660);
            offGround.depth = SelectionStream.ShowForm(76664);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(76668);
            offGround.depth = SelectionStream.ShowForm(76672);
        }
    }

    // - [목소리] On/Off
    private void VoiceOnOff()
    {
        // Opens the voice list only when GlobalMusicManager.voiceRootPath is set; otherwise the
        // press has no effect.
        if (GlobalMusicManager.voiceRootPath != null)
        {
            this.OpenVoiceBox();
        }
    }

    /// <summary>
    /// With a button, maps its name to an eVOICE code or parses a numeric name (the code buttons
    /// from OpenVoiceBox are named by code), hides the voice box and either plays the voice or
    /// starts the voice pack setup. A name that matches nothing and is not numeric keeps the
    /// previous code. With null, the code comes from GlobalData.ajw. Both paths then redraw the
    /// label and buttons and write the binary file.
    /// </summary>
    private void BtnProc_SelectVoice(GameObject obj)
    {
        if (obj != null)
        {
            this.voiceBox.SetActiveRecursively(SelectionStream.ShowForm(76676) != 0);

            string voiceName = obj.name;
            if (voiceName == PaneLoader.ShowForm(37840))
            {
                this.selectedVoice = (int)eVOICE.HERO;
            }
            else if (voiceName == PaneLoader.ShowForm(114400))
            {
                this.selectedVoice = (int)eVOICE.RIVAL;
            }
            else if (voiceName == PaneLoader.ShowForm(114405))//"Act_Voice_Btn":
            {
                this.selectedVoice = (int)eVOICE.ACTOR;
            }
            else if (voiceName == PaneLoader.ShowForm(114410))//"Skill_Soud_Btn":
            {
                this.selectedVoice = (int)eVOICE.SKILL;
            }
            else if (voiceName == PaneLoader.ShowForm(114415))//"Item_Sound_Btn":
            {
                this.selectedVoice = (int)eVOICE.ITEM;
            }
            else if (voiceName == PaneLoader.ShowForm(114420))//"Pet_Sound_Btn":
            {
                this.selectedVoice = (int)eVOICE.PET;
            }
            else
            {
                int vn;
                if (int.TryParse(obj.name, out vn))
                {
                    this.selectedVoice = vn;
                }
            }

            // When GlobalMusicManager.SetVoiceItem returns true, the background music stops and
            // the first voice plays; otherwise SetupVoicePack runs with the popup helper and
            // loading indicator and calls CompletedVoicePack when it finishes.
            if (GlobalMusicManager.SetVoiceItem(this.selectedVoice))
            {
                GlobalMusicManager.musicBack_.Stop();
                GlobalMusicManager.Instance.OpenVoice(eVOICE.FIRST, SelectionStream.gpp(76736));
            }
            else
            {
                GlobalMusicManager.SetupVoicePack(this.selectedVoice, this.shortTimeMessage, this.netLoader, new NetLoadScript.funcCompleted(this.CompletedVoicePack));
            }
        }
        else
        {
            this.selectedVoice = GlobalData.ajw;
        }


        UISlicedSprite buttonOn = GameObject.Find(PaneLoader.ShowForm(114425)).GetComponent<UISlicedSprite>();//"Option_Voice_ButtonOn");
        UISlicedSprite buttonOff = GameObject.Find(PaneLoader.ShowForm(114544)).GetComponent<UISlicedSprite>();//"Option_Voice_ButtonOff");
        UILabel labelBar = GameObject.Find(PaneLoader.ShowForm(114665)).GetComponent<UILabel>();//"Option_Voice_LabelBar");
        // The label is rescaled from constants on every call before its text is set.
        labelBar.transform.localScale = new Vector3(SelectionStream.gpp(76740), SelectionStream.gpp(76744), SelectionStream.gpp(76748));

        // - 보이스 아이템 텍스트 출력
        if (this.selectedVoice < SelectionStream.ShowForm(76752))
        {
            // Codes below a threshold constant show one fixed localized text. Other codes take
            // their name from voiceNames when the index fits, else from voiceItems; a code in
            // neither, or a null voiceNames entry, leaves the label text unchanged.
            labelBar.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Battle59);
        }
        else
        {
            string cheLabelText = null;
            Voice_ITEM item;
            if (this.selectedVoice < this.voiceNames.Length)
            {
                cheLabelText = this.voiceNames[this.selectedVoice];
            }
            else if (this.voiceItems.TryGetValue(this.selectedVoice, out item))
            {
                cheLabelText = item.name;
            }

            if (cheLabelText != null)
            {
                gsText.LabelPrint(labelBar, SelectionStream.ShowForm(76760), cheLabelText);
            }
        }

        // - 플레이 상태가 아니면 토글상태를 그대로 출력
        if (GlobalData.ajw == 0 || GlobalMusicManager.voiceRootPath == null)
        {
            // When GlobalData.ajw is 0 or no voice root path is set, the buttons and label get one
            // set of enabled states, otherwise the other set. The test reads GlobalData.ajw, not
            // selectedVoice.
            buttonOn.enabled = SelectionStream.ShowForm(76764) != 0;
            buttonOff.enabled = SelectionStream.ShowForm(76768) != 0;
            labelBar.enabled = SelectionStream.ShowForm(76772) != 0;
        }
        else
        {
            buttonOn.enabled = SelectionStream.ShowForm(76776) != 0;
            buttonOff.enabled = SelectionStream.ShowForm(76780) != 0;
            labelBar.enabled = SelectionStream.ShowForm(76784) != 0;
        }

        // Writes GlobalData.ajw, not selectedVoice; this method does not assign GlobalData.ajw, so
        // the file holds whatever value it has at this point. Awake also calls this method, so the
        // file is written on each opening.
        SaveGenericOption();
    }

    private void CompletedVoicePack(bool sucess)
    {
        // Forwards the download result together with the current selectedVoice, which may have
        // changed since the download started.
        GlobalMusicManager.Instance.CompletedVoicePack(sucess, this.selectedVoice, this.shortTimeMessage);
    }

    // - [라인] 셋팅
    private void SetDicVoiceItem(int code, string name, string icon, string path, string uid)
    {
        // Dictionary.Add throws ArgumentException on a repeated code, so the codes SetVoiceItem
        // passes must be distinct.
        Voice_ITEM item = new Voice_ITEM();
        item.Set(code, name, icon, path, uid);

        this.voiceItems.Add(item.code, item);
    }

    // - [라인] 셋팅
    private void SetVoiceBtn(Voice_ITEM item, Transform trans)
    {
        // Writes item.name to the child label and item.icon to the child sprite, chosen by child
        // name, and resizes the sprite to its new image; other children are untouched.
        for (int i = SelectionStream.ShowForm(76788); i < trans.GetChildCount(); i += SelectionStream.ShowForm(76808))
        {
            Transform go = trans.GetChild(i);
            string childName = go.name;

            if (childName == PaneLoader.ShowForm(63935))//"Box":
            {
                go.GetComponent<UILabel>().text = item.name;
            }
            else if (childName == PaneLoader.ShowForm(68896))//"pic":
            {
                UISprite sp = go.GetComponent<UISprite>();
                sp.spriteName = item.icon;
                gsImage.Resize(sp);
            }
        }
    }

    // - 음성 출력
    private void SetVoiceItem()
    {
        // Builds the table once and keeps it on later calls. The four entries have codes from
        // constants and null path and uid, and only codes present here get a button in
        // OpenVoiceBox.
        if (this.voiceItems == null)
        {
            this.voiceItems = new Dictionary<int, Voice_ITEM>();

            // - HERO
            SetDicVoiceItem(SelectionStream.ShowForm(76812), PaneLoader.ShowForm(114790), PaneLoader.ShowForm(114795), null, null);
            // - RIVAL
            SetDicVoiceItem(SelectionStream.ShowForm(76816), PaneLoader.ShowForm(114870), PaneLoader.ShowForm(114795), null, null);
            // - 배우
            SetDicVoiceItem(SelectionStream.ShowForm(76820), PaneLoader.ShowForm(114877), PaneLoader.ShowForm(114795), null, null);
            // - 스킬
            SetDicVoiceItem(SelectionStream.ShowForm(76824), PaneLoader.ShowForm(114882), PaneLoader.ShowForm(114889), null, null);
        }
    }

   
    private void OpenVoiceBox()
    {
        // Collects owned voices once: every key of GlobalData.PHM.itemTimes that
        // PlayHeartManager.IsUsableItemCode accepts, in the dictionary's enumeration order.
        if (this.ownedVoices == null)
        {
            this.ownedVoices = new List<int>();

            foreach (KeyValuePair<int, DateTime> kv in GlobalData.PHM.itemTimes)
            {
                if (PlayHeartManager.IsUsableItemCode(kv.Key))
                {
                    this.ownedVoices.Add(kv.Key);
                }
            }
        }

        // With no owned voices the box is set from a constant and the method returns before any
        // layout or button creation.
        if (this.ownedVoices.Count == 0)
        {
            this.voiceBox.SetActiveRecursively(SelectionStream.ShowForm(76828) != 0);
            return;
        }


        // - [라인] 리스트
        int line = (this.ownedVoices.Count - SelectionStream.ShowForm(76832)) / SelectionStream.ShowForm(76836) + SelectionStream.ShowForm(76840);

        // The row count uses integer division, so it rounds toward zero, and lineHeight is rows
        // times a constant; 3 rows of height h give 3h. lineHeight stretches the top background
        // and moves the grid and bottom piece by lineHeight divided by constants, so the frame
        // grows with the rows.
        float lineHeight = line * SelectionStream.gpp(76844);


        for (int i = SelectionStream.ShowForm(76848); i < this.voiceGridParent.transform.GetChildCount(); i += SelectionStream.ShowForm(76908))
        {
            Transform t = this.voiceGridParent.transform.GetChild(i);
            string childName = t.name;

            if (childName == PaneLoader.ShowForm(89815))//"GridBG_T":
            {
                t.localScale = new Vector3(SelectionStream.gpp(76868), SelectionStream.gpp(76872) + lineHeight, SelectionStream.gpp(76876));
            }
            else if (childName == PaneLoader.ShowForm(111402))//"Option_Voice_Grid_B":
            {
                t.localPosition = new Vector3(SelectionStream.gpp(76880), SelectionStream.gpp(76884) + lineHeight / SelectionStream.gpp(76888), SelectionStream.gpp(76892));
            }
            else if (childName == PaneLoader.ShowForm(114960))//"GridBG_D":
            {
                t.localPosition = new Vector3(SelectionStream.gpp(76896), lineHeight / SelectionStream.gpp(76900), SelectionStream.gpp(76904));
            }
        }


        // - 아이템 채크
        if (this.voiceButtonPrefab == null)
        {
            // The prefab is loaded once and kept for later openings.
            this.voiceButtonPrefab = gsResources.Load(PaneLoader.ShowForm(114981));
        }

        // Buttons are created only on the first opening with owned voices, one per owned code
        // found in voiceItems. Each is named by its code so BtnProc_SelectVoice can parse it, and
        // its UIButtonMessage is given this object and the handler name.
        if (this.voiceButtons == null)
        {
            this.voiceButtons = new List<GameObject>();

            Voice_ITEM item;
            for (int i = SelectionStream.ShowForm(76912); i < this.ownedVoices.Count; i += SelectionStream.ShowForm(76928))
            {
                if (this.voiceItems.TryGetValue(this.ownedVoices[i], out item))
                {
                    GameObject ch = UnityEngine.Object.Instantiate(this.voiceButtonPrefab) as UnityEngine.GameObject;
                    ch.name = this.ownedVoices[i].ToString();
                    ch.transform.parent = this.voiceGrid.transform;
                    ch.transform.localScale = UnityEngine.Vector3.one;
                    ch.transform.localPosition = new UnityEngine.Vector3(SelectionStream.gpp(76916), SelectionStream.gpp(76920), SelectionStream.gpp(76924));

                    UIButtonMessage bt = ch.GetComponent<UIButtonMessage>();
                    bt.target = this.gameObject;

                    bt.functionName = PaneLoader.ShowForm(115058);//"BtnProc_SelectVoice";

                    this.voiceButtons.Add(ch);

                    SetVoiceBtn(item, ch.transform);
                }
            }
        }

        // Reposition lays out the grid's children again, which the newly parented buttons need.
        this.voiceGrid.GetComponent<UIGrid>().Reposition();

        this.voiceBox.SetActiveRecursively(SelectionStream.ShowForm(76932) != 0);
    }

    /// <summary>
    /// Reads the version and, only when it matches genericOptionVersion, the voice code into
    /// GlobalData.ajw. The return value depends only on whether the file exists, so a version
    /// mismatch still returns the exists result and leaves GlobalData.ajw unchanged. A file shorter
    /// than the eight bytes of two Int32 values makes ReadInt32 throw EndOfStreamException.
    /// </summary>
    public static bool LoadGenericOption()
    {
        // The path is GlobalData.userSavePath plus a fixed file name. This binary file is
        // separate from the XML option file, and it holds only the selected voice.
        string fileName = GlobalData.userSavePath + genericOptionFileName;
        FileInfo fi = new FileInfo(fileName);

        if (fi.Exists)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            int version = br.ReadInt32();
            if (version == genericOptionVersion)
            {
                GlobalData.ajw = br.ReadInt32();
            }

            br.Close();
            fs.Close();

            return SelectionStream.ShowForm(76944) != 0;
        }

        return SelectionStream.ShowForm(76948) != 0;
    }

    /// <summary>
    /// Writes two Int32 values, the version and GlobalData.ajw, eight bytes in all. OpenOrCreate
    /// overwrites from the start without truncating, and LoadGenericOption reads only the first
    /// eight bytes.
    /// </summary>
    public static void SaveGenericOption()
    {
        string fileName = GlobalData.userSavePath + genericOptionFileName;

        FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
        BinaryWriter bw = new BinaryWriter(fs);

        bw.Write(genericOptionVersion);
        bw.Write(GlobalData.ajw);

        bw.Close();
        fs.Close();
    }

    private void HeartPresentOnOff()
    {
        // Same pattern for optionD and heartPresentState, followed by AboutBlockPack as in the
        // star and message toggles.
        GlobalData.myAccountInfo.optionD = (GlobalData.myAccountInfo.optionD ? 1 : 0) == SelectionStream.ShowForm(76960);
        this.heartPresentState = OnOffText(GlobalData.myAccountInfo.optionD);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(115097)).GetComponent<UISlicedSprite>();//"Option_Profile_HeartBtn_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(115231)).GetComponent<UISlicedSprite>();//"Option_Profile_HeartBtn_Off");

        if (GlobalData.myAccountInfo.optionD == true)
        {
            onGround.depth = SelectionStream.ShowForm(76964);
            offGround.depth = SelectionStream.ShowForm(76968);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(76972);
            offGround.depth = SelectionStream.ShowForm(76976);
        }

        AboutBlockPack();
    }

    private void StarPresentOnOff()
    {
        // Same pattern for optionE and starPresentState.
        GlobalData.myAccountInfo.optionE = (GlobalData.myAccountInfo.optionE ? 1 : 0) == SelectionStream.ShowForm(76980);
        this.starPresentState = OnOffText(GlobalData.myAccountInfo.optionE);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(115367)).GetComponent<UISlicedSprite>();//"Option_Profile_StarBtn_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(115499)).GetComponent<UISlicedSprite>();//"Option_Profile_StarBtn_Off");

        if (GlobalData.myAccountInfo.optionE == true)
        {
            onGround.depth = SelectionStream.ShowForm(76984);
            offGround.depth = SelectionStream.ShowForm(76988);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(76992);
            offGround.depth = SelectionStream.ShowForm(76996);
        }

        AboutBlockPack();
    }

    // - [응원 메시지] On/Off
    private void MsgOnOff()
    {
        // Same pattern for optionF and messageState.
        GlobalData.myAccountInfo.optionF = (GlobalData.myAccountInfo.optionF ? 1 : 0) == SelectionStream.ShowForm(77000);
        this.messageState = OnOffText(GlobalData.myAccountInfo.optionF);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(115633)).GetComponent<UISlicedSprite>();//"Option_Profile_CheerBtn_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(115748)).GetComponent<UISlicedSprite>();//"Option_Profile_CheerBtn_Off");

        if (GlobalData.myAccountInfo.optionF == true)
        {
            onGround.depth = SelectionStream.ShowForm(77004);
            offGround.depth = SelectionStream.ShowForm(77008);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(77012);
            offGround.depth = SelectionStream.ShowForm(77016);
        }

        AboutBlockPack();
    }
    private void AboutBlockPack()
    {
    }


    // - [프로필] On/Off
    private void ProfileOnOff()
    {
        // Same pattern for optionG and profileState; profileFriendState has no toggle here.
        GlobalData.myAccountInfo.optionG = (GlobalData.myAccountInfo.optionG ? 1 : 0) == SelectionStream.ShowForm(77020);
        this.profileState = OnOffText(GlobalData.myAccountInfo.optionG);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(115865)).GetComponent<UISlicedSprite>();//"Option_Profile_Open_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(115988)).GetComponent<UISlicedSprite>();//"Option_Profile_Open_Off");

        if (GlobalData.myAccountInfo.optionG == true)
        {
            onGround.depth = SelectionStream.ShowForm(77024);
            offGround.depth = SelectionStream.ShowForm(77028);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(77032);
            offGround.depth = SelectionStream.ShowForm(77036);
        }
    }

    // - [타키톡] On/Off
    private void RythmtokReplyOnOff()
    {
        // Same pattern for optionJ and talkReplyState.
        GlobalData.myAccountInfo.optionJ = (GlobalData.myAccountInfo.optionJ ? 1 : 0) == SelectionStream.ShowForm(77040);
        this.talkReplyState = OnOffText(GlobalData.myAccountInfo.optionJ);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(116113)).GetComponent<UISlicedSprite>();//"Option_TakiTalk_Push_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(116238)).GetComponent<UISlicedSprite>();//"Option_TakiTalk_Push_Off");

        if (GlobalData.myAccountInfo.optionJ == true)
        {
            onGround.depth = SelectionStream.ShowForm(77044);
            offGround.depth = SelectionStream.ShowForm(77048);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(77052);
            offGround.depth = SelectionStream.ShowForm(77056);
        }
    }

    // - [스케쥴링 알림]설정 ON/OFF
    private void PushOnOff()
    {
        // Same pattern for optionH and pushState. On one platform value each state also calls
        // SetActivateGCM on the Android plugin, each with its own constant flag.
        GlobalData.myAccountInfo.optionH = (GlobalData.myAccountInfo.optionH ? 1 : 0) == SelectionStream.ShowForm(77060);
        this.pushState = OnOffText(GlobalData.myAccountInfo.optionH);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(116365)).GetComponent<UISlicedSprite>();//"Option_AlertSetting_ScheduleBtn_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(116482)).GetComponent<UISlicedSprite>();//"Option_AlertSetting_ScheduleBtn_Off");
        if (GlobalData.myAccountInfo.optionH == true)
        {
            onGround.depth = SelectionStream.ShowForm(77064);
            offGround.depth = SelectionStream.ShowForm(77068);

            if ((int)Application.platform == SelectionStream.ShowForm(77072))
            {
                SOLMEVIAAndroidPluginManager.Instance().SetActivateGCM(SelectionStream.ShowForm(77076) != 0);
            }
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(77080);
            offGround.depth = SelectionStream.ShowForm(77084);

            if ((int)Application.platform == SelectionStream.ShowForm(77088))
            {
                SOLMEVIAAndroidPluginManager.Instance().SetActivateGCM(SelectionStream.ShowForm(77092) != 0);
            }
        }
    }

    // - [통신사 데이터 사용] 설정 ON/OFF
    private void Data3gOnOff()
    {
        // Same pattern for optionI and data3gState.
        GlobalData.myAccountInfo.optionI = (GlobalData.myAccountInfo.optionI ? 1 : 0) == SelectionStream.ShowForm(77096);
        this.data3gState = OnOffText(GlobalData.myAccountInfo.optionI);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(116601)).GetComponent<UISlicedSprite>();//"Option_3GMemory_On");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(116722)).GetComponent<UISlicedSprite>();//"Option_3GMemory_Off");
        if (GlobalData.myAccountInfo.optionI == true)
        {
            onGround.depth = SelectionStream.ShowForm(77100);
            offGround.depth = SelectionStream.ShowForm(77104);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(77108);
            offGround.depth = SelectionStream.ShowForm(77112);
        }
    }

    // - 메모리 출력 표시
    private void MemoOnOff()
    {
        // This toggle works on GlobalData.ajx instead of an account field. Its change is what
        // LoadLevelMyRoom and LogOut compare with memoryOptionOnOpen and report to the server.
        GlobalData.ajx = (GlobalData.ajx ? 1 : 0) == SelectionStream.ShowForm(77116);
        this.memoryState = OnOffText(GlobalData.ajx);

        UISlicedSprite onGround = GameObject.Find(PaneLoader.ShowForm(116845)).GetComponent<UISlicedSprite>();//"Option_Memory_on");
        UISlicedSprite offGround = GameObject.Find(PaneLoader.ShowForm(116962)).GetComponent<UISlicedSprite>();//"Option_Memory_off");
        if (GlobalData.ajx == true)
        {
            onGround.depth = SelectionStream.ShowForm(77120);
            offGround.depth = SelectionStream.ShowForm(77124);
        }
        else
        {
            onGround.depth = SelectionStream.ShowForm(77128);
            offGround.depth = SelectionStream.ShowForm(77132);
        }
    }

    // - 사용자 설정이 체크되어 있는 정보를 일괄 저장한다.
    private void SaveUserGameOption()
    {
        // Rebuilds the whole option file on each save: declaration, root, a platform node, a game
        // node and one element per option in a fixed order. The element names must match
        // LoadUserGameOption and SaveUserGameOptionDefault; the local variable names here do not
        // say which state each element holds, so go by the field assigned.
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        System.Xml.XmlNode docNode = doc.AppendChild(doc.CreateXmlDeclaration(PaneLoader.ShowForm(18451),//"1.0", 
                                                                              PaneLoader.ShowForm(18458),//"utf-8", 
                                                                              string.Empty));

        System.Xml.XmlNode root = doc.CreateElement(string.Empty, PaneLoader.ShowForm(8480), string.Empty);
        // - Declare the root element.
        doc.AppendChild(root);

        System.Xml.XmlElement androidDataPath = doc.CreateElement(PaneLoader.ShowForm(84495));    //"android");
        root.AppendChild(androidDataPath);

        // The game node uses the same lookup key as the scene name in LoadLevelMyRoom, and
        // LoadUserGameOption builds its path from the same two keys.
        System.Xml.XmlElement element = doc.CreateElement(PaneLoader.ShowForm(41152));
        androidDataPath.AppendChild(element);

        System.Xml.XmlElement gem = doc.CreateElement(PaneLoader.ShowForm(84516));
        // gemCount comes first and is written as its decimal text.
        gem.InnerText = this.gemCount;
        element.AppendChild(gem);

        System.Xml.XmlElement data3G = doc.CreateElement(PaneLoader.ShowForm(6062));
        data3G.InnerText = this.bgmState;
        element.AppendChild(data3G);

        System.Xml.XmlElement vibrate = doc.CreateElement(PaneLoader.ShowForm(84534));
        vibrate.InnerText = this.effectSoundState;
        element.AppendChild(vibrate);

        System.Xml.XmlElement fact = doc.CreateElement(PaneLoader.ShowForm(84547));
        fact.InnerText = this.vibrationState;
        element.AppendChild(fact);

        System.Xml.XmlElement cooltok = doc.CreateElement(PaneLoader.ShowForm(84566));
        cooltok.InnerText = this.lowModeState;
        element.AppendChild(cooltok);

        System.Xml.XmlElement innerId = doc.CreateElement(PaneLoader.ShowForm(84592));
        innerId.InnerText = this.heartPresentState;
        element.AppendChild(innerId);

        System.Xml.XmlElement msg = doc.CreateElement(PaneLoader.ShowForm(84619));
        msg.InnerText = this.starPresentState;
        element.AppendChild(msg);

        System.Xml.XmlElement msg2 = doc.CreateElement(PaneLoader.ShowForm(84644));
        msg2.InnerText = this.messageState;
        element.AppendChild(msg2);

        System.Xml.XmlElement profile = doc.CreateElement(PaneLoader.ShowForm(84659));
        profile.InnerText = this.profileState;
        element.AppendChild(profile);

        System.Xml.XmlElement profileFriend = doc.CreateElement(PaneLoader.ShowForm(84723));
        profileFriend.InnerText = this.profileFriendState;
        element.AppendChild(profileFriend);

        System.Xml.XmlElement profileLog = doc.CreateElement(PaneLoader.ShowForm(84674));
        profileLog.InnerText = this.pushState;
        element.AppendChild(profileLog);

        System.Xml.XmlElement tokLog = doc.CreateElement(PaneLoader.ShowForm(84683));
        tokLog.InnerText = this.data3gState;
        element.AppendChild(tokLog);

        System.Xml.XmlElement tokReply = doc.CreateElement(PaneLoader.ShowForm(84736));
        // memoryState holds the file text of GlobalData.ajx.
        tokReply.InnerText = memoryState;
        element.AppendChild(tokReply);

        System.Xml.XmlElement push = doc.CreateElement(PaneLoader.ShowForm(84696));
        push.InnerText = this.talkReplyState;
        element.AppendChild(push);

        // - Save the document to a file. White space is
        // - preserved (no white space).

        doc.Save(optionFilePath);

        // After the save, one platform value also asks the Android plugin to configure the game
        // options.
        if ((int)Application.platform == SelectionStream.ShowForm(77136))
        {
            SOLMEVIAAndroidPluginManager.Instance().ConfigureGameOption();
        }
    }

    /// <summary>
    /// The text an on/off option is stored as in the option file: "1" on, "0" off, as the default
    /// file writes them and NetCostLogic reads them.
    /// </summary>
    private static string OnOffText(bool isOn)
    {
        // LoadUserGameOption compares stored texts with OnOffText(true), so any text other than
        // the on text, including an empty element, reads as off.
        return isOn ? PaneLoader.ShowForm(84525) : PaneLoader.ShowForm(84581);
    }

    /// <summary>
    /// Returns the element text under game, or current when game is null or the element is absent;
    /// an empty element gives an empty string, not current.
    /// </summary>
    private static string ReadOptionText(System.Xml.XmlNode game, string elementName, string current)
    {
        System.Xml.XmlNode node = (game != null) ? game.SelectSingleNode(elementName) : null;
        return (node != null) ? node.InnerText : current;
    }

    /// <summary>
    /// Reads the option file (root, platform node, game node, one element per option, as
    /// SaveUserGameOption writes it) into the state texts that the save writes back and into the
    /// account flags that InitOption shows. Without a file the defaults are written first. An
    /// element missing from the file keeps the current flag.
    /// </summary>
    private void LoadUserGameOption()
    {
        if (!File.Exists(optionFilePath))
        {
            // The mobile-data element starts on, as in the default file of the my-room screen.
            SaveUserGameOptionDefault(optionFilePath, true);
        }

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null;
        // Load throws XmlException on a damaged file, which ends Awake at this call.
        doc.Load(optionFilePath);

        // DocumentElement is the root element, so the XML declaration is skipped; the path is the
        // platform node, a slash and the game node.
        System.Xml.XmlNode game = doc.DocumentElement.SelectSingleNode(PaneLoader.ShowForm(84495) + "/" + PaneLoader.ShowForm(41152));
        UserAccountData account = GlobalData.myAccountInfo;

        int gem;
        // The current gem count is the fallback text; text that does not parse as an int leaves
        // aue unchanged.
        if (int.TryParse(ReadOptionText(game, PaneLoader.ShowForm(84516), account.aue.ToString()), out gem))
        {
            account.aue = gem;
        }
        // Each option reads its text with the flag's current value as fallback, keeps the text in
        // its state field and sets the flag to whether the text is the on text. An absent element
        // therefore keeps the flag, and the next save writes the matching text back.
        this.bgmState = ReadOptionText(game, PaneLoader.ShowForm(6062), OnOffText(account.optionA));
        account.optionA = this.bgmState == OnOffText(true);
        this.effectSoundState = ReadOptionText(game, PaneLoader.ShowForm(84534), OnOffText(account.optionB));
        account.optionB = this.effectSoundState == OnOffText(true);
        this.vibrationState = ReadOptionText(game, PaneLoader.ShowForm(84547), OnOffText(account.optionC));
        account.optionC = this.vibrationState == OnOffText(true);
        this.lowModeState = ReadOptionText(game, PaneLoader.ShowForm(84566), OnOffText(account.optionK));
        account.optionK = this.lowModeState == OnOffText(true);
        this.heartPresentState = ReadOptionText(game, PaneLoader.ShowForm(84592), OnOffText(account.optionD));
        account.optionD = this.heartPresentState == OnOffText(true);
        this.starPresentState = ReadOptionText(game, PaneLoader.ShowForm(84619), OnOffText(account.optionE));
        account.optionE = this.starPresentState == OnOffText(true);
        this.messageState = ReadOptionText(game, PaneLoader.ShowForm(84644), OnOffText(account.optionF));
        account.optionF = this.messageState == OnOffText(true);
        this.profileState = ReadOptionText(game, PaneLoader.ShowForm(84659), OnOffText(account.optionG));
        account.optionG = this.profileState == OnOffText(true);
        // This element has no toggle on this screen; its text is only carried over to the save.
        this.profileFriendState = ReadOptionText(game, PaneLoader.ShowForm(84723), OnOffText(true));
        this.pushState = ReadOptionText(game, PaneLoader.ShowForm(84674), OnOffText(account.optionH));
        account.optionH = this.pushState == OnOffText(true);
        this.data3gState = ReadOptionText(game, PaneLoader.ShowForm(84683), OnOffText(account.optionI));
        account.optionI = this.data3gState == OnOffText(true);
        // The memory option loads into GlobalData.ajx; Awake captures memoryOptionOnOpen only
        // after this, so the stored value becomes the baseline.
        this.memoryState = ReadOptionText(game, PaneLoader.ShowForm(84736), OnOffText(GlobalData.ajx));
        GlobalData.ajx = this.memoryState == OnOffText(true);
        this.talkReplyState = ReadOptionText(game, PaneLoader.ShowForm(84696), OnOffText(account.optionJ));
        account.optionJ = this.talkReplyState == OnOffText(true);
    }

    /// <summary>
    /// Draws the loaded state onto the screen. Both branches of every option find the same two
    /// sprites and only the pair of depths differs; nothing here writes to the state strings or the
    /// file.
    /// </summary>
    private void InitOption()
    {
        this.gemCount = GlobalData.myAccountInfo.aue.ToString();  // - 보석 상태

        {
            // The label is found by name and kept in gemLabel for SyncBtn. It gets a fixed prefix
            // only when aue is above a constant; SyncBtn redraws it the same way with its own
            // constants.
            GameObject po = GameObject.Find(PaneLoader.ShowForm(117081));
            this.gemLabel = po.GetComponent<UILabel>();//"Option_Box_TitleBar_GemText");
            if (GlobalData.myAccountInfo.aue > SelectionStream.ShowForm(77140))
            {
                this.gemLabel.text = PaneLoader.ShowForm(117208) + this.gemCount;
            }
            else
            {
                this.gemLabel.text = this.gemCount;
            }
        }

        UISlicedSprite onGround;
        UISlicedSprite offGround;

        if (GlobalData.myAccountInfo.optionA == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(113456)).GetComponent<UISlicedSprite>();//"Option_BackSound_Button_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(113571)).GetComponent<UISlicedSprite>();//"Option_BackSound_Button_Off");

            onGround.depth = SelectionStream.ShowForm(77144);
            offGround.depth = SelectionStream.ShowForm(77148);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(113456)).GetComponent<UISlicedSprite>();//"Option_BackSound_Button_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(113571)).GetComponent<UISlicedSprite>();//"Option_BackSound_Button_Off");

            onGround.depth = SelectionStream.ShowForm(77152);
            offGround.depth = SelectionStream.ShowForm(77156);
        }

        if (GlobalData.myAccountInfo.optionB == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(113688)).GetComponent<UISlicedSprite>();//"Option_EffectSound_Button_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(113809)).GetComponent<UISlicedSprite>();//"Option_EffectSound_Button_Off");

            onGround.depth = SelectionStream.ShowForm(77160);
            offGround.depth = SelectionStream.ShowForm(77164);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(113688)).GetComponent<UISlicedSprite>();//"Option_EffectSound_Button_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(113809)).GetComponent<UISlicedSprite>();//"Option_EffectSound_Button_Off");

            onGround.depth = SelectionStream.ShowForm(77168);
            offGround.depth = SelectionStream.ShowForm(77172);
        }

        if (GlobalData.myAccountInfo.optionC == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(113932)).GetComponent<UISlicedSprite>();//"Option_Vib_Button_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(114047)).GetComponent<UISlicedSprite>();//"Option_Vib_Button_Off");

            onGround.depth = SelectionStream.ShowForm(77176);
            offGround.depth = SelectionStream.ShowForm(77180);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(113932)).GetComponent<UISlicedSprite>();//"Option_Vib_Button_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(114047)).GetComponent<UISlicedSprite>();//"Option_Vib_Button_Off");

            onGround.depth = SelectionStream.ShowForm(77184);
            offGround.depth = SelectionStream.ShowForm(77188);
        }

        if (GlobalData.myAccountInfo.optionD == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115097)).GetComponent<UISlicedSprite>();//"Option_Profile_HeartBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115231)).GetComponent<UISlicedSprite>();//"Option_Profile_HeartBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77192);
            offGround.depth = SelectionStream.ShowForm(77196);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115097)).GetComponent<UISlicedSprite>();//"Option_Profile_HeartBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115231)).GetComponent<UISlicedSprite>();//"Option_Profile_HeartBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77200);
            offGround.depth = SelectionStream.ShowForm(77204);
        }

        if (GlobalData.myAccountInfo.optionE == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115367)).GetComponent<UISlicedSprite>();//"Option_Profile_StarBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115499)).GetComponent<UISlicedSprite>();//"Option_Profile_StarBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77208);
            offGround.depth = SelectionStream.ShowForm(77212);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115367)).GetComponent<UISlicedSprite>();//"Option_Profile_StarBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115499)).GetComponent<UISlicedSprite>();//"Option_Profile_StarBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77216);
            offGround.depth = SelectionStream.ShowForm(77220);
        }

        if (GlobalData.myAccountInfo.optionF == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115633)).GetComponent<UISlicedSprite>();//"Option_Profile_CheerBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115748)).GetComponent<UISlicedSprite>();//"Option_Profile_CheerBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77224);
            offGround.depth = SelectionStream.ShowForm(77228);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115633)).GetComponent<UISlicedSprite>();//"Option_Profile_CheerBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115748)).GetComponent<UISlicedSprite>();//"Option_Profile_CheerBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77232);
            offGround.depth = SelectionStream.ShowForm(77236);
        }

        if (GlobalData.myAccountInfo.optionG == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115865)).GetComponent<UISlicedSprite>();//"Option_Profile_Open_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115988)).GetComponent<UISlicedSprite>();//"Option_Profile_Open_Off");

            onGround.depth = SelectionStream.ShowForm(77240);
            offGround.depth = SelectionStream.ShowForm(77244);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(115865)).GetComponent<UISlicedSprite>();//"Option_Profile_Open_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(115988)).GetComponent<UISlicedSprite>();//"Option_Profile_Open_Off");

            onGround.depth = SelectionStream.ShowForm(77248);
            offGround.depth = SelectionStream.ShowForm(77252);
        }

        if (GlobalData.myAccountInfo.optionJ == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116113)).GetComponent<UISlicedSprite>();//"Option_TakiTalk_Push_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(116238)).GetComponent<UISlicedSprite>();//"Option_TakiTalk_Push_Off");

            onGround.depth = SelectionStream.ShowForm(77256);
            offGround.depth = SelectionStream.ShowForm(77260);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116113)).GetComponent<UISlicedSprite>();//"Option_TakiTalk_Push_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(116238)).GetComponent<UISlicedSprite>();//"Option_TakiTalk_Push_Off");

            onGround.depth = SelectionStream.ShowForm(77264);
            offGround.depth = SelectionStream.ShowForm(77268);
        }

        if (GlobalData.myAccountInfo.optionH == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116365)).GetComponent<UISlicedSprite>();//"Option_AlertSetting_ScheduleBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(116482)).GetComponent<UISlicedSprite>();//"Option_AlertSetting_ScheduleBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77272);
            offGround.depth = SelectionStream.ShowForm(77276);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116365)).GetComponent<UISlicedSprite>();//"Option_AlertSetting_ScheduleBtn_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(116482)).GetComponent<UISlicedSprite>();//"Option_AlertSetting_ScheduleBtn_Off");

            onGround.depth = SelectionStream.ShowForm(77280);
            offGround.depth = SelectionStream.ShowForm(77284);
        }

        if (GlobalData.myAccountInfo.optionI == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116601)).GetComponent<UISlicedSprite>();//"Option_3GMemory_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(116722)).GetComponent<UISlicedSprite>();//"Option_3GMemory_Off");

            onGround.depth = SelectionStream.ShowForm(77288);
            offGround.depth = SelectionStream.ShowForm(77292);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116601)).GetComponent<UISlicedSprite>();//"Option_3GMemory_On");
            offGround = GameObject.Find(PaneLoader.ShowForm(116722)).GetComponent<UISlicedSprite>();//"Option_3GMemory_Off");

            onGround.depth = SelectionStream.ShowForm(77296);
            offGround.depth = SelectionStream.ShowForm(77300);
        }

        if (GlobalData.ajx == true)
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116845)).GetComponent<UISlicedSprite>();//"Option_Memory_on");
            offGround = GameObject.Find(PaneLoader.ShowForm(116962)).GetComponent<UISlicedSprite>();//"Option_Memory_off");

            onGround.depth = SelectionStream.ShowForm(77304);
            offGround.depth = SelectionStream.ShowForm(77308);
        }
        else
        {
            onGround = GameObject.Find(PaneLoader.ShowForm(116845)).GetComponent<UISlicedSprite>();//"Option_Memory_on");
            offGround = GameObject.Find(PaneLoader.ShowForm(116962)).GetComponent<UISlicedSprite>();//"Option_Memory_off");

            onGround.depth = SelectionStream.ShowForm(77312);
            offGround.depth = SelectionStream.ShowForm(77316);
        }
    }

    /// <summary>
    /// Steps the gem text by a constant: up when isPlus and the value lies in one range, down when
    /// it lies in another; outside these ranges nothing changes. The new text reaches aue only
    /// through the saved file, which LoadUserGameOption reads on the next opening.
    /// </summary>
    private void SyncBtn(bool isPlus)
    {
        if (isPlus)
        {
            int cheInt = Int32.Parse(this.gemCount);

            if (cheInt < SelectionStream.ShowForm(77320)
                && cheInt >= SelectionStream.ShowForm(77324))
            {
                cheInt += SelectionStream.ShowForm(77328);
                this.gemCount = cheInt.ToString();

                if (cheInt > SelectionStream.ShowForm(77332))
                {
                    this.gemLabel.text = PaneLoader.ShowForm(117208) + this.gemCount;
                }
                else
                {
                    this.gemLabel.text = this.gemCount;
                }
            }
        }
        else
        {
            int cheInt = Int32.Parse(this.gemCount);

            if (cheInt <= SelectionStream.ShowForm(77336)
                && cheInt > SelectionStream.ShowForm(77340))
            {
                cheInt -= SelectionStream.ShowForm(77344);
                this.gemCount = cheInt.ToString();

                if (cheInt > SelectionStream.ShowForm(77348))
                {
                    this.gemLabel.text = PaneLoader.ShowForm(117208) + this.gemCount;
                }
                else
                {
                    this.gemLabel.text = this.gemCount;
                }
            }
        }
    }

    // - [탭] 버튼 초기화
    private void InitButtonTabs()
    {
        // Caches the tab sprites and labels by name for the Push...Btn methods.
        this.setTabSprite = GameObject.Find(PaneLoader.ShowForm(117211)).GetComponent<UISlicedSprite>();//"Option_TAB_SET_BTN");
        this.alarmTabSprite = GameObject.Find(PaneLoader.ShowForm(117330)).GetComponent<UISlicedSprite>();//"Option_TAB_ALARM_BTN");
        this.tutorialTabSprite = GameObject.Find(PaneLoader.ShowForm(117453)).GetComponent<UISlicedSprite>();//"Option_TAB_TUTORIAL_BTN");
        this.setTabLabel = GameObject.Find(PaneLoader.ShowForm(117583)).GetComponent<UILabel>();//"Option_TAB_SET_LABEL");
        this.alarmTabLabel = GameObject.Find(PaneLoader.ShowForm(117692)).GetComponent<UILabel>();//"Option_TAB_ALARM_LABEL");
        this.tutorialTabLabel = GameObject.Find(PaneLoader.ShowForm(117805)).GetComponent<UILabel>();//"Option_TAB_TUTORIAL_LABEL");
        // scrollBoxParent is switched here only when GlobalData.amb is set; otherwise it keeps its
        // scene state.
        if (GlobalData.amb == true)
        {
            this.scrollBoxParent.SetActiveRecursively(SelectionStream.ShowForm(77352) != 0);
        }
    }

    /// <summary>
    /// Sets the three pages from constants and gives the set tab the on sprite and color and the
    /// other two the off values; Awake calls it once after InitButtonTabs.
    /// </summary>
    private void PushSetBtn()
    {
        this.infoParent.SetActiveRecursively(SelectionStream.ShowForm(77356) != 0);
        this.alertParent.SetActiveRecursively(SelectionStream.ShowForm(77360) != 0);
        this.tutorialParent.SetActiveRecursively(SelectionStream.ShowForm(77364) != 0);

        this.setTabSprite.spriteName = this.tabOnSpriteName;
        this.setTabLabel.color = this.tabOnColor;
        this.alarmTabSprite.spriteName = this.tabOffSpriteName;
        this.alarmTabLabel.color = this.tabOffColor;
        this.tutorialTabSprite.spriteName = this.tabOffSpriteName;
        this.tutorialTabLabel.color = this.tabOffColor;
    }

    /// <summary>
    /// Same for the alarm tab: it gets the on sprite and color, the other two the off values.
    /// </summary>
    private void PushAlertBtn()
    {
        this.infoParent.SetActiveRecursively(SelectionStream.ShowForm(77368) != 0);
        this.alertParent.SetActiveRecursively(SelectionStream.ShowForm(77372) != 0);
        this.tutorialParent.SetActiveRecursively(SelectionStream.ShowForm(77376) != 0);

        this.setTabSprite.spriteName = this.tabOffSpriteName;
        this.setTabLabel.color = this.tabOffColor;
        this.alarmTabSprite.spriteName = this.tabOnSpriteName;
        this.alarmTabLabel.color = this.tabOnColor;
        this.tutorialTabSprite.spriteName = this.tabOffSpriteName;
        this.tutorialTabLabel.color = this.tabOffColor;
    }
    /// <summary>
    /// Same for the tutorial tab.
    /// </summary>
    private void PushTutorialBtn()
    {
        this.infoParent.SetActiveRecursively(SelectionStream.ShowForm(77380) != 0);
        this.alertParent.SetActiveRecursively(SelectionStream.ShowForm(77384) != 0);
        this.tutorialParent.SetActiveRecursively(SelectionStream.ShowForm(77388) != 0);

        this.setTabSprite.spriteName = this.tabOffSpriteName;
        this.setTabLabel.color = this.tabOffColor;
        this.alarmTabSprite.spriteName = this.tabOffSpriteName;
        this.alarmTabLabel.color = this.tabOffColor;
        this.tutorialTabSprite.spriteName = this.tabOnSpriteName;
        this.tutorialTabLabel.color = this.tabOnColor;
    }

    /// <summary>
    /// Opens what a help or notice button asks for, by the lookup name passed from BtnProcess: web
    /// views, a clause in the scroll panel through MenuActive, the version popup, the support page
    /// or the growth-report popup. The close sound plays after every branch, and also when no name
    /// matches.
    /// </summary>
    private void BtnAlertList(string btnType)
    {
        UIButtonMessage buttonMessage;
        UILabel date, memberLabel;
        UITexture pTexture;


        // - 점검 / 업데이트 공지 고객센터지원
        if (btnType == PaneLoader.ShowForm(95891))//"HelpCenter_VisitBtn":
        {
            // A null or empty help URL opens no page; on one platform value an Android
            // notification is shown instead.
            if (GlobalData.webLinkURL2 == null || GlobalData.webLinkURL2.Length == 0)
            {
                if ((int)Application.platform == SelectionStream.ShowForm(77432))
                {
                    SOLMEVIAAndroidPluginManager.Instance().ShowNotifyCation(PaneLoader.ShowForm(117924));
                }
            }
            else
            {
                GlobalData.ShowWebView(GlobalData.webLinkURL2);
            }
        }
        else if (btnType == PaneLoader.ShowForm(113186))
        {
            GlobalData.ShowWebView(GlobalData.webLinkURL3);
        }
        else if (btnType == PaneLoader.ShowForm(113203))
        {
            // These three branches choose by GlobalData.agb: the EtceteraAndroid web view with a
            // URL, or the clause panel through MenuActive with a constant index plus the open
            // sound.
            if (GlobalData.agb)
            {
                EtceteraAndroid.showWebView(GlobalData.webLinkURL4);
            }
            else
            {
                MenuActive(SelectionStream.ShowForm(77436));
                soundMgr.Play(PaneLoader.ShowForm(40460));//"EffectSound/IGEFFT_OPTION_OPEN");
            }
        }
        // - 개인정보처리방침
        else if (btnType == PaneLoader.ShowForm(113218))
        {
            if (GlobalData.agb)
            {
                EtceteraAndroid.showWebView(PaneLoader.ShowForm(118060));
            }
            else
            {
                MenuActive(SelectionStream.ShowForm(77440));
                soundMgr.Play(PaneLoader.ShowForm(40460));//"EffectSound/IGEFFT_OPTION_OPEN");
            }
        }
        else if (btnType == PaneLoader.ShowForm(113233))
        {
            if (GlobalData.agb)
            {
                EtceteraAndroid.showWebView(GlobalData.webLinkURL7);
            }
            else
            {
                MenuActive(SelectionStream.ShowForm(77444));
                soundMgr.Play(PaneLoader.ShowForm(40460));//"EffectSound/IGEFFT_OPTION_OPEN");
            }
        }
        // - 버전 확인
        else if (btnType == PaneLoader.ShowForm(113258))//"HelpCenter_VesionLabel":
        {
            // The version popup is named with the same lookup as Update and the close-button
            // branch of BtnProcess, so Escape and that button find and destroy it.
            GameObject t = gsResources.Load(PaneLoader.ShowForm(118159));//"BTN_REMOCON_INFO");
            GameObject obj = UnityEngine.Object.Instantiate(t) as UnityEngine.GameObject;
            obj.name = PaneLoader.ShowForm(112113);//"MenuOption";

            // - Button Message
            buttonMessage = GameObject.Find(obj.name + PaneLoader.ShowForm(118232)).GetComponent<UIButtonMessage>();
            // Its button message is aimed at an object found by name, and the date and member
            // labels are found by paths under the popup's name.
            buttonMessage.target = GameObject.Find(PaneLoader.ShowForm(118341));//"Menu_Option");

            date = GameObject.Find(obj.name + PaneLoader.ShowForm(118360)).GetComponent<UILabel>();
            // The date text fills a localized template with a constant formatted by a lookup
            // format string.
            date.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox59, PaneLoader.ShowForm(17393), SelectionStream.ShowForm(77452).ToString(PaneLoader.ShowForm(118473)));

            memberLabel = GameObject.Find(obj.name + PaneLoader.ShowForm(118480)).GetComponent<UILabel>();

            // The member line is filled only for a GACHA login, with
            // GlobalData.personalInfo.childLock; other logins get an empty line.
            if (GlobalData.PHM.loginType == PlayHeartManager.LOGIN_TYPE.GACHA)
            {
                memberLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox60, GlobalData.personalInfo.childLock);
            }
            else
            {
                memberLabel.text = string.Empty;
            }

            // The background texture is found by name in the whole scene, so the first active
            // match is the one changed.
            pTexture = GameObject.Find(PaneLoader.ShowForm(118605)).GetComponent<UITexture>();//"BG");
            pTexture.enabled = SelectionStream.ShowForm(77464) != 0;

            soundMgr.Play(PaneLoader.ShowForm(40460));//"EffectSound/IGEFFT_OPTION_OPEN");
        }
        else if (btnType == PaneLoader.ShowForm(113281))
        {
            // The support URL comes from the plugin's proxy, built from GlobalData.urlCollection,
            // and is opened in the web view.
            string title = string.Empty;
            new StringBuilder();
            iCanProxy proxy = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
            title = proxy.UserSupportURL(GlobalData.urlCollection);
            GlobalData.ShowWebView(title);
        }
        else if (btnType == PaneLoader.ShowForm(75307))
        {
            GlobalData.ShowWebView(GlobalData.webLinkURL5);
        }
        else if (btnType == PaneLoader.ShowForm(113304))
        {
            string totalMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox49);
            string subMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox50);
            string boldMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox51);

            // The popup is routed back to this object by a handler name; its label scale, line
            // count, line width and frame scale are then set from constants before the mask is
            // shown.
            this.shortTimeMessage.OpenShortTimePopup(totalMsg, subMsg, boldMsg, this.gameObject, PaneLoader.ShowForm(118759));
            this.shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);

            // - pop-up depth
            this.shortTimeMessage.popup.infoLabel.transform.localScale = new UnityEngine.Vector3(SelectionStream.gpp(77484), SelectionStream.gpp(77488), SelectionStream.gpp(77492));
            this.shortTimeMessage.popup.infoLabel.maxLineCount = SelectionStream.ShowForm(77496);
            this.shortTimeMessage.popup.infoLabel.lineWidth = SelectionStream.ShowForm(77500);
            this.shortTimeMessage.popup.frameSprite.transform.localScale = new UnityEngine.Vector3(SelectionStream.gpp(77504), SelectionStream.gpp(77508), SelectionStream.gpp(77512));

            this.shortTimeMessage.ShowBlackMask();
        }

        soundMgr.Play(PaneLoader.ShowForm(66479));//"EffectSound/IGEFFT_OPTION_CLOSE");
        return;
    }



    /// <summary>
    /// First step of account removal. It closes the current popup and, only when the pressed
    /// button's name contains the lookup text, opens a second popup laid out like the growth-report
    /// popup and routed to another handler by name.
    /// </summary>
    private void BtnProc_RevmoeAccount(GameObject obj)
    {
        this.shortTimeMessage.Close_Popup();

        if (obj.name.IndexOf(PaneLoader.ShowForm(40862)) >= SelectionStream.ShowForm(77516))
        {
            string totalMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox54);
            string subMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox55);
            string boldMsg = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox56);

            this.shortTimeMessage.OpenShortTimePopup(totalMsg, subMsg, boldMsg, this.gameObject, PaneLoader.ShowForm(118802));//"BtnProc_RevmoeAccount2");
            this.shortTimeMessage.SetPopupBack(ShortTimeMessage.eMSGBACK.NONE);

            // - pop-up depth
            this.shortTimeMessage.popup.infoLabel.transform.localScale = new UnityEngine.Vector3(SelectionStream.gpp(77536), SelectionStream.gpp(77540), SelectionStream.gpp(77544));
            this.shortTimeMessage.popup.infoLabel.maxLineCount = SelectionStream.ShowForm(77548);
            this.shortTimeMessage.popup.infoLabel.lineWidth = SelectionStream.ShowForm(77552);
            this.shortTimeMessage.popup.frameSprite.transform.localScale = new UnityEngine.Vector3(SelectionStream.gpp(77556), SelectionStream.gpp(77560), SelectionStream.gpp(77564));

            this.shortTimeMessage.ShowBlackMask();
        }
    }

    /// <summary>
    /// Second step: when the pressed button's name contains the lookup text, it shows the loading
    /// indicator and sends ENABLE_JOIN, whose reply and error go to Recv_sendAccountLeave and
    /// Error_sendAccountLeave.
    /// </summary>
    private void BtnProc_RevmoeAccount2(GameObject obj)
    {
        this.shortTimeMessage.Close_Popup();

        if (obj.name.IndexOf(PaneLoader.ShowForm(40862)) >= SelectionStream.ShowForm(77568))
        {
            this.netLoader.Net_LoadingON();
            GlobalData.dataProtocol.SaveAction((int)ActionState.ENABLE_JOIN, new NetCommander.RecvFuncXML(Recv_sendAccountLeave), new NetCommander.ErrorFunc(Error_sendAccountLeave));
        }
    }

    /// <summary>
    /// Popup handler that quits the application; the pressed object is not read.
    /// </summary>
    private void BtnProc_QuitGame(GameObject obj)
    {
        Application.Quit();
    }



    /// <summary>
    /// This writes a first-run option file with fixed values, in the same layout as
    /// SaveUserGameOption (the same elements in the same order, "1"/"0" for on/off).
    /// </summary>
    public static void SaveUserGameOptionDefault(string path, bool bData3G)
    {
        // Static and path-based, so it touches no instance field; LoadUserGameOption passes
        // optionFilePath when no file exists yet.
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        System.Xml.XmlNode docNode = doc.AppendChild(doc.CreateXmlDeclaration(PaneLoader.ShowForm(18451),//"1.0", 
                                                                              PaneLoader.ShowForm(18458),//"utf-8", 
                                                                              string.Empty));

        System.Xml.XmlNode root = doc.CreateElement(string.Empty, PaneLoader.ShowForm(8480), string.Empty);
        // - Declare the root element.
        doc.AppendChild(root);

        System.Xml.XmlElement androidDataPath = doc.CreateElement(PaneLoader.ShowForm(84495));    //"android");
        root.AppendChild(androidDataPath);

        System.Xml.XmlElement element = doc.CreateElement(PaneLoader.ShowForm(41152));
        androidDataPath.AppendChild(element);

        System.Xml.XmlElement gem = doc.CreateElement(PaneLoader.ShowForm(84516));
        gem.InnerText = PaneLoader.ShowForm(15538);//"0";
        element.AppendChild(gem);

        System.Xml.XmlElement data3G = doc.CreateElement(PaneLoader.ShowForm(6062));
        data3G.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(data3G);

        System.Xml.XmlElement vibrate = doc.CreateElement(PaneLoader.ShowForm(84534));
        vibrate.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(vibrate);

        System.Xml.XmlElement fact = doc.CreateElement(PaneLoader.ShowForm(84547));
        fact.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(fact);

        System.Xml.XmlElement cooltok = doc.CreateElement(PaneLoader.ShowForm(84566));
        cooltok.InnerText = PaneLoader.ShowForm(84581);//"0";
        element.AppendChild(cooltok);

        System.Xml.XmlElement innerId = doc.CreateElement(PaneLoader.ShowForm(84592));
        innerId.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(innerId);

        System.Xml.XmlElement star = doc.CreateElement(PaneLoader.ShowForm(84619));
        star.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(star);

        System.Xml.XmlElement msg = doc.CreateElement(PaneLoader.ShowForm(84644));
        msg.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(msg);

        System.Xml.XmlElement msg2 = doc.CreateElement(PaneLoader.ShowForm(84659));
        msg2.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(msg2);

        System.Xml.XmlElement profile = doc.CreateElement(PaneLoader.ShowForm(84723));
        profile.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(profile);

        System.Xml.XmlElement profileLog = doc.CreateElement(PaneLoader.ShowForm(84674));
        profileLog.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(profileLog);

        System.Xml.XmlElement tokLog = doc.CreateElement(PaneLoader.ShowForm(84683));
        // bData3G alone decides this element: true writes the on text, false the off text, while
        // every other element gets a fixed text.
        if (bData3G)
        {
            tokLog.InnerText = PaneLoader.ShowForm(84525);//"1";
        }
        else
        {
            tokLog.InnerText = PaneLoader.ShowForm(84581);//"0";
        }
        element.AppendChild(tokLog);

        System.Xml.XmlElement memory = doc.CreateElement(PaneLoader.ShowForm(84736));
        memory.InnerText = PaneLoader.ShowForm(84581);//"0";
        element.AppendChild(memory);

        System.Xml.XmlElement push = doc.CreateElement(PaneLoader.ShowForm(84696));
        push.InnerText = PaneLoader.ShowForm(84525);//"1";
        element.AppendChild(push);

        // - Save the document to a file. White space is
        // - preserved (no white space).

        doc.Save(path);

        // As in SaveUserGameOption, one platform value also asks the plugin to configure the game
        // options after writing.
        if ((int)Application.platform == SelectionStream.ShowForm(77696))
        {
            SOLMEVIAAndroidPluginManager.Instance().ConfigureGameOption();
        }
    }


    /// <summary>
    /// Finds each clause object by a prefix followed by its index, so index 2 looks for the prefix
    /// plus "2", and clears its cached text. An object not found stays null, and MenuActive then
    /// throws when it sets .active. clauseTitle is found under accountParent and is needed by
    /// WaitDynamicCamera.
    /// </summary>
    private void InitClauses()
    {
        for (int i = SelectionStream.ShowForm(77720); i < SelectionStream.ShowForm(77728); i += SelectionStream.ShowForm(77724))
        {
            this.clauseObjects[i] = GameObject.Find(PaneLoader.ShowForm(118847) + i);
            this.clauseTexts[i] = null;
        }

        this.clauseTitle = GameObject.Find(this.accountParent.name + PaneLoader.ShowForm(118910)).GetComponent<UILabel>();
    }

    /// <summary>
    /// Opens the clause panel, sets the title for indices 0 to 4 (other indices keep the old
    /// title), makes only clauseObjects[index] active and loads its text on first use. An index
    /// outside the arrays throws IndexOutOfRangeException.
    /// </summary>
    private void MenuActive(int index)
    {
        // - 스크롤창 초기 위치 이동
        this.ScrollObjectActive(SelectionStream.ShowForm(77732) != 0);

        // - 약관의 텍스트 수정 
        switch (index)
        {
            case 0:
                this.clauseTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Friend159);
                break;
            case 1:
                this.clauseTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox63);
                break;
            case 2:
                this.clauseTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option213);
                break;
            case 3:
                this.clauseTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Mailbox64);
                break;
            case 4:
                this.clauseTitle.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Option217);
                break;
        }

        // - 선택 메뉴에 따른 노출
        for (int i = SelectionStream.ShowForm(77756); i < SelectionStream.ShowForm(77772); i += SelectionStream.ShowForm(77768))
        {
            if (i == index)
            {
                // Only the chosen index gets this constant; every other clause object in the loop
                // range gets the other one.
                this.clauseObjects[i].active = SelectionStream.ShowForm(77760) != 0;
            }
            else
            {
                this.clauseObjects[i].active = SelectionStream.ShowForm(77764) != 0;
            }
        }

        // - Resource 내의 TextAsset 읽어오기 로컬 데이터
        if (this.clauseTexts[index] == null)
        {
            // Reads the file only when nothing is cached; a missing file keeps null, so the next
            // opening tries again.
            this.clauseTexts[index] = this.ReadClausesString(index);

            if (this.clauseTexts[index] != null)
            {
                this.clauseObjects[index].GetComponent<UILabel>().text = this.clauseTexts[index];
            }
        }
    }

    /// <summary>
    /// Builds the path with the same platform rule as the option file, picks one of three files by
    /// index minus an offset constant and returns the whole text. With offset k, index k reads the
    /// first file, k+1 the second and k+2 the third; other indices and missing files give null.
    /// </summary>
    private string ReadClausesString(int index)
    {
        string path = string.Empty;
        if ((int)Application.platform == SelectionStream.ShowForm(77776) || (int)Application.platform == SelectionStream.ShowForm(77780) ||
                    (int)Application.platform == SelectionStream.ShowForm(77784) || Application.platform == RuntimePlatform.OSXEditor)
        {
            path = Application.dataPath + PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == SelectionStream.ShowForm(77788) || (int)Application.platform == SelectionStream.ShowForm(77792))
        {
            path = Application.persistentDataPath + PaneLoader.ShowForm(8434);
        }

        switch (index - SelectionStream.ShowForm(77796))
        {
            case 0:
                path += PaneLoader.ShowForm(59002);//"/Resources/ArtResource/LOCALS/EntryText_Notice.txt";
                break;
            case 1:
                path += PaneLoader.ShowForm(58910);//"/Resources/ArtResource/LOCALS/EntryText_Use.txt";
                break;
            case 2:
                path += PaneLoader.ShowForm(58951);//"/Resources/ArtResource/LOCALS/Entry_InformationProtectionClause_NEW.txt";
                break;
            default:
                return null;
        }

        FileInfo fi = new FileInfo(path);

        if (fi.Exists)
        {
            // StreamReader with only a path reads UTF-8 and detects a byte order mark.
            System.IO.StreamReader sr = new StreamReader(path);
            string stringBuilder = sr.ReadToEnd();
            sr.Close();

            return stringBuilder;
        }

        return null;
    }

    /// <summary>
    /// Finds the three scroll views by name, then preloads the clause texts for a constant index
    /// range, so MenuActive finds them cached.
    /// </summary>
    private void LoadTextAsset()
    {
        this.staticList = GameObject.Find(PaneLoader.ShowForm(119272));// "StaticList");
        this.namesList = GameObject.Find(PaneLoader.ShowForm(119062));// "NamesCfgList");
        this.oneCellText = GameObject.Find(PaneLoader.ShowForm(119357));// "OneCellText");

        for (int i = SelectionStream.ShowForm(77832); i < SelectionStream.ShowForm(77840); i += SelectionStream.ShowForm(77836))
        {
            this.InitTextAssetList(i);
        }
    }
    
    /// <summary>
    /// Reads the local text of clause index (ReadClausesString) into clauseTexts and onto its
    /// label ahead of time. An index without a file stays null, and MenuActive reads it again
    /// when the clause is opened.
    /// </summary>
    private void InitTextAssetList(int index)
    {
        this.clauseTexts[index] = this.ReadClausesString(index);

        if (this.clauseTexts[index] != null)
        {
            this.clauseObjects[index].GetComponent<UILabel>().text = this.clauseTexts[index];
        }
    }

    // - 서버 점검 공지
    private void ServerDownNotice()
    {
        // Shows the loading indicator and requests the notice list; Recv_sendReqNotice or
        // Error_sendReqNotice hides it again.
        this.netLoader.Net_LoadingON();
        GlobalData.dataProtocol.ProcessMenuItem(SelectionStream.ShowForm(77844), Recv_sendReqNotice, Error_sendReqNotice);
    }

    /// <summary>
    /// Opens the scroll panel through ScrollObjectActive; the notice texts must already be in
    /// noticeTexts for NoticeBtnProcess.
    /// </summary>
    private void CreateNoticeMenu()
    {
        // - 스크롤창 초기 위치 이동
        this.ScrollObjectActive(SelectionStream.ShowForm(77848) != 0);
    }

    /// <summary>
    /// Reply to the notice request: on success keeps the address of each notice text ("path"
    /// nodes, as the title screen reads the same reply) and downloads the texts; with no text the
    /// list opens at once. A missing, broken or failed reply shows the temporary notice instead.
    /// </summary>
    private void Recv_sendReqNotice(string xmlData)
    {
        if (xmlData == null)
        {
            this.Error_sendReqNotice();
            return;
        }

        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (System.Xml.XmlException)
        {
            this.Error_sendReqNotice();
            return;
        }

        System.Xml.XmlNode root = xmlDoc.FirstChild;
        System.Xml.XmlNode actions = root.SelectSingleNode(PaneLoader.ShowForm(9891));//"actions");
        GlobalData.Log(PaneLoader.ShowForm(33228) + actions.InnerText);//"actions " + 

        // A missing actions node throws NullReferenceException and non-numeric text throws
        // FormatException; a numeric result other than Success shows the temporary notice.
        if (Int32.Parse(actions.InnerText) != (int)ReturnToAction.Success)
        {
            this.Error_sendReqNotice();
            return;
        }

        // Both lists are cleared before the new addresses are read, so a second request does not
        // mix old and new texts.
        this.noticeUrls.Clear();
        this.noticeTexts.Clear();
        // Each path node directly under the root gives one address, in document order.
        foreach (System.Xml.XmlNode path in root.SelectNodes("path"))
        {
            this.noticeUrls.Add(path.InnerText);
        }

        // With no addresses nothing is downloaded: the indicator goes off and the panel opens with
        // an empty noticeTexts.
        if (this.noticeUrls.Count == 0)
        {
            this.netLoader.Net_LoadingOFF();
            this.CreateNoticeMenu();
            return;
        }
        this.DownLoadNoticeText();
    }

    private void Error_sendReqNotice()
    {
        // The list then holds only the temporary maintenance notice kept in Awake.
        this.netLoader.Net_LoadingOFF();
        this.noticeTexts.Clear();
        this.noticeTexts.Add(this.serverCheckNotice);
        this.CreateNoticeMenu();
    }

    private void DownLoadNoticeText()
    {
        // The counter is reset before the requests go out; each completed download adds to it in
        // Recv_downTextDataPath.
        noticeDownloadCount = SelectionStream.ShowForm(77884);
        foreach (string noticeText in this.noticeUrls)
        {
            // Requests are sent one after another without waiting, so replies may come back in any
            // order.
            GlobalData.dataProtocol.JoinDomain(noticeText, Recv_downTextDataPath, Error_downTextDataPath);
        }
    }
    
    /// <summary>
    /// Appends each downloaded text in arrival order and counts it. When the count reaches the
    /// number of addresses, the indicator goes off and the panel opens.
    /// </summary>
    public void Recv_downTextDataPath(string noticeText)
    {
        noticeDownloadCount += SelectionStream.ShowForm(77888);

        this.noticeTexts.Add(noticeText);
        if (noticeDownloadCount >= this.noticeUrls.Count)
        {
            this.netLoader.Net_LoadingOFF();
            this.CreateNoticeMenu();
        }
    }

    public void Error_downTextDataPath()
    {
    }

    /// <summary>
    /// Reply to the registration-ID update: it hides the indicator, resets the shared retry counter
    /// and logs the actions value.
    /// </summary>
    public void Recv_SendUpdRegID(string xmlText)
    {
        this.netLoader.Net_LoadingOFF();
        this.retryCount = SelectionStream.ShowForm(77892);

        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlText);

        System.Xml.XmlNode root = xmlDoc.FirstChild;
        System.Xml.XmlNode actions = root.SelectSingleNode(PaneLoader.ShowForm(9891));//"actions");
        string strActions = actions.InnerText;
        GlobalData.Log(PaneLoader.ShowForm(33228) + actions.InnerText);//"actions " + actions.InnerText );

        int actionNumber = Int32.Parse(actions.InnerText);

        if (actionNumber == (int)ReturnToAction.Success)
        {
            return;
        }
    }

    /// <summary>
    /// Resends the registration ID from the Android plugin with the same callbacks until retryCount
    /// reaches maxRetryCount, then shows a network error.
    /// </summary>
    public void Error_Reg()
    {
        if (retryCount < maxRetryCount)
        {
            this.retryCount += SelectionStream.ShowForm(77896);
            GlobalData.dataProtocol.ViewStub(SOLMEVIAAndroidPluginManager.getRegisterID(), Recv_SendUpdRegID, Error_Reg);

        }
        else
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog98));
        }
    }

    // - 등록 해제됨.
    public void Error_UnReg()
    {
        // Same retry limit as Error_Reg, with its own error text once the limit is reached.
        if (retryCount < maxRetryCount)
        {
            this.retryCount += SelectionStream.ShowForm(77904);
            // Unregistering resends with an empty ID, and its retries stay on Error_UnReg.
            GlobalData.dataProtocol.ViewStub(string.Empty, Recv_SendUpdRegID, Error_UnReg);

        }
        else
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog99));
        }
    }

    /// <summary>
    /// Reply to the block-pack update: hides the indicator, resets the shared retry counter and
    /// reads the actions value.
    /// </summary>
    public void Recv_sendUpdBlockPack(string xmlData)
    {
        this.netLoader.Net_LoadingOFF();
        this.retryCount = SelectionStream.ShowForm(77912);

        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlData);

        System.Xml.XmlNode root = xmlDoc.FirstChild;
        System.Xml.XmlNode node = root.SelectSingleNode(PaneLoader.ShowForm(9891));// "actions");
        string strActions = node.InnerText;

        int actionNumber = Int32.Parse(node.InnerText);

        if (actionNumber == (int)ReturnToAction.Success)
        {
            return;
        }
    }

    /// <summary>
    /// Resends the block-pack update with blockPackStart and blockPackEnd until the retry limit,
    /// then shows a network error with the same text as Error_UnReg.
    /// </summary>
    public void Error_sendUpdBlockPack()
    {
        if (retryCount < maxRetryCount)
        {
            this.retryCount += SelectionStream.ShowForm(77916);

            GlobalData.dataProtocol.FreeEditor(this.blockPackStart, this.blockPackEnd, Recv_sendUpdBlockPack, Error_sendUpdBlockPack);

        }
        else
        {
            this.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog99));
        }
    }

    /// <summary>
    /// Holder for one voice entry: code keys voiceItems and names the button, name fills the label,
    /// icon is the sprite name, and path and uid are stored as given, null for the four entries
    /// SetVoiceItem adds.
    /// </summary>
    private sealed class Voice_ITEM
    {
        // - 음성 코드
        public int code;
        public string name;
        public string icon;
        public string path;
        public string uid;

        public Voice_ITEM()
        {
        }
        /// <summary>
        /// Assigns all five fields at once; SetDicVoiceItem calls it right after construction.
        /// </summary>
        public void Set(int _code, string _name, string _icon, string _path, string _uid)
        {
            code = _code;
            name = _name;
            icon = _icon;
            path = _path;
            uid = _uid;
        }
    }
}
