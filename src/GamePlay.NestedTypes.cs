/*
 * Ranks club players by score and shows the top three, builds floating name labels on avatars,
 * loads sound clips and background textures in coroutines, and defines the nested helper types.
 * GetClubRankList picks the three highest fie scores from fbt. DisplayClubRank_Delayed turns those
 * picks into fbt indices, and DisplayClubRank writes a rank sprite for each one, playing an
 * animation when it changes. LONGNOTE_Slider and BUBBLE_Light are mutable structs that find scene
 * objects by name and move or restart them on each call. ClubRankTimeScore collects up to fifteen
 * scores once each, then turns them into a fixed rank order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
    private void DisplayClubRank(int[] rankIndices)
    {
        // Rank position i gets the value 2 + 3i, so [4, 0, 7] stores 2 in fbt[4], 5 in fbt[0] and
        // 8 in fbt[7], and fht must hold at least 2 + 3·(n−1) + 1 names for n ranks.
        int num = 2;
        int[] array = rankIndices;
        for (int i = 0; i < array.Length; i++)
        {
            int num2 = array[i];
            // Indices past the end of fbt are skipped, but num still advances, so later ranks keep
            // their own slot values.
            if (num2 < fbt.Length)
            {
                // The old value is kept so the animation plays only when this player's rank slot
                // actually changes, not on every refresh.
                int num3 = fbt[num2].childLock;
                fbt[num2].childLock = num;
                esh[num2].spriteName = fht[num];
                if (num != num3)
                {
                    esh[num2].transform.parent.animation.Play();
                }
            }
            num += 3;
        }
        // The shown ranking is stored in fhu after the sprites are updated.
        fhu = rankIndices;
    }
    private void DisplayClubRank_Delayed()
    {
        List<GamePlay.ClubPlayInfo> clubRankList = GetClubRankList();
        int[] array = new int[clubRankList.Count];
        int num = 0;
        foreach (GamePlay.ClubPlayInfo current in clubRankList)
        {
            // Each entry's childFilter is used as its index into fbt, so the ranking lines up only
            // when childFilter equals the entry's position in fbt.
            array[num++] = current.childFilter;
        }
        DisplayClubRank(array);
    }
    private List<GamePlay.ClubPlayInfo> GetClubRankList()
    {
        List<GamePlay.ClubPlayInfo> list = new List<GamePlay.ClubPlayInfo>();
        // Works on a copy so that removing picked entries leaves fbt untouched.
        List<GamePlay.ClubPlayInfo> list2 = new List<GamePlay.ClubPlayInfo>();
        GamePlay.ClubPlayInfo[] array = fbt;
        for (int i = 0; i < array.Length; i++)
        {
            GamePlay.ClubPlayInfo clubPlayInfo = array[i];
            list2.Add(clubPlayInfo);
        }
        // Three rounds of selection give the top three by fie in descending order. With fewer than
        // three entries the list is shorter. The strict > keeps the earlier entry on a tie: fie
        // values [10, 30, 20, 30] yield indices 1, 3, 2.
        for (int num = 0; num < 3; num++)
        {
            GamePlay.ClubPlayInfo clubPlayInfo2 = null;
            foreach (GamePlay.ClubPlayInfo current in list2)
            {
                if (clubPlayInfo2 == null || current.fie > clubPlayInfo2.fie)
                {
                    clubPlayInfo2 = current;
                }
            }
            if (clubPlayInfo2 != null)
            {
                list.Add(clubPlayInfo2);
                list2.Remove(clubPlayInfo2);
            }
        }
        return list;
    }
    private bool IsClubTopRanker()
    {
        // With no list in fhv, the answer is false.
        if (fhv == null)
        {
            return false;
        }
        using (List<GamePlay.ClubPlayInfo>.Enumerator enumerator = fhv.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                GamePlay.ClubPlayInfo current = enumerator.Current;
                // Returns true as soon as any entry with the same idPosition.childFilter as fbu
                // has a strictly higher fie than fbu. An equal score does not count.
                if (fbu.idPosition.childFilter == current.idPosition.childFilter && fbu.fie < current.fie)
                {
                    return true;
                }
            }
        }
        return false;
    }
    private GameObject AttachUserInfo(Transform avata, string text, Color col)
    {
        // GetComponentsInChildren includes avata itself, and the first transform named "xjoint" in
        // that order is used as the anchor.
        Transform[] componentsInChildren = avata.GetComponentsInChildren<Transform>();
        Transform transform = null;
        Transform[] array = componentsInChildren;
        for (int i = 0; i < array.Length; i++)
        {
            Transform transform2 = array[i];
            if (transform2.name == "xjoint")
            {
                transform = transform2;
                break;
            }
        }
        if (transform == null)
        {
            // Without the joint nothing is created, so callers must handle a null result.
            return null;
        }
        GameObject gameObject = new GameObject("attach_userinfo");
        AttachBillboard attachBillboard = gameObject.AddComponent<AttachBillboard>();
        // The container is parented at the joint with an identity local transform, so the labels
        // follow the joint exactly.
        gameObject.transform.parent = transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localRotation = Quaternion.identity;
        // The billboard is given esn.cmrField's camera to face.
        attachBillboard.cameras = esn.cmrField.camera;
        // Both labels share scale and a 180° Z flip. The black copy sits 0.002 right and 0.005
        // higher than the coloured one.
        Vector3 localScale = new Vector3(0.04f, 0.04f, 0.04f);
        Vector3 localPosition = new Vector3(0f, 0.125f, 0f);
        Vector3 localPosition2 = new Vector3(0.002f, 0.13f, 0f);
        Vector3 vector = new Vector3(0f, 0f, 180f);
        GameObject gameObject2 = new GameObject("bg");
        gameObject2.transform.parent = gameObject.transform;
        UILabel uILabel = gameObject2.AddComponent<UILabel>();
        uILabel.font = fbz;
        uILabel.text = text;
        uILabel.color = col;
        // In NGUI a higher depth draws later, so this coloured label at 80 renders over the black
        // copy at 64, which shows around it as a shadow.
        uILabel.depth = 80;
        uILabel.transform.localScale = localScale;
        uILabel.transform.localPosition = localPosition;
        uILabel.transform.localEulerAngles = vector;
        gameObject2 = new GameObject("top");
        gameObject2.transform.parent = gameObject.transform;
        uILabel = gameObject2.AddComponent<UILabel>();
        uILabel.font = fbz;
        uILabel.text = text;
        uILabel.depth = 64;
        uILabel.color = new Color(0f, 0f, 0f, 1f);
        uILabel.transform.localScale = localScale;
        uILabel.transform.localPosition = localPosition2;
        uILabel.transform.localEulerAngles = vector;
        return gameObject;
    }
    public IEnumerator LoadMobileEffect(string file, int n)
    {
        string text = string.Empty;
        text = "file://" + file;
        UnityEngine.WWW wWW = new UnityEngine.WWW(text);
        // The coroutine resumes only after the file read completes.
        yield return wWW;
        LoadingState loadingState = null;
        // The clip is kept only while n is still pending in fci. If the entry was removed
        // meanwhile, the loaded clip is dropped. Dictionary.Add throws if fcj already holds n.
        if (fci.TryGetValue(n, out loadingState))
        {
            loadingState.ExistCheck = true;
            fci.Remove(n);
            AudioClip audioClip = wWW.audioClip;
            fcj.Add(n, audioClip);
            ProcessMobileEffectClipLoadingAndStart();
        }
    }
    private IEnumerator LoadWiiBackgroundTexture(string file)
    {
        string str = GlobalData.rootDataPath + "/background/" + file + ".png";
        string lockID = GlobalData.resourceSvrURI + "/background/" + file + ".png";
        Shader b = Shader.Find("Unlit/Transparent Colored");
        WWW www = null;
        FileInfo fileInfo = new FileInfo(str);
        // A local copy is used when present. Otherwise the image is fetched from the resource
        // server and passed with the local path to UIRoulette.SaveFileWWW.
        if (fileInfo.Exists)
        {
            www = new WWW("file://" + str);
            yield return www;
        }
        else
        {
            www = new WWW(lockID);
            yield return www;
            UIRoulette.SaveFileWWW(str, www);
        }
        // Nothing is assigned if the request failed or gave no texture, so the previous material
        // stays.
        if (www != null && www.error == null && www.texture != null)
        {
            // One material instance is shared by every UITexture in fbj.
            Material material = new Material(b);
            material.mainTexture = www.texture;
            for (int i = 0; i < fbj.Length; i++)
            {
                fbj[i].GetComponent<UITexture>().material = material;
            }
        }
    }

    /// <summary>
    /// Per-player record used by the ranking code. fie is compared for rank, childLock holds the
    /// rank slot value written by DisplayClubRank, and childFilter serves as the player's index
    /// into fbt.
    /// </summary>
    private sealed class ClubPlayInfo
    {
        public UserAccountData idPosition;
        public int fie;
        public int nameEnabled;
        public DateTime fig;
        public int dataCount;
        public int childLock;
        public UIScoreUp fih;
        public string fii;
        public CharacterData fij;
        public int[] fik;
        public int childFilter;
        public float fil;
        public float fim;
        public int queryInstance;
        /// <summary>
        /// fif starts at 1 and nextQuery at −1 rather than the zero defaults.
        /// </summary>
        public float fif = 1f;
        public int nextQuery = -1;
        // The live score (fie) the members are ranked by; the best one wins the club play.
        public int syncCount { get { return fie; } }
    }

    /// <summary>
    /// Being a struct, calls on a copy, such as a foreach variable or a local, change only that
    /// copy. The methods must be called on the stored field or array element.
    /// </summary>
    private struct LONGNOTE_Slider
    {
        public float fir;
        private GameObject sliderObject;
        private GameObject startObject;
        private UISprite sliderBar;
        private UISprite sliderBarLine;
        private int sliderWeight;
        private Vector3 starTarget;
        public float fis;
        private UISprite starUp;
        private UISprite starHole;
        private UISprite baseLine;
        private UISprite baseFlash;
        public void InitSlider(int count)
        {
            // Every object is looked up by a name ending in count. A missing one makes
            // GameObject.Find return null, and the next member access throws.
            sliderObject = GameObject.Find("Slider" + count);
            startObject = GameObject.Find(sliderObject.name + "/start");
            GameObject gameObject = GameObject.Find(sliderObject.name + "/SliderBar");
            sliderBar = gameObject.GetComponent<UISprite>();
            gameObject = GameObject.Find(sliderObject.name + "/SliderBarLine");
            sliderBarLine = gameObject.GetComponent<UISprite>();
            starUp = GameObject.Find("NoteSliderStarUp" + count).GetComponent<UISprite>();
            starUp.spriteName = "NoteSlider_Up01";
            starUp.enabled = false;
            starHole = GameObject.Find("NoteSliderStarHole" + count).GetComponent<UISprite>();
            starHole.enabled = false;
            baseLine = GameObject.Find("NoteSliderBase_Line02_" + count).GetComponent<UISprite>();
            baseLine.enabled = false;
            baseLine.spriteName = "NoteSlider_Line02_04";
            baseLine.color = new Color(255f / 255f, 204f / 255f, 102f / 255f, 255f / 255f);
            baseFlash = GameObject.Find("NoteSliderBaseFlash" + count).GetComponent<UISprite>();
            baseFlash.enabled = false;
            baseFlash.spriteName = "NoteSlider_End_flash";
            baseFlash.color = Color.white;
            baseFlash.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            sliderBar.depth = 1;
            sliderBarLine.depth = 0;
            starUp.depth = 3;
            starHole.depth = 2;
            // The slider starts inactive until SetSlider or SetSlider2 activates it.
            sliderObject.SetActiveRecursively(false);
        }
        public void SetStar(float x, float y, float barSize, float angle, bool editView)
        {
            fir = angle;
            // Degrees become radians (6.28318548 ≈ 2π). The vector (barSize, 0) is then rotated by
            // the angle. For example, 90° with barSize 3 puts the target at (x, y + 3).
            angle = angle / 360f * 6.28318548f;
            float num = Mathf.Sin(angle);
            float num2 = Mathf.Cos(angle);
            float num3 = barSize;
            float num4 = 0f;
            float num5 = num3 * num2 - num4 * num;
            float num6 = num3 * num + num4 * num2;
            starTarget = new Vector3(x + num5, y + num6, -0.5f);
            starHole.pivot = UIWidget.Pivot.Center;
            // fir keeps the angle in degrees and fis the bar length. UpdateStar reuses both to
            // orient and size the hole.
            fis = barSize;
            if (editView)
            {
                starHole.transform.localRotation = Quaternion.Euler(new Vector3(35f, 0f, fir));
                starHole.transform.localScale = new Vector3(fis + 0.5f, 0.25f, 0f);
            }
        }
        public void SetSlider(int noteWeight, float x, float y)
        {
            sliderWeight = noteWeight;
            sliderObject.SetActiveRecursively(true);
            sliderObject.transform.localPosition = new Vector3(x, y, -0.04f);
            // The slider is activated but left at zero scale.
            sliderObject.transform.localScale = Vector3.zero;
            startObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            sliderBar.transform.localRotation = Quaternion.Euler(Vector3.zero);
            float fStarAngle;
            // Above y 90 or below −90 the star points up (90°) or down (−90°). Otherwise a slider
            // on the left half (x < 0) points at 0° and one on the right at 180°.
            if (x < 0f)
            {
                if (y < -90f)
                {
                    fStarAngle = -90f;
                }
                else if (y > 90f)
                {
                    fStarAngle = 90f;
                }
                else
                {
                    fStarAngle = 0f;
                }
            }
            else if (y < -90f)
            {
                fStarAngle = -90f;
            }
            else if (y > 90f)
            {
                fStarAngle = 90f;
            }
            else
            {
                fStarAngle = 180f;
            }
            // The length is 0.3 per weight unit, so weight 10 gives a bar of 3.
            SetStar(x, y, (float)noteWeight * 0.3f, fStarAngle, false);
        }
        /// <summary>
        /// Same setup as SetSlider, but the caller supplies the angle and length directly.
        /// </summary>
        public void SetSlider2(int noteWeight, float x, float y, float fStarAngle, float fStarLength)
        {
            sliderWeight = noteWeight;
            sliderObject.SetActiveRecursively(true);
            sliderObject.transform.localPosition = new Vector3(x, y, -0.04f);
            sliderObject.transform.localScale = Vector3.zero;
            startObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            sliderBar.transform.localRotation = Quaternion.Euler(Vector3.zero);
            SetStar(x, y, fStarLength, fStarAngle, false);
        }
        public float UpdateSlider(float lifeTime, float fMeasureTime)
        {
            return 0f;
        }
        public void UpdateStar(float lifeTime, Vector3 vecHole, float fMeasureTime, int startSwitch)
        {
            // The first phase runs while 0 ≤ num < 1, that is, lifeTime from 0.1 up to 0.7. For
            // example, lifeTime 0.4 gives num 0.5.
            float num = (lifeTime - 0.1f) / 0.6f;
            Vector3 b = starTarget;
            if (num < 1f && num >= 0f)
            {
                // A wobble: the vector (0.1, 0.1) is turned by sine and cosine at slightly
                // different rates, so the path does not repeat evenly.
                float num2 = Mathf.Sin(num * 34.558f);
                float num3 = Mathf.Cos(num * 32.001f);
                float num4 = 0.1f;
                float num5 = 0.1f;
                float num6 = num4 * num3 - num5 * num2;
                float num7 = num4 * num2 + num5 * num3;
                // This works out to (0, −0.2, 0). The star moves from starTarget at num 0 toward
                // about (0, −0.2) minus the wobble at num 1, while its scale shrinks to zero.
                Vector3 vector = b - (b - new Vector3(0f, -0.2f, 0f)) * 1f;
                Vector3 vector2 = new Vector3(0.1f, 0.1f, -0.3f) * 1f;
                Vector3 a = b - vector;
                a += new Vector3(num6, num7, -0.02f);
                a *= num;
                a = b - a;
                vector2 *= 1f - num;
                starUp.transform.localPosition = a;
                starUp.transform.localScale = vector2;
                starUp.transform.localRotation = Quaternion.Euler(new Vector3(40f, 0f, num * 360f));
                // Alpha is 1 until num 0.3, then falls: num 0.5 gives 0.6, and it reaches 0 at num
                // 0.8.
                float a2 = (0.8f - num) * 2f;
                if (a2 > 1f)
                {
                    a2 = 1f;
                }
                starUp.color = new Color(1f, 1f, 1f, a2);
                starUp.enabled = true;
                starHole.transform.localScale = new Vector3(fis * (1.2f - num) + 0.8f, 0.2f, 0f);
                starHole.transform.localPosition = vecHole;
                starHole.transform.localRotation = Quaternion.Euler(new Vector3(35f, 0f, fir));
                starHole.enabled = true;
                // Hole alpha runs from 0.7 down to 0 at num 0.7 and is clamped to 0..0.7, while
                // its width shrinks with num.
                a2 = 0.7f - num;
                if (a2 > 0.7f)
                {
                    a2 = 0.7f;
                }
                if (a2 < 0f)
                {
                    a2 = 0f;
                }
                starHole.color = new Color(1f, 1f, 1f, a2);
            }
            else if (lifeTime < 0.05f)
            {
                float num8 = -lifeTime * 2571.43f;
                // num9 is the negative approach time. Weight 50 with fMeasureTime 2 gives −1, so
                // lifeTime −0.25 gives num 0.25. A zero weight or measure time makes num9 zero,
                // and the division gives infinity or NaN.
                float num9 = -(float)sliderWeight / 100f * fMeasureTime;
                num = lifeTime / num9;
                float num10 = Mathf.Sin(num * -69.12f);
                float num11 = Mathf.Cos(num * -64.002f);
                float num12 = -0.1f;
                float num13 = -0.1f;
                float num14 = num12 * num11 - num13 * num10;
                float num15 = num12 * num10 + num13 * num11;
                // The star sits near vecHole when num is 1 and reaches starTarget as lifeTime
                // rises to 0. The spin num8 is 642.86° at lifeTime −0.25.
                Vector3 vector3 = b - vecHole;
                vector3 += new Vector3(num14, num15, 0f);
                vector3 *= num;
                vector3 = b - vector3;
                starUp.transform.localRotation = Quaternion.Euler(new Vector3(-15f, 0f, num8));
                starUp.transform.localPosition = vector3;
                starUp.transform.localScale = new Vector3(1f, 1f, 1f);
                starHole.transform.localPosition = vecHole;
                starHole.transform.localScale = new Vector3((0.7f - num) * fis + 0.6f, 0.1f, 0f);
                starUp.depth = 3;
                // Only a non-zero startSwitch shows the base line and flash at the hole.
                if (startSwitch != 0)
                {
                    baseLine.enabled = true;
                    baseLine.transform.localPosition = vecHole;
                    baseLine.transform.localScale = new Vector3(0.1f, 100f, 0f);
                    baseLine.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, num8 / 900f));
                    baseFlash.enabled = true;
                    baseFlash.transform.localPosition = vecHole;
                }
            }
            else if (num < 4f)
            {
                Vector3 vector4 = new Vector3(20f, 2f, 0f) * 0.5f;
                starUp.transform.localPosition = b;
                starUp.transform.localScale = vector4;
                starUp.transform.localRotation = Quaternion.Euler(Vector3.zero);
                starUp.color = new Color(1f, 1f, 1f, 0f);
                starUp.depth = 3;
            }
        }
        /// <summary>
        /// Needs InitSlider to have run first, or the fields are null.
        /// </summary>
        public void HideSlider()
        {
            sliderObject.SetActiveRecursively(false);
            starUp.enabled = false;
            starHole.enabled = false;
            baseLine.enabled = false;
            baseFlash.enabled = false;
        }
    }
    private struct BUBBLE_Light
    {
        private int bubbleIndex;
        private Vector3 bubblePosition;
        private GameObject bubble1;
        private GameObject bubble2;
        private GameObject bubble3;
        private GameObject bubble4;
        private GameObject bubble5;
        public void Init_BubbleLight()
        {
            bubbleIndex = 0;
        }
        public void SetPosition(Vector3 vecPos, float size)
        {
        }
        public void SetBubbleLight(Vector3 vecPos, float size)
        {
            // Cycles through eight emitters, BubbleLight0 to BubbleLight7. The & 7 keeps the index
            // in 0..7 even after the int wraps negative.
            GameObject gameObject = GameObject.Find("BubbleLight" + (bubbleIndex & 7));
            if (gameObject != null)
            {
                gameObject.transform.localPosition = vecPos;
                // Size 16 is handled specially, becoming a 32 start size with a shorter 0.4 s
                // lifetime.
                if (size == 16f)
                {
                    gameObject.GetComponent<ParticleSystem>().startSize = 32f;
                    gameObject.GetComponent<ParticleSystem>().startLifetime = 0.4f;
                }
                else
                {
                    gameObject.GetComponent<ParticleSystem>().startSize = size;
                    gameObject.GetComponent<ParticleSystem>().startLifetime = 0.5f;
                }
                // Stop before Play restarts a burst that is still running.
                gameObject.GetComponent<ParticleSystem>().Stop();
                gameObject.GetComponent<ParticleSystem>().Play();
                // The index advances only when the emitter exists, so a missing one is retried on
                // the next call.
                bubbleIndex++;
            }
        }
    }
    private sealed class ClubRankTimeScore
    {
        public int[] idPosition;
        public int[] nameEnabled;
        public ClubRankTimeScore()
        {
            // Fifteen slots start at −1, which marks a slot with no score yet.
            int[] array = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
            this.idPosition = array;
        }
        public bool SetScore(int index, int score)
        {
            if (this.idPosition != null)
            {
                // Only the first score for a slot is kept. An index outside 0..14 throws, and
                // after SetRank has run the array is null, so every call returns false.
                if (this.idPosition[index] < 0)
                {
                    this.idPosition[index] = score;
                    return true;
                }
            }
            return false;
        }
        public bool SetRank(int playerCount)
        {
            // Ranking happens only once. Later calls return false.
            if (this.nameEnabled != null)
            {
                return false;
            }
            int num = 0;
            int[] array = this.idPosition;
            for (int i = 0; i < array.Length; i++)
            {
                int num2 = array[i];
                if (num2 >= 0)
                {
                    num++;
                }
            }
            // Ranking waits until at least playerCount slots hold a score. Zero counts as a score.
            if (num < playerCount)
            {
                return false;
            }
            this.nameEnabled = new int[num];
            for (int j = 0; j < num; j++)
            {
                // Each round picks the highest remaining score and clears its slot. Ties go to the
                // lower slot index. Scores [−1, 500, 300, 500] give the order [1, 3, 2].
                int num3 = -1;
                int num4 = 0;
                int[] array2 = this.idPosition;
                for (int k = 0; k < array2.Length; k++)
                {
                    int num5 = array2[k];
                    if (num5 > num3)
                    {
                        this.nameEnabled[j] = num4;
                        num3 = num5;
                    }
                    num4++;
                }
                if (num3 >= 0)
                {
                    this.idPosition[this.nameEnabled[j]] = -1;
                }
            }
            // Only the slot order is kept, and the scores are dropped.
            this.idPosition = null;
            return true;
        }
    }
}
