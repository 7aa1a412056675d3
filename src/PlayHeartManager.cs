/*
 * Keeps the player's heart, currency and timer state for one MonoBehaviour and moves it between
 * the game server, small binary files on disk and the rest of the game. Server replies arrive as
 * XML strings through NetCommander callbacks. ApplyMoneyNode copies balances out of those replies,
 * and the Recv_/Error_ pairs handle retries and error messages. Play and free-time deadlines are
 * held twice: as server-clock DateTimes, which SaveTimeData persists, and as Time.time deadlines,
 * which the refresh methods rebuild from the server clock. Base hearts refill lazily: every read
 * or spend first calls UpdateHeartRecovery to add the refills that have come due.
 */
using System;

using UnityEngine;
using LitJson;

using System.IO;
using System.Xml;
using System.Collections.Generic;


public partial class PlayHeartManager : MonoBehaviour
{
	/// <summary>
	/// Item codes as numbers the server and the range checks below use. HEART_ITEM__MAIL_TIME and
	/// HEART_ITEM__MAIL share one value, as do HEART_ITEM_GEM and HEART_ITEM_DECK_HEART, so each
	/// pair compares equal and cannot both appear as labels in one switch.
	/// </summary>
	public enum ITEMCODE
	{
		HEART_ITEM_NONE			= 0,
		HEART_ITEM_HEART		= 1000,
		HEART_ITEM_POTION		= 1001,	// 포션
		HEART_ITEM_LOLLIPOP		= 1010,
		HEART_ITEM__BOMB			= 1020,	// 폭탄
		HEART_ITEM__FEVERTIME	= 1100,	// 피버타임
		HEART_ITEM__PINWHEEL		= 1200,
		HEART_ITEM__LUCKYDROP	= 3000,
		HEART_ITEM__BOX			= 4000, // 상자
		HEART_ITEM__MAIL_TIME	= 1300,	// 메일타임
		/// <summary>
		/// Same value as HEART_ITEM__MAIL_TIME, so either name matches the other.
		/// </summary>
		HEART_ITEM__MAIL		= 1300,
		HEART_ITEM__MAIL_GATE	= 1301,
		HEART_ITEM__PLUS_TIME	= 1400,
		HEART_ITEM__COIN_1		= 1401,
		HEART_ITEM__SHUFFLE		= 1410,	// 셔플
		HEART_ITEM__ENERGY_MAX	= 1411,
		HEART_ITEM__HELPTIME	= 1450,
		HEART_ITEM__ROCK_CHANGE	= 1500,
		HEART_ITEM_COIN_25		= 1800,
		HEART_ITEM_BINGO		= 5000,
		HEART_ITEM_GIFT_BOX		= 5100, // 선물상자
        HEART_ITEM_GIFT_CO = 5101,
		HEART_ITEM_FEVER_BONUS	= 6000,
		HEART_ITEM_PET_HEART	= 8000,
		HEART_ITEM_GEM			= 10000,

        HEART_ITEM_GIFT_HEART   = 9500,
        HEART_ITEM_BOSS_HEART   = 9510,
        /// <summary>
        /// Same value as HEART_ITEM_GEM.
        /// </summary>
        HEART_ITEM_DECK_HEART   = 10000,
		HEART_ITEM_EVENT11		= 11000,

		HEART_ITEM_LOVE_HEART   = 11200,
    }
    
	/// <summary>
	/// GetHeartCount reads a type as base hearts, item hearts or both summed. GetSumCompart and
	/// StartPlay cast plain ints to this type, so the member order acts as a numeric contract.
	/// </summary>
	public enum HEART_Type {
		HEART_Base,
		HEART_item,
		HEART_all
	}

	/// <summary>
	/// SaveLoginType writes these as raw ints and LoadLoginType casts them back, so renumbering a
	/// member changes how existing login files are read.
	/// </summary>
	public enum LOGIN_TYPE {
		GUEST	= 0,
		FACEBOOK	= 100,
		GOOGLE	= 200,
		GAMECENTER = 300,
		NAVER	= 400,
		ORANGE	= 500,
		IPHONE	= 600,
		NONE	= 700,
		GACHA	= 800,
		AFREECA	= 900,
		NEXON	= 1000,
		INI3	= 1100,
		ICAN	= 1200,
		/// <summary>
		/// Aliases share the value of the member they name, so they add no new login kind.
		/// </summary>
		LOGIN_NX	= NEXON,
		LOGIN_NON	= NONE,
	}

	/// <summary>
	/// Holds the one quick option that SaveQuickOption and LoadQuickOption persist. Awake gives it
	/// a default before any load.
	/// </summary>
	public struct QucikOption
	{
		public int idPosition;
	};

	public delegate void funcRequest();

	private const int DEFAULT_SLOT_COUNT	= 4;
	private const int MIN_COUNT			= 1;
	private const int STEP_COUNT			= 1;
	private const int HALF_DAY_HOURS		= 12;

	public int baseHeart;
	public int goldCount;
	public int itemHeart;
	public int cashCount;
	public int ticketCount;
	public int pointCount;
	public int rewardCount;
	public int bonusCount;
	public int eventCount;
	public int infiniteHeart;
	/// <summary>
	/// Due time on the server clock for the next base-heart refill. UpdateHeartRecovery moves it
	/// forward one recharge period for each refill it grants.
	/// </summary>
	private DateTime nextHeartTime;
	/// <summary>
	/// Time.time deadline matching freeExpireTime. It is rebuilt from the server clock on start,
	/// pause and focus.
	/// </summary>
	public float freeEndRealtime;
	/// <summary>
	/// Time.time deadline matching playExpireTime, so per-frame code can compare against Time.time
	/// without asking for server time.
	/// </summary>
	public float playEndRealtime;
	public LOGIN_TYPE loginType;
	public int rewardState;
	public bool isChecked;
	public funcRequest onRequest;
	public QucikOption quickOption;
	/// <summary>
	/// Shared by both inventory request paths: each reply handler resets it and each error handler
	/// counts up to maxRetryCount.
	/// </summary>
	private int retryCount;
	private bool isRequestingMoney;
	/// <summary>
	/// Earliest Time.time at which RequestGameMoney will send again.
	/// </summary>
	private float nextMoneyRequestTime;
	/// <summary>
	/// Upper bound for baseHeart. It caps the refill loop and is where the count is clamped after
	/// refills.
	/// </summary>
	private int maxBaseHeart = j.SelectionStream.ShowForm(24808);
	private float heartRechargeSeconds = j.SelectionStream.gpp(24812);
	/// <summary>
	/// Item code mapped to owned count. AddItemCount and GetItemCount are the only code shown that
	/// reads or writes it.
	/// </summary>
	public Dictionary<int, int> itemCounts = new Dictionary<int, int>();
	/// <summary>
	/// Play deadline on the server clock, stored in the time file together with freeExpireTime.
	/// </summary>
	public DateTime playExpireTime = DateTime.Now;
	private DateTime freeExpireTime = DateTime.Now;
	public Dictionary<int, DateTime> itemTimes = new Dictionary<int, DateTime>();
	private int maxRetryCount = j.SelectionStream.ShowForm(24816);

	// Balances and counters that callers keep under these names.
	public int lastWindow;
	/// <summary>
	/// These properties hold no state of their own. Writing queryInstance, lastColor or childFilter
	/// writes cashCount, itemHeart or baseHeart directly.
	/// </summary>
	public int queryInstance { get { return cashCount; } set { cashCount = value; } }
	public int lastColor { get { return itemHeart; } set { itemHeart = value; } }
	public int childFilter { get { return baseHeart; } set { baseHeart = value; } }
	public int pathInstance;
	public int nextContainer;
	public int variableDisposed;
	public int valuesMap;
	public int reasonMap;
	public int namesCache;
	public int reincarnationLevel;
	public int megaItemCount;

	public static string loginFileName = j.PaneLoader.ShowForm(28411);
	public static string quickOptionFileName = j.PaneLoader.ShowForm(28434);
	public static string timeFileName = j.PaneLoader.ShowForm(28459);
	public static string rewardFileName = j.PaneLoader.ShowForm(28482);

	/// <summary>
	/// Half-open range test: a code equal to the lower bound falls inside and one equal to the
	/// upper bound falls outside. Each branch returns a fixed bool made from a stored constant. The
	/// boost and event tests below work the same way.
	/// </summary>
	public static bool IsHeartItemCode(int code)
	{
		if (code >= j.SelectionStream.ShowForm(24056) && code < j.SelectionStream.ShowForm(24060))
			return j.SelectionStream.ShowForm(24064) != 0;
		return j.SelectionStream.ShowForm(24068) != 0;
	}

	public static bool IsBoostItemCode(int code)
	{
		if (code >= j.SelectionStream.ShowForm(24072) && code < j.SelectionStream.ShowForm(24076))
			return j.SelectionStream.ShowForm(24080) != 0;
		return j.SelectionStream.ShowForm(24084) != 0;
	}

	public static bool IsEventItemCode(int code)
	{
		if (code >= j.SelectionStream.ShowForm(24088) && code < j.SelectionStream.ShowForm(24092))
			return j.SelectionStream.ShowForm(24096) != 0;
		return j.SelectionStream.ShowForm(24100) != 0;
	}

	/// <summary>
	/// Checks are made in order: heart-range codes first, then one exact code, then a further
	/// half-open range, then the default. A code matching an earlier test never reaches a later
	/// one.
	/// </summary>
	public static bool IsUsableItemCode(int code)
	{
		if (IsHeartItemCode(code))
			return j.SelectionStream.ShowForm(24104) != 0;
		if (code == j.SelectionStream.ShowForm(24108))
			return j.SelectionStream.ShowForm(24112) != 0;
		if (code >= j.SelectionStream.ShowForm(24116) && code < j.SelectionStream.ShowForm(24120))
			return j.SelectionStream.ShowForm(24124) != 0;
		return j.SelectionStream.ShowForm(24128) != 0;
	}

	/// <summary>
	/// Resets balances and both timers to fixed start values. Both expiry times become the same
	/// instant, so play and free time both count as already ended. pointCount, the item
	/// dictionaries and the login type are left unchanged.
	/// </summary>
	public void ResetData()
	{
		baseHeart = j.SelectionStream.ShowForm(24132);
		goldCount = j.SelectionStream.ShowForm(24136);
		itemHeart = j.SelectionStream.ShowForm(24140);
		cashCount = j.SelectionStream.ShowForm(24144);
		rewardCount = j.SelectionStream.ShowForm(24148);
		bonusCount = j.SelectionStream.ShowForm(24152);
		eventCount = j.SelectionStream.ShowForm(24156);
		ticketCount = j.SelectionStream.ShowForm(24160);
		freeEndRealtime = j.SelectionStream.gpp(24164);
		playEndRealtime = j.SelectionStream.gpp(24168);
		playExpireTime = DateTime.Now;
		freeExpireTime = playExpireTime;
		rewardState = j.SelectionStream.ShowForm(24172);
	}

	/// <summary>
	/// Gives the quick option a default before LoadQuickOption can replace it from file.
	/// </summary>
	private void Awake()
	{
		quickOption.idPosition = j.SelectionStream.ShowForm(24176);
	}

	/// <summary>
	/// Asks the server for inventory. Recv_sendReqInventory applies the reply and
	/// Error_sendReqInventory retries.
	/// </summary>
	public void RequestInventory()
	{
		GlobalData.dataProtocol.CloseServer(new NetCommander.RecvFuncXML(Recv_sendReqInventory), new NetCommander.ErrorFunc(Error_sendReqInventory));
	}

	/// <summary>
	/// Converts the remaining server-clock free time into a Time.time deadline. When too little
	/// remains, SetFreeTime replaces freeExpireTime with a fresh value rather than keeping a past
	/// deadline.
	/// </summary>
	private void InitStatus()
	{
		RefreshPlayTimer();
		freeEndRealtime = GetFreeRemainSeconds();
		if (freeEndRealtime > j.SelectionStream.gpp(24180))
			freeEndRealtime += Time.time;
		else
			SetFreeTime(j.SelectionStream.gpp(24184));
	}

	private void OnApplicationPause()
	{
		RefreshDateTimer();
	}

	private void OnApplicationFocus()
	{
		RefreshDateTimer();
	}

	/// <summary>
	/// Same steps as InitStatus. It runs on pause and focus because Time.time deadlines drift from
	/// the server clock while the app is in the background.
	/// </summary>
	private void RefreshDateTimer()
	{
		RefreshPlayTimer();
		freeEndRealtime = GetFreeRemainSeconds();
		if (freeEndRealtime > j.SelectionStream.gpp(24188))
			freeEndRealtime += Time.time;
		else
			SetFreeTime(j.SelectionStream.gpp(24192));
	}

	/// <summary>
	/// Rebuilds playEndRealtime from the server clock. Without this, a deadline set before a pause
	/// would be off by the time spent in the background.
	/// </summary>
	public void RefreshPlayTimer()
	{
		playEndRealtime = GetPlayRemainSeconds();
		if (playEndRealtime > j.SelectionStream.gpp(24196))
			playEndRealtime += Time.time;
		else
			playEndRealtime = j.SelectionStream.gpp(24200);
	}

	/// <summary>
	/// Order matters: base hearts take the server value and the next refill time, then any refills
	/// already due are applied. The item-heart count is stored as given without any refill.
	/// </summary>
	public void SetHeart(int heart, int itemHeartCount, float secondsToNext)
	{
		DateTime now = GlobalData.GetServerTime();
		SetBaseHeart(heart, now.AddSeconds(secondsToNext));
		itemHeart = itemHeartCount;
	}

	/// <summary>
	/// Calls UpdateHeartRecovery so that a next time already in the past turns straight into added
	/// hearts.
	/// </summary>
	public void SetBaseHeart(int heart, DateTime nextTime)
	{
		baseHeart = heart;
		nextHeartTime = nextTime;
		UpdateHeartRecovery();
	}

	/// <summary>
	/// Seconds until playExpireTime on the server clock. A gap at or below the compared value
	/// returns a fixed float, so callers never see the raw negative span.
	/// </summary>
	public float GetPlayRemainSeconds()
	{
		TimeSpan remain = playExpireTime - GlobalData.GetServerTime();
		if (remain.TotalSeconds > j.SelectionStream.gpq(24204))
			return (float)remain.TotalSeconds;
		return j.SelectionStream.gpp(24212);
	}

	/// <summary>
	/// Sets the server-clock expiry first, spends an item heart when the checked count is above the
	/// compared value and a base heart otherwise, then sets the Time.time deadline.
	/// </summary>
	public void StartPlay(float seconds)
	{
		playExpireTime = GlobalData.GetServerTime().AddSeconds(seconds);
		// Casts a stored constant to HEART_Type, so which compartment is checked depends on the
		// enum order.
		if (GetHeartCount((HEART_Type)j.SelectionStream.ShowForm(24216)) > j.SelectionStream.ShowForm(24220))
			UseItemHeart();
		else
			UseBaseHeart();

		if (seconds > j.SelectionStream.gpp(24224))
			playEndRealtime = Time.time + seconds;
		else
			playEndRealtime = j.SelectionStream.gpp(24228);
		// Runs last so the file holds the new playExpireTime.
		SaveTimeData();
	}

	/// <summary>
	/// Takes an absolute expiry from outside and keeps it even when it is already past. Only the
	/// Time.time deadline is replaced by a fixed value in that case.
	/// </summary>
	public void SetPlayExpireTime(DateTime expireTime)
	{
		TimeSpan remain = expireTime - GlobalData.GetServerTime();
		playExpireTime = expireTime;
		if (remain.TotalSeconds > j.SelectionStream.gpq(24232))
			playEndRealtime = Time.time + (float)remain.TotalSeconds;
		else
			playEndRealtime = j.SelectionStream.gpp(24240);
	}

	/// <summary>
	/// Mirror of GetPlayRemainSeconds for freeExpireTime.
	/// </summary>
	public float GetFreeRemainSeconds()
	{
		TimeSpan remain = freeExpireTime - GlobalData.GetServerTime();
		if (remain.TotalSeconds > j.SelectionStream.gpq(24244))
			return (float)remain.TotalSeconds;
		return j.SelectionStream.gpp(24252);
	}

	/// <summary>
	/// Sets freeExpireTime to the server time plus minutes. The Time.time deadline is the minutes
	/// scaled by a stored factor and added to Time.time.
	/// </summary>
	public void SetFreeTime(float minutes)
	{
		freeExpireTime = GlobalData.GetServerTime().AddMinutes(minutes);
		// Only values at or above this bound are written to disk. Smaller ones change the
		// in-memory expiry but leave the file as it was.
		if (minutes >= j.SelectionStream.gpp(24256))
			SaveTimeData();

		if (minutes > j.SelectionStream.gpp(24260))
			freeEndRealtime = Time.time + minutes * j.SelectionStream.gpp(24264);
		else
			freeEndRealtime = j.SelectionStream.gpp(24268);
	}

	/// <summary>
	/// Sets the wait left on the free time, in minutes (0 ends it). CategoryLogic calls it with 0
	/// once the stars and hearts paid to skip the wait are taken off.
	/// </summary>
	public void ToggleDialog(int remainMinutes)
	{
		SetFreeTime(remainMinutes);
	}

	/// <summary>
	/// Keeps the given expiry as it is. The Time.time deadline is shifted and the file saved only
	/// when time is left. Otherwise freeEndRealtime keeps the small value GetFreeRemainSeconds
	/// returned.
	/// </summary>
	public void SetFreeExpireTime(DateTime expireTime)
	{
		freeExpireTime = expireTime;
		freeEndRealtime = GetFreeRemainSeconds();
		if (freeEndRealtime > j.SelectionStream.gpp(24272))
		{
			freeEndRealtime += Time.time;
			SaveTimeData();
		}
	}

	/// <summary>
	/// Dictionary.TryGetValue writes 0 to count when the key is missing, so a new code starts from
	/// 0. For example, a stored 3 plus amount 2 removes the entry and adds 5, and a missing code
	/// plus 2 adds 2. A null dictionary returns a fixed value and stores nothing.
	/// </summary>
	public int AddItemCount(int itemCode, int amount)
	{
		if (itemCounts == null)
			return j.SelectionStream.ShowForm(24276);

		int count = j.SelectionStream.ShowForm(24280);
		// The old entry is removed so that Add below does not throw on a duplicate key.
		if (itemCounts.TryGetValue(itemCode, out count))
			itemCounts.Remove(itemCode);
		count += amount;
		itemCounts.Add(itemCode, count);
		return count;
	}

	/// <summary>
	/// The starting value survives only when itemCounts is null. A missing key makes TryGetValue
	/// return 0 through count.
	/// </summary>
	public int GetItemCount(int itemCode)
	{
		int count = j.SelectionStream.ShowForm(24284);
		if (itemCounts != null)
			itemCounts.TryGetValue(itemCode, out count);
		return count;
	}

	// 하트 충전 처리 후 다음 충전까지 남은 시간(초)을 반환
	public float UpdateHeartRecovery()
	{
		DateTime now = GlobalData.GetServerTime();
		DateTime next = nextHeartTime;
		// Grants at most maxBaseHeart refills per call. While the due time is behind now (the gap
		// is below the compared value), the due time moves forward one period and a heart is
		// added. With a recharge of 300 s and a due time 700 s in the past, it steps to 400 s
		// past, then 100 s past, then 200 s ahead, adding a heart at each step, and stops at the
		// first gap not below the compared value.
		for (int i = j.SelectionStream.ShowForm(24288); i < maxBaseHeart; i += j.SelectionStream.ShowForm(24304))
		{
			TimeSpan remain = next - now;
			if (remain.TotalSeconds < j.SelectionStream.gpq(24292))
			{
				next = next.AddSeconds(heartRechargeSeconds);
				baseHeart += j.SelectionStream.ShowForm(24300);
				nextHeartTime = next;
			}
			else
			{
				break;
			}
		}

		// Seconds from now to the next due time, used by callers as a countdown. It can still be
		// negative if the loop stopped at its iteration limit.
		float seconds = (float)(next - now).TotalSeconds;
		// Refills are added before this clamp, so a full count still moves nextHeartTime forward
		// but ends at maxBaseHeart.
		if (baseHeart > maxBaseHeart)
			baseHeart = maxBaseHeart;
		return seconds;
	}

	public void SetGold(int gold)
	{
		goldCount = gold;
	}

	/// <summary>
	/// Time file layout: a version int, then year, month, day, hour, minute and second for
	/// playExpireTime, then the same six for freeExpireTime. On a version mismatch the fields keep
	/// their values, but the result is still the found-file value.
	/// </summary>
	public bool LoadTimeData()
	{
		string path = GlobalData.userSavePath + timeFileName;
		FileInfo info = new FileInfo(path);
		if (info.Exists)
		{
			FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24308), (FileAccess)j.SelectionStream.ShowForm(24312));
			BinaryReader reader = new BinaryReader(stream);
			int version = reader.ReadInt32();
			if (version == j.SelectionStream.ShowForm(24316))
			{
				// Arguments are read left to right, matching the write order in SaveTimeData. The
				// new DateTime has no sub-second part and an unspecified kind.
				playExpireTime = new DateTime(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
				freeExpireTime = new DateTime(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
			}
			reader.Close();
			stream.Close();
			return j.SelectionStream.ShowForm(24320) != 0;
		}
		return j.SelectionStream.ShowForm(24324) != 0;
	}

	/// <summary>
	/// Writes the layout LoadTimeData reads. Changing the field order here without changing it
	/// there corrupts every saved time.
	/// </summary>
	public void SaveTimeData()
	{
		string path = GlobalData.userSavePath + timeFileName;
		FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24328), (FileAccess)j.SelectionStream.ShowForm(24332));
		BinaryWriter writer = new BinaryWriter(stream);
		// Version marker. LoadTimeData reads the fields after it only when it matches.
		writer.Write(j.SelectionStream.ShowForm(24336));

		writer.Write(playExpireTime.Year);
		writer.Write(playExpireTime.Month);
		writer.Write(playExpireTime.Day);
		writer.Write(playExpireTime.Hour);
		writer.Write(playExpireTime.Minute);
		writer.Write(playExpireTime.Second);

		writer.Write(freeExpireTime.Year);
		writer.Write(freeExpireTime.Month);
		writer.Write(freeExpireTime.Day);
		writer.Write(freeExpireTime.Hour);
		writer.Write(freeExpireTime.Minute);
		writer.Write(freeExpireTime.Second);

		writer.Close();
		stream.Close();
	}

	/// <summary>
	/// Layout without a version header: six date ints, then one int value. LoadDateFile reads it in
	/// the same order.
	/// </summary>
	public static void SaveDateFile(string path, DateTime date, int value)
	{
		FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24352), (FileAccess)j.SelectionStream.ShowForm(24356));
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(date.Year);
		writer.Write(date.Month);
		writer.Write(date.Day);
		writer.Write(date.Hour);
		writer.Write(date.Minute);
		writer.Write(date.Second);
		writer.Write(value);
		writer.Close();
		stream.Close();
	}

	/// <summary>
	/// Reads back what SaveDateFile wrote: the date into date and the value as the result. With no
	/// file the result is -1 and date is the current time.
	/// </summary>
	public static int LoadDateFile(string path, out DateTime date)
	{
		date = DateTime.Now;
		FileInfo info = new FileInfo(path);
		if (!info.Exists)
			return -1;
		FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader reader = new BinaryReader(stream);
		// Reads the six ints in write order, so a file shorter than the layout throws while
		// reading.
		date = new DateTime(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
		int value = reader.ReadInt32();
		reader.Close();
		stream.Close();
		return value;
	}

	/// <summary>
	/// Login file layout: a version int, then the LOGIN_TYPE as an int. It lives under
	/// rootDataPath, while the time file uses userSavePath.
	/// </summary>
	public bool LoadLoginType()
	{
		string path = GlobalData.rootDataPath + loginFileName;
		FileInfo info = new FileInfo(path);
		if (info.Exists)
		{
			FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24360), (FileAccess)j.SelectionStream.ShowForm(24364));
			BinaryReader reader = new BinaryReader(stream);
			int version = reader.ReadInt32();
			if (version == j.SelectionStream.ShowForm(24368))
				loginType = (LOGIN_TYPE)reader.ReadInt32();
			reader.Close();
			stream.Close();
			return j.SelectionStream.ShowForm(24372) != 0;
		}
		return j.SelectionStream.ShowForm(24376) != 0;
	}

	/// <summary>
	/// Overwrites the login file with the current version marker and type.
	/// </summary>
	public void SaveLoginType()
	{
		string path = GlobalData.rootDataPath + loginFileName;
		FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24380), (FileAccess)j.SelectionStream.ShowForm(24384));
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(j.SelectionStream.ShowForm(24388));
		// Stored as the raw enum number, which is why LOGIN_TYPE values must stay fixed.
		writer.Write((int)loginType);
		writer.Close();
		stream.Close();
	}

	public bool LoadRewardState()
	{
		string path = GlobalData.rootDataPath + rewardFileName;
		FileInfo info = new FileInfo(path);
		if (info.Exists)
		{
			FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24392), (FileAccess)j.SelectionStream.ShowForm(24396));
			BinaryReader reader = new BinaryReader(stream);
			int version = reader.ReadInt32();
			if (version == j.SelectionStream.ShowForm(24400))
				rewardState = reader.ReadInt32();
			reader.Close();
			stream.Close();
			return j.SelectionStream.ShowForm(24404) != 0;
		}
		return j.SelectionStream.ShowForm(24408) != 0;
	}

	public void SaveRewardState()
	{
		string path = GlobalData.rootDataPath + rewardFileName;
		FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24412), (FileAccess)j.SelectionStream.ShowForm(24416));
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(j.SelectionStream.ShowForm(24420));
		writer.Write(rewardState);
		writer.Close();
		stream.Close();
	}

	public bool LoadQuickOption()
	{
		string path = GlobalData.rootDataPath + quickOptionFileName;
		FileInfo info = new FileInfo(path);
		if (info.Exists)
		{
			FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24424), (FileAccess)j.SelectionStream.ShowForm(24428));
			BinaryReader reader = new BinaryReader(stream);
			int version = reader.ReadInt32();
			if (version == j.SelectionStream.ShowForm(24432))
				quickOption.idPosition = reader.ReadInt32();
			reader.Close();
			stream.Close();
			return j.SelectionStream.ShowForm(24436) != 0;
		}
		return j.SelectionStream.ShowForm(24440) != 0;
	}

	public void SaveQuickOption()
	{
		string path = GlobalData.rootDataPath + quickOptionFileName;
		FileStream stream = new FileStream(path, (FileMode)j.SelectionStream.ShowForm(24444), (FileAccess)j.SelectionStream.ShowForm(24448));
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(j.SelectionStream.ShowForm(24452));
		writer.Write(quickOption.idPosition);
		writer.Close();
		stream.Close();
	}

	/// <summary>
	/// Applies due refills first so the check and the spend see the current count.
	/// </summary>
	public int UseBaseHeart()
	{
		UpdateHeartRecovery();
		// A full count has no running refill clock, so spending from full restarts the countdown
		// from now. Otherwise the old due time would already lie in the past and an immediate
		// refill would follow.
		if (baseHeart >= maxBaseHeart)
			nextHeartTime = GlobalData.GetServerTime().AddSeconds(heartRechargeSeconds);

		if (baseHeart > j.SelectionStream.ShowForm(24456))
			baseHeart -= j.SelectionStream.ShowForm(24460);
		return baseHeart;
	}

	/// <summary>
	/// Guarded decrement that returns the resulting count. AddItemHeart is the guarded increment.
	/// </summary>
	public int UseItemHeart()
	{
		if (itemHeart > j.SelectionStream.ShowForm(24464))
			itemHeart -= j.SelectionStream.ShowForm(24468);
		return itemHeart;
	}

	public int AddItemHeart()
	{
		if (itemHeart < j.SelectionStream.ShowForm(24472))
			itemHeart += j.SelectionStream.ShowForm(24476);
		return itemHeart;
	}

	/// <summary>
	/// Hearts held in one compartment, in HEART_Type order (base, item, or both summed), after
	/// pending refills. GamePlay's play request sends it beside the heart type it uses.
	/// </summary>
	public int GetSumCompart(int compart)
	{
		return GetHeartCount((HEART_Type)compart);
	}

	/// <summary>
	/// Applies due refills, then prefers item hearts over base hearts, returning the code for
	/// whichever compartment has some. A third code means neither does.
	/// </summary>
	public int GetUsableHeartType()
	{
		UpdateHeartRecovery();
		if (itemHeart > j.SelectionStream.ShowForm(24480))
			return j.SelectionStream.ShowForm(24484);
		if (baseHeart > j.SelectionStream.ShowForm(24488))
			return j.SelectionStream.ShowForm(24492);
		return j.SelectionStream.ShowForm(24496);
	}

	/// <summary>
	/// Uses the caller's callbacks only when both are given, otherwise the inventory-use handlers.
	/// The local count drops as soon as the request is sent, without waiting for a reply. Item
	/// hearts are checked against a bound first, but base hearts are decremented without any check.
	/// </summary>
	public bool SendUseHeart(NetCommander.RecvFuncXML onRecv, NetCommander.ErrorFunc onError)
	{
		UpdateHeartRecovery();
		if (itemHeart > j.SelectionStream.ShowForm(24500))
		{
			if (onRecv != null && onError != null)
				GlobalData.dataProtocol.DeletePath(j.SelectionStream.ShowForm(24504), j.SelectionStream.ShowForm(24508), onRecv, onError);
			else
				GlobalData.dataProtocol.DeletePath(j.SelectionStream.ShowForm(24512), j.SelectionStream.ShowForm(24516), new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
			// Local deduction in step with the request just sent.
			itemHeart -= j.SelectionStream.ShowForm(24520);
			return j.SelectionStream.ShowForm(24524) != 0;
		}

		if (onRecv != null && onError != null)
			GlobalData.dataProtocol.DeletePath(j.SelectionStream.ShowForm(24528), j.SelectionStream.ShowForm(24532), onRecv, onError);
		else
			GlobalData.dataProtocol.DeletePath(j.SelectionStream.ShowForm(24536), j.SelectionStream.ShowForm(24540), new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
		baseHeart -= j.SelectionStream.ShowForm(24544);
		return j.SelectionStream.ShowForm(24548) != 0;
	}

	/// <summary>
	/// Sends the stage number as a string key/value pair. Unlike the overload without a stage, it
	/// leaves both heart counts unchanged locally.
	/// </summary>
	public bool SendUseHeart(int stage, NetCommander.RecvFuncXML onRecv, NetCommander.ErrorFunc onError)
	{
		UpdateHeartRecovery();
		string key = j.PaneLoader.ShowForm(27779);
		string value = stage.ToString();
		if (itemHeart > j.SelectionStream.ShowForm(24552))
		{
			if (onRecv != null && onError != null)
				GlobalData.dataProtocol.AttachSolution(j.SelectionStream.ShowForm(24556), j.SelectionStream.ShowForm(24560), key, value, onRecv, onError);
			else
				GlobalData.dataProtocol.AttachSolution(j.SelectionStream.ShowForm(24564), j.SelectionStream.ShowForm(24568), key, value, new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
			return j.SelectionStream.ShowForm(24572) != 0;
		}

		if (onRecv != null && onError != null)
			GlobalData.dataProtocol.AttachSolution(j.SelectionStream.ShowForm(24576), j.SelectionStream.ShowForm(24580), key, value, onRecv, onError);
		else
			GlobalData.dataProtocol.AttachSolution(j.SelectionStream.ShowForm(24584), j.SelectionStream.ShowForm(24588), key, value, new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
		return j.SelectionStream.ShowForm(24592) != 0;
	}

	/// <summary>
	/// A nonzero infiniteHeart returns a fixed count before any refill is applied. Otherwise the
	/// type is matched against two stored codes, and any other value returns the sum.
	/// </summary>
	public int GetHeartCount(HEART_Type type)
	{
		if (infiniteHeart != 0)
			return j.SelectionStream.ShowForm(24596);

		UpdateHeartRecovery();
		if ((int)type == j.SelectionStream.ShowForm(24600))
			return baseHeart;
		if ((int)type == j.SelectionStream.ShowForm(24604))
			return itemHeart;
		return baseHeart + itemHeart;
	}

	/// <summary>
	/// Finds the level bracket that holds exp in GlobalData.expTable and returns a percent text. It
	/// also writes the percent out and the level number into levelLabel when that is not null.
	/// </summary>
	public string GetLevelProgressText(int exp, UILabel levelLabel, out int percent)
	{
		percent = j.SelectionStream.ShowForm(24608);
		// At or above the last threshold the level is capped, a fixed text is returned and percent
		// keeps its starting value.
		if (exp >= GlobalData.expTable.idPosition[GlobalData.expTable.afk - j.SelectionStream.ShowForm(24612)])
		{
			if (levelLabel != null)
				levelLabel.text = (GlobalData.expTable.afk - j.SelectionStream.ShowForm(24616)).ToString();
			return j.PaneLoader.ShowForm(27796);
		}

		// Linear scan for the entry pair [start, next) that holds exp, so the thresholds must be
		// sorted ascending.
		for (int level = j.SelectionStream.ShowForm(24620); level < GlobalData.expTable.afk; level += j.SelectionStream.ShowForm(24640))
		{
			if (exp >= GlobalData.expTable.idPosition[level] && exp < GlobalData.expTable.idPosition[level + j.SelectionStream.ShowForm(24624)])
			{
				int range = GlobalData.expTable.idPosition[level + j.SelectionStream.ShowForm(24628)] - GlobalData.expTable.idPosition[level];
				// Integer arithmetic truncates. Each threshold pair must differ, because range is
				// the divisor.
				int rate = (exp - GlobalData.expTable.idPosition[level]) * j.SelectionStream.ShowForm(24632) / range;
				percent = rate;
				if (levelLabel != null)
					levelLabel.text = (level + j.SelectionStream.ShowForm(24636)).ToString();
				return rate.ToString() + j.PaneLoader.ShowForm(4127);
			}
		}
		// Reached when no bracket holds exp, for example when exp is below the first threshold.
		// The label is left unchanged.
		return string.Empty;
	}

	/// <summary>
	/// Same bracket search as GetLevelProgressText without a label. No bracket yields fixed level
	/// and percent values.
	/// </summary>
	public int GetLevel(int exp, out int percent)
	{
		if (exp >= GlobalData.expTable.idPosition[GlobalData.expTable.afk - j.SelectionStream.ShowForm(24644)])
		{
			percent = j.SelectionStream.ShowForm(24648);
			return GlobalData.expTable.afk - j.SelectionStream.ShowForm(24652);
		}

		for (int level = j.SelectionStream.ShowForm(24656); level < GlobalData.expTable.afk; level += j.SelectionStream.ShowForm(24676))
		{
			if (exp >= GlobalData.expTable.idPosition[level] && exp < GlobalData.expTable.idPosition[level + j.SelectionStream.ShowForm(24660)])
			{
				int range = GlobalData.expTable.idPosition[level + j.SelectionStream.ShowForm(24664)] - GlobalData.expTable.idPosition[level];
				percent = (exp - GlobalData.expTable.idPosition[level]) * j.SelectionStream.ShowForm(24668) / range;
				return level + j.SelectionStream.ShowForm(24672);
			}
		}

		percent = j.SelectionStream.ShowForm(24680);
		return j.SelectionStream.ShowForm(24684);
	}

	public int GetLevel(int exp)
	{
		int percent;
		return GetLevel(exp, out percent);
	}

	/// <summary>
	/// Experience above the threshold of the table entry just before level. For example, an entry
	/// of 100 and exp 130 give 30.
	/// </summary>
	public int GetExpInLevel(int level, int exp)
	{
		int levelStart = GlobalData.expTable.idPosition[level - j.SelectionStream.ShowForm(24688)];
		return exp - levelStart;
	}

	public int GetExpToNextLevel()
	{
		int exp = GlobalData.myAccountInfo.valueY;
		return GetExpToNextLevel(exp);
	}

	/// <summary>
	/// Indexes the table by the level GetLevel returns and subtracts exp. The gap depends on how
	/// level numbers line up with table indexes.
	/// </summary>
	public int GetExpToNextLevel(int exp)
	{
		int level = GetLevel(exp);
		int nextLevelExp = GlobalData.expTable.idPosition[level];
		return nextLevelExp - exp;
	}

	/// <summary>
	/// When amount would cross into a higher level, it is cut so the stored exp stops just below
	/// the threshold at the current level's index. For example, with exp 90, amount 30 and that
	/// threshold 100, amount becomes the threshold minus the stored offset minus 90. The adjusted
	/// amount also goes to GlobalData.aiy.
	/// </summary>
	public void AddExp(int exp, int amount)
	{
		int total = exp + amount;
		int level = GlobalData.PHM.GetLevel(exp);
		int nextLevel = GlobalData.PHM.GetLevel(total);
		if (level < nextLevel)
		{
			// Levels are read through GlobalData.PHM, not this instance, so this depends on that
			// reference being set.
			int limit = GlobalData.expTable.idPosition[level] - j.SelectionStream.ShowForm(24692);
			amount = limit - exp;
		}
		GlobalData.myAccountInfo.valueY = exp + amount;
		GlobalData.aiy = amount;
	}

	/// <summary>
	/// Reply to RequestInventory: ends the retry run, takes the balances of the reply and rebases
	/// the play and free timers on them.
	/// </summary>
	private void Recv_sendReqInventory(string xmlData)
	{
		// Reset before any parsing, so a reply that later fails to parse still ends the retry run.
		retryCount = 0;
		if (xmlData == null)
		{
			NetworkError(j.PaneLoader.ShowForm(27801));
			return;
		}

		XmlDocument document = new XmlDocument();
		// With no resolver, LoadXml does not fetch external DTDs or entities named in the reply.
		document.XmlResolver = null;
		try
		{
			document.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(j.PaneLoader.ShowForm(28111), xmlData);
			return;
		}

		// FirstChild must be the element that holds the balance nodes. InitStatus runs after it so
		// the timers are rebuilt once the new balances are in place.
		ApplyMoneyNode(document.FirstChild);
		InitStatus();
	}

	/// <summary>
	/// Re-sends the same request until retryCount reaches maxRetryCount, then shows an error. The
	/// counter is shared with the inventory-use path.
	/// </summary>
	private void Error_sendReqInventory()
	{
		if (retryCount < maxRetryCount)
		{
			retryCount += j.SelectionStream.ShowForm(24768);
			GlobalData.dataProtocol.CloseServer(new NetCommander.RecvFuncXML(Recv_sendReqInventory), new NetCommander.ErrorFunc(Error_sendReqInventory));
		}
		else
		{
			NetworkError(j.PaneLoader.ShowForm(28078));
		}
	}

	/// <summary>
	/// Parses both nodes but keeps neither number. A missing node or non-numeric text throws here
	/// rather than reporting a network error.
	/// </summary>
	private void Recv_sendUseInventory(string xmlData)
	{
		retryCount = j.SelectionStream.ShowForm(24772);
		if (xmlData == null)
		{
			NetworkError(j.PaneLoader.ShowForm(27801));
			return;
		}

		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		try
		{
			document.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(j.PaneLoader.ShowForm(28111), xmlData);
			return;
		}

		XmlNode root = document.FirstChild;
		string resultText = root.SelectSingleNode(j.PaneLoader.ShowForm(9891)).InnerText;
		string valueText = root.SelectSingleNode(j.PaneLoader.ShowForm(9931)).InnerText;
		int.Parse(resultText);
		int.Parse(valueText);
		retryCount = j.SelectionStream.ShowForm(24776);
	}

	/// <summary>
	/// Retries through CloseServer with the inventory-use handlers, using the same shared counter
	/// as Error_sendReqInventory.
	/// </summary>
	private void Error_sendUseInventory()
	{
		if (retryCount < maxRetryCount)
		{
			retryCount += j.SelectionStream.ShowForm(24780);
			GlobalData.dataProtocol.CloseServer(new NetCommander.RecvFuncXML(Recv_sendUseInventory), new NetCommander.ErrorFunc(Error_sendUseInventory));
		}
		else
		{
			NetworkError(j.PaneLoader.ShowForm(28172));
		}
	}

	/// <summary>
	/// Hides the loading indicator before checking the reply, so it closes on every outcome. A
	/// result matching the stored success code updates rewardState from its node, saves it and
	/// shows a message. Any other result shows a different message.
	/// </summary>
	public void Recv_sendReqReward(string xmlData)
	{
		GameObject loading = GameObject.Find(j.PaneLoader.ShowForm(28207));
		if (loading)
			loading.GetComponent<NetLoadScript>().Net_LoadingOFF();

		if (xmlData == null)
		{
			NetworkError(j.PaneLoader.ShowForm(27801));
			return;
		}

		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		try
		{
			document.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			NetworkError(j.PaneLoader.ShowForm(28111), xmlData);
			return;
		}

		XmlNode root = document.FirstChild;
		string resultText = root.SelectSingleNode(j.PaneLoader.ShowForm(9891)).InnerText;
		string valueText = root.SelectSingleNode(j.PaneLoader.ShowForm(9931)).InnerText;
		int result = int.Parse(resultText);
		int.Parse(valueText);

		GameObject messageObject = GameObject.Find(j.PaneLoader.ShowForm(27508));
		// With a successful result but no state node, nothing is saved and no message is shown.
		if (result == j.SelectionStream.ShowForm(24784))
		{
			XmlNode stateNode = root.SelectSingleNode(j.PaneLoader.ShowForm(13204));
			if (stateNode != null)
			{
				rewardState = int.Parse(stateNode.InnerText);
				SaveRewardState();
				if (messageObject)
					messageObject.GetComponent<ShortTimeMessage>().SetMessage(j.PaneLoader.ShowForm(28228), j.SelectionStream.gpp(24788));
			}
		}
		else if (messageObject)
		{
			messageObject.GetComponent<ShortTimeMessage>().SetMessage(j.PaneLoader.ShowForm(28253), j.SelectionStream.gpp(24792));
		}
	}

	public void Error_sendReqReward()
	{
		GameObject loading = GameObject.Find(j.PaneLoader.ShowForm(28207));
		if (loading)
			loading.GetComponent<NetLoadScript>().Net_LoadingOFF();
		NetworkError(string.Empty);
	}

	/// <summary>
	/// Does nothing if the message object is not in the scene. The two-argument overload also
	/// passes the raw XML that failed to parse.
	/// </summary>
	private void NetworkError(string desc)
	{
		GameObject messageObject = GameObject.Find(j.PaneLoader.ShowForm(27508));
		if (messageObject)
			messageObject.GetComponent<ShortTimeMessage>().OpenNetworkError(desc);
	}

	private void NetworkError(string desc, string xmlError)
	{
		GameObject messageObject = GameObject.Find(j.PaneLoader.ShowForm(27508));
		if (messageObject != null)
		{
			ShortTimeMessage message = messageObject.GetComponent<ShortTimeMessage>();
			message.OpenNetworkError(desc, xmlError);
		}
	}

	/// <summary>
	/// Each node is optional, and only the ones present overwrite their field. int.Parse throws on
	/// non-numeric text, so fields read earlier in this method keep their new values while later
	/// ones stay unchanged.
	/// </summary>
	public void ApplyMoneyNode(XmlNode root)
	{
		XmlNode node = root.SelectSingleNode(j.PaneLoader.ShowForm(28278));
		if (node != null)
			goldCount = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(28295));
		if (node != null)
			cashCount = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(28312));
		if (node != null)
			baseHeart = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(28331));
		if (node != null)
			itemHeart = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(28352));
		if (node != null)
			rewardCount = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(28369));
		if (node != null)
			ticketCount = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(28390));
		if (node != null)
			pointCount = int.Parse(node.InnerText);

		node = root.SelectSingleNode(j.PaneLoader.ShowForm(52813));
		if (node != null)
			lastWindow = int.Parse(node.InnerText);
	}

	/// <summary>
	/// Sends nothing while a request is in flight or before nextMoneyRequestTime. The flag is set
	/// before sending so that repeated calls in the same frame drop out.
	/// </summary>
	public void RequestGameMoney()
	{
		if (isRequestingMoney)
			return;
		if (Time.time < nextMoneyRequestTime)
			return;

		isRequestingMoney = j.SelectionStream.ShowForm(24796) != 0;
		// Assigned GlobalData.categoryHandle as it stands, not an offset from Time.time.
		nextMoneyRequestTime = GlobalData.categoryHandle;
		GlobalData.dataProtocol.UpdateOutline(new NetCommander.RecvFuncXML(Recv_sendReqGameMoney), new NetCommander.ErrorFunc(Error_sendReqGameMoney));
	}

	/// <summary>
	/// Clears the in-flight flag before anything else, so a null or unparsable reply still allows
	/// the next request. Failures here are silent, unlike the inventory replies.
	/// </summary>
	private void Recv_sendReqGameMoney(string xmlData)
	{
		isRequestingMoney = j.SelectionStream.ShowForm(24800) != 0;
		if (xmlData == null)
			return;

		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		try
		{
			document.LoadXml(xmlData);
		}
		catch (XmlException)
		{
			return;
		}

		ApplyMoneyNode(document.FirstChild);
	}

	/// <summary>
	/// Only clears the flag. It neither retries nor shows an error, so the next RequestGameMoney
	/// call after the throttle time sends again.
	/// </summary>
	private void Error_sendReqGameMoney()
	{
		isRequestingMoney = j.SelectionStream.ShowForm(24804) != 0;
	}
}
