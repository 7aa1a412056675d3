/*
 * Drives a download and loading screen. Awake finds the scene's UI objects by name, gives
 * DownProgress a reference to this instance, and picks the face texture from GlobalData.isDownload
 * and whether a resource loads. Each frame, Update copies DownProgress's message and percent into
 * labels. Start runs a coroutine that turns the loading image in steps while no popup is shown.
 * ShowUpdateImage separately reveals the ipod object and starts the dot animation. Both coroutines
 * loop forever and stop only with the behaviour's coroutines or its destruction.
 */
using UnityEngine;
using System.Collections;

public class ImageProcessor : MonoBehaviour {
	private UISlicedSprite faceSprite;		//テクスチャ以前のロード用スプライト画像
	private GameObject faceSpritePoly;		//faceSpriteの３Ｄポリゴンオブジェクト
	private DownProgress downProgress;		//DOWNLOADゲージ用
	private UILabel downProgressPercent;		//DOWNLOADの進捗%割合テキスト
	private UITexture faceTexture;			//ダウンロードした画像ファイル表示用
	private UISlicedSprite blackWindow;		//画面黒枠。
	private UILabel warning;				//画像DL警告テキスト
	private UISlicedSprite hukidashi;		//吹き出し。
	public UILabel userDataCount;
	private GameObject ipodGameObject;

	/// <summary>
	/// GameObject.Find returns only active objects and gives null for a missing one, so every named
	/// object must exist and be active here or GetComponent throws.
	/// </summary>
	private void Awake() {
		faceSprite = GameObject.Find(j.PaneLoader.ShowForm(45686)).GetComponent<UISlicedSprite>();
		faceSpritePoly = GameObject.Find(j.PaneLoader.ShowForm(45791));
		downProgress = GameObject.Find(j.PaneLoader.ShowForm(45872)).GetComponent<DownProgress>();
		downProgress.ImageProc = this;
		downProgressPercent = GameObject.Find(j.PaneLoader.ShowForm(45897)).GetComponent<UILabel>();
		warning = GameObject.Find(j.PaneLoader.ShowForm(45990)).GetComponent<UILabel>();
		hukidashi = GameObject.Find(j.PaneLoader.ShowForm(46144)).GetComponent<UISlicedSprite>();
		hukidashi.enabled = (j.SelectionStream.ShowForm(32096) != 0);
		userDataCount = GameObject.Find(j.PaneLoader.ShowForm(46312)).GetComponent<UILabel>();
		faceTexture = GameObject.Find(j.PaneLoader.ShowForm(46458)).GetComponent<UITexture>();
		blackWindow = GameObject.Find(j.PaneLoader.ShowForm(46575)).GetComponent<UISlicedSprite>();
		ipodGameObject = GameObject.Find(j.PaneLoader.ShowForm(46707));
		ipodGameObject.SetActiveRecursively(j.SelectionStream.ShowForm(32100) != 0);

		// A new material is built from GlobalData.faceSpriteMaterial, so setting mainTexture below
		// changes only this copy and leaves the shared material as it is.
		Material material = new Material(GlobalData.faceSpriteMaterial);
		material.mainTexture = Resources.Load(j.PaneLoader.ShowForm(46758)) as Texture2D;
		faceTexture.color = new Color(j.SelectionStream.gpp(32104), j.SelectionStream.gpp(32108), j.SelectionStream.gpp(32112), j.SelectionStream.gpp(32116));

		// There are three outcomes. A matching isDownload gives the first resource with one tint.
		// Otherwise the second resource is shown at white. If that resource fails to load, the
		// code falls back to the first resource with a third tint.
		if ( GlobalData.isDownload == j.SelectionStream.ShowForm(32120)) {
			material.mainTexture = Resources.Load(j.PaneLoader.ShowForm(46758)) as Texture2D;
			faceTexture.color = new Color(j.SelectionStream.gpp(32124), j.SelectionStream.gpp(32128), j.SelectionStream.gpp(32132), j.SelectionStream.gpp(32136));
		}
		else {
			material.mainTexture = Resources.Load(j.PaneLoader.ShowForm(46813)) as Texture2D;
			faceTexture.color = Color.white;

			// Resources.Load returns null for a missing asset, and the as cast also yields null
			// for a non-texture, so both cases reach the fallback.
			if (material.mainTexture == null) {
				material.mainTexture = Resources.Load(j.PaneLoader.ShowForm(46758)) as Texture2D;
				faceTexture.color = new Color(j.SelectionStream.gpp(32140), j.SelectionStream.gpp(32144), j.SelectionStream.gpp(32148), j.SelectionStream.gpp(32152));
			}
		}

		// The material is assigned last, so whichever branch won above is the one shown.
		faceTexture.material = material;
	}

	void Start () {
		StartCoroutine (RotateLoadingImage());
	}
	
	void Update () {
		// A null or empty message leaves the warning and bubble as they are; only a non-empty
		// message shows them. The percent label refreshes every frame regardless.
		if (downProgress.progressMessage != null) {
			//もし、ダウンロードで警告を飛ばされたら。
			if (downProgress.progressMessage != string.Empty) {
				hukidashi.enabled = (j.SelectionStream.ShowForm(32156) != 0);
				warning.text = downProgress.progressMessage;
			}
		}
		downProgressPercent.text = downProgress.progressPer.ToString() + j.PaneLoader.ShowForm(4127);
	}

	public void ShowUpdateImage() {
		ipodGameObject.SetActiveRecursively(j.SelectionStream.ShowForm(32160) != 0);
		StartCoroutine (UpdateDotImage());
	}

	//------------------------------------Coroutine Method
	public IEnumerator RotateLoadingImage() {
		// z gathers frame time between waits. Once z passes a threshold, it resets and rotate
		// drops by a fixed step, so the image turns in steps rather than smoothly.
		float z = j.SelectionStream.gpp(124627);
		float rotate = j.SelectionStream.gpp(124631);
		while (true) {
			yield return new WaitForSeconds(j.SelectionStream.gpp(124635));
			// While the popup is shown, the timer and angle are both frozen. When faceSpritePoly
			// is null, the angle still advances but nothing is moved.
			if (true != downProgress.stMessage.isPopup()) {
				z += Time.deltaTime;
				if (z > j.SelectionStream.gpp(124643)) {
					z = j.SelectionStream.gpp(124647);
					rotate -= j.SelectionStream.gpp(124651);
					if (faceSpritePoly != null) {
						faceSpritePoly.transform.localEulerAngles = new Vector3(j.SelectionStream.gpp(124655), j.SelectionStream.gpp(124659), rotate);
					}
				}
			}
		}
	}

	public IEnumerator UpdateDotImage() {
		Transform dotGroup = GameObject.Find(j.PaneLoader.ShowForm(184440)).transform;
		Transform[] dots = new Transform[j.SelectionStream.ShowForm(124683)];
 
		for (int i=j.SelectionStream.ShowForm(124687); i<dotGroup.GetChildCount();) {
			Transform child = dotGroup.GetChild(i);
			// Each child's name is parsed as its slot. Names must be integers inside the bounds of
			// dots, or int.Parse or the array store throws.
			int childLock = int.Parse(child.name);
			dots[childLock] = child;
			i += j.SelectionStream.ShowForm(124691);
		}

		// Each cycle stops every dot and resets its scale. It then plays the dots one by one with
		// a pause between them, and waits once more before it repeats.
		while (true) {
			for (int i=j.SelectionStream.ShowForm(124695); i<j.SelectionStream.ShowForm(124715); i += j.SelectionStream.ShowForm(124711)) {
				dots[i].animation.Stop();
				dots[i].localScale = new Vector3(j.SelectionStream.gpp(124699), j.SelectionStream.gpp(124703), j.SelectionStream.gpp(124707));
			}

			for (int i=j.SelectionStream.ShowForm(124719); i<j.SelectionStream.ShowForm(124735); i += j.SelectionStream.ShowForm(124731)) {
				dots[i].animation.Play();
				yield return new WaitForSeconds(j.SelectionStream.gpp(124723));
			}
			yield return new WaitForSeconds(j.SelectionStream.gpp(124739));
		}
	}
}
