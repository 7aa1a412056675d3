/*
 * Drives a profile's message board panel in Unity, switching among five board kinds (main, photo,
 * guest, reply and log), each with its own item list and info record. SetBoardType points
 * currentItems and currentInfo at the chosen pair, so it must run before anything reads those two
 * fields. Awake finds the text-board panels and the row template, and Start creates a fixed pool
 * of list rows under the drag object. SetBoard later hides and reuses those rows, toggles controls
 * owned by the sibling ProfileBox, and requests data the first time a board is shown. Row
 * GameObjects are shared through boardItems and itemObjects, and their per-row flags through
 * itemStates and activeItemIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ProfileBoard : MonoBehaviour {
    private const float ItemStartY = -160f;
    private const string BoardOffsetPath = "UI_Profile/Anchor/Panel_Back/Board_offset";
    public bool isBoardOpen;
    private GameObject textBoardPanel;
    private GameObject textBoardBottomPanel;
    public GameObject boardCamera;
    public GameObject writeButton;
    /// <summary>
    /// Vector2 values assigned to Vector3 fields get z = 0. cameraBasePos is where the board camera
    /// is put back for the photo and log boards and for photo replies.
    /// </summary>
    private Vector3 cameraTopPos = new Vector2(-86f, 800f);
    private Vector3 cameraBasePos = new Vector2(-86f, 0f);
    private ProfileBox profileBox;
    private PortraitMgr portraitMgr;
    private ShortTimeMessage shortTimeMessage;
    private int boardState;
    private int maxPage = 7;
    public Color fadedColor;
    public Color normalColor;
    private GameObject boardItemTemplate;
    public GameObject dragObject;
    /// <summary>
    /// Pool of rows filled once in Start, one per itemCount; its length must be at least itemCount
    /// or Start writes past the end.
    /// </summary>
    private GameObject[] boardItems = new GameObject[10];
    private float nextItemY;
    private int createdItemCount;
    public int selectedBoardId = 0;
    public bool isRefreshing;
    public int boardOwner;
    public bool isPaging;
    public int pageIndex = 10;
    private int activeItemIndex;
    /// <summary>
    /// Per-row state flags, in step with boardItems. SetBoard zeroes all of them, and
    /// SetTextBoard_Continue zeroes those of inactive rows.
    /// </summary>
    private int[] itemStates = new int[10];
    /// <summary>
    /// Bound for every loop over boardItems, itemStates and itemObjects, so each of those must hold
    /// at least this many entries.
    /// </summary>
    private int itemCount = 10;
    private float textWidth = 215f;
    private float textHeight = 75f;
    private float textMargin = 16f;
    private GameObject selectedItem;
    public int scrollIndex = -1;
    private int scrollLimit = 450;
    public bool isReplyMode;
    private int pageStart;
    private int pageEnd;
    /// <summary>
    /// Every row made by CreateBoardItem, in creation order, so entry i is the same object as
    /// boardItems[i]. ReleaseAsset sets it to null, and SetBoard indexes it, so SetBoard must not
    /// run after release.
    /// </summary>
    private BetterList<GameObject> itemObjects = new BetterList<GameObject>();
    public ProfileBoard.eBLOG_BOARD boardType;
    public ProfileBoard.eSTYLE_BOARD styleType;
    public int requestType;
    /// <summary>
    /// Alias of one of the five lists below, chosen by SetBoardType; clearing currentItems clears
    /// that board's own list.
    /// </summary>
    public List<ProfileBoard.BlogBoard_ITEM> currentItems;
    public List<ProfileBoard.BlogBoard_ITEM> mainItems = new List<ProfileBoard.BlogBoard_ITEM>();
    public List<ProfileBoard.BlogBoard_ITEM> photoItems = new List<ProfileBoard.BlogBoard_ITEM>();
    public List<ProfileBoard.BlogBoard_ITEM> guestItems = new List<ProfileBoard.BlogBoard_ITEM>();
    public List<ProfileBoard.BlogBoard_ITEM> replyItems = new List<ProfileBoard.BlogBoard_ITEM>();
    public List<ProfileBoard.BlogBoard_ITEM> logItems = new List<ProfileBoard.BlogBoard_ITEM>();
    /// <summary>
    /// Alias of the matching info record below. Its drq flag tells SetBoard whether this board's
    /// first request has already been sent.
    /// </summary>
    private ProfileBoard.BlogBOARD_INFO currentInfo;
    private ProfileBoard.BlogBOARD_INFO mainInfo = new ProfileBoard.BlogBOARD_INFO();
    private ProfileBoard.BlogBOARD_INFO photoInfo = new ProfileBoard.BlogBOARD_INFO();
    private ProfileBoard.BlogBOARD_INFO guestInfo = new ProfileBoard.BlogBOARD_INFO();
    private ProfileBoard.BlogBOARD_INFO replyInfo = new ProfileBoard.BlogBOARD_INFO();
    private ProfileBoard.BlogBOARD_INFO logInfo = new ProfileBoard.BlogBOARD_INFO();
    private float guestBookPos = 0f;
    /// <summary>
    /// Set only by SetGuestBookBG from its "UpLine" child. SetBoard (guest, photo and log boards)
    /// and AlbumBackMode recolor it, so SetGuestBookBG must have run first.
    /// </summary>
    private UISlicedSprite backgroundSprite = null;
    private int boardValue;
    /// <summary>
    /// Both descriptions are read when the component is constructed, not when a board is shown.
    /// </summary>
    private string boardDescText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PROFILE_BOARD_DESC);
    private string replyDescText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PROFILE_REPLY_DESC);
    private GameObject textBoardItem = null;
    private GameObject textBoardBottomItem = null;
    private int textItemIndex;
    /// <summary>
    /// Filled in parallel with textBoardPartNames: slot k holds the child named by entry k of that
    /// array.
    /// </summary>
    private Transform[] textBoardParts = new Transform[6];
    private string[] textBoardPartNames = new string[6] { 
        "Back", 
        "Icon", 
        "Text", 
        "Delete", 
        "Thumnail", 
        "AlbumEtc"
     };
    private int textLineCount;
    private int textScrollIndex = 0;
    private ProfileBoard.BlogBoard_ITEM selectedBoardItem;
    public int replyTargetId;
    public int selectedIndex = 0;
    private string replyText = null;
    private GameObject replyBoardItem;
    private int replyItemIndex = 0;
    /// <summary>
    /// Parallel to replyPartNames, four slots for four names.
    /// </summary>
    private Transform[] replyParts = new Transform[4];
    private string[] replyPartNames = new string[4] { 
        "Back", 
        "Icon", 
        "Text", 
        "Delete"
     };
    private int replyLineCount = 6;
    private int replyLineLimit;
    private int photoColumnCount = 7;
    private int photoRowCount;
    private int photoPage;
    private int photoIndex;
    private int photoTotal;
    private int photoOwnerId;
    private string photoComment = null;
    public bool isAllLoaded;
    private int logIndex = 0;
    private List<int> deleteIdList = new List<int>();
    private GameObject photoObject;
    private Texture2D photoTexture;
    private Texture2D thumbTexture;
    private int uploadState = 0;
    private int photoMaxSize;
    public bool isUserLogLoaded = false;

    /// <summary>
    /// GameObject.Find returns null when a path is missing; the SetActiveRecursively calls that
    /// follow would then throw, so the scene must contain these exact paths.
    /// </summary>
    private void Awake() {
        this.profileBox = base.GetComponent<ProfileBox>();
        this.boardItemTemplate = (GameObject)gsResources.Load("UI_Profile/BlogBoard_List");
        this.dragObject = GameObject.Find("UI_Profile/Anchor/Panel_Back/Board_offset/DragObject");
        this.textBoardPanel = GameObject.Find("UI_Profile/Anchor/Panel_Back/Board_offset/Panel_TextBoard");
        this.textBoardPanel.SetActiveRecursively(false);
        this.textBoardBottomPanel = GameObject.Find("UI_Profile/Anchor/Panel_Back/Board_offset/Panel_TextBoard_bottom");
        this.textBoardBottomPanel.SetActiveRecursively(false);
        // An alpha of 127 out of 255 is roughly half opacity; SetBoard and AlbumBackMode tint the
        // background with this for the photo and log boards.
        this.fadedColor = new Color32(255, 255, 255, 127);
        this.normalColor = Color.white;
    }

    /// <summary>
    /// PortraitMgr comes from the "CenterMgr" object when it exists, otherwise from this object.
    /// shortTimeMessage stays null if "Anchor_TOP_OFFSET" is absent.
    /// </summary>
    private void Start() {
        GameObject draggingPanel = GameObject.Find("CenterMgr");
        if (draggingPanel) {
            this.portraitMgr = draggingPanel.GetComponent<PortraitMgr>();
        } else {
            this.portraitMgr = base.GetComponent<PortraitMgr>();
        }
        GameObject isContinuous = GameObject.Find("Anchor_TOP_OFFSET");
        if (isContinuous != null) {
            this.shortTimeMessage = isContinuous.GetComponent<ShortTimeMessage>();
        }
        // boardCamera has to be assigned before the rows are created, because CreateBoardItem
        // reads its UIDraggableCamera for each row's drag handlers.
        this.boardCamera = this.profileBox.drx;
        this.writeButton = this.profileBox.dry;
        // Rows start at nextItemY, which is 0 unless InitBoardItem has already set it to 133.5.
        // Each new row sits 136 units higher, so from 0 the ten rows end up at 0, 136, ... 1224.
        for (int i = 0; i < this.itemCount; i++) {
            this.boardItems[i] = this.CreateBoardItem(i);
            this.createdItemCount += 1;
        }
    }

    /// <summary>
    /// SetBoardType runs first so the switch below works on the requested board's list and info.
    /// The three ProfileBox objects are hidden, and each case shows again only what it needs.
    /// </summary>
    public void SetBoard(ProfileBoard.eBLOG_BOARD code) {
        this.SetBoardType(code);
        this.profileBox.dtb.SetActiveRecursively(false);
        this.profileBox.dtc.SetActiveRecursively(false);
        this.profileBox.parentPropStore.SetActiveRecursively(false);
        // On the first board shown (duy false), all lists are reset through InitBoardItem unless
        // duq is set; duy then blocks repeating this.
        if (!this.profileBox.duy) {
            if (!this.profileBox.duq) {
                this.InitBoardItem();
                this.profileBox.duq = false;
            }
            this.profileBox.duy = true;
        }
        // Every pooled row is hidden and its state cleared before the new board fills them again
        // from index 0.
        for (int i = 0; i < this.itemCount; i++) {
            if (this.itemObjects[i].active) {
                this.itemObjects[i].SetActiveRecursively(false);
            }
            this.itemStates[i] = 0;
        }
        this.activeItemIndex = 0;
        UISpringKiller springKiller = this.boardCamera.GetComponent<UISpringKiller>();
        switch (code) {
            case ProfileBoard.eBLOG_BOARD.idPosition:
                // The write control dtb appears on the main board only when the viewed profile id
                // drs equals the player's own id.
                if (this.profileBox.drs == GlobalData.myAccountInfo.idPosition) {
                        this.profileBox.dtb.SetActiveRecursively(true);
                }
                // On a board not yet requested, the list and info are cleared, a request is sent,
                // drq is set and the method returns, skipping SetTextBoard_Restore. drq is set
                // whether or not RequestBoard succeeds, so a later visit takes the cached path.
                if (false == this.currentInfo.drq) {
                    this.mainItems.Clear();
                    this.currentInfo.Clear();
                    // When RequestBoard(2) returns false, the board camera is enabled here
                    // directly.
                    if (this.RequestBoard(2) == false) {
                        this.boardCamera.camera.enabled = true;
                    }
                    this.currentInfo.drq = true;
                    return;
                }
                break;
            case ProfileBoard.eBLOG_BOARD.nameEnabled:
                // The guest board shows dtb when isUseGuestBoard allows it or a session handle is
                // present.
                if (this.isUseGuestBoard() || this.profileBox.sessionHandle != null) {
                        this.profileBox.dtb.SetActiveRecursively(true);
                }
                this.profileBox.parentPropStore.SetActiveRecursively(true);
                // The guest board uses a plain white background, while the photo and log boards
                // use fadedColor.
                this.backgroundSprite.color = Color.white;
                if (false == this.currentInfo.drq) {
                    this.guestItems.Clear();
                    this.currentInfo.Clear();
                    this.RequestBoard(3);
                    this.currentInfo.drq = true;
                    return;
                }
                break;
            case ProfileBoard.eBLOG_BOARD.childLock:
                // A cached reply board shows dtc; the first visit only requests with code 0 and
                // returns.
                if (false == this.currentInfo.drq) {
                    this.replyItems.Clear();
                    this.currentInfo.Clear();
                    if (this.RequestBoard(0) == false) {
                        this.boardCamera.camera.enabled = true;
                    }
                    this.currentInfo.drq = true;
                    return;
                } else {
                    this.profileBox.dtc.SetActiveRecursively(true);
                }
                break;
            case ProfileBoard.eBLOG_BOARD.dataCount:
                this.boardCamera.transform.localPosition = this.cameraBasePos;
                this.profileBox.parentPropStore.SetActiveRecursively(true);
                this.backgroundSprite.color = this.fadedColor;
                if (false == this.currentInfo.drq) {
                    this.photoItems.Clear();
                    this.currentInfo.Clear();
                    this.RequestBoard(4);
                    this.currentInfo.drq = true;
                    return;
                } else {
                    Vector2 morePos;
                    // The second spring vector depends on item count: with 3 items it is
                    // Vector2.zero, and with 4 or more it is (816, 464). m_killSpring is then set
                    // half a second past the current time.
                    if (this.currentItems.Count < 4) {
                        morePos = Vector2.zero;
                    } else {
                        morePos = new Vector2(816f, 464f);
                    }
                    springKiller.KillSpring(this.cameraBasePos, morePos);
                    springKiller.m_killSpring = Time.time + 0.5f;
                }
                break;
            case ProfileBoard.eBLOG_BOARD.nextQuery:
                this.boardCamera.transform.localPosition = this.cameraBasePos;
                this.profileBox.parentPropStore.SetActiveRecursively(true);
                this.backgroundSprite.color = this.fadedColor;
                // Log items come from PBLogManager in InitBoardItem; ReqUserLog runs only until
                // isUserLogLoaded is set. Unlike the other boards, this case never returns early,
                // so it always reaches SetTextBoard_Restore.
                if (false == this.isUserLogLoaded) {
                    this.ReqUserLog();
                }
                Vector2 morePos2;
                if (this.currentItems.Count < 4) {
                    morePos2 = Vector2.zero;
                } else {
                    morePos2 = new Vector2(816f, 464f);
                }
                springKiller.KillSpring(this.cameraBasePos, morePos2);
                springKiller.m_killSpring = Time.time + 0.5f;
                break;
        }
        this.SetTextBoard_Restore();
    }

    /// <summary>
    /// When viewing another profile, this returns false unless that id is a guide id or its caption
    /// has the prefix. Otherwise the result depends on the player: for example, an own name without
    /// the prefix and a non-guide own id give true.
    /// </summary>
    private bool isUseGuestBoard() {
        if (this.profileBox.drs != GlobalData.myAccountInfo.idPosition) {
            if (false == GlobalData.IsGuideID(this.profileBox.drs)) {
                if (false == GlobalData.HasPrefix(this.profileBox.captionCollection)) {
                    return false;
                }
            }
        }
        return !GlobalData.HasPrefix(GlobalData.myAccountInfo.nameEnabled) && !GlobalData.IsGuideID(GlobalData.myAccountInfo.idPosition);
    }

    /// <summary>
    /// Restores the prop store and background tint for the current board type. The photo board gets
    /// fadedColor; the guest board and MAKE_BG_SEQ get white (normalColor is white). Any other type
    /// hides the prop store.
    /// </summary>
    public void AlbumBackMode() {
        if (this.boardType == eBLOG_BOARD.dataCount) {
            this.profileBox.parentPropStore.SetActiveRecursively(true);
            this.backgroundSprite.color = this.fadedColor;
        } else if (this.boardType == eBLOG_BOARD.nameEnabled) {
            this.profileBox.parentPropStore.SetActiveRecursively(true);
            this.backgroundSprite.color = Color.white;
        } else if (this.boardType == eBLOG_BOARD.MAKE_BG_SEQ) {
            this.profileBox.parentPropStore.SetActiveRecursively(true);
            this.backgroundSprite.color = this.normalColor;
        } else {
            this.profileBox.parentPropStore.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Lays out direct children by name. Each "UpImage" is centred at width/2 and each later one
    /// sits 1.125 lower, starting at 0.5. "UpLine" is scaled to width minus 2 by 128; for example,
    /// width 200 gives xPos 100 and a scale of 198. wp is only stored in guestBookPos.
    /// </summary>
    public void SetGuestBookBG(GameObject panel, float width, float wp) {
        float YPos = 0.5f;
        float xPos = width / 2f;
        this.guestBookPos = wp;
        for (int i = 0; i < panel.transform.GetChildCount(); i++) {
            Transform panelTr = panel.transform.GetChild(i);
            switch (panelTr.name) {
                case "UpImage":
                    panelTr.localPosition = new Vector3(xPos, YPos, 0f);
                    YPos -= 1.125f;
                    break;
                case "UpLine":
                    panelTr.localPosition = new Vector3(xPos, 1.88f, 0.02f);
                    panelTr.localScale = new Vector3(width - 2f, 128f, 1f);
                    this.backgroundSprite = panelTr.GetComponent<UISlicedSprite>();
                    break;
            }
        }
    }

    /// <summary>
    /// Only direct children with a UIColorChange are touched. With bFadeOff false each fades to
    /// about a quarter opacity over 0.2 seconds, keeping its own RGB; with true each is set to
    /// opaque white at once.
    /// </summary>
    public void FadePanelColor(GameObject panel, bool bFadeOff) {
        for (int i = 0; i < panel.transform.GetChildCount(); i++) {
            Transform panelTr = panel.transform.GetChild(i);
            UIColorChange colorChanger = panelTr.GetComponent<UIColorChange>();
            if (colorChanger != null) {
                if (bFadeOff == false) {
                    Color alphaColor = colorChanger.GetColor();
                    alphaColor.a = 0.24705882f;
                    colorChanger.SetChangeColor(alphaColor, 0.2f);
                } else {
                    colorChanger.SetColor(Color.white);
                }
            }
        }
    }

    private void Update() {
    }

    /// <summary>
    /// The row GameObjects held in itemObjects are not destroyed here, only dropped from the list.
    /// The five item lists are emptied but kept, so they can still be reused.
    /// </summary>
    public void ReleaseAsset() {
        if (this.itemObjects != null) {
            this.itemObjects.Clear();
            this.itemObjects = null;
        }
        if (this.deleteIdList != null) {
            this.deleteIdList.Clear();
            this.deleteIdList = null;
        }
        this.mainItems.Clear();
        this.photoItems.Clear();
        this.guestItems.Clear();
        this.replyItems.Clear();
        this.logItems.Clear();
    }

    /// <summary>
    /// Shows both text-board panels, hides every pooled row, and moves the ProfileBox transforms
    /// and the drag object to fixed positions. It then restores full color on the prop store's
    /// children.
    /// </summary>
    public void InitBlogPanelPos() {
        this.textBoardPanel.SetActiveRecursively(true);
        this.textBoardBottomPanel.SetActiveRecursively(true);
        for (int i = 0; i < this.itemCount; i++) {
            this.boardItems[i].SetActiveRecursively(false);
        }
        this.profileBox.dtx.localPosition = new Vector3(-77f, 338f, 0f);
        this.profileBox.dtw.localPosition = new Vector3(-77f, -336f, 0f);
        this.profileBox.messageMap.transform.localPosition = Vector3.zero;
        this.dragObject.transform.localPosition = new Vector3(0f, 140f, 0f);
        this.FadePanelColor(this.profileBox.parentPropStore, true);
    }

    /// <summary>
    /// Empties every board's list and info, then refills only logItems from PBLogManager. Row
    /// placement restarts at 133.5, and the scroll limit becomes 640 (the field starts at 450).
    /// </summary>
    public void InitBoardItem() {
        this.mainItems.Clear();
        this.photoItems.Clear();
        this.guestItems.Clear();
        this.replyItems.Clear();
        this.logItems.Clear();
        this.mainInfo.Clear();
        this.photoInfo.Clear();
        this.guestInfo.Clear();
        this.replyInfo.Clear();
        this.logInfo.Clear();
        PBLogManager.LoadToBlogBoard(this.logItems);
        this.nextItemY = 133.5f;
        this.scrollIndex = 0;
        this.scrollLimit = 640;
        this.selectedItem = null;
        this.textBoardPanel.SetActiveRecursively(false);
        this.textBoardBottomPanel.SetActiveRecursively(false);
    }

    /// <summary>
    /// Request codes per board: main 2, photo 4, guest 3, reply 1, log 5. The photo case leaves
    /// textWidth and textHeight at whatever the previous board set. A value outside these cases
    /// changes boardType but keeps the old list, info and style.
    /// </summary>
    public void SetBoardType(ProfileBoard.eBLOG_BOARD eBoardNum) {
        this.boardType = eBoardNum;
        switch (eBoardNum) {
            case ProfileBoard.eBLOG_BOARD.idPosition:
                this.currentItems = this.mainItems;
                this.currentInfo = this.mainInfo;
                this.requestType = 2;
                this.styleType = ProfileBoard.eSTYLE_BOARD.BLOG;
                this.textWidth = 215f;
                this.textHeight = 79.5f;
                break;
            case ProfileBoard.eBLOG_BOARD.dataCount:
                this.currentItems = this.photoItems;
                this.currentInfo = this.photoInfo;
                this.requestType = 4;
                this.styleType = ProfileBoard.eSTYLE_BOARD.MAKE_BG;
                break;
            case ProfileBoard.eBLOG_BOARD.nameEnabled:
                this.currentItems = this.guestItems;
                this.currentInfo = this.guestInfo;
                this.requestType = 3;
                this.styleType = ProfileBoard.eSTYLE_BOARD.MAKE_NEW_GUESTBOOK_G;
                this.textWidth = 239f;
                this.textHeight = 79.5f;
                break;
            case ProfileBoard.eBLOG_BOARD.childLock:
                this.currentItems = this.replyItems;
                this.currentInfo = this.replyInfo;
                this.requestType = 1;
                this.styleType = ProfileBoard.eSTYLE_BOARD.MAKE_NEW_GUESTBOOK_S;
                this.textWidth = 233f;
                this.textHeight = 81f;
                break;
            case ProfileBoard.eBLOG_BOARD.nextQuery:
                this.currentItems = this.logItems;
                this.currentInfo = this.logInfo;
                this.requestType = 5;
                this.styleType = ProfileBoard.eSTYLE_BOARD.REPLY_TEXTBOX;
                this.textWidth = 231;
                this.textHeight = 79.5f;
                break;
        }
        this.profileBox.SetTitleTop(false);
    }

    /// <summary>
    /// Reloads the main board from page 0, with currentInfo.nameEnabled set to 1. Unlike SetBoard,
    /// it does not set drq or touch rows and panels.
    /// </summary>
    public void ShowBoardAll() {
        this.SetBoardType(eBLOG_BOARD.idPosition);
        this.currentItems.Clear();
        this.isAllLoaded = false;
        this.pageIndex = 0;
        this.currentInfo.nameEnabled = 1;
        this.RequestBoard(2);
    }

    /// <summary>
    /// Deactivates only direct children (with their subtrees), not trans itself; the parameterless
    /// overload applies this to the pooled rows under the drag object.
    /// </summary>
    public void InActiveObject(Transform trans) {
        for (int i = 0; i < trans.GetChildCount(); i++) {
            trans.GetChild(i).gameObject.SetActiveRecursively(false);
        }
    }

    public void InActiveObject() {
        this.InActiveObject(this.dragObject.transform);
    }

    /// <summary>
    /// Hides the prop store and all rows, and resets the camera before opening a reply or detail
    /// view for the item at selectedIndex.
    /// </summary>
    public void BtnProc_PhotoReply() {
        if (this.profileBox.parentPropStore.active) {
            this.profileBox.parentPropStore.SetActiveRecursively(false);
        }
        this.InActiveObject(this.dragObject.transform);
        this.boardCamera.transform.localPosition = this.cameraBasePos;
        if (this.selectedIndex >= 0) {
            // A main-board item whose nextQuery is 0 opens its reply view in place at the same
            // index.
            if (this.boardType == eBLOG_BOARD.idPosition && this.currentItems[this.selectedIndex].nextQuery == 0) {
                this.SetBoadrdReply(this.selectedIndex, true);
            } else {
                int uid = this.currentItems[this.selectedIndex].index;
                this.profileBox.dtc.SetActiveRecursively(true);
                if (this.currentItems[this.selectedIndex].nextQuery == 0) {
                    // The item is copied out before SetBoardType re-points currentItems and the
                    // list is cleared. It then becomes the only entry of the main list, and its
                    // reply view opens at index 0.
                    ProfileBoard.BlogBoard_ITEM item = this.currentItems[this.selectedIndex];
                    this.SetBoardType(eBLOG_BOARD.idPosition);
                    this.currentItems.Clear();
                    this.currentInfo.Clear();
                    this.currentItems.Add(item);
                    this.SetBoadrdReply(0, true);
                } else {
                    // Items with a nonzero nextQuery switch to the guest board, keyed by the
                    // item's index through selectedBoardId, and request code 3.
                    this.selectedBoardId = this.currentItems[this.selectedIndex].index;
                    this.SetBoardType(eBLOG_BOARD.nameEnabled);
                    this.currentItems.Clear();
                    this.currentInfo.Clear();
                    this.RequestBoard(3);
                }
            }
        } else {
            this.selectedBoardId = this.currentItems[this.selectedIndex].index;
            this.SetBoardType(eBLOG_BOARD.childLock);
            this.currentItems.Clear();
            this.currentInfo.Clear();
            this.RequestBoard(0);
        }
    }

    /// <summary>
    /// Creates one pooled row from the template, named by its index and placed under the drag
    /// object at nextItemY. Its buttons are wired by child name.
    /// </summary>
    private GameObject CreateBoardItem(int boardNum) {
        GameObject boardItemPrefab = this.boardItemTemplate;
        GameObject newitem = UnityEngine.Object.Instantiate(boardItemPrefab) as GameObject;
        newitem.name = boardNum.ToString();
        newitem.transform.parent = dragObject.transform;
        newitem.transform.localPosition = new Vector3(0f, nextItemY, 0f);
        newitem.transform.localScale = Vector3.one;
        for (int i = 0; i < newitem.transform.GetChildCount(); i++) {
            Transform childTransform = newitem.transform.GetChild(i);
            switch (childTransform.name) {
                // Back, Text and Delete also drag the board camera, so a drag that starts on a row
                // scrolls the list. Back keeps the function name set in the template; Icon, Text
                // and Delete send PB_DetailInfo, PB_ContentView and PB_Delete to this object.
                case "Button_Back":
                    childTransform.GetComponent<UIButtonMessage>().target = base.gameObject;
                    childTransform.GetComponent<UIDragCamera>().draggableCamera = this.boardCamera.GetComponent<UIDraggableCamera>();
                    break;
                case "Button_Icon":
                    childTransform.GetComponent<UIButtonMessage>().target = base.gameObject;
                    childTransform.GetComponent<UIButtonMessage>().functionName = "PB_DetailInfo";
                    break;
                case "Button_Text":
                    childTransform.GetComponent<UIButtonMessage>().target = base.gameObject;
                    childTransform.GetComponent<UIButtonMessage>().functionName = "PB_ContentView";
                    childTransform.GetComponent<UIDragCamera>().draggableCamera = this.boardCamera.GetComponent<UIDraggableCamera>();
                    break;
                case "Button_Delete":
                    childTransform.GetComponent<UIDragCamera>().draggableCamera = this.boardCamera.GetComponent<UIDraggableCamera>();
                    childTransform.GetComponent<UIButtonMessage>().target = base.gameObject;
                    childTransform.GetComponent<UIButtonMessage>().functionName = "PB_Delete";
                    break;
            }
        }
        // Advancing nextItemY and adding the row to itemObjects keeps pool order equal to vertical
        // order, which SetBoard relies on when indexing itemObjects by row number.
        this.nextItemY += 136f;
        this.itemObjects.Add(newitem);
        return newitem;
    }

    /// <summary>
    /// Only the MAKE_NEW_GUESTBOOK_S style, set by the reply board, resets inactive rows and calls
    /// RepositionItem and SetBoardDragScroll with -1 before RestoreOff_TextBoard. Every other style
    /// goes to SetTextBoard_Restore instead.
    /// </summary>
    private void SetTextBoard_Continue() {
        if (this.styleType == ProfileBoard.eSTYLE_BOARD.MAKE_NEW_GUESTBOOK_S) {
            for (int i = 0; i < this.itemCount; i++) {
                if (this.boardItems[i].active == false) {
                    this.itemStates[i] = 0;
                }
            }
            this.activeItemIndex = 0;
            this.RepositionItem(-1);
            this.SetBoardDragScroll(-1);
            this.RestoreOff_TextBoard();
        } else {
            this.SetTextBoard_Restore();
        }
    }
}
