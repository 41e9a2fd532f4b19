/*
 * Finishes the intro. Play marks the intro as seen so the main menu skips it later, begins the
 * analytics mission for the saved level and fades into it without a heart check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Toolkit.Controllers;

public class IntroController : MonoBehaviour 
{
	private static IntroController instance;

	#region Initialization

	// instance

	public static IntroController Instance()
	{
		if (!instance) 
		{
			instance = FindObjectOfType(typeof(IntroController)) as IntroController;
		}
		
		return instance;
	}
	#endregion
	
	public void Play()
	{
		PreferencesManager.introFinished = true;
		GameController.currentLevel = PreferencesManager.currentLevel;
		GameController.levelBegin = true;
		TDGAMission.OnBegin(GameController.currentLevel);
		FadingController.Instance().LoadScene(PreferencesManager.currentLevel, LoadSceneMode.Single);
	}

}
