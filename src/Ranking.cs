/*
 * Lays out the ranking screen once at start and handles its buttons. SetScreen scales and places
 * named scene objects from the screen's aspect ratio and records two label positions. Test
 * dispatches on the name of the object it is given: it swaps those positions, restores them, or
 * returns to the title scene. Unused assets are released at start, and Update forces a garbage
 * collection on a frame interval.
 */
using UnityEngine;

public class Ranking : MonoBehaviour
{
    float imageH;
    float imageW;

    Vector3 rankingBtnPos;
    Vector3 noRankingBtnPos;

    private void Awake()
    {
        useGUILayout = j.SelectionStream.ShowForm(95462) != 0;
    }

    void Start()
    {
        Resources.UnloadUnusedAssets();
        SetScreen();
    }

    void SetScreen()
    {
        // imageW takes the longer side and imageH the shorter, so the ratio is the same in either
        // orientation.
        imageW = Screen.width > Screen.height ? Screen.width : Screen.height;
        imageH = Screen.width < Screen.height ? Screen.width : Screen.height;

        // Label_rank starts at rankingBtnPos and Label_no_rank at noRankingBtnPos; Test swaps and
        // restores these two positions.
        rankingBtnPos.Set(34, -37, -1);
        noRankingBtnPos.Set(-337, -140, -1);

        // For example, 1920 by 1080 gives 1920 / 1080 * 0.9 = 1.6. That places the side sprites at
        // x -400 and 400, Ranking_btn at x -60 and menu at x -55.
        float slaceScale = imageW / imageH * 0.9f;

        GameObject.Find("Background_ranking").GetComponent<Transform>().localScale = new Vector3(slaceScale, 0.47f, 1);
        GameObject.Find("Background_no_ranking").GetComponent<Transform>().localScale = new Vector3(slaceScale, 0.47f, 1);
        GameObject.Find("Sprite_title").GetComponent<Transform>().localScale = new Vector3(slaceScale, 0.5f, 1);

        GameObject.Find("SpriteRankingLeft").GetComponent<Transform>().localPosition = new Vector3(-slaceScale * 250, -100, 0);
        GameObject.Find("SpriteRankingLeft").GetComponent<Transform>().localScale = new Vector3(slaceScale * 1.5f, 0.4f, 1);

        GameObject.Find("SpriteRankingRight").GetComponent<Transform>().localPosition = new Vector3(slaceScale * 250, -100, 0);
        GameObject.Find("SpriteRankingRight").GetComponent<Transform>().localScale = new Vector3(slaceScale * 1.5f, 0.4f, 1);


        GameObject.Find("Label_rank").GetComponent<Transform>().localPosition = rankingBtnPos;
        GameObject.Find("Label_no_rank").GetComponent<Transform>().localPosition = noRankingBtnPos;

        GameObject.Find("Ranking_btn").GetComponent<Transform>().localPosition = new Vector3(slaceScale * 100 - 220, 46, -2);
        GameObject.Find("menu").GetComponent<Transform>().localPosition = new Vector3(slaceScale * 100 - 215, 35, -2);
    }

    private void Update()
    {
        // A full collection runs on each frame whose count divides evenly by the interval returned
        // by ShowForm.
        if (Time.frameCount % j.SelectionStream.ShowForm(95598) == 0)
        {
            System.GC.Collect();
        }
    }

    void ReleaseAssets()
    {
        // UnloadUnusedAssets runs asynchronously. The forced collection and the wait for
        // finalizers then release managed objects.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
    }

    void Test(GameObject gameObject)
    {
        #region Switch Statement
        switch (gameObject.name)
        {
            case "menu":
                {
                    // Assets are released before the title scene is loaded.
                    ReleaseAssets();
                    Application.LoadLevel(NxLevelDefinition.SceneName_Title);
                    GlobalData.setToastMessage("");
                    break;
                }
            
            // Ranking_btn moves each label to the other's stored position, and Sprite_title puts
            // them back, so pressing Ranking_btn again keeps the swapped layout.
            case "Ranking_btn":
                {
                    GameObject.Find("Label_rank").GetComponent<
                        Transform>().localPosition = noRankingBtnPos;
                    GameObject.Find("Label_no_rank").GetComponent<
                        Transform>().localPosition = rankingBtnPos;
                    break;
                }
            
            case "Sprite_title":
                {
                    GameObject.Find("Label_rank").GetComponent<
                        Transform>().localPosition = rankingBtnPos;
                    GameObject.Find("Label_no_rank").GetComponent<
                        Transform>().localPosition = noRankingBtnPos;
                    break;
                }
        }
        #endregion
    }
}
