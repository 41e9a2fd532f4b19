/*
 * Keeps a run's coins, crystal config and diamond flag in static fields, with a "phase" copy that
 * acts as a checkpoint. SavePhase copies current values into that copy and ResetPhase restores
 * them. ResetLevel rebuilds the checkpoint from stored level data, sets lives by player type, then
 * restores. SaveLevel checkpoints, then credits scaled coins and stores crystal and diamond
 * progress.
 */
using UnityEngine;

public class ProgressController : MonoBehaviour {

	private static ProgressController instance;
	private static int phaseCoins;
	private static int phaseCrystalConfig;
	private static bool phaseDiamondCollected;
	public static int costLive = 0;
	
	/// <summary>
	/// -1 marks lives as not yet set; Awake checks for it.
	/// </summary>
	public static int lives = -1;
	public static int continueCoinsOrigin;
	public static int continueCoins;
	public static int currentCoins;
	public static int currentCrystalConfig;
	public static bool currentDiamondCollected;
	
	public static ProgressController Instance ()
	{
		// A destroyed Unity object also tests false, so the lookup runs again.
		if (!instance) {
			instance = FindObjectOfType(typeof(ProgressController)) as ProgressController;
		}
		return instance;
	}
	
	void Awake ()
	{
		// Static fields outlive scene loads, so only the first Awake resets the level.
		if (lives == -1) {
			ResetLevel();
		}
	}
	
	public static void ResetPhase ()
	{
		currentCoins = phaseCoins;
		currentCrystalConfig = phaseCrystalConfig;
		currentDiamondCollected = phaseDiamondCollected;
	}
	
	public static void ResetLevel ()
	{
		costLive = 0;
		if (PreferencesManager.playerType == PlayerType.Yak || PreferencesManager.playerType == PlayerType.Pumpkin) {
			lives = 2;
		} else if (PreferencesManager.playerType == PlayerType.Ghost || PreferencesManager.playerType == PlayerType.Dog) {
			lives = 3;
		} else {
			lives = 1;
		}
		continueCoinsOrigin = 10;
		
		phaseCoins = 0;
		phaseCrystalConfig = PreferencesManager.CrystalConfig(PreferencesManager.currentLevel);
		phaseDiamondCollected = PreferencesManager.GetDiamondState(PreferencesManager.currentLevel) == DiamondState.Achieved;
		
		Environment.ResetTimeOffset();
		
		// Runs last so the current values start equal to the fresh checkpoint.
		ResetPhase();
	}
	
	public static void UpdateLives ()
	{
		if (PreferencesManager.playerType == PlayerType.Yak || PreferencesManager.playerType == PlayerType.Pumpkin) {
			// Each base is one below ResetLevel's starting lives; a Yak with costLive 1 gets
			// Max(0, 0) = 0.
			lives = Mathf.Max (0, 1 - costLive);
		} else if (PreferencesManager.playerType == PlayerType.Ghost || PreferencesManager.playerType == PlayerType.Dog) {
			lives = Mathf.Max (0, 2 - costLive);
		} else {
			lives = 0;
		}
	}
	
	public static void SavePhase ()
	{
		phaseCoins = currentCoins;
		phaseCrystalConfig = currentCrystalConfig;
		phaseDiamondCollected = currentDiamondCollected;
	}
	
	public static void SaveLevel ()
	{
		SavePhase();
		
		// A Respirator with a Crown gives 1.15, so 20 coins round to 23.
		float scale = 1;
		if (PlayerDress.decorate == Decorate.Respirator) {
			scale += .1f;
		}
		if (PlayerDress.hat == Hat.Crown) {
			scale += .05f;
		} else if (PlayerDress.hat == Hat.Aura) {
			scale += .05f;
		}
		int getCoins = Mathf.RoundToInt(currentCoins * scale);
		PreferencesManager.totalCoins += getCoins;
		
		TDGAVirtualCurrency.OnReward(getCoins, "关卡奖励");
		
		PreferencesManager.CollectCrystal(PreferencesManager.currentLevel, currentCrystalConfig);
		// The diamond state is only ever set here, never cleared.
		if (currentDiamondCollected) {
			PreferencesManager.SetDiamondState(PreferencesManager.currentLevel, DiamondState.Achieved);
		}
	}
	
	public static int CrystalCount ()
	{
		return PreferencesManager.CrystalCount(currentCrystalConfig);
	}
}
