/*
 * Runs the profile-edit screen, which edits the signed-in account's profile fields and its grid of
 * up to nine photos and then saves them to the server. Awake finds the scene objects by name,
 * fills the labels from GlobalData.myAccountInfo, and takes a text snapshot and a backup of the
 * editable fields. BtnProcess routes every tap: pickers write their choice straight into
 * myAccountInfo, and leaving compares the snapshot to ask about saving or to restore the backup.
 * Photos live in the portraits list: they are downloaded one at a time after Start, and on save
 * they go through a chain that sends the profile update, then the removals, the uploads and, if
 * needed, a reorder. Each link starts the next from its reply handler, and the chains share
 * retryCount, while requestTime blocks taps during a profile update.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

public partial class MyProfileEdit : MonoBehaviour {
    /// <summary>
    /// The labels below are found by name in Awake and filled from the matching myAccountInfo
    /// fields; the picker cases in BtnProcess overwrite them when a choice is made.
    /// </summary>
    private UILabel nameLabel;
    private UILabel numberLabel;
    private UILabel pointLabel;
    private UISprite genderSprite;
    private AsyncOperation loadOperation;
    private GameObject profileObject;
    private UILabel areaLabel;
    private UILabel commentLabel;
    private UILabel bloodLabel;
    private UILabel hobbyLabel;
    private UILabel styleLabel;
    private UILabel idealLabel;
    private UILabel heightLabel;
    private UILabel jobLabel;
    private UILabel interestLabel;
    private UILabel birthLabel;
    /// <summary>
    /// Atlas assigned from outside this file; ViewAreaSet puts it on each area item's background
    /// sprite.
    /// </summary>
    public UIAtlas ctm;
    /// <summary>
    /// The popups below are found in Awake while still active and then deactivated, because
    /// GameObject.Find cannot reach inactive objects later.
    /// </summary>
    private GameObject areaPopup;
    private GameObject areaAnimation;
    private GameObject areaList;
    private GameObject areaDetailPopup;
    private GameObject bloodPopup;
    private GameObject hobbyPopup;
    private GameObject stylePopup;
    private GameObject idealPopup;
    private GameObject heightPopup;
    private GameObject jobPopup;
    private GameObject interestPopup;
    private GameObject portraitGrid;
    private GameObject portraitPanel;
    private GameObject portraitRoot;
    private GameObject photoLoadingPopup;
    private GameObject fixTextObject;
    private GameObject blockPanel;
    private GameObject dragCameraObject;
    /// <summary>
    /// Leading digits of the area code that BtnProcess builds when a numeric area button is tapped.
    /// </summary>
    private int areaGroup;
    /// <summary>
    /// Written by int.TryParse on the tapped button's name; a name that does not parse sets it to
    /// 0.
    /// </summary>
    private int areaIndex;
    /// <summary>
    /// Dirty flag for photos. Local adds, replacements and removals set it; it is cleared only when
    /// a photo save finishes in AddPortrait_Sv or Recv_OderPortrait. QuitEditProfile reads it.
    /// </summary>
    private bool portraitChanged;
    /// <summary>
    /// Set when a profile update is sent or the server confirms a removal or upload; AddPortrait_Sv
    /// shows the completion message only when it is true.
    /// </summary>
    private bool showSaveMessage;
    /// <summary>
    /// Number of removals the server accepted during the current save; SavePortraitData resets it
    /// to 0.
    /// </summary>
    private int removedCount;
    /// <summary>
    /// Position in portraits where AddPortrait_Sv resumes looking for an entry with a pending
    /// original.
    /// </summary>
    private int uploadIndex;
    /// <summary>
    /// Shared by the download, name-list and profile-update chains: each reply handler resets it to
    /// 0 and each retrying error handler adds 1.
    /// </summary>
    private int retryCount;
    private NetLoadScript netLoading;
    /// <summary>
    /// Key into myAccountInfo.aub for the next thumbnail to download; InitPortrait starts it at 1.
    /// </summary>
    private int downloadIndex;
    private int downloadCount;
    private ShortTimeMessage shortMessage;
    /// <summary>
    /// Time.time at which the profile update was sent; any non-zero value makes BtnProcess ignore
    /// taps until the reply or the final error clears it.
    /// </summary>
    private float requestTime;
    /// <summary>
    /// Snapshot of the editable fields from GetProfileSum, taken once in Awake and compared on
    /// leave and on save.
    /// </summary>
    private string profileSum;
    private UISprite mainPortraitMark;
    /// <summary>
    /// Index into portraits of the photo marked as main, or -1 when no mark is shown.
    /// </summary>
    private int mainPortraitIndex;
    private GameObject guideObject;
    private GameObject dragCamera;
    private GameObject birthDateObject;
    /// <summary>
    /// Stays false until WaitOpenFixText runs 0.3 s after Start.
    /// </summary>
    private bool inputReady;
    private Texture defaultPortrait;
    /// <summary>
    /// Update reads Escape only after Time.time passes this value.
    /// </summary>
    private float inputBlockTime;
    /// <summary>
    /// Start values for the birthday picker, read from ati in Awake and replaced by BirthResult.
    /// </summary>
    private int birthYear;
    private int birthMonth;
    private int birthDay;
    private int birthAge;
    private int birthSign;
    /// <summary>
    /// Grid cell last tapped in PortraitBtnProc; when a picked image arrives it decides between
    /// appending and replacing.
    /// </summary>
    private int selectedSlot;
    private UITexture mainPortrait;
    /// <summary>
    /// Scratch value filled for every new photo. PORTRAIT_Tex is a struct, so portraits.Add and
    /// Insert store a copy, and later reuse does not change entries already in the list.
    /// </summary>
    private PORTRAIT_Tex newPortrait;
    /// <summary>
    /// Counts sample loads on desktop; only its low two bits choose the file.
    /// </summary>
    private int testImageIndex;
    private UISprite titleSprite;
    private UISprite frameSprite;
    /// <summary>
    /// Set only when GlobalData.als is true and CountryBox.LoadCountryBox returned an object.
    /// </summary>
    private CountryBox countryBox;
    private byte profileState = 0;
    /// <summary>
    /// Copy of the thirteen editable fields, taken in Awake and written back by RestoreAccountData.
    /// </summary>
    private UserAccountData backupData = new UserAccountData();
    /// <summary>
    /// Textures and remove buttons of the nine grid cells, in cell order, filled in Awake.
    /// </summary>
    private UITexture[] portraitTextures = new UITexture[9];
    private GameObject[] portraitRemoveButtons = new GameObject[9];
    /// <summary>
    /// Off-screen position used to hide the photo grid while the camera/gallery chooser is open.
    /// </summary>
    private Vector3 hiddenPosition = new Vector3(-1200f, 0f, 0f);
    /// <summary>
    /// Normal grid position, restored whenever the chooser closes or the panel is rebuilt.
    /// </summary>
    private Vector3 shownPosition = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Order here is the display order of the grid cells; index 0 is the first cell.
    /// </summary>
    private List<PORTRAIT_Tex> portraits = new List<PORTRAIT_Tex>();
    /// <summary>
    /// Server slots queued for removal on the next save. Processed entries are set to -1.
    /// </summary>
    private List<int> removedSlots = new List<int>();
    /// <summary>
    /// Twelve themed background sprites filled by InitProfileSprite and restyled by
    /// SetProfileAtlas.
    /// </summary>
    private UISlicedSprite[] profileSprites = new UISlicedSprite[12];
    /// <summary>
    /// Order matters here: objects are looked up and configured while still active, then
    /// deactivated, and the snapshot and backup are taken after every label has been filled from
    /// myAccountInfo.
    /// </summary>
    private void Awake() {
        // Several scene objects are passed to gsResources.UpdateNode with a code; some of them are
        // the same objects that are stored as popups and hidden further down, so this runs while
        // they can still be found.
        gsResources.UpdateNode("72700", GameObject.Find("8D07655EC7AA08C22241FFFEE25C0E9A"));
        gsResources.UpdateNode("71800", GameObject.Find("677AD83DD59F03F4BFDAFF59C19778FC"));
        gsResources.UpdateNode("72700", GameObject.Find("C394B968E0F65C1F30A5DC70AA530FAD"));
        gsResources.UpdateNode("72800", GameObject.Find("ECBB62F852467740F17656D49B3B2563"));
        gsResources.UpdateNode("71800", GameObject.Find("945DABD5A5B623FED2CF2860B24DEC3A"));
        gsResources.UpdateNode("28200", GameObject.Find("448778AEC5011940E473FEB2CC99F341"));
        gsResources.UpdateNode("72700", GameObject.Find("CDE4CF47C53AB55EC6FF200693B437BF"));
        gsResources.UpdateNode("71700", GameObject.Find("241A60B412862A00C0A5D8E449520D96"));
        // Label resized through gsText.ResizeLabel2 with a size of 32.
        gsText.ResizeLabel2(GameObject.Find("DC7EC6801F8B4117AE150B828706E9AC").GetComponent<UILabel>(), 32f);
        portraitGrid = GameObject.Find("6B8E8FFDB00AAD766D74B02374338106");
        portraitPanel = GameObject.Find("B143D94861BE197D0E4BE4909ECB9653");
        portraitRoot = GameObject.Find("01186A69C7D816331E0D966B6223AB2F");
        // The chooser popup is created by ProfileBoard.PhotoLoadingPopup beside the grid root;
        // PortraitBtnProc shows it and photoLoaded, photoCancel and ProfilePanelActive hide it
        // again.
        photoLoadingPopup = ProfileBoard.PhotoLoadingPopup(portraitRoot.transform.parent, true, base.gameObject, "[ SOLMEVIA ]577A665559BC05802ECF7D79296E4B1BNetProfileEditNetCreatePortrait");
        mainPortraitMark = GameObject.Find("2619EBD65A3AA1F00BD0D446DAF7E831").GetComponent<UISprite>();
        // The main-photo mark stays hidden until SetMainPortrait is called with an index of 0 or
        // more.
        mainPortraitMark.enabled = false;
        // The grid has exactly nine cells; both arrays are indexed 0 to 8.
        for (int i = 0; i < 9; i += 1) {
            // Cells are found by path under the grid, named by the cell index followed by a fixed
            // suffix; the same naming is used by every later cell lookup in this class.
            portraitTextures[i] = GameObject.Find(portraitGrid.name + "/" + i.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            portraitRemoveButtons[i] = GameObject.Find(portraitGrid.name + "/" + i.ToString() + "DC118C037C0FC73DDD5128B79282F86F");
        }
        // Runs before the popups below are deactivated, while GameObject.Find can still reach the
        // area buttons it looks up.
        SortAreaObject();
        areaAnimation = GameObject.Find("B3EDACBA8B80664EC674775FAD4E40C8");
        areaList = GameObject.Find("D4145C987C78C2BD3FC2736C7B900F12");
        dragCameraObject = GameObject.Find("08129B359B4F7F3EDD999E8D5E7DB316");
        areaPopup = GameObject.Find("38B0FD852B243DA4E52F3C7ACE51724B");
        // SetActiveRecursively(false) hides the popup and all its children; the stored reference
        // stays usable for showing it again.
        areaPopup.SetActiveRecursively(false);
        areaDetailPopup = GameObject.Find("32AF1531A8FA73C30F678C8F2E123923");
        areaDetailPopup.SetActiveRecursively(false);
        bloodPopup = GameObject.Find("9516CD3EC6931BB75EAC878678627B85");
        bloodPopup.SetActiveRecursively(false);
        hobbyPopup = GameObject.Find("ECBB62F852467740F17656D49B3B2563");
        hobbyPopup.SetActiveRecursively(false);
        stylePopup = GameObject.Find("241A60B412862A00C0A5D8E449520D96");
        stylePopup.SetActiveRecursively(false);
        idealPopup = GameObject.Find("945DABD5A5B623FED2CF2860B24DEC3A");
        idealPopup.SetActiveRecursively(false);
        heightPopup = GameObject.Find("C394B968E0F65C1F30A5DC70AA530FAD");
        heightPopup.SetActiveRecursively(false);
        jobPopup = GameObject.Find("CDE4CF47C53AB55EC6FF200693B437BF");
        jobPopup.SetActiveRecursively(false);
        interestPopup = GameObject.Find("448778AEC5011940E473FEB2CC99F341");
        interestPopup.SetActiveRecursively(false);
        fixTextObject = GameObject.Find("677AD83DD59F03F4BFDAFF59C19778FC");
        fixTextObject.SetActiveRecursively(false);
        nameLabel = GameObject.Find("859998BA3D355EF44B3596124CD5524E").GetComponent<UILabel>();
        // Name, number and level come straight from the account data and are not edited on this
        // screen.
        nameLabel.text = GlobalData.myAccountInfo.nameEnabled;
        numberLabel = GameObject.Find("F4FBA92B81623FB074BB3BEB607A6210").GetComponent<UILabel>();
        numberLabel.text = GlobalData.myAccountInfo.nextContainer.ToString();
        pointLabel = GameObject.Find("6B9F3EA137B4633E083BFFFF5AD413D2").GetComponent<UILabel>();
        // The level shown is computed from exp by GlobalData.PHM.GetLevel, not stored.
        pointLabel.text = "" + GlobalData.PHM.GetLevel(GlobalData.myAccountInfo.exp);
        // The childFilter value picks which gender sprite is shown; here and in the style and
        // ideal pickers, "0" and "1" choose opposite lists.
        if (GlobalData.myAccountInfo.childFilter == "0") {
            genderSprite = GameObject.Find("5E1D15631BAC25D1CC6B1FF9559E5169").GetComponent<UISprite>();
            genderSprite.enabled = true;
        } else {
            genderSprite = GameObject.Find("87F749CA32A316ED400096121F0B6627").GetComponent<UISprite>();
            genderSprite.enabled = true;
        }
        profileObject = GameObject.Find("6F6E17895E7117D69BD8DDCB63BDD476");
        areaLabel = GameObject.Find("F62544C6B4DD03663DF8624C59676D78").GetComponent<UILabel>();
        // The area label is built from the stored pathInstance code and fitted to the label width.
        GlobalData.FitLabelWidth(0, GetProfileText_NodeArea(GlobalData.myAccountInfo.pathInstance.ToString()), areaLabel);
        commentLabel = GameObject.Find("A907B87BBB1A1427D220279EC50AED32").GetComponent<UILabel>();
        commentLabel.text = GlobalData.myAccountInfo.queryInstance;
        // The input shows GlobalData.addressInstance as its placeholder while the comment is
        // empty.
        commentLabel.GetComponent<UIInput>().defaultText = GlobalData.addressInstance;
        bloodLabel = GameObject.Find("B1F0A37BEA57E54F1ED130A6D16CFC93").GetComponent<UILabel>();
        // An empty lastColor shows the "none" text from the text table instead of a blank label.
        if (GlobalData.myAccountInfo.lastColor == string.Empty) {
            bloodLabel.text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileBloodNone);
        } else {
            bloodLabel.text = GlobalData.myAccountInfo.lastColor;
        }
        SetProfile_BloodIcon(bloodLabel.text);
        hobbyLabel = GameObject.Find("DE037736FD60A84E724DA6DCB02D3A71").GetComponent<UILabel>();
        // Each picker label is rebuilt from its stored number, turned into a string and looked up
        // through the ProfileBox helpers.
        hobbyLabel.text = GetProfileText_NodeHobby(GlobalData.myAccountInfo.atg.ToString());
        styleLabel = GameObject.Find("40316D8376CA8A5B7FF9A4F456F8B774").GetComponent<UILabel>();
        styleLabel.text = GetProfileText_NodeStyle(GlobalData.myAccountInfo.atc.ToString());
        idealLabel = GameObject.Find("95C07C58CE51AF9516CDC4652F9B50D7").GetComponent<UILabel>();
        idealLabel.text = GetProfileText_NodeIdeal(GlobalData.myAccountInfo.reasonMap.ToString());
        heightLabel = GameObject.Find("D9AC2AED13A1253A9467ED686F286843").GetComponent<UILabel>();
        heightLabel.text = GetProfileText_NodeHeight(GlobalData.myAccountInfo.ate.ToString());
        jobLabel = GameObject.Find("4CBF3F4CF2DF592BEB8FC4E7FB15A60F").GetComponent<UILabel>();
        jobLabel.text = GetProfileText_NodeJob(GlobalData.myAccountInfo.ath.ToString());
        interestLabel = GameObject.Find("B6D0072F1247BB1D722C2CEEEFA6E552").GetComponent<UILabel>();
        interestLabel.text = GetProfileText_NodeInterest(GlobalData.myAccountInfo.atf.ToString());
        birthLabel = GameObject.Find("96B2F6FEA8E8B539E0B71FE259A1D7E4").GetComponent<UILabel>();
        // The birthday row shows an age-group text built from ati, not the raw date.
        birthLabel.text = GlobalData.GetAgeGroupTextFromBirthday(GlobalData.myAccountInfo.ati, false);
        netLoading = GameObject.Find("NetLoading").GetComponent<NetLoadScript>();
        blockPanel = GameObject.Find("BC206BD9BC5C08CFC17AC665B935B974");
        blockPanel.active = false;
        shortMessage = ShortTimeMessage.LoadResource();
        // The snapshot is taken after every field has been read, so an untouched screen compares
        // equal on leave.
        profileSum = GetProfileSum();
        // The backup is taken together with the snapshot so that cancelling restores exactly the
        // values compared against.
        BackupAccountData();
        // Convert.ToDateTime throws if ati does not parse, which would stop Awake before the
        // background and buttons are set up.
        System.DateTime birthday = System.Convert.ToDateTime(GlobalData.myAccountInfo.ati);
        birthYear = birthday.Year;
        birthMonth = birthday.Month;
        birthDay = birthday.Day;
        // Years before 1850 are replaced with 1900 so the birthday picker opens on a usable year.
        if (birthYear < 1850) {
            birthYear = 1900;
        }
        GameObject background = GameObject.Find("BDF845FB0DE46C296C5C781D1CDD227B");
        // textureScale is chosen by the aspect branch below and applied to the paper material.
        Vector2 textureScale;
        // Screens narrower than 1.7:1 shrink the background width by ratio / 1.7. For 4:3 that is
        // 1.333 / 1.7 = 0.78 of the original width, with the paper texture fixed at half width.
        float ratio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
        Vector3 scale;
        if (ratio < 1.7f) {
            ratio /= 1.7f;
            GameObject target = background;
            // The implicit bool conversion of a UnityEngine object is false for a missing or
            // destroyed object, so an absent background is skipped.
            if ((bool)target) {
                scale = target.transform.localScale;
                target.transform.localScale = new Vector3(scale.x * ratio, scale.y, scale.z);
            }
            // A second background object gets the same width factor.
            target = GameObject.Find("CB72FE2FE256E342A61FD7FC07151B90");
            if ((bool)target) {
                scale = target.transform.localScale;
                target.transform.localScale = new Vector3(scale.x * ratio, scale.y, scale.z);
            }
            textureScale = new Vector2(0.5f, 1f);
        } else {
            // Wider screens stretch the paper texture by ratio * 0.54. A 16:9 screen gives 1.778 *
            // 0.54 = 0.96.
            textureScale = new Vector2(ratio * 0.54f, 1f);
        }
        UITexture paper = GameObject.Find("24CC172FCC0EED9C9047D48A50BEDB93").GetComponent<UITexture>();
        // A new material is made here, so setting mainTextureScale changes only this texture's
        // material.
        paper.material = new UnityEngine.Material(GlobalData.thumbNailShader);
        paper.material.mainTexture = Resources.Load("httpServer_image_ProfilePaperBg.jpg") as Texture2D;
        paper.material.mainTextureScale = textureScale;
        // The current id is copied before any request in this screen uses it.
        GlobalData.myAccountInfo.atl = GlobalData.myAccountInfo.idPosition;
        // dragCamera is found before the SetComponentMessage calls below, which attach it to each
        // row button.
        dragCamera = GameObject.Find("AE5E33BEA64950BB1FEEA142ABD3E60D");
        guideObject = GameObject.Find("9D3D295254BCBF5A57C0B836FDF9D0A7");
        // The guide stays hidden until the help button in BtnProcess plays its animation.
        guideObject.SetActiveRecursively(false);
        // Nine row buttons get a collider, drag scrolling and a tap message; those whose names are
        // BtnProcess cases open the matching picker.
        SetComponentMessage("99F1D985C0A92A3E72EB2036925EAF19");
        SetComponentMessage("025D544AF8D3C4366894E33B991F1F22");
        SetComponentMessage("46C20F9897F67E69B9B57A46C9C017DD");
        SetComponentMessage("AF901D9489258FD5FCA6E036ED0DE3EE");
        SetComponentMessage("713ADF5BCF2692C9613A8CD1FEC46E27");
        SetComponentMessage("C547A474DCEF9BA251304D073505C12A");
        SetComponentMessage("FCE0EE2CE68D616A38DD80EE27AA4FA9");
        SetComponentMessage("F945042270B552568E0A25A045F6F7EB");
        SetComponentMessage("B16C411CCF9FBC57AED951ADCBB43D27");
        // InitProfileSprite must fill profileSprites, titleSprite and frameSprite before
        // SetProfileAtlas uses them.
        InitProfileSprite();
        // childFilter "1" selects the first theme branch of SetProfileAtlas; any other value
        // selects the second.
        if (GlobalData.myAccountInfo.childFilter == "1") {
            SetProfileAtlas(true);
        } else {
            SetProfileAtlas(false);
        }
        GameObject birthDatePrefab = gsResources.Load("21E4005CB4E6F6EFCA75F21875ACC0BD");
        // The birthday picker is instantiated from a prefab and renamed, because BtnProcess finds
        // it by this exact name.
        birthDateObject = Object.Instantiate(birthDatePrefab) as GameObject;
        birthDateObject.name = "E9C8B536EB90A81FC3E36402311F8438";
        // With GlobalData.als the area row opens the country box; otherwise BtnProcess shows the
        // built-in area popup.
        if (GlobalData.als) {
            GameObject countryObject = CountryBox.LoadCountryBox();
            if (countryObject != null) {
                countryBox = countryObject.GetComponent<CountryBox>();
            }
        }
        // GlobalData.messageMap is set to a fixed name for this screen.
        GlobalData.messageMap = "B35F07F4368AC29265AEDC9A445312A4";
    }
    /// <summary>
    /// Lets a row button both scroll the drag camera and send taps to BtnProcess. A name that finds
    /// no object is skipped.
    /// </summary>
    private void SetComponentMessage(string objName) {
        GameObject button = GameObject.Find(objName);
        if (button == null) {
            return ;
        }
        // A new collider and new components are added on each call, so each button should be
        // passed only once.
        BoxCollider collider = button.AddComponent<BoxCollider>();
        // The collider sits 1 unit forward so it catches input ahead of the row's widgets.
        collider.size = new Vector3(90f, 140f, 0.5f);
        collider.center = new Vector3(0f, 0f, -1f);
        UIDragCamera drag = button.AddComponent<UIDragCamera>();
        drag.draggableCamera = dragCamera.GetComponent<UIDraggableCamera>();
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = base.gameObject;
        message.functionName = "BtnProcess";
    }
    /// <summary>
    /// Styles and places the nine area buttons. Each button is found by its index followed by a
    /// fixed suffix, and its sprite and label by the button name followed by their own suffixes.
    /// </summary>
    private void SortAreaObject() {
        GameObject area;
        int index = 0;
        for (; index < 9; index += 1) {
            area = GameObject.Find(index.ToString() + "A00236AF4C48CCA889C9CFDB52ABE76E" );
            // The sprite and label are looked up under names built from the button's name, so each
            // index has its own pair.
            UISlicedSprite sprite = GameObject.Find(area.name + "8DAD265FED6081075FA949F6AE1E8FDC").GetComponent<UISlicedSprite>();
            UILabel label = GameObject.Find(area.name + "E6428EF647C4EE9255F7E626F79AB9EF").GetComponent<UILabel>();
            // The collider is pulled slightly forward (z -0.2) so it receives taps ahead of the
            // sprite.
            area.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, -0.2f);
            // Each button's tap area is 95x80, a little less than the 100x90 step between buttons.
            area.GetComponent<BoxCollider>().size = new Vector3(95f, 80f, 1f);
            (label as UIWidget).color = new Color32(151, 76, 46, 230);
            (sprite.transform).localScale = new Vector3(73f, 48f, 1f);
            // Lays the nine area buttons out as a 3x3 grid centred on the parent. column is index
            // % 3 - 1 and row is index / 3 - 1, both from -1 to 1. Index 5 gives column 1 and row
            // 0, so the button sits at (100, 0).
            int column = (index - ((index / 3) * 3)) - 1;
            int row = (index / 3) - 1;
            // Rows step 100 across and 90 down; y is negated so row -1 sits at the top.
            area.transform.localPosition = new Vector3((float)(column * 100) + 0f, -((float)(row * 90)) - 0f, -0.2f);
        }
    }
    /// <summary>
    /// Sets the icon sprite beside the blood label and sizes it from the atlas.
    /// </summary>
    private void SetProfile_BloodIcon(string blood) {
        UISprite icon = GameObject.Find("B11BA8F1F523769C86C8B2CC2D55FAD2").GetComponent<UISprite>();
        // The icon follows the birth sign of the stored birthday, not the blood value that is
        // passed in.
        int sign = GetBirthSign(GlobalData.myAccountInfo.ati);
        // The sprite name is a fixed prefix followed by the sign number, 0 to 11, written with no
        // padding.
        icon.spriteName = "134E7AE5978A00FDFB2D65F19FBC8B90" + sign.ToString("0");
        // The icon is drawn at 77% of its atlas size; the z scale uses the same factor.
        float width = (float)icon.sprite.inner.width * 0.77f;
        float height = (float)icon.sprite.inner.height * 0.77f;
        // Setting localScale to pixel sizes is how these widgets are sized; the icon is enabled
        // only after its sprite and size are set.
        icon.transform.localScale = new Vector3(width, height, 0.77f);
        icon.enabled = true;
    }
    /// <summary>
    /// Runs after Awake, so portraitPanel, portraitGrid and mainPortraitMark already exist when
    /// InitPortrait uses them.
    /// </summary>
    private void Start() {
        InitPortrait();
        StartCoroutine(WaitOpenFixText());
    }
    /// <summary>
    /// Delays the comment input and tap handling for 0.3 s after Start.
    /// </summary>
    private IEnumerator WaitOpenFixText() {
        yield return new WaitForSeconds(0.3f);
        // The fix-text object is shown at the same time input is accepted.
        fixTextObject.SetActiveRecursively(true);
        inputReady = true;
    }
    /// <summary>
    /// num must be a grid cell index from 0 to 8 when non-negative, because it indexes
    /// portraitTextures.
    /// </summary>
    private void SetMainPortrait(int num) {
        mainPortraitIndex = num;
        if (num >= 0) {
            mainPortraitMark.enabled = true;
            Vector3 slotPosition = portraitTextures[num].transform.parent.localPosition;
            // The mark's parent is placed 6 units left of and 6 units above the cell's parent: a
            // cell at (100, 50) puts it at (94, 56).
            mainPortraitMark.transform.parent.localPosition = new Vector3(slotPosition.x - 6f, slotPosition.y + 6f, 0f);
            // The mark's animation plays again on every call, including when the same cell is
            // chosen twice.
            mainPortraitMark.transform.parent.gameObject.GetComponent<Animation>().Play();
        } else {
            mainPortraitMark.enabled = false;
        }
    }
    /// <summary>
    /// Shows the default image, then, if the account has more than one cached texture, shows the
    /// first and starts the download chain.
    /// </summary>
    private void InitPortrait() {
        portraitPanel.active = false;
        mainPortrait = GameObject.Find("19A086F5E3E3DED3C73C63D5647201E1").GetComponent<UITexture>();
        // The big portrait gets its own material, so changing its mainTexture does not affect
        // other widgets.
        mainPortrait.material = new Material(Shader.Find("5655A4A7998CC69F8372CE577212729D"));
        // The default image is loaded once and reused by PortraitPanelExitBtn when no valid main
        // photo exists.
        if (defaultPortrait == null) {
            defaultPortrait = Resources.Load("httpServer_image_EditProfileImage_Img2.png") as Texture2D;
        }
        mainPortrait.material.mainTexture = defaultPortrait;
        // Only a list with more than one entry triggers downloads. Entry 0 becomes the big
        // portrait and is marked as main, and the rest are fetched one by one starting at index 1.
        if (GlobalData.myAccountInfo.textureList.Count > 1) {
            mainPortrait.material.mainTexture = GlobalData.myAccountInfo.textureList[0];
            SetMainPortrait(0);
            downloadIndex = 1;
            downloadCount = 0;
            // Both lists are emptied here and refilled as each thumbnail arrives, so they only
            // hold downloaded images.
            GlobalData.myAccountInfo.textureList.Clear();
            portraits.Clear();
            // Starts the chain; each reply calls DownThumPortrait again until every name has been
            // fetched.
            DownThumPortrait();
        }
    }
    /// <summary>
    /// Requests one thumbnail, the one named in aub under downloadIndex.
    /// </summary>
    private void DownThumPortrait() {
        string portraitName = string.Empty;
        // If downloadIndex has no name in the map, portraitName stays empty and the request is
        // still sent.
        bool found = GlobalData.myAccountInfo.aub.TryGetValue(downloadIndex, out portraitName);
        // The request names the photo with a fixed prefix plus its stored name and passes the
        // account's idPosition; replies go to Recv_DownThumPortrait and failures to
        // Error_DownThumPortrait.
        GlobalData.dataProtocol.ShowForm("5312A0BAE1C3D310A85F5720B39E7DFC" + portraitName, GlobalData.myAccountInfo.idPosition, new NetCommander.RecvFuncImage(Recv_DownThumPortrait), new NetCommander.ErrorFunc(Error_DownThumPortrait));
    }
    /// <summary>
    /// Adds one downloaded thumbnail and either asks for the next or fills the grid. With aub.Count
    /// 4, indices 1, 2 and 3 are requested; after the third reply downloadIndex is 4, the loop
    /// stops, and the three thumbnails fill cells 0 to 2.
    /// </summary>
    public void Recv_DownThumPortrait(Texture2D tex, string uID) {
        // A success resets the shared retry counter, so the next request starts with a full set of
        // retries.
        retryCount = 0;
        PORTRAIT_Tex portrait = default(PORTRAIT_Tex);
        // A null texture leaves downloadIndex unchanged and sends no further request.
        if (tex != null) {
            // Downloaded photos have no original, so AddPortrait_Sv never uploads them again.
            portrait.thumb = tex;
            portrait.original = null;
            // A downloaded photo remembers its server slot so a later removal can name it.
            portrait.slot = downloadIndex;
            portraits.Add(portrait);
            // The shared textureList is rebuilt in download order alongside portraits.
            GlobalData.myAccountInfo.textureList.Add(tex);
            downloadIndex += 1;
            // Downloading stops once the index reaches the map's count. All received thumbnails
            // are then copied into the grid cells with their remove buttons shown.
            if (downloadIndex >= GlobalData.myAccountInfo.aub.Count) {
                // Both counters return to 0 once the chain ends.
                downloadIndex = 0;
                downloadCount = 0;
                int index = 0;
                while (index < GlobalData.myAccountInfo.textureList.Count) {
                    // Cells are filled by index from textureList, so list position i always lands
                    // in cell i.
                    UITexture slotTexture = GameObject.Find(portraitGrid.name + "/" + index.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
                    slotTexture.material.mainTexture = GlobalData.myAccountInfo.textureList[index];
                    GameObject removeButton = GameObject.Find(portraitGrid.name + "/" + index.ToString() + "DC118C037C0FC73DDD5128B79282F86F");
                    // A cell without a remove button is still given its texture.
                    if (removeButton != null) {
                        removeButton.SetActiveRecursively(true);
                    }
                    index += 1;
                }
                // The loading overlay is turned off only when the whole chain has finished.
                netLoading.Net_LoadingOFF();
            } else {
                DownThumPortrait();
            }
        }
    }
    /// <summary>
    /// retryCount is reset on every success, so each photo gets up to three retries; after that the
    /// chain stops.
    /// </summary>
    public void Error_DownThumPortrait() {
        retryCount += 1;
        if (retryCount <= 3) {
            DownThumPortrait();
        }
    }
    /// <summary>
    /// Asks the server again for the photo list after a photo save; the reply goes to
    /// Recv_UpdatePortraitNameList.
    /// </summary>
    private void UpdatePortraitNameList() {
        GlobalData.dataProtocol.CheckWindow(string.Empty, new NetCommander.RecvFuncXML(Recv_UpdatePortraitNameList), new NetCommander.ErrorFunc(Error_UpdatePortraitNameList));
    }
    /// <summary>
    /// Up to three retries, counted through the shared retryCount; after that no further request is
    /// sent.
    /// </summary>
    public void Error_UpdatePortraitNameList() {
        retryCount += 1;
        if (retryCount <= 3) {
            UpdatePortraitNameList();
        }
    }
    /// <summary>
    /// Handles only Escape; taps are routed to BtnProcess by the UI.
    /// </summary>
    private void Update() {
        // Escape closes the topmost open popup first, in this fixed order, and only leaves the
        // screen when none is open.
        if (inputBlockTime < Time.time) {
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape)) {
                // Each popup branch also hides blockPanel, which the step that opened the popup
                // turned on.
                if (areaPopup.active) {
                    areaPopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (hobbyPopup.active) {
                    hobbyPopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (stylePopup.active) {
                    stylePopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (idealPopup.active) {
                    idealPopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (heightPopup.active) {
                    heightPopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (jobPopup.active) {
                    jobPopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (interestPopup.active) {
                    interestPopup.SetActiveRecursively(false);
                    blockPanel.active = false;
                } else if (portraitPanel.active) {
                    portraitPanel.active = false;
                    blockPanel.active = false;
                } else if (birthDateObject != null && birthDateObject.GetComponent<BirthDate>().nextQuery.active) {
                    birthDateObject.GetComponent<BirthDate>().BirthBtnX();
                } else {
                    // With nothing open, Escape behaves like the back button and goes through the
                    // unsaved-change check.
                    QuitEditProfile();
                }
            }
        }
    }
    private void QuitEditProfile() {
        // Unsaved changes are detected by comparing the concatenated field snapshot taken in
        // Awake, plus the photo dirty flag. Any difference asks the user before leaving.
        if (profileSum != GetProfileSum() || portraitChanged) {
            // The popup calls BtnProcess with its buttons; the two cases there that call
            // Close_Popup either save or restore the backup and leave.
            shortMessage.OpenShortTimePopup(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileEditSaveConfirm), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileEditSave), GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileEditCancel), base.gameObject, "BtnProcess");
        } else {
            // Without changes the globals are still restored from the backup before the scene is
            // left.
            RestoreAccountData();
            StartCoroutine(LoadLevelProfileBox());
        }
    }
    /// <summary>
    /// Routes every tap on this screen by the tapped object's name; the switch handles fixed names
    /// and anything else is tried as a numeric area index after it.
    /// </summary>
    private void BtnProcess(GameObject obj) {
        // A non-zero requestTime means a profile update is in flight, and inputReady only becomes
        // true 0.3 s after Start. Taps outside those windows are ignored.
        if (requestTime != 0f || !inputReady) {
            return ;
        }
        GameObject listA, listB, birthObject;
        string groupText, indexText, countryText, areaText;
        switch (obj.name) {
        // Opens the photo panel, rebuilt from the current photo list.
        case "9D7BFD54F31383D836322748D3293867":
            LoadPortrait();
            return;
        // Save button: sends changed fields, then the photo changes.
        case "D8BD609EBB5F627CA5AF46A71DF2AC69":
            UpdateUserData();
            return;
        // Two different back buttons both go through the unsaved-change check.
        case "19B31AA8E0F1D81B91DF3E3D43A16585":
        case "E6D1FC5436803A102FEB9D8F9E663CBC":
            QuitEditProfile();
            return;
        // "Save" in the confirm popup closes the popup and starts the same save as the save
        // button.
        case "5BC5230D75D9BC984F16F482CFE8C361":
            shortMessage.Close_Popup();
            UpdateUserData();
            return;
        // "Don't save" in the confirm popup puts the backed-up fields back into myAccountInfo and
        // leaves, so picker choices made here are dropped.
        case "DF4065A3AD23FAF819F7A44145388F3E":
            shortMessage.Close_Popup();
            RestoreAccountData();
            Coroutine routine = StartCoroutine(LoadLevelProfileBox());
            return;
        // The area row opens either the country box or the built-in area popup; the popup also
        // turns off drag scrolling on dragCameraObject while it is open.
        case "46C20F9897F67E69B9B57A46C9C017DD":
            if (GlobalData.als) {
                OpenCountryBox();
            } else {
                areaPopup.SetActiveRecursively(true);
                areaAnimation.GetComponent<Animation>().Play();
                blockPanel.active = true;
                dragCameraObject.GetComponent<UIDragCamera>().enabled = false;
                ViewItemSet(GameObject.Find("D4145C987C78C2BD3FC2736C7B900F12").transform);
            }
            return;
        // The area popup's back button closes everything while the area list is visible, and
        // otherwise moves on to the detail popup.
        case "3225CF21DDB22AB0B7C8AFA9D85DD864":
            if (areaList.active) {
                areaPopup.SetActiveRecursively(false);
                blockPanel.active = false;
            } else {
                areaDetailPopup.SetActiveRecursively(true);
                areaPopup.SetActiveRecursively(false);
            }
            return;
        // Seventeen area buttons pass their index, 0 to 16, to LoadDetailArea.
        case "AB42E39201DBF88E9C312C7D4E56132E":
            LoadDetailArea(0);
            return;
        case "B6D225F912D9CF7C19A96FB6D2C04527":
            LoadDetailArea(1);
            return;
        case "414A3D328BBABC2CC2E907B50B05B4A0":
            LoadDetailArea(2);
            return;
        case "0237CE26212B45081352994244448ED0":
            LoadDetailArea(3);
            return;
        case "CBE970F97B8BBC2695EF02B80291A52A":
            LoadDetailArea(4);
            return;
        case "DE17FE3E857CDC4F05CF0F7A1FA32A89":
            LoadDetailArea(5);
            return;
        case "57422CD299ADE95CBEFB2BB188DE339B":
            LoadDetailArea(6);
            return;
        case "BD0F9E8BDB1AB53DE3CAB6779A932F21":
            LoadDetailArea(7);
            return;
        case "F577160E63DF72C54667EE12DB8E7140":
            LoadDetailArea(8);
            return;
        case "D508C4993196F7DF0869BEE61DE64E0A":
            LoadDetailArea(9);
            return;
        case "CEEA888593FEEBC4EE9191156C87618D":
            LoadDetailArea(10);
            return;
        case "EA491DA324BB7BE4C9EB940FC7FE4489":
            LoadDetailArea(11);
            return;
        case "4019AB2A0612E64DD53046C0C555E85B":
            LoadDetailArea(12);
            return;
        case "C189F638A474E4B302BF59265C09EF78":
            LoadDetailArea(13);
            return;
        case "36672A21C51185F6421C0DC6BE454219":
            LoadDetailArea(14);
            return;
        case "1BFE71BB45A1890068E02F5227A244A6":
            LoadDetailArea(15);
            return;
        case "07553832A3511BD0D7CE604B26B9DC71":
            LoadDetailArea(16);
            return;
        // Two different buttons open the blood popup.
        case "05EDF76AD6D87C17E6A422E5E0C34763":
            bloodPopup.SetActiveRecursively(true);
            blockPanel.active = true;
            return;
        case "1954E046299839EF99F5D2C1261E35C0":
            bloodPopup.SetActiveRecursively(true);
            blockPanel.active = true;
            return;
        // The four blood choices store the button's own name as both the label text and lastColor,
        // so the object name is the saved value.
        case "BAD00707ED45F33FC7CC9A91539A98C7":
            bloodLabel.text = "BAD00707ED45F33FC7CC9A91539A98C7";
            GlobalData.myAccountInfo.lastColor = bloodLabel.text;
            bloodPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            // The icon is refreshed after each choice, although it depends only on the stored
            // birthday.
            SetProfile_BloodIcon(bloodLabel.text);
            return;
        case "0134F37FFC551ED8A4E23AAB8AC8EB4B":
            bloodLabel.text = "0134F37FFC551ED8A4E23AAB8AC8EB4B";
            GlobalData.myAccountInfo.lastColor = bloodLabel.text;
            bloodPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            SetProfile_BloodIcon(bloodLabel.text);
            return;
        case "03DC6C7919E70BB00ACC1DBEBEE130E3":
            bloodLabel.text = "03DC6C7919E70BB00ACC1DBEBEE130E3";
            GlobalData.myAccountInfo.lastColor = bloodLabel.text;
            bloodPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            SetProfile_BloodIcon(bloodLabel.text);
            return;
        case "A674E28B501EADEBD5281E76DEF2AF1F":
            bloodLabel.text = "A674E28B501EADEBD5281E76DEF2AF1F";
            GlobalData.myAccountInfo.lastColor = bloodLabel.text;
            bloodPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            SetProfile_BloodIcon(bloodLabel.text);
            return;
        // Opens the hobby popup and lays out its items at the default 80x80 size.
        case "713ADF5BCF2692C9613A8CD1FEC46E27":
            hobbyPopup.SetActiveRecursively(true);
            blockPanel.active = true;
            ViewItemSet(GameObject.Find("BF9B6B5E5CECC243364BB86473E5ED24").transform);
            return;
        // The eight hobby choices each pass a lookup key to GetProfileText_NodeHobby and store 0
        // to 7 in atg. The same eight keys, in the same order, are used by the style, ideal,
        // height, job and interest pickers.
        case "08CB3FF094F8DBFC8BC3E98755A39AB8":
            hobbyLabel.text = GetProfileText_NodeHobby("8E823DA72F5028E756D9C3ED066F3BD8");
            GlobalData.myAccountInfo.atg = 0;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "9B3FFBCC8F0A95155609F01CED5D9E9D":
            hobbyLabel.text = GetProfileText_NodeHobby("F61A713F4C563D1B09291988DE64218F");
            GlobalData.myAccountInfo.atg = 1;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "A5FABC7D8016990BC3C993B1A18AAA88":
            hobbyLabel.text = GetProfileText_NodeHobby("F41F0B6205B59FF54666F243C8B357E0");
            GlobalData.myAccountInfo.atg = 2;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "51DDF725153F1271E050BDCF31BC6619":
            hobbyLabel.text = GetProfileText_NodeHobby("599DE81398B1F642AF210214C8296CFC");
            GlobalData.myAccountInfo.atg = 3;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "419FDB64E7DCFFB94C17570D401C6882":
            hobbyLabel.text = GetProfileText_NodeHobby("F9A6902014B57444A8EFB0B64C42F3D7");
            GlobalData.myAccountInfo.atg = 4;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "EF2914F011CF230F2AE80E3CE7028010":
            hobbyLabel.text = GetProfileText_NodeHobby("D3FF84E685BC1F23FC81534ABBEC0DF1");
            GlobalData.myAccountInfo.atg = 5;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "CBFDE94D76FBB7F226585DE3E7A17201":
            hobbyLabel.text = GetProfileText_NodeHobby("9128C45379C5A4F8CF39CCEEF3A67006");
            GlobalData.myAccountInfo.atg = 6;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "95F3B6D7942C3072C3EDBB8B1EF08355":
            hobbyLabel.text = GetProfileText_NodeHobby("FC5F5E30C740B4A1F57401F0EEABED49");
            GlobalData.myAccountInfo.atg = 7;
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // Closes the hobby popup without changing atg.
        case "4E6D2675DBF717FE862FCB274B8BD507":
            hobbyPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // The style popup shows one of two lists depending on childFilter, and deactivates the
        // other after the visible one is laid out.
        case "C547A474DCEF9BA251304D073505C12A":
            stylePopup.SetActiveRecursively(true);
            listA = GameObject.Find("A4731D6AD4BB4BADFBF1EBF67E48678C");
            listB = GameObject.Find("E0B6900B3A54D28A9C7EAF5B1E019DFC");
            if (GlobalData.myAccountInfo.childFilter == "0") {
                ViewItemSet(listB.transform);
                listA.SetActiveRecursively(false);
            } else {
                ViewItemSet(listA.transform);
                listB.SetActiveRecursively(false);
            }
            blockPanel.active = true;
            return;
        // Style choices store 0 to 7 in atc.
        case "DC94E65E8757C801850B628406C8B0E4":
            styleLabel.text = GetProfileText_NodeStyle("8E823DA72F5028E756D9C3ED066F3BD8");
            GlobalData.myAccountInfo.atc = 0;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "2B84BBF6DD84A3BB4226A46A42BCC873":
            styleLabel.text = GetProfileText_NodeStyle("F61A713F4C563D1B09291988DE64218F");
            GlobalData.myAccountInfo.atc = 1;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "413103F7A4B5FA4133FA5764A1A7E99F":
            styleLabel.text = GetProfileText_NodeStyle("F41F0B6205B59FF54666F243C8B357E0");
            GlobalData.myAccountInfo.atc = 2;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "4F568F161DA9013160415057360FBB89":
            styleLabel.text = GetProfileText_NodeStyle("599DE81398B1F642AF210214C8296CFC");
            GlobalData.myAccountInfo.atc = 3;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "2B7FE4C0E10DBABC0FB0A1C60563B59E":
            styleLabel.text = GetProfileText_NodeStyle("F9A6902014B57444A8EFB0B64C42F3D7");
            GlobalData.myAccountInfo.atc = 4;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "A3132CA127035B50CCFBD107B6D3E3C9":
            styleLabel.text = GetProfileText_NodeStyle("D3FF84E685BC1F23FC81534ABBEC0DF1");
            GlobalData.myAccountInfo.atc = 5;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "E2AD03A008CE55CD2A3E174C369D10FB":
            styleLabel.text = GetProfileText_NodeStyle("9128C45379C5A4F8CF39CCEEF3A67006");
            GlobalData.myAccountInfo.atc = 6;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "36C262B3A0001870414756CAC420F023":
            styleLabel.text = GetProfileText_NodeStyle("FC5F5E30C740B4A1F57401F0EEABED49");
            GlobalData.myAccountInfo.atc = 7;
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "85E36F7C610A1257202060127DE71E4A":
            stylePopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // The ideal popup uses childFilter "1" to pick list B, the reverse of the style popup's
        // test.
        case "FCE0EE2CE68D616A38DD80EE27AA4FA9":
            idealPopup.SetActiveRecursively(true);
            listA = GameObject.Find("B4B2AE9BAD080E22B78C3F875CB61D19");
            listB = GameObject.Find("19865F57D3F7FC7BC0DD17C435DC9925");
            if (GlobalData.myAccountInfo.childFilter == "1") {
                ViewItemSet(listB.transform);
                listA.SetActiveRecursively(false);
            } else {
                ViewItemSet(listA.transform);
                listB.SetActiveRecursively(false);
            }
            blockPanel.active = true;
            return;
        // Ideal choices store 0 to 7 in reasonMap.
        case "4BEB86827C081956C76D81B12C6D056F":
            idealLabel.text = GetProfileText_NodeIdeal("8E823DA72F5028E756D9C3ED066F3BD8");
            GlobalData.myAccountInfo.reasonMap = 0;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "2F9032C8746A0454269BA3C8CAD55474":
            idealLabel.text = GetProfileText_NodeIdeal("F61A713F4C563D1B09291988DE64218F");
            GlobalData.myAccountInfo.reasonMap = 1;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "782F992987ED1C5FA29423D96338EAC5":
            idealLabel.text = GetProfileText_NodeIdeal("F41F0B6205B59FF54666F243C8B357E0");
            GlobalData.myAccountInfo.reasonMap = 2;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "8F717A3A6CE1F04353C3D6A605C7CD19":
            idealLabel.text = GetProfileText_NodeIdeal("599DE81398B1F642AF210214C8296CFC");
            GlobalData.myAccountInfo.reasonMap = 3;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "8A57DAB9F80E87590224BF8AF64F566B":
            idealLabel.text = GetProfileText_NodeIdeal("F9A6902014B57444A8EFB0B64C42F3D7");
            GlobalData.myAccountInfo.reasonMap = 4;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "E3EC56B9B55E6499521C94E4D04EAD51":
            idealLabel.text = GetProfileText_NodeIdeal("D3FF84E685BC1F23FC81534ABBEC0DF1");
            GlobalData.myAccountInfo.reasonMap = 5;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "8F9B1125B7EA43402D6045D0CCE43995":
            idealLabel.text = GetProfileText_NodeIdeal("9128C45379C5A4F8CF39CCEEF3A67006");
            GlobalData.myAccountInfo.reasonMap = 6;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "1BA5A72FB7F90F03BA72BCEFFB9EF31C":
            idealLabel.text = GetProfileText_NodeIdeal("FC5F5E30C740B4A1F57401F0EEABED49");
            GlobalData.myAccountInfo.reasonMap = 7;
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "DC63CAE4833CC3F3F53F01FF9BCAF700":
            idealPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // The height list is laid out with an item scale of (-10, -10, -10), so each collider size
        // is 0.96 times that, -9.6 on every axis.
        case "025D544AF8D3C4366894E33B991F1F22":
            heightPopup.SetActiveRecursively(true);
            blockPanel.active = true;
            ViewItemSet(GameObject.Find("EE55039486D9E3570544D7A53A6C7A30").transform, new Vector3(-10f, -10f, -10f));
            return;
        // Height has five choices, storing 0 to 4 in ate.
        case "E7A36ED014A7F81879C24197B758600A":
            heightLabel.text = GetProfileText_NodeHeight("8E823DA72F5028E756D9C3ED066F3BD8");
            GlobalData.myAccountInfo.ate = 0;
            heightPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "7DDCC73AA95CD33A4B7654E2C95F27B2":
            heightLabel.text = GetProfileText_NodeHeight("F61A713F4C563D1B09291988DE64218F");
            GlobalData.myAccountInfo.ate = 1;
            heightPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "EB1E4BF5F349C9492C46171D831F1830":
            heightLabel.text = GetProfileText_NodeHeight("F41F0B6205B59FF54666F243C8B357E0");
            GlobalData.myAccountInfo.ate = 2;
            heightPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "D1AF50A48A175E38E472A72E80715D66":
            heightLabel.text = GetProfileText_NodeHeight("599DE81398B1F642AF210214C8296CFC");
            GlobalData.myAccountInfo.ate = 3;
            heightPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "54CC7ECCE23A57AEC871DECB80559D32":
            heightLabel.text = GetProfileText_NodeHeight("F9A6902014B57444A8EFB0B64C42F3D7");
            GlobalData.myAccountInfo.ate = 4;
            heightPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "ED1F3A9EE26DC064DE86160C9457A03F":
            heightPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // Opens the job popup with the default item size.
        case "F945042270B552568E0A25A045F6F7EB":
            jobPopup.SetActiveRecursively(true);
            blockPanel.active = true;
            ViewItemSet(GameObject.Find("4346D989FE7AA19097BD6789CB287CA5").transform);
            return;
        // Job has five choices, storing 0 to 4 in ath.
        case "64BFAC03FE0BDD3F1847D0E68894504C":
            jobLabel.text = GetProfileText_NodeJob("8E823DA72F5028E756D9C3ED066F3BD8");
            GlobalData.myAccountInfo.ath = 0;
            jobPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "6C56FED74743549E61F89AC20155147C":
            jobLabel.text = GetProfileText_NodeJob("F61A713F4C563D1B09291988DE64218F");
            GlobalData.myAccountInfo.ath = 1;
            jobPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "D4D724CDECA72EFB4CC6660A010BD3AF":
            jobLabel.text = GetProfileText_NodeJob("F41F0B6205B59FF54666F243C8B357E0");
            GlobalData.myAccountInfo.ath = 2;
            jobPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "6B8CD6EB7313F34BBAE0D788F2E002B4":
            jobLabel.text = GetProfileText_NodeJob("599DE81398B1F642AF210214C8296CFC");
            GlobalData.myAccountInfo.ath = 3;
            jobPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "2C33317B9B1945D4597E1E78FD029924":
            jobLabel.text = GetProfileText_NodeJob("F9A6902014B57444A8EFB0B64C42F3D7");
            GlobalData.myAccountInfo.ath = 4;
            jobPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "2E3AA80E1A5F5FC2E9891DF8650B5934":
            jobPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // The interest popup's header is set from GetProfileText_NodeInterest(1), which also
        // depends on the stored age atb.
        case "99F1D985C0A92A3E72EB2036925EAF19":
            interestPopup.SetActiveRecursively(true);
            blockPanel.active = true;
            (GameObject.Find("CEFA8378106C416A7CAF1FFF606E85A6").GetComponent<UILabel>()).text = GetProfileText_NodeInterest(1);
            ViewItemSet(GameObject.Find("8A4AE2FB029A24447568BAB0BB8DA723").transform);
            return;
        // Interest choices store 0 to 7 in atf.
        case "20E5A31ACB335663F0B902CD9AB81A3B":
            interestLabel.text = GetProfileText_NodeInterest("8E823DA72F5028E756D9C3ED066F3BD8");
            GlobalData.myAccountInfo.atf = 0;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "EC66AFCE03F5CA2A763FFC850F24BE56":
            interestLabel.text = GetProfileText_NodeInterest("F61A713F4C563D1B09291988DE64218F");
            GlobalData.myAccountInfo.atf = 1;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "4565A5E2C4628C27990167132A00BC7E":
            interestLabel.text = GetProfileText_NodeInterest("F41F0B6205B59FF54666F243C8B357E0");
            GlobalData.myAccountInfo.atf = 2;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "DA9B5BB8902F35159EE73DF13366C6EB":
            interestLabel.text = GetProfileText_NodeInterest("599DE81398B1F642AF210214C8296CFC");
            GlobalData.myAccountInfo.atf = 3;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "EF7F6101BD4ED2B1060EC8A9F5CB94DB":
            interestLabel.text = GetProfileText_NodeInterest("F9A6902014B57444A8EFB0B64C42F3D7");
            GlobalData.myAccountInfo.atf = 4;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "C6AD31CBDACBF679F8E561E937A80266":
            interestLabel.text = GetProfileText_NodeInterest("D3FF84E685BC1F23FC81534ABBEC0DF1");
            GlobalData.myAccountInfo.atf = 5;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "41092D3276CAF1FE39F0A55D05051A4F":
            interestLabel.text = GetProfileText_NodeInterest("9128C45379C5A4F8CF39CCEEF3A67006");
            GlobalData.myAccountInfo.atf = 6;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "72A81F01C28E9DA9276FF563BC83EBE1":
            interestLabel.text = GetProfileText_NodeInterest("FC5F5E30C740B4A1F57401F0EEABED49");
            GlobalData.myAccountInfo.atf = 7;
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        case "0A6C945278506FDAA13B2E251B6A368B":
            interestPopup.SetActiveRecursively(false);
            blockPanel.active = false;
            return;
        // Opens the birthday picker found by the name Awake gave it, starting at the stored date;
        // the result comes back through BirthResult.
        case "B16C411CCF9FBC57AED951ADCBB43D27":
            birthObject = GameObject.Find("E9C8B536EB90A81FC3E36402311F8438" );
            // If the picker object is missing, the tap does nothing.
            if (birthObject != null) {
                birthObject.GetComponent<BirthDate>().OpenBirthDate(new BirthDate.funcResult(BirthResult), birthYear, birthMonth, birthDay);
            }
            return;
        // The help button shows the fix text and plays the guide animation.
        case "D5BA3C6075CF59322526C5326236B93B":
            fixTextObject.SetActiveRecursively(true);
            guideObject.SetActiveRecursively(true);
            guideObject.GetComponent<Animation>().Play();
            return;
        }
        // A numeric button name is an area index. The area code is the group digits followed by
        // the index digits: group 3 and index 12 give "312", stored as 312.
        if (int.TryParse(obj.name, out areaIndex)) {
            areaPopup.SetActiveRecursively(false);
            areaDetailPopup.SetActiveRecursively(false);
            // Format "0" writes the numbers without padding, so group 3 with index 5 gives "35"
            // and with index 12 gives "312".
            groupText = areaGroup.ToString("0");
            indexText = areaIndex.ToString("0");
            countryText = groupText + indexText;
            GlobalData.Log("CN BtnProcess: CountryCode :" + countryText);
            GlobalData.myAccountInfo.pathInstance = int.Parse(countryText);
            GlobalData.Log("CN BtnProcess: account.Country :" + GlobalData.myAccountInfo.pathInstance);
            areaText = GetProfileText_NodeArea(countryText);
            // The label scale is reset before fitting so a previous fit does not carry over.
            areaLabel.transform.localScale = new Vector3(33.3f, 40f, 1f);
            GlobalData.FitLabelWidth(0, areaText, areaLabel);
            blockPanel.active = false;
        }
    }
    /// <summary>
    /// Receives the birthday picker's result. The fields are kept so the picker reopens on the same
    /// date.
    /// </summary>
    private void BirthResult(int year, int month, int day, int age, int sign) {
        birthYear = year;
        birthMonth = month;
        birthDay = day;
        birthAge = age;
        birthSign = sign;
        // The stored birthday joins the year, a month value from GetHiddenMonth and a fixed
        // suffix. It is the string that GetBirthSign later parses.
        GlobalData.myAccountInfo.ati = birthYear.ToString() + "." + BirthDate.GetHiddenMonth(sign, month).ToString("0") + "26AF518577F14C42754096C85C55E058";
        // atb is filled from BirthDate.GetHiddenAge with the picked age.
        GlobalData.myAccountInfo.atb = BirthDate.GetHiddenAge(age);
        // The icon is rebuilt from the new ati through GetBirthSign.
        SetProfile_BloodIcon(GlobalData.myAccountInfo.ati);
        birthLabel.text = GlobalData.GetAgeGroupTextFromBirthday(GlobalData.myAccountInfo.ati, false);
        // The interest label depends on the stored age, so it is rebuilt after the birthday
        // changes.
        interestLabel.text = GetProfileText_NodeInterest(GlobalData.myAccountInfo.atf.ToString());
    }
    /// <summary>
    /// Copies the thirteen editable fields. GetProfileSum and RestoreAccountData cover the same
    /// thirteen in the same order, so a new editable field has to be added to all three.
    /// </summary>
    private void BackupAccountData() {
        backupData.childFilter = GlobalData.myAccountInfo.childFilter ;
        backupData.atb = GlobalData.myAccountInfo.atb ;
        backupData.ati = GlobalData.myAccountInfo.ati ;
        backupData.pathInstance = GlobalData.myAccountInfo.pathInstance ;
        backupData.queryInstance = GlobalData.myAccountInfo.queryInstance ;
        backupData.ate = GlobalData.myAccountInfo.ate ;
        backupData.lastColor = GlobalData.myAccountInfo.lastColor ;
        backupData.atc = GlobalData.myAccountInfo.atc ;
        backupData.ath = GlobalData.myAccountInfo.ath ;
        backupData.atg = GlobalData.myAccountInfo.atg ;
        backupData.atf = GlobalData.myAccountInfo.atf ;
        backupData.reasonMap = GlobalData.myAccountInfo.reasonMap ;
        backupData.lastWindow = GlobalData.myAccountInfo.lastWindow ;
    }
    /// <summary>
    /// Writes the backed-up fields back into the shared account data; photos and textureList are
    /// not part of the backup.
    /// </summary>
    private void RestoreAccountData() {
        GlobalData.myAccountInfo.childFilter = backupData.childFilter ;
        GlobalData.myAccountInfo.atb = backupData.atb ;
        GlobalData.myAccountInfo.ati = backupData.ati ;
        GlobalData.myAccountInfo.pathInstance = backupData.pathInstance ;
        GlobalData.myAccountInfo.queryInstance = backupData.queryInstance ;
        GlobalData.myAccountInfo.ate = backupData.ate ;
        GlobalData.myAccountInfo.lastColor = backupData.lastColor ;
        GlobalData.myAccountInfo.atc = backupData.atc ;
        GlobalData.myAccountInfo.ath = backupData.ath ;
        GlobalData.myAccountInfo.atg = backupData.atg ;
        GlobalData.myAccountInfo.atf = backupData.atf ;
        GlobalData.myAccountInfo.reasonMap = backupData.reasonMap ;
        GlobalData.myAccountInfo.lastWindow = backupData.lastWindow ;
    }
    /// <summary>
    /// Builds the text snapshot used to detect unsaved field changes; photo changes are tracked
    /// separately by portraitChanged.
    /// </summary>
    private string GetProfileSum() {
        object[] values = new object[14];
        values[0] = GlobalData.myAccountInfo.childFilter ;
        values[1] = GlobalData.myAccountInfo.atb ;
        values[2] = GlobalData.myAccountInfo.ati ;
        values[3] = GlobalData.myAccountInfo.pathInstance ;
        values[4] = GlobalData.myAccountInfo.queryInstance ;
        values[5] = GlobalData.myAccountInfo.ate ;
        values[6] = GlobalData.myAccountInfo.lastColor ;
        values[7] = GlobalData.myAccountInfo.atc ;
        values[8] = GlobalData.myAccountInfo.ath ;
        values[9] = GlobalData.myAccountInfo.atg ;
        values[10] = GlobalData.myAccountInfo.atf ;
        values[11] = GlobalData.myAccountInfo.reasonMap ;
        values[12] = GlobalData.myAccountInfo.lastWindow ;
        // string.Concat of objects turns each value into text, and the unused last element is
        // null, which adds nothing. Two snapshots are equal only when all thirteen fields print
        // the same.
        string sum = string.Concat(values);
        return sum;
    }
    /// <summary>
    /// Starts the photo half of a save; the chain continues from the reply handlers of each
    /// request.
    /// </summary>
    private void SavePortraitData() {
        // Each save starts uploads from the first photo and counts removals from zero.
        uploadIndex = 0;
        removedCount = 0;
        // Removals run before uploads.
        if (removedSlots.Count > 0) {
            RemovePortrait_Sv();
        } else {
            AddPortrait_Sv();
        }
    }
    /// <summary>
    /// Entry point for saving, called from the save button, the confirm popup and
    /// Error_UpdateUserData's retries.
    /// </summary>
    private void UpdateUserData() {
        bool showLoading = false;
        // Profile fields are sent first. Photo removals and uploads only start after the server
        // accepts them (Recv_UpdateUserData calls SavePortraitData).
        if (profileSum != GetProfileSum()) {
            // The thirteen fields are sent as strings in the same order as the snapshot; the reply
            // goes to Recv_UpdateUserData.
            GlobalData.dataProtocol.ShowForm(GlobalData.myAccountInfo.childFilter, GlobalData.myAccountInfo.atb.ToString(), GlobalData.myAccountInfo.ati, GlobalData.myAccountInfo.pathInstance.ToString(), GlobalData.myAccountInfo.queryInstance, GlobalData.myAccountInfo.ate.ToString(), GlobalData.myAccountInfo.lastColor, GlobalData.myAccountInfo.atc.ToString(), GlobalData.myAccountInfo.ath.ToString(), GlobalData.myAccountInfo.atg.ToString(), GlobalData.myAccountInfo.atf.ToString(), GlobalData.myAccountInfo.reasonMap.ToString(), GlobalData.myAccountInfo.lastWindow, new NetCommander.RecvFuncXML(Recv_UpdateUserData), new NetCommander.ErrorFunc(Error_UpdateUserData));
            // Taps are blocked from here until Recv_UpdateUserData or the last failed retry resets
            // requestTime.
            requestTime = Time.time;
            showSaveMessage = true;
            showLoading = true;
        } else {
            // With unchanged fields the overlay is shown only if some photo still needs uploading.
            // A save that only removes photos runs without it.
            int index = 0;
            // Only entries with a non-null original are waiting to upload, so that is the test for
            // showing the overlay.
            while (index < portraits.Count) {
                if (portraits[index].original != null) {
                    showLoading = true;
                    break ;
                }
                index += 1;
            }
            // Called even when nothing changed; with no removals and no uploads it goes straight
            // to the end of AddPortrait_Sv.
            SavePortraitData();
        }
        if (showLoading) {
            blockPanel.active = true;
            netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileSaving));
        }
    }
    /// <summary>
    /// Handles the profile-update reply and, on type 1, goes on to the photo chain.
    /// </summary>
    public void Recv_UpdateUserData(string xmlData) {
        retryCount = 0;
        // A null reply writes the error into the error label and stops here.
        if (xmlData == null) {
            NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorNoData));
            GlobalData.Log("no data");
            return ;
        }
        XmlDocument document = new XmlDocument();
        // With no resolver, external entities and DTDs in the response are not fetched.
        document.XmlResolver = null;
        try {
            document.LoadXml(xmlData);
        } catch (XmlException) {
            NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorXml));
            return ;
        }
        // The first child of the document is taken as the root, and its type and status children
        // are read by name.
        XmlNode root = document.FirstChild;
        XmlNode typeNode = root.SelectSingleNode("type");
        string typeText = typeNode.InnerText;
        GlobalData.Log("CN Recv_UpdateUserData: type: " + typeNode.InnerText);
        XmlNode statusNode = root.SelectSingleNode("status");
        string statusText = statusNode.InnerText;
        GlobalData.Log("CN Recv_UpdateUserData: status: " + statusText);
        // int.Parse throws if the node text is not a number.
        int type = int.Parse(typeText);
        int.Parse(statusText);
        // Only type 1 goes on to the photo save. Any other type shows a failure and leaves the
        // photos unsent.
        if (type == 1) {
            SavePortraitData();
        } else {
            shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileSaveFail), 1.2f);
            // On a rejected update the overlay is removed here, since no photo step follows.
            netLoading.Net_LoadingOFF();
        }
        // Clearing requestTime lets BtnProcess accept taps again.
        requestTime = 0f;
    }
    public void Error_UpdateUserData() {
        // Retries share retryCount with the other chains; Recv_UpdateUserData resets it on any
        // reply.
        retryCount += 1;
        // After three failed retries the user sees a network error and input is unblocked. Until
        // then the whole update is resent.
        if (retryCount > 3) {
            shortMessage.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetworkError));
            requestTime = 0f;
            netLoading.Net_LoadingOFF();
        } else {
            // A retry calls UpdateUserData again, which compares against the unchanged snapshot
            // and so resends the same fields.
            UpdateUserData();
        }
    }
    /// <summary>
    /// Leaves the edit screen.
    /// </summary>
    private IEnumerator LoadLevelProfileBox() {
        // If a short message is still showing, waits a second so it can be read before the scene
        // changes.
        if (shortMessage.closeTime != -1f) {
            yield return new WaitForSeconds(1f);
        }
        // The edit screen is always left by loading the MyProfile scene.
        loadOperation = Application.LoadLevelAsync("MyProfile");
        GlobalData.Log("CN loopProfileBox StartLoad");
        // The coroutine waits until the asynchronous load of the scene completes.
        yield return loadOperation;
    }
    /// <summary>
    /// Called for text input; only the comment field's name is handled.
    /// </summary>
    private void InputProc() {
        string inputName = UIInput.current.name;
        switch (inputName) {
        // The comment is checked against GlobalData.IsBadWord before it is stored.
        case "A907B87BBB1A1427D220279EC50AED32":
            // A comment containing a forbidden word is reverted to the last accepted text. An
            // empty comment stores a fixed value instead of the empty string.
            if (commentLabel.text != string.Empty) {
                if (GlobalData.IsBadWord(commentLabel.text)) {
                    shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ForbiddenWord), 1.2f);
                    commentLabel.text = GlobalData.myAccountInfo.queryInstance;
                } else {
                    GlobalData.myAccountInfo.queryInstance = commentLabel.text;
                }
            } else {
                GlobalData.myAccountInfo.queryInstance = "51C57063E17AADC71A223960CB9B0E60";
            }
            break;
        }
    }
    /// <summary>
    /// Opens the photo panel.
    /// </summary>
    private void LoadPortrait() {
        portraitPanel.active = false;
        // The panel is turned off and on again so the grid is refilled from the current photo
        // list.
        ProfilePanelInActive();
        ProfilePanelActive();
        // The grid root's animation plays each time the panel opens.
        portraitRoot.GetComponent<Animation>().Play();
    }
    /// <summary>
    /// The lookups below only forward to ProfileBox, so labels here match the ones other screens
    /// build from the same values.
    /// </summary>
    private string GetProfileText_NodeArea(string text) {
        return ProfileBox.GetProfileText_NodeArea(text);
    }
    private string GetProfileText_NodeHobby(string text) {
        return ProfileBox.GetProfileText_NodeHobby(text);
    }
    public string GetProfileText_NodeStyle(string text) {
        return ProfileBox.GetProfileText_NodeStyle(text);
    }
    public string GetProfileText_NodeIdeal(string text) {
        return ProfileBox.GetProfileText_NodeIdeal(text);
    }
    public string GetProfileText_NodeHeight(string text) {
        return ProfileBox.GetProfileText_NodeHeight(text);
    }
    public string GetProfileText_NodeJob(string text) {
        return ProfileBox.GetProfileText_NodeJob(text);
    }
    /// <summary>
    /// Interest text depends on both the chosen value and the stored age atb, through
    /// GlobalData.GetGradeText.
    /// </summary>
    public string GetProfileText_NodeInterest(int text) {
        return GlobalData.GetGradeText(text, GlobalData.myAccountInfo.atb);
    }
    /// <summary>
    /// int.Parse throws if text is not a number.
    /// </summary>
    public string GetProfileText_NodeInterest(string text) {
        return GlobalData.GetGradeText(int.Parse(text), GlobalData.myAccountInfo.atb);
    }
    /// <summary>
    /// Handles a tap on a grid cell.
    /// </summary>
    private void PortraitBtnProc(GameObject obj) {
        // Cell objects are named by their index, so int.Parse gives 0 to 8; any other name throws.
        selectedSlot = int.Parse(obj.name);
        // Tapping a cell that already holds a photo only makes it the main photo; it does not open
        // the picker.
        if (portraits.Count > selectedSlot) {
            // With three photos, tapping cell 1 marks photo 1 as main, while tapping cell 5 opens
            // the picker and the new photo is later appended as index 3.
            SetMainPortrait(selectedSlot);
            return ;
        }
        // When GlobalData.agc is set, the grid is moved off screen and a camera/gallery chooser is
        // shown. Otherwise the gallery opens directly.
        if (GlobalData.agc) {
            // The grid is moved off screen while the chooser is shown.
            portraitRoot.transform.localPosition = hiddenPosition;
            photoLoadingPopup.SetActiveRecursively(true);
        } else {
            SelPhotoBtnProc(null);
        }
    }
    /// <summary>
    /// Handles the chooser's buttons and opens the platform picker.
    /// </summary>
    private void SelPhotoBtnProc(GameObject obj) {
        // obj is null when called straight from PortraitBtnProc; a null obj goes to the gallery.
        if (obj != null) {
            // One button name closes the chooser and brings the grid back without picking.
            if (obj.name == "099173A6ED131EF1DE902292AA3A7210") {
                portraitRoot.transform.localPosition = shownPosition;
                photoLoadingPopup.SetActiveRecursively(false);
                return ;
            }
        }
        // Unused assets are freed and garbage is collected before the native picker opens, which
        // lowers memory use while the picker runs.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        // On Android one button name asks for the camera and anything else for the gallery; the
        // result comes back through the plugin events subscribed in OnEnable.
        if (Application.platform == RuntimePlatform.Android) {
            if (obj != null && obj.name == "8E823DA72F5028E756D9C3ED066F3BD8") {
                SOLMEVIAAndroidPluginManager.Instance().RequestCamera();
            } else {
                SOLMEVIAAndroidPluginManager.Instance().RequestPhotoGallery();
            }
        }
        // Desktop and editor builds have no picker, so they load sample files instead.
        if (Application.platform == RuntimePlatform.WindowsEditor || (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)) {
            TestImageLoad();
        }
    }
    /// <summary>
    /// The handlers are subscribed on enable and removed on disable, so a disabled or destroyed
    /// screen never receives picker events.
    /// </summary>
    private void OnEnable() {
        SOLMEVIAAndroidPluginManager.photoGallerySelectEvent += photoLoaded ;
        SOLMEVIAAndroidPluginManager.photoGallerySelectCancleEvent += photoCancel ;
        SOLMEVIAAndroidPluginManager.cameraTakePictureEvent += photoLoaded ;
        SOLMEVIAAndroidPluginManager.cameraCancleEvent += photoCancel ;
    }
    /// <summary>
    /// Removes the same four handlers that OnEnable added.
    /// </summary>
    private void OnDisable() {
        SOLMEVIAAndroidPluginManager.photoGallerySelectEvent -= photoLoaded ;
        SOLMEVIAAndroidPluginManager.photoGallerySelectCancleEvent -= photoCancel ;
        SOLMEVIAAndroidPluginManager.cameraTakePictureEvent -= photoLoaded ;
        SOLMEVIAAndroidPluginManager.cameraCancleEvent -= photoCancel ;
    }
    /// <summary>
    /// Scales the picked image so its shorter side is size, then takes a centred size x size square
    /// for both the stored image and the thumbnail. For 1024x768: heightRatio 0.75, size 256, width
    /// (int)(256 * 1.333) = 341, height 256, left (341 - 256) / 2 = 42, crop 256x256 at (42, 0).
    /// </summary>
    public void textureLoaded(string imagePath, Texture2D texture) {
        // Both ratios are taken before the source is destroyed below.
        float heightRatio = (float)texture.height / (float)texture.width;
        float widthRatio = (float)texture.width / (float)texture.height;
        int width, height;
        int size = 256;
        // size falls below 256 only for small sources, so a small image is never scaled up. The
        // height test comes first, so for a 200x100 source size becomes 100.
        if (texture.height < size) {
            size = texture.height;
        } else if (texture.width < size) {
            size = texture.width;
        }
        // Landscape sources keep height = size; portrait and square sources keep width = size.
        if (heightRatio < 1f) {
            width = (int)(size * widthRatio);
            height = size;
        } else {
            width = size;
            height = (int)(size * heightRatio);
        }
        // GlobalData.ScaleTexture makes a new texture; the source is no longer needed after this.
        Texture2D resized = GlobalData.ScaleTexture(texture, width, height);
        // The source texture is destroyed immediately after resizing to release its memory before
        // the next allocation.
        Object.DestroyImmediate(texture);
        int left, top;
        if (heightRatio < 1f) {
            top = 0;
            // Landscape images are cropped from the horizontal centre and portrait ones from the
            // vertical centre.
            left = (resized.width - resized.height) / 2;
        } else {
            left = 0;
            top = (resized.height - resized.width) / 2;
        }
        // cropped is the size x size square that is stored as the photo's original for uploading.
        Texture2D cropped = GlobalData.CropTexture(resized, left, top, size, size);
        // The thumbnail is always 256x256, so a 100x100 crop is stretched 2.56 times for display
        // while the original keeps its 100x100.
        Texture2D thumb = GlobalData.ScaleTexture(cropped, 256, 256);
        Object.DestroyImmediate(resized);
        // Filling cell 0 also shows the new image as the big portrait.
        if (selectedSlot == 0) {
            mainPortrait.material.mainTexture = thumb;
        }
        // This branch appends when the tapped cell is the next empty one.
        if (selectedSlot == portraits.Count) {
            newPortrait.original = cropped;
            newPortrait.thumb = thumb;
            newPortrait.slot = 0;
            portraits.Add(newPortrait);
            UITexture slotTexture = GameObject.Find(portraitGrid.name + "/" + selectedSlot.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            slotTexture.material.mainTexture = thumb;
        } else if (selectedSlot > portraits.Count) {
            // A cell past the end still appends: with two photos, a pick for cell 5 is stored at
            // index 2 and shown in cell 2.
            newPortrait.original = cropped;
            newPortrait.thumb = thumb;
            newPortrait.slot = 0;
            portraits.Add(newPortrait);
            UITexture lastTexture = GameObject.Find(portraitGrid.name + "/" + (portraits.Count - 1).ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            lastTexture.material.mainTexture = thumb;
        } else if (selectedSlot < portraits.Count) {
            // Replacing keeps the photo's place in the list; the new entry gets slot 0 and a
            // non-null original, so the next save uploads it.
            portraits.RemoveAt(selectedSlot);
            newPortrait.original = cropped;
            newPortrait.thumb = thumb;
            newPortrait.slot = 0;
            portraits.Insert(selectedSlot, newPortrait);
            UITexture replacedTexture = GameObject.Find(portraitGrid.name + "/" + selectedSlot.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            replacedTexture.material.mainTexture = texture;
        }
        // Closing and reopening the panel redraws every cell and the remove buttons from the list.
        ProfilePanelInActive();
        ProfilePanelActive();
        // Marks the edit as dirty so leaving the screen asks before dropping the photo.
        portraitChanged = true;
    }
    /// <summary>
    /// Receives a file path from the gallery or camera event.
    /// </summary>
    private void photoLoaded(string msg) {
        // The grid is brought back and the chooser hidden before loading, whatever the result.
        portraitRoot.transform.localPosition = shownPosition;
        photoLoadingPopup.SetActiveRecursively(false);
        GlobalData.Log("TakePhotoError:" + msg);
        string path = msg;
        // The message is treated as a local file path and checked before loading.
        FileInfo file = new FileInfo(path);
        // A path that does not exist is handled the same way as a cancel.
        if (file.Exists) {
            StartCoroutine(SetFileTexutre(("file://" + path)));
        } else {
            photoCancel(string.Empty);
        }
    }
    /// <summary>
    /// msg is not used; every cancel shows the same short message.
    /// </summary>
    private void photoCancel(string msg) {
        portraitRoot.transform.localPosition = shownPosition;
        photoLoadingPopup.SetActiveRecursively(false);
        // The message closes after 1.2 s.
        shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PhotoCancel), 1.2f);
    }
    /// <summary>
    /// Rebuilds every filled cell from the list and blocks input behind the panel.
    /// </summary>
    private void ProfilePanelActive() {
        // Brings the grid back on screen and hides the chooser in case it was open.
        portraitRoot.transform.localPosition = shownPosition;
        photoLoadingPopup.SetActiveRecursively(false);
        portraitPanel.active = true;
        int i = 0;
        while (i < portraits.Count) {
            UITexture slotTexture = GameObject.Find(portraitGrid.name + "/" + i.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            slotTexture.material.mainTexture = portraits[i].thumb;
            i += 1;
        }
        PortraitUpdate();
        // blockPanel keeps taps from reaching the rows behind the panel.
        blockPanel.active = true;
    }
    /// <summary>
    /// Hides the panel and lets taps through again; the grid contents are left as they are.
    /// </summary>
    private void ProfilePanelInActive() {
        portraitPanel.active = false;
        blockPanel.active = false;
    }
    /// <summary>
    /// Fills the nine cells from the photo list. A cell gets a remove button only when it has a
    /// photo with a thumbnail.
    /// </summary>
    private void PortraitUpdate() {
        // Cells past the end of the list keep whatever texture they had; only their remove buttons
        // are hidden.
        for (int i = 0; i < 9; i += 1) {
            if (i < portraits.Count) {
                PORTRAIT_Tex portrait = portraits[i];
                if (portrait.thumb != null) {
                    portraitTextures[i].material.mainTexture = portraits[i].thumb;
                    portraitRemoveButtons[i].SetActiveRecursively(true);
                    continue ;
                }
            }
            portraitRemoveButtons[i].SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Removes a photo from the local list only and records its server slot for the next save. If
    /// the main photo sat after the removed one, its index moves down by one; if it was the removed
    /// one, it moves to 0.
    /// </summary>
    private void RemovePortLocal(GameObject obj) {
        // The flag is set before the switch, so a tap on any name here marks the photos as
        // changed.
        portraitChanged = true;
        // Five remove-button names are handled, for cells 0 to 4.
        switch (obj.name) {
        case "5C0A880267FD7A0DF63094AAD8C6EA57":
            if (portraits.Count > 0) {
                // An entry without a thumbnail is not removed.
                PORTRAIT_Tex first = portraits[0];
                if (first.thumb != null) {
                    // New photos carry slot 0, so removing one also queues slot 0.
                    removedSlots.Add(portraits[0].slot);
                    portraits.RemoveAt(0);
                    PortraitUpdate();
                    // With the main photo at index 3, removing photo 0 moves the mark to index 2,
                    // so it stays on the same picture.
                    if (mainPortraitIndex > 0) {
                        SetMainPortrait(mainPortraitIndex - 1);
                    } else if (mainPortraitIndex == 0) {
                        // Removing the first photo while it is main keeps index 0, unless no
                        // photos remain, in which case the mark is hidden.
                        if (portraits.Count == 0) {
                            SetMainPortrait(-1);
                        }
                    }
                }
            }
            break;
        case "118A4A23DBD4D7F90F4631DEC3D9B2CD":
            if (portraits.Count > 1) {
                PORTRAIT_Tex second = portraits[1];
                if (second.thumb != null) {
                    // Removing the main photo itself moves the mark to the first photo.
                    removedSlots.Add(portraits[1].slot);
                    portraits.RemoveAt(1);
                    PortraitUpdate();
                    if (mainPortraitIndex > 1) {
                        SetMainPortrait(mainPortraitIndex - 1);
                    } else if (mainPortraitIndex == 1) {
                        SetMainPortrait(0);
                    }
                }
            }
            break;
        case "85611B738E0B235E01D96A6CE11FA01D":
            if (portraits.Count > 2) {
                PORTRAIT_Tex third = portraits[2];
                if (third.thumb != null) {
                    removedSlots.Add(portraits[2].slot);
                    portraits.RemoveAt(2);
                    PortraitUpdate();
                    if (mainPortraitIndex > 2) {
                        SetMainPortrait(mainPortraitIndex - 1);
                    } else if (mainPortraitIndex == 2) {
                        SetMainPortrait(0);
                    }
                }
            }
            break;
        case "0661BFCDFDF4BFC16F84F69333CDDB9E":
            if (portraits.Count > 3) {
                PORTRAIT_Tex fourth = portraits[3];
                if (fourth.thumb != null) {
                    removedSlots.Add(portraits[3].slot);
                    portraits.RemoveAt(3);
                    PortraitUpdate();
                    if (mainPortraitIndex > 3) {
                        SetMainPortrait(mainPortraitIndex - 1);
                    } else if (mainPortraitIndex == 3) {
                        SetMainPortrait(0);
                    }
                }
            }
            break;
        case "08FA70F450D4A246770D7CC07C303FCC":
            if (portraits.Count > 4) {
                PORTRAIT_Tex fifth = portraits[4];
                if (fifth.thumb != null) {
                    removedSlots.Add(portraits[4].slot);
                    portraits.RemoveAt(4);
                    PortraitUpdate();
                    if (mainPortraitIndex > 4) {
                        SetMainPortrait(mainPortraitIndex - 1);
                    } else if (mainPortraitIndex == 4) {
                        SetMainPortrait(0);
                    }
                }
            }
            break;
        }
        // With no photos left, the big portrait falls back to the default image.
        if (portraits.Count == 0) {
            // The image is loaded again from Resources here instead of using defaultPortrait.
            mainPortrait.material.mainTexture = Resources.Load("httpServer_image_EditProfileImage_Img2.png", typeof(Texture)) as Texture;
        }
    }
    /// <summary>
    /// Closes the panel and shows the main photo as the big portrait.
    /// </summary>
    private void PortraitPanelExitBtn() {
        ProfilePanelInActive();
        // A main index outside the list shows the default image instead of indexing past the end.
        if (mainPortraitIndex >= 0 && mainPortraitIndex < portraits.Count) {
            mainPortrait.material.mainTexture = portraits[mainPortraitIndex].thumb;
        } else {
            mainPortrait.material.mainTexture = defaultPortrait;
        }
    }
    /// <summary>
    /// Sends one removal per call. It always picks the highest slot still in removedSlots and then
    /// overwrites that entry with -1, so the scan ends once every entry is -1. For example {2, 5,
    /// 3} is sent as 5, then 3, then 2, and then the uploads start.
    /// </summary>
    private void RemovePortrait_Sv() {
        int highestSlot = -1;
        int highestIndex = -1;
        int index = 0;
        while (index < removedSlots.Count) {
            if (removedSlots[index] > highestSlot) {
                highestSlot = removedSlots[index];
                highestIndex = index;
            }
            index += 1;
        }
        // highestIndex stays -1 only when every entry is already -1 or the list is empty. Nothing
        // is left to remove, so the chain moves on to uploading.
        if (highestIndex >= 0) {
            // The server slot is sent as text; the reply goes to Recv_RemovePortrait, which calls
            // this method again.
            GlobalData.dataProtocol.FormatNode(removedSlots[highestIndex].ToString(), new NetCommander.RecvFuncXML(Recv_RemovePortrait), new NetCommander.ErrorFunc(Error_RemovePortrait));
            // Marking the entry -1 rather than removing it keeps the other indices stable while
            // the next removal is chosen.
            removedSlots[highestIndex] = -1;
        } else {
            // After the last removal the same save goes on to uploads.
            AddPortrait_Sv();
        }
    }
    /// <summary>
    /// Handles a removal reply and continues the removal chain.
    /// </summary>
    private void Recv_RemovePortrait(string xmlString) {
        retryCount = 0;
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        try {
            document.LoadXml(xmlString);
        } catch (XmlException) {
            NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorXml));
            return ;
        }
        XmlNode root = document.FirstChild;
        XmlNode typeNode = root.SelectSingleNode("type");
        string typeText = typeNode.InnerText;
        GlobalData.Log("CN Recv_UpdateUserData: type: " + typeNode.InnerText);
        XmlNode statusNode = root.SelectSingleNode("status");
        string statusText = statusNode.InnerText;
        GlobalData.Log("CN Recv_UpdateUserData: status: " + statusText);
        int type = int.Parse(typeText);
        // Any other combination of type and status sends nothing further, so the uploads do not
        // start.
        int status = int.Parse(statusText);
        // Both type 1 and type 0 with status 1 count as done and continue with the next removal.
        // Only type 1 turns on the completion message.
        if (type == 1) {
            removedCount += 1;
            RemovePortrait_Sv();
            showSaveMessage = true;
        } else if (type == 0 && status == 1) {
            removedCount += 1;
            RemovePortrait_Sv();
        }
    }
    /// <summary>
    /// Removal failures are not retried.
    /// </summary>
    private void Error_RemovePortrait() {
        PhotoSaveError();
    }
    /// <summary>
    /// Uploads one pending photo per call, starting from uploadIndex so photos already sent are not
    /// sent again. Recv_AddPortrait moves uploadIndex past the one just sent and calls back in.
    /// Only one upload is in flight at a time.
    /// </summary>
    private void AddPortrait_Sv() {
        // Starts at uploadIndex, so entries before it are never looked at again in this save.
        int index = uploadIndex;
        while (index < portraits.Count) {
            PORTRAIT_Tex portrait = portraits[index];
            if (portrait.original != null) {
                uploadIndex = index;
                // The stored original and the thumbnail are sent together; the reply goes to
                // Recv_AddPortrait.
                GlobalData.dataProtocol.ProcessMenuItem(portraits[uploadIndex].original, portraits[uploadIndex].thumb, new NetCommander.RecvFuncXML(Recv_AddPortrait), new NetCommander.ErrorFunc(Error_AddPortrait));
                GlobalData.Log("CN AddPortrait_Sv: page: " + uploadIndex);
                break ;
            }
            index += 1;
        }
        // Reaching the end of the list without a break means no pending upload remains, so the
        // save either finishes here or goes on to the order request.
        if (index == portraits.Count) {
            // Index 0 is already first on the server, so the order request is only sent when
            // another photo was marked as main.
            if (mainPortraitIndex > 0) {
                // Asks the server to move the main photo to position 0; the reply goes to
                // Recv_OderPortrait, which also leaves the screen.
                GlobalData.dataProtocol.CheckWindow(mainPortraitIndex, 0, new NetCommander.RecvFuncXML(Recv_OderPortrait), new NetCommander.ErrorFunc(Error_OderPortrait));
            } else {
                ProfilePanelInActive();
                // The photo save is complete, so leaving no longer asks about photos.
                portraitChanged = false;
                // Rebuilds the shared thumbnail list in grid order so other screens see the saved
                // set.
                GlobalData.myAccountInfo.textureList.Clear();
                int i = 0;
                while (i < portraits.Count) {
                    GlobalData.myAccountInfo.textureList.Add(portraits[i].thumb);
                    i += 1;
                }
                // After the save the screen stays open and refreshes the server's photo list.
                UpdatePortraitNameList();
                netLoading.Net_LoadingOFF();
                blockPanel.active = false;
                if (showSaveMessage) {
                    shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileSaveComplete), 1.2f);
                }
            }
        }
    }
    /// <summary>
    /// Handles an upload reply and moves on to the next pending photo.
    /// </summary>
    private void Recv_AddPortrait(string xmlString) {
        retryCount = 0;
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        try {
            document.LoadXml(xmlString);
        } catch (XmlException) {
            NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorXml));
            return ;
        }
        XmlNode root = document.FirstChild;
        XmlNode typeNode = root.SelectSingleNode("type");
        string typeText = typeNode.InnerText;
        // Only the type node is read here; status is not checked.
        GlobalData.Log("CN Recv_UpdateUserData: type: " + typeNode.InnerText);
        // A failed upload shows a message and still moves on, so one rejected photo does not stop
        // the rest.
        if (int.Parse(typeNode.InnerText) == 0) {
            shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PortraitUploadFail), 1.2f);
            uploadIndex += 1;
            AddPortrait_Sv();
        }
        if (int.Parse(typeNode.InnerText) == 1) {
            // List indexers return a copy of a struct, so the entry is changed on a copy and
            // written back to clear its original.
            PORTRAIT_Tex uploaded = portraits[uploadIndex];
            uploaded.original = null;
            portraits[uploadIndex] = uploaded;
            uploadIndex += 1;
            AddPortrait_Sv();
            // A confirmed upload turns on the completion message for the end of the chain.
            showSaveMessage = true;
        }
    }
    /// <summary>
    /// Upload failures are not retried.
    /// </summary>
    private void Error_AddPortrait() {
        PhotoSaveError();
    }
    /// <summary>
    /// Shared end point for failed removal, upload and order requests: shows a network error and
    /// removes the overlay and blocker without retrying.
    /// </summary>
    private void PhotoSaveError() {
        shortMessage.OpenNetworkError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetworkError));
        netLoading.Net_LoadingOFF();
        blockPanel.active = false;
    }
    /// <summary>
    /// Handles the reorder reply; every outcome rebuilds textureList, refreshes the name list and
    /// leaves the screen.
    /// </summary>
    private void Recv_OderPortrait(string xmlString) {
        retryCount = 0;
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        try {
            document.LoadXml(xmlString);
        } catch (XmlException) {
            NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorXml));
            return ;
        }
        XmlNode root = document.FirstChild;
        XmlNode typeNode = root.SelectSingleNode("type");
        string typeText = typeNode.InnerText;
        GlobalData.Log("CN Recv_UpdateUserData: type: " + typeNode.InnerText);
        XmlNode statusNode = root.SelectSingleNode("status");
        string statusText = statusNode.InnerText;
        GlobalData.Log("CN Recv_UpdateUserData: status: " + statusText);
        int type = int.Parse(typeText);
        // status is parsed only so a non-numeric value throws; the branch below uses type.
        int.Parse(statusText);
        // Whether or not the order change succeeded, the panel is closed, the dirty flag cleared
        // and the profile scene reloaded.
        ProfilePanelInActive();
        portraitChanged = false;
        GlobalData.myAccountInfo.textureList.Clear();
        if (type == 1) {
            // On success the main photo is moved to the front of the shared list, and the others
            // follow in their original order.
            GlobalData.myAccountInfo.textureList.Add(portraits[mainPortraitIndex].thumb);
            int index = 0;
            while (index < portraits.Count) {
                if (mainPortraitIndex != index) {
                    GlobalData.myAccountInfo.textureList.Add(portraits[index].thumb);
                }
                index += 1;
            }
            UpdatePortraitNameList();
            shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.ProfileSaveComplete), 1.2f);
        } else {
            // On failure textureList keeps the grid order.
            int i = 0;
            while (i < portraits.Count) {
                GlobalData.myAccountInfo.textureList.Add(portraits[i].thumb);
                i += 1;
            }
            UpdatePortraitNameList();
            shortMessage.SetMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PortraitOrderFail), 1.2f);
        }
        netLoading.Net_LoadingOFF();
        blockPanel.active = false;
        StartCoroutine(LoadLevelProfileBox());
    }
    private void Error_OderPortrait() {
        PhotoSaveError();
    }
    /// <summary>
    /// Writes a fixed title plus the given description into the error label.
    /// </summary>
    public void NetError(string desc) {
        GameObject.Find("EA79DDA1F76DE74DC49EF53D2707BEB6").GetComponent<UILabel>().text = GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorTitle) + desc;
    }
    /// <summary>
    /// Same resize and crop steps as SetFileTexutre, applied to a texture passed in, but with a
    /// 256x128 thumbnail.
    /// </summary>
    public void Test_textureLoaded(Texture2D texture) {
        float heightRatio = (float)texture.height / (float)texture.width;
        float widthRatio = (float)texture.width / (float)texture.height;
        int width, height;
        int size = 256;
        if (texture.height < size) {
            size = texture.height;
        } else if (texture.width < size) {
            size = texture.width;
        }
        if (heightRatio < 1f) {
            width = (int)(size * widthRatio);
            height = size;
        } else {
            width = size;
            height = (int)(size * heightRatio);
        }
        Texture2D resized = GlobalData.ScaleTexture(texture, width, height);
        Object.DestroyImmediate(texture);
        int left, top;
        if (heightRatio < 1f) {
            top = 0;
            left = (resized.width - resized.height) / 2;
        } else {
            left = 0;
            top = (resized.height - resized.width) / 2;
        }
        Texture2D cropped = GlobalData.CropTexture(resized, left, top, size, size);
        Texture2D thumb = GlobalData.ScaleTexture(cropped, 256, 128);
        Object.DestroyImmediate(cropped);
        // Same extra crop of the upload original as in SetFileTexutre.
        if (heightRatio > 1.3f) {
            left = 0;
            height = resized.width * 2 / 1;
            top = (resized.height - height) / 2;
            width = resized.width;
            cropped = GlobalData.CropTexture(resized, left, top, width, height);
        } else if (widthRatio > 1.8f) {
            top = 0;
            width = resized.height * 1 / 3;
            left = (resized.width - width) / 2;
            height = resized.height;
            cropped = GlobalData.CropTexture(resized, left, top, width, height);
        } else {
            cropped = resized;
        }
        if (selectedSlot == 0) {
            mainPortrait.material.mainTexture = thumb;
            SetMainPortrait(0);
        }
        if (selectedSlot == portraits.Count) {
            newPortrait.original = cropped;
            newPortrait.thumb = thumb;
            newPortrait.slot = 0;
            portraits.Add(newPortrait);
            UITexture slotTexture = GameObject.Find(portraitGrid.name + "/" + selectedSlot.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            slotTexture.material.mainTexture = thumb;
        } else if (selectedSlot > portraits.Count) {
            newPortrait.original = cropped;
            newPortrait.thumb = thumb;
            newPortrait.slot = 0;
            portraits.Add(newPortrait);
            UITexture lastTexture = GameObject.Find(portraitGrid.name + "/" + (portraits.Count - 1).ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            lastTexture.material.mainTexture = thumb;
        } else if (selectedSlot < portraits.Count) {
            portraits.RemoveAt(selectedSlot);
            newPortrait.original = cropped;
            newPortrait.thumb = thumb;
            newPortrait.slot = 0;
            portraits.Insert(selectedSlot, newPortrait);
            UITexture replacedTexture = GameObject.Find(portraitGrid.name + "/" + selectedSlot.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
            replacedTexture.material.mainTexture = texture;
        }
        ProfilePanelInActive();
        ProfilePanelActive();
        portraitChanged = true;
    }
    /// <summary>
    /// Loads an image file, makes its thumbnail and upload original, and places it in the cell
    /// picked in PortraitBtnProc.
    /// </summary>
    private IEnumerator SetFileTexutre(string filename) {
        GlobalData.Log("CN SetFileTexutre: " + filename);
        netLoading.Net_LoadingONText(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.PhotoLoading));
        // Waits briefly so the loading overlay is drawn before the file read and resize block the
        // frame.
        yield return new WaitForSeconds(0.3f);
        WWW request = new WWW(filename);
        yield return request;
        // A file that gives no texture leaves the photo list unchanged; the overlay is still
        // switched off below.
        if (request.texture != null) {
            GlobalData.Log("CN SetFileTexutre: Texture loaded:" + filename);
            Texture2D source = request.texture;
            float heightRatio = (float)source.height / (float)source.width;
            float widthRatio = (float)source.width / (float)source.height;
            // Same sizing rule as textureLoaded: the shorter side becomes 256, or the source size
            // if smaller.
            int size = 256;
            if (source.height < size) {
                size = source.height;
            } else if (source.width < size) {
                size = source.width;
            }
            int width;
            int height;
            if (heightRatio < 1f) {
                width = (int)(size * widthRatio);
                height = size;
            } else {
                width = size;
                height = (int)(size * heightRatio);
            }
            Texture2D resized = GlobalData.ScaleTexture(source, width, height);
            Object.DestroyImmediate(source);
            int left;
            int top;
            if (heightRatio < 1f) {
                top = 0;
                left = (resized.width - resized.height) / 2;
            } else {
                left = 0;
                top = (resized.height - resized.width) / 2;
            }
            Texture2D cropped = GlobalData.CropTexture(resized, left, top, size, size);
            Texture2D thumb = GlobalData.ScaleTexture(cropped, 256, 256);
            // The square crop is freed once the thumbnail has been made from it. The original
            // comes from resized in the branches below.
            Object.DestroyImmediate(cropped);
            // Over-tall images (height more than 1.3 times width) keep a centred band twice as
            // high as wide for the uploaded original. A resized 256x600 gives height 512 and top
            // (600 - 512) / 2 = 44.
            if (heightRatio > 1.3f) {
                left = 0;
                height = resized.width * 2 / 1;
                top = (resized.height - height) / 2;
                width = resized.width;
                cropped = GlobalData.CropTexture(resized, left, top, width, height);
            } else if (widthRatio > 1.8f) {
                // Very wide images (width more than 1.8 times height) keep a centred band one
                // third as wide as high. A resized 512x256 gives width 85 and left (512 - 85) / 2
                // = 213.
                top = 0;
                width = resized.height * 1 / 3;
                left = (resized.width - width) / 2;
                height = resized.height;
                cropped = GlobalData.CropTexture(resized, left, top, width, height);
            } else {
                // Other shapes upload the whole resized image.
                cropped = resized;
            }
            // Filling cell 0 also makes the new photo the main one and shows it as the big
            // portrait.
            if (selectedSlot == 0) {
                mainPortrait.material.mainTexture = thumb;
                SetMainPortrait(0);
            }
            if (selectedSlot == portraits.Count) {
                newPortrait.original = cropped;
                newPortrait.thumb = thumb;
                newPortrait.slot = 0;
                portraits.Add(newPortrait);
                UITexture slotTexture = GameObject.Find(portraitGrid.name + "/" + selectedSlot.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
                slotTexture.material.mainTexture = thumb;
            } else if (selectedSlot > portraits.Count) {
                newPortrait.original = cropped;
                newPortrait.thumb = thumb;
                newPortrait.slot = 0;
                portraits.Add(newPortrait);
                UITexture lastTexture = GameObject.Find(portraitGrid.name + "/" + (portraits.Count - 1).ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
                lastTexture.material.mainTexture = thumb;
            } else if (selectedSlot < portraits.Count) {
                portraits.RemoveAt(selectedSlot);
                newPortrait.original = cropped;
                newPortrait.thumb = thumb;
                newPortrait.slot = 0;
                portraits.Insert(selectedSlot, newPortrait);
                UITexture replacedTexture = GameObject.Find(portraitGrid.name + "/" + selectedSlot.ToString() + "A713A0DB9F1A444EC14BCAD55F8AF6DA").GetComponent<UITexture>();
                replacedTexture.material.mainTexture = source;
            }
            ProfilePanelInActive();
            ProfilePanelActive();
            portraitChanged = true;
        }
        // The overlay turned on at the start is removed whether or not a texture arrived.
        netLoading.Net_LoadingOFF();
    }
    /// <summary>
    /// Loads a sample file from GlobalData.photoPath; a missing file does nothing.
    /// </summary>
    private void TestImageLoader(string filename) {
        string path = GlobalData.photoPath + filename;
        FileInfo file = new FileInfo(path);
        if (file.Exists) {
            StartCoroutine(SetFileTexutre(("file://" + path)));
        }
    }
    private void TestImageLoad() {
        // The sample files cycle through the suffixes 0 to 3 on each press.
        TestImageLoader("CN_Test" + (testImageIndex & 3) + ".jpg");
        testImageIndex += 1;
    }
    /// <summary>
    /// Uses an 80x80x1 item size.
    /// </summary>
    private void ViewItemSet(Transform transOffset) {
        ViewItemSet(transOffset, new Vector3(80f, 80f, 1f));
    }
    /// <summary>
    /// Resets scales and sizes each item's collider to 96% of the item scale. The default 80x80
    /// gives colliders of 76.8x76.8, leaving a gap between neighbouring items.
    /// </summary>
    private void ViewItemSet(Transform transOffset, Vector3 itemScale) {
        // Scales are reset to one so the sizes set below are not multiplied by earlier ones.
        transOffset.localScale = Vector3.one;
        int itemIndex = 0;
        while (itemIndex < transOffset.GetChildCount()) {
            Transform item = transOffset.GetChild(itemIndex);
            BoxCollider collider = item.GetComponent<BoxCollider>();
            if (collider != null) {
                collider.size = itemScale * 0.96f;
            }
            item.localScale = Vector3.one;
            int childIndex = 0;
            while (childIndex < item.GetChildCount()) {
                Transform child = item.GetChild(childIndex);
                // Each item's background child gets a fixed sprite at depth 1 scaled to the item
                // size; its label child gets a colour and a 10x10 scale, both centred.
                if (child.name == "80BEEC8A1DF6E80B0B759851E6783F78") {
                    UISlicedSprite sprite = child.GetComponent<UISlicedSprite>();
                    (sprite as UISprite).spriteName = "C994ACF94510CC513EE878B22AE9F2BE";
                    (sprite as UIWidget).depth = 1;
                    child.localScale = itemScale;
                    child.localPosition = Vector3.zero;
                } else if (child.name == "F715CA28BE4C2FC22F797C22A50616FC") {
                    (child.GetComponent<UILabel>() as UIWidget).color = new Color32(170, 96, 64, 255);
                    child.localScale = new Vector3(10f, 10f, 1f);
                    child.localPosition = Vector3.zero;
                }
                childIndex += 1;
            }
            itemIndex += 1;
        }
        (transOffset.GetComponent<UIGrid>()).Reposition();
    }
    /// <summary>
    /// Lays out area items in a single column of 60x80 cells at a fixed position; the 40x50 items
    /// get 38.4x48 colliders.
    /// </summary>
    private void ViewAreaSet(Transform transOffset) {
        Vector3 itemScale = new Vector3(40f, 50f, 1f);
        UIGrid grid = transOffset.GetComponent<UIGrid>();
        grid.cellWidth = 60f;
        grid.cellHeight = 80f;
        grid.maxPerLine = 1;
        // With sorting off the grid keeps the children's hierarchy order.
        grid.sorted = false;
        transOffset.localScale = Vector3.one;
        transOffset.localPosition = new Vector3(80f, 540f, -20f);
        int itemIndex = 0;
        while (itemIndex < transOffset.GetChildCount()) {
            Transform item = transOffset.GetChild(itemIndex);
            BoxCollider collider = item.GetComponent<BoxCollider>();
            if (collider != null) {
                collider.size = itemScale * 0.96f;
            }
            item.localScale = Vector3.one;
            int childIndex = 0;
            while (childIndex < item.GetChildCount()) {
                Transform child = item.GetChild(childIndex);
                if (child.name == "80BEEC8A1DF6E80B0B759851E6783F78") {
                    UISlicedSprite sprite = child.GetComponent<UISlicedSprite>();
                    (sprite as UISprite).atlas = ctm;
                    (sprite as UISprite).spriteName = "C994ACF94510CC513EE878B22AE9F2BE";
                    (sprite as UIWidget).depth = 1;
                    child.localScale = itemScale;
                    child.localPosition = Vector3.zero;
                } else if (child.name == "F715CA28BE4C2FC22F797C22A50616FC") {
                    (child.GetComponent<UILabel>() as UIWidget).color = new Color32(170, 96, 64, 255);
                    child.localScale = new Vector3(10f, 10f, 1f);
                    child.localPosition = Vector3.zero;
                }
                childIndex += 1;
            }
            itemIndex += 1;
        }
        // Reposition runs after the cell sizes and scales are set, so the layout uses them.
        grid.Reposition();
    }
    private void SetCameraRatio(Transform transOffset, Transform camera) {
    }
    /// <summary>
    /// Finds the twelve themed sprites plus the title and frame; must run before SetProfileAtlas.
    /// </summary>
    private void InitProfileSprite() {
        profileSprites[0] = GameObject.Find("6F336D9172E6A398B425079B04C7ECD7" ).GetComponent<UISlicedSprite>();
        profileSprites[1] = GameObject.Find("6BA3174C3B5D639A95DC4E5A4259EF45" ).GetComponent<UISlicedSprite>();
        profileSprites[2] = GameObject.Find("6164A076900F41C6E23C1D8EFB84CF0A" ).GetComponent<UISlicedSprite>();
        profileSprites[3] = GameObject.Find("9989C37D57BE4B44638814EBF3780022" ).GetComponent<UISlicedSprite>();
        profileSprites[4] = GameObject.Find("DB421FE906957660FA969BDBB2B081C4" ).GetComponent<UISlicedSprite>();
        profileSprites[5] = GameObject.Find("FEEA92BA464DAF59212EFE5E959D6E0B" ).GetComponent<UISlicedSprite>();
        profileSprites[6] = GameObject.Find("6A8CA61A97C35208A9B083DDDFDC58E9" ).GetComponent<UISlicedSprite>();
        profileSprites[7] = GameObject.Find("999DD11ED6DD3D8D6D74A97CB03234EB" ).GetComponent<UISlicedSprite>();
        profileSprites[8] = GameObject.Find("9A2860865C6450FF13D53C903F775BAB" ).GetComponent<UISlicedSprite>();
        profileSprites[9] = GameObject.Find("52CEFF87D3C28D0FC88EC36B0E1CEEC7" ).GetComponent<UISlicedSprite>();
        profileSprites[10] = GameObject.Find("03601EA4A0887B98302EFEAD426EB301" ).GetComponent<UISlicedSprite>();
        profileSprites[11] = GameObject.Find("C88F56B016641E4CCA4789445AB4409A" ).GetComponent<UISlicedSprite>();
        titleSprite = GameObject.Find("549DE31CFBDD3D373771B736BB978499" ).GetComponent<UISprite>();
        frameSprite = GameObject.Find("6F18E8E7F80DAD79AE47C9686BDC973C" ).GetComponent<UISprite>();
    }
    /// <summary>
    /// Switches the themed sprites between two sets of names and colours; Awake passes true when
    /// childFilter is "1".
    /// </summary>
    private void SetProfileAtlas(bool bMine) {
        if (bMine) {
            (profileSprites[0] as UISprite).spriteName = "19B281BFD02F7BDC8A3A37CA6BA684AA" ;
            titleSprite.spriteName = "582803B1A87388FB1C52A42A074A03A5" ;
            frameSprite.spriteName = "D7B29738A82B4A16904DC17A802E45D0" ;
            // Only the odd sprites 1, 3, 5, 7 and 9 get the theme colour and matching child
            // sprite; 0 and 11 are set separately.
            for (int index = 1; index < 11; index += 2) {
                (profileSprites[index] as UISprite).spriteName = "209A54CC94F8D13EAB707F36D3C2DAD3" ;
                (profileSprites[index] as UIWidget).color = new Color32(232, 84, 34, 255);
                // Each odd sprite's parent is searched for one named child, and only the first
                // match is changed.
                Transform parent = profileSprites[index].transform.parent ;
                int childIndex = 0;
                while (childIndex < parent.GetChildCount()) {
                    Transform child = parent.GetChild(childIndex);
                    if (child.name == "626927DA3B7C6C284973C9E3BF99C30C" ) {
                        (child.GetComponent<UISlicedSprite>() as UISprite).spriteName = "1B1B813B007B1DA2B8FAF2F371A2BE13" ;
                        break ;
                    }
                    childIndex += 1;
                }
            }
            (profileSprites[11] as UISprite).spriteName = "93E924D700D5097386F0E317698EF2FC" ;
        } else {
            (profileSprites[0] as UISprite).spriteName = "77C10C78D5C5176438A15488D7946B2C" ;
            // Same steps as the branch above with the other set of names and colour (64, 165,
            // 170).
            titleSprite.spriteName = "135567D10CA75C8F4E52B6D11344520C" ;
            frameSprite.spriteName = "54BE8D12EF6959281143F078C8C66103" ;
            for (int index = 1; index < 11; index += 2) {
                (profileSprites[index] as UISprite).spriteName = "D1AE8023BD7C8E40BD1BA9043E0DAED5" ;
                (profileSprites[index] as UIWidget).color = new Color32(64, 165, 170, 255);
                Transform parent = profileSprites[index].transform.parent ;
                int childIndex = 0;
                while (childIndex < parent.GetChildCount()) {
                    Transform child = parent.GetChild(childIndex);
                    if (child.name == "626927DA3B7C6C284973C9E3BF99C30C" ) {
                        (child.GetComponent<UISlicedSprite>() as UISprite).spriteName = "18723B61DBF2EED33BAFB2A89545F2ED" ;
                        break ;
                    }
                    childIndex += 1;
                }
            }
            (profileSprites[11] as UISprite).spriteName = "6E9F288EC58202FAC349C4D07C2A7410" ;
        }
    }
    /// <summary>
    /// Convert.ToDateTime throws if the stored birthday string does not parse.
    /// </summary>
    private int GetBirthSign(string birthday) {
        System.DateTime date = System.Convert.ToDateTime(birthday);
        int month = date.Month;
        int day = date.Day;
        // Twelve date ranges, each running from the 21st of one month to the 20th of the next,
        // return 0 to 10. Any date not matched, which is 21 February to 20 March, falls through to
        // 11. For example 15 May returns 1.
        if ((month == 3 && day >= 21) || (month == 4 && day <= 20)) {
            return 0;
        }
        if ((month == 4 && day >= 21) || (month == 5 && day <= 20)) {
            return 1;
        }
        if ((month == 5 && day >= 21) || (month == 6 && day <= 20)) {
            return 2;
        }
        if ((month == 6 && day >= 21) || (month == 7 && day <= 20)) {
            return 3;
        }
        if ((month == 7 && day >= 21) || (month == 8 && day <= 20)) {
            return 4;
        }
        if ((month == 8 && day >= 21) || (month == 9 && day <= 20)) {
            return 5;
        }
        if ((month == 9 && day >= 21) || (month == 10 && day <= 20)) {
            return 6;
        }
        if ((month == 10 && day >= 21) || (month == 11 && day <= 20)) {
            return 7;
        }
        if ((month == 11 && day >= 21) || (month == 12 && day <= 20)) {
            return 8;
        }
        if ((month == 12 && day >= 21) || (month == 1 && day <= 20)) {
            return 9;
        }
        if ((month == 1 && day >= 21) || (month == 2 && day <= 20)) {
            return 10;
        }
        return 11;
    }
    /// <summary>
    /// Called from BtnProcess only when GlobalData.als is true; countryBox is null if
    /// LoadCountryBox returned nothing.
    /// </summary>
    private void OpenCountryBox() {
        countryBox.OpenCountryBox(new CountryBox.funcResult(CloseCountryBox));
        blockPanel.active = true;
    }
    /// <summary>
    /// A negative code means the box was closed without a choice; the area stays as it was, but the
    /// block panel is still removed.
    /// </summary>
    private void CloseCountryBox(int countryCode) {
        if (countryCode >= 0) {
            // The country box returns the whole code, which is stored as is, without the group and
            // index join that BtnProcess uses.
            GlobalData.myAccountInfo.pathInstance = countryCode;
            string areaText = GetProfileText_NodeArea(countryCode.ToString());
            areaLabel.transform.localScale = new Vector3(33.3f, 40f, 1f);
            GlobalData.FitLabelWidth(0, areaText, areaLabel);
        }
        blockPanel.active = false;
    }
    /// <summary>
    /// One picked photo. thumb is what the grid shows. original is non-null only for a photo picked
    /// in this session and still waiting to upload, so AddPortrait_Sv uploads exactly the entries
    /// with a non-null original. slot holds the server slot for downloaded photos; new photos get
    /// slot 0.
    /// </summary>
    private struct PORTRAIT_Tex {
        public Texture2D thumb;
        public Texture2D original;
        public int slot;
    }
}
