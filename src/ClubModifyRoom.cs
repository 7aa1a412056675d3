using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// [방 설정 변경] 화면.
/// </summary>
public class ClubModifyRoom : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////
	//
	// 변수 & 프로퍼티
	//
	////////////////////////////////////////////////////////////////////////
#region Core Variables

	// UI Label & Input Widget
	private UILabel _titleLabel;
	private UIInput _titleInput;
	private UILabel _passwordLabel;
	private UIInput _passwordInput;

	// To Network System
	private NetLoadScript _netLoad;

	// Match Play Script
	private ClubPlay _clubPlay;

    // Button Process Map (Local)
    static Dictionary<string, int> _buttonProcessMap = null;

    public string			titleName;
    public ClubPlay.GameMode	musicMode;
    public string			password;
    public string			musicCode;
#endregion

	private Transform[]		_gameModeLockBtns = new Transform[2];
	private Transform[]		_subMenus = new Transform[2];
	
	////////////////////////////////////////////////////////////////////////
	//
	// 일반 함수
	//
	////////////////////////////////////////////////////////////////////////
#region Core Functions
	/// <summary>
	/// 화면의 텍스트를 설정하고 초기화합니다.
	/// </summary>
	public void Awake()
	{
		// Label texts are loaded in Awake, before Init binds the widgets, so they are in place
		// before Start reads room data.
		transform.FindChild("TitleText").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETCLUB_FOURTHMENU_TITLE_SUB_1);
		transform.FindChild("RankText").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETCLUB_FOURTHMENU_TITLE_SUB_2);
		transform.FindChild("ModeText").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETCLUB_FOURTHMENU_TITLE_SUB_3);
		transform.FindChild("PlayData").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETCLUB_FOURTHMENU_TITLE_SUB_4);
		transform.FindChild("PasswordText").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETCLUB_FOURTHMENU_TITLE_SUB_5);

		Init();
    }

	/// <summary>
	/// MonoBehaviour에서 쓰는 Start() 대체용 함수.
	/// </summary>
	private void Start()
	{
		// GetRoomInfo already ends with UpdateMenu, so the menu is refreshed twice at startup.
		GetRoomInfo();
		UpdateMenu();
	}
	
	/// <summary>
	/// <para>스크립트의 변수 포인터들을 초기화합니다.</para>
	/// <para>씬 로딩시 이 스크립트가 씬의 오브젝트와 연결될때 사용되는 함수.</para>
	/// </summary>
	public void Init()
	{
		_titleLabel = transform.FindChild("TitleInput/Label").GetComponent<UILabel>();
		_titleInput = transform.FindChild("TitleInput").GetComponent<UIInput>();
		_gameModeLockBtns[0] = transform.FindChild("NormalMode_ON");
		_gameModeLockBtns[1] = transform.FindChild("ScoreAttack_ON");
		_subMenus[0] = transform.FindChild("PlayDataSet_OFF");
		_subMenus[1] = transform.FindChild("PlayDataSet_ON");
		_passwordLabel = transform.FindChild("PasswordInput/Label").GetComponent<UILabel>();
		_passwordInput = transform.FindChild("PasswordInput").GetComponent<UIInput>();

		// Init looks up the scene objects by name, and Start relies on them, so "NetLoading" and
		// "_ClubBase" must exist when this screen wakes.
		_netLoad = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
		_clubPlay = GameObject.Find("_ClubBase").GetComponent<ClubPlay>();
	}

	/// <summary>
	/// 멤버 변수에 Modify된 정보를 불러옵니다.
	/// </summary>
	public void GetRoomInfo()
	{
		// To Check Password & Music Information
		_clubPlay.Return_SelectMusic();
		
		titleName = _clubPlay.clubList.SvClubRoomInfo.title;
		musicMode = (ClubPlay.GameMode)_clubPlay.clubList.SvClubRoomInfo.SetGameMode;
		password = _clubPlay.password;
		if( password != null )
			_passwordInput.text = password;
		else
			_passwordInput.text = string.Empty;

		_titleLabel.text = titleName;
		_titleInput.text = titleName;

		UpdateMenu();
	}

	/// <summary>
	/// <para>UserOption 스크립트와 멤버 변수 값을 토대로 UI를 갱신합니다.</para>
	/// </summary>
	public void UpdateMenu( )
	{
		// The mode-button tint is chosen by the option flags for the current mode, so switching
		// modes recolors both buttons.
		if( musicMode == ClubPlay.GameMode.SYNCHRO )
		{
			MaskIcons( _gameModeLockBtns[0], UserOption.GetOptionFlag(OPFLAG.TIMERCLUBGAMEMODEIMAGE) );
			MaskIcons( _gameModeLockBtns[1], UserOption.GetOptionFlag(OPFLAG.TIMERCLUBGAMEMODETYPE) );
		}
		else
		{
			MaskIcons( _gameModeLockBtns[0], UserOption.GetOptionFlag(OPFLAG.ROUNDCLUBGAMEMODEIMAGE) );
			MaskIcons( _gameModeLockBtns[1], UserOption.GetOptionFlag(OPFLAG.ROUNDCLUBGAMEMODETYPE) );
		}

		// Both branches set the same flags, so the password tint does not depend on whether a
		// password is set.
		if( password == null )
		{
			MaskIcons( _subMenus[0], UserOption.GetOptionFlag(OPFLAG.OFFROOMPASSWORDMENU) );
			MaskIcons( _subMenus[1], UserOption.GetOptionFlag(OPFLAG.ONROOMPASSWORDMENU) );
		}
		else
		{
			MaskIcons( _subMenus[0], UserOption.GetOptionFlag(OPFLAG.OFFROOMPASSWORDMENU) );
			MaskIcons( _subMenus[1], UserOption.GetOptionFlag(OPFLAG.ONROOMPASSWORDMENU) );
		}
	}

	/// <summary>
	/// 하위 스프라이트들의 색을 활성(흰색) 또는 비활성(회색)으로 바꿔주는 함수.
	/// </summary>
	private void MaskIcons(Transform t, bool enabled)
	{
		Color color = (enabled ? Color.white : Color.gray);

		// NGUI's UISlicedSprite derives from UISprite, so sliced sprites are matched by this
		// search and are colored again in the second loop.
		UISprite[] sprComps = t.GetComponentsInChildren<UISprite>() as UISprite[];
		foreach( UISprite sprComp in sprComps )
		{
			sprComp.color = color;
		}

		UISlicedSprite[] spraComps = t.GetComponentsInChildren<UISlicedSprite>() as UISlicedSprite[];
		foreach( UISprite spraComp in spraComps )
		{
			spraComp.color = color;
		}
	}


	/// <summary>
	/// 특정 UI 버튼(GameObject)이 눌렸을때, 무슨 버튼이 눌렸고 반응할 동작들을 명시하는 함수.
	/// </summary>
	/// <param name="obj">눌린 UI 버튼(GameObject)의 정보</param>
	private void BtnProcess(GameObject obj)
	{
		string btnName = obj.name;
		if (btnName == null)
			return;

        // Check Button Process
        if (_buttonProcessMap == null)
        {
            _buttonProcessMap = new Dictionary<string, int>(9);
            _buttonProcessMap.Add("Btn_ClusterPlay", 0);
            _buttonProcessMap.Add("Btn_PasswordAC", 1);
            _buttonProcessMap.Add("Btn_PasswordDE", 2);
            _buttonProcessMap.Add("Btn_UpdateRoomInfo", 3);
            _buttonProcessMap.Add("Btn_Exit", 4);
            _buttonProcessMap.Add("Btn_SelectMusic", 5);
        }

        int buttonProcessIndex = 0;
        if (_buttonProcessMap.TryGetValue(btnName, out buttonProcessIndex) == false)
            return;

        switch (buttonProcessIndex)
        {
            // Imaginary Bypass (Game Mode Change)
            case 0:
				// Pressing the mode button toggles between timed and round play; the animation
				// that plays belongs to the mode just chosen.
				if( musicMode != ClubPlay.GameMode.SYNCHRO )
				{
		            musicMode = ClubPlay.GameMode.SYNCHRO;
					UpdateMenu();
		            _gameModeLockBtns[0].animation.Play();
		        }
		        else
		        {
		            musicMode = ClubPlay.GameMode.NORMAL;
					UpdateMenu();
		            _gameModeLockBtns[1].animation.Play();
		        }
		        _clubPlay.soundMgr.Play("UISE_MID_ButtonClick");
                break;

            // Password Change ( Password Lock -> Unlock )
            case 1:
                // A null password means "no password"; UpdateMenu and WritePassword test against
                // null, while an empty string stands for the locked state before anything is
                // typed.
                password = null;
				_passwordInput.text = string.Empty;
                UpdateMenu();
                _subMenus[0].animation.Play();
                _clubPlay.soundMgr.Play("UISE_MID_ButtonClick");
                break;

            // Password Change ( Password Unlock -> Lock )
            case 2:
                password = string.Empty;
                UpdateMenu();
                _subMenus[1].animation.Play();
                _clubPlay.soundMgr.Play("UISE_MID_ButtonClick");
                break;

            // Write Modify Room Information To Server
            case 3:
                ModifyRoom();
                _clubPlay.soundMgr.Play("UISE_Play_Calluy_03");
                break;

            // Close This Room
            case 4:
                // Deactivates the parent object, so the whole panel closes, not only this script's
                // object.
                gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                _clubPlay.soundMgr.Play("UISE_MID_ButtonClick");
                break;
			
			case 5:
				_clubPlay.OpenSelectMusic();
				break;
        }
    }

    /// <summary>
    /// 타이틀 입력값을 불러옵니다.
    /// </summary>
    private void WriteTitle()
    {
    }

    /// <summary>
    /// 패스워드 입력값을 불러옵니다.
    /// </summary>
    private void WritePassword()
    {
        // An empty input box is read as no password, and the unlocked icon animation plays.
        if (_passwordInput.text == string.Empty)
        {
            password = null;
            UpdateMenu();
            _subMenus[1].animation.Play();
        }
        else
        {
            password = _passwordInput.text;
            UpdateMenu();
            _subMenus[0].animation.Play();
        }
    }

	/// <summary>
	/// <para>지정한 유저를 강퇴합니다.</para>
	/// </summary>
	public void KickUser(string uid)
	{
		_netLoad.Net_LoadingSetText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETMESSAGE_KICK_USER_ENTER) );

		// To Kick User
		GlobalData.dataProtocol.QuoteEmulator(
			_clubPlay.roomId,
			uid,
			new NetCommander.RecvFuncXML(Recv_sendReqChangeRoom),
			new NetCommander.ErrorFunc(Error_sendReqChangeRoom)
		);
	}

	/// <summary>
	/// <para>멤버 변수의 값으로 방의 정보를 수정합니다.</para>
	/// </summary>
	public void ModifyRoom()
	{
		_netLoad.Net_LoadingSetText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETMESSAGE_MODIFY_ROOM_ENTER) );

		titleName = _titleInput.text;
		// Whatever the input box holds is sent, so an empty box goes out as an empty string rather
		// than null, and the lock state set by the password buttons is not what reaches the
		// server.
		password = _passwordInput.text;
		
		// The room's music code is taken from GlobalData.parentPropStore, not from a field on this
		// screen; in timed play an easy or normal track is swapped for its hard version before
		// sending.
		musicCode = MusicFilter( GlobalData.parentPropStore, musicMode );

		// To Update Room Information
		GlobalData.dataProtocol.ExtractAssistant(
			_clubPlay.roomId,
			titleName,
			(int)musicMode,
			musicCode,
			string.Empty,
			_clubPlay.ConvDuntPassword(password),
			new NetCommander.RecvFuncXML(Recv_sendReqChangeRoom),
			new NetCommander.ErrorFunc(Error_sendReqChangeRoom)
		);
	}
	
	/// <summary>
	/// Write Change Music Information Network Input Value
	/// </summary>
	public void ChangeMusic()
	{
		_netLoad.Net_LoadingSetText( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETMESSAGE_CHANGE_MUSIC_ENTER) );
		
		// Filters by the mode already stored in roomInfo, not by the unsent musicMode on this
		// screen, so a pending mode switch does not affect which version of the track is picked.
		musicCode = MusicFilter( GlobalData.parentPropStore, (ClubPlay.GameMode)_clubPlay.clubList.SvClubRoomInfo.SetGameMode );
		
		// To Update Room Information
		GlobalData.dataProtocol.ExtractAssistant(
			_clubPlay.roomId,
			null,
			-1,
			musicCode,
			null,
			null,
			new NetCommander.RecvFuncXML(Recv_sendReqChangeRoom),
			new NetCommander.ErrorFunc(Error_sendReqChangeRoom)
		);
	}

    #endregion

	/// <summary>
	/// Replace Change Music when there is no ScoreAttack In Music
	/// </summary>
	public string MusicFilter( string musicCode, ClubPlay.GameMode playMode )
	{
		// A negative level means the track was not found, and the code is then returned unchanged.
		int musicLevel = _clubPlay.GetMusicLevel( musicCode );

		// Music Level Not Found = none change
		if( musicLevel < 0 )
			return musicCode;

		// Mode = Score Attack
		if( playMode == ClubPlay.GameMode.SYNCHRO )
		{
			// Music = Easy or Normal
			if( musicLevel == (int)ITEM.EASYMUSIC || musicLevel == (int)ITEM.NORMALMUSIC )
			{
				// Find Music Chnange hard
				string returnMusicCode = _clubPlay.FindMusicLevel( musicCode, (int)ITEM.HARDMUSIC );
				
				// When Found = conv hard
				if( returnMusicCode != null )
				{
					// When no hard version exists, the code falls through and the original easy or
					// normal track is kept.
					return returnMusicCode;
				}
				// When not Found = none change
			}
		}
		return musicCode;
	}

#region Network Event
	////////////////////////////////////////////////////////////////////////
	// 
	// 네트워크 이벤트
	// 
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Recv Modify Room Information
	/// </summary>
	private void Recv_sendReqChangeRoom( string xmlData )
	{
        // The loading overlay is turned off before any check, so it also closes when the reply is
        // null or carries a failure flag.
        _netLoad.Net_LoadingOFF();
		
		if( xmlData == null )
		{
			return;
		}
		// Recv Xml To Pharsing XmlNode
		XmlDocument document = new XmlDocument();
		// Setting XmlResolver to null means the parser does not fetch external entities or DTDs
		// named in the reply.
		document.XmlResolver = null;
		try
		{
			document.LoadXml(xmlData);
		}
		catch(XmlException)
		{
		}
		// If LoadXml fails, the exception is swallowed and the document stays empty, so FirstChild
		// is null and the next line throws. A reply without a flag or implements node also throws
		// here, as does non-numeric text in either node.
		XmlNode playNode = document.FirstChild;
		XmlNode resultNode = playNode.SelectSingleNode("flag");
		string resultString = resultNode.InnerText;
		XmlNode impNode = playNode.SelectSingleNode("implements");
		string impString = impNode.InnerText;

		// Convert string To int;
		int result_flag = int.Parse(resultString);
		int.Parse(impString);
		
		// Only an OK flag refreshes the room and closes the screen; any other flag leaves the
		// screen open with no message.
		if( result_flag == (int)F_RETURNTYPE._1_OK )
		{
			_clubPlay.UpdateRoomInfo(_clubPlay.roomId);
			gameObject.transform.parent.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Error Modify Room Information
	/// </summary>
	private void Error_sendReqChangeRoom()
	{
        _netLoad.Net_LoadingOFF();
	}
	// sendReqChangeRoom Event End
#endregion Network Event end
}
