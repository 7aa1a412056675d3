using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Event pop-ups: asks the server for the designs of the active events and opens an event's
/// pop-up (ShortTimeMessage shows them, CategoryLogic asks at the room's start, EventBox lists
/// the events).
/// </summary>
public class ActiveEvent
{
	/// <summary>One event pop-up as the server describes it.</summary>
	public class EventDESIGN
	{
		// The event's id.
		public int idPosition;
		// Name of the pop-up prefab in the ad bundle (ShortTimeMessage.CreateAdUI).
		public string aan;
		// Link opened when the pop-up is confirmed; null for none.
		public string nextQuery;
		// What confirming does (link, request again, or hand the event to the screen), as
		// ShortTimeMessage reads it.
		public int aap;
	}

	public delegate void funcRecvReult(List<EventDESIGN> list);

	/// <summary>
	/// Asks for the designs of event eventId with the event-active request (an id at or below the
	/// request's threshold asks for every active event). recvFunc gets them in reply order, and
	/// only when the reply holds at least one, since the callers open the first at once. A failed
	/// or unreadable reply opens nothing and is logged.
	/// </summary>
	public static void ReqEventActive(int eventId, funcRecvReult recvFunc)
	{
		GlobalData.dataProtocol.FreeControl(eventId,
			delegate(string xmlData) { RecvEventActive(xmlData, recvFunc); },
			delegate() { Debug.Log("ActiveEvent: event " + eventId + " request failed"); });
	}

	/// <summary>Reads the "event" nodes of a reply: idx, ad, url and param.</summary>
	static void RecvEventActive(string xmlData, funcRecvReult recvFunc)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try
		{
			doc.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			Debug.Log("ActiveEvent: unreadable reply");
			return;
		}

		List<EventDESIGN> list = new List<EventDESIGN>();
		foreach (XmlNode n in doc.FirstChild.SelectNodes("event"))
		{
			EventDESIGN design = new EventDESIGN();
			XmlNode node = n.SelectSingleNode("idx");
			design.idPosition = (node != null) ? int.Parse(node.InnerText) : 0;
			node = n.SelectSingleNode("ad");
			design.aan = (node != null) ? node.InnerText : null;
			node = n.SelectSingleNode("url");
			design.nextQuery = (node != null && node.InnerText.Length > 0) ? node.InnerText : null;
			node = n.SelectSingleNode("param");
			design.aap = (node != null) ? int.Parse(node.InnerText) : 0;
			list.Add(design);
		}

		if (list.Count > 0 && recvFunc != null)
			recvFunc(list);
	}

	/// <summary>
	/// Opens the pop-up adPrefab for design on the message layer of stm: its buttons send funcName
	/// to target, and the pop-up plays its opening animation over the black mask.
	/// </summary>
	public static void OpenEventActiveBox(GameObject adPrefab, EventDESIGN design, ShortTimeMessage stm, PortraitMgr portraitMgr, GameObject target, string funcName)
	{
		stm.ActiveShortTimePrefab(true);
		stm.SetUiBtnMsg(adPrefab.transform, target, funcName);
		stm.ShowShortTimePrefab(adPrefab);
	}
}
