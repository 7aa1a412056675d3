using System.Xml;

/// <summary>
/// The replies of TodayCPL: the recommended partner (its UID, whose record is then asked) and the
/// name of its portrait file (kept in recommdInfo.previousWrapper, then downloaded or read from
/// the cache).
/// </summary>
public partial class TodayCPL
{
    void Recv_sendReqRecommended(string xmlData) {
        XmlNode node = networkManager.CheckResponse(xmlData);
        XmlNode uid = (node != null) ? node.SelectSingleNode("UID") : null;
        if (uid == null) {
            Error_sendReqRecommended();
            return;
        }
        GetMatchUserDataFromServer(uid.InnerText);
    }

    void Recv_sendReqPortraitName(string xmlData, string uid) {
        XmlNode node = networkManager.CheckResponse(xmlData);
        XmlNode portrait = (node != null) ? node.SelectSingleNode("Portrait") : null;
        if (portrait == null) {
            Error_sendReqPortraitName(uid);
            return;
        }
        recommdInfo.previousWrapper = portrait.InnerText;
        DownloadPortraitFromServer(portrait.InnerText, uid);
    }
}
