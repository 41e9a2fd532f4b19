/*
 * Controls the main menu. On Awake it sends players who have not finished the intro to the Intro
 * scene; otherwise it caches the menu canvases. Play follows the same heart check, spend and
 * mission start as GameController before fading into the saved level. Settings and Box open the
 * same settings canvas on tab 0 or 1, and Player opens the player purchase canvas. Each hides the
 * main canvas, and its close callback shows the main canvas again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Toolkit.Controllers;
using Toolkit.UI;

public class MainController : MonoBehaviour {

	private static MainController instance;

	#region Initialization

	// instance

	public static MainController Instance()
	{
		if (!instance) 
		{
			instance = FindObjectOfType(typeof(MainController)) as MainController;
		}
		
		return instance;
	}

	// CanvasVisibility
	private CanvasVisibility mainVisibility;
	private CanvasVisibility settingVisibility;
	private CanvasVisibility purchaseHeartVisibility;
	private CanvasVisibility purchasePlayerVisibility;
	private CanvasMain main;

	// Use this for initialization
	void Awake()
	{
		// When the intro is loaded, the canvas fields stay unassigned, so the menu methods depend
		// on the else branch having run.
		if(!PreferencesManager.introFinished)
		{
			Intro();
		}
		else
		{
			GameObject mainCanvas = GameObject.Find("MainCanvas");
			mainVisibility = mainCanvas.GetComponent<CanvasVisibility>();
			settingVisibility = GameObject.Find("SettingCanvas").GetComponent<CanvasVisibility>();
			purchaseHeartVisibility = GameObject.Find("PurchaseHeartCanvas").GetComponent<CanvasVisibility>();
			purchasePlayerVisibility = GameObject.Find("PurchasePlayerCanvas").GetComponent<CanvasVisibility>();
			main = mainCanvas.GetComponent<CanvasMain>();
		}
	}

	#endregion

	public void Intro()
	{
		// Loads directly through SceneManager, without the fade used by the other transitions.
		SceneManager.LoadScene("Intro", LoadSceneMode.Single);
	}

	public void Play()
	{
		PreferencesManager.UpdateHeartCount();
		if(PreferencesManager.heartCount > 0)
		{
			PreferencesManager.heartCount--;
			ProgressController.ResetLevel();
			ObjectivesController.ResetLevel();
			GameController.currentLevel = PreferencesManager.currentLevel;
			GameController.levelBegin = true;
			TDGAMission.OnBegin(GameController.currentLevel);
			FadingController.Instance().LoadScene(PreferencesManager.currentLevel, LoadSceneMode.Single);
		}
		else
		{
			purchaseHeartVisibility.Show(() => {
				purchaseHeartVisibility.Hide();
			});
		}
	}

	public void Settings()
	{
		main.Reset();
		mainVisibility.Hide();
		settingVisibility.Show(() => {
			mainVisibility.Show();
			settingVisibility.Hide();
		});
		// The tab is selected after Show; Box differs from Settings only by selecting tab 1.
		settingVisibility.GetComponent<CanvasSetting>().SelectTab(0);
	}

	public void Box()
	{
		main.Reset();
		mainVisibility.Hide();
		settingVisibility.Show(() => {
			mainVisibility.Show();
			settingVisibility.Hide();
		});
		settingVisibility.GetComponent<CanvasSetting>().SelectTab(1);
	}

	public void Player()
	{
		main.Reset();
		mainVisibility.Hide();
		purchasePlayerVisibility.Show(() => {
			mainVisibility.Show();
			purchasePlayerVisibility.Hide();
		});
	}
}
