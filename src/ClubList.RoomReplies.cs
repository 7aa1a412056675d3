using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The room list and room info replies of ClubList. Both parse as Recv_sendReqUserData does
/// (RESULT, ERROR_TYPE under the root); the other elements are named after the fields they fill.
/// </summary>
public partial class ClubList {
	// The room's game start count the room info reports: 0 while the room waits, above 0 once the
	// server has started the game (ClubPlay's Start button then plays at once).
	public int azb;

	private XmlNode LoadReply(string xmlData){
		if(xmlData == null){ return null; }
		XmlDocument objDoc = new XmlDocument();
		objDoc.XmlResolver = null;
		try{
			objDoc.LoadXml(xmlData);
		}catch(XmlException){
			return null;
		}
		XmlNode objRootNode = objDoc.FirstChild;
		XmlNode objResultNode = objRootNode.SelectSingleNode("RESULT");
		if(objResultNode == null || int.Parse(objResultNode.InnerText) != 1){ return null; }
		return objRootNode;
	}
	private static string NodeText(XmlNode parent, string name){
		XmlNode node = parent.SelectSingleNode(name);
		return node != null ? node.InnerText : null;
	}
	/// <summary>
	/// Room list reply of a page request or of a refresh of the shown rooms: the lock taken by the
	/// request is released, TOTAL (rooms in all) sets the page count, and each ROOM fills the next
	/// room tile in order; tiles left over are hidden, and the tiles show their rooms last.
	/// </summary>
	private void Recv_sendReqRoomList(string xmlData){
		SvLock = false;
		SvNetLoad.Net_LoadingOFF();
		XmlNode root = LoadReply(xmlData);
		if(root == null){ return; }
		string total = NodeText(root, "TOTAL");
		if(total != null){
			SvTotalPage = Mathf.Max(1, (int.Parse(total) + listout_seq - 1) / listout_seq);
		}
		int pos = 0;
		foreach(XmlNode roomNode in root.SelectNodes("ROOM")){
			if(pos >= SvRoomList.Length){ break; }
			ClubRoom room = SvRoomList[pos++];
			room.idPosition = NodeText(roomNode, "ROOMCODE");
			room.roomText = NodeText(roomNode, "TITLE");
			string pw = NodeText(roomNode, "PASSWORD");
			room.isCloseRoom = pw != null && pw != string.Empty && pw != GlobalData.ITEM_PURCHASE_NONE;
			string mode = NodeText(roomNode, "MODE");
			if(mode != null){ room.rule = (ClubPlay.GameMode)int.Parse(mode); }
			XmlNodeList players = roomNode.SelectNodes("PLAYER");
			room.entryNum = players.Count;
			room.entry = players.Count > 0;
			for(int i = 0; i < room.person.Length; i++){
				room.person[i] = i < players.Count ? GetClubPerson(players[i].InnerText) : ClubRoom.Person.position;
			}
			room.gameObject.SetActiveRecursively(true);
		}
		int filled = pos;
		for(; pos < SvRoomList.Length; pos++){
			SvRoomList[pos].idPosition = null;
			SvRoomList[pos].gameObject.SetActiveRecursively(false);
		}
		SetScrollDefault();
		// The tiles' widgets last, once every tile holds its room.
		for(int i = 0; i < filled; i++){
			SvRoomList[i].UpdateRoom();
		}
	}
	/// <summary>
	/// Room info reply (UpdateRoomInfo): fills SvClubRoomInfo, seats each PLAYER ("uid;ready;gender",
	/// the host first) through SetClubPerson, which also loads the members' avatars, and shows the
	/// title and song. A room that is gone, or no longer holds the local player, is left
	/// (BrokenClubRoom); a start reported by the server starts the game for every member.
	/// </summary>
	private void Recv_sendReqRoomInfo(string xmlData){
		SvClubRoomInfo.isLock = false;
		if(SvClubPlay.currentRoom == null || xmlData == null){ return; }
		XmlNode root = LoadReply(xmlData);
		if(root == null){
			BrokenClubRoom(false);
			return;
		}
		ClubRooomInfo info = SvClubRoomInfo;
		info.title = NodeText(root, "TITLE");
		info.RoomCode = NodeText(root, "ROOMCODE");
		string mode = NodeText(root, "MODE");
		if(mode != null){ info.SetGameMode = int.Parse(mode); }
		info.SetMapNM = NodeText(root, "MAP");
		info.bae = NodeText(root, "SONG");
		string pw = NodeText(root, "PASSWORD");
		XmlNodeList players = root.SelectNodes("PLAYER");
		// All seats are filled first: SetClubPerson's avatar load keeps only uids already seated.
		string rest;
		for(int i = 0; i < info.PlayerNM.Length; i++){
			info.PlayerNM[i] = i < players.Count ? SplashClubPerson(players[i].InnerText, out rest) : null;
			info.PlayerReady[i] = false;
		}
		bool seated = false;
		for(int i = 0; i < info.PlayerNM.Length && i < players.Count; i++){
			string uid;
			int ready;
			bool gender;
			SetClubPerson(players[i].InnerText, i == 0, out uid, out ready, out gender);
			// ClubPlay sends 12 for ready and 11 for not ready.
			info.PlayerReady[i] = ready == 12;
			if(uid == GlobalData.myAccountInfo.idPosition){ seated = true; }
		}
		if(!seated){
			BrokenClubRoom(true);
			return;
		}
		info.SetMasterNM = info.PlayerNM[0];
		SvClubPlay.SetClubTitle(info.title);
		// The room's password, as ClubModifyRoom reads it: null when the room has none.
		if(pw != null){
			SvClubPlay.password = (pw == string.Empty || pw == GlobalData.ITEM_PURCHASE_NONE) ? null : pw;
		}
		if(info.bae != null && info.bae != string.Empty){
			SvClubPlay.SetClubMusic(info.bae);
		}
		SvBottomMenu.UpdateMenu(info.title, info.RoomCode, pw, info.SetGameMode, SvButtonIndex);
		SvClubPlay.SetAttachMenuIcon();
		int started = azb;
		string start = NodeText(root, "START");
		azb = start != null ? int.Parse(start) : 0;
		if(azb > 0 && started == 0){
			SvClubPlay.PlayStart();
		}
	}
}
