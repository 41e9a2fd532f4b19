/*
 * Stores game progress, settings and purchases in Unity PlayerPrefs through static properties and
 * methods, and every setter writes its key and then calls PlayerPrefs.Save. Flags are read by
 * whether their key exists, so their setters always store 1. Per-level and per-item values add a
 * level name or enum member name to a base key. Hearts recover over time: UpdateHeartCount
 * compares the current Unix time with heartTime and adds one heart per recoverSeconds, up to
 * totalHearts, which depends on equipped PlayerDress items. The crystals of each level are kept as
 * a bitmask, and totalCrystals grows by the number of new set bits.
 */
using UnityEngine;
using System;

public static class PreferencesManager {

	/// <summary>
	/// These strings are the keys saved on the device. Changing one makes values saved under the
	/// old text unreachable.
	/// </summary>
	private const string kCurrentLevel = "kCurrentLevel";
	private const string kCurrentCollect = "kCurrentCollect";
	private const string kTotalCoins = "kTotalCoins";
	private const string kTotalHearts = "kTotalHearts";
	private const string kTotalCrystal = "kTotalCrystal";
	private const string kTotalDiamond = "kTotalDiamond";
	private const string kBestScore = "kBestScore";
	private const string kCrystalConfig = "kCrystalConfig";
	private const string kDiamondState = "kDaimondState";
	private const string kUnlockedLevel = "kUnlockedLevel";
	private const string kIntroFinished = "kIntroFinished";
	private const string kTutorialFinished = "kTutorialFinished";
	private const string kPlayerType = "kPlayerType";
	private const string kDressDecorate = "kDressDecorate";
	private const string kDressHat = "kDressHat";
	private const string kDressFoot = "kDressFoot";
	private const string kPurchasePack = "kPurchasePack";
	private const string kObjectives = "kObjectives";
	private const string kHeartCount = "kHeartCount";
	private const string kHeartTime = "kHeartTime";
	private const string kContinueLaunchDate = "kContinueLaunchDate";
	private const string kLastLaunchDate = "kLastLaunchDate";
	private const string kIsSoundOn = "kIsSoundOn";
	private const string kChallengeAwardFinished = "kChallengeAwardFinished";
	private const string kHeartAwardFinished = "kHeartAwardFinished";
	private const string kFreeAwardFinished = "kFreeAwardFinished";
	private const string kFirstDayPack = "kFirstDayPack";
	private const string kThirdDayPack = "kThirdDayPack";
	private const string kFifthDayPack = "kFifthDayPack";
	private const string kPackPlayerState = "kPackPlayerState";
	

	/// <summary>
	/// Length of one heart recovery period in seconds. 360 means one heart every six minutes.
	/// </summary>
	public const int recoverSeconds = 360;

	public static bool firstDayPack
	{
		// The flag is true once the key exists. The setter ignores value, so assigning false also
		// sets the flag, and nothing here removes it.
		get { return PlayerPrefs.HasKey(kFirstDayPack); }
		set {
			PlayerPrefs.SetInt(kFirstDayPack, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool thirdDayPack
	{
		get { return PlayerPrefs.HasKey(kThirdDayPack); }
		set {
			PlayerPrefs.SetInt(kThirdDayPack, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool fifthDayPack
	{
		get { return PlayerPrefs.HasKey(kFifthDayPack); }
		set {
			PlayerPrefs.SetInt(kFifthDayPack, 1);
			PlayerPrefs.Save();
		}
	}

	public static int  packPlayerState
	{
		// Reads as 1 until a value is stored.
		get { return PlayerPrefs.GetInt(kPackPlayerState,1); }
		set {
			PlayerPrefs.SetInt(kPackPlayerState, value);
			PlayerPrefs.Save();
		}
	}

	public static bool isSoundOn
	{
		// Sound counts as on when nothing is stored. Any stored value other than 1 reads as off.
		get { return PlayerPrefs.GetInt(kIsSoundOn, 1) == 1; }
		set {
			PlayerPrefs.SetInt(kIsSoundOn, value? 1:0);
			PlayerPrefs.Save();
		}
	}

	public static DateTime lastLaunchDate
	{
		get {
			// With no saved date, the default is yesterday formatted as text. If TryParse fails,
			// date stays DateTime.MinValue. Both ToString and TryParse use the current culture, so
			// the round trip relies on the same culture.
			string str = PlayerPrefs.GetString(kLastLaunchDate, DateTime.Today.AddDays(-1).ToString()); 
			DateTime date;
			DateTime.TryParse(str, out date); 
			return date;
		}
		set {
			PlayerPrefs.SetString(kLastLaunchDate, value.ToString());
			PlayerPrefs.Save();
		}
	}

	public static int continueLaunchDate
	{
		get { return PlayerPrefs.GetInt(kContinueLaunchDate, 0); }
		set {
			PlayerPrefs.SetInt(kContinueLaunchDate, value);
			PlayerPrefs.Save();
		}
	}

	public static bool introFinished
	{
		get { return PlayerPrefs.HasKey(kIntroFinished); }
		set {
			PlayerPrefs.SetInt(kIntroFinished, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool tutorialFinished
	{
		get { return PlayerPrefs.HasKey(kTutorialFinished); }
		set {
			PlayerPrefs.SetInt(kTutorialFinished, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool challengeAwardFinished
	{
		get { return PlayerPrefs.HasKey(kChallengeAwardFinished); }
		set {
			PlayerPrefs.SetInt(kChallengeAwardFinished, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool heartAwardFinished
	{
		get { return PlayerPrefs.HasKey(kHeartAwardFinished); }
		set {
			PlayerPrefs.SetInt(kHeartAwardFinished, 1);
			PlayerPrefs.Save();
		}
	}

	public static bool freeAwardFinished
	{
		get { return PlayerPrefs.HasKey(kFreeAwardFinished); }
		set {
			PlayerPrefs.SetInt(kFreeAwardFinished, 1);
			PlayerPrefs.Save();
		}
	}

	public static string currentLevel
	{
		// Defaults to "Level01-1", the level that IsLevelUnlocked treats as always open.
		get { return PlayerPrefs.GetString(kCurrentLevel, "Level01-1"); }
		set {
			PlayerPrefs.SetString(kCurrentLevel, value);
			PlayerPrefs.Save();
		}
	}

	public static int currentCollect
	{
		get { return PlayerPrefs.GetInt(kCurrentCollect, 1); }
		set {
			PlayerPrefs.SetInt(kCurrentCollect, value);
			PlayerPrefs.Save();
		}
	}

	public static int totalCoins
	{
		get { return PlayerPrefs.GetInt(kTotalCoins); }
		set {
			PlayerPrefs.SetInt(kTotalCoins, value);
			PlayerPrefs.Save();
		}
	}

	public static int totalHearts
	{
		get { 
			// The base maximum is 6 when unset. A Flare or Dragon decoration adds 3 and a Napoleon
			// hat adds 2, so Dragon plus Napoleon gives 6+3+2=11. The setter stores only the base,
			// so writing back a value read here would save the bonuses into the base.
			int hearts = PlayerPrefs.GetInt(kTotalHearts, 6);

			if (PlayerDress.decorate == Decorate.Flare || PlayerDress.decorate == Decorate.Dragon) {
				hearts += 3;
			} 

			if (PlayerDress.hat == Hat.Napoleon) {
				hearts += 2;
			}

			return hearts;
		}
		set {
			PlayerPrefs.SetInt(kTotalHearts, value);
			PlayerPrefs.Save();
		}
	}

	public static int totalCrystals
	{
		get { return PlayerPrefs.GetInt(kTotalCrystal); }
		set {
			PlayerPrefs.SetInt(kTotalCrystal, value);
			PlayerPrefs.Save();
		}
	}

	public static int totalDiamonds
	{
		get { return PlayerPrefs.GetInt(kTotalDiamond); }
		set {
			PlayerPrefs.SetInt(kTotalDiamond, value);
			PlayerPrefs.Save();
		}
	}

	public static int bestScore
	{
		get { return PlayerPrefs.GetInt(kBestScore); }
		set {
			PlayerPrefs.SetInt(kBestScore, value);
			PlayerPrefs.Save();
		}
	}

	public static PlayerType playerType
	{
		// Casts the stored int back to the enum. An unset key reads as member 0.
		get { return (PlayerType) PlayerPrefs.GetInt(kPlayerType); } 
		set {
			PlayerPrefs.SetInt(kPlayerType, (int)value);
			PlayerPrefs.Save();
		}
	}

	public static Decorate dressDecorate
	{
		get { return (Decorate) PlayerPrefs.GetInt(kDressDecorate); } 
		set {
			PlayerPrefs.SetInt(kDressDecorate, (int)value);
			PlayerPrefs.Save();
		}
	}

	public static Hat dressHat
	{
		get { return (Hat) PlayerPrefs.GetInt(kDressHat); } 
		set {
			PlayerPrefs.SetInt(kDressHat, (int)value);
			PlayerPrefs.Save();
		}
	}

	public static Foot dressFoot
	{
		get { return (Foot) PlayerPrefs.GetInt(kDressFoot); } 
		set {
			PlayerPrefs.SetInt(kDressFoot, (int)value);
			PlayerPrefs.Save();
		}
	}

	public static int heartCount
	{
		// With no stored count, the default is the current totalHearts, so a new player starts
		// with full hearts.
		get { return PlayerPrefs.GetInt(kHeartCount, totalHearts); }
		set {
			PlayerPrefs.SetInt(kHeartCount, value);
			PlayerPrefs.Save();
		}
	}

	public static int heartTime
	{
		// Unix seconds of the last recovery point, or 0 if never set.
		get { return PlayerPrefs.GetInt(kHeartTime); }
		set {
			PlayerPrefs.SetInt(kHeartTime, value);
			PlayerPrefs.Save();
		}
	}

	public static void UpdateHeartCount()
	{
		// Seconds since the Unix epoch in UTC, truncated to int.
		int now = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		// Integer division counts only whole recovery periods. Example: heartTime 1000 and now
		// 1800 give 800/360 = 2, with 80 seconds left over.
		int delta = (now - heartTime) / recoverSeconds;

		// Hearts are added only after at least one full period and only while below the maximum.
		// The Min call keeps the total from passing totalHearts.
		if (delta > 0 && heartCount < totalHearts)
		{
			heartCount += delta;
			heartCount = Mathf.Min(heartCount, totalHearts);
		}

		// When hearts are full, the timer restarts at now so time spent full does not build up.
		// Otherwise heartTime moves forward only by the periods used, keeping partial progress. In
		// the example it becomes 1000+720=1720, leaving 80 seconds toward the next heart.
		if (heartCount >= totalHearts)
		{
			heartTime = now;
		}
		else
		{
			heartTime += delta * recoverSeconds;
		}
	}

	/// <summary>
	/// Counts set bits by testing the lowest bit and shifting right. The loop runs only while
	/// n&gt;0, so 0 or a negative n returns 0. Example: 11 (binary 1011) gives 3.
	/// </summary>
	private static int CountBit(int n) {
		int count = 0;
		for (; n > 0; n = n >> 1)
		{
			if ((n & 1) == 1)
			{
				count++;
			}
		}
		return count;
	}

	public static int CrystalConfig(string levelName)
	{
		// Per-level bitmask in which bit i set means crystal i is collected. It is 0 when nothing
		// is stored.
		return PlayerPrefs.GetInt(kCrystalConfig + levelName);
	}

	public static int CrystalCount(int config)
	{
		return CountBit(config);
	}

	public static int CrystalCount(string levelName)
	{
		int config = CrystalConfig(levelName);
		return CrystalCount(config);
	}

	public static void CollectCrystal(string levelName, int config)
	{
		int oldConfig = CrystalConfig(levelName);
		// The increase is the bit count of the numeric difference. This equals the number of new
		// crystals when config contains every bit of oldConfig. Example: old 5 (0101), new 7
		// (0111): 7-5=2, one bit, +1. The stored mask is then replaced by config.
		totalCrystals += CountBit(config - oldConfig);

		PlayerPrefs.SetInt(kCrystalConfig + levelName, config);
		PlayerPrefs.Save();
	}

	public static bool IsCrystalCollected(string levelName, int index)
	{
		int config = CrystalConfig(levelName);
		// Index 0 tests the lowest bit.
		return (config & (1 << index)) > 0;
	}

	public static void SetDiamondState(string levelName, DiamondState diamondState)
	{
		// totalDiamonds grows only when the state changes into Achieved. Repeating Achieved adds
		// nothing, and setting another state later does not lower the total.
		if (diamondState == DiamondState.Achieved && GetDiamondState(levelName) != DiamondState.Achieved)
		{
			totalDiamonds++;
		}

		PlayerPrefs.SetInt(kDiamondState + levelName, (int)diamondState);
		PlayerPrefs.Save();
	}

	public static DiamondState GetDiamondState(string levelName)
	{
		return (DiamondState) PlayerPrefs.GetInt(kDiamondState + levelName);
	}

	public static void UnlockLevel(string levelName)
	{
		PlayerPrefs.SetInt(kUnlockedLevel + levelName, 1);
		PlayerPrefs.Save();
	}

	public static bool IsLevelUnlocked(string levelName)
	{
		// "Level01-1" counts as unlocked without any saved key. Other levels need UnlockLevel
		// first.
		if (levelName.Equals("Level01-1"))
		{
			return true;
		}

		return PlayerPrefs.HasKey(kUnlockedLevel + levelName);
	}

	public static void PurchaseItemPlayer(PlayerType playerType)
	{
		// The purchase key is the base key plus the enum member name, so renaming a member loses
		// its saved purchase.
		PlayerPrefs.SetInt(kPlayerType + playerType.ToString(), 1);
		PlayerPrefs.Save();
	}
	public static void PurchaseItemDecorate(Decorate decorate)
	{
		PlayerPrefs.SetInt(kDressDecorate + decorate.ToString(), 1);
		PlayerPrefs.Save();
	}
	public static void PurchaseItemHat(Hat hat)
	{
		PlayerPrefs.SetInt(kDressHat + hat.ToString(), 1);
		PlayerPrefs.Save();
	}

	public static void PurchaseItemFoot(Foot foot)
	{
		PlayerPrefs.SetInt(kDressFoot + foot.ToString(), 1);
		PlayerPrefs.Save();
	}

	public static void PurchasePack(PurchasePack pack)
	{
		PlayerPrefs.SetInt(kPurchasePack + pack.ToString(), 1);
		PlayerPrefs.Save();
	}

	public static bool IsItemPurchasedPlayerType(PlayerType playerType)
	{

		// RedBall counts as owned without a purchase key.
		if ( playerType == PlayerType.RedBall)
		{
			return true;
		}

		return PlayerPrefs.HasKey(kPlayerType + playerType.ToString());
	}

	public static bool IsItemPurchasedDecorate(Decorate decorate)
	{
		return PlayerPrefs.HasKey(kDressDecorate + decorate.ToString());
	}
	
	public static bool IsItemPurchasedHat(Hat hat)
	{
		return PlayerPrefs.HasKey(kDressHat + hat.ToString());
	}

	public static bool IsItemPurchasedFoot(Foot foot)
	{
		return PlayerPrefs.HasKey(kDressFoot + foot.ToString());
	}

	public static bool IsPackPurchased(PurchasePack pack)
	{
		return PlayerPrefs.HasKey(kPurchasePack + pack.ToString());
	}

	public static void AchieveObjective(string levelName)
	{
		int i = ObjectiveIndex(levelName);
		// Each call raises the stored count for this level by one, starting from 0. ObjectiveIndex
		// returns that count.
		PlayerPrefs.SetInt(kObjectives + levelName, i + 1);
		PlayerPrefs.Save();
	}

	public static int ObjectiveIndex(string levelName)
	{
		return PlayerPrefs.GetInt(kObjectives + levelName);
	}
}
