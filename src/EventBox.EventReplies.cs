using System.Xml;
using UnityEngine;

// The other half of EventBox: the replies to the event-list request and to claiming or
// activating an event.
public partial class EventBox
{
	/// <summary>
	/// Reply to the event-list request: one "event" node an event, read into the list with the
	/// node helpers below, then the rows are bound from the top.
	/// </summary>
	private void Recv_sendReqEventList(string xmlData)
	{
		bfm.Net_LoadingOFF();
		if (xmlData == null)
		{
			Error_sendReqEventList();
			return;
		}
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		try
		{
			xmlDocument.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_ERROR_LIST), xmlData);
			return;
		}
		XmlNode xmlNode = xmlDocument.FirstChild;

		eventList.Clear();
		foreach (XmlNode n in xmlNode.SelectNodes("event"))
		{
			EVENT_Box evBox = new EVENT_Box();
			evBox.eventIdx = GetInt_InnerText(n, "idx");
			evBox.portraitUid = GetString_InnerText(n, "uid");
			evBox.nickName = GetString_InnerText(n, "nick");
			evBox.talkText = GetString_InnerText(n, "talk");
			evBox.alertText = GetString_InnerText(n, "alert");
			evBox.itemText = GetString_InnerText(n, "item");
			evBox.linkUrl = GetString_InnerText(n, "link");
			evBox.actionUrl = GetString_InnerText(n, "action");
			eventList.Add(evBox);
		}
		RepositionItem(true);
	}

	/// <summary>
	/// Reply to claiming or activating an event. R 1 is success, as in the other replies here: the
	/// link it returns is kept for OpenRecivedUrl and the list is asked for again, so the claimed
	/// event shows its new state. Any other result shows the update error.
	/// </summary>
	private void Recv_sendUpdateEvent(string xmlData)
	{
		bfm.Net_LoadingOFF();
		if (xmlData == null)
		{
			Error_sendUpdateEvent();
			return;
		}
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		try
		{
			xmlDocument.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_ERROR_UPDATE), xmlData);
			return;
		}
		XmlNode xmlNode = xmlDocument.FirstChild;
		if (GetInt_InnerText(xmlNode, "R") != 1)
		{
			Error_sendUpdateEvent();
			return;
		}
		receivedUrl = GetString_InnerText(xmlNode, "url");

		bfm.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.EVENT_LOADING_LIST));
		GlobalData.dataProtocol.JoinDevice(new NetCommander.RecvFuncXML(Recv_sendReqEventList), new NetCommander.ErrorFunc(Error_sendReqEventList));
	}
}
