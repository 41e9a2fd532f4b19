using System;
using System.Linq;
using Toolkit.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: the saved preferences and the statics it relies on are reset, the scenes of
// the example are registered once, and no test leaves an engine error behind.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// The example's scenes are registered once per test run, not once per test.
	/// </summary>
	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		// Pausing sets the time scale to 0, so a test that ends paused would freeze the next one.
		Time.timeScale = 1;
		// A fixed seed makes random level content repeat from run to run.
		UnityEngine.Random.InitState(7);
		GameController.isPlaying = true;
		GameController.levelBegin = GameController.showBackButton = false;
		ProgressController.lives = -1;
		ObjectivesController.ResetLevel();
		PackController.queue.Clear();
		PackController.targetPrice = 0;
		PurchaseController.isInitialized = false;
		PlayerDress.hat = Hat.None;
		PlayerDress.decorate = Decorate.None;
		PlayerDress.foot = Foot.None;
		PreferencesManager.introFinished = true;
		PreferencesManager.lastLaunchDate = DateTime.Today;
		Host.errors.Clear();
		Host.log.Clear();
	}

	public void Dispose()
	{
		System.Environment.SetEnvironmentVariable("PURCHASE_PLATFORM", null);
		// Any engine error during the test, including one from a coroutine, fails that test here.
		Assert.Empty(Host.errors);
	}

	protected static void Launch()
	{
		Host.Launch();
		Host.Frames(1);
	}

	// Starts a level from the main menu as the game's level choice does: a heart spent, progress reset.
	protected static void Play(string level)
	{
		Launch();
		Host.Frames(1);
		GameController.Instance().PlayLevel(level);
		Host.Frames(1);
		Assert.Equal(level, Scene);
		Host.Frames(1);
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static GameObject Find(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = GameObject.Find(parts[0]);
		// The first segment must name an active root object, or this throws a
		// NullReferenceException.
		return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
	}
	protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
	protected static string Text(string path) { return Get<Text>(path).text; }
	protected static bool Shown(string canvas) { return Get<CanvasVisibility>(canvas).board.activeSelf; }
	protected static void Tap(string path) { Host.Tap(Find(path)); }
	protected static bool Logged(string text) { return Host.log.Any(line => line.Contains(text)); }

	// Closes, with their back buttons, the offers that show, as a player who buys nothing.
	protected static void CloseOffers()
	{
		string[] offers = { "PackCoinsCanvas", "PackHeartsCanvas", "PackSuperCanvas", "PackEquipCanvas", "PackPlayerCanvas", "PackChallengeAwardCanvas" };
		// Each frame this closes the first offer still shown. The loop never ends if a back button
		// leaves its board shown.
		for (Host.Frames(1); offers.Any(Shown); Host.Frames(1)) Tap(offers.First(Shown) + "/Board/ButtonBack");
	}

	protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	// The player falls below the level and dies; a second later the phase replays or the continue canvas shows.
	protected static void Fall()
	{
		Player.transform.position = new Vector3(5, -11, 0);
		Host.Seconds(1.2f);
	}

	// Runs both phases of the first level to its result and the offers that follow it.
	protected static void FinishFirstLevel()
	{
		RunTo(Scenes.levelEnd + 1);
		Host.Frames(1);
		RunTo(Scenes.levelEnd + 1);
		Host.Seconds(4);
	}

	// Steps frames until the player has run past x, or the scene changes.
	protected static void RunTo(float x)
	{
		string scene = Scene;
		// The 2000-frame cap ends the loop if the player stalls, is destroyed, or never reaches x.
		for (int i = 0; i < 2000 && Scene == scene && Player != null && Player.transform.position.x < x; i++) Host.Frames(1);
	}
}
