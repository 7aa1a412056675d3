using System.Xml;
using UnityEngine;

// The other half of Notice: the reply to the notice request and the index row's focus.
public partial class Notice
{
	/// <summary>
	/// Reply to the notice request: keeps each notice's image and link ("image" and "url" nodes of
	/// every "notice"), then downloads the images from the first one. With the "not today" mark
	/// saved for today, or with no notice, the scene moves on. A missing or broken reply is handled
	/// as a failed request.
	/// </summary>
	private void Recv_sendReqNotice(string xmlData)
	{
		if (xmlData == null)
		{
			Error_sendReqNotice();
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
			Error_sendReqNotice();
			return;
		}
		XmlNode root = xmlDocument.FirstChild;

		images.Clear();
		urls.Clear();
		noticeImages.Clear();
		noticeIdx = 0;
		downloadCount = 0;
		foreach (XmlNode notice in root.SelectNodes("notice"))
		{
			XmlNode image = notice.SelectSingleNode("image");
			if (image == null)
				continue;
			images.Add(image.InnerText);
			XmlNode url = notice.SelectSingleNode("url");
			urls.Add(url != null ? url.InnerText : string.Empty);
		}

		if (isCheckedToday || images.Count == 0)
		{
			GoNextScene();
			return;
		}
		DownLoadNoticeImage();
	}

	/// <summary>
	/// Lights the index point of the shown image and dims the others. The points are the children
	/// of the index row, named 1, 2 ... in download order (recvImageFile).
	/// </summary>
	private void FocusIndexPoint()
	{
		string focusName = (noticeIdx + 1).ToString();
		Transform row = instObject.transform;
		for (int i = 0; i < row.childCount; i++)
		{
			Transform point = row.GetChild(i);
			UISprite sprite = point.GetComponentInChildren<UISprite>();
			if (sprite != null)
				sprite.color = (point.name == focusName) ? Color.white : Color.gray;
		}
	}
}
