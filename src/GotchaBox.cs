/*
 * Runs a gacha screen as one Unity component. Awake finds the scene objects and starts
 * asset-bundle loads for the box models, textures and sounds; Start picks the first list and mode
 * and sends the list request (409). The reply to that request fills three item lists, and
 * RepositionItem shows them through a recycled pool of row objects. A draw goes out as request
 * 1002 from BtnProcess; Recv_sendUseInventory charges the local balance, may start a timed chance,
 * and StartCatcher then plays the catcher animation with a timed sound sequence that ends in the
 * result popup. Selecting a costume or background row opens a preview in which the avatar tries
 * the parts on until EndPreView puts the worn parts back, while Update polls shakes, the Delete
 * key, idle buttons, the list scroll and the chance countdown.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using j;

public partial class GotchaBox : MonoBehaviour
{
	private enum eGOTCHA_TYPE
	{
		GOTCHA_HATCH_DRAGON = 0,
		GOTCHA_GIFT_BOX = 1,
		GOTCHA_SECRET_TOY = 2,
	};

	/// <summary>
	/// Names the slots of m_SoundNameList in the order InitSoundNameList fills them, with MAX equal
	/// to that array's length of 12. Slot 0 is loaded from the BGM bundle and slots 1 to 11 from
	/// the wave bundle.
	/// </summary>
	private enum ESoundList
	{
		BGM = 0,
		SHAKE = 1,
		SCRATCH_01 = 2,
		SCRATCH_02 = 3,
		SCRATCH_03 = 4,
		SCRATCH_04 = 5,
		SCRATCH_05 = 6,
		RESULT = 7,
		CHANCE = 8,
		CHANCE_EFFECT = 9,
		PREVIEW_B = 10,
		PREVIEW_A = 11,
		MAX = 12,
	}

	/// <summary>
	/// Four entries, one per name in m_TextureList; MAX is that array's length.
	/// </summary>
	private enum ETextureList
	{
		BLUE = 0,
		PURPLE = 1,
		RED = 2,
		YELLOW = 3,
		MAX = 4,
	}

#region Gotcha Variable

	/// <summary>
	/// One row of the gacha list, built by SetGotchaList_Xml from the server row merged with the
	/// local item dictionary.
	/// </summary>
	private sealed class GOTCHA_Item
	{
		/// <summary>
		/// Server item id; also the key into m_dEquipitemBox7 and PHM.itemTimes.
		/// </summary>
		public int				itemId;
		public string			itemName;
		public string			imageName;
		/// <summary>
		/// A value above 0 shows the bonus badge in SetItem.
		/// </summary>
		public int				bonusRate;
		/// <summary>
		/// When PHM.itemTimes also holds the id, SetItem shows the row as owned.
		/// </summary>
		public bool				isPremium;
		/// <summary>
		/// Positive, zero and negative values pick three different texts in SetItem; only positive
		/// values can get a chance badge.
		/// </summary>
		public int				needPoint;
		/// <summary>
		/// Numeric period taken from the row or the dictionary; GetItemPeriod ignores it when
		/// periodText is set.
		/// </summary>
		public int				periodDays;
		public string			periodText;
		/// <summary>
		/// One-based box type: GetBoxType subtracts 1, and SetItem compares it with the two chance
		/// box types.
		/// </summary>
		public int				boxType;
		public string			partsCode;
		public string			statusText;
		public string			descText;
		/// <summary>
		/// When set, selecting the row opens a web view instead of a preview.
		/// </summary>
		public string			linkInfo;
		/// <summary>
		/// Cookie price for the premium purchase, checked against PHM.pathInstance before the
		/// request is sent.
		/// </summary>
		public int				cookiePrice;
	};

    /// <summary>
    /// One entry of the local item dictionary, read from file by AddItemBoxDic.
    /// </summary>
    public class GiftItemBOX
    {
        public int itemId;
        public string itemName;
        /// <summary>
        /// Holds the parts slot for PreEquip (0 to 3), or a value that marks background items in
        /// BtnProcess.
        /// </summary>
        public string category;
        public string imageName;
        /// <summary>
        /// null when the item has no parts to try on.
        /// </summary>
        public string partsCode;
        public int periodDays;
    }

    /// <summary>
    /// The four worn parts saved while an item is tried on; DEF_ITEMS.pathInstance is both the
    /// start value and the reset value.
    /// </summary>
    private sealed class EquipItemInfo
    {
        public string hair = DEF_ITEMS.pathInstance;
        public string eye = DEF_ITEMS.pathInstance;
        public string mouse = DEF_ITEMS.pathInstance;
        public string shoes = DEF_ITEMS.pathInstance;
    }

    /// <summary>
    /// Current list and payment mode. 0 is the dragon list, paid with tokens or the normal price;
    /// other modes are compared with values read from SelectionStream.
    /// </summary>
    private int chang_id = SelectionStream.ShowForm(35804);
    /// <summary>
    /// The mode restored when costume mode is left.
    /// </summary>
    private int prev_chang_id;

    /// <summary>
    /// Points at one of the three lists rather than holding a copy. Rows, draws and lookups read
    /// it, and the values in m_ArratNum index into it.
    /// </summary>
    private List<GOTCHA_Item> m_SortList;
    private List<GOTCHA_Item> m_DragonList = new List<GOTCHA_Item>();
    private List<GOTCHA_Item> m_CostumeList = new List<GOTCHA_Item>();
    private List<GOTCHA_Item> m_LumiiToyList = new List<GOTCHA_Item>();

    private ShortTimeMessage m_PopupBox;
    private PortraitMgr m_PortraitManager;
    private LoadingUI loadingUI;
    public NetLoadScript netLoader;

    /// <summary>
    /// Rest position of the list root; RepositionItem(2) scrolls back to it.
    /// </summary>
    private Vector3 m_vRootPos = new Vector3(SelectionStream.gpp(35808), SelectionStream.gpp(35812), SelectionStream.gpp(35816));

    private GameObject listRoot;
    private GameObject openAdRoot;
    private GameObject listGrid;
    private GameObject gotchaRoot;
    private GameObject boxStage;
    private GameObject btnSelect;
    private GameObject btnBack;
    private GameObject previewCamRoot;
    private GameObject cShopRoot;
    private GameObject costumeRoot;
    private GameObject premiumRoot;
    private Transform boxInfoRoot;

    public GameObject boardCenter;
    public GameObject boardCenterL;
    public UISprite boardItem1;
    public UISprite boardItem2;
    public GameObject btnDragonType;
    public GameObject btnToyType;
    public UISlicedSprite boardSnowY;
    public UISlicedSprite boardSnowG;
    public UISprite boardSnowY5;
    public UISprite boardSnowG5;

    private Transform listLocalView;
    private Transform listLocalView2;

    private UILabel m_BkChoodGP;
    private UILabel m_SpChoodGP;
    private UILabel m_Catcher_Count_Text;
    private UILabel m_Catcher_Idx_Text0;
    private UILabel labelChoodRate;

    private BoxCollider collider3d;
    private Animation rotAnimTree3d;
    private GameObject costumeMark;
    private NxSoundMgr soundPlaySound;
    private GameObject backgroundRoot;
    private Animation anim_RootBackground;

    /// <summary>
    /// Result of the last draw or purchase, read by OpenGotchaResultPopup; an m_net_itemcode of 0
    /// means there is no result to show.
    /// </summary>
    private string m_net_itemname;
    private int m_net_itemcode;
    /// <summary>
    /// Count or period text for the result popup; null hides the count label.
    /// </summary>
    private string m_net_gp;

    private GameObject chanceEffectRoot;
    private GameObject chanceEffect;
    private GameObject chanceRoot;
    private UILabel m_ChanceTimer;

    /// <summary>
    /// Server time at which the chance ends.
    /// </summary>
    private DateTime qasiTime;
    /// <summary>
    /// Bonus count shown on rows whose box type matches a chance box type.
    /// </summary>
    private int qasiBonus;
    /// <summary>
    /// The two box types the chance applies to; 0 matches nothing.
    /// </summary>
    private int qasiCount_1;
    private int qasiCount_2;
    /// <summary>
    /// Local Time.time deadline set by SetChanceTimer; 0 while no chance runs.
    /// </summary>
    private float qasiTimeF;
    /// <summary>
    /// Last whole second drawn by UpdateChanceTimer.
    /// </summary>
    private int intPrev;

    private UISprite m_ChanceBox_1P;
    private UISprite m_ChanceBox_2P;
    private UISprite m_ChanceBox_1P_Sweep;
    private UISprite m_ChanceBox_2P_Sweep;
    private UISprite m_Catcher_Idx_Text;
    private GameObject costRoot;

    /// <summary>
    /// True while the costume list is shown; it changes sprites, popup texts and the buy panel.
    /// </summary>
    private bool isCostumeMode;
    /// <summary>
    /// Row last selected; the premium popup and the cookie purchase read it.
    /// </summary>
    private GOTCHA_Item m_SelectedItem;
    private UISlicedSprite selectYiellow;
    private UISprite selectYiellowText;

    /// <summary>
    /// Normal draw price, charged from lastWindow.
    /// </summary>
    private int m_BkChoodPrice;
    /// <summary>
    /// Point draw price, charged from queryInstance.
    /// </summary>
    private int m_BpChoodPrice;
    private bool isSpecial;

    /// <summary>
    /// x is below 1 on screens narrower than 16:9.
    /// </summary>
    private Vector3 scale3D = Vector3.one;
    /// <summary>
    /// Scale given to gotchaRoot in CoProc_GotchaReady.
    /// </summary>
    private Vector3 backRange;
    /// <summary>
    /// Screen width in layout units, set by SetScreen.
    /// </summary>
    private float contentX;
    /// <summary>
    /// Retry count of both error handlers; it is reset only in Start.
    /// </summary>
    private int reCallConntectCnt;

    private GameObject captionCollection;
    private UILabel popupTitle;
    private string m_sGachaInfoName;

    private GameObject popupResult;
    private UILabel m_PopupLblName;
    private UITexture m_PopupImgBox;

    /// <summary>
    /// True while a preview background replaces the default one.
    /// </summary>
    private bool isCustomBackground;
    /// <summary>
    /// True once the box has finished its ready animation; every shake clears it.
    /// </summary>
    private bool m_bIsReady;
    /// <summary>
    /// Time before which shakes are refused and the select button stays hidden.
    /// </summary>
    private float keyTimer;

    /// <summary>
    /// Wait after each sound of the current sequence; StartCatcher sets it.
    /// </summary>
    private float[] m_SoundPlayTimes;
    private string[] m_SoundSequence;
    private float[] m_SoundPlayTmp = new float[SelectionStream.ShowForm(35820)];
    /// <summary>
    /// Sound names of the catch sequence, played in this order by CoProc_GotchaAudio.
    /// </summary>
    private string[] m_SoundNameTmp = new string[] {
        PaneLoader.ShowForm(53940), PaneLoader.ShowForm(53965), PaneLoader.ShowForm(54011), PaneLoader.ShowForm(54034), PaneLoader.ShowForm(52822) };
    private List<float> m_SoundDelayList = new List<float>();

    /// <summary>
    /// Names of the box parts whose texture follows their random pick.
    /// </summary>
    private string[] m_BoxPartNames = new string[] {
        PaneLoader.ShowForm(54550), PaneLoader.ShowForm(54565), PaneLoader.ShowForm(54580), PaneLoader.ShowForm(54595) };
    /// <summary>
    /// Per-part picks for the current box; CopyBoxTransform writes them and GetChatBoxAni searches
    /// them.
    /// </summary>
    private int[] m_AniDummyList = new int[SelectionStream.ShowForm(35889)];
    /// <summary>
    /// Rows of picks, filled in Awake; CopyBoxTransform copies one random row.
    /// </summary>
    private int[] m_AniBoxListNy = new int[SelectionStream.ShowForm(35893)];
    /// <summary>
    /// Maps a pick to an index into m_ItemBoxBodyTex.
    /// </summary>
    private int[] m_TextureNum = new int[] {
        SelectionStream.ShowForm(36163), SelectionStream.ShowForm(36171), SelectionStream.ShowForm(36179) };

    /// <summary>
    /// True while a preview is shown; it blocks shakes and the select button.
    /// </summary>
    private bool m_bIsPreview;
    /// <summary>
    /// True when the pending draw is paid with a token.
    /// </summary>
    private bool m_bCashItem;

    /// <summary>
    /// Catcher clips; StartCatcher picks one by index.
    /// </summary>
    private string[] m_CatchAnimNames = new string[] {
        PaneLoader.ShowForm(54610), PaneLoader.ShowForm(54623), PaneLoader.ShowForm(54636), "Get_Body_Idle" };
    private int catchCnt;

    private GameObject mDlgPohupStore;
    private UILabel m_PHS_BttnLable;
    private UILabel m_PHS_SFB_Cookie;
    private UILabel m_PHS_SmokeCookie;
    private UILabel m_PHS_SFB_BttnLable;
    private UITexture m_PHS_Icon;
    /// <summary>
    /// Counts catches; the first-catch voice plays only while it is 0.
    /// </summary>
    private int firstCatchCount;

    /// <summary>
    /// Time before which the Delete key is ignored.
    /// </summary>
    private float m_fTimeStampKey;
    /// <summary>
    /// Range of x and z accelerations seen in the current shake window.
    /// </summary>
    private float m_ShakeMinBoundX;
    private float m_ShakeMaxBoundX;
    private float m_ShakeMinBoundZ;
    private float m_ShakeMaxBoundZ;
    /// <summary>
    /// End time of the current shake window.
    /// </summary>
    private float m_fDetectOpenTS;

    private GameObject avataToken;
    private Camera avataCamera;
    private Transform avatDummy;
    private GameObject sessionPoint;
    private GameObject respectionPoint;
    private AvataManager avataMgr;
    private AvataControl avataControl;
    private bool isAvataBegun;
    private bool m_bIsCharLoadFinished;
    private string m_Shop;
    private string m_Value;

    /// <summary>
    /// Avatar height outside the preview.
    /// </summary>
    private float isChangeAvataInidVerticalPos = SelectionStream.gpp(36203);
    /// <summary>
    /// Avatar height in the preview.
    /// </summary>
    private float isChangeAvataClateVerticalPos = SelectionStream.gpp(36207);
    /// <summary>
    /// Height that UpdateAvataTM moves toward.
    /// </summary>
    private float isAvataVerticalPosTrget = SelectionStream.gpp(36211);
    /// <summary>
    /// Current avatar height.
    /// </summary>
    private float isAvataVerticalPos = SelectionStream.gpp(36215);

    /// <summary>
    /// Number of pooled row objects.
    /// </summary>
    private int TOTAL_ITEMBOX_COUNT = SelectionStream.ShowForm(36219);
    private GameObject[] m_ArratList;
    /// <summary>
    /// List index shown by each pool slot; -1 when the slot is unbound.
    /// </summary>
    private int[] m_ArratNum = new int[SelectionStream.ShowForm(36223)];
    /// <summary>
    /// Vertical distance between rows.
    /// </summary>
    private float culumButtonSpace = SelectionStream.gpp(36227);
    /// <summary>
    /// Top row bound last; -1 forces a rebind.
    /// </summary>
    private int m_CurCulumTop = SelectionStream.ShowForm(36231);
    /// <summary>
    /// Id of the previewed item; SetItem draws its row button differently.
    /// </summary>
    private int m_PreviewItemId;

    /// <summary>
    /// Local item dictionary keyed by id, built once by GetCostumeItemInfo.
    /// </summary>
    private Dictionary<int, GiftItemBOX> m_dEquipitemBox7;
    /// <summary>
    /// True once all box objects are spawned; it turns on shake detection in Update.
    /// </summary>
    private bool finishedFlag;

    private GameObject boxObj;
    private GameObject presentObj;
    private GameObject catcherObj;
    private GameObject extraObj;

    /// <summary>
    /// Box-object bundle names still to load, taken from the end.
    /// </summary>
    private List<string> m_LoadGotchaTypeNames = new List<string>();
    private List<string> m_LoadSoundNames = new List<string>();
    private LoadAssetBundleData loadAssetBundleData;
    /// <summary>
    /// Bundles of the box objects, unloaded on exit.
    /// </summary>
    private List<AssetBundle> m_ObjAssetBundles = new List<AssetBundle>();
    private AssetBundle m_EmptyBundle = new AssetBundle();
    private string m_sGotchTypeName = string.Empty;

    private string[] m_SoundNameList;
    /// <summary>
    /// Loaded clips by sound name; SoundPlay plays only clips stored here.
    /// </summary>
    private Dictionary<string, AudioClip> m_SoundDictionary = new Dictionary<string, AudioClip>();
    private List<AssetBundle> m_SoundAssetBundles = new List<AssetBundle>();
    private LoadAssetBundleData soundBundleLoader;
    private bool m_bIsSoundLoaded;

    private string[] m_TextureList;
    private string[] m_BodyTextureList;
    private LoadAssetBundleData textureBundleLoader;
    private LoadAssetBundleData bodyTextureBundleLoader;
    /// <summary>
    /// Box-part materials, one per loaded texture.
    /// </summary>
    private List<Material> m_ItemBoxBodyTex = new List<Material>();
    /// <summary>
    /// Two egg textures for the present object, chosen by ChangeGotchaBodyTexture.
    /// </summary>
    private List<Texture2D> m_ItemBoxEggTex = new List<Texture2D>();
    private bool m_bIsTextureLoaded;
    private bool m_bIsBodyTextureLoaded;
    private AssetBundle assetbundleForTexture;
    private AssetBundle assetbundleForTexture2;

    private EquipItemInfo m_EquipInfo = new EquipItemInfo();
    /// <summary>
    /// True while parts are tried on and m_EquipInfo holds the worn ones.
    /// </summary>
    private bool m_bPreEquipped;
    private GiftItemBOX m_CurGiftItem;


    /// <summary>
    /// Turns the server-time end of the chance (qasiTime) into a local Time.time deadline in
    /// qasiTimeF, which UpdateChanceTimer counts down against. With 90 seconds left on the server
    /// clock, qasiTimeF becomes Time.time + 90 and the result is true. With one second or less
    /// left, qasiTimeF is zeroed and the result is false, so the countdown ends at its next check.
    /// </summary>
    private bool SetChanceTimer()
    {
        TimeSpan ts = qasiTime - GlobalData.GetServerTime();

        if (ts.TotalSeconds > 1)
        {
            qasiTimeF = (float)ts.TotalSeconds + Time.time;

            return true;
        }

        qasiTimeF = 0f;

        return false;
    }

    /// <summary>
    /// Focus and pause both recompute the local deadline from the server clock, so the countdown
    /// follows server time again after the app returns.
    /// </summary>
    void OnApplicationFocus()
    {
        SetChanceTimer();
    }

    void OnApplicationPause()
    {
        SetChanceTimer();
    }

    /// <summary>
    /// Subscribes to the plugin's GCM message event while enabled; OnDisable removes the same
    /// handler, so the static event keeps no reference to a disabled component.
    /// </summary>
    void OnEnable()
    {
        SOLMEVIAAndroidPluginManager.gcmMessageEvent += OnRecvGCMMessage;
    }

    void OnDisable()
    {
        SOLMEVIAAndroidPluginManager.gcmMessageEvent -= OnRecvGCMMessage;
    }

    /// <summary>
    /// Hands the raw XML of a push message to RequestFriendList; this class does not read it.
    /// </summary>
    public void OnRecvGCMMessage(string xmlData)
    {
        RequestFriendList.Recv_GCMMessage(xmlData);
    }

    /// <summary>
    /// Starts a chance lasting fSec seconds of server time for two box types. qasiBonus is reset to
    /// 0 here, so callers that have a bonus count must set it after this call, as both reply
    /// handlers do. The same box types drive the four chance sprites and SetItem's chance badge.
    /// </summary>
    private void SetChanceStart(float fSec, int box1, int box2)
    {
        qasiTime = GlobalData.GetServerTime().AddSeconds(fSec);

        qasiBonus = 0;

        qasiCount_1 = box1;
        qasiCount_2 = box2;

        SetChanceTimer();

        SetChanceBoxSprite(m_ChanceBox_1P, box1);
        SetChanceBoxSprite(m_ChanceBox_2P, box2);
        SetChanceBoxSprite(m_ChanceBox_1P_Sweep, box1);
        SetChanceBoxSprite(m_ChanceBox_2P_Sweep, box2);

        // Shown here; UpdateChanceTimer hides it and clears the counts when the countdown runs
        // out.
        chanceRoot.SetActiveRecursively(true);
    }

    /// <summary>
    /// Picks the sprite for a box type. Costume mode uses one sprite for every box; otherwise the
    /// offset of box from a SelectionStream base value picks one of four, and any other offset
    /// keeps the sprite already set. The scale is then set to the sprite's inner size in pixels, so
    /// the widget shows at native size whichever sprite was chosen.
    /// </summary>
    private void SetChanceBoxSprite(UISprite up, int box)
    {
        if (isCostumeMode == true)
        {
            up.spriteName = PaneLoader.ShowForm(47981);
        }
        else
        {
            switch (box - SelectionStream.ShowForm(32768))
            {
                case 0: up.spriteName = PaneLoader.ShowForm(48022); break;
                case 1: up.spriteName = PaneLoader.ShowForm(48049); break;
                case 2: up.spriteName = PaneLoader.ShowForm(48076); break;
                case 3: up.spriteName = PaneLoader.ShowForm(48103); break;
            }
        }

        up.transform.localScale = new Vector3(up.sprite.inner.width, up.sprite.inner.height, 1f);
    }

    /// <summary>
    /// Runs every frame from Update but redraws the label only when the whole number of seconds
    /// left changes. Example: 3725 seconds gives hours 1, rest 125, min 2 and sec 5, drawn as 1, 02
    /// and 05 with the separator between. Under an hour only minutes and seconds are shown, and the
    /// minutes are not zero-padded, so 125 seconds reads 2 then 05.
    /// </summary>
    private void UpdateChanceTimer()
    {
        // Seconds left until the local deadline; zero or negative once qasiTimeF is 0 or has
        // passed.
        int inttime = (int)(qasiTimeF - Time.time);

        if (intPrev != inttime)
        {
            if (inttime > 1)
            {
                int hours = inttime / 3600;
                int rest = inttime % 3600;
                int min = rest / 60;
                int sec = rest % 60;
                string ssec = sec.ToString("00");
                string smin = min.ToString("00");

                intPrev = inttime;

                if (intPrev == 0)
                {
                    m_ChanceTimer.text = "";
                }
                else if (hours == 0)
                {
                    m_ChanceTimer.text = min + PaneLoader.ShowForm(48130) + ssec;
                }
                else
                {
                    m_ChanceTimer.text = hours + PaneLoader.ShowForm(48130) + smin + PaneLoader.ShowForm(48130) + ssec;
                }
            }
            else
            {
                // Out of time: hide the chance panel once, clear the bonus and both box types, and
                // rebind every row so the chance badges drop.
                if (chanceRoot.active)
                {
                    chanceRoot.SetActiveRecursively(false);

                    qasiBonus = 0;
                    qasiCount_1 = 0;
                    qasiCount_2 = 0;

                    // Mode 1 forgets the row bindings without resetting the scroll, so the rows
                    // redraw where they are.
                    RepositionItem(1);
                }
            }
        }
    }

#endregion // Gotcha Variable

#region MonoBehaviour Func

	/// <summary>
	/// Runs before Start. It caches scene objects by name, hides the buttons and the shop and
	/// costume panels, builds the row pool and the item dictionary, and starts the asynchronous
	/// loads. A renamed or missing object makes GameObject.Find return null, which fails at the
	/// object's first use. The order matters: CreateRollPanel needs listGrid and listRoot, and
	/// SetScreen needs the views, shop and buttons found above it.
	/// </summary>
	void Awake()
	{
        // The two arrays are filled from the table here, not in a constructor (Unity makes the
        // component itself).
        SelectionStream.ShowForm(m_SoundPlayTmp, 35824);
        SelectionStream.ShowForm(m_AniBoxListNy, 35897);

        gsResources.UpdateNode("UI/GotchaBox/Dragon", GameObject.Find(PaneLoader.ShowForm(48182)));

        // set : root
        listRoot = GameObject.Find("SR_List2");
        openAdRoot = GameObject.Find("AD_OpenAdRoot");

        // set : listRoot
        listGrid = GameObject.Find("ItemRoot");
        gotchaRoot = GameObject.Find("CE_GotchaRoot");
        // The 3D root starts at its parent's origin; CoProc_GotchaReady later sets its scale and
        // angles.
        gotchaRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
        boxStage = gotchaRoot.transform.GetChild(0).gameObject;
        // The preview camera sits two levels above gotchaRoot. It stays off until the last box
        // object has been spawned, when LoadGotchObjects or SetGotchaObject turns it on.
        previewCamRoot = gotchaRoot.transform.parent.parent.gameObject;
        previewCamRoot.camera.enabled = false;

        listLocalView = GameObject.Find("ItemView").transform;
        listLocalView2 = GameObject.Find("List2View").transform;

        // set : PopupBox
        m_PopupBox = ShortTimeMessage.LoadResource();

        GameObject portraitObj = GameObject.Find("PortraitMgr");
        // Reuses a PortraitMgr already in the scene or adds one to this object; BackToMyroom
        // releases its assets in both cases.
        if (portraitObj != null)
            m_PortraitManager = portraitObj.GetComponent<PortraitMgr>();
        else
            m_PortraitManager = gameObject.AddComponent<PortraitMgr>();

        netLoader = GameObject.Find("NetLoadManager").GetComponent<NetLoadScript>();

        m_BkChoodGP = GameObject.Find("CSET_White_TEXT").GetComponent<UILabel>();
        m_SpChoodGP = GameObject.Find("CSET_Violet_TEXT").GetComponent<UILabel>();

        m_Catcher_Count_Text = GameObject.Find("CI_Ipoint_TEXT").GetComponent<UILabel>();
        m_Catcher_Idx_Text0 = GameObject.Find("CG_Gpoint_TEXT").GetComponent<UILabel>();

        m_ChanceBox_1P = GameObject.Find("BC_White_Chance_SPRITE").GetComponent<UISprite>();
        m_ChanceBox_2P = GameObject.Find("BC_White_Chance_TWO_SPRITE").GetComponent<UISprite>();
        m_ChanceBox_1P_Sweep = GameObject.Find("BC_Violet_Chance_SPRITE").GetComponent<UISprite>();
        m_ChanceBox_2P_Sweep = GameObject.Find("BC_Violet_Chance_TWO_SPRITE").GetComponent<UISprite>();
        m_Catcher_Idx_Text = GameObject.Find(PaneLoader.ShowForm(48860)).GetComponent<UISprite>();
        costRoot = GameObject.Find(PaneLoader.ShowForm(48883));

        m_ChanceTimer = GameObject.Find("TEXT_Timer").GetComponent<UILabel>();

        // The chance panel is the timer label's parent. It starts visible, and UpdateChanceTimer
        // hides it once the countdown reads one second or less, which holds while qasiTimeF is 0.
        chanceRoot = m_ChanceTimer.transform.parent.gameObject;
        chanceRoot.SetActiveRecursively(true);

        chanceEffect = GameObject.Find(PaneLoader.ShowForm(48953));
        // The chance flash stays hidden until CoProc_ChanceStart shows it for half a second.
        chanceEffectRoot = chanceEffect.transform.parent.gameObject;
        chanceEffectRoot.SetActiveRecursively(false);

        // set : SelectBox
        btnSelect = GameObject.Find("BTN_SelectAgain");
        btnBack = GameObject.Find("SRB_BackButtom_BTN");
        cShopRoot = GameObject.Find(PaneLoader.ShowForm(49048));
        costumeRoot = GameObject.Find(PaneLoader.ShowForm(49083));
        premiumRoot = GameObject.Find(PaneLoader.ShowForm(49134));
        collider3d = GameObject.Find("Collider3D").GetComponent<BoxCollider>();
        rotAnimTree3d = GameObject.Find("rot_Anim_Tree3D").GetComponent<Animation>();
        costumeMark = GameObject.Find(PaneLoader.ShowForm(49283));

        boardCenter = GameObject.Find(PaneLoader.ShowForm(49340));
        boardCenterL = GameObject.Find(PaneLoader.ShowForm(49470));
        boardItem1 = GameObject.Find(PaneLoader.ShowForm(49610)).GetComponent<UISprite>();
        boardItem2 = GameObject.Find(PaneLoader.ShowForm(49752)).GetComponent<UISprite>();
        btnDragonType = GameObject.Find("SE_Yellow");
        btnToyType = GameObject.Find("SE_Violet");

        boardSnowY = GameObject.Find("SET_SnowL_SPRITE").GetComponent<UISlicedSprite>();
        boardSnowG = GameObject.Find("SET_SnowS_SPRITE").GetComponent<UISlicedSprite>();
        boardSnowY5 = GameObject.Find("SET_Snow_SPRITE").GetComponent<UISprite>();
        boardSnowG5 = GameObject.Find("SET_Snow_SPRITE_S").GetComponent<UISprite>();
        labelChoodRate = GameObject.Find("CET_Cnce_COUNT_LABEL").GetComponent<UILabel>();
        boxInfoRoot = GameObject.Find("List1IM_Root").transform;
        selectYiellow = GameObject.Find(PaneLoader.ShowForm(50261)).GetComponent<UISlicedSprite>();
        selectYiellowText = GameObject.Find("SE_Yellow_COUNT_LABEL").GetComponent<UISprite>();

        backgroundRoot = GameObject.Find(PaneLoader.ShowForm(47745));

        // The buttons, shop and costume panels start hidden; Update shows the select button once
        // the box is idle and ready.
        btnSelect.SetActiveRecursively(false);
        btnBack.SetActiveRecursively(false);
        ActiveCShop(false);
        costumeRoot.SetActiveRecursively(false);
        premiumRoot.SetActiveRecursively(false);

        // etc
        loadingUI = GameObject.Find("UI_LOADING").GetComponent<LoadingUI>();
        m_PopupBox.keepAdAsset = SelectionStream.ShowForm(32888) != 0;

        GameObject avataObj = GameObject.Find("AvataManager");
        if (avataObj != null)
            avataMgr = avataObj.GetComponent<AvataManager>();

		// Starting values for the two prices and the special flag; the list and draw replies may
		// replace m_BkChoodPrice later.
		m_BkChoodPrice = GlobalData.akr;
		m_BpChoodPrice = GlobalData.aks;
		isSpecial = GlobalData.alv;

        // The pool must exist before any RepositionItem call. GetCostumeItemInfo is called here
        // only to build m_dEquipitemBox7, which SetGotchaList_Xml needs when the list reply
        // arrives; its result is not kept.
        CreateRollPanel();
        GetCostumeItemInfo(SelectionStream.ShowForm(32892));

        // The name lists are filled before the loads start, because the load callbacks read them.
        InitLoadTextureList();
        InitLoadGotchaBodyTextureList();
        LoadGotchaPresentTexture();
        LoadGotchaBodyTexture();

        // Spawns the three box objects from their bundles one after another.
        LoadGotcha();

        // The sound names must exist before the BGM load, because its callback chain reads
        // m_SoundNameList.
        InitSoundNameList();
        LoadGotchBGM();

        // sound object
        soundPlaySound = NxSoundMgr.CreateObject();

        // SetScreen uses objects found above (the list views, shop and buttons), so it must run
        // after them.
        SetScreen();

        // Adds the material to GlobalData.myMaterials only when its key is missing, so entering
        // the scene again adds no duplicate key.
        string matKey = SelectionStream.ShowForm(32896).ToString();
        if (!GlobalData.myMaterials.ContainsKey(matKey))
        {
            Material mat = Resources.Load(PaneLoader.ShowForm(50389)) as Material;
            GlobalData.myMaterials.Add(matKey, mat);
        }
	}

    /// <summary>
    /// Fits the layout to the screen's aspect ratio. contentX is the ratio times 16/9: a 16:9
    /// screen (rate 1.778) gives 3.16, and a 4:3 screen (rate 1.333) gives 2.37. Screens narrower
    /// than 16:9 also shrink the background and output objects horizontally.
    /// </summary>
    private void SetScreen()
	{
        float rate = (float)Screen.width / (float)Screen.height;
        contentX = rate * (1280f / 720f);

		// earth resize
		if(rate < (16f/9f))
		{
			// Example on 4:3: 1.333 / 1.778 = 0.75, so the background and output objects are drawn
			// at three quarters of their width.
			scale3D = new Vector3((rate / (16f/9f)), 1f, 1f);
            GameObject.Find("SR_Background_LN").transform.localScale = scale3D;
            Transform t = GameObject.Find("Output").transform;
            t.localScale = scale3D;
			Vector3 v = t.localPosition;
			// Moves the output object toward the left edge. On 4:3: (-2.370 + 1.3 × 0.75) / 0.15 +
			// 0.0339 ≈ -9.27.
			v.x = (-contentX + 1.3f * scale3D.x) / 0.15f + 0.03388889f;
			t.localPosition = v;

			// backRange later becomes gotchaRoot's scale in CoProc_GotchaReady.
			if(scale3D.x < 1f)
				backRange = new Vector3(0f, 0f, 0f);
			else
				backRange = Vector3.one;
		}
		else
		{
			// Screens 16:9 or wider keep the full 3D scale with a slight stretch on y.
			backRange = new Vector3(1f, 1.1f, 1f);
		}

        listLocalView2.localPosition = new Vector3(contentX / 2f, 0f, 0);
        listLocalView.localPosition = new Vector3(0, 0, 0);

		// The edge pieces, shop, costume panel and buttons are placed from half the content width,
		// so they sit at the screen edges at any ratio. Example: contentX 3.16 puts the right edge
		// piece at 1.58 - 0.0695 = 1.5105.
		float half = contentX / 2f;
        GameObject.Find("ExpandW_Background2").transform.localScale = new Vector3(contentX + 0.05f, 1.1f, 1f);
        GameObject.Find("Exprnd_TOP").transform.localScale = new Vector3(contentX + 0.1f, 1.1f, 1f);
        GameObject.Find("Exprnd_LEFT").transform.localPosition = new Vector3(-half + 0.0695f, 0f, 0f);
        GameObject.Find("Exprnd_RIGHT").transform.localPosition = new Vector3(half - 0.0695f, 0f, 0f);
		cShopRoot.transform.localPosition = new Vector3(half, SelectionStream.gpp(33036), SelectionStream.gpp(33040));
		costumeRoot.transform.localPosition = new Vector3(half - 0.06f, 0.27f, 0f);
		Vector3 btnPos = new Vector3(half - 0.08f, 0f, 0f);
		btnSelect.transform.localPosition = btnPos;
		btnBack.transform.localPosition = btnPos;

		// Draws the counters and board for the chang_id known so far; Start sets the real mode and
		// refreshes the counters again.
		SetPaymentCount();
		SetItemBoxLayout(chang_id);
	}

    /// <summary>
    /// Shows the balance that pays for the current mode. Mode 0 shows lastWindow together with the
    /// token count (nextContainer) and shows the token area. Any other mode shows queryInstance and
    /// hides the token area. Call it after any change of chang_id or of these balances.
    /// </summary>
    private void SetPaymentCount()
    {
        if (chang_id == 0)
        {
            m_Catcher_Idx_Text.spriteName = PaneLoader.ShowForm(30708);
            m_Catcher_Idx_Text.transform.localScale = new Vector3(60f, 20f, 1f);
            m_Catcher_Count_Text.text = GlobalData.PHM.lastWindow.ToString();
            costRoot.SetActiveRecursively(true);
            m_Catcher_Idx_Text0.text = GlobalData.PHM.nextContainer.ToString();
        }
        else
        {
            m_Catcher_Idx_Text.spriteName = PaneLoader.ShowForm(33531);
            m_Catcher_Idx_Text.transform.localScale = new Vector3(50f, 20f, 1f);
            m_Catcher_Count_Text.text = GlobalData.PHM.queryInstance.ToString();
            costRoot.SetActiveRecursively(false);
            m_Catcher_Idx_Text0.text = "";
        }
    }

	/// <summary>
	/// Runs after Awake: places the list, chooses the starting list and mode from isSpecial, and
	/// asks the server for the item lists. The lists are still empty here, so the first
	/// RepositionItem draws nothing; Recv_sendReqGotcha draws them when the reply comes.
	/// </summary>
	void Start()
	{
		// set : root
		listRoot.transform.localPosition = m_vRootPos;

		// Special accounts start on the dragon list; others start on the toy list with the second
		// egg texture.
		if(isSpecial)
		{
			chang_id = SelectionStream.ShowForm(33100);
			prev_chang_id = chang_id;
			m_SortList = m_DragonList;
            btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33104) != 0);
            btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33108) != 0);
        }
		else
		{
			chang_id = SelectionStream.ShowForm(33112);
			prev_chang_id = chang_id;
			m_SortList = m_LumiiToyList;
            // If the present object is not spawned yet, this only logs; SetGotchaObject applies
            // the same texture when the object arrives and isSpecial is false.
            ChangeGotchaBodyTexture(1);
        }

		SetPaymentCount();

        // set : PopupBox
        m_BkChoodGP.text = PaneLoader.ShowForm(50762);

		// Starts a coroutine by a name that comes from PaneLoader.
		Coroutine co = StartCoroutine(PaneLoader.ShowForm(50781));

		// update and resort
		RepositionItem(1);

		// set : NetWork
        bool bIsOk = SetBackground();

		reCallConntectCnt = 0;
		m_net_itemcode = 0;

		// Request 409 asks for the item lists. Replies go to Recv_sendReqGotcha, and failures go
		// to Error_sendReqGotcha, which registers the same request again.
		GlobalData.dataProtocol.RegisterDialog(409, new NetCommander.RecvFuncXML(Recv_sendReqGotcha), new NetCommander.ErrorFunc(Error_sendReqGotcha));
		GlobalData.SetAutoRotate(true);

		loadingUI.ActiveLoading(false);
	}
	
	/// <summary>
	/// Shows the information caption. Any open popup is closed first. The caption prefab is created
	/// once and reused, and its title is set only when it is created. ActiveCShop refuses to open
	/// the shop while this caption is missing or visible, so the shop appears only after
	/// BtnProc_GotchaInfoBox closes the caption.
	/// </summary>
	void OpenGotchaInfoBox()
	{
		m_PopupBox.InActivePopupBox();

		m_PopupBox.popupCamera.active = true;
		m_PopupBox.blackMask.active = false;

		if (captionCollection == null)
		{
			captionCollection = m_PopupBox.Add_ShortTimePrefab(PaneLoader.ShowForm(50816), gameObject, PaneLoader.ShowForm(50843), out popupTitle);

			if (m_sGachaInfoName != null)
				popupTitle.text = m_sGachaInfoName;
		}

        captionCollection.SetActiveRecursively(true);

        Animation captionCollectionAnimation = captionCollection.GetComponent<Animation>();
        bool bFlag = captionCollectionAnimation.Play(); 
		
		// sound
        soundPlaySound.Play(PaneLoader.ShowForm(33589));

		// Voice
        GlobalMusicManager.Instance.OpenVoice((eVOICE)SelectionStream.ShowForm(33156), SelectionStream.gpp(33160));
	}

	/// <summary>
	/// Closing the caption opens the shop, but only when the costume list has rows.
	/// </summary>
	void BtnProc_GotchaInfoBox(GameObject obj)
	{
		m_PopupBox.Close_Popup();

		if(m_CostumeList.Count > 0)
			ActiveCShop(true);
	}

	/// <summary>
	/// Shows the won item from m_net_itemname, m_net_itemcode and m_net_gp, which the draw and
	/// cookie replies set. Nothing is shown for a code of 0 or below, which keeps a failed draw
	/// out. The prefab is created once. Each call binds its children by name, fills the labels,
	/// finds the thumbnail in m_SortList, then plays the popup, resets the box with ShakeGotchaBox
	/// and plays a voice.
	/// </summary>
	void OpenGotchaResultPopup()
	{
		// Copied into locals first; the fields themselves are left as they are.
		string str_net_itemname = m_net_itemname;
		int netitemCode = m_net_itemcode;

		if(netitemCode <= 0)
			return;

		m_PopupBox.InActivePopupBox();

		m_PopupBox.popupCamera.active = true;
		m_PopupBox.blackMask.active = false;

		if(popupResult == null)
		{
            UILabel popupLabel;
            popupResult = m_PopupBox.Add_ShortTimePrefab(PaneLoader.ShowForm(50886), m_PopupBox.gameObject, PaneLoader.ShowForm(50921), out popupLabel);
		}

		// In normal mode, on screens whose width scale is at or above a SelectionStream value, the
		// popup moves right by 15 × scale3D.x (15 at full width); otherwise it is centred.
		if (isCostumeMode == false && scale3D.x >= SelectionStream.gpp(33184))
        {
            popupResult.transform.localPosition = new Vector3(15f * scale3D.x, 3f, 0f);
        }
        else
        {
            popupResult.transform.localPosition = Vector3.zero;
        }

        UILabel itemName = null;
        UISlicedSprite expntSptr = null;

        for (int i = 0; i < popupResult.transform.GetChildCount(); i++)
        {
            Transform child = popupResult.transform.GetChild(i);
            UISlicedSprite sprite = child.GetComponent<UISlicedSprite>();
            UISprite sprite2 = child.GetComponent<UISprite>();

            string cname = child.gameObject.name;
            if (cname == "PopupGotcha_Main_TEXT")
            {
                m_PopupLblName = child.GetComponent<UILabel>();
            }
            else if (cname == "PopupGotcha_Main_ICON_TEX")
            {
                m_PopupImgBox = child.GetComponent<UITexture>();
            }
            else if (cname == "PopupGotcha_Count_TEXT")
            {
                UILabel itemCount = child.GetComponent<UILabel>();

                // Sets the count text. A number above a SelectionStream limit gets one fixed text,
                // and a smaller number gets a text formatted with it. Any other string, such as
                // the period text from a cookie purchase, is shown as it is. With no value, both
                // this label and its background below are hidden.
                if (m_net_gp != null)
                {
                    int gp;
                    if (int.TryParse(m_net_gp, out gp))
                    {
                        if (gp > SelectionStream.ShowForm(33244))
                            itemCount.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33248));
                        else
                            itemCount.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33252), gp);
                    }
                    else
                    {
                        itemCount.text = m_net_gp;
                    }

                    itemCount.enabled = true;
                }
                else
                {
                    itemCount.enabled = false;
                }

                // Kept so the background can be sized to this label after the loop.
                itemName = itemCount;
            }
            else if (cname == "LV_Background_SPRITE")
            {
                if (m_net_gp != null)
                {
                    sprite.enabled = true;
                }
                else
                {
                    sprite.enabled = false;
                }

                expntSptr = sprite;
            }
			else if (cname == "LO_Peroid_TEXT")
			{
				// Only item code 17 shows this period mark.
				if (netitemCode == 17)
				{
					sprite.enabled = true;
				}
				else
				{
					sprite.enabled = false;
				}
			}
			else if (cname == "LO_Peroid_SPRITE")
			{
				if (isCostumeMode)
				{
					sprite2.spriteName = PaneLoader.ShowForm(51242);
				}
				else
				{
					sprite2.spriteName = PaneLoader.ShowForm(51283);
				}
			}
			else if (cname == "LO_Smile_SPRITE")
			{
				if (isCostumeMode)
                    sprite2.enabled = SelectionStream.ShowForm(33284) != 0;
                else
                    sprite2.enabled = SelectionStream.ShowForm(33288) != 0;
			}
			else if (cname == PaneLoader.ShowForm(51188))
			{
				UILabel stateLabel = child.GetComponent<UILabel>();
				if (!isCostumeMode)
					stateLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33292));
				else
					stateLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33296));
			}
        }

		// The prefab must contain the main text child; otherwise this field is still unset on the
		// first call.
		m_PopupLblName.text = str_net_itemname;

        int i2 = 0;
        // Looks the won item up by id in the current list. With no match, the icon keeps the
        // material of the previous result.
        while (i2 < m_SortList.Count)
        {
            if (m_SortList[i2].itemId == netitemCode)
            {
				m_PopupImgBox.material = GlobalData.GetThumNailMaterial(m_SortList[i2].imageName);
                break;
            }
            
            i2++;
        }

		if(itemName != null)
		{
			// Resizes the background box to the count label only when the background is shown.
			if(expntSptr != null && expntSptr.enabled == true)
			{
				gsText.SetLabelBox(itemName, expntSptr);
			}
		}

		popupResult.SetActiveRecursively(true);

        Animation captionCollectionAnimation = popupResult.GetComponent<Animation>();

        captionCollectionAnimation.Play();

        soundPlaySound.Play(PaneLoader.ShowForm(33589));

        // Passing true skips the input checks, so the box is reset for the next draw.
        ShakeGotchaBox(true);

        // Item codes 1 and 4 get a random voice from a set; any other code gets one fixed voice.
        switch (netitemCode)
        {
            case 4:
            case 1:
                {
                    GlobalMusicManager.Instance.OpenVoiceRndom((eVOICE)SelectionStream.ShowForm(33328), SelectionStream.ShowForm(33332), SelectionStream.gpp(33336));
                }
                break;

            default:
                {
                    GlobalMusicManager.Instance.OpenVoice((eVOICE)SelectionStream.ShowForm(33340), SelectionStream.gpp(33344));
                }
                break;
        }

        btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33348) != 0);
        btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33352) != 0);
	}

	/// <summary>
	/// Applies the default room background and scales it to the screen. The larger screen side
	/// counts as the width, so orientation does not matter: 1920×1080 gives 1.778 × 1.78 ≈ 3.16.
	/// The texture component is then disabled. Returns false when SetBackground(0) cannot find
	/// appManager or its GlobalData.
	/// </summary>
	bool SetBackground()
    {
		UITexture uit = SetBackground(0);

		if(uit != null)
		{
            float screenWidth = (Screen.width > Screen.height ? Screen.width : Screen.height);
            float screenHeight = (Screen.width < Screen.height ? Screen.width : Screen.height);
			float ratio = screenWidth / screenHeight * 1.78f;
			uit.transform.localScale = new Vector3(ratio, 1.11f, 1f);
			uit.transform.localPosition =  new Vector3(0f, 0f, 0.05f);
            uit.enabled = false;
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Puts a room background on backgroundRoot's material. Item 0 uses the default stage texture,
	/// with a second name as fallback; any other id uses a name built from a PaneLoader prefix and
	/// the id. isCustomBackground records which case ran, so EndPreView knows to switch back. When
	/// no texture is found, the material keeps its texture. Both early returns give null before
	/// anim_RootBackground is set.
	/// </summary>
	UITexture SetBackground(int itemId)
    {
        GameObject objGlobalData = GameObject.Find("appManager");

        if (objGlobalData == null)
        {
            return null;
        }

        GlobalData dataGlobalData = objGlobalData.GetComponent<GlobalData>();

        if (dataGlobalData == null)
        {
           return null;
        }

        UITexture uit = backgroundRoot.GetComponent<UITexture>();
        Material mat = uit.material;

        Texture tex;

        if (itemId == 0)
        {
            tex = dataGlobalData.GetMyRoomStageBgTexture("SR_Background_RGB");
            if (tex == null)
                tex = dataGlobalData.GetMyRoomStageBgTexture(PaneLoader.ShowForm(51372));
            isCustomBackground = false;
        }
        else
        {
            tex = dataGlobalData.GetMyRoomStageBgTexture(PaneLoader.ShowForm(51399) + itemId);
            isCustomBackground = true;
        }

        if (tex != null)
        {
            mat.mainTexture = tex;
            mat.shader = Shader.Find(PaneLoader.ShowForm(51418));
        }

        // The background's parent animation is cached for SetPreviewScreen, which plays it on
        // entering the preview.
        anim_RootBackground = backgroundRoot.transform.parent.animation;

        return uit;
    }
#endregion // MonoBehaviour Func

#region AssetBundle Download

    /// <summary>
    /// Turns one item row of the list reply into a GOTCHA_Item and appends it to list. The id node
    /// is required: a missing node or non-numeric text throws out of the reply handler. The other
    /// fields are optional and default to null or 0. Rows known to m_dEquipitemBox7 take the image
    /// and parts code from the dictionary, plus the name and days when the row lacks them. Unknown
    /// rows are kept only when they carry a name; rows with neither are dropped.
    /// </summary>
    private void SetGotchaList_Xml(XmlNode _EA, List<GOTCHA_Item> list)
    {
		XmlNode _IDX = _EA.SelectSingleNode(PaneLoader.ShowForm(11085));
        int idx = System.Int32.Parse(_IDX.InnerText);

        XmlNode _Name = _EA.SelectSingleNode(PaneLoader.ShowForm(15405));
        string name = null;
        if (_Name != null)
        {
            name = _Name.InnerText; 
        }

        XmlNode _needpt = _EA.SelectSingleNode(PaneLoader.ShowForm(37766));
        int needpt = 0;
        if (_needpt != null)
        {
            needpt = int.Parse(_needpt.InnerText);
        }

		XmlNode _period = _EA.SelectSingleNode(PaneLoader.ShowForm(51459));
        string period = null;
        if (_period != null)
        {
            period = _period.InnerText;
        }

        XmlNode _boxType = _EA.SelectSingleNode(PaneLoader.ShowForm(51472));
        int boxType = 0;
        if (_boxType != null)
        {
            boxType = int.Parse(_boxType.InnerText);
        }

		XmlNode _status = _EA.SelectSingleNode(PaneLoader.ShowForm(51487));
        string status = null;
        if (_status != null)
        {
            status = _status.InnerText;
        }

		XmlNode _desc = _EA.SelectSingleNode(PaneLoader.ShowForm(51500));
        string desc = null;
        if (_desc != null)
        {
            desc = _desc.InnerText;
        }

		XmlNode _link = _EA.SelectSingleNode(PaneLoader.ShowForm(14097));
        string link = null;
        if (_link != null)
        {
            link = _link.InnerText;
        }

        XmlNode _bonus = _EA.SelectSingleNode(PaneLoader.ShowForm(51517));
        int bonus = 0;
        if (_bonus != null)
        {
            bonus = System.Int32.Parse(_bonus.InnerText);
        }

        XmlNode _Choice = _EA.SelectSingleNode(PaneLoader.ShowForm(51526));
        bool isPremium = false;
        // isPremium is true when the choice node exists and its text differs from one fixed
        // PaneLoader string.
        if (_Choice != null && _Choice.InnerText != PaneLoader.ShowForm(5780))
        {
            isPremium = true;
        }

		XmlNode _price = _EA.SelectSingleNode(PaneLoader.ShowForm(51543));
        int price = 0;
        if (_price != null)
        {
            price = System.Int32.Parse(_price.InnerText);
        }

        GiftItemBOX item;
        GOTCHA_Item gotcha_item = new GOTCHA_Item();

		if(m_dEquipitemBox7.TryGetValue(idx, out item))
		{
			gotcha_item.needPoint = needpt;

            // A numeric period becomes periodDays, for example 30. Any other text is kept as
            // periodText, which GetItemPeriod shows instead.
            if (period != null)
            {
                int days;
                if (int.TryParse(period, out days))
                {
                    gotcha_item.periodDays = days;
                }
                else
                {
                    gotcha_item.periodText = period;
                }
            }
			else
			{
				// When the row has no period, the dictionary's days are used.
				gotcha_item.periodDays = item.periodDays;
			}

			gotcha_item.boxType = boxType;
			gotcha_item.itemId = idx;
			gotcha_item.statusText = status;
			gotcha_item.descText = desc;
			gotcha_item.linkInfo = link;
			gotcha_item.bonusRate = bonus;
			gotcha_item.isPremium = isPremium;
			gotcha_item.cookiePrice = price;

			if(name != null)
			{
				gotcha_item.itemName = name;
			}
			else
			{
				gotcha_item.itemName = item.itemName;
			}

			gotcha_item.imageName = item.imageName;
			gotcha_item.partsCode = item.partsCode;

			list.Add(gotcha_item);
		}
		else if(name != null)
		{
			gotcha_item.itemName = name;
			gotcha_item.needPoint = needpt;

			if(period != null)
			{
                int days;
				if(int.TryParse(period, out days))
				{
                    gotcha_item.periodDays = days;
				}
				else
				{
					gotcha_item.periodText = period;
				}
			}

			gotcha_item.boxType = boxType;
			gotcha_item.itemId = idx;
			gotcha_item.statusText = status;
			gotcha_item.linkInfo = link;
			gotcha_item.bonusRate = bonus;
			gotcha_item.isPremium = isPremium;
			gotcha_item.imageName = PaneLoader.ShowForm(6073) + idx;

			list.Add(gotcha_item);
		}
    }

	/// <summary>
	/// Reply to the gacha list request (409). The root holds one list node per gacha type, in the
	/// order dragon, costume, toy; each child of a list node is one item row (SetGotchaList_Xml).
	/// A running chance and a new point price are taken as Recv_sendUseInventory takes them; then
	/// the current list is shown again.
	/// </summary>
	public void Recv_sendReqGotcha(string xmlData)
	{
		// The loading cover comes off first, so it is off on every path below.
		netLoader.Net_LoadingOFF();

		if (xmlData == null)
		{
			m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33500)));
			return;
		}

		XmlDocument doc = new XmlDocument();
		// With no resolver, a DOCTYPE in the reply cannot make the parser fetch external
		// resources.
		doc.XmlResolver = null;
		try
		{
			doc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33500)));
			return;
		}

		XmlNode rootNode = doc.FirstChild;
		List<GOTCHA_Item>[] lists = new List<GOTCHA_Item>[] { m_DragonList, m_CostumeList, m_LumiiToyList };
		// Cleared first, so a repeated reply replaces the rows instead of adding to them.
		for (int i = 0; i < lists.Length; i++)
			lists[i].Clear();

		int listNo = 0;
		foreach (XmlNode listNode in rootNode.ChildNodes)
		{
			// Leaf nodes (result code, chance, price) hold no rows.
			if (listNode.NodeType != XmlNodeType.Element || listNode.SelectSingleNode(PaneLoader.ShowForm(11085)) != null)
				continue;
			bool hasRows = false;
			foreach (XmlNode row in listNode.ChildNodes)
			{
				if (row.NodeType == XmlNodeType.Element && row.SelectSingleNode(PaneLoader.ShowForm(11085)) != null)
				{
					SetGotchaList_Xml(row, lists[listNo]);
					hasRows = true;
				}
			}
			// listNo advances only after a node that had rows, so an empty list node does not use
			// up a slot. If the first list node is empty, the next node with rows fills
			// m_DragonList. Reading stops after the third filled list.
			if (hasRows && ++listNo == lists.Length)
				break;
		}

		XmlNode xNodeChance = rootNode.SelectSingleNode(PaneLoader.ShowForm(51608));
		XmlNode xNodeAccTimes = rootNode.SelectSingleNode(PaneLoader.ShowForm(51621));
		// The two chance box types arrive as single digits; for example, the text 24 gives box
		// types 2 and 4. Shorter text starts no chance, and a non-digit throws.
		if (xNodeChance != null && xNodeAccTimes != null && xNodeAccTimes.InnerText.Length >= 2)
		{
			char[] aAccTimes = xNodeAccTimes.InnerText.ToCharArray();
			SetChanceStart(System.Int32.Parse(xNodeChance.InnerText), System.Int32.Parse(aAccTimes[0].ToString()), System.Int32.Parse(aAccTimes[1].ToString()));
			XmlNode xNodePreCount = rootNode.SelectSingleNode(PaneLoader.ShowForm(51630));
			if (xNodePreCount != null)
				qasiBonus = System.Int32.Parse(xNodePreCount.InnerText);
		}

		XmlNode xBpCount = rootNode.SelectSingleNode(PaneLoader.ShowForm(2372));
		// An empty price node keeps the current price.
		if (xBpCount != null && xBpCount.InnerText.Length > 0)
			m_BkChoodPrice = System.Int32.Parse(xBpCount.InnerText);

		SetPaymentCount();
		RepositionItem(1);
	}

	/// <summary>
	/// Retries the list request up to ten times, counting on reCallConntectCnt, then shows a
	/// network error. The counter is shared with Error_sendUseInventory and is reset only in Start.
	/// </summary>
	public void Error_sendReqGotcha()
	{
		if(reCallConntectCnt < 10)
		{
			reCallConntectCnt++;
			netLoader.Net_LoadingON_White();
			GlobalData.dataProtocol.RegisterDialog(409, new NetCommander.RecvFuncXML(Recv_sendReqGotcha), new NetCommander.ErrorFunc(Error_sendReqGotcha));
		}
		else
		{
			m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33500)));
		}
	}
#endregion // XML Connect

#region Avata3D

    void BtnProc_Quit(GameObject obj)
	{
		QuitGotchaBox();
	}

	/// <summary>
	/// Polls every 10 ms until the avatar manager has a position, then builds the avatar view.
	/// </summary>
	IEnumerator CoProc_AvataReady()
	{
        while (avataMgr.idPosition == null)
        {
            yield return new WaitForSeconds(0.01f);
        }

		Avata3D_Begin();
	}

	/// <summary>
	/// Prepares the box for the next draw: sets gotchaRoot's scale to backRange with a fixed tilt,
	/// restarts the box animation, wiggles the stage when no popup is open, and shows the catcher.
	/// m_bIsReady turns true only half a second later, which keeps type switches and the select
	/// button off until then.
	/// </summary>
	IEnumerator CoProc_GotchaReady()
	{
		gotchaRoot.transform.localScale = backRange;
		gotchaRoot.transform.eulerAngles = new Vector3(-40.00f, 3.7f, -5f);

		Animation anim_temp = boxObj.animation;
		// Rewind restarts a clip that is already playing; Play starts it otherwise.
		if (anim_temp.isPlaying)
			anim_temp.Rewind();
		else
			anim_temp.Play();

		if(false == m_PopupBox.isPopup())
		{
			if(boxStage.animation.isPlaying)
				boxStage.animation.Stop();
				
			boxStage.animation.Play("Tree_Wiggle");
		}

		catcherObj.SetActiveRecursively(true);

		yield return new WaitForSeconds(0.5f);

		m_bIsReady = true;
	}

	/// <summary>
	/// Plays m_SoundSequence in order, waiting m_SoundPlayTimes[i] after sound i, so the names
	/// array must be at least as long as the times array. When a result is pending, it then opens
	/// the result popup and hides the catcher and the box.
	/// </summary>
	IEnumerator CoProc_GotchaAudio()
	{
        for (int idx = 0; idx < m_SoundPlayTimes.Length; idx++)
        {
			SoundPlay(m_SoundSequence[idx]);
            yield return new WaitForSeconds(m_SoundPlayTimes[idx]);
        }

		if(m_net_itemcode != 0)
		{
			OpenGotchaResultPopup();

			catcherObj.SetActiveRecursively(false);
			boxObj.SetActiveRecursively(false);
			CopyBoxTransform(SelectionStream.ShowForm(124887) != 0);
		}
	}

	/// <summary>
	/// Starts a new round on the box. With bDir false it first refuses, returning false, while the
	/// catcher is missing or animating, a popup is open, the network is loading, the 0.3-second
	/// debounce runs, or a preview is shown. It then clears m_bIsReady, shows the 3D root, starts a
	/// coroutine by name, plays the shake sound when no popup is open, gives the box a new random
	/// look and hides the select button. Update shows the button again once everything is idle.
	/// </summary>
	bool ShakeGotchaBox(bool bDir)
	{
        if (!bDir)
        {
			if(catcherObj == null ||
				catcherObj.animation.isPlaying || 
				m_PopupBox.isPopup() || 
				netLoader.isLoading)
			{
				return false;
			}

			if (keyTimer > Time.time || m_bIsPreview)
			{
				return false;
			}
			else
			{
				// Debounce: a second shake within 0.3 seconds is refused.
				keyTimer = Time.time + .3f;
			}
        }

        m_bIsReady = false;
        gotchaRoot.SetActiveRecursively(true);
        StartCoroutine(PaneLoader.ShowForm(51681));
            
        if (!m_PopupBox.isPopup())
        {
            SoundPlay(PaneLoader.ShowForm(51718));
        }

        // true draws a new random texture set for the box parts.
        CopyBoxTransform(true);

        btnSelect.SetActiveRecursively(false);
            
        return true;
	}

#endregion // Avata3D

#region Dragon Logic

	/// <summary>
	/// Returns the first index, stepping by a SelectionStream value up to a SelectionStream limit,
	/// whose entry in m_AniDummyList equals boxCode; returns 0 when none does. StartCatcher uses
	/// the result as an index into m_CatchAnimNames, so it must stay below that array's length of
	/// 4.
	/// </summary>
	int GetChatBoxAni(int boxCode)
	{
		for (int i = 0; i < SelectionStream.ShowForm(33544); i += SelectionStream.ShowForm(33540))
		{
			if (m_AniDummyList[i] == boxCode) 
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the zero-based box type of the item with this id in the current list (boxType 3
	/// gives 2), or 0 when the id is not in the list.
	/// </summary>
	int GetBoxType(int itemId)
	{
		for (int i = 0; i < m_SortList.Count; i++)
		{
			if (m_SortList[i].itemId == itemId)
            {
       			return m_SortList[i].boxType - 1;
            }
		}

		return 0;
	}

	/// <summary>
	/// Gives the box parts their textures and copies each part onto the catcher's matching child.
	/// With bNew, one of four rows of m_AniBoxListNy is picked at random and copied into
	/// m_AniDummyList. Each named part then takes material m_TextureNum[its pick], and parts whose
	/// name is not in m_BoxPartNames take a random material. Without bNew, the current materials
	/// are copied as they are. This needs m_ItemBoxBodyTex to have been filled by SetGotchaTexture.
	/// </summary>
	void CopyBoxTransform(bool bNew)
	{
		int idx;
		int num;

        if (bNew)
        {
            num = UnityEngine.Random.Range(0, 4);
            for (idx = 0; idx < m_BoxPartNames.Length; idx += SelectionStream.ShowForm(33584))
            {
                // The chosen row starts at num times a row length read from SelectionStream; idx
                // selects the column within that row.
                m_AniDummyList[idx] = m_AniBoxListNy[num * SelectionStream.ShowForm(33580) + idx];
            }
        }

        for (int i = 0; i < boxObj.transform.GetChildCount(); i++ )
        { 
            Transform child = boxObj.transform.GetChild(i);

            // Only children whose name contains this prefix are box parts.
            if (child.name.IndexOf("Chiam_") >= 0)
            {
                if (bNew)
                {
                    int num2 = UnityEngine.Random.Range(0, m_ItemBoxBodyTex.Count);
                    for (idx = 0; idx < m_BoxPartNames.Length; idx += SelectionStream.ShowForm(33604))
                    {
                        if (m_BoxPartNames[idx] == child.name)
                        {
                            num2 = m_TextureNum[m_AniDummyList[idx]];
                            break;
                        }
                    }

					MeshRenderer renderer = child.GetComponent<MeshRenderer>();
					if (renderer != null)
						renderer.material = m_ItemBoxBodyTex[num2];
                    SetHandleObject(child, m_ItemBoxBodyTex[num2]);
                }
                else
                {
					MeshRenderer renderer = child.GetComponent<MeshRenderer>();
                    SetHandleObject(child, renderer.material);
                }
            }
        }
	}

    /// <summary>
    /// Copies material, position, scale and rotation from a box part to the catcher child of the
    /// same name, so the part the catcher holds looks like the one in the box. Only the first child
    /// with that name is changed.
    /// </summary>
    private void SetHandleObject(Transform obj, Material mat)
    {
        Transform child;
		for (int i = 0; i < catcherObj.transform.GetChildCount(); i++ )
		{ 
			child = catcherObj.transform.GetChild(i);
            if (child.name == obj.name)
            {
				MeshRenderer renderer = child.GetComponent<MeshRenderer>();
				if (renderer != null)
					renderer.material = mat;
                child.localPosition = obj.localPosition;
				child.localScale = obj.localScale;
				child.localRotation = obj.localRotation;
				break;
			}
		}
    }

	/// <summary>
	/// Single click handler for buttons and list rows, chosen by the clicked object's name. Each
	/// named button returns from its own branch. Any other object that reaches the end is handled
	/// as a list row, whose name is its pool index. The confirmation popups opened here pass the
	/// same handler name as the list rows.
	/// </summary>
	void BtnProcess(GameObject obj)
	{
        int id = 0;
        string objName = obj.name;

        // Select shakes the box into a new round.
        if (objName == "BTN_Select")
        {
            bool bShakeReturn = ShakeGotchaBox(true);
            return;
        }
        else if (objName == "SRB_BackButtom_BTN")
        {
            btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33672) != 0);
            btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33676) != 0);
            EndPreView();
            return;
        }
        else if (objName == "BTN_SelectAgain")
        {
            // Asks for confirmation with the price of the current mode: the point price in the
            // point mode, the token text when tokens are left, and the normal price otherwise.
            if (chang_id == SelectionStream.ShowForm(33680))
            {
                m_PopupBox.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33684), m_BpChoodPrice), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33688)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33692)), gameObject, PaneLoader.ShowForm(40620));
            }
            else if (GlobalData.PHM.nextContainer > 0)
            {
                m_PopupBox.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33700)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33704)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33708)), gameObject, PaneLoader.ShowForm(40620));
            }
            else
            {
                m_PopupBox.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33712), m_BkChoodPrice), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33716)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33720)), gameObject, PaneLoader.ShowForm(40620));
            }
            m_PopupBox.SetPopupBack((ShortTimeMessage.eMSGBACK)SelectionStream.ShowForm(33724));
            return;
        }
        else if (objName == "CSET_CancleBTN_LABEL")
        {
            QuitGotchaBox();
            bool bFlag = soundPlaySound.Play(PaneLoader.ShowForm(32688));
            return;
        }
        else if (objName == "CSET_OkBTN_LABEL")
        {
            btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33728) != 0);
            btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33732) != 0);
            m_PopupBox.Close_Popup();

            if (chang_id == SelectionStream.ShowForm(33736))
            {
                // Too few points: a short message is shown and no request is sent.
                if (GlobalData.PHM.queryInstance < m_BpChoodPrice)
                {
                    m_PopupBox.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33740)), 1.5f);
                    btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33748) != 0);
                    btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33752) != 0);
                    return;
                }
                GlobalData.dataProtocol.AttachSolution(1002, m_BpChoodPrice, "50003753", PaneLoader.ShowForm(15538), new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
            }
            else if (chang_id == 0)
            {
                // A token pays for one draw: the price is 1 and m_bCashItem is true, so the reply
                // takes one token instead of the normal price.
                if (GlobalData.PHM.nextContainer > 0)
                {
                    m_bCashItem = true;
                    GlobalData.dataProtocol.AttachSolution(1002, 1, "50003753", PaneLoader.ShowForm(15538), new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
                }
                else
                {
                    m_bCashItem = false;
                    // Too little of the normal balance: a popup with its own handler opens and no
                    // request is sent.
                    if (GlobalData.PHM.lastWindow < m_BkChoodPrice)
                    {
                        m_PopupBox.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33780)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33784)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33788)), gameObject, PaneLoader.ShowForm(51875));
                        return;
                    }
                    GlobalData.dataProtocol.AttachSolution(1002, m_BkChoodPrice, "50003753", PaneLoader.ShowForm(15538), new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
                }
            }

            // The loading cover appears after 0.2 seconds; the reply handler removes it.
            netLoader.Net_LoadingON_DelayTime(0.20f);

            btnSelect.SetActiveRecursively(false);
            return;
        }
        else if (objName == "CSET_Close_TEXT")
        {
            m_PopupBox.Close_Popup();
            return;
        }
        else if (objName == PaneLoader.ShowForm(51765))
        {
            OpenBuyPemiumPopup(m_SelectedItem);
            return;
        }
        else if (objName == PaneLoader.ShowForm(51802))
        {
            // Enters costume mode only when the box is ready, not already in costume mode, and the
            // select button is showing. prev_chang_id keeps the mode to return to, the row layout
            // is reset, and the tree starts its rotation.
            if (m_bIsReady && !isCostumeMode)
            {
                if (btnSelect.active)
                {
                    btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33804) != 0);
                    btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33808) != 0);
                    prev_chang_id = chang_id;
                    chang_id = SelectionStream.ShowForm(33812);
                    m_SortList = m_CostumeList;
                    bool bPreview = SetPreviewScreen();
                    SetItemBoxLayout(SelectionStream.ShowForm(33816));
                    isCostumeMode = true;
                    RepositionItem(SelectionStream.ShowForm(33824));
                    collider3d.enabled = SelectionStream.ShowForm(33828) != 0;
                    bool bAnim = rotAnimTree3d.Play();
                    costumeMark.active = SelectionStream.ShowForm(33832) != 0;
                    bool bVoice = GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)SelectionStream.ShowForm(33836), SelectionStream.ShowForm(33840), SelectionStream.gpp(33844));
                }
            }
            return;
        }
        else if (objName == "SE_Scene_SPRITE")
        {
            // Leaves costume mode: restores the list for prev_chang_id, ends the preview, hides
            // the costume panels, resets the scroll and stops the tree rotation.
            if (!isSpecial)
            {
                btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33848) != 0);
                btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33852) != 0);
            }

            if (prev_chang_id == 0)
            {
                chang_id = 0;
                m_SortList = m_DragonList;
                ChangeGotchaBodyTexture(SelectionStream.ShowForm(33860));
            }
            else if (prev_chang_id == SelectionStream.ShowForm(33864))
            {
                chang_id = SelectionStream.ShowForm(33868);
                m_SortList = m_LumiiToyList;
                ChangeGotchaBodyTexture(1);
            }
            EndPreView();

            costumeRoot.SetActiveRecursively(false);
            premiumRoot.SetActiveRecursively(false);

            isCostumeMode = false;
            RepositionItem(2);

            collider3d.enabled = true;
            rotAnimTree3d.Stop();
            rotAnimTree3d.transform.localEulerAngles = Vector3.zero;

            SetPaymentCount();
            SetItemBoxLayout(chang_id);
            return;
        }
        else if (objName == "SE_Violet")
        {
            // Switching type needs a ready box and a different mode. The box is shaken into a new
            // look, and the scroll resets to the top.
            if (!m_bIsReady || chang_id == SelectionStream.ShowForm(33896))
                return;

            chang_id = SelectionStream.ShowForm(33900);
            m_SortList = m_LumiiToyList;
            ChangeGotchaBodyTexture(1);

            bool bShakeReturn = ShakeGotchaBox(true);

            SetPaymentCount();
            SetItemBoxLayout(SelectionStream.ShowForm(33912));
            RepositionItem(2);
            return;
        }
        else if (objName == "SE_Yellow")
        {
            // Same steps as the toy switch, for the dragon list in mode 0.
            if (!m_bIsReady || chang_id == 0)
                return;

            chang_id = 0;
            m_SortList = m_DragonList;
            ChangeGotchaBodyTexture(SelectionStream.ShowForm(33924));

            bool bShakeReturn = ShakeGotchaBox(true);

            SetPaymentCount();
            SetItemBoxLayout(SelectionStream.ShowForm(33932));
            RepositionItem(2);
            return;
        }

        // Rows do not react while the catcher animates.
        if (catcherObj.animation.isPlaying)
            return;

        if (obj.transform.parent == listGrid.transform)
        {
            // The row's name is its pool index; m_ArratNum turns it into a list index, or -1 for
            // an unbound slot.
            if (int.TryParse(obj.name, out id))
            {
                btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(33940) != 0);
                btnToyType.SetActiveRecursively(SelectionStream.ShowForm(33944) != 0);

                int arratNum = m_ArratNum[id];
                if (arratNum < 0)
                    return;

                GOTCHA_Item gInfo = m_SortList[arratNum];

                // A row with a link opens a web view instead of a preview.
                if (gInfo.linkInfo == null)
                {
                    int gItemBOX_no = gInfo.itemId;
                    m_SelectedItem = gInfo;
                    bool bShowShop = SelectionStream.ShowForm(33952) != 0;

                    GiftItemBOX gItem = null;

                    if (m_dEquipitemBox7.TryGetValue(gItemBOX_no, out gItem))
                    {
                        // Items with parts are tried on the avatar. Background items, whose
                        // category equals one PaneLoader string, replace the room background and
                        // switch the avatar mode. Both cases enter the preview.
                        if (gItem.partsCode != null)
                        {
                            bool bEquip = PreEquip(gItem);
                            SetPreView(gItemBOX_no);
                            bShowShop = SelectionStream.ShowForm(33956) != 0;
                        }
                        else if (gItem.category == PaneLoader.ShowForm(18290))
                        {
                            UITexture uit = SetBackground(gItemBOX_no);
                            bool bMode = avataControl.SetMode((AvataControl.eAvataMODE)SelectionStream.ShowForm(33960));
                            SetPreView(gItemBOX_no);
                            bShowShop = SelectionStream.ShowForm(33964) != 0;
                        }

                        // In normal mode the shop opens when a SelectionStream flag allows it. In
                        // costume mode the buy panel is shown only for items not yet in itemTimes.
                        if (!isCostumeMode)
                        {
                            if (bShowShop)
                                ActiveCShop(SelectionStream.ShowForm(33968) != 0);
                        }
                        else if (!GlobalData.PHM.itemTimes.ContainsKey(gInfo.itemId))
                        {
                            premiumRoot.SetActiveRecursively(true);
                        }
                        else
                        {
                            premiumRoot.SetActiveRecursively(false);
                        }
                    }
                }
                else
                {
                    bool exAsset = GlobalData.ShowWebView(gInfo.linkInfo);
                }
            }
        }
	}
#endregion // Dragon Logic

#region Set & Get from CatchBox

	/// <summary>
	/// Handles the premium popup's buy button. It checks the cookie balance (PHM.pathInstance)
	/// against the item's price, then sends request 1002 with the price and the item id;
	/// Recv_sendUseInventory_Cookie takes the reply. Any other button only closes the popup.
	/// </summary>
	void BtnProc_PremiumBuy(GameObject obj)
	{
		m_PopupBox.Close_Popup();

		if (obj.name == PaneLoader.ShowForm(32967))
		{
			if(GlobalData.PHM.pathInstance < m_SelectedItem.cookiePrice)
			{
				m_PopupBox.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(33988)), 1.5f);
				m_PopupBox.SetMessageBack((ShortTimeMessage.eMSGBACK)SelectionStream.ShowForm(33996));
				return;
			}

			GlobalData.dataProtocol.AttachSolution(1002, m_SelectedItem.cookiePrice, m_SelectedItem.itemId.ToString(), "", new NetCommander.RecvFuncXML(Recv_sendUseInventory_Cookie), new NetCommander.ErrorFunc(Error_sendUseInventory_Cookie));
			netLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34004)));
		}
	}

	/// <summary>
	/// Fills and shows the premium purchase popup for gItem. The prefab is created once, and its
	/// labels and icon are bound by child name at creation; later calls reuse those bindings. The
	/// button shows the cookie price, and the other labels show the name and GetItemPeriod's text.
	/// </summary>
	void OpenBuyPemiumPopup(GOTCHA_Item gItem)
	{
		m_PopupBox.InActivePopupBox();

		m_PopupBox.popupCamera.active = SelectionStream.ShowForm(34008) != 0;
		m_PopupBox.blackMask.active = SelectionStream.ShowForm(34012) != 0;

		if (mDlgPohupStore == null)
		{
			UILabel popupLabel;
			mDlgPohupStore = m_PopupBox.Add_ShortTimePrefab(PaneLoader.ShowForm(51908), gameObject, PaneLoader.ShowForm(51945), out popupLabel);

			for (int i = 0; i < mDlgPohupStore.transform.GetChildCount(); i++)
			{
				Transform child = mDlgPohupStore.transform.GetChild(i);
				string cname = child.gameObject.name;
				if (cname == PaneLoader.ShowForm(32967))
				{
					m_PHS_BttnLable = Item.GetBtnLabel(child);
				}
				else if (cname == PaneLoader.ShowForm(51982))
				{
					m_PHS_SFB_BttnLable = Item.GetBtnLabel(child);
				}
				else if (cname == "TEXT_Cookie")
				{
					m_PHS_SFB_Cookie = child.gameObject.GetComponent<UILabel>();
				}
				else if (cname == "PopupGotcha_Main_ICON_TEX")
				{
					m_PHS_Icon = child.gameObject.GetComponent<UITexture>();
				}
				else if (cname == "TEXT_SmokeCookie")
				{
					m_PHS_SmokeCookie = child.gameObject.GetComponent<UILabel>();
				}
			}
		}

		m_PHS_BttnLable.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34048), gItem.cookiePrice); 
        m_PHS_Icon.material = GlobalData.GetThumNailMaterial(gItem.imageName);
		m_PHS_SFB_Cookie.text = gItem.itemName; 
        m_PHS_SFB_BttnLable.text = GetItemPeriod(gItem); 

		mDlgPohupStore.SetActiveRecursively(true);

        Animation captionCollectionAnimation = mDlgPohupStore.GetComponent<Animation>();

        captionCollectionAnimation.Play();

        soundPlaySound.Play(PaneLoader.ShowForm(33589));
	}

	/// <summary>
	/// Sets the board and selection sprites for a layout. Values 0 and 1 change the whole board, 2
	/// changes only the selection sprites and a scaled tree sprite, and any other value changes
	/// none of them. The info children are then placed or shown by comparing boxType with
	/// SelectionStream values.
	/// </summary>
	private void SetItemBoxLayout(int boxType)
	{
		UISprite treeSprite = rotAnimTree3d.GetComponent<UISprite>();

		switch (boxType)
		{
			case 0:
				boardCenter.SetActiveRecursively(SelectionStream.ShowForm(34056) != 0);
				boardCenterL.SetActiveRecursively(SelectionStream.ShowForm(34060) != 0);
				boardItem1.spriteName = PaneLoader.ShowForm(52049);
				boardItem2.spriteName = PaneLoader.ShowForm(42601);
				boardSnowY.spriteName = PaneLoader.ShowForm(52084);
				boardSnowG.spriteName = PaneLoader.ShowForm(52145);
				boardSnowY5.color = new Color(SelectionStream.gpp(34064), SelectionStream.gpp(34068), SelectionStream.gpp(34072), SelectionStream.gpp(34076));
				boardSnowG5.color = new Color(SelectionStream.gpp(34080), SelectionStream.gpp(34084), SelectionStream.gpp(34088), SelectionStream.gpp(34092));
				selectYiellow.spriteName = PaneLoader.ShowForm(52196);
				selectYiellowText.spriteName = PaneLoader.ShowForm(52241);
				selectYiellowText.GetComponent<SpriteScaleFix>().Rescale();
				labelChoodRate.enabled = SelectionStream.ShowForm(34096) != 0;
				// The tree sprite is scaled to its inner pixel size, as SetChanceBoxSprite does.
				treeSprite.transform.localScale = new Vector3(treeSprite.sprite.inner.width, treeSprite.sprite.inner.height, SelectionStream.gpp(34100));
				break;

			case 1:
				boardCenter.SetActiveRecursively(SelectionStream.ShowForm(34104) != 0);
				boardCenterL.SetActiveRecursively(SelectionStream.ShowForm(34108) != 0);
				boardItem1.spriteName = PaneLoader.ShowForm(52274);
				boardItem2.spriteName = PaneLoader.ShowForm(52309);
				boardSnowY.spriteName = PaneLoader.ShowForm(52362);
				boardSnowG.spriteName = PaneLoader.ShowForm(52425);
				boardSnowY5.color = new Color(SelectionStream.gpp(34112), SelectionStream.gpp(34116), SelectionStream.gpp(34120), SelectionStream.gpp(34124));
				boardSnowG5.color = new Color(SelectionStream.gpp(34128), SelectionStream.gpp(34132), SelectionStream.gpp(34136), SelectionStream.gpp(34140));
				selectYiellow.spriteName = PaneLoader.ShowForm(52474);
				selectYiellowText.spriteName = PaneLoader.ShowForm(52511);
				selectYiellowText.GetComponent<SpriteScaleFix>().Rescale();
				labelChoodRate.enabled = SelectionStream.ShowForm(34144) != 0;
				treeSprite.transform.localScale = new Vector3(treeSprite.sprite.inner.width, treeSprite.sprite.inner.height, SelectionStream.gpp(34148));
				break;

			case 2:
				selectYiellow.spriteName = PaneLoader.ShowForm(52474);
				selectYiellowText.spriteName = PaneLoader.ShowForm(52554);
				selectYiellowText.GetComponent<SpriteScaleFix>().Rescale();
				labelChoodRate.enabled = SelectionStream.ShowForm(34152) != 0;
				treeSprite.transform.localScale = new Vector3(treeSprite.sprite.inner.width * SelectionStream.gpp(34156), treeSprite.sprite.inner.height * SelectionStream.gpp(34160), SelectionStream.gpp(34164));
				break;
		}

		for (int i = 0; i < boxInfoRoot.GetChildCount(); i++)
		{
			Transform child = boxInfoRoot.GetChild(i);
			UISprite sprite = child.GetComponent<UISprite>();
			string cname = child.name;

			if (cname == PaneLoader.ShowForm(52593))
			{
				if (boxType == SelectionStream.ShowForm(34188))
					child.localPosition = new Vector3(SelectionStream.gpp(34192), SelectionStream.gpp(34196), SelectionStream.gpp(34200));
				else
					child.localPosition = new Vector3(SelectionStream.gpp(34204), SelectionStream.gpp(34208), SelectionStream.gpp(34212));
			}
			else if (cname == PaneLoader.ShowForm(52618))
			{
				if (boxType == SelectionStream.ShowForm(34216))
					sprite.enabled = SelectionStream.ShowForm(34220) != 0;
				else
					sprite.enabled = SelectionStream.ShowForm(34224) != 0;
			}
			else if (cname == PaneLoader.ShowForm(52649))
			{
				if (boxType == SelectionStream.ShowForm(34228))
					sprite.enabled = SelectionStream.ShowForm(34232) != 0;
				else
					sprite.enabled = SelectionStream.ShowForm(34236) != 0;
			}
		}
	}

	/// <summary>
	/// Marks itemId as the previewed row, whose button SetItem draws differently. It enters the
	/// preview screen when not already there, then redraws the rows and plays a sound and a voice.
	/// </summary>
	private void SetPreView(int itemId)
	{
		m_PreviewItemId = itemId;

		if (!m_bIsPreview)
		{
			SetPreviewScreen();
		}

		RepositionItem(SelectionStream.ShowForm(34244));

		soundPlaySound.Play(PaneLoader.ShowForm(30847));
		GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)SelectionStream.ShowForm(34248), SelectionStream.ShowForm(34252), SelectionStream.gpp(34256));
	}

	/// <summary>
	/// Looks up an item in m_dEquipitemBox7, building the dictionary from two files on the first
	/// call. iOS, Android, WP8 and the macOS editor read the files under Application.dataPath, and
	/// the web players under persistentDataPath. On any other platform the path is only the file
	/// name. Unknown ids give null.
	/// </summary>
	public GiftItemBOX GetCostumeItemInfo(int itemCode)
	{
		GiftItemBOX info = null;

		if (m_dEquipitemBox7 == null)
		{
			m_dEquipitemBox7 = new Dictionary<int, GiftItemBOX>();

            string local_path = string.Empty;

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.WP8Player ||
                Application.platform == RuntimePlatform.OSXEditor)
            {
                local_path = Application.dataPath + PaneLoader.ShowForm(8403);
            }
            else if (Application.platform == RuntimePlatform.OSXWebPlayer ||
                     Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                local_path = Application.persistentDataPath + PaneLoader.ShowForm(8434);
            }
   			
            string dicPath = local_path + PaneLoader.ShowForm(53728);
            // Both files feed the same dictionary. A duplicate id is skipped, so the first file
            // wins for ids that appear in both.
            AddItemBoxDic(dicPath);

            dicPath = local_path + PaneLoader.ShowForm(53775);
            AddItemBoxDic(dicPath);
		}

		m_dEquipitemBox7.TryGetValue(itemCode, out info);

		return info;
    }

	/// <summary>
	/// Adds the items of one dictionary file to m_dEquipitemBox7. Each child of the root is one
	/// item whose child nodes hold, in order, the fields of GiftItemBOX (id, name, category, image,
	/// parts code, period days); an empty parts code is kept as null (no parts to try on). An id
	/// already in the dictionary keeps its first entry. False when the file is missing.
	/// </summary>
	private bool AddItemBoxDic(string path)
	{
		List<List<string>> rows = PresentBox.ReadItemRows(path);
		if (rows == null)
			return false;

		foreach (List<string> fields in rows)
		{
			GiftItemBOX item = new GiftItemBOX();
			if (fields.Count < 1 || !int.TryParse(fields[0], out item.itemId) || m_dEquipitemBox7.ContainsKey(item.itemId))
				continue;
			item.itemName = fields.Count > 1 ? fields[1] : null;
			item.category = fields.Count > 2 ? fields[2] : null;
			item.imageName = fields.Count > 3 ? fields[3] : null;
			item.partsCode = fields.Count > 4 && fields[4].Length > 0 ? fields[4] : null;
			// TryParse leaves 0 when the text is not a number, so such an item has no period days.
			if (fields.Count > 5)
				int.TryParse(fields[5], out item.periodDays);
			m_dEquipitemBox7.Add(item.itemId, item);
		}
		return true;
	}

	#region sound assetbundle download

    /// <summary>
    /// Queues the three box-object bundles. LoadGotchObjects takes names from the end of the list,
    /// so the last name added loads first.
    /// </summary>
    private void LoadGotcha()
    {
        m_LoadGotchaTypeNames.Add(PaneLoader.ShowForm(53821));
        m_LoadGotchaTypeNames.Add(PaneLoader.ShowForm(53848));
        m_LoadGotchaTypeNames.Add(PaneLoader.ShowForm(53871));

        LoadGotchObjects();
	}

    /// <summary>
    /// Loads the bundle named last in the queue; SetGotchaObject receives it and calls this method
    /// again until the queue is empty. With an empty queue, the preview camera and shake detection
    /// are turned on and a coroutine is started by name.
    /// </summary>
    private void LoadGotchObjects()
    {
        if (m_LoadGotchaTypeNames.Count > 0)
        {
            m_sGotchTypeName = m_LoadGotchaTypeNames[m_LoadGotchaTypeNames.Count - 1];
            loadAssetBundleData = new LoadAssetBundleData();
            Coroutine co = StartCoroutine(loadAssetBundleData.Load(m_sGotchTypeName + ".unity3d", new LoadAssetBundleData.m_function(SetGotchaObject)));
        }
        else
        {
            previewCamRoot.camera.enabled = true;
            finishedFlag = true;
            Coroutine co = StartCoroutine(PaneLoader.ShowForm(51681));
        }
    }

    /// <summary>
    /// Receives one box-object bundle and keeps it for unloading later. It spawns the main asset
    /// under boxStage with its shaders looked up again, stops its animation, and stores it as the
    /// catcher, present or box according to the queued name. It then pops that name and loads the
    /// next one; after the last, the same finishing steps as in LoadGotchObjects run.
    /// </summary>
    private void SetGotchaObject(WWW www)
    {
        AssetBundle assetbundle = www.assetBundle;
        m_ObjAssetBundles.Add(assetbundle);

		GameObject spawnObj = UnityEngine.Object.Instantiate(assetbundle.mainAsset, Vector3.zero, Quaternion.identity) as GameObject;
		ApplyShaderToBundleObject(spawnObj);

        spawnObj.transform.parent = boxStage.transform;
        spawnObj.transform.localScale = Vector3.one;
        spawnObj.transform.localPosition = Vector3.zero;

        spawnObj.name = m_sGotchTypeName;
        spawnObj.animation.playAutomatically = false;
        spawnObj.animation.Stop();

        if (m_sGotchTypeName == PaneLoader.ShowForm(53821))
        {
            catcherObj = spawnObj;
			// The catcher starts in its idle clip.
			spawnObj.animation.Play("Get_Body_Idle");
        }
        else if (m_sGotchTypeName == PaneLoader.ShowForm(53848))
        {
            presentObj = spawnObj;

            // Start may have run before this object existed, so the egg texture is applied again
            // here.
            if(!isSpecial)
                ChangeGotchaBodyTexture(SelectionStream.ShowForm(35404));
        }
        else if (m_sGotchTypeName == PaneLoader.ShowForm(53871))
        {
            boxObj = spawnObj;
        }

        loadAssetBundleData = null;

        if (m_LoadGotchaTypeNames.Count > 0)
        {
            m_LoadGotchaTypeNames.RemoveAt(m_LoadGotchaTypeNames.Count - 1);
        }

        if (m_LoadGotchaTypeNames.Count > 0)
        {
            LoadGotchObjects();
        }
        else
        {
            previewCamRoot.camera.enabled = true;
            finishedFlag = true;
            StartCoroutine(PaneLoader.ShowForm(51681));
        }
    }

	/// <summary>
	/// Replaces each material's shader with the one Shader.Find returns for the same name, so
	/// bundle materials use this player's shaders. All names are read first, then the shaders are
	/// set.
	/// </summary>
	void ApplyShaderToBundleObject(GameObject obj)
	{
		Transform[] ts = obj.GetComponentsInChildren<Transform>();
		foreach(Transform t in ts)
		{
			if(t.renderer != null)
			{
				Material[] mat = t.renderer.sharedMaterials;
				if(mat.Length > 0)
				{
					string[] matShader = new string[mat.Length];
					for(int i = 0; i < mat.Length; i++)
					{
						matShader[i] = mat[i].shader.name;
					}
					for(int i = 0; i < mat.Length; i++)
					{
						mat[i].shader = Shader.Find(matShader[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys the spawned box objects and unloads their bundles together with the assets loaded
	/// from them; BackToMyroom calls it when leaving.
	/// </summary>
	void ReleaseGotchaAssetbunldes()
	{
    	UnityEngine.Object.DestroyImmediate(boxObj);
    	UnityEngine.Object.DestroyImmediate(presentObj);
		UnityEngine.Object.DestroyImmediate(catcherObj);
    	UnityEngine.Object.DestroyImmediate(extraObj);
		for (int i = 0; i < m_ObjAssetBundles.Count; i++)
		{
            if (m_ObjAssetBundles[i] != null)
                m_ObjAssetBundles[i].Unload(true);
		}
		m_ObjAssetBundles.Clear();
	}

    /// <summary>
    /// Sound names in the slot order of ESoundList; the load callbacks read them by slot.
    /// </summary>
    private void InitSoundNameList()
    {
        m_SoundNameList = new string[12];
        m_SoundNameList[0] = PaneLoader.ShowForm(53915);
        m_SoundNameList[1] = PaneLoader.ShowForm(51718);
        m_SoundNameList[2] = PaneLoader.ShowForm(53940);
        m_SoundNameList[3] = PaneLoader.ShowForm(53965);
        m_SoundNameList[4] = PaneLoader.ShowForm(53988);
        m_SoundNameList[5] = PaneLoader.ShowForm(54011);
        m_SoundNameList[6] = PaneLoader.ShowForm(54034);
        m_SoundNameList[7] = PaneLoader.ShowForm(52822);
        m_SoundNameList[8] = PaneLoader.ShowForm(54053);
        m_SoundNameList[9] = PaneLoader.ShowForm(54080);
        m_SoundNameList[10] = PaneLoader.ShowForm(52753);
        m_SoundNameList[11] = PaneLoader.ShowForm(52730);
    }

    /// <summary>
    /// Loads the BGM bundle when its file exists in the download folder; SetGotchaBGM then requests
    /// the wave bundle. When the file is missing, the sounds are only marked as loaded.
    /// </summary>
    private void LoadGotchBGM()
    {
		if(soundBundleLoader == null)
			soundBundleLoader = new LoadAssetBundleData();

        string foCheck = GlobalData.downloadPath + PaneLoader.ShowForm(54109);
        FileInfo file = new FileInfo(foCheck);
        if (file.Exists)
        {
            Coroutine co = StartCoroutine(soundBundleLoader.Load(PaneLoader.ShowForm(54109), new LoadAssetBundleData.m_function(SetGotchaBGM)));
        }
        else
        {
            m_bIsSoundLoaded = true;
        }
    }

    /// <summary>
    /// Keeps the bundle, stores the BGM clip under slot 0's name when it exists, and clears the
    /// loader so LoadGotchWave builds a new one.
    /// </summary>
    private void SetGotchaBGM(WWW www)
    {
        AssetBundle assetbundle = www.assetBundle;
        m_SoundAssetBundles.Add(assetbundle);
        AudioClip audioClip;
        audioClip = assetbundle.Load(m_SoundNameList[0], typeof(AudioClip)) as AudioClip;
        if (audioClip != null)
        {
            m_SoundDictionary.Add(m_SoundNameList[0], audioClip);
        }
		soundBundleLoader = null;

        LoadGotchWave();
    }

    /// <summary>
    /// Same pattern for the bundle that holds sound slots 1 to 11; it is requested only after the
    /// BGM bundle has arrived.
    /// </summary>
    private void LoadGotchWave()
    {
		if(soundBundleLoader == null)
			soundBundleLoader = new LoadAssetBundleData();

        string foCheck = GlobalData.downloadPath + PaneLoader.ShowForm(54146);
        FileInfo file = new FileInfo(foCheck);

        if (file.Exists)
        {
            Coroutine co = StartCoroutine(soundBundleLoader.Load(PaneLoader.ShowForm(54146), new LoadAssetBundleData.m_function(SetGotchaWave)));
        }
        else
        {
            m_bIsSoundLoaded = true;
        }
    }

    /// <summary>
    /// Stores every clip found for slots 1 to 11. It then switches the music player to the gotcha
    /// BGM, shakes the box for the first time, opens the information caption when no popup is open,
    /// and removes the loading screen. Dictionary.Add throws on a repeated name, so the slot names
    /// must all differ.
    /// </summary>
    private void SetGotchaWave(WWW www)
    {
        AssetBundle assetbundle = www.assetBundle;
        m_SoundAssetBundles.Add(assetbundle);
        AudioClip audioClip;
        for (int idx = 1; idx < 12; idx++)
        {
            audioClip = assetbundle.Load(m_SoundNameList[idx], typeof(AudioClip)) as AudioClip;
            if (audioClip != null)
            {
                m_SoundDictionary.Add(m_SoundNameList[idx], audioClip);
            }
        }
        m_bIsSoundLoaded = true;

        if (m_SoundDictionary.TryGetValue(PaneLoader.ShowForm(53915), out audioClip))
        {
            GlobalMusicManager.PasueAssetBGM();
            GlobalMusicManager.sensor.audioSource.clip = audioClip;
            GlobalMusicManager.sensor.timeSetAndPlay(0.25f, 1f);
            GlobalMusicManager.sensor.audioSource.loop = false;
        }
        ShakeGotchaBox(true);

        if (!m_PopupBox.isPopup())
        {
            OpenGotchaInfoBox();
        }

        loadingUI.ActiveLoading(false);
    }

    /// <summary>
    /// Plays a loaded clip by name; a clip that never loaded is skipped and the result is false.
    /// </summary>
    private bool SoundPlay(string audioName)
    {
        AudioClip audioClip;
        if (m_SoundDictionary.TryGetValue(audioName, out audioClip))
        {
            soundPlaySound.Play(audioName, audioClip);
			return true;
        }
        
        return false;
    }

    private void ReleaseGotchSoundAsset()
    {
        for (int i = 0; i < m_SoundAssetBundles.Count; i++)
        {
            if (m_SoundAssetBundles[i] != null)
                m_SoundAssetBundles[i].Unload(true);
        }
        m_SoundAssetBundles.Clear();
    }

	private void InitLoadTextureList()
	{
		m_TextureList = new string[4];
        m_TextureList[0] = PaneLoader.ShowForm(54185);
        m_TextureList[1] = PaneLoader.ShowForm(54210);
        m_TextureList[2] = PaneLoader.ShowForm(54235);
        m_TextureList[3] = PaneLoader.ShowForm(54260);
	}

	/// <summary>
	/// Loads the box-part texture bundle when its file exists; otherwise it only marks the textures
	/// as loaded.
	/// </summary>
	private void LoadGotchaPresentTexture()
	{
		if(textureBundleLoader == null)
			textureBundleLoader = new LoadAssetBundleData();

        string foCheck = GlobalData.downloadPath + PaneLoader.ShowForm(54285);
        FileInfo file = new FileInfo(foCheck);

        if (file.Exists)
        {
            Coroutine co = StartCoroutine(textureBundleLoader.Load(PaneLoader.ShowForm(54285), new LoadAssetBundleData.m_function(SetGotchaTexture)));
        }
        else
        {
            m_bIsTextureLoaded = true;
        }
    }

    /// <summary>
    /// Wraps each texture found in a new material with a shader found by name. Missing textures are
    /// skipped, which shifts the later indexes; the values in m_TextureNum index into this list.
    /// </summary>
    private void SetGotchaTexture(WWW www)
    {
        assetbundleForTexture = www.assetBundle;
        if (assetbundleForTexture != null)
        {
            for (int idx = 0; idx < m_TextureList.Length; idx++)
            {
                Texture2D texture = assetbundleForTexture.Load(m_TextureList[idx]) as Texture2D;
                if (texture != null)
                {
                    Shader uitexShader = Shader.Find(PaneLoader.ShowForm(54344));
                    Material material = new Material(uitexShader);
                    material.mainTexture = texture;

                    m_ItemBoxBodyTex.Add(material);
                }
            }
        }
        
		m_bIsTextureLoaded = true;
	}

    private void ReleaseTextureAsset()
    {
        if (assetbundleForTexture != null)
            assetbundleForTexture.Unload(true);
    }

	private void InitLoadGotchaBodyTextureList()
	{
		m_BodyTextureList = new string[2];
        m_BodyTextureList[0] = PaneLoader.ShowForm(54371);
        m_BodyTextureList[1] = PaneLoader.ShowForm(54390);
	}

	/// <summary>
	/// Loads the egg texture bundle when its file exists; otherwise it only marks it as loaded.
	/// </summary>
	private void LoadGotchaBodyTexture()
	{
		if(bodyTextureBundleLoader == null)
			bodyTextureBundleLoader = new LoadAssetBundleData();

        string foCheck = GlobalData.downloadPath + PaneLoader.ShowForm(54415);
        FileInfo file = new FileInfo(foCheck);

		if(file.Exists)
		{
			Coroutine co = StartCoroutine(bodyTextureBundleLoader.Load(PaneLoader.ShowForm(54415), new LoadAssetBundleData.m_function(SetGotchaBodyTexture)));
		}
		else
		{
			m_bIsBodyTextureLoaded = true;
		}
	}

    /// <summary>
    /// Adds one entry per name even when the cast gives null, so the list holds two entries
    /// whenever the bundle loaded.
    /// </summary>
    private void SetGotchaBodyTexture(WWW www)
	{
		assetbundleForTexture2 = www.assetBundle;
        if (assetbundleForTexture2 != null)
        {
            for (int idx = 0; idx < m_BodyTextureList.Length; idx++)
            {
				m_ItemBoxEggTex.Add(assetbundleForTexture2.Load(m_BodyTextureList[idx]) as Texture2D);
            }
        }

        m_bIsBodyTextureLoaded = true;
	}

    private void ReleaseGotchaBodyTextureAsset()
    {
        if (assetbundleForTexture2 != null)
            assetbundleForTexture2.Unload(true);
    }

    /// <summary>
    /// Puts egg texture 0 or 1 on each child of the present object whose name contains a fixed
    /// PaneLoader string; any other paymentType changes nothing. While the present object or the
    /// two textures are missing, it only logs a line. Reading renderer.material gives each renderer
    /// its own material instance, so the loaded shared material is left unchanged.
    /// </summary>
    private void ChangeGotchaBodyTexture(int paymentType)
    {
        if ((null == presentObj) || (m_ItemBoxEggTex.Count < 2))
        {
            Debug.Log(PaneLoader.ShowForm(54468));
            return;
        }
        Texture tex = null;
        if (paymentType == 0)
        {
            tex = m_ItemBoxEggTex[0];
        }
        else if (paymentType == 1)
        {
            tex = m_ItemBoxEggTex[1];
        }

        if (null == tex)
        {
            return;
        }

        int childNum = presentObj.transform.childCount;
        for (int i = 0; i < childNum; i++)
        {
            Transform child = presentObj.transform.GetChild(i);
            if (null == child)
            {
                continue;
            }
            GameObject temp_go = child.gameObject;
            if (temp_go.name.Contains(PaneLoader.ShowForm(54527)))
            {
                MeshRenderer temp_mr = temp_go.GetComponent<MeshRenderer>();
                if (temp_mr != null)
                {
                    temp_mr.material.mainTexture = tex;
                }
            }
        }
    }

	/// <summary>
	/// Saves the four worn parts so PreUnEquip can put them back.
	/// </summary>
	private void SaveEquipInfos()
	{
		m_EquipInfo.hair = GlobalData.myAccountInfo.nameCount;
		m_EquipInfo.eye = GlobalData.myAccountInfo.nextOutput;
		m_EquipInfo.mouse = GlobalData.myAccountInfo.captionCollection;
		m_EquipInfo.shoes = GlobalData.myAccountInfo.queryCache;
	}

	/// <summary>
	/// Resets the saved parts to the default value.
	/// </summary>
	private void ClearEquipInfos()
	{
		m_EquipInfo.hair = DEF_ITEMS.pathInstance;
		m_EquipInfo.eye = DEF_ITEMS.pathInstance;
		m_EquipInfo.mouse = DEF_ITEMS.pathInstance;
		m_EquipInfo.shoes = DEF_ITEMS.pathInstance;
	}

	/// <summary>
	/// Tries the item's parts on the avatar. The worn parts are kept first (SaveEquipInfos, once
	/// until PreUnEquip); the item's category, 0 to 3 as ePartsCategory counts the four slots of
	/// EquipItemInfo, names the slot its parts code takes. False when the category names no slot.
	/// </summary>
	private bool PreEquip(GiftItemBOX gItem)
	{
		int slot;
		if (gItem.partsCode == null || !int.TryParse(gItem.category, out slot) || slot < 0 || slot > 3)
			return false;

		// Saved only on the first try-on, so a second try-on does not save the first item's parts
		// as worn.
		if (!m_bPreEquipped)
			SaveEquipInfos();

		// The account gets the saved parts back before the new part is set. Trying on a hair item
		// and then an eye item leaves only the eye item on the avatar.
		UserAccountData account = GlobalData.myAccountInfo;
		account.nameCount = m_EquipInfo.hair;
		account.nextOutput = m_EquipInfo.eye;
		account.captionCollection = m_EquipInfo.mouse;
		account.queryCache = m_EquipInfo.shoes;
		if (slot == 0)
			account.nameCount = gItem.partsCode;
		else if (slot == 1)
			account.nextOutput = gItem.partsCode;
		else if (slot == 2)
			account.captionCollection = gItem.partsCode;
		else
			account.queryCache = gItem.partsCode;

		m_bPreEquipped = true;
		m_CurGiftItem = gItem;
		// The parts loader calls EventFunc_LoadAvataParts when it is done, which shows the avatar
		// view.
		GlobalData.CPM.passEndCall = new CharacterPartsManager.ExcuteCall(EventFunc_LoadAvataParts);
		avataMgr.ShowMe();
		return true;
	}

	/// <summary>
	/// Puts the parts kept by PreEquip back on the account and shows the avatar in them again.
	/// </summary>
	private void PreUnEquip()
	{
		UserAccountData account = GlobalData.myAccountInfo;
		account.nameCount = m_EquipInfo.hair;
		account.nextOutput = m_EquipInfo.eye;
		account.captionCollection = m_EquipInfo.mouse;
		account.queryCache = m_EquipInfo.shoes;
		ClearEquipInfos();

		m_bPreEquipped = false;
		m_CurGiftItem = null;
		GlobalData.CPM.passEndCall = new CharacterPartsManager.ExcuteCall(EventFunc_LoadAvataParts);
		avataMgr.ShowMe();
	}
#endregion // sound assetbundle download
#endregion // Set & Get from CatchBox

#region etc interected

    /// <summary>
    /// Per-frame work: shake detection once the box objects are in (finishedFlag), the Delete key,
    /// showing the idle buttons, the list scroll, the avatar height and the chance countdown.
    /// </summary>
    void Update()
	{
        if (finishedFlag)
        {
            Vector3 acc = Input.acceleration;
            float sqrShake = acc.x * acc.x + acc.y * acc.y + acc.z * acc.z;
            float sqrShakeDetectThreshold = 1.5f;
            // Every 0.5 seconds, the spread of the x and z accelerations seen in the window is
            // checked. Example: x from -0.6 to 0.7 and z from -0.2 to 0.3 give 1.3² + 0.5² = 1.94,
            // which is above 1.5, so the box shakes. The window then restarts at the current
            // reading.
            if (m_fDetectOpenTS < Time.time)
            {
                float diffX = m_ShakeMaxBoundX - m_ShakeMinBoundX;
                float diffZ = m_ShakeMaxBoundZ - m_ShakeMinBoundZ;
                sqrShake = diffX * diffX + diffZ * diffZ;

                if (sqrShake > sqrShakeDetectThreshold)
                {
                    ShakeGotchaBox(true);
                }
                
                m_ShakeMinBoundX = m_ShakeMaxBoundX = acc.x;
                m_ShakeMinBoundZ = m_ShakeMaxBoundZ = acc.z;

                m_fDetectOpenTS = Time.time + 0.5f;
			}
            else
            {
                // Inside a window, the seen range of x and z is widened.
                if (acc.x < m_ShakeMinBoundX)
                {
                    m_ShakeMinBoundX = acc.x;
                }

                if (acc.z < m_ShakeMinBoundZ)
                {
                    m_ShakeMinBoundZ = acc.z;
                }

                if (acc.x > m_ShakeMaxBoundX)
                {
                    m_ShakeMaxBoundX = acc.x;
                }

                if (acc.z > m_ShakeMaxBoundZ)
                {
                    m_ShakeMaxBoundZ = acc.z;
                }
            }
        }

        if (m_fTimeStampKey < Time.time)
        {
            // Delete closes the open popup, or quits when no popup is open; after a press the key
            // is ignored for 0.1 seconds.
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                m_fTimeStampKey = Time.time + 0.1f;
                if (m_PopupBox.isPopup())
                {
                    m_PopupBox.ClosePopup_AutoCancel();
                }
                else
                {
                    QuitGotchaBox();
                }
            }
        }
            
        if (catcherObj != null)
        {
            // The select button returns only when the catcher and stage are idle, the debounce has
            // passed, no chance flash is showing, the box is ready, and there is no preview or
            // loading.
            if (!btnSelect.active)
            {
                if (!catcherObj.active || !catcherObj.animation.isPlaying)
                {
                    if (!boxStage.animation.isPlaying)
                    {
                        if (keyTimer < Time.time)
                        {
                            if (!chanceEffectRoot.active && m_bIsReady && !m_bIsPreview && !netLoader.isLoading)
                            {
                                btnSelect.SetActiveRecursively(true);
                                btnBack.SetActiveRecursively(SelectionStream.ShowForm(34544) != 0);
                                ActiveCShop(SelectionStream.ShowForm(34548) != 0);
                            }
                        }
                    }
                }
            }

            // In the preview, once the animations stop, costume mode shows its panel and normal
            // mode shows the back button.
            if (m_bIsPreview)
            {
                if (!catcherObj.active || !catcherObj.animation.isPlaying)
                {
                    if (!boxStage.animation.isPlaying)
                    {
                        if (isCostumeMode)
                        {
                            if (!costumeRoot.active)
                            {
                                costumeRoot.SetActiveRecursively(true);
                            }
                        }
                        else if (!btnBack.active)
                        {
                            btnBack.SetActiveRecursively(true);
                            btnSelect.SetActiveRecursively(SelectionStream.ShowForm(34560) != 0);
                        }
                    }
                }
            }
        }

        // Mode 0 rebinds rows only when the scroll has moved by a whole row.
        RepositionItem(0);

        UpdateAvataTM();

        UpdateChanceTimer();
	}

	/// <summary>
	/// Shows or hides the shop only when its state changes. Opening is refused while the
	/// information caption does not exist or is still visible. On opening, the cookie balance is
	/// written to labelChoodRate.
	/// </summary>
	void ActiveCShop(bool enabled)
	{
		if(cShopRoot.active != enabled)
		{
			if(enabled)
			{
				if(captionCollection == null || captionCollection.active)
					return;
			}

			cShopRoot.SetActiveRecursively(enabled);
			if(enabled)
			{
				labelChoodRate.text = GlobalData.PHM.pathInstance.ToString(); 
			}
		}
	}

    /// <summary>
    /// Leaves the scene unless the catcher is mid-animation. It plays a voice and a sound, stops
    /// two coroutines by name, turns auto-rotate off and fades out, after which BackToMyroom runs.
    /// </summary>
    void QuitGotchaBox()
    {
        if (catcherObj != null)
        {
            if (catcherObj.animation.isPlaying)
                return;
        }

        bool bVoiceOk = GlobalMusicManager.Instance.OpenVoice((eVOICE)SelectionStream.ShowForm(34568));

        // A new sound object is used here, separate from soundPlaySound.
        NxSoundMgr sound = NxSoundMgr.CreateObject();
        bool bFlag = sound.Play(PaneLoader.ShowForm(32688));

        StopCoroutine(PaneLoader.ShowForm(52776));
        StopCoroutine(PaneLoader.ShowForm(51681));

        GlobalData.SetAutoRotate(false);

        loadingUI.ActiveLoadingFunc(0.2f, 0.3f, new LoadingUI.FadeFunc(BackToMyroom));
    }

    /// <summary>
    /// Runs after the fade: restores the room music; releases the popup, portrait, avatar, box,
    /// sound and texture assets; then starts a coroutine by name.
    /// </summary>
    void BackToMyroom()
    {
		if(loadingUI != null)
			loadingUI.ActiveLoading(false);
			
        GlobalMusicManager.sensor.Stop();
        GlobalMusicManager.ContBgm();

        m_PopupBox.ReleaseAdAsset();
        m_PortraitManager.ReleaseAsset();
        avataMgr.ReleaseAsset();
        ReleaseGotchaAssetbunldes();
        ReleaseGotchSoundAsset();
        ReleaseTextureAsset();
        ReleaseGotchaBodyTextureAsset();

        StartCoroutine(PaneLoader.ShowForm(52849));
    }

    /// <summary>
    /// Waits until the music player has no bundle loading, waits 0.2 seconds more, then loads the
    /// next level.
    /// </summary>
    IEnumerator CoProc_LoadLevelMyroom()
    {
        while (GlobalMusicManager.sensor.isLoadingBundle == true)
        {
            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(0.2f);

        Application.LoadLevel(PaneLoader.ShowForm(41152));
        GlobalData.Log(PaneLoader.ShowForm(41165));
    }

	/// <summary>
	/// Shows the player's avatar in the gotcha scene. The first call finds the avatar manager with
	/// its camera and dummy objects, sets the control's offsets, and copies the preview camera's
	/// viewport to the avatar camera. The name offset depends on whether the shop value equals
	/// shop_m. Every call then places the dummy at the starting height and angle, registers
	/// EventFunc_LoadAvataParts, and asks the manager to show the avatar for m_Value.
	/// </summary>
	public void Avata3D_Begin()
	{
		m_Value = GlobalData.myAccountInfo.lastWindow;
		m_Shop = GlobalData.myAccountInfo.childFilter;

		if (avataToken == null)
		{
			GameObject objObject = GameObject.Find("AvataManager");
			if (null != objObject)
			{
				avataMgr = objObject.GetComponent<AvataManager>();
			}

            avataMgr.gameObject.SetActiveRecursively(true);
            avataToken = GameObject.Find("AvataManager");

            avataCamera = avataToken.transform.GetChild(0).camera;

			avatDummy = GameObject.Find(PaneLoader.ShowForm(10224)).transform;

			sessionPoint = GameObject.Find(PaneLoader.ShowForm(52894));
			respectionPoint = GameObject.Find(PaneLoader.ShowForm(52995));

			avataControl = avatDummy.GetComponent<AvataControl>();

			avataControl.nameGroup = backgroundRoot;
			avataControl.iconBaseOffset = new Vector3(-0.1f, 0f, -0.3f);

			avataControl.iconZoomOffset = new Vector3(contentX, 0f, 0);

			if (m_Shop == "shop_m")
			{
				avataControl.nameZoomOffset = new Vector3(0f, 0f, -180f);
			}
			else
			{
				avataControl.nameZoomOffset = new Vector3(0f, 0f, 0);
			}

			avataControl.nameFixedOffset = new Vector3(0f, 180f, 0f);

			avataCamera.enabled = false;

            UIViewport uiPort = avataCamera.gameObject.AddComponent<UIViewport>();
            UIViewport uiPortO = previewCamRoot.GetComponent<UIViewport>();
			uiPort.bottomRight = uiPortO.bottomRight;
			uiPort.topLeft = uiPortO.topLeft;
			uiPort.sourceCamera = uiPortO.sourceCamera;
		}

		if (avataToken != null)
		{
			avataToken.SetActiveRecursively(true);
			avataCamera.depth = SelectionStream.gpp(34660);

			bool isModify;

			if (m_Shop == "shop_m")
			{
				avatDummy.localScale = Vector3.one;

				isModify = true;
			}
			else
			{
				avatDummy.localScale = Vector3.one;

				isModify = false;
			}

			// Starts at the initial height; UpdateAvataTM then moves it toward
			// isAvataVerticalPosTrget.
			avatDummy.localPosition = new Vector3(SelectionStream.gpp(34672), isChangeAvataInidVerticalPos, SelectionStream.gpp(34676));
            avatDummy.localEulerAngles = new Vector3(-20.00f, 116.8f, -5f);

			GlobalData.CPM.passEndCall = new CharacterPartsManager.ExcuteCall(EventFunc_LoadAvataParts);

            m_bIsCharLoadFinished = false;

            bool cnt = avataMgr.ShowYou(m_Value, isModify);

            avataControl.swipeZoomEnabled = SelectionStream.ShowForm(34696) != 0;

			avataControl.SetZoomFixed(SelectionStream.gpp(34700));

			if (GlobalData.CPM.passEndCall != null)
			{
				avataCamera.enabled = true;
			}
        }

		isAvataBegun = SelectionStream.ShowForm(34708) != 0;
	}

	/// <summary>
	/// Moves the avatar's height toward its target at 4 units per second and clamps so it does not
	/// pass the target; at 60 frames per second each step is about 0.067. Entering and leaving the
	/// preview change only the target.
	/// </summary>
	void UpdateAvataTM()
	{
		float belotms = Time.deltaTime * 4;

		if (isAvataVerticalPos < isAvataVerticalPosTrget)
		{
			isAvataVerticalPos += belotms;

			if (isAvataVerticalPos > isAvataVerticalPosTrget)
			{
				isAvataVerticalPos = isAvataVerticalPosTrget;
			}

			avatDummy.localPosition = new Vector3(-0.1f, isAvataVerticalPos, -0.3f);
		}

		if (isAvataVerticalPos > isAvataVerticalPosTrget)
		{
			isAvataVerticalPos -= belotms;

			if (isAvataVerticalPos < isAvataVerticalPosTrget)
			{
				isAvataVerticalPos = isAvataVerticalPosTrget;
			}
			
			avatDummy.localPosition = new Vector3(-0.1f, isAvataVerticalPos, -0.3f);
		}
	}

    /// <summary>
    /// Callback for finished avatar part loads: shows the avatar camera and turns off the
    /// character's CharRot component.
    /// </summary>
    void EventFunc_LoadAvataParts()
    {
        m_bIsCharLoadFinished = false;

        Avata3D_Show();
        avataMgr.queryInstance.GetComponent<CharRot>().enabled = false;
    }

	/// <summary>
	/// Hides the avatar: shrinks the dummy to zero scale at the origin, turns it around,
	/// deactivates the manager object and turns the camera off.
	/// </summary>
	public void Avata3D_Close()
	{
		if (avataToken != null)
		{
			avataCamera.depth = SelectionStream.gpp(34740);

			avatDummy.localScale = new Vector3(0f, 0f, 0f);
            avatDummy.localPosition = Vector3.zero;
			avatDummy.localEulerAngles = new Vector3(0f, -180f, 0f);

			avataToken.SetActiveRecursively(false);

			avataControl.swipeZoomEnabled = SelectionStream.ShowForm(34784) != 0;
			avataControl.SetZoomFixed(SelectionStream.gpp(34788));

			avataCamera.enabled = false;
		}
	}

	public void Avata3D_Hide()
	{
		if (avataToken != null)
		{
			avataCamera.enabled = false;
		}
	}

	/// <summary>
	/// Turns the avatar camera on and resets the dummy's angle while the load flag is false.
	/// </summary>
	public void Avata3D_Show()
	{
		if (avataToken != null)
		{
			if (!m_bIsCharLoadFinished)
			{
				avataCamera.enabled = true;
	    		avatDummy.localEulerAngles = new Vector3(-20.00f, 116.8f, -5f);
			}
		}
	}

#endregion // etc interected

#region Resort
    /// <summary>
    /// Builds the pool of TOTAL_ITEMBOX_COUNT row objects that RepositionItem reuses for the whole
    /// list. Each row is named by its pool index, which BtnProcess parses back. Its click, and that
    /// of one named child, go to this object, and dragging it drags the list. Slots start hidden
    /// and unbound (-1).
    /// </summary>
    private void CreateRollPanel()
    {
        m_ArratList = new GameObject[SelectionStream.ShowForm(34816)];
        GameObject prefab = gsResources.Load(PaneLoader.ShowForm(53096));

        for (int i = 0; i < TOTAL_ITEMBOX_COUNT; i++)
        {
            GameObject item = UnityEngine.Object.Instantiate(prefab) as GameObject;
            item.name = i.ToString();
            item.transform.parent = listGrid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            UIButtonMessage msg = item.GetComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = PaneLoader.ShowForm(40620);

            UIDragCamera drag = item.GetComponent<UIDragCamera>();
            if (drag != null)
                drag.draggableCamera = listRoot.GetComponent<UIDraggableCamera>();

            for (int k = 0; k < item.transform.GetChildCount(); k++)
            {
                Transform child = item.transform.GetChild(k);
                if (child.name == PaneLoader.ShowForm(47097))
                {
                    UIButtonMessage childMsg = child.GetComponent<UIButtonMessage>();
                    childMsg.target = gameObject;
                    childMsg.functionName = PaneLoader.ShowForm(40620);
                }
            }

            m_ArratList[i] = item;
            m_ArratNum[i] = -1;
            m_ArratList[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Turns the list's vertical scroll into the index of the top row: -(y + offset) /
    /// culumButtonSpace, cut toward zero. When y equals minus the offset minus 2.5 rows, the result
    /// is 2.
    /// </summary>
    private int GetCoulmTop()
    {
        return (int)(-(listRoot.transform.localPosition.y + SelectionStream.gpp(34844)) / culumButtonSpace);
    }

    /// <summary>
    /// Binds list items to pooled rows around the scroll position. refresh 0 rebinds only when the
    /// top row has changed and the list is longer than the pool. 1 forgets every binding. 2 also
    /// hides all rows, stops the spring, puts the list back at m_vRootPos, and allows dragging only
    /// with five or more items.
    /// </summary>
    void RepositionItem(int refresh)
	{
        List<GOTCHA_Item> sortingList = m_SortList;

		if (refresh > 0)
		{
			for (int i = 0; i < TOTAL_ITEMBOX_COUNT; i++)
			{
				m_ArratNum[i] = -1;

				if (refresh == 2)
				{
					m_ArratList[i].SetActiveRecursively(false);
				}
			}

			if (refresh == 2)
			{
				SpringPosition sp = listRoot.GetComponent<SpringPosition>();
				if (sp != null)
				{
					sp.enabled = false;
					sp.target = new Vector3(0f, 0f, 0f);
				}

                UIDraggableCamera uidd = listRoot.GetComponent<UIDraggableCamera>();
				if(sortingList.Count < 5)
				{
					uidd.scale.x = 0f;
					uidd.scale.y = 0f;
                    uidd.dragEffect = UIDragObject.DragEffect.None;
				}
				else
				{
					uidd.scale.x = 1f;
					uidd.scale.y = 1f;
                    uidd.dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
				}

				listRoot.transform.localPosition = m_vRootPos;
			}

			// -1 forces a rebind at the next comparison, unless the top row is itself -1.
			m_CurCulumTop = -1;
		}

		if (sortingList.Count <= 0)
		{
			return;
		}

        int updateCnt = TOTAL_ITEMBOX_COUNT;
        if (sortingList.Count > TOTAL_ITEMBOX_COUNT || refresh > 0)
        {
            int top = GetCoulmTop();
			if (m_CurCulumTop != top)
			{
				m_CurCulumTop = top;
	
				for (int i = 0; i < updateCnt; i++)
				{
					// List row num always goes into slot num % pool size, so scrolling by one row
					// reuses one slot. With 8 slots and top 5, rows 5 to 12 go into slots 5, 6, 7,
					// 0, 1, 2, 3 and 4.
					int num = top + i;
					int idx = num % updateCnt;
					int intSelect = num;
					int intArratIndex = idx;

					// Checked before idx is used, because idx is negative when top is.
					if (intSelect < sortingList.Count && intSelect >= 0)
					{
						// A slot already holding this row is left alone.
						if (m_ArratNum[intArratIndex] != intSelect)
						{
							if (!m_ArratList[intArratIndex].active)
							{
								m_ArratList[intArratIndex].SetActiveRecursively(true);
							}
                            SetItem(intSelect, sortingList[intSelect], m_ArratList[intArratIndex]);

                            // Each row sits culumButtonSpace lower than the one before it.
                            m_ArratList[intArratIndex].transform.localPosition = new Vector3(0f, -intSelect * culumButtonSpace, 0f);

							m_ArratNum[intArratIndex] = intSelect;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Text for an item's period. The server's period text wins when there is one. Otherwise, for
	/// positive days, it is a fixed text above 99999 days or a text formatted with the days. With
	/// neither it returns null, and SetItem hides the period label.
	/// </summary>
	private string GetItemPeriod(GOTCHA_Item gItem)
	{
		string ret = gItem.periodText;
		if (gItem.periodDays > 0)
		{
            if (ret == null || ret.Length <= 0)
			{
				if (gItem.periodDays > 99999)
				{
					ret = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34968));
				}
				else
				{
					ret = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34972), gItem.periodDays);
				}
			}
		}
		return ret;
	}

    /// <summary>
    /// Fills one pooled row from gItem by walking its children and setting each by name. A chance
    /// badge applies when the item needs points, a bonus count is running, and its box type equals
    /// one of the two chance box types. An owned premium item (one in itemTimes) shows the owned
    /// badge. The owned badge wins over the chance badge, which wins over the bonus badge.
    /// </summary>
    private void SetItem(int pNum, GOTCHA_Item gItem, GameObject pObj)
    {
        bool isChang_count = false;
        bool isLuckly = false;
        if (gItem.needPoint > 0)
        {
            if (qasiBonus > 0)
            {
                // && binds tighter than ||, so either nonzero chance box type may match.
                if (qasiCount_1 > 0 && qasiCount_1 == gItem.boxType || qasiCount_2 > 0 && qasiCount_2 == gItem.boxType)
                {
                    isChang_count = true;
                }
            }
        }

        if (gItem.isPremium)
        {
            if (GlobalData.PHM.itemTimes.ContainsKey(gItem.itemId))
            {
                isLuckly = true;

                // In normal mode this overwrites the item's status text, so the change stays on
                // the shared list item.
                if (isCostumeMode == false)
                    gItem.statusText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35008));
            }
        }

        if (pObj.active == false)
        {
            pObj.SetActiveRecursively(true);
        }
        Transform fullComponent = pObj.transform;
        string p_str = GetItemPeriod(gItem);
        UILabel cl_name = null;
        UISlicedSprite bk_sprte = null;

        for (int i = 0; i < fullComponent.GetChildCount(); i++)
        {
            Transform child = fullComponent.GetChild(i);
            UILabel tobj = child.GetComponent<UILabel>();
            UISlicedSprite bk_tpl = child.GetComponent<UISlicedSprite>();

            string cname = child.gameObject.name;
            if (cname == "IM_Background_SPRITE")
            {
                child.localScale = new Vector3(145f, 87f, 0f);
                GlobalData.FitLabelWidth(SelectionStream.ShowForm(35076), gItem.itemName, tobj);
            }
            else if (cname == "IM_ItemName_TEXT")
            {
                // Without status text, the label shows the description, or else a point text: one
                // formatted with needPoint when it is positive, one for 0, and one for negative
                // values.
                if (gItem.statusText == null)
                {
                    if (gItem.descText == null)
                    {
                        if (gItem.needPoint > 0)
                        {
                            tobj.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35084), gItem.needPoint);
                        }
                        else if (gItem.needPoint == 0)
                        {
                            tobj.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35088));
                        }
                        else
                        {
                            tobj.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35092));
                        }
                    }
                    else
                    {
                        tobj.text = gItem.descText;
                    }

					tobj.lineWidth = SelectionStream.ShowForm(35096);

                    child.localPosition = new Vector3(0f, -25f, 0f);
                }
                else
                {
                    tobj.text = gItem.statusText;
					tobj.lineWidth = SelectionStream.ShowForm(35112);

                    child.localPosition = new Vector3(0f, 7f, 0f);
                }
            }
            else if (cname == "IM_IconName_TEXT")
            {
                if (gItem.statusText == null)
                {
                    child.localPosition = new Vector3(0f, -30f, 0f);
                    child.localScale = new Vector3(0.75f, 0.75f, 0.01f);
                }
                else
                {
                    child.localPosition = new Vector3(0f, 12f, 0f);
                    child.localScale = new Vector3(0.9f, 0.9f, 0.01f);
                }
            }
            else if (cname == "IM_Clamp_SPRITE")
            {
                // Items with a link or a parts code get an action label: one text in costume mode,
                // one for links and one for try-on items. A status text clears the label.
                if (gItem.linkInfo != null || gItem.partsCode != null)
                {
                    if (gItem.statusText == null)
                    {
                        if (isCostumeMode)
                        {
                            tobj.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35176));
                        }
                        else if (gItem.linkInfo != null)
                        {
                            tobj.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35180));
                        }
                        else
                        {
                            tobj.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(35184));
                        }
                    }
                    else
                    {
                        tobj.text = "";
                    }
                }
                else
                {
                    tobj.text = "";
                }
            }
            else if (cname == "IM_Button_SPRITE")
            {
                if (gItem.linkInfo != null || gItem.partsCode != null)
                {
                    if (gItem.statusText == null)
                    {
                        // The previewed item's button uses a different sprite.
                        if (m_PreviewItemId == gItem.itemId)
                        {
                            bk_tpl.spriteName = PaneLoader.ShowForm(53400);
                        }
                        else
                        {
                            bk_tpl.spriteName = PaneLoader.ShowForm(53475);
                        }

                        bk_tpl.enabled = true;
                    }
                    else
                    {
                        bk_tpl.enabled = false;
                    }
                }
                else
                {
                    bk_tpl.enabled = false;
                }
            }
            else if (cname == PaneLoader.ShowForm(51982))
            {
                if (p_str != null)
                {
                    tobj.text = p_str;
                    tobj.enabled = true;
                }
                else
                {
                    tobj.enabled = false;
                }
                cl_name = tobj;
            }
            else if (cname == "IM_Point_SPRITE")
            {
                if (p_str != null)
                {
                    bk_tpl.enabled = true;
                }
                else
                {
                    bk_tpl.enabled = false;
                }
                bk_sprte = bk_tpl;
            }
            else if (cname == "IM_IconPicture_SPRITE")
            {
                UITexture itempic = child.GetComponent<UITexture>();
                itempic.material = GlobalData.GetThumNailMaterial(gItem.imageName);
            }
            else if (cname == "SS_SpotColorBox_SPRITE")
            {
                if (gItem.bonusRate > 0 || isChang_count || isLuckly)
                {
                    child.gameObject.SetActiveRecursively(true);

                    for (int k = 0; k < child.GetChildCount(); k++)
                    {
                        Transform child1 = child.GetChild(k);
                        UISprite sprite = child1.GetComponent<UISprite>();
                        UILabel text = child1.GetComponent<UILabel>();

						string cname2 = child1.name;
                        if (cname2 == "TEXT_Chance_LABEL")
                        {
                            if (isChang_count && !isLuckly)
                            {
                                text.text = qasiBonus + "Bonus";
                                text.enabled = true;
                            }
                            else
                            {
                                text.enabled = false;
                            }
                        }
                        else if (cname2 == "SS_BonusCount_SPRITE")
                        {
                            if (gItem.bonusRate > 0 && !isChang_count && !isLuckly)
                            {
                                child.localPosition = new Vector3(29f, -35f, 0f);
                                sprite.enabled = true;
                            }
							else
							{
								sprite.enabled = false;
							}
                        }
                        else if (cname2 == "SS_BonusNewMode_SPRITE")
                        {
                            if (isChang_count && !isLuckly)
                            {
                                child.localPosition = new Vector3(-7f, -35f, 0f);
                                sprite.enabled = true;
							}
							else
							{
								sprite.enabled = false;
							}
                        }
                        else if (cname2 == "SS_Haveit_SPRITE")
                        {
                            if (isLuckly)
                            {
                                child.localPosition = new Vector3(SelectionStream.gpp(35296), SelectionStream.gpp(35300), SelectionStream.gpp(35304));
                                sprite.enabled = true;
                            }
                            else
                            {
                                sprite.enabled = false;
							}
                        }
                    }
                }
                else
                {
                    child.gameObject.SetActiveRecursively(false);
                }
            }
            else if (cname == PaneLoader.ShowForm(53357))
            {
                UISprite boxSprite = child.GetComponent<UISprite>();
                // Box types above a SelectionStream threshold show the box sprite picked by
                // SetChanceBoxSprite.
                if (gItem.boxType > SelectionStream.ShowForm(35324))
                {
                    SetChanceBoxSprite(boxSprite, gItem.boxType);
                    boxSprite.enabled = true;
                }
                else
                {
                    boxSprite.enabled = false;
                }
            }
        }

        // The point background is sized to the period label when both exist and the background is
        // shown.
        if (cl_name != null)
        {
            if (bk_sprte != null)
            {
                if (bk_sprte.enabled == true)
                {
                    gsText.SetLabelBox(cl_name, bk_sprte, SelectionStream.gpp(35340));
                }
            }
		}
    }
#endregion // Resort

#region Time Recharge
    /// <summary>
    /// Flashes the chance effect with its sound for half a second, then starts the catcher. While
    /// the effect is visible, Update keeps the select button hidden.
    /// </summary>
    IEnumerator CoProc_ChanceStart(int boxCode)
    {
        SoundPlay(PaneLoader.ShowForm(54053));

        chanceEffectRoot.SetActiveRecursively(true);

        yield return new WaitForSeconds(0.5f);

        chanceEffectRoot.SetActiveRecursively(false);

        StartCatcher(boxCode);
    }
#endregion // Time Recharge

#region Process Gotcha Transaction

	/// <summary>
	/// Reply to a draw. The transaction and result code nodes are required, and the result code
	/// must be numeric. Transaction 1002 is the success path. It stores the won item for the result
	/// popup, charges the local balance for the mode, and applies the money nodes. It then updates
	/// a chance if the reply carries one and starts the catcher, going first through the chance
	/// flash when no chance was running. Any other code shows the server's message and clears the
	/// pending result. A price node then updates m_BkChoodPrice.
	/// </summary>
	public void Recv_sendUseInventory(string xmlData)
	{
		netLoader.Net_LoadingOFF();

		if (xmlData == null)
		{
			m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34372)));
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
			m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34376)));
			return;
		}

		XmlNode rootNode = doc.FirstChild;
		XmlNode xTranNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(9891));
		string tranCode = xTranNode.InnerText;
		XmlNode xResNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(9931));
		string resCode = xResNode.InnerText;
		int iTranCode = System.Int32.Parse(tranCode);
		System.Int32.Parse(resCode);

        if (iTranCode == 1002)
        {
            XmlNode xReasonNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(11085));
            if (xReasonNode != null)
            {
				m_net_itemcode = System.Int32.Parse(xReasonNode.InnerText);
            }
            else
            {
				// When there is no item code node, the item code becomes 20.
				m_net_itemcode = 20;
            }

            XmlNode xResultNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(14329));
            m_net_itemname = xResultNode.InnerText;

            XmlNode xGetGP = rootNode.SelectSingleNode(PaneLoader.ShowForm(51459));
            if (xGetGP != null)
            {
                m_net_gp = xGetGP.InnerText;
            }
            else
            {
                m_net_gp = null;
            }

            // Charges what BtnProcess sent: one token, the normal price or the point price.
            if (chang_id == 0 && m_bCashItem == true)
            {
				GlobalData.PHM.nextContainer -= 1;
            }
            else if (chang_id == 0 && m_bCashItem == false)
            {
				GlobalData.PHM.lastWindow -= m_BkChoodPrice;
            }
            else if (chang_id == SelectionStream.ShowForm(34392))
            {
				GlobalData.PHM.queryInstance -= m_BpChoodPrice;
            }

            // A process-number node asks the money manager to request the balances again; a cash
            // node sets lastWindow directly.
            XmlNode xProcNo = rootNode.SelectSingleNode(PaneLoader.ShowForm(47251));
            if (xProcNo != null)
            {
				GlobalData.PHM.RequestGameMoney();
            }

            XmlNode xCashNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(52813));
            if (xCashNode != null)
            {
				GlobalData.PHM.lastWindow = System.Int32.Parse(xCashNode.InnerText);
            }

			GlobalData.PHM.ApplyMoneyNode(rootNode);
			SetPaymentCount();

            // Zero-based box type of the won item, which picks the catcher clip.
            int iGOTCHA_NO = GetBoxType(m_net_itemcode);

            XmlNode xNodeChance = rootNode.SelectSingleNode(PaneLoader.ShowForm(51608));
            if (xNodeChance != null)
            {
                int iLeftRestTime = System.Int32.Parse(xNodeChance.InnerText);

                XmlNode xNodeAccTimes = rootNode.SelectSingleNode(PaneLoader.ShowForm(51621));
                // As in the list reply, two digits give the two box types; here the text needs at
                // least two characters.
                char[] aAccTimes = xNodeAccTimes.InnerText.ToCharArray();

                int gachaCount_1 = System.Int32.Parse(aAccTimes[0].ToString());
                int gachaCount_2 = System.Int32.Parse(aAccTimes[1].ToString());

                int preCount = 0;

                XmlNode xNodePreCount = rootNode.SelectSingleNode(PaneLoader.ShowForm(51630));
                if (null != xNodePreCount)
                {
                    preCount = System.Int32.Parse(xNodePreCount.InnerText);
                }

                // If no chance is running yet, it is started and the chance flash plays before the
                // catcher. A chance that is already running only gets its data refreshed.
                if (qasiTimeF < Time.time)
                {
                    SetChanceStart(iLeftRestTime, gachaCount_1, gachaCount_2);

                    if (preCount > 0)
                    {
                        qasiBonus = preCount;
                    }

					RepositionItem(0);

                    StartCoroutine(CoProc_ChanceStart(iGOTCHA_NO));
                    return;
                }

                SetChanceStart(iLeftRestTime, gachaCount_1, gachaCount_2);

                if (preCount > 0)
                {
                    qasiBonus = preCount;
                }

				RepositionItem(0);
            }

            StartCatcher(iGOTCHA_NO);
        }
        else
        {
            XmlNode xNodeResult = rootNode.SelectSingleNode(PaneLoader.ShowForm(14329));
            if (xNodeResult != null)
            {
                m_PopupBox.OpenShortTimePopup(xNodeResult.InnerText, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34424)), null, gameObject, PaneLoader.ShowForm(51656));
                m_PopupBox.SetPopupBack((ShortTimeMessage.eMSGBACK)SelectionStream.ShowForm(34428));
                m_PopupBox.blackMask.active = false;
            }
            else
            {
                m_PopupBox.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34436)), SelectionStream.gpp(34440));
            }

			// Clearing the code stops OpenGotchaResultPopup and CoProc_GotchaAudio from showing a
			// result.
			m_net_itemcode = 0;
            m_net_itemname = null;
        }

		XmlNode xBpCount = rootNode.SelectSingleNode(PaneLoader.ShowForm(2372));
		if (xBpCount != null)
        {
            if (xBpCount.InnerText.Length > 0)
				m_BkChoodPrice = System.Int32.Parse(xBpCount.InnerText);
        }
    }

    /// <summary>
    /// Resends the draw that failed (point price, one token or the normal price, as BtnProcess
    /// chose), using the same ten-attempt budget as the other retry handler.
    /// </summary>
    public void Error_sendUseInventory()
    {
        if (reCallConntectCnt < 10)
        {
            reCallConntectCnt++;
            // Example: in dragon mode with tokens the retry sends price 1, and in the point mode
            // it sends m_BpChoodPrice.
            int price = m_BkChoodPrice;
            if (chang_id == SelectionStream.ShowForm(33736))
                price = m_BpChoodPrice;
            else if (chang_id == 0 && m_bCashItem)
                price = 1;
			GlobalData.dataProtocol.AttachSolution(1002, price, "50003753", PaneLoader.ShowForm(15538), new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
        }
        else
        {
			m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34460)));
        }
    }

    /// <summary>
    /// Reply to a cookie purchase of m_SelectedItem. On success, the result popup shows the
    /// server's text (or the item name with a suffix), with the period text as its count. The
    /// cookie balance drops by the price, and the item is marked owned for periodDays from server
    /// time before the rows redraw. Any other code shows a short message. The money nodes are
    /// applied in both cases.
    /// </summary>
    public void Recv_sendUseInventory_Cookie(string xmlData)
    {
        netLoader.Net_LoadingOFF();

        if (xmlData == null)
        {
            m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34464)));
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
            m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34468)));
            return;
        }

        XmlNode rootNode = doc.FirstChild;
        XmlNode xTranNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(9891));
        string tranCode = xTranNode.InnerText;

        XmlNode xResNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(9931));
        string resCode = xResNode.InnerText;

        int iTranCode = System.Int32.Parse(tranCode);
        System.Int32.Parse(resCode);

        if (iTranCode == 1002)
        {
			XmlNode xResultNode = rootNode.SelectSingleNode(PaneLoader.ShowForm(14329));
			if (xResultNode != null)
			{
				m_net_itemname = xResultNode.InnerText;
			}
			else
			{
				m_net_itemname = m_SelectedItem.itemName + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34476));
			}

			m_net_itemcode = m_SelectedItem.itemId;
			m_net_gp = GetItemPeriod(m_SelectedItem);

			GlobalData.PHM.pathInstance -= m_SelectedItem.cookiePrice;
			labelChoodRate.text = GlobalData.PHM.pathInstance.ToString();

			// The item is found by reference in the costume list, then removed and put back at the
			// same index with isPremium taken from a SelectionStream value.
			for (int i = 0; i < m_CostumeList.Count; i++)
			{
				if (m_CostumeList[i] == m_SelectedItem)
				{
					m_CostumeList.RemoveAt(i);
					m_SelectedItem.isPremium = SelectionStream.ShowForm(34484) != 0;
					m_CostumeList.Insert(i, m_SelectedItem);

					// Ownership is recorded only when the id is new; from then on SetItem and
					// BtnProcess treat the item as owned.
					if (!GlobalData.PHM.itemTimes.ContainsKey(m_net_itemcode))
					{
						GlobalData.PHM.itemTimes.Add(m_net_itemcode, GlobalData.GetServerTime().AddDays(m_SelectedItem.periodDays));
					}

					if (premiumRoot.active)
					{
						premiumRoot.SetActiveRecursively(false);
					}

					RepositionItem(SelectionStream.ShowForm(34492));
					break;
				}
			}

			SoundPlay(PaneLoader.ShowForm(52822));
			OpenGotchaResultPopup();
        }
        else
        {
            XmlNode xNodeResult = rootNode.SelectSingleNode(PaneLoader.ShowForm(14329)); 
            if (xNodeResult != null)
            {
                m_PopupBox.SetMessage(xNodeResult.InnerText, SelectionStream.gpp(34500));
            }
            else
            {
                m_PopupBox.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34504)), SelectionStream.gpp(34508));
            }
        }

		GlobalData.PHM.ApplyMoneyNode(rootNode);
    }

	/// <summary>
	/// Cookie purchases are not retried; a failure only shows a network error.
	/// </summary>
	void Error_sendUseInventory_Cookie()
	{
		m_PopupBox.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(34512)));
	}
#endregion // Process Gotcha Transaction

	/// <summary>
	/// Handles the low-balance popup: OK sets GlobalData.aid to -1 and quits, and any other button
	/// restores the type buttons.
	/// </summary>
	void BtnProc_LessStar(GameObject obj)
	{
		m_PopupBox.Close_Popup();

		if (obj.name == "CSET_OkBTN_LABEL")
		{
            GlobalData.aid = -1;
			QuitGotchaBox();
		}
		else
		{
            btnDragonType.SetActiveRecursively(SelectionStream.ShowForm(34296) != 0);
            btnToyType.SetActiveRecursively(SelectionStream.ShowForm(34300) != 0);
		}
	}

    /// <summary>
    /// Enters the preview while the catcher is idle. The first time, it plays the stage and
    /// background animations and one of two sounds. It then sets the buttons and raises the avatar
    /// target to the preview height. Returns false when it acted, and true when the catcher was
    /// busy and nothing changed.
    /// </summary>
    private bool SetPreviewScreen()
    {
        if (!catcherObj.animation.isPlaying)
        {
            if (!m_bIsPreview)
            {
                boxStage.animation.Play(PaneLoader.ShowForm(52701));
                anim_RootBackground.Play();
                m_bIsPreview = true;
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    SoundPlay(PaneLoader.ShowForm(52730));
                }
                else
                {
                    SoundPlay(PaneLoader.ShowForm(52753));
                }
            }
            btnSelect.SetActiveRecursively(SelectionStream.ShowForm(34316) != 0);
            btnBack.SetActiveRecursively(SelectionStream.ShowForm(34320) != 0);

            isAvataVerticalPosTrget = isChangeAvataClateVerticalPos;

			return false;
        }

        return true;
    }

    /// <summary>
    /// Plays the draw: shows the catcher and box, copies the box's current look onto the catcher,
    /// picks a clip, and starts the timed sound sequence through a named coroutine. Box types below
    /// 3 get a random clip between two SelectionStream bounds; other box types get the clip found
    /// by GetChatBoxAni. A voice plays only before the first catch of the session.
    /// </summary>
    private void StartCatcher(int boxCode)
	{
		catcherObj.SetActiveRecursively(SelectionStream.ShowForm(34332) != 0);
		boxObj.SetActiveRecursively(SelectionStream.ShowForm(34336) != 0);

		// false keeps the textures set by the last shake.
		CopyBoxTransform(false);
        int num2;

        if (boxCode < 3)
        {
            num2 = UnityEngine.Random.Range(SelectionStream.ShowForm(34348), SelectionStream.ShowForm(34352));
        }
        else
        {
            num2 = GetChatBoxAni(boxCode);
        }

		catcherObj.animation.Play(m_CatchAnimNames[num2]);

        m_SoundPlayTimes = m_SoundPlayTmp;
        m_SoundSequence = m_SoundNameTmp;

        StartCoroutine(PaneLoader.ShowForm(52776));

        catchCnt++;

		if (firstCatchCount == 0)
		{
			GlobalMusicManager.Instance.OpenVoice((eVOICE)SelectionStream.ShowForm(34360), SelectionStream.gpp(34364));
		}

		firstCatchCount++;
    }

    /// <summary>
    /// Leaves the preview while the catcher is idle. It restarts the box animation with the shake
    /// sound, plays the stage's return clip, and delays the next shake through keyTimer. It then
    /// takes off tried-on parts, restores the default background when a custom one was set, resets
    /// the zoom and avatar height, forgets the previewed id, and redraws the rows.
    /// </summary>
    private void EndPreView()
    {
        if (!catcherObj.animation.isPlaying)
        {
            if (m_bIsPreview)
            {
				if (boxObj.animation.isPlaying == true)
				{
					boxObj.animation.Rewind();
				}
				else
				{
					boxObj.animation.Play();
				}

				SoundPlay(PaneLoader.ShowForm(51718));

                boxStage.animation.Play(PaneLoader.ShowForm(52670));

                m_bIsPreview = false;

                keyTimer = Time.time + SelectionStream.gpp(34264);

                btnSelect.SetActiveRecursively(SelectionStream.ShowForm(34268) != 0);
                btnBack.SetActiveRecursively(SelectionStream.ShowForm(34272) != 0);

                if (m_bPreEquipped)
                {
                    PreUnEquip();
                }

                if (isCustomBackground)
                {
                    SetBackground(0);
                }

                avataControl.targetZoom = SelectionStream.gpp(34280);

                isAvataVerticalPosTrget = isChangeAvataInidVerticalPos;

                m_PreviewItemId = SelectionStream.ShowForm(34284);

                RepositionItem(SelectionStream.ShowForm(34288));
            }
		}
	}
}
