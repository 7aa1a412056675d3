/*
 * Shows a clan group-message popup, sends the typed text through the Android plugin's Afreeca
 * proxy, and reports the outcome. OpenClanMemo builds the form once and refreshes it on each call.
 * The button handlers then either send or hand control back through f_EndClanMemo. The send result
 * comes back asynchronously through the plugin events hooked in OnEnable. A success is timestamped
 * and saved so GetGroupMemoToday can count recent sends. GetGroupMemoToday must run before a
 * success arrives, since it creates the timestamp list and sets the file path that the success
 * handler writes to.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ClanManager : MonoBehaviour {
	public ShortTimeMessage	m_RootRobby;
	public NetLoadScript	m_NetLoader;

	/// 문자 보내기 폼 UI들.
	private GameObject		m_GroupeObj;
	private UILabel			m_GroupNoticeLabel;					// 확인창인지 입력창(공통)인지 구분
	private UILabel			m_GroupTitle;						// 제목
	private UILabel			m_GroupBody;						// 본문
	private UIInput			m_GroupeMemoInput;
	/// <summary>
	/// Read in BtnProc_GroupMemoBeginInput: while false, the first focus on the input wipes the
	/// preset text. OpenClanMemo resets it on every open.
	/// </summary>
	private bool			isBeginInput;

	/// <summary>
	/// Called when the user leaves the popup without sending. Each OpenClanMemo call sets it anew,
	/// and null is allowed because every call site checks it first.
	/// </summary>
	public delegate void funcResultClanMemo();
	public funcResultClanMemo f_EndClanMemo;

	void Awake() {
	}

	void Start () {
		// Looks the loader up by object name. If no such object exists, m_NetLoader stays as
		// assigned in the inspector, and every use of it below checks for null.
		GameObject group = GameObject.Find(j.PaneLoader.ShowForm(28207));
		if (group != null)
			m_NetLoader = GameObject.Find(j.PaneLoader.ShowForm(28207)).GetComponent<NetLoadScript>();
	}

	void Update () {
	}

	void OnEnable() {
		// The plugin events are static, so each subscription here must be undone in OnDisable.
		// Otherwise a disabled or destroyed manager would still receive send results.
		SOLMEVIAAndroidPluginManager.afreecaSuccessSendGroupMessageEvent += OnSuccessGroupMeesage;
		SOLMEVIAAndroidPluginManager.afreecaFailedSendGroupMessageEvent += OnFailedGroupMeesage;
	}

	void OnDisable() {
		SOLMEVIAAndroidPluginManager.afreecaSuccessSendGroupMessageEvent -= OnSuccessGroupMeesage;
		SOLMEVIAAndroidPluginManager.afreecaFailedSendGroupMessageEvent -= OnFailedGroupMeesage;
	}

	/// 쪽지 보내기 팝업.
	public void OpenClanMemo(ShortTimeMessage sh, string msgTitle, string msgText, funcResultClanMemo func) {
		// The caller's popup host replaces any earlier one, and later Close_Popup and
		// OpenShortTimePopup calls go through it.
		m_RootRobby = sh;
		m_RootRobby.InActivePopupBox();
		m_RootRobby.ActiveCam(j.SelectionStream.ShowForm(80780) != 0);
		
		// The form is built and wired only on the first call. Later calls reuse the same objects
		// and only refresh the texts, colour and state below.
		if (null == m_GroupeObj)
		{
			m_GroupeObj = m_RootRobby.Add_ShortTimePrefab(j.PaneLoader.ShowForm(124033), gameObject, j.PaneLoader.ShowForm(124060), out m_GroupNoticeLabel);
			m_GroupeMemoInput = ProfileBox.FindChildObject(m_GroupeObj.transform, j.PaneLoader.ShowForm(67491)).GetComponent<UIInput>();
			// Input events are delivered by method name to this object, so the private BtnProc_
			// handlers must keep names that match the looked-up strings.
			m_GroupeMemoInput.eventReceiver = gameObject;
			m_GroupeMemoInput.functionName = j.PaneLoader.ShowForm(124097);
			(m_GroupeMemoInput.GetComponent<UIButtonMessage>() as UIButtonMessage).functionName = j.PaneLoader.ShowForm(124142);
			
			// 제목,본문 처리
			Transform oPopper = ProfileBox.FindChildObject(m_GroupeObj.transform, j.PaneLoader.ShowForm(124197));
			m_GroupTitle = ProfileBox.FindChildObject(oPopper, j.PaneLoader.ShowForm(10034)).GetComponent<UILabel>();
			m_GroupBody = ProfileBox.FindChildObject(oPopper, j.PaneLoader.ShowForm(124220)).GetComponent<UILabel>();
		}
		
		// A null title or body keeps whatever text the previous opening left.
		if (msgTitle != null) m_GroupTitle.text = msgTitle;		// 제목
		if (msgText != null) m_GroupBody.text = msgText;		// 본문
		f_EndClanMemo = func;

		m_GroupNoticeLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80784));
		m_GroupNoticeLabel.color = new Color32((byte)j.SelectionStream.ShowForm(80788), (byte)j.SelectionStream.ShowForm(80792),
		                                              (byte)j.SelectionStream.ShowForm(80796), (byte)j.SelectionStream.ShowForm(80800));
		
		// Resetting this on every open makes the next focus on the input decide again whether to
		// clear the preset text.
		isBeginInput = j.SelectionStream.ShowForm(80804) != 0;
		m_GroupeObj.SetActiveRecursively(j.SelectionStream.ShowForm(80808) != 0);

		m_GroupeObj.GetComponent<Animation>().Play();
		NxSoundMgr.CreateObject().Play(j.PaneLoader.ShowForm(33589));
	}
	
	private void BtnProc_GroupeMemo(GameObject obj) {
		// The popup closes before the branch, so both sending and cancelling leave the form
		// hidden.
		m_RootRobby.Close_Popup();
		
		// The pressed button's name decides the branch. When the looked-up substring is found at
		// or past the threshold index, the memo is sent; any other button ends the flow through
		// f_EndClanMemo.
		if (obj.name.IndexOf(j.PaneLoader.ShowForm(40862)) >= j.SelectionStream.ShowForm(80812))
		{
			string text = m_GroupeMemoInput.text;
			if (null != m_NetLoader)
				m_NetLoader.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80816)));

			// The send is asynchronous, and the loading text stays up until OnSuccessGroupMeesage
			// or OnFailedGroupMeesage turns it off.
			SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().SendGroupMessage(text, (AfreecaGroupMessageType)j.SelectionStream.ShowForm(80820));
		}
		else
		{
			if (f_EndClanMemo != null) f_EndClanMemo();
		}
	}
	
	private void BtnProc_GroupMemoInput() {
		m_GroupNoticeLabel.color = new Color32((byte)j.SelectionStream.ShowForm(80824), (byte)j.SelectionStream.ShowForm(80828), 
		                                              (byte)j.SelectionStream.ShowForm(80832), (byte)j.SelectionStream.ShowForm(80836));
	}
	
	private void BtnProc_GroupMemoBeginInput(GameObject obj) {
		if (isBeginInput == false)
		{
			isBeginInput = j.SelectionStream.ShowForm(80840) != 0;
			// Clears the preset text only on the first focus after opening, so text the user typed
			// survives later focus changes.
			m_GroupeMemoInput.text = string.Empty;
			m_GroupNoticeLabel.text = string.Empty;
		}
		
		m_GroupNoticeLabel.color = new Color32((byte)j.SelectionStream.ShowForm(80844), (byte)j.SelectionStream.ShowForm(80848),
		                                              (byte)j.SelectionStream.ShowForm(80852), (byte)j.SelectionStream.ShowForm(80856));
	}
	
	private void BtnProc_ReturnGroupMemo(GameObject obj) {
		m_RootRobby.Close_Popup();
		if (f_EndClanMemo != null) f_EndClanMemo();
	}
	
	/// <summary>
	/// Reopens the existing form without rebuilding it, so the text typed before the failed send is
	/// still there for another try.
	/// </summary>
	private void BtnProc_RetryGroupMemo(GameObject obj) {
		m_RootRobby.Close_Popup();
		m_RootRobby.InActivePopupBox();
		m_RootRobby.ActiveCam(j.SelectionStream.ShowForm(80860) != 0);
		m_GroupeObj.SetActiveRecursively(j.SelectionStream.ShowForm(80864) != 0);
	}

	/// 문자 보내기 성공.
	private void OnSuccessGroupMeesage(string msg) {
		if (null != m_NetLoader)
			m_NetLoader.Net_LoadingOFF();

		string text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80868));
		// The masked service result picks the message. If it equals the offset, the plugin's msg
		// is shown alone; if it is one or two above it, msg is appended to the standard text;
		// anything else shows only the standard text.
		int num = GlobalData.g_nServiceResult & j.SelectionStream.ShowForm(80872);
		switch (num - j.SelectionStream.ShowForm(80876))
		{
		case 0:
			text = msg;
			break;
		case 1:
		case 2:
			text = text + j.PaneLoader.ShowForm(6089) + msg;
			break;
		}

		m_RootRobby.OpenShortTimePopup(text, null, j.PaneLoader.ShowForm(23286), gameObject, j.PaneLoader.ShowForm(124245));

		/// 보낸 시간 기록. 서버를 타는건 아니니까 성공했을 때 해주자.
		m_GroupeMemoTimes.Add(GlobalData.GetServerTime());
		PBLogManager.SaveDateTimeList(_loginInfoServerFilePath, m_GroupeMemoTimes);

		// 버튼 비활성
		ProfileBox box = GetComponent<ProfileBox>();
		if (null != box)
			box.ClanMemoBtn_Disable();
	}

	/// 문자 보내기 실패.
	private void OnFailedGroupMeesage(string msg) {
		string text;
		// When the masked flag bit is clear a fixed failure text is shown, otherwise the plugin's
		// own msg.
		if ((GlobalData.g_nServiceResult & j.SelectionStream.ShowForm(80880)) == 0)
		{
			text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80884));
		}
		else
		{
			text = msg;
		}

		if (null != m_NetLoader)
			m_NetLoader.Net_LoadingOFF();
		m_RootRobby.OpenShortTimePopup(text, null, j.PaneLoader.ShowForm(23286), gameObject, j.PaneLoader.ShowForm(124292));
	}

	private List<DateTime> m_GroupeMemoTimes; 			/// 제한 시간 안에 보낸 것인지 체크할 리스트.

	string _loginInfoServerFilePath;

	// 제한 시간 안에 보낸 횟수.
	public int GetGroupMemoToday() {
		DateTime cur = GlobalData.GetServerTime();
		double limitMinutes = j.SelectionStream.gpq(80888);
		// The list is loaded from the file once per instance. Later calls count from memory, which
		// OnSuccessGroupMeesage keeps appending to.
		if (m_GroupeMemoTimes == null)
		{
			// 리스트 파일 로드.
			_loginInfoServerFilePath = GlobalData.loginIdPath + j.PaneLoader.ShowForm(124337);
			
			m_GroupeMemoTimes = new List<DateTime>();
			PBLogManager.LoadDateTimeList(_loginInfoServerFilePath, m_GroupeMemoTimes, limitMinutes);
		}

		int cnt = j.SelectionStream.ShowForm(80896);
		// Entries older than limitMinutes stay in the list but are not counted, so the result
		// drops as sends age out of the window.
		for (int i = j.SelectionStream.ShowForm(80900);i<m_GroupeMemoTimes.Count;i+=j.SelectionStream.ShowForm(80908))
		{
			TimeSpan ts = cur - m_GroupeMemoTimes[i];
			if (ts.TotalMinutes < limitMinutes)
			{
				cnt += j.SelectionStream.ShowForm(80904);
			}
		}
		return cnt;
	}
}
