/*
 * Lays out the gameplay screen once at setup. SetScreen finds scene objects by the names
 * PaneLoader.ShowForm returns, fills the label texts, and shrinks three labels until their text
 * fits. It then takes the screen's aspect ratio and uses it, with the args mode and bTutorial, to
 * place the item panes, shift the side anchors, size the bridge, and pick slot positions for the
 * event labels. It also scans two parents' children against two lazily built static name tables to
 * collect sprites and floor objects, which the later narrow-ratio adjustments and
 * powerGrowUp_Size_ST depend on.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using j;

//--------- 게임 진행 페이지
public partial class GamePlay : MonoBehaviour
{
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private GameObject cuObject;
	public GameObject End_Label; // the scene set it
	/// <summary>
	/// Transforms cached by SetScreen so other parts of GamePlay can move them without searching
	/// the scene again; each is filled from GameObject.Find on a looked-up name.
	/// </summary>
	private Transform TRText, TUText, bomb, bridge, cm, ev, fgEffect, girlPopup, item, leftItemPane, pgu, pgu2, rightItemPane;
	private Transform sale, textBase, title, transNU, trans_Obstacle;
	/// <summary>
	/// Filled by the lockLength child scan through lockStepLockDictionary and then shifted and
	/// stretched in the narrow-ratio branch; the array must already exist before SetScreen runs,
	/// since it is only indexed here.
	/// </summary>
	private GameObject[] UndiFloor;
	/// <summary>
	/// Sprites under ev, stored at looked-up indexes; like tempGr and UndiFloor the array must
	/// already be allocated before SetScreen writes into it.
	/// </summary>
	private UISprite[] accum;
	/// <summary>
	/// height and width hold the larger and smaller screen dimensions, not the ones for the current
	/// orientation, so height/width is always at least 1; hd_Amount is the obstacle's x scale minus
	/// the handicap transform's x scale.
	/// </summary>
	private float hd_Amount, height, heightInUnits, scaleDistance, valY_Text_Puls, width;
	/// <summary>
	/// accumSprite and scaleDistance are set only in the wide branch of the button-mask layout, and
	/// scaleDistance is the reciprocal of accumSprite.x; powerGrowUp_Size_ST records
	/// postLightBlueSpr's final scale.
	/// </summary>
	private Vector3 accumSprite, lb_vector, next_packet, powerGrowUp_Size_ST, uri_Text_TUNE;
	/// <summary>
	/// args selects the layout mode that the pane, obstacle, TransY and button-mask branches test;
	/// maxNumber is shown in the remaining-number label.
	/// </summary>
	private int args, maxNumber;
	private bool bTutorial;
	private UITexture background, remoteTexture;
	private UISlider cSlider;
	/// <summary>
	/// Texts written into the labels by SetScreen; cdText, commonText and rewardCompText also drive
	/// the shrink-to-fit loops, so they must be set before SetScreen runs.
	/// </summary>
	private string cdText, commonText, rewardCompText, savePointBindText, savePointText;
	private UILabel cuLabel, labelLDTail, labelMD, labelMU, stageFontLabel;
	/// <summary>
	/// Static, so the name-to-case tables are built by the first SetScreen call and then shared by
	/// every later GamePlay instance.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, int> headObjectStringDictionary, lockStepLockDictionary;
	private UISlicedSprite lightBlueSpr, postLightBlueSpr;
	private UISprite littleYUDSprite;
	/// <summary>
	/// Labels under ev that mark the event slots; their parents are what the slot positions in
	/// vec3pack move.
	/// </summary>
	private UILabel[] tempGr;
	/// <summary>
	/// Slot positions for the tempGr labels' parents, rebuilt on each SetScreen call in either the
	/// wide or the narrow branch and read only by the tutorial placement loop.
	/// </summary>
	private Vector3[] vec3pack;
	/// <summary>
	/// Must run after the text fields, args, bTutorial and the arrays are set, because every step
	/// reads them; several steps also rely on earlier ones, such as move_Packet reading
	/// leftItemPane before it moves and lockLength reading TransLU after it shifts.
	/// </summary>
	private void SetScreen()
	{
		// Transform Set
		leftItemPane = GameObject.Find(PaneLoader.ShowForm(167572)).GetComponent<Transform>();
		rightItemPane = GameObject.Find(PaneLoader.ShowForm(167597)).GetComponent<Transform>();
		
		Transform TransY = GameObject.Find(PaneLoader.ShowForm(167620)).GetComponent<Transform>();
		Transform TransUMG = GameObject.Find(PaneLoader.ShowForm(167643)).GetComponent<Transform>();
		Transform TransLU = GameObject.Find(PaneLoader.ShowForm(167666)).GetComponent<Transform>();
		Transform TransRD = GameObject.Find(PaneLoader.ShowForm(167691)).GetComponent<Transform>();
		Transform TransND = GameObject.Find(PaneLoader.ShowForm(167722)).GetComponent<Transform>();
		labelMD = GameObject.Find(PaneLoader.ShowForm(167786)).GetComponent<UILabel>();
		labelMU = GameObject.Find(PaneLoader.ShowForm(167817)).GetComponent<UILabel>();
		Transform TransTail = GameObject.Find(PaneLoader.ShowForm(167850)).GetComponent<Transform>();
		Transform TransLDFront = GameObject.Find(PaneLoader.ShowForm(167887)).GetComponent<Transform>();
		labelLDTail= GameObject.Find(PaneLoader.ShowForm(167926)).GetComponent<UILabel>();
		
		littleYUDSprite = GameObject.Find(PaneLoader.ShowForm(167949)).GetComponent<UISprite>();
		transNU = GameObject.Find(PaneLoader.ShowForm(167755)).GetComponent<Transform>();
		// Captures transNU's scale as it is in the scene, before anything in this method changes
		// it.
		nextOutput = transNU.localScale;
		bridge = GameObject.Find(PaneLoader.ShowForm(167984)).GetComponent<Transform>();
		
		cSlider = GameObject.Find(PaneLoader.ShowForm(168007)).GetComponent<UISlider>();
		// The slider's collider is enabled or disabled by a looked-up flag, non-zero meaning
		// enabled.
		cSlider.GetComponent<BoxCollider>().enabled = SelectionStream.ShowForm(106532) != 0;
		cuObject = GameObject.Find(PaneLoader.ShowForm(168044));
		cuLabel = cuObject.transform.GetChild(SelectionStream.ShowForm(106536)).GetComponent<UILabel>();
		cuObject.SetActiveRecursively(SelectionStream.ShowForm(106540) != 0);
		
		UILabel cdLabel = GameObject.Find(PaneLoader.ShowForm(168073)).GetComponent<UILabel>();
		// The on-screen width is the font's printed width of the text times the label's x scale,
		// truncated to int; a text 250 units wide at x scale 0.8 gives 200.
		int printedWidth = (int)(cdLabel.font.CalculatePrintedSize(cdText, cdLabel.supportEncoding, cdLabel.symbolStyle).x * cdLabel.transform.localScale.x);
		// Each pass lowers the x and y scale by fixed steps and re-measures, so the loop stops at
		// the first scale whose truncated printed width is no more than the limit; text that
		// already fits leaves the scale as it was.
		while (printedWidth > SelectionStream.ShowForm(106556))
		{
			Vector3 labelScale = cdLabel.transform.localScale;
			// The z scale is reset to a fixed value on each pass rather than stepped like x and y.
			cdLabel.transform.localScale = new Vector3(labelScale.x - SelectionStream.gpp(106544), labelScale.y - SelectionStream.gpp(106548), SelectionStream.gpp(106552));
			printedWidth = (int)(cdLabel.font.CalculatePrintedSize(cdText, cdLabel.supportEncoding, cdLabel.symbolStyle).x * cdLabel.transform.localScale.x);
		}
		cdLabel.text = cdText;
		
		UILabel rankLabel = GameObject.Find(PaneLoader.ShowForm(168102)).GetComponent<UILabel>();
		printedWidth = (int)(rankLabel.font.CalculatePrintedSize(commonText, rankLabel.supportEncoding, rankLabel.symbolStyle).x * rankLabel.transform.localScale.x);
		while (printedWidth > SelectionStream.ShowForm(106572))
		{
			Vector3 labelScale = rankLabel.transform.localScale;
			rankLabel.transform.localScale = new Vector3(labelScale.x - SelectionStream.gpp(106560), labelScale.y - SelectionStream.gpp(106564), SelectionStream.gpp(106568));
			printedWidth = (int)(rankLabel.font.CalculatePrintedSize(commonText, rankLabel.supportEncoding, rankLabel.symbolStyle).x * rankLabel.transform.localScale.x);
		}
		rankLabel.text = commonText;
		
		UILabel savePointBindLabel = GameObject.Find(PaneLoader.ShowForm(168133)).GetComponent<UILabel>();
		savePointBindLabel.text = savePointBindText;
		UILabel savePointLabel = GameObject.Find(PaneLoader.ShowForm(168180)).GetComponent<UILabel>();
		savePointLabel.text = savePointText;
		
		UILabel rewardCompLabel = GameObject.Find(PaneLoader.ShowForm(168235)).GetComponent<UILabel>();
		printedWidth = (int)(rewardCompLabel.font.CalculatePrintedSize(rewardCompText, rewardCompLabel.supportEncoding, rewardCompLabel.symbolStyle).x * rewardCompLabel.transform.localScale.x);
		while (printedWidth > SelectionStream.ShowForm(106588))
		{
			Vector3 labelScale = rewardCompLabel.transform.localScale;
			rewardCompLabel.transform.localScale = new Vector3(labelScale.x - SelectionStream.gpp(106576), labelScale.y - SelectionStream.gpp(106580), SelectionStream.gpp(106584));
			printedWidth = (int)(rewardCompLabel.font.CalculatePrintedSize(rewardCompText, rewardCompLabel.supportEncoding, rewardCompLabel.symbolStyle).x * rewardCompLabel.transform.localScale.x);
		}
		rewardCompLabel.text = rewardCompText;
		
		UILabel remainBindLabel = GameObject.Find(PaneLoader.ShowForm(168288)).GetComponent<UILabel>();
		// The remaining-count binding label shows commonText, the same string given to the rank
		// label above.
		remainBindLabel.text = commonText;
		UILabel remainNumberLabel = GameObject.Find(PaneLoader.ShowForm(168335)).GetComponent<UILabel>();
		remainNumberLabel.text = maxNumber.ToString();
		UILabel gameTitleLabel = GameObject.Find(PaneLoader.ShowForm(132667)).GetComponent<UILabel>();
		gameTitleLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)SelectionStream.ShowForm(106592), commonText);
		
		// Save Up & Down
		height = (float)Screen.width > (float)Screen.height ? (float)Screen.width : (float)Screen.height;
		width = (float)Screen.width < (float)Screen.height ? (float)Screen.width : (float)Screen.height;
		
		float val_Pad = SelectionStream.gpp(106596);
		float valueX = height/width;
		float temp_YUD = valueX - val_Pad;	
		
		// heightInUnits grows in a straight line with the aspect ratio and feeds the pane offsets,
		// End_Label, the narrow slot spread and the button mask.
		heightInUnits = valueX * SelectionStream.gpp(106600);
		float valZ = valueX/val_Pad;

		float val_PV;
		float val_Cha;
		Vector3 move_Packet;
        
		// Three ways to get the pane offset val_PV, the title offset source val_Cha and the shift
		// move_Packet: a non-zero args takes its own offsets and lets val_Cha differ from val_PV;
		// otherwise a ratio above a threshold uses one fixed offset, and a lower ratio scales the
		// offset by valZ.
		if(args != 0 )
		{
			val_PV = heightInUnits - SelectionStream.gpp(106604);
			val_Cha = heightInUnits - SelectionStream.gpp(106608);
			// move_Packet is measured from leftItemPane's position in the scene, so it must be
			// worked out here, before the panes are placed below.
			move_Packet = leftItemPane.localPosition - new Vector3(val_PV * SelectionStream.gpp(106612), SelectionStream.gpp(106616), SelectionStream.gpp(106620));
		}
		else if(valZ > SelectionStream.gpp(106624))
		{
			val_PV = heightInUnits - SelectionStream.gpp(106628);
			val_Cha = val_PV;
			move_Packet = leftItemPane.localPosition - new Vector3(val_PV * SelectionStream.gpp(106632), SelectionStream.gpp(106636), SelectionStream.gpp(106640));
		}
		else
		{	
			val_PV = heightInUnits - SelectionStream.gpp(106644) * (valZ / SelectionStream.gpp(106648));
			val_Cha = val_PV;
			move_Packet = leftItemPane.localPosition - new Vector3(heightInUnits * SelectionStream.gpp(106652) - SelectionStream.gpp(106656), SelectionStream.gpp(106660), SelectionStream.gpp(106664));
		}
		
		// The z of the shift is overwritten after the branch, so whichever branch ran, every
		// anchor moves by the same z.
		move_Packet.z = SelectionStream.gpp(106684);
		rightItemPane.localPosition = new Vector3(val_PV * SelectionStream.gpp(106688), SelectionStream.gpp(106692), SelectionStream.gpp(106696));
		// The right pane's x comes from val_PV and the left pane's x from -val_PV, each times its
		// own factor, so both panes move away from the centre as the ratio grows.
		leftItemPane.localPosition = new Vector3(-val_PV * SelectionStream.gpp(106700), SelectionStream.gpp(106704), SelectionStream.gpp(106708));

		trans_Obstacle = GameObject.Find(PaneLoader.ShowForm(168394)).GetComponent<Transform>();		
		
		if(args == 0)
		{
			// Only in mode 0 does the obstacle get a width, val_PV along x; otherwise it is scaled
			// to zero, which also makes hd_Amount equal to minus valueHandi further down.
			trans_Obstacle.localScale = new Vector3(val_PV, SelectionStream.gpp(106712), SelectionStream.gpp(106716));
		}
		else
		{
			trans_Obstacle.localScale = Vector3.zero;	
		}
		
		// The anchors alternate: TransY, TransLU, TransND and TransLDFront move by minus
		// move_Packet, while TransUMG, TransRD and TransTail move by plus move_Packet.
		TransY.localPosition -= move_Packet;
		TransUMG.localPosition += move_Packet;
		TransLU.localPosition -= move_Packet;
		TransRD.localPosition += move_Packet;
		TransND.localPosition -= move_Packet;
		TransTail.localPosition += move_Packet;
		TransLDFront.localPosition -= move_Packet;

		// The bridge's x scale is multiplied by the part of the slider's full width left after
		// taking away a scaled, offset move_Packet.x, and then by a constant factor; y and z are
		// left as they were.
		bridge.localScale = new Vector3(bridge.localScale.x * ((cSlider.fullSize.x - (move_Packet.x - SelectionStream.gpp(106720)) * SelectionStream.gpp(106724)) / cSlider.fullSize.x) * SelectionStream.gpp(106728), bridge.localScale.y, bridge.localScale.z);

		//FG
		fgEffect = GameObject.Find(PaneLoader.ShowForm(168413)).transform;
		// Dividing by the bridge's new x scale means a wider bridge gives fgEffect a smaller x
		// scale, so the two x scales always multiply back to fgEffect's scene value.
		fgEffect.localScale = new Vector3(fgEffect.localScale.x/bridge.localScale.x, fgEffect.localScale.y, fgEffect.localScale.z);
		
		float valueHandi = GameObject.Find(PaneLoader.ShowForm(168462)).GetComponent<Transform>().localScale.x;

		//title
		title = GameObject.Find(PaneLoader.ShowForm(168499)).GetComponent<Transform>();
		
		// The title's x is the negated gap between val_Cha and the handicap transform's x scale,
		// times a factor; its y and z are kept.
		float remainNumberLabelCalValue = -(val_Cha - valueHandi) * SelectionStream.gpp(106732);
		lb_vector.Set(remainNumberLabelCalValue , title.localPosition.y, title.localPosition.z);
		title.localPosition = lb_vector;
		
		hd_Amount = trans_Obstacle.localScale.x;
		hd_Amount -= valueHandi;		
		
		bomb = GameObject.Find(PaneLoader.ShowForm(168524)).GetComponent<Transform>();
		item = GameObject.Find(PaneLoader.ShowForm(168547)).GetComponent<Transform>();
		sale = GameObject.Find(PaneLoader.ShowForm(168564)).GetComponent<Transform>();
		
		ev = GameObject.Find(PaneLoader.ShowForm(168585)).GetComponent<Transform>();
		// Each label and sprite under ev is found by child name and stored at a looked-up index in
		// tempGr or accum.
		tempGr[SelectionStream.ShowForm(106736)] = ev.FindChild(PaneLoader.ShowForm(168620)).GetComponent<UILabel>();
		tempGr[SelectionStream.ShowForm(106740)] = ev.FindChild(PaneLoader.ShowForm(168665)).GetComponent<UILabel>();
		tempGr[SelectionStream.ShowForm(106744)] = ev.FindChild(PaneLoader.ShowForm(168710)).GetComponent<UILabel>();
		tempGr[SelectionStream.ShowForm(106748)] = ev.FindChild(PaneLoader.ShowForm(168755)).GetComponent<UILabel>();
		
		accum[SelectionStream.ShowForm(106752)] = ev.FindChild(PaneLoader.ShowForm(168800)).GetComponent<UISprite>();
		accum[SelectionStream.ShowForm(106756)] = ev.FindChild(PaneLoader.ShowForm(168861)).GetComponent<UISprite>();
		accum[SelectionStream.ShowForm(106760)] = ev.FindChild(PaneLoader.ShowForm(168922)).GetComponent<UISprite>();
		accum[SelectionStream.ShowForm(106764)] = ev.FindChild(PaneLoader.ShowForm(168983)).GetComponent<UISprite>();
		
		// The tutorial sets the active state of the sale group, and normal play sets that of the
		// event group; the other group is not touched.
		if( bTutorial)
		{
            sale.gameObject.SetActiveRecursively(SelectionStream.ShowForm(106768) != 0);
		}
		else
        {
            ev.gameObject.SetActiveRecursively(SelectionStream.ShowForm(106772) != 0);
		}				
		
		textBase = GameObject.Find(PaneLoader.ShowForm(169044)).GetComponent<Transform>();
		TRText = GameObject.Find(PaneLoader.ShowForm(169073)).GetComponent<Transform>();
		TUText = GameObject.Find(PaneLoader.ShowForm(169100)).GetComponent<Transform>();
		
		uriDisposed = GameObject.Find(PaneLoader.ShowForm(169123));
		
		background = uriDisposed.GetComponent<UITexture>();
		
		if(GlobalData.bannerUrlItems != null)
		{
			// A banner is loaded only when the list exists and has more entries than a looked-up
			// count; the index comes from UnityEngine.Random.Range with an int upper bound that is
			// excluded, so it always stays below Count.
			if(GlobalData.bannerUrlItems.Count > SelectionStream.ShowForm(106776))
			{
				int randomNumber = UnityEngine.Random.Range(SelectionStream.ShowForm(106780), GlobalData.bannerUrlItems.Count);
				string randomUrl = GlobalData.bannerUrlItems[randomNumber];
				
				remoteTexture = GameObject.Find(PaneLoader.ShowForm(169152)).GetComponent<UITexture>();
				
				// The remote image loads in a coroutine, so remoteTexture can still show its old
				// texture when SetScreen returns.
				StartCoroutine(_ReleaseResultRunnable(randomUrl, remoteTexture));
			}
		}
		
		next_packet.Set(SelectionStream.gpp(106784), SelectionStream.gpp(106788), SelectionStream.gpp(106792));
		uri_Text_TUNE.Set(SelectionStream.gpp(106796), SelectionStream.gpp(106800), SelectionStream.gpp(106804));
		
		// Save Power Grow UP
		pgu = GameObject.Find(PaneLoader.ShowForm(169173)).GetComponent<Transform>();
		pgu2 = GameObject.Find(PaneLoader.ShowForm(169206)).GetComponent<Transform>();
		
		cm = GameObject.Find(PaneLoader.ShowForm(160488)).GetComponent<Transform>();
		girlPopup = GameObject.Find(PaneLoader.ShowForm(169235)).GetComponent<Transform>();
		
		previousLine = GameObject.Find(PaneLoader.ShowForm(169276));
		rootSyncObject = GameObject.Find(PaneLoader.ShowForm(169301));
		lastFont = GameObject.Find(PaneLoader.ShowForm(169322));
		
		// With no last item effect, or in the tutorial, two item buttons get masked and
		// childManager becomes the first button's parent; otherwise childManager is found by name
		// and no button is masked here.
		if(GlobalData.lastItemEffect.idPosition.Length == 0 || bTutorial)
		{
			Transform item_tran = GameObject.Find(PaneLoader.ShowForm(169349)).transform;
			Item.ButtonMask(item_tran, SelectionStream.ShowForm(106808) != 0);
			childManager = item_tran.parent.gameObject;
			
			if(bTutorial == true)
			{
				// The tutorial also masks one more named child of that same parent.
				Item.ButtonMask(childManager.transform.FindChild(PaneLoader.ShowForm(169390)), SelectionStream.ShowForm(106812) != 0);
			}
			
			item_tran = GameObject.Find(PaneLoader.ShowForm(169413)).transform;
			Item.ButtonMask(item_tran, SelectionStream.ShowForm(106816) != 0);
		}
		else
		{
			childManager = GameObject.Find(PaneLoader.ShowForm(169470));
		}
		
		// TransY's x is replaced outright here, which overrides the move_Packet shift applied
		// earlier; only the matching args value also raises its y.
		if(args == SelectionStream.ShowForm(106820))
		{
			TransY.localPosition = new Vector3(SelectionStream.gpp(106824), TransY.localPosition.y + SelectionStream.gpp(106828), TransY.localPosition.z);
		}
		else
		{
			TransY.localPosition = new Vector3(SelectionStream.gpp(106832), TransY.localPosition.y, TransY.localPosition.z);
		}
		
		float lockOffset = SelectionStream.gpp(106836);
		// Below a threshold bridge width, the lock offset shrinks in proportion to the bridge's x
		// scale, and lockLength and lastFont take a scaled copy of the bridge's scale; otherwise
		// both keep their scene scales.
		if(bridge.localScale.x < SelectionStream.gpp(106840))
		{
			lockOffset = lockOffset * bridge.localScale.x;
			lockLength.transform.localScale = bridge.localScale * SelectionStream.gpp(106844);
			lastFont.transform.localScale = lockLength.transform.localScale;
        }
        
		// The position uses TransLU's x after the move_Packet shift, so this line must stay after
		// that step.
		lockLength.transform.localPosition = new Vector3(TransLU.localPosition.x + lockOffset, lockLength.transform.localPosition.y, lockLength.transform.localPosition.z);
 		
		stageFontLabel = GameObject.Find(PaneLoader.ShowForm(169493)).GetComponent<UILabel>();
		stageFontLabel.enabled = SelectionStream.ShowForm(106848) != 0;
        // End_Label's x is heightInUnits divided by a constant minus an offset, so it moves
        // outward on wider screens.
        End_Label.transform.localPosition = new Vector3(heightInUnits / SelectionStream.gpp(106852) - SelectionStream.gpp(106856), SelectionStream.gpp(106860), SelectionStream.gpp(106864));
		TUText.gameObject.SetActiveRecursively(SelectionStream.ShowForm(106868) != 0);
		
		vec3pack = new Vector3[SelectionStream.ShowForm(106872)];
		
		// temp_YUD is the aspect ratio minus a pad value, and it chooses how the four event slots
		// spread out: a fixed spread with scaled text below the threshold, or a spread based on
		// heightInUnits above it.
		if( temp_YUD < SelectionStream.gpp(106876))
		{	// wide980
			float value_Padz = valueX/val_Pad;
			// valueX/val_Pad stretches TUText and the grandparent of the event slots along x only,
			// in proportion to the ratio.
			Vector3 padScale = new Vector3(value_Padz, SelectionStream.gpp(106880), SelectionStream.gpp(106884));
			TUText.localScale = padScale;
			
			float valX = SelectionStream.gpp(106888);
			
			// Every slot keeps the current y of the first slot's parent; only x is computed, two
			// slots measured from -valX and two from +valX.
			float valY = tempGr[SelectionStream.ShowForm(106892)].transform.parent.localPosition.y;
			
			tempGr[SelectionStream.ShowForm(106896)].transform.parent.parent.localScale = padScale;
			vec3pack[SelectionStream.ShowForm(106900)] = new Vector3(-valX + SelectionStream.gpp(106904), valY, SelectionStream.gpp(106908));
			vec3pack[SelectionStream.ShowForm(106912)] = new Vector3(-valX + SelectionStream.gpp(106916) + SelectionStream.gpp(106920), valY, SelectionStream.gpp(106924));
			vec3pack[SelectionStream.ShowForm(106928)] = new Vector3(valX - SelectionStream.gpp(106932) - SelectionStream.gpp(106936), valY, SelectionStream.gpp(106940));
			vec3pack[SelectionStream.ShowForm(106944)] = new Vector3(valX - SelectionStream.gpp(106948), valY, SelectionStream.gpp(106952));
		}
		else
		{	// narrow640
			float valX = heightInUnits / SelectionStream.gpp(106956);
			float valY = tempGr[SelectionStream.ShowForm(106960)].transform.parent.localPosition.y;
			vec3pack[SelectionStream.ShowForm(106964)] = new Vector3(-valX + SelectionStream.gpp(106968), valY, SelectionStream.gpp(106972));
			vec3pack[SelectionStream.ShowForm(106976)] = new Vector3(-valX + SelectionStream.gpp(106980) + SelectionStream.gpp(106984), valY, SelectionStream.gpp(106988));
			vec3pack[SelectionStream.ShowForm(106992)] = new Vector3(valX - SelectionStream.gpp(106996) - SelectionStream.gpp(107000), valY, SelectionStream.gpp(107004));
			vec3pack[SelectionStream.ShowForm(107008)] = new Vector3(valX - SelectionStream.gpp(107012), valY, SelectionStream.gpp(107016));
		}
		
		if(bTutorial)
		{
			int num = SelectionStream.ShowForm(107020);
			// Each tutorial slot's label text is set and its parent moved to the matching vec3pack
			// entry; the Count check keeps comuEffect from being indexed past its end.
			for(int k = SelectionStream.ShowForm(107024); k < tempGr.Length; k = k + SelectionStream.ShowForm(107036))
			{
				UILabel spr = tempGr[k];
				spr.text = PaneLoader.ShowForm(15538);
				
				Vector3 slotPos = vec3pack[num];
				if(num < GlobalData.comuEffect.Count)
				{
					// The slot whose effect idPosition equals the last item effect's is placed
					// lower by a fixed amount.
					if(GlobalData.comuEffect[num].idPosition == GlobalData.lastItemEffect.idPosition)
						slotPos.y = slotPos.y - SelectionStream.gpp(107028);
				}
				
				spr.transform.parent.localPosition = slotPos;
				num = num + SelectionStream.ShowForm(107032);
			}
			
			num = SelectionStream.ShowForm(107040);
			// A second pass over the same slots greys out each one whose num index has no entry in
			// comuEffect.
			for(int k = SelectionStream.ShowForm(107044); k < tempGr.Length; k = k + SelectionStream.ShowForm(107052))
			{
				UILabel spr = tempGr[k];
				if(num >= GlobalData.comuEffect.Count)
					SetGrayDisable(spr.transform.parent);
				num = num + SelectionStream.ShowForm(107048);
			}
		}
		
		Transform buttonMaskUI = GameObject.Find(PaneLoader.ShowForm(169528)).transform;
		// val_Pad is reloaded with a different value here, so this threshold test is separate from
		// the slot-layout test above.
		val_Pad = SelectionStream.gpp(107056);
		temp_YUD = valueX - val_Pad;
		
		if(temp_YUD < SelectionStream.gpp(107060))
		{
			if(args == SelectionStream.ShowForm(107064))
			{// wide980
				float value_Padx = valueX/val_Pad;
				// value_b gets smaller as the ratio grows, and it sets how far along x the
				// accumulator UI is placed.
				float value_b = SelectionStream.gpp(107068) - value_Padx;
				Vector3 box_Pack = new Vector3(value_Padx, SelectionStream.gpp(107072), SelectionStream.gpp(107076));
				accumSprite = box_Pack;
				scaleDistance = val_Pad/valueX;
				
				valY_Text_Puls = SelectionStream.gpp(107080) * value_b - SelectionStream.gpp(107084);
				
				Transform TransAccumUI = GameObject.Find(PaneLoader.ShowForm(169567)).transform;
				TransAccumUI.localScale = box_Pack;
				TransAccumUI.localPosition = new Vector3(valY_Text_Puls , SelectionStream.gpp(107088), SelectionStream.gpp(107092));
				buttonMaskUI.localPosition = new Vector3 (heightInUnits / SelectionStream.gpp(107096) - SelectionStream.gpp(107100), SelectionStream.gpp(107104), SelectionStream.gpp(107108));
			}
			else
			{	// narrow640
				buttonMaskUI.localPosition = new Vector3(heightInUnits / SelectionStream.gpp(107112) - SelectionStream.gpp(107116), SelectionStream.gpp(107120), SelectionStream.gpp(107124));
			}
		}
		
		Transform accunSprite = null;
		string sharedName;
		int index;
		// Children with names not in the table are skipped; if two children share a name, the
		// later one wins. lightBlueSpr, postLightBlueSpr, filterSet and accunSprite are set only
		// when a child with a matching name exists.
		for(int childIndex = SelectionStream.ShowForm(107128); childIndex < lastFont.transform.GetChildCount(); childIndex = childIndex + SelectionStream.ShowForm(107156))
		{
			Transform tr = lastFont.transform.GetChild(childIndex);
			sharedName = tr.name;
			if(sharedName == null) continue;
			
			if(headObjectStringDictionary == null)
			{				
				// Built only while the static field is still null, so the first SetScreen call in
				// the process fills it and later calls reuse it.
				Dictionary< string, int > dicTemp = new Dictionary<string, int>(SelectionStream.ShowForm(107132));
				dicTemp.Add(PaneLoader.ShowForm(169616), SelectionStream.ShowForm(107136));
				dicTemp.Add(PaneLoader.ShowForm(169647), SelectionStream.ShowForm(107140));
				dicTemp.Add(PaneLoader.ShowForm(63871), SelectionStream.ShowForm(107144));
				dicTemp.Add(PaneLoader.ShowForm(169668), SelectionStream.ShowForm(107148));
				dicTemp.Add(PaneLoader.ShowForm(169701), SelectionStream.ShowForm(107152));
				headObjectStringDictionary = dicTemp;
			}
			
			// The switch acts on the value stored in the table for the matched name, so the case
			// labels must stay in step with the values that SelectionStream.ShowForm puts into the
			// table.
			if(headObjectStringDictionary.TryGetValue(sharedName, out index))
			{
				switch (index)
				{
					case 0: 
					filterSet = tr.gameObject; break;
					case 1: 
					lightBlueSpr = tr.GetComponent<UISlicedSprite>(); break;
					case 2: 
					postLightBlueSpr = tr.GetComponent<UISlicedSprite>(); break;
					case 3: 
					accunSprite = tr; break;
					case 4: 
					break;
				}			
			}
		}
		
		GameObject yx = null;
		
		for(int childIndex = SelectionStream.ShowForm(107160); childIndex < lockLength.transform.GetChildCount(); childIndex = childIndex + SelectionStream.ShowForm(107220))
		{
			Transform tr = lockLength.transform.GetChild(childIndex);
			sharedName = tr.name;
			if(sharedName == null) continue;
			
			if(lockStepLockDictionary == null)
			{				
				// Same lazy, shared build as above, for the lock children: one entry for yx and
				// six for UndiFloor slots.
				Dictionary< string, int > dicTemp = new Dictionary<string, int>(SelectionStream.ShowForm(107164));
				
				dicTemp.Add(PaneLoader.ShowForm(169738), SelectionStream.ShowForm(107168));
				dicTemp.Add(PaneLoader.ShowForm(169771), SelectionStream.ShowForm(107172));
				dicTemp.Add(PaneLoader.ShowForm(169810), SelectionStream.ShowForm(107176));
				dicTemp.Add(PaneLoader.ShowForm(169849), SelectionStream.ShowForm(107180));
				dicTemp.Add(PaneLoader.ShowForm(169888), SelectionStream.ShowForm(107184));
				dicTemp.Add(PaneLoader.ShowForm(169927), SelectionStream.ShowForm(107188));
				dicTemp.Add(PaneLoader.ShowForm(169966), SelectionStream.ShowForm(107192));
				lockStepLockDictionary = dicTemp;
			}
			
			if(lockStepLockDictionary.TryGetValue(sharedName, out index))
			{
				switch (index)
				{
					case 0: 
					yx = tr.gameObject; break;
					case 1:
					UndiFloor[SelectionStream.ShowForm(107196)] = tr.gameObject;  break;
					case 2:
					UndiFloor[SelectionStream.ShowForm(107200)] = tr.gameObject; break;
					case 3:
					UndiFloor[SelectionStream.ShowForm(107204)] = tr.gameObject; break;
					case 4:
					UndiFloor[SelectionStream.ShowForm(107208)] = tr.gameObject; break;
					case 5:
					UndiFloor[SelectionStream.ShowForm(107212)] = tr.gameObject; break;
					case 6:
					UndiFloor[SelectionStream.ShowForm(107216)] = tr.gameObject; break;
				}
			}
		}
			
		
		// Only below this ratio are the sprites found in the scans moved and rescaled, so this
		// branch relies on lightBlueSpr, postLightBlueSpr, filterSet, accunSprite and yx having
		// been found by the scans.
		if(valueX < SelectionStream.gpq(107224))
		{
			Vector3 vc1 = new Vector3(SelectionStream.gpp(107232), SelectionStream.gpp(107236), SelectionStream.gpp(107240));
			Vector3 vc2 = new Vector3(SelectionStream.gpp(107244), SelectionStream.gpp(107248), SelectionStream.gpp(107252));
			
			lightBlueSpr.transform.localPosition = vc1;
			lightBlueSpr.transform.localScale = vc2;
			
			postLightBlueSpr.transform.localPosition = vc1;
			postLightBlueSpr.transform.localScale = vc2;
			
			filterSet.transform.localPosition = Vector3.zero;			
			filterSet.transform.GetChild(SelectionStream.ShowForm(107256)).localScale = new Vector3(SelectionStream.gpp(107260), SelectionStream.gpp(107264), SelectionStream.gpp(107268));
			
			accunSprite.GetComponent<UISprite>().enabled = SelectionStream.ShowForm(107272) != 0;
			yx.transform.GetChild(SelectionStream.ShowForm(107276)).GetComponent<UISprite>().enabled = SelectionStream.ShowForm(107280) != 0;

			// Each UndiFloor object in the looked-up index range has its x position scaled and
			// shifted and its x scale multiplied; y and z are kept.
			for(int i = SelectionStream.ShowForm(107284); i < SelectionStream.ShowForm(107304); i = i + SelectionStream.ShowForm(107300))
			{
				Transform ut = UndiFloor[i].transform;
				Vector3 vec = ut.localPosition;
				ut.localPosition = new Vector3(vec.x * SelectionStream.gpp(107288) - SelectionStream.gpp(107292), vec.y , vec.z);
				vec = ut.localScale;
				ut.localScale = new Vector3(vec.x * SelectionStream.gpp(107296), vec.y, vec.z);
			}

		}
		lastFont.SetActiveRecursively(SelectionStream.ShowForm(107308) != 0);
		// Read after the narrow-ratio branch, so the saved size includes any rescale done there;
		// postLightBlueSpr must have been found by the scan even when that branch is skipped.
		powerGrowUp_Size_ST = postLightBlueSpr.transform.localScale;


        // The tutorial moves the bridge to a fixed position, sets its active state, and switches
        // the button mask's sprite and collider on or off by looked-up flags.
        if ( bTutorial == true )
        {
            bridge.localPosition = new Vector3(SelectionStream.gpp(107312), SelectionStream.gpp(107316), SelectionStream.gpp(107320));
            bridge.gameObject.SetActiveRecursively(SelectionStream.ShowForm(107324) != 0);
			
            buttonMaskUI.GetComponent<UISlicedSprite>().enabled = SelectionStream.ShowForm(107328) != 0;
            buttonMaskUI.GetComponent<BoxCollider>().enabled = SelectionStream.ShowForm(107332) != 0;
		}
	}
}
