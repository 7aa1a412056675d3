/*
 * A Unity component that loads the friend list and the unread and pending message counts from the
 * server through GlobalData.dataProtocol, and shows a network error through NetworkAlertManager
 * once the friend-list request has failed too often. Friend XML nodes become UserAccountData
 * entries in global friend or consent lists. While the component is enabled it listens to two
 * static events of the Android plugin manager. Push messages become short on-screen notices and
 * then trigger a fresh count request. Web view events end a polling coroutine started by
 * ShowWebViewReciver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public partial class RequestFriendList : MonoBehaviour {
	public NetworkAlertManager alert;
	
	private int retryCount;
	private string lastServerUID;
	private string myServerUID;
	/// <summary>
	/// Failure counter shared by the friend-list and friend-info retry paths; both reset it only
	/// through GetFriendListFromServer or GetMessageCountFromServer.
	/// </summary>
	private int friendFailCount = 0;
	private int childFilter = 0;

	private BetterList<SFriendData> friendList = new BetterList<SFriendData>();
	/// <summary>
	/// Unread count from the NOREAD node; static, so one value is shared by every instance and
	/// outlives any single component.
	/// </summary>
	public static int dataCount = 0;
	/// <summary>
	/// Pending count from the PENDING node; a value above zero triggers the RequestStar call in
	/// Recv_sendReqMessageCount.
	/// </summary>
	public static int childLock = 0;
	/// <summary>
	/// True from a successful ShowWebViewReciver call until the close event arrives; the polling
	/// coroutine runs while it stays true.
	/// </summary>
	private bool isLoadingWebHelp = false;
	private bool isCheckedWebHelp = false;
	public static int nextQuery;

	/// <summary>
	/// Shared local position applied to the notice label after every SetMessage call in
	/// Recv_GCMMessage.
	/// </summary>
	private static Vector3 messagePosition = new Vector3(0f, 58f, 0f);
	void Start() {
		alert = GameObject.Find("NetworkAlertManager").GetComponent<NetworkAlertManager>();
		GetFriendListFromServer();
		// The statics are reset here because static values persist between component instances.
		dataCount = 0;
		childLock = 0;
		nextQuery = 0;
		
		GetMessageCountFromServer();
	}
	public void GetFriendListFromServer() {
		friendFailCount = 0;
		GlobalData.dataProtocol.ProcessDatabase(GlobalData.youServerUID, new NetCommander.RecvFuncXML(Recv_sendReqFriendList), new NetCommander.ErrorFunc(Error_sendReqFriendList));
	}
	void Recv_sendReqFriendList(string xmlData) {
		Recv_ReqFriendList(xmlData);
	}

	void ShowCancelFriends() {
		GameObject group = GameObject.Find("ContainerBase");
		if (group != null) {
			group.GetComponent<CategoryLogic>().ShowCancelFriends();
		}
	}
	void Error_sendReqFriendList() {
		friendFailCount += 1;
		// The counter is raised before the comparison, so with networkNRetryCount of 3, failures
		// one to three resend the request and the fourth shows the error, giving up to four
		// requests in all.
		if (friendFailCount > GlobalData.networkNRetryCount) {
			alert.NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetError_ReqFriendList));
		}
		else
			GlobalData.dataProtocol.ProcessDatabase(GlobalData.youServerUID, new NetCommander.RecvFuncXML(Recv_sendReqFriendList), new NetCommander.ErrorFunc(Error_sendReqFriendList));
	}

	public void GetMatchUserDataFromServer(string uid) {
		GlobalData.dataProtocol.ProcessDatabase(uid, new NetCommander.RecvFuncXMLwithUID(Recv_sendReqMatchUserInfo), null);
	}

	void Recv_sendReqFriendInfo(string xmlData, string uid) {
		XmlNode nodeItem = alert.CheckResponse(xmlData);
		
		// A null result from CheckResponse counts as a failure, so it enters the same retry path
		// as a transport error.
		if (nodeItem != null) {
		}
		else
			Error_sendsendReqFriendInfo(uid);
	}
	
	void Error_sendsendReqFriendInfo(string uid) {
		friendFailCount += 1;
		if (friendFailCount > GlobalData.networkNRetryCount) {
			alert.NetworkError(uid + GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetError_ReqFriendInfo));
		}
		else
			GlobalData.dataProtocol.ProcessDatabase(uid, new NetCommander.RecvFuncXMLwithUID(Recv_sendReqFriendInfo), new NetCommander.ErrorFuncwithUID(Error_sendsendReqFriendInfo));
	}
	
	bool FriendList_XmlParsing(XmlNode nodeItem) {
		XmlNode subScribes = nodeItem.SelectSingleNode("UID");
		XmlNode model = nodeItem.SelectSingleNode("Name");
		XmlNode ifCompatible = nodeItem.SelectSingleNode("HP");
		XmlNode hasClearance = nodeItem.SelectSingleNode("maxHP");
		XmlNode builder = nodeItem.SelectSingleNode("Attack");
		XmlNode numbers = nodeItem.SelectSingleNode("Defence");
		XmlNode templateObject = nodeItem.SelectSingleNode("Filter");
		XmlNode curve = nodeItem.SelectSingleNode("Speed");
		XmlNode path = nodeItem.SelectSingleNode("QueryInstance");
		XmlNode colors = nodeItem.SelectSingleNode("LastColor");
		XmlNode defaultWindow = nodeItem.SelectSingleNode("CollectPercent");
		XmlNode bounce = nodeItem.SelectSingleNode("Atk_All_Max");
		XmlNode lastWindow = nodeItem.SelectSingleNode("LastWindow");
		XmlNode level = nodeItem.SelectSingleNode("Level");
		XmlNode inStack = nodeItem.SelectSingleNode("PathInstance");
		XmlNode oldIndex = nodeItem.SelectSingleNode("ReasonMap");
		XmlNode lastGravity = nodeItem.SelectSingleNode("AttackCount");
		XmlNode subIndex = nodeItem.SelectSingleNode("DefenceCount");
		XmlNode random = nodeItem.SelectSingleNode("NextContainer");
		XmlNode bodyObject = nodeItem.SelectSingleNode("NowText");
		XmlNode comment = nodeItem.SelectSingleNode("Comment");
		XmlNode next = nodeItem.SelectSingleNode("NextQuery");
		XmlNode lastTime = nodeItem.SelectSingleNode("Datetime");
		XmlNode up = nodeItem.SelectSingleNode("New_Setting");
		XmlNode lastChange = nodeItem.SelectSingleNode("New_Setting_TimeStamp");
		XmlNode consent = nodeItem.SelectSingleNode("Request");
		XmlNode extra = nodeItem.SelectSingleNode("NewCollectFlag");
		XmlNode friendFlag = nodeItem.SelectSingleNode("IsFriend");
		XmlNode noticeTime = nodeItem.SelectSingleNode("NoticeTime");
		XmlNode versionData = nodeItem.SelectSingleNode("VersionInstance");
		XmlNode state = nodeItem.SelectSingleNode("IsFirst");
		// Returns false only when a Name node exists with empty text; a missing Name node still
		// produces an entry.
		if (model != null && model.InnerText.Length == 0)
			return false;

		UserAccountData friend = new UserAccountData();
		// Missing nodes leave the UserAccountData defaults in place, while present numeric nodes
		// with non-numeric text make int.Parse or float.Parse throw.
		if (subScribes != null)
			friend.uid = subScribes.InnerText;
		if (model != null)
			friend.name = model.InnerText;
		if (ifCompatible != null)
			friend.hp = int.Parse(ifCompatible.InnerText);
		if (hasClearance != null)
			friend.maxHP = int.Parse(hasClearance.InnerText);
		if (builder != null)
			friend.attack = float.Parse(builder.InnerText);
		if (numbers != null)
			friend.defense = float.Parse(numbers.InnerText);
		if (templateObject != null)
			friend.childFilter = templateObject.InnerText;
		if (curve != null)
			friend.speed = int.Parse(curve.InnerText);
		if (path != null)
			friend.queryInstance = path.InnerText;
		if (colors != null)
			friend.lastColor = colors.InnerText;
		if (defaultWindow != null)
			friend.collectPercent = int.Parse(defaultWindow.InnerText);
		if (bounce != null)
			friend.atkAll = int.Parse(bounce.InnerText);
		if (lastWindow != null)
			friend.lastWindow = lastWindow.InnerText;
		if (level != null)
			friend.level = int.Parse(level.InnerText);
		if (inStack != null)
			friend.pathInstance = int.Parse(inStack.InnerText);
		if (oldIndex != null)
			friend.reasonMap = int.Parse(oldIndex.InnerText);
		if (lastGravity != null )
			friend.atkCount = int.Parse(lastGravity.InnerText);
		if (subIndex != null )
			friend.defCount = int.Parse(subIndex.InnerText);
		if (random != null )
			friend.nextContainer = int.Parse(random.InnerText);
		if (bodyObject != null )
			friend.nowText = bodyObject.InnerText;
		if (comment != null )
			friend.comment = comment.InnerText;
		if (next != null )
			friend.nextQuery = next.InnerText;
		if (lastTime != null )
			friend.datetime = Convert.ToDateTime(lastTime.InnerText);
		if (extra != null )
			friend.newcollectFlag = int.Parse(extra.InnerText);
		else
			friend.newcollectFlag = 0;
		if (versionData != null)
			friend.versionInstance = versionData.InnerText;
		if (state != null)
			friend.isFirst = int.Parse(state.InnerText);
		if (up != null && lastChange != null )
		{
			// new_setting is copied only when the timestamp is more than one minute later than the
			// value from ConvertFromUnixTimestamp; otherwise it keeps its default.
			if ((Convert.ToDateTime(lastChange.InnerText) - GlobalData.ConvertFromUnixTimestamp()).TotalMinutes > 1)
				friend.new_setting = int.Parse(up.InnerText );
		}

		GlobalData.ParseAvatarCode(friend);

		// IsFriend needs a UID node as well, because the uid is read from it here without a null
		// check.
		if (friendFlag != null) {
			string uid = subScribes.InnerText;
			GlobalData.hasFriendUID.Add(uid);
			if (noticeTime != null) {
				// The first notice time stored for a uid is kept, and later ones are ignored.
				if (!GlobalData.noticePositions.ContainsKey(uid)) {
					GlobalData.noticePositions.Add(uid, noticeTime.InnerText);
				}
			}
		}
			
		// A Request node sends the entry to consentList instead of friendListData; both paths
		// report success.
		if (consent == null) {
			GlobalData.friendListData.Add(friend);
			return true;
		}
		
		GlobalData.consentList.Add(friend);
		return true;
	}

	public void GetMessageCountFromServer() {
		// Also clears the failure counter shared with the friend-list retries.
		friendFailCount = 0;
		GlobalData.dataProtocol.LoadAssistant(Recv_sendReqMessageCount, null);
	}
	
	void Recv_sendReqMessageCount(string xmlData)
	{
		XmlNode nodeItem = alert.CheckResponse(xmlData);
		if (nodeItem != null)
		{
			XmlNode subScribes = nodeItem.SelectSingleNode("NOREAD");
			// A valid response must carry both NOREAD and PENDING, because each is read and parsed
			// without a null check.
			dataCount = int.Parse(subScribes.InnerText);

			XmlNode model = nodeItem.SelectSingleNode("PENDING");
			childLock = int.Parse(model.InnerText);
		}
		else {
			// A rejected response zeroes both counts rather than keeping earlier values.
			dataCount = 0;
			childLock = 0;
		}
		
		if (childLock > 0) {
			// The target object is found by the name that ShowForm returns, and RequestStar runs
			// only if that object exists.
			GameObject viewObserver = GameObject.Find(j.PaneLoader.ShowForm(33735));
			if (viewObserver)
			{
				NetworkMyroom ws = viewObserver.GetComponent<NetworkMyroom>();
				ws.RequestStar();
			}
		}
	}

	public bool isWebView() {
		return isLoadingWebHelp;
	}
	public bool ShowWebViewReciver(string url) {
		if (GlobalData.ShowWebView(url) == true) {
			isLoadingWebHelp = true;
			// Polling runs only when GlobalData.ShowWebView reports success; otherwise the method
			// returns false and no state changes.
			StartCoroutine(VisibleWebView());
			return true;
		}
		return false;
	}

	IEnumerator VisibleWebView() {
		isCheckedWebHelp = false;
		// Waits half a second per pass. After the flag is cleared, the first pass asks the Android
		// plugin about the web view once, and the loop ends when isLoadingWebHelp turns false.
		while (isLoadingWebHelp) {
			yield return new WaitForSeconds(0.5f);
			if (!isCheckedWebHelp) {
				if (Application.platform == RuntimePlatform.Android) {
					SOLMEVIAAndroidPluginManager.Instance().IsShowWebView();
				}
				isCheckedWebHelp = true;
			}
		}
	}
	
	void RecvWebViewEvent(string msg) {
		// Any web view event marks the state as checked, so no further plugin query runs while
		// loading continues.
		isCheckedWebHelp = true;
		if (msg == "PCCEVENT_WEBVIEW_CLOSED") {
			// Clearing the flag lets the polling loop exit at its next check.
			isLoadingWebHelp = false;
			StopCoroutine("VisibleWebView");
		}
	}

	void OnEnable () {
		// The static events hold references to these handlers, so each subscription here is undone
		// in OnDisable to keep a disabled component from receiving calls.
		SOLMEVIAAndroidPluginManager.gcmMessageEvent                 += OnRecvGCMMessage;
		SOLMEVIAAndroidPluginManager.andoridWebViewVisibleEvent 		+= RecvWebViewEvent;
	}
	
	void OnDisable () {
		SOLMEVIAAndroidPluginManager.gcmMessageEvent                 -= OnRecvGCMMessage;
		SOLMEVIAAndroidPluginManager.andoridWebViewVisibleEvent 	 -= RecvWebViewEvent;
	}
		

	void OnApplicationFocus() {
		GetMessageCountFromServer();
	}
	
	public void OnRecvGCMMessage(string xmlData) {
		Recv_GCMMessage(xmlData);
		// The notice is shown first, then the counts are requested again so badges follow the
		// push.
		GetMessageCountFromServer();
	}

	public static void Recv_GCMMessage(string xmlData) {
		GameObject tracks = GameObject.Find("ShortTimeMessage");
        if (tracks == null) return;
		ShortTimeMessage sender = tracks.GetComponent<ShortTimeMessage>();

		if (xmlData == null)
			return;
		
		XmlDocument doc = new XmlDocument();
		// A null resolver keeps LoadXml from fetching external DTDs or entities named in the push
		// payload.
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch (XmlException) {
			// Malformed XML is dropped silently, as are a missing ShortTimeMessage object and null
			// data.
			return;
		}
		XmlNode mark = doc.FirstChild;
		if (mark != null) {
			XmlNode consent = mark.SelectSingleNode("ThreadId");
			XmlNode name = mark.SelectSingleNode("Name");
			XmlNode commentType = mark.SelectSingleNode("CommentType");
			XmlNode body = mark.SelectSingleNode("Body");
			XmlNode time = mark.SelectSingleNode("Period");
			// Only payloads that carry both CommentType and Name are handled; unknown types fall
			// to the default case and do nothing.
			if (commentType != null && name != null) {
				string type = commentType.InnerText;
				switch(type) {
				case "VOTE" :
					if (sender != null && GlobalData.globalMe.forceNoticeCheckRejectLikeGood) {
						string text = null;
						if (time != null) {
							int hpdays;
							if (int.TryParse(time.InnerText, out hpdays)) {
								// Period 0 shows nothing when CommunityMention is true and
								// otherwise shows the expired text. For Period 1, 3, 7 or 14 the
								// notice shows only if ignoreNoticeExpiredLikeGood is true; for
								// example, Period 7 with that flag false breaks out of the switch
								// and shows nothing.
								if (hpdays == 0) {
									if (GlobalData.CommunityMention==true) {
										break;
									}
									text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NoticeVoteExpired, name.InnerText);
								}
								if (hpdays == 1 || (hpdays == 3  || (hpdays == 7 || hpdays == 14))) {
									if (!GlobalData.globalMe.ignoreNoticeExpiredLikeGood) {
										break;
									}
								}
							}
						}
						// Any other or unparsable Period, or a missing one, uses the plain vote
						// text.
						if (text == null) {
							text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NoticeVote, name.InnerText);
						}
						sender.SetMessage(text, 3f, consent.InnerText);
						sender.messageLabel.transform.localPosition = messagePosition;
					}
					break;
				case "COMMENT" :
					if (body != null) {
						if (sender != null && GlobalData.globalMe.forceNoticeReadingBoard) {
							string messageComment;

							// Bodies shorter than 8 characters are shown whole. Longer ones keep
							// their first 8 characters plus "...", so "Hello there" becomes "Hello
							// th..." and an 8-character body gains "..." with nothing removed.
							if (body.InnerText.Length < 8)
								messageComment = body.InnerText;
							else
								messageComment = body.InnerText.Remove(8) + "...";

	                        sender.SetMessage(name.InnerText + "："  + messageComment, 3f, consent.InnerText);
							sender.messageLabel.transform.localPosition = messagePosition;
						}
					}
					break;
				case "FOLLOW" :
					// Unlike VOTE and COMMENT, this case is gated only by forceNoticeStart.
					if (GlobalData.globalMe.forceNoticeStart) {
						sender.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NoticeFollow, name.InnerText), 3f, consent.InnerText);
						sender.messageLabel.transform.localPosition = messagePosition;
					}
					break;

				case "ASSISTANT" :
					// Shows the raw body text when forceNoticeStart is set and a Body node exists.
					if (GlobalData.globalMe.forceNoticeStart && body != null) {
						sender.SetMessage(body.InnerText, 3f, consent.InnerText);
						sender.messageLabel.transform.localPosition = messagePosition;
					}
					break;
				case "NOTICE" :
					if (body != null) {
						if (sender != null) {
							sender.SetMessage(body.InnerText, 3f, consent.InnerText);
							sender.messageLabel.transform.localPosition = messagePosition;
						}
					}
					break;
				case "NOTIFY" :
					if (body != null) {
						if (sender != null) {
							sender.SetMessage(body.InnerText, 3f, consent.InnerText);
							sender.messageLabel.transform.localPosition = messagePosition;
						}
					}
                    // Requests game money for every NOTIFY payload, whether or not a notice was
                    // shown.
                    GlobalData.PHM.RequestGameMoney();
					break;
				default :
					break;
				}
			}
		}
	}
}
