using UnityEngine;
using System.Collections;
using LitJson;
using System.Diagnostics;
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;



//전역변수

public partial class GlobalData : MonoBehaviour
{
    /// <summary>
    /// Filled by LoadUserPropertyTable during Awake, which appends to its nine lists without
    /// clearing them first; until Awake has run, those lists are empty.
    /// </summary>
    public static UserProperties           sesGetProperty = new UserProperties();
    
    /// <summary>
    /// Set once during type initialization by casting the number from
    /// j.SelectionStream.ShowForm(17703); nothing in this class assigns it again.
    /// </summary>
    public static ePLATFORM_TYPE           plType = (ePLATFORM_TYPE)j.SelectionStream.ShowForm(17703);

    public const int                       gladdam       = 73; //id길이//n63 n=63자리

    //server
    public const string                    glLocalSvrURI = "http://game-server.example:18080/server.php";
    public const string                    glLiveSvrURI  = "http://game-server.example:18080/server.php";


    //Debug
    public const string                    glLiveSvrInfo = "taiwanLive";
    public const PlayHeartManager.LOGIN_TYPE glLoginType = PlayHeartManager.LOGIN_TYPE.FACEBOOK;
    public const bool                      glDebugMode   = false;

    public const string                    glDescKey       = "TaiwanDesc";
    public const string                    glBeginInfoFile = "beginInfo.xml";
    public const string                    glDataFolder    = "/iStarMData/";

    // 가이드
    public const string                    guideGirlID     = "1429741773372866";
    public const string                    guideGirlName   = "Guide Girl";
    public const string                    guideGirlImage  = "1429741773372866_136350859351457d71273e5.jpg";
    public const string                    guideBoyID      = "1432096301911392";
    public const string                    guideBoyName    = "Guide Boy";
    public const string                    guideBoyImage   = "1432096301911392_13657541775167c141b2c44.jpg";

    // server address
    public static string                   loginSvrURI;
    /// <summary>
    /// These addresses stay null until LoadBeginInfo reads them. mainSvrURI heads a fallback chain:
    /// the login, resource, chat and sub-chat addresses take an earlier address when their own node
    /// is absent.
    /// </summary>
    public static string                   mainSvrURI;
    public static string                   resourceSvrURI;
    public static string                   chatSvrURI;
    public static string                   subChatSvrURI;
    /// <summary>
    /// When its node is absent, webLinkURL1 becomes null. The others fall back to texts from
    /// j.PaneLoader, and webLinkURL3 falls back to the defaultLink text.
    /// </summary>
    public static string                   webLinkURL1;
    public static string                   webLinkURL2;
    public static string                   webLinkURL3;
    public static string                   webLinkURL4;
    public static string                   webLinkURL5;
    public static string                   webLinkURL6;
    public static string                   webLinkURL7;
    public static string                   webLinkURL8;

    // local path
    public static string                   rootDataPath;
    /// <summary>
    /// Each of photoPath through cachePath is rootDataPath plus a fixed suffix, set by
    /// InitDataPath. CreateUserDirectories later rewrites userDataPath, userSavePath and
    /// userConfigPath to per-account folders.
    /// </summary>
    public static string                   photoPath;
    public static string                   downloadPath;
    public static string                   userDataPath;
    public static string                   userSavePath;
    public static string                   userConfigPath;
    public static string                   passwordPath;
    public static string                   tokenPath;
    public static string                   loginIdPath;
    public static string                   cachePath;
    /// <summary>
    /// Both resource URIs are built at the end of a completed LoadBeginInfo from resourceSvrURI and
    /// stay null before then.
    /// </summary>
    public static string                   resourceListURI;
    public static string                   resourceVersionURI;

    /// <summary>
    /// Written only by LoadBeginInfo, which sets it in both branches whenever the file is read.
    /// </summary>
    public static bool                     isReviewMode;
    /// <summary>
    /// Starts as the j.PaneLoader text and is replaced only when the begin-info file has the
    /// matching node.
    /// </summary>
    public static string                   marketURL      = j.PaneLoader.ShowForm(22741);
    /// <summary>
    /// Keeps this type-initialization value unless LoadBeginInfo finds its node.
    /// </summary>
    public static bool                     useLogServer   = j.SelectionStream.ShowForm(17719) != 0;
    public static string                   sessionKey     = null;
    public static string                   lastRequestURL = null;
    

    // clientTable
    public static int                      CHARACTER_MESH_TALBE_TOTAL_COUNT = j.SelectionStream.ShowForm(17707);
    public static int                      CLIENT_STRING_TABLE_TOTAL_COUNT  = j.SelectionStream.ShowForm(17711);
    public static int                      CASH_PRICE_TABLE_TOTAL_COUNT     = j.SelectionStream.ShowForm(17715);
    public static int[]                    characterRemainTimeArray      = new int[8];           //8개의 캐릭이 가지고 있는 획득시간 기록용[0]기본 1~7 획득
    /// <summary>
    /// Eight slots, the same length as characterRemainTimeArray.
    /// </summary>
    public static int[]                    characterCurrentTimeArray     = new int[8];
    /// <summary>
    /// Created in Awake before ProcessMenuItem, which reads its idPosition rows. IsSetItem and
    /// IsOnePieceItem look up mesh data through it.
    /// </summary>
    public static CharacterMeshTable       cmData;
    public static ClientStringTable        csrData;
    public static CashPriceTable           cpData;
    public static ChangePartsItemMeshTalbe cp_iData;
    public static CharacterBlinkEyeTable   cbeData;
    /// <summary>
    /// Awake starts the face-blink download through this loader, and SetFaceBlinkPars stores the
    /// downloaded bundle in FaceBlinkBundle.
    /// </summary>
    public static LoadAssetBundleData      LoadFaceBlinkData;
    /// <summary>
    /// Null until the download callback runs; UnloadAllAssetBundles unloads it only when it is set.
    /// </summary>
    public static AssetBundle              FaceBlinkBundle;
    /// <summary>
    /// Assigned only by SetCharacterParts; UnloadAllAssetBundles unloads it when it is not null.
    /// </summary>
    public static AssetBundle              CharacterPartsbundle;

    // 친추
    public static List<SFriendData>        friendList      = new List<SFriendData>();                      //친구 리스트
    public static BetterList<SFriendData>  invitedList     = new BetterList<SFriendData>();                // 친구 요청
    public static List<SFriendData>        orderList       = new List<SFriendData>();                      // 친구 주문
    public static int                      friendAmount    = 0;                                            //친구 수

    // 로그인
    public static System.DateTime          LoginFinishTime = new System.DateTime();
    public static int                      isSupport       = 0;

    //로그인 명차[임의]
    public static NXUserData               personalInfo    = null;                 //게임 유저 데이터
    public static NxFriendData             friendInfo      = null;
    public static UserAccountData          myAccountInfo   = null;                 //계정 데이터 - 마이페이지 ui용
    public static UserAccountData          listAccountInfo = null;                 //계정 데이터 - 리스트에 아이디가 변경되어서 들어 잇으니 , 임의
    public static List<UserAccountData>    beforeList = new List<UserAccountData>();// 월드 친구
    /// <summary>
    /// gqa, gqv, LoadUserPhoto and SearchUserAccountData index this list. Neither Awake nor
    /// ResetLoginData clears it.
    /// </summary>
    public static BetterList<UserAccountData> worldList = new BetterList<UserAccountData>();
    public static List<UserAccountData>    beforeWorldList  = new List<UserAccountData>();// 월드 랭킹

    public static BetterList<UserAccountData> writeList  = new BetterList<UserAccountData>();

    
    // 방송
    public static BROADCAST_INFO            BroadCastInfo   = new BROADCAST_INFO();

    //공지리스트
    public static List<string>             NoticeActiveList = new List<string>();

    // 초대 쪽지 정보
    public static DataProtocol             dataProtocol = null;
    
    //path
    public static string parentPropStore = string.Empty;
    public static string windowHeader    = string.Empty;
    public static string currentAddress;

    /// <summary>
    /// General-purpose values. Those without an initializer start at their type defaults; most from
    /// workInt7 onward take starting values from j.SelectionStream at type initialization.
    /// </summary>
    public static int     workInt1;
    public static float   workFloat1;
    public static int     workInt2;
    public static float   workFloat2;
    public static float   workFloat3;
    public static int     workInt3;
    public static string  workText1;
    public static int     workInt4;
    public static float   workFloat4;
    public static bool    workFlag1;
    public static int     workInt5;
    public static int     workInt6;


    // 초대 쪽지 정보
    public static string            dataInstance    = null;                   // 한번 보낸 대상은 또 보내지 못하도록 기억할 아이디정보
        

    // 속삭이기 정보
    public static int               WriteTargetID;


    // 월드친구 (야매 DB)
    public static Dictionary<int,string> worldFriendInfo    = null;
    public static float                  WBeforeTime        = 0.25f;

    // 뉴스
    public static int                EventIsShow  = 0;                         // 이벤트 팝업을 한번이라도 보여줬는지 체크한다


    // 월드랭킹
    public static Dictionary<int,int> worldRankingInfo    = null;

    // 푸터
    public static List<SelectMusic.PlayScoreInfo> BeforeFooterInfo = null;    //  서버 주고 받는거 한프레임 줄인다

    // 노래
    public static List<string>      DownloadSongList = new List<string>();


    public static int      worldRankingIndex;                                 // 월드 랭킹 인덱스   
    public static float    BeforeStatus = 0.25f;                              // 서버 프로토콜 액션 타임

    // 스케줄 관련
    public static MemoryStream MS     = null;
    /// <summary>
    /// Added as a component in Awake. ResetLoginData, AddChannelUser and the point and level
    /// helpers call it without a null check, so they need Awake to have run first.
    /// </summary>
    public static PlayHeartManager PHM                       = null;        //PHM
    public static CharacterPartsManager CPM                  = null;        //CPM
    public static RalteNo.Plugin ADdata;    //AD
    /// <summary>
    /// ResetLoginData sets it back to a j.SelectionStream value.
    /// </summary>
    public static int _upId                           = 0;            //ID
    public static int queryNumber                     = 0;            //예약번호
    public static int _upMsgTime                      = 0;            //현재메시지가 나온 시간  
    public static bool Premium                        = false;        //프리미엄
    public static int GetGold                         = 0;            //획득 골드
    public static int GetAP                           = 0;            //획득 AP


    // 튜토리얼
    public static string       beTutorialRankingTime        = null;        //튜토리얼 랭킹 체크 시간
    public static int        rankingIndex                 = 0;
    public static int        tutoPlayResult               = 0;           //튜토리얼 결과
    public static int        tutoPlayGradeNum             = 0;           //튜토리얼 등급 체크
    public static int        tutoPlayPerfectNum           = 0;           //튜토리얼 퍼펙트 체크

    /// <summary>
    /// Set by SaveTutorialState once the tutorial object is found. ShowForm compares it for states
    /// that have no node in the tutorial file.
    /// </summary>
    public static TUTORIALSCENESTATE tutorial_sceneState;

    // 미니게임, 포커스 체크 함수
    public static int       errandTime                    = 0;            //심부름 소요시간
    public static bool      isCardSelect                  = false;        //카드선택연출화면인지 체크

    // 공간관련
    public static Material  specialSpaceMaterial          = null;
    public static Material  nomalSpaceMaterial            = null;

    // 마이룸

    public static LoadAssetBundleData LoadMyRoomAB        = null;
    /// <summary>
    /// Created and loaded in Awake only while still null, so a second GlobalData reuses the first
    /// table. GetGradeText, GetAgeGroupText and the time-unit suffix texts all read from it.
    /// </summary>
    public static TextLoad    ResultTextLoad              = null;
    public static BetterList<string> myRoomAssetNameList  = null;

    /// <summary>
    /// Per-instance, unlike the other bundle fields. RequestMyRoomStageBgs creates the loader, and
    /// UnloadMyRoomStageBgs clears both fields.
    /// </summary>
    private LoadAssetBundleData LoadMyRoomStageBgs        = null;		// 	마이룸 배경 abfile
    private AssetBundle MyRoomStageBgsBundle              = null;

    // 경험치 테이블
    public static ExpTable  expTable;

    // 일일보상 관련 변수
    public static int       dailyRewardActveDayGap  = 0;     // 서버에 저장되어있는 액티브 시간의 일수차이

    #region sub variable
    /// <summary>
    /// The initial TimeSpan takes three j.SelectionStream numbers as hours, minutes and seconds.
    /// Awake replaces it, and SetServerTime replaces it again whenever the server reports its time;
    /// GetServerTime and ToLocalTime apply it.
    /// </summary>
    static private System.TimeSpan    subTimeFromSevrTime
    = new System.TimeSpan(j.SelectionStream.ShowForm(17803), j.SelectionStream.ShowForm(17807), j.SelectionStream.ShowForm(17811));    // 서버시간 - 단말기 시간
    #endregion

    // 포커스 체크
    public static bool      checkFocus           = false;        // 포커스체크
    /// <summary>
    /// ResetLoginData sets it to the current server time.
    /// </summary>
    public static System.DateTime networkFocusTime;              // 네트워크 테스트 때문에 넣음
    public static int networkPingIndex          = 0;             // 포커스 처리시 네트워크 연결이 잘 되었는지 확인하기 위해 호출 갯수 넘어주기
    public static System.DateTime lastPauseTime;

    // 채널 접속자 체크
    public static Dictionary<string, int>    totalChannelUserTable    = null;
    /// <summary>
    /// Holds the last channel name passed to AddChannelUser.
    /// </summary>
    public static string                     channelLoginTime         = null;
    /// <summary>
    /// A copy of PHM.reasonMap taken when AddChannelUser creates the channel table, before that
    /// call adds to reasonMap.
    /// </summary>
    public static int                        reloginCounter           = 0;


    // 채널 체인지 체크
    public static Dictionary<int, System.DateTime> requestChangeTable = new Dictionary<int, System.DateTime>();

    /// <summary>
    /// Maps a mesh name to its mesh index stored as text. ProcessMenuItem fills it, and IsSetItem
    /// and IsOnePieceItem parse the index back to fetch mesh data.
    /// </summary>
    public static Dictionary<string,string> prohibitionWordsTable = new Dictionary<string, string>();
    /// <summary>
    /// Cache of thumbnail materials keyed by texture name, filled by GetThumNailMaterial. Nothing
    /// here removes entries, so each texture name keeps one material for the life of the process,
    /// even across UnloadThumNailAsset.
    /// </summary>
    public static Dictionary<string, Material> myMaterials = new Dictionary<string, Material>();


    /// <summary>
    /// Read by GetMeshRightName.
    /// </summary>
    public static Dictionary<int,string> characterMeshRightTable    = new Dictionary<int, string>();
    /// <summary>
    /// ProcessMenuItem fills it from cmData, mapping mesh index to mesh name; GetMeshMaterial turns
    /// that name into a thumbnail material.
    /// </summary>
    public static Dictionary<int,string> characterMeshLeftTable     = new Dictionary<int, string>();
    public static Dictionary<int,string> characterMeshModelTable    = null;
    /// <summary>
    /// This table and the two DateTime tables below are cleared together by ResetLoginData.
    /// </summary>
    public static Dictionary<string,string> meshTableSubKeyTable    = new Dictionary<string, string>();
    public static Dictionary<string,System.DateTime> baseConectDateTimeTable = new Dictionary<string, System.DateTime>();
    public static Dictionary<string,System.DateTime> makeQueueDateTimeTable = new Dictionary<string, System.DateTime>();


    
    public static LinkedList<string>        fileQueue           = new LinkedList<string>();
    public static List<string> tileBGAttachedFileList = new List<string>();
    /// <summary>
    /// Holds song names that IsSongChecked and SetSongChecked treat as a set without duplicates;
    /// ResetLoginData clears it.
    /// </summary>
    public static List<string>      constSetSongInfoName        = new List<string>();
    /// <summary>
    /// Written to the song-color file by SaveSongColorList and replaced from it by
    /// LoadSongColorList.
    /// </summary>
    public static List<string>      constSetSongColorFilesName  = new List<string>();
    public static List<string>      constSetSongVideoFilesName  = new List<string>();
    public static int               setupProcessFlag            = 0;                            // 0: ready.., 1: setting..., 2:ok

    public static string            logPath                     = string.Empty; // captured log path

    public static int     workInt7        = j.SelectionStream.ShowForm(17831);
    public static int     workInt8        = j.SelectionStream.ShowForm(17835);
    public static bool    workFlag2       = j.SelectionStream.ShowForm(17839) != 0;
    public static bool    workFlag3       = j.SelectionStream.ShowForm(17843) != 0;
    /// <summary>
    /// isNoticeActive gates IsActiveNotice: when it is off, that method returns its fixed flag
    /// without searching NoticeActiveList.
    /// </summary>
    public static bool    isNoticeActive  = j.SelectionStream.ShowForm(17847) != 0;
    public static int     workInt9        = j.SelectionStream.ShowForm(17851);
    public static int     workInt10       = j.SelectionStream.ShowForm(17855);

    // beginInfo 옵션
    public static bool    hasOptionNode1  = j.SelectionStream.ShowForm(17859) != 0;
    public static bool    hasOptionNode2  = j.SelectionStream.ShowForm(17863) != 0;
    public static int     optionInt1      = j.SelectionStream.ShowForm(17867);
    public static int     optionInt2      = j.SelectionStream.ShowForm(17871);
    public static bool    hasOptionNode3  = j.SelectionStream.ShowForm(17875) != 0;
    public static bool    optionFlag1     = j.SelectionStream.ShowForm(17879) != 0;
    public static int     optionInt3      = j.SelectionStream.ShowForm(17883);
    public static bool    optionFlag2     = j.SelectionStream.ShowForm(17887) != 0;
    public static int     optionInt4      = j.SelectionStream.ShowForm(17891);
    public static float   optionFloat1    = j.SelectionStream.gpp(17895);
    public static int     optionInt5      = j.SelectionStream.ShowForm(17899);
    public static int     optionInt6      = j.SelectionStream.ShowForm(17903);
    public static int     optionInt7      = j.SelectionStream.ShowForm(17907);
    public static int     optionInt8      = j.SelectionStream.ShowForm(17911);
    public static int     optionInt9      = j.SelectionStream.ShowForm(17915);
    public static int     optionInt10     = j.SelectionStream.ShowForm(17919);
    public static int     optionInt11     = j.SelectionStream.ShowForm(17923);
    public static bool    optionFlag3     = j.SelectionStream.ShowForm(17927) != 0;
    /// <summary>
    /// Null until LoadBeginInfo reads its node; optionText2 behaves the same way.
    /// </summary>
    public static string  optionText1     = null;
    public static string  optionText2     = null;
    public static bool    optionFlag4     = j.SelectionStream.ShowForm(17931) != 0;
    public static bool    optionFlag5     = j.SelectionStream.ShowForm(17935) != 0;
    public static bool    optionFlag6     = j.SelectionStream.ShowForm(17939) != 0;
    public static int     optionInt12     = j.SelectionStream.ShowForm(17943);
    public static int     optionInt13     = j.SelectionStream.ShowForm(17947);
    public static bool    optionFlag7     = j.SelectionStream.ShowForm(17951) != 0;
    public static string  optionText3     = j.PaneLoader.ShowForm(22834);
    public static int     optionInt14     = j.SelectionStream.ShowForm(17955);
    public static int     optionInt15     = j.SelectionStream.ShowForm(17959);
    public static int     optionInt16     = j.SelectionStream.ShowForm(17963);
    public static bool    optionFlag8     = j.SelectionStream.ShowForm(17967) != 0;
    public static bool    optionFlag9     = j.SelectionStream.ShowForm(17971) != 0;
    public static int     optionInt17     = j.SelectionStream.ShowForm(17975);
    public static int     optionInt18     = j.SelectionStream.ShowForm(17979);
    public static int     optionInt19     = j.SelectionStream.ShowForm(17983);
    public static int     optionInt20     = j.SelectionStream.ShowForm(17987);
    public static int     optionInt21     = j.SelectionStream.ShowForm(17991);
    public static bool    optionFlag10    = j.SelectionStream.ShowForm(17995) != 0;
    public static bool    optionFlag11    = j.SelectionStream.ShowForm(17999) != 0;
    public static bool    optionFlag12    = j.SelectionStream.ShowForm(18003) != 0;
    /// <summary>
    /// Null until LoadBeginInfo finds at least one of the numbered nodes.
    /// </summary>
    public static List<string> optionTextList = null;
    public static bool    optionFlag13    = j.SelectionStream.ShowForm(18007) != 0;
    public static bool    optionFlag14    = j.SelectionStream.ShowForm(18011) != 0;
    public static bool    optionFlag15    = j.SelectionStream.ShowForm(18015) != 0;
    public static int     optionInt22     = j.SelectionStream.ShowForm(18019);
    public static bool    optionFlag16    = j.SelectionStream.ShowForm(18023) != 0;
    public static string  optionText4     = j.PaneLoader.ShowForm(22847);
    public static bool    optionFlag17    = j.SelectionStream.ShowForm(18027) != 0;
    public static int     optionInt23     = j.SelectionStream.ShowForm(18031);
    public static int     optionInt24     = j.SelectionStream.ShowForm(18035);
    public static int     optionInt25     = j.SelectionStream.ShowForm(18039);
    public static int     optionInt26     = j.SelectionStream.ShowForm(18043);
    public static int     optionInt27     = j.SelectionStream.ShowForm(18047);
    public static int     optionInt28     = j.SelectionStream.ShowForm(18051);
    public static int     optionInt29     = j.SelectionStream.ShowForm(18055);
    public static int     optionInt30     = j.SelectionStream.ShowForm(18059);
    public static int     optionInt31     = j.SelectionStream.ShowForm(18063);
    public static int     optionInt32     = j.SelectionStream.ShowForm(18067);
    public static int     workInt11       = j.SelectionStream.ShowForm(18071);
    public static string  optionText5     = j.PaneLoader.ShowForm(22858);
    public static bool    workFlag4       = j.SelectionStream.ShowForm(18075) != 0;
    public static bool    optionFlag18    = j.SelectionStream.ShowForm(18079) != 0;
    public static bool    optionFlag19    = j.SelectionStream.ShowForm(18083) != 0;
    public static int     optionInt33     = j.SelectionStream.ShowForm(18087);
    public static int     optionInt34     = j.SelectionStream.ShowForm(18091);
    public static int     workInt12       = j.SelectionStream.ShowForm(18095);
    public static bool    optionFlag20    = j.SelectionStream.ShowForm(18099) != 0;
    public static int     optionInt35     = j.SelectionStream.ShowForm(18103);
    public static int     optionInt36     = j.SelectionStream.ShowForm(18107);
    public static int     optionInt37     = j.SelectionStream.ShowForm(18111);
    public static float   optionFloat2    = j.SelectionStream.gpp(18115);
    public static float   optionFloat3    = j.SelectionStream.gpp(18119);
    public static float   optionFloat4    = j.SelectionStream.gpp(18123);
    public static float   optionFloat5    = j.SelectionStream.gpp(18127);
    public static float   optionFloat6    = j.SelectionStream.gpp(18131);
    public static int     optionInt38     = j.SelectionStream.ShowForm(18135);
    public static int     optionInt39     = j.SelectionStream.ShowForm(18139);
    public static bool    optionFlag21    = j.SelectionStream.ShowForm(18143) != 0;
    public static int     workInt13       = j.SelectionStream.ShowForm(18147);
    public static bool    workFlag5       = j.SelectionStream.ShowForm(18151) != 0;
    public static bool    workFlag6       = j.SelectionStream.ShowForm(18155) != 0;

    public static string CaptureShareImageName = string.Empty;
    public static int     workInt14       = j.SelectionStream.ShowForm(18159);
    public static int     workInt15;
    public static int     workInt16       = j.SelectionStream.ShowForm(18163);

    private AndroidJavaObject androidPlugin;

    /// <summary>
    /// Time-unit suffixes. Awake replaces entries at indices from j.SelectionStream with texts from
    /// ResultTextLoad: six in this array and five in wakeupAsyncNameList. GetPlutalString picks
    /// between the two arrays by the size of the number shown, and GetElapsedTimeString appends one
    /// more entry from this array.
    /// </summary>
    public static string[] activeAsyncNameList = new string[] { "하", "보", "노", "라", "기", "잉" };
    public static string[] wakeupAsyncNameList = new string[] { "하", "보", "노", "라", "기", "잉" };

    /// <summary>
    /// Resolved once during type initialization; GetThumNailMaterial and faceSpriteMaterial both
    /// build their materials from it.
    /// </summary>
    public static Shader thumbNailShader = Shader.Find(j.PaneLoader.ShowForm(22929));

	/// <summary>
	/// ViewStub creates one per frame row, and GetFriendOrname returns its textureData.
	/// </summary>
	public class FrameItemInfo
	{
		public string textureData;
		public int rarelityType;
	}

	/// <summary>
	/// Null until ViewStub runs in Awake, and empty when the text asset is missing; GetFriendOrname
	/// checks for null before using it.
	/// </summary>
	public static Dictionary<int, FrameItemInfo> frameItemDataTable = null;


    public static List<UserAccountData> EpisodeHightRankingList = null;    // 에피소드 내림차순 월드 리스트

    public static string myTransferData = null;     // 전직데이터를 받고있는 정보
    public static string myTransferCode = null;          // 전직 코드

    public static int addressID = 73;     //id길이//n63 n=63자리
    /// <summary>
    /// Assigned in Start rather than Awake. Code that reads it from an Awake, before this object's
    /// Start has run, sees null or an earlier instance.
    /// </summary>
    public static GlobalData instance;
    /// <summary>
    /// Non-null once a thumbnail download has started. LoadThumNailAsset uses it as its start-once
    /// guard, and UnloadThumNailAsset clears it so a new download can start.
    /// </summary>
    private static LoadAssetBundleData thumbNailLoadData;
    /// <summary>
    /// Thumbnail bundle shared by GetThumNailTexture and GetThumNailMaterial; SetThumNailTexutre
    /// replaces it when the download finishes.
    /// </summary>
    private static AssetBundle bundle;
    private static LoadAssetBundleData startVoiceData;
    /// <summary>
    /// The single clip SetMyRoomBGMAssetData takes from the room music bundle; it stays null if
    /// that bundle never loaded.
    /// </summary>
    public static AudioClip staticClip;
    /// <summary>
    /// File name under userConfigPath, used by SaveSongColorList and LoadSongColorList.
    /// </summary>
    private static string songColorListFileName = j.PaneLoader.ShowForm(22980);
    /// <summary>
    /// Key passed with the password and token to CheckJsNoteType.EncryptString and DecryptString.
    /// </summary>
    private static string encryptKey = j.PaneLoader.ShowForm(23005);

    /// <summary>
    /// Runs start-up in an order the later steps depend on. InitDataPath comes first because
    /// LoadUserPropertyTable reads a file under rootDataPath. cmData is created before
    /// ProcessMenuItem reads its rows. The three components are added to this GameObject, so
    /// dataProtocol exists before LoadBeginInfo can call it. The bundle downloads only start here
    /// and finish later through their callbacks, so the bundle fields stay null for a while after
    /// Awake returns.
    /// </summary>
    private void Awake()
    {
        InitDataPath();
        expTable        = new ExpTable();
        personalInfo    = new NXUserData();
        friendInfo      = new NxFriendData();
        myAccountInfo   = new UserAccountData();
        listAccountInfo = new UserAccountData();
        MS = null;
        // The shared lists are cleared rather than replaced, so any code holding a reference to
        // one sees it emptied.
        friendList.Clear();
        orderList.Clear();
        beforeList.Clear();
        beforeWorldList.Clear();
        cpData   = new CashPriceTable();
        cp_iData = new ChangePartsItemMeshTalbe();
        cmData   = new CharacterMeshTable();
        // The DataProtocol component gets its two fields from j values immediately after creation,
        // before anything else can use it.
        dataProtocol = gameObject.AddComponent<DataProtocol>();
        dataProtocol.nameEnabled = j.PaneLoader.ShowForm(17393);
        dataProtocol.aeo = j.SelectionStream.ShowForm(15867);
        PHM = gameObject.AddComponent<PlayHeartManager>();
        CPM = gameObject.AddComponent<CharacterPartsManager>();
        // Must follow InitDataPath, which set rootDataPath. A missing property file makes
        // StreamReader throw and stops Awake here, leaving the later steps undone.
        LoadUserPropertyTable();
        // Reads cmData, created a few lines above.
        ProcessMenuItem();
        LoadMyRoomAB = new LoadAssetBundleData();
        ProhibionWordsInit();
        cbeData = new CharacterBlinkEyeTable();
        LoadFaceBlinkData = new LoadAssetBundleData();
        // Starts the face-blink bundle download as a coroutine on this component; SetFaceBlinkPars
        // receives the result.
        StartCoroutine(LoadFaceBlinkData.Load(j.PaneLoader.ShowForm(17414), SetFaceBlinkPars));
        // Server now is UtcNow plus h hours, where h comes from j.SelectionStream.gpq. The offset
        // is therefore h minus the device's own UTC offset: on a device at UTC+2 it is h−2 hours.
        System.DateTime serverNow = System.DateTime.UtcNow.AddHours(j.SelectionStream.gpq(15871));
        subTimeFromSevrTime = serverNow - System.DateTime.Now;
        RequestMyRoomStageBgs();
        LoadThumNailAsset();
        LoadMyRoomBGAsset();
        ViewStub();
        // Keeps this GameObject, along with the components added above, alive across scene loads.
        DontDestroyOnLoad(this);
        // The text table is shared and loaded once, and it must exist before the suffix texts
        // below are read from it.
        if (ResultTextLoad == null)
        {
            ResultTextLoad = new TextLoad();
            ResultTextLoad.TextTableLoad();
        }
        // Each line writes one array slot at an index from j.SelectionStream, using the text for a
        // TextDescInfo cast from another number. Both arrays have six entries, so an index outside
        // 0 to 5 throws IndexOutOfRangeException.
        activeAsyncNameList[j.SelectionStream.ShowForm(15879)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15883));
        activeAsyncNameList[j.SelectionStream.ShowForm(15887)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15891));
        activeAsyncNameList[j.SelectionStream.ShowForm(15895)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15899));
        activeAsyncNameList[j.SelectionStream.ShowForm(15903)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15907));
        activeAsyncNameList[j.SelectionStream.ShowForm(15911)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15915));
        activeAsyncNameList[j.SelectionStream.ShowForm(15919)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15923));
        wakeupAsyncNameList[j.SelectionStream.ShowForm(15927)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15931));
        wakeupAsyncNameList[j.SelectionStream.ShowForm(15935)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15939));
        wakeupAsyncNameList[j.SelectionStream.ShowForm(15943)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15947));
        wakeupAsyncNameList[j.SelectionStream.ShowForm(15951)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15955));
        wakeupAsyncNameList[j.SelectionStream.ShowForm(15959)] = ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(15963));
    }

    /// <summary>
    /// Only publishes instance; all other set-up runs in Awake.
    /// </summary>
    private void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Needs myAccountInfo.idPosition, which is set after sign-in. With a null or empty id it
    /// returns at once and keeps the generic paths from InitDataPath. Otherwise it points
    /// userDataPath, userSavePath and userConfigPath at folders named by the id under rootDataPath,
    /// and creates the save and data folders plus one shared folder. userConfigPath is not created
    /// here; SaveTutorialState creates it when it writes a new file.
    /// </summary>
    public static bool CreateUserDirectories()
    {
        string userId = myAccountInfo.idPosition;
        if (userId == null || userId == string.Empty)
        {
            return j.SelectionStream.ShowForm(15967) != 0;
        }
        userDataPath   = rootDataPath + j.PaneLoader.ShowForm(17461) + userId + j.PaneLoader.ShowForm(17500);
        userSavePath   = rootDataPath + j.PaneLoader.ShowForm(17461) + userId + j.PaneLoader.ShowForm(17521);
        userConfigPath = rootDataPath + j.PaneLoader.ShowForm(17461) + userId + j.PaneLoader.ShowForm(6073);
        // DirectoryInfo.Create also creates any missing parent folders; the Exists checks skip
        // folders that are already there.
        DirectoryInfo dir = new DirectoryInfo(userSavePath);
        if (!dir.Exists)
        {
            dir.Create();
        }
        dir = new DirectoryInfo(userDataPath);
        if (!dir.Exists)
        {
            dir.Create();
        }
        dir = new DirectoryInfo(rootDataPath + j.PaneLoader.ShowForm(17546));
        if (!dir.Exists)
        {
            dir.Create();
        }
        return j.SelectionStream.ShowForm(15971) != 0;
    }

    /// <summary>
    /// Returns the shared state to its signed-out form: new account objects, no session key, no
    /// channel table and emptied per-login tables. PHM must already exist, because ResetData is
    /// called on it without a check. networkFocusTime is set from GetServerTime, which still uses
    /// the last offset SetServerTime stored.
    /// </summary>
    public static void ResetLoginData()
    {
        personalInfo    = new NXUserData();
        friendInfo      = new NxFriendData();
        myAccountInfo   = new UserAccountData();
        listAccountInfo = new UserAccountData();
        sessionKey = null;
        ClearChannelUsers();
        PHM.ResetData();
        _upId = j.SelectionStream.ShowForm(15975);
        dailyRewardActveDayGap = j.SelectionStream.ShowForm(15979);
        // worldRankingInfo and BeforeFooterInfo are set back to null, not just emptied, so code
        // that tests them for null treats them as not yet received.
        if (worldRankingInfo != null)
        {
            worldRankingInfo.Clear();
            worldRankingInfo = null;
        }
        if (BeforeFooterInfo != null)
        {
            BeforeFooterInfo.Clear();
            BeforeFooterInfo = null;
        }
        networkFocusTime = GetServerTime();
        tileBGAttachedFileList.Clear();
        meshTableSubKeyTable.Clear();
        constSetSongInfoName.Clear();
        makeQueueDateTimeTable.Clear();
        baseConectDateTimeTable.Clear();
        BroadCastInfo.Clear();
        PBLogManager.Clear();
    }

    /// <summary>
    /// Chooses the data root by platform. Platforms whose numbers match the first group, plus the
    /// macOS editor, use Application.dataPath plus one suffix; the second group uses
    /// persistentDataPath plus another. On any other platform rootDataPath keeps its earlier value,
    /// which is null on the first call. The paths below are then only their suffixes, because
    /// string concatenation treats null as empty.
    /// </summary>
    public static void InitDataPath()
    {
        if ((int)Application.platform == j.SelectionStream.ShowForm(15983) || (int)Application.platform == j.SelectionStream.ShowForm(15987) || (int)Application.platform == j.SelectionStream.ShowForm(15991) || Application.platform == RuntimePlatform.OSXEditor)
        {
            rootDataPath = Application.dataPath + j.PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == j.SelectionStream.ShowForm(15995) || (int)Application.platform == j.SelectionStream.ShowForm(15999))
        {
            rootDataPath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
        }
        // Each folder is the root plus a fixed suffix; CreateUserDirectories later swaps three of
        // them for per-account folders.
        photoPath      = rootDataPath + j.PaneLoader.ShowForm(17559);
        downloadPath   = rootDataPath + j.PaneLoader.ShowForm(17580);
        userDataPath   = rootDataPath + j.PaneLoader.ShowForm(17593);
        userSavePath   = rootDataPath + j.PaneLoader.ShowForm(17628);
        userConfigPath = rootDataPath + j.PaneLoader.ShowForm(17667);
        cachePath      = rootDataPath + j.PaneLoader.ShowForm(17684);
        // The log-in id, password and token files live in the device folder, read before any log-in.
        loginIdPath    = rootDataPath;
        passwordPath   = rootDataPath;
        tokenPath      = rootDataPath;
    }

    private void SetCharacterParts(WWW www)
    {
        CharacterPartsbundle = www.assetBundle;
    }

    /// <summary>
    /// Download callback for the face-blink bundle; UnloadAllAssetBundles later unloads whatever it
    /// stores.
    /// </summary>
    private void SetFaceBlinkPars(WWW www)
    {
        FaceBlinkBundle = www.assetBundle;
    }

    /// <summary>
    /// Creates a loader for the room backgrounds and starts a download coroutine. SetMyRoomStageBgs
    /// stores the bundle when it completes, and GetMyRoomStageBgTexture returns null until then.
    /// </summary>
    public void RequestMyRoomStageBgs()
    {
        LoadMyRoomStageBgs = new LoadAssetBundleData();
        StartCoroutine(LoadFaceBlinkData.Load(j.PaneLoader.ShowForm(17729), SetMyRoomStageBgs));
    }

    private void SetMyRoomStageBgs(WWW www)
    {
        MyRoomStageBgsBundle = www.assetBundle;
    }

    public void UnloadMyRoomStageBgs()
    {
        // Unloads only when SetMyRoomStageBgs has delivered a bundle. UnloadAllAssetBundles calls
        // this first, before the other null-checked unloads.
        if (MyRoomStageBgsBundle != null)
        {
            MyRoomStageBgsBundle.Unload(j.SelectionStream.ShowForm(16003) != 0);
        }
        // Both references are cleared even when no bundle ever arrived, so a later
        // RequestMyRoomStageBgs starts from an empty state.
        MyRoomStageBgsBundle = null;
        LoadMyRoomStageBgs = null;
    }

    /// <summary>
    /// Returns null both before the bundle arrives and when it holds no texture of that name; the
    /// as-cast also turns an asset of another type into null.
    /// </summary>
    public Texture GetMyRoomStageBgTexture(string textureName)
    {
        if (MyRoomStageBgsBundle != null)
        {
            return MyRoomStageBgsBundle.Load(textureName) as Texture;
        }
        return null;
    }

    /// <summary>
    /// Starts the thumbnail download only once: the null check on thumbNailLoadData stops repeat
    /// calls until UnloadThumNailAsset clears it. bundle first gets a new AssetBundle object, which
    /// SetThumNailTexutre replaces with the downloaded one.
    /// </summary>
    public void LoadThumNailAsset()
    {
        if (thumbNailLoadData == null)
        {
            thumbNailLoadData = new LoadAssetBundleData();
            bundle = new AssetBundle();
            StartCoroutine(thumbNailLoadData.Load(j.PaneLoader.ShowForm(17772), SetThumNailTexutre));
        }
    }

    private void SetThumNailTexutre(WWW www)
    {
        bundle = www.assetBundle;
    }

    /// <summary>
    /// Starts the download of the bundle that holds the room music clip; SetMyRoomBGMAssetData
    /// takes the clip out when the bundle arrives.
    /// </summary>
    private void LoadMyRoomBGAsset()
    {
        startVoiceData = new LoadAssetBundleData();
        StartCoroutine(startVoiceData.Load(j.PaneLoader.ShowForm(17813), SetMyRoomBGMAssetData));
    }

    /// <summary>
    /// Returns quietly when the download produced no bundle, leaving staticClip unchanged.
    /// Otherwise it loads the single clip by name into staticClip and unloads the bundle, passing
    /// Unload a flag from j.SelectionStream.
    /// </summary>
    private void SetMyRoomBGMAssetData(WWW www)
    {
        AssetBundle loaded = www.assetBundle;
        if (loaded == null)
        {
            return;
        }
        staticClip = loaded.Load(j.PaneLoader.ShowForm(17848)) as AudioClip;
        loaded.Unload(j.SelectionStream.ShowForm(16007) != 0);
    }

    /// <summary>
    /// Unloads the room backgrounds first, then the character-parts, face-blink and thumbnail
    /// bundles, each only when set. Only the room-background references are cleared; the other
    /// three fields keep their objects after Unload.
    /// </summary>
    public void UnloadAllAssetBundles()
    {
        UnloadMyRoomStageBgs();
        if (CharacterPartsbundle != null)
        {
            CharacterPartsbundle.Unload(j.SelectionStream.ShowForm(16011) != 0);
        }
        if (FaceBlinkBundle != null)
        {
            FaceBlinkBundle.Unload(j.SelectionStream.ShowForm(16015) != 0);
        }
        if (bundle != null)
        {
            bundle.Unload(j.SelectionStream.ShowForm(16019) != 0);
        }
    }

    /// <summary>
    /// Null while the thumbnail bundle is not loaded, and when it holds no texture of that name.
    /// </summary>
    public static Texture GetThumNailTexture(string textureName)
    {
        if (bundle != null)
        {
            return bundle.Load(textureName) as Texture;
        }
        return null;
    }

    public static void UnloadThumNailAsset()
    {
        // Unloads only a loaded bundle, so a second call does nothing. Clearing thumbNailLoadData
        // lets LoadThumNailAsset start a new download.
        if (bundle != null)
        {
            bundle.Unload(j.SelectionStream.ShowForm(16023) != 0);
        }
        bundle = null;
        thumbNailLoadData = null;
    }

    /// <summary>
    /// Reads the property XML under rootDataPath and appends nine node lists into sesGetProperty.
    /// Each node's text is split on the separator characters. The loop then takes values from a
    /// start index, moving by a step; both numbers come from j.SelectionStream. Every node must
    /// exist: SelectSingleNode returns null for a missing one, and reading its InnerText then
    /// throws.
    /// </summary>
    private void LoadUserPropertyTable()
    {
        string path = rootDataPath + j.PaneLoader.ShowForm(17877);
        StreamReader reader = new StreamReader(path);
        XmlDocument doc = new XmlDocument();
        // With XmlResolver set to null the document does not fetch external DTDs or entities while
        // parsing; the other XML loads in this class do the same.
        doc.XmlResolver = null;
        doc.LoadXml(reader.ReadToEnd());
        XmlNode root = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480));
        // ToCharArray makes every character of the separator text its own split point, so Split
        // breaks the text at any of them.
        char[] separator = j.PaneLoader.ShowForm(12370).ToCharArray();

        string[] values = root.SelectSingleNode(j.PaneLoader.ShowForm(12886)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16027); i < values.Length; i += j.SelectionStream.ShowForm(16031))
        {
            sesGetProperty.idPosition.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(12942)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16035); i < values.Length; i += j.SelectionStream.ShowForm(16039))
        {
            sesGetProperty.nameEnabled.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(17922)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16043); i < values.Length; i += j.SelectionStream.ShowForm(16047))
        {
            sesGetProperty.dataCount.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(17939)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16051); i < values.Length; i += j.SelectionStream.ShowForm(16055))
        {
            sesGetProperty.childLock.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(17960)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16059); i < values.Length; i += j.SelectionStream.ShowForm(16063))
        {
            sesGetProperty.nextQuery.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(17979)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16067); i < values.Length; i += j.SelectionStream.ShowForm(16071))
        {
            sesGetProperty.childFilter.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(12980)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16075); i < values.Length; i += j.SelectionStream.ShowForm(16079))
        {
            sesGetProperty.queryInstance.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(12969)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16083); i < values.Length; i += j.SelectionStream.ShowForm(16087))
        {
            sesGetProperty.lastColor.Add(values[i]);
        }
        values = root.SelectSingleNode(j.PaneLoader.ShowForm(12962)).InnerText.Split(separator);
        for (int i = j.SelectionStream.ShowForm(16091); i < values.Length; i += j.SelectionStream.ShowForm(16095))
        {
            sesGetProperty.lastWindow.Add(values[i]);
        }
    }

    /// <summary>
    /// Resamples source to targetWidth by targetHeight using bilinear sampling. Pixels are stored
    /// row by row, so pixel i sits in column i % targetWidth and row i / targetWidth (integer
    /// division). With targetWidth 4, i = 9 is column 1, row 2. Each ratio reduces to the
    /// j.SelectionStream.gpp value divided by the target size, since source.width cancels out.
    /// </summary>
    public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        // The mipmap flag and the mip level given to GetPixels and SetPixels come from
        // j.SelectionStream; SetPixels uses the same level as GetPixels so the array size matches.
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, j.SelectionStream.ShowForm(16099) != 0);
        Color[] pixels = result.GetPixels(j.SelectionStream.ShowForm(16103));
        float xRatio = j.SelectionStream.gpp(16107) / source.width * ((float)source.width / (float)targetWidth);
        float yRatio = j.SelectionStream.gpp(16111) / source.height * ((float)source.height / (float)targetHeight);
        for (int i = j.SelectionStream.ShowForm(16115); i < pixels.Length; i += j.SelectionStream.ShowForm(16119))
        {
            pixels[i] = source.GetPixelBilinear(xRatio * ((float)i % (float)targetWidth), yRatio * Mathf.Floor(i / targetWidth));
        }
        result.SetPixels(pixels, j.SelectionStream.ShowForm(16123));
        // Apply uploads the written pixels to the GPU; until it runs, the texture shows its
        // initial contents.
        result.Apply();
        return result;
    }

    /// <summary>
    /// Copies a width by height block starting at startX, startY into a new texture. It samples the
    /// source bilinearly at normalized coordinates x / source width and y / source height; for
    /// startX 10 on a 100-pixel-wide source, the first column samples u = 0.1. index walks the
    /// result array row by row in step with the two loops. The x, y and index steps from
    /// j.SelectionStream must therefore agree for every slot to be written exactly once.
    /// </summary>
    public static Texture2D CropTexture(Texture2D source, int startX, int startY, int width, int height)
    {
        Texture2D result = new Texture2D(width, height, source.format, j.SelectionStream.ShowForm(16127) != 0);
        Color[] pixels = result.GetPixels(j.SelectionStream.ShowForm(16131));
        float sourceWidth  = source.width;
        float sourceHeight = source.height;
        int index = j.SelectionStream.ShowForm(16135);
        for (int y = startY; y < startY + height; y += j.SelectionStream.ShowForm(16147))
        {
            for (int x = startX; x < startX + width; x += j.SelectionStream.ShowForm(16143))
            {
                pixels[index] = source.GetPixelBilinear(x / sourceWidth, y / sourceHeight);
                index += j.SelectionStream.ShowForm(16139);
            }
        }
        result.SetPixels(pixels, j.SelectionStream.ShowForm(16151));
        result.Apply();
        return result;
    }

    /// <summary>
    /// Coroutine that loads a known account's photo into photoTexture. gqa returns -1 for an id
    /// that is not in worldList, so the id must be in that list. The URL is a prefix, photoPath, a
    /// separator and the account's previousWrapper; the coroutine waits for the WWW, then sets the
    /// material's main texture. Nothing is loaded when previousWrapper is null.
    /// </summary>
    public static IEnumerator LoadUserPhoto(string userId, UITexture photoTexture)
    {
        int index = gqa(userId);
        if (worldList[index].previousWrapper != null)
        {
            string url = j.PaneLoader.ShowForm(23130) + photoPath + j.PaneLoader.ShowForm(12805) + worldList[index].previousWrapper;
            WWW www = new WWW(url);
            yield return www;
            photoTexture.material.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// Prefers the name stored in myAccountInfo.stringMapC under the index as text. TryGetValue
    /// leaves name null when the key is absent, and the switch then supplies a fixed text. Indices
    /// 0 to 16 and one further index from j.SelectionStream have texts; every other index gives an
    /// empty string.
    /// </summary>
    public static string GetItemName(int index)
    {
        string name;
        myAccountInfo.stringMapC.TryGetValue(index.ToString(), out name);
        if (name != null)
        {
            // Names for indices below a threshold are shortened: String.Remove(n) keeps only the
            // first n characters, so any such name longer than the length limit is cut to n.
            if (index < j.SelectionStream.ShowForm(16167) && name.Length > j.SelectionStream.ShowForm(16171))
            {
                return name.Remove(j.SelectionStream.ShowForm(16175));
            }
            return name;
        }
        switch (index)
        {
        case 0:  return j.PaneLoader.ShowForm(17998);
        case 1:  return j.PaneLoader.ShowForm(18003);
        case 2:  return j.PaneLoader.ShowForm(18008);
        case 3:  return j.PaneLoader.ShowForm(18013);
        case 4:  return j.PaneLoader.ShowForm(18018);
        case 5:  return j.PaneLoader.ShowForm(18023);
        case 6:  return j.PaneLoader.ShowForm(18028);
        case 7:  return j.PaneLoader.ShowForm(18033);
        case 8:  return j.PaneLoader.ShowForm(18038);
        case 9:  return j.PaneLoader.ShowForm(18043);
        case 10: return j.PaneLoader.ShowForm(18048);
        case 11: return j.PaneLoader.ShowForm(18053);
        case 12: return j.PaneLoader.ShowForm(18058);
        case 13: return j.PaneLoader.ShowForm(18063);
        case 14: return j.PaneLoader.ShowForm(18068);
        case 15: return j.PaneLoader.ShowForm(18073);
        case 16: return j.PaneLoader.ShowForm(18078);
        default:
            if (index == j.SelectionStream.ShowForm(16179))
            {
                return j.PaneLoader.ShowForm(18083);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Maps a grade type to a text from ResultTextLoad. Type 0 picks between two texts by comparing
    /// value with a threshold, and types 1 to 7 ignore value. One more type number, read from
    /// j.SelectionStream in the default branch, has its own text; any other type gives an empty
    /// string.
    /// </summary>
    public static string GetGradeText(int type, int value)
    {
        switch (type)
        {
        case 0:
            if (value >= j.SelectionStream.ShowForm(16187))
            {
                return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16191));
            }
            return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16195));
        case 1: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16199));
        case 2: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16203));
        case 3: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16207));
        case 4: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16211));
        case 5: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16215));
        case 6: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16219));
        case 7: return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16223));
        default:
            if (type == j.SelectionStream.ShowForm(16183))
            {
                return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(16227));
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Parses value as an int and delegates to the int overload. Null or non-integer text falls
    /// back to a value from j.SelectionStream.
    /// </summary>
    public static string GetGradeText(int type, string value)
    {
        int parsed;
        if (int.TryParse(value, out parsed))
        {
            return GetGradeText(type, parsed);
        }
        return GetGradeText(type, j.SelectionStream.ShowForm(16231));
    }

    /// <summary>
    /// Checks one node of the tutorial file. A missing node returns one flag and a present node the
    /// other. A present node whose text equals j.PaneLoader.ShowForm(18301) is also added to
    /// listRemain; MarkTutorialNode swaps that text out once a step is reached. CheckTutorialRemain
    /// relies on the difference between the two flags to create a missing node.
    /// </summary>
    private static bool CheckTutorialXml(XmlNode node, string item, List<string> listRemain)
    {
        XmlNode child = node.SelectSingleNode(item);
        if (child == null)
        {
            return j.SelectionStream.ShowForm(16271) != 0;
        }
        if (child.InnerText == j.PaneLoader.ShowForm(18301))
        {
            listRemain.Add(item);
        }
        return j.SelectionStream.ShowForm(16275) != 0;
    }

    /// <summary>
    /// Fills a list with the tutorial steps the signed-in account has not yet reached, reading the
    /// tutorial file under userConfigPath. When listRemain is null a private list is used, so only
    /// the return value reaches the caller. If the file is missing, all six node names are added,
    /// but only to a non-null list, and the last flag is returned.
    /// </summary>
    public static bool CheckTutorialRemain(List<string> listRemain)
    {
        string path = userConfigPath + j.PaneLoader.ShowForm(18306);
        FileInfo file = new FileInfo(path);
        List<string> remain = listRemain ?? new List<string>();
        // Clearing happens before the file check, so a caller's list never keeps entries from an
        // earlier call.
        remain.Clear();
        if (file.Exists)
        {
            StreamReader reader = new StreamReader(path);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(reader.ReadToEnd());
            reader.Close();
            XmlNode root = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480));
            CheckTutorialXml(root, j.PaneLoader.ShowForm(18347), remain);
            CheckTutorialXml(root, j.PaneLoader.ShowForm(18356), remain);
            string item = j.PaneLoader.ShowForm(18369);
            // Only this node is created when absent. It gets the unreached text, is saved to disk
            // and is counted as remaining, so older files gain it the next time they are checked.
            if (!CheckTutorialXml(root, item, remain))
            {
                XmlNode node = doc.CreateElement(item);
                node.InnerText = j.PaneLoader.ShowForm(18301);
                root.AppendChild(node);
                doc.Save(path);
                remain.Add(item);
            }
            CheckTutorialXml(root, j.PaneLoader.ShowForm(15322), remain);
            CheckTutorialXml(root, j.PaneLoader.ShowForm(18394), remain);
            CheckTutorialXml(root, j.PaneLoader.ShowForm(18413), remain);
            // An empty list means every checked node holds something other than the unreached
            // text; a separate flag is returned for that case.
            if (remain.Count == 0)
            {
                return j.SelectionStream.ShowForm(16279) != 0;
            }
        }
        else if (listRemain != null)
        {
            listRemain.Add(j.PaneLoader.ShowForm(18347));
            listRemain.Add(j.PaneLoader.ShowForm(18356));
            listRemain.Add(j.PaneLoader.ShowForm(18369));
            listRemain.Add(j.PaneLoader.ShowForm(15322));
            listRemain.Add(j.PaneLoader.ShowForm(18394));
            listRemain.Add(j.PaneLoader.ShowForm(18413));
        }
        return j.SelectionStream.ShowForm(16283) != 0;
    }

    /// <summary>
    /// Writes an experience table file under rootDataPath with one row per level, holding the level
    /// and the running total of experience. Each level needs (level² − p·level + c)·d. Here p is
    /// Mathf.Pow of two gpp values cast to int, and c and d come from j.SelectionStream. totalExp
    /// adds each need in turn, so a row's value is its own need plus those of all earlier rows.
    /// </summary>
    public static void MakeExpTableXml()
    {
        string path = rootDataPath + j.PaneLoader.ShowForm(18426);
        XmlDocument doc = new XmlDocument();
        doc.AppendChild(doc.CreateXmlDeclaration(j.PaneLoader.ShowForm(18451), j.PaneLoader.ShowForm(18458), string.Empty));
        XmlNode root = doc.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
        doc.AppendChild(root);
        int totalExp = j.SelectionStream.ShowForm(16287);
        for (int level = j.SelectionStream.ShowForm(16291); level < j.SelectionStream.ShowForm(16315); level += j.SelectionStream.ShowForm(16311))
        {
            XmlNode row = doc.CreateElement(string.Empty, j.PaneLoader.ShowForm(18469), string.Empty);
            // The whole expression is in int arithmetic, and the cast truncates the Pow result
            // before it multiplies level.
            int needExp = (level * level - (int)Mathf.Pow(j.SelectionStream.gpp(16295), j.SelectionStream.gpp(16299)) * level + j.SelectionStream.ShowForm(16303)) * j.SelectionStream.ShowForm(16307);
            XmlElement levelNode = doc.CreateElement(j.PaneLoader.ShowForm(13818));
            levelNode.InnerText = level.ToString();
            row.AppendChild(levelNode);
            totalExp += needExp;
            XmlElement expNode = doc.CreateElement(j.PaneLoader.ShowForm(18476));
            expNode.InnerText = totalExp.ToString();
            row.AppendChild(expNode);
            root.AppendChild(row);
        }
        doc.Save(path);
    }

    /// <summary>
    /// Marks one step as reached. When the node holds the unreached text it is removed, and a new
    /// element with the same name and the text j.PaneLoader.ShowForm(18520) is appended; then the
    /// file is saved. A node already marked returns false without writing. The node must exist,
    /// because its InnerText is read without a null check. Appending moves the node to the end of
    /// the root, so node order in the file changes as steps are reached.
    /// </summary>
    private static bool MarkTutorialNode(XmlDocument doc, XmlNode root, string path, string nodeName)
    {
        XmlNode node = root.SelectSingleNode(nodeName);
        if (node.InnerText == j.PaneLoader.ShowForm(18301))
        {
            root.RemoveChild(node);
            node = doc.CreateElement(nodeName);
            node.InnerText = j.PaneLoader.ShowForm(18520);
            root.AppendChild(node);
            doc.Save(path);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Used only when SaveTutorialState writes a new file: the step being reached gets the reached
    /// text and every other step the unreached text.
    /// </summary>
    private static void AppendTutorialNode(XmlDocument doc, XmlNode root, string nodeName, bool isCurrent)
    {
        XmlElement node = doc.CreateElement(nodeName);
        node.InnerText = isCurrent ? j.PaneLoader.ShowForm(18520) : j.PaneLoader.ShowForm(18301);
        root.AppendChild(node);
    }

    /// <summary>
    /// Records that the tutorial reached state. Nothing happens unless a GameObject with the name
    /// from j.PaneLoader exists, and that check runs before tutorial_sceneState is set. With an
    /// existing file, the state's node is marked through MarkTutorialNode, and the returned flag
    /// depends on whether it changed; states with no node return a fixed flag. Without a file, the
    /// config folder is created and a file is written with seven nodes, of which only the one
    /// matching state is marked reached.
    /// </summary>
    public static bool SaveTutorialState(TUTORIALSCENESTATE state)
    {
        GameObject tutorialObject = GameObject.Find(j.PaneLoader.ShowForm(18493));
        if (tutorialObject == null)
        {
            return j.SelectionStream.ShowForm(16319) != 0;
        }
        string path = userConfigPath + j.PaneLoader.ShowForm(18306);
        tutorial_sceneState = state;
        FileInfo file = new FileInfo(path);
        if (file.Exists)
        {
            StreamReader reader = new StreamReader(path);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(reader.ReadToEnd());
            reader.Close();
            XmlNode root = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480));
            switch (state)
            {
            case TUTORIALSCENESTATE.HOME:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(18347)) ? j.SelectionStream.ShowForm(16323) != 0 : j.SelectionStream.ShowForm(16327) != 0;
            case TUTORIALSCENESTATE.MENUCATEGORY:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(18356)) ? j.SelectionStream.ShowForm(16331) != 0 : j.SelectionStream.ShowForm(16335) != 0;
            case TUTORIALSCENESTATE.MENUMUSIC:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(18369)) ? j.SelectionStream.ShowForm(16339) != 0 : j.SelectionStream.ShowForm(16343) != 0;
            case TUTORIALSCENESTATE.BACK:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(15322)) ? j.SelectionStream.ShowForm(16347) != 0 : j.SelectionStream.ShowForm(16351) != 0;
            case TUTORIALSCENESTATE.PAYMENTSTATUS:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(18394)) ? j.SelectionStream.ShowForm(16355) != 0 : j.SelectionStream.ShowForm(16359) != 0;
            case TUTORIALSCENESTATE.CHILDLOCK:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(18413)) ? j.SelectionStream.ShowForm(16363) != 0 : j.SelectionStream.ShowForm(16367) != 0;
            case TUTORIALSCENESTATE.QUERYINSTANCE:
                return MarkTutorialNode(doc, root, path, j.PaneLoader.ShowForm(18527)) ? j.SelectionStream.ShowForm(16371) != 0 : j.SelectionStream.ShowForm(16375) != 0;
            default:
                return j.SelectionStream.ShowForm(16379) != 0;
            }
        }
        DirectoryInfo dir = new DirectoryInfo(userConfigPath);
        if (!dir.Exists)
        {
            dir.Create();
        }
        XmlDocument newDoc = new XmlDocument();
        newDoc.AppendChild(newDoc.CreateXmlDeclaration(j.PaneLoader.ShowForm(18451), j.PaneLoader.ShowForm(18458), string.Empty));
        XmlNode newRoot = newDoc.CreateElement(string.Empty, j.PaneLoader.ShowForm(8480), string.Empty);
        newDoc.AppendChild(newRoot);
        // The first node is compared with state == 0, the enum's zero value. The others are
        // compared with numbers from j.SelectionStream, so a state marks only nodes whose number
        // equals its own.
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(18347), state == 0);
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(18356), (int)state == j.SelectionStream.ShowForm(16383));
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(18369), (int)state == j.SelectionStream.ShowForm(16387));
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(18394), (int)state == j.SelectionStream.ShowForm(16391));
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(18413), (int)state == j.SelectionStream.ShowForm(16395));
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(15322), (int)state == j.SelectionStream.ShowForm(16399));
        AppendTutorialNode(newDoc, newRoot, j.PaneLoader.ShowForm(18527), (int)state == j.SelectionStream.ShowForm(16403));
        newDoc.Save(path);
        return j.SelectionStream.ShowForm(16407) != 0;
    }

    /// <summary>
    /// Shrinks the label until the printed width of text, times the current x scale, is no more
    /// than maxWidth, then sets the text. Each pass subtracts fixed steps from the x and y scale,
    /// sets z to a fixed value and measures again. Text that already fits leaves the scale
    /// untouched. The loop ends only once the shrinking scale brings the width within the limit.
    /// </summary>
    public static void FitLabelWidth(int maxWidth, string text, UILabel label)
    {
        Vector2 size = label.font.CalculatePrintedSize(text, label.supportEncoding, label.symbolStyle);
        // The (int) cast truncates, so a printed width of 100.9 counts as 100.
        int width = (int)(size.x * label.gameObject.transform.localScale.x);
        while (width > maxWidth)
        {
            Vector3 scale = label.gameObject.transform.localScale;
            label.gameObject.transform.localScale = new Vector3(scale.x - j.SelectionStream.gpp(16411), scale.y - j.SelectionStream.gpp(16415), j.SelectionStream.gpp(16419));
            width = (int)(label.font.CalculatePrintedSize(text, label.supportEncoding, label.symbolStyle).x * label.gameObject.transform.localScale.x);
        }
        label.text = text;
    }

    /// <summary>
    /// Deletes the begin-info file from the same platform-dependent root InitDataPath uses,
    /// recomputed here instead of taken from rootDataPath. On any other platform it does nothing,
    /// and the Exists check skips a file that is not there.
    /// </summary>
    public static void DeleteBeginInfo()
    {
        string basePath;
        if ((int)Application.platform == j.SelectionStream.ShowForm(16463) || (int)Application.platform == j.SelectionStream.ShowForm(16467) || (int)Application.platform == j.SelectionStream.ShowForm(16471) || Application.platform == RuntimePlatform.OSXEditor)
        {
            basePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == j.SelectionStream.ShowForm(16475) || (int)Application.platform == j.SelectionStream.ShowForm(16479))
        {
            basePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
        }
        else
        {
            return;
        }
        // The file name is the same j.PaneLoader text that GetBeginInfoValue and LoadBeginInfo
        // read.
        FileInfo file = new FileInfo(basePath + j.PaneLoader.ShowForm(18643));
        if (file.Exists)
        {
            file.Delete();
        }
    }

    /// <summary>
    /// Reads one node's text from the begin-info file, opening the file again on every call. It
    /// returns null for an unsupported platform, a missing file or a missing node. The node is
    /// looked up under the document's first child, so the file must start with its root element; an
    /// XML declaration at the start would itself be the first child.
    /// </summary>
    public static string GetBeginInfoValue(string nodeName)
    {
        string basePath;
        if ((int)Application.platform == j.SelectionStream.ShowForm(16483) || (int)Application.platform == j.SelectionStream.ShowForm(16487) || (int)Application.platform == j.SelectionStream.ShowForm(16491) || Application.platform == RuntimePlatform.OSXEditor)
        {
            basePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == j.SelectionStream.ShowForm(16495) || (int)Application.platform == j.SelectionStream.ShowForm(16499))
        {
            basePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
        }
        else
        {
            return null;
        }
        string path = basePath + j.PaneLoader.ShowForm(18643);
        FileInfo file = new FileInfo(path);
        if (file.Exists)
        {
            StreamReader reader = new StreamReader(path);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(reader.ReadToEnd());
            reader.Close();
            XmlNode root = doc.FirstChild;
            XmlNode node = root.SelectSingleNode(nodeName);
            if (node != null)
            {
                return node.InnerText;
            }
        }
        return null;
    }

    /// <summary>
    /// Loads server addresses and options from the begin-info file into the static fields. It
    /// returns early with one flag on unsupported platforms and another when the file is missing;
    /// both early returns leave every field untouched. Otherwise each optional node overwrites its
    /// field only when present. int.Parse, float.Parse and bool.Parse throw on malformed text,
    /// which stops the load and leaves later fields unread.
    /// </summary>
    public static bool LoadBeginInfo()
    {
        string basePath;
        if ((int)Application.platform == j.SelectionStream.ShowForm(16503) || (int)Application.platform == j.SelectionStream.ShowForm(16507) || (int)Application.platform == j.SelectionStream.ShowForm(16511) || Application.platform == RuntimePlatform.OSXEditor)
        {
            basePath = Application.dataPath + j.PaneLoader.ShowForm(8403);
        }
        else if ((int)Application.platform == j.SelectionStream.ShowForm(16515) || (int)Application.platform == j.SelectionStream.ShowForm(16519))
        {
            basePath = Application.persistentDataPath + j.PaneLoader.ShowForm(8434);
        }
        else
        {
            return j.SelectionStream.ShowForm(16523) != 0;
        }
        string path = basePath + j.PaneLoader.ShowForm(18643);
        FileInfo file = new FileInfo(path);
        if (!file.Exists)
        {
            return j.SelectionStream.ShowForm(16743) != 0;
        }

        StreamReader reader = new StreamReader(path);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(reader.ReadToEnd());
        reader.Close();
        // As in GetBeginInfoValue, the root is the document's first child.
        XmlNode root = doc.FirstChild;
        // For the flag nodes compared with trueText, that text turns the flag one way and any
        // other text the other way.
        string trueText = j.PaneLoader.ShowForm(5771);

        XmlNode g = root.SelectSingleNode(j.PaneLoader.ShowForm(18670));
        // The main address node is required: without it g is null and reading InnerText throws.
        mainSvrURI = g.InnerText;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18679));
        // Fallback chain: login defaults to main, resource and chat default to login, and sub-chat
        // defaults to chat. With only the main and chat nodes present, login and resource become
        // the main address and sub-chat the chat address.
        loginSvrURI = g != null ? g.InnerText : mainSvrURI;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(15739));
        resourceSvrURI = g != null ? g.InnerText : loginSvrURI;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18688));
        chatSvrURI = g != null ? g.InnerText : loginSvrURI;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18697));
        subChatSvrURI = g != null ? g.InnerText : chatSvrURI;

        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18706));
        // When the node holds the matching text, ShowForm is called on the DataProtocol component
        // Awake created, so this method needs Awake to have run.
        if (g != null && g.InnerText == j.PaneLoader.ShowForm(18717))
        {
            dataProtocol.ShowForm();
        }
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18724));
        if (g != null)
        {
            // useLogServer, and marketURL below, keep their type-initialization values when their
            // nodes are absent.
            useLogServer = g.InnerText == j.PaneLoader.ShowForm(18737) ? j.SelectionStream.ShowForm(16527) != 0 : j.SelectionStream.ShowForm(16531) != 0;
        }
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18742));
        if (g != null)
        {
            marketURL = g.InnerText;
        }

        // defaultLink serves only as webLinkURL3's fallback.
        string defaultLink = j.PaneLoader.ShowForm(18753);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18796));
        webLinkURL1 = g != null ? g.InnerText : null;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18813));
        webLinkURL2 = g != null ? g.InnerText : j.PaneLoader.ShowForm(18832);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18879));
        webLinkURL3 = g != null ? g.InnerText : defaultLink;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18894));
        webLinkURL4 = g != null ? g.InnerText : j.PaneLoader.ShowForm(18915);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(18976));
        webLinkURL5 = g != null ? g.InnerText : j.PaneLoader.ShowForm(18995);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19040));
        webLinkURL6 = g != null ? g.InnerText : j.PaneLoader.ShowForm(19061);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19130));
        webLinkURL7 = g != null ? g.InnerText : j.PaneLoader.ShowForm(19167);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19130));
        webLinkURL8 = g != null ? g.InnerText : j.PaneLoader.ShowForm(18915);

        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19226));
        // isReviewMode is always rewritten: one flag when the node holds the
        // j.PaneLoader.ShowForm(5780) text, the other for any other text or a missing node.
        if (g != null && g.InnerText == j.PaneLoader.ShowForm(5780))
        {
            isReviewMode = j.SelectionStream.ShowForm(16535) != 0;
        }
        else
        {
            isReviewMode = j.SelectionStream.ShowForm(16539) != 0;
        }

        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19245));
        // These flags record only whether their node exists; the node's text is never read.
        hasOptionNode1 = g != null ? j.SelectionStream.ShowForm(16543) != 0 : j.SelectionStream.ShowForm(16547) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19288));
        hasOptionNode2 = g != null ? j.SelectionStream.ShowForm(16551) != 0 : j.SelectionStream.ShowForm(16555) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19331));
        if (g != null) optionInt1 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19362));
        if (g != null) optionInt2 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19393));
        hasOptionNode3 = g != null ? j.SelectionStream.ShowForm(16559) != 0 : j.SelectionStream.ShowForm(16563) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19434));
        if (g != null) optionFlag1 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16567) != 0 : j.SelectionStream.ShowForm(16571) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19477));
        if (g != null) optionFlag2 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16575) != 0 : j.SelectionStream.ShowForm(16579) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19512));
        if (g != null) optionInt3 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19549));
        if (g != null) optionInt4 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19586));
        // float.Parse uses the current culture, so a decimal separator that differs from the
        // device's setting can fail or be misread.
        if (g != null) optionFloat1 = float.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19623));
        if (g != null) optionInt5 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19660));
        if (g != null) optionInt6 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19687));
        if (g != null) optionInt7 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19722));
        if (g != null) optionInt8 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19763));
        if (g != null) optionInt9 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19806));
        if (g != null) optionInt10 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19843));
        if (g != null) optionInt11 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19888));
        if (g != null) optionFlag3 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16583) != 0 : j.SelectionStream.ShowForm(16587) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19933));
        if (g != null) optionText1 = g.InnerText;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19962));
        if (g != null) optionText2 = g.InnerText;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(19991));
        if (g != null) optionFlag4 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16591) != 0 : j.SelectionStream.ShowForm(16595) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20022));
        if (g != null) optionFlag5 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16599) != 0 : j.SelectionStream.ShowForm(16603) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20053));
        if (g != null) optionFlag6 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16607) != 0 : j.SelectionStream.ShowForm(16611) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20098));
        if (g != null) optionInt12 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20141));
        if (g != null) optionInt13 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20182));
        if (g != null) optionFlag7 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16615) != 0 : j.SelectionStream.ShowForm(16619) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20207));
        if (g != null) optionText3 = g.InnerText;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20242));
        if (g != null) optionInt14 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20283));
        if (g != null) optionInt15 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20310));
        // This node overwrites CHARACTER_MESH_TALBE_TOTAL_COUNT, which otherwise keeps its
        // type-initialization value.
        if (g != null) CHARACTER_MESH_TALBE_TOTAL_COUNT = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20355));
        if (g != null) optionInt16 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20396));
        if (g != null) optionFlag8 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16623) != 0 : j.SelectionStream.ShowForm(16627) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20443));
        if (g != null) optionFlag9 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16631) != 0 : j.SelectionStream.ShowForm(16635) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20482));
        if (g != null) optionInt17 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20521));
        if (g != null) optionInt18 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20558));
        if (g != null) optionInt19 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20601));
        if (g != null) optionInt20 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20626));
        if (g != null) optionInt21 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20657));
        if (g != null) optionFlag11 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16639) != 0 : j.SelectionStream.ShowForm(16643) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20698));
        if (g != null) optionFlag12 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16647) != 0 : j.SelectionStream.ShowForm(16651) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20741));
        if (g != null) optionFlag10 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16655) != 0 : j.SelectionStream.ShowForm(16659) != 0;
        // Collects numbered nodes, each named by the base text followed by i, over a range from
        // j.SelectionStream. The text of each present node is appended in order, and gaps are
        // skipped. The list is created on first need and never cleared here, so a second call
        // appends after the earlier entries.
        for (int i = j.SelectionStream.ShowForm(16663); i < j.SelectionStream.ShowForm(16671); i += j.SelectionStream.ShowForm(16667))
        {
            g = root.SelectSingleNode(j.PaneLoader.ShowForm(20784) + i);
            if (g != null)
            {
                if (optionTextList == null)
                {
                    optionTextList = new List<string>();
                }
                optionTextList.Add(g.InnerText);
            }
        }
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20817));
        if (g != null)
        {
            // optionFlag13 changes only for the two recognized texts; any other text keeps its
            // earlier value.
            if (g.InnerText == trueText)
            {
                optionFlag13 = j.SelectionStream.ShowForm(16675) != 0;
            }
            else if (g.InnerText == j.PaneLoader.ShowForm(5780))
            {
                optionFlag13 = j.SelectionStream.ShowForm(16679) != 0;
            }
        }
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20858));
        if (g != null) optionFlag14 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16683) != 0 : j.SelectionStream.ShowForm(16687) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20883));
        if (g != null) optionFlag15 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16691) != 0 : j.SelectionStream.ShowForm(16695) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20920));
        if (g != null) optionText5 = g.InnerText;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(20965));
        if (g != null) optionInt22 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21004));
        if (g != null) optionFlag16 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16699) != 0 : j.SelectionStream.ShowForm(16703) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21047));
        if (g != null) optionText4 = g.InnerText;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21080));
        if (g != null) optionFlag17 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16707) != 0 : j.SelectionStream.ShowForm(16711) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21117));
        if (g != null) optionInt23 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21152));
        if (g != null) optionInt24 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21199));
        if (g != null) optionInt25 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21250));
        if (g != null) optionInt26 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21283));
        if (g != null) optionInt27 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21318));
        if (g != null) optionInt28 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21377));
        if (g != null) optionInt29 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21436));
        if (g != null) optionInt30 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21481));
        if (g != null) optionInt31 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21532));
        if (g != null) optionInt32 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21567));
        if (g != null) optionFlag18 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16715) != 0 : j.SelectionStream.ShowForm(16719) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21610));
        if (g != null) optionFlag19 = g.InnerText == trueText ? j.SelectionStream.ShowForm(16723) != 0 : j.SelectionStream.ShowForm(16727) != 0;
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21641));
        if (g != null)
        {
            int parsedValue;
            // These two nodes use TryParse, so malformed text leaves the field unchanged instead
            // of throwing.
            if (int.TryParse(g.InnerText, out parsedValue))
            {
                optionInt33 = parsedValue;
            }
        }
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21692));
        if (g != null)
        {
            int parsedValue;
            if (int.TryParse(g.InnerText, out parsedValue))
            {
                optionInt34 = parsedValue;
            }
        }
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21733));
        // bool.Parse accepts True or False in any letter case, with surrounding white space, and
        // throws on anything else.
        if (g != null) optionFlag20 = bool.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21782));
        if (g != null) optionInt35 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21821));
        if (g != null) optionInt36 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21862));
        if (g != null) optionInt37 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21923));
        if (g != null) optionFloat2 = float.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(21976));
        if (g != null) optionFloat3 = float.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(22037));
        if (g != null) optionFloat4 = float.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(22096));
        if (g != null) optionFloat5 = float.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(22147));
        if (g != null) optionFlag21 = bool.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(22188));
        if (g != null) optionFloat6 = float.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(22247));
        if (g != null) optionInt38 = int.Parse(g.InnerText);
        g = root.SelectSingleNode(j.PaneLoader.ShowForm(22298));
        if (g != null) optionInt39 = int.Parse(g.InnerText);

        // Built last, after the fallback chain has fixed resourceSvrURI.
        resourceListURI    = resourceSvrURI + j.PaneLoader.ShowForm(22345);
        resourceVersionURI = resourceSvrURI + j.PaneLoader.ShowForm(15748);
        return j.SelectionStream.ShowForm(16739) != 0;
    }

    /// <summary>
    /// Stores serverTime minus the device clock as the offset: a server time of 14:00 received at a
    /// device time of 12:00 gives +2 hours. It also sets checkFocus to a flag from
    /// j.SelectionStream.
    /// </summary>
    public static void SetServerTime(System.DateTime serverTime)
    {
        subTimeFromSevrTime = serverTime - System.DateTime.Now;
        checkFocus = j.SelectionStream.ShowForm(16747) != 0;
    }

    /// <summary>
    /// Device time plus the offset: with +2 hours, a device time of 09:30 reads as 11:30. The
    /// result follows changes to the device clock until SetServerTime runs again.
    /// </summary>
    public static System.DateTime GetServerTime()
    {
        return System.DateTime.Now.Add(subTimeFromSevrTime);
    }

    /// <summary>
    /// Undoes GetServerTime's shift: with a +2 hour offset, a server time of 11:30 becomes 09:30
    /// device time.
    /// </summary>
    public static System.DateTime ToLocalTime(System.DateTime serverTime)
    {
        return serverTime.Subtract(subTimeFromSevrTime);
    }

    /// <summary>
    /// Measures from time to the current server time and appends the activeAsyncNameList entry at
    /// an index from j.SelectionStream. An empty result, from a span under the seconds threshold,
    /// gets no suffix.
    /// </summary>
    public static string GetElapsedTimeString(System.DateTime time)
    {
        System.TimeSpan span = GetServerTime() - time;
        string text = ComputeDateTimeToString(span);
        if (text != string.Empty)
        {
            return text + activeAsyncNameList[j.SelectionStream.ShowForm(16751)];
        }
        return text;
    }

    /// <summary>
    /// Formats a count followed by a unit suffix. Counts up to the threshold take the suffix from
    /// activeAsyncNameList, and larger counts take the entry at the same index of
    /// wakeupAsyncNameList. An entry Awake did not replace shows the array's initial text.
    /// </summary>
    private static string GetPlutalString(int datex, int index)
    {
        if (datex <= j.SelectionStream.ShowForm(16755))
        {
            return datex + activeAsyncNameList[index];
        }
        return datex + wakeupAsyncNameList[index];
    }

    /// <summary>
    /// Picks the largest unit whose threshold the span reaches, checking days, then hours, minutes
    /// and seconds against thresholds from j.SelectionStream.gpq. Under the seconds threshold it
    /// returns an empty string. Each count adds a gpq value before the int cast, which truncates
    /// toward zero.
    /// </summary>
    public static string GetTimeSpanString(System.TimeSpan span)
    {
        if (span.TotalDays < j.SelectionStream.gpq(16759))
        {
            if (span.TotalHours < j.SelectionStream.gpq(16767))
            {
                if (span.TotalMinutes < j.SelectionStream.gpq(16775))
                {
                    if (span.TotalSeconds < j.SelectionStream.gpq(16783))
                    {
                        return string.Empty;
                    }
                    return GetPlutalString((int)(span.TotalSeconds + j.SelectionStream.gpq(16791)), j.SelectionStream.ShowForm(16799));
                }
                return GetPlutalString((int)(span.TotalMinutes + j.SelectionStream.gpq(16803)), j.SelectionStream.ShowForm(16811));
            }
            return GetPlutalString((int)(span.TotalHours + j.SelectionStream.gpq(16815)), j.SelectionStream.ShowForm(16823));
        }
        return GetPlutalString((int)(span.TotalDays + j.SelectionStream.gpq(16827)), j.SelectionStream.ShowForm(16835));
    }

    /// <summary>
    /// The span is negative once endTime has passed on the server clock, and GetTimeSpanString
    /// compares those negative totals with its thresholds.
    /// </summary>
    public static string GetRemainTimeString(System.DateTime endTime)
    {
        System.TimeSpan span = endTime - GetServerTime();
        return GetTimeSpanString(span);
    }

    /// <summary>
    /// Works like GetTimeSpanString but adds an outer day limit. Spans above it are shown as
    /// TotalDays divided by a gpq value, with a suffix index of their own. Spans up to the limit,
    /// inclusive, go through the day, hour, minute and second steps.
    /// </summary>
    private static string ComputeDateTimeToString(System.TimeSpan TimeTotal)
    {
        if (TimeTotal.TotalDays <= j.SelectionStream.gpq(16839))
        {
            if (TimeTotal.TotalDays < j.SelectionStream.gpq(16847))
            {
                if (TimeTotal.TotalHours < j.SelectionStream.gpq(16855))
                {
                    if (TimeTotal.TotalMinutes < j.SelectionStream.gpq(16863))
                    {
                        if (TimeTotal.TotalSeconds < j.SelectionStream.gpq(16871))
                        {
                            return string.Empty;
                        }
                        return GetPlutalString((int)(TimeTotal.TotalSeconds + j.SelectionStream.gpq(16879)), j.SelectionStream.ShowForm(16887));
                    }
                    return GetPlutalString((int)(TimeTotal.TotalMinutes + j.SelectionStream.gpq(16891)), j.SelectionStream.ShowForm(16899));
                }
                return GetPlutalString((int)(TimeTotal.TotalHours + j.SelectionStream.gpq(16903)), j.SelectionStream.ShowForm(16911));
            }
            return GetPlutalString((int)(TimeTotal.TotalDays + j.SelectionStream.gpq(16915)), j.SelectionStream.ShowForm(16923));
        }
        return GetPlutalString((int)(TimeTotal.TotalDays / j.SelectionStream.gpq(16927)), j.SelectionStream.ShowForm(16935));
    }

    /// <summary>
    /// Sets the three worn-item fields to DEF_ITEMS defaults for the chosen sex and sets queryCache
    /// to DEF_ITEMS.pathInstance in both branches. FixEmptyItems treats that value as an empty
    /// slot.
    /// </summary>
    public static void SetDefaultItems(UserAccountData account, bool isFemale)
    {
        if (isFemale)
        {
            account.nameCount         = DEF_ITEMS.idPosition;
            account.nextOutput        = DEF_ITEMS.nameEnabled;
            account.captionCollection = DEF_ITEMS.dataCount;
            account.queryCache        = DEF_ITEMS.pathInstance;
        }
        else
        {
            account.nameCount         = DEF_ITEMS.nextQuery;
            account.nextOutput        = DEF_ITEMS.childFilter;
            account.captionCollection = DEF_ITEMS.queryInstance;
            account.queryCache        = DEF_ITEMS.pathInstance;
        }
    }

    /// <summary>
    /// propStoreToken gets DEF_ITEMS.reasonMap when it is empty or equals the j.PaneLoader text. A
    /// null token is not replaced, because only those two equality tests are made.
    /// </summary>
    public static void SetDefaultAvatar(UserAccountData account, bool isFemale)
    {
        if (account.propStoreToken == string.Empty || account.propStoreToken == j.PaneLoader.ShowForm(10996))
        {
            account.propStoreToken = DEF_ITEMS.reasonMap;
        }
        SetDefaultItems(account, isFemale);
    }

    /// <summary>
    /// Replaces each slot holding DEF_ITEMS.pathInstance with the default for the sex. The
    /// exception: nameCount stays empty when nextOutput holds a one-piece item, as IsOnePieceItem
    /// judges it. The nameCount test runs before nextOutput is filled, so it sees the account's
    /// original nextOutput; if that was empty, nameCount gets its default and nextOutput gets one
    /// afterwards.
    /// </summary>
    public static void FixEmptyItems(UserAccountData account, bool isFemale)
    {
        if (isFemale)
        {
            if (account.nameCount == DEF_ITEMS.pathInstance)
            {
                account.nameCount = DEF_ITEMS.idPosition;
                if (account.nextOutput != DEF_ITEMS.pathInstance && IsOnePieceItem(account.nextOutput))
                {
                    account.nameCount = DEF_ITEMS.pathInstance;
                }
            }
            if (account.nextOutput == DEF_ITEMS.pathInstance)
            {
                account.nextOutput = DEF_ITEMS.nameEnabled;
            }
            if (account.captionCollection == DEF_ITEMS.pathInstance)
            {
                account.captionCollection = DEF_ITEMS.dataCount;
            }
        }
        else
        {
            if (account.nameCount == DEF_ITEMS.pathInstance)
            {
                account.nameCount = DEF_ITEMS.nextQuery;
                if (account.nextOutput != DEF_ITEMS.pathInstance && IsOnePieceItem(account.nextOutput))
                {
                    account.nameCount = DEF_ITEMS.pathInstance;
                }
            }
            if (account.nextOutput == DEF_ITEMS.pathInstance)
            {
                account.nextOutput = DEF_ITEMS.childFilter;
            }
            if (account.captionCollection == DEF_ITEMS.pathInstance)
            {
                account.captionCollection = DEF_ITEMS.queryInstance;
            }
        }
    }

    /// <summary>
    /// Classifies an id by the characters at two positions from j.SelectionStream. It tests two
    /// pairs of expected characters in turn, returning one type number for each pair that matches
    /// and a third number otherwise. The id must be non-null and long enough for the positions
    /// read, or ToCharArray or the indexing throws.
    /// </summary>
    public static int GetIdType(string id)
    {
        char[] chars = id.ToCharArray();
        if (chars[j.SelectionStream.ShowForm(16939)] == j.SelectionStream.ShowForm(16943) && chars[j.SelectionStream.ShowForm(16947)] == j.SelectionStream.ShowForm(16951))
        {
            return j.SelectionStream.ShowForm(16955);
        }
        if (chars[j.SelectionStream.ShowForm(16959)] == j.SelectionStream.ShowForm(16963) && chars[j.SelectionStream.ShowForm(16967)] == j.SelectionStream.ShowForm(16971))
        {
            return j.SelectionStream.ShowForm(16975);
        }
        return j.SelectionStream.ShowForm(16979);
    }

    /// <summary>
    /// Exact, case-sensitive comparison with one j.PaneLoader text; null and every other value
    /// return the other flag.
    /// </summary>
    public static bool IsFemale(string gender)
    {
        if (gender == j.PaneLoader.ShowForm(10993))
        {
            return j.SelectionStream.ShowForm(16983) != 0;
        }
        return j.SelectionStream.ShowForm(16987) != 0;
    }

    /// <summary>
    /// Splits the account's lastWindow code into five item fields, using offsets and lengths from
    /// j.SelectionStream. A null code, or one shorter than the minimum length, falls back to
    /// SetDefaultAvatar with the sex read from childFilter. A code of at least that length must
    /// still reach past each offset plus its length, or Substring throws.
    /// </summary>
    public static void ParseAvatarCode(UserAccountData account)
    {
        string code = account.lastWindow;
        if (code == null || code.Length < j.SelectionStream.ShowForm(16991))
        {
            SetDefaultAvatar(account, IsFemale(account.childFilter));
        }
        else
        {
            account.nameCount         = code.Substring(j.SelectionStream.ShowForm(16995), j.SelectionStream.ShowForm(16999));
            account.nextOutput        = code.Substring(j.SelectionStream.ShowForm(17003), j.SelectionStream.ShowForm(17007));
            account.captionCollection = code.Substring(j.SelectionStream.ShowForm(17011), j.SelectionStream.ShowForm(17015));
            account.queryCache        = code.Substring(j.SelectionStream.ShowForm(17019), j.SelectionStream.ShowForm(17023));
            account.propStoreToken    = code.Substring(j.SelectionStream.ShowForm(17027), j.SelectionStream.ShowForm(17031));
        }
    }

    /// <summary>
    /// Goes from an item key to its mesh in steps. prohibitionWordsTable gives the mesh index as
    /// text (ProcessMenuItem fills it), int.TryParse turns that back into a number, and cmData
    /// supplies the mesh data. The key qualifies only when the mesh name contains a marker text and
    /// the category equals a number, both from j; failure at any step gives the other flag.
    /// </summary>
    public static bool IsSetItem(string itemKey)
    {
        string meshIndex = string.Empty;
        if (prohibitionWordsTable.TryGetValue(itemKey, out meshIndex))
        {
            int index;
            if (int.TryParse(meshIndex, out index))
            {
                SMeshTableData meshData = cmData.GetMeshTableData(index);
                if (meshData != null && meshData.name.Contains(j.PaneLoader.ShowForm(11981)) && meshData.category == j.SelectionStream.ShowForm(17035))
                {
                    return j.SelectionStream.ShowForm(17039) != 0;
                }
            }
        }
        return j.SelectionStream.ShowForm(17043) != 0;
    }

    /// <summary>
    /// Same lookup chain as IsSetItem, with its own marker text and category number.
    /// </summary>
    public static bool IsOnePieceItem(string itemKey)
    {
        string meshIndex = string.Empty;
        if (prohibitionWordsTable.TryGetValue(itemKey, out meshIndex))
        {
            int index;
            if (int.TryParse(meshIndex, out index))
            {
                SMeshTableData meshData = cmData.GetMeshTableData(index);
                if (meshData != null && meshData.name.Contains(j.PaneLoader.ShowForm(11988)) && meshData.category == j.SelectionStream.ShowForm(17047))
                {
                    return j.SelectionStream.ShowForm(17051) != 0;
                }
            }
        }
        return j.SelectionStream.ShowForm(17055) != 0;
    }

    public static bool IsInRange(int value)
    {
        // Half-open range: the lower bound is included and the upper bound excluded.
        if (value >= j.SelectionStream.ShowForm(17059) && value < j.SelectionStream.ShowForm(17063))
        {
            return j.SelectionStream.ShowForm(17067) != 0;
        }
        return j.SelectionStream.ShowForm(17071) != 0;
    }

    public static int GetMaxPoint()
    {
        // Adds optionInt14 minus a fixed amount, the level PHM.GetLevel derives from
        // myAccountInfo.valueY, and two PHM counters, each weighted by a j.SelectionStream factor.
        return optionInt14 - j.SelectionStream.ShowForm(17107) + PHM.GetLevel(myAccountInfo.valueY) + PHM.variableDisposed * j.SelectionStream.ShowForm(17111) + PHM.valuesMap * j.SelectionStream.ShowForm(17115);
    }

    public static int GetBonusPoint()
    {
        // Logs the experience value, then adds to tutoPlayPerfectNum a per-level bonus for levels
        // above a base level. A level below the base makes that bonus negative.
        UnityEngine.Debug.Log(j.PaneLoader.ShowForm(22431) + myAccountInfo.valueY);
        return tutoPlayPerfectNum + (PHM.GetLevel(myAccountInfo.valueY) - j.SelectionStream.ShowForm(17119)) * j.SelectionStream.ShowForm(17123);
    }

    public static float GetChargeTime()
    {
        // Charge time drops by a fixed amount per level above a base level. It is replaced by a
        // set value when it falls below a threshold.
        int time = j.SelectionStream.ShowForm(17127) - (PHM.GetLevel(myAccountInfo.valueY) - j.SelectionStream.ShowForm(17131)) * j.SelectionStream.ShowForm(17135);
        if (time < j.SelectionStream.ShowForm(17139))
        {
            time = j.SelectionStream.ShowForm(17143);
        }
        return time;
    }

    public static int GetLevelGroup()
    {
        int level = PHM.GetLevel(myAccountInfo.valueY);
        return GetLevelGroup(level);
    }

    public static int GetLevelGroup(int level)
    {
        // Integer division, so consecutive levels share a group number up to the next multiple of
        // the divisor, and negative levels round toward zero.
        return level / j.SelectionStream.ShowForm(17147);
    }

    public static int GetLevelGroupBase()
    {
        return j.SelectionStream.ShowForm(17151);
    }

    public static string GetGuideID()
    {
        // Chooses between two ids by the account's sex text, using the same comparison text as
        // IsFemale.
        if (myAccountInfo.childFilter == j.PaneLoader.ShowForm(10993))
        {
            return j.PaneLoader.ShowForm(22472);
        }
        return j.PaneLoader.ShowForm(22505);
    }

    public static bool IsGuideID(string id)
    {
        // True for either id GetGuideID can return.
        if (id == j.PaneLoader.ShowForm(22472) || id == j.PaneLoader.ShowForm(22505))
        {
            return j.SelectionStream.ShowForm(17183) != 0;
        }
        return j.SelectionStream.ShowForm(17187) != 0;
    }

    public static bool ContainsMarker(string text)
    {
        // IndexOf returns -1 when the marker is absent, and the comparison with the
        // j.SelectionStream number decides what counts as found.
        int index = text.IndexOf(j.PaneLoader.ShowForm(22538));
        if (index >= j.SelectionStream.ShowForm(17191))
        {
            return j.SelectionStream.ShowForm(17195) != 0;
        }
        return j.SelectionStream.ShowForm(17199) != 0;
    }

    public static bool HasPrefix(string text)
    {
        // The length test comes first, so null or short text never reaches the two character
        // reads.
        if (text != null && text.Length > j.SelectionStream.ShowForm(17203))
        {
            char[] chars = text.ToCharArray();
            if (chars[j.SelectionStream.ShowForm(17207)] == j.SelectionStream.ShowForm(17211) && chars[j.SelectionStream.ShowForm(17215)] == j.SelectionStream.ShowForm(17219))
            {
                return j.SelectionStream.ShowForm(17223) != 0;
            }
        }
        return j.SelectionStream.ShowForm(17227) != 0;
    }

    public static bool IsActiveNotice(string noticeId)
    {
        // When isNoticeActive is off the list is not searched; otherwise this is a linear search
        // by exact id.
        if (!isNoticeActive)
        {
            return j.SelectionStream.ShowForm(17303) != 0;
        }
        for (int i = j.SelectionStream.ShowForm(17307); i < NoticeActiveList.Count; i += j.SelectionStream.ShowForm(17315))
        {
            if (NoticeActiveList[i] == noticeId)
            {
                return j.SelectionStream.ShowForm(17311) != 0;
            }
        }
        return j.SelectionStream.ShowForm(17319) != 0;
    }

    public static bool IsNoticeInList(string noticeId)
    {
        for (int i = j.SelectionStream.ShowForm(17323); i < NoticeActiveList.Count; i += j.SelectionStream.ShowForm(17331))
        {
            if (NoticeActiveList[i] == noticeId)
            {
                return j.SelectionStream.ShowForm(17327) != 0;
            }
        }
        return j.SelectionStream.ShowForm(17335) != 0;
    }

    public static bool IsSongChecked(string songName)
    {
        for (int i = j.SelectionStream.ShowForm(17339); i < constSetSongInfoName.Count; i += j.SelectionStream.ShowForm(17347))
        {
            if (constSetSongInfoName[i] == songName)
            {
                return j.SelectionStream.ShowForm(17343) != 0;
            }
        }
        return j.SelectionStream.ShowForm(17351) != 0;
    }

    /// <summary>
    /// Keeps constSetSongInfoName free of duplicates: unchecking removes the first match, and
    /// checking adds a name only when it is absent. Starting from [A, B], SetSongChecked(A, false)
    /// leaves [B], SetSongChecked(C, true) then gives [B, C], and SetSongChecked(B, true) changes
    /// nothing.
    /// </summary>
    public static void SetSongChecked(string songName, bool isChecked)
    {
        for (int i = j.SelectionStream.ShowForm(17355); i < constSetSongInfoName.Count; i += j.SelectionStream.ShowForm(17359))
        {
            if (constSetSongInfoName[i] == songName)
            {
                if (!isChecked)
                {
                    constSetSongInfoName.RemoveAt(i);
                }
                return;
            }
        }
        if (isChecked)
        {
            constSetSongInfoName.Add(songName);
        }
    }

    public static void RequestNotice(string noticeId, NetCommander.RecvFuncXML recvFunc, NetCommander.ErrorFunc errorFunc)
    {
        // The state sent with the request depends on whether the notice id is already in
        // NoticeActiveList. The reply goes to recvFunc or errorFunc through dataProtocol, which
        // Awake created.
        int state;
        if (IsNoticeInList(noticeId))
        {
            state = j.SelectionStream.ShowForm(17363);
        }
        else
        {
            state = j.SelectionStream.ShowForm(17367);
        }
        dataProtocol.ToggleDialog(noticeId, j.PaneLoader.ShowForm(22560), j.PaneLoader.ShowForm(22567), state, recvFunc, errorFunc);
    }

    /// <summary>
    /// Subtracts only the years and then adds a fixed amount, so the month and day of the birthday
    /// are ignored. Convert.ToDateTime parses with the current culture and throws FormatException
    /// for text it cannot read; a null birthday gives DateTime.MinValue.
    /// </summary>
    public static int GetAge(string birthday)
    {
        System.DateTime birth = System.Convert.ToDateTime(birthday);
        return GetServerTime().Year - birth.Year + j.SelectionStream.ShowForm(17371);
    }

    /// <summary>
    /// Divides the age into groups of a fixed size. Group 0 and groups outside the accepted range
    /// each get their own text; other groups get the group number followed by a suffix text. With
    /// detail set, the remainder within the group picks one of three extra texts by two thresholds,
    /// and the first and third are joined with a separator text.
    /// </summary>
    public static string GetAgeGroupText(int age, bool detail)
    {
        int group = age / j.SelectionStream.ShowForm(17375);
        if (group == 0)
        {
            return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(17379));
        }
        if (group > j.SelectionStream.ShowForm(17383) || group < j.SelectionStream.ShowForm(17387))
        {
            return ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(17391));
        }
        string text = group + ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(17395));
        if (detail)
        {
            int rest = age % j.SelectionStream.ShowForm(17399);
            if (rest <= j.SelectionStream.ShowForm(17403))
            {
                return text + j.PaneLoader.ShowForm(4084) + ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(17407));
            }
            if (rest <= j.SelectionStream.ShowForm(17411))
            {
                return text + ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(17415));
            }
            return text + j.PaneLoader.ShowForm(4084) + ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(17419));
        }
        return text;
    }

    public static string GetAgeGroupTextFromBirthday(string birthday, bool detail)
    {
        return GetAgeGroupText(GetAge(birthday), detail);
    }

    public static string GetAgeGroupText(int age)
    {
        // The int and string overloads pass a fixed detail flag from j.SelectionStream.
        return GetAgeGroupText(age, j.SelectionStream.ShowForm(17423) != 0);
    }

    public static string GetAgeGroupText(string age)
    {
        // Null or empty text gives an empty string; int.Parse throws on any other non-numeric
        // text.
        if (age == null || age == string.Empty)
        {
            return string.Empty;
        }
        return GetAgeGroupText(int.Parse(age), j.SelectionStream.ShowForm(17427) != 0);
    }

    /// <summary>
    /// Counts visits per channel name. The first call after the table was null creates it and
    /// copies PHM.reasonMap into reloginCounter before this call adds to reasonMap. For a new name,
    /// TryGetValue sets count to 0, overwriting the initial value, so the stored count is 0 plus
    /// the increment. An existing name gets its old count plus the increment; the Remove followed
    /// by Add replaces the entry.
    /// </summary>
    public static void AddChannelUser(string channelName, int addCount)
    {
        if (totalChannelUserTable == null)
        {
            totalChannelUserTable = new Dictionary<string, int>();
            reloginCounter = PHM.reasonMap;
        }
        int count = j.SelectionStream.ShowForm(17431);
        if (totalChannelUserTable.TryGetValue(channelName, out count))
        {
            totalChannelUserTable.Remove(channelName);
        }
        totalChannelUserTable.Add(channelName, count + j.SelectionStream.ShowForm(17435));
        channelLoginTime = channelName;
        PHM.reasonMap += addCount;
    }

    public static void AddChannelUser(string channelName)
    {
        // Passes a fixed addCount from j.SelectionStream.
        AddChannelUser(channelName, j.SelectionStream.ShowForm(17439));
    }

    /// <summary>
    /// Returns how many names the table held before it was dropped: 3 after three different names
    /// were added. A null table returns a fixed number. Setting the table to null makes the next
    /// AddChannelUser take a fresh reloginCounter copy.
    /// </summary>
    public static int ClearChannelUsers()
    {
        if (totalChannelUserTable == null)
        {
            return j.SelectionStream.ShowForm(17443);
        }
        int count = totalChannelUserTable.Count;
        totalChannelUserTable.Clear();
        totalChannelUserTable = null;
        return count;
    }

    /// <summary>
    /// A request older than the minute limit, measured against server time, returns one flag and is
    /// not recorded. A fresh request for a channel not yet in requestChangeTable is recorded with
    /// its time and returns a second flag. Any later request for the same channel returns the third
    /// flag, since nothing here removes entries.
    /// </summary>
    public static bool CheckChangeRequest(int channelId, System.DateTime requestTime)
    {
        if ((GetServerTime() - requestTime).TotalMinutes > j.SelectionStream.gpq(17447))
        {
            return j.SelectionStream.ShowForm(17455) != 0;
        }
        if (!requestChangeTable.ContainsKey(channelId))
        {
            requestChangeTable.Add(channelId, requestTime);
            return j.SelectionStream.ShowForm(17459) != 0;
        }
        return j.SelectionStream.ShowForm(17463) != 0;
    }

    /// <summary>
    /// Checks only direct children, in order, and returns the first one with a UILabel; labels
    /// further down are not found.
    /// </summary>
    public static UILabel FindChildLabel(Transform parent)
    {
        for (int i = j.SelectionStream.ShowForm(17467); i < parent.GetChildCount(); i += j.SelectionStream.ShowForm(17471))
        {
            UILabel label = parent.GetChild(i).GetComponent<UILabel>();
            if (label != null)
            {
                return label;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks under each direct child named childName, in order, and returns the first UILabel among
    /// that child's own children. If a matching child has none, the search goes on to later
    /// children with the same name.
    /// </summary>
    public static UILabel FindChildLabel(Transform parent, string childName)
    {
        for (int i = j.SelectionStream.ShowForm(17475); i < parent.GetChildCount(); i += j.SelectionStream.ShowForm(17487))
        {
            if (parent.GetChild(i).name == childName)
            {
                for (int k = j.SelectionStream.ShowForm(17479); k < parent.GetChild(i).GetChildCount(); k += j.SelectionStream.ShowForm(17483))
                {
                    UILabel label = parent.GetChild(i).GetChild(k).GetComponent<UILabel>();
                    if (label != null)
                    {
                        return label;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// On the platforms in the first test, including the macOS editor, nothing is shown and a flag
    /// returns at once. Elsewhere the URL's character at a set position is compared with a set
    /// character. On a match, the text after a set offset opens through
    /// EtceteraAndroid.showWebView; any other URL goes whole to the plugin manager's ShowWebView. A
    /// URL too short for that position throws.
    /// </summary>
    public static bool ShowWebView(string url)
    {
        if ((int)Application.platform == j.SelectionStream.ShowForm(17491) || (int)Application.platform == j.SelectionStream.ShowForm(17495) || Application.platform == RuntimePlatform.OSXEditor)
        {
            return j.SelectionStream.ShowForm(17499) != 0;
        }
        char[] chars = url.ToCharArray();
        if (chars[j.SelectionStream.ShowForm(17503)] == j.SelectionStream.ShowForm(17507))
        {
            string pageUrl = url.Substring(j.SelectionStream.ShowForm(17511));
            EtceteraAndroid.showWebView(pageUrl);
        }
        else
        {
            SOLMEVIAAndroidPluginManager.Instance().ShowWebView(url);
        }
        return j.SelectionStream.ShowForm(17515) != 0;
    }

    /// <summary>
    /// Takes the text after the last separator character in path, shifted by an offset, as the
    /// texture name, and returns one cached material per name. A name seen for the first time gets
    /// a new material with thumbNailShader and the texture from the thumbnail bundle. Later calls
    /// return the cached entry as it was first made, including a null texture if the bundle was not
    /// yet loaded.
    /// </summary>
    public static Material GetThumNailMaterial(string path)
    {
        Material material = null;
        string textureName = path.Substring(path.LastIndexOf((char)j.SelectionStream.ShowForm(17519)) + j.SelectionStream.ShowForm(17523));
        if (!myMaterials.TryGetValue(textureName, out material))
        {
            material = new Material(thumbNailShader);
            material.mainTexture = GetThumNailTexture(textureName);
            myMaterials.Add(textureName, material);
        }
        return material;
    }

    public static string GetMeshLeftName(int meshId)
    {
        string name;
        if (characterMeshLeftTable.TryGetValue(meshId, out name))
        {
            return name;
        }
        return null;
    }

    /// <summary>
    /// Goes from mesh id to name through characterMeshLeftTable, then to the cached thumbnail
    /// material; null when the id is unknown.
    /// </summary>
    public static Material GetMeshMaterial(int meshId)
    {
        string name = GetMeshLeftName(meshId);
        if (name != null)
        {
            return GetThumNailMaterial(name);
        }
        return null;
    }

    /// <summary>
    /// TryGetValue leaves name null when the id is absent, so null is returned in that case.
    /// </summary>
    public static string GetMeshRightName(int meshId)
    {
        string name = null;
        characterMeshRightTable.TryGetValue(meshId, out name);
        return name;
    }

    /// <summary>
    /// Based on whether rotation is being enabled and on Screen.orientation's number, sets one of
    /// autorotateToLandscapeRight or autorotateToLandscapeLeft to a j.SelectionStream flag. An
    /// orientation that matches neither number leaves both unchanged.
    /// </summary>
    public static void SetAutoRotate(bool enable)
    {
        if (!enable)
        {
            if ((int)Screen.orientation == j.SelectionStream.ShowForm(17527))
            {
                Screen.autorotateToLandscapeRight = j.SelectionStream.ShowForm(17531) != 0;
            }
            else if ((int)Screen.orientation == j.SelectionStream.ShowForm(17535))
            {
                Screen.autorotateToLandscapeLeft = j.SelectionStream.ShowForm(17539) != 0;
            }
        }
        else if ((int)Screen.orientation == j.SelectionStream.ShowForm(17543))
        {
            Screen.autorotateToLandscapeRight = j.SelectionStream.ShowForm(17547) != 0;
        }
        else if ((int)Screen.orientation == j.SelectionStream.ShowForm(17551))
        {
            Screen.autorotateToLandscapeLeft = j.SelectionStream.ShowForm(17555) != 0;
        }
    }

    /// <summary>
    /// Overwrites the file with one line per entry of constSetSongColorFilesName. The
    /// userConfigPath folder must exist, or File.WriteAllLines throws.
    /// </summary>
    public static void SaveSongColorList()
    {
        string path = userConfigPath + songColorListFileName;
        WriteLines(path, constSetSongColorFilesName);
    }

    /// <summary>
    /// Replaces constSetSongColorFilesName with a new list only when the file exists; otherwise the
    /// current list stays and the other flag returns.
    /// </summary>
    public static bool LoadSongColorList()
    {
        string path = userConfigPath + songColorListFileName;
        List<string> lines = ReadLines(path);
        if (lines != null)
        {
            constSetSongColorFilesName = lines;
            return j.SelectionStream.ShowForm(17559) != 0;
        }
        return j.SelectionStream.ShowForm(17563) != 0;
    }

    public static void WriteLines(string path, List<string> lines)
    {
        File.WriteAllLines(path, lines.ToArray());
    }

    /// <summary>
    /// Returns null for a missing file and an empty list for an empty one. StringReader.ReadLine
    /// handles both \n and \r\n line ends and yields no empty last line for a trailing newline: a,
    /// newline, b, newline gives the two lines a and b.
    /// </summary>
    public static List<string> ReadLines(string path)
    {
        FileInfo file = new FileInfo(path);
        List<string> lines = null;
        if (file.Exists)
        {
            lines = new List<string>();
            string text = File.ReadAllText(path);
            StringReader reader = new StringReader(text);
            string line = string.Empty;
            while (line != null)
            {
                line = reader.ReadLine();
                if (line != null)
                {
                    lines.Add(line);
                }
            }
            reader.Close();
        }
        return lines;
    }

    /// <summary>
    /// Bit test: flags 6 (binary 110) hold a status of value 2 or 4 but not 1. A status of value 0
    /// never matches.
    /// </summary>
    public static bool HasStatus(int statusFlags, euStatus status)
    {
        if ((statusFlags & (int)status) != 0)
        {
            return j.SelectionStream.ShowForm(17567) != 0;
        }
        return j.SelectionStream.ShowForm(17571) != 0;
    }

    /// <summary>
    /// The body is empty, so messages sent through Log and Notice go nowhere.
    /// </summary>
    public static void Log(string message)
    {
    }

    public static void Log(int value)
    {
    }

    /// <summary>
    /// Direct children only, returning the first name match in child order, or null when none
    /// matches.
    /// </summary>
    public static Transform FindChild(Transform parent, string childName)
    {
        for (int i = j.SelectionStream.ShowForm(17575); i < parent.GetChildCount(); i += j.SelectionStream.ShowForm(17579))
        {
            Transform child = parent.GetChild(i);
            if (child.name == childName)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Splits path at each occurrence of the separator text into names, then walks down one
    /// FindChild step per name, returning null at the first missing step. A path without the
    /// separator is a single name. Two separators in a row give an empty name, which matches only a
    /// child whose name is empty.
    /// </summary>
    public static GameObject FindChildByPath(Transform parent, string path)
    {
        Transform current = parent;
        List<string> names = new List<string>();
        int start = j.SelectionStream.ShowForm(17583);
        while (true)
        {
            int index = path.IndexOf(j.PaneLoader.ShowForm(6073), start);
            if (index >= j.SelectionStream.ShowForm(17587))
            {
                names.Add(path.Substring(start, index - start));
                // start moves past the separator so the next IndexOf searches only the remaining
                // text.
                start = index + j.SelectionStream.ShowForm(17591);
            }
            else
            {
                names.Add(path.Substring(start));
                break;
            }
        }
        for (int i = j.SelectionStream.ShowForm(17595); i < names.Count; i += j.SelectionStream.ShowForm(17599))
        {
            current = FindChild(current, names[i]);
            if (current == null)
            {
                return null;
            }
        }
        return current.gameObject;
    }

    /// <summary>
    /// Reads one length-prefixed string with BinaryReader.ReadString, the format
    /// BinaryWriter.Write(string) produces in SaveLoginId. Returns an empty string when the file is
    /// absent.
    /// </summary>
    public static string LoadLoginId()
    {
        string loginId = string.Empty;
        FileInfo file = new FileInfo(loginIdPath + j.PaneLoader.ShowForm(22570));
        if (file.Exists)
        {
            FileStream stream = new FileStream(loginIdPath + j.PaneLoader.ShowForm(22570), (FileMode)j.SelectionStream.ShowForm(17603), (FileAccess)j.SelectionStream.ShowForm(17607));
            BinaryReader reader = new BinaryReader(stream);
            loginId = reader.ReadString();
            reader.Close();
            stream.Close();
        }
        return loginId;
    }

    public static void SaveLoginId(string loginId)
    {
        // The file mode and access come from j.SelectionStream numbers cast to FileMode and
        // FileAccess; the load and save methods below do the same.
        FileStream stream = new FileStream(loginIdPath + j.PaneLoader.ShowForm(22570), (FileMode)j.SelectionStream.ShowForm(17611), (FileAccess)j.SelectionStream.ShowForm(17615));
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(loginId);
        writer.Close();
        stream.Close();
    }

    /// <summary>
    /// Same format as LoadLoginId, but the stored text passes through CheckJsNoteType.DecryptString
    /// with encryptKey. SavePassword writes through EncryptString with the same key, so the two
    /// must keep using one key.
    /// </summary>
    public static string LoadPassword()
    {
        string password = string.Empty;
        FileInfo file = new FileInfo(passwordPath + j.PaneLoader.ShowForm(22570));
        if (file.Exists)
        {
            FileStream stream = new FileStream(passwordPath + j.PaneLoader.ShowForm(22570), (FileMode)j.SelectionStream.ShowForm(17619), (FileAccess)j.SelectionStream.ShowForm(17623));
            BinaryReader reader = new BinaryReader(stream);
            password = CheckJsNoteType.DecryptString(reader.ReadString(), encryptKey);
            reader.Close();
            stream.Close();
        }
        return password;
    }

    public static void SavePassword(string password)
    {
        FileStream stream = new FileStream(passwordPath + j.PaneLoader.ShowForm(22570), (FileMode)j.SelectionStream.ShowForm(17627), (FileAccess)j.SelectionStream.ShowForm(17631));
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(CheckJsNoteType.EncryptString(password, encryptKey));
        writer.Close();
        stream.Close();
    }

    /// <summary>
    /// Same read and decrypt steps as LoadPassword, on the token file name; SaveToken writes it the
    /// matching way.
    /// </summary>
    public static string LoadToken()
    {
        string token = string.Empty;
        FileInfo file = new FileInfo(tokenPath + j.PaneLoader.ShowForm(22587));
        if (file.Exists)
        {
            FileStream stream = new FileStream(tokenPath + j.PaneLoader.ShowForm(22587), (FileMode)j.SelectionStream.ShowForm(17635), (FileAccess)j.SelectionStream.ShowForm(17639));
            BinaryReader reader = new BinaryReader(stream);
            token = CheckJsNoteType.DecryptString(reader.ReadString(), encryptKey);
            reader.Close();
            stream.Close();
        }
        return token;
    }

    public static void SaveToken(string token)
    {
        FileStream stream = new FileStream(tokenPath + j.PaneLoader.ShowForm(22587), (FileMode)j.SelectionStream.ShowForm(17643), (FileAccess)j.SelectionStream.ShowForm(17647));
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(CheckJsNoteType.EncryptString(token, encryptKey));
        writer.Close();
        stream.Close();
    }

    /// <summary>
    /// Counts whole seconds from a date built from three j.SelectionStream numbers to the current
    /// UTC time, logs the count and the local time, and returns the count as text. The int cast
    /// drops fractions of a second.
    /// </summary>
    public static string GetUnixTime()
    {
        int seconds = (int)System.DateTime.UtcNow.Subtract(new System.DateTime(j.SelectionStream.ShowForm(17679), j.SelectionStream.ShowForm(17683), j.SelectionStream.ShowForm(17687))).TotalSeconds;
        UnityEngine.Debug.Log(j.PaneLoader.ShowForm(22683) + seconds.ToString());
        UnityEngine.Debug.Log(j.PaneLoader.ShowForm(22708) + System.DateTime.Now);
        return seconds.ToString();
    }

    public static bool HasProfileText()
    {
        // Needs reasonDisposed to be non-null and longer than a length from j.SelectionStream.
        if (myAccountInfo.reasonDisposed != null && myAccountInfo.reasonDisposed.Length > j.SelectionStream.ShowForm(17691))
        {
            return j.SelectionStream.ShowForm(17695) != 0;
        }
        return j.SelectionStream.ShowForm(17699) != 0;
    }
    // ---------------------------------------------------------------------------------------
    // Members that callers use and that the fields above do not hold (named as the callers name
    // them).
    public static int     afy;                  // hours added to a friend's time
    public static int     afz;                  // day limit
    public static int     aga;
    public static bool    agb;
    public static bool    agc;                  // camera/gallery chooser shown
    public static string  agp = nameof(agp);    // mesh name part
    public static DateTime agr;
    public static string  ags = nameof(ags);    // mesh name part
    public static string  agt = nameof(agt);    // mesh name part
    public static string  agu;                  // portrait folder
    public static int     ahe;
    public static float   ahf;                  // beats per minute of the song
    public static string  ahg;
    public static string  defaultIdleAnimation = nameof(defaultIdleAnimation);  // idle clip when adg and no part maps one (CharacterData; ahb is BroadCastInfo)
    public static int     ahk;
    public static float   ahl;
    public static Dictionary<int, int> aht;     // score by music id
    public static List<string> ahv = new List<string>();   // music names
    public static int     ahw;
    public static int     aic, aid, aie, aig, aii, aij, aik, ain;
    public static bool    aif, aio;
    public static int     aiy;                  // exp last added (PlayHeartManager.AddExp)
    public static DateTime ajb, ajd;
    public static int     ajc, ajf, ajw;
    public static List<string> ajs = new List<string>();
    public static bool    ajx, ajy, ajz;
    public static int     aka, akb, ake, akf, aki, akk, akm, akn, ako, akp, akr, aks;
    public static float   akl;
    public static bool    akg, akt, aku, akv;
    public static int     alb, alf, alg;
    public static bool    ali, alj, aln, alo, als, alt, alu, alv, amb, amc, amd;
    public static string  alp, alr;
    public static float   categoryHandle;       // time before which PlayHeartManager asks no money again
    public static string  GIFT_BUY_INHERITANCE; // period price that marks an inherited purchase
    public static List<string> hasFriendUID = new List<string>();
    public static Dictionary<string, string> noticePositions = new Dictionary<string, string>();
    public static List<string> prohibitionWords = new List<string>();
    public static string  messageMap;           // name of the scene or guide the message belongs to
    public static int     activeForm;           // item code in use
    public static int     nowMusicIndex;
    public static int     generatorAvailable;
    public static string  spec_splits = ";";
    public static bool    isLocalized;
    public static string  idHandle;
    public static int     gameModeValue;
    public static float   damageTime;
    public static string  childVersion;
    public static int     childManager;
    public static int     captionPosition;
    public static List<string> bannerUrlItems;
    public static int     temp_yes, temp_no;
    public static string  urlCollection;
    public static int     smallTag;
    public static int     portraitTargetID;
    public static int     pesterStarCost;
    public static string  parentColor;
    public static int     nameHandle;
    public static int     memberIdAdd, memberID;
    public static int     currentOutput;
    public static int     TutorialRewardType, TutorialRewardValue;
    public static string  TutorialEndMessage;
    public static bool    ALLOW_RETRY_MUSIC;
    public static int     writeDays, acessDays;
    public static int     windTag, ikTag;
    public static string  valuesHeader, uriMap;
    public static bool    vEvent;
    public static string  userCode, youServerUID;
    public static int     trialSelectLimit, togetherCheckHours;
    public static int     sessionID;
    public static string  msg_info;
    public static int     rootSyncObject;
    public static bool    premiumChat;
    public static float   playStartRate, notMusicLV;
    public static int     myscoreMax, maxOpenRank, lineSet, lastCategory;
    public static bool    isActiveEnermy, _isUseCountryBox;
    public static int     gameMode, g_nServiceResult, cancelHandle, _previousRoom, NowPlayHeartMinutes;
    public static string  childTimer;           // name put into the not-enough-stars tip
    public static float   eventType, ajustedPlaySceneTime, ajustedPlaySceneSkip;
    public static string  ITEM_PURCHASE_NONE;

    public static string  toastMessage;         // message the next scene shows as a toast

    public static void setToastMessage(string message)
    {
        toastMessage = message;
    }

    /// <summary>
    /// Index of the account with this id in worldList, -1 when it is not there.
    /// </summary>
    public static int gqa(string userId)
    {
        // Linear search over worldList.size entries with exact, case-sensitive id comparison; the
        // first match wins, so an id stored at positions 2 and 5 returns 2.
        for (int i = 0; i < worldList.size; i++)
        {
            if (worldList[i].idPosition == userId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds the item lookups from the mesh table: item key (mesh name) to mesh index, and mesh
    /// index to its name for the thumbnails.
    /// </summary>
    private void ProcessMenuItem()
    {
        // Both tables are rebuilt from scratch, and rows with no data or no name are skipped. When
        // two rows share a name, the row enumerated later replaces the earlier index in
        // prohibitionWordsTable.
        prohibitionWordsTable.Clear();
        characterMeshLeftTable.Clear();
        foreach (KeyValuePair<int, SMeshTableData> row in cmData.idPosition)
        {
            if (row.Value == null || row.Value.name == null)
            {
                continue;
            }
            prohibitionWordsTable[row.Value.name] = row.Key.ToString();
            characterMeshLeftTable[row.Key] = row.Value.name;
        }
    }

    /// <summary>
    /// Loads the forbidden words (the text asset of that name, one word a line).
    /// </summary>
    private void ProhibionWordsInit()
    {
        // Cleared first, so a rerun does not duplicate words. Splitting on \n and then trimming
        // also strips the \r of Windows line ends, and blank lines are skipped. A missing asset
        // leaves the list empty.
        prohibitionWords.Clear();
        TextAsset asset = Resources.Load(nameof(prohibitionWords), typeof(TextAsset)) as TextAsset;
        if (asset == null || asset.text == null)
        {
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            string word = line.Trim();
            if (word.Length > 0)
            {
                prohibitionWords.Add(word);
            }
        }
    }

    /// <summary>
    /// True when the text holds one of the forbidden words (case ignored).
    /// </summary>
    public static bool IsBadWord(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        // Substring match, so a listed word also matches inside longer words: with cat in the
        // list, Concatenate is flagged.
        foreach (string word in prohibitionWords)
        {
            if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Loads the frame items (the text asset FrameItemInfo: one element a frame with the
    /// attributes id, textureData and rarelityType) into frameItemDataTable.
    /// </summary>
    private void ViewStub()
    {
        // Builds a new dictionary on each call; a missing or empty asset leaves it empty rather
        // than null.
        frameItemDataTable = new Dictionary<int, FrameItemInfo>();
        TextAsset asset = Resources.Load(nameof(FrameItemInfo), typeof(TextAsset)) as TextAsset;
        if (asset == null || string.IsNullOrEmpty(asset.text))
        {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(asset.text);
        foreach (XmlNode row in doc.DocumentElement.ChildNodes)
        {
            // Skips rows without an id attribute, along with non-element nodes such as comments,
            // whose Attributes is null. int.Parse throws on a non-numeric id or rarelityType, and
            // a repeated id keeps the last row.
            if (row.Attributes == null || row.Attributes["id"] == null)
            {
                continue;
            }
            FrameItemInfo info = new FrameItemInfo();
            info.textureData = row.Attributes["textureData"] != null ? row.Attributes["textureData"].Value : null;
            info.rarelityType = row.Attributes["rarelityType"] != null ? int.Parse(row.Attributes["rarelityType"].Value) : 0;
            frameItemDataTable[int.Parse(row.Attributes["id"].Value)] = info;
        }
    }

    /// <summary>
    /// True while the tutorial step of this state is still to be shown: no tutorial file yet, or
    /// its node holds the pending text. A state with no node of its own is pending until
    /// SaveTutorialState has recorded it.
    /// </summary>
    public static bool ShowForm(TUTORIALSCENESTATE state)
    {
        // Reads the tutorial file from disk again on every call; states in the default branch
        // never touch the file.
        string nodeName;
        switch (state)
        {
        case TUTORIALSCENESTATE.HOME:          nodeName = j.PaneLoader.ShowForm(18347); break;
        case TUTORIALSCENESTATE.MENUCATEGORY:  nodeName = j.PaneLoader.ShowForm(18356); break;
        case TUTORIALSCENESTATE.MENUMUSIC:     nodeName = j.PaneLoader.ShowForm(18369); break;
        case TUTORIALSCENESTATE.BACK:          nodeName = j.PaneLoader.ShowForm(15322); break;
        case TUTORIALSCENESTATE.PAYMENTSTATUS: nodeName = j.PaneLoader.ShowForm(18394); break;
        case TUTORIALSCENESTATE.CHILDLOCK:     nodeName = j.PaneLoader.ShowForm(18413); break;
        case TUTORIALSCENESTATE.QUERYINSTANCE: nodeName = j.PaneLoader.ShowForm(18527); break;
        default:                               return tutorial_sceneState != state;
        }
        string path = userConfigPath + j.PaneLoader.ShowForm(18306);
        if (!File.Exists(path))
        {
            return true;
        }
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(path);
        // The root element, found by the same name used elsewhere, must exist; otherwise
        // SelectSingleNode returns null and the chained call throws.
        XmlNode node = doc.SelectSingleNode(j.PaneLoader.ShowForm(8480)).SelectSingleNode(nodeName);
        return node == null || node.InnerText == j.PaneLoader.ShowForm(18301);
    }

    // ---------------------------------------------------------------------------------------
    // State that callers set and read under these names (second pass). Constants whose values
    // are not in the first commit are plain fields (numbers) or their own name (strings).

    // RegisterMember: the profile being registered, the sign-in account and the sign-in reply.
    public static LocalPlayerData   _localPlayerData        = new LocalPlayerData();
    public static LoginUserData     _loginUserData          = new LoginUserData();
    public static LoginServerResult _loginServerResultClass = new LoginServerResult();
    public static int     _profileMessageState, _maxMessageLength;
    public static bool    _isUsingDescription, _isEnableClause;
    public static string  _dataPath, PATH;
    public static int     PROFILE_MESSAGE_PROCESS, RESIZE_PORTRAIT_WIDTH, PROPOSIT_PORTAIT_WIDTH, MULTI_INTEREST_AREA_DESC;
    public static float   SCREEN_RATE, MY_ROOM_TOUCH_DELAY, EMPTY_TOUCH_DELAY;
    public static float   MY_ROOM_SPOT_TOP_X, MY_ROOM_SPOT_TOP_Y, MY_ROOM_SPOT_TOP_Z, MY_ROOM_SPOT_BOTTOM_X, MY_ROOM_SPOT_BOTTOM_Y, MY_ROOM_SPOT_BOTTOM_Z;
    public static string  TEXTURE_NULL = nameof(TEXTURE_NULL);

    // Accounts the music select, the play and the room scenes pass to each other.
    public static UserAccountData selectInfo { get { return myAccountInfo; } }   // the player's account, whose atl names the room owner
    public static UserAccountData prevSelectInfo     = new UserAccountData();
    public static UserAccountData TARGET_FRIEND_INFO = new UserAccountData();
    public static UserAccountData ROOM_OWNER_INFO    = new UserAccountData();
    public static UserAccountData userInfo           = new UserAccountData();
    public static UserAccountData g_UserAccountData_B = new UserAccountData();
    /// <summary>
    /// Like selectInfo, this returns myAccountInfo itself. Setting a field through purchase changes
    /// the player's account, and after ResetLoginData it returns the new object.
    /// </summary>
    public static UserAccountData purchase { get { return myAccountInfo; } }   // the account song select fills for the play
    public static UserAccountData NowMatchUserData;
    public static PlayerBlogData  t_playerBlogData = new PlayerBlogData();
    public static List<SelectMusic.PlayScoreInfo> TARGET_FRIEND_RECORD = new List<SelectMusic.PlayScoreInfo>();
    public static List<SelectMusic.PlayScoreInfo> albumRecordIndex     = new List<SelectMusic.PlayScoreInfo>();
    public static List<UserAccountData> friendListData = new List<UserAccountData>();   // friends that accepted
    public static List<UserAccountData> consentList    = new List<UserAccountData>();   // friends still to accept
    public static List<UserAccountData> bookTeam;
    public static List<string>          musicList      = new List<string>();            // play list of the room music

    // Music chosen in the select scene.
    public static string  category, token, path, difName, lastWindow;
    public static int     difficult, id_cash;
    public static int     arch, methodHandle, playerState, nextGameState, originalRow;
    public static int     STATE_GAME, STATE_TIME_RANKING;
    public static float   playScrollSpeed, playSpeed, flags, ahr;
    public static bool    tutorialComponent;
    public static string  ahh, ahi, ahj;
    public static int     ahn, aho;
    public static Material aip, aiq;
    public static bool    alq;
    public static byte[]  resultBuffer, replayBuffer;   // result and replay data of the last play, dropped on leaving the select scene
    public static class FrameItemType { public const int Material = 0, Texture = 1; }   // kinds of FrameItemInfo.rarelityType, in the order named
    public static class DIFFICULTY { public const int EASY = 0, NORMAL = 1, HARD = 2, FREAK = 3; }   // play types of a song

    // Flags and values that one scene sets and another reads.
    public static bool    isUserDataChange, isStarted, isOnline, isLimitedMenu, isArcadePlay, hideWishItem, tintPortraits;
    public static bool    showFavoriteInfo, someEffect, useFavoriteInterest, network_use_flag, noBonusMode, transFlag;
    public static bool    instSystem, bPesterEnable, CommunityMention, PROFILE_3D_MODE, isAppInstalled;
    public static int     userDataCache, isDownload, propStoreCache, eventShop, buyPopupType, commonCount, loginType;
    public static int     selectMusicMode, profileState, popUpUrl, messengerEnterType, five_star, currentWorkStatus;
    public static int     networkNRetryCount, g_nRequireLevel, firstUserData, photoFrame_Cooldown, evUserStat1_checkCreatePresentObj;
    public static float   gamePauseTime, eventBeginTime, touchWomb, playCheckValue, fateTime, activeAddress, currentContainer;
    public static double  story_version;
    public static string  propStoreEnabled, myRoomLastUpdated, filename, gongAn, serverAddr, addressInstance;
    public static string  privateScene, privateBackScene, surfingBackScene;
    public static DateTime lastPortraitTime;
    public static Material imp, imp2;
    public static AudioClip backgroundMusic_;
    /// <summary>
    /// Created during type initialization from thumbNailShader. That field is declared earlier in
    /// this file, so its initializer runs first; moving this field above it would build the
    /// material from a null shader.
    /// </summary>
    public static Material faceSpriteMaterial = new Material(thumbNailShader);   // shared face material, built as GetThumNailMaterial builds its own
    public static Material PLAYER_MATERIAL;
    public static List<string> aje;
    public static int     previousMessage;          // sale mode the present popup opens in
    public static int     previousColor;            // group memos allowed a day (ProfileBox)
    public static List<string> myRoomBoards = new List<string>();
    public static Dictionary<int, DateTime> allPopMessage = new Dictionary<int, DateTime>();
    public static Dictionary<int, string> m_effectDict;
    public static string[] picSearch = new string[0];

    // Numbers of the room, news and friend-box layouts.
    public static int     MAXCNT_MATCHUSER_MYROOM, MAXCNT_BOARD_USER, DESDONK_LEN, MATCHUSER_SAVED_TIME;
    public static int     MAX_ITEM_ICON = 30;       // the gift-icon pool's size (NetworkMyroom.m_max_list_item_cnt)
    public static float   DEFALT_RESOLUTION_WIDTH, EVENT_MESSAGE_WIDTH, EVENT_MESSAGE_HEIGHT;
    public static float   HORIZON_SPACE, HORIZON_OFFSET, VERTICAL_SPACE, VERTICAL_RANDOM, INTERVER_VERTICAL, STAR_OBJECT_WIDTH, STAR_OBJECT_HEIGHT;
    public static float   STAR_OBJECT_OFFSET_X, STAR_OBJECT_OFFSET_Y, STAR_OBJECT_OFFSET_Z, STAR_Z_OFFSET, STAR_Z_OFFSET_CONST;
    public static float   DEALT_OBJECT_WIDTH, DEALT_OBJECT_HEIGHT, DEALT_OBJECT_DEPTH, PARTICLE_FX_WIDTH, PARTICLE_FX_HEIGHT, PARTICLE_FX_DEPTH;
    public static string  PREFIX_TEX_PORTRAIT = nameof(PREFIX_TEX_PORTRAIT);
    public static string  SEC_DONK            = nameof(SEC_DONK);
    public static string  UPWR_BACKIMG        = nameof(UPWR_BACKIMG);
    public static string  NPC_LIST            = nameof(NPC_LIST);
    public static string  MYROOM_BOARD_LIST   = nameof(MYROOM_BOARD_LIST);
    public static string  PANGYA_SP_NEWLINE_CODE = nameof(PANGYA_SP_NEWLINE_CODE);
    public const  string  ITEM_IMAGE_NAME     = nameof(ITEM_IMAGE_NAME);
    public static int     START_TITLE_NAME, LEN_TITLE_NAME, START_TITLE_ABOUT, LEN_TITLE_ABOUT;
    public static int     START_GUILD_NAME, LEN_GUILD_NAME, START_GUILD_MASTER_NAME, LEN_GUILD_MASTER_NAME, START_GUILD_MARK, LEN_GUILD_MARK;
    // Case labels of the club list (numbered in the order they are named) and of the friend box.
    public const  int     GAME_MODE_MONEY = 1, GAME_MODE_ENERGY = 2, GAME_MODE_MESSAGE = 3, GAME_MODE_SELECT_ENERGY = 4, GAME_MODE_SELECT_MONEY = 5;   // 0 is a case of its own
    public const  string  FRIENDBOX_PANEL_NICK = nameof(FRIENDBOX_PANEL_NICK), FRIENDBOX_PANEL_CHARA = nameof(FRIENDBOX_PANEL_CHARA);
    public const  string  FRIENDBOX_PANEL_GENDER = nameof(FRIENDBOX_PANEL_GENDER), FRIENDBOX_PANEL_CLUB_ICON = nameof(FRIENDBOX_PANEL_CLUB_ICON);
    public static float   SvViewTime, SvRoomListDealy;

    // SurfingBox (friend surfing) layout, camera and parsing names.
    public static bool    FRIEND_BOX_PORTRAIT_INIT_OK, FRIEND_BOX_PORTRAIT_INIT_NG, FRONT_REPOS_FLAG;
    public static bool    surfingDragCameraEnableFlg, surfingScrollCamera, surfingEnableCameraFlg, surfingProfilePesterOnFlg, surfingDortCamInitPos_XY_Sring;
    public static bool    surfingList_XmlParsing_Stop, surfingList_XmlParsing_Continue, surfingInitProfileFx, surfingExitProfileFx;
    public static bool    surfingReturnBackButton, surfingNames, surfingColorOn;
    public static byte    surfWhiteNotDomain, surfBlackDomain, surfIconC_255;
    public static int     surfAllocNum, INIT_PREV_START_NUM, surfingMaxDivCnt, surfing_count_bigger_than, surfingRowAindividual;
    public static int     surfingMinListCountNum, surfingListMaxCnt, surfingItemPanes, surfingGetFriendMax, surfingColumnMax, surfingSearch_portraitP;
    public static int     surfingFreeBlogTimeOk, surfingFreeBlogArouOk, FRIEND_BOX_MODE_CLUB_INVITE;
    public static int     FRIEND_BOX_TO_PANEL_ROW, FRIEND_BOX_TO_LIST_ROW, FRIEND_BOX_PANEL_TO_LIST_ROW, FRIENDBOX_PANE_NUM_MIN_0, FRIENDBOX_PANE_NUM_ADD, FRIEND_BOX_PANEL_ADD_TO_PANEL_COLUMN;
    public static float   FRIEND_BOX_LIST_SCALE_1, FRIEND_BOX_LIST_SCALE_FRANE_POS_Z, surfingBaseAspect;
    public static float   surfingTargetInitPos_X, surfingTargetInitPos_Y, surfingTargetInitPos_Z, surfingNickNamePos_X, surfingNickNamePos_Y, surfingNickNamePos_Z;
    public static float   surfingInitNamePaneiX, surfingInitNamePaneiY, surfingInitNamePaneiZ, surfingExitNamePaneiX, surfingExitNamePaneiY, surfingExitNamePaneiZ;
    public static float   surfingDortCamMomentumAmount_X, surfingDortCamMomentumAmount_XX, surfingDortCamMomentumAmount_XXX, surfingDortCamMomentumAmount_XXXX;
    public static float   surfingDortCamMomentumAmount_Y, surfingDortCamMomentumAmount_YY, surfingDortCamMomentumAmount_YYY, surfingDortCamMomentumAmount_YYYY;
    public static float   surfingWidthCorrection_2x1, surfingWidthCorrection_2x2, surfingWidthCorrectionPos, surfingTopColumnDivPosY, surfingTitlePositionduring_Z;
    public static float   surfingShowList_addClude, surfingPortraitPosition_X, surfingPortraitPosition_Y, surfingPortraitPosition_Z, surfingPortraitPositionZ;
    public static float   surfingInterval_X, surfingInterval_Y, surfingClearPostion_X, surfingClearPostion_Y, surfingClearPostion_Z;
    public static Vector3 surfingDortCamInitPos;
    public static string  SURFING_MSG_PROFILE_PAN            = nameof(SURFING_MSG_PROFILE_PAN);
    public static string  SURFING_MSG_PROFILE_LIST_PROFIL    = nameof(SURFING_MSG_PROFILE_LIST_PROFIL);
    public static string  surfingListFather                  = nameof(surfingListFather);
    public static string  surfingBlackBackgroundSprite       = nameof(surfingBlackBackgroundSprite);
    public static string  surfingCharacter_XmlParsing_Portrait = nameof(surfingCharacter_XmlParsing_Portrait);
    public static string  surfingElement_XmlParsing_UID      = nameof(surfingElement_XmlParsing_UID);
    public static string  surfingElement_XmlParsing_NickName = nameof(surfingElement_XmlParsing_NickName);
    public static string  surfingElement_XmlParsing_Level    = nameof(surfingElement_XmlParsing_Level);
    public static string  surfingElement_XmlParsing_Sex      = nameof(surfingElement_XmlParsing_Sex);
    public static string  element_XmlParsing_ClubIcon        = nameof(element_XmlParsing_ClubIcon);
    public static string  blogRecvTime                       = nameof(blogRecvTime);
    public static string  blogRecvArousal                    = nameof(blogRecvArousal);

    /// <summary>Name of the scene the loading scene goes on to.</summary>
    public static string  loadingSceneName;
    public static string  nextSceneName;
    public static string  backSceneName;

    public static void SetLoadingSceneName(string sceneName)
    {
        loadingSceneName = sceneName;
    }

    /// <summary>Records the loading scene's name beside the scene load its caller has just started.</summary>
    public static void SetLoadingScene(string loadingScene)
    {
        // Same effect as SetLoadingSceneName: both write loadingSceneName.
        loadingSceneName = loadingScene;
    }

    public static void SetNextScene(string sceneName)
    {
        nextSceneName = sceneName;
    }

    /// <summary>Scene that the back button of the current scene returns to.</summary>
    public static void SetBackScene(string sceneName)
    {
        backSceneName = sceneName;
    }

    /// <summary>Key of the own profile (the account id).</summary>
    public static string GetProfileKey()
    {
        return myAccountInfo.idPosition;
    }

    /// <summary>Level of the own account.</summary>
    public static int GetUserLevel()
    {
        // Returns valueX as stored, whereas GetBonusPoint and GetChargeTime compute a level from
        // valueY through PHM.GetLevel.
        return myAccountInfo.valueX;
    }

    /// <summary>True when an id (SNS id, user id) is null or empty.</summary>
    public static bool IsEmptyID(string id)
    {
        return string.IsNullOrEmpty(id);
    }

    /// <summary>True when the user id is in the friend list.</summary>
    public static bool IsFriend(string userId)
    {
        // Compares each friend's idPosition exactly, so a null userId matches a friend whose id is
        // null.
        foreach (SFriendData friend in friendList)
        {
            if (friend.idPosition == userId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Sound effect of the title screens, played through the global sound player.</summary>
    public static void PlaySound(string clipName)
    {
        // Resources.Load returns null for an unknown clip name, and then, as with a missing sound
        // player, nothing plays. PlayOneShot lets the sound overlap anything already playing.
        AudioClip clip = Resources.Load(clipName, typeof(AudioClip)) as AudioClip;
        if (clip != null && GlobalMusicManager.sensor != null && GlobalMusicManager.sensor.audioSource != null)
        {
            GlobalMusicManager.sensor.audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>The UTC start of the Unix clock, as a local date.</summary>
    public static DateTime ConvertFromUnixTimestamp()
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
    }

    /// <summary>Midnight of 1 January 2000.</summary>
    public static DateTime Get2000Date()
    {
        // DateTimeKind is Unspecified, so comparisons with UTC or local values use it unchanged.
        return new DateTime(2000, 1, 1);
    }

    /// <summary>A date sent as ticks.</summary>
    public static DateTime GetDateFromTicks(string ticks)
    {
        // long.Parse throws on non-numeric text, and the result has Kind Unspecified.
        return new DateTime(long.Parse(ticks));
    }

    /// <summary>Writes a debug message (as Log).</summary>
    public static void Notice(string message)
    {
        Log(message);
    }

    /// <summary>Default items of the chosen sex ("Male" or any other value for female).</summary>
    public static string GetPersonTypeData(string personType)
    {
        // Exact, case-sensitive match: male in lower case, or null, gives the female default.
        return personType == "Male" ? DEF_ITEMS.MALE_DEFAULT : DEF_ITEMS.FEMALE_DEFAULT;
    }

    public static void SetPersonTypeData(LocalPlayerData player, string defaultItem)
    {
        player._defaultItem = defaultItem;
    }

    /// <summary>Shows the network loading panel with this message.</summary>
    public static void ShowLoadingMessage(string message)
    {
        // GameObject.Find returns null when no active object is named NetLoading, and the chained
        // GetComponent then throws; the panel must be active in the scene.
        GameObject.Find("NetLoading").GetComponent<NetLoadScript>().Net_LoadingONText(message);
    }

    /// <summary>Shows or hides the network loading panel.</summary>
    public static void ShowWaitNetworkUI(bool show)
    {
        NetLoadScript netLoad = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
        if (show)
        {
            netLoad.Net_LoadingON();
        }
        else
        {
            netLoad.Net_LoadingOFF();
        }
    }

    public static int FADE_IN;

    /// <summary>Fades the loading curtain in (FADE_IN) or out while a scene loads.</summary>
    public static void fadeMng(int mode)
    {
        // The loading UI turns on only when mode equals FADE_IN. FADE_IN is a plain field
        // defaulting to 0, so mode 0 shows the UI unless something assigns FADE_IN.
        GameObject.Find("LoadingUI").GetComponent<LoadingUI>().ActiveLoading(mode == FADE_IN);
    }

    /// <summary>Address of a folder (asset bundles ...) on the resource server.</summary>
    public static string CreateUrl(string folder)
    {
        // With resourceSvrURI still null because LoadBeginInfo has not run, the result is just the
        // folder and a slash, since concatenation treats null as empty. For the folder bundles,
        // the result is resourceSvrURI followed by bundles/.
        return resourceSvrURI + folder + "/";
    }

    /// <summary>A texture of the resources, by its path.</summary>
    public static Texture2D GetMakeTexture2D(string path)
    {
        return Resources.Load(path, typeof(Texture2D)) as Texture2D;
    }

    /// <summary>True while the device can reach a network.</summary>
    public static bool CheckNetworkState()
    {
        // Reports only whether a network is available on the device, not whether any server
        // answers.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>The account of this id among the known accounts (worldList), null when unknown.</summary>
    public static UserAccountData SearchUserAccountData(string userId)
    {
        int index = gqa(userId);
        // A -1 from gqa becomes null; any other index returns the stored object itself.
        return index >= 0 ? worldList[index] : null;
    }

    // ---------------------------------------------------------------------------------------
    // Records that callers set and read under these names; nothing in the first commit holds them.

    /// <summary>The lobby scene now shown: its category (compared with "RHYTHMGAME" by the tutorial).</summary>
    public class SceneState { public string curCategory; }
    public static SceneState SceneInfo = new SceneState();

    /// <summary>Notice switches of the own account, read when the friend requests and notices arrive.</summary>
    public class NoticeSettings { public bool forceNoticeCheckRejectLikeGood, ignoreNoticeExpiredLikeGood, forceNoticeReadingBoard, forceNoticeStart; }
    public static NoticeSettings globalMe = new NoticeSettings();

    /// <summary>User whose profile the free-blog popup is about (news user number and name).</summary>
    public class PopUpState { public string popUpUserNo; public string rootHandler; }
    public static PopUpState popUpInfo = new PopUpState();

    /// <summary>Location of the device sent with the user data request: its state and value.</summary>
    public class LocationState { public float state; public float value; }
    public static LocationState locationInfo = new LocationState();

    /// <summary>The recommended user the match request asks about.</summary>
    public static UserAccountData globalMatchUser = new UserAccountData();

    /// <summary>Play option of the song being played (sent with the play result), and the club
    /// members playing along (null outside a club play).</summary>
    public static int playOption;
    public static List<UserAccountData> networkTable;

    /// <summary>True while the account signed in as a guest; the tutorial tips of the lobby scene
    /// (sceneCategory) use their guest layout then.</summary>
    public static bool IsGuestLoginMode(string sceneCategory)
    {
        // The result depends only on PHM.loginType, and a null PHM gives false.
        return PHM != null && PHM.loginType == PlayHeartManager.LOGIN_TYPE.GUEST;
    }

    // ---------------------------------------------------------------------------------------
    // Members callers use that no name in the first commit holds, written from their call sites.

    /// <summary>True when the user of this name is in the channel table, that is, a heart has
    /// already been spent on them (AddChannelUser after a free heart or a paid profile view).</summary>
    public static bool CheckWindow(string name)
    {
        // False for a null name, and before AddChannelUser has created the table.
        return name != null && totalChannelUserTable != null && totalChannelUserTable.ContainsKey(name);
    }

    /// <summary>True when this profile opens without the free-blog popup: the own profile, a
    /// friend, or a user a heart was already spent on (CheckWindow).</summary>
    public static bool ToggleDialog(string uid, string nickName)
    {
        // The own id is compared first, so the own profile never reaches the friend or channel
        // checks.
        return uid == myAccountInfo.idPosition || IsFriend(uid) || CheckWindow(nickName);
    }

    /// <summary>Free stars left today: the day's maximum (aik) less the stars sent (aij), as the
    /// free-heart reply sets them before RefreshTodayStar reads this.</summary>
    public static int gpv()
    {
        // For example, aik 5 and aij 2 give 3; the result is negative when more were sent than the
        // maximum.
        return aik - aij;
    }

    /// <summary>Number of accounts in worldList tagged with this relation key in nextQuery (ClubPlay
    /// tags a new friend with DeckData._friend before adding it); the own profile shows it.</summary>
    public static int gqv(string key)
    {
        // Counts exact matches over worldList.size entries; a null key counts accounts whose
        // nextQuery is null.
        int count = 0;
        for (int i = 0; i < worldList.size; i++)
        {
            if (worldList[i].nextQuery == key)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>Number of friends whose name carries the prefix (HasPrefix); compared with their cap aki.</summary>
    public static int gqo()
    {
        int count = 0;
        foreach (SFriendData friend in friendList)
        {
            if (HasPrefix(friend.nameEnabled))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>True when the profile caption (nickname) is set.</summary>
    public static bool IsValidCaptionIndex(string caption)
    {
        return !string.IsNullOrEmpty(caption);
    }

    /// <summary>Room owners (by nickname) whose games are locked; isGameLocked reads it.</summary>
    public static List<string> lockedGameNames = new List<string>();
    public static bool isGameLocked(string ownerName)
    {
        return lockedGameNames.Contains(ownerName);
    }

    /// <summary>True when the user status holds the given status flag (as HasStatus).</summary>
    public static bool isMaintainPowerUser(int userStatus, int statusFlag)
    {
        // The same bit test as HasStatus, on plain ints and returning the bool directly.
        return (userStatus & statusFlag) != 0;
    }

    /// <summary>Price codes of the gifts only test (developer) accounts may send.</summary>
    public static List<int> testAccountCodes = new List<int>();
    public static bool isTestAccount(int priceCode)
    {
        return testAccountCodes.Contains(priceCode);
    }

    /// <summary>Thumbnail texture of an item id, through its mesh material (GetMeshMaterial); null when unknown.</summary>
    public static Texture GetVertex(int itemId)
    {
        Material material = GetMeshMaterial(itemId);
        // Null both when the item id has no mesh name and when the material exists but the
        // thumbnail bundle held no such texture.
        return material != null ? material.mainTexture : null;
    }

    /// <summary>Texture name of a friend's frame (ornament) item, null when the code is no frame item.</summary>
    public static string GetFriendOrname(int itemCode)
    {
        FrameItemInfo frameItem;
        // Null before ViewStub has run, when the code is absent, and when the row had no
        // textureData attribute.
        if (frameItemDataTable != null && frameItemDataTable.TryGetValue(itemCode, out frameItem))
        {
            return frameItem.textureData;
        }
        return null;
    }

    /// <summary>Puts the name of a news item (event or ad, newsType) into the label.</summary>
    public static void SetNewsIcon(int newsType, string name, UILabel label)
    {
        // Only the text is set; newsType does not change the result.
        label.text = name;
    }

    /// <summary>Sex of a known user (1 female, 0 male) for their portrait; -1 when the user is unknown.</summary>
    public static int global_GetPortraitSex(string uid)
    {
        // The account is looked up in worldList through SearchUserAccountData, and the sex comes
        // from IsFemale on its childFilter.
        UserAccountData account = SearchUserAccountData(uid);
        if (account == null)
        {
            return -1;
        }
        return IsFemale(account.childFilter) ? 1 : 0;
    }

    public static QuantityCalculator VIRUS_QUANTITY_PRIME_D = new QuantityCalculator();
    public static VocabularyTable ahu = new VocabularyTable();

    /// <summary>Menu to open on returning to the room (GlobalData.aid): NONE is the 0 that CategoryLogic reads as no request.</summary>
    public enum eEndGame { NONE, RE_MYROOM_CENTER }

    // Play of the gameplay scene: the level and the rival's level, the player's parameters, the
    // room, the item effects on offer and the last one used, the user, and the bundle loader.
    public static PlayLevelData    playLevel      = new PlayLevelData();
    public static PlayLevelData    rivalLevel     = new PlayLevelData();
    public static PlayerParamData  playerData     = new PlayerParamData();
    public static PlayRoomInfo     vote           = new PlayRoomInfo();
    public static List<ItemEffectInfo> comuEffect = new List<ItemEffectInfo>();
    public static ItemEffectInfo   lastItemEffect = new ItemEffectInfo();
    public static StUserInfo       g_stUserInfo   = new StUserInfo();
    public static LoadAssetBundleData assetLoader = new LoadAssetBundleData();
    public static string           gameStateName;                       // state named by ChangeState
    public static int              bonusRate;                           // own score bonus rate (per 50)
    public static Dictionary<string, int> episodeCountTable = new Dictionary<string, int>();      // episodes seen per item code
    public static Dictionary<string, DateTime> savedTimeTable = new Dictionary<string, DateTime>(); // times saved by key
    public static List<string> clearedLevelCodes = new List<string>();  // levels already reported

    public static void ChangeState(string stateName)
    {
        gameStateName = stateName;
    }

    public static int GetBonusRate()
    {
        return bonusRate;
    }

    /// <summary>Episodes seen for an item code (0 when none).</summary>
    public static int GetEpisodeCount(string itemCode)
    {
        int count;
        // A null code is looked up as the empty string, because Dictionary throws on a null key;
        // an absent code leaves count at 0.
        episodeCountTable.TryGetValue(itemCode ?? string.Empty, out count);
        return count;
    }

    /// <summary>Time saved under the key (DateTime.MinValue when none).</summary>
    public static DateTime GetSavedTime(string key)
    {
        DateTime time;
        // A null key makes the dictionary throw ArgumentNullException, unlike GetEpisodeCount,
        // which maps null to the empty string.
        savedTimeTable.TryGetValue(key, out time);
        return time;
    }

    /// <summary>True when the level is new: not among the levels already reported.</summary>
    public static bool SplitMemory(string levelCode)
    {
        // Exact, case-sensitive comparison through List.Contains; this class never adds to
        // clearedLevelCodes itself.
        return !clearedLevelCodes.Contains(levelCode);
    }
}
