/*
 * Manages a network popup made of a loading panel, an error panel and a shadow, all found by name
 * in SetPopup. The panels are shown or hidden by moving them between shownPosition and
 * hiddenPosition, while the popup root and the shadow are toggled active. WaitingForResponse
 * raises the loading panel and starts LoadingSequence by name; StopLoading, NetworkError,
 * DownloadComplete and ClosePopup take it down. CheckResponse parses a server reply and either
 * returns its first node or shows an error and returns null.
 */
using UnityEngine;
using System.Xml;
using System.Collections;

public class NetworkAlertManager : MonoBehaviour
{
	private float scaleFactor;
	private GameObject popupRoot;
	private Transform loadingIcon;
	private Transform loadingPanel;
	private Transform errorPanel;
	private Transform shadow;
	private Vector3 shownPosition;
	private Vector3 hiddenPosition;
	private UILabel errorLabel;
	private string loadingCoroutineName = j.PaneLoader.ShowForm(27547);
	
	
	private void Awake()
	{
		// Longer side over shorter side, so the factor ignores orientation: 1920 by 1080 gives
		// about 1.78 either way.
		float num = (float)((Screen.width > Screen.height) ? Screen.width : Screen.height);
		float num2 = (float)((Screen.width < Screen.height) ? Screen.width : Screen.height);
		this.scaleFactor = num / num2 * j.SelectionStream.gpp(23908);
		this.shownPosition.Set(j.SelectionStream.gpp(23912), j.SelectionStream.gpp(23916), j.SelectionStream.gpp(23920));
		this.hiddenPosition.Set(j.SelectionStream.gpp(23924), j.SelectionStream.gpp(23928), j.SelectionStream.gpp(23932));
		// SetPopup needs both positions already set, since it moves both panels to hiddenPosition.
		this.SetPopup();
	}
	
	private void SetPopup()
	{
		this.popupRoot = GameObject.Find(j.PaneLoader.ShowForm(26262));
		this.shadow = GameObject.Find(j.PaneLoader.ShowForm(26325)).GetComponent<Transform>();
		this.shadow.localScale = new Vector3(this.scaleFactor, j.SelectionStream.gpp(23936), j.SelectionStream.gpp(23940));
		// This object and the shadow are stretched by scaleFactor on x only.
		GameObject.Find(j.PaneLoader.ShowForm(26483)).GetComponent<Transform>().localScale = new Vector3(this.scaleFactor, j.SelectionStream.gpp(23944), j.SelectionStream.gpp(23948));
		this.loadingIcon = GameObject.Find(j.PaneLoader.ShowForm(26657)).GetComponent<Transform>();
		this.loadingPanel = GameObject.Find(j.PaneLoader.ShowForm(26825)).GetComponent<Transform>();
		this.errorPanel = GameObject.Find(j.PaneLoader.ShowForm(26957)).GetComponent<Transform>();
		this.errorLabel = GameObject.Find(j.PaneLoader.ShowForm(27099)).GetComponent<UILabel>();
		this.loadingPanel.localPosition = this.hiddenPosition;
		this.errorPanel.localPosition = this.hiddenPosition;
		this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23952)) != 0);
		this.popupRoot.SetActiveRecursively(System.Convert.ToInt32(j.SelectionStream.ShowForm(23956)) != 0);
	}
	
	/// <summary>
	/// Returns the document's first child when the reply is accepted, or null otherwise. Some null
	/// results show an error message and others are silent.
	/// </summary>
	public XmlNode CheckResponse(string xmlData)
	{
		if (xmlData == null)
		{
			this.NetworkError(j.PaneLoader.ShowForm(27279));
			return null;
		}
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, external entities and DTDs referenced by the reply are not fetched.
		xmlDocument.XmlResolver = null;
		try
		{
			xmlDocument.LoadXml(xmlData);
		}
		catch (XmlException ex)
		{
			// A malformed reply is only logged; no error panel is shown.
			GlobalData.Log(ex.Message);
			XmlNode result = null;
			return result;
		}
		XmlNode firstChild = xmlDocument.FirstChild;
		// Both nodes must exist and hold integers, since InnerText is read without a null check
		// and int.Parse rejects any other text.
		XmlNode xmlNode = firstChild.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		string innerText = xmlNode.InnerText;
		XmlNode xmlNode2 = firstChild.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		string innerText2 = xmlNode2.InnerText;
		int num = int.Parse(innerText);
		int.Parse(innerText2);
		// A match on the first code accepts the reply before the second code is used for
		// branching.
		if (num == System.Convert.ToInt32(j.SelectionStream.ShowForm(23960)))
		{
			return firstChild;
		}
		int num3 = int.Parse(innerText2);
		// The second code is taken relative to a base value, and offsets 0, 3 and 4 each show
		// their own message. This switch runs first, so it wins over the later checks.
		switch (num3 - System.Convert.ToInt32(j.SelectionStream.ShowForm(23964)))
		{
		case 0:
			this.NetworkError(j.PaneLoader.ShowForm(27322));
			return null;
		case 3:
			this.NetworkError(j.PaneLoader.ShowForm(27355));
			return null;
		case 4:
			this.NetworkError(j.PaneLoader.ShowForm(27376));
			return null;
		}
		// Offsets 0 to 2 from a second base also accept the reply.
		switch (num3 - System.Convert.ToInt32(j.SelectionStream.ShowForm(23968)))
		{
		case 0:
		case 1:
		case 2:
			return firstChild;
		}
		if (num3 == System.Convert.ToInt32(j.SelectionStream.ShowForm(23972)))
		{
			this.NetworkError(j.PaneLoader.ShowForm(27431));
			return null;
		}
		if (num3 == System.Convert.ToInt32(j.SelectionStream.ShowForm(23976)))
		{
			this.NetworkError(j.PaneLoader.ShowForm(27464));
			return null;
		}
		// Any code not matched above is rejected silently, and only this last value is accepted.
		if (num3 != System.Convert.ToInt32(j.SelectionStream.ShowForm(23980)))
		{
			return null;
		}
		return firstChild;
	}
	
	public void WaitingForResponse()
	{
		this.popupRoot.SetActiveRecursively(System.Convert.ToInt32(j.SelectionStream.ShowForm(23984)) != 0);
		this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23988)) != 0);
		this.loadingPanel.localPosition = this.shownPosition;
		this.errorPanel.localPosition = this.hiddenPosition;
		base.StartCoroutine(this.loadingCoroutineName);
	}
	
	/// <summary>
	/// Same as the overload above, but the caller picks the shadow state.
	/// </summary>
	public void WaitingForResponse(bool isShadow)
	{
		this.popupRoot.SetActiveRecursively(System.Convert.ToInt32(j.SelectionStream.ShowForm(23992)) != 0);
		if (isShadow)
		{
			this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23996)) != 0);
		}
		else
		{
			this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(24000)) != 0);
		}
		this.loadingPanel.localPosition = this.shownPosition;
		this.errorPanel.localPosition = this.hiddenPosition;
		base.StartCoroutine(this.loadingCoroutineName);
	}
	
	/// <summary>
	/// Sets the icon, waits, sets it again, then turns it in fixed angle steps.
	/// </summary>
	public IEnumerator LoadingSequence()
	{
		float elapsed = j.SelectionStream.gpp(124115);
		float angle = j.SelectionStream.gpp(124119);
		UISlicedSprite iconSprite = this.loadingIcon.gameObject.GetComponent<UISlicedSprite>();
		iconSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(124123)) != 0);
		yield return new WaitForSeconds(j.SelectionStream.gpp(124127));
		iconSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(124135)) != 0);
		while (true)
		{
			// elapsed grows by one frame's deltaTime per pass, not by the wait length. A step
			// happens only after enough passes add up past the threshold.
			elapsed += Time.deltaTime;
			yield return new WaitForSeconds(j.SelectionStream.gpp(124139));
			if (elapsed > j.SelectionStream.gpp(124147))
			{
				elapsed = j.SelectionStream.gpp(124151);
				angle -= j.SelectionStream.gpp(124155);
				this.loadingIcon.localEulerAngles = new Vector3(j.SelectionStream.gpp(124159), j.SelectionStream.gpp(124163), angle);
			}
		}
	}
	
	/// <summary>
	/// The null check skips the move when no loading panel was found; the coroutine is stopped
	/// either way.
	/// </summary>
	public void StopLoading()
	{
		if (this.loadingPanel != null)
		{
			this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(24004)) != 0);
			this.loadingPanel.localPosition = this.hiddenPosition;
		}
		base.StopCoroutine(this.loadingCoroutineName);
	}
	
	/// <summary>
	/// Stops loading first, then shows the error panel, plays its named animation and sets the
	/// text.
	/// </summary>
	public void NetworkError(string desc)
	{
		this.StopLoading();
		this.errorPanel.localPosition = this.shownPosition;
		this.errorPanel.gameObject.GetComponent<Animation>().Play(j.PaneLoader.ShowForm(27489));
		this.errorLabel.text = desc;
	}
	
	/// <summary>
	/// Hands desc and xmlError to ShortTimeMessage on a named object; this popup's error panel is
	/// not shown. If that object is absent, nothing happens beyond StopLoading.
	/// </summary>
	public void NetworkError(string desc, string xmlError)
	{
		this.StopLoading();
		GameObject gameObject = GameObject.Find(j.PaneLoader.ShowForm(27508));
		if (gameObject != null)
		{
			ShortTimeMessage component = gameObject.GetComponent<ShortTimeMessage>();
			component.OpenNetworkError(desc, xmlError);
		}
	}
	
	/// <summary>
	/// Same steps as ClosePopup: stop loading, set the shadow, hide the error panel and set the
	/// root state.
	/// </summary>
	public void DownloadComplete()
	{
		this.StopLoading();
		this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(24008)) != 0);
		this.errorPanel.localPosition = this.hiddenPosition;
		this.popupRoot.SetActiveRecursively(System.Convert.ToInt32(j.SelectionStream.ShowForm(24012)) != 0);
	}
	
	private void ClosePopup()
	{
		this.shadow.gameObject.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(24016)) != 0);
		this.errorPanel.localPosition = this.hiddenPosition;
		this.popupRoot.SetActiveRecursively(System.Convert.ToInt32(j.SelectionStream.ShowForm(24020)) != 0);
	}
}
