/*
 * Runs level flow and the analytics session. Each level entry point refreshes the heart count. If
 * a heart is left, it spends one, resets the progress and objective controllers, records the
 * level, begins an analytics mission and fades into the scene; otherwise it opens the heart
 * purchase canvas. The static currentLevel and levelBegin fields are shared with IntroController
 * and MainController, which set them the same way. Awake opens the session under an anonymous
 * device account, and Start caches the purchase canvas the flow methods use.
 */
using UnityEngine;
using Toolkit.Controllers;
using UnityEngine.SceneManagement;
using Toolkit.UI;

public class GameController : MonoBehaviour 
{
	private static GameController instance;

	// TalkingDataGA
	public static string appID = "YOUR_TALKINGDATA_APP_ID";
	public static string channelId = "TapTap";
	public static TDGAAccount account;

	// Selected Level
	public static string selectedLevel;

	// Loading
	public static string nextScene;
	public static bool isPlaying = true;

	public static bool showBackButton = false;

	// Canvas Visibility
	private CanvasVisibility purchaseVisibility;

	public static string currentLevel;
	public static bool levelBegin;

	public LayerIndex layerIndex;

	#region Initialization

	// instance

	public static GameController Instance()
	{
		// Unity's overloaded truth test treats a destroyed object as missing, so a stale cached
		// reference leads to a fresh FindObjectOfType search.
		if (!instance) 
		{
			instance = FindObjectOfType(typeof(GameController)) as GameController;
		}
		
		return instance;
	}

	// Use this for initialization
	void Awake()
	{
		TalkingDataGA.OnStart(appID, channelId);
		account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
		account.SetAccountType(AccountType.ANONYMOUS);
	}

	void Start () 
	{
		// The scene must contain an active object with this exact name, since the result is used
		// without a null check.
		purchaseVisibility = GameObject.Find("PurchaseHeartCanvas").GetComponent<CanvasVisibility>();
		
		// Reset State
		isPlaying = true;
		showBackButton = false;

		// Resume Sound manager
		AudioListener.pause = false;

		// The listener is unpaused first and paused again only when sound is off, so global audio
		// matches the sound preference after each load.
		if (!PreferencesManager.isSoundOn)
		{
			AudioListener.pause = true;
		}
	}

	void OnDestroy()
	{
		TalkingDataGA.OnEnd();
	}

	/// <summary>
	/// Ends the analytics session while the app is paused and opens a new one on resume, mirroring
	/// Awake and OnDestroy.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
	    if (pauseStatus)
		{
	        Debug.Log("Pause");
			TalkingDataGA.OnEnd();
	    }
		else
		{
	        Debug.Log("Resume");
			TalkingDataGA.OnStart(appID, channelId);
	    }
	}
	#endregion

	#region Game Flow

	public void PlayLevel(string level)
	{
		PreferencesManager.UpdateHeartCount();
		if(PreferencesManager.heartCount > 0)
		{
			PreferencesManager.heartCount--;
			PreferencesManager.currentLevel = level;
			ProgressController.ResetLevel();
			ObjectivesController.ResetLevel();
			// A mission still marked as begun is reported failed with a reason before the new
			// level's mission begins, so the earlier mission gets a closing event.
			if(levelBegin)
			{
				TDGAMission.OnFailed(currentLevel,"重选关卡");
			}
			currentLevel = level;
			levelBegin = true;
			TDGAMission.OnBegin(currentLevel);
			FadingController.Instance().LoadScene(level, LoadSceneMode.Single);
		}
		else
		{
			// With no hearts left, the purchase canvas is shown and its close callback only hides
			// it again; no level is started.
			purchaseVisibility.Show(() => {
				purchaseVisibility.Hide();
			});
		}
	}

	public void ReplayLevel()
	{
		PreferencesManager.UpdateHeartCount();
		if(PreferencesManager.heartCount > 0)
		{
			PreferencesManager.heartCount--;
			ProgressController.ResetLevel();
			ObjectivesController.ResetLevel();
			// Replays the level saved in preferences and, unlike PlayLevel, sends no failure event
			// for a mission already begun.
			currentLevel = PreferencesManager.currentLevel;
			levelBegin = true;
			TDGAMission.OnBegin(currentLevel);
			FadingController.Instance().LoadScene(PreferencesManager.currentLevel, LoadSceneMode.Single);
		}
		else
		{
			purchaseVisibility.Show(() => {
				purchaseVisibility.Hide();
			});
		}
	}

	public void NextLevel()
	{
		PreferencesManager.UpdateHeartCount();
		// With showBackButton set, the player returns to the Main scene without a heart check, a
		// heart spent or a mission event.
		if (showBackButton)
		{
			ProgressController.ResetLevel();
			ObjectivesController.ResetLevel();
			FadingController.Instance().LoadScene("Main", LoadSceneMode.Single);
			return;
		}
		if(PreferencesManager.heartCount > 0)
		{
			PreferencesManager.heartCount--;
			// nextScene is saved as the current level, so a later ReplayLevel or menu Play starts
			// from it.
			PreferencesManager.currentLevel = nextScene;
			ProgressController.ResetLevel();
			ObjectivesController.ResetLevel();
			currentLevel = nextScene;
			levelBegin = true;
			TDGAMission.OnBegin(currentLevel);
			FadingController.Instance().LoadScene(nextScene, LoadSceneMode.Single);
		}
		else
		{
			purchaseVisibility.Show(() => {
				purchaseVisibility.Hide();
			});
		}
	}

	public void RetryPhase()
	{
		// Only the current phase is reset, with no heart check; the active scene is reloaded by
		// build index and the existing currentLevel names the mission.
		ProgressController.ResetPhase();
		ObjectivesController.ResetPhase();
		levelBegin = true;
		TDGAMission.OnBegin(currentLevel);
		FadingController.Instance().LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
	}

	public void NextPhase()
	{
		// Phase progress is saved rather than reset; nextScene becomes the mission name, but
		// PreferencesManager.currentLevel is left unchanged, so ReplayLevel still loads the stored
		// level.
		ProgressController.SavePhase();
		ObjectivesController.SavePhase();
		currentLevel = nextScene;
		levelBegin = true;
		TDGAMission.OnBegin(currentLevel);
		FadingController.Instance().LoadScene(nextScene, LoadSceneMode.Single);
	}

	public void EnterVessel()
	{
		FadingController.Instance().LoadScene("Vessel", LoadSceneMode.Single);
	}

	#endregion

}
