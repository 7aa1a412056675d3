/*
 * Scales NGUI sprites so their local x/y scale equals the inner width and height of their atlas
 * sprite, and moves or rescales named children for the localized layout. The Resize overloads do
 * the scaling. ResizeChild, Resize_IconsPanel and Resize_ItemPartsIcon first find targets by exact
 * name through GetChild, then hand them to Resize. The Relocation methods do nothing unless
 * GlobalData.isLocalized is set. When it is, they walk the direct children of a given or found
 * root and apply hard-coded positions, scales or sprite changes by child name.
 */
using UnityEngine;
using System.Collections.Generic;

public class gsImage
{
  #region 缩放专用
  public static void Resize(UISlicedSprite us)
  {
    // Only x and y are replaced and z keeps its old value; an inner rect of 64x32 gives localScale
    // (64, 32, z).
    Vector3 scale = us.transform.localScale;
    scale.x = us.sprite.inner.width;
    scale.y = us.sprite.inner.height;
    us.transform.localScale = scale;
  }

  public static void Resize(UISprite us)
  {
    Vector3 scale = us.transform.localScale;
    scale.x = us.sprite.inner.width;
    scale.y = us.sprite.inner.height;
    us.transform.localScale = scale;
  }

  public static void Resize(UISprite us, float scale)
  {
    Vector3 tscale = us.transform.localScale;
    // The factor applies to both axes: inner 64x32 with scale 0.5 gives (32, 16, z).
    tscale.x = us.sprite.inner.width * scale;
    tscale.y = us.sprite.inner.height * scale;
    us.transform.localScale = tscale;
  }

  public static void ResizeChild(Transform trans, string name)
  {
    // Nothing happens when no direct child has this name or when the child has no UISprite.
    Transform t = GetChild(trans, name);
    if (t != null)
    {
      UISprite us = t.GetComponent<UISprite>();
      if (us != null)
      {
        Resize(us);
      }
    }
  }

  public static void ResizeChild(Transform trans, string name, string spriteName)
  {
    Transform t = GetChild(trans, name);
    if (t != null)
    {
      UISprite us = t.GetComponent<UISprite>();
      if (us != null)
      {
        // The new sprite name is set before Resize, so the scale follows the new sprite's inner
        // size.
        us.spriteName = spriteName;
        Resize(us);
      }
    }
  }

  /// <summary>
  /// Only direct children are searched, in index order, and the first exact name match wins;
  /// grandchildren are never found, and null is returned when nothing matches.
  /// </summary>
  public static Transform GetChild(Transform trans, string name)
  {
    for (int i = 0; i < trans.GetChildCount(); ++i)
    {
      Transform t = trans.GetChild(i);
      if (t.name == name)
      {
        return t;
      }
    }
    return null;
  }

  public static void Resize_IconsPanel(Transform trans)
	{
		for ( int i = 0;i < trans.GetChildCount();++i )
		{
			Transform tf = trans.GetChild(i);
			// Every one of the listed chip names gets the same treatment; children with any other
			// name are left unchanged.
			switch ( tf.name )
			{
			case "GUI_Prefabs_Items_PotionChips":
			case "GUI_Prefabs_Items_EquipmentChips":
			case "GUI_Prefabs_Items_RulesChips":
			case "GUI_Prefabs_Items_CardChips":
			case "GUI_Prefabs_Items_CostumeChips":
			case "GUI_Prefabs_Items_SkillChips":
				// The Icons child is looked up one level below each matching chip, and its
				// UISlicedSprite is what gets resized.
				Transform tIcon = GetChild(tf, "Icons");
				if ( tIcon != null )
				{
					Resize(tIcon.GetComponent<UISlicedSprite>());
				}
				break;
            
			default:
				break;
			}
		}
	}
	
	public static void Resize_ItemPartsIcon(Transform trans)
	{
		for ( int i = 0;i < trans.GetChildCount();++i )
		{
			Transform tf = trans.GetChild(i);
			switch ( tf.name )
			{
			case "GUI_ItemPartsIcon_Normal":
			case "GUI_ItemPartsIcon_Become":
			case "GUI_ItemPartsIcon_Hero":
			case "GUI_ItemPartsIcon_Relife":
			case "GUI_ItemPartsIcon_DressUp":
			case "GUI_ItemPartsIcon_Halloween":
				// For these icon parts the Background child is resized as a plain UISprite.
				Transform tIcon = GetChild(tf, "Background");
				if ( tIcon != null )
				{
					Resize(tIcon.GetComponent<UISprite>());
				}
				break;
            
			default:
				break;
			}
		}
	}
	
  public static void Resize_Sprite(Transform trans)
  {
    // FindSpriteList collects UISprites from all descendants but skips any object that also has a
    // UISlicedSprite. It returns null rather than an empty list when none are found, hence the
    // guard.
    List<UISprite> lSprite = gsResources.FindSpriteList(trans);
    if (lSprite != null)
    {
      for (int i = 0;i < lSprite.Count;++i)
      {
        UISprite us = lSprite[i];
        Vector3 scale = us.transform.localScale;
        scale.x = us.sprite.inner.width;
        scale.y = us.sprite.inner.height;
        us.transform.localScale = scale;
      }
		}
	}
    #endregion

    #region   10分钟周年纪念活动
    public static void ShortTimePrefabCustom(GameObject obj)
    {
        // Only the re_birth_M prefab is adjusted; any other event prefab passes through unchanged.
        switch (obj.name)
        {
            case "GUI_Prefabs_Events_ShortTime_re_birth_M":       //CT-0096  数项按钮与人物对齐问题
                Resize_Sprite(obj.transform);
                break;
            default:
                break;
        }
    }
    #endregion

    #region gameplay 界面适配

    public static void Relocation_GamePlay()
    {
        if (!GlobalData.isLocalized)
            return;
        // GameObject.Find looks up an active object named Root; without one, no layout change is
        // made.
        GameObject rootObj = GameObject.Find("Root");
        if (rootObj == null)
            return;
        Transform root = rootObj.transform;
        for (int i = 0; i < root.GetChildCount(); ++i)
        {
            Transform tf = root.GetChild(i);
            switch(tf.name)
            {
                case "GUI_Button_Lock":             //战斗界面锁定目标按钮移动到安全区内
                    // These are localPosition values, so they are relative to Root, not world
                    // coordinates.
                    tf.localPosition = new Vector3(-360f, -230,0f);
                    break;
				case "GUI_Icons_StealthIcon":       //调整隐身状态图标的位置
                    tf.localPosition = new Vector3(-455f, -430f, 0f);
					tf.localScale = new Vector3 (55f, 62f, 0f);
                    break;
                case "GUI_Cutin":                   //覆盖喷血符拉横放
                    tf.localScale = new Vector3(1.4f, 1.4f, 1.4f);
                    break;
                default:
                    break;
            }
        }

    }

    #endregion

    #region worldraid 界面适配

    /// <summary>
    /// Performs the same scaling as Resize(UISprite) and is used only by the relocation code below.
    /// </summary>
    private static void ResizeSprite(UISprite us)
    {
        Vector3 scale = us.transform.localScale;
        scale.x = us.sprite.inner.width;
        scale.y = us.sprite.inner.height;
        us.transform.localScale = scale;
    }

    public static void Relocation_WeekRanker(Transform transPan)
    {
        if (!GlobalData.isLocalized)
            return;
        
        for (int i = 0; i < transPan.GetChildCount(); ++i)
        {
            Transform tf = transPan.GetChild(i);
            // The UISprite is fetched for every child but only used in the Line cases.
            UISprite us = tf.GetComponent<UISprite>();
            switch (tf.name)
            {
                case "GUI_Rankers_Assemble_Line_M":
                    ResizeSprite(us);
                    tf.localPosition = new Vector3(-2f, -228f, 0f);
                    break;
                case "GUI_Rankers_Assemble_Line_L":
                    ResizeSprite(us);
                    tf.localPosition = new Vector3(-16f, -434f, 0f);
                    break;
                case "GUI_Rankers_Assemble_Line_R":
                    ResizeSprite(us);
                    break;
				case "Rankers_Window_Stone":
					// Stone's children are scanned one level down: Stone is resized and recentred,
					// while Shadow only has its sprite component disabled, so the object itself
					// stays active.
					for ( int j = 0;j < tf.GetChildCount();++j )
					{
						Transform tChild = tf.GetChild(j);
						if ( tChild.name == "Stone" )
						{
			            ResizeSprite(tChild.GetComponent<UISprite>());
						tChild.localPosition = new Vector3(0f, -4f, 0f);
						}
						else if ( tChild.name == "Shadow" )
						{
							tChild.GetComponent<UISprite>().enabled =  false; 
						}
					}
					break;
                default:
                    break;
            }
        }
    }

    #endregion

    #region Levelup_Reward 界面适配

    public static void Relocation_Levelup()
    {
        if (!GlobalData.isLocalized)
            return;
        // Returns silently when no object named Event_Button exists.
        GameObject buttonObj = GameObject.Find("Event_Button");
        if (buttonObj == null)
            return;
        Transform buttonRoot = buttonObj.transform;
        for (int i = 0; i < buttonRoot.GetChildCount(); ++i)
        {
            Transform tf = buttonRoot.GetChild(i);
            UISprite us = tf.GetComponent<UISprite>();
            switch (tf.name)
            {
                case "GUI_Button_Free_Reward_Normal":
                    tf.localPosition = new Vector3(-335, 110, 0);
                    break;
                case "GUI_Button_Mission":
                    ResizeSprite(us);
                    tf.localPosition = new Vector3(0, 110, 0);
                    break;
                case "GUI_Button_Vip_Campaign":
                    // The sprite is swapped before ResizeSprite so the scale matches the new
                    // sprite's inner rect.
                    us.spriteName = "GUI_Button_Vip_Campaign";
                    ResizeSprite(us);
                    tf.localPosition = new Vector3(340, 110, 0);
                    break;
                case "GUI_Event_Label_Free_Reward_Normal":
                    // Disabling the component hides the sprite but keeps the object and its
                    // children active.
                    us.enabled = false;
                    break;
                default:
                    break;
            }
        }

    }

    #endregion
}
