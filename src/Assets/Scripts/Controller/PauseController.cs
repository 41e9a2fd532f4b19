/*
 * Pauses and resumes gameplay through the in-game, countdown and setting canvases. Pause stops
 * play, opens the setting canvas, freezes time and switches the audio mixer to its paused
 * snapshot. Closing the setting canvas calls Resume, which runs a countdown and only restores
 * time, audio and OnResume when it ends. The timeScale flag carries between the two calls.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using Toolkit.UI;

public class PauseController : MonoBehaviour {
	
	private static PauseController instance;
	
	public AudioMixerSnapshot unpausedSnapshot;
	public AudioMixerSnapshot pausedSnapshot;
	
	private CanvasVisibility ingameVisibility;
	private CanvasVisibility countdownVisibility;
	private CanvasVisibility settingVisibility;
	private CanvasCountdown countdown;
	
	/// <summary>
	/// True while this controller owns a time stop it must undo; set by Pause and cleared by the
	/// Resume countdown.
	/// </summary>
	private bool timeScale;
	
	public event Action OnPause;
	public event Action OnResume;
	
	/// <summary>
	/// Reports whether Instance() has already cached a controller; unlike Instance(), it never
	/// searches the scene.
	/// </summary>
	public static bool HasInstance ()
	{
		return instance != null;
	}
	
	public static PauseController Instance () 
	{
		if (!instance) {
			instance = FindObjectOfType(typeof(PauseController)) as PauseController;
		}
		return instance;
	}
	
	void Awake () 
	{
		GameObject countdownCanvas = GameObject.Find ("CountdownCanvas");
		this.ingameVisibility = GameObject.Find("IngameCanvas").GetComponent<CanvasVisibility>();
		this.countdownVisibility = countdownCanvas.GetComponent<CanvasVisibility>();
		this.settingVisibility = GameObject.Find("SettingCanvas").GetComponent<CanvasVisibility>();
		this.countdown = countdownCanvas.GetComponent<CanvasCountdown>();
	}
	
	/// <summary>
	/// Unity calls this when the app goes to the background; it pauses only if a game is in
	/// progress.
	/// </summary>
	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus && GameController.isPlaying) {
			Pause();
		}
	}
	
	public void Pause ()
	{
		GameController.isPlaying = false;
		this.ingameVisibility.Hide();
		this.countdownVisibility.Hide();
		this.settingVisibility.Show(() => {
			Resume();
		});
		// Cancels a resume countdown still running, so a pause during the countdown does not later
		// restart time.
		this.countdown.CancalCount();
		
		// OR-ing keeps the flag true when Pause runs again while time is already 0 from an earlier
		// Pause. If it were overwritten, the second Pause would set it false and Resume would
		// never restore time.
		timeScale |= Time.timeScale == 1;
		if (timeScale)
		{
			Time.timeScale = 0;
		}
		this.pausedSnapshot.TransitionTo(0);
		
		if (OnPause != null)
		{
			OnPause();
		}
	}
	
	public void Resume ()
	{
		GameController.isPlaying = true;
		this.ingameVisibility.Show();
		this.countdownVisibility.Show();
		this.settingVisibility.Hide();
		// Time, audio and OnResume are only restored when the countdown started with 3 completes;
		// the in-game canvas shows immediately.
		this.countdown.StartCount(() => {
			this.countdownVisibility.Hide();	
			if (timeScale)
			{
				Time.timeScale = 1;
				timeScale = false;
			}
			this.unpausedSnapshot.TransitionTo(.5f);
		
			if (OnResume != null)
			{
				OnResume();
			}
		}, 3);
	}
}
