/*
 * Declares the instance and static state of the GamePlay MonoBehaviour, which the other
 * declarations of this partial class read and write. Tuning values are compile-time constants.
 * Public fields are serialized by Unity and can be assigned in the Inspector. Everything else is
 * private runtime state, held in UI widgets, AudioSources, AssetBundles and objects of types such
 * as KeyNote, ReplayManager and ClubPlayInfo. No field has an initializer, so at creation
 * references and arrays are null, numbers are zero, bools are false and Vector3 fields are (0,0,0)
 * until some method assigns them.
 */
using System;
using UnityEngine;

public partial class GamePlay : MonoBehaviour {
	/// <summary>
	/// These fractional values are const, so they cannot be changed from the Inspector or at
	/// runtime, and a new value needs a rebuild; they range from 0.07 up to 0.45.
	/// </summary>
	private const float idPosition = 0.07f;
	private const float nameEnabled = 0.12f;
	private const float dataCount = 0.15f;
	/// <summary>
	/// childLock and nextQuery both hold 0.25, but as separate constants each can be retuned
	/// without affecting the other.
	/// </summary>
	private const float childLock = 0.25f;
	private const float nextQuery = 0.25f;
	private const float childFilter = 0.17f;
	private const float queryInstance = 0.23f;
	private const float lastColor = 0.28f;
	private const float lastWindow = 0.32f;
	/// <summary>
	/// nextContainer and pathInstance share 0.35 in the same way, and changing one leaves the other
	/// at its value.
	/// </summary>
	private const float nextContainer = 0.35f;
	private const float pathInstance = 0.35f;
	private const float reasonMap = 0.45f;
	/// <summary>
	/// Because this int is const, every use reads the literal directly, and no instance can hold a
	/// different value.
	/// </summary>
	private const int eow = 10007;
	/// <summary>
	/// Kept as one const string so every use refers to the same text, and a change here reaches all
	/// of them at the next build.
	/// </summary>
	private const string eox = "gamemain_result_star_icon";
	/// <summary>
	/// Unity's AsyncOperation exposes isDone and progress, and this field stays null until an
	/// operation is stored in it.
	/// </summary>
	private AsyncOperation eoy;
	/// <summary>
	/// A loaded AssetBundle, here and in epb, fce, fch and feb, stays in memory until Unload is
	/// called on it, even if the field is later overwritten or set to null.
	/// </summary>
	private AssetBundle eoz;
	private GameObject epa;
	private AssetBundle epb;
	private bool epc;
	private bool epd;
	/// <summary>
	/// The list is not created here, so calling Add or Count on epe before a method assigns it
	/// throws NullReferenceException.
	/// </summary>
	private System.Collections.Generic.List<CharacterData> epe;
	/// <summary>
	/// Public GameObject fields such as epf, epg and epj are serialized by Unity and can be set in
	/// the Inspector; left unassigned they compare equal to null.
	/// </summary>
	public GameObject epf;
	public GameObject epg;
	private CharacterData eph;
	private CharacterData epi;
	public GameObject epj;
	private float variableDisposed;
	private bool epk;
	private float valuesMap;
	private float rootHandler;
	/// <summary>
	/// Vector3 is a struct, so these eighteen positions across three lines start at (0,0,0) rather
	/// than null, and assigning one to another copies its value.
	/// </summary>
	private Vector3 epl, epm, epn, epo, epp, epq;
	private Vector3 epr, eps, ept, epu, epv, epw;
	private Vector3 epx, epy, epz, namesCache, nextUri, childVersion;
	private Vector3 outputEnabled;
	private float eqa;
	private Vector3 nameCount;
	private float eqb;
	private Vector3 nextOutput, captionCollection;
	private float eqc;
	private float eqd, eqe, eqf, eqg, queryCache;
	private float propStoreToken, queryToken;
	/// <summary>
	/// eqh through eqk start at 0, and eql through eqn on the next line start at false.
	/// </summary>
	private int eqh, eqi, eqj, eqk;
	private bool eql, eqm, eqn;
	private Vector3 eqo;
	/// <summary>
	/// The zero value of Unity's TouchPhase is Began, so eqp reads as Began until it is first
	/// assigned.
	/// </summary>
	private TouchPhase eqp;
	public GameObject eqq, eqr, eqs;
	public UIAtlas eqt;
	public GameObject equ;
	public GameObject eqv;
	public GameObject eqw;
	public GameObject eqx;
	public GameObject eqy;
	public GameObject eqz;
	public GameObject era;
	public GameObject erb;
	public GameObject erc;
	public GameObject erd;
	public GameObject ere;
	public GameObject erf;
	public GameObject erg;
	public GameObject erh;
	public GameObject eri;
	public GameObject erj;
	public GameObject erk;
	public GameObject erl;
	public GameObject reasonInstance;
	public GameObject versionInstance;
	public GameObject parentOptions;
	private Transform erm;
	private Transform ern;
	private Transform ero;
	private float erp;
	/// <summary>
	/// The KeyNoteNode and KeyNote lists are separate collections, and both stay null until
	/// created.
	/// </summary>
	private System.Collections.Generic.List<KeyNoteNode> erq;
	private System.Collections.Generic.List<KeyNote> err;
	/// <summary>
	/// The GameObject and UISprite arrays have no length here, because their sizes come from
	/// whatever allocates them, and indexing one before that throws NullReferenceException.
	/// </summary>
	private GameObject[] ers;
	private UISprite[] ert;
	private GameObject[] eru;
	private GameObject[] erv;
	private GameObject[] erw;
	private int erx;
	private int ery;
	private GameObject reasonDisposed, sessionHandle, previousWrapper;
	private GameObject uriMap;
	private int erz;
	private float[] esa;
	private GameObject propStoreEnabled, valuesHeader, sessionMap, versionCount, lockID, nextLine;
	private GameObject keywordsInitialized, urlCollection, parentPropStore;
	private GameObject windowHeader, currentAddress, idHandle, dataInstance, previousData;
	private GameObject childTimer, messageMap, rootLock, childLine;
	private GameObject parentColor, cancelHandle, pathID;
	private GameObject captionPosition;
	private GameObject propStoreCache, valuesToken, previousColor, idAvailable, generatorAvailable, lineMap;
	private GameObject idID;
	private Transform esb, esc, esd;
	private UILabel ese, esf, esj;
	private UILabel[] esg;
	private UISprite[] esh;
	private UISprite esk;
	private Vector3[] esi;
	private Transform esl;
	private UISlider esm;
	private CameraManager esn;
	private NoteSheet eso;
	private SFParser esp;
	/// <summary>
	/// These three lines declare twenty-three individually named AudioSource fields, all null until
	/// assigned, and the eto array below them is a separate field with its own lifetime.
	/// </summary>
	private AudioSource esq, esr, ess, est, esu, esv, esw;
	private AudioSource esx, esy, esz, eta, etb, etd, ete, etf, etg;
	private AudioSource eth, eti, etj, etk, etl, etm, etn;
	private AudioSource[] eto;
	private int etp;
	private NxSoundMgr etq;
	/// <summary>
	/// Reading a missing key through the indexer throws KeyNotFoundException, while TryGetValue
	/// returns false; the same holds for fci and fcj.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, AudioSource> etr;
	private GameObject currentLog;
	private float ets, ett;
	private bool etu;
	private ParticleSystem etv;
	private UILabel etw;
	private float etx, ety, etz, eua;
	private float eub, euc, eud;
	private int eue, euf, eug, euh, eui, euj, euk, eul, eum, eun, euo, eup, euq, eur, eus;
	private int eut, euu, euv, euw;
	private string eux, euy, euz, eva, evb, evc;
	private int evd, eve, evf;
	private UITexture evg, evh, evi, evj;
	private Texture evk, evl;
	/// <summary>
	/// Enum fields start at their zero-valued member, so evm and evn hold whichever GAMEMODE and
	/// GAMESTATE member equals 0 until they are set.
	/// </summary>
	private GAMEMODE evm;
	private GAMESTATE evn;
	private Transform evo, evp, evq, evr, evs, evt, evu;
	private Vector3 evv;
	private float evw;
	private float evx;
	private Vector3 evy, evz;
	private float ewa, ewb;
	private Transform ewc, ewd, ewe, ewf;
	private GameObject previousLine, childManager, rootSyncObject;
	private float ewg;
	private Transform ewh, ewi;
	private float ewj, ewk, ewl;
	private bool ewm, ewn, ewo;
	private ReplayManager ewp;
	private byte[] ewq;
	private string ewr;
	private float ews, ewt, ewu;
	private int ewv;
	private bool eww;
	private int ewx, ewy, ewz, exa, exb, exc;
	private float exd, exe, exf, exg, exh, exi;
	private bool exj;
	private float exk, exl, exm, exn, exo, exp, exq, exr;
	private GameObject userDataCache;
	private float exs;
	private int ext;
	private int exu;
	private int exv;
	private int exw;
	private int exx;
	private UISprite exy, exz, eya, eyb, eyc;
	private Animation eyd;
	private Animation eye;
	private Transform eyf;
	private float eyg;
	private float eyh;
	private int eyi;
	private float eyj, eyk, eyl;
	private float activeAddress;
	private float currentContainer;
	private float timerDisposed;
	private GameObject eym;
	/// <summary>
	/// Being static, eyn, eyo and lastCategory are a single copy shared by every GamePlay instance,
	/// and they keep their value after an instance is destroyed.
	/// </summary>
	private static GameObject eyn;
	private static GameObject eyo;
	private GameObject firstUserData;
	private static GameObject lastCategory;
	private GameObject categoryHandle;
	private GameObject userDataSet;
	private GameObject addressInstance;
	private GameObject previousMessage;
	private GameObject nameHandle;
	private GameObject sessionID;
	private GameObject lineSet;
	private float eyp;
	private GameObject addressID;
	private GameObject childUserData;
	private GameObject timerMap;
	private GameObject colorLength;
	private GameObject addressDisposed;
	private GameObject outputDisposed;
	private UISlicedSprite eyq;
	private GameObject lockLength;
	private float eyr, eys;
	private int eyt, eyu;
	private float eyv;
	private GameObject[] eyw;
	private UISprite[] eyx;
	private GameObject managerInstance;
	private UISlicedSprite eyy;
	private GameObject lastFont;
	private GameObject filterSet;
	private UISlicedSprite eyz;
	private UISlicedSprite eza;
	private Vector3 ezb;
	private int ezc;
	private int ezd;
	private int eze;
	private int ezf;
	private bool ezg, ezh, ezi, ezj, ezk;
	private GameObject handlerCount;
	private GameObject uriDisposed;
	private UITexture ezl;
	private UITexture ezm;
	private float ezn;
	private GameObject logCollection;
	private float ezo;
	/// <summary>
	/// DateTime is a struct whose default is DateTime.MinValue, so ezp and fbx read as that value
	/// until assigned.
	/// </summary>
	private System.DateTime ezp;
	private int ezq;
	private UILabel ezr;
	private int ezs;
	private GameObject userDataInitialized;
	private GameObject nextSession;
	private GameObject cancel;
	private GameObject lastKeywords, firstCaption, dataAvailable;
	private UILabel ezt, ezu;
	private GameObject[] ezv;
	private string ezw;
	private string ezx;
	private string ezy;
	private string ezz;
	private string faa;
	private bool fab;
	private UILabel fac;
	private bool fad;
	private bool fae;
	private bool faf;
	public UIRoulette fag;
	private UISprite fah;
	private float fai, faj, fak, fal;
	private UILabel fam;
	private UITexture fan;
	private float fao;
	private int fap, faq, far;
	private UILabel fas, fat, fau, fav, faw, fax;
	private UISlicedSprite fay;
	private bool faz, fba;
	private Material fbb, fbc;
	private int fbd, fbe, fbf;
	private string fbg;
	private bool fbh, fbi;
	private GameObject[] fbj;
	private int fbk, fbl, fbm, fbn, fbo, fbp, fbq;
	private string fbr, fbs;
	private ClubPlayInfo[] fbt;
	private ClubPlayInfo fbu;
	private ClubPlayInfo fbv;
	/// <summary>
	/// With the default comparer, string keys match ordinally and case-sensitively, so keys
	/// differing only in case are distinct entries, and Add with an existing key throws
	/// ArgumentException.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, ClubPlayInfo> fbw;
	private DateTime fbx;
	private int fby;
	public UIFont fbz;
	private float fca;
	private string fcb;
	private iCanProxy fcc;
	private LoadAssetBundleData fcd;
	private AssetBundle fce;
	private bool fcf;
	private LoadAssetBundleData fcg;
	private AssetBundle fch;
	private System.Collections.Generic.Dictionary<int, LoadingState> fci;
	private System.Collections.Generic.Dictionary<int, AudioClip> fcj;
	private AudioSource fck, fcl, fcm, fcn, fco, fcp, fcq;
	private Transform fcr;
	private float fcs, fct, fcu, fcv, fcw;
	private int fcx;
	private bool fcy;
	private float fcz;
	private float fda;
	private int fdb;
	private int fdc;
	private GameObject wrapperCollection;
	private float fdd, fde, fdf, fdg, fdh;
	private int fdi;
	private int fdj;
	private float fdk;
	private int fdl, fdm, fdn, fdo;
	private UILabel fdp;
	private bool fdq;
	private bool fdr;
	private float fds, fdt, fdu, fdv;
	private int fdw;
	private int fdx;
	private PortraitMgr fdy;
	private EResultSoundLoadState fdz;
	private LoadAssetBundleData fea;
	private AssetBundle feb;
	private float timerCache;
	private float parentVersion;
	private float activeSyncObject;
	private int fec;
	private int fed;
	private int fee;
	private int fef;
	private int feg;
	private int feh;
	private int fei;
	private int fej;
	private Vector3 fek;
	private float addressHeader;
	private float nextTimer;
	private int fel;
	private float parentCancel;
	private float keywordsLength;
	private bool fem;
	private float keywordsInstance;
	private float firstVariable;
	private int fen;
	private float logMap;
	private float childUri;
	private GameObject[] feo;
	private UISprite[] fep;
	private Vector3[] feq;
	private float[] fer;
	private int[] fes;
	private float[] fet;
	private UISprite feu;
	private UISprite[] fev;
	private float[] few;
	private float[] fex;
	private float[] fey;
	private float[] fez;
	private Camera ffa;
	private float[] ffb;
	private GameObject ffc;
	private UILabel ffd;
	private float handlerPosition;
	private float namesList;
	private float timerCollection;
	private float firstFilter;
	private int ffe;
	private int fff;
	private float firstMessage;
	private float rootData;
	private string ffg;
	private string ffh;
	private string ffi;
	private float idInstance;
	private float categoryCache;
	private int ffj;
	private int[] ffk;
	private int ffl;
	private int ffm;
	private int ffn;
	private int ffo;
	private Vector3 ffp;
	private int ffq;
	private int ffr;
	private float messageEnabled;
	private float nextData;
	private float userDataLength;
	private float currentVariable;
	/// <summary>
	/// The LONGNOTE_Slider array is null until allocated, and its elements are null until filled.
	/// </summary>
	private LONGNOTE_Slider[] ffs;
	private int fft;
	private int ffu;
	private BUBBLE_Light ffv;
	private int ffw;
	private int ffx;
	private int ffy;
	private int ffz;
	private int fga;
	private int fgb;
	private EXIT_TARGET fgc;
	private int fgd;
	private int fge;
	private string fgf;
	private float lastVariable;
	private float activeLine;
	private int fgg, fgh, fgi, fgj, fgk, fgl, fgm;
	private float nextUserData;
	private GameObject fgn;
	private UILabel fgo;
	private GameObject fgp;
	private Material fgq;
	public UITexture fgr;
	private float generatorCount;
	private GameObject fgs;
	private int fgt;
	private float idDisposed;
	private int fgu;
	private bool fgv, fgw;
	/// <summary>
	/// Elements of these Vector3 arrays can be changed in place, as in fgx[i].x = 1, but a value
	/// read into a local variable is a copy, and changing that copy leaves the array as it was.
	/// </summary>
	private Vector3[] fgx;
	private Vector3[] fgy;
	private Vector3[] fgz;
	private Vector3[] fha;
	private Vector3[] fhb;
	private GameObject fhc;
	private GameObject fhd;
	private Transform fhe;
	private float nextHandler;
	private float parentLock;
	private float parentTimer;
	private float fontAvailable;
	private float parentVariable;
	private float filterDisposed;
	private float queryLength;
	private float colorAvailable;
	private float nextCategory;
	private float timerHandle;
	private float previousSession;
	private string fhf;
	private string fhg;
	private string fhh;
	private float dataID;
	private float urlCount;
	private float windowID;
	private int fhi;
	private bool fhj;
	private ClubRankTimeScore[] fhk;
	private int fhl;
	private int fhm;
	private float handlerMap;
	private int fhn;
	private float activeMessage;
	private int fho;
	private string fhp;
	private float activeVariable;
	private string fhq;
	private int fhr;
	private Color fhs;
	private string[] fht;
	private int[] fhu;
	private System.Collections.Generic.List<ClubPlayInfo> fhv;
	/// <summary>
	/// Eight static string-to-int dictionaries, null until created; a table filled by one instance
	/// stays filled for every later instance of the class.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, int> fhw;
	private static System.Collections.Generic.Dictionary<string, int> fhx;
	private static System.Collections.Generic.Dictionary<string, int> fhy;
	private static System.Collections.Generic.Dictionary<string, int> fhz;
	private static System.Collections.Generic.Dictionary<string, int> fia;
	private static System.Collections.Generic.Dictionary<string, int> fib;
	private static System.Collections.Generic.Dictionary<string, int> fic;
	private static System.Collections.Generic.Dictionary<string, int> fid;
	// Used by PlayJudgeEffect and its helpers (GamePlay.12): effect y offsets, the UI z plane, the
	// world-to-UI scale and the hold-note spin and growth rates. Their values are not in the first commit.
	private float totalQuery, rootCall, VECTOR3_AXIS_MAX, futureAdjustment;
	/// <summary>
	/// With no initializer, these five floats and the four on the line above read 0 until assigned,
	/// so any use before that multiplies or offsets by zero.
	/// </summary>
	private float websiteJumpPoint, trackedFrameScale, angleEnabled, categoryItems, currencyDef;
	// Where GameClosing (GamePlay.15) sends the player, and the fade timer that Update (GamePlay.7) runs down before going there.
	private EXIT_TARGET currentGoState;
	private float MuscicPlayLimitTime_count;
	// Button-name tables of JumptoResult and ResultAddFriend (GamePlay.15), built on the first click and shared.
	private static System.Collections.Generic.Dictionary<string, int> jumpButtonIndex, resultButtonIndex;
}
