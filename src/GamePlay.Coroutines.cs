using UnityEngine;
using System.Collections;
using System;
using System.IO;

public partial class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Loads the "Selected" image and then the "Background" image for bannerId, one after the
	/// other, so the second request starts only when the first has finished. For bannerId "7" the
	/// cache paths end in "Selected7.png" and "Background7.png".
	/// </summary>
	public IEnumerator SaveDetails(string bannerId)
	{
		Shader shader = Shader.Find("Sprite/Background/Texture");
		string text = GlobalData.rootDataPath + "/Development2/DataCommon/Banner/Selected" + bannerId + ".png";
		string text2 = GlobalData.resourceSvrURI + "/Development2/DataCommon/Banner/Selected" + bannerId + ".png";
		string text3 = GlobalData.rootDataPath + "/Development2/DataCommon/Banner/Background" + bannerId + ".png";
		string text4 = GlobalData.resourceSvrURI + "/Development2/DataCommon/Banner/Background" + bannerId + ".png";
		FileInfo fileInfo = new FileInfo(text);
		WWW www;
		if (fileInfo.Exists)
		{
			www = new WWW("file://" + text);
			yield return www;
		}
		else
		{
			www = new WWW(text2);
			yield return www;
			// The save runs after the yield, so the request has finished before its result is
			// written to the cache path.
			UIRoulette.SaveFileWWW(text, www);
		}
		FileInfo fileInfo2 = new FileInfo(text3);
		WWW www2;
		if (fileInfo2.Exists)
		{
			www2 = new WWW("file://" + text3);
			yield return www2;
		}
		else
		{
			www2 = new WWW(text4);
			yield return www2;
			UIRoulette.SaveFileWWW(text3, www2);
		}
		// Both images are applied only when timerMap carries a ParticleSystem; without one, both
		// loads and cache writes still happen but nothing is shown.
		ParticleSystem component = this.timerMap.GetComponent<ParticleSystem>();
		if (component != null)
		{
			// Each image is checked on its own, so a failed Selected load does not stop the
			// Background image from being applied.
			if (www != null && www.error == null && www.texture != null)
			{
				Material material = new Material(shader);
				material.mainTexture = www.texture;
				component.renderer.material = material;
			}
			if (www2 != null && www2.error == null && www2.texture != null)
			{
				// The ratio ewj / ewk is enlarged by 12 percent and used for x and y, with z kept
				// at 1; a ratio of 1.5 gives a scale of 1.68.
				float num = this.ewj / this.ewk * 1.12f;
				this.addressDisposed.transform.localScale = new Vector3(num, num, 1f);
				// A new UITexture is added on each successful call, so calling this again on the
				// same object adds another component.
				UITexture uitexture = this.addressDisposed.AddComponent<UITexture>();
				Material material2 = new Material(shader);
				material2.mainTexture = www2.texture;
				uitexture.material = material2;
			}
		}
	}

	/// <summary>
	/// Same cache-or-download step as the Selected image in SaveDetails, but the material goes onto
	/// the caller's UITexture, which must be non-null when the load succeeds.
	/// </summary>
	private IEnumerator _ReleaseResultRunnable(string bannerId, UITexture texture)
	{
		Shader shader = Shader.Find("Sprite/Background/Texture");
		string dataPath = GlobalData.rootDataPath + "/Development2/DataCommon/Banner/Selected" + bannerId + ".png";
		string streamingAssetsPath = GlobalData.resourceSvrURI + "/Development2/DataCommon/Banner/Selected" + bannerId + ".png";
		FileInfo fileInfo = new FileInfo(dataPath);
		WWW www;
		if (fileInfo.Exists)
		{
			www = new WWW("file://" + dataPath);
			yield return www;
		}
		else
		{
			www = new WWW(streamingAssetsPath);
			yield return www;
			UIRoulette.SaveFileWWW(dataPath, www);
		}
		if (www != null && www.error == null && www.texture != null)
		{
			Material material = new Material(shader);
			material.mainTexture = www.texture;
			texture.material = material;
		}
	}

	/// <summary>
	/// Timed result sequence: after 0.25 s it starts the playCamera_parts animation, esu and a
	/// voice. After a further 0.75 s it fills and recolors the labels, then starts
	/// PlayCamera3_2_parts and hides the music sprite.
	/// </summary>
	private IEnumerator _CompletePositionCurve()
	{
		yield return new WaitForSeconds(0.25f);
		GameObject gameObject = GameObject.Find("playCamera_parts");
		if (gameObject != null)
		{
			gameObject.GetComponent<Animation>().Play();
			this.esu.Play();
			// The character is switched to MENU_READY only when exx equals 990 and epg is set.
			if (this.exx == 990)
			{
				if (this.epg)
				{
					this.epg.GetComponent<CharacterData>().SetAnimationState(EAniState.MENU_READY);
				}
			}
			GlobalMusicManager.Instance.OpenVoice(eVOICE.GRUDGE, 1.5f);
		}
		yield return new WaitForSeconds(0.75f);
		// gameObject comes from the lookup above. If "playCamera_parts" was not found, this branch
		// is skipped.
		if (this.eze > 0 && gameObject != null)
		{
			// The result is used without a null check, so a "Labels" child must exist under
			// playCamera_parts when eze is above zero.
			Transform labels = ProfileBox.FindChildObject(gameObject.transform, "Labels");
			Color startColor = new Color32(255, 255, 255, 255);
			Color endColor = new Color32(255, 220, 0, 255);
			for (int i = 0; i < labels.GetChildCount(); i++)
			{
				UILabel label = labels.GetChild(i).GetComponent<UILabel>();
				if (label != null)
				{
					label.enabled = true;
					// Only the child named "LabelNumber" gets the eze value as text; the other
					// labels keep their text and are only enabled and recolored.
					if (label.name == "LabelNumber")
					{
						label.text = this.eze.ToString();
					}
					// Each label is reset to opaque white before the target color is handed to
					// UIColorChange, and every child with a UILabel must also carry UIColorChange.
					label.color = startColor;
					label.GetComponent<UIColorChange>().SetChangeColor(endColor, 0.5f);
				}
			}
		}
		// gameObject is reused for the later lookups; each object that is not found is skipped.
		gameObject = GameObject.Find("PlayCamera3_2_parts");
		if (gameObject != null)
		{
			gameObject.GetComponent<Animation>().Play();
		}
		gameObject = GameObject.Find("playCamera_parts_music");
		if (gameObject != null)
		{
			gameObject.GetComponent<UISprite>().enabled = false;
		}
	}

	private IEnumerator _ResetFadeRunnable()
	{
		// After half a second, ezn is set to 1.
		yield return new WaitForSeconds(0.5f);
		this.ezn = 1f;
	}

	/// <summary>
	/// Releases sound assets first, then unloads the epb bundle with its loaded objects and
	/// destroys the objects kept from it. Passing true to DestroyImmediate allows asset objects to
	/// be destroyed, not only scene instances.
	/// </summary>
	private IEnumerator _SaveObjectRunnable()
	{
		this.ReleaseResultSoundAsset();
		UnityEngine.Object.DestroyImmediate(this.epa, true);
		if (this.epb != null)
		{
			this.epb.Unload(true);
			this.epb = null;
			UnityEngine.Object.DestroyImmediate(this.eym, true);
			UnityEngine.Object.DestroyImmediate(this.firstUserData, true);
			UnityEngine.Object.DestroyImmediate(this.categoryHandle, true);
			UnityEngine.Object.DestroyImmediate(this.userDataSet, true);
			UnityEngine.Object.DestroyImmediate(this.addressInstance, true);
			UnityEngine.Object.DestroyImmediate(this.previousMessage, true);
			if (this.nameHandle != null)
			{
				UnityEngine.Object.DestroyImmediate(this.nameHandle, true);
			}
		}
		if (this.fag != null)
		{
			this.fag.ReleaseAsset();
		}
		// The renderers' materials are separate objects, so they are destroyed before the objects
		// that hold them.
		UnityEngine.Object.DestroyImmediate(this.evg.material, true);
		UnityEngine.Object.DestroyImmediate(this.evh.material, true);
		UnityEngine.Object.DestroyImmediate(this.evi.material, true);
		UnityEngine.Object.DestroyImmediate(this.evj, true);
		UnityEngine.Object.DestroyImmediate(this.evg, true);
		UnityEngine.Object.DestroyImmediate(this.evh, true);
		UnityEngine.Object.DestroyImmediate(this.evi, true);
		UnityEngine.Object.DestroyImmediate(this.evj, true);
		// Clearing these references lets Resources.UnloadUnusedAssets and the garbage collector
		// reclaim what they pointed to.
		this.erm = null;
		this.ern = null;
		this.eqr = null;
		this.eqt = null;
		this.equ = null;
		this.eqv = null;
		this.eqw = null;
		this.eqx = null;
		this.eqy = null;
		this.eqz = null;
		this.era = null;
		this.erb = null;
		this.erc = null;
		this.erd = null;
		this.ere = null;
		this.erf = null;
		this.erg = null;
		this.erh = null;
		this.eri = null;
		this.erj = null;
		this.erk = null;
		this.erl = null;
		this.reasonInstance = null;
		this.versionInstance = null;
		this.parentOptions = null;
		this.erq.Clear();
		this.err.Clear();
		// Only the first ery entries of ers, eru, erv and erw are destroyed, so ery must not
		// exceed the length of any of the four arrays.
		for (int i = 0; i < this.ery; i++)
		{
			UnityEngine.Object.DestroyImmediate(this.ers[i], true);
			UnityEngine.Object.DestroyImmediate(this.eru[i], true);
			UnityEngine.Object.DestroyImmediate(this.erv[i], true);
			UnityEngine.Object.DestroyImmediate(this.erw[i], true);
		}
		UnityEngine.Object.DestroyImmediate(this.sessionMap, true);
		UnityEngine.Object.DestroyImmediate(this.idHandle, true);
		UnityEngine.Object.DestroyImmediate(this.versionCount, true);
		UnityEngine.Object.DestroyImmediate(this.lockID, true);
		UnityEngine.Object.DestroyImmediate(this.previousData, true);
		UnityEngine.Object.DestroyImmediate(this.nextLine, true);
		UnityEngine.Object.DestroyImmediate(this.messageMap, true);
		UnityEngine.Object.DestroyImmediate(this.keywordsInitialized, true);
		UnityEngine.Object.DestroyImmediate(this.urlCollection, true);
		UnityEngine.Object.DestroyImmediate(this.dataInstance, true);
		UnityEngine.Object.DestroyImmediate(this.parentPropStore, true);
		UnityEngine.Object.DestroyImmediate(this.childTimer, true);
		UnityEngine.Object.DestroyImmediate(this.windowHeader, true);
		UnityEngine.Object.DestroyImmediate(this.currentAddress, true);
		UnityEngine.Object.DestroyImmediate(this.rootLock, true);
		UnityEngine.Object.DestroyImmediate(this.propStoreEnabled, true);
		UnityEngine.Object.DestroyImmediate(this.valuesHeader, true);
		UnityEngine.Object.DestroyImmediate(this.childLine, true);
		UnityEngine.Object.DestroyImmediate(this.parentColor, true);
		UnityEngine.Object.DestroyImmediate(this.cancelHandle, true);
		UnityEngine.Object.DestroyImmediate(this.pathID, true);
		UnityEngine.Object.DestroyImmediate(this.captionPosition, true);
		UnityEngine.Object.DestroyImmediate(this.propStoreCache, true);
		UnityEngine.Object.DestroyImmediate(this.valuesToken, true);
		UnityEngine.Object.DestroyImmediate(this.previousColor, true);
		UnityEngine.Object.DestroyImmediate(this.idAvailable, true);
		UnityEngine.Object.DestroyImmediate(this.sessionMap, true);
		UnityEngine.Object.DestroyImmediate(this.lineMap, true);
		this.ers = null;
		this.eru = null;
		this.erv = null;
		this.erw = null;
		UnityEngine.Object.DestroyImmediate(this.reasonDisposed, true);
		UnityEngine.Object.DestroyImmediate(this.sessionHandle, true);
		UnityEngine.Object.DestroyImmediate(this.previousWrapper, true);
		UnityEngine.Object.DestroyImmediate(this.idID, true);
		this.esn = null;
		this.eso = null;
		this.esp = null;
		if (this.esv != null)
		{
			UnityEngine.Object.DestroyImmediate(this.esv, true);
		}
		if (this.eto != null)
		{
			// eto may hold empty slots, so each element is checked before it is destroyed.
			for (int j = 0; j < this.eto.Length; j++)
			{
				if (this.eto[j] != null)
				{
					UnityEngine.Object.DestroyImmediate(this.eto[j], true);
				}
			}
		}
		UnityEngine.Object.DestroyImmediate(this.esq, true);
		UnityEngine.Object.DestroyImmediate(this.esr, true);
		UnityEngine.Object.DestroyImmediate(this.ess, true);
		UnityEngine.Object.DestroyImmediate(this.est, true);
		UnityEngine.Object.DestroyImmediate(this.esu, true);
		UnityEngine.Object.DestroyImmediate(this.esw, true);
		UnityEngine.Object.DestroyImmediate(this.esx, true);
		UnityEngine.Object.DestroyImmediate(this.esz, true);
		UnityEngine.Object.DestroyImmediate(this.esy, true);
		UnityEngine.Object.DestroyImmediate(this.eta, true);
		UnityEngine.Object.DestroyImmediate(this.etb, true);
		UnityEngine.Object.DestroyImmediate(this.ete, true);
		UnityEngine.Object.DestroyImmediate(this.etf, true);
		UnityEngine.Object.DestroyImmediate(this.etg, true);
		UnityEngine.Object.DestroyImmediate(this.eth, true);
		UnityEngine.Object.DestroyImmediate(this.eti, true);
		UnityEngine.Object.DestroyImmediate(this.etj, true);
		UnityEngine.Object.DestroyImmediate(this.etd, true);
		UnityEngine.Object.DestroyImmediate(this.etk, true);
		UnityEngine.Object.DestroyImmediate(this.etv, true);
		this.currentLog = null;
		// etr must be non-null here, since Clear is called before the field is nulled.
		this.etr.Clear();
		this.etr = null;
		this.fgr.material = null;
		this.fgq = null;
		// Runs after every reference above is cleared, so the released objects count as unused.
		// The forced collection and the wait for finalizers then free the managed side.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		// 0.033333335 s is one frame at 30 fps, giving the unload a frame before auto-rotate is
		// turned back on.
		yield return new WaitForSeconds(0.033333335f);
		GlobalData.SetAutoRotate(true);
	}

	private IEnumerator _CheckDevicePropertiesRunnable()
	{
		// Ends at once unless queryToken has reached eso.duration. In that case the timer is reset
		// to 0 and an export starts when eue has reached eug or ewo is false.
		if (this.queryToken >= this.eso.duration)
		{
			this.queryToken = 0f;
			if (this.eue >= this.eug || !this.ewo)
			{
				// The score sent is eue + fap. int.Parse throws a FormatException if ewr is not an
				// integer, and fgi and fgj are cast to 16-bit values.
				this.ewp.ExportReplayToServer(int.Parse(this.ewr), this.GetRecord_PlayParam(), this.eue + this.fap, this.euj, this.euo, this.eum, this.eul, this.euk, this.eun, this.ewq, (short)this.fgi, (short)this.fgj, this.fgg, this.fgh);
			}
			// Polls every 50 ms until ewp.exportDone is set. This also waits when no export was started
			// in this call, so nothing ends the loop unless exportDone is set elsewhere.
			while (!this.ewp.exportDone)
			{
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
}
