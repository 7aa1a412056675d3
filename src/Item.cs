/*
 * Drives the item screen of the HUD, where categories such as closet, equip, stage, general,
 * special and voice are shown, along with its unlock popups. Awake finds the scene objects by
 * path, caches the tab sprites and labels, and fits the layout to the screen aspect ratio. Start
 * wires in optional helpers and arms the timer btd. Update then runs a small state machine on btd:
 * it waits for that time, requests the unlock state until bsw is filled, and then shows the chosen
 * category. OpenItemShop rearms that cycle, and ClosetUpdate rebuilds the closet lists that Update
 * waits on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;

public partial class Item : MonoBehaviour{
    public GameObject idPosition;
    GameObject nameEnabled;
    GameObject dataCount;
    BilboardManager bry;
    GameObject childLock;
    GameObject nextQuery;
    GameObject childFilter;
    GameObject queryInstance;
    string brz = string.Empty;
    string bsa = string.Empty;
    string bsb = string.Empty;
    GameObject lastColor;
    GameObject lastWindow;
    GameObject nextContainer;
    GameObject pathInstance;
    GameObject reasonMap;
    public NetLoadScript bsc;
    int retryCount;
    int maxRetryCount = 10;
    string bsf = string.Empty;
    int bsg;
    int bsh = 3;
    string bsi;
    List<string> bsj = new List<string>();
    int bsk = 2;
    Material bsl;
    bool bsm = false;
    SurfingBox bsn = null;
    eITEM_CATEGORY bso;
    eITEM_STATE bsp = eITEM_STATE.IS_CLOSET;
    CategoryLogic bsq;
    UnlockWndScript bsr;
    public GameObject variableDisposed;
    public GameObject valuesMap;
    UnlockWndScript_Frame bss;
    public GameObject rootHandler;
    public GameObject namesCache;
    UnlockWndScript_Billboard bst;
    public GameObject nextUri;
    public GameObject childVersion;
    string bsu = string.Empty;
    GameObject outputEnabled;
    public List<int> bsv = new List<int>();
    public List<int> bsw = new List<int>();
    public List<int> bsx = new List<int>();
    string bsy = j.PaneLoader.ShowForm(20004);
    public ShortTimeMessage bsz;
    string bta;
    string btb;
    AvataControl btc;
    /// <summary>
    /// Holds either a Time.time deadline for the next Update step or the marker 2.222f, which means
    /// the screen is fully shown and input is live. Start sets it to 1.111f, SetCamera_OnAirTime
    /// sets it to a deadline, and Update sets both deadlines and the marker.
    /// </summary>
    public float btd;
    GameObject nameCount;
    GameObject nextOutput;
    GameObject captionCollection;
    /// <summary>
    /// Holds a state that Update copies into bsp once, and then resets to IS_CLOSET, before the
    /// cameras come on. OpenItemShop sets it to IS_STAGE, so every reopen passes through that copy
    /// and an extra one-second wait.
    /// </summary>
    eITEM_STATE bte = eITEM_STATE.IS_CLOSET;
    Vector3 btf = new Vector3(-1.6e-05f, 0.0f, -500f);
    Vector3 btg = new Vector3(12f, -450f, 90f);
    /// <summary>
    /// Awake places childLock at this value before the aspect-ratio branch may rewrite bth, so the
    /// rewritten value does not move childLock here.
    /// </summary>
    Vector3 bth = new Vector3(0.3f, -0.5f, 0.0f);
    Vector3 bti = new Vector3(13f, 0.5f, 0.09f);
    Vector3 btj = new Vector3(12f, -156f, 21975f);
    GameObject queryCache;
    public NxSoundMgr btk;
    string btl = j.PaneLoader.ShowForm(22686);
    string btm = j.PaneLoader.ShowForm(22724);
    UISlicedSprite[] btn = new UISlicedSprite[5];
    UILabel[] bto = new UILabel[5];
    Shader btp;
    Vector3 btq = Vector3.one;
    float[] btr = new float[5];
    float[] bts = new float[5];
    float[] btt = new float[5];
    string btu = string.Empty;
    public GeneralPrice btv;
    Dictionary<int, ItemBOX> btw = new Dictionary<int, ItemBOX>();
    Dictionary<int, ItemBOX> btx = new Dictionary<int, ItemBOX>();
    List<ItemBOX> bty = new List<ItemBOX>();
    List<ItemBOX> btz = new List<ItemBOX>();
    List<ItemBOX> bua = new List<ItemBOX>();
    List<ItemBOX> bub = new List<ItemBOX>();
    List<ItemBOX> buc = new List<ItemBOX>();
    List<ItemBOX> bud;
    List<ItemBOX> bue = new List<ItemBOX>();
    List<ItemBOX> buf = new List<ItemBOX>();
    string bug;
    string buh = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CSI_REASON_LAC);
    string bui = string.Empty;
    string buj = string.Empty;
    eITEM_CATEGORY buk;
    public List<int> bul = new List<int>();
    public List<int> bum = new List<int>();
    bool bun;
    Dictionary<int, int> buo = new Dictionary<int, int>();
    Dictionary<int, int> bup = new Dictionary<int, int>();
    public Dictionary<int, System.DateTime> buq = new Dictionary<int, System.DateTime>();
    GameObject propStoreToken;
    ItemBOX bur;
    GeneralPrice bus;
    UILabel but;
    UILabel buu;
    UITexture buv;
    UITexture buw;
    UILabel bux;
    UILabel buy;
    ItemBOX buz;
    GameObject queryToken;
    Transform[] bva = new Transform[4];
    UILabel bvb;
    UILabel bvc;
    UITexture bvd;
    ItemBOX bve;
    Transform bvf;
    GameObject reasonInstance;
    UILabel bvg;
    UILabel bvh;
    UILabel bvi;
    UILabel bvj;
    UITexture bvk;
    UITexture bvl;
    UIInput bvm;
    ItemBOX bvn;
    bool bvo;
    List<System.DateTime> bvp;
    string bvq;
    int bvr;
    string bvs;
    string bvt;
    string bvu;
    Material bvv;
    EquipItemInfo bvx = new EquipItemInfo();
    int bvy;
    int bvz = 6;
    /// <summary>
    /// Stays null until OpenItemShop first calls CreateCostumePanel, so that panel is built only
    /// once.
    /// </summary>
    GameObject[] bwa;
    int[] bwb = new int[6];
    float bwc = -0.5f;
    int bwd = 4;
    /// <summary>
    /// Rebuilt by OpenItemShop on each open from GlobalData.myAccountInfo.queryToken, holding up to
    /// eight two-digit numbers.
    /// </summary>
    List<int> bwe;
    GameObject versionInstance;
    Animation bwf;
    UITexture[] bwg = new UITexture[4];
    UISlicedSprite[] bwh = new UISlicedSprite[6];
    int bwi;
    public static string bvw = j.PaneLoader.ShowForm(10034);
    // Currency types of a price (GeneralPrice.dataCount): 1 pays from PHM.lastWindow, 2 from PHM.queryInstance.
    public const int PRICE_TYPE_SILVER = 1;
    public const int PRICE_TYPE_GOLD = 2;
    string bwj = string.Empty;
    string bwk = string.Empty;
    string[] bwl = {string.Empty,
			         j.PaneLoader.ShowForm(10066) ,
			         j.PaneLoader.ShowForm(10105) ,
			         j.PaneLoader.ShowForm(10144)};
    List<GeneralPrice> bwm = new List<GeneralPrice>();
    List<GeneralPrice> bwn = new List<GeneralPrice>();
    List<GeneralPrice> bwo = new List<GeneralPrice>();
    List<GeneralPrice> bwp = new List<GeneralPrice>();
    GameObject parentOptions;
    Transform bwq;
    PortraitMgr bwr;
    GeneralItemTable bws;
    int bwt = 16;
    int[] bwu = {0, 0, 0, 0};
    Scroller bwv;
    int bww;

    UILabel bwx;
    UISprite bwy;
    UILabel bwz;
    UILabel bxa;
    int bxb = 2018;
    public GameObject reasonDisposed;

    enum EShopSubMenun
    {
        Wall = 0,
        Stanchion,
        Knickknack,
        Chest,
        Etc,
        Bath,
        Box
    };
    /// <summary>
    /// The sub-menu selection starts at Box, the last value of EShopSubMenun.
    /// </summary>
    EShopSubMenun bxc = EShopSubMenun.Box;
    List<GameObject> bxd = new List<GameObject>(2);
    List<ItemBOX> bxe;
    List<ItemBOX> bxf = new List<ItemBOX>();
    List<ItemBOX> bxg = new List<ItemBOX>();
    List<ItemBOX> bxh = new List<ItemBOX>();
    List<ItemBOX> bxi = new List<ItemBOX>();
    bool bxj = true;

    GameObject sessionHandle;
    GameObject previousWrapper;
    UIInput bxk;
    string bxl;
    UILabel bxm;
    int logoutRetryCount;

    static Dictionary<string, int> bxo;
    static Dictionary<string, int> bxp;
    static Dictionary<string, int> bxq;
    static Dictionary<string, int> bxr;
    static Dictionary<string, int> bxs;
    static Dictionary<string, int> bxt;
    static Dictionary<string, int> bxu;
    static Dictionary<string, int> bxv;
    static Dictionary<string, int> bxw;
    static Dictionary<string, int> bxx;
    static Dictionary<string, int> bxy;
    static Dictionary<string, int> bxz;
    /// <summary>
    /// Finding a required object by path and calling GetComponent on it throws if the object is
    /// missing, so every path without a null check must exist in the scene.
    /// </summary>
    void Awake()
    {
        {
            bsq = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();
            variableDisposed = GameObject.Find("UnlockList_Spr");
            bsr = variableDisposed.GetComponent<UnlockWndScript>();
            rootHandler = GameObject.Find("UnlockList_Spr_Frame");
            bss = rootHandler.GetComponent<UnlockWndScript_Frame>();
            nextUri = GameObject.Find("UnlockList_Spr_Billboard");
            bst = nextUri.GetComponent<UnlockWndScript_Billboard>();
            bsc = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
            nameCount = GameObject.Find("HUD/Item");
            outputEnabled = GameObject.Find("DestructiveDecoyRig/FaceActor/faceCenterBone/VaccineAnchor");
            // The camera under VaccineAnchor is switched off at load, so its view is not drawn
            // while the item screen starts up.
            outputEnabled.camera.enabled = false;
            // StageLoad runs before bwj and bwk copy the same propStoreToken, so both of them
            // start from the value that was loaded.
            StageLoad(GlobalData.myAccountInfo.propStoreToken);
            bwj = GlobalData.myAccountInfo.propStoreToken;
            bwk = GlobalData.myAccountInfo.propStoreToken;

            idPosition = GameObject.Find("HUD/Item/ItemBG");
            nameEnabled = GameObject.Find("HUD/Item/Cam_FX");
            dataCount = GameObject.Find("HUD/Item/DisableCamera");
            bry = GameObject.Find("HUD/Item/BGCamera").GetComponent<BilboardManager>();
            queryInstance = GameObject.Find("HUD/Item");
            childLock = GameObject.Find("HUD/Item/ItemBG/ItemBG");
            nextQuery = GameObject.Find("HUD/Item/ItemBG/RearDrive");
            childFilter = GameObject.Find("HUD/Item/ItemBG");
            childLock.transform.localPosition = bth;
            // Gives childLock's UISpringKiller the drag camera of BGCamera, so that dragging the
            // list moves that camera.
            childLock.GetComponent<UISpringKiller>().m_CameraDrag = GameObject.Find("HUD/Item/BGCamera").GetComponent<UIDragCamera>();
            nextOutput = GameObject.Find("HUD/Item/ItemBG/RearDrive/DrvClpPCR");
            captionCollection = GameObject.Find("HUD/Item/ItemBG/LettingFlag");
            queryCache = GameObject.Find("HUD/Item/LottingOff");
            // LottingOff may be absent, so it is resized only if found. OpenItemShop later checks
            // it as well.
            if (queryCache != null)
            {
                gsImage.ResizeChild(queryCache.transform, "LT_downbtnline_sp");
            }
            btn[0] = GameObject.Find("HUD/Item/ItemBG/TapToggle").GetComponent<UISlicedSprite>();
            btn[1] = GameObject.Find("HUD/Item/ItemBG/PACCageLockON").GetComponent<UISlicedSprite>();
            btn[2] = GameObject.Find("HUD/Item/ItemBG/Cam_FullScr").GetComponent<UISlicedSprite>();
            btn[3] = GameObject.Find("HUD/Item/ItemBG/CamZoom").GetComponent<UISlicedSprite>();
            btn[4] = GameObject.Find("HUD/Item/ItemBG/DecoyFlux").GetComponent<UISlicedSprite>();
            bto[0] = GameObject.Find("HUD/Item/ItemBG/TxFrqInTA").GetComponent<UILabel>();
            bto[1] = GameObject.Find("HUD/Item/ItemBG/L-Img_Out").GetComponent<UILabel>();
            bto[2] = GameObject.Find("HUD/Item/ItemBG/L-Std-bk").GetComponent<UILabel>();
            bto[3] = GameObject.Find("HUD/Item/ItemBG/L-OverdrvApply").GetComponent<UILabel>();
            bto[4] = GameObject.Find("HUD/Item/ItemBG/L-Dev_TA").GetComponent<UILabel>();
            // The labels are filled by gsText before SetTabPosition lays out the tabs, and the
            // general shop and sub-menus are set up only after that.
            gsText.SetTabButton_Item(bto);
            SetTabPosition();
            InitGeneralShop();
            FindSubMenmuGameObj();
        }

        // check screen size
        float baseRatio = 9.0f / 16.0f;
        float screenRatio = (float)Screen.width / (float)Screen.height;
        float gap = screenRatio - baseRatio;
        // Example: a 768x1024 screen gives 0.75 against the base ratio of 0.5625, so gap is 0.1875
        // and is at least 0.0965. The HUD x then becomes -1.910 + -1.910*(0.1875/1.881), about
        // -2.100, which pushes the HUD further left on wider screens.
        if (gap >= 0.0965f)
        {
            Vector3 newPos = new Vector3(-1.910f, -51.8f, 31837f);
            newPos.x = newPos.x + newPos.x * (gap / 1.881f);
            nameCount.transform.localPosition = newPos;
        }
        else
        {
            // On a screen near 9:16, such as 1080x1920, scaleX is 1.0 and shift is 1.3. Each
            // stored x such as bth.x then moves past the matching object's x by 1.3 times their
            // difference, and btq keeps the scale for later use.
            float scaleX = screenRatio / baseRatio;
            float shift = 2.3f - scaleX;
            Vector3 fit = new Vector3(scaleX, 16.748f, 21975f);
            childFilter.transform.localScale = fit;
            nextQuery.transform.localScale = fit;
            nextOutput.transform.localScale = fit;
            captionCollection.transform.localScale = fit;

            bth = new Vector3(bth.x - (bth.x - nextOutput.transform.localPosition.x) * shift, bth.y, bth.z);
            bti = new Vector3(bti.x - (bti.x - captionCollection.transform.localPosition.x) * shift, bti.y, bti.z);
            btj = new Vector3(btj.x - (btj.x - captionCollection.transform.localPosition.x) * shift, btj.y, btj.z);

            btq = fit;
        }
        // visible
        idPosition.SetActiveRecursively(true);
        queryInstance.SetActiveRecursively(true);
        nameEnabled.SetActiveRecursively(false);
        dataCount.SetActiveRecursively(false);
        // game data
        GameObject globalObj = GameObject.Find("appManager");
        // Unity's bool conversion is false both for null and for a destroyed object, so thumbnail
        // assets are loaded only when appManager exists.
        if((bool)globalObj)
        {
            globalObj.GetComponent<GlobalData>().LoadThumNailAsset();
        }

        btp = Shader.Find("NGUI/UI-2sided-AlphaSmoothMask");
        bta = GetCustomInfo();
        btk = NxSoundMgr.CreateObject();
    }
    void Start()
    {
        btc = GameObject.Find("TtFullHitRig/TtFrameAnchor").GetComponent<AvataControl>();
        {
            // bsz stays null when no ShortTimeMessage object exists, and the back-key handling in
            // Update allows for that.
            GameObject go = GameObject.Find("ShortTimeMessage");
            if ((bool)go)
            {
                bsz = go.GetComponent<ShortTimeMessage>();
            }
            else
            {
                bsz = null;
            }
        }
        { //portrait
            GameObject go = GameObject.Find("PortraitMgr");
            if ((bool)go)
            {
                bwr = go.GetComponent<PortraitMgr>();
            }
        }
        {
            GameObject go = GameObject.Find("HUD/Item/ItemBG/BG");
            if ((bool)go)
            {
                bsl = go.GetComponent<UITexture>().material;
            }
        }
        // The first Update step runs once Time.time passes about 1.1 seconds.
        btd = 1.111f;

        valuesMap = GameObject.Find("UnlockList_Spr_Frame/UnlockList_Back");
        // Hides the back, behaviours-back and news parts of the unlock frame until they are
        // needed.
        valuesMap.SetActiveRecursively(false);
        namesCache = GameObject.Find("UnlockList_Spr_Frame/_CatBehaviorsBack");
        namesCache.SetActiveRecursively(false);
        childVersion = GameObject.Find("UnlockList_Spr_Frame/UnlockList_News");
        childVersion.SetActiveRecursively(false);

        childLock.GetComponent<UISpringKiller>().SetDragScale(new Vector2(-7.6f, -150.0f));

        // Opens the first tab with no sender.
        BtnProc_Tab(null);
    }
    void FixedUpdate()
    {
        // Item animation advances with the fixed time step, apart from the frame-rate-driven
        // Update.
        ItemUpdate(Time.fixedDeltaTime);
    }
    void Update()
    {
        {
            // With any value other than the marker, btd is a deadline, and this branch acts only
            // after Time.time has passed it.
            if (btd != 2.222f)
            {
                float cx = btd - Time.time;
                if (cx < 0.001f)
                {
                    // Active_UIAnimation(true) always enables the animation and returns true, so
                    // this branch runs on each expired deadline.
                    if (Active_UIAnimation(true))
                    {
                        // When nothing is unlocked and no network load is running, the unlock
                        // state is requested and the next check waits 5 seconds. While a load is
                        // running, the check polls every 0.1 seconds instead.
                        if (bsw.Count == 0 && !bsc.isLoading)
                        {
                            RequestClosetUnlockState();
                            btd = Time.time + 5.0f;
                        }
                        else if (bsw.Count == 0)
                        {
                            btd = Time.time + 0.1f;
                        }
                        else
                        {
                            // The first pass after bsw fills copies any pending bte into bsp and
                            // waits one more second. The pass after that turns on the cameras and
                            // opens the category.
                            if (bte != eITEM_STATE.IS_CLOSET)
                            {
                                bsp = bte;
                                bte = eITEM_STATE.IS_CLOSET;
                                btd = Time.time + 1.0f;
                            }
                            else
                            {
                                childLock.camera.enabled = true;
                                nextQuery.camera.enabled = true;
                                if (queryCache != null)
                                {
                                    // OpenItemShop shrinks LottingOff to zero scale, so its show
                                    // animation plays only after such a reopen.
                                    if (queryCache.transform.localScale == Vector3.zero)
                                    {
                                        queryCache.SetActiveRecursively(true);
                                        queryCache.GetComponent<Animation>().Play();
                                    }
                                }
                                // Setting the marker before calling the press handler hands Update
                                // over to input handling from the next frame onward.
                                btd = 2.222f;
                                if (bso == eITEM_CATEGORY.CSI_CLOSET)
                                    OnClosetPress();
                                else if (bso == eITEM_CATEGORY.CSI_EQUIP)
                                    OnEquipPress();
                                else if (bso == eITEM_CATEGORY.CSI_STAGE)
                                    OnStagePress();
                                else if (bso == eITEM_CATEGORY.CSI_GENERAL)
                                    OnGeneraPress();
                                else if (bso == eITEM_CATEGORY.CSI_SPECIAL)
                                    OnSpecialPress();
                                else if (bso == eITEM_CATEGORY.CSI_VOICE)
                                    OnVoicePress();
                            }
                        }
                    }
                    else
                    {
                        btd = Time.time + 0.1f;
                    }
                }
            }
            else if (btd == 2.222f)
            {
                if (childFilter.active)
                {
                    // back btn util
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						// While a short-time popup is showing, the back key does nothing here. bsz
						// is null when no ShortTimeMessage object was found in Start, and then the
						// popup test is skipped.
						if (bsz == null || !bsz.isPopup() ) 
						{
							// The back key closes only the first open layer, checking in order the
							// unlock list (child 2), the frame (child 1), the billboard (child 0)
							// and then the item screen itself. Only the first two layers call
							// PreUnEquip.
							if (variableDisposed.transform.GetChild(2).gameObject.active) {
								variableDisposed.SetActiveRecursively(false);
								PreUnEquip();
							}else if (rootHandler.transform.GetChild(1).gameObject.active) {
								rootHandler.SetActiveRecursively(false);
								PreUnEquip();
							} else if (nextUri.transform.GetChild(0).gameObject.active) {
								nextUri.SetActiveRecursively(false);
							} else if (idPosition.active) {
								btk.Play("SE_button_tap");

								// The SurfingBox on UI_WebView_Notice is looked up only the first
								// time it is needed, and the lookup is retried while it stays
								// null.
								if (bsn == null) {
									GameObject obj = GameObject.Find("HUD/UI_WebView_Notice");
									if (obj != null) {
										bsn = obj.GetComponent<SurfingBox>(); 
									}
								}

								// When the item screen was opened as a pester from the surfing box,
								// the back key goes back there instead of closing the item screen.
								if (bsn == null || !bsn.SurfingCamera.active || bsn.profilePester == false) {
									InActive_Item_UI();
									// Records the list for the category being closed in bud.
									// General and voice both use bxe. OpenItemShop later refreshes
									// from bud only when it is set.
									switch (bso) {
									case eITEM_CATEGORY.CSI_CLOSET: bud = btz; break;
									case eITEM_CATEGORY.CSI_EQUIP: bud = bua; break;
									case eITEM_CATEGORY.CSI_STAGE: bud = bub; break;
									case eITEM_CATEGORY.CSI_GENERAL: bud = bxe; break;
									case eITEM_CATEGORY.CSI_SPECIAL: bud = buc; break;
									case eITEM_CATEGORY.CSI_VOICE: bud = bxe; break;										
									}
								} else {
									bsn.ComebackBlog();
								}
							}
						}
					}

                    // While the item view is active, every category except general repositions its
                    // items every frame.
                    if (bso != eITEM_CATEGORY.CSI_GENERAL)
                    {
                        RepositionItem(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides both item cameras and schedules the Update step ftime seconds from now. That step
    /// turns the cameras back on when it runs.
    /// </summary>
    public void SetCamera_OnAirTime(float ftime)
    {
        childLock.camera.enabled = false;
        nextQuery.camera.enabled = false;
        btd = ftime + Time.time;
    }
    /// <summary>
    /// With false, refuses and returns false while the HUD animation plays. Otherwise it sets the
    /// animation's enabled flag and returns true.
    /// </summary>
    public bool Active_UIAnimation(bool enalbed)
    {
        Animation an = nameCount.GetComponent<Animation>();
        if (enalbed == false)
        {
            if (an.isPlaying)
                return false;
        }
        an.enabled = enalbed;
        return true;
    }

    public void OpenItemShop()
    {
        // Clearing bxj comes first in the reopen sequence.
        bxj = false;
        {
            // camera setting
            childLock.camera.enabled = false;
            nextQuery.camera.enabled = false;
            // view tree
            idPosition.SetActiveRecursively(true);
            nameEnabled.SetActiveRecursively(false);
            dataCount.SetActiveRecursively(false);
            if (queryCache != null)
                queryCache.transform.localScale = Vector3.zero;
            // clear objects
            HideAllSubMenugGameObj();
            // Makes the reopen go through Update's one-second bte step before the category is
            // shown again.
            bte = eITEM_STATE.IS_STAGE;
            ClearEquipInfos();
            // replace closet
            if (bso == eITEM_CATEGORY.CSI_GENERAL || bso == eITEM_CATEGORY.CSI_SPECIAL)
            {
                RefreshGeneralObject();
            }
            else if (bsw.Count > 0 && bud != null)
            { 
                RefreshItem();
            }
            // view time
            SetCamera_OnAirTime(0.007f);
        }
        {
            Animation an = nameCount.GetComponent<Animation>();
            an.enabled = true;
            an.Play();
            if (bwa == null)
            {
                CreateCostumePanel();
            }
            btb = GlobalData.myAccountInfo.reasonInstance;
            string qry = GlobalData.myAccountInfo.queryToken;
            if (bwe == null)
            {
                bwe = new List<int>();
            }
            bwe.Clear();
            int max = qry.Length;
            if (max > 16)
                max = 16;
            // Reads the first 16 characters as two-digit pairs and skips any pair that does not
            // parse. For example, "0312ab07" gives 3, 12, 7. An odd trailing character is dropped,
            // so "031" gives only 3.
            for (int i = 0; i + 1 < max; i += 2)
            {
                string ch = qry.Substring(i, 2);
                int result;
                if (int.TryParse(ch, out result))
                {
                    bwe.Add(result);
                }
            }
        }
        {
            GlobalMusicManager.Instance.OpenVoice(eVOICE.MUSIC, 0.05f);
            ADBrix.Retention(ADBrix.EADBrixRetention.Retention03Day);

            // Asks GlobalData.PHM for the inventory on every open.
            GlobalData.PHM.RequestInventory();
        }
    }

    /// <summary>
    /// Rebuilds btz and bsw from the same rule: an item counts as held when its dataCount is 0 or
    /// buo holds its code. Update treats an empty bsw as still waiting for unlock state, so this
    /// clear restarts that wait until items are found.
    /// </summary>
    void ClosetUpdate()
    {
        btz.Clear();
        bsw.Clear();
        buc.Clear();
        {
            // Starts at index 1, so the entry at index 0 of bty is never considered.
            for (int i = 1; i < bty.Count; ++i)
            {
                ItemBOX box = bty[i];
                if (box.dataCount == 0 || buo.ContainsKey(box.iItemCode))
                {
                    btz.Add(box);
                    bsw.Add(box.iItemCode);
                }
                // buc is filled independently of the held test: any box with an equip image path
                // is added, held or not.
                if (box.strEquipImagePath != null)
                    buc.Add(box);
            }

            // Then looks up codes 10000 to 11999 in btx with the same two rules. Codes missing
            // from btx are skipped.
            for (int i = 10000; i < 12000; i++)
            {
                ItemBOX box = new ItemBOX();
                if (btx.TryGetValue(i, out box))
                {
                    if (box.dataCount == 0 || buo.ContainsKey(box.iItemCode))
                    {
                        btz.Add(box);
                        bsw.Add(box.iItemCode);
                    }
                    if (box.strEquipImagePath != null)
                        buc.Add(box);
                }
            }
            // btz is handed to SortLowerCostumeItem only after both passes have filled it.
            SortLowerCostumeItem(btz);
        }
    }
}
