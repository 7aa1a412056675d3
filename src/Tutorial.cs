/*
 * Drives a tutorial overlay. Awake caches a camera and flags and starts loading the Tute asset
 * bundle, with LoadTutorialResources as its callback. Start stretches border and bar objects and
 * places the arrows, text box and monster sprite using an aspect-derived xratio. It then caches
 * the label, texture, material, audio sources and lists. When the bundle arrives, the callback
 * stores it, turns off the network loading display, and then calls either ReleaseTurorial or Init
 * with the stored m_TutorialState. HideAll sets the uiTutorial tree's active state and replays a
 * menu button chosen by GlobalData.tutorial_sceneState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SelectionStream = j.SelectionStream;
using PaneLoader = j.PaneLoader;

public partial class Tutorial : MonoBehaviour {
	/// <summary>
	/// The long-to-short screen ratio times a gpp factor, computed in Start; the horizontal scales
	/// and x offsets set there are derived from it.
	/// </summary>
	float xratio;
    private UILabel textLabel;
    /// <summary>
    /// Tutorial instruction entries. SetTexture indexes them with checkPosition, so checkPosition
    /// must stay below the list's size.
    /// </summary>
    BetterList<TutorialInstruction> assets;
	private Animation tutorialAni ;
	int checkPosition;
    private Transform bottomBox;
	Transform arrowRight;
	Transform arrowLeft;
	UITexture textureSheet;
	Material mat;
    /// <summary>
    /// tuteAssets runs the bundle download; InstructionAssets holds the loaded AssetBundle from
    /// LoadTutorialResources on, and SetTexture loads images from it.
    /// </summary>
    LoadAssetBundleData tuteAssets;
    AssetBundle InstructionAssets;
    BetterList<GameObject> disableColliderGhost;
    Transform childLockTrans;
    Camera CommandSection;

    AudioSource btnAudio;
    AudioSource btnNontouchAudio;
  //튜토리얼 호출시 전부다 비활성화 되어야 할 게임 오브젝트
    GameObject m_objects;

    GameObject m_TutorialPanel;  //비활성시 에러, 팅김.
  //튜토리얼 몬스터
    UISprite m_TutorialMonster;
    NetLoadScript NetLoadObject;
  //튜토리얼 호출 방식
    public bool m_isTutorialCall;
  //튜토리얼 종료 연출 시점
    public bool m_isTutorialRelease;

    /// <summary>
    /// State opened when the bundle arrives; after LoadTutorialResources passes it to Init, it is
    /// replaced by another cast value.
    /// </summary>
    TUTORIALSCENESTATE m_TutorialState = (TUTORIALSCENESTATE)SelectionStream.ShowForm(105104);
    static Dictionary<string, int> m_nCoordDictionary;
    /// <summary>
    /// NetLoadObject must be assigned before LoadTutorialResources runs, because that callback
    /// calls Net_LoadingOFF on it.
    /// </summary>
    void Awake()
    {
      //카메라를 찾아놓고 On/Off 한다. 를 반복
        CommandSection = GameObject.Find(PaneLoader.ShowForm(157261)).GetComponent<Camera>();
        CommandSection.enabled = SelectionStream.ShowForm(104632) != 0;
      //외부 호출 구조 파라미터, 튜토리얼 시일 부름
      m_isTutorialCall = SelectionStream.ShowForm(104636) != 0;
      m_isTutorialRelease = SelectionStream.ShowForm(104640) != 0;

        //튜토리얼 On/Off 기능
        m_objects = GameObject.Find("uiTutorial");

        //에셋 번들
        tuteAssets = new LoadAssetBundleData();
        Coroutine loadCoroutine = StartCoroutine(tuteAssets.Load("assetbundle_ui/Tute", LoadTutorialResources));

        NetLoadObject = GameObject.Find("System").GetComponent<NetLoadScript>();

    }

    // Use this for initialization
    void Start () {
        // vw is the larger dimension and vh the smaller. For 1920x1080, vw / vh is about 1.778,
        // which is then multiplied by gpp(104644) to give xratio.
        float vw = (Screen.width < Screen.height) ? (float)Screen.height : (float)Screen.width;
        float vh = (Screen.width > Screen.height) ? (float)Screen.height : (float)Screen.width;

        xratio = (vw / vh) * SelectionStream.gpp(104644);

        // For each of these objects the x scale becomes xratio, stretching it to the screen's
        // aspect, while y and z take fixed gpp values.
        GameObject.Find("leftSDFhd_02").GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104648), SelectionStream.gpp(104652));

        //right side
        GameObject.Find("rightSDFhd_01").GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104656), SelectionStream.gpp(104660));

        //top side
        GameObject.Find("topSDFhd").GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104664), SelectionStream.gpp(104668));

        GameObject.Find("bottomSDFhd").GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104672), SelectionStream.gpp(104676));

        //dark side
        GameObject.Find("darkTemp").GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104680), SelectionStream.gpp(104684));

        GameObject.Find(PaneLoader.ShowForm(157886)).GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104688), SelectionStream.gpp(104692));

        GameObject.Find(PaneLoader.ShowForm(157995)).GetComponent<Transform>().localScale = new Vector3(xratio, SelectionStream.gpp(104696), SelectionStream.gpp(104700));

        //top bar
        GameObject.Find("TopBar").GetComponent<Transform>().localScale = new Vector3(xratio - SelectionStream.gpp(104704), SelectionStream.gpp(104708), SelectionStream.gpp(104712));
        
        m_TutorialMonster = GameObject.Find("Monsterdetail1").GetComponent<UISprite>();
        arrowRight = GameObject.Find("arrowTouchBtn").GetComponent<Transform>();
        // The two arrows get mirrored x positions, built from (xratio minus an offset) times a
        // factor, with opposite signs for right and left.
        arrowRight.localPosition = new Vector3(-(xratio - SelectionStream.gpp(104716)) * SelectionStream.gpp(104720), SelectionStream.gpp(104724), SelectionStream.gpp(104728));
        arrowLeft = GameObject.Find("arrowTouchBtn2").GetComponent<Transform>();
        arrowLeft.localPosition = new Vector3((xratio - SelectionStream.gpp(104732)) * SelectionStream.gpp(104736), SelectionStream.gpp(104740), SelectionStream.gpp(104744));
      //textbox 위치이동
        bottomBox = GameObject.Find("bottomBox").GetComponent<Transform>();
        bottomBox.localPosition = new Vector3((xratio - SelectionStream.gpp(104748)) * SelectionStream.gpp(104752), SelectionStream.gpp(104756), SelectionStream.gpp(104760));


        //monster2 pos

        m_TutorialMonster.transform.localPosition = new Vector3((xratio - SelectionStream.gpp(104764)) * SelectionStream.gpp(104768), SelectionStream.gpp(104772), SelectionStream.gpp(104776));



        /////bottom1 xpos baseScale 
        GameObject.Find("MenuUISprite").GetComponent<BoxCollider>().size = new Vector3(xratio * SelectionStream.gpp(104780), SelectionStream.gpp(104784), SelectionStream.gpp(104788));
        // Both the size and the center scale with xratio, so the two menu sprites' touch areas
        // follow the stretched layout; the first center uses -xratio, the second +xratio.
        GameObject.Find("MenuUISprite").GetComponent<BoxCollider>().center = new Vector3(-xratio * SelectionStream.gpp(104792), SelectionStream.gpp(104796), SelectionStream.gpp(104800));

        /////bottom1 xpos baseScale
        GameObject.Find("MenuUISprite2").GetComponent<BoxCollider>().size = new Vector3(xratio * SelectionStream.gpp(104804), SelectionStream.gpp(104808), SelectionStream.gpp(104812));
        GameObject.Find("MenuUISprite2").GetComponent<BoxCollider>().center = new Vector3(xratio * SelectionStream.gpp(104816), SelectionStream.gpp(104820), SelectionStream.gpp(104824));


        //textLabel
        textLabel = GameObject.Find("textLabel").GetComponent<UILabel>();

        //button
        tutorialAni = GameObject.Find("tutorialTouch").GetComponent<Animation>();
        textureSheet = GameObject.Find("ControlUITutorial").GetComponent<UITexture>();
        // Created once here and reused by SetTexture, which only swaps its mainTexture.
        mat = new Material(Shader.Find("Unlit/Transparent Colored"));
        btnAudio = GameObject.Find("btnAudio").GetComponent<AudioSource>();
        // Resources.Load returns null for a missing path, and the 'as AudioClip' cast then leaves
        // the clip null rather than throwing.
        btnAudio.audio.clip = Resources.Load("Sound/Ingame/BtnAudioTutorial", typeof(AudioClip)) as AudioClip;
        btnNontouchAudio = GameObject.Find("btnNontouchAudio").GetComponent<AudioSource>();
        btnNontouchAudio.audio.clip = Resources.Load("Sound/Ingame/NontouchBtn", typeof(AudioClip)) as AudioClip;

        childLockTrans = GameObject.Find("ChildLock").GetComponent<Transform>();
        //Ghost Collider

        disableColliderGhost = new BetterList<GameObject>();

        m_TutorialPanel = GameObject.Find("TutorialPanel");

        assets = new BetterList<TutorialInstruction>();
        // SetActiveRecursively applies the flag to uiTutorial and all its children.
        m_objects.SetActiveRecursively(SelectionStream.ShowForm(104828) != 0);
	}
	


    /// <summary>
    /// Sets the tutorial tree's active state, then re-sends the button press for the screen
    /// recorded in GlobalData.tutorial_sceneState. HOME, BACK, PAYMENTSTATUS and CHILDLOCK go to
    /// CategoryLogic, and the two menu states go to SelectMusic. QUERYINSTANCE and unknown states
    /// do nothing more.
    /// </summary>
    void HideAll()
    {
        m_objects.SetActiveRecursively(SelectionStream.ShowForm(104832) != 0);

		GameObject v;
        switch(GlobalData.tutorial_sceneState)
        {
            case TUTORIALSCENESTATE.HOME:
				///defHomeAniReset
				v = GameObject.Find("BackCategoryAniPanel") ;

				// Unity's bool conversion is false for null or destroyed objects; the component
				// lookup that follows is still assumed to succeed.
				if(v)
				{
				    v.GetComponent<CategoryLogic>().BtnProcess(GameObject.Find("StraightHomeBtn"));
				}

                break;
            case TUTORIALSCENESTATE.MENUCATEGORY:
				///MyRoomHomeAniReset
				v = GameObject.Find("MusicPlayerControlPanel") ;

				if(v)
				{
				    v.GetComponent<SelectMusic>().ControlMenu(GameObject.Find("MenuCategory"));
				}

                break;
            case TUTORIALSCENESTATE.MENUMUSIC:
				///MyItemHomeAniReset
				 v = GameObject.Find("MusicPlayerControlPanel") ;

				if(v)
				{
				    v.GetComponent<SelectMusic>().ControlMenu(GameObject.Find("MenuCategoryMusic"));
				}

                break;
			case TUTORIALSCENESTATE.BACK:
				///defHomeAniReset
				v = GameObject.Find("BackCategoryAniPanel") ;

				if(v)
				{
				    v.GetComponent<CategoryLogic>().BtnProcess(GameObject.Find("StraightBackBtn"));
				}

                break;
			case TUTORIALSCENESTATE.PAYMENTSTATUS:
                ///defHomeAniReset
                v = GameObject.Find("BackCategoryAniPanel");

                if (v)
                {
                    v.GetComponent<CategoryLogic>().BtnProcess(GameObject.Find("PaymentstatusBtn"));
                }

                break; 
			case TUTORIALSCENESTATE.CHILDLOCK:
				///defHomeAniReset
				v = GameObject.Find("BackCategoryAniPanel") ;

				if(v)
				{
				    v.GetComponent<CategoryLogic>().BtnProcess(GameObject.Find("ChildlockBtn"));
				}

                break; 
			case TUTORIALSCENESTATE.QUERYINSTANCE:
                break;
            default:
				break;
        }
    }

    /// <summary>
    /// Returns one flag value while a tutorial call is active but not yet released, and another
    /// flag value in every other case.
    /// </summary>
    public bool isRelease()
    {
        if (m_isTutorialCall && !m_isTutorialRelease)
        {
            return SelectionStream.ShowForm(104880) != 0;
        }
        return SelectionStream.ShowForm(104884) != 0;
    }

    /// <summary>
    /// Loads the asset named by the current instruction's Main_image_tutorial and shows it through
    /// the shared material; the 'as Texture' cast gives null if the asset is absent or is not a
    /// texture.
    /// </summary>
    void SetTexture()
    {
        GlobalData.Log("7w8rWk4XlrL9y3seDZCYGzsnyHPRkaTv");
        Texture texture = InstructionAssets.Load(assets[checkPosition].Main_image_tutorial) as Texture;
        mat.mainTexture = texture;
        textureSheet.material = mat;    
    }

    /// <summary>
    /// Download callback. It stores the bundle, resets m_isTutorialCall and hides the network
    /// loading display first. A release flag wins over opening; otherwise Init runs only when
    /// m_TutorialState differs from the ShowForm(104892) value.
    /// </summary>
    void LoadTutorialResources(WWW www)
    {
        GlobalData.Log("YkUWwdhP5BIyITXrNf0VHxei1Omcxjqa");
        InstructionAssets = www.assetBundle;

        //On/Off형식 튜토리얼을 요청시
        m_isTutorialCall = SelectionStream.ShowForm(104888) != 0;
        NetLoadObject.Net_LoadingOFF();

      //롱터치 및 탭 이후 튜토리얼과 씬빌드 인덱스번호 같기도록 처리
      if (m_isTutorialRelease)
        {  //튜토리얼 완료로 인한 닫음
            ReleaseTurorial();
        }
      //최초 호출시
        else if ((int)m_TutorialState != SelectionStream.ShowForm(104892))
        {
            Init(m_TutorialState);
            m_TutorialState = (TUTORIALSCENESTATE)SelectionStream.ShowForm(104896);
        }
    }

    /// <summary>
    /// After a delay, opens the opening tutorial only when GlobalData.ShowForm reports false for
    /// the given state.
    /// </summary>
    IEnumerator DoOpenningTutorial()
    {
        yield return new WaitForSeconds(SelectionStream.gpp(129035));
        if (!GlobalData.ShowForm((TUTORIALSCENESTATE)SelectionStream.ShowForm(129043)))
        {
            Init((TUTORIALSCENESTATE)SelectionStream.ShowForm(129047));
        }
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// HideAll runs only after the gpp(129071) wait, so the tutorial stays on screen for that long.
    /// </summary>
    IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(SelectionStream.gpp(129071));
        HideAll();
    }
}
