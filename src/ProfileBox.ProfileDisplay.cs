/*
 * Fills a participant's profile box from its stored profile fields. SetProfileLabelText writes the
 * labels and sizes the speech bubble, then sets the favorite or GetBirthSign badge, the portrait,
 * the lockID sprite and the wish-item or poster panel, and may open a mission popup, a
 * present-cloth box or a voice line. Wish-item ids are cut from the digit string in reasonInstance
 * into dtm, one entry per dtl slot. ShowWishItem and BtnProc_CompWishItem later read dtm to show
 * empty slots or to remove slots whose ids came back in dwb.resWishItem. The part balloon is
 * instantiated once per versionInstance key under urlCollection, and UpdateBalloonPosition keeps
 * moving it from the base offset stored in dtp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 참가자 프로파일 박스
/// </summary>
public partial class ProfileBox : MonoBehaviour
{
  /// <summary>
  /// Reads nearly every profile field, so it must run after they are filled; int.Parse throws if
  /// childLock or a non-null lockID is not an integer string.
  /// </summary>
  private void SetProfileLabelText()
  {
    string quantityText;
    this.SetProfileText(j.PaneLoader.ShowForm(93643), GetProfileText_NodeStyle(this.pathInstance));
    this.SetProfileText(j.PaneLoader.ShowForm(93688), GetProfileText_NodeIdeal(this.nextUri));
    this.SetProfileText(j.PaneLoader.ShowForm(134052), this.nameCount, new Vector3(j.SelectionStream.gpp(90620), j.SelectionStream.gpp(90624), j.SelectionStream.gpp(90628)), j.SelectionStream.ShowForm(90632));
    this.SetProfileText(j.PaneLoader.ShowForm(134093), this.nameCount, new Vector3(j.SelectionStream.gpp(90636), j.SelectionStream.gpp(90640), j.SelectionStream.gpp(90644)), j.SelectionStream.ShowForm(90648));
    // The quantity text is built once and reused for two labels; a null childLock makes int.Parse
    // throw ArgumentNullException.
    quantityText = j.PaneLoader.ShowForm(41714) + GlobalData.VIRUS_QUANTITY_PRIME_D.CalQuantity(int.Parse(this.childLock));
    this.SetProfileText(j.PaneLoader.ShowForm(134134), quantityText, Vector3.zero, j.SelectionStream.ShowForm(90652));
    this.SetProfileText(j.PaneLoader.ShowForm(134179), quantityText, Vector3.zero, j.SelectionStream.ShowForm(90656));
    this.SetProfileSub(j.SelectionStream.ShowForm(90660) != 0);
    UILabel label = null;
    UISlicedSprite sprite = null;

    // Keeps the first UILabel and the first UISlicedSprite found among dtj's children; the null
    // checks make later matches ignored.
    for (int index = j.SelectionStream.ShowForm(90664); index < this.dtj.transform.GetChildCount(); index += j.SelectionStream.ShowForm(90668))
    {
      Transform child = this.dtj.transform.GetChild(index);
      if (label == null)
        label = child.GetComponent<UILabel>();
      if (sprite == null)
        sprite = child.GetComponent<UISlicedSprite>();
    }

    // The bubble text is set only when queryInstance is longer than the threshold; otherwise the
    // label and sprite just get the other pair of visibility flags.
    if (this.queryInstance.Length > j.SelectionStream.ShowForm(90672))
    {
      // Width in local units is the printed text width times the label's x scale, truncated; e.g.
      // a printed width of 40.6 at scale 2 gives 81.
      int num = (int)(label.font.CalculatePrintedSize(this.queryInstance, label.supportEncoding, label.symbolStyle).x * label.transform.localScale.x);

      // Below the width limit the sprite grows with the text (padding plus measured width); at or
      // above it a fixed-size sprite is used.
      if (num < j.SelectionStream.ShowForm(90676))
      {
        sprite.transform.localScale =
          new Vector3(
            j.SelectionStream.ShowForm(90680) + num,
            j.SelectionStream.gpp(90684),
            j.SelectionStream.gpp(90688));
      }
      else
      {
        sprite.transform.localScale =
          new Vector3(
            j.SelectionStream.gpp(90692),
            j.SelectionStream.gpp(90696),
            j.SelectionStream.gpp(90700));
      }

      label.text = this.queryInstance;
      label.enabled = j.SelectionStream.ShowForm(90704) != 0;
      sprite.enabled = j.SelectionStream.ShowForm(90708) != 0;
    }
    else
    {
      label.enabled = j.SelectionStream.ShowForm(90712) != 0;
      sprite.enabled = j.SelectionStream.ShowForm(90716) != 0;
    }

    // The age-group text is derived from the nextOutput birthday, which also drives GetBirthSign
    // below.
    this.SetProfileText(j.PaneLoader.ShowForm(93872), GlobalData.GetAgeGroupTextFromBirthday(this.nextOutput, j.SelectionStream.ShowForm(90720) != 0));
    this.SetProfileText(j.PaneLoader.ShowForm(134224), this.captionCollection, Vector3.zero, j.SelectionStream.ShowForm(90724));
    this.SetProfileText(j.PaneLoader.ShowForm(134275), this.captionCollection, Vector3.zero, j.SelectionStream.ShowForm(90728));
    this.SetLabel_LevelSex(this.nextQuery);

    // Visit data is shown only when propStoreToken is set.
    if (this.propStoreToken != null)
    {
      this.previousData.SetActiveRecursively(j.SelectionStream.ShowForm(90732) != 0);
      this.SetVisitBox(this.propStoreToken, this.queryToken);
    }

    // When SetFavoriteInfo returns false, dur is reused for a sprite named from GetBirthSign
    // instead of the favorite info.
    if (!this.SetFavoriteInfo(this.parentOptions, this.reasonDisposed))
    {
      int birthSign = this.GetBirthSign(this.nextOutput);
      this.dur.spriteName = j.PaneLoader.ShowForm(55620) + birthSign.ToString(j.PaneLoader.ShowForm(37840));
      // Scale comes from the sprite's inner rect, so it must follow the spriteName assignment to
      // match the newly chosen sprite.
      float width = this.dur.sprite.inner.width * j.SelectionStream.gpp(90736);
      float height = this.dur.sprite.inner.height * j.SelectionStream.gpp(90740);
      this.dur.transform.localScale = new Vector3(width, height, j.SelectionStream.gpp(90744));
      this.dur.enabled = j.SelectionStream.ShowForm(90748) != 0;
      this.SetFadeOnColor(this.dur.gameObject, j.SelectionStream.gpp(90752));
    }

    this.dug.SetPortrait(this.drt, this.dva.gameObject, j.PaneLoader.ShowForm(12805) + this.queryCache);

    // For an integer lockID, 0 only toggles duv, 1 to 3 pick fixed sprite names, and any other
    // value uses the default sprite.
    if (this.lockID != null)
    {
      switch (int.Parse(this.lockID))
      {
        case 0:
          this.duv.enabled = j.SelectionStream.ShowForm(90756) != 0;
          break;
        case 1:
          this.duv.spriteName = j.PaneLoader.ShowForm(134334);
          this.duv.enabled = j.SelectionStream.ShowForm(90760) != 0;
          break;
        case 2:
          this.duv.spriteName = j.PaneLoader.ShowForm(134389);
          this.duv.enabled = j.SelectionStream.ShowForm(90764) != 0;
          break;
        case 3:
          this.duv.spriteName = j.PaneLoader.ShowForm(134444);
          this.duv.enabled = j.SelectionStream.ShowForm(90768) != 0;
          break;
        default:
          this.duv.spriteName = j.PaneLoader.ShowForm(134499);
          this.duv.enabled = j.SelectionStream.ShowForm(90772) != 0;
          break;
      }

      // The parent's Animation plays only if the chosen case left duv enabled.
      if (this.duv.enabled)
        this.duv.transform.parent.GetComponent<Animation>().Play();
    }

    if (this.variableDisposed != null)
    {
      // The texture background is applied only when dui equals the set value exactly and the board
      // is not open.
      if (this.dui == j.SelectionStream.gpp(90776) && !this.dvf.isBoardOpen)
        this.SetTextureBackground();
    }

    // dwr is reset on each refresh; dwq depends on nextContainer matching the fixed key or drs
    // being a friend, and later selects between a message and ShowPresentMemo.
    this.dwr = j.SelectionStream.ShowForm(90780) != 0;
    if (this.nextContainer == j.PaneLoader.ShowForm(15538) || GlobalData.IsFriend(this.drs))
      this.dwq = j.SelectionStream.ShowForm(90784) != 0;
    else
      this.dwq = j.SelectionStream.ShowForm(90788) != 0;

    // dwv decides both whether the 3D avatar starts and which active flag dtj gets.
    if (this.dwv)
    {
      this.Avata3D_Begin();
      this.dtj.SetActiveRecursively(j.SelectionStream.ShowForm(90792) != 0);
    }
    else
    {
      this.dtj.SetActiveRecursively(j.SelectionStream.ShowForm(90796) != 0);
    }

    // A pending present aimed at this profile (namesCache equal to drs) is consumed once:
    // namesCache is cleared before reacting, so a later refresh does not repeat it.
    if (this.dve != null && this.dve.namesCache != null)
    {
      if (this.dve.namesCache == this.drs)
      {
        this.dve.namesCache = null;
        if (!this.dwq)
          this.dvj.SetMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(90800)), j.SelectionStream.gpp(90804));
        else
          this.ShowPresentMemo();
      }
    }

    // A poster (drv.dataCount set) takes precedence over the wish-item string; with neither, or
    // with wish items hidden globally, the panel gets the last flag.
    if (this.drv.dataCount != null)
    {
      if (this.dwv)
      {
        this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(90808) != 0);
        this.dvg.LoadPosterTexture(this.drv, this.drs);
      }
      else
      {
        this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(90812) != 0);
      }
    }
    else if (this.reasonInstance != null && this.reasonInstance != string.Empty && !GlobalData.hideWishItem)
    {
      // Length is clamped so only a bounded number of characters, and therefore dtl and dtm slots,
      // are read.
      int length1 = this.reasonInstance.Length;

      if (length1 > j.SelectionStream.ShowForm(90816))
        length1 = j.SelectionStream.ShowForm(90820);

      int num = j.SelectionStream.ShowForm(90824);

      for (int index = j.SelectionStream.ShowForm(90828); index < length1; index += j.SelectionStream.ShowForm(90876))
      {
        string s = this.reasonInstance.Substring(index, j.SelectionStream.ShowForm(90832));

        int result;
        // Non-numeric chunks are skipped without advancing num, so for chunks A, x, B where only x
        // fails to parse, A and B land in consecutive slots.
        if (!int.TryParse(s, out result))
          continue;

        int index1 = j.SelectionStream.ShowForm(90836);

        // Counts the children of one container under slot num and, at each index, reads the
        // texture, sliced sprite and sprite from the containers chosen by the three indexes, so
        // those containers need at least that many children.
        while (index1 < this.dtl[num].GetChild(j.SelectionStream.ShowForm(90868)).GetChildCount())
        {
          UITexture component1 = this.dtl[num].GetChild(j.SelectionStream.ShowForm(90840)).GetChild(index1).GetComponent<UITexture>();
          UISlicedSprite component2 = this.dtl[num].GetChild(j.SelectionStream.ShowForm(90844)).GetChild(index1).GetComponent<UISlicedSprite>();
          UISprite component3 = this.dtl[num].GetChild(j.SelectionStream.ShowForm(90848)).GetChild(index1).GetComponent<UISprite>();

          if (component1 != null)
          {
            // The item id is turned into a texture by GlobalData.GetVertex; the sprites only get
            // their color and flag reset.
            component1.mainTexture = GlobalData.GetVertex(result);
            component1.color = Color.white;
            component1.enabled = j.SelectionStream.ShowForm(90852) != 0;
          }

          if (component2 != null)
          {
            component2.color = Color.white;
            component2.enabled = j.SelectionStream.ShowForm(90856) != 0;
          }

          if (component3 != null)
          {
            component3.color = Color.white;
            component3.enabled = j.SelectionStream.ShowForm(90860) != 0;
          }

          index1 += j.SelectionStream.ShowForm(90864);
        }
        // dtm keeps the parsed id for each slot; ShowWishItem treats a 0 entry as an empty slot.
        this.dtm[num] = result;
        num += j.SelectionStream.ShowForm(90872);
      }

      if (this.dwv)
      {
        this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(90880) != 0);
        this.ShowPartBalloon();
        // Slots from num upward got no id in this pass, so they are hidden and their dtm entries
        // overwritten, clearing ids left by an earlier refresh.
        for (int index = num; index < j.SelectionStream.ShowForm(90896); index += j.SelectionStream.ShowForm(90892))
        {
          this.dtl[index].gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(90884) != 0);
          this.dtm[index] = j.SelectionStream.ShowForm(90888);
        }
        this.dtn.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(90900) != 0);
      }
      else
      {
        this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(90904) != 0);
        this.HidePartBalloon();
      }
      // The panel animation plays in both branches, once dtk's active state has been set.
      this.dtk.animation.Play();
    }
    else
    {
      this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(90908) != 0);
    }

    // dxn is cleared on every refresh; only BtnProc_MissionPopup sets it again from versionCount.
    this.dxn = null;
    if (this.dwv)
    {
      // A mission popup is opened only for a valid caption index, and previousWrapper takes
      // precedence over valuesHeader.
      if (GlobalData.IsValidCaptionIndex(this.captionCollection))
      {
        if (this.previousWrapper != null)
        {
          this.ShowNpcMission();
        }
        else if (this.valuesHeader != null)
        {
          this.dvj.OpenShortTimePopup(this.valuesHeader, GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(90912)), null, null, null);
          this.dvj.SetPopupBack((ShortTimeMessage.eMSGBACK)j.SelectionStream.ShowForm(90916));
        }
      }
    }
    // presentClothIndex is consumed: copied to dxp, shown, then overwritten so the box does not
    // open again on the next refresh.
    if (this.dve != null && this.dve.presentClothIndex > j.SelectionStream.ShowForm(90920))
    {
      this.dxp = this.dve.presentClothIndex;
      this.ShowPresentClothBox();
      this.dve.presentClothIndex = j.SelectionStream.ShowForm(90924);
    }
    // A random voice plays only on someone else's profile, and only when drs is the voice master
    // returned for GlobalData.ajw.
    if (GlobalData.myAccountInfo.idPosition != this.drs)
    {
      if (GeneralItemTable.GetVoiceMaster(GlobalData.ajw) == this.drs)
        GlobalMusicManager.Instance.OpenVoiceRnd((eVOICE)j.SelectionStream.ShowForm(90928), j.SelectionStream.ShowForm(90932), j.SelectionStream.gpp(90936));
    }
  }

  /// <summary>
  /// Collects childTimer's children, then sets each child's UILabel, or its UISlicedSprite when it
  /// has no label, to the flag for the current branch. With GlobalData.showFavoriteInfo set, the
  /// child named by the fixed key gets tok and every other label gets txt. dur's state and the
  /// return value also differ per branch, and SetProfileLabelText uses the result to decide whether
  /// dur shows the GetBirthSign sprite.
  /// </summary>
  private bool SetFavoriteInfo(string tok, string txt)
  {
    List<Transform> transformList = new List<Transform>();
    for (int index = j.SelectionStream.ShowForm(90940); index < this.childTimer.transform.GetChildCount(); index += j.SelectionStream.ShowForm(90944))
      transformList.Add(this.childTimer.transform.GetChild(index));
    List<Transform>.Enumerator enumerator;
    UILabel component1;
    UISlicedSprite component2;
    if (GlobalData.showFavoriteInfo)
    {
      using (enumerator = transformList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Transform current = enumerator.Current;
          component1 = current.GetComponent<UILabel>();
          component2 = current.GetComponent<UISlicedSprite>();
          if (component1 != null)
          {
            // Only the label whose object name matches the key gets tok; all other labels share
            // txt.
            component1.text = current.name == j.PaneLoader.ShowForm(134562) ? tok : txt;
            component1.enabled = j.SelectionStream.ShowForm(90948) != 0;
          }
          else if (component2 != null)
            component2.enabled = j.SelectionStream.ShowForm(90952) != 0;
        }
      }

      this.dur.enabled = j.SelectionStream.ShowForm(90956) != 0;
      return j.SelectionStream.ShowForm(90960) != 0;
    }
    using (enumerator = transformList.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        Transform current = enumerator.Current;
        component1 = current.GetComponent<UILabel>();
        component2 = current.GetComponent<UISlicedSprite>();
        if (component1 != null)
          component1.enabled = j.SelectionStream.ShowForm(90964) != 0;
        else if (component2 != null)
          component2.enabled = j.SelectionStream.ShowForm(90968) != 0;
      }
    }
    this.dur.enabled = j.SelectionStream.ShowForm(90972) != 0;
    return j.SelectionStream.ShowForm(90976) != 0;
  }

  /// <summary>
  /// Builds the mission popup once and reuses it: the first call creates previousColor through
  /// Add_ShortTimePrefab and caches its labels in dxi to dxm by matching child names against dyn;
  /// later calls only refresh the text and replay the animation.
  /// </summary>
  private void ShowNpcMission()
  {
    this.dvj.InActivePopupBox();
    this.dvj.popupCamera.active = j.SelectionStream.ShowForm(90980) != 0;
    this.dvj.blackMask.active = j.SelectionStream.ShowForm(90984) != 0;
    if (this.previousColor == null)
    {
      this.previousColor =
        this.dvj.Add_ShortTimePrefab(
          j.PaneLoader.ShowForm(134589),
          this.gameObject,
          j.PaneLoader.ShowForm(134614),
          out this.dyh);

      for (int childIdx = j.SelectionStream.ShowForm(90988); childIdx < this.previousColor.transform.GetChildCount(); childIdx += j.SelectionStream.ShowForm(91032))
      {
        Transform child = this.previousColor.transform.GetChild(childIdx);
        string name = child.name;
        if (name == null)
          continue;

        // dyn is static and built lazily on first use, so every ProfileBox shares one
        // name-to-category map.
        if (ProfileBox.dyn == null)
        {
          ProfileBox.dyn = new Dictionary<string, int>(j.SelectionStream.ShowForm(90992))
          {
            { j.PaneLoader.ShowForm(63935), j.SelectionStream.ShowForm(90996) },
            { j.PaneLoader.ShowForm(134655), j.SelectionStream.ShowForm(91000) },
            { j.PaneLoader.ShowForm(10034), j.SelectionStream.ShowForm(91004) },
            { j.PaneLoader.ShowForm(32967), j.SelectionStream.ShowForm(91008) },
            { j.PaneLoader.ShowForm(33851), j.SelectionStream.ShowForm(91012) }
          };
        }

        int categoryIdx;
        if (!ProfileBox.dyn.TryGetValue(name, out categoryIdx))
          continue;

        switch (categoryIdx)
        {
          case 0:
            this.dxi = child.GetComponent<UILabel>();
            break;
          case 1:
            this.dxj = child.GetComponent<UILabel>();
            break;
          case 2:
            this.dxk = child.GetComponent<UILabel>();
            break;
          case 3:
            // For this category the label sits on a grandchild; the null check keeps the first
            // grandchild that has one.
            for (int labelIdx = j.SelectionStream.ShowForm(91016); labelIdx < child.GetChildCount(); labelIdx += j.SelectionStream.ShowForm(91020))
            {
              if (this.dxl == null)
                this.dxl = child.GetChild(labelIdx).GetComponent<UILabel>();
            }
            break;
          case 4:
            for (int labelIdx = j.SelectionStream.ShowForm(91024); labelIdx < child.GetChildCount(); labelIdx += j.SelectionStream.ShowForm(91028))
            {
              if (this.dxm == null)
                this.dxm = child.GetChild(labelIdx).GetComponent<UILabel>();
            }
            break;
        }
      }
    }

    if (this.previousWrapper != null)
    {
      // The title joins captionCollection and valuesHeader; dxk keeps its earlier text when
      // sessionMap is null.
      this.dxi.text = this.captionCollection + this.valuesHeader;
      this.dxj.text = this.previousWrapper;
      this.dxl.text = this.uriMap;
      this.dxm.text = this.propStoreEnabled;
      if (this.sessionMap != null)
        this.dxk.text = this.sessionMap;
    }

    this.previousColor.SetActiveRecursively(j.SelectionStream.ShowForm(91036) != 0);
    this.previousColor.GetComponent<Animation>().Play();
    this.dwf.Play(j.PaneLoader.ShowForm(33589));
  }

  /// <summary>
  /// The popup closes for any button, but only the button named by the fixed key goes on. A
  /// versionCount equal to the special key opens the gotcha box instead of music selection; any
  /// other non-null value is stored in dxn first.
  /// </summary>
  private void BtnProc_MissionPopup(GameObject obj)
  {
    this.dvj.Close_Popup();
    if (obj.name == j.PaneLoader.ShowForm(32967))
    {
      if (this.versionCount != null)
      {
        if (this.versionCount == j.PaneLoader.ShowForm(82835))
        {
          this.OpenGotchaBox();
          return;
        }
        this.dxn = this.versionCount;
      }
      GlobalData.selectMusicMode = j.SelectionStream.ShowForm(91040);
      this.OpenSelectMusic(this.drs);
    }
  }

  private void OpenGotchaBox()
  {
    // Unity starts this coroutine by method name, so a method with that name must exist on this
    // component.
    this.StartCoroutine(j.PaneLoader.ShowForm(134676));
  }

  private void ShowPartBalloon()
  {
    // No balloon for a null, empty or reserved versionInstance, and no earlier balloon is hidden
    // in that case.
    if (this.versionInstance == null || this.versionInstance == string.Empty || this.versionInstance == j.PaneLoader.ShowForm(10996))
      return;

    GameObject gameObject1 = null;
    int num;

    // dwi caches one instance per versionInstance key, so each balloon is instantiated only once
    // per box.
    if (!this.dwi.TryGetValue(this.versionInstance, out gameObject1))
    {
      string loadResKey = null;
      if (this.dwj == null)
        this.dwj = new Dictionary<string, GameObject>();

      if (ProfileBox.dyo == null)
      {
        ProfileBox.dyo = new Dictionary<string, int>(j.SelectionStream.ShowForm(91044))
        {
          { j.PaneLoader.ShowForm(134717), j.SelectionStream.ShowForm(91048) },
          { j.PaneLoader.ShowForm(134726), j.SelectionStream.ShowForm(91052) },
          { j.PaneLoader.ShowForm(134735), j.SelectionStream.ShowForm(91056) }
        };
      }

      // The three fixed keys map to fixed resource paths; any other key asks
      // BlogSticker.GetPrefabPath and falls back to a default path when that returns null.
      if (!ProfileBox.dyo.TryGetValue(this.versionInstance, out num))
        num = -1;

      switch (num)
      {
        case 0:
          loadResKey = j.PaneLoader.ShowForm(134744);
          break;
        case 1:
          loadResKey = j.PaneLoader.ShowForm(134809);
          break;
        case 2:
          loadResKey = j.PaneLoader.ShowForm(134874);
          break;
        default:
          loadResKey = BlogSticker.GetPrefabPath(this.versionInstance);
          if (loadResKey == null)
            loadResKey = j.PaneLoader.ShowForm(134939);
          break;
      }

      if (loadResKey == null)
        return;

      GameObject gameObject2 = null;

      // dwj caches loaded prefabs by resource path, so each path is loaded from Resources only
      // once per box.
      if (!this.dwj.TryGetValue(loadResKey, out gameObject2))
      {
        gameObject2 = Resources.Load(loadResKey) as GameObject;
        this.dwj.Add(loadResKey, gameObject2);
      }

      gameObject1 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
      // The instance is named after its key so the loop below can find it by child name.
      gameObject1.name = this.versionInstance;
      gameObject1.transform.parent = this.urlCollection.transform;
      gameObject1.transform.localPosition = Vector3.zero;
      gameObject1.transform.localScale = Vector3.one;
      this.dwi.Add(this.versionInstance, gameObject1);
    }

    // Exactly the children named versionInstance get the active flag; every other balloon under
    // urlCollection gets the other one.
    for (int index = j.SelectionStream.ShowForm(91060); index < this.urlCollection.transform.GetChildCount(); index += j.SelectionStream.ShowForm(91072))
    {
      Transform child = this.urlCollection.transform.GetChild(index);
      if (child.name == this.versionInstance)
        child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91064) != 0);
      else
        child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91068) != 0);
    }

    // dyp has the same keys as dyo but selects base offsets instead of resource paths.
    if (ProfileBox.dyp == null)
    {
      ProfileBox.dyp = new Dictionary<string, int>(j.SelectionStream.ShowForm(91076))
      {
        { j.PaneLoader.ShowForm(134717), j.SelectionStream.ShowForm(91080) },
        { j.PaneLoader.ShowForm(134726), j.SelectionStream.ShowForm(91084) },
        { j.PaneLoader.ShowForm(134735), j.SelectionStream.ShowForm(91088) }
      };
    }

    if (!ProfileBox.dyp.TryGetValue(this.versionInstance, out num))
      num = -1;

    switch (num)
    {
      case 0:
        this.dtp = new Vector3(j.SelectionStream.gpp(91092), j.SelectionStream.gpp(91096), j.SelectionStream.gpp(91100));
        break;
      case 1:
        this.dtp = new Vector3(j.SelectionStream.gpp(91104), j.SelectionStream.gpp(91108), j.SelectionStream.gpp(91112));
        break;
      case 2:
        this.dtp = new Vector3(j.SelectionStream.gpp(91116), j.SelectionStream.gpp(91120), j.SelectionStream.gpp(91124));
        break;
      default:
        // For sticker balloons, the sticker's own InitStickerPosition is added to the default
        // offset.
        this.dtp = new Vector3(j.SelectionStream.gpp(91128), j.SelectionStream.gpp(91132), j.SelectionStream.gpp(91136));
        if (gameObject1 != null)
        {
          BlogSticker sticker = gameObject1.GetComponent<BlogSticker>();
          if (sticker != null)
            this.dtp += sticker.InitStickerPosition();
        }
        break;
    }

    // dtp is kept as the base offset that UpdateBalloonPosition recomputes from.
    this.urlCollection.transform.localPosition = this.dtp;
  }

  private void HidePartBalloon()
  {
    // Stops each balloon's animation before setting its active flag, covering every child and not
    // just the shown one.
    for (int index = j.SelectionStream.ShowForm(91140); index < this.urlCollection.transform.GetChildCount(); index += j.SelectionStream.ShowForm(91148))
    {
      Transform child = this.urlCollection.transform.GetChild(index);
      child.animation.Stop();
      child.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91144) != 0);
    }
  }

  /// <summary>
  /// 좌표를 갱신한다.
  /// </summary>
  private void UpdateBalloonPosition()
  {
    if (this.dwk == null || !this.urlCollection.active)
      return;
    float time = j.SelectionStream.gpp(91152);
    Vector2 anchorPos = this.dwk.transform.position;
    // Result x = dtp.x − factor·dry scale + (dwk.x − dxq.x)·time; e.g. dtp.x 10, factor 5, scale
    // 2, dwk.x 3, dxq.x 1, time 4 gives 8. Without dxq the dwk term alone is scaled; z stays
    // dtp.z.
    Vector2 offset = new Vector2(this.dtp.x - j.SelectionStream.gpp(91156) * this.dry.transform.localScale.x, this.dtp.y + j.SelectionStream.gpp(91160));

    if (this.dxq != null)
      offset -= (Vector2)this.dxq.transform.position * time;

    this.urlCollection.transform.localPosition = new Vector3(offset.x + anchorPos.x * time, offset.y + anchorPos.y * time, this.dtp.z);
  }

  private void ShowWishItem()
  {
    // Does nothing while the panel is already active.
    if (this.dtk.active)
      return;
    // In the poster case, the poster panel is shown with the slots hidden only once the texture
    // exists; otherwise a texture load is requested.
    if (this.drv.dataCount != null)
    {
      if (this.dto.mainTexture != null)
      {
        this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(91164) != 0);
        this.dtk.transform.localPosition = new Vector3(j.SelectionStream.gpp(91168), j.SelectionStream.gpp(91172), j.SelectionStream.gpp(91176));
        this.dtn.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91180) != 0);

        for (int index = j.SelectionStream.ShowForm(91184); index < j.SelectionStream.ShowForm(91196); index += j.SelectionStream.ShowForm(91192))
          this.dtl[index].gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91188) != 0);
      }
      else
        this.dvg.LoadPosterTexture(this.drv, this.drs);
      return;
    }
    // The panel is shown when any of the three checked dtm entries is above the threshold; slots
    // whose dtm entry is 0 get their own flag.
    if (this.dtm[j.SelectionStream.ShowForm(91200)] > j.SelectionStream.ShowForm(91204) || this.dtm[j.SelectionStream.ShowForm(91208)] > j.SelectionStream.ShowForm(91212) || this.dtm[j.SelectionStream.ShowForm(91216)] > j.SelectionStream.ShowForm(91220))
    {
      this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(91224) != 0);
      this.dtk.transform.localPosition = new Vector3(j.SelectionStream.gpp(91228), j.SelectionStream.gpp(91232), j.SelectionStream.gpp(91236));

      for (int index = j.SelectionStream.ShowForm(91240); index < j.SelectionStream.ShowForm(91252); index += j.SelectionStream.ShowForm(91248))
      {
        if (this.dtm[index] == 0)
          this.dtl[index].gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91244) != 0);
      }

      this.dtn.gameObject.SetActiveRecursively(j.SelectionStream.ShowForm(91256) != 0);
    }
    else if (this.dtk.active)
      this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(91260) != 0);

    // Wish-item results that are still pending are handled right after the panel is shown.
    if (this.dwb != null && this.dwb.resWishItem.Count > j.SelectionStream.ShowForm(91264))
      this.BtnProc_CompWishItem();
  }

  private void HideWishItem()
  {
    this.dtk.SetActiveRecursively(j.SelectionStream.ShowForm(91268) != 0);
  }

  /// <summary>
  /// Closes the popup, then returns unless results are pending and some checked slot holds an id
  /// above the threshold. Each slot whose id is found in resWishItem is passed to DestroyWishItem
  /// with a running sttNum, its dtm entry is reset and drs is removed from dwh.
  /// </summary>
  private void BtnProc_CompWishItem()
  {
    this.dvj.Close_Popup();
    if (this.dwb == null || this.dwb.resWishItem.Count <= j.SelectionStream.ShowForm(91272) || this.dtm[j.SelectionStream.ShowForm(91276)] <= j.SelectionStream.ShowForm(91280) && this.dtm[j.SelectionStream.ShowForm(91284)] <= j.SelectionStream.ShowForm(91288) && this.dtm[j.SelectionStream.ShowForm(91292)] <= j.SelectionStream.ShowForm(91296))
      return;

    int sttNum = j.SelectionStream.ShowForm(91300);

    for (int splitIdx = j.SelectionStream.ShowForm(91304); splitIdx < j.SelectionStream.ShowForm(91332); splitIdx += j.SelectionStream.ShowForm(91328))
    {
      if (this.dtm[splitIdx] > j.SelectionStream.ShowForm(91308))
      {
        for (int itemIdx = j.SelectionStream.ShowForm(91312);
          itemIdx < this.dwb.resWishItem.Count;
          itemIdx += j.SelectionStream.ShowForm(91324))
        {
          int itemVal = this.dwb.resWishItem[itemIdx];
          if (itemVal == this.dtm[splitIdx])
          {
            this.DestroyWishItem(splitIdx, sttNum);
            sttNum += j.SelectionStream.ShowForm(91316);
            this.dtm[splitIdx] = j.SelectionStream.ShowForm(91320);

            if (this.dwh.ContainsKey(this.drs))
              this.dwh.Remove(this.drs);
          }

        }
      }
    }
    // The results are cleared so a later ShowWishItem does not handle them again.
    this.dwb.resWishItem.Clear();
  }
}
