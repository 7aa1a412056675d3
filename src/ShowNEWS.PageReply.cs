using System.Xml;

/// <summary>
/// The news page reply of ShowNEWS. A page holds "news" rows, one element per NEWS_INFO field
/// (type is the eNEWSTYPE number), and "gpopup" rows with id and name.
/// </summary>
public partial class ShowNEWS
{
	/// <summary>The news portrait material that CategoryLogic keeps before it leaves the hub.</summary>
	public class PortraitKeep {
		public UnityEngine.Material nextQuery;
	}
	public PortraitKeep dgc = new PortraitKeep();

	void Recv_sendReqRecommended(string xmlData) {
		retryCount = 0;
		newsRequestCount += 1;
		newsPage += 1;

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xmlData);
		foreach (XmlNode n in doc.GetElementsByTagName("news")) {
			NEWS_INFO info = new NEWS_INFO();
			info.id = Text(n, "id");
			info.name = Text(n, "name");
			info.imageCode = Text(n, "imageCode");
			info.subMessage = Text(n, "subMessage");
			info.message = Text(n, "message");
			info.soundNum = Text(n, "soundNum");
			info.comp = Number(n, "comp");
			info.contents = Text(n, "contents");
			info.writerName = Text(n, "writerName");
			info.rate = Number(n, "rate");
			info.noticeContents = Text(n, "noticeContents");
			info.portraitUrl = Text(n, "portraitUrl");
			info.linkUrl = Text(n, "linkUrl");
			info.cost = Number(n, "cost");
			info.reserved1 = Text(n, "reserved1");
			info.reserved2 = Text(n, "reserved2");
			info.type = (eNEWSTYPE)Number(n, "type");
			newsList.Add(info);
			allNewsList.Add(info);
		}
		foreach (XmlNode n in doc.GetElementsByTagName("gpopup")) {
			NEWS_GPOPUP popup = new NEWS_GPOPUP();
			popup.id = Text(n, "id");
			popup.name = Text(n, "name");
			gpopupList.Add(popup);
		}
	}

	/// <summary>Text of a row's field; null when the row has no such field.</summary>
	static string Text(XmlNode row, string field) {
		XmlNode node = row.SelectSingleNode(field);
		return node != null ? node.InnerText : null;
	}

	static int Number(XmlNode row, string field) {
		string text = Text(row, field);
		return text != null ? int.Parse(text) : 0;
	}

	/// <summary>nameEnabled (1) for a user on the friend list, idPosition (0) for anyone else.</summary>
	ZZAK_STATUS isZzakUser(string uid) {
		return GlobalData.hasFriendUID.Contains(uid) ? ZZAK_STATUS.nameEnabled : ZZAK_STATUS.idPosition;
	}
}
