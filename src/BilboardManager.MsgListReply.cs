using System.Xml;

/// <summary>
/// The message board reply of BilboardManager: each message node of the reply is queued in
/// GlobalData.fileQueue, and an idle label takes the first one at once.
/// </summary>
public partial class BilboardManager
{
	public void Recv_sendReqInventory5(string xmlData)
	{
		retryCount = 0;
		netLoad.Net_LoadingOFF();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml( xmlData );
		foreach ( XmlNode message in doc.SelectNodes( "//" + j.PaneLoader.ShowForm( 14329 ) ) ) {
			GlobalData.fileQueue.AddLast( message.InnerText );
		}
		if ( msgLabel.text.Length == 0 ) {
			SetNextMsgText();
		}
	}
}
