/*
 * Runs the club (team) play side of GamePlay: it loads the dancers, eases the dancer camera,
 * trades encrypted, XOR-checked score messages with the server and stages the team-battle break.
 * LoadCharacter is called again and again, loading one dancer per call and linking each to its
 * ClubPlayInfo through fij, which SetBreakerPosition and ClubMissMotion later rely on.
 * ClubSendGameData builds "uid, marker, encrypted fields", and the reply reaches
 * Recv_sendUpdateGameData, which splits it into per-player messages for ProcClubString.
 * ProcClubString updates the player entries (fbw by uid, fbt in order) and the per-time rank table
 * fhk, which ClubKeyNoteSetup has to allocate first and ClubPlay_UpdateRank reads. previousSession
 * is the shared time gate for every request and send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
    /// <summary>編集用ボボのデータ</summary>
    private void LoadCharacter()
    {
        // Loads at most one dancer per call and then returns, so the caller has to keep calling
        // until the fall-through at the end runs.
        if (GlobalData.EpisodeHightRankingList != null)
        {
            if (epe.Count < GlobalData.EpisodeHightRankingList.Count)
            {
                // epe.Count is both the number loaded so far and the next index: after entries 0
                // and 1 are loaded, this call loads entry 2 at slot fgx[2].
                int cur = epe.Count;
                CharacterData cd = LoadCharacterMesh(GlobalData.EpisodeHightRankingList[cur], fgx[cur]);
                epe.Add(cd);
                // Only the first entry equal (==) to myAccountInfo becomes the main dancer
                // (epf/eph); a later match is ignored because epf is already set.
                if ((epf == null) && (GlobalData.EpisodeHightRankingList[cur] == GlobalData.myAccountInfo))
                {
                    // メイン(自分)
                    epf = cd.gameObject;
                    eph = cd;
                    eph.adr = (j.SelectionStream.ShowForm(117136) != 0);
                }
                else if ((epg == null) && (GlobalData.EpisodeHightRankingList[cur] == GlobalData.listAccountInfo))
                {
                    // The entry equal to listAccountInfo becomes the second dancer (epg/epi); each
                    // adr flag comes from its own SelectionStream lookup.
                    epg = cd.gameObject;
                    epi = cd;
                    epi.adr = (j.SelectionStream.ShowForm(117140) != 0);
                }

                GamePlay.ClubPlayInfo cpi;
                // Links the player's ClubPlayInfo, found by account id in fbw, to the new
                // CharacterData; an id with no entry is skipped.
                fbw.TryGetValue(GlobalData.EpisodeHightRankingList[cur].idPosition, out cpi);
                if (cpi != null)
                {
                    cpi.fij = cd;
                }

                Load_ModelParts(cd.gameObject, GlobalData.EpisodeHightRankingList[cur]);
                return;
            }
        }
        else
        {
            // Without a ranking list only two dancers load: the own account first, then
            // listAccountInfo, each at a position built from three SelectionStream floats.
            if (epf == null)
            {
                // メイン(自分)
                CharacterData charaData = LoadCharacterMesh(GlobalData.myAccountInfo, new Vector3(j.SelectionStream.gpp(117144), j.SelectionStream.gpp(117148), j.SelectionStream.gpp(117152)));
                epf = charaData.gameObject;
                eph = charaData;
                eph.adr = (j.SelectionStream.ShowForm(117156) != 0);
                Load_ModelParts(charaData.gameObject, GlobalData.myAccountInfo);
                epe.Add(charaData);
                return;
            }
            else if (epg == null)
            {
                // 鏡
                CharacterData charaData = LoadCharacterMesh(GlobalData.listAccountInfo, new Vector3(j.SelectionStream.gpp(117160), j.SelectionStream.gpp(117164), j.SelectionStream.gpp(117168)));
                epg = charaData.gameObject;
                epi = charaData;
                epi.adr = (j.SelectionStream.ShowForm(117172) != 0);
                Load_ModelParts(charaData.gameObject, GlobalData.listAccountInfo);
                epe.Add(charaData);
                return;
            }
        }

        // Runs once every wanted dancer exists, and at once when the ranking list is empty: it
        // sets epd, unloads epb and moves on to LoadKeynote.
        epd = (j.SelectionStream.ShowForm(117176) != 0);
        epb.Unload((j.SelectionStream.ShowForm(117180) != 0));
        LoadKeynote();
    }

    /// <summary>
    /// Instantiates one dancer model under the container fhe and returns its CharacterData. The
    /// container and both prefabs are found or loaded on first use and cached in fhe, fhc and fhd,
    /// and accData.childFilter picks the prefab. GetComponent gives null when the prefab has no
    /// CharacterData.
    /// </summary>
    private CharacterData LoadCharacterMesh(UserAccountData accData, Vector3 position)
    {
        GameObject chiildMesh = null;

        if (fhe == null)
        {
            fhe = GameObject.Find(j.PaneLoader.ShowForm(170005)).transform;
        }

        if (accData.childFilter == j.PaneLoader.ShowForm(10993))
        {
            if (fhc == null)
            {
                fhc = Resources.Load(j.PaneLoader.ShowForm(10934)) as GameObject;
            }
            chiildMesh = fhc;
        }
        else
        {
            if (fhd == null)
            {
                fhd = Resources.Load(j.PaneLoader.ShowForm(10875)) as GameObject;
            }
            chiildMesh = fhd;
        }
        GameObject charaObj = Instantiate(chiildMesh) as GameObject;
        // Parenting comes before the local values, so the position passed in is taken in fhe's
        // space and scale and rotation are reset relative to it.
        charaObj.transform.parent = fhe;
        charaObj.transform.localScale = Vector3.one;
        charaObj.transform.localPosition = position;
        charaObj.transform.localRotation = Quaternion.identity;

        CharacterData chara;
        chara = charaObj.GetComponent<CharacterData>();
        return chara;               
    }

    /// <summary>
    /// Dresses a loaded dancer in the account's worn items: hair (nameCount), body (the set item in
    /// queryCache when one is worn, otherwise nextOutput) and trousers (captionCollection). Each item key
    /// becomes a mesh index through GlobalData.prohibitionWordsTable, as GlobalData.IsSetItem reads it;
    /// a slot with no item keeps the model's default part.
    /// </summary>
    private void Load_ModelParts(GameObject model, UserAccountData accData)
    {
        CharacterData chara = model.GetComponent<CharacterData>();
        // The array from GetParts is cloned, so changes stay local until SetParts; slots 0 to 2
        // are written, so it needs at least three entries.
        int[] parts = (int[])chara.GetParts().Clone();
        // The body set item counts only when queryCache is neither DEF_ITEMS.pathInstance nor
        // empty; a null queryCache also passes, and keys[1] is then null and skipped.
        string body = (accData.queryCache != DEF_ITEMS.pathInstance && accData.queryCache != string.Empty) ? accData.queryCache : accData.nextOutput;
        string[] keys = { accData.nameCount, body, accData.captionCollection };
        for (int i = 0; i < keys.Length; i++)
        {
            string meshIndex;
            int index;
            // A null key, a key missing from the table or a non-numeric value keeps that slot at
            // the model default; if keys[1] maps to "4", parts[1] becomes 4.
            if (keys[i] != null && GlobalData.prohibitionWordsTable.TryGetValue(keys[i], out meshIndex) && int.TryParse(meshIndex, out index))
            {
                parts[i] = index;
            }
        }
        chara.SetParts(parts);
    }

    /// <summary>ロングノーツ時にループするかどうか</summary>
    private bool GetLoopVer()
    {
        // Any non-zero lookup value means true.
        return (j.SelectionStream.ShowForm(117236) != 0);
    }
    /// <summary>ロングノーツ時にループするかどうか</summary>
    private bool GetLoopVeta()
    {
        return (j.SelectionStream.ShowForm(117240) != 0);
    }
    /// <summary>ロングノーツ時にループするかどうか</summary>
    private bool GetLoopYou()
    {
        // The own account's queryInstance picks the lookup: equal to ezw takes the first, anything
        // else the second.
        if (GlobalData.myAccountInfo.queryInstance == ezw)
        {
            return (j.SelectionStream.ShowForm(117244) != 0);
        }
        return (j.SelectionStream.ShowForm(117248) != 0);
    }

    /// <summary>ダンサーの背負うカメラを更新&処理</summary>
    private void UpdateActiveCamera()
    {
        // Each frame eases three values toward their targets and applies them to outputDisposed:
        // parentLock toward nextHandler becomes the x and z scale, parentVariable the yaw and
        // nextCategory the roll. Every step clamps at the target so it cannot overshoot. Example:
        // parentLock 1, nextHandler 2, parentTimer 0.5 and a 0.1 s frame move parentLock by 0.05,
        // so it reaches 2 after twenty such frames.
        if (parentLock < nextHandler)
        {
            parentLock += Time.deltaTime * parentTimer;
            if (parentLock >= nextHandler)
            {
                parentLock = nextHandler;

                // When the reached target differs from one stored value, a new target and rate are
                // loaded from SelectionStream, so the scale chains into another move instead of
                // stopping.
                if (nextHandler != j.SelectionStream.gpp(117252))
                {
                    nextHandler = j.SelectionStream.gpp(117256);
                    parentTimer = j.SelectionStream.gpp(117260);
                }
            }
            float vaa = parentLock;
            outputDisposed.transform.localScale = new Vector3(vaa, j.SelectionStream.gpp(117264), vaa);
        }
        else if (parentLock > nextHandler)
        {
            parentLock -= Time.deltaTime * parentTimer;
            if (parentLock <= nextHandler)
            {
                parentLock = nextHandler;
                if (nextHandler != j.SelectionStream.gpp(117268))
                {
                    nextHandler = j.SelectionStream.gpp(117272);
                    parentTimer = j.SelectionStream.gpp(117276);
                }
            }
            float vaa = parentLock;
            outputDisposed.transform.localScale = new Vector3(vaa, j.SelectionStream.gpp(117280), vaa);
        }
        // queryLength acts as a yaw speed. When it equals a stored value, the yaw eases toward
        // fontAvailable at filterDisposed; otherwise queryLength itself moves toward stored limits
        // and is clamped, and the yaw turns by queryLength degrees per second with no bound.
        if (queryLength == j.SelectionStream.gpp(117284))
        {
            if (parentVariable < fontAvailable)
            {
                parentVariable += Time.deltaTime * filterDisposed;
                if (parentVariable >= fontAvailable)
                {
                    parentVariable = fontAvailable;
                }
            }
            else if (parentVariable > fontAvailable)
            {
                parentVariable -= Time.deltaTime * filterDisposed;
                if (parentVariable <= fontAvailable)
                {
                    parentVariable = fontAvailable;
                }
            }
        }
        else
        {
            if (queryLength < j.SelectionStream.gpp(117288))
            {
                queryLength += Time.deltaTime * j.SelectionStream.gpp(117292);
                if (queryLength > j.SelectionStream.gpp(117296))
                {
                    queryLength = j.SelectionStream.gpp(117300);
                }
            }
            else if (queryLength > j.SelectionStream.gpp(117304))
            {
                queryLength -= Time.deltaTime * j.SelectionStream.gpp(117308);
                if (queryLength < j.SelectionStream.gpp(117312))
                {
                    queryLength = j.SelectionStream.gpp(117316);
                }
            }
            parentVariable += Time.deltaTime * queryLength;
        }
        if (nextCategory < colorAvailable)
        {
            nextCategory += Time.deltaTime * timerHandle;
            if (nextCategory >= colorAvailable)
            {
                nextCategory = colorAvailable;
            }
        }
        else if (nextCategory > colorAvailable)
        {
            nextCategory -= Time.deltaTime * timerHandle;
            if (nextCategory <= colorAvailable)
            {
                nextCategory = colorAvailable;
            }
        }
        // The roll chains like the scale: once nextCategory reaches a target other than a stored
        // value, target and rate are reloaded.
        if (nextCategory == colorAvailable)
        {
            if (colorAvailable != j.SelectionStream.gpp(117320))
            {
                colorAvailable = j.SelectionStream.gpp(117324);
                timerHandle = j.SelectionStream.gpp(117328);
            }
        }

        // x comes from SelectionStream; y and z are the eased yaw and roll.
        outputDisposed.transform.localRotation = Quaternion.Euler(new Vector3(j.SelectionStream.gpp(117332), parentVariable, nextCategory));
    }

    /// <summary>
    /// カメラエフェクトのセット
    /// 自分にしか効かない様に
    /// type =
    /// 1 ズームイン
    /// 2 ズームアウト
    /// 3 アップ
    /// 4 ダウン
    /// 5 左回転
    /// 6 右回転
    /// </summary>
    /// <param name="type"></param>
    private void SetActiveCameraEffect(int type)
    {
        // Effects apply only while eyp and lastVariable both hold stored values. type is shifted
        // by a SelectionStream offset before the switch, so the case labels count from that
        // offset. The cases only set targets and rates; UpdateActiveCamera does the movement.
        if ((eyp != j.SelectionStream.gpp(117336)) || (lastVariable != j.SelectionStream.gpp(117340)))
        {
            return;
        }
        int i = type;
        switch (i - j.SelectionStream.ShowForm(117344))
        {
            // Cases 0 and 4 set the scale rate and lower the scale target, case 3 raises it, each
            // only while nextHandler is above a stored bound.
            case 0:
                {
                    parentTimer = j.SelectionStream.gpp(117348);
                    if (nextHandler > j.SelectionStream.gpp(117352))
                    {
                        nextHandler -= j.SelectionStream.gpp(117356);
                    }
                    break;
                }
            // Cases 1 and 2 set the yaw speed queryLength, each only while the current yaw is on
            // one side of a stored bound.
            case 1:
                {
                    if (parentVariable < j.SelectionStream.gpp(117360))
                    {
                        queryLength = j.SelectionStream.gpp(117364);
                    }
                    break;
                }

            case 2:
                {
                    if (parentVariable > j.SelectionStream.gpp(117368))
                    {
                        queryLength = j.SelectionStream.gpp(117372);
                    }
                    break;
                }
            case 3:
                {
                    parentTimer = j.SelectionStream.gpp(117376);
                    if (nextHandler > j.SelectionStream.gpp(117380))
                    {
                        nextHandler += j.SelectionStream.gpp(117384);
                    }
                    break;
                }
            case 4:
                {
                    parentTimer = j.SelectionStream.gpp(117388);
                    if (nextHandler > j.SelectionStream.gpp(117392))
                    {
                        nextHandler -= j.SelectionStream.gpp(117396);
                    }
                    break;
                }
            // Cases 5 and 6 start a roll only while nextCategory equals a stored value, so a roll
            // in progress is not restarted.
            case 5:
                {
                    if (nextCategory == j.SelectionStream.gpp(117400))
                    {
                        colorAvailable = j.SelectionStream.gpp(117404);
                        timerHandle = j.SelectionStream.gpp(117408);
                    }
                    break;
                }
            case 6:
                {
                    if (nextCategory == j.SelectionStream.gpp(117412))
                    {
                        colorAvailable = j.SelectionStream.gpp(117416);
                        timerHandle = j.SelectionStream.gpp(117420);
                    }
                    break;
                }
        }
    }

    /// <summary>IDから末尾の指定文字数を取得</summary>
    private string GetTakeny(string uid)
    {
        // Joins myTransferData and uid and takes a fixed-length piece counted back from the end;
        // Substring throws ArgumentOutOfRangeException when the joined string is too short.
        string len = GlobalData.myTransferData + uid;
        return len.Substring(len.Length - j.SelectionStream.ShowForm(117424), j.SelectionStream.ShowForm(117428));
    }

    /// <summary>
    /// Handles one player message: uid, marker, encrypted text. It decrypts with that player's key
    /// fii, parses the integer fields, and only when the XOR check matches does it update score,
    /// rank, pair value, time slot and timers. The return value comes from lookups, and
    /// Recv_sendUpdateGameData ignores it.
    /// </summary>
    private bool ProcClubString(string emsg)
    {
        int nextCopy = emsg.IndexOf(j.PaneLoader.ShowForm(12876));
        // A marker position under the stored bound rejects the message before any lookup.
        if (nextCopy < j.SelectionStream.ShowForm(117432))
        {
            return (j.SelectionStream.ShowForm(117436) != 0);
        }

        //uid取得
        string uid = emsg.Remove(nextCopy);
        // The uid is everything before the marker; a uid not in fbw is dropped without decrypting.
        GamePlay.ClubPlayInfo cp;
        fbw.TryGetValue(uid, out cp);
        if (cp != null)
        {
            // The payload starts after the marker, skipped by a stored length. GetupClubMsg
            // returns its leading integer fields and puts the first non-integer token in clubData.
            string srcMsg = CheckJsNoteType.DecryptString(emsg.Substring(nextCopy + j.SelectionStream.ShowForm(117440)), cp.fii);
            string clubData = null;
            List<int> eData = GetupClubMsg(srcMsg, out clubData);
            // Too few fields means the message is ignored.
            if (eData.Count < j.SelectionStream.ShowForm(117444))
            {
                return (j.SelectionStream.ShowForm(117448) != 0);
            }
            int iVal = eData[j.SelectionStream.ShowForm(117452)];
            int rank = eData[j.SelectionStream.ShowForm(117456)];
            int score = eData[j.SelectionStream.ShowForm(117460)];
            int nam = eData[j.SelectionStream.ShowForm(117464)];
            int pair = eData[j.SelectionStream.ShowForm(117468)];
            int time = eData[j.SelectionStream.ShowForm(117472)];
            // sum XORs a stepped range of fields onto a start value and must equal iVal, the same
            // kind of check ClubSendGameData puts in front of its fields. With a zero start,
            // fields 3, 120, 0, 2 and 0 XOR to 121.
            int sum = j.SelectionStream.ShowForm(117476);
            int csLoop;
            for (csLoop = j.SelectionStream.ShowForm(117480); csLoop < j.SelectionStream.ShowForm(117488);)
            {
                sum ^= eData[csLoop];
                csLoop += j.SelectionStream.ShowForm(117484);
            }

            if (sum == iVal)
            {
                // scoreLv is the score field over a stored float; urlCount only rises to the
                // highest level seen.
                float scoreLv = (float)score / j.SelectionStream.gpp(117492);
                if (scoreLv > urlCount)
                {
                    urlCount = scoreLv; //最高レベル更新
                }

                // Once fbf is non-zero, a score above fbf from a player other than fbu is limited.
                // With fbf 100 and evd 500, a score of 800 is first kept as queryInstance if it is
                // the highest seen and then cut to 500, while 300 is replaced by the previous
                // score fie.
                if ((0 != fbf) && (nam > fbf) && (cp != fbu))
                {
                    if (nam > evd)
                    {
                        //beyond score
                        if (cp.queryInstance < nam)
                        {
                            cp.queryInstance = nam;
                        }
                        nam = evd;
                    }
                    else
                    {
                        nam = cp.fie;
                    }
                }

                cp.fie = nam;   //score
                cp.dataCount = rank; //rank
                cp.nameEnabled = pair; //name
                cp.fih.SetupScore(nam, j.SelectionStream.gpp(117496)); //score disp
                // nam goes in as the score and the raw score field as timeMsec, so the time slot
                // is score / fhn.
                ClubSetTimeRankScore(cp, nam, score);//speed rank

                if ((uid != GlobalData.myAccountInfo.idPosition) && (rank == j.SelectionStream.ShowForm(117500)))
                {
                    //rank 0 is me
                    rank = j.SelectionStream.ShowForm(117504);
                }
                // nextQuery is filled while it is below a bound and scoreLv passes handlerMap less
                // a margin; ClubSendGameData gathers players by it.
                if (cp.nextQuery < j.SelectionStream.ShowForm(117508))
                {
                    if (scoreLv > (handlerMap - j.SelectionStream.gpp(117512)))
                    {
                        cp.nextQuery = nam;
                    }
                }
                //motions
                if (time == j.SelectionStream.ShowForm(117516))
                {
                    ClubMissMotion(cp);
                }

                // Each accepted message postpones the next request by a stored delay.
                previousSession = Time.time + j.SelectionStream.gpp(117520);

                //add timer set
                cp.fil = Time.time;
                // dataID holds the time of the newest accepted message from any player;
                // Update_CoProcClubPlay measures each cp.fil against it.
                dataID = Time.time;
            }

            // The tour fields are read even when the XOR check failed. A valid serverTour index
            // stores that player's uid in fhq, the leader for BreakShowStart, and an optional
            // later field sets fhr for SetBreakerPosition.
            if (eData.Count > j.SelectionStream.ShowForm(117524))
            {
                //ServerTour
                int tourOpt = eData[j.SelectionStream.ShowForm(117528)];
                int serverTour = eData[j.SelectionStream.ShowForm(117532)];
                int strBpm = eData[j.SelectionStream.ShowForm(117536)];
                if ((tourOpt != j.SelectionStream.ShowForm(117540)) && (tourOpt == j.SelectionStream.ShowForm(117544))
                    && (serverTour >= 0) && (serverTour < fbt.Length))
                {
                    //chg start
                    fhq = fbt[serverTour].idPosition.idPosition;
                    if (eData.Count > j.SelectionStream.ShowForm(117548))
                    {
                        fhr = (int)eData[j.SelectionStream.ShowForm(117552)];
                    }
                }
            }
            return (j.SelectionStream.ShowForm(117556) != 0);
        }

        return (j.SelectionStream.ShowForm(117560) != 0);

    }

    /// <summary>
    /// Plays the miss animation when the dancer is loaded, its continue-dance time and
    /// activeVariable match stored values and its cooldown fim has passed. The remaining
    /// continue-dance time is read before the state change and restored after it. The next cooldown
    /// uses Random.Range's int overload, whose upper bound is exclusive.
    /// </summary>
    private void ClubMissMotion(ClubPlayInfo cp)
    {
        if (cp.fij != null)
        {
            if (cp.fij.GetContinueDanceTime() == j.SelectionStream.gpp(117564))
            {
                if (activeVariable == j.SelectionStream.gpp(117568))
                {
                    if (Time.time > cp.fim)
                    {
                        float times = cp.fij.GetContinueDanceTimeRemain(j.SelectionStream.ShowForm(117572));
                        cp.fij.SetAnimationState((EAniState)j.SelectionStream.ShowForm(117576));
                        cp.fij.SetContinueDanceTime(times);
                        cp.fim = Time.time + UnityEngine.Random.Range(j.SelectionStream.ShowForm(117580), j.SelectionStream.ShowForm(117584));
                    }
                }
            }
        }
    }

    private void Update_CoProcClubPlay()
    {
        foreach (GamePlay.ClubPlayInfo cp in fbt)
        {
            // A player counts as silent when its last accepted message trails dataID by more than
            // a stored time, and only while eqi is above a bound; the own account is skipped.
            if ((dataID - cp.fil > j.SelectionStream.gpp(117592)) && (eqi > j.SelectionStream.ShowForm(117596)))
            {
                if (cp.idPosition.idPosition != GlobalData.myAccountInfo.idPosition)
                {
                    ClubMissMotion(cp);
                }
            }
        }
    }

    private void ClubDecodePlay(ClubPlayInfo cp, int cmd, int param1, int param2, string data)
    {
    }

    private void ClubSetPlayPoint()
    {
    }

    private void UpdatePlayPoint()
    {
    }

    private void ClubSetTimeRankScore(ClubPlayInfo cp, int score, int timeMsec)
    {
        // Integer division groups times into slots of fhn units, so fhn 500 and timeMsec 12345
        // give slot 24. Slots outside fhk are dropped, fhk must come from ClubKeyNoteSetup, and
        // fhn must not be zero.
        int seq = timeMsec / fhn;
        if ((seq < 0) || (seq >= fhk.Length))
        {
            return;
        }

        if (fhk[seq] == null)
        {
            // Slots are created on first use; each stores scores under the player's childFilter
            // and ranks over fbt.Length players.
            fhk[seq] = new ClubRankTimeScore();
        }

        ClubRankTimeScore crs = fhk[seq];

        crs.SetScore(cp.childFilter, score);
        crs.SetRank(fbt.Length);


    }

    private void ClubPlay_UpdateRank()
    {
        // nTarget is the slot for the current time eqg, scaled and divided by fhn, and clamped
        // near the end of fhk.
        int nTarget = (int)(eqg * j.SelectionStream.gpp(117604)) / fhn;
        if (nTarget >= fhk.Length)
        {
            nTarget = fhk.Length - j.SelectionStream.ShowForm(117608);
        }


        // Walks back from nTarget to just above fhl and shows the newest filled slot with rank
        // data. fhl then marks it as shown, so each slot shows once and the walk only moves
        // forward. With fhl 24, nTarget 30 and filled slots 26 and 28, slot 28 shows and 26 never
        // does.
        for (int i = nTarget; i > fhl; --i)
        {
            if ((fhk[i] != null) && (fhk[i].nameEnabled != null))
            {
                activeMessage = Time.time;
                fhl = i;
                DisplayClubRank(fhk[i].nameEnabled);
                return;
            }
        }

        // With no new slot, DisplayClubRank_Delayed runs at most once per stored interval, counted
        // from the last display of either kind.
        if (Time.time - activeMessage > j.SelectionStream.gpp(117616))
        {
            activeMessage = Time.time;
            DisplayClubRank_Delayed();

        }
        return;

    }

    private void ClubKeyNoteSetup()
    {


        // Unless fcz holds a stored value, handlerMap, the mark ClubSendGameData compares with
        // eqg, is set to fct less a margin.
        if (fcz != j.SelectionStream.gpp(117620))
        {
            handlerMap = fct - j.SelectionStream.gpp(117624);

        }
        float cc = j.SelectionStream.ShowForm(117628) / fhn;
        // fhk gets one slot per fhn units of eso.duration scaled by a stored factor, plus extra
        // slots; duration 90, factor 1000 and fhn 500 give lenCc 180.
        int lenCc = (int)(eso.duration * j.SelectionStream.gpp(117632) / fhn);

        fhk = new ClubRankTimeScore[lenCc + j.SelectionStream.ShowForm(117636)];
    }

    /// <summary>
    /// メッセージのパース
    /// </summary>
    /// <param name="srcMsg"></param>
    /// <returns></returns>
    private List<int> GetupClubMsg(string srcMsg, out string strData)
    {

        // Reads separator-ended tokens in order. Integers go into the list, the first non-integer
        // token goes to strData and ends parsing, and text after the last separator is dropped.
        // With separator S, "7S3SabcS5S" gives [7, 3] and strData "abc", and "7S3" gives only [7].
        List<int> list = new List<int>();
        string restCopy = srcMsg;
        strData = null;
        while (true)
        {
            string newStr = SplashClubMsg(restCopy, out restCopy);
            if (newStr != null)
            {
                int n;
                if (int.TryParse(newStr, out n))
                {
                    list.Add(n);
                }
                else
                {
                    strData = newStr;
                    break;
                }
            }
            else
            {
                break;
            }
        }

        return list;
    }

    private string SplashClubMsg(string msg, out string nextMsg)
    {
        // Returns the text before the first separator and hands back the rest after it. Below the
        // bound (IndexOf gives -1 when the separator is absent) it returns null and leaves msg
        // unchanged, which ends the loops that call it.
        int next = msg.IndexOf(j.PaneLoader.ShowForm(6073));
        if (next < j.SelectionStream.ShowForm(117640))
        {
            nextMsg = msg;
            return null;
        }

        string ret = msg.Remove(next);
        nextMsg = msg.Substring(next + j.SelectionStream.ShowForm(117644));
        return ret;
    }

    /// <summary>送信</summary>
    /// <returns></returns>
    System.Collections.IEnumerator CoProc_RecvClubPlay()
    {
        // Polls once per frame until the ranking list exists, then starts CoProcClubPlay; there is
        // no timeout.
        while (true)
        {
            if (GlobalData.EpisodeHightRankingList != null)
            {
                break;
            }

            yield return null;
        }

        StartCoroutine(CoProcClubPlay());
    }

    private void ClubReqGameData()
    {
        // The gate is pushed forward before RegisterDialog, so no second request goes out while
        // one is pending; the callbacks move it again.
        if (previousSession < Time.time)
        {
            previousSession = Time.time + j.SelectionStream.gpp(117648);
            GlobalData.dataProtocol.RegisterDialog(GlobalData.myTransferData, GlobalData.myTransferCode, GlobalData.addressID, fhf, Recv_sendUpdateGameData, Error_sendReqGameData);
        }
    }
    private void ClubSendGameDataHigh(int cmd)
    {
        // Overwrites the gate with a stored value before sending, so ClubSendGameData checks
        // Time.time against that value rather than a pending wait; the overload below does the
        // same.
        previousSession = j.SelectionStream.gpp(117652);
        ClubSendGameDataHigh(cmd, null);
    }

    private void ClubSendGameDataHigh(int cmd, string subCmd)
    {
        previousSession = j.SelectionStream.gpp(117656);
        ClubSendGameData(cmd, subCmd);
    }

    private void ClubSendGameData(int cmd)
    {
        ClubSendGameData(cmd, null);
    }

    /// <summary>
    /// The payload is hash, cmd, speed, eue, item and fhi, each followed by the separator, where
    /// hash is their XOR, then an optional subCmd. It is encrypted with fhh and prefixed by the own
    /// uid and the marker, the layout ProcClubString takes apart. cmd 3, speed 120, eue 0, item 2
    /// and fhi 0 give hash 121.
    /// </summary>
    private void ClubSendGameData(int cmd, string subCmd)
    {
        if (previousSession < Time.time)
        {
            // The above-list is built only when fbt's slot at a stored index holds fbu, no subCmd
            // is given and eqg has passed handlerMap.
            if (fbt[j.SelectionStream.ShowForm(117660)] == fbu)
            {
                if (handlerMap != j.SelectionStream.gpp(117664))
                {
                    if ((subCmd == null) && (handlerMap < eqg))
                    {
                        int danceCnt = j.SelectionStream.ShowForm(117668);
                        int timeMax = j.SelectionStream.ShowForm(117672);
                        List<ClubPlayInfo> aboveList = new List<ClubPlayInfo>();
                        foreach (GamePlay.ClubPlayInfo cp in fbt)
                        {
                            // A player joins aboveList only when its nextQuery is at or above a
                            // bound and raises timeMax; it goes before the first entry with a
                            // lower value, so the list runs from highest down. nextQuery 5, 3, 8
                            // in fbt order give [8, 5].
                            if (cp.nextQuery >= j.SelectionStream.ShowForm(117680))
                            {
                                ++danceCnt;
                                if (cp.nextQuery > timeMax)
                                {
                                    timeMax = cp.nextQuery;
                                    if (aboveList.Count == 0)
                                    {
                                        aboveList.Add(cp);
                                    }
                                    else
                                    {
                                        for (int i = j.SelectionStream.ShowForm(117688); i < aboveList.Count;)
                                        {
                                            if (aboveList[i].nextQuery < cp.nextQuery)
                                            {
                                                aboveList.Insert(i, cp);
                                                break;
                                            }
                                            i += j.SelectionStream.ShowForm(117692);
                                        }

                                    }

                                }
                            }
                        }

                        // xref joins the fbt indices of the listed players with nothing between
                        // them; mixMin keeps the index of the first one, the highest nextQuery.
                        string xref = string.Empty;
                        int mixMin = j.SelectionStream.ShowForm(117700);
                        foreach (ClubPlayInfo cp in aboveList)
                        {
                            for (int i = j.SelectionStream.ShowForm(117704); i < fbt.Length; i += j.SelectionStream.ShowForm(117712))
                            {
                                if (fbt[i] == cp)
                                {
                                    if (mixMin < j.SelectionStream.ShowForm(117708))
                                    {
                                        mixMin = i;
                                    }
                                    xref += i;
                                    break;
                                }
                            }
                        }

                        // aboveFilter comes from that player's nameEnabled, the pair field of its
                        // last message, checked against two stored thresholds.
                        int aboveFilter = (int)j.SelectionStream.ShowForm(117716);
                        if (mixMin >= j.SelectionStream.ShowForm(117720))
                        {
                            if (fbt[mixMin].nameEnabled >= j.SelectionStream.ShowForm(117724))
                            {
                                aboveFilter = j.SelectionStream.ShowForm(117728);
                            }
                            else if (fbt[mixMin].nameEnabled >= j.SelectionStream.ShowForm(117732))
                            {
                                aboveFilter = j.SelectionStream.ShowForm(117736);
                            }
                        }

                        // subCmd is a prefix, then mixMin, xref and aboveFilter, each followed by
                        // the separator; handlerMap is then overwritten, and the checks above
                        // decide whether the list is built again.
                        subCmd = j.PaneLoader.ShowForm(178498) + mixMin + j.PaneLoader.ShowForm(6073) + xref + j.PaneLoader.ShowForm(6073) + aboveFilter + j.PaneLoader.ShowForm(6073);
                        handlerMap = j.SelectionStream.gpp(117772);
                    }
                }
            }

            int speed;
            // speed is eqg scaled to an int while eqm is set, else a stored value; item depends on
            // whether cmd reaches a bound.
            if (eqm)
            {
                speed = (int)(eqg * j.SelectionStream.gpp(117776));
            }
            else
            {
                speed = j.SelectionStream.ShowForm(117780);
            }
            int item;
            if (cmd >= j.SelectionStream.ShowForm(117784))
            {
                item = euj;
            }
            else
            {
                item = eui;
            }
            int hash = cmd ^ speed ^ eue ^ item ^ fhi;
            string snd = hash + j.PaneLoader.ShowForm(6073) +
                        cmd + j.PaneLoader.ShowForm(6073) +
                        speed + j.PaneLoader.ShowForm(6073) +
                        eue + j.PaneLoader.ShowForm(6073) +
                        item + j.PaneLoader.ShowForm(6073) +
                        fhi + j.PaneLoader.ShowForm(6073);

            if (subCmd != null)
            {
                snd += subCmd;
            }

            string msg = GlobalData.myAccountInfo.idPosition + j.PaneLoader.ShowForm(12876) + CheckJsNoteType.EncryptString(snd, fhh);
            previousSession = Time.time + j.SelectionStream.gpp(117840);
            // fho is the resend count and fhp keeps the exact message, so Error_sendUpdateGameData
            // can repeat it.
            fho = j.SelectionStream.ShowForm(117844);
            fhp = msg;
            // 送信してデータが戻ってくるのを待つ
            GlobalData.dataProtocol.UpdateDeployment(GlobalData.myTransferData, GlobalData.myTransferCode, GlobalData.addressID, msg, fhf, Recv_sendUpdateGameData, Error_sendUpdateGameData);

            // fhi is reset after the send, so each value goes out once.
            fhi = j.SelectionStream.ShowForm(117848);
        }
    }

    public void Error_sendUpdateGameData()
    {
        // Resends the saved fhp while fho is above a bound, counting down; once used up, the gate
        // waits a stored time.
        if (fho > j.SelectionStream.ShowForm(117864))
        {
            GlobalData.dataProtocol.UpdateDeployment(GlobalData.myTransferData, GlobalData.myTransferCode, GlobalData.addressID, fhp, fhf, Recv_sendUpdateGameData, Error_sendUpdateGameData);
            --fho;
        }
        else
        {
            previousSession = Time.time + j.SelectionStream.gpp(117872);
        }
    }


    public void Error_sendReqGameData()
    {
        // A failed request only delays the next one through previousSession.
        previousSession = Time.time + j.SelectionStream.gpp(117876);
    }

    /// <summary>
    /// Reply to ClubReqGameData and ClubSendGameData. RECV001 is the result code and RECV002 the other
    /// players' messages, each ended by the separator (SplashClubMsg) and handed to ProcClubString.
    /// A failed or unreadable reply waits like Error_sendReqGameData before the next request.
    /// </summary>
    public void Recv_sendUpdateGameData(string xmlData)
    {
        if (xmlData == null)
        {
            Error_sendReqGameData();
            return;
        }

        System.Xml.XmlDocument m_XmlDoc = new System.Xml.XmlDocument();
        try
        {
            m_XmlDoc.LoadXml(xmlData);
        }
        catch (System.Xml.XmlException)
        {
            Error_sendReqGameData();
            return;
        }

        System.Xml.XmlNode m_resultNode = m_XmlDoc.FirstChild;
        // Only XmlException is caught, so RECV001 under the first child must exist and hold an
        // integer.
        int result = int.Parse(m_resultNode.SelectSingleNode("RECV001").InnerText);
        if (result != (int)NetCommander.RESULT.CALL_BACK_ERR_NONE)
        {
            Error_sendReqGameData();
            return;
        }

        string restMsg = m_resultNode.SelectSingleNode("RECV002").InnerText;
        string emsg;
        // Each separator-ended piece is one player's message; a trailing piece without a separator
        // is dropped.
        while ((emsg = SplashClubMsg(restMsg, out restMsg)) != null)
        {
            ProcClubString(emsg);
        }
    }

    /// <summary>
    /// With a uid, places every dancer for the break. The matching player goes to a fixed spot and
    /// gets the break animation, the rest fill spots in fbt order, and the matching ClubPlayInfo or
    /// null is returned. With null, everyone returns to the fgx load slots and resumes dancing.
    /// Every cp.fij must already be set by LoadCharacter.
    /// </summary>
    private GamePlay.ClubPlayInfo SetBreakerPosition(string uid)
    {
        GamePlay.ClubPlayInfo ret = null;
        if (uid != null)
        {
            int setIndex = j.SelectionStream.ShowForm(117880);
            Vector3[] pos;
            int len = fbt.Length;
            // The spot table depends on the player count: two stored counts pick fha or fgz, and
            // any other count picks fgy.
            if (len == j.SelectionStream.ShowForm(117884))
            {
                pos = fha;
            }
            else if (len == j.SelectionStream.ShowForm(117888))
            {
                pos = fgz;
            }
            else
            {
                pos = fgy;
            }
            foreach (GamePlay.ClubPlayInfo cp in fbt)
            {
                if (cp.idPosition.idPosition == uid)
                {
                    cp.fij.transform.localPosition = pos[j.SelectionStream.ShowForm(117896)];
                    EAniState eas = (EAniState)j.SelectionStream.ShowForm(117900);
                    // Above a stored GlobalData.lastCategory level, fhr from the server picks one
                    // of three animations; any other fhr keeps the default.
                    if (GlobalData.lastCategory > j.SelectionStream.ShowForm(117904))
                    {
                        switch (fhr)
                        {
                            case 0:
                                eas = (EAniState)j.SelectionStream.ShowForm(117908);
                                break;
                            case 1:
                                eas = (EAniState)j.SelectionStream.ShowForm(117912);
                                break;
                            case 2:
                                eas = (EAniState)j.SelectionStream.ShowForm(117916);
                                break;
                        }
                    }
                    cp.fij.SetAnimationState(eas);
                    ret = cp;
                }
                else
                {
                    cp.fij.transform.localPosition = pos[setIndex++];
                }
            }
        }
        else
        {
            int setIndex = j.SelectionStream.ShowForm(117928);
            foreach (GamePlay.ClubPlayInfo cp in fbt)
            {
                cp.fij.transform.localPosition = fgx[setIndex++];
                cp.fij.ContinueDance();
            }
        }
        return ret;
    }
    /// <summary>チームバトル本番開始時の表示物</summary>
    private void BreakShowStart()
    {
        // Runs only when eyp holds a stored value. activeVariable, which ClubMissMotion compares,
        // is set fda seconds ahead, and BreakShowEnd resets it.
        if (eyp != j.SelectionStream.gpp(117944))
        {
            return;
        }
        activeVariable = Time.time + fda;
        if (epa)
        {
            epa.SetActiveRecursively((j.SelectionStream.ShowForm(117948) != 0));
        }

        //child color
        UISlicedSprite temp = colorLength.GetComponent<UISlicedSprite>();
        // The leader is the server-chosen fhq, else the player at fhu's first index, else the own
        // account; its childFilter picks the frame colour, and no match gives the second colour.
        string rxDB;
        if (fhq != null)
        {
            //serverTour
            rxDB = fhq;
        }
        else
        {
            if (fhu != null)
            {
                rxDB = fbt[fhu[j.SelectionStream.ShowForm(117952)]].idPosition.idPosition;
            }
            else
            {
                rxDB = GlobalData.myAccountInfo.idPosition;
            }
        }
        GamePlay.ClubPlayInfo topDB = SetBreakerPosition(rxDB);
        if (topDB != null)
        {
            if (topDB.idPosition.childFilter == j.PaneLoader.ShowForm(11799))
            {
                fhs = new Color32((byte)j.SelectionStream.ShowForm(117956), (byte)j.SelectionStream.ShowForm(117960), (byte)j.SelectionStream.ShowForm(117964), (byte)j.SelectionStream.ShowForm(117968));
            }
            else
            {
                fhs = new Color32((byte)j.SelectionStream.ShowForm(117972), (byte)j.SelectionStream.ShowForm(117976), (byte)j.SelectionStream.ShowForm(117980), (byte)j.SelectionStream.ShowForm(117984));
            }
        }
        else
        {
            fhs = new Color32((byte)j.SelectionStream.ShowForm(117972), (byte)j.SelectionStream.ShowForm(117976), (byte)j.SelectionStream.ShowForm(117980), (byte)j.SelectionStream.ShowForm(117984));
        }
        temp.color = fhs;

        //mask in color
        etk.Play();
        SetCoupleBG(j.SelectionStream.ShowForm(117988));

        //chko obj hide
        if (ezs == j.SelectionStream.ShowForm(117992))
        {
            // The ffb entries change only when ezs matches and the checked entry is not already at
            // the stored value.
            if (ffb[j.SelectionStream.ShowForm(117996)] != j.SelectionStream.gpp(118000))
            {
                ffb[j.SelectionStream.ShowForm(118004)] = j.SelectionStream.gpp(118008);
                ffb[j.SelectionStream.ShowForm(118012)] = j.SelectionStream.gpp(118016);
            }
        }

        esn.cmrField.camera.clearFlags = (CameraClearFlags)j.SelectionStream.ShowForm(118020);

        // Reading the renderer's material gives fgq its own material instance, whose texture scale
        // x becomes generatorCount.
        fgq = fgr.material;

        fgq.mainTextureScale = new Vector2(generatorCount, j.SelectionStream.gpp(118024));
        Finished_HeartNoteMesh();
        // ボイス再生開始
        GlobalMusicManager.Instance.OpenVoice((eVOICE)j.SelectionStream.ShowForm(118028), j.SelectionStream.gpp(118032));
        esn.cmrField.ActiveCam(j.SelectionStream.ShowForm(118036), eqc * j.SelectionStream.gpp(118040));
        // evo moves to evz here and back to evy in BreakShowEnd, both only when ezs is zero.
        if (ezs == 0)
        {
            evo.localPosition = evz;
        }

        //path
        if (GlobalData.myAccountInfo.aup)
        {
            if (eqq)
            {
                eqq.SetActiveRecursively((j.SelectionStream.ShowForm(118044) != 0));
            }
        }
    }

    /// <summary>チームバトル本番終了時の表示物</summary>
    private void BreakShowEnd()
    {
        // Undoes BreakShowStart without its eyp check: activeVariable and ffb go back, the camera
        // clear flags are set again, and SetBreakerPosition(null) returns every dancer to its load
        // slot.
        activeVariable = j.SelectionStream.gpp(118048);
        if (epa)
        {
            epa.SetActiveRecursively((j.SelectionStream.ShowForm(118052) != 0));
        }

        childUserData.SetActiveRecursively((j.SelectionStream.ShowForm(118056) != 0));
        if (ezs == j.SelectionStream.ShowForm(118060))
        {
            if (ffb[j.SelectionStream.ShowForm(118064)] != idInstance)
            {
                ffb[j.SelectionStream.ShowForm(118068)] = idInstance;
                ffb[j.SelectionStream.ShowForm(118072)] = j.SelectionStream.gpp(118076);
            }
        }
        esn.cmrField.camera.clearFlags = (CameraClearFlags)j.SelectionStream.ShowForm(118080);
        SetBreakerPosition(null);
        etg.Play();
        if (ezs == 0)
        {
            evo.localPosition = evy;
        }

        //path
        if (GlobalData.myAccountInfo.aup)
        {
            if (eqq)
            {
                eqq.SetActiveRecursively((j.SelectionStream.ShowForm(118084) != 0));
            }
        }
    }
}
