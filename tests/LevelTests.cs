/*
 * Drives the example's level scenes frame by frame through the host and checks what the game's
 * controllers, HUD canvases and saved preferences hold afterwards. Most tests start with Play,
 * move the player with RunTo or the jump button's pointer events, and read results back from
 * static fields of the controllers and PreferencesManager. Several tests instead call controller
 * methods directly, such as Death, SavePhase, SaveLevel or Transport, to reach a case without
 * playing up to it. Values set in preferences before Play, such as coins or dress, are how a test
 * seeds the level it loads.
 */
using System.Linq;
using Toolkit.Transforms;
using Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// A level, from the example's level scenes, with the player moved by the stand-in's physics.
public class LevelTests : GameTest
{
	/// <summary>
	/// Looked up on every use through the Player tag, so it always follows the player object of the
	/// scene that is currently loaded.
	/// </summary>
	private static Rigidbody2D Body { get { return Player.GetComponent<Rigidbody2D>(); } }

	/// <summary>
	/// Presses the jump button with a pointer-down rather than a tap and leaves it held, then runs
	/// one frame so the jump has taken effect before the caller reads the velocity; the release is
	/// a separate PointerUp.
	/// </summary>
	private static void Jump()
	{
		Host.PointerDown(Find("IngameCanvas/Board/ButtonJump"));
		Host.Frames(1);
	}

	[Fact]
	public void PlayerRunsGroundedAndTheCameraFollows()
	{
		Play("Level02-1");
		// A hundred frames lets the player reach running speed; the 7 to 7.2 range is a small
		// tolerance around the expected speed, which the animator's hSpeed must also match.
		Host.Frames(100);
		Assert.InRange(Body.velocity.x, 7f, 7.2f);
		Assert.True(PlayerMovement.grounded);
		var animator = Player.GetComponent<Animator>();
		Assert.True(animator.GetBool("Ground"));
		Assert.InRange(animator.GetFloat("hSpeed"), 7f, 7.2f);
		// Compared to three decimals: after following, the camera is expected to sit at the
		// player's x.
		Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x, 3);
		// Sent by name through SendMessage; each message is expected to start its own audio source
		// on PlayerEffects.
		Player.SendMessage("Footstep");
		Assert.True(Player.GetComponent<PlayerEffects>().runningAudioSource.isPlaying);
		Player.SendMessage("Landing");
		Assert.True(Player.GetComponent<PlayerEffects>().landingAudioSource.isPlaying);
	}

	[Fact]
	public void JumpOnlyWhenGroundedOrOnAJumpPointAndReleaseCutsIt()
	{
		Play("Level02-1");
		// At x 26.1 the first press is expected to give a full jump of 8.5 to 9.1 upward and to
		// count once in the first objective value.
		RunTo(26.1f);
		Jump();
		float speed = Body.velocity.y;
		Assert.InRange(speed, 8.5f, 9.1f);
		Assert.Equal(1, ObjectivesController.currentValues[0]);
		// Ten frames later the player is airborne: a second press must not add a jump, so vertical
		// speed has dropped by more than 1 from take-off and the count stays 1.
		Host.Frames(10);
		Jump();
		Assert.True(Body.velocity.y < speed - 1);
		Assert.Equal(1, ObjectivesController.currentValues[0]);
		// Releasing the held button cuts the upward speed into the 5.5 to 5.7 range.
		Host.PointerUp(Find("IngameCanvas/Board/ButtonJump"));
		Assert.InRange(Body.velocity.y, 5.5f, 5.7f);

		// Both later presses count, taking the jump count from 1 to 3, and the press at x 50 again
		// gives a full jump.
		RunTo(48);
		Jump();
		RunTo(50);
		Jump();
		Assert.InRange(Body.velocity.y, 8.5f, 9.1f);
		Assert.Equal(3, ObjectivesController.currentValues[0]);
	}

	[Fact]
	public void WingsAndTheAngelJumpHigherAndTheFirstLevelCannotJump()
	{
		// Set before Play so the loaded player wears them; wings with the angel are expected to
		// lift the jump to 9.9 to 10.3, above the plain 8.5 to 9.1.
		PreferencesManager.dressFoot = Foot.Wings;
		PreferencesManager.dressDecorate = Decorate.Angel;
		Play("Level02-1");
		Host.Frames(10);
		Jump();
		Assert.InRange(Body.velocity.y, 9.9f, 10.3f);

		// Play loads a second level within the same test; in the first level a jump leaves
		// vertical speed at zero to one decimal and the transport button is not interactable.
		Play("Level01-1");
		Host.Frames(10);
		Jump();
		Assert.Equal(0, Body.velocity.y, 1);
		Assert.False(Get<Button>("IngameCanvas/Board/ButtonTransport").interactable);
	}

	[Fact]
	public void TransportMovesThePlayerToTheNextLayerOverTime()
	{
		Play("Level04-1");
		Host.Frames(10);
		// Transport acts over time: right after the press the layer is still 0 while the objective
		// already counts one use, and only 1.5 seconds later have the player, its Body child and
		// the back decoration's sorting layer all reached the middle layer.
		Host.PointerDown(Find("IngameCanvas/Board/ButtonTransport"));
		Assert.Equal(0, Player.layer);
		Assert.Equal(1, ObjectivesController.currentValues[0]);
		Host.Seconds(1.5f);
		Assert.Equal(Layers.kPlayerMiddleLayer, Player.layer);
		Assert.Equal(Layers.kPlayerMiddleLayer, Find("Player/Body").layer);
		Assert.Equal("Player-Middle", Find("Player/Back/DecorateBack").GetComponent<SpriteRenderer>().sortingLayerName);
	}

	[Theory]
	[InlineData("Level04-1", "Player-Middle", "Player-Front")]
	[InlineData("Level02-1", "Player-Middle", "Player-Back")]
	[InlineData("Level02-1", "Player-Back", "Player-Middle")]
	public void TransportLeadsToTheLayerThatTheLevelsLayerIndexGives(string level, string from, string to)
	{
		// Only the chosen target layer is checked, not the move: each row pairs a level with a
		// starting layer, and Level02-1 sends middle to back and back to middle while Level04-1
		// sends middle to front.
		Play(level);
		Host.Frames(10);
		Player.layer = LayerMask.NameToLayer(from);
		Player.GetComponent<PlayerControl>().Transport();
		Assert.Equal(LayerMask.NameToLayer(to), Player.GetComponent<PlayerControl>().targetLayer);
	}

	[Fact]
	public void PickupsAreCollectedAndTheHudShowsThem()
	{
		// Seven coins are seeded so the HUD shows a saved total; one of the three life icons is
		// expected to show and the hidden cube's sprite to start disabled.
		PreferencesManager.totalCoins = 7;
		Play("Level02-1");
		Assert.True(Find("IngameCanvas/Board/PanelDiamond").activeSelf);
		Assert.Equal(1, Enumerable.Range(0, 3).Count(i => Find("IngameCanvas/Board/PanelLives/Life" + i).activeSelf));
		Assert.Equal("7", Text("IngameCanvas/Board/TextBoxCoins"));
		Assert.False(Get<SpriteRenderer>("Ground/HiddenCube").enabled);
		// By x 20 the run is expected to have picked up 4 coins and one crystal, which turns on
		// only the first crystal toggle; two seconds later no active object named Cube is found.
		RunTo(20);
		Assert.Equal(4, ProgressController.currentCoins);
		Assert.Equal(1, ProgressController.currentCrystalConfig);
		Assert.True(Get<Toggle>("IngameCanvas/Board/PanelCrystal/Crystal0").isOn);
		Assert.False(Get<Toggle>("IngameCanvas/Board/PanelCrystal/Crystal1").isOn);
		Host.Seconds(2);
		Assert.Null(GameObject.Find("Cube"));
	}

	[Fact]
	public void CrystalBitsAreCountedOnceEach()
	{
		// Collecting with 5 adds two crystals and marks index 2 but not index 1; collecting 7
		// afterwards raises the total by one only, to 3, so a crystal already collected is not
		// counted again.
		PreferencesManager.CollectCrystal("Level02-1", 5);
		Assert.Equal(2, PreferencesManager.totalCrystals);
		Assert.True(PreferencesManager.IsCrystalCollected("Level02-1", 2));
		Assert.False(PreferencesManager.IsCrystalCollected("Level02-1", 1));
		PreferencesManager.CollectCrystal("Level02-1", 7);
		Assert.Equal(3, PreferencesManager.totalCrystals);
		Assert.Equal(3, PreferencesManager.CrystalCount("Level02-1"));
	}

	[Fact]
	public void AHazardOrAFallKillsALifeReplaysThePhaseThenTheContinueCanvasPricesTheRetry()
	{
		// Thirty coins pay for the first continue at 20 and leave 10, too few for the second at
		// 40, which is why the later tap opens PurchaseCubeCanvas.
		PreferencesManager.totalCoins = 30;
		Play("Level02-1");
		// Running to x 30 is expected to hit a hazard: five frames later grayscale is on, and
		// about a second later a life is spent, the same phase replays with grayscale off and the
		// player back near the start, between x 0 and 3.
		RunTo(30);
		Host.Frames(5);
		Assert.True(Camera.main.GetComponent<Grayscale>().enabled);
		Host.Seconds(1.1f);
		Assert.Equal(0, ProgressController.lives);
		Assert.Equal("Level02-1", Scene);
		Assert.False(Camera.main.GetComponent<Grayscale>().enabled);
		Assert.InRange(Player.transform.position.x, 0f, 3f);

		// With no lives left, the fall brings the continue canvas; offers shown over it are closed
		// before its button is tapped.
		Fall();
		Assert.True(Shown("ContinueCanvas"));
		CloseOffers();
		Assert.Equal(20, ProgressController.continueCoins);
		Tap("ContinueCanvas/Board/ButtonContinue");
		Assert.Equal(10, PreferencesManager.totalCoins);
		Host.Frames(1);
		Assert.Equal("Level02-1", Scene);

		RunTo(30);
		// The x of the second death bounds the final check: once the continue canvas times out
		// after 10.5 seconds, the result canvas shows 失败! and the player has stayed within 7 units
		// of that spot with no horizontal speed.
		float died = Player.transform.position.x;
		Host.Seconds(1.2f);
		CloseOffers();
		Assert.Equal(40, ProgressController.continueCoins);
		Tap("ContinueCanvas/Board/ButtonContinue");
		Assert.True(Shown("PurchaseCubeCanvas"));
		Tap("PurchaseCubeCanvas/Board/ButtonBack");
		Assert.True(Shown("ContinueCanvas"));
		Host.Seconds(10.5f);
		Assert.True(Shown("ResultCanvas"));
		Assert.Equal("失败!", Text("ResultCanvas/Board/Title"));
		Assert.InRange(Player.transform.position.x, died, died + 7);
		Assert.Equal(0, Body.velocity.x);
	}

	[Theory]
	[InlineData(Decorate.Devil, 18, 36)]
	[InlineData(Decorate.Bag, 16, 32)]
	public void ContinuePriceDoublesAndTheMaskOrTheBagLowerIt(Decorate decorate, int first, int second)
	{
		// Death is called directly with lives already at 0, skipping the hazard; the price doubles
		// on the second death, and the rows expect Devil to start it at 18 and Bag at 16, against
		// 20 undressed in the test above.
		PreferencesManager.dressDecorate = decorate;
		Play("Level02-1");
		ProgressController.lives = 0;
		ResultController.Instance().Death();
		Assert.Equal(first, ProgressController.continueCoins);
		ResultController.Instance().Death();
		Assert.Equal(second, ProgressController.continueCoins);
		// Declining the continue leads straight to the result canvas with the 失败! title.
		Tap("ContinueCanvas/Board/ButtonNo");
		Assert.Equal("失败!", Text("ResultCanvas/Board/Title"));
	}

	[Fact]
	public void PauseStopsTimeWearsFromItsShopAndBackCountsDownOnUnscaledTime()
	{
		// Wings are bought first so the pause menu's shop can put them on.
		PreferencesManager.PurchaseItemFoot(Foot.Wings);
		Play("Level02-1");
		// Pausing sets timeScale to 0 and swaps the ingame canvas for the settings canvas.
		Tap("IngameCanvas/Board/ButtonPause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("SettingCanvas") && !Shown("IngameCanvas"));
		Tap("SettingCanvas/Board/TabShop");
		Assert.True(Find("SettingCanvas/Board/Content").activeSelf && !Find("SettingCanvas/Board/Settings").activeSelf);
		Tap("SettingCanvas/Board/Content/Shop/List/Feet/Wings");
		Host.Frames(1);
		Assert.Equal(Foot.Wings, PreferencesManager.dressFoot);
		Assert.Same(Resources.LoadAll<Sprite>("Equip/Foot/Wings")[0], Get<SpriteRenderer>("Player/Front/Foot").sprite);
		float x = Player.transform.position.x;
		// Back starts a countdown that runs on unscaled time: it reads 3, then 2 after 1.5
		// seconds, while the player has not moved because scaled time is still stopped.
		Tap("SettingCanvas/Board/ButtonBack");
		Assert.Equal("3", Text("CountdownCanvas/Board/Count"));
		Host.Seconds(1.5f);
		Assert.Equal("2", Text("CountdownCanvas/Board/Count"));
		Assert.Equal(x, Player.transform.position.x);
		// Pausing and resuming again restarts the countdown; 3.1 seconds later time runs at scale
		// 1 and the countdown canvas is hidden.
		Tap("IngameCanvas/Board/ButtonPause");
		Tap("SettingCanvas/Board/ButtonBack");
		Host.Seconds(3.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("CountdownCanvas"));
	}

	[Fact]
	public void PhasesKeepTheirProgressAndTheLevelCompletesWithItsResult()
	{
		// Passing the first phase's end loads Level01-2 and keeps the 4 coins gathered so far; the
		// second phase's end shows 8 coins on the result. The total of 8 plus 100 matches the 100
		// coins that ObjectiveTargetsAreCheckedWhenTheLevelCompletes expects for an achieved
		// objective, here with objective index 1.
		Play("Level01-1");
		RunTo(Scenes.levelEnd + 1);
		Host.Frames(1);
		Assert.Equal("Level01-2", Scene);
		Assert.Equal(4, ProgressController.currentCoins);
		RunTo(Scenes.levelEnd + 1);
		Host.Seconds(4);
		Assert.True(Shown("ResultCanvas"));
		Assert.Equal("成功!", Text("ResultCanvas/Board/Title"));
		Assert.Equal("8", Text("ResultCanvas/Board/TextResultCoins"));
		Assert.False(Find("ResultCanvas/Board/PanelDiamond/Diamond").activeSelf);
		Assert.True(PreferencesManager.IsLevelUnlocked("Level02-1"));
		Assert.Equal(2, PreferencesManager.totalCrystals);
		Assert.Equal(8 + 100, PreferencesManager.totalCoins);
		Assert.Equal(1, PreferencesManager.ObjectiveIndex("Level01-1"));

		// Settings hides the result canvas and Back restores it; Next then loads the next level
		// and records it as the current one.
		Tap("ResultCanvas/Board/ButtonSettings");
		Assert.True(Shown("SettingCanvas") && !Shown("ResultCanvas"));
		Tap("SettingCanvas/Board/ButtonBack");
		Assert.True(Shown("ResultCanvas"));
		Tap("ResultCanvas/Board/ButtonNext");
		Host.Frames(1);
		Assert.Equal("Level02-1", Scene);
		Assert.Equal("Level02-1", PreferencesManager.currentLevel);
	}

	[Fact]
	public void ReplayRestartsTheLevelAndTheLastLevelLeadsToTheMenu()
	{
		// After a declined continue and a replay this level runs to its end, where the next button
		// reads 主界面 and leads to the Main scene.
		Play("Level04-1");
		ProgressController.lives = 0;
		ResultController.Instance().Death();
		Tap("ContinueCanvas/Board/ButtonNo");
		CloseOffers();
		Tap("ResultCanvas/Board/ButtonReplay");
		Host.Frames(1);
		Assert.Equal("Level04-1", Scene);
		Assert.False(Shown("ResultCanvas"));
		RunTo(Scenes.levelEnd + 1);
		Assert.Equal("主界面", Text("ResultCanvas/Board/ButtonNext/Text"));
		Tap("ResultCanvas/Board/ButtonNext");
		Host.Frames(1);
		Assert.Equal("Main", Scene);
	}

	[Fact]
	public void RetryKeepsThePhasesSavedProgressOnly()
	{
		// Works on the statics alone, with no scene: a phase reset returns to what SavePhase
		// stored (4 coins, 2 in the first objective), while a level reset clears both to 0.
		ProgressController.currentCoins = 4;
		ProgressController.SavePhase();
		ObjectivesController.currentValues[0] = 2;
		ObjectivesController.SavePhase();
		ProgressController.currentCoins = 9;
		ObjectivesController.currentValues[0] = 5;
		ProgressController.ResetPhase();
		ObjectivesController.ResetPhase();
		Assert.Equal(4, ProgressController.currentCoins);
		Assert.Equal(2, ObjectivesController.currentValues[0]);
		ProgressController.ResetLevel();
		ObjectivesController.ResetLevel();
		Assert.Equal(0, ProgressController.currentCoins);
		Assert.Equal(0, ObjectivesController.currentValues[0]);
	}

	[Fact]
	public void TheLevelsObjectiveFollowsTheWorldAndProgressAndShowsItsTargets()
	{
		Play("Level01-1");
		Tap("IngameCanvas/Board/ButtonPause");
		Assert.Equal("成功抵达终点且仔细的收集到 6 个立方", Text("SettingCanvas/Board/Objective/Description"));

		// Once Level02-1's first objective is marked achieved, its pause screen shows a different
		// objective, with a 100-coin reward.
		PreferencesManager.AchieveObjective("Level02-1");
		Play("Level02-1");
		Tap("IngameCanvas/Board/ButtonPause");
		Assert.Equal("头上戴着 Robin 到达最后的祭台", Text("SettingCanvas/Board/Objective/Description"));
		Assert.Equal("100", Text("SettingCanvas/Board/Objective/Coins"));
	}

	[Theory]
	[InlineData(ObjectiveType.CubesNotLessThan, 6, 7, true)]
	[InlineData(ObjectiveType.CubesNotLessThan, 6, 5, false)]
	[InlineData(ObjectiveType.JumpNotGreaterThan, 3, 2, true)]
	[InlineData(ObjectiveType.JumpNotGreaterThan, 3, 4, false)]
	[InlineData(ObjectiveType.DressHat, (int)Hat.Robin, (int)Hat.Robin, true)]
	[InlineData(ObjectiveType.DressHat, (int)Hat.Robin, (int)Hat.Crown, false)]
	[InlineData(ObjectiveType.Complete, 0, 1, true)]
	public void ObjectiveTargetsAreCheckedWhenTheLevelCompletes(ObjectiveType type, int target, int value, bool achieved)
	{
		// Builds a one-target objective by hand, the target's value doubling as the hat for the
		// DressHat rows, then saves the level directly; an achieved objective pays 100 coins and
		// moves the level's objective index to 1, a missed one changes neither.
		PreferencesManager.currentLevel = "Level02-1";
		ObjectivesController.currentObjective = new Objective { objectiveType = type, targets = new[] { new Target { value = target, hat = (Hat)target } } };
		ObjectivesController.currentObjective.Init();
		ObjectivesController.currentValues[0] = value;
		ObjectivesController.SaveLevel();
		Assert.Equal(achieved, ObjectivesController.achieved);
		Assert.Equal(achieved ? 100 : 0, PreferencesManager.totalCoins);
		Assert.Equal(achieved ? 1 : 0, PreferencesManager.ObjectiveIndex("Level02-1"));
	}

	[Fact]
	public void TrapsAndMoversActWhenThePlayerPassesThem()
	{
		// The Appear sprite starts disabled; passing x 29 is expected to have set off each trap
		// and mover along the way, and every assert reads the flag, sound, particle, child count
		// or position that object shows afterwards.
		Play("Level02-1");
		Assert.False(Get<SpriteRenderer>("Ground/Appear").enabled);
		RunTo(29);
		Assert.True(Get<Animator>("Ground/Enemy").GetBool("Trigger"));
		Assert.True(Get<Animator>("Ground/ThornTrap").GetBool("Move"));
		Assert.True(Get<Animator>("Ground/Bird").GetBool("Fly") && Get<AudioSource>("Ground/Bird").isPlaying);
		Assert.True(Get<AutoRotation>("Ground/Fire").enabled);
		Assert.True(Get<ParticleSystem>("Ground/Fire/Flame").isPlaying);
		Assert.True(Find("Ground/Flyers").transform.childCount > 0);
		Assert.True(Get<Rigidbody2D>("Ground/Roller/Wheel").simulated);
		Assert.Equal(0.5f, Find("Ground/Roller/Wheel").transform.position.y, 2);
		Assert.NotEqual(0f, Find("Ground/Rect/Mover").transform.localPosition.x);
		var platform = Get<Animator>("Ground/PlatformHead");
		Assert.True(platform.GetBool("HeadUp1") && platform.GetBool("TailUp2"));
		Assert.True(Get<Animator>("Ground/PlatformTail").GetBool("TailDown1"));
		Assert.True(Get<Animator>("Ground/PlatformLayer").GetBool("LayerGoFront"));
		Assert.True(Get<Animator>("Ground/PlatformMove").GetBool("Move"));
		Assert.True(Get<Animator>("Ground/PlatformMiddle").GetBool("MiddleTailDown1"));
		Assert.True(Get<SpriteRenderer>("Ground/Appear").enabled);
		Assert.True(Get<Animator>("CameraRig").GetBool("ZoomIn"));
		Assert.Null(GameObject.Find("Zoomer"));
		Assert.NotNull(Find("Ground/Bomb/ParticleBomb"));

		// These behaviours are started by message rather than by the run: Walk gives the walker an
		// x speed of -3 and tilts its eye on the next frame, and the enemy's shake start and stop
		// move the camera rig off zero and back.
		Find("Ground/Walker").SendMessage("Walk");
		Assert.Equal(-3f, Get<Rigidbody2D>("Ground/Walker").velocity.x);
		Host.Frames(1);
		Assert.True(Find("Ground/Walker/Eye").transform.localEulerAngles.z < 0);
		Find("Ground/Enemy").SendMessage("StartShakeLight");
		Host.Frames(1);
		Assert.NotEqual(Vector3.zero, Find("CameraRig").transform.localPosition);
		Find("Ground/Enemy").SendMessage("StopShakeLight");
		Host.Frames(1);
		Assert.Equal(Vector3.zero, Find("CameraRig").transform.localPosition);
	}

	[Fact]
	public void ABoardLaunchesThePlayerAndAMovingPlatformCarriesHim()
	{
		// At x 10 the board has turned off jumping; by x 11.5 it has thrown the player upward
		// faster than 3 and jumping is on again.
		Play("Level04-1");
		RunTo(10);
		Assert.False(Player.GetComponent<PlayerControl>().jumpEnabled);
		RunTo(11.5f);
		Assert.True(Body.velocity.y > 3);
		Assert.True(Player.GetComponent<PlayerControl>().jumpEnabled);
		RunTo(40);
		// Steps at most 200 frames for the player to become a child of the moving platform;
		// raising the platform then carries him up but leaves his x, and past x 49 he is back
		// under Ground.
		for (int i = 0; i < 200 && Player.transform.parent.name != "MovingPlatform"; i++) Host.Frames(1);
		Transform platform = Find("Ground/MovingPlatform").transform;
		Assert.Equal(platform, Player.transform.parent);
		float x = Player.transform.position.x;
		platform.position = platform.position + new Vector3(0, 1, 0);
		Assert.Equal(x, Player.transform.position.x);
		Assert.True(Player.transform.position.y > 0.9f);
		RunTo(49);
		Assert.Equal("Ground", Player.transform.parent.name);
	}

	[Fact]
	public void TheAltarPlaysTheCrystalVesselWithNewCrystals()
	{
		// The altar is in the second phase, reached past the first phase's end. At x 40.5 control
		// is off and the idle flag set; after 1.3 seconds only slot 1's crystal shows, after 0.4
		// more the player stands still within x 40 to 47, and 0.2 later control returns and the
		// run resumes.
		Play("Level01-1");
		RunTo(Scenes.levelEnd + 1);
		Host.Frames(1);
		RunTo(40.5f);
		Assert.False(Player.GetComponent<PlayerControl>().enabled);
		Assert.True(Player.GetComponent<Animator>().GetBool("Idle"));
		Host.Seconds(1.3f);
		Assert.True(Find("Ground/VesselsCrystal/Slot1/Crystal").activeSelf);
		Assert.False(Find("Ground/VesselsCrystal/Slot2/Crystal").activeSelf);
		Host.Seconds(0.4f);
		Assert.Equal(0, Body.velocity.x);
		Assert.InRange(Player.transform.position.x, 40f, 47f);
		Host.Seconds(0.2f);
		Assert.True(Player.GetComponent<PlayerControl>().enabled);
		Host.Frames(10);
		Assert.True(Body.velocity.x > 3);
	}

	[Fact]
	public void ARedCrystalLeadsToTheVesselWhereTheLevelCompletes()
	{
		// The jump at x 26.1 is expected to reach the red crystal by x 45; the level's end then
		// loads the Vessel scene, where running to x 11 records the diamond, shows the result, and
		// about a second later fills and triggers slot 0. Next from there loads Level04-1.
		Play("Level02-1");
		Assert.Equal(DiamondState.NotAchieved, PreferencesManager.GetDiamondState("Level02-1"));
		RunTo(26.1f);
		Jump();
		RunTo(45);
		Assert.True(ProgressController.currentDiamondCollected);
		Assert.True(Get<Toggle>("IngameCanvas/Board/PanelDiamond").isOn);
		RunTo(Scenes.levelEnd + 1);
		Host.Frames(1);
		Assert.Equal("Vessel", Scene);
		Assert.False(Find("Ground/VesselsDiamond/Slot0/Diamond").activeSelf);
		RunTo(11);
		Assert.Equal(DiamondState.Achieved, PreferencesManager.GetDiamondState("Level02-1"));
		Assert.Equal(1, PreferencesManager.totalDiamonds);
		Assert.True(Shown("ResultCanvas"));
		Assert.True(Get<Toggle>("ResultCanvas/Board/PanelDiamond").isOn);
		Host.Seconds(1.1f);
		Assert.True(Find("Ground/VesselsDiamond/Slot0/Diamond").activeSelf);
		Assert.True(Get<Animator>("Ground/VesselsDiamond/Slot0").GetBool("Trigger"));
		Host.Seconds(3);
		CloseOffers();
		Tap("ResultCanvas/Board/ButtonNext");
		Host.Frames(1);
		Assert.Equal("Level04-1", Scene);
	}

	[Fact]
	public void SceneryChangesWithTime()
	{
		Play("Level02-1");
		// Movement is turned off so the player stays put while time passes: after 12 seconds the
		// sky's colour and angle have changed and lightning plays, and after 5 more the first
		// star's alpha differs.
		Player.GetComponent<PlayerMovement>().enabled = false;
		Color sky = Camera.main.backgroundColor;
		float angle = Find("Sky").transform.localEulerAngles.z;
		Host.Seconds(12);
		Assert.NotEqual(sky, Camera.main.backgroundColor);
		Assert.NotEqual(angle, Find("Sky").transform.localEulerAngles.z);
		Assert.True(Get<ParticleSystem>("Lightning").isPlaying);
		Assert.True(Get<AudioSource>("Lightning").isPlaying);
		float star = Get<SpriteRenderer>("Stars/Star0").color.a;
		Host.Seconds(5);
		Assert.NotEqual(star, Get<SpriteRenderer>("Stars/Star0").color.a);
		Assert.Equal(1, Find("Ground/Leaf").transform.childCount);
		var platform = Find("Ground/MovingPlatform");
		// The platform's messages are sent by name to check the particle, the gravel sprite and
		// the sound each one is expected to produce.
		platform.SendMessage("PlatformDownLeft", 0);
		Assert.NotNull(platform.transform.Find("Platform-01-01/ParticlePlatform"));
		platform.SendMessage("PlayGravelParticle");
		Assert.False(Get<SpriteRenderer>("Ground/MovingPlatform/Gravel").enabled);
		platform.SendMessage("PlayPlatformUpSound");
		Assert.True(platform.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheDressShowsOnThePlayerFromTheResourcesSprites()
	{
		// Set before Play; each slot is expected to show the first sprite loaded from its
		// Resources path, Bowknot1 with the None back sprite, and the Robin hat hides Hair1.
		PreferencesManager.dressHat = Hat.Robin;
		PreferencesManager.dressDecorate = Decorate.Bowknot1;
		PreferencesManager.dressFoot = Foot.Wings;
		Play("Level02-1");
		Host.Frames(1);
		Assert.Same(Resources.LoadAll<Sprite>("Equip/Hat/Robin")[0], Get<SpriteRenderer>("Player/Front/Hat").sprite);
		Assert.Same(Resources.LoadAll<Sprite>("Equip/Decorate/Bowknot1/Front")[0], Get<SpriteRenderer>("Player/Front/DecorateFront").sprite);
		Assert.Same(Resources.LoadAll<Sprite>("Equip/Decorate/None/Back")[0], Get<SpriteRenderer>("Player/Back/DecorateBack").sprite);
		Assert.Same(Resources.LoadAll<Sprite>("Equip/Foot/Wings")[0], Get<SpriteRenderer>("Player/Front/Foot").sprite);
		Assert.False(Find("Player/Front/Hair1").activeSelf);

		// Changes made during play show after one frame: the dog body and the crown appear, Hair2
		// is hidden while the dog is chosen, and it shows again once the normal type returns with
		// the crown still on.
		PreferencesManager.playerType = PlayerType.Dog;
		PlayerDress.hat = Hat.Crown;
		Host.Frames(1);
		Assert.Same(Resources.LoadAll<Sprite>("Player/Body/Dog")[0], Get<SpriteRenderer>("Player/Front/Body").sprite);
		Assert.Same(Resources.LoadAll<Sprite>("Equip/Hat/Crown")[0], Get<SpriteRenderer>("Player/Front/Hat").sprite);
		Assert.False(Find("Player/Front/Hair2").activeSelf);
		PreferencesManager.playerType = PlayerType.Normal;
		Host.Frames(1);
		Assert.True(Find("Player/Front/Hair2").activeSelf);
	}
}
