// Starts the game as the phone would and plays a short session, as a player would on a first launch: the intro,
// the first level (both phases) to its result, then the next level with a jump over the thorns and the red crystal,
// which ends in the Vessel. A later launch, with the saved progress, opens the main menu. It never completes a purchase.
using System;
using System.Linq;
using Toolkit.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	private static readonly string[] offers = { "PackCoinsCanvas", "PackHeartsCanvas", "PackSuperCanvas", "PackMicroCubesCanvas",
		"PackEquipCanvas", "PackPlayerCanvas", "PackFreeAwardCanvas", "PackRewardCanvas", "RewardCanvas", "PurchaseCubeCanvas", "PurchaseHeartCanvas", "SettingCanvas" };

	public static void Main()
	{
		Scenes.Register();
		Host.Launch();
		Host.Frames(2);
		if (Scene() == "Intro") {
			Host.Seconds(7);
			Console.WriteLine("== the intro's animation ends");
			Host.SendMessage("IntroGround", "Finish", null);
			Host.Frames(1);
		} else {
			Console.WriteLine("== main menu: hearts " + Text("LabelHeart/Count") + " " + Text("LabelHeart/Time") + ", cubes " + PreferencesManager.totalCoins);
			CloseOffers();
			Host.Tap(GameObject.Find("ButtonPlay"));
			Host.Frames(1);
		}
		Play();
		CloseOffers();
		Console.WriteLine("== tap Next");
		Host.Tap(GameObject.Find("ButtonNext"));
		Host.Frames(1);
		Play();
		Console.WriteLine("== done; errors: " + Host.errors.Count);
	}

	// Runs the current level to its result: through its phases, jumping when the thorns come near.
	private static void Play()
	{
		Console.WriteLine("== playing " + Scene());
		string pickups = "";
		for (int frame = 0; frame < 3000 && !Shown("ResultCanvas"); frame++) {
			string now = "cubes " + ProgressController.currentCoins + ", blue crystals " + ProgressController.CrystalCount() + ", red crystal " + ProgressController.currentDiamondCollected;
			if (now != pickups) Console.WriteLine("== picked up: " + (pickups = now));
			GameObject player = GameObject.FindWithTag("Player");
			if (player != null && GameObject.Find("Thorns") && player.transform.position.x > 26 && player.transform.position.x < 27) {
				Console.WriteLine("== jump at x " + player.transform.position.x.ToString("F1"));
				Host.PointerDown(GameObject.Find("ButtonJump"));
				Host.Frames(20);
				Host.PointerUp(GameObject.Find("ButtonJump"));
			}
			Host.Frames(1);
		}
		Host.Seconds(4);
		Console.WriteLine("== result: " + Text("ResultCanvas/Board/Title") + " cubes " + Text("ResultCanvas/Board/TextResultCoins")
			+ ", objective: " + Text("ResultCanvas/Board/PanelObjective/Description") + ", total cubes " + PreferencesManager.totalCoins
			+ ", red crystals " + PreferencesManager.totalDiamonds);
	}

	// Closes each offer that shows, with its back button, as a player who buys nothing; a reward pack is taken.
	private static void CloseOffers()
	{
		for (int i = 0; i < 20; i++) {
			Host.Frames(2);
			string shown = offers.FirstOrDefault(Shown);
			if (shown == null) return;
			Transform board = GameObject.Find(shown).transform.Find("Board");
			Transform guide = board.Find("Guide");
			if (guide != null && guide.gameObject.activeSelf) {
				Console.WriteLine("== the shop's guide: two taps buy the white bow tie");
				Host.Tap(guide.gameObject);
				Host.Tap(guide.gameObject);
			}
			Transform button = board.Find("ButtonBack") ?? board.Find("ButtonClose") ?? board.Find("ButtonGet");
			Console.WriteLine("== offer shown: " + shown + (button.name == "ButtonGet" ? ", pack taken" : ", closed"));
			Host.Tap(button.gameObject);
		}
	}

	private static bool Shown(string canvas)
	{
		GameObject go = GameObject.Find(canvas);
		return go != null && go.GetComponent<CanvasVisibility>().board.activeSelf;
	}

	private static string Text(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		Transform t = GameObject.Find(parts[0]).transform.Find(parts[1]);
		return t.GetComponent<UnityEngine.UI.Text>().text;
	}

	private static string Scene() { return SceneManager.GetActiveScene().name; }
}
