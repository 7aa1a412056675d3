/*
 * Drives a loading overlay built from child objects found by name: a background texture, a
 * spinning sprite, an input blocker, a text backdrop and a message label. Each Net_LoadingON
 * variant sets a subset of those parts, sets isLoading, raises loadingCount and starts
 * RotateLoadingImage by its stored name. Net_LoadingOFF resets every part, clears the timers and
 * the download fields, and stops that coroutine. RotateLoadingImage is the shared ticker: it spins
 * the sprite, writes download progress into the label and lifts the input blocker once the
 * deadline from SetNetInputOnTime passes. Net_Download fetches and unzips a file under the overlay
 * and reports the result through funcCompleted.
 */
using UnityEngine;
using System.Collections;
using SharpZip;

public class NetLoadScript : MonoBehaviour
{
	public UITexture backgroundTexture;
	public UISlicedSprite loadingSprite;
	public GameObject inputBlocker;
	public GameObject loadingPanel;
	private UISlicedSprite textBackground;
	public UILabel messageLabel;
	public bool isLoading;
	public GameObject loadingObject;
	public float loadStartTime;
	/// <summary>
	/// Absolute Time.time deadline set by SetNetInputOnTime; the rotate loop compares against it on
	/// every tick.
	/// </summary>
	public float inputOnTime;
	/// <summary>
	/// When it differs from the compared value, the next RotateLoadingImage run waits this many
	/// seconds before ticking. Only Net_LoadingON_DelayTime sets it.
	/// </summary>
	public float delayTime;
	/// <summary>
	/// Every Net_LoadingON variant raises this count, and nothing shown here lowers it, including
	/// Net_LoadingOFF.
	/// </summary>
	public int loadingCount;
	/// <summary>
	/// CoProc_Download sets this while a fetch runs so the rotate loop can read its progress.
	/// Net_LoadingOFF sets it back to null.
	/// </summary>
	private WWW downloadWWW;
	private string downloadMessage;
	/// <summary>
	/// StartCoroutine and StopCoroutine both use this name, so it must name a coroutine on this
	/// component. Stopping by name ends every instance that was started this way.
	/// </summary>
	private string rotateCoroutineName = j.PaneLoader.ShowForm(26225);
	
	
	private void Awake()
	{
		// Each part is looked up as this object's name plus a suffix, so the scene names must
		// match. GetComponent is called on the result without a check.
		this.backgroundTexture = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(25863)).GetComponent<UITexture>();
		this.loadingSprite = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(25930)).GetComponent<UISlicedSprite>();
		this.inputBlocker = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(25993));
		this.textBackground = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(26044)).GetComponent<UISlicedSprite>();
		this.messageLabel = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(26107)).GetComponent<UILabel>();
		this.loadingPanel = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(26180));
		this.loadingObject = GameObject.Find(base.gameObject.name + j.PaneLoader.ShowForm(12648));
		this.backgroundTexture.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23692)) != 0);
		this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23696)) != 0);
		this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23700)) != 0);
		this.textBackground.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23704)) != 0);
		this.messageLabel.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23708)) != 0);
		this.isLoading = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23712)) != 0);
		// Width over height, e.g. 1920 by 1080 gives about 1.78, so the blocker's x scale follows
		// the screen shape.
		float aspect = (float)Screen.width / (float)Screen.height;
		float scaleX = aspect * j.SelectionStream.gpp(23716);
		this.inputBlocker.transform.localScale = new Vector3(scaleX * j.SelectionStream.gpp(23720), j.SelectionStream.gpp(23724), j.SelectionStream.gpp(23728));
	}
	
	/// <summary>
	/// The loop has no exit, so the coroutine runs until it is stopped by name. Each ON call starts
	/// another instance without stopping the last, so several instances can tick at once until
	/// Net_LoadingOFF.
	/// </summary>
	public IEnumerator RotateLoadingImage()
	{
		this.loadStartTime = Time.time;
		// This runs only when a delay was set. After the wait the sprite is set if it is still
		// off, and delayTime is reset so that later runs tick at once.
		if (this.delayTime != j.SelectionStream.gpp(123983))
		{
			yield return new WaitForSeconds(this.delayTime);
			if (!this.loadingSprite.enabled)
			{
				this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(123991)) != 0);
			}
			this.delayTime = j.SelectionStream.gpp(123995);
		}
		while (true)
		{
			yield return new WaitForSeconds(j.SelectionStream.gpp(123999));
			if (this.downloadWWW != null)
			{
				int percent = (int)(this.downloadWWW.progress * j.SelectionStream.gpp(124007));
				this.messageLabel.text = this.downloadMessage.Replace(j.PaneLoader.ShowForm(23145), percent.ToString() + j.PaneLoader.ShowForm(4127));
			}
			// The angle comes from Time.time rather than a counter, so every running instance
			// writes the same angle and the spin rate does not depend on the tick interval.
			int angle = (int)(Time.time * j.SelectionStream.gpp(124011));
			angle *= System.Convert.ToInt32(j.SelectionStream.ShowForm(124015));
			if (this.loadingSprite != null)
			{
				this.loadingSprite.transform.localEulerAngles = new Vector3(j.SelectionStream.gpp(124019), j.SelectionStream.gpp(124023), (float)angle);
			}
			// Fires once per deadline: it needs a set deadline, an active blocker and a passed
			// time. It then clears inputOnTime so the check does not repeat.
			if (this.inputOnTime != j.SelectionStream.gpp(124027) && this.inputBlocker.active && this.inputOnTime < Time.time)
			{
				this.inputOnTime = j.SelectionStream.gpp(124031);
				this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(124035)) != 0);
			}
		}
	}
	
	/// <summary>
	/// Full overlay: the state of every part is set before the coroutine starts.
	/// </summary>
	public void Net_LoadingON()
	{
		this.backgroundTexture.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23732)) != 0);
		this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23736)) != 0);
		this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23740)) != 0);
		this.textBackground.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23744)) != 0);
		this.messageLabel.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23748)) != 0);
		this.isLoading = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23752)) != 0);
		base.StartCoroutine(this.rotateCoroutineName);
		this.loadingCount += System.Convert.ToInt32(j.SelectionStream.ShowForm(23756));
	}
	
	/// <summary>
	/// Text variant: it moves the panel, sets the label to msg and sets its backdrop.
	/// backgroundTexture is left as it was.
	/// </summary>
	public void Net_LoadingONText(string msg)
	{
		this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23760)) != 0);
		this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23764)) != 0);
		this.loadingPanel.transform.localPosition = new Vector3(j.SelectionStream.gpp(23768), j.SelectionStream.gpp(23772), j.SelectionStream.gpp(23776));
		this.messageLabel.text = msg;
		this.textBackground.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23780)) != 0);
		this.messageLabel.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23784)) != 0);
		this.isLoading = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23788)) != 0);
		base.StartCoroutine(this.rotateCoroutineName);
		this.loadingCount += System.Convert.ToInt32(j.SelectionStream.ShowForm(23792));
	}
	
	/// <summary>
	/// The text is changed only while isLoading is set; otherwise the call does nothing.
	/// </summary>
	public void Net_LoadingSetText(string msg)
	{
		if (this.isLoading)
		{
			this.loadingPanel.transform.localPosition = new Vector3(j.SelectionStream.gpp(23796), j.SelectionStream.gpp(23800), j.SelectionStream.gpp(23804));
			this.messageLabel.text = msg;
			this.textBackground.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23808)) != 0);
			this.messageLabel.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23812)) != 0);
		}
	}
	
	/// <summary>
	/// Resets every part, the panel position, the start time, the deadline and the download fields,
	/// then stops all RotateLoadingImage instances by name.
	/// </summary>
	public void Net_LoadingOFF()
	{
		this.backgroundTexture.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23816)) != 0);
		this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23820)) != 0);
		this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23824)) != 0);
		this.textBackground.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23828)) != 0);
		this.messageLabel.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23832)) != 0);
		this.loadingPanel.transform.localPosition = Vector3.zero;
		this.isLoading = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23836)) != 0);
		this.loadStartTime = j.SelectionStream.gpp(23840);
		this.inputOnTime = j.SelectionStream.gpp(23844);
		this.downloadWWW = null;
		this.downloadMessage = null;
		base.StopCoroutine(this.rotateCoroutineName);
	}
	
	/// <summary>
	/// Touches only the sprite, the blocker and isLoading, so the background and the text keep
	/// their current state.
	/// </summary>
	public void Net_LoadingON_White()
	{
		this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23848)) != 0);
		this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23852)) != 0);
		this.isLoading = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23856)) != 0);
		base.StartCoroutine(this.rotateCoroutineName);
		this.loadingCount += System.Convert.ToInt32(j.SelectionStream.ShowForm(23860));
	}
	
	/// <summary>
	/// delayTime is assigned before StartCoroutine because the coroutine reads it on its first
	/// step.
	/// </summary>
	public void Net_LoadingON_DelayTime(float fTime)
	{
		this.inputBlocker.active = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23864)) != 0);
		this.isLoading = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23868)) != 0);
		this.loadingSprite.enabled = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23872)) != 0);
		this.delayTime = fTime;
		base.StartCoroutine(this.rotateCoroutineName);
		this.loadingCount += System.Convert.ToInt32(j.SelectionStream.ShowForm(23876));
	}
	
	/// <summary>
	/// Returns the seconds since RotateLoadingImage recorded its start, e.g. a start of 12.5 and a
	/// current time of 15.0 give 2.5. While loadStartTime equals the compared value, the fixed
	/// fallback is returned instead.
	/// </summary>
	public float GetNetloadTime()
	{
		if (this.loadStartTime != j.SelectionStream.gpp(23880))
		{
			return Time.time - this.loadStartTime;
		}
		return j.SelectionStream.gpp(23884);
	}
	
	/// <summary>
	/// Turns a relative delay into an absolute deadline, e.g. Time.time 10 plus 3 gives 13.
	/// </summary>
	public void SetNetInputOnTime(float fSec)
	{
		this.inputOnTime = Time.time + fSec;
	}
	
	public void Net_LoadingPosition(float x, float y)
	{
		this.loadingPanel.transform.localPosition = new Vector3(x, y, j.SelectionStream.gpp(23888));
	}
	
	/// <summary>
	/// The overlay goes up before the coroutine starts, so msg shows during the first wait.
	/// </summary>
	public void Net_Download(string path, string localPath, string msg, NetLoadScript.funcCompleted func)
	{
		this.Net_LoadingONText(msg);
		base.StartCoroutine(this.CoProc_Download(path, localPath, msg, func));
	}
	
	private IEnumerator CoProc_Download(string path, string localPath, string msg, NetLoadScript.funcCompleted func)
	{
		// Both the path and the URL are built by plain concatenation, so localPath and path must
		// carry any separators themselves.
		string localFile = GlobalData.rootDataPath + localPath;
		string url = GlobalData.resourceSvrURI + path;
		WWW www = null;
		// Keeps its initial value unless the save-and-unzip branch runs, and that value is what
		// func receives on failure.
		bool completed = (System.Convert.ToInt32(j.SelectionStream.ShowForm(124059)) != 0);
		yield return new WaitForSeconds(j.SelectionStream.gpp(124063));
		www = new WWW(url);
		// The WWW is published only after it is created; from here on the rotate loop shows its
		// progress.
		this.downloadWWW = www;
		this.downloadMessage = msg;
		// Suspends the coroutine until the request finishes or fails.
		yield return www;
		if (www != null)
		{
			if (www.error == null)
			{
				this.downloadMessage = msg.Replace(j.PaneLoader.ShowForm(23145), j.PaneLoader.ShowForm(184228));
				UIRoulette.SaveFileWWW(localFile, www);
				// The extraction folder is localFile cut just after the last occurrence of a
				// marker string, shifted by an offset. LastIndexOf gives -1 when the marker is
				// absent.
				string extractFolder = localFile.Remove(localFile.LastIndexOf(j.PaneLoader.ShowForm(6073)) + System.Convert.ToInt32(j.SelectionStream.ShowForm(124075)));
				ZipManager.UnZipFiles(localFile, extractFolder, null, ((System.Convert.ToInt32(j.SelectionStream.ShowForm(124079))) != 0 ? true : false));
				completed = (System.Convert.ToInt32(j.SelectionStream.ShowForm(124083)) != 0);
			}
		}
		yield return new WaitForSeconds(j.SelectionStream.gpp(124087));
		// The overlay comes down before func runs, so the callback sees the download fields
		// already null and may raise a new overlay.
		this.Net_LoadingOFF();
		if (func != null)
		{
			func(completed);
		}
	}
	
	/// <summary>
	/// Receives whether the file was saved and unzipped.
	/// </summary>
	public delegate void funcCompleted(bool bCompleted);
}
