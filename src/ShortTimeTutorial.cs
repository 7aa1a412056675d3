/*
 * Runs a short beginner tutorial as four steps: a room step, a match-room step, a profile step and
 * a music-select step, each shown as a fading message box with an arrow and a touch target. Awake
 * finds the UI objects and fits the layout to the screen ratio, and Start opens an intro tip popup
 * through WaitOpenGuideTip. Update fades the guide by one alpha step each frame and, while
 * runCheckTime has passed, calls CheckTutorial every 0.2 seconds to pick the step that fits the
 * open screen. SetTutorial_* methods show a step, BtnProcess runs that step's action when its
 * target is pressed, and SetAlpha and UpdateAlpha reset nTutorialStep to 0 so checking can resume.
 * nPrevTutoStep keeps the same step from being shown twice in a row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 단기간 초보자 튜토리얼 처리
/// - 4개의 주요 항목에 대한 가이드가 순차적으로 진행됨
/// </summary>
public class ShortTimeTutorial : MonoBehaviour
{
	/// <summary>
	/// Keys used by isPopupWindow to choose which window's active state to test.
	/// </summary>
	private enum ePopupWIN
	{
        SHOP = 1,

		MYROOM = 2,

		CAPTION = 3,

		RHYTHM_GAME = 4,

		SOCIAL = 5,

		SHORT_TUTORIAL = 6,
	};

    /// <summary>
    /// 팝업 가이드 표시 속도
    /// </summary>
    private float showSpeed = 5.0f;

    /// <summary>
    /// Child 0 of this object; Awake scales its x by ratioWindow on narrower screens.
    /// </summary>
    private GameObject m_Parent;
    private GameObject m_MessageBox;
    private GameObject m_TargetObj;
    private UILabel m_Message;
    private UISlicedSprite m_LeftArrow;
    private UISlicedSprite m_RightArrow;
    private BoxCollider m_TouchMask;
    private BoxCollider m_Target;

    /// <summary>
    /// Set to Time.time plus touchDelayTime when a step is shown and cleared to 0 after a press or
    /// fade-out. It is only compared with 0, to decide whether the next check is rescheduled.
    /// </summary>
    private float alpDelay;
    /// <summary>
    /// Target alpha of the fade, set by SetAlpha and approached by alphaCurrent in UpdateAlpha.
    /// </summary>
    private float distancePosY;
    private float alphaCurrent;
    /// <summary>
    /// Step now on screen, 1 to 4, or 0 when no guide is shown; CheckTutorial does nothing while it
    /// is above 0.
    /// </summary>
    private int nTutorialStep;
    private float showStartTime;
    /// <summary>
    /// Time after which Update runs CheckTutorial; a value of -1 stops these checks.
    /// </summary>
    private float runCheckTime;
    private float touchDelayTime = 1.0f;

    /// <summary>
    /// 튜토리얼 이전 단계. 같은 단계를 체크하지 않도록,
    /// </summary>
    private int nPrevTutoStep;
    /// <summary>
    /// Source of the scene's shared screens and popups: load state, shop, room, caption, rhythm
    /// lobby, profile box, match user and message box.
    /// </summary>
    private CategoryLogic m_Content;

    /// <summary>
    /// 프로필 팝업
    /// </summary>
    private ProfileBox m_ProfileBox;

    /// <summary>
    /// 튜토리얼 전용 말풍선 박스
    /// </summary>
    private ShortTimeMessage m_TutorialPopupBox;
    private GameObject mPrefab_ShortTutorialBox;
    private GameObject m_MainPanel;
    private MatchUser friendClass;

    /// <summary>
    /// Width scale given to m_Parent, and its reciprocal used for the step 3 target; both stay 1 on
    /// wide screens.
    /// </summary>
    private float ratioWindow = 1.0f;
    private float ratioProfile = 1.0f;
    /// <summary>
    /// Half the layout width in ratio units; the SetTutorial_* methods multiply it by 720 to find
    /// the left screen edge in pixels.
    /// </summary>
    private float offsetX;

    // 튜토리얼 팝업이 표시된 적이 있는지 체크해서 2중으로 표시하지 않도록 기록해둔다
    private bool bOpenMyroomTutorial;
    private bool bOpenMyroomTutorial2;
    private bool bOpenBlogTutorial;
    private bool bOpenMusicTutorial;

	void Awake()
	{
		// Find only returns active objects, so every named object must be active when Awake runs.
		m_Parent = transform.GetChild(0).gameObject;
		m_MessageBox = GameObject.Find("Tutorial_Message");
		m_TargetObj = GameObject.Find("Tutorial_Target");

        m_Message = GameObject.Find("Label_Message").GetComponent<UILabel>();
		m_LeftArrow = GameObject.Find("Arrow_Left").GetComponent<UISlicedSprite>();
		m_RightArrow = GameObject.Find("Arrow_Right").GetComponent<UISlicedSprite>();
		m_TouchMask = GameObject.Find("TutorialMaks").GetComponent<BoxCollider>();
		// The touch collider is on the right-arrow sprite, so SetTarget's scale of that sprite
		// also sets the size of the touch area.
		m_Target = m_RightArrow.GetComponent<BoxCollider>();
		
		m_Content = GameObject.Find("ContainerBase").GetComponent<CategoryLogic>();

		CollectInfo();

        #region # POP_UP SCALE
        // 창 비율보다 팝업 비율이 작은 경우 화면 너비 비율로 스케일 조정
        // 창 비율보다 팝업 비율이 큰 경우는 화면 높이 비율로 스케일 조정
        //  ㄴ 현재 640 : 960 으로 잡은 상태이기 때문에 참조
		float profileRatio = 1.5f;
		// Layout is made for 960x640, a 1.5 ratio. At 1280x720, w is about 1.778 and d about
		// 0.278, below 0.4, so ratioWindow is about 1.185, ratioProfile about 0.844 and offsetX is
		// 0.75. At 2400x1080, w is about 2.222 and d about 0.722, so no scale is applied and
		// offsetX is about 1.111.
		float w = (float)Screen.width / (float)Screen.height;
		float d = w - profileRatio;

		if (d < 0.4f)
		{
            ratioWindow = w / profileRatio;
            ratioProfile = profileRatio / w;
            m_Parent.transform.localScale = new Vector3(ratioWindow, 1.0f, 1.0f);
            offsetX = profileRatio * 0.5f;
		}
		else
		{
			offsetX = w * 0.5f;
		}
        #endregion
	}

	void Start()
	{
		// Lets the first CheckTutorial run one second after start; before the tip prefab exists,
		// the popup checks in CheckTutorial do not block it.
		runCheckTime = Time.time + 1.0f;

		// Alpha 0 with speed 0 hides every guide widget at once, with no fade.
		SetAlpha(0.0f, 0.0f);

        m_TutorialPopupBox = m_Content.m_ShortTimeMessage;

		StartCoroutine(WaitOpenGuideTip());
	}

	// message popup
	IEnumerator WaitOpenGuideTip()
	{
		yield return new WaitForSeconds(0.1f);

		// Polls every 0.01 seconds until the content is loaded, then every 0.5 seconds until no
		// other popup is shown.
		while (!m_Content.isLoaded)
		{
			yield return new WaitForSeconds (0.01f);
		}

        // 다른 팝업이 열려 있는 동안 대기
        while (m_TutorialPopupBox.isPopup())
		{
			yield return new WaitForSeconds(0.5f);
		}

        m_TutorialPopupBox.InActivePopupBox();

        // Shows the data root rather than the tutorial root; WaitOpenGuideEnd does the opposite
        // for the end message.
        m_TutorialPopupBox.tutorialRoot.active = false;
        m_TutorialPopupBox.dataRoot.active = true;

        // The prefab is built once and kept; its close callback is BtnProcTip on this object.
        if (mPrefab_ShortTutorialBox == null)
        {
            UILabel Label_Name;
            mPrefab_ShortTutorialBox = m_TutorialPopupBox.Add_ShortTimePrefab(PRE.POPUP_SHORT_TUTORIAL_BOX, gameObject, "BtnProcTip", out Label_Name);
            Label_Name.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.POPUP_SHOP_TOOLTIP_MENU_TITLE_RECOMMENDED);

            for (int i = 0; i < mPrefab_ShortTutorialBox.transform.childCount; ++i)
            {
                Transform ChildItem = mPrefab_ShortTutorialBox.transform.GetChild(i);
                UISprite tempSprite = null;
                switch (ChildItem.name)
                {
                    case "Sprite_Icon":
                        tempSprite = ChildItem.GetChild(0).GetComponent<UISprite>();
                        tempSprite.spriteName = "icon_money_screen";
                        // Each sprite is scaled to its inner pixel size so it draws at native size
                        // after the sprite name changes.
                        tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width, tempSprite.sprite.inner.height, 0);
                        break;
                    case "Sprite_Back":
                        tempSprite = ChildItem.GetComponent<UISprite>();
                        // Guest and non-guest modes use different backgrounds with their own width
                        // and height factors.
                        if (!GlobalData.IsGuestLoginMode(GlobalData.SceneInfo.curCategory))
                        {
                            tempSprite.spriteName = "tooltip_tit02";
                            tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width * 1.385f, tempSprite.sprite.inner.height * 1.27f, 0);
                        }
                        else
                        {
                            tempSprite.spriteName = "tooltip_tit01";
                            tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width * 1.52f, tempSprite.sprite.inner.height * 1.25f, 0);
                        }
                        break;
                    case "Sprite_Mask":
                        tempSprite = ChildItem.GetComponent<UISprite>();
                        tempSprite.spriteName = "tooltip_tit03";
                        tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width, tempSprite.sprite.inner.height, 0);
                        break;
                }
            }
        }

        // Shown every time the coroutine runs, even when the prefab was already built; while it is
        // active, CheckTutorial shows no step.
        mPrefab_ShortTutorialBox.SetActiveRecursively(true);

        mPrefab_ShortTutorialBox.GetComponent<Animation>().Play();

        NxSoundMgr.CreateObject().Play("Byte_ui_menu");
    }

    /// <summary>
    /// 단기간 튜토리얼 종료 메세지 팝업
    /// </summary>
    /// <returns></returns>
	public static IEnumerator WaitOpenGuideEnd(ShortTimeMessage sm)
	{
        yield return new WaitForSeconds(0.5f);

        GameObject findObj = null;
        sm.InActivePopupBox();
        sm.tutorialRoot.active = true;
        sm.dataRoot.active = false;

        if (findObj == null)
        {
            UILabel Label_Name;
            findObj = sm.Add_ShortTimePrefab(PRE.POPUP_SHORT_TUTORIAL_BOX, sm.gameObject, "BtnProc_ClosePopup", out Label_Name);

            // A stored end message is used as is. Otherwise reward type 1 or 2 fills in the reward
            // value, any other type uses the text without a value, and the result goes into the
            // end-message template.
            if (GlobalData.TutorialEndMessage != null)
            {
                Label_Name.text = GlobalData.TutorialEndMessage;
            }
            else
            {
                string rewardText = string.Empty;
                if (GlobalData.TutorialRewardType == 1 || GlobalData.TutorialRewardType == 2)
                    rewardText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_ENDMESSAGE_TEXT2, GlobalData.TutorialRewardValue);
                else
                    rewardText = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_ENDMESSAGE_TEXT3);

                Label_Name.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_ENDMESSAGE_TEXT, rewardText);
            }

            for (int i = 0; i < findObj.transform.childCount; ++i)
            {
                Transform ChildItem = findObj.transform.GetChild(i);
                UISprite tempSprite = null;
                switch (ChildItem.name)
                {
                    case "Sprite_Icon":
                        tempSprite = ChildItem.GetChild(0).GetComponent<UISprite>();
                        tempSprite.spriteName = "icon_tutorial_end";
                        tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width, tempSprite.sprite.inner.height, 0);
                        break;
                    case "Sprite_Back":
                        tempSprite = ChildItem.GetComponent<UISprite>();
                        if (!GlobalData.IsGuestLoginMode(GlobalData.SceneInfo.curCategory))
                        {
                            tempSprite.spriteName = "tooltip_tit02";
                            tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width * 1.385f, tempSprite.sprite.inner.height * 1.27f, 0);
                        }
                        else
                        {
                            tempSprite.spriteName = "tooltip_tit01";
                            tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width * 1.52f, tempSprite.sprite.inner.height * 1.25f, 0);
                        }
                        break;
                    case "Sprite_Mask":
                        tempSprite = ChildItem.GetComponent<UISprite>();
                        tempSprite.spriteName = "tooltip_end_mask";
                        tempSprite.transform.localScale = new Vector3(tempSprite.sprite.inner.width, tempSprite.sprite.inner.height, 0);
                        break;
                }
            }
        }

        findObj.SetActiveRecursively(true);

        findObj.GetComponent<Animation>().Play();

        // Clears the retry flag set by SetTutorial_Music and the reward fields, so the end message
        // is built only from fresh values.
        GlobalData.ALLOW_RETRY_MUSIC = false;
        GlobalData.TutorialRewardType = 0;
        GlobalData.TutorialRewardValue = 0;
        GlobalData.TutorialEndMessage = null;

        NxSoundMgr.CreateObject().Play("Byte_ui_menu");
    }

	// 팝업 창이 활성화 되어 있는 경우 튜토리얼 진행을 임시 여부
	public static bool GetTutorialPopup()
	{
		// True only when an active object with the tutorial box name exists.
		GameObject findObj = GameObject.Find(PRE.POPUP_SHORT_TUTORIAL_BOX);
		if(findObj != null)
		{
			if(findObj.active)
				return true;
		}

		return false;
	}

	void BtnProcTip()
	{
		// Closing the tip makes the next Update run CheckTutorial at once instead of waiting.
		runCheckTime = Time.time;
		m_TutorialPopupBox.Close_Popup();
	}
	
	void Update()
	{
        UpdateAlpha();

		// 단기간 튜토리얼 체크
		if(runCheckTime != -1.0f && runCheckTime < Time.time)
		{
			CheckTutorial();
			runCheckTime = Time.time + 0.2f;
		}
    }

    void BtnProcess(GameObject obj)
    {
        // A press on the full-screen mask only matters after step 4's target press, which disables
        // the target collider. Then the second music guide is shown if a notice pointer exists,
        // and the first music guide is shown again if not.
        if (obj.name == "TutorialMaks")
        {
            if (nPrevTutoStep == 4)
            {
                if (!m_Target.enabled)
                {
                    GameObject findNotice = GameObject.Find(PRE.POPUP_NOTICE_POINTER);
                    if( findNotice != null )
                        SetTutorial_Music2();
                    else
                        SetTutorial_Music();
                }
            }
        }
		else
		{
			// A press on the target runs the action of the step on screen, then fades the guide
			// out at speed 1.
			switch (nTutorialStep)
			{
            case 1: PressTutorial_Myroom1(); break;
            case 2: PressTutorial_Myroom2(); break;
            case 3: PressTutorial_Blog1(); break;
            case 4: PressTutorial_Music(); break;
			}

            NxSoundMgr.CreateObject().Play("Byte_End_manual");
			
			SetAlpha(0.0f, 1.0f);
            // When a step was shown, rechecking resumes in 0.2 seconds, and alpDelay is cleared so
            // it happens once per step.
            if (alpDelay != 0.0f)
                runCheckTime = Time.time + 0.2f;
            alpDelay = 0.0f;
		}
	}

	void CollectInfo()
	{
        m_MainPanel = GameObject.Find("Panel_Main");
    }

    /// <summary>
    /// 지정된 경로의 오브젝트가 있는지 체크
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
	bool isActiveObject(string path)
	{
		// Find only sees active objects, so this reports whether the path exists and is active.
		GameObject findObj = GameObject.Find(path);
		if(findObj != null)
		{
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// _popupWindow 기준으로 체크 - 상점인경우 m_Content.m_CashShop 기준
    /// </summary>
    /// <param name="popName"></param>
    /// <returns></returns>
	bool isPopupWindow(ePopupWIN popName)
	{
		switch (popName)
		{
	        // Shop, rhythm lobby and profile box may be null and then count as closed; the room
	        // and caption windows are read directly.
	        case ePopupWIN.SHOP:	if(m_Content.m_CashShop != null  && m_Content.m_CashShop.queryInstance.active) return true; break;
	        case ePopupWIN.MYROOM:	if(m_Content.m_Myroom.popupWindow.active) return true; break;
	        case ePopupWIN.CAPTION:	if(m_Content.m_CaptionPacket.popupWindow.active) return true; break;
            case ePopupWIN.RHYTHM_GAME: if ( m_Content.m_RythmLobby != null && m_Content.m_RythmLobby.popupLockWindow.active) return true; break;
	        case ePopupWIN.SOCIAL:	if(m_Content.m_ProfileBox != null && m_Content.m_ProfileBox.dry.active) return true; break;
	        case ePopupWIN.SHORT_TUTORIAL:	if(mPrefab_ShortTutorialBox.active) return true; break;
		}

		return false;
	}

    /// <summary>
    /// 튜토리얼 단기간 체크
    /// </summary>
	void CheckTutorial()
	{
        // 튜토리얼이 표시 중인 상태
        if (nTutorialStep > 0)
            return;

        // 팝업이 열려 있는 상태에서는 튜토리얼 진행을 차단
        if (mPrefab_ShortTutorialBox != null && mPrefab_ShortTutorialBox.active)
			return;
		
		// 메인 화면이 활성화 되어 있는 경우
		if(m_MainPanel.active)
		{
			// 열려 있는 팝업이 있다면
            if (isPopupWindow(ePopupWIN.MYROOM) ||
                isPopupWindow(ePopupWIN.CAPTION) ||
                isPopupWindow(ePopupWIN.SOCIAL) || 
				isPopupWindow(ePopupWIN.SHOP))
			{
                // One of the four main-screen windows covers the guide, so any visible guide fades
                // out.
                SetAlpha(0.0f, 1.0f);
            }
			else if (!isPopupWindow(ePopupWIN.RHYTHM_GAME))
			{
				// 튜토리얼 한번도 클릭한 적이 없다면
				if(nPrevTutoStep != 1)
					SetTutorial_Myroom1();

                // SetTutorial_Myroom1 sets nPrevTutoStep to 1 unless it returns early, so this
                // block runs only when step 1 was skipped. It then fades out, delays the next
                // check by 5 seconds and resets the step.
                if (nPrevTutoStep != 1)
                {
                    SetAlpha(0.0f, 1.0f);

                    if (alpDelay != 0.0f)
                        runCheckTime = Time.time + 5.0f;

                    alpDelay = 0.0f;
                    nTutorialStep = 0;
                }
			}
			else
			{
                // 내가 방장인 리듬게임 방에 들어와 있는지 체크
                bool isMyMatchRoom = false;

                // The match user is read once from m_Content and then cached.
                if (friendClass == null)
                    friendClass = m_Content.m_MatchUser;

                // Step 2 is shown only in a waiting room whose user list is visible and within 10
                // units of y = 0, and whose first user matches the player's profile key.
                if (friendClass.matchState == MatchUser.MATCH_STATE.WAIT_ROOM && friendClass.userListPanel.camera.enabled)
                {
                    Vector3 listPos = friendClass.userListPanel.transform.localPosition;
                    if (listPos.y > -10.0f && friendClass.userListPanel.transform.localPosition.y < 10.0f)
                    {
                        if (friendClass.userList.Count > 0 && friendClass.userList[0].idPosition == GlobalData.GetProfileKey())
                            isMyMatchRoom = true;
                    }
                }

                if (isMyMatchRoom)
                {
                    SetTutorial_Myroom2();
                }
                else
                {
                    // Not the player's room, so a visible guide fades out, with the next check
                    // delayed 5 seconds when a step had been shown.
                    if (alphaCurrent != 0.0f)
                    {
                        SetAlpha(0.0f, 1.0f);

                        if (alpDelay != 0.0f)
                            runCheckTime = Time.time + 5.0f;

                        alpDelay = 0.0f;
                    }

                    if (nTutorialStep != 0)
                        SetAlpha(0.0f, 1.0f);
                }
			}
		}
		else
		{
            // 내 프로필인지 체크
            if (m_Content.m_ProfileBox != null && m_Content.m_ProfileBox.drs == GlobalData.GetProfileKey())
            {
                // 프로필 창이 열려 있다면
                if (isPopupWindow(ePopupWIN.SOCIAL))
                {
				    // 튜토리얼 한번도 클릭한 적이 없다면
                    if (nPrevTutoStep != 3 && !m_Content.m_ProfileBox.dwv)
                        SetTutorial_Blog1();
                }
				else if (isActiveObject(PRE.PANEL_MUSICSELECT) && nPrevTutoStep != 4)
				{
                    // 곡선택창까지 왔다면
					SetTutorial_Music();
				}
			}
			else
			{
				// Off the main screen and not on the player's own profile, any shown step fades
				// out.
				if(nTutorialStep != 0)
				{
					SetAlpha(0.0f, 1.0f);
				}
			}
		}
	}

	/// <summary>
	/// step : 1
	/// 마이룸에서 리듬게임시작 튜토리얼 표시
	/// </summary>
	void SetTutorial_Myroom1()
	{
        // Returns before any state changes, so nTutorialStep and nPrevTutoStep stay as they were.
        if (bOpenMyroomTutorial)
            return;

        nTutorialStep = 1;
		
		// With offsetX 0.75, vx is 540, so the box x is -375 plus half the left arrow's width and
		// the target x is -525, both measured from the left edge.
		float vx = offsetX / (1.0f / 720.0f);
        Vector3 arrowObj = m_LeftArrow.transform.localScale;
        SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT), 0, -vx + 165.0f + arrowObj.x / 2.0f, 145.0f);
        SetTarget(-vx + 15.0f, 0.0f, 120.0f, 60.0f);
        showStartTime = Time.time;
		// Fades in to full alpha at speed 5, about 0.2 seconds.
		SetAlpha(1.0f, 5.0f);
        alpDelay = Time.time + touchDelayTime;
        // Recorded so CheckTutorial does not show this step again right after it ends.
        nPrevTutoStep = nTutorialStep;
        m_TargetObj.transform.localScale = Vector3.one;
        SetTutorialTouchMask();
    }

	void PressTutorial_Myroom1()
	{
		// Step 1 action: the room's rhythm date is opened with the target object.
		m_Content.OpenRythmDate(m_TargetObj);
	}

    /// <summary>
    /// step : 2
    /// </summary>
	void SetTutorial_Myroom2()
	{
        // Unlike step 1, the step is set before the flag test, so an early return still leaves
        // step 2 marked as shown.
        nTutorialStep = 2;
		
		if(bOpenMyroomTutorial2)
			return;

		// The rhythm-game category and other categories use different text and box x positions.
		if(GlobalData.SceneInfo.curCategory == "RHYTHMGAME")
		{
            SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT2), 1, 10.0f, 110.0f);
        }
		else
		{
			SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT2_B), 1, -34.0f, 110.0f);
		}

		SetTarget(-130.0f, -210.0f, 80.0f, 160.0f);
        showStartTime = Time.time;
        SetAlpha(1.0f, 5.0f);
        alpDelay = Time.time + touchDelayTime;
        nPrevTutoStep = nTutorialStep;
        m_TargetObj.transform.localScale = Vector3.one;
        SetTutorialTouchMask();
    }

	void PressTutorial_Myroom2()
	{
		// Step 2 action: opens the profile box for the player's own profile key.
		m_Content.OpenProfileBox(GlobalData.GetProfileKey());
	}
	
	void SetTutorial_Blog1()
	{
        nTutorialStep = 3;

        if (bOpenBlogTutorial)
			return;

		float vx = offsetX / (1.0f / 720.0f);
        Vector3 arrowObj = m_LeftArrow.transform.localScale;
        // The rhythm-game category places the box 40 pixels further right than other categories.
        if( GlobalData.SceneInfo.curCategory == "RHYTHMGAME" )
        {
			SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT3), 2, -vx + 120.0f + arrowObj.x / 2.0f, 180.0f);
		}
		else
		{
			SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT3_B), 2, -vx + 80.0f + arrowObj.x / 2.0f, 180.0f);
		}
		SetTarget(-vx + 40.0f, -240.0f, 120.0f, 60.0f);
        showStartTime = Time.time;
        SetAlpha(1.0f, 5.0f);
        alpDelay = Time.time + touchDelayTime;
        nPrevTutoStep = nTutorialStep;
        // ratioProfile is the reciprocal of ratioWindow, so at 1280x720 this x scale of about
        // 0.844 times 1.185 is 1.
        m_TargetObj.transform.localScale = new Vector3(ratioProfile, 1.0f, 1.0f);
        SetTutorialTouchMask();
    }

	void PressTutorial_Blog1()
	{
        // The profile box is looked up by name on the first press and cached after that.
        if (m_ProfileBox == null)
        {
            GameObject obj = GameObject.Find(PRE.POPUP_PROFILE_BOX);
            if (obj != null)
            {
                m_ProfileBox = obj.GetComponent<ProfileBox>();
            }
        }

        if (m_ProfileBox != null)
        {
            m_ProfileBox.OpenSelectMusic(GlobalData.GetProfileKey());
        }
    }

	void SetTutorial_Music()
	{
        nTutorialStep = 4;
		
		if(bOpenMusicTutorial)
			return;

		// Fixed positions, with no screen-edge offset.
		SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT4), 0, 165f, 145f);
        SetTarget(15f, 0f, 120f, 60f);
        showStartTime = Time.time;
        SetAlpha(1.0f, 5.0f);
        alpDelay = Time.time + touchDelayTime;
        nPrevTutoStep = nTutorialStep;
        m_TargetObj.transform.localScale = Vector3.one;
        SetTutorialTouchMask();
        // Turns on music retry; WaitOpenGuideEnd turns it off again.
        GlobalData.ALLOW_RETRY_MUSIC = true;
	}

	void SetTutorial_Music2()
	{
        nTutorialStep = 4;
		
		if(bOpenMusicTutorial)
			return;

		// Same step number as SetTutorial_Music, with another text and a target higher on screen.
		SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.TUTORIAL_MYROOM_TEXT5), 0, 10f, 250f);
        SetTarget(-60f, 155f, 120f, 60f);
        showStartTime = Time.time;
        SetAlpha(1.0f, 5.0f);
        alpDelay = Time.time + touchDelayTime;
        nPrevTutoStep = nTutorialStep;
        m_TargetObj.transform.localScale = Vector3.one;
        SetTutorialTouchMask();
        GlobalData.ALLOW_RETRY_MUSIC = true;
	}
	
	void PressTutorial_Music()
	{
        // Step 4 action: the mask covers the full 1280x720 area and the target collider turns off,
        // so the next touch reaches BtnProcess through the mask.
        m_TouchMask.center = new Vector3(0f, 0f, 0f);
        m_TouchMask.size = new Vector3(1280f, 720f, 0f);
        m_Target.enabled = false;
    }

	void SetTutorialTouchMask()
	{
		// 터치 될 수 없도록 설정
        m_TouchMask.center = new Vector3(0f, 0f, 0f);
        // Covers the 1280x720 area around the center so that only the target collider, turned on
        // as well, gets the press.
        m_TouchMask.size = new Vector3(1280f, 720f, 0f);
        m_TouchMask.enabled = true;
        m_Target.enabled = true;
	}

    private void SetMessage( string msg, int arrow, float x, float y )
    {
        Vector3 vRotate = Vector3.zero;
        m_Message.text = msg;
        // Arrow 0 is unrotated with sprite arw02; 1 turns 180 degrees on z; 2 also turns 180 on y,
        // mirroring it. Any other value is unrotated with sprite arw01.
        switch (arrow)
        {
            case 0: vRotate = new Vector3(0f, 0f, 0f); break;
            case 1: vRotate = new Vector3(0f, 0f, 180f); break;
            case 2: vRotate = new Vector3(0f, 180f, 180f); break;
        }

        if (arrow == 0)
            m_LeftArrow.spriteName = "tooltip_arw02";
        else
            m_LeftArrow.spriteName = "tooltip_arw01";

        m_LeftArrow.transform.localEulerAngles = vRotate;
        m_MessageBox.transform.localPosition = new Vector3( x, y, 0f );
    }

    private void SetTarget(float x, float y, float w, float h)
    {
        m_TargetObj.transform.localPosition = new Vector3(x, y, 0f);
        // Width and height are set as the sprite scale, and the collider on that sprite scales
        // with it.
        m_RightArrow.transform.localScale = new Vector3(w, h, 1f);
    }

	/// <summary>
	/// 지정된 알파값으로 페이드 시킴.
	/// </summary>
	/// <param name='alpha'>
	/// 대상 알파값.
	/// </param>
	/// <param name='speed'>
	/// 페이드 속도.
	/// </param>
	void SetAlpha(float alpha, float speed)
	{
        // Alpha 0 with speed 0 hides everything at once and ends the step, without the recheck
        // UpdateAlpha schedules after a fade.
        if (alpha == 0.0f && speed == 0.0f)
        {
            distancePosY = 0.0f;
            alphaCurrent = 0.0f;
            m_Message.enabled = false;
            m_LeftArrow.enabled = false;
            m_RightArrow.enabled = false;

            m_Message.color = Color.clear;
            m_LeftArrow.color = Color.clear;
            m_RightArrow.color = Color.clear;

            nTutorialStep = 0;
            showStartTime = 0.0f;
            return;
        }

        distancePosY = alpha;
        showSpeed = speed;

        // Widgets turn on only when a fade will happen; fading to 0 while already at 0 leaves them
        // off.
        if (alphaCurrent != 0.0f || distancePosY != alphaCurrent)
        {
            m_Message.enabled = true;
            m_LeftArrow.enabled = true;
            m_RightArrow.enabled = true;
        }
    }

    private void UpdateAlpha()
    {
        if (distancePosY != alphaCurrent)
        {
            if (alphaCurrent < distancePosY)
            {
                // Moves toward the target by speed times frame time and clamps so it never passes
                // it; at speed 5 a fade from 0 to 1 takes about 0.2 seconds.
                alphaCurrent += Time.deltaTime * showSpeed;
                if (alphaCurrent > distancePosY)
                    alphaCurrent = distancePosY;
            }

            if (alphaCurrent > distancePosY)
            {
                alphaCurrent -= Time.deltaTime * showSpeed;
                if (alphaCurrent < distancePosY)
                    alphaCurrent = distancePosY;
            }

            // All three widgets share one white color whose alpha is the current fade value.
            m_Message.color = new Color(1.0f, 1.0f, 1.0f, alphaCurrent);
            m_LeftArrow.color = new Color(1.0f, 1.0f, 1.0f, alphaCurrent);
            m_RightArrow.color = new Color(1.0f, 1.0f, 1.0f, alphaCurrent);

            // At the end of a fade-out the widgets turn off, the step returns to 0 and checking
            // restarts in 0.2 seconds.
            if (alphaCurrent == 0.0f && distancePosY == alphaCurrent)
            {
                m_Message.enabled = false;
                m_LeftArrow.enabled = false;
                m_RightArrow.enabled = false;

                nTutorialStep = 0;
                showStartTime = 0.0f;
                // 다시 체크를 시작함
                runCheckTime = Time.time + 0.2f;
            }
        }
    }
}
