/*
 * Shows the items that can be given to the profile owner as a grid of recycled panels and sends
 * the chosen one as a present, paid from in-game balances or through an in-app store purchase.
 * Awake finds scene objects, creates two present popups and the panel pool, and loads item
 * definitions; Start and Show choose the item list by profile sex, fetch the owner's inventory and
 * place the drag camera. Update refills panel rows as the camera scrolls. A panel click leads to a
 * cash-item request, a style popup or a present popup, whose callbacks post the gift and apply the
 * reply. Store purchases go from SendPresentRuby through the billing popup to plugin events
 * subscribed in OnEnable, and are then reported to the server. selectedIndex, currentItemList,
 * inventoryLoaded and isSending are shared by nearly all of these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public partial class PresentClothBox : MonoBehaviour {
	/// <summary>
	/// Filled by loadClosetItemInfo with items whose "sex" attribute equals the same string
	/// ShowAllClothList compares the profile's sex against.
	/// </summary>
	private List<SItemInfo> sexItemList = new List<SItemInfo>();
	/// <summary>
	/// Every other item from the text asset, including rows that have no "sex" attribute at all.
	/// </summary>
	private List<SItemInfo> otherSexItemList = new List<SItemInfo>();
	/// <summary>
	/// Refers to one of the two lists above, not a copy, and is chosen in ShowAllClothList;
	/// selectedIndex and panelItemIndex both index into it, so whenever the list changes
	/// RepositionItem is called with its refresh flag to drop the stale panel indices.
	/// </summary>
	private List<SItemInfo> currentItemList;
	/// <summary>
	/// Found in Awake; Start, Show, the popups and every network reply use it, so the profile
	/// object must be in the scene before this component wakes.
	/// </summary>
	private ProfileBox profileBox;
	/// <summary>
	/// Plain present popup, instantiated in Awake; it handles store-paid items and items without
	/// period prices.
	/// </summary>
	public PresentClothPopUp boxOpener;
	/// <summary>
	/// Second present popup, instantiated in Awake; OpenPresentPopup uses it only when the item has
	/// a period price, and passes it the remaining period from GetPeriodItem.
	/// </summary>
	public PresentClothPopUp materialized;
	private ShortTimeMessage shortTimeMessage;
	/// <summary>
	/// Counts failed server reports of a store purchase; it is reset when a purchase starts or is
	/// paid, and the error handlers resend until it passes their limit.
	/// </summary>
	private int purchaseRetryCount;
	/// <summary>
	/// Index into currentItemList of the item being handled, set by OnItemClick or
	/// OpenPresentPopup(int) and reset by HidePopUp, which is why the purchase replies copy it
	/// before hiding.
	/// </summary>
	private int selectedIndex = j.SelectionStream.ShowForm(80208);
	/// <summary>
	/// UID of the profile owner who receives presents; a new value triggers an inventory request,
	/// and sends are skipped while it is empty.
	/// </summary>
	private string targetUserUID = string.Empty;
	private bool resetCameraPosition;
	private int reservedIndex = j.SelectionStream.ShowForm(80212);
	private int reservedCount = j.SelectionStream.ShowForm(80216);
	public GameObject wearOnPresent;
	private GameObject dragCamera;
	private string itemRootName = j.PaneLoader.ShowForm(122439);
	private GameObject itemRoot;
	private GameObject itemPanelPrefab;
	/// <summary>
	/// Ids of items given successfully while the list is open; SetPorifleUser and
	/// BtnProc_SucessWish clear it.
	/// </summary>
	public List<int> resWishItem = new List<int>();
	/// <summary>
	/// Set in Start and Show depending on whether an item requested from outside through
	/// profileBox.dxp was opened; Recv_sendUseInventory uses it to decide whether the success
	/// popup's button calls back into this object.
	/// </summary>
	private bool openedFromWish;
	private UILabel starLabel;
	private UILabel cashLabel;
	private GameObject menuObject;
	private CategoryLogic categoryLogic;
	private NxSoundMgr soundMgr;
	private string unusedText;
	private string defaultDesc = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80220));
	private GameObject stylePopup;
	private SItemInfo styleItem;
	private UILabel styleInfoLabel;
	private UILabel styleTitleLabel;
	private UITexture styleThumbTexture;
	private UITexture styleImageTexture;
	private UILabel styleButtonLabel;
	private UILabel styleCloseLabel;
	private string unusedString;
	/// <summary>
	/// Characters built in the constructor that SendPresent rejects in a present message.
	/// </summary>
	private char[] forbiddenChars;
	/// <summary>
	/// Checked before each send and by HidePopUp, which does nothing while it holds; it is
	/// reassigned after a send starts and in every reply, failure and store callback.
	/// </summary>
	private bool isSending;
	/// <summary>
	/// Message kept between SendPresent's confirmation popup and BtnProc_PresentAccept, which sends
	/// it.
	/// </summary>
	private string pendingMessage;
	/// <summary>
	/// Price of the current send, chosen in SendPresent and subtracted from the matching balance by
	/// Recv_sendUseInventory.
	/// </summary>
	private int presentPrice;
	private GameObject lessStarPopup;
	/// <summary>
	/// The selected item's queryInstance, used as the index for the store product id and for the
	/// cash price info.
	/// </summary>
	private int cashItemIndex = j.SelectionStream.ShowForm(80252);
	private string billingPayload = string.Empty;
	private GameObject billingPopup;
	private UISprite billingSprite;
	private UILabel billingLabel;
	/// <summary>
	/// Message sent along with the store purchase report, kept from SendPresentRuby until the
	/// result is reported.
	/// </summary>
	private string rubyPresentMessage = string.Empty;
	/// <summary>
	/// Vertical distance between panel rows; panel y positions and GetCoulmTop both divide or
	/// multiply by it.
	/// </summary>
	private float rowHeight = j.SelectionStream.gpp(80256);
	/// <summary>
	/// Size of the panel pool; RepositionItem treats it as a whole number of rows of columnCount
	/// panels.
	/// </summary>
	private int panelCount = j.SelectionStream.ShowForm(80260);
	/// <summary>
	/// Reallocated by Create_ItemPanel with panelCount entries.
	/// </summary>
	private GameObject[] itemPanels = new GameObject[j.SelectionStream.ShowForm(80264)];
	/// <summary>
	/// For each pooled panel, the list index it shows; a mismatch with the wanted index is what
	/// makes SetPanelRow refill a panel. Its size is fixed here, so it must hold at least
	/// panelCount entries.
	/// </summary>
	private int[] panelItemIndex = new int[j.SelectionStream.ShowForm(80268)];
	/// <summary>
	/// Row index last shown at the top; RepositionItem refills rows only when GetCoulmTop returns a
	/// different value.
	/// </summary>
	private int topRow;
	private int columnCount = j.SelectionStream.ShowForm(80272);
	private string newIconSpriteName = j.PaneLoader.ShowForm(69375);
	private string saleIconSpriteName = j.PaneLoader.ShowForm(69420);
	/// <summary>
	/// Expiry of each item the profile owner holds, keyed by item id, rebuilt by
	/// Recv_sendReqInventory and read by GetPeriodItem.
	/// </summary>
	private Dictionary<int, System.DateTime> itemExpireDates = new Dictionary<int, System.DateTime>();
	private int inventoryRetryCount;
	/// <summary>
	/// Gates OpenPresentPopup, because the period popup needs the inventory expiry dates.
	/// </summary>
	private bool inventoryLoaded;
	private BillingPurchase billingPurchase;
	private GameObject newsPopup;
	private UILabel newsLabel;
	private TStorePurchage tstorePurchase;
	/// <summary>
	/// Static and built lazily the first time the style popup is searched, mapping child names to
	/// the switch cases in OpenStylePopup(Material).
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, int> stylePopupChildMap;
	/// <summary>
	/// Builds forbiddenChars by filling three slots of a new array.
	/// </summary>
	public PresentClothBox() {
		char[] chars = new char[j.SelectionStream.ShowForm(80224)];
		chars[j.SelectionStream.ShowForm(80228)] = (char)j.SelectionStream.ShowForm(80232);
		chars[j.SelectionStream.ShowForm(80236)] = (char)j.SelectionStream.ShowForm(80240);
		chars[j.SelectionStream.ShowForm(80244)] = (char)j.SelectionStream.ShowForm(80248);
		forbiddenChars = chars;
	}
	private void Awake() {
		// The menu's active state is changed only when it is active, and OnHidePresentClosetList
		// does the reverse check, so each side acts once.
		menuObject = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(30772));
		GameObject categoryObject = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(10080));
		if (categoryObject) {
			categoryLogic = categoryObject.GetComponent <CategoryLogic>();
		}
		else {
			categoryLogic = null;
		}
		if (menuObject != null) {
			if (menuObject.active) {
				menuObject.SetActiveRecursively(j.SelectionStream.ShowForm(78652) != 0);
			}
		}
		soundMgr = NxSoundMgr.CreateObject();
		itemRoot = UnityEngine.GameObject.Find(itemRootName);
		// The panel prefab must be loaded before Create_ItemPanel runs at the end of Awake.
		itemPanelPrefab = gsResources.Load(j.PaneLoader.ShowForm(120688));
		dragCamera = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(120783));
		wearOnPresent = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(120913));
		GameObject profileObject = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(40672));
		// Registers this object with the profile box in both directions, so the profile box can
		// reach this screen as dwb.
		if (profileObject) {
			profileBox = profileObject.GetComponent<ProfileBox>();
			profileBox.SetPresentClothObject(gameObject);
			profileBox.dwb = this;
		}
		// Each popup prefab is instantiated, named, given its controls through InitControls, and
		// then has its active state set; a failed instantiation leaves the field null, which later
		// code checks.
		GameObject popupPrefab = gsResources.Load(j.PaneLoader.ShowForm(120982));
		GameObject popupObject = Instantiate(popupPrefab, new Vector3(j.SelectionStream.gpp(78656), j.SelectionStream.gpp(78660), j.SelectionStream.gpp(78664)), Quaternion.identity) as GameObject;
		if (popupObject != null) {
			popupObject.name = j.PaneLoader.ShowForm(121077);
			boxOpener = popupObject.GetComponent<PresentClothPopUp>();
			boxOpener.InitControls();
			popupObject.SetActiveRecursively(j.SelectionStream.ShowForm(78668) != 0);
		}
		popupPrefab = gsResources.Load(j.PaneLoader.ShowForm(121112));
		popupObject = Instantiate(popupPrefab, new Vector3(j.SelectionStream.gpp(78672), j.SelectionStream.gpp(78676), j.SelectionStream.gpp(78680)), Quaternion.identity) as GameObject;
		if (popupObject != null) {
			popupObject.name = j.PaneLoader.ShowForm(121209);
			materialized = popupObject.GetComponent<PresentClothPopUp>();
			materialized.InitControls();
			popupObject.SetActiveRecursively(j.SelectionStream.ShowForm(78684) != 0);
		}
		// The item lists must exist before Start calls ShowAllClothList.
		loadClosetItemInfo();
		starLabel = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(121246)).GetComponent<UILabel>();
		cashLabel = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(121283)).GetComponent<UILabel>();
		// cashLabel shows PHM.queryInstance and starLabel PHM.lastWindow; Recv_sendUseInventory
		// subtracts presentPrice from these same fields and rewrites the labels.
		cashLabel.text = GlobalData.PHM.queryInstance.ToString();
		starLabel.text = GlobalData.PHM.lastWindow.ToString();
		GameObject messageObject = UnityEngine.GameObject.Find(j.PaneLoader.ShowForm(27508));
		if (messageObject != null) {
			shortTimeMessage = messageObject.GetComponent<ShortTimeMessage>();
		}
		// When the screen aspect falls below the base by more than the threshold, the present
		// views are narrowed by aspect / baseAspect; a screen whose aspect is nine tenths of the
		// base gets an x scale of 0.9. OpenStylePopup later reads this scale to place its popup.
		float baseAspect = j.SelectionStream.gpp(78688);
		float aspect = (float)Screen.width / (float)Screen.height;
		float aspectDiff = aspect - baseAspect;
		if (aspectDiff < j.SelectionStream.gpp(78692)) {
			float scaleX = aspect / baseAspect;
			Vector3 scale = new Vector3(scaleX, j.SelectionStream.gpp(78700), j.SelectionStream.gpp(78704));
			wearOnPresent.transform.localScale = scale;
			itemRoot.transform.localScale = scale;
			if (boxOpener != null) {
				boxOpener.transform.GetChild(j.SelectionStream.ShowForm(78708)).localScale = scale;
			}
			if (materialized != null) {
				materialized.transform.GetChild(j.SelectionStream.ShowForm(78712)).localScale = scale;
			}
		}
		// Comes last because it needs itemRoot, itemPanelPrefab and dragCamera found above.
		Create_ItemPanel();
	}
	/// <summary>
	/// Loads the items that can be given (the text asset SItemInfo: one element an item, its
	/// attributes named after the SItemInfo fields they fill, plus "sex"). Items whose sex is the
	/// one ShowAllClothList tests go to sexItemList, the rest to otherSexItemList; both are then
	/// sorted by PresentItemLowerCompare.
	/// </summary>
	private void loadClosetItemInfo() {
		sexItemList.Clear();
		otherSexItemList.Clear();
		TextAsset asset = Resources.Load(nameof(SItemInfo), typeof(TextAsset)) as TextAsset;
		// A missing or empty asset leaves both lists empty, and RepositionItem then shows nothing.
		if (asset == null || string.IsNullOrEmpty(asset.text)) {
			return;
		}
		XmlDocument document = new XmlDocument();
		// With no resolver, the parser does not fetch external DTDs or entities named in the
		// asset.
		document.XmlResolver = null;
		document.LoadXml(asset.text);
		foreach (XmlNode row in document.DocumentElement.ChildNodes) {
			// Text and comment nodes have no attribute collection and are skipped.
			if (row.Attributes == null) {
				continue;
			}
			SItemInfo item = new SItemInfo();
			// Every public field of SItemInfo is filled from the attribute of the same name; the
			// invariant culture makes numbers parse the same on any device locale, missing
			// attributes keep the field's default, and a value that does not convert throws and
			// stops the load.
			foreach (System.Reflection.FieldInfo field in typeof(SItemInfo).GetFields()) {
				XmlAttribute value = row.Attributes[field.Name];
				if (value != null) {
					field.SetValue(item, System.Convert.ChangeType(value.Value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			XmlAttribute sex = row.Attributes["sex"];
			if (sex != null && sex.Value == j.PaneLoader.ShowForm(11799)) {
				sexItemList.Add(item);
			}
			else {
				otherSexItemList.Add(item);
			}
		}
		SortLower();
	}
	/// <summary>
	/// Sorts both lists, not only the current one, so switching lists later needs no resort.
	/// </summary>
	private void SortLower() {
		sexItemList.Sort(new PresentItemLowerCompare());
		otherSexItemList.Sort(new PresentItemLowerCompare());
	}
	private void SortHigh() {
		sexItemList.Sort(new PresentItemHighCompare());
		otherSexItemList.Sort(new PresentItemHighCompare());
	}
	/// <summary>
	/// SetPorifleUser may start the inventory request; the requested popup opens here only if the
	/// inventory is already in, otherwise Recv_sendReqInventory opens it on arrival.
	/// </summary>
	private void Start() {
		SetPorifleUser();
		ShowAllClothList();
		SetPresentClothCameraPosition();
		if (profileBox.dxp != 0 && inventoryLoaded) {
			OpenPresentPopup(profileBox.dxp);
			profileBox.dxp = j.SelectionStream.ShowForm(78844);
			openedFromWish = j.SelectionStream.ShowForm(78848) != 0;
		}
		else {
			openedFromWish = j.SelectionStream.ShowForm(78852) != 0;
		}
	}
	private void SetPorifleUser() {
		// The same owner keeps the loaded inventory and camera position; a different one gets a
		// camera reset and a fresh inventory request.
		if (targetUserUID.CompareTo(profileBox.GetProifileUserUID()) != 0) {
			targetUserUID = profileBox.GetProifileUserUID();
			resetCameraPosition = j.SelectionStream.ShowForm(78856) != 0;
			RequestFndInven();
		}
		// Runs on every call, so gifts recorded for the previous showing are forgotten.
		resWishItem.Clear();
	}
	private void ShowAllClothList() {
		// Compares the profile's sex with the same string loadClosetItemInfo used to split the
		// items.
		if (profileBox.GetProfileSex() == j.PaneLoader.ShowForm(11799)) {
			currentItemList = sexItemList;
		}
		else {
			currentItemList = otherSexItemList;
		}
		// Reindexes the panel pool for the chosen list.
		RepositionItem(j.SelectionStream.ShowForm(78860) != 0);
	}
	private void SetPresentClothCameraPosition() {
		// The spring, if present, gets a fixed target and enabled state on every showing.
		SpringPosition spring = dragCamera.GetComponent<SpringPosition>();
		if (spring != null) {
			spring.enabled = j.SelectionStream.ShowForm(78864) != 0;
			spring.target = new Vector3(j.SelectionStream.gpp(78868), j.SelectionStream.gpp(78872), j.SelectionStream.gpp(78876));
		}
		// Moves the camera only after an owner change, then reassigns the flag.
		if (resetCameraPosition) {
			dragCamera.transform.localPosition = new Vector3(j.SelectionStream.gpp(78880), j.SelectionStream.gpp(78884), j.SelectionStream.gpp(78888));
			resetCameraPosition = j.SelectionStream.ShowForm(78892) != 0;
		}
	}
	private void Update() {
		// Each frame while the grid is visible, lets RepositionItem refill rows that scrolled into
		// view.
		if (dragCamera.active) {
			RepositionItem(j.SelectionStream.ShowForm(78896) != 0);
		}
	}
	/// <summary>
	/// Reactivates this object and the grid views, then repeats Start's sequence, because Start
	/// runs only once per component.
	/// </summary>
	public void Show() {
		gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(78900) != 0);
		itemRoot.SetActiveRecursively(j.SelectionStream.ShowForm(78904) != 0);
		dragCamera.SetActiveRecursively(j.SelectionStream.ShowForm(78908) != 0);
		wearOnPresent.SetActiveRecursively(j.SelectionStream.ShowForm(78912) != 0);
		SetPorifleUser();
		ShowAllClothList();
		SetPresentClothCameraPosition();
		if (menuObject != null) {
			if (menuObject.active) {
				menuObject.SetActiveRecursively(j.SelectionStream.ShowForm(78916) != 0);
			}
		}
		if (profileBox.dxp != 0 && inventoryLoaded) {
			OpenPresentPopup(profileBox.dxp);
			profileBox.dxp = j.SelectionStream.ShowForm(78920);
			openedFromWish = j.SelectionStream.ShowForm(78924) != 0;
		}
		else {
			openedFromWish = j.SelectionStream.ShowForm(78928) != 0;
		}
		// Asks for fresh balances each time the screen is shown.
		GlobalData.PHM.RequestGameMoney();
	}
	public void OnHidePresentClosetList(GameObject obj) {
		GlobalData.Log(j.PaneLoader.ShowForm(121425));
		// Hide must run before this object's own active state changes, since it checks the views'
		// active flags.
		Hide();
		gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(78932) != 0);
		if (menuObject != null) {
			if (!menuObject.active) {
				menuObject.SetActiveRecursively(j.SelectionStream.ShowForm(78936) != 0);
			}
		}
		profileBox.dwf.Play(j.PaneLoader.ShowForm(32688));
	}
	public void Hide() {
		// Acts only when the item root, drag camera and present view are all active, so a repeated
		// call does nothing, CombackBlog included.
		if (itemRoot.active) {
			if (dragCamera.active) {
				if (wearOnPresent.active) {
					itemRoot.SetActiveRecursively(j.SelectionStream.ShowForm(78940) != 0);
					dragCamera.SetActiveRecursively(j.SelectionStream.ShowForm(78944) != 0);
					wearOnPresent.SetActiveRecursively(j.SelectionStream.ShowForm(78948) != 0);
					profileBox.CombackBlog();
				}
			}
		}
	}
	private void OnItemClick(GameObject obj) {
		GlobalData.Log(j.PaneLoader.ShowForm(121472));
		// A panel's name is its pool index, set in Create_ItemPanel, and panelItemIndex maps it to
		// the list index it currently shows.
		selectedIndex = panelItemIndex[int.Parse(obj.name)];
		if (selectedIndex >= j.SelectionStream.ShowForm(78952)) {
			if (selectedIndex < currentItemList.Count) {
				SItemInfo item = currentItemList[selectedIndex];
				// Items whose dataCount equals a fixed string go through the cash-item request,
				// items with a style image through the style popup, and the rest straight to the
				// present popup, the same routing as OpenPresentPopup(int).
				if (item.dataCount == j.PaneLoader.ShowForm(66576)) {
					OpenInvenCashPopup();
				}
				else if (currentItemList[selectedIndex].dlk != null) {
					OpenStylePopup();
				}
				else {
					OpenPresentPopup();
				}
			}
		}
	}
	private void OpenStylePopup() {
		SItemInfo item = currentItemList[selectedIndex];
		// For an item with a usable item code, a remaining period in the owner's inventory above
		// the threshold stops here with a message instead of the style popup.
		if (PlayHeartManager.IsUsableItemCode(item.idPosition)) {
			if (GetPeriodItem(currentItemList[selectedIndex].idPosition) > j.SelectionStream.ShowForm(78956)) {
				shortTimeMessage.OpenShortTimePopup(profileBox.GetProfileNickName() + GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(78960)), GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(78964)), null, null, null);
				shortTimeMessage.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(78968));
				shortTimeMessage.ShowBlackMask();
				return;
			}
		}
		styleItem = currentItemList[selectedIndex];
		// The loading text stays up until CoProc_GetStyleTexutre finishes.
		profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(78972)));
		StartCoroutine(CoProc_GetStyleTexutre(styleItem.dlk));
	}
	private void OpenStylePopup(Material mat) {
		profileBox.dvj.InActivePopupBox();
		profileBox.dvj.ActiveCam();
		profileBox.dvj.ShowBlackMask();
		UILabel popupLabel;
		// The popup is built once and cached; its parts are looked up by child name only on that
		// first build.
		if (stylePopup == null) {
			stylePopup = profileBox.dvj.Add_ShortTimePrefab(j.PaneLoader.ShowForm(66790), gameObject, j.PaneLoader.ShowForm(66819), out popupLabel);
			for (int childIndex = j.SelectionStream.ShowForm(78976); childIndex < stylePopup.transform.GetChildCount(); childIndex += j.SelectionStream.ShowForm(79008)) {
				Transform child = stylePopup.transform.GetChild(childIndex);
				if (child.name != null) {
					if (stylePopupChildMap == null) {
						var dict = new Dictionary<string, int>(j.SelectionStream.ShowForm(78980));
						dict.Add(j.PaneLoader.ShowForm(66854), j.SelectionStream.ShowForm(78984));
						dict.Add(j.PaneLoader.ShowForm(10057), j.SelectionStream.ShowForm(78988));
						dict.Add(j.PaneLoader.ShowForm(66879), j.SelectionStream.ShowForm(78992));
						dict.Add(j.PaneLoader.ShowForm(10034), j.SelectionStream.ShowForm(78996));
						dict.Add(j.PaneLoader.ShowForm(66900), j.SelectionStream.ShowForm(79000));
						dict.Add(j.PaneLoader.ShowForm(32967), j.SelectionStream.ShowForm(79004));
						stylePopupChildMap = dict;
					}
					int childKind;
					// Children whose names are not in the map are ignored.
					if (stylePopupChildMap.TryGetValue(child.name, out childKind)) {
						switch (childKind) {
							case 0:
								styleThumbTexture = ProfileBox.FindChildObject(child, j.PaneLoader.ShowForm(50958)).GetComponent<UITexture>();
								break;
							case 1:
								styleImageTexture = child.GetComponent<UITexture>();
								break;
							case 2:
								styleTitleLabel = child.GetComponent<UILabel>();
								break;
							case 3:
								styleInfoLabel = child.GetComponent<UILabel>();
								break;
							case 4:
								styleButtonLabel = GlobalData.FindChildLabel(child);
								break;
							case 5:
								styleCloseLabel = GlobalData.FindChildLabel(child).GetComponent<UILabel>();
								break;
						}
					}
				}
			}
		}
		// Uses the x scale set in Awake: narrowed screens centre the popup and its collider,
		// others use fixed offsets.
		if (wearOnPresent.transform.localScale.x < j.SelectionStream.gpp(79012)) {
			stylePopup.transform.localPosition = Vector3.zero;
			stylePopup.GetComponent<BoxCollider>().center = Vector3.zero;
		}
		else {
			stylePopup.transform.localPosition = new Vector3(j.SelectionStream.gpp(79016), j.SelectionStream.gpp(79020), j.SelectionStream.gpp(79024));
			stylePopup.GetComponent<BoxCollider>().center = new Vector3(j.SelectionStream.gpp(79028), j.SelectionStream.gpp(79032), j.SelectionStream.gpp(79036));
		}
		// Every child with a button message is pointed at this object on each opening.
		for (int childIndex = j.SelectionStream.ShowForm(79040); childIndex < stylePopup.transform.GetChildCount(); childIndex += j.SelectionStream.ShowForm(79044)) {
			Transform child = stylePopup.transform.GetChild(childIndex);
			UIButtonMessage buttonMessage = child.GetComponent<UIButtonMessage>();
			if (buttonMessage != null) {
				buttonMessage.target = gameObject;
			}
		}
		styleTitleLabel.text = styleItem.lastWindow;
		styleInfoLabel.text = styleItem.lastColor;
		styleThumbTexture.material = GlobalData.GetMeshMaterial(styleItem.idPosition);
		// Falls back to the item's thumbnail material when no mesh material exists.
		if (styleThumbTexture.material == null) {
			styleThumbTexture.material = GlobalData.GetThumNailMaterial(styleItem.nameEnabled);
		}
		// The downloaded image; BtnProc_StylePoup drops it on the paths that reach its end.
		styleImageTexture.material = mat;
		// The button text depends on whether the item code is a usable item.
		if (PlayHeartManager.IsUsableItemCode(styleItem.idPosition)) {
			styleButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79048));
		}
		else {
			styleButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79052));
		}
		styleCloseLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79056));
		stylePopup.SetActiveRecursively(j.SelectionStream.ShowForm(79060) != 0);
		stylePopup.animation.Play();
		soundMgr.Play(j.PaneLoader.ShowForm(33589));
	}
	private void BtnProc_StylePoup(GameObject obj) {
		// The button is identified by a substring of its name: one leads to the present popup, one
		// acts on the item's nextContainer, and any other closes the message popup.
		if (obj.name.IndexOf(j.PaneLoader.ShowForm(40862)) >= j.SelectionStream.ShowForm(79064)) {
			profileBox.dvj.Close_Popup();
			OpenPresentPopup();
		}
		else if (obj.name.IndexOf(j.PaneLoader.ShowForm(66917)) >= j.SelectionStream.ShowForm(79068)) {
			// An item without nextContainer leaves the popup open and its image in place.
			if (styleItem.nextContainer == null) {
				return;
			}
			// A nextContainer holding the tested substring is opened in a web view; otherwise it
			// is treated as a profile target.
			if (styleItem.nextContainer.IndexOf(j.PaneLoader.ShowForm(66926)) >= j.SelectionStream.ShowForm(79072)) {
				GlobalData.ShowWebView(styleItem.nextContainer);
			}
			else {
				if (PlayHeartManager.IsUsableItemCode(styleItem.idPosition)) {
					// A result of 0 and a positive result each change the button text, the
					// positive one with the number appended; the popup stays open in both cases.
					int voiceResult = GlobalMusicManager.OpenSampleVoice(styleItem.idPosition);
					if (voiceResult == 0) {
						styleButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79076));
					}
					else if (voiceResult > j.SelectionStream.ShowForm(79080)) {
						styleButtonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79084)) + j.PaneLoader.ShowForm(66933) + voiceResult;
					}
					return;
				}
				// The present popup is hidden only when the profile change succeeds; the style
				// popup closes in either case.
				if (profileBox.SetProfile(styleItem.nextContainer)) {
					HidePopUp();
				}
				profileBox.dvj.Close_Popup();
			}
		}
		else {
			shortTimeMessage.Close_Popup();
		}
		styleImageTexture.material = null;
	}
	private IEnumerator CoProc_GetStyleTexutre(string filename) {
		// The same relative path is used for the local cache and the resource server, so a
		// downloaded image is found locally next time.
		string localPath = GlobalData.rootDataPath + j.PaneLoader.ShowForm(184512) + filename;
		string remoteUrl = GlobalData.resourceSvrURI + j.PaneLoader.ShowForm(184512) + filename;
		Shader shader = Shader.Find(j.PaneLoader.ShowForm(22929));
		WWW www = null;
		FileInfo localFile = new FileInfo(localPath);
		// A cached file is read through a file URL built from the cache path; otherwise the image
		// is downloaded and saved, creating the cache directory first if needed.
		if (localFile.Exists) {
			www = new WWW(j.PaneLoader.ShowForm(23130) + localPath);
			yield return www;
		}
		else {
			www = new WWW(remoteUrl);
			yield return www;
			DirectoryInfo directory = new DirectoryInfo(GlobalData.rootDataPath + j.PaneLoader.ShowForm(16960));
			if (!directory.Exists) {
				directory.Create();
			}
			UIRoulette.SaveFileWWW(localPath, www);
		}
		// Ends the loading text started by OpenStylePopup.
		profileBox.dwc.Net_LoadingOFF();
		// Only a download without error and with a texture opens the style popup; any other
		// outcome falls back to the present popup, so the click still leads somewhere.
		if (www != null) {
			if (www.error == null) {
				if (www.texture != null) {
					Material material;
					material = new Material(shader);
					material.mainTexture = www.texture;
					OpenStylePopup(material);
					yield break;
				}
			}
		}
		OpenPresentPopup();
	}
	private void OpenInvenCashPopup() {
		profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79088)));
		// Sends the selected item's id; the reply goes to Recv_sendReqInventoryCash and failures
		// only end the loading text.
		GlobalData.dataProtocol.CloseServer(currentItemList[selectedIndex].idPosition, new NetCommander.RecvFuncXML(Recv_sendReqInventoryCash), new NetCommander.ErrorFunc(Error_sendReqInventoryCash));
	}
	private void Recv_sendReqInventoryCash(string xmlData) {
		profileBox.dwc.Net_LoadingOFF();
		// Null means the request failed and shows a network error.
		if (xmlData == null) {
			shortTimeMessage.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79092)));
			return;
		}
		XmlDocument xmlDataDoc = new XmlDocument();
		try {
			xmlDataDoc.LoadXml(xmlData);
		}
		catch (XmlException) {
			shortTimeMessage.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79096)));
			return;
		}
		// Reads the result and result code from the reply's first node.
		XmlNode xmlDataHead = xmlDataDoc.FirstChild;
		XmlNode xmlDataResultNode = xmlDataHead.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		string xmlDataResult = xmlDataResultNode.InnerText;
		XmlNode xmlDataResultCodeNode = xmlDataHead.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		string xmlDataResultCode = xmlDataResultCodeNode.InnerText;
		int xmlDataResultInt = int.Parse(xmlDataResult);
		int.Parse(xmlDataResultCode);
		// On the success value, the server's message, if any, is shown in a layout popup whose
		// button calls back into this object; on any other value it is shown as a plain message
		// popup.
		if (xmlDataResultInt == j.SelectionStream.ShowForm(79100)) {
			XmlNode xmlDataMSG = xmlDataHead.SelectSingleNode(j.PaneLoader.ShowForm(14329));
			if (xmlDataMSG != null) {
				profileBox.dvj.ShortTimePopup_Layout(j.PaneLoader.ShowForm(67072), j.SelectionStream.ShowForm(79104), xmlDataMSG.InnerText, gameObject, j.PaneLoader.ShowForm(67091));
			}
		}
		else {
			XmlNode xmlDataMSG = xmlDataHead.SelectSingleNode(j.PaneLoader.ShowForm(14329));
			if (xmlDataMSG != null) {
				profileBox.dvj.OpenShortTimePopup(xmlDataMSG.InnerText, null, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79108)), null, null);
				profileBox.dvj.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(79112));
			}
		}
	}
	private void BtnProc_OpenInvenCash(GameObject obj) {
		// Closes the cash popup and opens the present popup for the same selectedIndex.
		profileBox.dvj.Close_Popup();
		OpenPresentPopup();
	}
	private void Error_sendReqInventoryCash() {
		profileBox.dwc.Net_LoadingOFF();
	}
	private void OpenPresentPopup(int itemId) {
		// Linear search by item id; the first match is selected and routed like a panel click.
		for (int index = j.SelectionStream.ShowForm(79116); index < currentItemList.Count; index += j.SelectionStream.ShowForm(79120)) {
			SItemInfo item = currentItemList[index];
			if (item.idPosition == itemId) {
				selectedIndex = index;
				SItemInfo selected = currentItemList[index];
				if (selected.dataCount == j.PaneLoader.ShowForm(66576)) {
					OpenInvenCashPopup();
				}
				else if (currentItemList[index].dlk != null) {
					OpenStylePopup();
				}
				else {
					OpenPresentPopup();
				}
				return;
			}
		}
		// An id not in the current list shows a message only above the threshold, so zero and
		// lower ids are ignored quietly.
		if (itemId > j.SelectionStream.ShowForm(79124)) {
			shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79128)), j.SelectionStream.gpp(79132));
			shortTimeMessage.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(79136));
		}
	}
	private void OpenPresentPopup() {
		// Without the owner's inventory the period popup could not show the remaining period, so
		// nothing opens until Recv_sendReqInventory has run.
		if (!inventoryLoaded) {
			return;
		}
		int[] prices = new int[j.SelectionStream.ShowForm(79140)];
		// The three price strings are parsed into slots of one array; any string that fails to
		// parse leaves its slot at 0.
		int.TryParse(currentItemList[selectedIndex].childLock, out prices[j.SelectionStream.ShowForm(79144)]);
		int.TryParse(currentItemList[selectedIndex].nextQuery, out prices[j.SelectionStream.ShowForm(79148)]);
		int.TryParse(currentItemList[selectedIndex].childFilter, out prices[j.SelectionStream.ShowForm(79152)]);
		// TryParse of null always fails and writes 0 to that slot.
		int.TryParse((string)null, out prices[j.SelectionStream.ShowForm(79156)]);
		if (boxOpener != null) {
			Material itemMaterial = GlobalData.GetThumNailMaterial(currentItemList[selectedIndex].nameEnabled);
			// Items whose queryInstance differs from the tested value are paid through the store,
			// so their popup calls SendPresentRuby instead of SendPresent.
			if (currentItemList[selectedIndex].queryInstance != j.SelectionStream.ShowForm(79160)) {
				// When that login check matches, the user is asked to register instead of seeing
				// the store popup.
				if (!GlobalData.als && (int)GlobalData.PHM.loginType == j.SelectionStream.ShowForm(79164) && GlobalData.PHM.rewardState == 0) {
					shortTimeMessage.OpenRegistCyletix(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79168)), categoryLogic.RegistCyletixPlay);
					return;
				}
				boxOpener.Show(currentItemList[selectedIndex], itemMaterial, profileBox.GetProfileNickName(), j.SelectionStream.ShowForm(79172), GlobalData.previousMessage, SendPresentRuby, HidePopUp);
			}
			else {
				// The period popup (materialized) is used only when a period price exists. Otherwise the
				// plain popup gets a fixed period.
				if (materialized != null && (prices[j.SelectionStream.ShowForm(79176)] > j.SelectionStream.ShowForm(79180) || prices[j.SelectionStream.ShowForm(79184)] > j.SelectionStream.ShowForm(79188))) {
					materialized.Show(currentItemList[selectedIndex], itemMaterial, profileBox.GetProfileNickName(), GetPeriodItem(currentItemList[selectedIndex].idPosition), GlobalData.previousMessage, SendPresent, HidePopUp);
				}
				else {
					boxOpener.Show(currentItemList[selectedIndex], itemMaterial, profileBox.GetProfileNickName(), j.SelectionStream.ShowForm(79192), GlobalData.previousMessage, SendPresent, HidePopUp);
				}
			}
			profileBox.dwf.Play(j.PaneLoader.ShowForm(40460));
			// Panel colliders are disabled so clicks behind the popup cannot select another item;
			// HidePopUp enables them again.
			OnDisableItemCoillder();
		}
	}
	private void SendPresent(string msg, int selPeriod) {
		// Null or empty messages skip every check and are sent as they are.
		if (msg != null) {
			if (msg != string.Empty) {
				if (GlobalData.IsBadWord(msg)) {
					ShowMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79196)), j.SelectionStream.gpp(79200));
					return;
				}
				// Any character from forbiddenChars rejects the message and leaves the popup open.
				for (int charIndex = j.SelectionStream.ShowForm(79204); charIndex < forbiddenChars.Length; charIndex += j.SelectionStream.ShowForm(79220)) {
					if (msg.IndexOf(forbiddenChars[charIndex]) >= j.SelectionStream.ShowForm(79208)) {
						ShowMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79212)), j.SelectionStream.gpp(79216));
						return;
					}
				}
				// Every occurrence of that substring is replaced before the message is sent.
				if (msg.IndexOf(j.PaneLoader.ShowForm(42776)) >= j.SelectionStream.ShowForm(79224)) {
					msg = msg.Replace(j.PaneLoader.ShowForm(42776), j.PaneLoader.ShowForm(42779));
				}
			}
		}
		// Prices are parsed again here because the popup returns only the message and the chosen
		// period.
		int[] prices = new int[j.SelectionStream.ShowForm(79228)];
		int.TryParse(currentItemList[selectedIndex].childLock, out prices[j.SelectionStream.ShowForm(79232)]);
		int.TryParse(currentItemList[selectedIndex].nextQuery, out prices[j.SelectionStream.ShowForm(79236)]);
		int.TryParse(currentItemList[selectedIndex].childFilter, out prices[j.SelectionStream.ShowForm(79240)]);
		presentPrice = prices[j.SelectionStream.ShowForm(79244)];
		// With a period price, selPeriod chooses the slot directly, so the popup must pass an
		// index within the array; without one, presentPrice keeps the default slot.
		if (prices[j.SelectionStream.ShowForm(79248)] > j.SelectionStream.ShowForm(79252) || prices[j.SelectionStream.ShowForm(79256)] > j.SelectionStream.ShowForm(79260)) {
			presentPrice = prices[selPeriod];
			int priceType = currentItemList[selectedIndex].dld;
			// Each price type is checked against its own balance: one against PHM.lastWindow,
			// which opens the short-of-stars popup, the other against PHM.queryInstance.
			if (priceType == j.SelectionStream.ShowForm(79264) && GlobalData.PHM.lastWindow < presentPrice) {
				OpenPopupLessStar();
				HidePopUp();
				return;
			}
			if (priceType == j.SelectionStream.ShowForm(79268) && GlobalData.PHM.queryInstance < presentPrice) {
				ShowMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79272)), j.SelectionStream.gpp(79276));
				HidePopUp();
				return;
			}
			// For item ids from the threshold up, the confirmation text is chosen by price type
			// and by period 0 to 2; any other combination leaves it null and the gift is sent
			// without confirmation.
			if (currentItemList[selectedIndex].idPosition >= j.SelectionStream.ShowForm(79280)) {
				string str = null;
				if (priceType == j.SelectionStream.ShowForm(79284)) {
					switch (selPeriod) {
						case 0:
							str = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79288), currentItemList[selectedIndex].dlc, presentPrice);
							break;
						case 1:
							str = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79292), currentItemList[selectedIndex].dlc, presentPrice);
							break;
						case 2:
							str = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79296), currentItemList[selectedIndex].dlc, presentPrice);
							break;
					}
				}
				else if (priceType == j.SelectionStream.ShowForm(79300)) {
					switch (selPeriod) {
						case 0:
							str = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79304), currentItemList[selectedIndex].dlc, presentPrice);
							break;
						case 1:
							str = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79308), currentItemList[selectedIndex].dlc, presentPrice);
							break;
						case 2:
							str = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79312), currentItemList[selectedIndex].dlc, presentPrice);
							break;
					}
				}
				if (str != null) {
					// Kept for BtnProc_PresentAccept, which sends it once the user confirms.
					pendingMessage = msg;
					string okText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79316));
					string cancelText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79320));
					profileBox.dvj.OpenShortTimePopup(str, okText, cancelText, gameObject, j.PaneLoader.ShowForm(121511));
					profileBox.dvj.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(79324));
					profileBox.dvj.blackMask.active = j.SelectionStream.ShowForm(79328) != 0;
					return;
				}
			}
		}
		else {
			// Without period prices, only the tested price type is checked, against childLock read
			// as a number.
			if (currentItemList[selectedIndex].dld == j.SelectionStream.ShowForm(79332)) {
				if (GlobalData.PHM.queryInstance < int.Parse(currentItemList[selectedIndex].childLock)) {
					ShowMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79336)), j.SelectionStream.gpp(79340));
					HidePopUp();
					return;
				}
			}
		}
		// Sends only when there is an owner and no send is running.
		if (targetUserUID.Length > j.SelectionStream.ShowForm(79344) && !isSending) {
			if (profileBox.dwc != null) {
				profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79348)));
				profileBox.dwc.backgroundTexture.enabled = j.SelectionStream.ShowForm(79352) != 0;
			}
			string wishPath = null;
			// The wish path is attached only when the category's wish entry belongs to this
			// profile and names this item.
			if (categoryLogic != null && categoryLogic.ckh != null) {
				if (categoryLogic.ckh.idPosition == profileBox.drs) {
					if (categoryLogic.ckh.cov == currentItemList[selectedIndex].idPosition) {
						wishPath = categoryLogic.ckh.pathInstance;
					}
				}
			}
			GlobalData.dataProtocol.ShowForm(currentItemList[selectedIndex].dld, presentPrice, currentItemList[selectedIndex].idPosition.ToString(), targetUserUID, msg, profileBox.isWishItem(currentItemList[selectedIndex].idPosition), wishPath, Recv_sendUseInventory, Error_sendUseInventory);
			isSending = (isSending ? 1 : 0) == j.SelectionStream.ShowForm(79356);
		}
		// The sound plays even when the send was skipped.
		profileBox.dwf.Play(j.PaneLoader.ShowForm(66479));
	}
	private void BtnProc_PresentAccept(GameObject obj) {
		profileBox.dvj.Close_Popup();
		// A button whose name contains that substring only closes the confirmation.
		if (obj.name.IndexOf(j.PaneLoader.ShowForm(67353)) >= j.SelectionStream.ShowForm(79360)) {
			return;
		}
		// Same send as the end of SendPresent, with pendingMessage and the presentPrice it
		// computed, so the two blocks must change together.
		if (targetUserUID.Length > j.SelectionStream.ShowForm(79364) && !isSending) {
			if (profileBox.dwc != null) {
				profileBox.dwc.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79368)));
				profileBox.dwc.backgroundTexture.enabled = j.SelectionStream.ShowForm(79372) != 0;
			}
			string wishPath = null;
			if (categoryLogic != null && categoryLogic.ckh != null) {
				if (categoryLogic.ckh.idPosition == profileBox.drs) {
					if (categoryLogic.ckh.cov == currentItemList[selectedIndex].idPosition) {
						wishPath = categoryLogic.ckh.pathInstance;
					}
				}
			}
			GlobalData.dataProtocol.ShowForm(currentItemList[selectedIndex].dld, presentPrice, currentItemList[selectedIndex].idPosition.ToString(), targetUserUID, pendingMessage, profileBox.isWishItem(currentItemList[selectedIndex].idPosition), wishPath, Recv_sendUseInventory, Error_sendUseInventory);
			isSending = (isSending ? 1 : 0) == j.SelectionStream.ShowForm(79376);
		}
		profileBox.dwf.Play(j.PaneLoader.ShowForm(66479));
	}
	private void OpenPopupLessStar() {
		ShortTimeMessage message = profileBox.dvj;
		message.InActivePopupBox();
		message.popupCamera.active = j.SelectionStream.ShowForm(79380) != 0;
		message.blackMask.active = j.SelectionStream.ShowForm(79384) != 0;
		if (lessStarPopup == null) {
			UILabel popupLabel;
			// Created once and parented to the profile box object, not to this one.
			lessStarPopup = message.Add_ShortTimePrefab(j.PaneLoader.ShowForm(40802), profileBox.gameObject, j.PaneLoader.ShowForm(40829), out popupLabel);
		}
		lessStarPopup.SetActiveRecursively(j.SelectionStream.ShowForm(79388) != 0);
		lessStarPopup.GetComponent<Animation>().Play();
		soundMgr.Play(j.PaneLoader.ShowForm(33589));
	}
	private void Recv_sendUseInventory(string xmlData) {
		// Reassigned first so the HidePopUp calls below are not blocked.
		isSending = (isSending ? 1 : 0) == j.SelectionStream.ShowForm(79392);
		if (profileBox.dwc != null) {
			profileBox.dwc.Net_LoadingOFF();
		}
		// Null, or a reply that is not XML, shows an error and closes the popup.
		if (xmlData == null) {
			GlobalData.Log(j.PaneLoader.ShowForm(9771));
			string errorText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79396));
			ShowMessage(errorText, j.SelectionStream.gpp(79400));
			HidePopUp();
			return;
		}
		XmlDocument document = new XmlDocument();
		try {
			document.LoadXml(xmlData);
		}
		catch (XmlException) {
			string parseErrorText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79404));
			ShowMessage(parseErrorText, j.SelectionStream.gpp(79408));
			HidePopUp();
			return;
		}
		XmlNode head = document.FirstChild;
		XmlNode resultNode = head.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		string resultText = resultNode.InnerText;
		GlobalData.Log(j.PaneLoader.ShowForm(33228) + resultNode.InnerText);
		XmlNode resultCodeNode = head.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		string resultCodeText = resultCodeNode.InnerText;
		GlobalData.Log(j.PaneLoader.ShowForm(33304) + resultCodeText);
		int result = int.Parse(resultText);
		int.Parse(resultCodeText);
		if (result == j.SelectionStream.ShowForm(79412)) {
			string successText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79416), profileBox.GetProfileNickName());
			if (shortTimeMessage != null) {
				// Only a present opened from a wish routes the success button back to this object,
				// which then closes the list.
				if (openedFromWish) {
					shortTimeMessage.OpenShortTimePopup(successText, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79420)), null, gameObject, j.PaneLoader.ShowForm(121554));
				}
				else {
					shortTimeMessage.OpenShortTimePopup(successText, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79424)), null, null, null);
				}
				shortTimeMessage.ShowBlackMask();
				shortTimeMessage.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(79428));
				profileBox.dwf.Play(j.PaneLoader.ShowForm(66649));
			}
			// Records the gift and clears the category's wish entry when it was this item for this
			// profile.
			resWishItem.Add(currentItemList[selectedIndex].idPosition);
			if (categoryLogic != null && categoryLogic.ckh != null) {
				if (categoryLogic.ckh.idPosition == profileBox.drs) {
					if (categoryLogic.ckh.cov == currentItemList[selectedIndex].idPosition) {
						categoryLogic.ckh = null;
					}
				}
			}
			PBLogManager.Add_Present(profileBox.drs, profileBox.GetProfileNickName(), currentItemList[selectedIndex].dlc);
			// Plays the gift voice only when the profile box did not play its own.
			if (!profileBox.BlogVoiceGift()) {
				GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(79432), j.SelectionStream.gpp(79436));
			}
			// Points come from the reply when present; otherwise they start at the default and, if
			// 0, get a fallback chosen by price type and by whether the item id lies in the tested
			// range.
			XmlNode pointNode = head.SelectSingleNode(j.PaneLoader.ShowForm(121591));
			int point;
			if (pointNode != null) {
				point = int.Parse(pointNode.InnerText);
			}
			else {
				point = j.SelectionStream.ShowForm(79440);
			}
			bool inRange;
			if (currentItemList[selectedIndex].idPosition >= j.SelectionStream.ShowForm(79444) && currentItemList[selectedIndex].idPosition < j.SelectionStream.ShowForm(79448)) {
				inRange = (byte)j.SelectionStream.ShowForm(79452) != 0;
			}
			else {
				inRange = (byte)j.SelectionStream.ShowForm(79456) != 0;
			}
			// The price is subtracted from the balance that matches the price type, and the
			// matching label is rewritten.
			if (currentItemList[selectedIndex].dld == j.SelectionStream.ShowForm(79460)) {
				GlobalData.PHM.lastWindow -= presentPrice;
				starLabel.text = GlobalData.PHM.lastWindow.ToString();
				if (point == 0) {
					if (inRange) {
						point = j.SelectionStream.ShowForm(79464);
					}
					else {
						point = j.SelectionStream.ShowForm(79468);
					}
				}
			}
			else if (currentItemList[selectedIndex].dld == j.SelectionStream.ShowForm(79472)) {
				GlobalData.PHM.queryInstance -= presentPrice;
				cashLabel.text = GlobalData.PHM.queryInstance.ToString();
				if (point == 0) {
					if (inRange) {
						point = j.SelectionStream.ShowForm(79476);
					}
					else {
						point = j.SelectionStream.ShowForm(79480);
					}
				}
			}
			// Points are credited to the profile's nickname only above the threshold.
			if (point > j.SelectionStream.ShowForm(79484)) {
				GlobalData.AddChannelUser(profileBox.GetProfileNickName(), point);
			}
		}
		else {
			// On failure the server's message is shown if there is one, else a default text.
			XmlNode messageNode = head.SelectSingleNode(j.PaneLoader.ShowForm(14329));
			if (messageNode != null) {
				shortTimeMessage.SetMessage(messageNode.InnerText, j.SelectionStream.gpp(79488));
			}
			else {
				shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79492)), j.SelectionStream.gpp(79496));
			}
			shortTimeMessage.SetMessageBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(79500));
		}
		// Runs on success and failure alike, after the local subtraction, so balances sent in the
		// reply are applied last.
		GlobalData.PHM.ApplyMoneyNode(head);
		HidePopUp();
	}
	private void Error_sendUseInventory() {
		// Reassigned so HidePopUp can close the popup after a failed send.
		isSending = (isSending ? 1 : 0) == j.SelectionStream.ShowForm(79504);
		if (profileBox.dwc != null) {
			profileBox.dwc.Net_LoadingOFF();
		}
		string errorText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79508));
		ShowMessage(errorText, j.SelectionStream.gpp(79512));
		HidePopUp();
	}
	public void SendPresentRuby(string msg, int selPeriod) {
		// A new purchase starts with a fresh retry count, the product index from the item, and the
		// message to report with it.
		purchaseRetryCount = j.SelectionStream.ShowForm(79516);
		cashItemIndex = currentItemList[selectedIndex].queryInstance;
		rubyPresentMessage = msg;
		GlobalData.Log(j.PaneLoader.ShowForm(33872) + cashItemIndex);
		shortTimeMessage.InActivePopupBox();
		shortTimeMessage.popupCamera.active = j.SelectionStream.ShowForm(79520) != 0;
		// The billing popup is built once, and its sprite is found by child name; a reused popup
		// only has its buttons pointed back at this object.
		if (billingPopup == null) {
			billingPopup = shortTimeMessage.Add_ShortTimePrefab(j.PaneLoader.ShowForm(33762), gameObject, j.PaneLoader.ShowForm(33787), out billingLabel);
			for (int childIndex = j.SelectionStream.ShowForm(79524); childIndex < billingPopup.transform.GetChildCount(); childIndex += j.SelectionStream.ShowForm(79528)) {
				Transform child = billingPopup.transform.GetChild(childIndex);
				if (child.name == j.PaneLoader.ShowForm(33828)) {
					billingSprite = child.GetComponent<UISprite>();
				}
			}
		}
		else {
			shortTimeMessage.SetUiBtnMsg(billingPopup.transform, gameObject, j.PaneLoader.ShowForm(33787));
		}
		// The item's childLock string is shown as the price in the purchase text.
		billingLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79532), currentItemList[selectedIndex].childLock);
		billingPopup.SetActiveRecursively(j.SelectionStream.ShowForm(79536) != 0);
		billingPopup.GetComponent<Animation>().Play();
		soundMgr.Play(j.PaneLoader.ShowForm(33589));
	}
	private void BtnProc_BillingPopup(GameObject obj) {
		// Closes the popup for every button; the one with that name stops here.
		shortTimeMessage.Close_Popup();
		if (obj.name == j.PaneLoader.ShowForm(33851)) {
			return;
		}
		// On the first tested platform the purchase dialog opens for each known market, market 0
		// with a fixed payload and the others with an empty one; an unknown market opens nothing.
		if ((int)Application.platform == j.SelectionStream.ShowForm(79540)) {
			if ((int)IapItemDb.Instance().iapMarket == 0) {
				billingPayload = j.PaneLoader.ShowForm(33917);
				IapItemDb.Instance().PopPurchaseDialog(IapItemDb.Instance().ItemId(cashItemIndex), billingPayload);
			}
			else if ((int)IapItemDb.Instance().iapMarket == j.SelectionStream.ShowForm(79544)) {
				billingPayload = string.Empty;
				IapItemDb.Instance().PopPurchaseDialog(IapItemDb.Instance().ItemId(cashItemIndex), billingPayload);
			}
			else if ((int)IapItemDb.Instance().iapMarket == j.SelectionStream.ShowForm(79548)) {
				billingPayload = string.Empty;
				IapItemDb.Instance().PopPurchaseDialog(IapItemDb.Instance().ItemId(cashItemIndex), billingPayload);
			}
		}
		else if ((int)Application.platform == j.SelectionStream.ShowForm(79552)) {
			shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79556)), j.SelectionStream.gpp(79560));
			shortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(79564) != 0;
			IapItemDb.Instance().PopPurchaseDialog(IapItemDb.Instance().ItemId(cashItemIndex), billingPayload);
		}
	}
	public void HidePopUp() {
		// Does nothing while a send is running, so every handler reassigns isSending before
		// calling it.
		if (isSending) {
			return;
		}
		if (boxOpener != null) {
			boxOpener.Hide();
		}
		if (materialized != null) {
			materialized.Hide();
		}
		OnEnableItemCollider();
		// Clears the selection, which is why the purchase replies copy selectedIndex first.
		selectedIndex = j.SelectionStream.ShowForm(79568);
		profileBox.dwf.Play(j.PaneLoader.ShowForm(66479));
	}
	private void BtnProc_SucessWish(GameObject obj) {
		shortTimeMessage.Close_Popup();
		// Closes the whole list after a wish gift was confirmed.
		OnHidePresentClosetList(null);
		resWishItem.Clear();
	}
	private void ShowMessage(string msg, float fTime) {
		// Messages are dropped when no message object was found in Awake.
		if (shortTimeMessage != null) {
			shortTimeMessage.SetMessage(msg, fTime);
		}
	}
	private void OnEnableItemCollider() {
		// Enables the colliders of every pooled panel that exists; OnDisableItemCoillder is the
		// mirror used while a popup is open.
		for (int panelIndex = j.SelectionStream.ShowForm(79572); panelIndex < panelCount; panelIndex += j.SelectionStream.ShowForm(79580)) {
			if (itemPanels[panelIndex] != null) {
				BoxCollider panelCollider = itemPanels[panelIndex].GetComponent<BoxCollider>();
				if (panelCollider != null) {
					panelCollider.enabled = j.SelectionStream.ShowForm(79576) != 0;
				}
			}
		}
	}
	private void OnDisableItemCoillder() {
		for (int panelIndex = j.SelectionStream.ShowForm(79584); panelIndex < panelCount; panelIndex += j.SelectionStream.ShowForm(79592)) {
			if (itemPanels[panelIndex] != null) {
				BoxCollider panelCollider = itemPanels[panelIndex].GetComponent<BoxCollider>();
				if (panelCollider != null) {
					panelCollider.enabled = j.SelectionStream.ShowForm(79588) != 0;
				}
			}
		}
	}
	private void Create_ItemPanel() {
		// Every panel gets its pool index as its name, which OnItemClick parses, the drag camera
		// so dragging a panel scrolls the grid, and a button message pointing at this object.
		itemPanels = new GameObject[panelCount];
		for (int panelIndex = j.SelectionStream.ShowForm(79596); panelIndex < panelCount; panelIndex += j.SelectionStream.ShowForm(79608)) {
			GameObject panel = Instantiate(itemPanelPrefab) as GameObject;
			panel.name = panelIndex.ToString();
			panel.transform.parent = itemRoot.transform;
			panel.transform.localScale = Vector3.one;
			panel.transform.localPosition = Vector3.zero;
			UIDragCamera dragCameraComponent = panel.GetComponent<UIDragCamera>();
			dragCameraComponent.draggableCamera = dragCamera.GetComponent<UIDraggableCamera>();
			UIButtonMessage buttonMessage = panel.GetComponent<UIButtonMessage>();
			buttonMessage.target = gameObject;
			buttonMessage.functionName = j.PaneLoader.ShowForm(121596);
			itemPanels[panelIndex] = panel;
			// Marks the panel as showing no list entry, so the first RepositionItem fills it.
			panelItemIndex[panelIndex] = j.SelectionStream.ShowForm(79600);
			itemPanels[panelIndex].SetActiveRecursively(j.SelectionStream.ShowForm(79604) != 0);
		}
	}
	private void SetPanelRow(int ListNum, int PanNum, float PosY) {
		// Fills up to columnCount consecutive panels from PanNum with list entries from ListNum,
		// stopping at the end of the pool.
		for (int listIndex = ListNum; listIndex < ListNum + columnCount; listIndex += j.SelectionStream.ShowForm(79648)) {
			if (PanNum >= panelCount || PanNum < j.SelectionStream.ShowForm(79612)) {
				break;
			}
			// A panel already showing this entry is left in place and only refilled if it was
			// inactive.
			if (panelItemIndex[PanNum] != listIndex) {
				// Entries past the list end hide their panel instead.
				if (listIndex < currentItemList.Count) {
					int posX;
					// The x position is chosen from two values by PanNum modulo the tested count,
					// and y is the row's position.
					if (PanNum % j.SelectionStream.ShowForm(79616) == 0) {
						posX = j.SelectionStream.ShowForm(79620);
					}
					else {
						posX = j.SelectionStream.ShowForm(79624);
					}
					itemPanels[PanNum].transform.localPosition = new Vector3(posX, PosY, j.SelectionStream.gpp(79628));
					panelItemIndex[PanNum] = listIndex;
					if (!itemPanels[PanNum].active) {
						itemPanels[PanNum].SetActiveRecursively(j.SelectionStream.ShowForm(79632) != 0);
					}
					SetPanel(currentItemList[listIndex], PanNum);
				}
				else if (itemPanels[PanNum].active) {
					itemPanels[PanNum].SetActiveRecursively(j.SelectionStream.ShowForm(79636) != 0);
				}
			}
			else if (!itemPanels[PanNum].active) {
				itemPanels[PanNum].SetActiveRecursively(j.SelectionStream.ShowForm(79640) != 0);
				SetPanel(currentItemList[listIndex], PanNum);
			}
			PanNum += j.SelectionStream.ShowForm(79644);
		}
	}
	private void SetPanel(SItemInfo sf, int PanNum) {
		// Each child is matched by name and filled from the item; children with other names are
		// left as they are.
		for (int childIndex = j.SelectionStream.ShowForm(79652); childIndex < itemPanels[PanNum].transform.GetChildCount(); childIndex += j.SelectionStream.ShowForm(79772)) {
			Transform child = itemPanels[PanNum].transform.GetChild(childIndex);
			if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(18272)) == 0) {
				UILabel nameLabel = child.gameObject.GetComponent<UILabel>();
				if (nameLabel != null) {
					nameLabel.text = sf.dlc;
				}
			}
			else if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(50958)) == 0) {
				UITexture thumbTexture = child.gameObject.GetComponent<UITexture>();
				if (thumbTexture != null) {
					// A material is created when missing and then replaced by GetThumMaterial,
					// which can return null.
					if (thumbTexture.material == null) {
						thumbTexture.material = new Material(Shader.Find(j.PaneLoader.ShowForm(22929)));
					}
					if (thumbTexture.material != null) {
						thumbTexture.material = GetThumMaterial(sf);
					}
				}
			}
			else if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(121619)) == 0) {
				UILabel priceLabel = child.gameObject.GetComponent<UILabel>();
				if (priceLabel != null) {
					// Shows childLock fitted to the label width and colours it by price type.
					GlobalData.FitLabelWidth(j.SelectionStream.ShowForm(79656), sf.childLock.ToString(), priceLabel);
					if (sf.dld == j.SelectionStream.ShowForm(79660)) {
						priceLabel.color = new Color32((byte)j.SelectionStream.ShowForm(79664), (byte)j.SelectionStream.ShowForm(79668), (byte)j.SelectionStream.ShowForm(79672), (byte)j.SelectionStream.ShowForm(79676));
					}
					else if (sf.dld == 0) {
						priceLabel.color = new Color32((byte)j.SelectionStream.ShowForm(79680), (byte)j.SelectionStream.ShowForm(79684), (byte)j.SelectionStream.ShowForm(79688), (byte)j.SelectionStream.ShowForm(79692));
					}
					else {
						priceLabel.color = new Color32((byte)j.SelectionStream.ShowForm(79696), (byte)j.SelectionStream.ShowForm(79700), (byte)j.SelectionStream.ShowForm(79704), (byte)j.SelectionStream.ShowForm(79708));
					}
				}
			}
			else if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(121628)) == 0) {
				UISprite priceIcon = child.gameObject.GetComponent<UISprite>();
				if (priceIcon != null) {
					// The price icon is chosen by price type; other types keep the current sprite,
					// and the icon is then scaled from its sprite's inner size.
					if (sf.dld == j.SelectionStream.ShowForm(79712)) {
						priceIcon.spriteName = j.PaneLoader.ShowForm(33673);
					}
					else if (sf.dld == j.SelectionStream.ShowForm(79716)) {
						priceIcon.spriteName = j.PaneLoader.ShowForm(33531);
					}
					else if (sf.dld == 0) {
						priceIcon.spriteName = j.PaneLoader.ShowForm(121675);
					}
					priceIcon.transform.localScale = new Vector3(priceIcon.sprite.inner.width * j.SelectionStream.gpp(79720), priceIcon.sprite.inner.height * j.SelectionStream.gpp(79724), j.SelectionStream.gpp(79728));
				}
			}
			else if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(51982)) == 0) {
				UILabel periodLabel = child.gameObject.GetComponent<UILabel>();
				if (periodLabel != null) {
					// A zero period clears the period label and its background state.
					if (sf.dle != 0) {
						periodLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79732), sf.dle);
					}
					else {
						periodLabel.text = string.Empty;
					}
				}
			}
			else if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(29788)) == 0) {
				UISlicedSprite periodBack = child.gameObject.GetComponent<UISlicedSprite>();
				if (sf.dle != 0) {
					periodBack.enabled = j.SelectionStream.ShowForm(79736) != 0;
				}
				else {
					periodBack.enabled = j.SelectionStream.ShowForm(79740) != 0;
				}
			}
			else if (child.gameObject.name.CompareTo(j.PaneLoader.ShowForm(53334)) == 0) {
				for (int iconIndex = j.SelectionStream.ShowForm(79744); iconIndex < child.gameObject.transform.GetChildCount(); iconIndex += j.SelectionStream.ShowForm(79748)) {
					Transform icon = child.gameObject.transform.GetChild(iconIndex);
					if (icon != null) {
						// New takes precedence over sale; an item that is neither hides each icon.
						if (sf.dli) {
							SetNewIcon(icon.gameObject);
						}
						else if (sf.dlj) {
							SetSaleIcon(icon.gameObject);
						}
						else {
							DeactiveIcon(icon.gameObject);
						}
					}
				}
			}
			else if (child.name == j.PaneLoader.ShowForm(29506)) {
				// The bonus label shows only for that player type and price type 0, with childLock
				// as a number divided by the divisor.
				if ((int)GlobalData.plType == j.SelectionStream.ShowForm(79752) && sf.dld == 0) {
					child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(79756) != 0);
					UILabel bonusLabel = GlobalData.FindChildLabel(child);
					if (bonusLabel != null) {
						bonusLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79760), int.Parse(sf.childLock) / j.SelectionStream.ShowForm(79764));
					}
				}
				else {
					child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(79768) != 0);
				}
			}
		}
	}
	private void DeactiveIcon(GameObject go) {
		if (go != null) {
			go.SetActiveRecursively(j.SelectionStream.ShowForm(79776) != 0);
		}
	}
	private void SetNewIcon(GameObject go, bool bEnable) {
		if (go != null) {
			go.SetActiveRecursively(bEnable);
		}
	}
	private void SetNewIcon(GameObject go) {
		if (go != null) {
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null) {
				sprite.spriteName = newIconSpriteName;
			}
			if (!go.active) {
				go.SetActiveRecursively(j.SelectionStream.ShowForm(79780) != 0);
			}
		}
	}
	/// <summary>
	/// Changes only the sprite name and leaves the icon's active state as it is.
	/// </summary>
	private void SetSaleIcon(GameObject go) {
		if (go != null) {
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null) {
				sprite.spriteName = saleIconSpriteName;
			}
		}
	}
	private int GetCoulmTop() {
		// Truncates toward zero: if y plus the offset equals minus 2.5 row heights, the top row is
		// 2.
		return (int)(-(dragCamera.transform.localPosition.y + j.SelectionStream.gpp(79784)) / rowHeight);
	}
	private void RepositionItem(bool refresh) {
		List<SItemInfo> itemList = currentItemList;
		// Refresh marks every panel as empty and resets topRow, so every visible row is refilled.
		if (refresh) {
			for (int panelIndex = j.SelectionStream.ShowForm(79788); panelIndex < panelCount; panelIndex += j.SelectionStream.ShowForm(79796)) {
				panelItemIndex[panelIndex] = j.SelectionStream.ShowForm(79792);
			}
			topRow = j.SelectionStream.ShowForm(79800);
		}
		if (itemList.Count <= j.SelectionStream.ShowForm(79804)) {
			return;
		}
		int rowCount = panelCount / columnCount;
		// When the list fits in the pool and no refresh is asked, the panels filled earlier stay
		// as they are.
		if (itemList.Count > panelCount || refresh) {
			int columnTop = GetCoulmTop();
			if (topRow != columnTop) {
				topRow = columnTop;
				// The pool works as a ring of rows: with 4 rows of 2 panels and a top row of 5,
				// rows 5 to 8 go to panel rows 1, 2, 3 and 0, so row 8 puts list entry 16 in panel
				// 0 at y of minus 8 row heights.
				for (int rowOffset = j.SelectionStream.ShowForm(79808); rowOffset < rowCount; rowOffset += j.SelectionStream.ShowForm(79816)) {
					int row = columnTop + rowOffset;
					int panelRow = row % rowCount;
					int listIndex = row * columnCount;
					int panelIndex = panelRow * columnCount;
					if (listIndex >= j.SelectionStream.ShowForm(79812)) {
						if (listIndex < itemList.Count && panelItemIndex[panelIndex] != listIndex) {
							SetPanelRow(listIndex, panelIndex, -row * rowHeight);
						}
					}
				}
			}
		}
	}
	private Material GetThumMaterial(SItemInfo sf) {
		Material material;
		// For that one id the thumbnail comes from the file name after the last separator
		// character; a missing texture gives null.
		if (sf.idPosition == j.SelectionStream.ShowForm(79820)) {
			string fileName = sf.nameEnabled.Substring(sf.nameEnabled.LastIndexOf((char)j.SelectionStream.ShowForm(79824)) + j.SelectionStream.ShowForm(79828));
			Texture texture = GlobalData.GetThumNailTexture(fileName);
			if (texture != null) {
				material = new Material(Shader.Find(j.PaneLoader.ShowForm(22929)));
				material.mainTexture = texture;
			}
			else {
				material = null;
			}
			return material;
		}
		material = GlobalData.GetThumNailMaterial(sf.nameEnabled);
		return material;
	}
	/// <summary>
	/// Returns the whole days left before the item's expiry plus the offset: 3.6 days left gives 3
	/// plus the offset. Items not held, or past the threshold, give the default.
	/// </summary>
	public int GetPeriodItem(int itemId) {
		System.DateTime expireDate;
		if (itemExpireDates.TryGetValue(itemId, out expireDate)) {
			System.TimeSpan remain = expireDate - GlobalData.GetServerTime();
			if (remain.TotalDays > j.SelectionStream.gpq(79832)) {
				return (int)remain.TotalDays + j.SelectionStream.ShowForm(79840);
			}
		}
		return j.SelectionStream.ShowForm(79844);
	}
	/// <summary>
	/// Reply to the inventory request for the profile owner: each row with an item code records
	/// the item's expiry (Item.DicInvenDateTime_Add, only while time remains), which GetPeriodItem
	/// then reads. The popup asked for from outside (profileBox.dxp) opens once the inventory is in,
	/// as Start does.
	/// </summary>
	public void Recv_sendReqInventory(string xmlData) {
		if (xmlData == null) {
			Error_sendReqInventory();
			return;
		}
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		try {
			document.LoadXml(xmlData);
		}
		catch (XmlException) {
			Error_sendReqInventory();
			return;
		}
		// Cleared before refilling, so rows from a previous owner do not remain.
		itemExpireDates.Clear();
		// One server time is used for every row.
		System.DateTime now = GlobalData.GetServerTime();
		foreach (XmlNode row in document.FirstChild.ChildNodes) {
			XmlNode code = row.SelectSingleNode(j.PaneLoader.ShowForm(11085));
			int itemId;
			if (code != null && int.TryParse(code.InnerText, out itemId)) {
				Item.DicInvenDateTime_Add(itemExpireDates, itemId, row, now);
			}
		}
		// A good reply ends the retry count.
		inventoryRetryCount = 0;
		inventoryLoaded = true;
		// The requested popup opens only while this object is active; otherwise it waits for Start
		// or Show.
		if (profileBox.dxp != 0 && gameObject.active) {
			OpenPresentPopup(profileBox.dxp);
			profileBox.dxp = 0;
		}
	}
	/// <summary>
	/// The store's paid purchase (its purchase record as JSON, with the record itself and its
	/// signature): kept in billingPurchase and reported to the server by SendPurchageResult. The
	/// billing stand-in answers unpaid, so this runs only for a purchase a test has paid.
	/// </summary>
	private void BillingPurchageSuccessAPI2(string msg) {
		LitJson.JsonData purchase = LitJson.JsonMapper.ToObject(msg);
		billingPurchase = new BillingPurchase();
		billingPurchase.idPosition = ReadJson(purchase, "orderId");
		billingPurchase.nameEnabled = ReadJson(purchase, "packageName");
		billingPurchase.dataCount = ReadJson(purchase, "productId");
		billingPurchase.childLock = ReadJson(purchase, "purchaseTime");
		billingPurchase.nextQuery = ReadJson(purchase, "purchaseState");
		billingPurchase.childFilter = ReadJson(purchase, "developerPayload");
		billingPurchase.queryInstance = ReadJson(purchase, "purchaseToken");
		billingPurchase.lastColor = ReadJson(purchase, "originalJson");
		billingPurchase.lastWindow = ReadJson(purchase, "signature");
		// Each new purchase starts its report retries from zero.
		purchaseRetryCount = 0;
		SendPurchageResult();
	}
	private static string ReadJson(LitJson.JsonData data, string key) {
		// A missing key, null value or non-object document gives null.
		return data.IsObject && data.ContainsKey(key) && data[key] != null ? data[key].ToString() : null;
	}
	/// <summary>
	/// The T store's paid purchase: its transaction id and receipt, separated by '|', kept in
	/// tstorePurchase and reported to the server by SendTStoreResult.
	/// </summary>
	private void TStorePlaymentRequestSuccess(string msg) {
		string[] parts = msg.Split('|');
		tstorePurchase = new TStorePurchage();
		tstorePurchase.idPosition = parts[0];
		// A message without a separator leaves the receipt empty.
		tstorePurchase.nameEnabled = parts.Length > 1 ? parts[1] : string.Empty;
		purchaseRetryCount = 0;
		SendTStoreResult();
	}
	private void RequestFndInven() {
		// OpenPresentPopup checks inventoryLoaded until Recv_sendReqInventory sets it.
		inventoryLoaded = j.SelectionStream.ShowForm(79848) != 0;
		inventoryRetryCount = j.SelectionStream.ShowForm(79852);
		GlobalData.dataProtocol.DeleteActivator(targetUserUID, new NetCommander.RecvFuncXML(Recv_sendReqInventory), new NetCommander.ErrorFunc(Error_sendReqInventory));
	}
	public void Error_sendReqInventory() {
		// Resends the same request until the count reaches the limit, then shows a network error;
		// Recv_sendReqInventory also calls this for null or unparsable replies, so those count as
		// retries too.
		if (inventoryRetryCount < j.SelectionStream.ShowForm(79892)) {
			inventoryRetryCount += j.SelectionStream.ShowForm(79896);
			GlobalData.dataProtocol.DeleteActivator(targetUserUID, new NetCommander.RecvFuncXML(Recv_sendReqInventory), new NetCommander.ErrorFunc(Error_sendReqInventory));
		}
		else {
			shortTimeMessage.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79900)));
		}
	}
	private void BillingPurchageFailedAPI2(string msg) {
		// The plugin's message selects which text is shown.
		if (msg == j.PaneLoader.ShowForm(34456)) {
			shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79904)), j.SelectionStream.gpp(79908));
		}
		else {
			shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(79912)), j.SelectionStream.gpp(79916));
		}
		// Reassigned before HidePopUp so the popup can close.
		isSending = j.SelectionStream.ShowForm(79920) != 0;
		HidePopUp();
	}
	private void SendPurchageResult() {
		string marketName = IapItemDb.Instance().FormatNode;
		GlobalData.Log(j.PaneLoader.ShowForm(121700) + marketName);
		// Reports the purchase record, its signature and its MD5, with the owner and message, so
		// the server can credit the present.
		GlobalData.dataProtocol.UpdateDeployment(marketName, IapItemDb.Instance().iapMarket.ToString(), billingPurchase.lastColor, billingPurchase.lastWindow, FileHashUtil.Md5Sum(billingPurchase.lastColor), targetUserUID, rubyPresentMessage, recv_PurchaseResultSuccess, error_PurchaseResultFailed);
	}
	private void recv_PurchaseResultSuccess(string xmlString) {
		XmlDocument document = new XmlDocument();
		try {
			document.LoadXml(xmlString);
		}
		catch (XmlException) {
		}
		isSending = j.SelectionStream.ShowForm(79924) != 0;
		// Copied before HidePopUp resets selectedIndex.
		int purchasedIndex = selectedIndex;
		HidePopUp();
		XmlNode head = document.FirstChild;
		XmlNode node = head.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		GlobalData.Log(j.PaneLoader.ShowForm(33228) + node.InnerText);
		// Any result other than the success value closes the message popup and stops here.
		if (int.Parse(node.InnerText) != j.SelectionStream.ShowForm(79928)) {
			GlobalData.Log(j.PaneLoader.ShowForm(121775));
			shortTimeMessage.Close_Popup();
			shortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(79932) != 0;
			return;
		}
		node = head.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		GlobalData.Log(j.PaneLoader.ShowForm(33304) + node.InnerText);
		// Other result codes are logged, and one of them also closes the message popup; none go
		// further.
		if (int.Parse(node.InnerText) != j.SelectionStream.ShowForm(79936)) {
			if (int.Parse(node.InnerText) == j.SelectionStream.ShowForm(79940)) {
				GlobalData.Log(j.PaneLoader.ShowForm(121848));
				shortTimeMessage.Close_Popup();
				shortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(79944) != 0;
			}
			else if (int.Parse(node.InnerText) == j.SelectionStream.ShowForm(79948)) {
				GlobalData.Log(j.PaneLoader.ShowForm(121895));
			}
			return;
		}
		int bonus = j.SelectionStream.ShowForm(79952);
		string productId = IapItemDb.Instance().ItemId(cashItemIndex);
		// The bonus points depend on the market and the product id; unknown products keep the
		// default.
		if ((int)IapItemDb.Instance().iapMarket == j.SelectionStream.ShowForm(79956)) {
			if (productId == j.PaneLoader.ShowForm(8896)) {
				bonus = j.SelectionStream.ShowForm(79960);
			}
			else if (productId == j.PaneLoader.ShowForm(8955)) {
				bonus = j.SelectionStream.ShowForm(79964);
			}
			else if (productId == j.PaneLoader.ShowForm(9014)) {
				bonus = j.SelectionStream.ShowForm(79968);
			}
			else if (productId == j.PaneLoader.ShowForm(9073)) {
				bonus = j.SelectionStream.ShowForm(79972);
			}
			else if (productId == j.PaneLoader.ShowForm(9132)) {
				bonus = j.SelectionStream.ShowForm(79976);
			}
			else if (productId == j.PaneLoader.ShowForm(9191)) {
				bonus = j.SelectionStream.ShowForm(79980);
			}
			else if (productId == j.PaneLoader.ShowForm(9250)) {
				bonus = j.SelectionStream.ShowForm(79984);
			}
		}
		else if ((int)IapItemDb.Instance().iapMarket == j.SelectionStream.ShowForm(79988)) {
			if (productId == j.PaneLoader.ShowForm(121946)) {
				bonus = j.SelectionStream.ShowForm(79992);
			}
			else if (productId == j.PaneLoader.ShowForm(122019)) {
				bonus = j.SelectionStream.ShowForm(79996);
			}
			else if (productId == j.PaneLoader.ShowForm(122092)) {
				bonus = j.SelectionStream.ShowForm(80000);
			}
			else if (productId == j.PaneLoader.ShowForm(122165)) {
				bonus = j.SelectionStream.ShowForm(80004);
			}
			else if (productId == j.PaneLoader.ShowForm(122238)) {
				bonus = j.SelectionStream.ShowForm(80008);
			}
		}
		if (bonus > j.SelectionStream.ShowForm(80012)) {
			GlobalData.AddChannelUser(profileBox.GetProfileNickName(), bonus);
		}
		// A news node opens the news popup and sends the payment info; otherwise the usual
		// completion message is shown.
		XmlNode newsNode = head.SelectSingleNode(j.PaneLoader.ShowForm(34713));
		if (newsNode != null) {
			OpenNewsGPopup(newsNode.InnerText);
			SendAfreecaSendPlayInfo(cashItemIndex);
		}
		else {
			PurchageCompletedMsg();
		}
		// Clears the purchase and its retry count so a later purchase starts fresh.
		billingPurchase = null;
		purchaseRetryCount = j.SelectionStream.ShowForm(80016);
		// The gift is logged and voiced only when the copied index still falls within the current
		// list.
		if (purchasedIndex >= j.SelectionStream.ShowForm(80020)) {
			if (purchasedIndex < currentItemList.Count) {
				PBLogManager.Add_Present(profileBox.drs, profileBox.GetProfileNickName(), currentItemList[purchasedIndex].dlc);
				if (!profileBox.BlogVoiceGift()) {
					GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(80024), j.SelectionStream.gpp(80028));
				}
			}
		}
		ADBrix.GiftRuby(productId);
	}
	private void error_PurchaseResultFailed() {
		// Resends the report until the count passes the limit, then closes the message popup and
		// the present popup.
		purchaseRetryCount += j.SelectionStream.ShowForm(80032);
		GlobalData.Log(j.PaneLoader.ShowForm(34724));
		if (purchaseRetryCount > j.SelectionStream.ShowForm(80036)) {
			GlobalData.Log(j.PaneLoader.ShowForm(34777));
			shortTimeMessage.Close_Popup();
			shortTimeMessage.messageBox.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(80040) != 0;
			isSending = j.SelectionStream.ShowForm(80044) != 0;
			HidePopUp();
			return;
		}
		SendPurchageResult();
	}
	private void OpenNewsGPopup(string serverMsg) {
		shortTimeMessage.ActiveCam(j.SelectionStream.ShowForm(80048) != 0);
		// Built once and reused.
		if (newsPopup == null) {
			newsPopup = shortTimeMessage.Add_ShortTimePrefab(j.PaneLoader.ShowForm(34849), gameObject, j.PaneLoader.ShowForm(34870), out newsLabel);
		}
		newsLabel.text = serverMsg;
		newsPopup.SetActiveRecursively(j.SelectionStream.ShowForm(80052) != 0);
		newsPopup.GetComponent<Animation>().Play();
		soundMgr.Play(j.PaneLoader.ShowForm(33589));
	}
	private void PurchageCompletedMsg() {
		shortTimeMessage.Close_Popup();
		shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80056)), j.SelectionStream.gpp(80060));
	}
	private void TStorePlaymentRequestFail(string msg) {
		// Reassigned before HidePopUp so the popup can close, then the plugin's message is shown.
		isSending = j.SelectionStream.ShowForm(80088) != 0;
		HidePopUp();
		GlobalData.Log(j.PaneLoader.ShowForm(35580));
		shortTimeMessage.SetMessage(msg, j.SelectionStream.gpp(80092));
	}
	private void SendTStoreResult() {
		string marketName = IapItemDb.Instance().FormatNode;
		// The transaction id takes the place of the purchase record and the receipt that of the
		// signature.
		GlobalData.dataProtocol.UpdateDeployment(marketName, IapItemDb.Instance().iapMarket.ToString(), tstorePurchase.idPosition, tstorePurchase.nameEnabled, FileHashUtil.Md5Sum(tstorePurchase.idPosition), targetUserUID, rubyPresentMessage, RecvTstoreResult, error_TStoreResultFailed);
	}
	private void RecvTstoreResult(string xmlString) {
		XmlDocument document = new XmlDocument();
		// A reply that is not XML is logged and nothing else changes.
		try {
			document.LoadXml(xmlString);
		}
		catch (XmlException) {
			GlobalData.Log(xmlString);
			return;
		}
		isSending = j.SelectionStream.ShowForm(80096) != 0;
		int purchasedIndex = selectedIndex;
		HidePopUp();
		XmlNode head = document.FirstChild;
		XmlNode node = head.SelectSingleNode(j.PaneLoader.ShowForm(9891));
		GlobalData.Log(j.PaneLoader.ShowForm(33228) + node.InnerText);
		if (int.Parse(node.InnerText) != j.SelectionStream.ShowForm(80100)) {
			GlobalData.Log(j.PaneLoader.ShowForm(122358));
			return;
		}
		node = head.SelectSingleNode(j.PaneLoader.ShowForm(9931));
		GlobalData.Log(j.PaneLoader.ShowForm(33304) + node.InnerText);
		if (int.Parse(node.InnerText) != j.SelectionStream.ShowForm(80104)) {
			if (int.Parse(node.InnerText) == j.SelectionStream.ShowForm(80108)) {
				GlobalData.Log(j.PaneLoader.ShowForm(35461));
			}
			else if (int.Parse(node.InnerText) == j.SelectionStream.ShowForm(80112)) {
				GlobalData.Log(j.PaneLoader.ShowForm(35492));
			}
			return;
		}
		int bonus = j.SelectionStream.ShowForm(80116);
		string productId = IapItemDb.Instance().ItemId(cashItemIndex);
		// Bonus points by product id, as in recv_PurchaseResultSuccess but with this store's
		// product list.
		if (productId == j.PaneLoader.ShowForm(9309)) {
			bonus = j.SelectionStream.ShowForm(80120);
		}
		else if (productId == j.PaneLoader.ShowForm(9330)) {
			bonus = j.SelectionStream.ShowForm(80124);
		}
		else if (productId == j.PaneLoader.ShowForm(9351)) {
			bonus = j.SelectionStream.ShowForm(80128);
		}
		else if (productId == j.PaneLoader.ShowForm(9372)) {
			bonus = j.SelectionStream.ShowForm(80132);
		}
		else if (productId == j.PaneLoader.ShowForm(9393)) {
			bonus = j.SelectionStream.ShowForm(80136);
		}
		else if (productId == j.PaneLoader.ShowForm(9414)) {
			bonus = j.SelectionStream.ShowForm(80140);
		}
		else if (productId == j.PaneLoader.ShowForm(9435)) {
			bonus = j.SelectionStream.ShowForm(80144);
		}
		if (bonus > j.SelectionStream.ShowForm(80148)) {
			GlobalData.AddChannelUser(profileBox.GetProfileNickName(), bonus);
		}
		shortTimeMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(80152)), j.SelectionStream.gpp(80156));
		tstorePurchase = null;
		if (purchasedIndex >= j.SelectionStream.ShowForm(80160)) {
			if (purchasedIndex < currentItemList.Count) {
				PBLogManager.Add_Present(profileBox.drs, profileBox.GetProfileNickName(), currentItemList[purchasedIndex].dlc);
				if (!profileBox.BlogVoiceGift()) {
					GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(80164), j.SelectionStream.gpp(80168));
				}
			}
		}
		ADBrix.GiftRuby(productId);
	}
	private void error_TStoreResultFailed() {
		// Retries like error_PurchaseResultFailed, but on giving up it also clears the purchase
		// and resets the count.
		purchaseRetryCount += j.SelectionStream.ShowForm(80172);
		GlobalData.Log(j.PaneLoader.ShowForm(34724));
		if (purchaseRetryCount > j.SelectionStream.ShowForm(80176)) {
			shortTimeMessage.SetMessage(j.PaneLoader.ShowForm(35525), j.SelectionStream.gpp(80180));
			GlobalData.Log(j.PaneLoader.ShowForm(34777));
			tstorePurchase = null;
			isSending = j.SelectionStream.ShowForm(80184) != 0;
			HidePopUp();
			purchaseRetryCount = j.SelectionStream.ShowForm(80188);
			return;
		}
		SendTStoreResult();
	}
	private void SendAfreecaSendPlayInfo(int index) {
		// Reports only for the tested market and platform, and only when price info exists for the
		// index.
		if ((int)IapItemDb.Instance().iapMarket == j.SelectionStream.ShowForm(80192)) {
			CashPriceInfo priceInfo = GlobalData.cpData.GetCashPriceInfo(index);
			if (priceInfo != null) {
				if ((int)Application.platform == j.SelectionStream.ShowForm(80196)) {
					SOLMEVIAAndroidPluginManager.Instance().GetAfreecaProxy().SendPlaymentInfo((AfreecaMarketType)j.SelectionStream.ShowForm(80200), priceInfo.abr, (AfreecaCurrency)j.SelectionStream.ShowForm(80204));
				}
			}
		}
	}
	/// <summary>
	/// Only logs the outcome.
	/// </summary>
	private void OnSuccessAfreecaSendPlaymentInfo(string empity) {
		GlobalData.Log(j.PaneLoader.ShowForm(35676));
		GlobalData.Log(j.PaneLoader.ShowForm(35676));
		GlobalData.Log(j.PaneLoader.ShowForm(35676));
		GlobalData.Log(j.PaneLoader.ShowForm(35854));
	}
	/// <summary>
	/// Only logs the failure; nothing is retried.
	/// </summary>
	private void OnFailedAfreecaSendPlaymentInfo(string errormsg) {
		GlobalData.Log(j.PaneLoader.ShowForm(35907));
		GlobalData.Log(j.PaneLoader.ShowForm(35907));
		GlobalData.Log(j.PaneLoader.ShowForm(35907));
		GlobalData.Log(j.PaneLoader.ShowForm(36083));
	}
	/// <summary>
	/// Show and OnHidePresentClosetList change this object's active state, which runs OnEnable and
	/// OnDisable, so store results arrive only while the screen is active.
	/// </summary>
	private void OnEnable() {
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent += BillingPurchageSuccessAPI2;
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent += BillingPurchageFailedAPI2;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestSuccessEvent += TStorePlaymentRequestSuccess;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestErrorEvent += TStorePlaymentRequestFail;
		SOLMEVIAAndroidPluginManager.afreecaSuccessSendPlaymentInfoEvent += OnSuccessAfreecaSendPlaymentInfo;
		SOLMEVIAAndroidPluginManager.afreecaFailedSendPlaymentInfoEvent += OnFailedAfreecaSendPlaymentInfo;
	}
	/// <summary>
	/// Each removal must match a subscription in OnEnable, or the static events would keep calling
	/// this object after it is disabled.
	/// </summary>
	private void OnDisable() {
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2SuccessEvent -= BillingPurchageSuccessAPI2;
		SOLMEVIAAndroidPluginManager.billingPurchageAPI2FailEvent -= BillingPurchageFailedAPI2;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestSuccessEvent -= TStorePlaymentRequestSuccess;
		SOLMEVIAAndroidPluginManager.tstorePlaymentRequestErrorEvent -= TStorePlaymentRequestFail;
		SOLMEVIAAndroidPluginManager.afreecaSuccessSendPlaymentInfoEvent -= OnSuccessAfreecaSendPlaymentInfo;
		SOLMEVIAAndroidPluginManager.afreecaFailedSendPlaymentInfoEvent -= OnFailedAfreecaSendPlaymentInfo;
	}
}
