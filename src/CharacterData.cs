/*
 * Builds a character from numbered part slots and keeps its face, blinking and animations in step
 * with those slots. SetParts turns one mesh-table index, or a whole index array, into per-slot
 * values in partsIndex, using defaultParts and a change-parts table to fill, free and swap slots.
 * LoadParts then asks GlobalData.CPM to load the prefabs and names ChangeParts as the callback.
 * ChangeParts requests anything still missing before it rebuilds the meshes and face, restarts
 * every CharacterAniScript under this object, starts blinking and picks an idle clip. During a
 * dance, Update fires PushAnimationClip every clipInterval seconds and ContinueDance once at
 * continueDanceTime, and 0 in either time means off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CharacterData : MonoBehaviour {

    public const string idPosition = "Characters/";
    /// <summary>
    /// Modulus for the category bit test in SetParts: slot i checks bit i % 2, so slots 0, 2, 4
    /// share bit 0 and slots 1, 3 share bit 1.
    /// </summary>
    const int aco = 2;
    public static string nameEnabled = "Default Skin";
    public static string[] acp = { "Default Skin", "Child", "Adult", "Default Skin" };
    /// <summary>
    /// ChangeFace loads these into faceEmotionTextures by the same index. Their count of three is
    /// also the bound ChangeFaceEmotionState checks a requested state against.
    /// </summary>
    string[] faceResourcePaths = { "Model/Face_Default", "Model/Child_Face_Default", "Model/Adult_Face_Default" };

    /// <summary>
    /// Index into faceRenderer.materials whose main texture both blink coroutines replace.
    /// </summary>
    int blinkMaterialIndex = 0;

    eFaceEmotionState faceEmotionState;
    Texture2D[] faceEmotionTextures;
    /// <summary>
    /// Current mesh-table index for each slot, indexed by eCharacterParts. A value above 0 is
    /// loaded as a mesh, and 0 or any negative value leaves the slot without one. GetParts hands
    /// out this same array.
    /// </summary>
    int[] partsIndex;
    /// <summary>
    /// Snapshot of partsIndex taken slot by slot during each SetParts(int) pass; the cover and name
    /// rules compare old values against new ones through it.
    /// </summary>
    int[] prevPartsIndex;
    /// <summary>
    /// Starts as an empty placeholder made in Awake, which ChangeFace destroys and replaces with
    /// the face prefab copy.
    /// </summary>
    GameObject faceObject;
    MeshRenderer faceRenderer;
    /// <summary>
    /// Blink frames in play order, filled in Awake; both blink coroutines step through them by
    /// index.
    /// </summary>
    List<Texture2D> blinkTextures = new List<Texture2D> ();
    /// <summary>
    /// Live copy for each slot made by ChangeMeshes, or null where the slot has no mesh.
    /// </summary>
    GameObject[] partsObjects;

    bool isFaceAnimation = true;
    bool isFaceAnimationStopped = false;
    float faceAnimationStopTime = 0.0f;
    float faceAnimationStopDuration = 0.0f;

    /// <summary>
    /// Fallback index for each slot, read in InitCharacterData. SetParts restores slots from here
    /// when the item that covered them goes away.
    /// </summary>
    int[] defaultParts = new int[(int)eCharacterParts.TOTAL];

    GameObject attachObject;
    /// <summary>
    /// Chooses which key set InitCharacterData reads, which blink list LoadBlinkTexture loads and
    /// which idle fallback SetIdleAnimation uses. The first two run in Awake, so a later change to
    /// adg does not reload them.
    /// </summary>
    public bool adg = false;

    Transform boneRoot;

    /// <summary>
    /// Absolute Time.time of the next dance clip push. Update treats 0 as off.
    /// </summary>
    float nextClipTime = 0.0f;
    /// <summary>
    /// Seconds between dance clip pushes, set by SetAnimationState and ContinueDance.
    /// </summary>
    float clipInterval = 0.0f;
    float beatsPerSecond = 0.0f;

    /// <summary>
    /// Running dance clip counter. PushAnimationClip advances it and snaps it back to the music
    /// position when it drifts.
    /// </summary>
    int clipIndex = 0;

    int[] reservedParts = new int[3];
    int[] reservedPartsState = new int[3] { 0, 0, 0 };

    /// <summary>
    /// Guards StartBlinkEye so that only one LoopBlinkEye runs at a time.
    /// </summary>
    bool isBlinking = false;
    string partsName0 = string.Empty;
    string partsName1 = string.Empty;
    string partsName2 = string.Empty;
    string partsName3 = string.Empty;

    /// <summary>
    /// Resource path of the prefab each slot's live copy came from, or empty. ChangeMeshes gives
    /// that reference back to GlobalData.CPM through it before the slot is rebuilt.
    /// </summary>
    string[] partsNames = new string[3];

    public bool adr = true;
    bool isDancePending = false;
    /// <summary>
    /// Absolute time at which Update calls ContinueDance; 0 means none is due.
    /// </summary>
    float continueDanceTime = 0.0f;
    float danceStartTime = 0.0f;

    void Awake()
    {
        // The arrays are made before InitCharacterData, which writes partsIndex and clears
        // partsObjects, and before any SetParts call can use them.
        partsIndex = new int[(int)eCharacterParts.TOTAL];
        prevPartsIndex = new int[(int)eCharacterParts.TOTAL];

        // Placeholder so faceObject is never null before the first ChangeFace.
        faceObject = new GameObject();
        partsObjects = new GameObject[(int)eCharacterParts.TOTAL];

        faceEmotionTextures = new Texture2D[(int)eFaceEmotionState.TOTAL];

        InitCharacterData ();
        LoadBlinkTexture ();

        // partsNames must hold empty strings, not null, because ChangeMeshes reads their Length.
        for (int i = 0; i < 3; i++)
        {
            partsNames[i] = string.Empty;
        }
    }

	void Start ()
    {
	}

    /// <summary>
    /// Reads the three default slot indices from GlobalData.prohibitionWordsTable, using one of two
    /// DEF_ITEMS key sets chosen by adg, then sets every slot to its default with no live object.
    /// Each key must be present with an integer value: a missing key leaves the out string null,
    /// and int.Parse then throws.
    /// </summary>
    void InitCharacterData()
    {
        if (adg)
        {
            string valCountDebug; bool test;
            test = GlobalData.prohibitionWordsTable.TryGetValue (DEF_ITEMS.nameEnabled, out valCountDebug);
            defaultParts[(int)eCharacterParts.idPosition] = int.Parse(valCountDebug);
            string valCollectionsDebug; test = GlobalData.prohibitionWordsTable.TryGetValue (DEF_ITEMS.dataCount, out valCollectionsDebug);
            defaultParts[(int)eCharacterParts.nameEnabled] = int.Parse(valCollectionsDebug);
            string valLocalItemDebug; test = GlobalData.prohibitionWordsTable.TryGetValue (DEF_ITEMS.idPosition, out valLocalItemDebug);
            defaultParts[(int)eCharacterParts.dataCount] = int.Parse(valLocalItemDebug);
        }
        else
        {
            string valSwapDebug; bool test;
            test = GlobalData.prohibitionWordsTable.TryGetValue (DEF_ITEMS.childFilter, out valSwapDebug);
            defaultParts[(int)eCharacterParts.idPosition] = int.Parse(valSwapDebug);
            string valUserDebug; test = GlobalData.prohibitionWordsTable.TryGetValue (DEF_ITEMS.queryInstance, out valUserDebug);
            defaultParts[(int)eCharacterParts.nameEnabled] = int.Parse(valUserDebug);
            string valPublicDebug; test = GlobalData.prohibitionWordsTable.TryGetValue (DEF_ITEMS.nextQuery, out valPublicDebug);
            defaultParts[(int)eCharacterParts.dataCount] = int.Parse(valPublicDebug);
        }

        // Only idPosition, nameEnabled and dataCount get a table value above; any other slot below
        // TOTAL starts at 0.
        for (eCharacterParts eCP = 0; eCP < eCharacterParts.TOTAL; eCP++)
        {
            partsIndex[(int)eCP] = defaultParts[(int)eCP];
            DestroyImmediate(partsObjects[(int)eCP]);
            partsObjects[(int)eCP] = null;

        }
    }

    /// <summary>
    /// Appends one texture for each blink info from GlobalData.FaceBlinkBundle, using that info's
    /// acl as the asset name. It reads the Male list when adg is set and the FeMale list otherwise.
    /// The list is not cleared first, so each call adds another set, and a load that is not a
    /// Texture2D adds a null entry.
    /// </summary>
    void LoadBlinkTexture()
    {
        if (adg)
        {
            for (int i = 0; i < GlobalData.cbeData.GetMaleCount(); i++)
            {
                SBlinkEyeInfo SBlink = GlobalData.cbeData.GetMaleInfo(i);

                blinkTextures.Add(GlobalData.FaceBlinkBundle.Load(SBlink.acl) as Texture2D);
            }
        }
        else
        {
            for (int i = 0; i < GlobalData.cbeData.GetFeMailCount(); i++)
            {
                SBlinkEyeInfo SBlink = GlobalData.cbeData.GetFeMaleInfo(i);

                blinkTextures.Add(GlobalData.FaceBlinkBundle.Load(SBlink.acl) as Texture2D);
            }
        }

    }

	void FixedUpdate ()
    {
	}

	/// <summary>
	/// Drives the two dance timers. Both compare absolute Time.time values set elsewhere, and 0 in
	/// either turns that check off.
	/// </summary>
	void Update ()
    {
        if (nextClipTime != 0)
        {
            if (Time.time >= nextClipTime)
            {
                // The next time is set before the push and counted from now, so a late frame does
                // not make pushes catch up in a burst.
                nextClipTime = Time.time + clipInterval;
                PushAnimationClip ();
            }
        }

        if (continueDanceTime != 0)
        {
            if (Time.time >= continueDanceTime)
            {
                // ContinueDance sets continueDanceTime back to 0, so this fires once for each time
                // set.
                ContinueDance ();
            }
        }
    }
	
    /// <summary>
    /// Records a face-animation pause that starts now and lasts a random 1 to 2 seconds; it only
    /// sets these fields.
    /// </summary>
    void StopFaceAnimation()
    {
        isFaceAnimationStopped = true;
        faceAnimationStopTime = Time.time;
        faceAnimationStopDuration = Random.Range (1.0f, 2.0f);
    }

    public GameObject GetPartsObject(eCharacterParts eCP)
    {
        return partsObjects [(int)eCP];
    }

    /// <summary>
    /// Puts one mesh-table item on the character and works out its effect on every slot. The item's
    /// category bits choose the slots it fills, and slots it used to cover return to their
    /// defaults. Rules keyed on marker substrings in the previous nameEnabled item's name and in
    /// the new item's name then adjust slots. A matching change-parts replacement, if found,
    /// overrides all of this before LoadParts runs.
    /// </summary>
    public void SetParts(int a_iIndex)
    {
        SMeshTableData sMT = GlobalData.cmData.GetMeshTableData(a_iIndex);

        // An unknown index is logged and the method returns, so partsIndex stays as it was.
        if (sMT == null)
        {
            GlobalData.Log(string.Concat(a_iIndex) + GlobalData.cpData + GlobalData.agp);
            return;
        }

        // The category byte is used below as a bit mask that chooses slots.
        byte bDefault = sMT.category;

        // A result above 0 is a replacement item for the combination this item makes. It is
        // applied at the end, after all the slot rules.
        int changeIndex = GetChangeNewPartsItem (sMT);
        if (changeIndex <= 0)
        {
            // With no replacement, if the item now in dataCount is a combined item, its change-set
            // values A, B and C are written back into the slots. The slots restored depend on that
            // item's category: for example, category 2 restores idPosition and nameEnabled and
            // leaves dataCount alone.
            if (IsEquiChangeNewParts(partsIndex[(int)eCharacterParts.dataCount]))
            {
                SChangeSetData SChange = GlobalData.cp_iData.GetChangePartsData (partsIndex[(int)eCharacterParts.dataCount]);
                SMeshTableData SMT = GlobalData.cmData.GetMeshTableData (partsIndex[(int)eCharacterParts.dataCount]);

                if (SChange != null && SMT != null && SMT.option == (int)eCharacterParts.dataCount)
                {
                    if (SMT.category == 0)
                    {
                        partsIndex[(int)eCharacterParts.nameEnabled] = SChange.valueB;
                        partsIndex[(int)eCharacterParts.dataCount] = SChange.valueC;
                        partsIndex[(int)eCharacterParts.idPosition] = SChange.valueA;
                    }
                    else if (SMT.category == 2)
                    {
                        partsIndex[(int)eCharacterParts.nameEnabled] = SChange.valueB;
                        partsIndex[(int)eCharacterParts.idPosition] = SChange.valueA;
                    }
                    else if (SMT.category == 1)
                    {
                        partsIndex[(int)eCharacterParts.nameEnabled] = SChange.valueB;
                        partsIndex[(int)eCharacterParts.dataCount] = SChange.valueC;
                    }
                }
            }
        }

        // Slot i takes the item when bit (1 << (i % 2)) is set in the category. The first such
        // slot gets the index and later ones get its negative. With three slots, category 1 gives
        // slot 0 = index, slot 2 = -index and slot 1 = 0 (untouched); category 3 gives slot 0 =
        // index and slots 1 and 2 = -index; category 0 touches none.
        int[] iMeshIndex = new int[(int)eCharacterParts.TOTAL];
        bool bSetHair = false;
        bool bSetCloth = false;
        for (int i = 0; i < (int)eCharacterParts.TOTAL; i++)
        {
            int partsType = 1 << (i % aco) & bDefault;
            if (partsType == (1 << (i % aco)))
            {
                if (bSetCloth == false)
                {
                     iMeshIndex[i] = a_iIndex;
                     bSetCloth = true;
                }
                else
                {
                     iMeshIndex[i] = -a_iIndex;
                     bSetHair = true;
                }
            }
            else
            {
                iMeshIndex[i] = 0;
            }
        }

        for (eCharacterParts eCP = 0; eCP < eCharacterParts.TOTAL; eCP++)
        {
            // The old value is saved before the slot is overwritten, so the later rules see values
            // from before the call. Slots whose iMeshIndex is 0 keep their current value.
            prevPartsIndex[(int)eCP] = partsIndex[(int)eCP];
            if (iMeshIndex[(int)eCP] != 0)
            {
                partsIndex[(int)eCP] = iMeshIndex[(int)eCP];
            }

            // A slot that was covered (negative) and now gets this item directly had its cover set
            // by an item whose own slot is lower. So every lower slot is reset to its default. The
            // switch matches NPC against the enum values, so only idPosition, nameEnabled and
            // dataCount are reset.
            if (iMeshIndex[(int)eCP] > 0 && prevPartsIndex[(int)eCP] < 0)
            {
                for (int NPC = 0; NPC < (int)eCP; NPC++)
                {
                    switch (NPC)
                    {
                        case (int)eCharacterParts.idPosition:
                        {
                            partsIndex[NPC] = defaultParts[(int)eCharacterParts.idPosition];
                        }
                        break;

                        case (int)eCharacterParts.nameEnabled:
                        {
                            partsIndex[NPC] = defaultParts[(int)eCharacterParts.nameEnabled];
                        }
                        break;

                        case (int)eCharacterParts.dataCount:
                        {
                            partsIndex[NPC] = defaultParts[(int)eCharacterParts.dataCount];
                        }
                        break;
                    }
                }
            }

            // A slot that was covered and is not part of the new item goes back to its default.
            // The exception is nameEnabled when the new item's category is 2; that slot keeps its
            // value.
            if (prevPartsIndex[(int)eCP] < 0 && iMeshIndex[(int)eCP] == 0)
            {
                switch (eCP)
                {
                    case eCharacterParts.idPosition:
                        {
                            partsIndex[(int)eCP] = defaultParts[(int)eCharacterParts.idPosition];
                        }
                        break;

                    case eCharacterParts.nameEnabled:
                        {
                            bool bDifferentParts = false;
                            if (sMT.category == 2)
                            {
                                bDifferentParts = true;
                            }

                            if (bDifferentParts == false)
                            {
                                partsIndex[(int)eCP] = defaultParts[(int)eCharacterParts.nameEnabled];
                            }
                        }
                        break;

                    case eCharacterParts.dataCount:
                        {
                            partsIndex[(int)eCP] = defaultParts[(int)eCharacterParts.dataCount];
                        }
                        break;
                }
            }
        }

        // The previous nameEnabled item decides the next rules. GlobalData.agp, ags, agt and agu
        // are substrings searched for in item names, only the first matching branch at each level
        // applies, and -1 empties a slot.
        SMeshTableData sourceDefi = GlobalData.cmData.GetMeshTableData(prevPartsIndex[(int)eCharacterParts.nameEnabled]);
        if (sourceDefi != null && sMT != null)
        {
            if (sourceDefi.name.Contains (GlobalData.agp))
            {
                if (sourceDefi.category == 0)
                {
                    // A new ags or agt item returns idPosition to its default and keeps
                    // dataCount's value from before the call. An ags item of category 2 also
                    // empties nameEnabled.
                    if (sMT.name.Contains (GlobalData.ags))
                    {
                        partsIndex[(int)eCharacterParts.idPosition] = defaultParts[(int)eCharacterParts.idPosition];
                        partsIndex[(int)eCharacterParts.dataCount] = prevPartsIndex[(int)eCharacterParts.dataCount];

                        if (sMT.category == 2)
                        {
                            partsIndex[(int)eCharacterParts.nameEnabled] = -1;
                        }
                    }
                    else if (sMT.name.Contains (GlobalData.agt))
                    {
                        partsIndex[(int)eCharacterParts.idPosition] = defaultParts[(int)eCharacterParts.idPosition];
                        partsIndex[(int)eCharacterParts.dataCount] = prevPartsIndex[(int)eCharacterParts.dataCount];
                    }
                    else if (sMT.name.Contains (GlobalData.agp))
                    {
                        // A new agp item of category 1 moves the old dataCount index into
                        // nameEnabled; any other category empties idPosition.
                        if (sMT.category == 1)
                        {
                            partsIndex[(int)eCharacterParts.nameEnabled] = prevPartsIndex[(int)eCharacterParts.dataCount];
                        }
                        else
                        {
                            partsIndex[(int)eCharacterParts.idPosition] = -1;
                        }
                    }
                    else if (sMT.name.Contains (GlobalData.agu))
                    {
                        partsIndex[(int)eCharacterParts.dataCount] = -1;
                    }
                }
                else if (sMT.name.Contains (GlobalData.ags))
                {
                    partsIndex[(int)eCharacterParts.idPosition] = defaultParts[(int)eCharacterParts.idPosition];
                    partsIndex[(int)eCharacterParts.dataCount] = defaultParts[(int)eCharacterParts.dataCount];

                    if (sMT.category == 2)
                    {
                        partsIndex[(int)eCharacterParts.nameEnabled] = -1;
                    }
                }
                else if (sMT.name.Contains (GlobalData.agt))
                {
                    partsIndex[(int)eCharacterParts.idPosition] = defaultParts[(int)eCharacterParts.idPosition];
                    partsIndex[(int)eCharacterParts.dataCount] = defaultParts[(int)eCharacterParts.dataCount];
                }
                else if (sMT.name.Contains (GlobalData.agu))
                {
                    partsIndex[(int)eCharacterParts.idPosition] = defaultParts[(int)eCharacterParts.idPosition];
                    partsIndex[(int)eCharacterParts.dataCount] = defaultParts[(int)eCharacterParts.dataCount];
                }
                else if (sMT.name.Contains (GlobalData.agp))
                {
                    if (sMT.category == 1)
                    {
                        partsIndex[(int)eCharacterParts.nameEnabled] = defaultParts[(int)eCharacterParts.nameEnabled];
                    }
                    else
                    {
                        partsIndex[(int)eCharacterParts.idPosition] = -1;
                    }
                }
            }
            else if (sourceDefi.name.Contains (GlobalData.ags))
            {
                // Only a previous ags item of category 2 changes anything here; other categories
                // fall through with no change.
                if (sourceDefi.category == 2)
                {
                    if (sMT.name.Contains (GlobalData.ags))
                    {
                        if (sMT.category != 2)
                        {
                            // An idPosition of 0 or below is first replaced by its default, so
                            // this branch never puts a value of 0 or less back into the slot.
                            if (prevPartsIndex[(int)eCharacterParts.idPosition] <= 0)
                            {
                                prevPartsIndex[(int)eCharacterParts.idPosition] = defaultParts[(int)eCharacterParts.idPosition];
                            }
                            partsIndex[(int)eCharacterParts.idPosition] = prevPartsIndex[(int)eCharacterParts.idPosition];
                        }
                    }
                    else if (sMT.name.Contains (GlobalData.agt))
                    {
                        partsIndex[(int)eCharacterParts.idPosition] = -1;
                    }
                    else if (sMT.name.Contains (GlobalData.agp))
                    {
                        if (sMT.category == 1)
                        {
                            partsIndex[(int)eCharacterParts.nameEnabled] = defaultParts[(int)eCharacterParts.nameEnabled];
                        }
                    }
                    else if (sMT.name.Contains (GlobalData.agu))
                    {
                        partsIndex[(int)eCharacterParts.dataCount] = defaultParts[(int)eCharacterParts.dataCount];
                    }
                }
            }
        }

        // The replacement is applied last, so it overrides the rules above. It takes idPosition
        // and empties the slots it stands in for by category: all others for 0, nameEnabled for 2
        // and dataCount for 1. It applies only when its option is dataCount.
        if (changeIndex > 0)
        {
            SMeshTableData SMT = GlobalData.cmData.GetMeshTableData (changeIndex);
            if (SMT != null && SMT.option == (int)eCharacterParts.dataCount)
            {
                if (SMT.category == 0)
                {
                    partsIndex[(int)eCharacterParts.idPosition] = SMT.id;
                    partsIndex[(int)eCharacterParts.nameEnabled] = -1;
                    partsIndex[(int)eCharacterParts.dataCount] = -1;
                }
                else if (SMT.category == 2)
                {
                    partsIndex[(int)eCharacterParts.idPosition] = SMT.id;
                    partsIndex[(int)eCharacterParts.nameEnabled] = -1;
                }
                else if (SMT.category == 1)
                {
                    partsIndex[(int)eCharacterParts.idPosition] = SMT.id;
                    partsIndex[(int)eCharacterParts.dataCount] = -1;
                }
            }
        }

        LoadParts ();
    }

    /// <summary>
    /// Sets all slots at once from indexArray, which must have at least TOTAL entries. It then
    /// swaps in a replacement item for the idPosition, nameEnabled and dataCount values passed in
    /// that order, as the single-index overload does at its end. None of the cover or name rules
    /// run here.
    /// </summary>
    public void SetParts(int[] indexArray)
    {
        for (int i = 0; i < (int)eCharacterParts.TOTAL; i++)
        {
            partsIndex[i] = indexArray[i];
        }

        int changeIndex = GlobalData.cp_iData.GetChangePartsIndex (partsIndex[(int)eCharacterParts.idPosition], partsIndex[(int)eCharacterParts.nameEnabled], partsIndex[(int)eCharacterParts.dataCount]);
        if (changeIndex > 0)
        {
            SMeshTableData SMT = GlobalData.cmData.GetMeshTableData (changeIndex);
            if (SMT != null && SMT.option == (int)eCharacterParts.dataCount)
            {
                if (SMT.category == 0)
                {
                    partsIndex[(int)eCharacterParts.idPosition] = SMT.id;
                    partsIndex[(int)eCharacterParts.nameEnabled] = -1;
                    partsIndex[(int)eCharacterParts.dataCount] = -1;
                }
                else if (SMT.category == 2)
                {
                    partsIndex[(int)eCharacterParts.idPosition] = SMT.id;
                    partsIndex[(int)eCharacterParts.nameEnabled] = -1;
                }
                else if (SMT.category == 1)
                {
                    partsIndex[(int)eCharacterParts.idPosition] = SMT.id;
                    partsIndex[(int)eCharacterParts.dataCount] = -1;
                }
            }
        }

        LoadParts ();
    }

    bool IsEquiChangeNewParts(int body)
    {
        return GlobalData.cp_iData.IsChangeParsData (body);
    }

    /// <summary>
    /// Returns the change-parts table's replacement index for the three ids; callers treat a value
    /// above 0 as found.
    /// </summary>
    int ChangeNewParts(int hair, int body, int pant)
    {
        return GlobalData.cp_iData.GetChangePartsIndex (hair, body, pant);
    }

    /// <summary>
    /// Builds the hair, body and pant values for the new item and asks the change-parts table for a
    /// replacement. The item's id fills the role set by its option: idPosition goes to body,
    /// dataCount to pant and nameEnabled to hair. The other two values come from account-info keys
    /// looked up in GlobalData.prohibitionWordsTable. A key equal to DEF_ITEMS.pathInstance is
    /// skipped and keeps its starting value (body -1, hair and pant 0). Any other option returns
    /// -1.
    /// </summary>
    int GetChangeNewPartsItem(SMeshTableData kMeshTable)
    {
        int body = -1;
        int pant = 0;
        int hair = 0;

        if (kMeshTable.option == (int)eCharacterParts.idPosition)
        {
            body = kMeshTable.id;
            string valDecisionDebug; string curUse = GlobalData.myAccountInfo.nameCount;
            if(curUse != DEF_ITEMS.pathInstance) { bool test = GlobalData.prohibitionWordsTable.TryGetValue(curUse, out valDecisionDebug); hair = int.Parse(valDecisionDebug); }
            string valSettingsDebug; curUse = GlobalData.myAccountInfo.captionCollection;
            if(curUse != DEF_ITEMS.pathInstance) { bool test = GlobalData.prohibitionWordsTable.TryGetValue(curUse, out valSettingsDebug); pant = int.Parse(valSettingsDebug); }
            return ChangeNewParts (hair, body, pant);
        }
        else if (kMeshTable.option == (int)eCharacterParts.dataCount)
        {
            pant = kMeshTable.id;
            string valCurDebug; string currPath = GlobalData.myAccountInfo.nameCount;
            if(currPath != DEF_ITEMS.pathInstance) { bool test = GlobalData.prohibitionWordsTable.TryGetValue(currPath, out valCurDebug); hair = int.Parse(valCurDebug); }
            string valTargetDebug; currPath = GlobalData.myAccountInfo.nextOutput;
            if(currPath != DEF_ITEMS.pathInstance) { bool test = GlobalData.prohibitionWordsTable.TryGetValue(currPath, out valTargetDebug); body = int.Parse(valTargetDebug); }
            return ChangeNewParts (hair, body, pant);
        }
        else if (kMeshTable.option == (int)eCharacterParts.nameEnabled)
        {
            hair = kMeshTable.id;
            string valTotalDebug; string path = GlobalData.myAccountInfo.nameCount;
            // For a nameEnabled item, body's key depends on the item now in dataCount: category 2
            // or 0 reads queryCache and any other category reads nextOutput. With no table entry
            // there, the key stays nameCount.
            SMeshTableData cur = GlobalData.cmData.GetMeshTableData(partsIndex[(int)eCharacterParts.dataCount]);
            if (cur != null)
            {
                if (cur.category == 2 || cur.category == 0)
                {
                    path = GlobalData.myAccountInfo.queryCache;
                }
                else
                {
                    path = GlobalData.myAccountInfo.nextOutput;
                }
            }
            if(path != DEF_ITEMS.pathInstance) { bool test = GlobalData.prohibitionWordsTable.TryGetValue(path, out valTotalDebug); body = int.Parse(valTotalDebug); }
            string valSourceDebug; path = GlobalData.myAccountInfo.captionCollection;
            if(path != DEF_ITEMS.pathInstance) { bool test = GlobalData.prohibitionWordsTable.TryGetValue(path, out valSourceDebug); pant = int.Parse(valSourceDebug); }
            return ChangeNewParts(hair, body, pant);
        }

        return -1;
    }

    /// <summary>
    /// Collects a resource path for each slot above 0 that has a table entry, packs the paths in
    /// slot order and hands them to GlobalData.CPM with ChangeParts as the callback. The meshes
    /// therefore change only after loading. With no such slot, an empty list is passed.
    /// </summary>
    void LoadParts()
    {
        string[] objPaths = new string[(int)eCharacterParts.TOTAL];
        int iCntPaths = 0;

        for (eCharacterParts eCP = 0; eCP < eCharacterParts.TOTAL; eCP++)
        {
            objPaths[(int)eCP] = string.Empty;

            if (partsIndex[(int)eCP] > 0)
            {
                SMeshTableData sMT = GlobalData.cmData.GetMeshTableData(partsIndex[(int)eCP]);

                if (sMT != null)
                {
                    objPaths[(int)eCP] = string.Concat(CharacterPartsManager.Resource_Folder, sMT.name);
                    iCntPaths++;
                }
            }
        }

        // The second pass sizes the array exactly from the first pass's count; for example, slots
        // {12, -12, 5} give two paths.
        string[] objPathList = new string[iCntPaths];
        int index = 0;
        for (eCharacterParts eCP = 0; eCP < eCharacterParts.TOTAL; eCP++)
        {
            if (objPaths[(int)eCP].Length > 0)
            {
                objPathList[index++] = objPaths[(int)eCP];
            }
        }

        GlobalData.CPM.LoadPartsObjects(objPathList, ChangeParts);
    }
    /// <summary>
    /// Runs after a load. It first checks that every needed prefab is cached; if one is missing,
    /// CheckLoadParts has already queued another load with this method as the callback, so it
    /// returns and runs again later. Meshes and face must exist before the animation scripts under
    /// them restart and before blinking uses faceRenderer. GlobalData.amd is set only after all of
    /// this.
    /// </summary>
    void ChangeParts()
    {
        if (CheckLoadParts() == false)
        {
            return;
        }

        ChangeMeshes();

        ChangeFace();

        ResetAnimation();

        CheckBlinkEye();

        SetIdleAnimation ();

        GlobalData.amd = true;
    }

    /// <summary>
    /// Puts the loaded part prefabs on the character: each slot's old copy is destroyed and its
    /// reference given back, and every slot with a mesh gets a fresh copy under this object.
    /// Empty (-1) and covered (negative) slots stay bare.
    /// </summary>
    void ChangeMeshes()
    {
        for (int i = 0; i < (int)eCharacterParts.TOTAL; i++)
        {
            if (partsObjects[i] != null)
            {
                DestroyImmediate(partsObjects[i]);
                partsObjects[i] = null;
            }
            if (partsNames[i].Length > 0)
            {
                // The recorded path is cleared with the reference, so each slot holds at most one
                // path at a time.
                GlobalData.CPM.DecresePartsRefCount(partsNames[i]);
                partsNames[i] = string.Empty;
            }
            if (partsIndex[i] <= 0)
            {
                continue;
            }
            SMeshTableData sMT = GlobalData.cmData.GetMeshTableData(partsIndex[i]);
            if (sMT == null)
            {
                continue;
            }
            string path = string.Concat(CharacterPartsManager.Resource_Folder, sMT.name);
            GameObject prefab = GlobalData.CPM.GetParsObject(path);
            // ChangeParts reaches this point only after CheckLoadParts found every slot path
            // cached.
            if (prefab != null)
            {
                partsObjects[i] = AttachPart(prefab, transform);
                partsNames[i] = path;
            }
        }
    }

    /// <summary>
    /// Puts the face prefab on the character as faceObject with the blink-face prefab under it,
    /// whose renderer shows the blink frames, and loads the emotion textures of the face paths.
    /// </summary>
    void ChangeFace()
    {
        GameObject facePrefab = GlobalData.CPM.GetParsObject(CharacterPartsManager.Init_Face_Resource);
        GameObject blinkPrefab = GlobalData.CPM.GetParsObject(CharacterPartsManager.Init_Blink_Face_Resource);
        // If either prefab is missing, the old face, renderer and textures stay as they are.
        if (facePrefab == null || blinkPrefab == null)
        {
            return;
        }
        // On the first call, this destroys the empty placeholder made in Awake.
        DestroyImmediate(faceObject);
        faceObject = AttachPart(facePrefab, transform);
        // The blink coroutines write to the first MeshRenderer under the blink copy, while emotion
        // textures go to the SkinnedMeshRenderer under faceObject.
        faceRenderer = AttachPart(blinkPrefab, faceObject.transform).GetComponentInChildren<MeshRenderer>();

        for (int i = 0; i < faceEmotionTextures.Length && i < faceResourcePaths.Length; i++)
        {
            faceEmotionTextures[i] = Resources.Load(faceResourcePaths[i], typeof(Texture2D)) as Texture2D;
        }
        // Applies the stored emotion again so that a rebuilt face keeps the current expression.
        ChangeFaceEmotionState(faceEmotionState);
    }

    /// <summary>
    /// Instantiates prefab under parent and resets its local transform, so it sits at the parent's
    /// origin with no rotation and unit scale whatever the prefab's own transform held.
    /// </summary>
    GameObject AttachPart(GameObject prefab, Transform parent)
    {
        GameObject part = Instantiate(prefab) as GameObject;
        part.transform.parent = parent;
        part.transform.localPosition = Vector3.zero;
        part.transform.localRotation = Quaternion.identity;
        part.transform.localScale = Vector3.one;
        return part;
    }

    /// <summary>
    /// Picks the idle clip from characterMeshModelTable using the first slot whose index is 0 or
    /// more, and stops there even if that index has no entry. For example, slots {-1, 12, 5} look
    /// up only 12; if 12 is absent, the default chosen by adg is used, not 5's entry.
    /// </summary>
    public void SetIdleAnimation()
    {
        string strIdle = null;
        if(GlobalData.characterMeshModelTable != null)
        {
            for(int i = 0; i < (int)eCharacterParts.TOTAL; i++)
            {
                if(partsIndex[i] >= 0)
                {
                    GlobalData.characterMeshModelTable.TryGetValue(partsIndex[i], out strIdle);
                    break;
                }
            }
        }

        if(strIdle == null)
        {
            if (adg)
            {
                strIdle = GlobalData.defaultIdleAnimation;
            }
            else
            {
                strIdle = GlobalData.ahg;
            }
        }

        SetIdleAnimation (strIdle);
    }

    /// <summary>
    /// Resets every CharacterAniScript under this object and sets aniName as both the provoke clip
    /// and the current clip on all of them. ResetAnimation then starts them again.
    /// GetComponentsInChildren includes this object and skips inactive children.
    /// </summary>
    public void SetIdleAnimation(string aniName)
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
    
        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.ResetAnimation ();
        }

        SetProvoke (aniName);
        SetAnimation (aniName);

        ResetAnimation();
    }

    /// <summary>
    /// Returns true when every slot prefab and both face prefabs are cached. Otherwise it requests
    /// the missing paths with ChangeParts as the callback and returns false, so ChangeParts runs
    /// again after they load. Slots at 0 or below and indices with no table entry are not checked.
    /// </summary>
    bool CheckLoadParts()
    {
        List<string> loadList = new List<string> ();
        for (eCharacterParts eCP = 0; eCP < eCharacterParts.TOTAL; eCP++)
        {
            if (partsIndex[(int)eCP] <= 0)
            {
                continue;
            }
            SMeshTableData sMT = GlobalData.cmData.GetMeshTableData (partsIndex[(int)eCP]);
            if (sMT != null)
            {
                string path = string.Concat (CharacterPartsManager.Resource_Folder, sMT.name);
                GameObject prefabOjb = GlobalData.CPM.GetParsObject (path);
                if (prefabOjb == null)
                {
                    loadList.Add (path);
                }
            }
        }

        string[] initItems = {
            CharacterPartsManager.Init_Face_Resource,
            CharacterPartsManager.Init_Blink_Face_Resource
        };

        for (int i = 0; i < initItems.Length; i++)
        {
            GameObject prefabOjb = GlobalData.CPM.GetParsObject (initItems [i]);
            if (prefabOjb == null)
            {
                loadList.Add (initItems [i]);
            }
        }

        if (loadList.Count > 0)
        {
            string[] objPathList = new string[loadList.Count];
            for (int i = 0; i < loadList.Count; i++)
            {
                objPathList[i] = loadList[i];
            }
            loadList.Clear ();

            GlobalData.CPM.LoadPartsObjects (objPathList, ChangeParts);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the live array, not a copy, so writing through it changes slots without any reload.
    /// </summary>
    public int[] GetParts ()
    {
        return partsIndex;
    }

    /// <summary>
    /// Does nothing when the slot has no live object. Otherwise it destroys the object, marks the
    /// slot empty with -1 and restarts the animations, without loading anything.
    /// </summary>
    public void RemoveParts(eCharacterParts eCP)
    {
        if (partsObjects [(int)eCP] != null)
        {
            DestroyImmediate(partsObjects [(int)eCP]);
            partsObjects [(int)eCP] = null;
            partsIndex [(int)eCP] = -1;

            ResetAnimation ();
        }
    }

    /// <summary>
    /// A state at or beyond faceResourcePaths.Length is ignored. Otherwise the state is stored, and
    /// if faceObject has a SkinnedMeshRenderer its texture is set. The Awake placeholder has none,
    /// so the state waits for ChangeFace to apply it. In Unity, reading .material gives the
    /// renderer its own material copy.
    /// </summary>
    public void ChangeFaceEmotionState(eFaceEmotionState eFES)
    {
        if ((int)eFES < faceResourcePaths.Length)
        {
            faceEmotionState = eFES;

            SkinnedMeshRenderer smr = faceObject.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                smr.material.mainTexture = faceEmotionTextures[(int)eFES];
            }
        }
    }

    /// <summary>
    /// This and the forwarders below look up the CharacterAniScript components under this object on
    /// each call, so scripts on newly attached parts are included.
    /// </summary>
    public void SetProvoke(string aniName)
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();

        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.SetProvoke(aniName);
        }
    }

    public void SetAnimation(string aniName)
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();

        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.SetAnimation(aniName);
        }
    }

    public void SetAnimationSpeed(float BPM)
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
        
        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.SetAnimationSpeed(BPM);
        }
    }

    /// <summary>
    /// Despite its name, this calls StartAnimation on every script. ChangeParts, RemoveParts and
    /// SetIdleAnimation use it to restart clips on the current parts.
    /// </summary>
    public void ResetAnimation()
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
    
        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.StartAnimation ();
        }
    }

    /// <summary>
    /// Sets the state on every script, restarts each one, then starts or stops the clip timer. For
    /// DANCE, clipInterval is ahe times 60 / ahf, so ahf 60 and ahe 4 give 4 s, and the first push
    /// comes one interval from now. With ahf 0, the previous clipInterval is kept. Any other state
    /// sets nextClipTime to 0, which stops pushes. Any pending continueDanceTime is cleared in both
    /// cases.
    /// </summary>
    public void SetAnimationState(EAniState eAS)
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
    
        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.SetAniState (eAS);
            animScript.StartAnimation ();
        }

        if (eAS == EAniState.DANCE)
        {
            if (GlobalData.ahf != 0)
            {
                clipInterval = GlobalData.ahe * (60 / GlobalData.ahf);
            }
            nextClipTime = Time.time + clipInterval;
            beatsPerSecond = GlobalData.ahf / 60;
            danceStartTime = Time.time;
        }
        else
        {
            nextClipTime = 0;
        }
        continueDanceTime = 0;
    }

    public void SetContinueDanceTime(float time)
    {
        continueDanceTime = time;
    }

    public float GetContinueDanceTime()
    {
        return continueDanceTime;
    }

    /// <summary>
    /// Returns an absolute time, not a span: the end of clipCount more clips, counted from the next
    /// scheduled push, or from now when none is scheduled. For example, clipInterval 2, clipCount 3
    /// and nextClipTime 10 give 16.
    /// </summary>
    public float GetContinueDanceTimeRemain(int clipCount)
    {
        float time = clipInterval * clipCount;

        if (nextClipTime != 0)
        {
            return (nextClipTime + time);
        }
        else
        {
            return (Time.time + time);
        }
    }

    /// <summary>
    /// Resumes the dance in step with the music. The beat position is the audio time times
    /// beatsPerSecond divided by 60, truncated, so 90 s at 2 gives 3; that index goes to every
    /// script. The clip timer restarts from now, and continueDanceTime is cleared so that Update
    /// calls this only once.
    /// </summary>
    public void ContinueDance()
    {
        beatsPerSecond = GlobalData.ahf / 60;

        int iFrame = (int)(GlobalMusicManager.sensor.audioSource.time * beatsPerSecond/60);

        if (GlobalData.ahf != 0)
        {
            clipInterval = GlobalData.ahe * (60 / GlobalData.ahf);
        }

        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();

        for( int i = 0; i < animScripts.Length; i++ )
        {
            animScript = animScripts[i];
            animScript.ContinueDance (iFrame);
        }

        nextClipTime = Time.time + clipInterval;
        danceStartTime = Time.time;

        continueDanceTime = 0;
    }

    public void PauseAnimation(bool enabled)
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
    

        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.PauseAnimation(enabled);
        }
    }

    public void ProvokeAnimation()
    {
        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
    
        for( int i = 0; i < animScripts.Length; i++ ) 
        {
            animScript = animScripts[i];
            animScript.ProvokeAnimation ();
        }
    }

    /// <summary>
    /// Advances the clip counter and keeps it near the music. It computes the same beat position as
    /// ContinueDance and snaps the counter to it when the counter is behind or more than one ahead.
    /// For example, a counter of 4 becomes 5: beat 5 keeps 5, beat 4 keeps 5 (gap 1) and beat 8
    /// snaps it to 8. The audio time, clamped at 0, is passed with the index to every script.
    /// </summary>
    public void PushAnimationClip()
    {
        clipIndex++;

        int iFrame = (int)(GlobalMusicManager.sensor.audioSource.time * beatsPerSecond/60);
        float clipTime = GlobalMusicManager.sensor.audioSource.time;

        int gap = clipIndex - iFrame;
        if(gap < 0 || gap > 1)
        {
            clipIndex = iFrame;
        }

        if (clipTime < 0f)
        {
            clipTime = 0;
        }

        CharacterAniScript animScript;
        CharacterAniScript[] animScripts = gameObject.GetComponentsInChildren<CharacterAniScript>();
    
        for( int i = 0; i < animScripts.Length; i++ )
        {
            animScript = animScripts[i];
            animScript.SetNextDanceClip(clipIndex, clipTime);
        }
    }

    /// <summary>
    /// Starts the blink loop only when an active object named "_GamePlay" with a GamePlay component
    /// exists. Otherwise nothing changes, and a loop that is already running is not stopped.
    /// </summary>
    void CheckBlinkEye()
    {
        bool bBlink = false;
        GameObject canvasGameObj = GameObject.Find("_GamePlay");
        if (canvasGameObj != null)
        {
            GamePlay gameplay = canvasGameObj.GetComponent<GamePlay>();
            if (gameplay != null)
            {
                bBlink = true;
            }
        }

        if (bBlink)
        {
            StartBlinkEye ();
        }
    }

    /// <summary>
    /// The loop is started by name so that StopBlinkEye can stop it by name, as Unity requires for
    /// coroutines started with a string. The flag is set only when the object is active, because a
    /// coroutine cannot start on an inactive one.
    /// </summary>
    public void StartBlinkEye()
    {
        if (!isBlinking)
        {
            if (gameObject.active ) 
            {
                StartCoroutine ("LoopBlinkEye");
                isBlinking = true;
            }
        }
    }

    /// <summary>
    /// Clears the flag even when no loop ran, so a later StartBlinkEye can start a fresh loop.
    /// </summary>
    public void StopBlinkEye()
    {
        if (isBlinking)
        {
            StopCoroutine ("LoopBlinkEye");
        }
        isBlinking = false;
    }

    /// <summary>
    /// Plays one blink cycle on its own coroutine; it neither checks nor sets isBlinking.
    /// </summary>
    public void BlinkEye()
    {
        StartCoroutine (OnceBlinkEye ());
    }

    /// <summary>
    /// Shows each blink frame for 0.08 s, then waits 2, 3 or 4 s at random, and repeats until
    /// stopped. Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
    /// 2. With no frames, it only waits between rounds; with no faceRenderer, it keeps time without
    /// drawing.
    /// </summary>
    IEnumerator LoopBlinkEye()
    {
        int i;
        while (true)
        {
            for (i = 0; i < blinkTextures.Count; i++)
            {
                if (faceRenderer)
                {
                    faceRenderer.materials[blinkMaterialIndex].mainTexture = blinkTextures[i];
                }
                yield return new WaitForSeconds(0.08f);
            }

            float[] randomDelaies = new float[]{2.0f, 3.0f, 4.0f};
            if (i == blinkTextures.Count)
            {
                yield return new WaitForSeconds(randomDelaies[Random.Range(0, randomDelaies.Length) % randomDelaies.Length]);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Steps through the frames once, waits 0.1 s, then shows frame 0 again. When a renderer is
    /// present it needs at least one frame, because blinkTextures[0] is read at the end.
    /// </summary>
    IEnumerator OnceBlinkEye()
    {
        int i;
        for (i = 0; i < blinkTextures.Count; i++)
        {
            if (faceRenderer)
            {
                faceRenderer.materials[blinkMaterialIndex].mainTexture = blinkTextures[i];
            }
            yield return new WaitForSeconds(0.08f);
        }

        yield return new WaitForSeconds(0.1f);
        
        if (faceRenderer)
        {
            faceRenderer.materials[blinkMaterialIndex].mainTexture = blinkTextures[0];
        }
    }

    /// <summary>
    /// Runs after Awake when the component first enables and again on each re-enable, so blinking
    /// resumes after OnDisable stopped it. faceRenderer may still be null at first; the loop skips
    /// drawing until ChangeFace sets it.
    /// </summary>
    void OnEnable()
    {
        CheckBlinkEye ();
    }

    void OnDisable()
    {
        StopBlinkEye ();
    }
}
