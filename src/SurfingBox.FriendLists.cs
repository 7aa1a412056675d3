using System.Xml;
using UnityEngine;

// The friend list handlers of SurfingBox: the reply to the friend list request of the chosen
// member (SetProfileMaster), and the lists built from the player's own friends.
public partial class SurfingBox : MonoBehaviour
{
	//選んだ人のフレンドリスト受信
	private void Recv_sendReqFriend( string xmlData )
	{
		if( xmlData == null ) {
			Error_sendReqFriend();
			return;
		}

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		try {
			xmlDoc.LoadXml( xmlData );
		} catch( XmlException ) {
			isRecvFriend = false;
			NetworkError( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NETWORK_ERROR), xmlData );
			return;
		}

		// Every element of the reply that carries a uid is one friend; SurfingList_XmlParsing
		// skips empty, banned and repeated entries.
		XmlNode root = xmlDoc.FirstChild;
		if( root != null ) {
			foreach( XmlNode nodeItem in root.ChildNodes ) {
				if( nodeItem.SelectSingleNode(GlobalData.surfingElement_XmlParsing_UID) != null ) {
					SurfingList_XmlParsing( nodeItem );
				}
			}
		}

		getFriendCnt = 0;
		isRecvFriend = true;
		myList.text = ( mList.Count == 0 ) ? GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FRIENDBOX_EMPTY) : "";

		ShowListFriend();
		RepositionItem( true );
	}

	// 自分のフレンドリストで一覧を作る
	public void SetListFriend()
	{
		mList.Clear();
		for( int i = 0 ; i < GlobalData.worldList.size ; i++ ) {
			UserAccountData friend = GlobalData.worldList[i];
			if( friend == null || friend.idPosition == null || friend.idPosition.Length == 0 ) {
				continue;
			}
			if( FindListSurfingInfo( friend.idPosition ) >= 0 ) {
				continue;
			}
			SetSurfingData( friend.idPosition, friend.nameEnabled, friend.childFilter,
			                GlobalData.surfingCharacter_XmlParsing_Portrait + friend.level, 0 );
		}

		isRecvFriend = true;
		myList.text = ( mList.Count == 0 ) ? GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.FRIENDBOX_EMPTY) : "";

		ShowListFriend();
		RepositionItem( true );
	}

	// クラブ招待: 自分のフレンドから招待する人を選ぶ
	public void SetClubInviteSelect()
	{
		isClubInvite = true;
		SetFriendSelect( GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.MSG_CLUB_INVITE) );
		SetListFriend();
	}

}
