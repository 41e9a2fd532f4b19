/*
 * Handles end of level, player death and continue by switching canvases, playing the result audio
 * snapshot and updating progress and objectives. Awake finds the canvases once by GameObject name,
 * so they must be present and active when it runs. Death spends a life and retries the phase while
 * lives remain; otherwise it raises the continue price and shows the timed continue canvas.
 * Continue then pays coins to retry, or opens the purchase canvas, and closing it brings back the
 * continue canvas with its timer resumed. Completed and Failed stop play, save the level and show
 * the result canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using Toolkit.UI;

public class ResultController : MonoBehaviour
{
	private static ResultController instance;

	public AudioMixerSnapshot resultSnapshot;

	private CanvasVisibility ingameVisibility;
	private CanvasVisibility continueVisibility;
	private CanvasVisibility settingVisibility;
	private CanvasVisibility resultVisibility;
	private CanvasVisibility purchaseVisibility;

	private CanvasResult result;
	private CanvasContinue canvasContinue;

	public static ResultController Instance()
	{
		if (!instance)
		{
			instance = FindObjectOfType(typeof(ResultController)) as ResultController;
		}
		
		return instance;
	}

	void Awake()
	{
		GameObject resultCanvas = GameObject.Find("ResultCanvas");
		GameObject continueCanvas = GameObject.Find("ContinueCanvas");

		ingameVisibility = GameObject.Find("IngameCanvas").GetComponent<CanvasVisibility>();
		continueVisibility = continueCanvas.GetComponent<CanvasVisibility>();
		settingVisibility = GameObject.Find("SettingCanvas").GetComponent<CanvasVisibility>();
		resultVisibility = resultCanvas.GetComponent<CanvasVisibility>();
		purchaseVisibility = GameObject.Find("PurchaseCubeCanvas").GetComponent<CanvasVisibility>();

		canvasContinue = continueCanvas.GetComponent<CanvasContinue>();
		result = resultCanvas.GetComponent<CanvasResult>();
	}

	public void Continue()
	{
		// The timer is paused first so it cannot run out while the retry happens or while the
		// purchase canvas is open.
		canvasContinue.PauseTimer();

		// With continueCoins 100 and 150 coins, the player pays and keeps 50; with 90 coins the
		// purchase canvas opens instead.
		if (PreferencesManager.totalCoins >= ProgressController.continueCoins)
		{
			PreferencesManager.totalCoins -= ProgressController.continueCoins;
			TDGAItem.OnPurchase ("关卡继续", 1,ProgressController.continueCoins);
			ObjectivesController.AddObjectiveValue (ObjectiveType.ContinueNotGreaterThan, 1);
			ObjectivesController.AddObjectiveValue (ObjectiveType.JumpNotGreaterThanAndContinueNotGreaterThan, 0, 1);
			ObjectivesController.AddObjectiveValue (ObjectiveType.CubesNotLessThanAndContinueNotGreaterThan, 0, 1);

			GameController.Instance().RetryPhase();
		}
		else
		{
			continueVisibility.Hide();
			
			// The callback runs when the purchase canvas closes and restores the continue screen
			// where it was left.
			purchaseVisibility.Show(()=>
			                        {
				continueVisibility.Show();
				purchaseVisibility.Hide();
				canvasContinue.ResumeTimer();
			});
		}
	}

	public void Completed()
	{
		GameController.isPlaying = false;
		
		ProgressController.SaveLevel();
		ObjectivesController.AddObjectiveValue (ObjectiveType.Complete, 1);
		// Crystal count is added while the dress objectives below are set to the current item's
		// enum value, so they reflect what is worn rather than a running total.
		ObjectivesController.AddObjectiveValue (ObjectiveType.AllBlueCrystal, ProgressController.CrystalCount());

		if (ProgressController.currentDiamondCollected) {
			ObjectivesController.AddObjectiveValue(ObjectiveType.RedCrystal, 1);
		}

		ObjectivesController.SetObjectiveValue (ObjectiveType.DressDecorate, (int)PreferencesManager.dressDecorate);
		ObjectivesController.SetObjectiveValue (ObjectiveType.DressHat, (int)PreferencesManager.dressHat);
		ObjectivesController.SetObjectiveValue (ObjectiveType.DressFoot, (int)PreferencesManager.dressFoot);
		ObjectivesController.AddObjectiveValue (ObjectiveType.CubesNotLessThan, ProgressController.currentCoins);
		ObjectivesController.AddObjectiveValue (ObjectiveType.CubesNotLessThanAndContinueNotGreaterThan, ProgressController.currentCoins, 0);
		ObjectivesController.AddObjectiveValue (ObjectiveType.CubesNotLessThanAndJumpNotGreatThan, ProgressController.currentCoins, 0);
		// Objectives are saved only after every objective update above has been applied.
		ObjectivesController.SaveLevel();

		Debug.LogFormat ("Objectives: [{0}] {1}", ObjectivesController.currentObjective, ObjectivesController.achieved? "Achieved":"Not Achieved");
		ingameVisibility.Hide();
		resultVisibility.Show();
		result.Completed();
		resultSnapshot.TransitionTo(0.5f);
	}

	public void Failed()
	{
		GameController.isPlaying = false;
		// Failed also hides the continue canvas and pauses its timer, so neither stays behind the
		// result canvas.
		GameController.showBackButton = true;

		ProgressController.SaveLevel();
		ingameVisibility.Hide();
		continueVisibility.Hide();
		resultVisibility.Show();
		canvasContinue.PauseTimer();
		result.Failed();
		resultSnapshot.TransitionTo(0.5f);
	}

	public void Death()
	{
		GameController.isPlaying = false;
		GameController.levelBegin = false;
		TDGAMission.OnFailed (GameController.currentLevel, "小节失败");

		// While lives remain, death costs one life and restarts the phase with no continue screen.
		if (ProgressController.lives > 0)
		{
			ProgressController.lives--;
			ProgressController.costLive++;
			GameController.Instance().RetryPhase();
		}
		else
		{
			// The base price doubles every time lives run out and is not reset here: base 50
			// becomes 100, so Devil pays 90 and Bag pays 80, with the cast truncating any
			// fraction.
			ProgressController.continueCoinsOrigin *= 2;

			if (PreferencesManager.dressDecorate == Decorate.Devil) {
				ProgressController.continueCoins = (int) (ProgressController.continueCoinsOrigin * 0.9f);
			} else if (PreferencesManager.dressDecorate == Decorate.Bag) {
				ProgressController.continueCoins = (int) (ProgressController.continueCoinsOrigin * 0.8f);
			} else {
				ProgressController.continueCoins = ProgressController.continueCoinsOrigin;
			}


			ingameVisibility.Hide();
			continueVisibility.Show();
			canvasContinue.StartTimer();
			resultSnapshot.TransitionTo(0.5f);

			PackController.Instance().ShowPackWhenDeath();
		}
	}

	public void Settings()
	{
		resultVisibility.Hide();

		// Closing settings shows the result canvas again.
		settingVisibility.Show(()=>
		                       {
			resultVisibility.Show();
			settingVisibility.Hide();
		});
	}
}
