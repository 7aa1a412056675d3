/*
 * Runs a gift inbox screen. It loads the accepted-gift history from a local XML file, requests the
 * live gift, lotto and note lists from the server, shows the selected list in a small pool of
 * recycled panels, and sends accept and delete actions for the tapped entry. Awake and Start find
 * the scene objects, build the panel pool and open the box. Update then fires the deferred list
 * request, runs the scroll-camera timer and rebinds panels as the view scrolls. A tap goes through
 * BtnProcess to AcceptItem, which either sends an accept at once or builds a popup with
 * RecvGiftBox whose buttons reach BtnProc_GiftBox; Recv_sendAcceptItem, and for some items the
 * RecvItemShakeBox coroutine, credits the item, logs it to the history and redraws.
 * presentItemlist is only ever set to one of the four lists, never a copy; recvIndex ties a
 * pending reply to its row, and waitTime is the busy flag that blocks taps and tab changes while a
 * request is out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using JsonMapper = LitJson.JsonMapper;

public partial class PresentBox : MonoBehaviour
{
    /// <summary>
    /// Both error callbacks compare this with netRetryMax to choose between allowing a retry and
    /// showing the blocking network error. Each reply handler resets it.
    /// </summary>
    int netErrorCount;																				// 네트워크 재접속 시도 횟수
    /// <summary>
    /// Set by both error callbacks while netErrorCount is still below netRetryMax.
    /// </summary>
    public bool netRetry;
    /// <summary>
    /// Resource path of the panel prefab. CreatePresentPanel loads it once and instantiates the
    /// whole pool from it.
    /// </summary>
    string OBJECT_PresentItem = j.PaneLoader.ShowForm(103831);										// 아이템 프리팹
    /// <summary>
    /// Scene path of the panel parent. SetPanelInfo also prefixes it to every widget lookup, so
    /// finding a panel's widgets depends on the panels staying under this object with their index
    /// names.
    /// </summary>
    string panelRootPath = j.PaneLoader.ShowForm(103896);
    string mainScrollPath = j.PaneLoader.ShowForm(86172);
    string panelPath = j.PaneLoader.ShowForm(86119);
    /// <summary>
    /// Appended to a panel's name to find that panel's profile button, so it has to name a path
    /// below the panel.
    /// </summary>
    string profileButtonPath = j.PaneLoader.ShowForm(47097);
    /// <summary>
    /// Root path of the accept-all button. Enable_BtnAccepAll finds the button and its sprite and
    /// label children from it.
    /// </summary>
    string acceptAllButtonPath = j.PaneLoader.ShowForm(103971);
    /// <summary>
    /// The scroll is put back here on every open and tab switch. On screens narrower than the base
    /// aspect, Awake moves its x toward the panel root.
    /// </summary>
    Vector3 scrollStartPos = new Vector3(j.SelectionStream.gpp(71660), j.SelectionStream.gpp(71664), j.SelectionStream.gpp(71668));
    /// <summary>
    /// Reapplied to each panel's sender label on every bind, so a recycled panel starts from the
    /// same scale before FitLabelWidth sizes the nickname.
    /// </summary>
    Vector3 senderLabelScale = new Vector3(j.SelectionStream.gpp(71672), j.SelectionStream.gpp(71676), j.SelectionStream.gpp(71680));

    /// <summary>
    /// Its camera is switched by the camera timer, and its local y is what GetCoulmTop turns into
    /// the first visible row.
    /// </summary>
    GameObject OBJECT_MainScroll;
    public GameObject OBJECT_Panel;
    GameObject panelRoot;
    /// <summary>
    /// Holds either an idle value or an absolute Time.time deadline set by SetCamera_OnAirTime.
    /// Update switches the scroll camera and writes the idle value back once the deadline passes.
    /// </summary>
    public float cameraOnTime;
    public GameObject OBJECT_BackgroundLock;
    GameObject OBJECT_BlackPanel;
    /// <summary>
    /// SetPanelAll shows or hides this image, and ShowNoGiftIamge also swaps its sprites between a
    /// memo variant and a gift variant.
    /// </summary>
    GameObject noPresentImage;																		// 받을 선물 없음 이미지
    GameObject OBJECT_TabGift;
    GameObject OBJECT_TabMemo;
    GameObject OBJECT_TabLotto;
    GameObject OBJECT_TabAccepted;
    /// <summary>
    /// Header text of the current tab. It is set from GetTabString and restarted on a UIColorChange
    /// fade at each tab change.
    /// </summary>
    UILabel LABEL_TextHeaderTab;
    /// <summary>
    /// Taken from CategoryLogic in Awake. It is used to refresh the profile after a shaken gift has
    /// been credited.
    /// </summary>
    NetworkMyroom networkMyroom;
    /// <summary>
    /// Loading overlay for requests. Its isLoading flag is one of the conditions that block tab
    /// changes.
    /// </summary>
    NetLoadScript netLoader;

    /// <summary>
    /// Sucess_AcceptItems plays one of these three sources for each credited item, chosen by item
    /// code.
    /// </summary>
    AudioSource audio_01;
    AudioSource audio_02;
    AudioSource audio_03;

    /// <summary>
    /// Found in Awake, which also stores this component on it as m_PresentBox. ClosePresentBox, the
    /// photo button and the open-after-accept paths call back into it.
    /// </summary>
    CategoryLogic CategoryLogic_Script;
    /// <summary>
    /// Looked up lazily in OpenPresentBox. GetPeriodItem reads its buq table when that table is not
    /// empty, and Sucess_AcceptItems notifies it of accepted item-box items.
    /// </summary>
    Item itemScript;
    /// <summary>
    /// Created in Awake and used for the close sound and the gift-shake sound.
    /// </summary>
    public NxSoundMgr soundEffect;

    /// <summary>
    /// Awake replaces the initial values of giftMaxCount and memoMaxCount with GlobalData.aka and
    /// GlobalData.akb. giftMaxCount caps both the gift list and the lotto list and is sent with the
    /// list request.
    /// </summary>
    int giftMaxCount = j.SelectionStream.ShowForm(71684);
    int memoMaxCount = j.SelectionStream.ShowForm(71688);
    /// <summary>
    /// Limits how many history entries SaveRecvItemXml writes. One variant of the accepted tab's
    /// header text also shows it.
    /// </summary>
    int saveMaxCount = j.SelectionStream.ShowForm(71692);

    #region RECV_ITEM

    /// <summary>
    /// One received entry. The same type holds live gifts, notes and lotto entries from the server
    /// and the accepted history read from and written to the local file. A field that must survive
    /// a restart therefore needs matching code in AddRecItem_XmlNode and ParsingRecvItem.
    /// </summary>
    class RECV_ITEM
    {
        /// <summary>
        /// Add_ItemList deduplicates on this value, RemoveListFromIDX removes by it, and every
        /// accept request sends it to the server.
        /// </summary>
        public string idx;																			// 고유 서버코드
        /// <summary>
        /// Rewritten in two places. SetPesterItem replaces it with the code found in the message,
        /// and an accept reply for an in-range item replaces it with the server's code.
        /// </summary>
        public eITEM_Code itemCode;																	// 아이템 선물코드
        public int itemAcceptCount;																	// 아이템 수락개수(수량제한 아이템일 경우)
        public string senderUID;																	// 선물 보낸님 UID(계정 닉네임)
        public string senderNickname;																// 선물 보낸님 닉네임
        /// <summary>
        /// Joined to a fixed prefix and passed to portraitMgr.SetPortrait when a panel is bound.
        /// </summary>
        public string senderPortrait;																// 선물 보낸님 부가정보(포토뷰어 파일이름)
        /// <summary>
        /// SetPesterItem strips a trailing Item.bvw marker and its code from this text. AcceptItem
        /// treats a null message and a non-null one differently, and an empty string counts as
        /// non-null there.
        /// </summary>
        public string senderMessage;																// 선물 보낸님 메세지
        /// <summary>
        /// Null unless the code passed GlobalData.IsInRange when the entry was added, or the
        /// history file carried a name. Sucess_AcceptItems logs some codes to the history only when
        /// this is set.
        /// </summary>
        public string itemName;
        public int itemPeriodDay;																	// 아이템 유지 기간
        /// <summary>
        /// Read from the entry's time node, or set to the server time when that node is missing.
        /// Sucess_AcceptItems overwrites it with the time of acceptance for non-pester items.
        /// </summary>
        public System.DateTime recvTime;															// 받은 시간
        /// <summary>
        /// Filled from the reward node of an accept reply or a list entry. It is written to the
        /// file only when positive, and a configured default is used when the node is absent.
        /// </summary>
        public int rewardCount;
        /// <summary>
        /// A cost above a configured threshold lets RecvGiftBox offer resale, but only in the first
        /// accept mode and outside the accepted tab.
        /// </summary>
        public int resaleCost;																		// 재판매 비용
        /// <summary>
        /// Zero unless SetPesterItem found a numeric code after the marker or a pester node was
        /// read. A value above the threshold marks the entry as a pester item in the panel, popup
        /// and accept paths.
        /// </summary>
        public int pesterItemID;

        /// <summary>
        /// Copies the sender and item fields. itemName, rewardCount and pesterItemID are left to
        /// the caller, which is why Add_ItemList sets itemName and calls SetPesterItem right after
        /// this call.
        /// </summary>
        public void Add_Item(string snd_idx, eITEM_Code itemCode, int cnt, string snd_uID, string snd_Nickname, 
                             string snd_portrait, string snd_msg, int snd_period, int snd_resaleCost, System.DateTime dt)
        {
            this.idx = snd_idx;
            this.itemCode = itemCode;
            this.itemAcceptCount = cnt;
            this.senderUID = snd_uID;
            this.senderNickname = snd_Nickname;
            this.senderPortrait = snd_portrait;
            this.senderMessage = snd_msg;
            this.itemPeriodDay = snd_period;
            this.resaleCost = snd_resaleCost;
            this.recvTime = dt;
        }
    }
    #endregion

    #region GiftItemBOX

    /// <summary>
    /// One row of the item dictionary files. AddItemBoxDic fills the fields in declaration order
    /// from a row's child texts, and the table is keyed by item_ID.
    /// </summary>
    public class GiftItemBOX
    {
        public int item_ID;																		// 아이템 ID
        public string item_Name;																		// 아이템 이름
        public string item_info;																// 아이템 정보
        /// <summary>
        /// Passed to GlobalData.GetThumNailMaterial to get the thumbnail shown on the panel and in
        /// the popup.
        /// </summary>
        public string item_ResName;																// 로드시 파일명
        /// <summary>
        /// When this is zero and no count above the threshold is shown, the panel and popup blank
        /// the count text and switch its box.
        /// </summary>
        public int item_MarkID;
    }
    #endregion

    #region 아이템 코드

    /// <summary>
    /// This file compares item codes as ints against configured values, not against these members.
    /// Any int can be cast to this type, so codes outside the list, such as those from
    /// SetPesterItem or a server reply, are still valid values.
    /// </summary>
    public enum eITEM_Code
    {
        SPECIAL_EVT2014 = 1000,
        SPECIAL_EVT2015 = 1001,
        SPECIAL_EVT2021 = 1020,
        SPECIAL_EVT2022 = 1100,

        VIP_CUE = 3000,
        VIP_CLUE = 4000,
        ADD_DENSE = 1800,

        ADD_HEART1 = 1010,

        BUFF_ALLLOVELTY_VICTORY = 1401,

        EFFECT_DEFAULT = 1300,
        /// <summary>
        /// Shares its value with EFFECT_DEFAULT, so the two compare equal and cannot be told apart
        /// once stored.
        /// </summary>
        EFFECT_NIKORU = 1300,
        EFFECT_ROYALSHOWER = 1301,

        VOICE_PACK_1_LIST = 5000,       // 음성팩
        VOICE_PACK_2_LIST = 5100,       // 음성팩
        VCAHT_ROOM_COUNT_MAX = 6000,
    }
    #endregion

    #region Items

    /// <summary>
    /// Refers to one of the four lists below rather than a copy, and tab changes repoint it.
    /// Removing through it changes the underlying list, which is how deleting on the accepted tab
    /// edits the history.
    /// </summary>
    List<RECV_ITEM> presentItemlist;			// 현재 표시중인 리스트
    /// <summary>
    /// Filled from the first list node of the list reply and capped at giftMaxCount.
    /// </summary>
    List<RECV_ITEM> giftList = new List<RECV_ITEM>();					// 선물함
    /// <summary>
    /// Filled from the third list node. Add_ItemListMemo caps it at memoMaxCount.
    /// </summary>
    List<RECV_ITEM> MemoList = new List<RECV_ITEM>();
    /// <summary>
    /// Filled from the second list node and, like giftList, capped at giftMaxCount.
    /// </summary>
    List<RECV_ITEM> lottoItemList = new List<RECV_ITEM>();
    /// <summary>
    /// RemoveListFromIDX does not search this list, so an accepted entry stays in the history after
    /// it leaves the live lists.
    /// </summary>
    List<RECV_ITEM> acceptItemList = new List<RECV_ITEM>();				// 수락한 선물 리스트
    /// <summary>
    /// Holds the idle value or the Time.time at which the current request started. See b_SetNetUse.
    /// </summary>
    float waitTime = 0.0f;
    /// <summary>
    /// This is a position in presentItemlist, not a server idx. The reply therefore finds its item
    /// only while the list and tab are unchanged. It is reset after the reply is handled and on
    /// error.
    /// </summary>
    int recvIndex = 0;							// 수락 처리중인 아이템 번호
    /// <summary>
    /// Set for some item kinds before an accept. When it is set, a successful reply opens a profile
    /// or blog instead of showing the usual accept message.
    /// </summary>
    bool bOpenAfterAccept;
    /// <summary>
    /// Holds the idle value or the Time.time after which Update sends the list request once.
    /// </summary>
    float requestTime;
    /// <summary>
    /// Number of failures that are tolerated before the blocking network error is shown.
    /// </summary>
    int netRetryMax = j.SelectionStream.ShowForm(71696);
    PortraitMgr portraitMgr;					// 포토뷰어
    ShortTimeMessage shortTimeMessage;			// 전송메세지
    /// <summary>
    /// The back key is ignored until Time.time passes this value. It is moved ahead on open and
    /// after each close attempt.
    /// </summary>
    float backKeyWaitTime;
    /// <summary>
    /// While this is cleared, Update does nothing after the watchdog. OpenPresentBox and
    /// ClosePresentBox set it.
    /// </summary>
    bool isOpened = j.SelectionStream.ShowForm(71700) != 0;
    /// <summary>
    /// These texts are resolved once when the component is created, so they do not follow any later
    /// change to the text tables. SetPanelInfo uses several of them as default and formatted info
    /// lines.
    /// </summary>
    string textDesc0 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71704));
    string textDesc1 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71708));
    string textDesc2 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71712));
    string textDesc3 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71716));
    string textDesc4 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71720));
    string textDesc5 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71724));
    string textDesc6 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71728));
    string textDesc7 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71732));
    string textDesc8 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71736));
    string textDesc9 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71740));
    string textDesc10 = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71744));
    /// <summary>
    /// Set for the history tab. It changes button and popup texts, makes AcceptItem go straight to
    /// the popup, and turns the popup action that would send an accept into deleting the history
    /// entry.
    /// </summary>
    bool bAcceptedTab;
    /// <summary>
    /// Created on first use by RecvGiftBox as a child of this object and reused afterwards.
    /// </summary>
    GameObject openPopup;						// 오픈팝업
    /// <summary>
    /// Set from the decoded sender message while the popup is built. The popup button with the
    /// matching name opens it in a web view.
    /// </summary>
    string giftUrl;							// 선물(URL) 주소
    /// <summary>
    /// Loaded from Resources on first use by GetItemMaterial and kept for later popups.
    /// itemMaterialM does the same for a second group of codes.
    /// </summary>
    Material itemMaterial;                                // 아이템 이미지 머테리얼
    Material itemMaterialM;
    /// <summary>
    /// If still null, it is taken from the popup's image child the first time RecvGiftBox builds
    /// the popup.
    /// </summary>
    public Animation GiftPackAni;                             // 선물포장 애니메이션
    /// <summary>
    /// Hand-off from an accept reply to RecvItemShakeBox. AcceptItem clears it, Recv_sendAcceptItem
    /// fills it only for in-range items, and the coroutine waits on it.
    /// </summary>
    RECV_ITEM pendingItem;
    /// <summary>
    /// Reset from a configured value before each accept and set again from the reopen node of a
    /// successful reply. The popup branch that checks it reopens the whole box, which reloads the
    /// history and requests the lists again.
    /// </summary>
    bool bReopen;
    /// <summary>
    /// Remaining count from the last reply. It is reset before each accept, and RecvItemShakeBox
    /// reads it to decide on its closing animation.
    /// </summary>
    int remainCount;
    /// <summary>
    /// RecvGiftBox chooses this from the item's remaining period and pester state, or AcceptItem
    /// sets it for a direct accept. For ordinary items, BtnProc_GiftBox sends RegisterDialog in
    /// mode 0 and BatchBuildBitmap otherwise, and the popup texts follow it.
    /// </summary>
    int acceptMode;
    /// <summary>
    /// Counts voice plays in WaitForPlayVoice. The first play uses a fixed voice and later ones a
    /// random voice.
    /// </summary>
    int voiceCount;

    /// <summary>
    /// Compared with configured tab values. BtnProc_Tab uses it to ignore a tap on the tab already
    /// shown, and SetPanelAll uses it to pick the empty-state image.
    /// </summary>
    int CheckCurrentType;                       // 현재 리스트 상황
    /// <summary>
    /// Built on the first GetCostumeItemInfo call and kept afterwards. Sucess_AcceptItems reads it
    /// directly, so it relies on a lookup having built it first.
    /// </summary>
    Dictionary<int, GiftItemBOX> dicItemBox;    // 아이템박스 딕셔너리
    /// <summary>
    /// This is the panel pool size. RepositionItem maps item n to panel n mod this count.
    /// </summary>
    int TOTAL_CONTENT_CNT = j.SelectionStream.ShowForm(71748);                  // 최대 보유 표시수
    GameObject[] presentItemPanel;                      // 페널프리팹 핸들러
    /// <summary>
    /// Entry i is the presentItemlist index that panel i shows, or a configured marker value when
    /// it shows none. BtnProcess turns a tapped panel back into a list index through this array.
    /// </summary>
    int[] presentItemIndex = new int[j.SelectionStream.ShowForm(71752)];                     // 판넬 지정 번호
    /// <summary>
    /// A panel's y is minus its item index times this value, and GetCoulmTop divides the scroll
    /// offset by it.
    /// </summary>
    float presentItemInterval = j.SelectionStream.gpp(71756);              // 판넬의 Y값 간격
    /// <summary>
    /// RepositionItem rebinds panels only when GetCoulmTop returns a row different from this value.
    /// </summary>
    int topPanelCounter = j.SelectionStream.ShowForm(71760);                    // Main 스크롤의 최상단
    /// <summary>
    /// File name under GlobalData.userSavePath, used by both SvCode and SvRode.
    /// </summary>
    string saveFileName = j.PaneLoader.ShowForm(104092);
    #endregion

    /// <summary>
    /// Finds every scene object this component drives by path, links to CategoryLogic and adapts
    /// the layout to the screen aspect. Start depends on this method, because panelRoot and
    /// OBJECT_MainScroll must be set before the panel pool is built.
    /// </summary>
    void Awake()
    {
        OBJECT_Panel = GameObject.Find(panelPath);
        OBJECT_MainScroll = GameObject.Find(mainScrollPath);
        panelRoot = GameObject.Find(panelRootPath);
        OBJECT_BlackPanel = GameObject.Find(j.PaneLoader.ShowForm(101703));
        OBJECT_BackgroundLock = GameObject.Find(j.PaneLoader.ShowForm(82103));
        noPresentImage = GameObject.Find(j.PaneLoader.ShowForm(101732));
        GameObject obj = GameObject.Find(j.PaneLoader.ShowForm(10080));
        // Without this object, CategoryLogic_Script and networkMyroom stay null.
        if (obj)
        {
            CategoryLogic_Script = obj.GetComponent<CategoryLogic>();
            // Gives CategoryLogic a reference back to this component.
            CategoryLogic_Script.m_PresentBox = this;
            networkMyroom = CategoryLogic_Script.m_Myroom;
        }
        obj = GameObject.Find(j.PaneLoader.ShowForm(28207));
        if (obj)
            netLoader = GameObject.Find(j.PaneLoader.ShowForm(28207)).GetComponent<NetLoadScript>();
        OBJECT_TabGift = GameObject.Find(j.PaneLoader.ShowForm(101757));
        OBJECT_TabMemo = GameObject.Find(j.PaneLoader.ShowForm(101788));
        OBJECT_TabLotto = GameObject.Find(j.PaneLoader.ShowForm(101819));
        OBJECT_TabAccepted = GameObject.Find(j.PaneLoader.ShowForm(101850));
        gsText.SetTabButton_PresentBox(OBJECT_TabGift.transform.parent);
        LABEL_TextHeaderTab = GameObject.Find(j.PaneLoader.ShowForm(101881)).GetComponent<UILabel>();
        // Initial tab state. BtnProc_Tab(null) in OpenPresentBox sets it again.
        bAcceptedTab = j.SelectionStream.ShowForm(68596) != 0;

        float baseAspect = j.SelectionStream.gpp(68600);
        // Screens wider than the base aspect move the header outward in proportion to the gap.
        // Narrower screens shrink the panels horizontally by the ratio and pull the scroll start
        // toward the panel root.
        float aspect = (float)Screen.width / (float)Screen.height;
        float aspectGap = aspect - baseAspect;
        Vector3 headerPos = new Vector3(j.SelectionStream.gpp(68604), j.SelectionStream.gpp(68608), j.SelectionStream.gpp(68612));
        if (aspectGap >= j.SelectionStream.gpp(68616))
        {
            // For example, with a header x of 100, a gap of 0.2 and a divisor of 0.5, x becomes
            // 100 + 100 × 0.4 = 140.
            headerPos.x = headerPos.x + headerPos.x * (aspectGap / j.SelectionStream.gpp(68620));
        }
        else
        {
            float ratio = aspect / baseAspect;
            // shrink is a configured base minus the ratio, so it grows as the screen gets
            // narrower.
            float shrink = j.SelectionStream.gpp(68624) - ratio;
            // Only x is scaled by the ratio, while y and z come from configured values. For
            // example, an aspect of 1.5 against a base of 1.6 gives a ratio of 0.9375.
            Vector3 scale = new Vector3(ratio, j.SelectionStream.gpp(68628), j.SelectionStream.gpp(68632));
            panelRoot.transform.localScale = scale;
            OBJECT_Panel.transform.localScale = scale;
            // The scroll x moves toward the panel root's x by the shrink fraction of the distance.
            // For example, from 200 with the root at 0 and a shrink of 0.1, it becomes 200 − 200 ×
            // 0.1 = 180.
            scrollStartPos = new Vector3(scrollStartPos.x - (scrollStartPos.x - panelRoot.transform.localPosition.x) * shrink, scrollStartPos.y, scrollStartPos.z);
        }
        // Applied in both branches. In the narrow branch, headerPos keeps its configured value.
        GameObject.Find(j.PaneLoader.ShowForm(101932)).transform.localPosition = headerPos;
        soundEffect = NxSoundMgr.CreateObject();
        // Server-provided capacities replace the initial values.
        giftMaxCount = GlobalData.aka;
        // Both capacities are read later by the list request in Update, the add methods and
        // GetTabString.
        memoMaxCount = GlobalData.akb;
    }

    /// <summary>
    /// Collects the remaining scene references and opens the box. CreatePresentPanel has to run
    /// before OpenPresentBox, because the first SetPanelAll indexes the panel pool.
    /// </summary>
    void Start()
    {
        GameObject obj = GameObject.Find(j.PaneLoader.ShowForm(30956));
        // portraitMgr stays null if this object is absent, and SetPanelInfo calls it for every
        // bound panel.
        if (obj)
            portraitMgr = obj.GetComponent<PortraitMgr>();
        obj = GameObject.Find(j.PaneLoader.ShowForm(27508));
        shortTimeMessage = obj.GetComponent<ShortTimeMessage>();
        // Replaced right away, because OpenPresentBox calls SetCamera_OnAirTime.
        cameraOnTime = j.SelectionStream.gpp(68636);
        audio_01 = GameObject.Find(j.PaneLoader.ShowForm(102013)).GetComponent<AudioSource>();
        audio_02 = GameObject.Find(j.PaneLoader.ShowForm(102060)).GetComponent<AudioSource>();
        audio_03 = GameObject.Find(j.PaneLoader.ShowForm(102109)).GetComponent<AudioSource>();
        CreatePresentPanel();
        OpenPresentBox();
    }

    /// <summary>
    /// Empties the three live lists and reloads the accepted history from the file. The live lists
    /// then stay empty until the reply to the deferred request arrives.
    /// </summary>
    void InitListRecvItem()
    {
        // presentItemlist shares the same object as giftList, so clearing and refilling giftList
        // also changes what is displayed.
        presentItemlist = giftList;
        giftList.Clear();
        MemoList.Clear();
        lottoItemList.Clear();
        // LoadRecvItemXml clears acceptItemList itself, so a missing or unreadable file leaves the
        // history empty.
        LoadRecvItemXml(acceptItemList);
    }

    /// <summary>
    /// Does its per-frame work in a fixed order. The request watchdog runs even while the box is
    /// closed; only while it is open come the deferred list request, the camera timer, the back key
    /// and panel recycling.
    /// </summary>
    void Update()
    {
        // Watchdog. A request running longer than the threshold is logged with its elapsed time,
        // and the flag is cleared so input is not blocked forever.
        if (waitTime != j.SelectionStream.gpp(68640))
        {
            // For example, a request that started at 10.0 and is checked at 25.5 has an elapsed
            // time of 15.5.
            float elapsed = Time.time - waitTime;
            if (elapsed > j.SelectionStream.gpp(68644))
            {
                GlobalData.Log(j.PaneLoader.ShowForm(102154) + elapsed);
                waitTime = j.SelectionStream.gpp(68648);
            }
        }
        if (!isOpened)
            return;

        // The list request is deferred until requestTime passes, so the panel can open before the
        // network call starts. Clearing requestTime makes it fire once.
        if (requestTime != j.SelectionStream.gpp(68652))
        {
            if (requestTime < Time.time)
            {
                // GlobalData.ajx selects between two configured request types.
                int reqType;
                if (GlobalData.ajx)
                    reqType = j.SelectionStream.ShowForm(68656);
                else
                    reqType = j.SelectionStream.ShowForm(68660);
                // The reply goes to Recv_sendReqPack and a failure to Error_sendReqPack. Both
                // callbacks clear the busy flag set just below.
                GlobalData.dataProtocol.JoinDomain(string.Empty, j.SelectionStream.ShowForm(68664), giftMaxCount, giftMaxCount, memoMaxCount, j.PaneLoader.ShowForm(14561), reqType, new NetCommander.RecvFuncXML(Recv_sendReqPack), new NetCommander.ErrorFunc(Error_sendReqPack));
                b_SetNetUse(j.SelectionStream.ShowForm(68668) != 0);
                netLoader.Net_LoadingPosition(j.SelectionStream.gpp(68672), j.SelectionStream.gpp(68676));
                netLoader.Net_LoadingON_White();
                netLoader.SetNetInputOnTime(j.SelectionStream.gpp(68680));
                requestTime = j.SelectionStream.gpp(68684);
            }
        }

        // The scroll camera is switched back after its timer ends. cameraOnTime returning to the
        // idle value is also what ClosePresentBox and tab switching wait for.
        if (cameraOnTime != j.SelectionStream.gpp(68688))
        {
            // remain drops below the threshold once Time.time passes the deadline.
            float remain = cameraOnTime - Time.time;
            if (remain < j.SelectionStream.gpp(68692))
            {
                cameraOnTime = j.SelectionStream.gpp(68696);
                OBJECT_MainScroll.camera.enabled = j.SelectionStream.ShowForm(68700) != 0;
            }
        }

        // Back-key handling runs only while the panel is active.
        if (OBJECT_Panel.active)
        {
            // backKeyWaitTime debounces the back key so one press cannot close the box right after
            // it opens.
            if (backKeyWaitTime < Time.time)
            {
                // The key is a configured KeyCode.
                if (Input.GetKeyDown((KeyCode)j.SelectionStream.ShowForm(68704)))
                {
                    if (shortTimeMessage.isPopup())
                    {
                        // The popup is not closed mid-animation, so the gift animation cannot be
                        // cut off.
                        if (GiftPackAni == null || !GiftPackAni.isPlaying)
                            shortTimeMessage.Close_Popup();
                    }
                    else
                    {
                        backKeyWaitTime = Time.time + j.SelectionStream.gpp(68708);
                        // ClosePresentBox may refuse while the camera timer runs. backKeyWaitTime
                        // has already been moved forward, so the next press also has to wait.
                        ClosePresentBox();
                    }
                }
            }
        }
        // Runs every frame so the panels follow the scroll. With refresh off, RepositionItem
        // rebinds only when the list is longer than the pool and the top row has changed.
        RepositionItem(j.SelectionStream.ShowForm(68712) != 0);
    }

    /// <summary>
    /// Sets the scroll camera's state and starts the camera timer for ftime seconds, then resets
    /// the SpringPosition target. For example, an ftime of 0.5 at Time.time 10 gives a deadline of
    /// 10.5. ClosePresentBox and BtnProc_Tab compare cameraOnTime with an idle value, so both wait
    /// on this timer.
    /// </summary>
    public void SetCamera_OnAirTime(float ftime)
    {
        OBJECT_MainScroll.camera.enabled = j.SelectionStream.ShowForm(68716) != 0;
        cameraOnTime = ftime + Time.time;
        SpringPosition spring = OBJECT_MainScroll.GetComponent<SpringPosition>();
        if (spring != null)
        {
            spring.enabled = j.SelectionStream.ShowForm(68720) != 0;
            spring.target = new Vector3(j.SelectionStream.gpp(68724), j.SelectionStream.gpp(68728), j.SelectionStream.gpp(68732));
        }
    }

    /// <summary>
    /// Sets the scroll camera's drag scale and drag effect. The idPosition mode picks one of two
    /// settings by comparing param (SetPanelAll passes the list length) with a threshold. A mode
    /// that is not in the switch leaves the camera unchanged.
    /// </summary>
    public void FixedCamera(eFixedDragCam CamMode, int param)
    {
        UIDraggableCamera dragCam = OBJECT_MainScroll.GetComponent<UIDraggableCamera>();
        switch (CamMode)
        {
        case eFixedDragCam.idPosition:
            if (param < j.SelectionStream.ShowForm(68736))
            {
                dragCam.scale.x = j.SelectionStream.gpp(68740);
                dragCam.scale.y = j.SelectionStream.gpp(68744);
                dragCam.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(68748);
            }
            else
            {
                dragCam.scale.x = j.SelectionStream.gpp(68752);
                dragCam.scale.y = j.SelectionStream.gpp(68756);
                dragCam.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(68760);
            }
            break;
        case eFixedDragCam.nameEnabled:
            dragCam.scale.x = j.SelectionStream.gpp(68764);
            dragCam.scale.y = j.SelectionStream.gpp(68768);
            dragCam.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(68772);
            break;
        case eFixedDragCam.dataCount:
            dragCam.scale.x = j.SelectionStream.gpp(68776);
            dragCam.scale.y = j.SelectionStream.gpp(68780);
            dragCam.dragEffect = (UIDragObject.DragEffect)j.SelectionStream.ShowForm(68784);
            break;
        }
    }

    /// <summary>
    /// Shows the box and resets it to the default tab, with the history loaded and the live lists
    /// empty. The list request is not sent here; it is scheduled through requestTime and sent by
    /// Update.
    /// </summary>
    public void OpenPresentBox()
    {
        OBJECT_BlackPanel.SetActiveRecursively(j.SelectionStream.ShowForm(68788) != 0);
        OBJECT_BackgroundLock.SetActiveRecursively(j.SelectionStream.ShowForm(68792) != 0);
        // itemScript is looked up on the first open and kept afterwards.
        if (itemScript == null)
        {
            GameObject obj = GameObject.Find(j.PaneLoader.ShowForm(30811));
            if (obj != null)
                itemScript = obj.GetComponent<Item>();
        }
        // Passing null resets the tabs to the default without the guards and sounds of a real tap.
        // It must run before InitListRecvItem so bAcceptedTab matches the list.
        BtnProc_Tab(null);
        InitListRecvItem();
        // presentItemlist is giftList at this point, which InitListRecvItem just cleared, so this
        // redraws an empty list until the list reply arrives.
        SetPanelAll();
        // Runs after SetPanelAll and overrides the empty-state image it chose.
        noPresentImage.SetActiveRecursively(j.SelectionStream.ShowForm(68796) != 0);
        // Schedules the list request a configured delay ahead.
        requestTime = Time.time + j.SelectionStream.gpp(68800);
        SetCamera_OnAirTime(j.SelectionStream.gpp(68804));
        OBJECT_MainScroll.transform.localPosition = scrollStartPos;
        backKeyWaitTime = Time.time + j.SelectionStream.gpp(68808);
        isOpened = j.SelectionStream.ShowForm(68812) != 0;
    }

    /// <summary>
    /// Hides the box and drops every list. Nothing is saved here, because the history is written
    /// each time it changes.
    /// </summary>
    public bool ClosePresentBox()
    {
        // Closing is refused while the camera timer is running, and the return value reports
        // whether it closed.
        if (cameraOnTime == j.SelectionStream.gpp(68816))
        {
            // The sound plays only while the black panel is still active, so a repeated close is
            // silent.
            if (OBJECT_BlackPanel.active)
                soundEffect.Play(j.PaneLoader.ShowForm(32688));
            OBJECT_BlackPanel.SetActiveRecursively(j.SelectionStream.ShowForm(68820) != 0);
            OBJECT_BackgroundLock.SetActiveRecursively(j.SelectionStream.ShowForm(68824) != 0);
            isOpened = j.SelectionStream.ShowForm(68828) != 0;
            // All lists are emptied on close. The accepted history is reloaded from the file on
            // the next open.
            giftList.Clear();
            MemoList.Clear();
            lottoItemList.Clear();
            acceptItemList.Clear();
            CategoryLogic_Script.InActive_Present_UI();
            return j.SelectionStream.ShowForm(68832) != 0;
        }
        return j.SelectionStream.ShowForm(68836) != 0;
    }

    bool b_SetNetUse(bool active)
    {
        // waitTime doubles as the busy flag and the request start time. A second request while one
        // is pending is refused, and the caller must check the return value.
        if (active)
        {
            // For example, when waitTime holds the idle value, the call stores the current
            // Time.time. A second call before the reply finds it set and returns without changing
            // it.
            if (waitTime != j.SelectionStream.gpp(68840))
                return j.SelectionStream.ShowForm(68844) != 0;
            waitTime = Time.time;
        }
        else
        {
            // Clearing writes the idle value back whatever the current state is.
            waitTime = j.SelectionStream.gpp(68848);
        }
        return j.SelectionStream.ShowForm(68852) != 0;
    }

    /// <summary>
    /// Reports from waitTime alone whether a request is outstanding. BtnProcess, BtnProc_Tab and
    /// RecvItemShakeBox poll it.
    /// </summary>
    bool b_GetNetUse()
    {
        if (waitTime != j.SelectionStream.gpp(68856))
            return j.SelectionStream.ShowForm(68860) != 0;
        return j.SelectionStream.ShowForm(68864) != 0;
    }

    /// <summary>
    /// Chooses the icon by count in four bands. Up to the first threshold one sprite is shown at
    /// native size, and up to the second another sprite at native size. Up to the third that second
    /// sprite is scaled by one rate, and above it by another rate, with each rate picked by
    /// bSizeAuto.
    /// </summary>
    void SetSpriteRuby(UISprite IconSprite, int count, bool bSizeAuto)
    {
        if (count <= j.SelectionStream.ShowForm(68868))
        {
            IconSprite.spriteName = j.PaneLoader.ShowForm(30335);
            // The transform scale is set from the atlas sprite's inner rectangle. It is read after
            // the sprite name is assigned, so it describes the new sprite.
            IconSprite.transform.localScale = new Vector3(IconSprite.sprite.inner.width, IconSprite.sprite.inner.height, j.SelectionStream.gpp(68872));
        }
        else if (count <= j.SelectionStream.ShowForm(68876))
        {
            IconSprite.spriteName = j.PaneLoader.ShowForm(83723);
            IconSprite.transform.localScale = new Vector3(IconSprite.sprite.inner.width, IconSprite.sprite.inner.height, j.SelectionStream.gpp(68880));
        }
        else
        {
            float rate;
            if (count <= j.SelectionStream.ShowForm(68884))
            {
                if (bSizeAuto)
                    rate = j.SelectionStream.gpp(68888);
                else
                    rate = j.SelectionStream.gpp(68892);
                IconSprite.spriteName = j.PaneLoader.ShowForm(83723);
                IconSprite.transform.localScale = new Vector3(IconSprite.sprite.inner.width * rate, IconSprite.sprite.inner.height * rate, j.SelectionStream.gpp(68896));
            }
            else
            {
                if (bSizeAuto)
                    rate = j.SelectionStream.gpp(68900);
                else
                    rate = j.SelectionStream.gpp(68904);
                IconSprite.spriteName = j.PaneLoader.ShowForm(83723);
                IconSprite.transform.localScale = new Vector3(IconSprite.sprite.inner.width * rate, IconSprite.sprite.inner.height * rate, j.SelectionStream.gpp(68908));
            }
        }
    }

    /// <summary>
    /// Binds one item to a pool panel. It finds the panel's widgets by path, picks icon, count and
    /// info text by item code, colours the frame for pester items and sets the sender's portrait.
    /// Each call does many GameObject.Find lookups, which is why RepositionItem rebinds only panels
    /// whose item changed. A null panel is skipped.
    /// </summary>
    bool SetPanelInfo(GameObject panel, RECV_ITEM recvItem)
    {
        if (panel != null)
        {
            // Widget paths are built from panelRootPath and the panel's name, which
            // CreatePresentPanel sets to its pool index.
            string basePath = panelRootPath + j.PaneLoader.ShowForm(6073) + panel.name;
            GameObject senderObject = GameObject.Find(basePath + j.PaneLoader.ShowForm(102219));
            // A recycled panel keeps the scale left by its last bind, so the sender label is reset
            // first.
            senderObject.transform.localScale = senderLabelScale;
            GlobalData.FitLabelWidth(j.SelectionStream.ShowForm(68912), recvItem.senderNickname, senderObject.GetComponent<UILabel>());
            UISprite itemSprite = GameObject.Find(basePath + j.PaneLoader.ShowForm(102260)).GetComponent<UISprite>();
            UITexture itemTexture = GameObject.Find(basePath + j.PaneLoader.ShowForm(102285)).GetComponent<UITexture>();
            // The texture state is reset before the branches, and only the item-box branch sets it
            // again. This keeps a recycled panel from carrying the previous item's thumbnail
            // state.
            itemTexture.enabled = j.SelectionStream.ShowForm(68916) != 0;
            UISlicedSprite countBox = GameObject.Find(basePath + j.PaneLoader.ShowForm(102304)).GetComponent<UISlicedSprite>();
            UILabel countLabel = GameObject.Find(basePath + j.PaneLoader.ShowForm(102371)).GetComponent<UILabel>();
            UILabel infoLabel = GameObject.Find(basePath + j.PaneLoader.ShowForm(102410)).GetComponent<UILabel>();
            countLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(68920), j.SelectionStream.gpp(68924), j.SelectionStream.gpp(68928));
            UILabel buttonLabel = GameObject.Find(basePath + j.PaneLoader.ShowForm(102453)).GetComponent<UILabel>();
            UISlicedSprite frameSprite = GameObject.Find(basePath + j.PaneLoader.ShowForm(102488)).GetComponent<UISlicedSprite>();
            UISlicedSprite backSprite = GameObject.Find(basePath + j.PaneLoader.ShowForm(102533)).GetComponent<UISlicedSprite>();
            UISlicedSprite textureFrame = GameObject.Find(basePath + j.PaneLoader.ShowForm(102612)).GetComponent<UISlicedSprite>();
            // When GlobalData.als is set, one more label's enabled state and the sender label's
            // position are overridden.
            if (GlobalData.als)
            {
                GameObject.Find(basePath + j.PaneLoader.ShowForm(102665)).GetComponent<UILabel>().enabled = j.SelectionStream.ShowForm(68932) != 0;
                senderObject.transform.localPosition = new Vector3(j.SelectionStream.gpp(68936), j.SelectionStream.gpp(68940), j.SelectionStream.gpp(68944));
            }
            // Sets the default button text by tab. The branch for one fixed code and the pester
            // case below may replace it.
            if (!bAcceptedTab)
                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(68948));
            else
                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(68952));

            // The first four branches handle fixed codes with built-in sprites and their own count
            // and info layouts. Every other code falls through to the item-dictionary branch.
            if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(68956))
            {
                itemSprite.spriteName = j.PaneLoader.ShowForm(102700);
                itemSprite.transform.localScale = new Vector3(itemSprite.sprite.inner.width, itemSprite.sprite.inner.height, j.SelectionStream.gpp(68960));
                itemSprite.transform.localPosition = new Vector3(j.SelectionStream.gpp(68964), j.SelectionStream.gpp(68968), j.SelectionStream.gpp(68972));
                itemSprite.enabled = j.SelectionStream.ShowForm(68976) != 0;
                countBox.enabled = j.SelectionStream.ShowForm(68980) != 0;
                countLabel.enabled = j.SelectionStream.ShowForm(68984) != 0;
                // The count label shows a prefix plus the count only above the threshold;
                // otherwise it is blank. In that case the info text falls back to textDesc0
                // instead of the formatted line.
                if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(68988))
                    countLabel.text = j.PaneLoader.ShowForm(102747) + recvItem.itemAcceptCount;
                else
                    countLabel.text = string.Empty;
                if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(68992))
                    infoLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(68996), textDesc1, recvItem.itemAcceptCount);
                else
                    infoLabel.text = textDesc0;
                infoLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69000), j.SelectionStream.gpp(69004), j.SelectionStream.gpp(69008));
                infoLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69012), j.SelectionStream.gpp(69016), j.SelectionStream.gpp(69020));
                infoLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69024);
                countLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69028), j.SelectionStream.gpp(69032), j.SelectionStream.gpp(69036));
                countLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69040), j.SelectionStream.gpp(69044), j.SelectionStream.gpp(69048));
                countLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69052);
            }
            else if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(69056) || (int)recvItem.itemCode == j.SelectionStream.ShowForm(69060))
            {
                itemSprite.spriteName = j.PaneLoader.ShowForm(33461);
                // Both codes in this branch share one sprite, scaled from its native size by
                // configured factors.
                itemSprite.transform.localScale = new Vector3(itemSprite.sprite.inner.width * j.SelectionStream.gpp(69064), itemSprite.sprite.inner.height * j.SelectionStream.gpp(69068), j.SelectionStream.gpp(69072));
                itemSprite.transform.localPosition = new Vector3(j.SelectionStream.gpp(69076), j.SelectionStream.gpp(69080), j.SelectionStream.gpp(69084));
                itemSprite.enabled = j.SelectionStream.ShowForm(69088) != 0;
                countBox.enabled = j.SelectionStream.ShowForm(69092) != 0;
                countLabel.enabled = j.SelectionStream.ShowForm(69096) != 0;
                countLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69100), j.SelectionStream.gpp(69104), j.SelectionStream.gpp(69108));
                countLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69112), j.SelectionStream.gpp(69116), j.SelectionStream.gpp(69120));
                countLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69124);
                // Above the threshold, FitLabelWidth sizes the count text; otherwise the label is
                // blanked.
                if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(69128))
                    GlobalData.FitLabelWidth(j.SelectionStream.ShowForm(69132), recvItem.itemAcceptCount.ToString(), countLabel);
                else
                    countLabel.text = string.Empty;
                if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(69136))
                    infoLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69140), textDesc4, recvItem.itemAcceptCount);
                else
                    infoLabel.text = textDesc3;
                infoLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69144), j.SelectionStream.gpp(69148), j.SelectionStream.gpp(69152));
                infoLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69156), j.SelectionStream.gpp(69160), j.SelectionStream.gpp(69164));
                infoLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69168);
            }
            else if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(69172))
            {
                // The icon itself reflects the count here, through SetSpriteRuby.
                SetSpriteRuby(itemSprite, recvItem.itemAcceptCount, j.SelectionStream.ShowForm(69176) != 0);
                itemSprite.transform.localPosition = new Vector3(j.SelectionStream.gpp(69180), j.SelectionStream.gpp(69184), j.SelectionStream.gpp(69188));
                itemSprite.enabled = j.SelectionStream.ShowForm(69192) != 0;
                countBox.enabled = j.SelectionStream.ShowForm(69196) != 0;
                if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(69200))
                    infoLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69204), textDesc8, recvItem.itemAcceptCount);
                else
                    infoLabel.text = textDesc7;
                infoLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69208), j.SelectionStream.gpp(69212), j.SelectionStream.gpp(69216));
                infoLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69220), j.SelectionStream.gpp(69224), j.SelectionStream.gpp(69228));
                infoLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69232);
                countLabel.enabled = j.SelectionStream.ShowForm(69236) != 0;
            }
            else if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(69240))
            {
                itemSprite.spriteName = j.PaneLoader.ShowForm(102764);
                itemSprite.transform.localScale = new Vector3(itemSprite.sprite.inner.width, itemSprite.sprite.inner.height, j.SelectionStream.gpp(69244));
                itemSprite.transform.localPosition = new Vector3(j.SelectionStream.gpp(69248), j.SelectionStream.gpp(69252), j.SelectionStream.gpp(69256));
                itemSprite.enabled = j.SelectionStream.ShowForm(69260) != 0;
                countBox.enabled = j.SelectionStream.ShowForm(69264) != 0;
                // This code shows textDesc10 whatever its count.
                infoLabel.text = textDesc10;
                infoLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69268), j.SelectionStream.gpp(69272), j.SelectionStream.gpp(69276));
                infoLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69280), j.SelectionStream.gpp(69284), j.SelectionStream.gpp(69288));
                infoLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69292);
                countLabel.enabled = j.SelectionStream.ShowForm(69296) != 0;
                // Outside the accepted tab, this code gets its own button text.
                if (!bAcceptedTab)
                    buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69300));
            }
            else
            {
                itemSprite.enabled = j.SelectionStream.ShowForm(69304) != 0;
                countBox.enabled = j.SelectionStream.ShowForm(69308) != 0;
                countBox.transform.localPosition = new Vector3(j.SelectionStream.gpp(69312), j.SelectionStream.gpp(69316), j.SelectionStream.gpp(69320));
                // A code missing from the item files skips the block below, so its count label and
                // info text are not set here.
                GiftItemBOX itemBox = GetCostumeItemInfo((int)recvItem.itemCode);
                if (itemBox != null)
                {
                    countLabel.enabled = j.SelectionStream.ShowForm(69324) != 0;
                    // The count text is chosen in order. A count above the threshold shows the
                    // quantity. A mark id of 0 or a pester item blanks the text and switches its
                    // box. A period under the threshold shows plural days, and any other period
                    // shows a fixed text. For example, count 0, mark 2, no pester and period 7
                    // gives the plural text for 7 when 7 is under the threshold.
                    if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(69328))
                    {
                        countLabel.text = GetItemQuantityString(recvItem);
                    }
                    else if (itemBox.item_MarkID == 0 || recvItem.pesterItemID > j.SelectionStream.ShowForm(69332))
                    {
                        countLabel.text = string.Empty;
                        countBox.enabled = j.SelectionStream.ShowForm(69336) != 0;
                    }
                    else if (recvItem.itemPeriodDay < j.SelectionStream.ShowForm(69340))
                    {
                        countLabel.text = GlobalData.ResultTextLoad.GetTextPlural((TextDescInfo)j.SelectionStream.ShowForm(69344), recvItem.itemPeriodDay);
                    }
                    else
                    {
                        countLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69348));
                    }
                    countLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69352), j.SelectionStream.gpp(69356), j.SelectionStream.gpp(69360));
                    countLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69364), j.SelectionStream.gpp(69368), j.SelectionStream.gpp(69372));
                    countLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69376);
                    // The thumbnail comes from the item's resource name, through
                    // GlobalData.GetThumNailMaterial.
                    Material material = GetThumMaterial(itemBox);
                    itemTexture.material = material;
                    itemTexture.enabled = j.SelectionStream.ShowForm(69380) != 0;
                    // Pester items show the item name between a prefix and a suffix text, and
                    // outside the accepted tab they also get a different button label.
                    if (recvItem.pesterItemID > j.SelectionStream.ShowForm(69384))
                    {
                        infoLabel.text = j.PaneLoader.ShowForm(102815) + itemBox.item_Name + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69388));
                        if (!bAcceptedTab)
                            buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69392));
                    }
                    else
                    {
                        infoLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69396), itemBox.item_Name);
                    }
                    infoLabel.transform.localScale = new Vector3(j.SelectionStream.gpp(69400), j.SelectionStream.gpp(69404), j.SelectionStream.gpp(69408));
                    infoLabel.transform.localPosition = new Vector3(j.SelectionStream.gpp(69412), j.SelectionStream.gpp(69416), j.SelectionStream.gpp(69420));
                    infoLabel.pivot = (UIWidget.Pivot)j.SelectionStream.ShowForm(69424);
                    infoLabel.lineWidth = j.SelectionStream.ShowForm(69428);
                }
            }

            // Frame sprite names at configured positions. Pester items pick one by tab, and other
            // items use a fixed entry.
            string[] frameNames = new string[j.SelectionStream.ShowForm(69432)];
            frameNames[j.SelectionStream.ShowForm(69436)] = j.PaneLoader.ShowForm(102832);
            frameNames[j.SelectionStream.ShowForm(69440)] = j.PaneLoader.ShowForm(102865);
            Color frameColor;
            if (recvItem.pesterItemID > j.SelectionStream.ShowForm(69444))
            {
                if (bAcceptedTab)
                    frameSprite.spriteName = frameNames[j.SelectionStream.ShowForm(69448)];
                else
                    frameSprite.spriteName = frameNames[j.SelectionStream.ShowForm(69452)];
                frameColor = new Color32((byte)j.SelectionStream.ShowForm(69456), (byte)j.SelectionStream.ShowForm(69460), (byte)j.SelectionStream.ShowForm(69464), (byte)j.SelectionStream.ShowForm(69468));
            }
            else
            {
                frameSprite.spriteName = frameNames[j.SelectionStream.ShowForm(69472)];
                frameColor = new Color32((byte)j.SelectionStream.ShowForm(69476), (byte)j.SelectionStream.ShowForm(69480), (byte)j.SelectionStream.ShowForm(69484), (byte)j.SelectionStream.ShowForm(69488));
            }
            // The same colour tints the back sprite and, when it is shown, the texture frame, so
            // both mark pester items the same way.
            backSprite.color = frameColor;
            if (itemTexture.enabled)
            {
                Vector3 vec = itemTexture.transform.localPosition;
                // The frame sits at the texture's position and is padded by configured amounts on
                // each axis. For example, an 80 × 80 texture with padding of 4 gets an 84 × 84
                // frame.
                textureFrame.transform.localPosition = new Vector3(vec.x, vec.y, j.SelectionStream.gpp(69492));
                vec = itemTexture.transform.localScale;
                textureFrame.transform.localScale = new Vector3(vec.x + j.SelectionStream.gpp(69496), vec.y + j.SelectionStream.gpp(69500), j.SelectionStream.gpp(69504));
                textureFrame.color = frameColor;
                textureFrame.enabled = j.SelectionStream.ShowForm(69508) != 0;
            }
            else
            {
                textureFrame.enabled = j.SelectionStream.ShowForm(69512) != 0;
            }
            GameObject photoObject = GameObject.Find(basePath + j.PaneLoader.ShowForm(102900));
            // The portrait is keyed by the sender UID, and its file name is joined to a fixed
            // prefix.
            portraitMgr.SetPortrait(recvItem.senderUID, photoObject, j.PaneLoader.ShowForm(12805) + recvItem.senderPortrait);
            // The count box is sized around the label only when the box is still enabled after the
            // branches above.
            if (countBox.enabled)
                gsText.SetLabelBox(countLabel, countBox);
        }
        // The result is a configured value, and RepositionItem does not read it.
        return j.SelectionStream.ShowForm(69516) != 0;
    }

    Material GetThumMaterial(GiftItemBOX itemBox)
    {
        Material material = GlobalData.GetThumNailMaterial(itemBox.item_ResName);
        return material;
    }

    int GetItemListCount()
    {
        return presentItemlist.Count;
    }

    void SetPanelAll()
    {
        // The scroll camera is switched during the rebuild. It is set again below only when
        // cameraOnTime holds the idle value it is compared with; otherwise Update sets it when the
        // timer ends.
        OBJECT_MainScroll.camera.enabled = j.SelectionStream.ShowForm(69524) != 0;
        RepositionItem(j.SelectionStream.ShowForm(69528) != 0);
        // The loop starts at the list length, so it does not run when the list fills or exceeds
        // the pool.
        for (int i = presentItemlist.Count; i < TOTAL_CONTENT_CNT; i += j.SelectionStream.ShowForm(69536))
            presentItemPanel[i].SetActiveRecursively(j.SelectionStream.ShowForm(69532) != 0);
        if (cameraOnTime == j.SelectionStream.gpp(69540))
            OBJECT_MainScroll.camera.enabled = j.SelectionStream.ShowForm(69544) != 0;

        // The empty-state image is hidden when the list has items or on one specific tab.
        // Otherwise it shows the memo or gift variant.
        if (presentItemlist.Count > j.SelectionStream.ShowForm(69548) || CheckCurrentType == j.SelectionStream.ShowForm(69552))
            noPresentImage.SetActiveRecursively(j.SelectionStream.ShowForm(69556) != 0);
        else if (CheckCurrentType == j.SelectionStream.ShowForm(69560))
            ShowNoGiftIamge(j.SelectionStream.ShowForm(69564) != 0);
        else
            ShowNoGiftIamge(j.SelectionStream.ShowForm(69568) != 0);
        // Passes the list length so FixedCamera can choose drag settings by length.
        FixedCamera((eFixedDragCam)j.SelectionStream.ShowForm(69572), presentItemlist.Count);
    }

    /// <summary>
    /// Shows the empty-state image in its memo or gift variant. Each child sprite named for the
    /// text or the icon gets the matching sprite, every sprite is resized to its atlas size and
    /// restarted on a colour fade, and the pair is then re-centred from the measured widths.
    /// </summary>
    void ShowNoGiftIamge(bool bMemo)
    {
        noPresentImage.SetActiveRecursively(j.SelectionStream.ShowForm(69576) != 0);
        string iconName, textName;
        if (bMemo)
        {
            iconName = j.PaneLoader.ShowForm(102764);
            textName = j.PaneLoader.ShowForm(102961);
        }
        else
        {
            iconName = j.PaneLoader.ShowForm(83848);
            textName = j.PaneLoader.ShowForm(102998);
        }
        float leftWidth = j.SelectionStream.gpp(69580);
        float rightWidth = j.SelectionStream.gpp(69584);
        Transform leftTrans = null;
        Transform rightTrans = null;
        // Sprites are sorted into left and right by pivot. At least one of each is needed, because
        // both transforms are positioned after the loop.
        for (int i = j.SelectionStream.ShowForm(69588); i < noPresentImage.transform.GetChildCount(); i += j.SelectionStream.ShowForm(69636))
        {
            UISprite sprite = noPresentImage.transform.GetChild(i).GetComponent<UISprite>();
            if (sprite != null)
            {
                if (sprite.name == j.PaneLoader.ShowForm(103041))
                    sprite.spriteName = textName;
                else if (sprite.name == j.PaneLoader.ShowForm(88091))
                    sprite.spriteName = iconName;
                float width = sprite.sprite.outer.width;
                float height = sprite.sprite.outer.height;
                // A sprite with the configured pivot counts as the left one, and every other
                // sprite as the right one. With several sprites, the last of each kind wins.
                if ((int)sprite.pivot == j.SelectionStream.ShowForm(69592))
                {
                    leftWidth = width;
                    leftTrans = sprite.transform;
                }
                else
                {
                    rightWidth = width;
                    rightTrans = sprite.transform;
                }
                sprite.color = new Color(j.SelectionStream.gpp(69596), j.SelectionStream.gpp(69600), j.SelectionStream.gpp(69604), j.SelectionStream.gpp(69608));
                sprite.transform.localScale = new Vector3(width, height, j.SelectionStream.gpp(69612));
                sprite.GetComponent<UIColorChange>().SetChangeColor(j.SelectionStream.gpp(69616), j.SelectionStream.gpp(69620), j.SelectionStream.gpp(69624), j.SelectionStream.gpp(69628), j.SelectionStream.gpp(69632));
            }
        }
        // Centres the icon and text pair from their widths, so the pair stays centred when sprite
        // sizes differ.
        float offset = (rightWidth - leftWidth) / j.SelectionStream.gpp(69640);
        // Both halves move by the same offset from their configured positions. For example, a left
        // width of 40 and a right width of 120 with a divisor of 2 give an offset of 40.
        Vector3 leftPos = new Vector3(offset + j.SelectionStream.gpp(69644), j.SelectionStream.gpp(69648), j.SelectionStream.gpp(69652));
        Vector3 rightPos = new Vector3(offset - j.SelectionStream.gpp(69656), j.SelectionStream.gpp(69660), j.SelectionStream.gpp(69664));
        leftTrans.localPosition = leftPos;
        rightTrans.localPosition = rightPos;
    }

    /// <summary>
    /// Counts only entries that have a sender UID.
    /// </summary>
    int GetPresentItemCount()
    {
        int count = j.SelectionStream.ShowForm(69668);
        for (int i = j.SelectionStream.ShowForm(69672); i < presentItemlist.Count; i += j.SelectionStream.ShowForm(69680))
        {
            if (presentItemlist[i].senderUID != null)
                count += j.SelectionStream.ShowForm(69676);
        }
        return count;
    }

    /// <summary>
    /// Used for both the gift list and the lotto list, so both share giftMaxCount. Callers may copy
    /// fields the arguments do not carry, such as rewardCount, onto the returned entry.
    /// </summary>
    RECV_ITEM Add_ItemList(List<RECV_ITEM> listRecvItem, string snd_idx, eITEM_Code itemCode, int count, string sender_uID, string sender_Nickname, string portrait, string msg, int period, int resaleCost, System.DateTime dt)
    {
        // When the list is full, null is returned and the gift is not stored. Callers must handle
        // null.
        if (listRecvItem.Count < giftMaxCount)
        {
            for (int i = j.SelectionStream.ShowForm(69684); i < listRecvItem.Count; i += j.SelectionStream.ShowForm(69688))
            {
                // Gifts are deduplicated by server idx. A repeat returns the stored entry
                // unchanged, so its newer fields are dropped.
                if (listRecvItem[i].idx == snd_idx)
                    return listRecvItem[i];
            }
            RECV_ITEM recvItem = new RECV_ITEM();
            recvItem.itemName = null;
            recvItem.Add_Item(snd_idx, itemCode, count, sender_uID, sender_Nickname, portrait, msg, period, resaleCost, dt);
            // SetPesterItem runs before the range check, so for a pester message the check sees
            // the code taken from the message.
            SetPesterItem(recvItem);
            if (GlobalData.IsInRange((int)itemCode))
            {
                GiftItemBOX itemBox = GetCostumeItemInfo((int)itemCode);
                // Assumes the item box table has this code whenever the check above passes. A
                // missing entry here would make itemBox null.
                recvItem.itemName = itemBox.item_Name;
            }
            // Entries are appended, so the list keeps the order in which the server sent them.
            listRecvItem.Add(recvItem);
            return recvItem;
        }
        return null;
    }

    RECV_ITEM Add_ItemListMemo(List<RECV_ITEM> listRecvItem, string snd_idx, eITEM_Code itemCode, int count, string sender_uID, string sender_Nickname, string portrait, string msg, System.DateTime dt)
    {
        // Notes use their own capacity, memoMaxCount, and are stored without period or resale
        // cost.
        if (listRecvItem.Count < memoMaxCount)
        {
            for (int i = j.SelectionStream.ShowForm(69692); i < listRecvItem.Count; i += j.SelectionStream.ShowForm(69696))
            {
                if (listRecvItem[i].idx == snd_idx)
                    return listRecvItem[i];
            }
            RECV_ITEM recvItem = new RECV_ITEM();
            recvItem.itemName = null;
            recvItem.Add_Item(snd_idx, itemCode, count, sender_uID, sender_Nickname, portrait, msg, j.SelectionStream.ShowForm(69700), j.SelectionStream.ShowForm(69704), dt);
            SetPesterItem(recvItem);
            // As in Add_ItemList, the range check sees any code that SetPesterItem took from the
            // message.
            if (GlobalData.IsInRange((int)itemCode))
            {
                GiftItemBOX itemBox = GetCostumeItemInfo((int)itemCode);
                recvItem.itemName = itemBox.item_Name;
            }
            listRecvItem.Add(recvItem);
            return recvItem;
        }
        return null;
    }

    /// <summary>
    /// Detects a pester request in a sender message. A numeric code after the last Item.bvw marker
    /// becomes both pesterItemID and itemCode, and the marker and code are cut from the message.
    /// For example, "Hi" + Item.bvw + "1234" gives 1234 for both fields and leaves "Hi", while
    /// "12a" after the marker changes nothing. A message made only of the marker and code becomes
    /// an empty string, not null.
    /// </summary>
    bool SetPesterItem(RECV_ITEM recvItem)
    {
        string message = recvItem.senderMessage;
        if (message != null)
        {
            // Uses the last marker in the message, so an earlier occurrence of the marker text
            // stays part of the message.
            int markIndex = message.LastIndexOf(Item.bvw);
            if (markIndex >= j.SelectionStream.ShowForm(69708))
            {
                string codeText = message.Substring(markIndex + Item.bvw.Length);
                int code;
                // Only a fully numeric tail after the marker counts. Otherwise the message and
                // item are left untouched.
                if (int.TryParse(codeText, out code))
                {
                    recvItem.pesterItemID = code;
                    recvItem.itemCode = (eITEM_Code)code;
                    // The marker and code are stripped, so the displayed message never shows them.
                    // After this, itemCode holds the pester code.
                    recvItem.senderMessage = message.Remove(markIndex);
                    return j.SelectionStream.ShowForm(69712) != 0;
                }
            }
        }
        return j.SelectionStream.ShowForm(69716) != 0;
    }

    /// <summary>
    /// Starts accepting the entry at listIndex in the shown list. Entries on the accepted tab and
    /// entries that need confirmation open the popup. A qualifying plain gift is sent straight to
    /// the server, and Recv_sendAcceptItem handles the reply.
    /// </summary>
    void AcceptItem(int listIndex)
    {
        // listIndex has to be valid for presentItemlist. BtnProcess passes only indices recorded
        // for bound panels.
        RECV_ITEM recvItem = presentItemlist[listIndex];
        // A stale result is dropped so that RecvItemShakeBox waits for this accept's reply.
        pendingItem = null;
        bOpenAfterAccept = j.SelectionStream.ShowForm(69720) != 0;
        // Kept for the reply handler and the popup buttons, which both read
        // presentItemlist[recvIndex].
        recvIndex = listIndex;
        if (bAcceptedTab)
        {
            RecvGiftBox(recvItem, j.SelectionStream.ShowForm(69724) != 0);
            return;
        }
        if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(69728))
        {
            // The accept is refused when the heart count is already at or above the cap, so no
            // hearts are lost.
            if (GlobalData.PHM.GetHeartCount((PlayHeartManager.HEART_Type)j.SelectionStream.ShowForm(69732)) >= j.SelectionStream.ShowForm(69736))
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69740)), j.SelectionStream.gpp(69744));
                return;
            }
        }
        // The direct server accept is used only for codes below the limit and with no sender
        // message. Everything else opens the confirm popup first.
        if ((int)recvItem.itemCode != j.SelectionStream.ShowForm(69748) && j.SelectionStream.ShowForm(69752) > (int)recvItem.itemCode && recvItem.senderMessage == null)
        {
            // If a request is already out, the tap does nothing.
            if (b_SetNetUse(j.SelectionStream.ShowForm(69756) != 0))
            {
                netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69760)));
                // The direct accept sets acceptMode itself, since no popup is built to choose it.
                acceptMode = j.SelectionStream.ShowForm(69764);
                GlobalData.dataProtocol.RegisterDialog(recvItem.idx, new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
            }
        }
        else
        {
            RecvGiftBox(recvItem, j.SelectionStream.ShowForm(69768) != 0);
        }
    }

    /// <summary>
    /// Gives the display name for codes without an item-box entry. Three code groups map to texts
    /// and any other code to an empty string, which RecvGiftBox puts between its prefix and
    /// separator.
    /// </summary>
    string GetItemName(int itemCode)
    {
        if (itemCode == j.SelectionStream.ShowForm(69772))
            return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69788));
        if (itemCode == j.SelectionStream.ShowForm(69776) || itemCode == j.SelectionStream.ShowForm(69780))
            return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69792));
        if (itemCode == j.SelectionStream.ShowForm(69784))
            return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(69796));
        return string.Empty;
    }

    /// <summary>
    /// Gives the popup image for the same code groups. Each group's material is loaded from
    /// Resources once and cached, and other codes get null.
    /// </summary>
    Material GetItemMaterial(int itemCode)
    {
        if (itemCode == j.SelectionStream.ShowForm(69800))
        {
            if (itemMaterial == null)
                itemMaterial = Resources.Load(j.PaneLoader.ShowForm(103050)) as Material;
            return itemMaterial;
        }
        if (itemCode == j.SelectionStream.ShowForm(69804) || itemCode == j.SelectionStream.ShowForm(69808))
        {
            if (itemMaterialM == null)
                itemMaterialM = Resources.Load(j.PaneLoader.ShowForm(103131)) as Material;
            return itemMaterialM;
        }
        return null;
    }

    /// <summary>
    /// Fills the shared popup for one entry by walking its children and configuring each one by
    /// name. The flags are worked out first: bPester, bSpecial for one configured code, bResale,
    /// and acceptMode from the remaining period. AcceptItem calls this before any request, and
    /// RecvItemShakeBox calls it again for the updated item. The acceptMode set here is what
    /// BtnProc_GiftBox later uses to choose the request.
    /// </summary>
    void RecvGiftBox(RECV_ITEM recvItem, bool bConfirm)
    {
        // The popup is reset unless a confirm view is already showing. This keeps the confirm
        // state from being wiped mid-flow.
        if (!bConfirm || (openPopup == null || !openPopup.active))
        {
            shortTimeMessage.InActivePopupBox();
            shortTimeMessage.popupCamera.active = j.SelectionStream.ShowForm(69816) != 0;
            shortTimeMessage.blackMask.active = j.SelectionStream.ShowForm(69820) != 0;
        }
        UILabel label;
        // The popup is created once and kept. label is only an out parameter here and is
        // reassigned for each child below.
        if (openPopup == null)
            openPopup = shortTimeMessage.Add_ShortTimePrefab(j.PaneLoader.ShowForm(103200), gameObject, j.PaneLoader.ShowForm(103221), out label);
        openPopup.SetActiveRecursively(j.SelectionStream.ShowForm(69824) != 0);
        // The collider centre is reset on each build, because BtnProc_GiftBox moves it while the
        // shake animation runs.
        openPopup.GetComponent<BoxCollider>().center = new Vector3(j.SelectionStream.gpp(69828), j.SelectionStream.gpp(69832), j.SelectionStream.gpp(69836));

        bool bSpecial, bResale, bPester;
        GiftItemBOX itemBox = GetCostumeItemInfo((int)recvItem.itemCode);
        // Remaining days of an existing timer for this code, or a configured value when there is
        // none.
        int period = GetPeriodItem((int)recvItem.itemCode);
        if (recvItem.pesterItemID > j.SelectionStream.ShowForm(69840))
            bPester = j.SelectionStream.ShowForm(69844) != 0;
        else
            bPester = j.SelectionStream.ShowForm(69848) != 0;
        // An item that still has time left and is not a pester item switches to the other accept
        // mode.
        if (period > j.SelectionStream.ShowForm(69852) && !bPester)
            acceptMode = j.SelectionStream.ShowForm(69856);
        else
            acceptMode = j.SelectionStream.ShowForm(69860);
        if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(69864) && !bPester)
        {
            bSpecial = j.SelectionStream.ShowForm(69868) != 0;
            openPopup.transform.localPosition = new Vector3(j.SelectionStream.gpp(69872), j.SelectionStream.gpp(69876), j.SelectionStream.gpp(69880));
        }
        else
        {
            bSpecial = j.SelectionStream.ShowForm(69884) != 0;
            openPopup.transform.localPosition = Vector3.zero;
        }
        // Resale is offered only in the first accept mode, outside the accepted tab, and for a
        // positive resale cost.
        if (recvItem.resaleCost > j.SelectionStream.ShowForm(69888) && acceptMode == 0 && !bAcceptedTab)
            bResale = j.SelectionStream.ShowForm(69892) != 0;
        else
            bResale = j.SelectionStream.ShowForm(69896) != 0;

        UISlicedSprite countBox = null;
        UILabel countLabel = null;
        // Children are matched by exact name and set one by one. A continue under bSpecial skips
        // the rest of that child's setup.
        for (int i = j.SelectionStream.ShowForm(69900); i < openPopup.transform.GetChildCount(); i += j.SelectionStream.ShowForm(70492))
        {
            Transform child = openPopup.transform.GetChild(i);
            // label is null for children without a UILabel, and only the branches that expect one
            // use it.
            label = child.GetComponent<UILabel>();
            string childName = child.name;

            if (childName == j.PaneLoader.ShowForm(51995))
            {
                if (bSpecial)
                {
                    label.text = string.Empty;
                    continue;
                }
                // Without an item-box entry, the name line is built from GetItemName and
                // GetItemQuantityString.
                if (itemBox != null)
                    label.text = itemBox.item_Name;
                else
                    label.text = j.PaneLoader.ShowForm(103423) + GetItemName((int)recvItem.itemCode) + j.PaneLoader.ShowForm(103440) + GetItemQuantityString(recvItem);
                if (bConfirm)
                    child.localPosition = new Vector3(j.SelectionStream.gpp(69964), j.SelectionStream.gpp(69968), j.SelectionStream.gpp(69972));
                else
                    child.localPosition = new Vector3(j.SelectionStream.gpp(69976), j.SelectionStream.gpp(69980), j.SelectionStream.gpp(69984));
            }
            else if (childName == j.PaneLoader.ShowForm(50975))
            {
                if (bSpecial)
                {
                    label.text = string.Empty;
                    continue;
                }
                if (itemBox != null)
                {
                    // Same order of cases as the panel's count text in SetPanelInfo, with bPester
                    // in place of the pesterItemID test.
                    if (recvItem.itemAcceptCount > j.SelectionStream.ShowForm(69988))
                        label.text = GetItemQuantityString(recvItem);
                    else if (itemBox.item_MarkID == 0 || bPester)
                        label.text = string.Empty;
                    else if (recvItem.itemPeriodDay < j.SelectionStream.ShowForm(69992))
                        label.text = GlobalData.ResultTextLoad.GetTextPlural((TextDescInfo)j.SelectionStream.ShowForm(69996), recvItem.itemPeriodDay);
                    else
                        label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70000));
                }
                else
                {
                    label.text = GetItemQuantityString(recvItem);
                }
                countLabel = label;
            }
            else if (childName == j.PaneLoader.ShowForm(103252))
            {
                UISlicedSprite box = child.GetComponent<UISlicedSprite>();
                // && binds tighter than ||, so the mark and count test applies only when itemBox
                // is not null.
                if (bPester || bSpecial || itemBox != null && itemBox.item_MarkID == 0 && recvItem.itemAcceptCount <= j.SelectionStream.ShowForm(70004))
                    box.enabled = j.SelectionStream.ShowForm(70008) != 0;
                else
                    box.enabled = j.SelectionStream.ShowForm(70012) != 0;
                countBox = box;
            }
            else if (childName == j.PaneLoader.ShowForm(10034))
            {
                // Chooses among three sender lines: a format for bSpecial, the nickname plus a
                // suffix for pester items, and another format for the rest.
                if (bSpecial)
                    label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70016), j.PaneLoader.ShowForm(103459) + recvItem.senderNickname);
                else if (bPester)
                    label.text = j.PaneLoader.ShowForm(103459) + recvItem.senderNickname + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70020));
                else
                    label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70024), j.PaneLoader.ShowForm(103459) + recvItem.senderNickname);
            }
            else if (childName == j.PaneLoader.ShowForm(67439))
            {
                // An empty or missing message shows a default text. Otherwise
                // ProfileBoard.SetText_DecodeURL fills the label and returns the value kept in
                // giftUrl for the web view button.
                if (recvItem.senderMessage == null || recvItem.senderMessage == string.Empty)
                    label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70028));
                else
                    giftUrl = ProfileBoard.SetText_DecodeURL(label, recvItem.senderMessage);
            }
            else if (childName == j.PaneLoader.ShowForm(67536))
            {
                // On the accepted tab, the text gives the elapsed time since recvTime and, for
                // entries with a reward, the reward count.
                if (bAcceptedTab)
                {
                    string timeText = GlobalData.GetElapsedTimeString(recvItem.recvTime);
                    string desc;
                    if (bSpecial)
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70032), timeText);
                    else if (bPester)
                        desc = timeText + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70036));
                    else if (recvItem.rewardCount == 0)
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70040), timeText);
                    else
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70044), timeText, recvItem.rewardCount);
                    label.transform.localScale = new Vector3(j.SelectionStream.gpp(70048), j.SelectionStream.gpp(70052), j.SelectionStream.gpp(70056));
                    gsText.LabelPrint(label, j.SelectionStream.ShowForm(70060), desc);
                    continue;
                }
                if (bSpecial)
                {
                    gsText.LabelPrint(label, j.SelectionStream.ShowForm(70064), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70068)));
                    continue;
                }
                // In-range items get one of two texts by bConfirm. Other items are chosen by
                // bConfirm, then by pester state and acceptMode.
                if (GlobalData.IsInRange((int)recvItem.itemCode))
                {
                    if (!bConfirm)
                        label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70072));
                    else
                        label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70076));
                }
                else if (!bConfirm)
                {
                    if (bPester)
                        label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70080));
                    else if (acceptMode == 0)
                        label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70084));
                    else
                        label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70088));
                }
                else
                {
                    label.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70092));
                }
            }
            else if (childName == j.PaneLoader.ShowForm(32967))
            {
                // In confirm mode, the button row only has its active state set. Otherwise its
                // labels are chosen by tab, bSpecial, one configured code, pester state and
                // acceptMode.
                if (bConfirm)
                {
                    child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(70096) != 0);
                }
                else
                {
                    child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(70100) != 0);
                    for (int k = j.SelectionStream.ShowForm(70104); k < child.GetChildCount(); k += j.SelectionStream.ShowForm(70136))
                    {
                        UILabel buttonLabel = child.GetChild(k).GetComponent<UILabel>();
                        if (buttonLabel != null)
                        {
                            if (bAcceptedTab)
                                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70108));
                            else if (bSpecial)
                                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70112));
                            else if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(70116))
                                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70120));
                            else if (bPester)
                                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70124));
                            else if (acceptMode == 0)
                                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70128));
                            else
                                buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70132));
                        }
                    }
                }
                // The row position follows bResale first, then bSpecial.
                if (bResale)
                    child.localPosition = new Vector3(j.SelectionStream.gpp(70140), j.SelectionStream.gpp(70144), j.SelectionStream.gpp(70148));
                else if (bSpecial)
                    child.localPosition = new Vector3(j.SelectionStream.gpp(70152), j.SelectionStream.gpp(70156), j.SelectionStream.gpp(70160));
                else
                    child.localPosition = new Vector3(j.SelectionStream.gpp(70164), j.SelectionStream.gpp(70168), j.SelectionStream.gpp(70172));
            }
            else if (childName == j.PaneLoader.ShowForm(33851))
            {
                for (int k = j.SelectionStream.ShowForm(70176); k < child.GetChildCount(); k += j.SelectionStream.ShowForm(70284))
                {
                    UISlicedSprite buttonSprite = child.GetChild(k).GetComponent<UISlicedSprite>();
                    UILabel buttonLabel = child.GetChild(k).GetComponent<UILabel>();
                    if (buttonSprite != null)
                    {
                        // Confirm mode and the normal popup use different button sizes, collider
                        // sizes and positions.
                        if (bConfirm)
                        {
                            buttonSprite.transform.localScale = new Vector3(j.SelectionStream.gpp(70180), j.SelectionStream.gpp(70184), j.SelectionStream.gpp(70188));
                            child.GetComponent<BoxCollider>().size = new Vector3(j.SelectionStream.gpp(70192), j.SelectionStream.gpp(70196), j.SelectionStream.gpp(70200));
                            child.localPosition = new Vector3(j.SelectionStream.gpp(70204), j.SelectionStream.gpp(70208), j.SelectionStream.gpp(70212));
                        }
                        else
                        {
                            buttonSprite.transform.localScale = new Vector3(j.SelectionStream.gpp(70216), j.SelectionStream.gpp(70220), j.SelectionStream.gpp(70224));
                            child.GetComponent<BoxCollider>().size = new Vector3(j.SelectionStream.gpp(70228), j.SelectionStream.gpp(70232), j.SelectionStream.gpp(70236));
                            if (bResale)
                                child.localPosition = new Vector3(j.SelectionStream.gpp(70240), j.SelectionStream.gpp(70244), j.SelectionStream.gpp(70248));
                            else if (bSpecial)
                                child.localPosition = new Vector3(j.SelectionStream.gpp(70252), j.SelectionStream.gpp(70256), j.SelectionStream.gpp(70260));
                            else
                                child.localPosition = new Vector3(j.SelectionStream.gpp(70264), j.SelectionStream.gpp(70268), j.SelectionStream.gpp(70272));
                        }
                    }
                    else if (buttonLabel != null)
                    {
                        if (bSpecial && !bAcceptedTab)
                            buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70276));
                        else
                            buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70280));
                    }
                }
            }
            else if (childName == j.PaneLoader.ShowForm(103305))
            {
                // The resale group is filled with the cost, and bResale sets its active state as a
                // whole.
                if (bResale)
                {
                    for (int k = j.SelectionStream.ShowForm(70288); k < child.GetChildCount(); k += j.SelectionStream.ShowForm(70296))
                    {
                        UILabel resaleLabel = child.GetChild(k).GetComponent<UILabel>();
                        if (resaleLabel != null)
                            resaleLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70292), recvItem.resaleCost);
                    }
                    child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(70300) != 0);
                }
                else
                {
                    child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(70304) != 0);
                }
            }
            else if (childName == j.PaneLoader.ShowForm(50958))
            {
                UITexture texture = child.GetComponent<UITexture>();
                if (bSpecial)
                {
                    texture.enabled = j.SelectionStream.ShowForm(70308) != 0;
                    continue;
                }
                texture.enabled = j.SelectionStream.ShowForm(70312) != 0;
                // The thumbnail comes from the item files when the code is listed there. Otherwise
                // it comes from GetItemMaterial, which may return null.
                if (itemBox != null)
                {
                    texture.material = GetThumMaterial(itemBox);
                    texture.enabled = j.SelectionStream.ShowForm(70316) != 0;
                }
                else
                {
                    texture.material = GetItemMaterial((int)recvItem.itemCode);
                    texture.enabled = j.SelectionStream.ShowForm(70320) != 0;
                }
                // The animation is captured from the popup's first image child the first time
                // only. RecvItemShakeBox depends on it being set.
                if (GiftPackAni == null)
                    GiftPackAni = child.GetComponent<Animation>();
            }
            else if (childName == j.PaneLoader.ShowForm(103326))
            {
                UISprite rubySprite = child.GetComponent<UISprite>();
                if (bSpecial)
                {
                    rubySprite.enabled = j.SelectionStream.ShowForm(70324) != 0;
                    continue;
                }
                rubySprite.enabled = j.SelectionStream.ShowForm(70328) != 0;
                // The ruby sprite is used for one configured code and sized by SetSpriteRuby from
                // the count.
                if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(70332))
                {
                    SetSpriteRuby(rubySprite, recvItem.itemAcceptCount, j.SelectionStream.ShowForm(70336) != 0);
                    rubySprite.enabled = j.SelectionStream.ShowForm(70340) != 0;
                }
                else
                {
                    rubySprite.enabled = j.SelectionStream.ShowForm(70344) != 0;
                }
            }
            else if (childName == j.PaneLoader.ShowForm(103357))
            {
                UISprite confirmSprite = child.GetComponent<UISprite>();
                if (bSpecial)
                {
                    confirmSprite.enabled = j.SelectionStream.ShowForm(70348) != 0;
                    continue;
                }
                confirmSprite.enabled = j.SelectionStream.ShowForm(70352) != 0;
                // Its state depends on bConfirm.
                if (bConfirm)
                    confirmSprite.enabled = j.SelectionStream.ShowForm(70356) != 0;
                else
                    confirmSprite.enabled = j.SelectionStream.ShowForm(70360) != 0;
            }
            else if (childName == j.PaneLoader.ShowForm(85163))
            {
                if (bResale)
                {
                    child.localPosition = new Vector3(j.SelectionStream.gpp(70364), j.SelectionStream.gpp(70368), j.SelectionStream.gpp(70372));
                    child.localScale = new Vector3(j.SelectionStream.gpp(70376), j.SelectionStream.gpp(70380), j.SelectionStream.gpp(70384));
                }
                else if (bSpecial)
                {
                    child.localPosition = new Vector3(j.SelectionStream.gpp(70388), j.SelectionStream.gpp(70392), j.SelectionStream.gpp(70396));
                    child.localScale = new Vector3(j.SelectionStream.gpp(70400), j.SelectionStream.gpp(70404), j.SelectionStream.gpp(70408));
                }
                else
                {
                    child.localPosition = new Vector3(j.SelectionStream.gpp(70412), j.SelectionStream.gpp(70416), j.SelectionStream.gpp(70420));
                    child.localScale = new Vector3(j.SelectionStream.gpp(70424), j.SelectionStream.gpp(70428), j.SelectionStream.gpp(70432));
                }
            }
            else if (childName == j.PaneLoader.ShowForm(103390))
            {
                child.localScale = new Vector3(j.SelectionStream.gpp(70436), j.SelectionStream.gpp(70440), j.SelectionStream.gpp(70444));
                string desc = string.Empty;
                if (bAcceptedTab)
                {
                    // recvTime is formatted with a format string from the text table, so the date
                    // layout follows the loaded texts.
                    string timeText = recvItem.recvTime.ToString(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70448)));
                    if (bSpecial)
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70452), timeText);
                    else if (recvItem.itemName != null)
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70456), timeText, recvItem.itemName);
                    else if (bPester)
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70460));
                    else if (recvItem.rewardCount == 0)
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70464), timeText);
                    else
                        desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70468), timeText);
                }
                else if (bSpecial)
                {
                    desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70472));
                }
                else if (bPester)
                {
                    desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70476));
                }
                else if (acceptMode == 0)
                {
                    desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70480));
                }
                else
                {
                    desc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70484));
                }
                // FitLabelWidth sets the chosen text and fits it to a configured width.
                GlobalData.FitLabelWidth(j.SelectionStream.ShowForm(70488), desc, label);
            }
        }
        // The count box is resized to the label only after both are found and configured, since
        // child order in the popup is not fixed.
        if (countLabel != null)
        {
            if (countBox != null)
            {
                if (countBox.enabled)
                    gsText.SetLabelBox(countLabel, countBox);
            }
        }
        // The popup's own animation plays on every build, including the rebuild after a shake.
        openPopup.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Handles the popup's buttons by object name. One exact name opens giftUrl, and names
    /// containing the action marker accept the entry, or delete it on the accepted tab. Two further
    /// markers send RegisterDialog or BatchBuildBitmap requests for the entry, and the image opens
    /// the sender's blog for pester history entries. Unless a branch returns, the popup is closed
    /// at the end.
    /// </summary>
    void BtnProc_GiftBox(GameObject obj)
    {
        if (obj.name == j.PaneLoader.ShowForm(67491))
        {
            if (giftUrl != null)
                GlobalData.ShowWebView(giftUrl);
            return;
        }
        // Names are matched by substring, so the order of these checks decides which branch a name
        // with several markers takes.
        if (obj.name.IndexOf(j.PaneLoader.ShowForm(40862)) >= j.SelectionStream.ShowForm(70496))
        {
            if (bAcceptedTab)
            {
                // On the accepted tab, this deletes the history entry and rewrites the file at
                // once. No server call is made.
                presentItemlist.RemoveAt(recvIndex);
                SetPanelAll();
                SaveRecvItemXml(acceptItemList);
                shortTimeMessage.Close_Popup();
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70500)), j.SelectionStream.gpp(70504));
                return;
            }
            // Stops an accept from being sent from a tab or list that holds no live gifts.
            if (CheckCurrentType == j.SelectionStream.ShowForm(70508) || presentItemlist == acceptItemList)
                return;
            // When a request is already out, nothing is sent and the popup is only closed at the
            // end.
            if (b_SetNetUse(j.SelectionStream.ShowForm(70512) != 0) && recvIndex >= j.SelectionStream.ShowForm(70516))
            {
                // bReopen and remainCount are reset before the request, so values from an earlier
                // reply do not carry over.
                bReopen = j.SelectionStream.ShowForm(70520) != 0;
                remainCount = j.SelectionStream.ShowForm(70524);
                RECV_ITEM recvItem = presentItemlist[recvIndex];
                if (recvItem.pesterItemID > j.SelectionStream.ShowForm(70528))
                {
                    GlobalData.dataProtocol.RegisterDialog(recvItem.idx, new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
                    netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70532)));
                    bOpenAfterAccept = j.SelectionStream.ShowForm(70536) != 0;
                }
                else if (!GlobalData.IsInRange((int)recvItem.itemCode))
                {
                    // acceptMode, set when the popup was built, picks the request type. Both
                    // replies go to Recv_sendAcceptItem.
                    if (acceptMode == 0)
                        GlobalData.dataProtocol.RegisterDialog(recvItem.idx, new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
                    else
                        GlobalData.dataProtocol.BatchBuildBitmap(recvItem.idx, j.PaneLoader.ShowForm(103476), new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
                    // For one configured code, bOpenAfterAccept is set, so the reply opens a
                    // profile or blog instead of showing the usual message.
                    if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(70540))
                    {
                        netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70544)));
                        bOpenAfterAccept = j.SelectionStream.ShowForm(70548) != 0;
                    }
                    else
                    {
                        netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70552)));
                    }
                }
                else
                {
                    GlobalData.dataProtocol.BatchBuildBitmap(recvItem.idx, j.PaneLoader.ShowForm(103489), new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
                    // The collider centre is moved while the animation runs, and RecvGiftBox
                    // resets it when the popup is rebuilt.
                    openPopup.GetComponent<BoxCollider>().center = new Vector3(j.SelectionStream.gpp(70556), j.SelectionStream.gpp(70560), j.SelectionStream.gpp(70564));
                    // Special items wait for the server result behind the shake animation. The
                    // popup is not closed, because the coroutine rebuilds it.
                    StartCoroutine(RecvItemShakeBox());
                    return;
                }
            }
        }
        else if (obj.name.IndexOf(j.PaneLoader.ShowForm(67353)) >= j.SelectionStream.ShowForm(70568))
        {
            // Outside the accepted tab, pester entries and one configured code send a
            // RegisterDialog here.
            if (!bAcceptedTab && recvIndex >= j.SelectionStream.ShowForm(70572))
            {
                if (presentItemlist[recvIndex].pesterItemID > j.SelectionStream.ShowForm(70576) || (int)presentItemlist[recvIndex].itemCode == j.SelectionStream.ShowForm(70580))
                {
                    GlobalData.dataProtocol.RegisterDialog(presentItemlist[recvIndex].idx, new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
                    netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70584)));
                }
            }
            // Reopening reloads the history and schedules a new list request.
            if (bReopen)
            {
                bReopen = j.SelectionStream.ShowForm(70588) != 0;
                OpenPresentBox();
            }
        }
        else if (obj.name.IndexOf(j.PaneLoader.ShowForm(103504)) >= j.SelectionStream.ShowForm(70592))
        {
            if (b_SetNetUse(j.SelectionStream.ShowForm(70596) != 0) && recvIndex >= j.SelectionStream.ShowForm(70600))
            {
                bReopen = j.SelectionStream.ShowForm(70604) != 0;
                remainCount = j.SelectionStream.ShowForm(70608);
                // Sends BatchBuildBitmap with the same mode text that the non-zero acceptMode path
                // uses.
                GlobalData.dataProtocol.BatchBuildBitmap(presentItemlist[recvIndex].idx, j.PaneLoader.ShowForm(103476), new NetCommander.RecvFuncXML(Recv_sendAcceptItem), new NetCommander.ErrorFunc(Error_sendAcceptItem));
                netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70612)));
            }
        }
        else if (obj.name == j.PaneLoader.ShowForm(50958))
        {
            // The image opens the sender's blog only for pester items on the accepted tab.
            if (!bAcceptedTab || presentItemlist[recvIndex].pesterItemID <= j.SelectionStream.ShowForm(70616))
                return;
            // Opens the blog for the pester item, through OpenBlog_SendItem.
            OpenBlog_SendItem(presentItemlist[recvIndex]);
        }
        shortTimeMessage.Close_Popup();
    }

    /// <summary>
    /// Opens the sender's profile with the pester item id handed over through CategoryLogic_Script
    /// fields, which are set just before OpenProfileBox is called.
    /// </summary>
    void OpenBlog_SendItem(RECV_ITEM recvItem)
    {
        CategoryLogic_Script.presentClothIndex = recvItem.pesterItemID;
        CategoryLogic_Script.cke = j.SelectionStream.ShowForm(70620);
        CategoryLogic_Script.OpenProfileBox(recvItem.senderUID);
    }

    /// <summary>
    /// Drives the gift-pack animation while an in-range accept is in flight. It plays an opening
    /// clip, then a looping clip until Recv_sendAcceptItem fills pendingItem or the request ends.
    /// Then it either resets and closes on failure, or plays an optional closing clip followed by
    /// crediting, the rebuilt popup, the accept message, removal from the live lists and a redraw.
    /// </summary>
    IEnumerator RecvItemShakeBox()
    {
        GiftPackAni.Play(j.PaneLoader.ShowForm(185040));
        soundEffect.Play(j.PaneLoader.ShowForm(185057));
        // Polls at a configured interval until the clip ends.
        while (GiftPackAni.isPlaying)
            yield return new WaitForSeconds(j.SelectionStream.gpp(126783));

        if (pendingItem == null)
        {
            GiftPackAni.Play(j.PaneLoader.ShowForm(185080));
            // Waits with the looping animation until the server reply fills pendingItem. It stops
            // waiting once the request has ended without filling it.
            while (pendingItem == null && b_GetNetUse())
                yield return new WaitForSeconds(j.SelectionStream.gpp(126791));
            GiftPackAni.Stop();
        }
        // No result. The error callback or the reply handler has already cleared the busy flag and
        // recvIndex, so the popup is closed without changes.
        if (pendingItem == null)
        {
            soundEffect.Stop(j.PaneLoader.ShowForm(185057));
            // The pack's transform is put back to a configured pose, so the next shake starts from
            // it.
            GiftPackAni.transform.localPosition = new Vector3(j.SelectionStream.gpp(126819), j.SelectionStream.gpp(126823), j.SelectionStream.gpp(126827));
            GiftPackAni.transform.localScale = new Vector3(j.SelectionStream.gpp(126831), j.SelectionStream.gpp(126835), j.SelectionStream.gpp(126839));
            if (openPopup.active)
                shortTimeMessage.Close_Popup();
            yield break;
        }

        // The closing animation plays only for certain item codes or when the server reported more
        // remaining.
        if ((int)pendingItem.itemCode == j.SelectionStream.ShowForm(126799) || (int)pendingItem.itemCode >= j.SelectionStream.ShowForm(126803) || remainCount > j.SelectionStream.ShowForm(126807))
        {
            GiftPackAni.Play(j.PaneLoader.ShowForm(185099));
            while (GiftPackAni.isPlaying)
                yield return new WaitForSeconds(j.SelectionStream.gpp(126811));
        }

        soundEffect.Stop(j.PaneLoader.ShowForm(185057));
        GiftPackAni.transform.localPosition = new Vector3(j.SelectionStream.gpp(126819), j.SelectionStream.gpp(126823), j.SelectionStream.gpp(126827));
        GiftPackAni.transform.localScale = new Vector3(j.SelectionStream.gpp(126831), j.SelectionStream.gpp(126835), j.SelectionStream.gpp(126839));
        // Credits the item before the popup is rebuilt with it and before the list entry is
        // removed. RemoveListFromIDX needs presentItemlist[recvIndex] to still be valid on the
        // lines above it.
        Sucess_AcceptItems(pendingItem);
        // The popup is rebuilt for the updated item, which now carries the server's code, count
        // and period.
        RecvGiftBox(pendingItem, j.SelectionStream.ShowForm(126843) != 0);
        networkMyroom.UpdateMyProfile();
        // recvIndex still holds the tapped row, because on this path the reply handler returned
        // before resetting it.
        ShowAccept_Message(j.SelectionStream.ShowForm(126847), presentItemlist[recvIndex].senderNickname, presentItemlist[recvIndex].itemCode, j.SelectionStream.ShowForm(126851));
        RemoveListFromIDX(presentItemlist[recvIndex].idx);
        // Resetting recvIndex must come after the last read of presentItemlist[recvIndex].
        recvIndex = j.SelectionStream.ShowForm(126855);
        SetPanelAll();
        // childLock is decremented only while it is above the threshold, so it cannot be taken
        // below it here.
        if (RequestFriendList.childLock > j.SelectionStream.ShowForm(126859))
            RequestFriendList.childLock -= j.SelectionStream.ShowForm(126863);
    }

    /// <summary>
    /// Credits an accepted entry and records it in the history. Fixed codes add the count to a
    /// GlobalData.PHM counter and play a sound, and codes in frameItemDataTable become the active
    /// frame. Everything else is logged, passed to itemScript when it is in the item files, and
    /// given a period timer.
    /// </summary>
    void Sucess_AcceptItems(RECV_ITEM RecvItem)
    {
        // Pester items only go into the accepted history; nothing is credited. They keep their
        // original receive time.
        if (RecvItem.pesterItemID > j.SelectionStream.ShowForm(70624))
        {
            acceptItemList.Insert(j.SelectionStream.ShowForm(70628), RecvItem);
            SaveRecvItemXml(acceptItemList);
            return;
        }
        // Other accepted items are stamped with the accept time, which the accepted tab later
        // shows.
        RecvItem.recvTime = GlobalData.GetServerTime();
        GiftItemBOX itemBox;
        int code = (int)RecvItem.itemCode;
        // Some of these branches log the entry only when itemName is set, so a nameless entry of
        // those codes is credited without a history record.
        if (code == j.SelectionStream.ShowForm(70632))
        {
            if (RecvItem.itemName != null)
            {
                acceptItemList.Insert(j.SelectionStream.ShowForm(70660), RecvItem);
                SaveRecvItemXml(acceptItemList);
            }
            GlobalData.PHM.lastColor += RecvItem.itemAcceptCount;
            audio_02.Play();
            return;
        }
        else if (code == j.SelectionStream.ShowForm(70636))
        {
            acceptItemList.Insert(j.SelectionStream.ShowForm(70672), RecvItem);
            SaveRecvItemXml(acceptItemList);
            GlobalData.PHM.nextContainer += RecvItem.itemAcceptCount;
            audio_01.Play();
            return;
        }
        else if (code == j.SelectionStream.ShowForm(70640))
        {
            acceptItemList.Insert(j.SelectionStream.ShowForm(70676), RecvItem);
            SaveRecvItemXml(acceptItemList);
            GlobalData.PHM.pathInstance += RecvItem.itemAcceptCount;
            audio_03.Play();
            return;
        }
        else if (code == j.SelectionStream.ShowForm(70644))
        {
            if (RecvItem.itemName != null)
            {
                acceptItemList.Insert(j.SelectionStream.ShowForm(70664), RecvItem);
                SaveRecvItemXml(acceptItemList);
            }
            GlobalData.PHM.lastWindow += RecvItem.itemAcceptCount;
            audio_01.Play();
            return;
        }
        else if (code == j.SelectionStream.ShowForm(70648))
        {
            // This branch adds a configured amount rather than the count and has no return, so the
            // entry goes on through the frame check and the general handling below.
            GlobalData.PHM.valuesMap += j.SelectionStream.ShowForm(70680);
            audio_03.Play();
        }
        else if (code == j.SelectionStream.ShowForm(70652))
        {
            if (RecvItem.itemName != null)
            {
                acceptItemList.Insert(j.SelectionStream.ShowForm(70664), RecvItem);
                SaveRecvItemXml(acceptItemList);
            }
            GlobalData.PHM.lastWindow += RecvItem.itemAcceptCount;
            audio_01.Play();
            return;
        }
        else if (code == j.SelectionStream.ShowForm(70656))
        {
            acceptItemList.Insert(j.SelectionStream.ShowForm(70668), RecvItem);
            SaveRecvItemXml(acceptItemList);
            GlobalData.PHM.queryInstance += RecvItem.itemAcceptCount;
            audio_01.Play();
            return;
        }

        // Items found in this dictionary are applied as the active frame, with an expiry of now
        // plus the period. They are not added to the accepted history.
        if (GlobalData.frameItemDataTable.ContainsKey((int)RecvItem.itemCode))
        {
            GlobalData.ajc = (int)RecvItem.itemCode;
            // The frame expires the given number of days after the current server time. For
            // example, a period of 30 gives thirty days from now.
            GlobalData.ajb = GlobalData.GetServerTime().AddDays((double)RecvItem.itemPeriodDay);
            GlobalData.PHM.RequestGameMoney();
            portraitMgr.AddPhotoFrameUser(GlobalData.myAccountInfo.idPosition, (int)RecvItem.itemCode);
            CategoryLogic_Script.m_Myroom.UpdateMyProfile();
            audio_03.Play();
            return;
        }
        acceptItemList.Insert(j.SelectionStream.ShowForm(70684), RecvItem);
        SaveRecvItemXml(acceptItemList);
        if (itemScript != null)
        {
            // The item script is only notified for codes present in the item box table. Other
            // codes still get their period recorded below.
            if (dicItemBox.TryGetValue((int)RecvItem.itemCode, out itemBox))
                itemScript.AccepGiftItem((int)RecvItem.itemCode, RecvItem.itemPeriodDay, RecvItem.itemAcceptCount);
        }
        // The period timer is recorded for any code that reaches here, whether or not itemScript
        // knew it.
        AddPeriodItem((int)RecvItem.itemCode, RecvItem.itemPeriodDay);
        audio_03.Play();
    }

    /// <summary>
    /// Returns the remaining days of an item's timer plus a configured offset, truncated toward
    /// zero. For example, an end time 3.6 days away gives 3 plus the offset. No timer, or a
    /// remaining time at or under the threshold, gives a configured default.
    /// </summary>
    int GetPeriodItem(int itemId)
    {
        Dictionary<int, System.DateTime> periodDic = null;
        // The item script's table wins whenever it has entries. The global table is the fallback,
        // so the two can disagree.
        if (itemScript != null && itemScript.buq.Count > j.SelectionStream.ShowForm(70688))
            periodDic = itemScript.buq;
        else
            periodDic = GlobalData.PHM.itemTimes;
        System.DateTime endTime;
        if (periodDic.TryGetValue(itemId, out endTime))
        {
            System.TimeSpan remain = endTime - GlobalData.GetServerTime();
            if (remain.TotalDays > j.SelectionStream.gpq(70692))
                return (int)remain.TotalDays + j.SelectionStream.ShowForm(70700);
        }
        return j.SelectionStream.ShowForm(70704);
    }

    void AddPeriodItem(int itemId, int period)
    {
        // Always writes GlobalData.PHM.itemTimes, not itemScript's table.
        Dictionary<int, System.DateTime> periodDic = GlobalData.PHM.itemTimes;
        System.DateTime endTime;
        // An existing timer is extended from its current end time, not from now. For example, 3
        // days left plus a 7-day gift gives 10 days left. The key is removed and re-added to
        // replace the value.
        if (periodDic.TryGetValue(itemId, out endTime))
        {
            periodDic.Remove(itemId);
            periodDic.Add(itemId, endTime.AddDays((double)period));
            return;
        }
        // A new timer counts from the current server time.
        periodDic.Add(itemId, GlobalData.GetServerTime().AddDays((double)period));
    }

    /// <summary>
    /// Picks one toast after an accept. A count above the threshold gives the count message. Pester
    /// items and one configured code give a message only when bOpenAfterAccept is false, and
    /// another code gives a text with GlobalData.GetMaxPoint under the same rule. Anything else
    /// names the sender. The message background is set afterwards whether or not a text was shown.
    /// </summary>
    void ShowAccept_Message(int accepCnt, string nickName, eITEM_Code code, int peItem)
    {
        if (shortTimeMessage != null)
        {
            if (accepCnt > j.SelectionStream.ShowForm(70708))
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70712), accepCnt.ToString()), j.SelectionStream.gpp(70716));
            }
            else if (peItem > j.SelectionStream.ShowForm(70720) || (int)code == j.SelectionStream.ShowForm(70724))
            {
                if (!bOpenAfterAccept)
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70728)), j.SelectionStream.gpp(70732));
            }
            else if ((int)code == j.SelectionStream.ShowForm(70736))
            {
                if (!bOpenAfterAccept)
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70740), GlobalData.GetMaxPoint()), j.SelectionStream.gpp(70744));
            }
            else
            {
                shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70748), nickName), j.SelectionStream.gpp(70752));
            }
            shortTimeMessage.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(70756));
        }
    }

    /// <summary>
    /// Removes the entry from the three live lists. acceptItemList is not searched, so the history
    /// keeps the entry.
    /// </summary>
    void RemoveListFromIDX(string idx)
    {
        // Walks backwards so RemoveAt does not shift unvisited entries. Every match is removed, so
        // duplicates of one idx all go.
        for (int i = giftList.Count - j.SelectionStream.ShowForm(70760); i >= j.SelectionStream.ShowForm(70768); i -= j.SelectionStream.ShowForm(70764))
        {
            if (giftList[i].idx == idx)
                giftList.RemoveAt(i);
        }
        for (int i = MemoList.Count - j.SelectionStream.ShowForm(70772); i >= j.SelectionStream.ShowForm(70780); i -= j.SelectionStream.ShowForm(70776))
        {
            if (MemoList[i].idx == idx)
                MemoList.RemoveAt(i);
        }
        for (int i = lottoItemList.Count - j.SelectionStream.ShowForm(70784); i >= j.SelectionStream.ShowForm(70792); i -= j.SelectionStream.ShowForm(70788))
        {
            if (lottoItemList[i].idx == idx)
                lottoItemList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Handles an accept reply. On success it reads the optional nodes (reopen, remaining count,
    /// two values). An in-range item is then handed to RecvItemShakeBox through pendingItem. Any
    /// other item is credited (directly for a reward reply, otherwise through Sucess_AcceptItems),
    /// after which the message is shown, the entry leaves the live lists and the view is redrawn.
    /// </summary>
    void Recv_sendAcceptItem(string xmlData)
    {
        // Any reply, even a rejected one, resets the retry counter that the error callbacks use.
        netErrorCount = j.SelectionStream.ShowForm(70796);
        netLoader.Net_LoadingOFF();
        b_SetNetUse(j.SelectionStream.ShowForm(70800) != 0);
        // A null body counts as a network failure. The loading overlay and the busy flag are
        // already cleared above, so the screen stays usable.
        if (xmlData == null)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70804)));
            GlobalData.Log(j.PaneLoader.ShowForm(9771));
            return;
        }
        XmlDocument doc = new XmlDocument();
        // External entities and DTDs are not resolved when the server response is parsed.
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70808)), xmlData);
            return;
        }
        // The reply root is taken as the document's first child, as in the other parsers here.
        XmlNode root = doc.FirstChild;
        XmlNode resultNode = root.SelectSingleNode(j.PaneLoader.ShowForm(9891));
        string resultText = resultNode.InnerText;
        XmlNode errorNode = root.SelectSingleNode(j.PaneLoader.ShowForm(9931));
        string errorText = errorNode.InnerText;
        // int.Parse throws on a missing or non-numeric result or error field. The XmlException
        // handler above covers only malformed XML.
        int result = int.Parse(resultText);
        int errorCode = int.Parse(errorText);
        // Success needs both the result and the error code to match configured values.
        if (result == j.SelectionStream.ShowForm(70812) && errorCode == j.SelectionStream.ShowForm(70816))
        {
            XmlNode reopenNode = root.SelectSingleNode(j.PaneLoader.ShowForm(47251));
            if (reopenNode != null)
                bReopen = j.SelectionStream.ShowForm(70820) != 0;
            XmlNode remainNode = root.SelectSingleNode(j.PaneLoader.ShowForm(103517));
            // The remaining count from the server controls whether RecvItemShakeBox plays its
            // extra animation.
            if (remainNode != null)
                remainCount = int.Parse(remainNode.InnerText);
            // When present, each of the two value nodes is parsed and also sets bUpdateValue. A
            // missing node takes a configured value instead.
            XmlNode firstValueNode = root.SelectSingleNode(j.PaneLoader.ShowForm(103530));
            XmlNode secondValueNode = root.SelectSingleNode(j.PaneLoader.ShowForm(103541));
            int firstValue;
            int secondValue = j.SelectionStream.ShowForm(70824);
            bool bUpdateValue = j.SelectionStream.ShowForm(70828) != 0;
            if (firstValueNode != null)
            {
                firstValue = int.Parse(firstValueNode.InnerText);
                bUpdateValue = j.SelectionStream.ShowForm(70832) != 0;
            }
            else
            {
                firstValue = j.SelectionStream.ShowForm(70836);
            }
            if (secondValueNode != null)
            {
                secondValue = int.Parse(secondValueNode.InnerText);
                bUpdateValue = j.SelectionStream.ShowForm(70840) != 0;
            }
            else
            {
                secondValue = j.SelectionStream.ShowForm(70844);
            }

            // The reply is matched to an item only through recvIndex into the current list. The
            // list and the index must not change between the request and this callback, which is
            // why tab switching and new taps are blocked while the network is in use.
            RECV_ITEM recvItem = presentItemlist[recvIndex];
            if (GlobalData.IsInRange((int)recvItem.itemCode))
            {
                XmlNode codeNode = root.SelectSingleNode(j.PaneLoader.ShowForm(11085));
                XmlNode countNode = root.SelectSingleNode(j.PaneLoader.ShowForm(14218));
                XmlNode periodNode = root.SelectSingleNode(j.PaneLoader.ShowForm(51459));
                int newCode, newCount, newPeriod;
                // Missing code, count or period nodes fall back to configured values.
                if (codeNode != null)
                    newCode = int.Parse(codeNode.InnerText);
                else
                    newCode = j.SelectionStream.ShowForm(70848);
                if (countNode != null)
                    newCount = int.Parse(countNode.InnerText);
                else
                    newCount = j.SelectionStream.ShowForm(70852);
                if (periodNode != null)
                    newPeriod = int.Parse(periodNode.InnerText);
                else
                    newPeriod = j.SelectionStream.ShowForm(70856);
                // A code of 0 here is the item's own code, not the one from the reply. The message
                // is shown and the item stays in the list.
                if ((int)recvItem.itemCode == 0)
                {
                    shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70860)), j.SelectionStream.gpp(70864));
                }
                else
                {
                    XmlNode messageNode = root.SelectSingleNode(j.PaneLoader.ShowForm(14329));
                    if (messageNode != null)
                        recvItem.senderMessage = messageNode.InnerText;
                    recvItem.itemCode = (eITEM_Code)newCode;
                    recvItem.itemAcceptCount = newCount;
                    recvItem.itemPeriodDay = newPeriod;
                    // For this kind of item, the server decides the actual reward. The item is
                    // rewritten with the returned code, count and period and handed to
                    // RecvItemShakeBox through pendingItem. The early return skips removal, which
                    // the coroutine does after the animation.
                    pendingItem = recvItem;
                    return;
                }
            }
            else
            {
                XmlNode rewardNode = root.SelectSingleNode(j.PaneLoader.ShowForm(103554));
                if (rewardNode != null)
                {
                    recvItem.rewardCount = int.Parse(rewardNode.InnerText);
                    // The reward is added to lastWindow here, but a total node further down
                    // replaces lastWindow outright.
                    GlobalData.PHM.lastWindow += recvItem.rewardCount;
                    shortTimeMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70868), recvItem.rewardCount), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70872)), null, null, null);
                    shortTimeMessage.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(70876));
                    // When a reward is returned, the item is logged and saved here and not through
                    // Sucess_AcceptItems. The two paths must not both run, or the history gets a
                    // duplicate entry.
                    acceptItemList.Insert(j.SelectionStream.ShowForm(70880), recvItem);
                    SaveRecvItemXml(acceptItemList);
                }
                else
                {
                    Sucess_AcceptItems(recvItem);
                    // These values are only written back when the reply carried at least one of
                    // the two nodes. Otherwise the local values are kept.
                    if (bUpdateValue)
                    {
                        GlobalData.PHM.childFilter = firstValue;
                        GlobalData.PHM.lastColor = secondValue;
                    }
                }
                if (!bOpenAfterAccept)
                    ShowAccept_Message(j.SelectionStream.ShowForm(70884), recvItem.senderNickname, recvItem.itemCode, recvItem.pesterItemID);
                // Removal uses the entry's idx, not recvIndex, so copies of the same idx in the
                // other live lists are removed too.
                RemoveListFromIDX(recvItem.idx);
                SetPanelAll();
                if (RequestFriendList.childLock > j.SelectionStream.ShowForm(70888))
                    RequestFriendList.childLock -= j.SelectionStream.ShowForm(70892);
                // After an accept with open-after set, the sender's profile opens for one
                // configured code, or the blog for pester items.
                if (bOpenAfterAccept)
                {
                    if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(70896))
                    {
                        CategoryLogic_Script.namesCache = recvItem.senderUID;
                        CategoryLogic_Script.OpenProfileBox(recvItem.senderUID);
                    }
                    else if (recvItem.pesterItemID > j.SelectionStream.ShowForm(70900))
                    {
                        OpenBlog_SendItem(recvItem);
                    }
                }
            }
            XmlNode profileNode = root.SelectSingleNode(j.PaneLoader.ShowForm(13829));
            if (profileNode != null)
                GlobalData.myAccountInfo.nextContainer = int.Parse(profileNode.InnerText);
            XmlNode totalNode = root.SelectSingleNode(j.PaneLoader.ShowForm(52813));
            // When present, this total overwrites lastWindow after any reward was added above.
            if (totalNode != null)
                GlobalData.PHM.lastWindow = int.Parse(totalNode.InnerText);
        }
        else
        {
            // A failure leaves the entry in the list. The log line joins a label, the result, a
            // separator and the error code.
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70904)), j.SelectionStream.gpp(70908));
            object[] logParts = new object[j.SelectionStream.ShowForm(70912)];
            logParts[j.SelectionStream.ShowForm(70916)] = j.PaneLoader.ShowForm(103567);
            logParts[j.SelectionStream.ShowForm(70920)] = result;
            logParts[j.SelectionStream.ShowForm(70924)] = j.PaneLoader.ShowForm(4084);
            logParts[j.SelectionStream.ShowForm(70928)] = errorCode;
            GlobalData.Log(string.Concat(logParts));
        }
        // Clears the pending index on every path that reaches here. The pending-item path returns
        // earlier and keeps recvIndex for the coroutine.
        recvIndex = j.SelectionStream.ShowForm(70932);
        // ApplyMoneyNode runs on both success and failure, but the pending-item return above skips
        // it.
        GlobalData.PHM.ApplyMoneyNode(root);
    }

    /// <summary>
    /// Handles a failed accept. recvIndex and the busy flag are reset, so a retry needs a new tap.
    /// For example, with a netRetryMax of 2, the first two failures show a short message and the
    /// third shows the blocking network error.
    /// </summary>
    void Error_sendAcceptItem()
    {
        recvIndex = j.SelectionStream.ShowForm(70936);
        netLoader.Net_LoadingOFF();
        // With the busy flag cleared and pendingItem still null, RecvItemShakeBox stops waiting
        // and closes the popup.
        b_SetNetUse(j.SelectionStream.ShowForm(70940) != 0);
        // Failures are retried up to netRetryMax times before the blocking error popup is shown. A
        // success resets the count.
        if (netErrorCount < netRetryMax)
        {
            netErrorCount += j.SelectionStream.ShowForm(70944);
            netRetry = j.SelectionStream.ShowForm(70948) != 0;
            shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70952)), j.SelectionStream.gpp(70956));
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(70960)));
        }
    }

    /// <summary>
    /// Waits until the camera timer ends, plus a configured delay, then plays a voice: a fixed one
    /// the first time and a random one afterwards.
    /// </summary>
    IEnumerator WaitForPlayVoice()
    {
        // Voice playback waits until the camera timer has ended.
        while (cameraOnTime != j.SelectionStream.gpp(126887))
            yield return new WaitForSeconds(j.SelectionStream.gpp(126891));
        yield return new WaitForSeconds(j.SelectionStream.gpp(126899));
        if (voiceCount == 0)
            GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(126907));
        else
            GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(126911));
        voiceCount += j.SelectionStream.ShowForm(126915);
    }

    /// <summary>
    /// Reply to the gift list request (JoinDomain). The root holds one list node per tab, in the
    /// order the request gives their counts: gifts, lotto, notes. Each item node is read as the
    /// history file is (ParsingRecvItem) and added with the tab's cap (Add_ItemList for gifts and
    /// lotto, Add_ItemListMemo for notes); then the shown tab is redrawn.
    /// </summary>
    void Recv_sendReqPack(string xmlData)
    {
        netErrorCount = 0;
        netLoader.Net_LoadingOFF();
        // The busy flag is cleared before parsing, so a malformed reply does not leave taps
        // blocked.
        b_SetNetUse(false);
        if (xmlData == null)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71060)));
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(xmlData);
        }
        catch (XmlException)
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71060)), xmlData);
            return;
        }
        // The order of this array decides which list each node fills.
        List<RECV_ITEM>[] lists = new List<RECV_ITEM>[] { giftList, lottoItemList, MemoList };
        int listNo = 0;
        foreach (XmlNode listNode in doc.FirstChild.ChildNodes)
        {
            XmlNodeList itemNodes = listNode.SelectNodes(j.PaneLoader.ShowForm(8489));
            // A list node without item children adds nothing.
            if (itemNodes == null || itemNodes.Count == 0)
                continue;
            foreach (XmlNode itemNode in itemNodes)
            {
                RECV_ITEM item = ParsingRecvItem(itemNode);
                RECV_ITEM added;
                // Notes are capped by memoMaxCount, and gift and lotto entries both by
                // giftMaxCount. Entries past a cap are dropped.
                if (lists[listNo] == MemoList)
                    added = Add_ItemListMemo(MemoList, item.idx, item.itemCode, item.itemAcceptCount, item.senderUID, item.senderNickname, item.senderPortrait, item.senderMessage, item.recvTime);
                else
                    added = Add_ItemList(lists[listNo], item.idx, item.itemCode, item.itemAcceptCount, item.senderUID, item.senderNickname, item.senderPortrait, item.senderMessage, item.itemPeriodDay, item.resaleCost, item.recvTime);
                // rewardCount is copied separately because the add methods do not take it. On a
                // duplicate idx, it is copied onto the stored entry.
                if (added != null && item.rewardCount != 0)
                    added.rewardCount = item.rewardCount;
            }
            // Nodes after the third are ignored.
            if (++listNo == lists.Length)
                break;
        }
        SetPanelAll();
    }

    /// <summary>
    /// Counts the failure and allows a retry until netRetryMax is reached, then shows the network
    /// error. requestTime was cleared when the request was sent, so Update does not resend it; the
    /// next open schedules a new request.
    /// </summary>
    void Error_sendReqPack()
    {
        b_SetNetUse(j.SelectionStream.ShowForm(71048) != 0);
        if (netErrorCount < netRetryMax)
        {
            netErrorCount += j.SelectionStream.ShowForm(71052);
            netRetry = j.SelectionStream.ShowForm(71056) != 0;
        }
        else
        {
            NetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71060)));
        }
    }

    /// <summary>
    /// Shows the blocking network error through the ShortTimeMessage object, which is found by path
    /// on each call. Nothing is shown if that object is absent.
    /// </summary>
    void NetworkError(string desc)
    {
        GameObject obj = GameObject.Find(j.PaneLoader.ShowForm(27508));
        if (obj != null)
        {
            ShortTimeMessage message = obj.GetComponent<ShortTimeMessage>();
            message.OpenNetworkError(desc);
        }
    }

    /// <summary>
    /// Like the overload above, but also hides the loading overlay and passes the raw reply text
    /// along.
    /// </summary>
    void NetworkError(string desc, string xmlError)
    {
        netLoader.Net_LoadingOFF();
        GameObject obj = GameObject.Find(j.PaneLoader.ShowForm(27508));
        if (obj != null)
        {
            ShortTimeMessage message = obj.GetComponent<ShortTimeMessage>();
            message.OpenNetworkError(desc, xmlError);
        }
    }

    void BtnProcess(GameObject obj)
    {
        // Taps are ignored while a request is in flight. This keeps recvIndex pointing at the item
        // the pending server reply refers to.
        if (!b_GetNetUse())
        {
            // The tap sound plays before the panel checks, so even an ignored tap on an empty
            // panel makes a sound.
            NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(66479));
            // For example, a tap on a button under panel "3" whose presentItemIndex entry is 13
            // accepts presentItemlist[13].
            int panelIndex;
            // The tapped button's parent is the panel, and its name is the pool index. An entry
            // below zero in presentItemIndex means the panel is empty, so the tap is ignored.
            if (int.TryParse(obj.transform.parent.name, out panelIndex) && panelIndex >= j.SelectionStream.ShowForm(71064) && presentItemIndex[panelIndex] >= j.SelectionStream.ShowForm(71068))
                AcceptItem(presentItemIndex[panelIndex]);
        }
    }

    /// <summary>
    /// Opens the sender's profile for the tapped photo. The object's own name is parsed as the
    /// panel index, and int.Parse throws if it is not numeric.
    /// </summary>
    void BtnProcess_Photo(GameObject obj)
    {
        int panelIndex = int.Parse(obj.name);
        if (panelIndex < giftMaxCount)
        {
            if (CategoryLogic_Script != null && presentItemIndex[panelIndex] >= j.SelectionStream.ShowForm(71072))
                CategoryLogic_Script.OpenProfileBox(presentItemlist[presentItemIndex[panelIndex]].senderUID);
        }
    }

    /// <summary>
    /// Styles every child of a tab button. The selected tab gets one sprite, one depth and a white
    /// label; the others get the second sprite, another depth and a configured label colour.
    /// </summary>
    void SetTabSwitch(Transform trans, bool enalbed)
    {
        for (int i = j.SelectionStream.ShowForm(71076); i < trans.GetChildCount(); i += j.SelectionStream.ShowForm(71104))
        {
            Transform child = trans.GetChild(i);
            UISlicedSprite sprite = child.GetComponent<UISlicedSprite>();
            UILabel label = child.GetComponent<UILabel>();
            if (enalbed)
            {
                if (sprite != null)
                {
                    sprite.spriteName = j.PaneLoader.ShowForm(103671);
                    sprite.depth = j.SelectionStream.ShowForm(71080);
                }
                if (label != null)
                    label.color = Color.white;
            }
            else
            {
                if (sprite != null)
                {
                    sprite.spriteName = j.PaneLoader.ShowForm(103718);
                    sprite.depth = j.SelectionStream.ShowForm(71084);
                }
                if (label != null)
                    label.color = new Color32((byte)j.SelectionStream.ShowForm(71088), (byte)j.SelectionStream.ShowForm(71092), (byte)j.SelectionStream.ShowForm(71096), (byte)j.SelectionStream.ShowForm(71100));
            }
        }
    }

    /// <summary>
    /// Returns the header text for a tab number. Tab 0 shows giftMaxCount, tab 2 shows
    /// memoMaxCount, and tab 1 has no count. A configured number selects the accepted tab, whose
    /// text is drawn from three variants, and any other number gives an empty string.
    /// </summary>
    string GetTabString(int TabNum)
    {
        switch (TabNum)
        {
        case 0:
            return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71108), giftMaxCount);
        case 1:
            return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71112));
        case 2:
            return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71116), memoMaxCount);
        default:
            if (TabNum == j.SelectionStream.ShowForm(71120))
            {
                // The accepted tab's header text picks one of several variants at random each
                // time.
                switch (Random.Range(j.SelectionStream.ShowForm(71124), j.SelectionStream.ShowForm(71128)))
                {
                // Unity's integer Random.Range excludes its upper bound. A result outside 0 to 2
                // falls through to the empty string.
                case 0:
                    return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71132), saveMaxCount);
                case 1:
                    return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71136));
                case 2:
                    return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(71140));
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Switches tabs. A null argument only restyles the tabs to the default and resets the header,
    /// without touching presentItemlist or redrawing, since OpenPresentBox does the rest. A real
    /// tap repoints presentItemlist, restarts the camera timer, resets the scroll and redraws,
    /// unless that tab is already shown.
    /// </summary>
    void BtnProc_Tab(GameObject obj)
    {
        if (obj == null)
        {
            CheckCurrentType = j.SelectionStream.ShowForm(71144);
            SetTabSwitch(OBJECT_TabGift.transform, j.SelectionStream.ShowForm(71148) != 0);
            SetTabSwitch(OBJECT_TabMemo.transform, j.SelectionStream.ShowForm(71152) != 0);
            SetTabSwitch(OBJECT_TabLotto.transform, j.SelectionStream.ShowForm(71156) != 0);
            SetTabSwitch(OBJECT_TabAccepted.transform, j.SelectionStream.ShowForm(71160) != 0);
            LABEL_TextHeaderTab.text = GetTabString(CheckCurrentType);
            LABEL_TextHeaderTab.color = new Color(j.SelectionStream.gpp(71164), j.SelectionStream.gpp(71168), j.SelectionStream.gpp(71172), j.SelectionStream.gpp(71176));
            LABEL_TextHeaderTab.GetComponent<UIColorChange>().SetChangeColor(j.SelectionStream.gpp(71180), j.SelectionStream.gpp(71184), j.SelectionStream.gpp(71188), j.SelectionStream.gpp(71192), j.SelectionStream.gpp(71196));
            bAcceptedTab = j.SelectionStream.ShowForm(71200) != 0;
            return;
        }
        // Tab switching is blocked during a request, a running camera timer, or network loading.
        // presentItemlist must not change under a pending reply.
        if (b_GetNetUse() || (cameraOnTime != j.SelectionStream.gpp(71204) || netLoader.isLoading))
            return;

        string tabName = obj.name;
        if (tabName == j.PaneLoader.ShowForm(101757))
        {
            // A tap on the tab already shown returns before any redraw or sound.
            if (CheckCurrentType == 0)
                return;
            CheckCurrentType = j.SelectionStream.ShowForm(71228);
            SetTabSwitch(OBJECT_TabGift.transform, j.SelectionStream.ShowForm(71232) != 0);
            SetTabSwitch(OBJECT_TabMemo.transform, j.SelectionStream.ShowForm(71236) != 0);
            SetTabSwitch(OBJECT_TabLotto.transform, j.SelectionStream.ShowForm(71240) != 0);
            SetTabSwitch(OBJECT_TabAccepted.transform, j.SelectionStream.ShowForm(71244) != 0);
            presentItemlist = giftList;
            LABEL_TextHeaderTab.text = GetTabString(CheckCurrentType);
            bAcceptedTab = j.SelectionStream.ShowForm(71248) != 0;
        }
        else if (tabName == j.PaneLoader.ShowForm(101788))
        {
            if (CheckCurrentType == j.SelectionStream.ShowForm(71252))
                return;
            CheckCurrentType = j.SelectionStream.ShowForm(71256);
            SetTabSwitch(OBJECT_TabGift.transform, j.SelectionStream.ShowForm(71260) != 0);
            SetTabSwitch(OBJECT_TabMemo.transform, j.SelectionStream.ShowForm(71264) != 0);
            SetTabSwitch(OBJECT_TabLotto.transform, j.SelectionStream.ShowForm(71268) != 0);
            SetTabSwitch(OBJECT_TabAccepted.transform, j.SelectionStream.ShowForm(71272) != 0);
            presentItemlist = MemoList;
            LABEL_TextHeaderTab.text = GetTabString(CheckCurrentType);
            bAcceptedTab = j.SelectionStream.ShowForm(71276) != 0;
        }
        else if (tabName == j.PaneLoader.ShowForm(101819))
        {
            if (CheckCurrentType == j.SelectionStream.ShowForm(71280))
                return;
            CheckCurrentType = j.SelectionStream.ShowForm(71284);
            SetTabSwitch(OBJECT_TabGift.transform, j.SelectionStream.ShowForm(71288) != 0);
            SetTabSwitch(OBJECT_TabMemo.transform, j.SelectionStream.ShowForm(71292) != 0);
            SetTabSwitch(OBJECT_TabLotto.transform, j.SelectionStream.ShowForm(71296) != 0);
            SetTabSwitch(OBJECT_TabAccepted.transform, j.SelectionStream.ShowForm(71300) != 0);
            presentItemlist = lottoItemList;
            LABEL_TextHeaderTab.text = GetTabString(CheckCurrentType);
            bAcceptedTab = j.SelectionStream.ShowForm(71304) != 0;
        }
        else if (tabName == j.PaneLoader.ShowForm(101850))
        {
            if (CheckCurrentType == j.SelectionStream.ShowForm(71308))
                return;
            CheckCurrentType = j.SelectionStream.ShowForm(71312);
            SetTabSwitch(OBJECT_TabGift.transform, j.SelectionStream.ShowForm(71316) != 0);
            SetTabSwitch(OBJECT_TabMemo.transform, j.SelectionStream.ShowForm(71320) != 0);
            SetTabSwitch(OBJECT_TabLotto.transform, j.SelectionStream.ShowForm(71324) != 0);
            SetTabSwitch(OBJECT_TabAccepted.transform, j.SelectionStream.ShowForm(71328) != 0);
            // The accepted tab shows the history list itself, so deleting there edits the saved
            // history directly.
            presentItemlist = acceptItemList;
            LABEL_TextHeaderTab.text = GetTabString(CheckCurrentType);
            bAcceptedTab = j.SelectionStream.ShowForm(71332) != 0;
        }
        LABEL_TextHeaderTab.color = new Color(j.SelectionStream.gpp(71336), j.SelectionStream.gpp(71340), j.SelectionStream.gpp(71344), j.SelectionStream.gpp(71348));
        LABEL_TextHeaderTab.GetComponent<UIColorChange>().SetChangeColor(j.SelectionStream.gpp(71352), j.SelectionStream.gpp(71356), j.SelectionStream.gpp(71360), j.SelectionStream.gpp(71364), j.SelectionStream.gpp(71368));
        SetCamera_OnAirTime(j.SelectionStream.gpp(71372));
        OBJECT_MainScroll.transform.localPosition = scrollStartPos;
        SetPanelAll();
        NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(66479));
    }

    /// <summary>
    /// Styles the accept-all button for its active or inactive state. The sprite and label colours,
    /// the scale effect and the collider size change together.
    /// </summary>
    void Enable_BtnAccepAll(bool active)
    {
        GameObject button = GameObject.Find(acceptAllButtonPath);
        UISprite buttonSprite = GameObject.Find(acceptAllButtonPath + j.PaneLoader.ShowForm(94513)).GetComponent<UISprite>();
        UILabel buttonLabel = GameObject.Find(acceptAllButtonPath + j.PaneLoader.ShowForm(63181)).GetComponent<UILabel>();
        UIButtonScale buttonScale = button.GetComponent<UIButtonScale>();
        if (active)
        {
            buttonSprite.color = new Color(j.SelectionStream.gpp(71376), j.SelectionStream.gpp(71380), j.SelectionStream.gpp(71384));
            buttonLabel.color = new Color(j.SelectionStream.gpp(71388), j.SelectionStream.gpp(71392), j.SelectionStream.gpp(71396));
            buttonScale.enabled = j.SelectionStream.ShowForm(71400) != 0;
            button.GetComponent<BoxCollider>().size = new Vector3(j.SelectionStream.gpp(71404), j.SelectionStream.gpp(71408), j.SelectionStream.gpp(71412));
        }
        else
        {
            buttonSprite.color = new Color(j.SelectionStream.gpp(71416), j.SelectionStream.gpp(71420), j.SelectionStream.gpp(71424));
            buttonLabel.color = new Color(j.SelectionStream.gpp(71428), j.SelectionStream.gpp(71432), j.SelectionStream.gpp(71436));
            buttonScale.enabled = j.SelectionStream.ShowForm(71440) != 0;
            button.GetComponent<BoxCollider>().size = new Vector3(j.SelectionStream.gpp(71444), j.SelectionStream.gpp(71448), j.SelectionStream.gpp(71452));
        }
        NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(66479));
    }

    public GiftItemBOX GetCostumeItemInfo(int itemCode)
    {
        GiftItemBOX itemBox = null;
        // The item tables are loaded lazily on first lookup and cached for the life of the
        // component.
        if (dicItemBox == null)
        {
            // The dictionary is created before the files are read, so a missing or unreadable file
            // is not retried on later calls.
            dicItemBox = new Dictionary<int, GiftItemBOX>();
            string basePath = string.Empty;
            // The data folder depends on the platform. On an unlisted platform, basePath stays
            // empty and the path is relative.
            if ((int)Application.platform == j.SelectionStream.ShowForm(71456) || ((int)Application.platform == j.SelectionStream.ShowForm(71460) || ((int)Application.platform == j.SelectionStream.ShowForm(71464) || Application.platform == RuntimePlatform.OSXEditor)))
                basePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
            else if ((int)Application.platform == j.SelectionStream.ShowForm(71468) || (int)Application.platform == j.SelectionStream.ShowForm(71472))
                basePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
            string path = basePath + j.PaneLoader.ShowForm(53775);
            // The two files are read in this order. AddItemBoxDic keeps the first entry for an id,
            // so the first file wins.
            AddItemBoxDic(path);
            path = basePath + j.PaneLoader.ShowForm(53728);
            AddItemBoxDic(path);
        }
        // Returns null for an unknown code.
        dicItemBox.TryGetValue(itemCode, out itemBox);
        return itemBox;
    }

    /// <summary>
    /// Builds the panel pool once. Each panel is instantiated from the prefab under panelRoot,
    /// named by its index, wired to send its button messages to this component and its drags to the
    /// scroll camera, and marked as showing no item.
    /// </summary>
    void CreatePresentPanel()
    {
        presentItemPanel = new GameObject[j.SelectionStream.ShowForm(71524)];
        GameObject prefab = gsResources.Load(OBJECT_PresentItem);
        for (int i = j.SelectionStream.ShowForm(71528); i < TOTAL_CONTENT_CNT; i += j.SelectionStream.ShowForm(71540))
        {
            GameObject panel = Object.Instantiate(prefab) as GameObject;
            // Each panel is named by its pool index. BtnProcess and BtnProcess_Photo parse this
            // name back to an integer, so renaming the panels breaks item selection.
            panel.name = i.ToString();
            panel.transform.parent = panelRoot.transform;
            panel.transform.localScale = Vector3.one;
            panel.transform.localPosition = Vector3.zero;
            UIButtonMessage buttonMessage = panel.GetComponent<UIButtonMessage>();
            buttonMessage.target = gameObject;
            // Taps on a panel are sent to this component under a configured method name.
            buttonMessage.functionName = j.PaneLoader.ShowForm(103767);
            UIDragCamera dragCamera = panel.GetComponent<UIDragCamera>();
            if (dragCamera)
                dragCamera.draggableCamera = OBJECT_MainScroll.GetComponent<UIDraggableCamera>();
            // The profile button is found by a path that starts with the panel's name. This only
            // works once the name has been set on the line above.
            GameObject profileButton = GameObject.Find(panel.name + profileButtonPath);
            profileButton.GetComponent<UIButtonMessage>().target = gameObject;
            presentItemPanel[i] = panel;
            presentItemIndex[i] = j.SelectionStream.ShowForm(71532);
            presentItemPanel[i].SetActiveRecursively(j.SelectionStream.ShowForm(71536) != 0);
        }
    }

    int GetCoulmTop()
    {
        // Turns the scroll offset into the index of the first visible row. The Y axis grows
        // downward as the content scrolls, hence the negation. For example, an offset of -300 with
        // an interval of 100 gives row 3 (before the constant shift).
        return (int)(-(OBJECT_MainScroll.transform.localPosition.y + j.SelectionStream.gpp(71544)) / presentItemInterval);
    }

    /// <summary>
    /// Keeps a virtual list: only TOTAL_CONTENT_CNT panels exist, and each one shows the item whose
    /// index maps to it. Update calls this every frame, and SetPanelAll calls it to rebuild after
    /// list changes.
    /// </summary>
    void RepositionItem(bool refresh)
    {
        List<RECV_ITEM> itemList = presentItemlist;
        if (refresh)
        {
            // On refresh every panel is marked as showing no item and hidden. topPanelCounter is
            // reset so the next GetCoulmTop result always counts as a change and rebinds all
            // panels.
            for (int i = j.SelectionStream.ShowForm(71548); i < TOTAL_CONTENT_CNT; i += j.SelectionStream.ShowForm(71560))
            {
                presentItemIndex[i] = j.SelectionStream.ShowForm(71552);
                presentItemPanel[i].SetActiveRecursively(j.SelectionStream.ShowForm(71556) != 0);
            }
            topPanelCounter = j.SelectionStream.ShowForm(71564);
        }
        // An empty list stops here, after any refresh has reset the panels.
        if (itemList.Count <= j.SelectionStream.ShowForm(71568))
            return;

        int panelCount = TOTAL_CONTENT_CNT;
        // A list no longer than the panel pool is laid out once, on refresh. After that, scrolling
        // cannot reveal new rows.
        if (itemList.Count > TOTAL_CONTENT_CNT || refresh)
        {
            // top can be negative when the scroll is pulled past the first row. Those indices fail
            // the range test below, which is checked before presentItemIndex is indexed.
            int top = GetCoulmTop();
            // The rebind loop runs only when the top row actually changes, so Update can call this
            // every frame at little cost.
            if (topPanelCounter != top)
            {
                topPanelCounter = top;
                for (int i = j.SelectionStream.ShowForm(71572); i < panelCount; i += j.SelectionStream.ShowForm(71592))
                {
                    int itemIndex = top + i;
                    // Panels are recycled as a ring. Item n always lands in panel n mod
                    // panelCount, so only a few panels cover a long list. For example, with 10
                    // panels, item 23 uses panel 3.
                    int panelIndex = itemIndex % panelCount;
                    // Only rebinds a panel that holds a different item. While scrolling, most
                    // panels already show the right row and are skipped, so SetPanelInfo's many
                    // Find calls run only for rows that change.
                    if (itemIndex < itemList.Count && itemIndex >= j.SelectionStream.ShowForm(71576) && presentItemIndex[panelIndex] != itemIndex)
                    {
                        if (!presentItemPanel[panelIndex].active)
                            presentItemPanel[panelIndex].SetActiveRecursively(j.SelectionStream.ShowForm(71580) != 0);
                        SetPanelInfo(presentItemPanel[panelIndex], itemList[itemIndex]);
                        // The Y position comes from the item index, not the panel index. A reused
                        // panel therefore jumps to its new row below or above the others.
                        presentItemPanel[panelIndex].transform.localPosition = new Vector3(j.SelectionStream.gpp(71584), -itemIndex * presentItemInterval, j.SelectionStream.gpp(71588));
                        // Records which list item this panel now shows. BtnProcess and
                        // BtnProcess_Photo read this to map a tapped panel back to the list.
                        presentItemIndex[panelIndex] = itemIndex;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Joins the account id and a fixed suffix, then keeps only the characters before a configured
    /// index, since String.Remove with one argument cuts everything from that index on.
    /// </summary>
    string GetSvDonk()
    {
        string text = GlobalData.myAccountInfo.idPosition + j.PaneLoader.ShowForm(100566);
        return text.Remove(j.SelectionStream.ShowForm(71596));
    }

    void SvCode(XmlDocument doc)
    {
        // This is the same path that SvRode reads.
        string path = GlobalData.userSavePath + saveFileName;
        // Overwrites the whole history file on each save.
        File.WriteAllText(path, doc.InnerXml);
    }

    /// <summary>
    /// Reads the accepted-gift history that SaveRecvItemXml writes back into listRecvItem. False,
    /// with the list left empty, when there is no file or it is unreadable.
    /// </summary>
    bool LoadRecvItemXml(List<RECV_ITEM> listRecvItem)
    {
        listRecvItem.Clear();
        string text = SvRode();
        if (text == null)
            return false;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(text);
        }
        catch (XmlException)
        {
            return false;
        }
        // SaveRecvItemXml writes no XML declaration, so FirstChild is the root element it created.
        XmlNode listNode = doc.FirstChild.SelectSingleNode(j.PaneLoader.ShowForm(9938));
        if (listNode == null)
            return false;
        foreach (XmlNode itemNode in listNode.SelectNodes(j.PaneLoader.ShowForm(8489)))
            listRecvItem.Add(ParsingRecvItem(itemNode));
        return true;
    }

    /// <summary>
    /// Adds the items of one dictionary file to dicItemBox. Each child of the root is one item
    /// whose child nodes hold, in order, the fields of GiftItemBOX (id, name, info, resource name,
    /// mark id). An id already in the dictionary keeps its first entry. False when the file is
    /// missing.
    /// </summary>
    bool AddItemBoxDic(string path)
    {
        List<List<string>> rows = ReadItemRows(path);
        if (rows == null)
            return false;
        foreach (List<string> fields in rows)
        {
            GiftItemBOX itemBox = new GiftItemBOX();
            // For example, a row of "501" and "Hat" gives id 501, name Hat, null info and resource
            // name, and mark id 0. A row whose first field is not numeric, or whose id is already
            // known, is skipped.
            if (fields.Count < 1 || !int.TryParse(fields[0], out itemBox.item_ID) || dicItemBox.ContainsKey(itemBox.item_ID))
                continue;
            itemBox.item_Name = fields.Count > 1 ? fields[1] : null;
            itemBox.item_info = fields.Count > 2 ? fields[2] : null;
            itemBox.item_ResName = fields.Count > 3 ? fields[3] : null;
            // A non-numeric mark id leaves 0, because TryParse writes 0 on failure.
            if (fields.Count > 4)
                int.TryParse(fields[4], out itemBox.item_MarkID);
            dicItemBox.Add(itemBox.item_ID, itemBox);
        }
        return true;
    }

    /// <summary>
    /// The rows of an item dictionary file: each element child of the root is one item, and the
    /// texts of its element children are its fields in order. Null when the file is missing.
    /// </summary>
    internal static List<List<string>> ReadItemRows(string path)
    {
        if (!File.Exists(path))
            return null;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        // A malformed file makes LoadXml throw, and this method does not catch it.
        doc.LoadXml(File.ReadAllText(path));
        List<List<string>> rows = new List<List<string>>();
        foreach (XmlNode itemNode in doc.DocumentElement.ChildNodes)
        {
            // Only element children count, so whitespace and comments never become rows or fields.
            if (itemNode.NodeType != XmlNodeType.Element)
                continue;
            List<string> fields = new List<string>();
            foreach (XmlNode field in itemNode.ChildNodes)
            {
                if (field.NodeType == XmlNodeType.Element)
                    fields.Add(field.InnerText);
            }
            rows.Add(fields);
        }
        return rows;
    }

    string SvRode()
    {
        string path = GlobalData.userSavePath + saveFileName;
        FileInfo info = new FileInfo(path);
        // Null means there is no history file yet.
        if (info.Exists)
            return File.ReadAllText(path);
        return null;
    }

    /// <summary>
    /// Writes the history in the same shape as a server reply: a root with result and error nodes,
    /// and a list node holding one item element per entry. LoadRecvItemXml reads it back through
    /// ParsingRecvItem.
    /// </summary>
    bool SaveRecvItemXml(List<RECV_ITEM> listRecvItem)
    {
        XmlDocument doc = new XmlDocument();
        XmlNode root = doc.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
        doc.AppendChild(root);
        XmlElement resultElement = doc.CreateElement(j.PaneLoader.ShowForm(9891));
        resultElement.InnerText = j.PaneLoader.ShowForm(3225);
        root.AppendChild(resultElement);
        XmlElement errorElement = doc.CreateElement(j.PaneLoader.ShowForm(9931));
        errorElement.InnerText = j.PaneLoader.ShowForm(100559);
        root.AppendChild(errorElement);
        XmlElement listElement = doc.CreateElement(j.PaneLoader.ShowForm(9938));
        root.AppendChild(listElement);
        // For example, with a cap of 50, a list of 55 entries writes entries 0 to 49.
        int count = listRecvItem.Count;
        // Only the first saveMaxCount entries are written, so entries past the cap are dropped
        // from the file.
        if (count > saveMaxCount)
            count = saveMaxCount;
        for (int i = j.SelectionStream.ShowForm(71616); i < count; i += j.SelectionStream.ShowForm(71624))
        {
            XmlElement itemElement = doc.CreateElement(j.PaneLoader.ShowForm(8489));
            listElement.AppendChild(itemElement);
            AddRecItem_XmlNode(listRecvItem[i], doc, itemElement);
        }
        SvCode(doc);
        return j.SelectionStream.ShowForm(71628) != 0;
    }

    /// <summary>
    /// Writes one entry's fields as child elements. The element names are the ones ParsingRecvItem
    /// reads, so a field added here needs a matching read there.
    /// </summary>
    static void AddRecItem_XmlNode(RECV_ITEM recvItem, XmlDocument xml_File, XmlElement Ea)
    {
        XmlElement element = xml_File.CreateElement(j.PaneLoader.ShowForm(9945));
        element.InnerText = recvItem.idx;
        Ea.AppendChild(element);
        element = xml_File.CreateElement(j.PaneLoader.ShowForm(14336));
        element.InnerText = recvItem.senderUID;
        Ea.AppendChild(element);
        element = xml_File.CreateElement(j.PaneLoader.ShowForm(13065));
        element.InnerText = recvItem.senderNickname;
        Ea.AppendChild(element);
        element = xml_File.CreateElement(j.PaneLoader.ShowForm(15623));
        element.InnerText = recvItem.senderPortrait;
        Ea.AppendChild(element);
        element = xml_File.CreateElement(j.PaneLoader.ShowForm(11085));
        // The code is stored as its int value, so codes outside the enum survive the round trip.
        element.InnerText = ((int)recvItem.itemCode).ToString();
        Ea.AppendChild(element);
        element = xml_File.CreateElement(j.PaneLoader.ShowForm(14218));
        element.InnerText = recvItem.itemAcceptCount.ToString();
        Ea.AppendChild(element);
        // Optional fields are written only when set. ParsingRecvItem fills the same defaults back
        // in when they are missing.
        if (recvItem.pesterItemID > j.SelectionStream.ShowForm(71632))
        {
            element = xml_File.CreateElement(j.PaneLoader.ShowForm(103800));
            element.InnerText = recvItem.pesterItemID.ToString();
            Ea.AppendChild(element);
        }
        if (recvItem.senderMessage != null)
        {
            element = xml_File.CreateElement(j.PaneLoader.ShowForm(14329));
            element.InnerText = recvItem.senderMessage;
            Ea.AppendChild(element);
        }
        element = xml_File.CreateElement(j.PaneLoader.ShowForm(14656));
        // ParsingRecvItem reads this back with Convert.ToDateTime, which uses the current culture,
        // so the format has to be one that culture can parse.
        element.InnerText = recvItem.recvTime.ToString(j.PaneLoader.ShowForm(13763));
        Ea.AppendChild(element);
        if (recvItem.itemName != null)
        {
            element = xml_File.CreateElement(j.PaneLoader.ShowForm(103813));
            element.InnerText = recvItem.itemName;
            Ea.AppendChild(element);
        }
        if (recvItem.rewardCount > j.SelectionStream.ShowForm(71636))
        {
            element = xml_File.CreateElement(j.PaneLoader.ShowForm(103554));
            element.InnerText = recvItem.rewardCount.ToString();
            Ea.AppendChild(element);
        }
        if (recvItem.itemPeriodDay > j.SelectionStream.ShowForm(71640))
        {
            element = xml_File.CreateElement(j.PaneLoader.ShowForm(51459));
            element.InnerText = recvItem.itemPeriodDay.ToString();
            Ea.AppendChild(element);
        }
    }

    /// <summary>
    /// Builds an entry from an item element of either the list reply or the history file. Missing
    /// optional fields fall back: message and name to null, receive time to the current server
    /// time, reward and period to configured values. Other missing fields keep the type's defaults.
    /// Numeric fields use int.Parse and throw on non-numeric text.
    /// </summary>
    RECV_ITEM ParsingRecvItem(XmlNode n)
    {
        RECV_ITEM recvItem = new RECV_ITEM();
        XmlNode node = n.SelectSingleNode(j.PaneLoader.ShowForm(9945));
        // idx is the only required field. A record without it throws here.
        recvItem.idx = node.InnerText;
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(14336));
        if (node != null)
            recvItem.senderUID = node.InnerText;
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(13065));
        if (node != null)
            recvItem.senderNickname = node.InnerText;
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(15623));
        if (node != null)
            recvItem.senderPortrait = node.InnerText;
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(11085));
        if (node != null)
            recvItem.itemCode = (eITEM_Code)int.Parse(node.InnerText);
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(14218));
        if (node != null)
            recvItem.itemAcceptCount = int.Parse(node.InnerText);
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(103800));
        if (node != null)
            recvItem.pesterItemID = int.Parse(node.InnerText);
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(14329));
        if (node != null)
            recvItem.senderMessage = node.InnerText;
        else
            recvItem.senderMessage = null;
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(14656));
        if (node != null)
            recvItem.recvTime = System.Convert.ToDateTime(node.InnerText);
        else
            recvItem.recvTime = GlobalData.GetServerTime();
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(103813));
        if (node != null)
            recvItem.itemName = node.InnerText;
        else
            recvItem.itemName = null;
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(103554));
        if (node != null)
            recvItem.rewardCount = int.Parse(node.InnerText);
        else
            recvItem.rewardCount = j.SelectionStream.ShowForm(71644);
        node = n.SelectSingleNode(j.PaneLoader.ShowForm(51459));
        if (node != null)
            recvItem.itemPeriodDay = int.Parse(node.InnerText);
        else
            recvItem.itemPeriodDay = j.SelectionStream.ShowForm(71648);
        return recvItem;
    }

    /// <summary>
    /// Returns the quantity text. One configured code shows the bare count with a suffix, and all
    /// other codes a plural text for the count.
    /// </summary>
    string GetItemQuantityString(RECV_ITEM recvItem)
    {
        if ((int)recvItem.itemCode == j.SelectionStream.ShowForm(71652))
            return recvItem.itemAcceptCount + j.PaneLoader.ShowForm(103828);
        return GlobalData.ResultTextLoad.GetTextPlural((TextDescInfo)j.SelectionStream.ShowForm(71656), recvItem.itemAcceptCount);
    }
}
