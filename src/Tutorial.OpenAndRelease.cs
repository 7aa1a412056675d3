using UnityEngine;

/// <summary>
/// The other half of Tutorial: opening the pages of a tutorial state and releasing the tutorial.
/// </summary>
public partial class Tutorial
{
    /// <summary>
    /// End of the manual: true while no tutorial is open. Option keeps its screen open while this
    /// is false.
    /// </summary>
    public bool eom = true;

    /// <summary>
    /// Opens the pages of state and shows the first one; false when none is shown. Before the
    /// bundle has arrived the state is only kept, and LoadTutorialResources opens it then. The
    /// pages come from the page list in the bundle (a TextAsset named TutorialInstruction, one
    /// page a line: state name, picture name and text, split by tabs).
    /// </summary>
    public bool Init(TUTORIALSCENESTATE state)
    {
        if (InstructionAssets == null || assets == null)
        {
            m_TutorialState = state;
            return false;
        }

        assets.Clear();
        TextAsset pageList = InstructionAssets.Load(typeof(TutorialInstruction).Name, typeof(TextAsset)) as TextAsset;
        if (pageList != null)
        {
            foreach (string line in pageList.text.Split('\n'))
            {
                string[] column = line.Trim().Split('\t');
                if (column.Length < 3 || column[0] != state.ToString())
                    continue;

                TutorialInstruction page = new TutorialInstruction();
                page.idPosition = state;
                page.Main_image_tutorial = column[1];
                page.enu = column[2];
                assets.Add(page);
            }
        }

        if (assets.size == 0)
            return false;

        // The state is recorded as seen; HideAll resets the menu of this state on closing.
        GlobalData.SaveTutorialState(state);
        m_isTutorialCall = true;
        m_isTutorialRelease = false;
        eom = false;

        CommandSection.enabled = true;
        m_objects.SetActiveRecursively(true);
        checkPosition = 0;
        textLabel.text = assets[checkPosition].enu;
        SetTexture();
        tutorialAni.Play();
        return true;
    }

    /// <summary>
    /// Closes the tutorial and frees its bundle. Before the bundle has arrived only the release
    /// is marked, and LoadTutorialResources calls this again when it comes. The objects are
    /// hidden and the menu reset after the closing delay (WaitAndDestroy).
    /// </summary>
    public void ReleaseTurorial()
    {
        m_isTutorialRelease = true;
        eom = true;

        if (InstructionAssets == null)
            return;

        if (assets != null)
            assets.Clear();
        if (mat != null)
            mat.mainTexture = null;
        InstructionAssets.Unload(true);
        InstructionAssets = null;
        CommandSection.enabled = false;

        if (m_objects != null)
            StartCoroutine(WaitAndDestroy());
    }
}
