/*
 * Drives one entry of the song selection list: it copies a MusicLoadManager.MusicInfo into its
 * public fields and then restyles its child objects from that data. The five-argument Set is the
 * usual entry point: it stores the SelectMusic owner first, copies the song through the
 * one-argument Set, records reward and score, then calls RefreshItem. RefreshItem finds children
 * by name and shows, hides, tints or scales the reward, lock, level, play button and jacket parts,
 * then fits the title and composer labels to a width. SetMaterial and RemoveMaterial attach and
 * clear a jacket material on the Image_jacket child.
 */
using UnityEngine;


public class MusicItem : MonoBehaviour
{
	public int id;
	
	public string compositerName;

	public string themeName;

	public int levelNum;

	public string musicIndex;

	public string displayOrder;

	/// <summary>
	/// Chooses the badge style in the Background_lock child: 1 and 2 show the effect sprite, 3
	/// shows the Bullet sprite, and any other value hides the badge; a nonzero saveHighScore
	/// overrides it with 2.
	/// </summary>
	public int proteusPic;

	public bool isRewardExist;

	public int rewardCount;

	public int highScore;

    public int tutorialScoreUp;

    public int addScore;

    /// <summary>
    /// Picks the generic level sprite when musicInfo.musicInformation is null or empty: 1 to 4 map
    /// to easy, normal, hard and expert, and any other value hides the level sprite.
    /// </summary>
    public int playType;

    public float scaleW;

    public float scaleH;

    public int lowOs;

    public float scaleZ;

    public int lastVip;

	/// <summary>
	/// A nonzero value marks the song in RefreshItem: the lock badge is forced to style 2, the
	/// level sprite and jacket are dimmed, and the play button is shown at a scale of 41 by 41. Set
	/// copies it in only while the owning SelectMusic is known and not playing.
	/// </summary>
	public int saveHighScore;

    public string jacketPath;

    public string coverPath;

    public string thumbnailPath;

    // Read by SelectMusic when the song is chosen; copied from the song's MusicInfo.
    public float playTime;

    public float introStartTime;

    public float introEndTime;

    public string infoText;

    public string category;

    public string token;

    public string lastWindow;

    public int queryInstance;

    /// <summary>
    /// Set fills this from MusicInfo.optionFlag, not from a MusicInfo field of the same name.
    /// </summary>
    public int nextContainer;

    /// <summary>
    /// The whole struct last passed to Set; RefreshItem reads musicInformation from it, because
    /// that value has no field of its own here.
    /// </summary>
    public MusicLoadManager.MusicInfo musicInfo;

    public bool isJacketReady;

    public UITexture jacketTexture;

	/// <summary>
	/// Cached by RefreshItem from the Label_name child of Info; the trimming at the end of
	/// RefreshItem needs it to be found first.
	/// </summary>
	UILabel themeNameLabel;

	UILabel compositerNameLabel;

    /// <summary>
    /// Set only by the five-argument Set; RefreshItem and isListMusicPlayer dereference it, so that
    /// Set must have run before they are called.
    /// </summary>
    SelectMusic selectMusic;

    /// <summary>
    /// Every item looks up the same scene objects by name, so all items scroll with the ScrollView
    /// camera and send their button messages to Canvas_select. If either object is missing,
    /// GameObject.Find returns null and the access throws.
    /// </summary>
    void Start()
    {
        GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("ScrollView").GetComponent<UIDraggableCamera>();
        GetComponent<UIButtonMessage>().target = GameObject.Find("Canvas_select");
    }

    /// <summary>
    /// Copies the song's data field by field and does not touch the children, so a caller must run
    /// RefreshItem before the change shows.
    /// </summary>
    public void Set(MusicLoadManager.MusicInfo musicInfo)
    {
        id = musicInfo.id;
        compositerName = musicInfo.compositerName;
        themeName = musicInfo.themeName;
        levelNum = musicInfo.levelNum;
        displayOrder = musicInfo.displayOrder;
        musicIndex = musicInfo.musicIndex;
        tutorialScoreUp = musicInfo.tutorialScoreUp;
        addScore = musicInfo.addScore;
        scaleW = musicInfo.scaleW;
        scaleH = musicInfo.scaleH;
        scaleZ = musicInfo.scaleZ;
        lowOs = musicInfo.lowOs;
        playType = musicInfo.playType;
        lastVip = musicInfo.lastVip;

        // saveHighScore is refreshed only when an owner is set and not playing; on a first call
        // with no owner, or during play, the earlier value stays.
        if (selectMusic != null && !selectMusic.mIsPlaying)
        {
            saveHighScore = musicInfo.saveHighScore;
        }

        jacketPath = musicInfo.jacketPath;
        coverPath = musicInfo.coverPath;
        thumbnailPath = musicInfo.thumbnailPath;
        proteusPic = musicInfo.proteusPic;
        playTime = musicInfo.playTime;
        introStartTime = musicInfo.introStartTime;
        introEndTime = musicInfo.introEndTime;
        infoText = musicInfo.infoText;
        category = musicInfo.category;
        token = musicInfo.token;
        lastWindow = musicInfo.lastWindow;
        queryInstance = musicInfo.queryInstance;
        nextContainer = musicInfo.optionFlag;
        this.musicInfo = musicInfo;

    }

    /// <summary>
    /// The owner is stored before calling Set because Set checks it to decide whether saveHighScore
    /// is copied.
    /// </summary>
    public void Set(MusicLoadManager.MusicInfo musicInfo, bool isRewardExist, int rewardCount, int score, SelectMusic selectMusic)
    {
        this.selectMusic = selectMusic;
        Set(musicInfo);
        this.isRewardExist = isRewardExist;
        this.rewardCount = rewardCount;
        this.highScore = score;
        RefreshItem();
    }

    /// <summary>
    /// Walks the direct children once and dispatches on each child's name. Children with unmatched
    /// names are left alone, except the one compared in the default case. The label trimming after
    /// the loop uses the labels cached from the Info child, so that child must exist with
    /// Label_name and Label_compositer.
    /// </summary>
    public void RefreshItem()
    {
        bool isListPlayerMusic = isListMusicPlayer();
        bool lowResource;

        // lowResource is true only on a low resource device when this song still needs its sound
        // downloaded. It drives the jacket tint and the active state chosen in the default case.
        if (selectMusic.lowResourceDevice && selectMusic.IsNeedDownLoadSound(this))
        {
            lowResource = true;
        }
        else
        {
            lowResource = false;
        }

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Transform trans = gameObject.transform.GetChild(i);
            switch (trans.name)
            {
                // Reward
                case "Background_reward":
                    {
                        if (isRewardExist)
                        {
                            trans.gameObject.SetActiveRecursively(true);
                            for (int j = 0; j < trans.transform.childCount; j++)
                            {
                                // Only the first child named Reward_count gets the count text; the
                                // loop stops there.
                                if (trans.GetChild(j).name == "Reward_count")
                                {
                                    trans.GetChild(j).GetComponent<UILabel>().text = rewardCount.ToString();
                                    break;
                                }
                            }
                        }
                        else
                        {
                            trans.gameObject.SetActiveRecursively(false);
                        }
                        break;
                    }
                
                case "Info":
                    {
                        for (int j = 0; j < trans.transform.childCount; j++)
                        {
                            #region Switch Statement
                            switch (trans.GetChild(j).name)
                            {
                                // themeName
                                case "Label_name":
                                    {
                                        themeNameLabel = trans.GetChild(j).GetComponent<UILabel>();
                                        break;
                                    }
                                
                                // compositerName
                                case "Label_compositer":
                                    {
                                        compositerNameLabel = trans.GetChild(j).GetComponent<UILabel>();
                                        break;
                                    }
                                
                                
                            }
                            #endregion
                        }
                        break;
                    }
                
                // Lock
                case "Background_lock":
                    {
                        // On low resource devices the lock badge is always hidden, whatever
                        // proteusPic holds.
                        if (selectMusic.lowResourceDevice)
                        {
                            trans.gameObject.SetActiveRecursively(false);
                        }
                        else
                        {
                            UISprite sprite = null;
                            UISprite sprite1 = null;
                            // The child named Image_effect becomes sprite and any other child
                            // becomes sprite1, with the last such child winning if there are
                            // several. Each style below sets both sprites, so both children are
                            // expected to exist.
                            for (int j = 0; j < trans.GetChildCount(); j++)
                            {
                                if (trans.GetChild(j).name == "Image_effect")
                                {
                                    sprite = trans.GetChild(j).GetComponent<UISprite>();
                                }
                                else
                                {
                                    sprite1 = trans.GetChild(j).GetComponent<UISprite>();
                                }
                            }

                            int proteusPic;
                            // The local proteusPic shadows the field. For example, proteusPic 3
                            // with saveHighScore 1 shows the swing effect in style 2, not the
                            // Bullet of style 3.
                            if (saveHighScore != 0)
                            {
                                proteusPic = 2;
                            }
                            else
                            {
                                proteusPic = this.proteusPic;
                            }

                            // Style 1 places the badge at x -138 and raises the effect sprite by
                            // 9; style 2 uses x -146 with no offset; style 3 switches to sprite1
                            // at x -116 with a bottom left pivot.
                            switch (proteusPic)
                            {
                                case 1:
                                    {
                                        trans.gameObject.SetActiveRecursively(true);
                                        trans.localPosition = new Vector3(-138, 12, -4);

                                        sprite.transform.localScale = new Vector3(39.4f, 39.4f, 1);
                                        sprite.transform.localPosition = new Vector3(0, 9, 0);
                                        sprite.spriteName = "MusicEffect_y";
                                        sprite.pivot = UIWidget.Pivot.Center;

                                        sprite.enabled = true;
                                        sprite1.enabled = false;
                                        break;
                                    }
                                
                                case 2:
                                    {
                                        trans.gameObject.SetActiveRecursively(true);
                                        trans.localPosition = new Vector3(-146, 12, -4);

                                        sprite.transform.localScale = new Vector3(39.4f, 39.4f, 1);
                                        sprite.transform.localPosition = Vector3.zero;
                                        sprite.spriteName = "MusicEffect_swing";
                                        sprite.pivot = UIWidget.Pivot.Center;

                                        sprite.enabled = true;
                                        sprite1.enabled = false;
                                        break;
                                    }
                                
                                case 3:
                                    {
                                        trans.gameObject.SetActiveRecursively(true);
                                        trans.localPosition = new Vector3(-116, 12, -4);

                                        sprite1.transform.localScale = new Vector3(31, 31.5f, 1);
                                        sprite1.transform.localPosition = Vector3.zero;
                                        sprite1.spriteName = "Bullet";
                                        sprite1.pivot = UIWidget.Pivot.BottomLeft;

                                        sprite1.enabled = true;
                                        sprite.enabled = false;
                                        break;
                                    }
                                
                                default:
                                    {
                                        trans.gameObject.SetActiveRecursively(false);
                                        break;
                                    }
                            }

                        }
                        break;
                    }
                
                // Level
                case "level":
                    {
                        UISprite sprite = trans.GetComponent<UISprite>();
                        string spriteRef = null;
                        // Low resource devices leave spriteRef null, so the level sprite is hidden
                        // on them.
                        if (!selectMusic.lowResourceDevice)
                        {
                            // Song specific level art wins; otherwise the play type picks a
                            // generic sprite, counted 1 to 4 as ClubPlay counts
                            // them; other values hide the level.
                            if (musicInfo.musicInformation != null && musicInfo.musicInformation.Length > 0)
                            {
                                // For example, musicInformation "3" gives the sprite name
                                // Sprite_level_3.
                                spriteRef = "Sprite_level_" + musicInfo.musicInformation;
                            }
                            else
                            {
                                switch (playType)
                                {
                                    case 1:
                                        spriteRef = "Level_easy";
                                        break;
                                    case 2:
                                        spriteRef = "Level_normal";
                                        break;
                                    case 3:
                                        spriteRef = "Level_hard";
                                        break;
                                    case 4:
                                        spriteRef = "Level_expert";
                                        break;
                                }
                            }
                        }
                        

                        if (spriteRef == null)
                        {
                            sprite.enabled = false;
                        }
                        else
                        {
                            sprite.spriteName = spriteRef;
                            sprite.enabled = true;
                            // The transform is scaled to 1.5 times the sprite's inner size, so an
                            // inner size of 40 by 20 gives 60 by 30. spriteName is set first so
                            // that sprite.sprite reads the new art.
                            trans.localScale = new Vector3(sprite.sprite.inner.width * 1.5f, sprite.sprite.inner.height * 1.5f, 1);


                            if (saveHighScore == 0)
                            {
                                sprite.color = Color.white;
                            }
                            else
                            {
                                // A nonzero saveHighScore dims the level sprite to a grey of 86
                                // out of 255.
                                sprite.color = new Color(86f / 255f, 86f / 255f, 86f / 255f, 1);
                            }
                        }

                        break;
                    }
                
                case "button_play":
                    {
                        UISprite sprite = trans.GetComponent<UISprite>();

                        // On a low resource device, a song listed in holdMusicKeys always gets the
                        // play button at its native inner size; this check runs before the
                        // saveHighScore test.
                        if (isListPlayerMusic)
                        {
                            sprite.spriteName = "Button_play_02";
                            trans.transform.localScale = new Vector3(sprite.sprite.inner.width, sprite.sprite.inner.height, 1);
                            sprite.enabled = true;
                        }
                        else if (saveHighScore == 0)
                        {
                            sprite.enabled = false;
                        }
                        else
                        {
                            sprite.spriteName = "Button_play_02";
                            sprite.enabled = true;
                            trans.transform.localScale = new Vector3(41, 41);
                        }

                        break;
                    }
                
                case "Image_jacket":
                    {
                        UITexture tex = trans.GetComponent<UITexture>();

                        // The jacket tint follows two rules. On low resource devices it is
                        // darkened to 64 out of 255 only while the sound still needs downloading.
                        // On other devices it is dimmed to 154 out of 255 when saveHighScore is
                        // nonzero.
                        if (selectMusic.lowResourceDevice)
                        {
                            if (lowResource)
                            {
                                tex.color = new Color(64f / 255f, 64f / 255f, 64f / 255f, 1);
                            }
                            else
                            {
                                tex.color = Color.white;
                            }
                        }
                        else
                        {
                            if (saveHighScore == 0)
                            {
                                tex.color = Color.white;
                            }
                            else
                            {
                                tex.color = new Color(154f / 255f, 154f / 255f, 154f / 255f, 1);
                            }
                        }

                        break;
                    }

                default:
                    {
                        // Any other child is compared with the string returned by this ShowForm
                        // call. Only the matching child's active state changes, using a different
                        // ShowForm result for lowResource true and false.
                        if (trans.name == j.PaneLoader.ShowForm(142432))
                        {
                            if (lowResource)
                            {
                                trans.gameObject.active = j.SelectionStream.ShowForm(95954) != 0;
                            }
                            else
                            {
                                trans.gameObject.active = j.SelectionStream.ShowForm(95958) != 0;
                            }
                        }
                        break;
                    }
            }
        }

        {
            // Trims the title until its printed width, multiplied by the label's x scale, is 205
            // or less, dropping the last two characters on each pass. For example, a title
            // printing 230 wide loses two characters and is measured again until it fits. No
            // ellipsis is added.
            string text = themeName;
            var modEdgeB = themeNameLabel.font.CalculatePrintedSize(text, themeNameLabel.supportEncoding, themeNameLabel.symbolStyle);
            int printeSizeX = (int)(modEdgeB.x * themeNameLabel.gameObject.transform.localScale.x);

            while (printeSizeX > 205)
            {
                text = text.Remove(text.Length - 2, 2);

                {
                    var edgeDB = themeNameLabel.font.CalculatePrintedSize(text, themeNameLabel.supportEncoding, themeNameLabel.symbolStyle);
                    printeSizeX = (int)(edgeDB.x * themeNameLabel.gameObject.transform.localScale.x);
                }
            }

            themeNameLabel.text = text;
        }

        {
            string text = compositerName;
            var bounds = compositerNameLabel.font.CalculatePrintedSize(text, compositerNameLabel.supportEncoding, compositerNameLabel.symbolStyle);
            int printeSizeX = (int)(bounds.x * compositerNameLabel.gameObject.transform.localScale.x);

            // The composer is trimmed the same way, with a limit of 250.
            while (printeSizeX > 250)
            {
                text = text.Remove(text.Length - 2, 2);

                printeSizeX = (int)(compositerNameLabel.font.CalculatePrintedSize(text, compositerNameLabel.supportEncoding, compositerNameLabel.symbolStyle).x * compositerNameLabel.gameObject.transform.localScale.x);
            }

            compositerNameLabel.text = text;
        }
    }

    /// <summary>
    /// Returns true only on low resource devices, when musicIndex equals an entry of holdMusicKeys
    /// as a string. A null list, or any other device, gives false.
    /// </summary>
    bool isListMusicPlayer()
    {
        if (selectMusic.lowResourceDevice)
        {
            if (selectMusic.holdMusicKeys != null)
            {
                for (int i = 0; i < selectMusic.holdMusicKeys.Count; i++)
                {
                    if (selectMusic.holdMusicKeys[i] == musicIndex)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Gives the jacket child the passed material and keeps its UITexture in jacketTexture for
    /// RemoveMaterial. If several children are named Image_jacket, the last one is kept.
    /// </summary>
    public void SetMaterial(ref Material mat)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Transform trans = gameObject.transform.GetChild(i);

            #region Switch Statement
            switch (trans.name)
            {
                // Jacket
                case "Image_jacket":
                    {
                        jacketTexture = gameObject.transform.GetChild(i).GetComponent<UITexture>();
                        jacketTexture.material = mat;

                        break;
                    }
            }
            #endregion
        }
    }

    /// <summary>
    /// Only the material is cleared and jacketTexture still refers to the texture. Nothing happens
    /// if SetMaterial has never found a jacket.
    /// </summary>
    public void RemoveMaterial()
    {
        if (jacketTexture != null)
        {
            jacketTexture.material = null;
        }
    }
}
