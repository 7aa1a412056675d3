using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The chat and waiting-users replies of ClubPlay, the profile of a given user, and the release
/// and lookup of the room members' avatars.
/// </summary>
public partial class ClubPlay
{
	// Set by the room info (ClubList.SetClubPerson) when the local player sits in a member seat
	// that is not yet ready (ready code 0).
	public bool isUserAutoAccept;

	/// <summary>
	/// A random stage for the round: the room background (propStoreToken, the stage CategoryLogic
	/// shows behind a room) of one of the seated members whose account is loaded; the local
	/// player's own when none is.
	/// </summary>
	private string GetRandomStage() {
		List<string> stages = new List<string>();
		foreach(string uid in clubList.SvClubRoomInfo.PlayerNM) {
			UserAccountData ua = null;
			if(uid != null && clubList.AccountBook.TryGetValue(uid, out ua) && ua != null && !string.IsNullOrEmpty(ua.propStoreToken)) {
				stages.Add(ua.propStoreToken);
			}
		}
		if(stages.Count == 0) {
			return GlobalData.myAccountInfo.propStoreToken;
		}
		return stages[UnityEngine.Random.Range(0, stages.Count)];
	}

	/// <summary>Opens the profile of uid (OpenProfileBox hands profileUid over).</summary>
	private void OpenProfileBox(string uid) {
		profileUid = uid;
		OpenProfileBox();
	}

	/// <summary>
	/// Chat poll reply. The request lock is released first, as in Error_sendReqChat, so the chat
	/// loop goes on whatever the reply; a good reply keeps the new chat id and shows each message
	/// in the room chat.
	/// </summary>
	private void Recv_sendReqChat(string xmlData) {
		this.nextChatTime = Time.time + 0.35f;
		this.bChatRequesting = false;

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		if(resultNode == null || int.Parse(resultNode.InnerText) != 1) {
			return;
		}

		XmlNode sid = root.SelectSingleNode(TwoDefaultString.data[77]);
		if(sid != null) {
			this.lastChatId = sid.InnerText;
		}

		foreach(XmlNode message in root.SelectNodes(TwoDefaultString.data[6])) {
			foreach(string line in GetupClubMsg(message.InnerText)) {
				AddDebugChat(line);
				this.chatCount += 1;
			}
		}
	}

	/// <summary>
	/// Waiting-users reply. A reply from the server is kept for a quick reopen (OpenInvite uses
	/// it once while waitingUsersTime is ahead); then the friend browser opens for the invite.
	/// </summary>
	private void Recv_sendReqClubWaitingUsers(string xmlData) {
		this.netLoading.Net_LoadingOFF();

		if(xmlData == null) {
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try {
			doc.LoadXml(xmlData);
		} catch(XmlException) {
			return;
		}

		XmlNode root = doc.FirstChild;

		XmlNode resultNode = root.SelectSingleNode(TwoDefaultString.data[72]);
		if(resultNode == null || int.Parse(resultNode.InnerText) != 1) {
			this.shortTimeMsg.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.INVITE_ERROR), 0.45f);
			return;
		}

		if(Time.time >= this.waitingUsersTime) {
			this.cachedWaitingUsers = xmlData;
			this.waitingUsersTime = Time.time + 10.0f;
		}

		OpenInviteSurfing();
	}

	/// <summary>
	/// Removes the avatars of the room members and empties the load queue, so the next member
	/// list loads from the start.
	/// </summary>
	private void ReleaseAvata() {
		foreach(ClubAccount ca in this.accounts) {
			if(ca.avata != null) {
				UnityEngine.Object.Destroy(ca.avata);
			}
		}
		this.accounts.Clear();
		this.loadQueue.Clear();
		this.loadingAccount = null;
		this.bAvataLoading = false;
	}

	/// <summary>The loaded avatar of uid (avatars are named by uid), or null.</summary>
	private GameObject GetAvataMesh(string uid) {
		foreach(ClubAccount ca in this.accounts) {
			if(ca.avata != null && ca.avata.name == uid) {
				return ca.avata;
			}
		}
		return null;
	}
}
