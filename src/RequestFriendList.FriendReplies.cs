using System.Xml;

/// <summary>
/// The friend list and match user replies of RequestFriendList.
/// </summary>
public partial class RequestFriendList
{
	/// <summary>
	/// Reads every friend of the reply (FriendList_XmlParsing sorts friends and pending requests)
	/// and then shows the cancelled friends. A reply the alert manager rejects is retried as a
	/// failure and gives false.
	/// </summary>
	public bool Recv_ReqFriendList(string xmlData) {
		XmlNode nodeItem = alert.CheckResponse(xmlData);
		if (nodeItem == null) {
			Error_sendReqFriendList();
			return false;
		}
		GlobalData.friendListData.Clear();
		GlobalData.consentList.Clear();
		foreach (XmlNode friendNode in nodeItem.ChildNodes) {
			FriendList_XmlParsing(friendNode);
		}
		ShowCancelFriends();
		return true;
	}

	/// <summary>
	/// One user's record, read the way the friend list reads its entries; a rejected reply is
	/// retried as a friend-info failure.
	/// </summary>
	void Recv_sendReqMatchUserInfo(string xmlData, string uid) {
		XmlNode nodeItem = alert.CheckResponse(xmlData);
		if (nodeItem != null) {
			FriendList_XmlParsing(nodeItem);
		}
		else
			Error_sendsendReqFriendInfo(uid);
	}
}
