/*
 * Runs a wheel screen: a touch spins the wheel, it slows onto a fixed slot, then the won item and
 * a storage panel appear before control goes back to GamePlay. Awake caches scene objects, fills
 * labels and point marks from static fields and fits the selector to the screen ratio. Start
 * rebuilds the static item list, starts loading item materials and sounds from asset bundles, and
 * hands itself to GamePlay. Update drives the idle, play and stop states, and BtnProcess routes
 * the spin and pad buttons. Materials and clips sit in dictionaries keyed by URL and clip name,
 * and the lookups give null or false on a miss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class UIRoulette : MonoBehaviour
{
	/// <summary>
	/// Update acts only in PLAY and STOP; TouchWheel leaves IDLE only while accRotationSum is zero.
	/// </summary>
	private const int STATUS_IS_IDLE = 0;
	private const int STATUS_IS_PLAY = 1;
	private const int STATUS_IS_STOP = 2;

	private const string BTNNAME_SPIN = "Btn_Spin";
	private const string BTNNAME_PAD = "Btn_Pad";

	private const string POINT_MARK_NAME = "WheelGift_PointAni_";

	/// <summary>
	/// Slots on the wheel; each spans 360 / 6 = 60 degrees in GetStopAngle and in the slow-down
	/// floor.
	/// </summary>
	private const int ROULETTE_COUNT = 6;
	/// <summary>
	/// Seconds a spin may run at full speed before Update stops it by itself.
	/// </summary>
	private const float WHEEL_SHOW_TIME = 5.0f;

	private const string LOAD_ASSETBUNDLE_BGM_NAME = "Roulette_Sound.unity3d";
	private const string ROULETTE_SOUND_BGM = "Roulette_BGM";

	private GamePlay gamePlay;
	private Transform transRoulette;
	/// <summary>
	/// Degrees turned since load; it is never reset, so a nonzero value marks the wheel as already
	/// spun.
	/// </summary>
	private float accRotationSum;
	private float rotateSpeed;
	private Animation animRoulette;
	private GameObject objNextGetItem;
	private UITexture uiBgWheelSelect;
	private Transform transParentWheelSelect;
	private Transform transParentBGWheelSelect;
	private GameObject storageDataParent;
	private GameObject childLockParent;
	private GameObject nextQueryParent;
	private BoxCollider colTouchEvt;
	private GameObject childFilterParent;
	private UILabel lblChildNick;
	private UITexture uiNextGetItem;
	private UITexture uiExclusiveItem;
	private int exclusiveIndex = (int)RouletteItemIdEnum.ROULETTE_EXCLUSIVE_KEY_INDEX;
	/// <summary>
	/// Five marks, matched to scene objects numbered 1 to 5.
	/// </summary>
	private UISprite[] uiWheelGift_PointMark = new UISprite[5];
	/// <summary>
	/// Materials built by CoProc_LoadAssetIcons, keyed by item URL.
	/// </summary>
	private Dictionary<string, Material> rouletteGradeMatDic = new Dictionary<string, Material>();
	private AudioSource rouletteTrack;
	/// <summary>
	/// Degrees the wheel must turn at full speed before a touch may stop it.
	/// </summary>
	private float totalRotationAngle = 1800f;
	private int status;
	/// <summary>
	/// Degrees still to turn while stopping; zero or less means the stop target is not set yet.
	/// </summary>
	private float rotationAngle;
	/// <summary>
	/// Slot offset between the wheel's zero angle and the pointer, added in GetStopAngle.
	/// </summary>
	private int spinOffIndex = 2;
	/// <summary>
	/// Slot position of the exclusive item, set in Start.
	/// </summary>
	private float posIndexDefF = 0f;
	/// <summary>
	/// Time.time at which a spin stops without a touch.
	/// </summary>
	private float endWheelActionTime;
	private Dictionary<string, AudioClip> rouletteAudioClipMap = new Dictionary<string, AudioClip>();
	private AssetBundle assetBundle;
	private LoadAssetBundleData loadAssetBundleData;
	private NxSoundMgr rouletteSoundManager;
	/// <summary>
	/// Clip names SetAssetBGM looks up in the sound bundle; PlaySound is called with the same
	/// names.
	/// </summary>
	private string[] soundList = new string[] { "Roulette_start_0", "Roulette_action_0", "Roulette_stop_0", "Roulette_result_0" };

	void Awake()
	{
		transRoulette = GameObject.Find ("Spin Anim Controller").transform;
		animRoulette = transRoulette.parent.GetComponent<Animation>();
		transParentWheelSelect = GameObject.Find ("Bonus_Wheel_Selector").transform;
		// Hidden until ShowGetItem shows the result.
		transParentWheelSelect.gameObject.SetActiveRecursively(false);
		transParentBGWheelSelect = transParentWheelSelect.parent;
		uiBgWheelSelect = GameObject.Find ("BG_back_wheel_object").GetComponent<UITexture>();
		// Shown again in Start only when no _GamePlay object exists.
		transRoulette.gameObject.SetActiveRecursively(false);
		
		// The default text is read here, once the text table is loaded, not in a static initializer.
		if (rouletteTextNick == null)
			rouletteTextNick = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.WHEEL_CONGRATULATION);
		childFilterParent = GameObject.Find ("WheelGFit_PointMark");
		for (int i = 0 ; i < 5 ; i++)
		{
			uiWheelGift_PointMark[i] = GameObject.Find (POINT_MARK_NAME + (i + 1) + "/Image").GetComponent<UISprite>();
			
			// Marks 1 and 3 (i 0 and 2) use the _02 sprites and the others _01; marks up to
			// addPoint are brown, later ones black, and the mark at addPoint animates. With the
			// default addPoint 3, marks 1 to 4 are brown and mark 4 plays its animation.
			if( i==0 || i == 2)
			{
				if (addPoint >= i)
					uiWheelGift_PointMark[i].spriteName = "Brown_point_02";
				else
					uiWheelGift_PointMark[i].spriteName = "Black_point_02";
			}
			else
			{
				if (addPoint >= i)
					uiWheelGift_PointMark[i].spriteName = "Brown_point_01";
				else
					uiWheelGift_PointMark[i].spriteName = "Black_point_01";
			}
			if(addPoint == i)
			{	
				GameObject.Find (POINT_MARK_NAME + (i + 1) + "/Anim").animation.Play ();
			}	
		}
		objNextGetItem = GameObject.Find ("NextGetItem");
		uiNextGetItem = GameObject.Find ("NextGetItem_Texture").GetComponent<UITexture>();
		nextQueryParent = GameObject.Find ("TouchEvt");
		colTouchEvt = nextQueryParent.transform.parent.GetComponent<BoxCollider>();
		colTouchEvt.enabled = true;
		
		lblChildNick = GameObject.Find ("ValueNick").GetComponent <UILabel>();
		childLockParent = lblChildNick.transform.parent.gameObject;
		
		if (rouletteExclusiveTextNick != null)
			lblChildNick.text = rouletteExclusiveTextNick;
		
		storageDataParent = GameObject.Find ("StorageData");
		
		if (rouletteTextNick != null)
		{
			// Children 0 and 1 are skipped and the rest are matched by name; the owned sprite and
			// texture show only when rouletteItemURL_4 is set.
			for (int i=2; i<storageDataParent.transform.GetChildCount (); i++)
			{
				Transform trans = storageDataParent.transform.GetChild (i);
				
				UILabel uiLabel = trans.GetComponent <UILabel>();

				switch (trans.name)
				{
				case "ItemsOwned_Label":
					if (rouletteItemText != null)
						uiLabel.text = rouletteItemText;
					break;
				case "Label":
					uiLabel.text = rouletteTextNick;
					break;
				case "ItemsOwned_Sprite":
					UISprite uiSprite = trans.GetComponent <UISprite>();
					if (rouletteItemURL_4 != null)
						uiSprite.enabled = true;
					else
						uiSprite.enabled = false;
					break;
				case "ItemsOwned_Texture":
					uiExclusiveItem = trans.GetComponent <UITexture>();
					if (rouletteItemURL_4 != null)
						uiExclusiveItem.enabled = true;
					else
						uiExclusiveItem.enabled = false;
					break;
				}
			}
		}
		
		// The storage panel starts visible and the lock and next-query groups hidden; ShowGetItem
		// and BtnProcess swap them.
		storageDataParent.SetActiveRecursively(true);
		
		childLockParent.SetActiveRecursively (false);
		nextQueryParent.SetActiveRecursively (false);
		
		// Reference aspect 470:320 is about 1.469. A screen less than 0.155 wider than that, such
		// as 4:3 at 1.333, scales the grandparent's x by 1.333 / 1.469 = 0.907, moves its x
		// position by the same factor and sets y and z scale to 0.6; 16:9 at 1.778 is 0.309 wider
		// and stays as it is.
		float screenInitRatio = 470f / 320f;
		
		float screenCurrstRatio = (float)Screen.width / (float)Screen.height;

		float ratio = screenCurrstRatio - screenInitRatio;
		
		if(ratio < 0.155f)
		{					
			float invertRatio = screenCurrstRatio / screenInitRatio;
			
				
			transParentBGWheelSelect.parent.localScale  = new Vector3(invertRatio, 0.6f, 0.6f);
			Vector3 parentPos = transParentBGWheelSelect.parent.localPosition;
			transParentBGWheelSelect.parent.localPosition = new Vector3(parentPos.x * invertRatio, parentPos.y, parentPos.z);
		}
	}
    // Use this for initialization
    void Start () 
    {   
		GameObject objGamePlay = GameObject.Find ("_GamePlay");
		if (objGamePlay != null)
		{
			gamePlay = objGamePlay.GetComponent <GamePlay>();

			if(rouletteItemList != null)
			{
				// The static list outlives the scene: items a former Start appended are taken out
				// first, so each of the three below stands in it once.
				for (int i = rouletteItemList.size - 1; i >= 0; i--)
				{
					int key = rouletteItemList[i].nameStringKey;
					if (key == (int)RouletteItemIdEnum.ROULETTE_EXCLUSIVE_KEY_INDEX || key == (int)RouletteItemIdEnum.ROULETTE_03_KEY_INDEX || key == (int)RouletteItemIdEnum.ROULETTE_04_KEY_INDEX)
						rouletteItemList.RemoveAt(i);
				}
				if(rouletteExclusiveItemURL != null)
				{
					RouletteItem exclusiveItem = new RouletteItem();
					exclusiveItem.itemUrl = rouletteExclusiveItemURL;
					exclusiveItem.nameString = null;
					exclusiveItem.nameStringKey = (int)RouletteItemIdEnum.ROULETTE_EXCLUSIVE_KEY_INDEX;

					rouletteItemList.Add(exclusiveItem);
				}

				if( rouletteItemURL_3 != null)
				{
					RouletteItem roulette3 = new RouletteItem();
					roulette3.itemUrl = rouletteItemURL_3;
					roulette3.nameString = null;
					roulette3.nameStringKey = (int)RouletteItemIdEnum.ROULETTE_03_KEY_INDEX;

					rouletteItemList.Add(roulette3);
				}

				if( rouletteItemURL_4 != null)
				{
					RouletteItem roulette4 = new RouletteItem();
					roulette4.itemUrl = rouletteItemURL_4;
					roulette4.nameString = null;
					roulette4.nameStringKey = (int)RouletteItemIdEnum.ROULETTE_04_KEY_INDEX;

					rouletteItemList.Add(roulette4);
				}

				// The exclusive item's slot: its enum value minus itemCountForVariation times six.
				// The default 2 subtracts 12 slots, 720 degrees, so the stop angle matches the
				// enum value alone.
				posIndexDefF = (float)((int)RouletteItemIdEnum.ROULETTE_EXCLUSIVE_KEY_INDEX - itemCountForVariation * ROULETTE_COUNT);
				
				// Materials arrive over several frames; a lookup made before one is loaded gets
				// null.
				StartCoroutine(CoProc_LoadAssetIcons(rouletteItemList) );
			}
			
			LoadRouletteSound();
			// Hands GamePlay a reference to this component.
			gamePlay.fag = this;

		}
		else
			transRoulette.gameObject.SetActiveRecursively(true);
		
		// Wheel and animated parent start at zero angle, the base GetStopAngle measures from.
		transRoulette.eulerAngles = Vector3.zero;
		animRoulette.transform.eulerAngles = Vector3.zero;
		
		SetPointText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.WHEEL_TITLE));
	}
	
	/// <summary>
	/// Turns the wheel. A spin runs at full speed until a touch after the minimum turns, or the end
	/// of the show time, stops it; the wheel then slows down onto the exclusive item's slot, at
	/// least one more turn, and shows the won item.
	/// </summary>
	void Update()
	{
		if (status == STATUS_IS_PLAY)
		{
			// Full speed turns the minimum five turns in half the show time.
			rotateSpeed = totalRotationAngle * 2f / WHEEL_SHOW_TIME;
			if (Time.time >= endWheelActionTime)
				status = STATUS_IS_STOP;
		}
		else if (status == STATUS_IS_STOP)
		{
			// rotationAngle is zero on the first frame of STOP, so the target is set once per
			// stop.
			if (rotationAngle <= 0f)
			{
				// Target is the turn left to reach the stop angle plus one full turn. Example:
				// accRotationSum 1850 and stop angle 120 give Repeat(120 - 1850, 360) =
				// Repeat(-1730, 360) = 70, so 430 more degrees and a total of 2280, which is 120
				// modulo 360.
				rotationAngle = 360f + Mathf.Repeat(GetStopAngle() - accRotationSum, 360f);
				if (rouletteTrack != null)
					rouletteTrack.Stop();
				PlaySound("Roulette_stop_0");
			}
			// Slows down with the angle left, but never below one slot a second.
			rotateSpeed = Mathf.Max(rotationAngle, 360f / ROULETTE_COUNT);
		}
		else
			return;

		float step = rotateSpeed * Time.deltaTime;
		// Clamps the last step so the wheel lands on the target exactly.
		if (status == STATUS_IS_STOP && step >= rotationAngle)
			step = rotationAngle;
		// Turns about negative z, while accRotationSum counts the degrees as positive.
		transRoulette.Rotate(new Vector3(0f, 0f, -step));
		accRotationSum += step;
		if (status == STATUS_IS_STOP)
		{
			rotationAngle -= step;
			if (rotationAngle <= 0f)
			{
				// Back to idle with a turned wheel: TouchWheel starts no second spin.
				status = STATUS_IS_IDLE;
				rotateSpeed = 0f;
				ShowGetItem();
			}
		}
	}

	/// <summary>
	/// Wheel angle (0 to 360) at which the exclusive item's slot stands under the pointer: posIndexDefF
	/// slots from the start, plus spinOffIndex slots for the pointer's place.
	/// </summary>
	float GetStopAngle()
	{
		// Repeat also wraps negative values: -5 slots gives -300 degrees, which becomes 60.
		return Mathf.Repeat((posIndexDefF + spinOffIndex) * (360f / ROULETTE_COUNT), 360f);
	}

	/// <summary>
	/// The won item is the one under the exclusive key; GamePlay's list may hold none, then the
	/// selector shows only the exclusive texture and nick.
	/// </summary>
	RouletteItem GetWonItem()
	{
		// After Start, at most one entry carries the exclusive key.
		if (rouletteItemList != null)
		{
			for (int i = 0; i < rouletteItemList.size; i++)
			{
				if (rouletteItemList[i].nameStringKey == exclusiveIndex)
					return rouletteItemList[i];
			}
		}
		return null;
	}

	void ShowGetItem()
	{
		// Runs once the wheel stops: fills the selector from the won item, puts the exclusive
		// material on the background, and shows the next-item preview only when
		// rouletteItemURL_3's material has loaded.
		transParentWheelSelect.gameObject.SetActiveRecursively(true);
		RouletteItem wonItem = GetWonItem();
		if (wonItem != null)
			SetItem(transParentWheelSelect, wonItem);
		Material exclusiveMat = GetDicMaterial(rouletteExclusiveItemURL);
		if (exclusiveMat != null)
			uiBgWheelSelect.material = exclusiveMat;
		Material nextMat = GetDicMaterial(rouletteItemURL_3);
		objNextGetItem.SetActiveRecursively(nextMat != null);
		if (nextMat != null)
			uiNextGetItem.material = nextMat;
		// The storage panel goes away so that the first pad press opens it (BtnProcess).
		storageDataParent.SetActiveRecursively(false);
		// The lock group shows only when an exclusive nick text was set.
		childLockParent.SetActiveRecursively(rouletteExclusiveTextNick != null);
		nextQueryParent.SetActiveRecursively(true);
		PlaySound("Roulette_result_0");
	}

	void TouchWheel()
	{
		if(status == STATUS_IS_PLAY)
		{
			// A touch during the spin stops it only after the minimum turns; earlier touches are
			// ignored.
			if(accRotationSum >= totalRotationAngle)
			{
				status = STATUS_IS_STOP;				
			}
		}
		else if(status == STATUS_IS_IDLE )
		{			
			if(accRotationSum == 0)
			{
				status = STATUS_IS_PLAY;
				// The reserved track is kept only when the action clip exists, so Update can stop
				// it once the wheel slows.
				if(PlaySound("Roulette_action_0"))
					rouletteTrack = rouletteSoundManager.ReservationSoundTrack;
				
				// Hides the title text and stops its animation for the spin.
				SetPointText(null);
				endWheelActionTime = Time.time + WHEEL_SHOW_TIME;
			}
		}
	}
	
	public void BtnProcess(GameObject gameObject)
	{
		switch(gameObject.name)
		{
		
		case BTNNAME_SPIN:
			TouchWheel();
			
			break;
		case BTNNAME_PAD:
			// First pad press after the result: reopens the storage panel at the selector's x,
			// puts on the owned item's material, plays its appear animation and starts the timed
			// exit.
			if(!storageDataParent.active)
			{
				childLockParent.SetActiveRecursively(false);
				nextQueryParent.SetActiveRecursively(false);
				storageDataParent.SetActiveRecursively(true);
				
				Vector3 parentPos = transParentWheelSelect.parent.parent.localPosition;
				storageDataParent.transform.localPosition = new Vector3(parentPos.x, 10f, 10f);
				Material tmpMat = GetDicMaterial(rouletteItemURL_4);
				if(tmpMat != null)
					uiExclusiveItem.material = tmpMat;
				storageDataParent.animation.Play ("Wheel_Select_Appear");
				
				StartCoroutine ("CoProc_ShowNextStep");
				
				if(rouletteSoundManager != null)
				{
					rouletteSoundManager.Play(SoundPathList.GAMEPLAY_GAMEGUEST_ROULETTE_OPEN);
				}
			}
			else if(gamePlay != null)
			{
				gamePlay.RemoveRouletteScene();
				GlobalMusicManager.sensor.audioSource.volume = 1f;
			}
			else
			{
				objNextGetItem.SetActiveRecursively(false);
			}
				
			break;

		}
	}
	
	IEnumerator CoProc_ShowNextStep ()
	{
		// Waits 0.1 s when addPoint is 0 and 1.5 s otherwise before the owned-items animation;
		// after 2.03 s more it takes the same exit as a second pad press.
		if(addPoint == 0)
			yield return new WaitForSeconds(0.1f);
		else
			yield return new WaitForSeconds(1.5f);
		
		storageDataParent.animation.Play ("ItemsOwned_Appear");
		
		yield return new WaitForSeconds(2.03f);
		
		if(gamePlay != null)
		{
			gamePlay.RemoveRouletteScene();
			GlobalMusicManager.sensor.audioSource.volume = 1f;
		}
		else
		{
			objNextGetItem.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Null hides every label and sprite under the point-mark parent and stops its animation; a
	/// text is set on each label, and they all show with the animation playing.
	/// </summary>
	void SetPointText(string text)
	{
		Transform parent = childFilterParent.transform;
		for(int i = 0 ; i < parent.GetChildCount() ; i++)
		{
			Transform child = parent.GetChild(i);
			UILabel uiLabel = child.GetComponent <UILabel>();
			UISprite uiSprite = child.GetComponent <UISprite>();
			
			if (uiLabel != null)
			{
				if(text != null)
				{
					uiLabel.text = text;
					uiLabel.enabled = true;
				}
				else
					uiLabel.enabled = false;
			}

			if (uiSprite != null)
			{
				if(text != null)
					uiSprite.enabled = true;
				else
					uiSprite.enabled = false;
			}
		}
		
		if(text != null)
			childFilterParent.animation.Play ();
		else
		{
			childFilterParent.animation.Stop();
		}
	}
	
	/// <summary>
	/// Fills the selector's children by component: a sprite gets the key plus one as its name (key
	/// 0 gives Roulette_object_01), a label gets the item name, and a texture gets the cached
	/// material. The checks run in order, so a child with a sprite is never treated as a label.
	/// </summary>
	void SetItem(Transform trans, RouletteItem item)
	{
		for(int i = 0 ; i < trans.GetChildCount() ; i++)
		{
			Transform child = trans.GetChild(i);
			UISprite uiSprite = child.GetComponent <UISprite>();
			UILabel uiLabel = child.GetComponent <UILabel>();
			UITexture uiTexture = child.GetComponent <UITexture>();
			
			if(uiSprite != null)
			{
				uiSprite.spriteName = "Roulette_object_0" + (item.nameStringKey + 1);
			}
			else if(uiLabel != null)
			{
				uiLabel.text = item.nameString;
			}
			else if(uiTexture != null)
			{
				Material tmpMat = GetDicMaterial(item.itemUrl);
				// The exclusive item's texture, and any whose material has not loaded yet, is
				// disabled instead.
				if(tmpMat != null && item.nameStringKey != exclusiveIndex)
					uiTexture.material = tmpMat;
				else
					uiTexture.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Returns null for a null name or a material not loaded yet, so callers test before assigning.
	/// </summary>
	Material GetDicMaterial(string name)
	{
		if(name != null)
		{
			Material tempMat;
			if(rouletteGradeMatDic.TryGetValue(name, out tempMat))
			{
				return tempMat;
			}
		}
		
		return null;
	}
	
	#region Asset Bundle
	
	/// <summary>
	/// Static, so these values persist across scene loads; Awake and Start read them.
	/// </summary>
	public static BetterList<RouletteItem> rouletteItemList = null;
	
	public static string rouletteExclusiveItemURL = null;	
	/// <summary>
	/// Multiplied by ROULETTE_COUNT and taken off the exclusive index in Start.
	/// </summary>
	public static int itemCountForVariation = 2;
	
	/// <summary>Null until Awake sets the default congratulation text (the text table loads later than this class).</summary>
	public static string rouletteTextNick = null;
	public static string rouletteItemText = null;
	public static string rouletteItemURL_4 = null;
	
	/// <summary>
	/// Marks up to this index show brown in Awake; 0 also shortens the first wait in
	/// CoProc_ShowNextStep.
	/// </summary>
	public static int addPoint = 3;
	
	public static string rouletteExclusiveTextNick = null;
	public static string rouletteItemURL_3 = null;
	
	public class RouletteItem
	{
		public string itemUrl;
		public string nameString;
		/// <summary>
		/// Holds the no-item key until set.
		/// </summary>
		public int nameStringKey = (int)RouletteItemIdEnum.NO_EXIST_KEY_INDEX;
	}
	
	/// <summary>
	/// Writes a finished download without error to localPath and returns true; a download still
	/// running or failed writes nothing and returns false.
	/// </summary>
	public static bool SaveFileWWW(string localPath, WWW www)
	{
		if(www.isDone)
		{
			if(www.error == null)
			{
				// Create truncates, so no bytes of a longer old file remain after the new ones.
				FileStream fileStream = new FileStream(localPath, FileMode.Create);
				fileStream.Seek(0, SeekOrigin.Begin);
				fileStream.Write(www.bytes, 0, www.bytes.Length);
				fileStream.Close();
				return true;
			}
			
			return false;
		}
		
		return false;
	}
	
	// Loads the item materials from the asset bundles
	IEnumerator CoProc_LoadAssetIcons(BetterList<RouletteItem> list )
	{
		// For each item whose bundle file exists under rootDataPath, loads it and builds a
		// material from its tex and texN textures, keyed by the item URL. Missing files are
		// skipped, and URLs already cached cost one frame each.
		for (int i = 0 ; i < list.size ; i++)
		{
			RouletteItem rouletteItem = list[i];
			string itempath = rouletteItem.itemUrl;
			string localServerPath =  GlobalData.rootDataPath + itempath;
			FileInfo itemFileInfo = new FileInfo (localServerPath);
			if( true == itemFileInfo.Exists )
			{
				if(rouletteGradeMatDic.ContainsKey(itempath) == true)
				{
					yield return (new WaitForEndOfFrame());
					continue;
				}

				System.Uri uri = new System.Uri ( "file://" + localServerPath ) ;
				WWW www = new WWW( uri.AbsoluteUri ) ;
				yield return www ;
				
				while ( !www.isDone )
				{
					yield return new WaitForEndOfFrame() ;
				}
				
				Material mat = null;
				
				{
					// A bundle without a main asset adds no material and moves on after a frame.
					if (www.assetBundle.mainAsset == null)
					{
						yield return new WaitForEndOfFrame() ;
						continue ;
					}
					
					Shader shader = Shader.Find("Custom/MyWorkBumpSpec");
					mat = new Material(shader) ;
					
					Texture tex = www.assetBundle.Load("tex") as Texture;
					Texture texN = www.assetBundle.Load("texN") as Texture;
					
					mat.SetTexture("_MainTex", tex);
					mat.SetTexture("_BumpMap", texN );
					
					rouletteGradeMatDic.Add(itempath, mat);
					
					// Unload(false) frees the bundle but keeps the textures the material already
					// uses.
					www.assetBundle.Unload(false);							
					
				}
				
				// Yields a frame after items 0, 3, 6 and so on, and after the last one, so the
				// loading is spread over frames.
				if( 0 == ( i % 3) || ( list.size - 1 == i ) )
					yield return new WaitForEndOfFrame() ;
			}
		}
	}
	#endregion
	
	void LoadRouletteSound()
	{
		if(loadAssetBundleData == null)
			loadAssetBundleData = new LoadAssetBundleData();
		
		// Loads only when the file exists under downloadPath; otherwise no clips are cached and
		// PlaySound returns false.
		string bgmPath = GlobalData.downloadPath + LOAD_ASSETBUNDLE_BGM_NAME;
		FileInfo fileinfo = new FileInfo (bgmPath);
		if( fileinfo.Exists == true )
		{
			StartCoroutine( loadAssetBundleData.Load(LOAD_ASSETBUNDLE_BGM_NAME, new LoadAssetBundleData.m_function(SetAssetBGM) ) );
		}
	}
	
	/// <summary>
	/// Callback for the bundle load: swaps the global music to the bundle's BGM, looping, when
	/// present, caches each clip of soundList found, and creates the sound manager PlaySound uses.
	/// </summary>
	void SetAssetBGM(WWW www)
	{
		assetBundle = www.assetBundle;
		AudioClip clip = assetBundle.Load (ROULETTE_SOUND_BGM, typeof(AudioClip)) as AudioClip ;
		if( clip != null )
		{
			GlobalMusicManager.PasueAssetBGM();
			GlobalMusicManager.sensor.audioSource.clip = clip ;
			GlobalMusicManager.sensor.timeSetAndPlay(0.0f, 0.0f);
			GlobalMusicManager.sensor.audioSource.loop = true;
		}
		
		
		for ( int i = 0 ; i < soundList.Length ; i++ )
		{
			AudioClip rouletteClip = assetBundle.Load (soundList[i], typeof(AudioClip)) as AudioClip ;
			if ( rouletteClip != null )
			{
				rouletteAudioClipMap.Add(soundList[i], rouletteClip);
			}
		}
			
		rouletteSoundManager = NxSoundMgr.CreateObject();
	}
	
	/// <summary>
	/// Plays a cached clip by name and reports whether it was found; false whenever the sound
	/// bundle has not loaded.
	/// </summary>
	bool PlaySound(string name)
	{
		AudioClip rouletteItemClip;
		if (rouletteAudioClipMap.TryGetValue(name, out rouletteItemClip))
		{
			rouletteSoundManager.Play(name, rouletteItemClip);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stops the global music before Unload(true) destroys the bundle's clips, then empties the
	/// clip map; does nothing when no sound bundle was loaded.
	/// </summary>
	public void ReleaseAsset()
	{
		if( assetBundle != null )
		{
			GlobalMusicManager.StopAssetBGM();			
			GlobalMusicManager.sensor.UnloadAllSoundAsset();		
			assetBundle.Unload (true) ;
			assetBundle = null;
			rouletteAudioClipMap.Clear();
			rouletteAudioClipMap = null;
		}
	}
}
