using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class ProfileBox : MonoBehaviour
{
	/// <summary>Marks the wish item as fulfilled and plays its effect.</summary>
	/// <param name="wishIdx">Wish index.</param>
	/// <param name="pCnt">Index of the effect object to use.</param>
	private void DestroyWishItem(int wishIdx, int pCnt) {
		// Every child under the wish slot's first child gets the same highlight colour and the ase
		// flag, so the whole slot reads as fulfilled, not just the clicked button.
		int child_wish = 0;
		UIColorChange wishButton;
		while(child_wish < dtl[wishIdx].GetChild(0).GetChildCount()) {
			wishButton = dtl[wishIdx].GetChild(0).GetChild(child_wish).GetComponent<UIColorChange>();
			wishButton.SetChangeColor(0.1921569f, 0.8509804f, 0.3843137f, 0.8509804f, 1f);
			wishButton.disableOnEnd = true;
			child_wish = child_wish + 1;
		}
		// Effect objects are pooled in dxo by pCnt. Each one is created once and reused on later
		// calls with the same pCnt.
		if(dxo == null) dxo = new List<GameObject>();
		GameObject poofs;
		// A new effect is only instantiated when the pool has no entry yet at pCnt. Otherwise the
		// existing one is moved and replayed.
		if(dxo.Count <= pCnt) {
			poofs = Resources.Load("Effects/GFX_Puff_Selected") as GameObject;
			GameObject poofsItem = Instantiate(poofs) as GameObject;
			poofsItem.name = "_WishItemPoofs_" + pCnt;
			// It is parented to the wish slot's parent so that the slot's localPosition, copied
			// below, lands in the same space.
			poofsItem.transform.parent = dtl[wishIdx].transform.parent;
			poofsItem.transform.localPosition = new Vector3(-300f, -50f, 0);
			// It is created at zero scale. Only the particle systems found among its children are
			// played below.
			poofsItem.transform.localScale = Vector3.zero;
			dxo.Add(poofsItem);
		}
		Transform effects = dxo[pCnt].transform;
		effects.localPosition = dtl[wishIdx].localPosition;
		int screen_child = 0;
		while(screen_child < effects.GetChildCount()) {
			ParticleSystem particleSys = effects.GetChild(screen_child).GetComponent<ParticleSystem>();
			if(particleSys != null) {
				// Each particle system sits at z -20 in front of the slot so the puff draws over
				// the item.
				particleSys.transform.localPosition = new Vector3(0, 0, -20f);
				particleSys.Play();
			}
			screen_child = screen_child + 1;
		}
		dve.m_iconsAnimation.Play("MapIcon_Noti_Ok");
	}
	
	/// <summary>Determines whether the specified item code is one of the wish items.</summary>
	/// <returns><c>true</c> if the item code is a wish item; otherwise, <c>false</c>.</returns>
	/// <param name="itemCode">Item code.</param>
	public bool isWishItem(int itemCode) {
		// dtm must hold at least three item codes, one per wish slot. The same code in two slots
		// still just returns true.
		if(dtm[0] == itemCode || dtm[1] == itemCode || dtm[2] == itemCode) return true;
		return false;
	}
	
	/// <summary>Handles a click on a wish item button.</summary>
	/// <param name="obj">Clicked button.</param>
	private void BtnProc_WishItem(GameObject obj) {
		// Wish clicks are ignored when drs equals GlobalData.myAccountInfo.idPosition, so no gift box opens
		// in that case.
		if(drs == GlobalData.myAccountInfo.idPosition) return;
		string objName = obj.name;
		if(objName != null) {
			Dictionary<string, int> stringIntDictionary;
			// The name-to-index table is built on the first click and cached in dyq. Button names
			// other than the three listed do nothing.
			if(dyq == null) {
				stringIntDictionary = new Dictionary<string, int>(3);
				stringIntDictionary.Add("Btn_WishItem_01", 0);
				stringIntDictionary.Add("Btn_WishItem_02", 1);
				stringIntDictionary.Add("Btn_WishItem_03", 2);
				dyq = stringIntDictionary;
			}
			int index;
			if(dyq.TryGetValue(objName, out index)) {
				switch(index) {
				case 0:
					// dxp records which wished item the gift box is opened for, and it is set
					// before ShowPresentClothBox runs.
					dxp = dtm[0];
					ShowPresentClothBox();
					break;
				case 1:
					dxp = dtm[1];
					ShowPresentClothBox();
					break;
				case 2:
					dxp = dtm[2];
					ShowPresentClothBox();
					break;
				}
			}
		}
	}
	
	/// <summary>Sets the visit box.</summary>
	/// <param name="count">Total visit count.</param>
	/// <param name="weekcount">Weekly visit count.</param>
	private void SetVisitBox(string count, string weekcount) {
		int screen_child = 0;
		while(screen_child < previousData.transform.GetChildCount()) {
			Transform child = previousData.transform.GetChild(screen_child);
			UISprite uisprite = child.GetComponent<UISprite>();
			UILabel uilabel = child.GetComponent<UILabel>();
			string name = child.name;
			if(name != null) {
				Dictionary<string, int> stringIntDictionary;
				// The label-name table is built once and cached in dyr. Children with other names
				// are left untouched.
				if(dyr == null) {
					stringIntDictionary = new Dictionary<string, int>(4);
					stringIntDictionary.Add("Label_Total", 0);
					stringIntDictionary.Add("Label_Total_bg", 1);
					stringIntDictionary.Add("Normal_Total", 2);
					stringIntDictionary.Add("Normal_Total_bg", 3);
					dyr = stringIntDictionary;
				}
				int intName;
				if(dyr.TryGetValue(name, out intName)) {
					switch(intName) {
					case 0:
						GlobalData.FitLabelWidth(148, count, uilabel);
						break;
					case 1:
						// A null weekcount hides both the weekly label and its background, so the
						// weekly count only appears when one is supplied.
						if(weekcount != null) {
							GlobalData.FitLabelWidth(149, weekcount, uilabel);
							uilabel.enabled = true;
						} else {
							uilabel.enabled = false;
						}
						break;
					case 2:
						// The sprite choice depends on both nextQuery being "NODE" and drw being
						// false. Any other combination uses the alternate sprite set.
						if(nextQuery == "NODE" && !drw) {
							uisprite.spriteName = "4-2_Profile_Info_1";
						} else {
							uisprite.spriteName = "4-2_Profile_Info_5";
						}
						break;
					case 3:
						if(weekcount != null) {
							if(nextQuery == "NODE" && !drw) {
								uisprite.spriteName = "4-2_Profile_Info_2";
							} else {
								uisprite.spriteName = "4-2_Profile_Info_6";
							}
							uisprite.enabled = true;
						} else {
							uisprite.enabled = false;
						}
						break;
					}
				}
			}
			screen_child = screen_child + 1;
		}
	}
	
	/// <summary>Prepares the 3D avatar view and starts loading the avatar.</summary>
	public void Avata3D_Begin() {
		// Nothing happens while dwr is false. Avata3D_Show checks the same flag.
		if(dwr == false) return;
		// Scene lookups run only once, while idAvailable is still null. The first non-null source
		// in the order dve, dvh, dvi, dws supplies dxs.
		if(idAvailable == null) {
			if(dve != null) {
				dxs = dve.m_avataManager;
			} else if(dvh != null) {
				dxs = dvh.avataManager;
			} else if(dvi != null) {
				dxs = dvi.ebf;
			} else if(dws != null) {
				dxs = dws;
			}
			// If no source is present, the method returns with idAvailable still null and dxu left
			// unchanged, so a later call tries the lookup again.
			if(dxs == null) return;
			dxs.gameObject.SetActiveRecursively(false);
			idAvailable = GameObject.Find("AvataManager");
			dxq = idAvailable.transform.GetChild(0).camera;
			dxr = GameObject.Find("CharactorParent").transform;
			generatorAvailable = GameObject.Find("CharactorContainer");
			lineMap = GameObject.Find("AvataSelectTexture");
			dxt = dxr.GetComponent<AvataControl>();
			// The avatar camera starts disabled. It is only enabled in Avata3D_Show once the parts
			// have loaded.
			dxq.camera.enabled = false;
		}
		if(idAvailable != null) {
			idAvailable.SetActiveRecursively(true);
			dxq.camera.depth = 3f;
			bool default_visible;
			// Scales differ by gender code. For example, "NODE" uses 0.91 x 0.975 x 1.5556 and
			// starts hidden, while any other value uses 1.75 x 1.875 x 3 and starts visible.
			if(nextQuery == "NODE") {
				dxr.localScale = new Vector3(0.91f, 0.975f, 1.555556f);
				default_visible = false;
			} else {
				dxr.localScale = new Vector3(1.75f, 1.875f, 3f);
				default_visible = true;
			}
			// The width/height ratio picks the avatar's placement. For example, 1024x768 gives
			// 1.33 and uses z 7, while 1920x1080 gives 1.78 and uses y -1.5, z 5.
			if((float)Screen.width / (float)Screen.height < 1.5f) {
				dxr.localPosition = new Vector3(-1f, -1f, 7f);
			} else {
				dxr.localPosition = new Vector3(-1f, -1.5f, 5f);
			}
			dxr.localEulerAngles = new Vector3(0, 0, 0);
			// The pending-show flag and the loaded flag are reset before loading starts, so a
			// stale load result cannot show the avatar early.
			avatarShowPending = false;
			// The load callback is registered before ShowYou so the parts-loaded notification
			// cannot be missed.
			GlobalData.CPM.passEndCall = EventFunc_LoadAvataParts;
			avatarPartsLoaded = false;
			bool ul = dxs.ShowYou(variableDisposed, default_visible);
			dxt.swipeZoomEnabled = false;
			dxt.SetZoomFixed(2.59999990463257f);
			// While the callback is still registered, the camera stays off so a half-built avatar
			// is not rendered.
			if(GlobalData.CPM.passEndCall != null) {
				dxq.camera.enabled = false;
			}
		}
		// Clearing dxu keeps WaitOpenPhotoBoard waiting until something sets it again.
		dxu = false;
	}
	
	/// <summary>Called when the avatar parts have been loaded.</summary>
	private void EventFunc_LoadAvataParts() { 
		// avatarPartsLoaded gates the camera in Avata3D_Show. If a show request arrived during loading (avatarShowPending
		// true), it is carried out now.
		avatarPartsLoaded = true;
		if(avatarShowPending == true) Avata3D_Show();
		if(versionInstance != null) {
			if(dwk == null) {
				GameObject uIDragObject = GameObject.Find("H264TrimToRect");
				if(uIDragObject != null) dwk = uIDragObject.transform;
			}
		}
	}
	
	/// <summary>Closes the 3D avatar view and restores its defaults.</summary>
	public void Avata3D_Close() {
		if(idAvailable != null) {
			// Close puts back the neutral transform and the 1.3 zoom, undoing the depth 3 camera,
			// the scaled avatar and the 2.6 zoom set in Avata3D_Begin.
			dxq.camera.depth = 0;
			dxr.localScale = new Vector3(1f, 1f, 1f);
			dxr.localPosition = new Vector3(0, 0, 5f);
			dxr.localEulerAngles = new Vector3(0, 0, 0);
			idAvailable.SetActiveRecursively(false);
			dxt.swipeZoomEnabled = true;
			dxt.SetZoomFixed(1.29999995231628f);
			dxq.camera.enabled = false;
		}
		avatarShowPending = false;
	}
	
	/// <summary>Hides the 3D avatar view and the profile overlays.</summary>
	public void Avata3D_Hide() {
		if(idAvailable != null) {
			dxq.camera.enabled = false;
		}
		// The hidden state uses colour entry 0 of dxw, while Avata3D_Show uses entry 1.
		if(dvz.enabled) {
			dvz.GetComponent<UIColorChange>().SetChangeColor(dxw[0], 0.5f);
		}
		if(dti.active) {
			dti.SetActiveRecursively(false);
		}
		if(dtj.active) {
			dtj.SetActiveRecursively(false);
		}
		ShowCommunityBtn(false);
		HideWishItem();
		HidePartBalloon();
		avatarShowPending = false;
	}
	
	/// <summary>Shows the 3D avatar view and the profile overlays.</summary>
	public void Avata3D_Show() {
		if(dwr == false) return;
		// Without loaded parts, only the overlays are shown and the camera stays off.
		// EventFunc_LoadAvataParts enables it later if avatarShowPending is set.
		if(idAvailable != null && avatarPartsLoaded == true) {
			dxq.camera.enabled = true;
			dxr.localEulerAngles = new Vector3(0, 0, 0);
		}
		if(dvz.enabled) {
			dvz.GetComponent<UIColorChange>().SetChangeColor(dxw[1], 0.5f);
		}
		// The profile panel is repositioned and its intro animation played only when it was
		// inactive, so repeated Show calls do not restart the animation.
		if(!dti.active) {
			dti.SetActiveRecursively(true);
			dti.transform.localPosition = new Vector3(0f, 15f, 0f);
			dti.animation.Play("Anim_ProfileOn");
		}
		ShowCommunityBtn(true);
		ShowWishItem();
		ShowPartBalloon();
		avatarShowPending = (idAvailable != null && avatarPartsLoaded == false);
	}
	
	/// <summary>Sets the level and ID label backgrounds for the given sex.</summary>
	/// <param name="sex">Sex.</param>
	private void SetLabel_LevelSex(string sex) {
		if(idID == null) idID = GameObject.Find("Label_ID_bg");
		if(currentLog == null) currentLog = GameObject.Find("Label_LV_bg");
		UISprite uisprite = idID.GetComponent<UISprite>();
		UISprite uisprite2 = currentLog.GetComponent<UISprite>();
		string[] profileButtonName;
		// drw selects which two-entry sprite-name set is used: entry 0 for the id label, entry 1
		// for the level label, whatever the code.
		if(drw) {
			profileButtonName = dxy;
		} else {
			profileButtonName = dxx;
		}
		if(sex != "NODE") {
			uisprite.spriteName = profileButtonName[0];
			uisprite2.spriteName = profileButtonName[1];
			// Only "BOY" switches the profile atlas on among the non-"NODE" codes. "NODE" always
			// switches it and fades in at a different speed.
			if(sex == "BOY") {
				SetProfileAtlas(true);
			}
			uisprite.GetComponent<UIColorChange>().StartFadeOn(2f);
		} else {
			uisprite.spriteName = profileButtonName[0];
			uisprite2.spriteName = profileButtonName[1];
			SetProfileAtlas(true);
			uisprite.GetComponent<UIColorChange>().StartFadeOn(3.38f);
		}
	}
	
	/// <summary>Starts a fade-in on the object's color changer.</summary>
	/// <param name="obj">Object.</param>
	/// <param name="speed">Speed.</param>
	private void SetFadeOnColor(GameObject obj, float speed) {
		// The fade only starts when dwv is set and the object carries a UIColorChange.
		if(dwv) {
			UIColorChange uicolorChange = obj.GetComponent<UIColorChange>();
			if(uicolorChange != null) uicolorChange.StartFadeOn(speed);
		}
	}
	
	/// <summary>Clears the profile label text.</summary>
	private void ClearProfileLabelText() {
		SetProfileText(dxe[0], string.Empty, dxf[0]);
		SetProfileText(dxe[1], string.Empty, dxf[1]);
		SetProfileText(dxe[2], string.Empty, dxf[2]);
		SetProfileText(dxe[3], string.Empty, dxf[3]);
		SetProfileText(dxe[4], string.Empty, dxf[4]);
		SetProfileText("Label_My_record", string.Empty);
		SetProfileText("Label_My_Name", string.Empty);
		SetProfileText("Label_Special_5", string.Empty);
		SetProfileText("Label_Special_Content", string.Empty);
		SetProfileText("Label_Score_1", string.Empty);
		SetProfileText("Label_Score_2", string.Empty);
		SetProfileText("Label_Score_3", string.Empty);
		SetProfileText("Label_Score_4", string.Empty);
		SetProfileText("Label_Score_5", string.Empty);
		SetFavoriteInfo(string.Empty, string.Empty);
		dur.enabled = false;
		dtj.SetActiveRecursively(false);
	}
	
	/// <summary>Gets the display text for a sex code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Sex code.</param>
	public static string GetProfileText_NodeSex(string text) {
		string text2 = text;
		// A null or unknown code yields an empty string. Only "BOY" and "NODE" have text.
		if(text2 != null) {
			Dictionary<string, int> stringIntDictionary;
			if(dys == null) {
				stringIntDictionary = new Dictionary<string, int>(2);
				stringIntDictionary.Add("BOY", 0);
				stringIntDictionary.Add("NODE", 1);
				dys = stringIntDictionary;
			}
			int _id;
			if(dys.TryGetValue(text2, out _id)) {
				if(_id == 0) {
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3196);
				}
				if(_id == 1) {
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3199);
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>Gets the display text for an area code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Area code.</param>
	public static string GetProfileText_NodeArea(string text) {
		string _area = string.Empty;
		// Entries in GlobalData.myAccountInfo.aud take priority. On a miss, TryGetValue leaves _area null,
		// so the code falls through to the numeric codes.
		GlobalData.myAccountInfo.aud.TryGetValue(text, out _area);
		if(_area != null) return _area;
		// int.Parse throws on null or non-numeric text that is not found in aud.
		int idx = int.Parse(text);
		// Text ids do not follow the code order. Codes 9 and 16 map out of sequence, so keep this
		// table aligned with the id list rather than computing the id.
		switch(idx) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3200);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3202);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3203);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3204);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3205);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3206);
		case 6:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3207);
		case 7:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3208);
		case 8:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3209);
		case 9:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3201);
		case 10:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3210);
		case 11:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3212);
		case 12:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3213); 
		case 13:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3214); 
		case 14:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3215);
		case 15:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3216);
		case 16:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3211);
		case 17:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3217);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>Gets the display text for a height code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Height code.</param>
	public static string GetProfileText_NodeHeight(string text) {
		// int.Parse throws on null or non-numeric input. Numbers outside 0 to 5 give an empty
		// string.
		return GetProfileText_NodeHeight(int.Parse(text));
	}
	
	/// <summary>Gets the display text for a height index.</summary>
	/// <returns>The display text.</returns>
	/// <param name="index">Height index.</param>
	public static string GetProfileText_NodeHeight(int index) {
		int num = index;
		switch(num) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3219);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3220);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3221);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3222);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3223);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3224);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>Gets the display text for a blood type.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Blood type.</param>
	public static string GetProfileText_NodeBlood(string text) {
		string text2 = text;
		if(text2 != null) {
			Dictionary<string, int> stringIntDictionary;
			if(dyt == null) {
				stringIntDictionary = new Dictionary<string, int>(5);
				stringIntDictionary.Add("A", 0);
				stringIntDictionary.Add("B", 1);
				stringIntDictionary.Add("O", 2);
				stringIntDictionary.Add("AB", 3);
				// An empty blood code is a valid entry with its own text. Only null or unlisted
				// values return an empty string.
				stringIntDictionary.Add(string.Empty, 4);
				dyt = stringIntDictionary;
			}
			int _id;
			if(dyt.TryGetValue(text2, out _id)) {
				switch(_id) {
				case 0:
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3126);
				case 1:
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3128);
				case 2:
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3129);
				case 3:
					// "AB" maps to the id between "A" and "B", not to the one after "O".
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3127);
				case 4:
					return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3156);
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>Gets the display text for a style code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Style code.</param>
	public static string GetProfileText_NodeStyle(string text) {
		// int.Parse throws on null or non-numeric input. Code 0 maps to the last text id, and
		// codes 1 to 7 map to the ids before it.
		return GetProfileText_NodeStyle(int.Parse(text));
	}
	
	/// <summary>Gets the display text for a style index.</summary>
	/// <returns>The display text.</returns>
	/// <param name="index">Style index.</param>
	public static string GetProfileText_NodeStyle(int index) {
		int num = index;
		switch(num) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3143);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3136);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3137);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3138);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3139);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3140);
		case 6:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3141);
		case 7:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3142);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>Gets the display text for a job code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Job code.</param>
	public static string GetProfileText_NodeJob(string text) {
		// int.Parse throws on null or non-numeric input. Numbers outside 0 to 5 give an empty
		// string.
		return GetProfileText_NodeJob(int.Parse(text));
	}
	
	/// <summary>Gets the display text for a job index.</summary>
	/// <returns>The display text.</returns>
	/// <param name="index">Job index.</param>
	public static string GetProfileText_NodeJob(int index) {
		int num = index;
		switch(num) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3157);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3158);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3159);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3160);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3161);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3162);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>Gets the display text for a hobby code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Hobby code.</param>
	public static string GetProfileText_NodeHobby(string text) {
		// int.Parse throws on null or non-numeric input. Numbers outside 0 to 7 give an empty
		// string.
		return GetProfileText_NodeHobby(int.Parse(text));
	}
	
	/// <summary>Gets the display text for a hobby index.</summary>
	/// <returns>The display text.</returns>
	/// <param name="index">Hobby index.</param>
	public static string GetProfileText_NodeHobby(int index) {
		int num = index;
		switch(num) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3164);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3165);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3166);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3167);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3168);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3169);
		case 6:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3170);
		case 7:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3171);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>Gets the display text for an ideal-type code.</summary>
	/// <returns>The display text.</returns>
	/// <param name="text">Ideal-type code.</param>
	public static string GetProfileText_NodeIdeal(string text) {
		// int.Parse throws on null or non-numeric input. Numbers outside 0 to 7 give an empty
		// string.
		return GetProfileText_NodeIdeal(int.Parse(text));
	}
	
	/// <summary>Gets the display text for an ideal-type index.</summary>
	/// <returns>The display text.</returns>
	/// <param name="index">Ideal-type index.</param>
	public static string GetProfileText_NodeIdeal(int index) {
		int num = index;
		switch(num) {
		case 0:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3173);
		case 1:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3174);
		case 2:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3175);
		case 3:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3176);
		case 4:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3177);
		case 5:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3178);
		case 6:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3179);
		case 7:
			return GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)3180);
		default:
			return string.Empty;
		}
	}
	
	/// <summary>Called when the photo album has been loaded.</summary>
	/// <param name="obj">Loaded album object.</param>
	public void PhotoAlbumLoaded(GameObject obj) {
		StartCoroutine(WaitOpenPhotoBoard());
	}
	
	/// <summary>Waits until the photo board may be opened.</summary>
	private IEnumerator WaitOpenPhotoBoard() {
		// dxu is polled every two frames. The coroutine ends only once dxu becomes true, which
		// Avata3D_Begin resets to false.
		while(dxu == false) {
			yield return null;
			yield return null;
		}
		yield break;
	}
}
