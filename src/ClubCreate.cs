/*
 * Drives the room creation panel: it localizes its labels, caches its child widgets and two scene
 * components, and fills in a default room title, NORMAL mode and no password. Presses, dispatched
 * by object name to BtnProcess, switch the mode between NORMAL and SYNCHRO, turn the password on
 * or off, open music selection, cancel, or send the create-room request. UpdateMenu repaints the
 * two button pairs from Mode and Password, so it runs after each change to them. The request reads
 * the title and password inputs and shows a loading overlay that its callbacks hide; a successful
 * reply closes the panel, updates the account filter and passes the returned entry code to
 * ClubPlay.SetClubEntry.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Xml;

public partial class ClubCreate : MonoBehaviour {
    // global-helper //
    public string Title;        // 이름
    public ClubPlay.GameMode Mode;// 모드
    /// <summary>
    /// null means no password; any string, including an empty one, means the password option is
    /// selected.
    /// </summary>
    public string Password;     // 비번
    public string BGM;          // 음악

    // local-helper //
    UILabel _nameLabel;         // 이름-출력-레이블
    UIInput _nameInput;         // 이름-수정-레이블

    /// <summary>
    /// Index 0 is the NORMAL button, index 1 the other mode's button.
    /// </summary>
    Transform[] _modeButtons = new Transform[2];     // 노멀-하드 버튼
    /// <summary>
    /// Index 0 is the no-password button, index 1 the password button.
    /// </summary>
    Transform[] _modePassword = new Transform[2];     // 패스워드 버튼

    UILabel _passLabel;         // 패스워드-출력-레이블
    UIInput _passInput;         // 패스워드-수정-레이블

    NetLoadScript netLoad;
    ClubPlay club;

    public void Awake()
    {
        this.transform.FindChild("Title_info").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.RoomInfo);  // 방정보//
        this.transform.FindChild("ModeSelectionLabel").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SelectDifficulty);  // 난이도선택//
        this.transform.FindChild("ModeSelectionLabel_0").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Normal);  // 일반//
        this.transform.FindChild("ModeSelectionLabel_1").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Hard);  // 어려움//
        this.transform.FindChild("ModePasswordLabel").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Password);  // 비밀번호//

        // The name table must be loaded before SetDefault picks from it, and Init must run before
        // SetDefault and UpdateMenu because both use the widgets it caches.
        _roomNameTable = LoadRoomNameTable();
        Init();
        SetDefault();
        UpdateMenu();
    }
	void Start ()
    {
	
	}
    public void Init()
    {
        _nameLabel = this.transform.FindChild("TitleName").GetComponent<UILabel>();
        _nameInput = this.transform.FindChild("TitleInput").GetComponent<UIInput>();

        _modeButtons[0] = this.transform.FindChild("Mode_SelectButton_00");
        _modeButtons[1] = this.transform.FindChild("Mode_SelectButton_01");

        _modePassword[0] = this.transform.FindChild("Password_SelectButton_00");
        _modePassword[1] = this.transform.FindChild("Password_SelectButton_01");

        _passLabel = this.transform.FindChild("PasswordName").GetComponent<UILabel>();
        _passInput = this.transform.FindChild("PasswordInput").GetComponent<UIInput> ();
      
        netLoad = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
        club = GameObject.Find("_ClubBase").GetComponent<ClubPlay>();
    }
    

    public void SetDefault()
    {
        if (_roomNameTable == null)
        {
            Title = "Tiny Island";
        }
        else
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays within
            // 0..Count-1.
            Title = _roomNameTable[UnityEngine.Random.Range(0, _roomNameTable.Count)];
        }
        Mode = ClubPlay.GameMode.NORMAL;
        Password = null;
        BGM = null;

        _nameLabel.text = Title;
        // The input gets the title too, because CreateRoom reads the title from the input rather
        // than from Title.
        _nameInput.value = Title;

    }
    /// <summary>
    /// In each pair, exactly one button is drawn white and the other gray.
    /// </summary>
    public void UpdateMenu()
    {
        if (Mode == ClubPlay.GameMode.NORMAL)
        {
            MaskIcons(_modeButtons[0], true);
            MaskIcons(_modeButtons[1], false);
        }
        else
        {
            MaskIcons(_modeButtons[0], false);
            MaskIcons(_modeButtons[1], true);
        }

        if (Password == null)
        {
            MaskIcons(_modePassword[0],true);
            MaskIcons(_modePassword[1],false);
        }
        else
        {
            MaskIcons(_modePassword[0], false);
            MaskIcons(_modePassword[1], true);
        }

    }
    private void MaskIcons(Transform t,bool enabled)
    {
        Color color;
        if (enabled)
        {
            color = Color.white;
        }
        else
        {
            color = Color.gray;
        }

        // GetComponentsInChildren also returns components on t itself, and both the UISprite and
        // UISlicedSprite lists are tinted with the same color.
        UISprite[] list =  t.GetComponentsInChildren<UISprite>();
        foreach (UISprite s in list)
        {
            s.color = color;
        }
        UISlicedSprite[] list2 = t.GetComponentsInChildren<UISlicedSprite>();
        foreach (UISlicedSprite s in list2)
        {
            s.color = color;
        }

    }
    /// <summary>
    /// The pressed object's name selects the action; names not listed below are ignored.
    /// </summary>
    void BtnProcess(GameObject obj)
    {
        switch (obj.name)
        {
            case "FXModeBtn":
                if (Mode == ClubPlay.GameMode.NORMAL)
                {
                    Mode = ClubPlay.GameMode.SYNCHRO;
                    UpdateMenu();
                    _modeButtons[0].animation.Play();
                }
                else
                {
                    Mode = ClubPlay.GameMode.NORMAL;
                    UpdateMenu();
                    _modeButtons[1].animation.Play();
                }
                club.soundMgr.Play("generalBtn");
                break;
            case "FXSecretBtn":
                // The input is cleared as well, since CreateRoom takes the password from the
                // input.
                Password = null;
                _passInput.value = "";
                UpdateMenu();
                _modePassword[0].animation.Play();
                club.soundMgr.Play("generalBtn");
                break;
            case "FXPassBtn":
                // An empty string marks password mode as chosen before any text is typed.
                Password = "";
                UpdateMenu();
                _modePassword[1].animation.Play();
                club.soundMgr.Play("generalBtn");
                break;
            case "FXComputeBtn":
                CreateRoom();
                club.soundMgr.Play("RoomCreate");
                break;
            case "FXCancelBtn":
                // Deactivates the whole parent panel, this object included.
                this.transform.parent.gameObject.SetActiveRecursively(false);
                club.soundMgr.Play("Cancel");
                break;
            case "FXMusicbtn":
                club.OpenSelectMusic();
                break;
        }
    }
    private void WriteTitle()
    {
        
    }
    private void WritePassword()
    {
        // An empty input reverts to no-password mode; otherwise the typed text becomes the
        // password and the password button is highlighted.
        if (_passInput.value == "")
        {
            Password = null;
            UpdateMenu();
            _modePassword[0].animation.Play();
        }
        else
        {
            Password = _passInput.value;
            UpdateMenu();
            _modePassword[1].animation.Play();


        }
    }
    private void CreateRoom()
    {
        GlobalData.parentPropStore = null;
        netLoad.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.CreatingRoom));  // 방생성중입니다.

        // Both values are read again from the inputs, so the request uses what the fields show;
        // the password goes through ConvDuntPassword before it is sent.
        Title = _nameInput.value;
        Password = _passInput.value;

        // DeletePath sends the create request, with Recv_sendReqCreateRoom as the reply callback
        // and Error_sendReqCreateRoom as the failure callback.
        GlobalData.dataProtocol.DeletePath(Title, (int)Mode, GlobalData.myAccountInfo.idPosition,GlobalData.myAccountInfo.childFilter, club.ConvDuntPassword(Password), Recv_sendReqCreateRoom, Error_sendReqCreateRoom);
    }
    void Recv_sendReqCreateRoom(string xmlData)
    {
        // The overlay is hidden first, so it also goes away when the reply is null.
        netLoad.Net_LoadingOFF();

        if( xmlData == null )
        {
            return;
        }
		
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(xmlData);
        }
        catch (XmlException e)
        {

        }

        // Expects a root element with Result and State children; State is parsed but its value is
        // not kept.
        XmlNode newsNode = xmlDoc.FirstChild;
        XmlNode codeNode = newsNode.SelectSingleNode("Result");

        string retCode = codeNode.InnerText;

        XmlNode pointNode = newsNode.SelectSingleNode("State");

        string retPoint = pointNode.InnerText;

        int result = Int32.Parse(retCode);
        Int32.Parse(retPoint);


        // Only Result 0 together with an EntryCode node closes the panel; any other reply leaves
        // it open.
        if (result == 0)
        {
            XmlNode entryNode = newsNode.SelectSingleNode("EntryCode");
            if (entryNode != null)
            {
                this.transform.parent.gameObject.SetActiveRecursively(false);

                XmlNode b_filterNode = newsNode.SelectSingleNode("ByteFilter");
                if (b_filterNode != null)
                {
                    // A missing ByteFilter clears the stored filter instead of keeping the
                    // previous one.
                    GlobalData.myAccountInfo.childFilter = b_filterNode.InnerText;
                }
                else
                {
                    GlobalData.myAccountInfo.childFilter = null;
                }

                club.SetClubEntry(entryNode.InnerText);
            }

        }

    }

    void Error_sendReqCreateRoom()
    {
        // On failure, only the overlay is hidden and the panel stays open.
        netLoad.Net_LoadingOFF();
    }

    /// <summary>
    /// Room names for the random default title; when it is null, SetDefault uses the fixed fallback
    /// name.
    /// </summary>
    List<string> _roomNameTable;
}
