  /*
   * Assigns each note in err a main hole (holeIndex) and sometimes a paired second hole
   * (lastColor), gives it a start position and sprite depth, and animates the holes on each update
   * call. SetNoteHole picks holes from the note's own index, its pair flag (lane & ewz), its
   * keyNoteType or the rotating counter ffe, then calls GetBubbleStar_StartPosition, which caches
   * its last result in ffp for notes that share a hole. UpdateKeyNoteHole counts the notes on each
   * hole in the window eqi..eqh, hides empty holes, shrinks and bobs the rest, and eases a
   * background colour and a scale effect by Time.fixedDeltaTime. The remaining helpers cover hit
   * tests, long-note slider slots, particles, heart-note chances and colour sprite names.
   */
  using UnityEngine;
  
  public partial class GamePlay : MonoBehaviour
  {
   /// <summary>
   /// Tests the input point only against the note's paired hole, using the squared 2D distance (z
   /// is ignored) and a radius of 1.2 × fez. For example, fez 2 gives a radius of 2.4 (5.76
   /// squared), so an offset of (2,1), squared 5, is a hit. A note with no paired hole always
   /// returns false.
   /// </summary>
   private bool CheckInput_KeyNoteHole2(float fx, float fy, int index)
   {
    int hole = err[index].lastColor;
    if (hole >= 0)
    {
     Vector3 offset = feq[hole] - this.GetInputPos_KeyNoteArea(fx, fy);
     float distanceSq = offset.x * offset.x + offset.y * offset.y;
     float radius = fez[hole] * 1.2f;
     radius *= radius;
     if (distanceSq < radius)
     {
      return true;
     }
    }
    return false;
   }
   /// <summary>
   /// A renew call resets the depth to 0. Each other call lowers it by 25, floored at -500, so
   /// after 20 calls in a row it stays at -500.
   /// </summary>
   private int GetNoteDepth(bool renew)
   {
    if (renew)
    {
     this.ffm = 0;
    }
    else
    {
     this.ffm -= 25;
     if (this.ffm < -500)
     {
      this.ffm = -500;
     }
    }
    return this.ffm;
   }
   /// <summary>
   /// Classes hole numbers: 0 and 3–5 give 2, 6–9 give 3, and 1, 2, negatives or 10 and above give
   /// 0.
   /// </summary>
   private int KeyNoteSide_Check(int sn)
   {
    if (sn == 0 || (sn == 3 || sn == 4 || sn == 5))
    {
     return 2;
    }
    if (sn == 6 || sn == 7 || sn == 8 || sn == 9)
    {
     return 3;
    }
    return 0;
   }
   /// <summary>
   /// Like KeyNoteSide_Check, but for the wider range: 0 and 4–8 give 2, 9–14 give 3, anything else
   /// gives 0.
   /// </summary>
   private int KeyNoteSide_Check2(int sn)
   {
    if (sn == 0 || (sn == 4 || sn == 5 || sn == 6 || sn == 7 || sn == 8))
    {
     return 2;
    }
    if (sn == 9 || sn == 10 || sn == 11 || sn == 12 || sn == 13 || sn == 14)
    {
     return 3;
    }
    return 0;
   }
   /// <summary>
   /// Reads the last main hole stored in ffn. Class-0 holes give false and class-3 holes give true.
   /// For class-2 holes the sign of ffr decides, and an ffr of zero counts as true.
   /// </summary>
   private bool GetThink_NoteSide()
   {
    int side = this.ffn;
    if (this.KeyNoteSide_Check(side) < 2)
    {
     return false;
    }
    if (this.KeyNoteSide_Check(side) > 2)
    {
     return true;
    }
    if (side < 6)
    {
     if (this.ffr < 0)
     {
      return false;
     }
     return true;
    }
    else
    {
     if (this.ffr > 0)
     {
      return true;
     }
     return false;
    }
   }
   /// <summary>
   /// Finds the hole nearest the mouse by squared 2D distance over the first fff holes. Because the
   /// comparison is strict, a tie keeps the earlier index, and with no holes the result is 0.
   /// </summary>
   private int EditingMode_FindNearHole()
   {
    Vector3 mousePos = Input.mousePosition;
    float nearestDistance = 1E+09f;
    int result = 0;
    for (int i = 0; i < this.fff; i++)
    {
     Vector3 offset = this.feq[i] - this.GetInputPos_KeyNoteArea(mousePos.x, mousePos.y);
     float distanceSq = offset.x * offset.x + offset.y * offset.y;
     if (result < 0 || nearestDistance > distanceSq)
     {
      nearestDistance = distanceSq;
      result = i;
     }
    }
    return result;
   }
   private void SetNoteHole(int index, bool sameHole)
   {
    int subHole = -1;
    int mainHole;
    // A note with an explicit hole keeps it. If its pair flag is set, the partner is derived from
    // the main hole; a main hole outside the listed cases leaves the note unpaired.
    if (this.err[index].holeIndex >= 0)
    {
     mainHole = this.err[index].holeIndex;
     if ((this.err[index].lane & this.ewz) != 0)
     {
      if (mainHole == 15)
      {
       subHole = 5;
      }
      else if (mainHole == 16)
      {
       subHole = 6;
      }
      else if (mainHole < 9 || mainHole == 11 || mainHole == 14)
      {
       subHole = mainHole + 3;
      }
      else if ((mainHole <= 13 && mainHole != 9 && mainHole != 10) || mainHole == 17)
      {
       subHole = mainHole - 3;
      }
      else if (mainHole == 9)
      {
       subHole = 11;
      }
      else if (mainHole == 10)
      {
       subHole = 14;
      }
     }
     this.err[index].lastColor = subHole;
     this.err[index].holeIndex = mainHole;
     this.ffn = mainHole;
    }
    else if ((this.err[index].lane & this.ewz) != 0)
    {
     mainHole = 1;
     subHole = 3;
     this.err[index].lastColor = subHole;
     this.err[index].holeIndex = mainHole;
     if (this.ffr < 0)
     {
      this.ffr = 1;
     }
     else
     {
      this.ffr = -1;
     }
    }
    else if ((int)this.err[index].keyNoteType == 1)
    {
     // If the previous note has type 0, ffq grows by 5; otherwise it is set to 1 or 2 by side. The
     // hole is 3 plus the low two bits, so ffq 1→4, 2→5 and 3+5=8→3, keeping holes in 3–6.
     if (index > 0 && (int)this.err[index - 1].keyNoteType == 0)
     {
      this.ffq += 5;
     }
     else if (this.GetThink_NoteSide())
     {
      this.ffq = 1;
     }
     else
     {
      this.ffq = 2;
     }
     mainHole = 3 + (this.ffq & 3);
     this.err[index].holeIndex = mainHole;
     this.err[index].lastColor = subHole;
    }
    else
    {
     // sameHole reuses the last main hole. Otherwise C#'s % keeps the sign, so the result is
     // negated: an ffe of -7 gives -2, then 2, always in 0–4.
     if (sameHole)
     {
      mainHole = this.ffn;
      this.ffq = mainHole;
     }
     else
     {
      mainHole = this.ffe % 5;
      if (mainHole < 0)
      {
       mainHole = -mainHole;
      }
      this.ffe += this.ffr;
     }
     this.err[index].lastColor = subHole;
     this.err[index].holeIndex = mainHole;
     this.ffn = mainHole;
    }
    // subHole is negative only for unpaired notes, so the pair branch runs only for paired
    // notes.
    if (subHole >= 0)
    {
     this.fes[mainHole] = 0;
     this.fes[subHole] = 0;
     this.fep[mainHole].spriteName = this.ffh;
     this.fep[subHole].spriteName = this.ffh;
     this.fep[mainHole].transform.localEulerAngles = Vector3.zero;
     this.fep[subHole].transform.localEulerAngles = Vector3.zero;
     // If neither hole is shown, the main hole starts at 1.5 × nextData and the partner at 1.05 ×.
     // If only one is shown, the hidden one copies its size. If both are shown, the sizes stay as
     // they are.
     if (!this.fep[mainHole].enabled && !this.fep[subHole].enabled)
     {
      this.fez[mainHole] = this.nextData * 1.5f;
      this.fez[subHole] = this.nextData * 1.05f;
     }
     else if (this.fep[mainHole].enabled && !this.fep[subHole].enabled)
     {
      this.fez[subHole] = this.fez[mainHole];
     }
     else if (!this.fep[mainHole].enabled && this.fep[subHole].enabled)
     {
      this.fez[mainHole] = this.fez[subHole];
     }
    }
    else if (!this.fep[mainHole].enabled)
    {
     // A hidden single hole starts at messageEnabled, which UpdateKeyNoteHole also uses as the
     // base minimum size.
     this.fez[mainHole] = this.messageEnabled;
    }
    // This runs after holeIndex and lastColor are written, because the start position reads both.
    Vector3 bubbleStar_StartPosition = this.GetBubbleStar_StartPosition(index, sameHole);
    this.err[index].longerDegree = 8;
    this.err[index].apv = bubbleStar_StartPosition;
    this.err[index].currentPosition = bubbleStar_StartPosition;
    // Only when ffb[0] is exactly 1.7 does this set a new colour target and a rate of 6 per
    // second, which UpdateKeyNoteHole then eases toward.
    if (this.ffb[0] == 1.7f)
    {
     this.ffb[1] = this.idInstance;
     this.ffb[4] = 6f;
    }
   }
   private Vector3 GetBubbleStar_StartPosition(int index, bool sameHole)
   {
    int hole = this.err[index].holeIndex;
    Vector3 result;
    // A stored non-zero start position is reused with z forced to -1000, and the depth is reset.
    if (this.err[index].noteStartPos != Vector3.zero)
    {
     result = this.err[index].noteStartPos;
     result.z = -1000f;
     this.ffp = result;
     this.ers[this.eqk].GetComponent<UISprite>().depth = this.GetNoteDepth(true);
     return result;
    }
    if (!sameHole)
    {
     Vector3 holePos = this.feq[hole];
     float x = 0f;
     // For example, a hole at y 4 gives y = -6 + 3/1.5 = -4. An unpaired note is then pushed six
     // times further from the hole along that line: a hole at (3,4) gives (3,4) - (3,8)×6 =
     // (-15,-44).
     float y = -6f + (7f - holePos.y) / 1.5f;
     result = new Vector3(x, y, 0f);
     if (this.err[index].lastColor < 0)
     {
      result = holePos - (holePos - result) * 6f;
     }
     else
     {
      result.y += 0.1f;
     }
     this.ffp = result;
     // Fresh positions lower the sprite depth by 25 each time, so notes placed one after another
     // get stepped depths.
     this.ers[this.eqk].GetComponent<UISprite>().depth = this.GetNoteDepth(false);
    }
    else
    {
     // A note on the same hole starts where the previous fresh note did, taken from the cached
     // ffp.
     this.ers[this.eqk].GetComponent<UISprite>().depth = this.GetNoteDepth(true);
     result = this.ffp;
    }
    // The result is stored on the note, so a later call returns it through the first branch unless
    // it is the zero vector.
    this.err[index].noteStartPos = result;
    return result;
   }
   private void UpdateKeyNoteHole()
   {
    // Counts each note flagged apq in the window once for its main hole and once for its paired
    // hole.
    int[] noteCounts = new int[this.fff];
    for (int i = 0; i < this.fff; i++)
    {
     noteCounts[i] = 0;
    }
    for (int i = this.eqi; i < this.eqh; i++)
    {
     if (this.err[i].apq)
     {
      if (this.err[i].holeIndex >= 0)
      {
       noteCounts[this.err[i].holeIndex]++;
      }
      if (this.err[i].lastColor >= 0)
      {
       noteCounts[this.err[i].lastColor]++;
      }
     }
    }
    float noteScaleBPM = this.GetNoteScaleBPM();
    int activeHoles = 0;
    for (int j = 0; j < this.fff; j++)
    {
     if (this.fep[j].enabled)
     {
      float noteScaleHole = this.GetNoteScaleHole(this.fez[j], noteScaleBPM);
      this.fep[j].transform.localScale = new Vector3(noteScaleHole, noteScaleHole, 1f);
      // A hole with no notes is hidden, and fer, few and fex are reset, with fes set to 6.
      if (noteCounts[j] == 0)
      {
       this.fer[j] = 0f;
       this.fep[j].enabled = false;
       this.fes[j] = 6;
       this.fep[j].spriteName = this.ffh;
       this.few[j] = 0f;
       this.fex[j] = 0f;
      }
      else
      {
       float holeSize = this.fez[j];
       // The minimum size grows with fes: fes 0 gives 1×, fes 6 gives 2×, and fes 18 or more is
       // capped at 4× messageEnabled.
       float sizeRate = (float)this.fes[j] / 6f + 1f;
       if (sizeRate > 4f)
       {
        sizeRate = 4f;
       }
       float minSize = this.messageEnabled * sizeRate;
       if (holeSize > minSize)
       {
        // Shrinks at 6 × messageEnabled per second and never goes below the minimum size.
        float shrink = this.messageEnabled * 6f * Time.fixedDeltaTime;
        holeSize -= shrink;
        // The sprite resets only on the step where the size falls from above firstMessage - 0.2 to
        // firstMessage - 0.5 or below.
        if (this.fez[j] > this.firstMessage - 0.2f && holeSize <= this.firstMessage - 0.5f)
        {
         this.fep[j].spriteName = this.ffh;
        }
        if (holeSize < minSize)
        {
         holeSize = minSize;
        }
        this.fez[j] = holeSize;
       }
       // fex moves toward few at 1.3 per second without overshooting. It sets the amplitude of a
       // sine bob (0.35 × fex) whose phase is offset by 0.3 for each hole.
       if (this.fex[j] < this.few[j])
       {
        float step = Time.fixedDeltaTime * 1.3f;
        this.fex[j] += step;
        if (this.fex[j] > this.few[j])
        {
         this.fex[j] = this.few[j];
        }
       }
       else if (this.fex[j] > this.few[j])
       {
        float step = -Time.fixedDeltaTime * 1.3f;
        this.fex[j] += step;
        if (this.fex[j] < this.few[j])
        {
         this.fex[j] = this.few[j];
        }
       }
       float wave = Mathf.Sin(Time.time + (float)j * 0.3f) * 0.35f * this.fex[j];
       Vector3 basePos = this.feq[j];
       this.fep[j].transform.localPosition = new Vector3(basePos.x, basePos.y + wave, basePos.z);
       activeHoles++;
      }
     }
     if (noteCounts[j] == 0)
     {
      // This runs for every empty hole, including holes that were already hidden.
      this.fey[j] = this.timerCollection;
     }
    }
    if (activeHoles == 0 && this.ffb[3] != 1.7f && (this.categoryCache > 0f || this.eqh >= this.err.Count) && this.eyp == 3f && this.ext == 0)
    {
     this.ffb[1] = this.idInstance;
     this.ffb[4] = 4f;
    }
    // While ffb[1] differs from ffb[2], ffb[0] steps toward ffb[1] at ffb[4] per second. The three
    // entries become the red, green and blue of ffa's background colour.
    if (this.ffb[1] != this.ffb[2])
    {
     if (this.ffb[0] < this.ffb[1])
     {
      this.ffb[0] += Time.fixedDeltaTime * this.ffb[4];
      if (this.ffb[0] > this.ffb[1])
      {
       this.ffb[0] = this.ffb[2];
      }
     }
     else if (this.ffb[0] > this.ffb[1])
     {
      this.ffb[0] -= Time.fixedDeltaTime * this.ffb[4];
      if (this.ffb[0] < this.ffb[1])
      {
       this.ffb[0] = this.ffb[2];
      }
     }
     this.ffa.backgroundColor = new Color(this.ffb[0], this.ffb[1], this.ffb[2], 1f);
    }
    if (this.handlerPosition != 0f)
    {
     // A positive timer counts down. Above 0.2 it scales ffc by 1 + (t - 0.2) × 0.5, so 1.2 gives
     // 1.5. At zero it hides ffd.
     if (this.handlerPosition > 0f)
     {
      this.handlerPosition -= Time.fixedDeltaTime;
      if (this.handlerPosition > 0.2f)
      {
       float scale = (this.handlerPosition - 0.2f) * 0.5f + 1f;
       this.ffc.transform.localScale = new Vector3(scale, scale, 1f);
      }
      if (this.handlerPosition <= 0f)
      {
       this.ffd.enabled = false;
       this.handlerPosition = 0f;
      }
     }
     else
     {
      this.handlerPosition += Time.fixedDeltaTime;
      // A negative timer counts up and scales ffc by (2 - t) × 0.5 + 1, so -1 gives 2.5.
      float scale = (2f - this.handlerPosition) * 0.5f + 1f;
      this.ffc.transform.localScale = new Vector3(scale, scale, 1f);
      if (this.handlerPosition >= 2f)
      {
       this.ffd.enabled = false;
       this.handlerPosition = 0f;
      }
     }
    }
   }
   private float GetNoteScaleBPM()
   {
    float beatsPerSecond = GlobalData.ahf / 60f;
    float elapsed = GlobalMusicManager.sensor.audioSource.time - this.eso.offset;
    // This is the beat position within a 0.8-beat cycle. A phase of 0 gives a pulse of 4.6, and
    // 0.7 gives 0.575, which is retried as (0.7 - 0.6) × 8 = 0.8 and floored to 1. Before 0.6
    // beats, C#'s % keeps the phase negative, which makes the pulse larger.
    float phase = (elapsed * beatsPerSecond - 0.6f) % 0.8f;
    float pulse = (0.8f - phase) * 5.75f;
    if (pulse < 1f)
    {
     pulse = (phase - 0.6f) * 8f;
     if (pulse < 1f)
     {
      pulse = 1f;
     }
    }
    this.currentVariable = pulse;
    int level = this.eui;
    if (this.fcy)
    {
     level++;
    }
    // Level 3, or 2 with fcy set, reaches the 2× cap.
    float levelScale = 1f + (float)level / 3f;
    if (levelScale > 2f)
    {
     levelScale = 2f;
    }
    return pulse * levelScale;
   }
   private float GetNoteScaleHole(float holeSize, float bpmSize)
   {
    // Holes at the base size get 1.75 × the beat pulse, a hole 0.5 above base gets 1.5 ×, and
    // holes 1.5 or more above base get 1 ×.
    float factor = (holeSize - this.messageEnabled) / 2f;
    factor = 1.75f - factor;
    if (factor < 1f)
    {
     factor = 1f;
    }
    return holeSize + bpmSize * factor;
   }
   private void LongNoteSlider_Init()
   {
    for (int i = 0; i < this.fft; i++)
    {
     this.ffs[i].InitSlider(i);
    }
    this.ffu = 0;
   }
   private void LongNoteSlider_Set(int index)
   {
    // Slots are used round-robin across the fft sliders, so the next note after fft of them reuses
    // slot 0. The slot number is stored on the note in longerDegree.
    int slot = this.ffu % this.fft;
    int hole = this.err[index].holeIndex;
    if (this.err[index].v2StarPos == Vector2.zero)
    {
     this.ffs[slot].SetSlider(this.err[index]._extra, this.feq[hole].x, this.feq[hole].y);
    }
    else
    {
     this.ffs[slot].SetSlider2(this.err[index]._extra, this.feq[hole].x, this.feq[hole].y, this.err[index].v2StarPos.y, this.err[index].v2StarPos.x);
    }
    this.ffu++;
    this.err[index].longerDegree = slot;
   }
   private void LongNoteSlider_Update(int index)
   {
    int slot = this.err[index].longerDegree;
    if (slot >= 0)
    {
     if (this.err[index].nextQuery != 0)
     {
      this.ffs[slot].UpdateSlider(this.err[index].app, this.eqc);
      // Only runs while nextQuery is non-zero. Holes of class 0, which includes 1–3, 15 and above
      // and negatives, select camera effect 1; holes 9–14 select effect 0; class-2 holes leave the
      // effect unchanged.
      if (this.KeyNoteSide_Check2(this.err[index].holeIndex) < 2)
      {
       this.SetActiveCameraEffect(1);
      }
      else if (this.KeyNoteSide_Check2(this.err[index].holeIndex) > 2)
      {
       this.SetActiveCameraEffect(0);
      }
     }
    }
   }
   private void LongNoteSlider_UpdateStar(int index)
   {
    int slot = this.err[index].longerDegree;
    if (slot >= 0)
    {
     this.ffs[slot].UpdateStar(this.err[index].app, this.feq[this.err[index].holeIndex], this.eqc, this.err[index].nextQuery);
    }
   }
   private void LongNoteSlider_Hide(int index)
   {
    if (this.err[index].longerDegree >= 0)
    {
     this.ffs[this.err[index].longerDegree].HideSlider();
    }
   }
   /// <summary>
   /// The scaling builds on itself: two calls with 2 leave each child at 4 × its earlier start
   /// size.
   /// </summary>
   private void ResizingParticleEffect(GameObject particleSet, float size)
   {
    for (int i = 0; i < particleSet.transform.childCount; i++)
    {
     this.etv = particleSet.transform.GetChild(i).GetComponent<ParticleSystem>();
     this.etv.startSize *= size;
    }
   }
   /// <summary>
   /// Places the set at z -4.5, behind the -5 used by the front variant. Clearing first makes a
   /// playing child restart from empty.
   /// </summary>
   private void PlayParticleEffect(GameObject particleSet, Vector2 pos)
   {
    this.nameCount.Set(pos.x, pos.y, -4.5f);
    particleSet.transform.localPosition = this.nameCount;
    for (int i = 0; i < particleSet.transform.childCount; i++)
    {
     this.etv = particleSet.transform.GetChild(i).GetComponent<ParticleSystem>();
     if (this.etv.isPlaying)
     {
      this.etv.Clear();
     }
     this.etv.Play();
    }
   }
   private void PlayParticleEffect_Front(GameObject particleSet, Vector2 pos)
   {
    this.nameCount.Set(pos.x, pos.y, -5f);
    particleSet.transform.localPosition = this.nameCount;
    for (int i = 0; i < particleSet.transform.childCount; i++)
    {
     this.etv = particleSet.transform.GetChild(i).GetComponent<ParticleSystem>();
     if (this.etv.isPlaying)
     {
      this.etv.Clear();
     }
     this.etv.Play();
    }
   }
   private void StopParticleEffect(GameObject particleSet)
   {
    for (int i = 0; i < particleSet.transform.childCount; i++)
    {
     this.etv = particleSet.transform.GetChild(i).GetComponent<ParticleSystem>();
     this.etv.Stop();
    }
   }
   private bool GetNoteHeartRange(int NoteDirection)
   {
    // Returns false once fga reaches ezc × 10. Otherwise it is a random roll: with 300 notes and
    // ezc 2, range/ezc is 50, so 0 comes up 1 time in 50 and gives false. It also gives false
    // within 0.2 s before eyp.
    int range = this.err.Count / 3;
    int limit = this.ezc * 10;
    if (this.fga >= limit)
    {
     return false;
    }
    if (this.fga < limit)
    {
     if (this.eyp > Time.time)
     {
      if (this.eyp - 0.2f < Time.time)
      {
       return false;
      }
      if (this.eyp - 0.1f < Time.time)
      {
       range = 500 / this.ezc;
      }
     }
     range = global::UnityEngine.Random.Range(0, range / this.ezc);
     if (range == 0)
     {
      return false;
     }
    }
    return true;
   }
   private bool GetNoteHeartProbability(int noteIndex)
   {
    if (this.ffz < 100)
    {
     return false;
    }
    if (this.eww)
    {
     return false;
    }
    // Needs ffz of at least 100, eww false, lastVariable exactly 1.7, fbh set, a paired note and a
    // non-zero fdn. The ratio is an integer percentage.
    if (this.lastVariable == 1.7f && this.fbh && ((this.err[noteIndex].lane & this.ewz) != 0 && this.fdn != 0))
    {
     int ratio = this.fdm * 100 / this.fdn;
     int remaining = this.fdn - this.fdm;
     // The final roll succeeds with chance 50/ffz, for example 25% when ffz is 200.
     if (this.eze == 0 && ratio >= 75 && remaining > 50 && global::UnityEngine.Random.Range(0, this.ffz) < 50)
     {
      return true;
     }
    }
    return false;
   }
   private string GetHearNoteSprite()
   {
    if (this.eyp == 0f)
    {
     return "T_play_good_01";
    }
    return "T_play_bad_01";
   }
   private void Finished_HeartNoteMesh()
   {
    for (int i = this.eqi; i < this.eqh; i++)
    {
     if (this.err[i].apq)
     {
      // The masked lane must equal exactly 1024, so subtracting 1024 clears just that bit. The
      // sprite at slot i % erx switches from either heart sprite back to blue.
      if ((this.err[i].lane & this.ewx) == 1024)
      {
       int slot = i % this.erx;
       if (this.ert[slot].spriteName == "T_play_bad_01" || this.ert[slot].spriteName == "T_play_good_01")
       {
        this.ert[slot].spriteName = "T_play_ob_blue";
       }
       this.err[i].lane -= 1024;
      }
     }
    }
   }
   private string GetColorNote_SpriteName(int code, int index)
   {
    bool flag;
    if ((this.err[index].lane & this.ewz) != 0)
    {
     flag = true;
    }
    else
    {
     flag = false;
    }
    if (this.ezs == 0)
    {
     // When ezs is 0, the low two bits choose the colour, so a code of 6 gives yellow. Otherwise
     // paired notes are blue and other notes get a heart that is red for symbal sounds.
     switch (code & 3)
     {
     case 0:
      return "T_play_ob_red";
     case 1:
      return "T_play_ob_blue";
     case 2:
      return "T_play_ob_yellow";
     case 3:
      return "T_play_ob_green";
     }
    }
    else
    {
     if (flag)
     {
      return "T_play_ob_blue";
     }
     if (GameEffectFileUtil.isSoundSymbal(this.err[index].soundIndex))
     {
      return "T_play_heart_red";
     }
     return "T_play_heart_blue";
    }
    return string.Empty;
   }
   private string GetColorLongNote_SpriteName(int code)
   {
    // A non-zero ezs gives the green bar whatever the code.
    if (this.ezs == 0)
    {
     switch (code & 3)
     {
     case 0:
      return "T_play_bar_red_02";
     case 1:
      return "T_play_bar_blue_02";
     case 2:
      return "T_play_bar_yellow_02";
     case 3:
      return "T_play_bar_green_02";
     }
    }
    else
    {
     return "T_play_bar_green_02";
    }
    return string.Empty;
   }
  }
