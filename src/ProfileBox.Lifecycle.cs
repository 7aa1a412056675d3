/*
 * Sets up and runs the profile screen component. Awake finds scene objects and widgets by name and
 * caches them in fields, links this box into any sibling controllers it finds, and scales the
 * layout and background materials to the screen's aspect ratio. Start resolves shared managers,
 * loading or instantiating the ones that are missing, fills labels with localized text and starts
 * the profile coroutines. Update does nothing until the duo flag is set; after that it drives the
 * camera zoom, the Escape-key close chain and the portrait mask fades. ReleaseAsset undoes Start's
 * string-named coroutine and clears cached collections. The SetProfileText overloads cache label
 * lookups in dwu.
 */
using System.Collections.Generic;
using UnityEngine;
using j;

public partial class ProfileBox : MonoBehaviour
{
	private void Awake()
	{
		gsResources.UpdateNode(PaneLoader.ShowForm(127165), GameObject.Find(PaneLoader.ShowForm(127218)));
		gsResources.UpdateNode(PaneLoader.ShowForm(127247), GameObject.Find(PaneLoader.ShowForm(127292)));

		this.idHandle = GameObject.Find(PaneLoader.ShowForm(101632));
		this.currentAddress = GameObject.Find(PaneLoader.ShowForm(127313));
		this.messageMap = GameObject.Find(PaneLoader.ShowForm(127350));
		this.rootLock = GameObject.Find(PaneLoader.ShowForm(124464));
		this.dth = GameObject.Find(PaneLoader.ShowForm(127435));
		this.childLine = GameObject.Find(PaneLoader.ShowForm(127524));
		this.dvk = GameObject.Find(PaneLoader.ShowForm(127577)).GetComponent<UILabel>();
		this.dvl = GameObject.Find(PaneLoader.ShowForm(127662)).GetComponent<UILabel>();
		this.dvm = GameObject.Find(PaneLoader.ShowForm(127747)).GetComponent<UILabel>();
		this.dvn = GameObject.Find(PaneLoader.ShowForm(127832)).GetComponent<UILabel>();
		this.dvo = GameObject.Find(PaneLoader.ShowForm(127919)).GetComponent<UILabel>();
		this.dvp = GameObject.Find(PaneLoader.ShowForm(128006)).GetComponent<UILabel>();
		this.dvq = GameObject.Find(PaneLoader.ShowForm(128131)).GetComponent<UISlicedSprite>();
		this.dvr = GameObject.Find(PaneLoader.ShowForm(128277)).GetComponent<UILabel>();
		this.dvs = GameObject.Find(PaneLoader.ShowForm(128415)).GetComponent<UISprite>();
		Transform transform = GameObject.Find(PaneLoader.ShowForm(128555)).transform;

		// Only children whose names parse as integers are registered, and the parsed number
		// becomes the key. A child named "3" is stored at dvv[3], and a child with any other name
		// is skipped.
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			Transform child = transform.GetChild(i);
			int num;
			if (int.TryParse(child.name, out num))
			{
				this.dvv[num] = child.GetComponent<UILabel>();
				// Each registered label starts hidden.
				this.dvv[num].enabled = false;
			}
		}
		transform = GameObject.Find(PaneLoader.ShowForm(128614)).transform;
		// This loop works the same way as the label loop above, but it collects UITexture
		// components into dvw by numeric child name.
		for (int j = 0; j < transform.GetChildCount(); j++)
		{
			Transform child2 = transform.GetChild(j);
			int num2;
			if (int.TryParse(child2.name, out num2))
			{
				this.dvw[num2] = child2.GetComponent<UITexture>();
				this.dvw[num2].enabled = false;
			}
		}
		this.dvz = GameObject.Find(PaneLoader.ShowForm(128671)).GetComponent<UITexture>();
		this.dwa = GameObject.Find(PaneLoader.ShowForm(128756)).GetComponent<UITexture>();
		this.dva = GameObject.Find(PaneLoader.ShowForm(128843)).GetComponent<UITexture>();
		this.dwd = GameObject.Find(PaneLoader.ShowForm(128868)).GetComponent<UISprite>();
		// There are three portrait slots. Their object names are built by appending 1 to 3 to a
		// base name, so when k is 0 the lookup is the base name followed by "1". Setting dvd[k] to
		// zero means no mask fade is running for that slot.
		for (int k = 0; k < 3; k++)
		{
			this.dvb[k] = GameObject.Find(PaneLoader.ShowForm(128891) + (k + 1)).GetComponent<UITexture>();
			this.dvc[k] = GameObject.Find(PaneLoader.ShowForm(128938) + (k + 1)).GetComponent<UISlicedSprite>();
			this.dvd[k] = 0f;
			if (GlobalData.tintPortraits)
			{
				// When GlobalData.tintPortraits is set, each portrait texture gets the same fixed
				// byte colour.
				this.dvb[k].color = new Color32((byte)SelectionStream.ShowForm(86792), (byte)SelectionStream.ShowForm(86796), (byte)SelectionStream.ShowForm(86800), (byte)SelectionStream.ShowForm(86804));
			}
		}
		this.windowHeader = GameObject.Find(PaneLoader.ShowForm(129013));
		this.windowHeader.SetActiveRecursively(SelectionStream.ShowForm(86816) != 0);
		this.dsd = GameObject.Find(PaneLoader.ShowForm(129034));
		this.dse = GameObject.Find(PaneLoader.ShowForm(129075));
		this.dsf = GameObject.Find(PaneLoader.ShowForm(129108));
		this.dsg = GameObject.Find(PaneLoader.ShowForm(129141));
		this.dsh = GameObject.Find(PaneLoader.ShowForm(129172));
		this.dsi = GameObject.Find(PaneLoader.ShowForm(129217));
		this.dsj = GameObject.Find(PaneLoader.ShowForm(129264));
		this.dsl = GameObject.Find(PaneLoader.ShowForm(129313));
		this.dsk = GameObject.Find(PaneLoader.ShowForm(129348));
		this.dvt = GameObject.Find(PaneLoader.ShowForm(129389)).GetComponent<UILabel>();
		this.dvu = GameObject.Find(PaneLoader.ShowForm(129490)).GetComponent<UILabel>();
		this.parentColor = GameObject.Find(PaneLoader.ShowForm(129581));
		this.cancelHandle = GameObject.Find(PaneLoader.ShowForm(129676));
		this.drx = GameObject.Find(PaneLoader.ShowForm(129721));
		this.dry = GameObject.Find(PaneLoader.ShowForm(82050));
		this.drz = GameObject.Find(PaneLoader.ShowForm(129808));
		this.dsa = GameObject.Find(PaneLoader.ShowForm(129861));
		this.dsc = GameObject.Find(PaneLoader.ShowForm(129920));
		this.dsb = GameObject.Find(PaneLoader.ShowForm(129987));
		this.dsz = GameObject.Find(PaneLoader.ShowForm(130042));
		this.dta = GameObject.Find(PaneLoader.ShowForm(130079));
		this.drx.GetComponent<UISpringKiller>().m_CameraDrag = GameObject.Find(PaneLoader.ShowForm(130124)).GetComponent<UIDragCamera>();
		this.dsn = GameObject.Find(PaneLoader.ShowForm(130189));
		this.dso = GameObject.Find(PaneLoader.ShowForm(130220));
		this.dsq = GameObject.Find(PaneLoader.ShowForm(130237));
		this.dsr = GameObject.Find(PaneLoader.ShowForm(130268));
		this.dtf = GameObject.Find(PaneLoader.ShowForm(130291));
		this.dss = GameObject.Find(PaneLoader.ShowForm(130316));
		this.dst = GameObject.Find(PaneLoader.ShowForm(130345));
		this.dsu = GameObject.Find(PaneLoader.ShowForm(130360));
		this.dsv = GameObject.Find(PaneLoader.ShowForm(130385));
		this.dsw = GameObject.Find(PaneLoader.ShowForm(130408));
		this.dtb = GameObject.Find(PaneLoader.ShowForm(130427));
		this.dtc = GameObject.Find(PaneLoader.ShowForm(130446));
		this.dtd = GameObject.Find(PaneLoader.ShowForm(130471));
		this.dte = GameObject.Find(PaneLoader.ShowForm(130496));
		this.dtg = GameObject.Find(PaneLoader.ShowForm(130513));
		this.dsx = GameObject.Find(PaneLoader.ShowForm(130532));
		this.dsy = GameObject.Find(PaneLoader.ShowForm(130561));
		this.dur = GameObject.Find(PaneLoader.ShowForm(130588)).GetComponent<UISprite>();
		this.duw = this.dur.transform.parent;
		this.dus = GameObject.Find(PaneLoader.ShowForm(130651)).GetComponent<UILabel>();
		this.dut = GameObject.Find(PaneLoader.ShowForm(130696)).GetComponent<UISprite>();
		this.duu = GameObject.Find(PaneLoader.ShowForm(130743)).GetComponent<UISprite>();
		this.duu.enabled = false;
		this.duv = GameObject.Find(PaneLoader.ShowForm(130794)).GetComponent<UISprite>();
		this.duv.enabled = false;
		this.dwz = GameObject.Find(PaneLoader.ShowForm(130867)).GetComponent<UISprite>();
		this.previousData = GameObject.Find(PaneLoader.ShowForm(130932));
		this.childTimer = GameObject.Find(PaneLoader.ShowForm(130969));
		this.dtw = GameObject.Find(PaneLoader.ShowForm(131024)).transform;
		this.dtx = GameObject.Find(PaneLoader.ShowForm(131083)).transform;
		this.dsp = GameObject.Find(PaneLoader.ShowForm(131140));
		this.dwp = GameObject.Find(PaneLoader.ShowForm(131159)).GetComponent<UILabel>();
		this.dti = GameObject.Find(PaneLoader.ShowForm(131214));
		this.dtj = GameObject.Find(PaneLoader.ShowForm(131243));
		this.dtk = GameObject.Find(PaneLoader.ShowForm(131286));
		this.urlCollection = GameObject.Find(PaneLoader.ShowForm(131343));
		this.parentPropStore = GameObject.Find(PaneLoader.ShowForm(131406));
		this.dvf = base.GetComponent<ProfileBoard>();
		this.dvg = base.GetComponent<ProfileCast>();
		// Children of dtk are matched by name through the dyk lookup, which is built on first use
		// and reused after that. Names that are not in the lookup are ignored. The lookup's value
		// picks the case, so a child's name decides which slot of dtl it fills.
		for (int l = 0; l < this.dtk.transform.GetChildCount(); l++)
		{
			Transform child3 = this.dtk.transform.GetChild(l);
			string name = child3.name;
			if (name != null)
			{
				if (dyk == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(SelectionStream.ShowForm(86832));
					dictionary.Add(PaneLoader.ShowForm(131473), SelectionStream.ShowForm(86836));
					dictionary.Add(PaneLoader.ShowForm(131494), SelectionStream.ShowForm(86840));
					dictionary.Add(PaneLoader.ShowForm(131515), SelectionStream.ShowForm(86844));
					dictionary.Add(PaneLoader.ShowForm(131536), SelectionStream.ShowForm(86848));
					dyk = dictionary;
				}
				int value;
				if (dyk.TryGetValue(name, out value))
				{
					switch (value)
					{
					case 0:
						this.dtl[SelectionStream.ShowForm(86852)] = child3;
						break;
					case 1:
						this.dtl[SelectionStream.ShowForm(86856)] = child3;
						break;
					case 2:
						this.dtl[SelectionStream.ShowForm(86860)] = child3;
						break;
					case 3:
						// Case 3 keeps the child itself and also the texture found by name under
						// one of that child's own children.
						this.dtn = child3;
						this.dto = FindChildObject(child3.GetChild(SelectionStream.ShowForm(86864)), PaneLoader.ShowForm(89549)).GetComponent<UITexture>();
						break;
					}
				}
			}
		}

		// Each of the three optional controllers gets a back reference to this box, but only if
		// its object exists in the scene.
		GameObject gameObject = GameObject.Find(PaneLoader.ShowForm(10080));
		if (gameObject != null)
		{
			this.dve = gameObject.GetComponent<CategoryLogic>();
			this.dve.m_ProfileBox = this;
		}
		gameObject = GameObject.Find(PaneLoader.ShowForm(75012));
		if (gameObject != null)
		{
			this.dvh = gameObject.GetComponent<Messenger>();
			this.dvh.profileBox = this;
		}
		gameObject = GameObject.Find(PaneLoader.ShowForm(131563));
		if (gameObject != null)
		{
			this.dvi = gameObject.GetComponent<RankBox>();
			this.dvi.ebe = this;
		}
		// The two prefabs are loaded and instantiated only when none of the three controllers was
		// found. The AvataManager on the second instance is then kept in dws.
		if (dve == null)
		{
			if (dvh == null)
			{
				if (dvi == null)
				{
					GameObject gameObject2 = Resources.Load(PaneLoader.ShowForm(131578)) as GameObject;
					GameObject gameObject3 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
					gameObject3.name = PaneLoader.ShowForm(11358);
					gameObject2 = (Resources.Load(PaneLoader.ShowForm(131649)) as GameObject);
					gameObject3 = (UnityEngine.Object.Instantiate(gameObject2) as GameObject);
					gameObject3.name = PaneLoader.ShowForm(39546);
					dws = gameObject3.GetComponent<AvataManager>();
				}
			}
		}
		// num3 is the larger screen dimension and num4 the smaller one, so their ratio is at least
		// 1 in either orientation. For example, 1280x720 and 720x1280 both give 1280/720 ≈ 1.78.
		float num3 = (!((float)Screen.width > (float)Screen.height)) ? ((float)Screen.height) : ((float)Screen.width);
		float num4 = (!((float)Screen.width < (float)Screen.height)) ? ((float)Screen.height) : ((float)Screen.width);
		dwt = new Vector3(num3 / num4 * SelectionStream.gpp(86872), SelectionStream.gpp(86876), SelectionStream.gpp(86880));
		// num5 is the plain width-to-height aspect, so 1280x720 gives 1.78 and 720x1280 gives
		// 0.5625. Below the threshold, the horizontal scales are narrowed. Otherwise the dtx
		// children are shifted by an offset derived from y.
		float num5 = (float)Screen.width / (float)Screen.height;
		float y = num5 * SelectionStream.gpp(86884);
		if (num5 < SelectionStream.gpp(86888))
		{
			float num6 = num5 / SelectionStream.gpp(86892);
			Vector3 localScale = dry.transform.localScale;
			// Only x is multiplied by num6, so dry and dsa keep their height and depth and narrow
			// in proportion to the aspect.
			localScale = new Vector3(localScale.x * num6, localScale.y, localScale.z);
			dry.transform.localScale = localScale;
			dsa.transform.localScale = localScale;
			localScale = new Vector3(num6, SelectionStream.gpp(86896), SelectionStream.gpp(86900));
			dsb.transform.parent.localScale = localScale;
			drx.transform.parent.localScale = localScale;
			dvf.SetGuestBookBG(parentPropStore, SelectionStream.gpp(86904), num6);
		}
		else
		{
			float num7 = (y - SelectionStream.gpp(86908)) / SelectionStream.gpp(86912);
			for (int m = 0; m < dtx.GetChildCount(); m++)
			{
				Transform child4 = dtx.GetChild(m);
				Vector3 localPosition = child4.localPosition;
				// Every child is moved by the same amount, and subtracting a positive num7 moves
				// it left.
				localPosition.x -= num7;
				child4.localPosition = localPosition;
			}
			dvf.SetGuestBookBG(parentPropStore, y, num5);
		}
		// dwo comes from y alone, so it is applied whichever branch ran above.
		dwo = new Vector3(y, SelectionStream.gpp(86924), SelectionStream.gpp(86928));
		dwa.transform.localScale = dwo;
		// Both materials use one shader. Their horizontal tiling is multiplied by the aspect, so
		// wider screens repeat the texture more times across.
		Shader shader = Shader.Find(PaneLoader.ShowForm(22929));
		dwm = new Material(shader);
		dwm.mainTexture = (Resources.Load(PaneLoader.ShowForm(47934)) as Texture2D);
		dwm.mainTextureScale = new Vector2(num5 * SelectionStream.gpp(86932), SelectionStream.gpp(86936));
		dwn = new Material(shader);
		dwn.mainTexture = (Resources.Load(PaneLoader.ShowForm(131694)) as Texture2D);
		dwn.mainTextureScale = new Vector2(num5 * SelectionStream.gpp(86940), SelectionStream.gpp(86944));
		dwf = NxSoundMgr.CreateObject();
		InitProfileSprite();
		if (GlobalData.isLimitedMenu)
		{
			dsy.SetActiveRecursively(SelectionStream.ShowForm(86948) != 0);
		}
	}

	private void Start()
	{
		duc = GlobalData.PHM;
		GameObject gameObject;
		// If the named object exists, its PortraitMgr is used. Otherwise a new PortraitMgr is
		// added to this GameObject.
		gameObject = GameObject.Find(PaneLoader.ShowForm(30956));
		if (gameObject)
		{
			dug = gameObject.GetComponent<PortraitMgr>();
		}
		else
		{
			this.dug = base.gameObject.AddComponent<PortraitMgr>();
		}
		// Without a LoadingUI in the scene, a scene is loaded additively and a log entry is
		// written. duh stays null for this run, because the additive load finishes only after the
		// current frame.
		GameObject loadingInstance = GameObject.Find(PaneLoader.ShowForm(41844));
		if (loadingInstance != null)
		{
			this.duh = loadingInstance.GetComponent<LoadingUI>();
		}
		else
		{
			Application.LoadLevelAdditive(PaneLoader.ShowForm(39034));
			GlobalData.Log(PaneLoader.ShowForm(39053));
			this.duh = null;
		}

		// If the object is missing, it is instantiated from Resources and given the same name that
		// was searched for, so later Find calls by that name locate it.
		gameObject = GameObject.Find(PaneLoader.ShowForm(28207));
		if (gameObject)
		{
			dwc = GameObject.Find(PaneLoader.ShowForm(28207)).GetComponent<NetLoadScript>();
		}
		else
		{
			GameObject gameObject2 = Resources.Load(PaneLoader.ShowForm(131741)) as GameObject;
			gameObject = (UnityEngine.Object.Instantiate(gameObject2) as GameObject);
			gameObject.name = PaneLoader.ShowForm(28207);
			dwc = gameObject.GetComponent<NetLoadScript>();
		}

		GameObject gameObject3 = GameObject.Find(PaneLoader.ShowForm(27508));
		if (gameObject3 != null)
		{
			dvj = gameObject3.GetComponent<ShortTimeMessage>();
		}
		else
		{
			dvj = ShortTimeMessage.LoadResource();
		}
		// ProfileCast is given the same ShortTimeMessage instance, so both components show
		// messages through one object.
		dvg.dyw = dvj;
		// When dty is set, four labels are filled with localized text. The child-count text is
		// built from GlobalData.childManager.
		if (dty)
		{
			GameObject gameObject6 = GameObject.Find(PaneLoader.ShowForm(131159));
			gameObject6.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.SurfingPlace);
			gameObject6 = GameObject.Find(PaneLoader.ShowForm(131843));
			gameObject6.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileNotice);
			gameObject6 = GameObject.Find(PaneLoader.ShowForm(131950));
			gameObject6.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ChildCount, GlobalData.childManager);
			gameObject6 = GameObject.Find(PaneLoader.ShowForm(129389));
			gameObject6.GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileStatus);
		}

		// Labels are cleared before WaitOpenSetProfile runs, so no stale text shows while the
		// profile loads.
		ClearProfileLabelText();

		drs = GlobalData.myAccountInfo.userId;
		StartCoroutine(WaitOpenSetProfile());
		ActiveCamera(SelectionStream.ShowForm(86968) != 0);
		// Escape is ignored for the first second: Update only reads the key once dun is earlier
		// than Time.time.
		dun = Time.time + 1f;
		// The coroutine is started by its string name, because StopCoroutine with a string in
		// ReleaseAsset can only stop coroutines started this way.
		StartCoroutine(PaneLoader.ShowForm(132055));
	}

	public void ReleaseAsset()
	{
		// dwj, dwh and duf are cleared and then set to null. dws is released but kept, and dvf is
		// released with no null check.
		if (dwj != null)
		{
			dwj.Clear();
		}
		dwj = null;
		dvf.ReleaseAsset();
		if (dwh != null)
		{
			dwh.Clear();
			dwh = null;
		}
		if (duf != null)
		{
			duf.Clear();
			duf = null;
		}
		if (dws != null)
		{
			dws.ReleaseAsset();
		}
		StopCoroutine(PaneLoader.ShowForm(132055));
	}

	private void Update()
	{
		if (!duo)
		{
			return;
		}
		// Once the dtt deadline has passed, dtt is reset to its idle value, so this check only
		// runs while a deadline is pending.
		if (dtt != SelectionStream.gpp(86976))
		{
			if (dtt < Time.time)
			{
				dtt = SelectionStream.gpp(86980);
			}
		}
		// While the zoom deadline dui is still ahead, duk moves toward duj by a fixed step each
		// frame and is clamped so it never overshoots. When the deadline passes, the camera is set
		// to its final size, dui returns to idle and InitBoardItem runs once, guarded by duq.
		if (dui != SelectionStream.gpp(86984))
		{
			if (dui > Time.time)
			{
				// The step uses Time.fixedDeltaTime rather than frame time, so each Update frame
				// moves the size by the same amount.
				float num = Time.fixedDeltaTime * SelectionStream.gpp(86988);
				float num2;
				if (duk < duj)
				{
					num2 = num;
					duk += num2;
					if (duk > duj)
					{
						duk = duj;
					}
				}
				else if (duk > duj)
				{
					num2 = num;
					duk -= num2;
					if (duk < duj)
					{
						duk = duj;
					}
				}
				dry.camera.orthographicSize = duk;
			}
			else
			{
				dry.camera.orthographicSize = SelectionStream.gpp(86992);
				dui = SelectionStream.gpp(86996);
				if (!duq)
				{
					dvf.InitBoardItem();
					duq = SelectionStream.ShowForm(87000) != 0;
				}
			}
		}
		// Each accepted Escape press pushes dun forward, so a held or repeated key is debounced.
		// The press then closes only the first open item in this order: input board, popup
		// message, popup window, surfing camera, the box opener or materialized view, the present
		// closet list. If none of these is open, BeforeBlog leaves the screen.
		if (dun < Time.time)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				dun = Time.time + SelectionStream.gpp(87008);
				// The whole chain is skipped while dve has an open ctab_Panel.
				if (dve == null || dve.ctab_Panel == null)
				{
					if (!dwv && dvf.lastWindow >= SelectionStream.ShowForm(87012))
					{
						dvf.CancelInputBoard();
					}
					else if (dvj.isPopup())
					{
						dvj.Close_Popup();
					}
					else if (dsm != POPUP_STATUS.NONE)
					{
						ClosePopupWindow();
					}
					else if (dwe != null && dwe.SurfingCamera.active)
					{
						dwe.ComebackBlog();
					}
					else if (dwb != null && dwb.boxOpener != null && dwb.boxOpener.gameObject.active)
					{
						dwb.HidePopUp();
					}
					else if (dwb != null && dwb.materialized != null && dwb.materialized.gameObject.active)
					{
						dwb.HidePopUp();
					}
					else if (dwb != null && dwb.wearOnPresent.active)
					{
						dwb.OnHidePresentClosetList(null);
					}
					else
					{
						BeforeBlog();
					}
				}
			}
		}

		// While dwv is false, the text board is repositioned every frame.
		if (!dwv)
		{
			dvf.RepositionTextBoard();
		}
		if (versionInstance != null)
		{
			UpdateBalloonPosition();
		}
		// The portrait mask fade runs every frame after the duo check, including frames in which
		// no key is pressed.
		UpdatePortraitMask();
	}

	private void UpdatePortraitMask()
	{
		// dvd[i] is the alpha remaining for slot i's mask. Zero means idle. While the portrait is
		// enabled, the alpha drops by frame time, so a value of 1 fades out over about one second.
		// When it goes below zero it is clamped to 0 and the mask sprite is disabled. If the
		// portrait is disabled, the countdown pauses.
		for (int i = 0; i < 3; i++)
		{
			if (dvd[i] != 0f)
			{
				if (dvb[i].enabled)
				{
					dvd[i] -= Time.deltaTime;
					if (dvd[i] < 0f)
					{
						dvd[i] = 0f;
						dvc[i].enabled = false;
					}
					dvc[i].color = new Color(1f, 1f, 1f, dvd[i]);
				}
			}
		}
	}

	/// <summary>
	/// This sets the start and target sizes and applies the start size at once. It then gives
	/// Update a half-second window to step duk toward duj.
	/// </summary>
	private void SetZoomAnimation()
	{
		duj = SelectionStream.gpp(87056);
		duk = SelectionStream.gpp(87060);
		dry.camera.orthographicSize = duk;
		dui = Time.time + 0.5f;
	}

	/// <summary>
	/// Labels are looked up once and cached in dwu by name. A missing object shows a six-second
	/// message and returns null, and because nothing is cached in that case, the lookup is tried
	/// again on later calls.
	/// </summary>
	private UILabel SetProfileText(string LabelName, string Text, Vector3 vFontScale, int lineWidth)
	{
		UILabel value;
		if (!dwu.TryGetValue(LabelName, out value))
		{
			GameObject gameObject = GameObject.Find(LabelName);
			if (gameObject == null)
			{
				dvj.SetMessage(PaneLoader.ShowForm(132088) + LabelName, 6f);
			}
			value = (gameObject != null) ? gameObject.GetComponent<UILabel>() : null;
			if (value != null)
			{
				dwu.Add(LabelName, value);
			}
		}
		if ((bool)value)
		{
			// The fitting path runs only when a non-zero scale and non-empty text are both given.
			// Empty text always goes through direct assignment, which clears the label.
			if (vFontScale != Vector3.zero && Text != string.Empty)
			{
				value.transform.localScale = vFontScale;
				GlobalData.FitLabelWidth(lineWidth, Text, value);
			}
			else
			{
				value.text = Text;
			}
			return value;
		}
		return null;
	}

	/// <summary>
	/// This calls the main overload with a constant scale vector and a constant line width.
	/// </summary>
	private UILabel SetProfileText(string LabelName, string Text)
	{
		Vector3 zero = new Vector3(SelectionStream.gpp(87072), SelectionStream.gpp(87076), SelectionStream.gpp(87080));
		return SetProfileText(LabelName, Text, zero, SelectionStream.ShowForm(87084));
	}

	/// <summary>
	/// After setting the text, this changes the sprite beside the label. It looks for that sprite
	/// among the children of the label's parent.
	/// </summary>
	private UILabel SetProfileText(string LabelName, string Text, string spriteName)
	{
		Vector3 zero = new Vector3(SelectionStream.gpp(87088), SelectionStream.gpp(87092), SelectionStream.gpp(87096));
		UILabel result = SetProfileText(LabelName, Text, zero, SelectionStream.ShowForm(87100));
		if (result != null)
		{
			SetProfileSprite(result.transform.parent, spriteName);
		}
		return result;
	}

	/// <summary>
	/// Only the first child that has a UISprite gets the new sprite name and a resize. If no child
	/// has one, nothing changes.
	/// </summary>
	private void SetProfileSprite(Transform trans, string spriteName)
	{
		for (int i = 0; i < trans.GetChildCount(); i++)
		{
			UISprite component = trans.GetChild(i).GetComponent<UISprite>();
			if (component != null)
			{
				component.spriteName = spriteName;
				gsImage.Resize(component);
				break;
			}
		}
	}
}
