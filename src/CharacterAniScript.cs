/*
 * Drives a character's Animation component from the scene's AnimationList objects. Awake finds
 * those lists and sorts them by game object name into five slots. AddClips then copies their clips
 * onto this character and keeps their names in four lists by role. StartAnimation picks a clip for
 * the current EAniState and starts or queues it. Update steps through sequence clips on a timer
 * and starts play again once the component falls idle. The provoke index is static, so every
 * instance shares it.
 */
using UnityEngine;
using System.Collections.Generic; // Use lists

public partial class CharacterAniScript : MonoBehaviour{

	private int[] reservedValues = new int[j.SelectionStream.ShowForm(12245)];
	
	private const float DefaultTempo = 120f;
	
	private List<string> basicClips = new List<string> ();
	private List<string> danceClips = new List<string> ();
	private List<string> motionClips = new List<string>();
	private List<string> sequenceClips = new List<string>();	

	private AnimationList firstList;

	private AnimationList secondList;

	private AnimationList thirdList;

	private AnimationList fourthList;

	private AnimationList fifthList;

	/// <summary>
	/// Position in danceClips or sequenceClips of the clip last queued. ResetAnimation puts it back
	/// to its start value, and Update and the dance methods move it.
	/// </summary>
	private int clipIndex;
	
	private float continueTime;

	private audio_play musicPlayer;	

	/// <summary>
	/// Static, so a provoke choice made through any instance is shared by every character.
	/// StartAnimation and ProvokeAnimation both read it.
	/// </summary>
	private static int provokeIndex;
	
	private bool danceAnimation2Enabled;
	private string currentClip;
	
	private EAniState aniState;   // Whichever animation list will be used for this animation
	
	private float animationStartTime;       // Time from start of animation
	
	private float songTime;       // Time from song start
	
	private float lastStateChange;       // Last animation state change
	
	private float lastClipChange;       // Time the current clip was started
	
	private float bpm = j.SelectionStream.gpp(12257); // Beats per minute of the song.
	
	private float playSpeed = j.SelectionStream.gpp(12261);
	
	private float spareTime1;
	
	private float spareTime2;

	/// <summary>
	/// Update returns at once while this is false. StartAnimation, StopAnimation and PauseAnimation
	/// set it.
	/// </summary>
	public bool isAnimating;

	/// <summary>
	/// Lets StartAnimation copy the clips itself when it runs before Start has called AddClips.
	/// </summary>
	private bool clipsAdded;

	/// <summary>
	/// Built once, on the first named list seen by any instance, and shared from then on.
	/// </summary>
	private static Dictionary<string, int> listNameIndex;

	public CharacterAniScript(){
		reservedValues[j.SelectionStream.ShowForm(12249)] = j.SelectionStream.ShowForm(12253);
	}
	
	public void SetDanceAnimation2(bool bEnable){
		danceAnimation2Enabled = bEnable;
	}
	
	public void SetAniState(EAniState eAS){
		aniState = eAS;
	}
	
	public EAniState GetAniState(){
		return aniState;
	}
	
	// SetProvoke
	public void SetProvoke(string aniName){
		// Stores the index of the first dance clip with this name. With no match, the earlier
		// index stays.
		List<string> clips = danceClips;
		
		for(int i=j.SelectionStream.ShowForm(11937);i<clips.Count;i+=j.SelectionStream.ShowForm(11941)){
			if(clips[i] == aniName){
				CharacterAniScript.provokeIndex = i;
				break;
			}
		}
	}
	
	public void SetAnimationSpeed(float BPM){
		bpm = BPM;
		
		// Play speed scales linearly with the tempo, so doubling BPM doubles playSpeed.
		playSpeed = (float)bpm / j.SelectionStream.gpp(11945);
	}
	
	// Whenever we start this animation state we load a new list
	private void InitAnimationList(){
		// Sets a starting state and empties the name lists, which only AddClips refills.
		aniState = (EAniState)j.SelectionStream.ShowForm(11949);
		
		basicClips.Clear ();
		danceClips.Clear ();
		motionClips.Clear ();
		sequenceClips.Clear ();
		
		AnimationList[] lists = FindObjectsOfType(typeof(AnimationList)) as AnimationList[];
		
		// With no lists found, the slots stay as they were, and AddClips later skips each null
		// slot.
		if (lists == null){
			GlobalData.Log(j.PaneLoader.ShowForm(11268));
			return;
		}
		for (int n=j.SelectionStream.ShowForm(11953);n<lists.Length;n+=j.SelectionStream.ShowForm(11981)){
			AnimationList list = lists[n];
			string name = list.gameObject.name;
			if (name != null){
				if (listNameIndex == null){
					Dictionary<string, int> dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(11957));
					dictionary.Add(j.PaneLoader.ShowForm(11321), j.SelectionStream.ShowForm(11961));
					dictionary.Add(j.PaneLoader.ShowForm(11358), j.SelectionStream.ShowForm(11965));
					dictionary.Add(j.PaneLoader.ShowForm(11395), j.SelectionStream.ShowForm(11969));
					dictionary.Add(j.PaneLoader.ShowForm(11434), j.SelectionStream.ShowForm(11973));
					dictionary.Add(j.PaneLoader.ShowForm(11473), j.SelectionStream.ShowForm(11977));
					listNameIndex = dictionary;
				}
				int n2;
				// Names missing from the table are ignored. Values 0 to 3 fill the first four
				// slots and continue the loop. Value 4 breaks out of the switch to fill the fifth
				// slot, and any other value is skipped. When two objects share a name, the later
				// one keeps the slot.
				if (listNameIndex.TryGetValue (name, out n2)){
					switch (n2){
					case 0:
						firstList = list;
						continue;
					case 1:
						secondList = list;
						continue;
					case 2:
						thirdList = list;
						continue;
					case 3:
						fourthList = list;
						continue;
					case 4:
						break;
					default:
						continue;
					}
					fifthList = list;
				}
			}
		}
	}
	
	/// <summary>
	/// Copies the clips of the animation lists found in Awake into this character's Animation and
	/// notes their names: the first list gives the basic clips, the second the dance clips (the
	/// fifth instead while the second dance is on), the third the motion and the fourth the
	/// sequence clips. The names are cleared first, so a second call adds nothing twice.
	/// </summary>
	public void AddClips(){
		basicClips.Clear ();
		danceClips.Clear ();
		motionClips.Clear ();
		sequenceClips.Clear ();
		AddClips(firstList, basicClips);
		AddClips((danceAnimation2Enabled && fifthList != null) ? fifthList : secondList, danceClips);
		AddClips(thirdList, motionClips);
		AddClips(fourthList, sequenceClips);
		clipsAdded = true;
	}

	/// <summary>
	/// Returns at once on a missing list or one without an Animation, so that name list stays
	/// empty. Each clip is added to this object's Animation under its state name, so the names kept
	/// here can be passed to Play and CrossFadeQueued.
	/// </summary>
	private void AddClips(AnimationList list, List<string> names){
		if (list == null || list.animation == null){
			return;
		}
		foreach (AnimationState state in list.animation){
			animation.AddClip(state.clip, state.name);
			names.Add(state.name);
		}
	}
	
	public void ResetAnimation(){
		// Stops all clips and puts the clip index back to its start, so the next clip begins a
		// fresh run.
		animation.playAutomatically = j.SelectionStream.ShowForm(11989) != 0;
		clipIndex = j.SelectionStream.ShowForm(11993);
		animation.Stop ();
	}
	
public void PauseAnimation(bool enabled) {
    // Disabling the Animation component halts sampling. isAnimating follows it, so Update also
    // stands still.
    animation.enabled = enabled;
    isAnimating = enabled;
}

public void StartAnimation() {
    // Covers a call from other code before Start has run.
    if (!clipsAdded) AddClips();

    ResetAnimation();
    isAnimating = j.SelectionStream.ShowForm(11997) != 0;

    List < string > clips = null;
    // Several result and menu states share the motion clips, and both sequence states share the
    // sequence clips.
    switch (aniState) {
    case EAniState.IDLE:
        clips = basicClips;
        break;
    case EAniState.DANCE:
        clips = danceClips;
        break;
    case EAniState.HIT_WIN:
    case EAniState.HIT_LOSE:
    case EAniState.ROULETTE:
    case EAniState.RESULT:
    case EAniState.MENU_READY:
    case EAniState.AniDance_F_3:
        clips = motionClips;
        break;
    case EAniState.E_ANI_PLAY:
    case EAniState.SUCCESS:
        clips = sequenceClips;
        break;
    }

    string curAnim;
    // In this state the clip comes from provokeIndex. It falls back to a fixed slot when the index
    // lies past the list's end. The speed follows the tempo in GlobalData.ahf, and songTime is
    // taken from the music clock, or from Time.time when no player exists.
    if ((int)aniState == j.SelectionStream.ShowForm(12001)) {
        if (provokeIndex<clips.Count){ curAnim = clips[provokeIndex]; }
        else{ curAnim = clips[j.SelectionStream.ShowForm(12109)]; }               
        SetAnimationSpeed( GlobalData.ahf );
        songTime = (musicPlayer == null)?Time.time:musicPlayer.audio.time;
    }
    else {
        if ((int)aniState == j.SelectionStream.ShowForm(12005)) {
            curAnim = clips[j.SelectionStream.ShowForm(12009)];
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12013)){
            curAnim = clips[j.SelectionStream.ShowForm(12017)];
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12021)){
            // In this and the following branches, the slot chosen depends on whether the list
            // holds more clips than a set count.
            if (clips.Count <= j.SelectionStream.ShowForm(12025))
                curAnim = clips[j.SelectionStream.ShowForm(12029)];
            else{ curAnim = clips[j.SelectionStream.ShowForm(12033)]; }
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12037)){
            if (clips.Count <= j.SelectionStream.ShowForm(12041)) 
                curAnim = clips[j.SelectionStream.ShowForm(12045)];
            else{ curAnim = clips[j.SelectionStream.ShowForm(12049)]; }
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12053)){
            if (clips.Count <= j.SelectionStream.ShowForm(12057))
                curAnim = clips[j.SelectionStream.ShowForm(12061)];
            else{ curAnim = clips[j.SelectionStream.ShowForm(12065)]; }
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12069)){
            if (clips.Count <= j.SelectionStream.ShowForm(12073))
                curAnim = clips[j.SelectionStream.ShowForm(12077)];
            else{ curAnim = clips[j.SelectionStream.ShowForm(12081)]; }
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12085)){
            curAnim = clips[j.SelectionStream.ShowForm(12089)];
        }
        else if((int)aniState == j.SelectionStream.ShowForm(12093)){
            curAnim = clips[j.SelectionStream.ShowForm(12097)];
        }
        else{
            // Random.Range with int bounds excludes the upper one, so any clip from the start
            // value up to the last can be chosen.
            curAnim = clips[Random.Range(j.SelectionStream.ShowForm(12101), clips.Count)];
        }
        // Every state outside the provoke branch plays at this one fixed speed rather than at the
        // song tempo.
        SetAnimationSpeed(j.SelectionStream.gpp(12105));
    }

    // If a clip is still playing, the new one is crossfaded in after it through the queue.
    // Otherwise it starts at once.
    if(animation.isPlaying){
        animation.CrossFadeQueued(curAnim, j.SelectionStream.gpp(12113), (QueueMode)j.SelectionStream.ShowForm(12117));
    } else { animation.Play(curAnim); }

    // lastClipChange uses Time.time for Update's timer, while animationStartTime follows the music
    // clock when a player exists. currentClip marks that a clip has been started, which Start
    // checks.
    lastClipChange = Time.time;
    animationStartTime = (musicPlayer == null)?Time.time:musicPlayer.audio.time;
    currentClip = curAnim;
}

public void StopAnimation(){
    // Clearing isAnimating also stops Update from stepping clips or starting play again.
    isAnimating = j.SelectionStream.ShowForm(12121) != 0;
    animation.Stop();
}

// This function is called after song finishes
public void ContinueDance(int ClipNum){
    // StartAnimation can overwrite songTime, so the value is kept here and put back after the
    // restart.
    float savedSongTime = songTime;

    if( (int)aniState == j.SelectionStream.ShowForm(12125) )
        ResetAnimation();
    else
    {
        SetAniState((EAniState)j.SelectionStream.ShowForm(12129));
        StartAnimation();
        songTime = savedSongTime;
    }
        
    continueTime = j.SelectionStream.gpp(12133);

    // An out-of-range clip number leaves clipIndex and the queue unchanged. A valid one queues
    // that dance clip at the tempo speed.
    if(ClipNum < danceClips.Count){
        clipIndex = ClipNum;
        AnimationState state = animation.CrossFadeQueued(danceClips[clipIndex], j.SelectionStream.gpp(12137), (QueueMode)j.SelectionStream.ShowForm(12141));
        state.speed = playSpeed;
    }
}

public void SetAnimation(string aniName) {
    // Only the dance clips are searched, and only the first match is queued. An unknown name does
    // nothing.
    List < string > clips = danceClips;

    for (int i=j.SelectionStream.ShowForm(12145);
    i < clips.Count; i+=j.SelectionStream.ShowForm(12157))
        if (clips[i] == aniName) {
            animation.CrossFadeQueued(clips[i], j.SelectionStream.gpp(12149),
                                      (QueueMode)j.SelectionStream.ShowForm(12153));
            break;
        }
}

public void ProvokeAnimation() {
    // A stale provokeIndex from a longer list falls back to the same fixed slot as StartAnimation;
    // SetProvoke only sets it from a matching entry.
    if (provokeIndex < danceClips.Count){ animation.PlayQueued(danceClips[provokeIndex]); }
    else{ animation.PlayQueued(danceClips[j.SelectionStream.ShowForm(12109)]); }
}

    public void Awake(){
        InitAnimationList ();
        musicPlayer = GlobalMusicManager.sensor;
    }

    void Start () {
        AddClips ();
        // Start runs after every Awake in the scene, so the music player is read again here and
        // the slots from InitAnimationList are already filled.
        musicPlayer = GlobalMusicManager.sensor;
        if(musicPlayer == null){
            GlobalData.Log(j.PaneLoader.ShowForm(11516));
        }
        
        // Skips the start when other code has already started a clip.
        if(currentClip == null){
            StartAnimation();
        }
        
    }

    void Update () {
        // Nothing below runs while the character is paused or stopped.
        if(!isAnimating) return;

        List < string > clips = null;
        switch (aniState) {
        case EAniState.IDLE:
            clips = basicClips;
            break;
        case EAniState.DANCE:
            clips = danceClips;
            break;
        case EAniState.HIT_WIN:
        case EAniState.HIT_LOSE:
            clips = motionClips;
            break;
        case EAniState.E_ANI_PLAY:
        case EAniState.SUCCESS:
            clips = sequenceClips;
            break;
        }

        // Only these states take part in the timed step. For any other state, clips stays null and
        // the step is skipped.
        if(clips != null) 
        {
            // Each step resets lastClipChange, so steps come at most once per interval.
            if((float)(Time.time-lastClipChange) >= j.SelectionStream.gpp(12161))
            {
                if((int)aniState==j.SelectionStream.ShowForm(12165) && clipIndex < j.SelectionStream.ShowForm(12169))
                {
                    clipIndex = clipIndex + j.SelectionStream.ShowForm(12173);
                    // The first stepped state walks sequenceClips from clipIndex onward. The
                    // second reads at a fixed offset into the same list, so the two states use
                    // separate parts of it.
                    animation.CrossFadeQueued(sequenceClips[clipIndex], j.SelectionStream.gpp(12177),
                                              (QueueMode)j.SelectionStream.ShowForm(12181));
                    lastClipChange = Time.time;
                    GlobalData.Log(j.PaneLoader.ShowForm(11551) + clipIndex);
                }
                if((int)aniState==j.SelectionStream.ShowForm(12185) && clipIndex < j.SelectionStream.ShowForm(12189))
                {
                    clipIndex = clipIndex + j.SelectionStream.ShowForm(12193);
                    animation.CrossFadeQueued(sequenceClips[j.SelectionStream.ShowForm(12197) + clipIndex], j.SelectionStream.gpp(12201),
                                              (QueueMode)j.SelectionStream.ShowForm(12205));
                    lastClipChange = Time.time;
                    GlobalData.Log(j.PaneLoader.ShowForm(11574) + (j.SelectionStream.ShowForm(12209) + clipIndex));
                }
            }
        }

        // Once nothing plays, the dance state at one speed queues the provoke clip again, and
        // another state starts a new clip through StartAnimation.
        if(!animation.isPlaying){
            // Dancing on music
            if(playSpeed == j.SelectionStream.gpp(12213) && (int)aniState==j.SelectionStream.ShowForm(12217))
                ProvokeAnimation();
            // Not-Dancing on music
            else if((int)aniState == j.SelectionStream.ShowForm(12221))
                StartAnimation();
        }
    }
    
    public void SetNextDanceClip(int clipNum, float ftime)
    {
        // Calls outside one state are ignored and leave clipIndex as it was.
        if ((int)aniState != j.SelectionStream.ShowForm(12225))
            return;
        
        List < string > clips = danceClips;

        if(clips != null)
        {
            GlobalData.Log(j.PaneLoader.ShowForm(11597) + lastStateChange);
            // The old value is logged before it is reset.
            lastStateChange = j.SelectionStream.gpp(12229);

            // clipIndex takes the new number even when no clip is queued below.
            clipIndex = clipNum;

            if(!(clips.Count < j.SelectionStream.ShowForm(12233))
               && clipIndex < clips.Count){
                AnimationState state = animation.CrossFadeQueued(clips[clipIndex], j.SelectionStream.gpp(12237), (QueueMode)j.SelectionStream.ShowForm(12241));
                // The queued state plays at the speed set through SetAnimationSpeed.
                state.speed = playSpeed;
            }
        }
    }
}
