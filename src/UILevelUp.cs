/*
 * Runs a two-page level-up dialog. Awake caches both pages and the button label by names from
 * PaneLoader.ShowForm. Start fills labels and sprites from GlobalData (level, level group, charge
 * time, bonus points, max point), then sets the second page's visibility and the button text.
 * BtnProcess reacts only to the one mapped button: from the first page it swaps to the second and
 * relabels the button, and from the second it asks GamePlay to remove the level-up scene. Start
 * and BtnProcess use the cached references without null checks, so they rely on Awake having found
 * all three objects.
 */
using System.Collections.Generic;
using j;
using UnityEngine;

sealed class UILevelUp : MonoBehaviour
{
    private GamePlay gamePlay;

    private GameObject firstPage;

    private GameObject secondPage;

    private UILabel buttonLabel;

    /// <summary>
    /// Static, so one name-to-index map is shared by every instance; it is built lazily on the
    /// first button press.
    /// </summary>
    private static Dictionary<string, int> buttonIndexes;

    private void Awake()
    {
        firstPage = GameObject.Find(PaneLoader.ShowForm(180002));
        secondPage = GameObject.Find(PaneLoader.ShowForm(180019));
        buttonLabel = GameObject.Find(PaneLoader.ShowForm(180036)).GetComponent<UILabel>();
    }

    private void Start()
    {
        // Each lookup below is null-checked, so a missing object just leaves that field unset;
        // gamePlay can stay null, which BtnProcess tolerates.
        GameObject o = GameObject.Find(PaneLoader.ShowForm(12085));
        if (o != null)
        {
            gamePlay = o.GetComponent<GamePlay>();
        }

        o = GameObject.Find(PaneLoader.ShowForm(151120));
        if (o != null)
        {
            o.GetComponent<UILabel>().text = (GlobalData.myAccountInfo.level.ToString());
        }

        o = GameObject.Find(PaneLoader.ShowForm(146399));
        if (o != null)
        {
            o.GetComponent<UILabel>().text = (GlobalData.GetLevelGroup().ToString());
        }

        o = GameObject.Find(PaneLoader.ShowForm(150995));
        if (o != null)
        {
            // The level modulo a looked-up divisor picks the sprite: a remainder equal to any of
            // four looked-up values gives the first sprite name, any other remainder gives the
            // second.
            int levelRemainder = GlobalData.myAccountInfo.level % SelectionStream.ShowForm(120030);
            string spriteName;
            if (levelRemainder == SelectionStream.ShowForm(120034) || levelRemainder == SelectionStream.ShowForm(120038) || levelRemainder == SelectionStream.ShowForm(120042) || levelRemainder == SelectionStream.ShowForm(120046))
            {
                spriteName = PaneLoader.ShowForm(180083);
            }
            else
            {
                spriteName = PaneLoader.ShowForm(180120);
            }

            o.GetComponent<UISprite>().spriteName = spriteName;
        }

        o = GameObject.Find(PaneLoader.ShowForm(151034));
        if (o != null)
        {
            o.GetComponent<UISprite>().spriteName = PaneLoader.ShowForm(180155);
        }

        o = GameObject.Find(PaneLoader.ShowForm(180186));
        if (o != null)
        {
            // The charge time is truncated to int, then split into a quotient and a remainder by
            // two looked-up divisors; above the quotient threshold the text gets both parts,
            // otherwise only the remainder.
            int total = (int) GlobalData.GetChargeTime();
            int quotient = total / SelectionStream.ShowForm(120050);
            int remainder = total % SelectionStream.ShowForm(120054);
            string text;
            if (quotient > SelectionStream.ShowForm(120058))
            {
                text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) SelectionStream.ShowForm(120062), remainder.ToString(), quotient);
            }
            else
            {
                text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) SelectionStream.ShowForm(120066), remainder);
            }

            o.GetComponent<UILabel>().text = text;
        }

        o = GameObject.Find(PaneLoader.ShowForm(180215));
        if (o != null)
        {
            // Bonus points are split the same way, but both parts always go into the text.
            int timeTotal = GlobalData.GetBonusPoint();
            int timeQuotient = timeTotal / SelectionStream.ShowForm(120070);
            int timeRemainder = timeTotal % SelectionStream.ShowForm(120074);
            string timeText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) SelectionStream.ShowForm(120078), timeQuotient, timeRemainder);
            o.GetComponent<UILabel>().text = timeText;
        }

        o = GameObject.Find(PaneLoader.ShowForm(180244));
        if (o != null)
        {
            string rewardText = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) SelectionStream.ShowForm(120082), GlobalData.GetMaxPoint());
            o.GetComponent<UILabel>().text = rewardText;
        }

        // Whether the second page shows depends only on whether the looked-up value is nonzero.
        secondPage.SetActiveRecursively(SelectionStream.ShowForm(120086) != 0);
        buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) SelectionStream.ShowForm(120090));
        gsImage.Relocation_Levelup();
    }

    public void BtnProcess(GameObject gameObject)
    {
        string name = gameObject.name;
        if (name != null)
        {
            // Built once, with a single entry; later calls reuse it.
            if (buttonIndexes == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(SelectionStream.ShowForm(120094));
                dictionary.Add(PaneLoader.ShowForm(180273), SelectionStream.ShowForm(120098));
                buttonIndexes = dictionary;
            }

            int buttonIndex;
            // Unmapped names and any index other than 0 fall through and do nothing.
            if (buttonIndexes.TryGetValue(name, out buttonIndex) && buttonIndex == 0)
            {
                // The second page's active state marks which step the dialog is on, so a second
                // press on the same button closes the scene.
                if (secondPage.active)
                {
                    if (gamePlay != null)
                    {
                        gamePlay.RemoveLevelUpScene();
                    }
                }
                else
                {
                    // Switches pages and relabels the button, after which the next press takes the
                    // close branch above.
                    firstPage.SetActiveRecursively(SelectionStream.ShowForm(120102) != 0);
                    secondPage.SetActiveRecursively(SelectionStream.ShowForm(120106) != 0);
                    buttonLabel.text = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) SelectionStream.ShowForm(120110));
                }
            }
        }
    }
}
