/*
 * Loads a chart and its effect sounds for play, then starts the music once everything is ready.
 * Start sets up the player boards and sends the server request. LoadKeynote reads the chart into
 * eso from a local file or from a downloaded bundle, and each later step is started by the one
 * before it or by its load callback. LoadEffectSoundAndStart gathers the needed effect codes into
 * fci, and ProcessMobileEffectClipLoadingAndStart fills fcj with clips, re-entering itself after
 * each wave file it loads. It then builds audio sources, note timings and the playable note list
 * err before PrePareGameStart runs. Sources are cached per effect code in etr, so fcj can be
 * cleared once they exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class GamePlay : MonoBehaviour {
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private bool PastPakketAsync, badWord, genuineNetFont, pokeVoice, usingClub;
	private int amountIndex, dbInfo, holdAssetGainCallOfThree, motionEdAbsolutePos, motionEdAbsolutePosFinder;
	private int multiSoundHoldCountMax, portEdit, tipScore, typeCollect;
	private float badPercent, baselineReq, cameraHeight, closedLength, closedPlay, closedThree, doubleBuffering;
	/// <summary>
	/// holdBeginMSec and holdEndMSec are copied from GlobalData in
	/// ProcessMobileEffectClipLoadingAndStart and bound the run of notes that
	/// MakeKeyAndKeynoteHolData leaves out of err.
	/// </summary>
	private float holdBeginMSec, holdEndMSec, multiChoice, nextInformation, playerSpeed, resPath, sourceFade, timeBBK;
	private AudioSource basisCount, holdNoteSoundAudience, soundBadWord, soundCombo, soundEndering, soundExtraFirst;
	private AudioSource soundExtraSecond, soundFever, soundGradeA, soundGradeB, soundGradeC, soundGradeD, soundGradeS;
	private AudioSource soundHoldClear, soundHoldCreate, soundHoldInvalid, soundHoldPoint, soundMiss, soundNormal, soundPoking;
	private AudioSource soundPrepare_1, soundPrepare_2, soundPrepare_3, soundPrepare_4, soundPrepare_GO, soundSTart;
	private AudioSource soundTimer, soundWalk;
	private iCanProxy canProxy;
	private GameObject effectLog, noteFieldRoot;
	/// <summary>
	/// Sized to holdAssetGainCallOfThree in PrePareGameStart and null before that.
	/// </summary>
	private float[] holdAssetGain;
	/// <summary>
	/// SetPosNoteHole_4x3 writes the x of twelve entries here and copies the first amountIndex
	/// entries onto ndSteady, so both arrays need at least amountIndex slots.
	/// </summary>
	private Vector3[] hole_4xVector;
	private Transform m_DefaultPositionScore, m_DefaultPositionScoreBig, m_DefaultPositionScoreEffect, m_EffectHolder;
	private UIAtlas mapNoteEffect;
	private GameObject[] ndSteady, playerNote;
	private UILabel tagbutt;
	private Vector3 vecNoteEffect, vecOriPosOne, vecOriPosThree, vecOriPosTwo, vecOriScaleOne, vecOriScaleThree;
	private Vector3 vecOriScaleTwo, vecScoreBigPos, vecScorePos, vecSize;

	/******************************   Start  ******************************/

	void Start () {	
		
		GlobalData.messageMap = StrCol.COL_UIPLAY_MESSAGE_MAP;

		// Without a network table only portEdit is set here; with one, usingClub decides whether
		// the club boards below are filled.
		if(GlobalData.networkTable == null){
			portEdit = j.SelectionStream.ShowForm(105592);
		}else{
			usingClub = j.SelectionStream.ShowForm(105588) != 0;
		}
		LoadPersonalData();
		// Each of these two flags picks one of two lookup values, depending on whether the
		// account's childFilter equals StrCol.COL_UIPLAY_BABY_CODE.
		pokeVoice = ((GlobalData.myAccountInfo.childFilter != StrCol.COL_UIPLAY_BABY_CODE)? j.SelectionStream.ShowForm(105596) : j.SelectionStream.ShowForm(105600)) != 0;
		badWord	= ((GlobalData.myAccountInfo.childFilter != StrCol.COL_UIPLAY_BABY_CODE)? j.SelectionStream.ShowForm(105604) : j.SelectionStream.ShowForm(105608)) != 0;

	
		tagbutt		= GameObject.Find(StrCol.COL_ARTICLE_UIPLAY_HOLD_SPRITE).GetComponent<UILabel>();
		
		SetScreen();

		// For each table entry, a ClubPlayInfo is built in fbt at slot idx and indexed by
		// idPosition in fbw, where Add throws if two entries share an id. The matching board from
		// playerNote is then labelled with the entry's nameEnabled.
		if(usingClub){
			fbt = new ClubPlayInfo[GlobalData.networkTable.Count];
			fbw = new Dictionary<string, ClubPlayInfo>();
			
			int idx = j.SelectionStream.ShowForm(105612);
			foreach (var t in GlobalData.networkTable)
			{
				fbt[idx] = new ClubPlayInfo();
				fbt[idx].idPosition = t;
				fbt[idx].childLock		= idx;
				// The board is taken from playerNote at the same slot, so playerNote needs a slot
				// for every index the loop reaches.
				fbt[idx].fih				= playerNote[idx].GetComponent<UIScoreUp>();
				fbt[idx].fii				= GetTakeny(t.idPosition);
				fbt[idx].childFilter		= idx;
				
				fbw.Add(t.idPosition, fbt[idx]);

				var inform	= playerNote[idx].transform.parent;
				inform.FindChild(StrCol.COL_FORM_PLAYER_BOARD_CLUBNAME_CLUB).GetComponent<UILabel>().text = t.nameEnabled;

				// The local player's entry becomes fbu, plays its board animation and gets a
				// tinted name plate; every other entry gets a white one.
				if(t.idPosition == GlobalData.myAccountInfo.idPosition){
					fbu = fbt[idx];

					inform.animation.Play();
					inform.FindChild(StrCol.COL_FORM_PLAYER_BOARD_NAME_BLACK).GetComponent<UISlicedSprite>().color = new Color32((byte)j.SelectionStream.ShowForm(105616),(byte)j.SelectionStream.ShowForm(105620),(byte)j.SelectionStream.ShowForm(105624), (byte)j.SelectionStream.ShowForm(105628));
				}else{
					inform.FindChild(StrCol.COL_FORM_PLAYER_BOARD_NAME_BLACK).GetComponent<UISlicedSprite>().color = Color.white;
				}


				idx						+= j.SelectionStream.ShowForm(105632);
			}

			// Boards from the first unused slot up to the bound get an empty club name, so boards
			// with no table entry show no club.
			for(int idx2 = idx; idx2 < j.SelectionStream.ShowForm(105640); idx2 += j.SelectionStream.ShowForm(105636)){
				playerNote[idx2].transform.parent.FindChild(StrCol.COL_FORM_PLAYER_BOARD_CLUBNAME_CLUB).GetComponent<UILabel>().text = string.Empty;
			}

			// usingClub is read again after the boards are filled, so InsertPlaytem and the
			// loading steps see this value, not the one read above.
			usingClub	= j.SelectionStream.ShowForm(105644) != 0;
		}else	fbu	= null;

		ChangeState( (GAMESTATE) j.SelectionStream.ShowForm(105648) );
		
		// The request is sent only when the account id is longer than the lookup value; closedPlay
		// then holds a time in Time.time seconds, offset from now.
		if(GlobalData.myAccountInfo.idPosition.Length > j.SelectionStream.ShowForm(105652)){
			InsertPlaytem();
			closedPlay	= Time.time + j.SelectionStream.ShowFloat(105656);
		}

		
		vecSize.Set(j.SelectionStream.ShowFloat(105660),j.SelectionStream.ShowFloat(105664),j.SelectionStream.ShowFloat(105668));
		SetNoteScaleVector(j.SelectionStream.ShowFloat(105672));
		vecNoteEffect.Set(j.SelectionStream.ShowFloat(105676), mapNoteEffect.GetSprite(StrCol.COL_ARTICLE_EFFECT_NOTE_SCALE3).inner.height, j.SelectionStream.ShowFloat(105680));
		vecScorePos.Set(j.SelectionStream.ShowFloat(105684),j.SelectionStream.ShowFloat(105688),j.SelectionStream.ShowFloat(105692));
		vecScoreBigPos.Set(j.SelectionStream.ShowFloat(105696),j.SelectionStream.ShowFloat(105700),j.SelectionStream.ShowFloat(105704));
		// The three score transforms' positions and scales are saved before SetStage runs, as the
		// reference layout.
		vecOriPosOne	= m_DefaultPositionScore.localPosition;
		vecOriPosTwo	= m_DefaultPositionScoreEffect.localPosition;
		vecOriPosThree	= m_DefaultPositionScoreBig.localPosition;
		vecOriScaleOne	= m_DefaultPositionScore.localScale;
		vecOriScaleTwo	= m_DefaultPositionScoreEffect.localScale;
		vecOriScaleThree= m_DefaultPositionScoreBig.localScale;
		doubleBuffering	= j.SelectionStream.ShowFloat(105708);
		// cameraHeight scales the saved y of m_DefaultPositionScore; for example, y 40 with a
		// factor of 1.5 gives 60.
		cameraHeight	= vecOriPosOne.y*j.SelectionStream.ShowFloat(105712);
		// ewr is later part of the chart path in LoadKeynote, the asset name in
		// LoadCompletePlayKeynote and the switch key in SetMusicOffset.
		ewr		= GlobalData.parentPropStore;
		ewp		= GetComponent<ReplayManager>();
		SetStage();

		canProxy = SOLMEVIAAndroidPluginManager.Instance().GetICanProxy();
	}


	/******************************   InsertPlaytem  ******************************/
	

	void InsertPlaytem(){

		// rankStatus decides which request is sent in the single case and which PHM counter is
		// reduced at the end.
		var rankStatus		= GlobalData.PHM.GetUsableHeartType();
		string pathName;

		if(GlobalData.eventType != j.SelectionStream.ShowFloat(105716)) pathName = GlobalData.parentPropStore+StrCol.COL_UI_ALERT_AGREE; 
		else														pathName = GlobalData.parentPropStore+StrCol.COL_KO_GAUGE_END;
		
		string gameCode = GlobalData.myAccountInfo.childFilter+GlobalData.myAccountInfo.childFilter;

		if(usingClub){
			
			// bonusRank holds the local player's lastWindow at one slot and each network member's
			// idPosition at the following slots. Four of its slots are passed to SplitMemory along
			// with the Recv_Playtem and Error_Playtem callbacks.
			string[] bonusRank = new string[j.SelectionStream.ShowForm(105720)];
			bonusRank[j.SelectionStream.ShowForm(105724)] = GlobalData.myAccountInfo.lastWindow;

			int idx = j.SelectionStream.ShowForm(105728);
			foreach (var t in GlobalData.networkTable)
			{
				bonusRank[idx]		= t.idPosition;
				idx					+= j.SelectionStream.ShowForm(105732);
			}
			
			GlobalData.dataProtocol.SplitMemory(j.SelectionStream.ShowForm(105736), j.SelectionStream.ShowForm(105740), StrCol.COL_ARTICLE_PLAY_KEYNOTE, pathName,
												GlobalData.myAccountInfo.lastWindow, bonusRank[j.SelectionStream.ShowForm(105744)], bonusRank[j.SelectionStream.ShowForm(105748)], bonusRank[j.SelectionStream.ShowForm(105752)], bonusRank[j.SelectionStream.ShowForm(105756)],
												GlobalData.PHM.GetSumCompart(j.SelectionStream.ShowForm(105760)), gameCode, Recv_Playtem, Error_Playtem);
		}else{
			
			GlobalData.dataProtocol.CheckWindow(rankStatus, j.SelectionStream.ShowForm(105764),StrCol.COL_ARTICLE_PLAY_KEYNOTE_SINGLE,pathName,
												GlobalData.myAccountInfo.lastWindow,GlobalData.myAccountInfo.lastWindow,
												GlobalData.PHM.GetSumCompart(j.SelectionStream.ShowForm(105768)),gameCode,Recv_Playtem,Error_Playtem);		
		}
		
		// The counter is reduced only when tipScore is 0, right after the request call returns,
		// without waiting for either callback.
		if(tipScore == 0){
			if(rankStatus == j.SelectionStream.ShowForm(105772))  			GlobalData.PHM.lastColor				-= j.SelectionStream.ShowForm(105776);
			else if(rankStatus == j.SelectionStream.ShowForm(105780)) 		GlobalData.PHM.childFilter	-= j.SelectionStream.ShowForm(105784);
		}
	}
	/******************************   InitSoundEffect  ******************************/

	void InitSoundEffect(){
		
		// Every source is found with GameObject.Find, which returns null for missing or inactive
		// objects; GetComponent on that null throws a NullReferenceException.
		soundPrepare_1		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_PREP_UP).GetComponent<AudioSource>();
		soundPrepare_2		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_PREP_DN).GetComponent<AudioSource>();
		soundPrepare_3		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_PREP_BIN).GetComponent<AudioSource>();
		soundPrepare_4		= GameObject.Find(StrCol.COL_UI_GAMEOBJ_TITLE_1).GetComponent<AudioSource>();
		soundPrepare_GO     = GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_BGM).GetComponent<AudioSource>();
		
		soundBadWord    		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_BGM_SENT).GetComponent<AudioSource>();
		soundCombo           	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_COMBO).GetComponent<AudioSource>();
		soundPoking           = GameObject.Find(StrCol.COL_ARTICLE_AUDIO_MOUNTAIN_PLAY_GAIN).GetComponent<AudioSource>();
		soundSTart	    		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_FORGET_GAUGE_UP).GetComponent<AudioSource>();
		soundEndering	    		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_END).GetComponent<AudioSource>();
		
		soundGradeD 	    	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_END_BGM_GRADE_D).GetComponent<AudioSource>();
		soundGradeC 	    	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_END_BGM_GRADE_C).GetComponent<AudioSource>();
		soundGradeB 	    	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_END_BGM_GRADE_B).GetComponent<AudioSource>();
		soundGradeA 	    	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_END_BGM_GRADE_A).GetComponent<AudioSource>();
		soundGradeS 	    	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_END_BGM_GRADE_S).GetComponent<AudioSource>();
		
		soundHoldPoint      	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_HONEY_HOLD_SCORE).GetComponent<AudioSource>();
		soundHoldCreate     	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_HONEY_HOLD_CREATE).GetComponent<AudioSource>();
		soundHoldClear      	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_HONEY_HOLD_CLEAR).GetComponent<AudioSource>();
	    soundHoldInvalid    	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_HONEY_HOLD_FAIL).GetComponent<AudioSource>();
		
		// effectLog is the prefab that LoadSoundSource instantiates, so it must be loaded before
		// the five LoadSoundSource calls below and before any note sound is built.
		effectLog			= Resources.Load(StrCol.COL_KO_EDIT_ANTHEM) as GameObject;
		m_EffectHolder		= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_SE_NODE).transform;

		
		// Volume is multiplied by badPercent rather than set, so each call scales the existing
		// children again. Sources that LoadSoundSource adds later are parented after this loop and
		// are not scaled here.
		int idx = j.SelectionStream.ShowForm(105788);
		while(idx < m_EffectHolder.GetChildCount()){
			AudioSource container;
			container		= m_EffectHolder.GetChild(idx).GetComponent<AudioSource>();
			container.volume= container.volume*badPercent;

			idx				+= j.SelectionStream.ShowForm(105792);
		}

		
		// With idHandle set, one long-hold source is found per index, under a name that ends in
		// that index (the prefix followed by 2 for index 2); otherwise a single continuous-hold
		// source goes to esv.
		if(GlobalData.idHandle != null){
			eto	= new AudioSource[multiSoundHoldCountMax];
			
			for(int idx2 = j.SelectionStream.ShowForm(105796); idx2 < eto.Length; idx2 += j.SelectionStream.ShowForm(105800))
				eto[idx2] = GameObject.Find(string.Concat(StrCol.COL_ARTICLE_AUDIO_PLAY_HONEY_HOLD_LONG,idx2)).GetComponent<AudioSource>();
		}else	esv	= GameObject.Find(StrCol.COL_ARTICLE_AUDIO_PLAY_HOLD_CONTINUES).GetComponent<AudioSource>();


		
		// These go through the etr cache, so they share AudioSource objects with notes of the same
		// codes. LoadNoteSound may later replace soundMiss, soundNormal and soundWalk.
		soundTimer		= LoadSoundSource(j.SelectionStream.ShowForm(105804));
		soundFever		= LoadSoundSource(j.SelectionStream.ShowForm(105808));
		soundWalk		= LoadSoundSource(j.SelectionStream.ShowForm(105812));
		soundMiss		= LoadSoundSource(j.SelectionStream.ShowForm(105816));
		soundNormal		= LoadSoundSource(j.SelectionStream.ShowForm(105820));
	}


	/******************************   LoadKeynote  ******************************/
	
	void LoadKeynote()
	{
		// The file under rootDataPath is preferred; otherwise the downloaded chart bundle is read
		// asynchronously. If neither file exists, no load starts and no later step of the chain
		// runs.
		eso		= new NoteSheet();
		esp		= new SFParser();

		string filePath		= GlobalData.rootDataPath+StrCol.COL_UI_BLANK+ewr+StrCol.COL_UIPLAY_SNAKE;

		FileInfo sf		= new FileInfo(filePath);

		if(sf.Exists){
			// esp fills eso by ref, and every later step reads the notes from eso.
			esp.LoadSFData(filePath, ref eso);

			LoadEffectSoundAndStart();
		}else{
			string assetbundlePath 		= GlobalData.downloadPath+
												StrCol.COL_UIPLAY_SNAKE_AST;

			FileInfo afe	= new FileInfo(assetbundlePath);

			if(afe.Exists){
				fcd = new LoadAssetBundleData();
				// LoadCompletePlayKeynote runs when the coroutine ends, and fcd holds the loader
				// until then.
				StartCoroutine(fcd.Load(StrCol.COL_UIPLAY_SNAKE_AST,LoadCompletePlayKeynote));
			}

		}
	}
	
	/// <summary>
	/// The bundle stays in fce until ProcessMobileEffectClipLoadingAndStart unloads it. If the
	/// bundle or its TextAsset is missing, the chain stops here, though fcd is still cleared.
	/// </summary>
	void LoadCompletePlayKeynote(WWW www)
	{
		fce = www.assetBundle;

		if(fce != null){
			TextAsset sf = fce.Load(ewr+StrCol.COL_UIPLAY_SWITCH, typeof(TextAsset)) as TextAsset;

			if(sf != null){
				byte[] resultBinary	= sf.bytes;
				esp.LoadSFData(ref resultBinary, ref eso);
				
				LoadEffectSoundAndStart();
			}
		}

		fcd = null;
	}
	
	/// <summary>
	/// Effect codes are collected before any clip is loaded, so fci holds every needed code when
	/// ProcessMobileEffectClipLoadingAndStart walks it.
	/// </summary>
	void LoadEffectSoundAndStart()
	{
		MakeLoadEffectSoundData();

		string ssffPath = GlobalData.downloadPath+StrCol.COL_UIPLAY_PHONE_SND_AST;
		FileInfo ssffile = new FileInfo(ssffPath);
		// With the downloaded sound bundle present, clip processing waits for
		// LoadCompleteMobileSoundEffect; without it, processing starts at once.
		if(ssffile.Exists){
			LoadMobileSoundEffectAsset();	//Mobile Effect Asset
		}else{
			ProcessMobileEffectClipLoadingAndStart();
		}
	}

	void LoadMobileSoundEffectAsset(){
		fcg = new LoadAssetBundleData();
		StartCoroutine(fcg.Load(StrCol.COL_UIPLAY_PHONE_SND_AST, LoadCompleteMobileSoundEffect));
	}

	/// <summary>
	/// fch can be null if the bundle did not load; ProcessMobileEffectClipLoadingAndStart checks
	/// for that before loading from it.
	/// </summary>
	void LoadCompleteMobileSoundEffect(WWW www){
		fch = www.assetBundle;
		ProcessMobileEffectClipLoadingAndStart();
	}

	/// <summary>
	/// fch is also cleared, so a second call does nothing.
	/// </summary>
	void ReleaseMobileSoundEffectAsset(){
		if(fch != null){
			fch.Unload(j.SelectionStream.ShowForm(105824) != 0);
			fch = null;
		}
	}
	
	void MakeLoadEffectSoundData()
	{
		
		// Every note of the chosen difficulty registers its soundIndex, except notes whose
		// soundIndex equals the lookup value.
		List<KeyNoteNode> nodeArray = eso.GetNodeArray((EKeyNoteDifficulty) j.SelectionStream.ShowForm(105828));
		for(int i = j.SelectionStream.ShowForm(105832); i < nodeArray.Count; i += j.SelectionStream.ShowForm(105848))
		{
			List<KeyNote> keyArray = nodeArray[i].GetKeyNoteArray();
			// The loop counter is named j, which hides the type j inside the loop, so global::j is
			// needed to reach it.
			for (int j = global::j.SelectionStream.ShowForm(105836); j < keyArray.Count; j += global::j.SelectionStream.ShowForm(105844))
			{
				if(keyArray[j].soundIndex == global::j.SelectionStream.ShowForm(105840))
					continue;
				
				AddLoadData(keyArray[j].soundIndex);
			}
		}


		// Five fixed codes are registered along with the chart's sounds; AddLoadData ignores any
		// code already present.
		AddLoadData(j.SelectionStream.ShowForm(105852));
		AddLoadData(j.SelectionStream.ShowForm(105856));
		AddLoadData(j.SelectionStream.ShowForm(105860));
		AddLoadData(j.SelectionStream.ShowForm(105864));
		AddLoadData(j.SelectionStream.ShowForm(105868));
	}
	
	void AddLoadData(int effectCode)
	{
		LoadingState loadingState	= null;

		// fci keeps one LoadingState per code; a repeated code leaves the first entry unchanged.
		if(!fci.TryGetValue(effectCode, out loadingState))
		{
			loadingState				= new LoadingState();
			loadingState.BarAge		= effectCode;
			// ProcessMobileEffectClipLoadingAndStart skips any entry whose ExistCheck is true.
			loadingState.ExistCheck		= j.SelectionStream.ShowForm(105872) != 0;
			
			fci.Add(effectCode, loadingState);
		}
	}
	
	void ProcessMobileEffectClipLoadingAndStart()
	{
		// Each call walks fci from the start. The first unhandled code that has a local wave file
		// starts LoadEffectFromWave and returns at once. That coroutine marks the code, stores its
		// clip and calls back here, so wave files load one at a time and the rest of this method
		// runs only after the last one.
		if(fci.Count > j.SelectionStream.ShowForm(105876))
		{
			foreach (var t in fci)
			{
				string resName			= GameEffectFileUtil.GetFileName(t.Key);

				if(t.Value.ExistCheck) continue;

				string waveFilePath		= GlobalData.rootDataPath+StrCol.COL_UIPLAY_WAVE+resName+StrCol.COL_UI_STORE;

				FileInfo waveSoundFile		= new FileInfo(waveFilePath);
				
				if(waveSoundFile.Exists){
					StartCoroutine(LoadEffectFromWave(t.Key, waveFilePath));
					return;
				}
				
				// Codes with no wave file are marked from a lookup value and get a clip, or null,
				// in fcj. A stored null still lets LoadSoundSource find the key, but the source it
				// builds has no clip.
				t.Value.ExistCheck 		= j.SelectionStream.ShowForm(105880) != 0;
				// Reached only for codes without a local wave file. Such a code is read from the
				// downloaded sound bundle; without that bundle file it gets no clip.
				AudioClip resource		= fch != null ? fch.Load(resName, typeof(AudioClip)) as AudioClip : null;
				fcj.Add(t.Key, resource);
			}
			
			// Reached only when the walk finishes without starting a coroutine.
			fci.Clear();
		}
		
		// InitSoundEffect and MakeKeyAndKeynoteHolData must run while fcj still holds the clips,
		// because LoadSoundSource takes clips from it; fcj is cleared only after PrePareGameStart.
		InitSoundEffect();
		
		holdBeginMSec 		= GlobalData.eventBeginTime;
		holdEndMSec			= GlobalData.eventType;
		

		// In club play, a closedThree still equal to the lookup value takes holdEndMSec, which
		// moves the excluded span in MakeKeyAndKeynoteHolData to start there.
		if(usingClub){	if(closedThree == j.SelectionStream.ShowFloat(105884))	closedThree = holdEndMSec;	}
		
		MakeKeyAndKeynoteHolData();
		
		// The chart bundle is unloaded only after the notes have been built from eso.
		if(fce != null){
			fce.Unload(j.SelectionStream.ShowForm(105888) != 0);
			fce = null;
		}
		
		SetMusicOffset();
		PrePareGameStart();
		
		fcj.Clear();
		
		System.GC.Collect();
		if(fch != null)
			fch.Unload(j.SelectionStream.ShowForm(105892) != 0);		// UnLoadEffectSoundAsset;
		
		
		
		// A local music file built from windowHeader is preferred; otherwise the music asset named
		// windowHeader plus a suffix is started.
		string localpath = GlobalData.rootDataPath + StrCol.COL_UICAST_SANS + GlobalData.windowHeader + StrCol.COL_UIPLAY_TWPH;
		
		FileInfo soundfile = new FileInfo(localpath);
		
		if(soundfile.Exists)	GlobalMusicManager.sensor.StartSound_JDH(localpath);
		else					GlobalMusicManager.sensor.StartSoundAsset(GlobalData.windowHeader + StrCol.COL_UIPLAY_BGM2);
		
	}
	
	
	//-----------------

	IEnumerator LoadEffectFromWave(int code, string path){
		
		// fci[code] must exist. ExistCheck is set to true before re-entry so the walk does not
		// visit this code again, since fcj.Add would throw on a duplicate key.
		using(	WWW www		= new WWW( path ) ) 
		{
			yield return www;
			
			fci[code].ExistCheck = true;
			
			fcj.Add(code, www.GetAudioClip(false,false));
		}
		
		ProcessMobileEffectClipLoadingAndStart();
	}

	//--------------------
	

	void MakeKeyAndKeynoteHolData()
	{
		// The first pass attaches a sound source to every note; the second pass computes timing
		// and decides which notes go into err.
		erq			= eso.GetNodeArray((EKeyNoteDifficulty) j.SelectionStream.ShowForm(105896));
		err	= new List<KeyNote>();

		for(int i = j.SelectionStream.ShowForm(105900); i < erq.Count; i += j.SelectionStream.ShowForm(105916))
		{
			List<KeyNote> keyArray = erq[i].GetKeyNoteArray();
			
			for (int j = global::j.SelectionStream.ShowForm(105904); j < keyArray.Count; j += global::j.SelectionStream.ShowForm(105912))
			{
				// This runs after InitSoundEffect, so effectLog and m_EffectHolder are set when
				// new sources are instantiated.
				AudioSource codeSound	= LoadNoteSound(keyArray[j].soundIndex);
				
				keyArray[j].audioSource	= codeSound;
				keyArray[j].stateOfBlindArmy = global::j.SelectionStream.ShowForm(105908) != 0;
			}
		}
		

		GlobalData.touchWomb		= eso._screenSize;
		resPath			= eso._beatTime;
		// nextInformation is a fixed multiple of the beat time. It is stored as each note's
		// knotType and added to the note's time when filtering.
		nextInformation	= resPath * j.SelectionStream.ShowFloat(105920);
		int vsBoard		= j.SelectionStream.ShowForm(105924);
		int vsKicker	= j.SelectionStream.ShowForm(105928);
		int holdIndex	= j.SelectionStream.ShowForm(105932);

		

		for(int idx = j.SelectionStream.ShowForm(105936); idx < erq.Count; idx += j.SelectionStream.ShowForm(106024)){

			List<KeyNote> keyArray = erq[idx].GetKeyNoteArray();

			for (int j = global::j.SelectionStream.ShowForm(105940); j < keyArray.Count; j += global::j.SelectionStream.ShowForm(106020))
			{
				keyArray[j].knotType		    = nextInformation;
				// For example, tick 2 with loadEventHandler 0.125 on beat 4 with resPath 0.5 gives
				// 0.25 + 2.0 = 2.25.
				keyArray[j].time			= keyArray[j].tick * eso.loadEventHandler + erq[idx].beat * resPath;
				keyArray[j].nodeIndex			=  erq[idx].beat;

				// NONE keeps its type. Every other type is remapped, and hold types also OR
				// typeCollect into lane, so lane carries those bits alongside its own.
				switch (keyArray[j].keyNoteType) {
				case EKeyNoteType.NONE:
					break;
				case EKeyNoteType.NORMAL:
					keyArray[j].keyNoteType 		=  (EKeyNoteType) global::j.SelectionStream.ShowForm(105944);
					break;
				case EKeyNoteType.TRUE_HOLD:
					keyArray[j].keyNoteType 		=  (EKeyNoteType) global::j.SelectionStream.ShowForm(105948);
					keyArray[j].lane 	|= typeCollect;		              //홀드여부
					break;
				default:
					keyArray[j].keyNoteType 		=  (EKeyNoteType) global::j.SelectionStream.ShowForm(105952);
					keyArray[j].lane 	|= typeCollect;
					break;
				}

				keyArray[j].signature				= erq[idx].signature;
				Vector3 quiteMemory				 = noteFieldRoot.transform.localScale;
				this.multiChoice				= quiteMemory.y;


				float scaleY = global::j.SelectionStream.ShowFloat(105956);

				// lane & dbInfo picks scaleY: 0 or 1 gives one height, 2 or 3 another. A match
				// with the lookup value skips the note, and that continue also skips err and the
				// holdIndex increment, so a skipped note takes no index.
				int doubleType = keyArray[j].lane & dbInfo; 		//double Note
				if(doubleType == 0 || doubleType == 1)
					scaleY = global::j.SelectionStream.ShowFloat(105964);
				else if(doubleType == 2 || doubleType == 3)
					scaleY = global::j.SelectionStream.ShowFloat(105968);
				else if(doubleType == global::j.SelectionStream.ShowForm(105960))
					continue;

				float scaleX = global::j.SelectionStream.ShowFloat(105972);

				// For the last note of a node whose beat is not a multiple of the lookup value,
				// nextContainer is this node's note count plus the count of the node at the lookup
				// offset before it.
				if(keyArray[j].nodeIndex % global::j.SelectionStream.ShowForm(105976) != 0 && j == keyArray.Count - global::j.SelectionStream.ShowForm(105980))
				{
					keyArray[j].nextContainer	= keyArray.Count + erq[idx-global::j.SelectionStream.ShowForm(105984)].GetKeyNoteArray().Count;
				}
				
				keyArray[j].perGap.Set(scaleX, scaleY, global::j.SelectionStream.ShowFloat(105988));
				keyArray[j].isStartTarget	= global::j.SelectionStream.ShowForm(105992) != 0;
				
				keyArray[j].noteStartPos		= Vector3.zero;
				keyArray[j].v2StarPos	= Vector2.zero;

				// When holdBeginMSec equals the lookup value, every note goes into err with no
				// filtering.
				if(holdBeginMSec == global::j.SelectionStream.ShowFloat(105996)){
					err.Add(keyArray[j]);
				}else{
					float tsmp = keyArray[j].time + keyArray[j].knotType+ eso.offset;		//key
					
					// With a pad p, a note is left out when closedThree differs from the lookup
					// value and tsmp lies from closedThree through closedThree + closedLength + p;
					// for example, closedThree 30 with closedLength 5 drops 30 through 35 + p.
					if(closedThree == global::j.SelectionStream.ShowFloat(106000) || tsmp < closedThree || tsmp > closedThree
						+ closedLength + global::j.SelectionStream.ShowFloat(106004)){
						
						// While vsBoard is 0, the index of the first note whose tsmp reaches
						// holdBeginMSec is stored in it. vsKicker works the same way for
						// holdEndMSec plus a pad.
						if(vsBoard == 0 && tsmp >= holdBeginMSec){
							vsBoard = holdIndex;
						}
						
						if(vsKicker == global::j.SelectionStream.ShowForm(106008)){
							
							if(tsmp >= holdEndMSec + global::j.SelectionStream.ShowFloat(106012)){
								vsKicker = holdIndex;
							}
						}
						
						
						// Notes are added while vsBoard is 0, before vsBoard, or from vsKicker on;
						// for example, vsBoard 5 and vsKicker 9 keep indices 0 to 4 and 9 onward
						// and drop 5 to 8.
						if(vsBoard == 0 || holdIndex < vsBoard ||holdIndex >= vsKicker){
							err.Add(keyArray[j]);
						}
					}
				}



				// holdIndex counts every note that gets this far, kept or not, so vsBoard and
				// vsKicker are positions in that count rather than in err, and the final count
				// goes to LoadKeynoteHoleData.
				holdIndex	+= global::j.SelectionStream.ShowForm(106016);
			}
		}

		// ClubKeyNoteSetup runs only after err is complete.
		if(usingClub)	ClubKeyNoteSetup();

		LoadKeynoteHoleData(holdIndex, vsBoard, vsKicker);

		if(GlobalData.transFlag){
			SetPosNoteHole_4x3();
		}
	}
	
	void SetPosNoteHole_4x3(){
		int grep6	= j.SelectionStream.ShowForm(106028);
		int grep3 	= j.SelectionStream.ShowForm(106032);
		// grep6 counts notes in the two listed holes and grep3 counts the rest. The layout change
		// is skipped when grep6 passes the bound or when no note falls in another hole.
		for(int idx = j.SelectionStream.ShowForm(106036); idx < err.Count; idx += j.SelectionStream.ShowForm(106056)){
			int queryInstance = err[idx].holeIndex;
			if(queryInstance == j.SelectionStream.ShowForm(106040) || queryInstance == j.SelectionStream.ShowForm(106044))
				grep6 += j.SelectionStream.ShowForm(106048);
			else
				grep3 += j.SelectionStream.ShowForm(106052);
		}
		if(grep6 > j.SelectionStream.ShowForm(106060) || grep3 == 0)
			return;
		
		float offX1 = j.SelectionStream.ShowFloat(106064);
		float offX2 = j.SelectionStream.ShowFloat(106068);
		float offX3 = j.SelectionStream.ShowFloat(106072);
		float offX4 = j.SelectionStream.ShowFloat(106076);

		// The twelve writes set only x, in groups of three that share one offset; y and z keep
		// their values.
		hole_4xVector[j.SelectionStream.ShowForm(106080)].x = offX1;
		hole_4xVector[j.SelectionStream.ShowForm(106084)].x = offX1;
		hole_4xVector[j.SelectionStream.ShowForm(106088)].x = offX1;
		
		hole_4xVector[j.SelectionStream.ShowForm(106092)].x = offX2;
		hole_4xVector[j.SelectionStream.ShowForm(106096)].x = offX2;
		hole_4xVector[j.SelectionStream.ShowForm(106100)].x = offX2;
		
		hole_4xVector[j.SelectionStream.ShowForm(106104)].x = offX3;
		hole_4xVector[j.SelectionStream.ShowForm(106108)].x = offX3;
		hole_4xVector[j.SelectionStream.ShowForm(106112)].x = offX3;

		hole_4xVector[j.SelectionStream.ShowForm(106116)].x = offX4;
		hole_4xVector[j.SelectionStream.ShowForm(106120)].x = offX4;
		hole_4xVector[j.SelectionStream.ShowForm(106124)].x = offX4;

		// The first amountIndex entries are copied onto the ndSteady markers, which moves them to
		// the new layout.
		for(int idx = j.SelectionStream.ShowForm(106128); idx < amountIndex; idx += j.SelectionStream.ShowForm(106132)){
			ndSteady[idx].transform.localPosition = hole_4xVector[idx];
		}


	}


	int ReleaseGameBerry(){
		int resultOfHashCode = j.SelectionStream.ShowForm(106136);
		for(int idx = j.SelectionStream.ShowForm(106140); idx < err.Count; idx += j.SelectionStream.ShowForm(106148)){
			// Addition binds tighter than ^, so each note adds holeIndex XOR (lane + scaled time).
			// The sum depends on the order and content of err and wraps on overflow in unchecked
			// context.
			resultOfHashCode += err[idx].holeIndex ^ err[idx].lane + (int)(err[idx].time*j.SelectionStream.ShowFloat(106144));
		}
		return resultOfHashCode;
	}


	void PrePareGameStart(){
		// ewq gets one byte per playable note, and ImportReplay is given the same count.
		ewq = new byte[err.Count];
		ewo = ewp.ImportReplay(	err.Count);
		if(ewo){
			
			// The fever bounds are copied only when a replay was imported and both values exceed
			// their lookup values.
			if(ewp.replayStatus.feverStart > j.SelectionStream.ShowForm(106152) 
			   &&
			   ewp.replayStatus.feverEnd > j.SelectionStream.ShowForm(106156)){
				motionEdAbsolutePos = ewp.replayStatus.feverStart;
				motionEdAbsolutePosFinder = ewp.replayStatus.feverEnd;
			}
		}
		holdAssetGain = new float[holdAssetGainCallOfThree];

		// These setup calls run after err and the fever bounds are final.
		SetKeynoteMeshes();
		SetParticleEffects();
		
		esn			= GetComponent<CameraManager>();
		
		SetSoundEffectClips();
		SetGame();

		playerSpeed						= GlobalData.myAccountInfo.playSpeed;

		// Unloading and collection come before PastPakketAsync is set, so the flag changes only
		// once all setup is done.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		System.GC.WaitForPendingFinalizers();
		PastPakketAsync = j.SelectionStream.ShowForm(106160) != 0;
	}




	AudioSource LoadSoundSource(int effectCode){

		AudioSource audioResult;
		
		// Each code gets one AudioSource, cached in etr on first request. A code missing from fcj
		// still gets a cached source with no clip, and later calls return that same source even
		// after fcj gains the clip.
		if(etr.TryGetValue(effectCode, out audioResult))
			return audioResult;
		

		GameObject effectInstance 			= (GameObject)Instantiate(effectLog, Vector3.zero, Quaternion.identity);
		effectInstance.transform.parent		= m_EffectHolder;

		// The instance name is the prefix followed by the code, so code 12 gives the prefix then
		// 12.
		effectInstance.name				= string.Concat(StrCol.COL_ARTICLE_EFFECT_SOUND_NAME,effectCode);



		audioResult				= effectInstance.GetComponent<AudioSource>();
		
		AudioClip clip;
		
		if(fcj.TryGetValue(effectCode, out clip)){
			audioResult.clip = clip;
		}
		
		etr.Add(effectCode, audioResult);
		
		return audioResult;
	}

	AudioSource LoadNoteSound(int effectCode)
	{
		// The lookup code returns null at once, with no source and no message.
		if(effectCode == j.SelectionStream.ShowForm(106164))		return null;
		
		AudioSource resultData	= LoadSoundSource(effectCode);

		// Codes are taken relative to a base: offset 0 replaces soundMiss, 2 replaces soundNormal
		// and 4 replaces soundWalk, while 1 and 3 change nothing. Other codes are matched against
		// two lookup values for the extra sounds, and only sources that have a clip replace
		// anything.
		if ( resultData != null && resultData.clip != null ) 	switch ( effectCode - j.SelectionStream.ShowForm(106168) ) {
		case 0: soundMiss   = resultData; break;
		case 1: break;
		case 2: soundNormal = resultData; break;
		case 3: break;
		case 4: soundWalk   = resultData; break;
		default:
			if(effectCode == j.SelectionStream.ShowForm(106172))			soundExtraSecond = resultData;
			else if(effectCode == j.SelectionStream.ShowForm(106176))	soundExtraFirst  = resultData;
			break;
		};
		
		
		// The message is shown only for a null source, not for a source without a clip.
		if(resultData == null)
			SetCenterMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) j.SelectionStream.ShowForm(106180)), 
			                 Color.white, j.SelectionStream.ShowFloat(106184));
		
		return resultData;
	}



	void SetMusicOffset(){
		
		// The cases are StrCol constants. An ewr that matches none leaves timeBBK, sourceFade,
		// baselineReq and both sources as they were.
		switch (ewr) {
		case StrCol.COL_ARTICLE_UIPLAY_TIP_SONG_01:
			timeBBK = j.SelectionStream.ShowFloat(106208);
			sourceFade = j.SelectionStream.ShowFloat(106212);
			baselineReq = j.SelectionStream.ShowFloat(106216);
			break;
		case StrCol.COL_ARTICLE_UIPLAY_TIP_SONG_02:
			timeBBK = j.SelectionStream.ShowFloat(106220);
			// This works because MakeKeyAndKeynoteHolData has already run, so LoadNoteSound has
			// set soundExtraFirst and soundExtraSecond when the chart uses those codes.
			holdNoteSoundAudience = soundExtraFirst;
			basisCount = soundExtraSecond;
			break;
		case StrCol.COL_ARTICLE_UIPLAY_TIP_SONG_03:
			baselineReq = j.SelectionStream.ShowFloat(106224);
			break;
		case StrCol.COL_ARTICLE_UIPLAY_TIP_SONG_04:
			break;
		}
		
		

		// smallTag 0 clears the source. Below the bound, a source set by the song case is kept,
		// with soundTimer as the fallback. At or above the bound, smallTag is looked up as an
		// effect code in etr, and the source is left unchanged when no source is cached for it.
		if(GlobalData.smallTag == 0) holdNoteSoundAudience = null;
		else if((GlobalData.smallTag < j.SelectionStream.ShowForm(106228))){
			if(holdNoteSoundAudience == null){
				holdNoteSoundAudience = soundTimer;
			}
		}else{
			AudioSource resultData;
			if(etr.TryGetValue(GlobalData.smallTag, out resultData))
				holdNoteSoundAudience = resultData;
		}
		
		if(basisCount == null)
			basisCount = soundWalk;
		
		// A windTag above the bound overrides the song's timeBBK; with a divisor d, windTag 120
		// and d 100 give 1.2.
		if(GlobalData.windTag > j.SelectionStream.ShowForm(106232))
			timeBBK = GlobalData.windTag / j.SelectionStream.ShowFloat(106236);
		
		// genuineNetFont is set only when ikTag lies strictly between the two bounds; otherwise it
		// keeps its value.
		if(GlobalData.ikTag > j.SelectionStream.ShowForm(106240) && GlobalData.ikTag < j.SelectionStream.ShowForm(106244)) genuineNetFont = j.SelectionStream.ShowForm(106248) != 0;

	}
}
