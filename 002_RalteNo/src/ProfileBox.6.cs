using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 참가자 프로파일 박스
/// </summary>
public partial class ProfileBox : MonoBehaviour
{
  /// <summary>
  /// Fills every profile field from the cached member data. Portrait, badges, wish items and popups
  /// are also started here, so this should run only once that data is loaded.
  /// </summary>
  private void SetProfileLabelText()
  {
    string quantityText;
    this.SetProfileText(GetNGUILocalizedText(93643), this.GetProfileText_NodeStyle(this.pathInstance));
    this.SetProfileText(GetNGUILocalizedText(93688), this.GetProfileText_NodeIdeal(this.nextUri));
    this.SetProfileText(GetNGUILocalizedText(134052), this.nameCount, new Vector3(GetSWF_MoveValue(90620), GetSWF_MoveValue(90624), GetSWF_MoveValue(90628)), GetSWF_MoveMode(90632));
    this.SetProfileText(GetNGUILocalizedText(134093), this.nameCount, new Vector3(GetSWF_MoveValue(90636), GetSWF_MoveValue(90640), GetSWF_MoveValue(90644)), GetSWF_MoveMode(90648));
    // int.Parse throws if childLock is null or not an integer, and then none of the fields below
    // get set.
    quantityText = GetNGUILocalizedText(41714) + GlobalData.VIRUS_QUANTITY_PRIME_D.CalQuantity(int.Parse(this.childLock));
    this.SetProfileText(GetNGUILocalizedText(134134), quantityText, Vector3.zero, GetSWF_MoveMode(90652));
    this.SetProfileText(GetNGUILocalizedText(134179), quantityText, Vector3.zero, GetSWF_MoveMode(90656));
    this.SetProfileSub(GetSWF_MoveMode(90660) != 0);
    UILabel label = null;
    UISlicedSprite sprite = null;

    // Keeps the first UILabel and the first UISlicedSprite found among dtj's children. The code
    // below needs both to exist.
    for (int index = GetSWF_MoveMode(90664); index < this.dtj.transform.GetChildCount(); index += GetSWF_MoveMode(90668))
    {
      Transform child = this.dtj.transform.GetChild(index);
      if (label == null)
        label = child.GetComponent<UILabel>();
      if (sprite == null)
        sprite = child.GetComponent<UISlicedSprite>();
    }

    if (this.queryInstance.Length > GetSWF_MoveMode(90672))
    {
      // Printed width of the text, scaled by the label's local x scale, so it is in the same units
      // as the sprite's localScale.
      int num = (int)(label.font.CalculatePrintedSize(this.queryInstance, label.supportEncoding, label.symbolStyle).x * label.transform.localScale.x);

      // Narrow text stretches the backing sprite to the text width plus a margin. Wider text uses
      // a fixed size.
      if (num < GetSWF_MoveMode(90676))
      {
        sprite.transform.localScale =
          new Vector3(
            GetSWF_MoveMode(90680) + num,
            GetSWF_MoveValue(90684),
            GetSWF_MoveValue(90688));
      }
      else
      {
        sprite.transform.localScale =
          new Vector3(
            GetSWF_MoveValue(90692),
            GetSWF_MoveValue(90696),
            GetSWF_MoveValue(90700));
      }

      label.text = this.queryInstance;
      label.enabled = GetSWF_MoveMode(90704) != 0;
      sprite.enabled = GetSWF_MoveMode(90708) != 0;
    }
    else
    {
      label.enabled = GetSWF_MoveMode(90712) != 0;
      sprite.enabled = GetSWF_MoveMode(90716) != 0;
    }

    this.SetProfileText(GetNGUILocalizedText(93872), GlobalData.FormatNode(this.nextOutput, GetSWF_MoveMode(90720) != 0));
    this.SetProfileText(GetNGUILocalizedText(134224), this.captionCollection, Vector3.zero, GetSWF_MoveMode(90724));
    this.SetProfileText(GetNGUILocalizedText(134275), this.captionCollection, Vector3.zero, GetSWF_MoveMode(90728));
    this.SetLabel_LevelSex(this.nextQuery);

    if (this.propStoreToken != null)
    {
      this.previousData.SetActiveRecursively(GetSWF_MoveMode(90732) != 0);
      this.SetVisitBox(this.propStoreToken, this.queryToken);
    }

    // The birth-sign icon in dur is only set up when SetFavoriteInfo returns false. When favourite
    // info is shown, that method sets dur itself.
    if (!this.SetFavoriteInfo(this.parentOptions, this.reasonDisposed))
    {
      int birthSign = this.GetBirthSign(this.nextOutput);
      // The sprite name is a prefix followed by the birth sign formatted with a format string, so
      // the numbering must match the atlas sprite names.
      this.dur.spriteName = GetNGUILocalizedText(55620) + birthSign.ToString(GetNGUILocalizedText(37840));
      float width = this.dur.sprite.inner.width * GetSWF_MoveValue(90736);
      float height = this.dur.sprite.inner.height * GetSWF_MoveValue(90740);
      this.dur.transform.localScale = new Vector3(width, height, GetSWF_MoveValue(90744));
      this.dur.enabled = GetSWF_MoveMode(90748) != 0;
      this.SetFadeOnColor(this.dur.gameObject, GetSWF_MoveValue(90752));
    }

    this.dug.SetPortrait(this.drt, this.dva.gameObject, GetNGUILocalizedText(12805) + this.queryCache);

    if (this.lockID != null)
    {
      // int.Parse throws on non-numeric input. Any value other than 0 to 3 falls through to the
      // default badge sprite.
      switch (int.Parse(this.lockID))
      {
        case 0:
          this.duv.enabled = GetSWF_MoveMode(90756) != 0;
          break;
        case 1:
          this.duv.spriteName = GetNGUILocalizedText(134334);
          this.duv.enabled = GetSWF_MoveMode(90760) != 0;
          break;
        case 2:
          this.duv.spriteName = GetNGUILocalizedText(134389);
          this.duv.enabled = GetSWF_MoveMode(90764) != 0;
          break;
        case 3:
          this.duv.spriteName = GetNGUILocalizedText(134444);
          this.duv.enabled = GetSWF_MoveMode(90768) != 0;
          break;
        default:
          this.duv.spriteName = GetNGUILocalizedText(134499);
          this.duv.enabled = GetSWF_MoveMode(90772) != 0;
          break;
      }

      // Plays only when the badge ended up enabled. The badge's parent must carry an Animation
      // component.
      if (this.duv.enabled)
        this.duv.transform.parent.GetComponent<Animation>().Play();
    }

    if (this.variableDisposed != null)
    {
      if (this.dui == GetSWF_MoveValue(90776) && !this.dvf.isBoardOpened)
        this.SetTextureBackground();
    }

    this.dwr = GetSWF_MoveMode(90780) != 0;
    // dwq is chosen one way when nextContainer matches that text or drs is a friend, and the other
    // way otherwise. It decides below between the message and the present memo.
    if (this.nextContainer == GetNGUILocalizedText(15538) || GlobalData.IsFriend(this.drs))
      this.dwq = GetSWF_MoveMode(90784) != 0;
    else
      this.dwq = GetSWF_MoveMode(90788) != 0;

    if (this.dwv)
    {
      this.Avata3D_Begin();
      this.dtj.SetActiveRecursively(GetSWF_MoveMode(90792) != 0);
    }
    else
    {
      this.dtj.SetActiveRecursively(GetSWF_MoveMode(90796) != 0);
    }

    if (this.dve != null && this.dve.namesCache != null)
    {
      // namesCache is cleared once it matches this profile, so the message or present memo appears
      // only once for that pending entry.
      if (this.dve.namesCache == this.drs)
      {
        this.dve.namesCache = null;
        if (!this.dwq)
          this.dvj.SetMessage(GlobalData.textDescTable.GetTextDesc((TextDescInfo)GetSWF_MoveMode(90800)), GetSWF_MoveValue(90804));
        else
          this.ShowPresentMemo();
      }
    }

    if (this.drv.dataCount != null)
    {
      if (this.dwv)
      {
        this.dtk.SetActiveRecursively(GetSWF_MoveMode(90808) != 0);
        this.dvg.LoadPosterTexture(this.drv, this.drs);
      }
      else
      {
        this.dtk.SetActiveRecursively(GetSWF_MoveMode(90812) != 0);
      }
    }
    else if (this.reasonInstance != null && this.reasonInstance != string.Empty && !GlobalData.hideWishItem)
    {
      // Wish items are read as fixed-width numeric chunks of reasonInstance, and the length is
      // capped. Substring throws if a chunk would run past the end of the string, so the string
      // length must fit the chunk width.
      int length1 = this.reasonInstance.Length;

      if (length1 > GetSWF_MoveMode(90816))
        length1 = GetSWF_MoveMode(90820);

      int num = GetSWF_MoveMode(90824);

      for (int index = GetSWF_MoveMode(90828); index < length1; index += GetSWF_MoveMode(90876))
      {
        string s = this.reasonInstance.Substring(index, GetSWF_MoveMode(90832));

        int result;
        // A chunk that does not parse is skipped and does not take a slot, so later items move up
        // into earlier slots.
        if (!int.TryParse(s, out result))
          continue;

        int index1 = GetSWF_MoveMode(90836);

        // Every child under the slot's group is given the item texture and tinted white. Sprites
        // and labels that are missing are simply skipped.
        while (index1 < this.dtl[num].GetChild(GetSWF_MoveMode(90868)).GetChildCount())
        {
          UITexture component1 = this.dtl[num].GetChild(GetSWF_MoveMode(90840)).GetChild(index1).GetComponent<UITexture>();
          UISlicedSprite component2 = this.dtl[num].GetChild(GetSWF_MoveMode(90844)).GetChild(index1).GetComponent<UISlicedSprite>();
          UISprite component3 = this.dtl[num].GetChild(GetSWF_MoveMode(90848)).GetChild(index1).GetComponent<UISprite>();

          if (component1 != null)
          {
            component1.mainTexture = GlobalData.GetVertex(result);
            component1.color = Color.white;
            component1.enabled = GetSWF_MoveMode(90852) != 0;
          }

          if (component2 != null)
          {
            component2.color = Color.white;
            component2.enabled = GetSWF_MoveMode(90856) != 0;
          }

          if (component3 != null)
          {
            component3.color = Color.white;
            component3.enabled = GetSWF_MoveMode(90860) != 0;
          }

          index1 += GetSWF_MoveMode(90864);
        }
        // dtm keeps the item id shown in each slot. ShowWishItem and BtnProc_CompWishItem compare
        // against it later, and 0 means empty.
        this.dtm[num] = result;
        num += GetSWF_MoveMode(90872);
      }

      if (this.dwv)
      {
        this.dtk.SetActiveRecursively(GetSWF_MoveMode(90880) != 0);
        this.ShowPartBalloon();
        // Unused slots are hidden and reset so later checks treat them as empty.
        for (int index = num; index < GetSWF_MoveMode(90896); index += GetSWF_MoveMode(90892))
        {
          this.dtl[index].gameObject.SetActiveRecursively(GetSWF_MoveMode(90884) != 0);
          this.dtm[index] = GetSWF_MoveMode(90888);
        }
        this.dtn.gameObject.SetActiveRecursively(GetSWF_MoveMode(90900) != 0);
      }
      else
      {
        this.dtk.SetActiveRecursively(GetSWF_MoveMode(90904) != 0);
        this.HidePartBalloon();
      }
      this.dtk.animation.Play();
    }
    else
    {
      this.dtk.SetActiveRecursively(GetSWF_MoveMode(90908) != 0);
    }

    // Clears any value left from a previous mission choice. BtnProc_MissionPopup sets it again.
    this.dxn = null;
    if (this.dwv)
    {
      if (GlobalData.IsValidCaptionIndex(this.captionCollection))
      {
        if (this.previousWrapper != null)
        {
          this.ShowNpcMission();
        }
        else if (this.valuesHeader != null)
        {
          this.dvj.OpenShortTimePopup(this.valuesHeader, GlobalData.textDescTable.GetTextDesc((TextDescInfo)GetSWF_MoveMode(90912)), null, null, null);
          this.dvj.SetPopupBack((ShortTimeMessage.eMSGBACK)GetSWF_MoveMode(90916));
        }
      }
    }
    // presentClothIndex is reset after the box opens, so the same present is shown only once.
    if (this.dve != null && this.dve.presentClothIndex > GetSWF_MoveMode(90920))
    {
      this.dxp = this.dve.presentClothIndex;
      this.ShowPresentClothBox();
      this.dve.presentClothIndex = GetSWF_MoveMode(90924);
    }
    // The voice plays only on someone else's profile, and only when that profile matches the voice
    // master of the current item image.
    if (GlobalData.myProfile.idPosition != this.drs)
    {
      if (GeneralItemTable.GetVoiceMaster(GlobalData.mITEM_IMAGE) == this.drs)
        GlobalMusicManager.instance.OpenVoiceRnd((eVOICE)GetSWF_MoveMode(90928), GetSWF_MoveMode(90932), GetSWF_MoveValue(90936));
    }
  }

  /// <summary>
  /// Shows or hides the favourite labels under childTimer. The child with the matching name gets
  /// tok and the others get txt. The caller uses the return value to decide whether to set up the
  /// birth-sign icon.
  /// </summary>
  private bool SetFavoriteInfo(string tok, string txt)
  {
    List<Transform> transformList = new List<Transform>();
    for (int index = GetSWF_MoveMode(90940); index < this.childTimer.transform.GetChildCount(); index += GetSWF_MoveMode(90944))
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
            component1.text = current.name == GetNGUILocalizedText(134562) ? tok : txt;
            component1.enabled = GetSWF_MoveMode(90948) != 0;
          }
          else if (component2 != null)
            component2.enabled = GetSWF_MoveMode(90952) != 0;
        }
      }

      this.dur.enabled = GetSWF_MoveMode(90956) != 0;
      return GetSWF_MoveMode(90960) != 0;
    }
    using (enumerator = transformList.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        Transform current = enumerator.Current;
        component1 = current.GetComponent<UILabel>();
        component2 = current.GetComponent<UISlicedSprite>();
        if (component1 != null)
          component1.enabled = GetSWF_MoveMode(90964) != 0;
        else if (component2 != null)
          component2.enabled = GetSWF_MoveMode(90968) != 0;
      }
    }
    this.dur.enabled = GetSWF_MoveMode(90972) != 0;
    return GetSWF_MoveMode(90976) != 0;
  }

  /// <summary>
  /// The popup is built on first use and its labels are cached in fields, so later calls only
  /// refresh the text.
  /// </summary>
  private void ShowNpcMission()
  {
    this.dvj.InActivePopupBox();
    this.dvj.idPosition.active = GetSWF_MoveMode(90980) != 0;
    this.dvj.dataCount.active = GetSWF_MoveMode(90984) != 0;
    if (this.previousColor == null)
    {
      this.previousColor =
        this.dvj.Add_ShortTimePrefab(
          GetNGUILocalizedText(134589),
          this.gameObject,
          GetNGUILocalizedText(134614),
          out this.dyh);

      for (int childIdx = GetSWF_MoveMode(90988); childIdx < this.previousColor.transform.GetChildCount(); childIdx += GetSWF_MoveMode(91032))
      {
        Transform child = this.previousColor.transform.GetChild(childIdx);
        string name = child.name;
        if (name == null)
          continue;

        // The name-to-category table is static and built once, then shared by all instances.
        if (ProfileBox.dyn == null)
        {
          ProfileBox.dyn = new Dictionary<string, int>(GetSWF_MoveMode(90992))
          {
            { GetNGUILocalizedText(63935), GetSWF_MoveMode(90996) },
            { GetNGUILocalizedText(134655), GetSWF_MoveMode(91000) },
            { GetNGUILocalizedText(10034), GetSWF_MoveMode(91004) },
            { GetNGUILocalizedText(32967), GetSWF_MoveMode(91008) },
            { GetNGUILocalizedText(33851), GetSWF_MoveMode(91012) }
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
            // Only the first UILabel under this child is kept.
            for (int labelIdx = GetSWF_MoveMode(91016); labelIdx < child.GetChildCount(); labelIdx += GetSWF_MoveMode(91020))
            {
              if (this.dxl == null)
                this.dxl = child.GetChild(labelIdx).GetComponent<UILabel>();
            }
            break;
          case 4:
            for (int labelIdx = GetSWF_MoveMode(91024); labelIdx < child.GetChildCount(); labelIdx += GetSWF_MoveMode(91028))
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
      // The labels are filled only when mission text exists. dxk keeps its earlier text when
      // sessionMap is null.
      this.dxi.text = this.captionCollection + this.valuesHeader;
      this.dxj.text = this.previousWrapper;
      this.dxl.text = this.uriMap;
      this.dxm.text = this.propStoreEnabled;
      if (this.sessionMap != null)
        this.dxk.text = this.sessionMap;
    }

    this.previousColor.SetActiveRecursively(GetSWF_MoveMode(91036) != 0);
    this.previousColor.GetComponent<Animation>().Play();
    this.dwf.Play(GetNGUILocalizedText(33589));
  }

  /// <summary>
  /// The popup is closed first. One special versionCount value opens the gotcha box and skips music
  /// selection. Any other value is kept in dxn before music selection opens.
  /// </summary>
  private void BtnProc_MissionPopup(GameObject obj)
  {
    this.dvj.Close_Popup();
    if (obj.name == GetNGUILocalizedText(32967))
    {
      if (this.versionCount != null)
      {
        if (this.versionCount == GetNGUILocalizedText(82835))
        {
          this.OpenGotchaBox();
          return;
        }
        this.dxn = this.versionCount;
      }
      GlobalData.selectMusicMode = GetSWF_MoveMode(91040);
      this.OpenSelectMusic(this.drs);
    }
  }

  private void OpenGotchaBox()
  {
    // StartCoroutine by name needs a coroutine method with that name on this component.
    this.StartCoroutine(GetNGUILocalizedText(134676));
  }

  /// <summary>
  /// Instances are cached per balloon name in dwi and loaded prefabs per resource path in dwj, so
  /// each prefab is loaded and instantiated only once.
  /// </summary>
  private void ShowPartBalloon()
  {
    // A null or empty name, or one matching that text, shows no balloon.
    if (this.versionInstance == null || this.versionInstance == string.Empty || this.versionInstance == GetNGUILocalizedText(10996))
      return;

    GameObject gameObject1 = null;
    int num;

    if (!this.dwi.TryGetValue(this.versionInstance, out gameObject1))
    {
      string loadResKey = null;
      if (this.dwj == null)
        this.dwj = new Dictionary<string, GameObject>();

      if (ProfileBox.dyo == null)
      {
        ProfileBox.dyo = new Dictionary<string, int>(GetSWF_MoveMode(91044))
        {
          { GetNGUILocalizedText(134717), GetSWF_MoveMode(91048) },
          { GetNGUILocalizedText(134726), GetSWF_MoveMode(91052) },
          { GetNGUILocalizedText(134735), GetSWF_MoveMode(91056) }
        };
      }

      if (!ProfileBox.dyo.TryGetValue(this.versionInstance, out num))
        num = -1;

      switch (num)
      {
        case 0:
          loadResKey = GetNGUILocalizedText(134744);
          break;
        case 1:
          loadResKey = GetNGUILocalizedText(134809);
          break;
        case 2:
          loadResKey = GetNGUILocalizedText(134874);
          break;
        default:
          // Other names are treated as sticker ids. If no prefab path is found, a fallback
          // resource is used.
          loadResKey = BlogSticker.GetPrefabPath(this.versionInstance);
          if (loadResKey == null)
            loadResKey = GetNGUILocalizedText(134939);
          break;
      }

      if (loadResKey == null)
        return;

      GameObject gameObject2 = null;

      if (!this.dwj.TryGetValue(loadResKey, out gameObject2))
      {
        gameObject2 = Resources.Load(loadResKey) as GameObject;
        this.dwj.Add(loadResKey, gameObject2);
      }

      gameObject1 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
      gameObject1.name = this.versionInstance;
      gameObject1.transform.parent = this.urlCollection.transform;
      gameObject1.transform.localPosition = Vector3.zero;
      gameObject1.transform.localScale = Vector3.one;
      this.dwi.Add(this.versionInstance, gameObject1);
    }

    // Only the child whose name matches the current balloon stays active. The instance was named
    // that way when it was created.
    for (int index = GetSWF_MoveMode(91060); index < this.urlCollection.transform.GetChildCount(); index += GetSWF_MoveMode(91072))
    {
      Transform child = this.urlCollection.transform.GetChild(index);
      if (child.name == this.versionInstance)
        child.gameObject.SetActiveRecursively(GetSWF_MoveMode(91064) != 0);
      else
        child.gameObject.SetActiveRecursively(GetSWF_MoveMode(91068) != 0);
    }

    // Same keys as dyo but a separate table. This one maps to the position case.
    if (ProfileBox.dyp == null)
    {
      ProfileBox.dyp = new Dictionary<string, int>(GetSWF_MoveMode(91076))
      {
        { GetNGUILocalizedText(134717), GetSWF_MoveMode(91080) },
        { GetNGUILocalizedText(134726), GetSWF_MoveMode(91084) },
        { GetNGUILocalizedText(134735), GetSWF_MoveMode(91088) }
      };
    }

    if (!ProfileBox.dyp.TryGetValue(this.versionInstance, out num))
      num = -1;

    switch (num)
    {
      case 0:
        this.dtp = new Vector3(GetSWF_MoveValue(91092), GetSWF_MoveValue(91096), GetSWF_MoveValue(91100));
        break;
      case 1:
        this.dtp = new Vector3(GetSWF_MoveValue(91104), GetSWF_MoveValue(91108), GetSWF_MoveValue(91112));
        break;
      case 2:
        this.dtp = new Vector3(GetSWF_MoveValue(91116), GetSWF_MoveValue(91120), GetSWF_MoveValue(91124));
        break;
      default:
        this.dtp = new Vector3(GetSWF_MoveValue(91128), GetSWF_MoveValue(91132), GetSWF_MoveValue(91136));
        // Sticker balloons add their own start offset to the default position.
        if (gameObject1 != null)
        {
          BlogSticker sticker = gameObject1.GetComponent<BlogSticker>();
          if (sticker != null)
            this.dtp += sticker.InitStickerPosition();
        }
        break;
    }

    this.urlCollection.transform.localPosition = this.dtp;
  }

  private void HidePartBalloon()
  {
    for (int index = GetSWF_MoveMode(91140); index < this.urlCollection.transform.GetChildCount(); index += GetSWF_MoveMode(91148))
    {
      Transform child = this.urlCollection.transform.GetChild(index);
      child.animation.Stop();
      child.gameObject.SetActiveRecursively(GetSWF_MoveMode(91144) != 0);
    }
  }

  /// <summary>
  /// 좌표를 갱신한다.
  /// </summary>
  private void UpdateBalloonPosition()
  {
    // Does nothing without an anchor or while the balloons are hidden.
    if (this.dwk == null || !this.urlCollection.active)
      return;
    float time = GetSWF_MoveValue(91152);
    Vector2 anchorPos = this.dwk.transform.position;
    // The x offset is scaled by dry's local x scale. The anchor's world position is weighted by
    // the factor, and dxq's world position, when present, is subtracted with the same weight.
    Vector2 offset = new Vector2(this.dtp.x - GetSWF_MoveValue(91156) * this.dry.transform.localScale.x, this.dtp.y + GetSWF_MoveValue(91160));

    if (this.dxq != null)
      offset -= (Vector2)this.dxq.transform.position * time;

    this.urlCollection.transform.localPosition = new Vector3(offset.x + anchorPos.x * time, offset.y + anchorPos.y * time, this.dtp.z);
  }

  /// <summary>
  /// Returns at once if the wish panel is already showing. A poster profile loads its texture first
  /// when none is set yet.
  /// </summary>
  private void ShowWishItem()
  {
    if (this.dtk.active)
      return;
    if (this.drv.dataCount != null)
    {
      if (this.dto.mainTexture != null)
      {
        this.dtk.SetActiveRecursively(GetSWF_MoveMode(91164) != 0);
        this.dtk.transform.localPosition = new Vector3(GetSWF_MoveValue(91168), GetSWF_MoveValue(91172), GetSWF_MoveValue(91176));
        this.dtn.gameObject.SetActiveRecursively(GetSWF_MoveMode(91180) != 0);

        for (int index = GetSWF_MoveMode(91184); index < GetSWF_MoveMode(91196); index += GetSWF_MoveMode(91192))
          this.dtl[index].gameObject.SetActiveRecursively(GetSWF_MoveMode(91188) != 0);
      }
      else
        this.dvg.LoadPosterTexture(this.drv, this.drs);
      return;
    }
    // The panel is shown when any of the first three slots holds an item. Empty slots, with a
    // value of 0, are hidden.
    if (this.dtm[GetSWF_MoveMode(91200)] > GetSWF_MoveMode(91204) || this.dtm[GetSWF_MoveMode(91208)] > GetSWF_MoveMode(91212) || this.dtm[GetSWF_MoveMode(91216)] > GetSWF_MoveMode(91220))
    {
      this.dtk.SetActiveRecursively(GetSWF_MoveMode(91224) != 0);
      this.dtk.transform.localPosition = new Vector3(GetSWF_MoveValue(91228), GetSWF_MoveValue(91232), GetSWF_MoveValue(91236));

      for (int index = GetSWF_MoveMode(91240); index < GetSWF_MoveMode(91252); index += GetSWF_MoveMode(91248))
      {
        if (this.dtm[index] == 0)
          this.dtl[index].gameObject.SetActiveRecursively(GetSWF_MoveMode(91244) != 0);
      }

      this.dtn.gameObject.SetActiveRecursively(GetSWF_MoveMode(91256) != 0);
    }
    else if (this.dtk.active)
      this.dtk.SetActiveRecursively(GetSWF_MoveMode(91260) != 0);

    // Pending completed wish items are handled as soon as the panel is shown.
    if (this.dwb != null && this.dwb.resWishItem.Count > GetSWF_MoveMode(91264))
      this.BtnProc_CompWishItem();
  }

  private void HideWishItem()
  {
    this.dtk.SetActiveRecursively(GetSWF_MoveMode(91268) != 0);
  }

  private void BtnProc_CompWishItem()
  {
    this.dvj.Close_Popup();
    // && binds tighter than ||, so this returns when there are no results, or when none of the
    // three slots holds an item.
    if (this.dwb == null || this.dwb.resWishItem.Count <= GetSWF_MoveMode(91272) || this.dtm[GetSWF_MoveMode(91276)] <= GetSWF_MoveMode(91280) && this.dtm[GetSWF_MoveMode(91284)] <= GetSWF_MoveMode(91288) && this.dtm[GetSWF_MoveMode(91292)] <= GetSWF_MoveMode(91296))
      return;

    int sttNum = GetSWF_MoveMode(91300);

    for (int splitIdx = GetSWF_MoveMode(91304); splitIdx < GetSWF_MoveMode(91332); splitIdx += GetSWF_MoveMode(91328))
    {
      if (this.dtm[splitIdx] > GetSWF_MoveMode(91308))
      {
        for (int itemIdx = GetSWF_MoveMode(91312);
          itemIdx < this.dwb.resWishItem.Count;
          itemIdx += GetSWF_MoveMode(91324))
        {
          int itemVal = this.dwb.resWishItem[itemIdx];
          if (itemVal == this.dtm[splitIdx])
          {
            // Each matched slot is destroyed with an increasing sequence number and then marked
            // empty. drs is removed from dwh.
            this.DestroyWishItem(splitIdx, sttNum);
            sttNum += GetSWF_MoveMode(91316);
            this.dtm[splitIdx] = GetSWF_MoveMode(91320);

            if (this.dwh.ContainsKey(this.drs))
              this.dwh.Remove(this.drs);
          }

        }
      }
    }
    // Results are cleared so the same items are not handled twice.
    this.dwb.resWishItem.Clear();
  }
}
