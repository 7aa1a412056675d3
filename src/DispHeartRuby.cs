/*
 * Defines a plain data class for another user's profile, and a component that keeps the heart,
 * ruby, item, mega item and reincarnation-level display in step with GlobalData.PHM. Start finds
 * every widget by name and seeds the heart sprites and the server-time baseline; Update relies on
 * those references. Each frame Update snapshots the manager's counts, counts heart recovery down
 * by the frame gap, and redraws a widget only when its value differs from a cached copy. AppFocus
 * compares server time with the baseline that Update refreshes on a timer, so a large gap means
 * frames stopped running.
 */
using UnityEngine;
using System;


/// <summary>
/// Public fields only, with no behaviour; DispHeartRuby only tests whether
/// GlobalData.NowMatchUserData holds an instance.
/// </summary>
public class MatchUserData
{
    /* inner user data */
    public string partHat;
    public string partHair;
    public string partClothes;
    public string partGlove;
    public string partMuffler;
    public string partBag;
    public string partSkirt;
    public string partPouch;
    public string partAccessory;
    
    public string partWand;
    
    public DateTime timeHeal;
    public string tutorialFlag;
    public DateTime timeEdge;
    public string userName;
    public string hiddenName;
    
    public int battleHeal;
    public int boostPoint;
    public int regenePoint;

    /* match list, board and together rows (NetworkMyroom.ParsingMatchUser) */
    public string strCode;          // user code
    public string name;
    public string portrait;         // portrait file
    public string area;
    public string sex;              // gender code
    public string birthday;
    public string childFilter;
    public string queryCount;       // greeting text
    public string childLock;
    public int momentum;
    public DateTime joinDate;
    public string refique;          // together partner, null when none
    public DateTime effTime;
    public string boardIndex;
    public string boardMessage;
    public string boardImage;
    public string dataCount;
    public string queryInstance;
    public string nextQuery;
    public int cou;                 // hearts that can be sent to this user
    public int cov;                 // friend number, 0 when not a friend
    public int cow;                 // user status bits

    /* friend-list rows (MessageNetworkManager.FriendList_XmlParsing), kept as the reply gives them */
    public string lastupdate, infotext, ornamelist, special_flag, comment, new_msg_yn, nickUrl;
    public DateTime showtime;       // "lines"
    public DateTime timestamp;      // "uptime", the portrait's upload time
    public int msg_num;             // "m_id"
}
	

/// <summary>
/// 残りハート数とルビー数を表示するプログラム
/// </summary>
public class DispHeartRuby : MonoBehaviour {
	PlayHeartManager playHeartManager;
	UILabel labelLimitTime;
	UILabel labelRuby;
	UILabel labelItemCount;
	UILabel labelMegaItemCount;
	UISprite spriteHeartFull;
	UISprite spriteHeart1;
	UISprite spriteHeart2;
	UISprite spriteHeart3;
	UISprite spriteHeart4;
	UISprite spriteHeart5;
	UISprite spriteRuby;
	UILabel labelReincarnationLevel;
	UISprite spriteReincarnationBar;
	UISprite spriteReincarnationBarFrame;
	UISprite spriteMatchFrame;
	
	private float recoveryTime;                           // 次のハート回復までの残り時間
	private float timePrevious;                           // 前回フレームの時間
    /// <summary>
    /// Last minute and second shown, so the timer label is rebuilt only when either one changes.
    /// </summary>
    private int currentLimitTimeMinutes_;
    private int currentLimitTimeSeconds_;
	/// <summary>
	/// Server-time baseline for AppFocus; Start, AppFocus and the timer in Update all reset it.
	/// </summary>
	private DateTime previousCount;                       // 前回の日時
	private GameObject effectObject;
	/// <summary>
	/// Time.time after which Update next refreshes previousCount.
	/// </summary>
	private float nextDateUpdateTime;
	
	/// <summary>
	/// These cached values are compared with playHeartManager each frame, and each part of the
	/// display is redrawn only when they differ.
	/// </summary>
	private int maxHeartCount = j.SelectionStream.ShowForm(57808);
	private int currentHeartCount = j.SelectionStream.ShowForm(57812);
	private int currentRubyCount = j.SelectionStream.ShowForm(57816);
	private int currentItemCount = j.SelectionStream.ShowForm(57820);
	private int currentMegaItemCount = j.SelectionStream.ShowForm(57824);
	private int currentReincarnationLevel = j.SelectionStream.ShowForm(57828);
	
    /// <summary>
    /// Sprite names for a filled or empty slot, shared by the five heart icons and the ruby icon.
    /// </summary>
    private string spriteNameOn = j.PaneLoader.ShowForm(33494);
    private string spriteNameOff = j.PaneLoader.ShowForm(87208);
	
	/// <summary>
	/// GameObjectの作成時に一回だけ呼ばれます。
	/// Start関数より先に呼ばれ、シーン起動時にオブジェクトをアクティブにしながら作成した場合もAwake関数が呼ばれます。
	/// </summary>
	private void Awake(){
		
	}
	/// <summary>
	/// MonoBehaviourのインスタンスを生成時に最初に呼ばれます。
	/// Awake関数よりも後に呼ばれ、スクリプトが無効(チェックボックスがオフ)の場合には呼ばれません。
	/// </summary>
	private void Start(){
        // GameObject.Find only returns active objects; if any name is missing, the GetComponent
        // call throws and Start stops partway.
        labelRuby = GameObject.Find(j.PaneLoader.ShowForm(86306)).GetComponent<UILabel>();
		labelLimitTime = GameObject.Find(j.PaneLoader.ShowForm(86341)).GetComponent<UILabel>();
		labelItemCount = GameObject.Find(j.PaneLoader.ShowForm(86372)).GetComponent<UILabel>();
		spriteHeartFull = GameObject.Find(j.PaneLoader.ShowForm(86403)).GetComponent<UISprite>();
		labelMegaItemCount = GameObject.Find(j.PaneLoader.ShowForm(86444)).GetComponent<UILabel>();
		spriteHeart1 = GameObject.Find(j.PaneLoader.ShowForm(86485)).GetComponent<UISprite>();
		spriteHeart2 = GameObject.Find(j.PaneLoader.ShowForm(86522)).GetComponent<UISprite>();
		spriteHeart3 = GameObject.Find(j.PaneLoader.ShowForm(86559)).GetComponent<UISprite>();
		spriteHeart4 = GameObject.Find(j.PaneLoader.ShowForm(86596)).GetComponent<UISprite>();
		spriteHeart5 = GameObject.Find(j.PaneLoader.ShowForm(86633)).GetComponent<UISprite>();
		spriteRuby = GameObject.Find(j.PaneLoader.ShowForm(86670)).GetComponent<UISprite>();
		labelReincarnationLevel = GameObject.Find(j.PaneLoader.ShowForm(86707)).GetComponent<UILabel>();
		spriteReincarnationBar = GameObject.Find(j.PaneLoader.ShowForm(86814)).GetComponent<UISprite>();
		spriteReincarnationBarFrame = GameObject.Find(j.PaneLoader.ShowForm(86935)).GetComponent<UISprite>();
		spriteMatchFrame = GameObject.Find(j.PaneLoader.ShowForm(87054)).GetComponent<UISprite>();
		
		effectObject = GameObject.Find(j.PaneLoader.ShowForm(87119));
		gsImage.ResizeChild(effectObject.transform, j.PaneLoader.ShowForm(87150));
		
		// The same check runs again in Update whenever the reincarnation level changes.
		if(GlobalData.NowMatchUserData == null){
			spriteMatchFrame.enabled = j.SelectionStream.ShowForm(57476) != 0;
		}else{
			spriteMatchFrame.enabled = j.SelectionStream.ShowForm(57480) != 0;
		}
		
		playHeartManager = GlobalData.PHM;
		// The returned recovery time is discarded here; recoveryTime stays zero until Update or
		// AppFocus loads it.
		playHeartManager.UpdateHeartRecovery();
		spriteHeartFull.enabled = j.SelectionStream.ShowForm(57484) != 0;
		// Seeding timePrevious makes the first frame gap in Update run from Start rather than from
		// zero.
		timePrevious = Time.time;
		// All hearts start as empty sprites; Update fills them on the first frame whose heart
		// count differs from currentHeartCount.
		spriteHeart1.spriteName = spriteNameOff;
		spriteHeart2.spriteName = spriteNameOff;
		spriteHeart3.spriteName = spriteNameOff;
		spriteHeart4.spriteName = spriteNameOff;
		spriteHeart5.spriteName = spriteNameOff;
		spriteHeart1.enabled = j.SelectionStream.ShowForm(57488) != 0;
		spriteHeart2.enabled = j.SelectionStream.ShowForm(57492) != 0;
		spriteHeart3.enabled = j.SelectionStream.ShowForm(57496) != 0;
		spriteHeart4.enabled = j.SelectionStream.ShowForm(57500) != 0;
		spriteHeart5.enabled = j.SelectionStream.ShowForm(57504) != 0;
		labelLimitTime.text = string.Empty;
		labelRuby.text = string.Empty;
		previousCount = GlobalData.GetServerTime();
	}
	
	/// <summary>
	/// フォーカスの時
	/// </summary>
	private void OnApplicationFocus(){
		// Both Unity messages route here, so the check runs on leaving and on returning alike.
		AppFocus();
	}
	
	/// <summary>
	/// 裏に行ったら
	/// </summary>
	private void OnApplicationPause(){
		AppFocus();
	}
	
    
    /// <summary>
    /// 現在のアクティブの判断して、プレイ時間遅延チェック
    /// </summary>
	private void AppFocus(){
		// Update resets previousCount on a timer while frames run, so this gap is only large after
		// frames have stopped.
		TimeSpan timeSpanWithStarted = GlobalData.GetServerTime() - previousCount;
		
		if(GlobalData.isStarted){
			if(timeSpanWithStarted.TotalSeconds >= j.SelectionStream.ShowDouble(57508)){
				
				// Zero in NowPlayHeartMinutes turns off the time-limit dialog. For example, with a
				// limit of 10 and a gap of 12 minutes, the restart message opens, but only if the
				// message object is found by name.
				if(GlobalData.NowPlayHeartMinutes != 0){
					if(timeSpanWithStarted.TotalMinutes >= GlobalData.NowPlayHeartMinutes){
						GameObject message = GameObject.Find(j.PaneLoader.ShowForm(27508));
                        if(message != null){
							string messageTitle = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(57516));
							string messageDescription = GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(57520));
							message.GetComponent<ShortTimeMessage>().OpenNetworkError_Restart(messageTitle,messageDescription);
						}
					}
				}
                // Update's countdown only subtracts Time.time gaps, so after a long absence the
                // recovery time is reloaded from the manager.
                recoveryTime = playHeartManager.UpdateHeartRecovery();

			}
		}
		// The baseline is reset on every call, whether or not the earlier checks passed.
		previousCount = GlobalData.GetServerTime();
	}

	/// <summary>
	/// MonoBehaviourの更新時に呼ばれます。
	/// </summary>
	private void Update(){
		int tempLimitTime, minuteLimitTime, secondLimitTime;
		// The manager's values are read once, so every comparison in this frame sees the same
		// numbers.
		int tempHeartCount = playHeartManager.baseHeart;
		int tempRubyCount = playHeartManager.cashCount;
		int tempItemCount = playHeartManager.itemHeart;
		int tempMegaItemCount = playHeartManager.megaItemCount;
		// Elapsed time since the previous frame, because timePrevious is only advanced at the end
		// of Update.
		float timeGap_ = Time.time - timePrevious;
		
		if(nextDateUpdateTime < Time.time)
		{
			nextDateUpdateTime = Time.time + j.SelectionStream.ShowFloat(57524);
			previousCount = GlobalData.GetServerTime();
		}
		
		if(playHeartManager.reincarnationLevel >= j.SelectionStream.ShowForm(57528)){
			if(effectObject.active){
				// Time scaled and truncated forms a tick counter that changes when a tick boundary
				// is crossed. For example, a factor of 2 on both turns 3.4 and 3.6 into 6 and 7,
				// so the effect rewinds if it is playing or starts if not.
				int nowTimeInt = (int)(Time.time * j.SelectionStream.ShowFloat(57532));
				int previousTimeInt = (int)(timePrevious * j.SelectionStream.ShowFloat(57536));
				if(nowTimeInt != previousTimeInt){
					Animation effectAnimation = effectObject.GetComponent<Animation>();
					if(effectAnimation.isPlaying){
						effectAnimation.Rewind();
					}else{
						effectAnimation.Play();
					}
				}
			}
		}
		
		if(currentReincarnationLevel != playHeartManager.reincarnationLevel){
			// The bar's full width comes from the frame's scale minus a fixed margin.
			Vector3 scaleBar = spriteReincarnationBarFrame.transform.localScale - new Vector3(j.SelectionStream.ShowFloat(57540), j.SelectionStream.ShowFloat(57544), j.SelectionStream.ShowFloat(57548));
			
			int tempReincarnationWidth;
			int tempNowReincarnationLevel = playHeartManager.reincarnationLevel;
			// A level above the limit is replaced by a fixed value, so the bar and label stop
			// changing past it.
			if(tempNowReincarnationLevel > j.SelectionStream.ShowForm(57552)){
				tempNowReincarnationLevel = j.SelectionStream.ShowForm(57556);
			}
			
			if(tempNowReincarnationLevel >= j.SelectionStream.ShowForm(57560)){
				// The cast applies to scaleBar.x alone, and the rest is integer math. For example,
				// 200.7 becomes 200, then 200 * 3 / 10 gives 60.
				tempReincarnationWidth = (int)scaleBar.x * tempNowReincarnationLevel / j.SelectionStream.ShowForm(57564);
				spriteReincarnationBar.transform.localScale = new Vector3(tempReincarnationWidth, scaleBar.y, scaleBar.z);
				// One specific level gets a custom tint, and every other drawn level is white.
				if(tempNowReincarnationLevel == j.SelectionStream.ShowForm(57568)){
					spriteReincarnationBar.color = new Color32((byte)j.SelectionStream.ShowForm(57572), (byte)j.SelectionStream.ShowForm(57576), (byte)j.SelectionStream.ShowForm(57580), (byte)j.SelectionStream.ShowForm(57584));
				}else{
					spriteReincarnationBar.color = Color.white;
				}
				spriteReincarnationBar.enabled = j.SelectionStream.ShowForm(57588) != 0;
			}else{
				spriteReincarnationBar.enabled = j.SelectionStream.ShowForm(57592) != 0;
			}

			labelReincarnationLevel.text = tempNowReincarnationLevel + j.PaneLoader.ShowForm(87199);
			
			// The raw level is cached rather than the replaced one; caching the replaced value
			// would make the change test fire on every frame for high levels.
			currentReincarnationLevel = playHeartManager.reincarnationLevel;
			
			if(GlobalData.NowMatchUserData == null){
				spriteMatchFrame.enabled = j.SelectionStream.ShowForm(57596) != 0;
			}else{
				spriteMatchFrame.enabled = j.SelectionStream.ShowForm(57600) != 0;
			}
		}
		
		// ハートが最大でない時は回復までの残り時間を表示します
		if(tempHeartCount < maxHeartCount){
			// Below a threshold, the countdown is refilled from the manager instead of going
			// further down.
			if(recoveryTime < j.SelectionStream.ShowFloat(57604)){
				recoveryTime = playHeartManager.UpdateHeartRecovery();
			}
			recoveryTime -= timeGap_;
			
			// Truncation drops the fraction, so for example 125.9 seconds counts as 125.
			tempLimitTime = (int)recoveryTime;
			minuteLimitTime = tempLimitTime / j.SelectionStream.ShowForm(57608);
			secondLimitTime = tempLimitTime % j.SelectionStream.ShowForm(57612);

			if(minuteLimitTime != currentLimitTimeMinutes_ || secondLimitTime != currentLimitTimeSeconds_){
				// The label is only rewritten while recoveryTime is at or above a threshold, but
				// the cached minute and second below update anyway.
				if(recoveryTime >= j.SelectionStream.ShowFloat(57616)){
					string labelLimitTimeText;
					// Seconds under a limit get a prefix string prepended before joining the
					// minutes.
					if(secondLimitTime < j.SelectionStream.ShowForm(57620)){
						labelLimitTimeText = j.PaneLoader.ShowForm(15538) + secondLimitTime;
					}else{
						labelLimitTimeText = secondLimitTime.ToString();
					}
					labelLimitTime.text = minuteLimitTime + j.PaneLoader.ShowForm(48130) + labelLimitTimeText;
					labelLimitTime.color = new Color(j.SelectionStream.ShowFloat(57624), j.SelectionStream.ShowFloat(57628), j.SelectionStream.ShowFloat(57632), j.SelectionStream.ShowFloat(57636));
				}
			}
			currentLimitTimeMinutes_ = minuteLimitTime;
			currentLimitTimeSeconds_ = secondLimitTime;
		}
		
		// ハート数の表示
		if(tempHeartCount != currentHeartCount){
			// Each heart slot is filled when its own constant is below the current count; the
			// remaining slots are emptied.
			if(j.SelectionStream.ShowForm(57640) < tempHeartCount){
				spriteHeart1.spriteName = spriteNameOn;
			}else{
				spriteHeart1.spriteName = spriteNameOff;
			}
			if(j.SelectionStream.ShowForm(57644) < tempHeartCount){
				spriteHeart2.spriteName = spriteNameOn;
			}else{
				spriteHeart2.spriteName = spriteNameOff;
			}
			if(j.SelectionStream.ShowForm(57648) < tempHeartCount){
				spriteHeart3.spriteName = spriteNameOn;
			}else{
				spriteHeart3.spriteName = spriteNameOff;
			}
			if(j.SelectionStream.ShowForm(57652) < tempHeartCount){
				spriteHeart4.spriteName = spriteNameOn;
			}else{
				spriteHeart4.spriteName = spriteNameOff;
			}
			if(j.SelectionStream.ShowForm(57656) < tempHeartCount){
				spriteHeart5.spriteName = spriteNameOn;
			}else{
				spriteHeart5.spriteName = spriteNameOff;
			}
			// At or above the maximum, the full indicator and the timer label switch together.
			if(tempHeartCount >= maxHeartCount){
				spriteHeartFull.enabled = j.SelectionStream.ShowForm(57660) != 0;
				labelLimitTime.enabled = j.SelectionStream.ShowForm(57664) != 0;
			}else{
				spriteHeartFull.enabled = j.SelectionStream.ShowForm(57668) != 0;
				labelLimitTime.enabled = j.SelectionStream.ShowForm(57672) != 0;
			}
			currentHeartCount = tempHeartCount;
		}
		
		// ルビー数の表示
		if(tempRubyCount != currentRubyCount){
			// This compares the live manager value, not the snapshot, though both are read in the
			// same frame.
			if(playHeartManager.cashCount > j.SelectionStream.ShowForm(57676)){
				labelRuby.text = tempRubyCount.ToString();
				labelRuby.color = new Color(j.SelectionStream.ShowFloat(57680), j.SelectionStream.ShowFloat(57684), j.SelectionStream.ShowFloat(57688), j.SelectionStream.ShowFloat(57692));
				spriteRuby.spriteName = spriteNameOn;
			}else{
				labelRuby.text = string.Empty;
				spriteRuby.spriteName = spriteNameOff;
			}
			spriteRuby.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57696), j.SelectionStream.ShowFloat(57700), j.SelectionStream.ShowFloat(57704));
			// The thresholds are tested in order, so the label scale falls into one of three bands
			// by ruby count.
			if(tempRubyCount < j.SelectionStream.ShowForm(57708)){
				labelRuby.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57712), j.SelectionStream.ShowFloat(57716), j.SelectionStream.ShowFloat(57720));
			}else if(tempRubyCount < j.SelectionStream.ShowForm(57724)){
				labelRuby.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57728), j.SelectionStream.ShowFloat(57732), j.SelectionStream.ShowFloat(57736));
			}else{
				labelRuby.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57740), j.SelectionStream.ShowFloat(57744), j.SelectionStream.ShowFloat(57748));
			}
			currentRubyCount = tempRubyCount;
		}
		
		if(tempItemCount != currentItemCount){
			labelItemCount.text = tempItemCount.ToString();
			// The item labels use a single threshold, giving two scale bands.
			if(tempItemCount >= j.SelectionStream.ShowForm(57752)){
				labelItemCount.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57756), j.SelectionStream.ShowFloat(57760), j.SelectionStream.ShowFloat(57764));
			}else{
				labelItemCount.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57768), j.SelectionStream.ShowFloat(57772), j.SelectionStream.ShowFloat(57776));
			}
			currentItemCount = tempItemCount;
		}
		
		if(tempMegaItemCount != currentMegaItemCount){
			labelMegaItemCount.text = tempMegaItemCount.ToString();
			if(tempMegaItemCount >= j.SelectionStream.ShowForm(57780)){
				labelMegaItemCount.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57784), j.SelectionStream.ShowFloat(57788), j.SelectionStream.ShowFloat(57792));
			}else{
				labelMegaItemCount.transform.localScale = new Vector3(j.SelectionStream.ShowFloat(57796), j.SelectionStream.ShowFloat(57800), j.SelectionStream.ShowFloat(57804));
			}
			currentMegaItemCount = tempMegaItemCount;
		}
		
		// Updating timePrevious last means the tick check and the frame gap above both used the
		// previous frame's time.
		timePrevious = Time.time;
	}
}
