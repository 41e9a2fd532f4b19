/*
 * Tests that drive the example's Main scene through the host and then check the shown canvases,
 * label texts and PreferencesManager state. Each test sets its preferences first, then calls
 * Launch, which reads them, and then taps buttons. Host.Frames is called after any step that takes
 * effect on a later frame, such as a scene load or a queued offer. Most checks use helpers
 * inherited from GameTest. LaunchAgain is the only one that starts a separate process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu, the shop, the offers and the rewards, from the example's Main scene.
public class MenuTests : GameTest
{
	/// <summary>
	/// Whole seconds since the Unix epoch, in the same unit as heartTime, so "Now - 725" means the
	/// last heart was counted 725 seconds ago.
	/// </summary>
	private static int Now { get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; } }

	// A later launch of the game, in a new process that reads the preferences this one saved: the example's session.
	private static string LaunchAgain()
	{
		// Runs Example.dll from the test output folder under dotnet and captures its standard
		// output so the menu summary it prints can be matched.
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardOutput = true };
		using (Process process = Process.Start(start)) {
			// The output is read to the end before WaitForExit, so a full pipe buffer cannot block
			// the child while the test waits for it to exit.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	/// <summary>
	/// Cleared preferences count as a first launch, which plays the intro and then starts the first
	/// level directly. The next launch has saved state and so opens the menu.
	/// </summary>
	[Fact]
	public void FirstLaunchPlaysTheIntroThenTheLevelAndALaterLaunchOpensTheMenu()
	{
		PlayerPrefs.DeleteAll();
		Launch();
		Host.Frames(1);
		Assert.Equal("Intro", Scene);
		Host.SendMessage("IntroGround", "Finish", null);
		Host.Frames(1);
		Assert.Equal("Level01-1", Scene);
		// After ten frames the level must be running at normal speed, and the player must have
		// moved right on its own past x = 0.5.
		Host.Frames(10);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.transform.position.x > 0.5f);

		Launch();
		Assert.Equal("Main", Scene);
		Assert.True(Shown("MainCanvas"));
	}

	/// <summary>
	/// With hearts left, Play loads the level and spends one heart, which leaves 5. With none left,
	/// Play stays on Main and opens the heart shop.
	/// </summary>
	[Fact]
	public void PlaySpendsAHeartAndWithoutOneOffersHearts()
	{
		Launch();
		Tap("MainCanvas/Board/ButtonPlay");
		Host.Frames(1);
		Assert.Equal("Level01-1", Scene);
		Assert.Equal(5, PreferencesManager.heartCount);

		PreferencesManager.heartCount = 0;
		// heartTime is set to now so that no heart recovers between here and the tap; an old
		// timestamp would refill the count and let Play start the level.
		PreferencesManager.heartTime = Now;
		Launch();
		Tap("MainCanvas/Board/ButtonPlay");
		Host.Frames(1);
		Assert.Equal("Main", Scene);
		Assert.True(Shown("PurchaseHeartCanvas"));
		Tap("PurchaseHeartCanvas/Board/ButtonBack");
		Assert.False(Shown("PurchaseHeartCanvas"));
	}

	[Fact]
	public void MenuButtonsOpenTheirCanvasesAndBackReturns()
	{
		Launch();
		// Tab 0 is the settings pane and tab 1 is the shop pane. onTab checks that exactly the
		// given toggle is on and that only its pane is active, which relies on there being two
		// tabs.
		var tabs = Get<CanvasSetting>("SettingCanvas").tabs;
		Action<int> onTab = tab => {
			Assert.True(Shown("SettingCanvas") && !Shown("MainCanvas"));
			Assert.True(tabs[tab].isOn && !tabs[1 - tab].isOn);
			Assert.True(Find("SettingCanvas/Board/Settings").activeSelf == (tab == 0) && Find("SettingCanvas/Board/Content").activeSelf == (tab == 1));
		};
		Tap("MainCanvas/Board/ButtonSettings");
		onTab(0);
		Tap("SettingCanvas/Board/TabShop");
		onTab(1);
		// Tapping the tab that is already active keeps it active instead of switching back.
		Tap("SettingCanvas/Board/TabShop");
		onTab(1);
		Tap("SettingCanvas/Board/TabSetting");
		onTab(0);
		Tap("SettingCanvas/Board/ButtonBack");
		Assert.True(Shown("MainCanvas") && !Shown("SettingCanvas"));
		// The box button opens the same canvas but lands on the shop tab, while Settings lands on
		// tab 0.
		Tap("MainCanvas/Board/ButtonBox");
		onTab(1);
		Tap("SettingCanvas/Board/ButtonBack");
		Tap("MainCanvas/Board/ButtonSettings");
		onTab(0);
		Tap("SettingCanvas/Board/ButtonBack");
		Tap("MainCanvas/Board/ButtonPlayer");
		Assert.True(Shown("PurchasePlayerCanvas") && !Shown("MainCanvas"));
		Tap("PurchasePlayerCanvas/Board/ButtonBack");
		Assert.True(Shown("MainCanvas") && !Shown("PurchasePlayerCanvas"));
	}

	[Fact]
	public void HeartLabelShowsTheCountAndTheTimeToTheNextHeart()
	{
		// Worked case: 725 s is 2 × 360 + 5, so two hearts recover and the count is 2 + 2 = 4. The
		// next heart is 360 − 5 = 355 s away, shown as 5:55, or as 5:54 if a second passes before
		// the label is drawn.
		PreferencesManager.heartCount = 2;
		PreferencesManager.heartTime = Now - 725;
		Launch();
		Assert.Equal("4", Text("MainCanvas/Board/LabelHeart/Count"));
		Assert.Matches("^5:5[45]$", Text("MainCanvas/Board/LabelHeart/Time"));
		// A count above the total replaces the timer with the fixed full-hearts text on the next
		// frame.
		PreferencesManager.heartCount = 6;
		Host.Frames(1);
		Assert.Equal("极限", Text("MainCanvas/Board/LabelHeart/Time"));

		// The Napoleon hat raises the total to 8. Ten hours recover far more than the 5 hearts
		// missing from 3, so the new process reports the capped 8 with the full text.
		PreferencesManager.dressHat = Hat.Napoleon;
		PreferencesManager.heartCount = 3;
		PreferencesManager.heartTime = Now - 10 * 3600;
		Assert.Contains("== main menu: hearts 8 极限,", LaunchAgain());
	}

	[Fact]
	public void HeartsRecoverOneEach360SecondsUpToTheTotalThatTheDressRaises()
	{
		// 3 × 360 + 10 s gives three whole hearts, and the 10 leftover seconds do not count, so 1
		// becomes 4. A gap of 100 hearts only fills up to the base total of 6.
		PreferencesManager.heartCount = 1;
		PreferencesManager.heartTime = Now - 3 * 360 - 10;
		PreferencesManager.UpdateHeartCount();
		Assert.Equal(4, PreferencesManager.heartCount);
		PreferencesManager.heartTime = Now - 100 * 360;
		PreferencesManager.UpdateHeartCount();
		Assert.Equal(6, PreferencesManager.heartCount);

		// The dress raises the cap: the Napoleon hat alone gives 8, and adding the Dragon
		// decoration gives 11. With Flare in place of Dragon, a full refill still ends at 11.
		PlayerDress.hat = Hat.Napoleon;
		Assert.Equal(8, PreferencesManager.totalHearts);
		PlayerDress.decorate = Decorate.Dragon;
		Assert.Equal(11, PreferencesManager.totalHearts);
		PlayerDress.decorate = Decorate.Flare;
		PreferencesManager.heartTime = Now - 100 * 360;
		PreferencesManager.UpdateHeartCount();
		Assert.Equal(11, PreferencesManager.heartCount);
	}

	[Fact]
	public void DailyRewardShowsTheDayAndClosingGivesHearts()
	{
		// A last launch of yesterday brings up the daily reward. Time is stopped while it is open,
		// with day 1 highlighted and day 2 left plain.
		PreferencesManager.lastLaunchDate = DateTime.Today.AddDays(-1);
		Launch();
		Assert.True(Shown("RewardCanvas"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<IconLabel>("RewardCanvas/Board/Day1").selectingImage.enabled);
		Assert.False(Get<IconLabel>("RewardCanvas/Board/Day2").selectingImage.enabled || Get<IconLabel>("RewardCanvas/Board/Day2").whiteBorderImage.enabled);
		Assert.True(Shown("PackRewardCanvas"));
		// The day's pack sits above the reward board and closes on its own when taken.
		Tap("PackRewardCanvas/Board/ButtonGet");
		Assert.Equal(200, PreferencesManager.totalCoins);
		Assert.False(Shown("PackRewardCanvas"));
		Tap("RewardCanvas/Board/ButtonClose");
		// Closing the board adds the day's hearts and restarts time. The count is 16 on day 1 here
		// and 6 + 30 on day 5 below.
		Assert.Equal(16, PreferencesManager.heartCount);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ConsecutiveDaysCountUpGiveTheirPacksAndAMissedDayStartsAgain()
	{
		// firstDayPack is marked taken so the day-1 pack cannot appear. A launch the day after day
		// 2 moves the streak to 3, and the day-3 pack grants the Dog player type.
		PreferencesManager.firstDayPack = true;
		PreferencesManager.continueLaunchDate = 2;
		PreferencesManager.lastLaunchDate = DateTime.Today.AddDays(-1);
		Launch();
		Assert.Equal(3, PreferencesManager.continueLaunchDate);
		Tap("PackRewardCanvas/Board/ButtonGet");
		Assert.True(PreferencesManager.IsItemPurchasedPlayerType(PlayerType.Dog));

		// Day 4 followed by a launch the next day makes day 5, whose pack gives 200 cubes and is
		// recorded in fifthDayPack.
		PreferencesManager.continueLaunchDate = 4;
		PreferencesManager.lastLaunchDate = DateTime.Today.AddDays(-1);
		Launch();
		Tap("PackRewardCanvas/Board/ButtonGet");
		Assert.Equal(200, PreferencesManager.totalCoins);
		Assert.True(PreferencesManager.fifthDayPack);
		Tap("RewardCanvas/Board/ButtonClose");
		Assert.Equal(6 + 30, PreferencesManager.heartCount);

		// A three-day gap resets the streak to 1. The day-1 pack is already taken, so no pack is
		// shown.
		PreferencesManager.lastLaunchDate = DateTime.Today.AddDays(-3);
		Launch();
		Assert.Equal(1, PreferencesManager.continueLaunchDate);
		Assert.False(Shown("PackRewardCanvas"));
	}

	[Fact]
	public void DaySecondOffersAPack()
	{
		// Day 1 followed by a launch the next day becomes day 2, which offers a player pack a
		// frame after launch.
		PreferencesManager.firstDayPack = true;
		PreferencesManager.continueLaunchDate = 1;
		PreferencesManager.lastLaunchDate = DateTime.Today.AddDays(-1);
		Launch();
		Host.Frames(1);
		// With the tests' seed the day-2 offer is the Dog pack (sjcs_019); the menu's own offer is the super pack.
		Assert.True(Logged("ShowPack: sjcs_019"));
		Assert.True(Shown("PackPlayerCanvas") && Find("PackPlayerCanvas/Board/Pack/Dog").activeSelf);
	}

	[Fact]
	public void ShopItemIsSelectedBoughtEquippedAndUnequipped()
	{
		// With 100 cubes, four taps on the same hat select it, buy it for 50, equip it and then
		// unequip it. The shop's AudioSource plays a different clip for equipping and unequipping.
		PreferencesManager.totalCoins = 100;
		Launch();
		Tap("MainCanvas/Board/ButtonBox");
		const string robin = "SettingCanvas/Board/Content/Shop/List/Hats/Robin";
		var item = Get<ButtonItemHat>(robin);
		var audio = Get<AudioSource>("SettingCanvas/Board/Content/Shop");
		Tap(robin);
		Assert.True(item.selected);
		Assert.Equal(PlayerDress.hatTitle[(int)Hat.Robin], Text("SettingCanvas/Board/Content/Shop/Title"));
		Assert.Equal("点击进行购买", Text("SettingCanvas/Board/Content/Shop/Subtitle"));
		Tap(robin);
		Assert.Equal(50, PreferencesManager.totalCoins);
		Assert.True(PreferencesManager.IsItemPurchasedHat(Hat.Robin));
		Tap(robin);
		Assert.Equal(Hat.Robin, PreferencesManager.dressHat);
		Assert.Equal("equip", audio.clip.name);
		Tap(robin);
		Assert.Equal(Hat.None, PreferencesManager.dressHat);
		Assert.Equal("unequip", audio.clip.name);
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void TooFewCubesBuyNothingAndOfferTheCubesPack()
	{
		// Armour costs 40 and 35 cubes are short by 5. The first tap only shows the not-enough
		// text, and the second opens the cubes pack with its tips, targetPrice 40, and spends
		// nothing.
		PreferencesManager.totalCoins = 35;
		Launch();
		Tap("MainCanvas/Board/ButtonBox");
		const string armour = "SettingCanvas/Board/Content/Shop/List/Feet/Armour";
		Tap(armour);
		Assert.Equal("你没有足够的立方啦", Text("SettingCanvas/Board/Content/Shop/Subtitle"));
		Tap(armour);
		Host.Frames(1);
		Assert.Equal(35, PreferencesManager.totalCoins);
		Assert.False(PreferencesManager.IsItemPurchasedFoot(Foot.Armour));
		Assert.Equal(40, PackController.targetPrice);
		Assert.True(Shown("PackCoinsCanvas"));
		Assert.True(Get<Text>("PackCoinsCanvas/Board/Tips").enabled);
	}

	[Fact]
	public void PlayerTypeIsBoughtWithCubesEquippedAndShowsItsLives()
	{
		// The Yak costs 80, so 100 cubes leave 20. After the third tap equips it, the menu and the
		// level both show 2 lives, with two of the three life icons active.
		PreferencesManager.totalCoins = 100;
		Launch();
		Tap("MainCanvas/Board/ButtonPlayer");
		const string yak = "PurchasePlayerCanvas/Board/Players/Yak";
		Tap(yak);
		Tap(yak);
		Assert.Equal(20, PreferencesManager.totalCoins);
		Tap(yak);
		Assert.Equal(PlayerType.Yak, PreferencesManager.playerType);
		Tap("PurchasePlayerCanvas/Board/ButtonBack");
		Host.Frames(1);
		Assert.Equal("2", Text("MainCanvas/Board/LabelInfo/Count"));
		Assert.Equal("大水牛", Text("MainCanvas/Board/LabelInfo/Name"));
		Tap("MainCanvas/Board/ButtonPlay");
		Host.Frames(2);
		Assert.Equal(2, ProgressController.lives);
		Assert.Equal(2, Enumerable.Range(0, 3).Count(i => Find("IngameCanvas/Board/PanelLives/Life" + i).activeSelf));

		// Normal is already owned, so a single tap switches back to it and the next level starts
		// with 1 life.
		Launch();
		Tap("MainCanvas/Board/ButtonPlayer");
		Tap("PurchasePlayerCanvas/Board/Players/Normal");
		Tap("PurchasePlayerCanvas/Board/ButtonBack");
		Tap("MainCanvas/Board/ButtonPlay");
		Host.Frames(2);
		Assert.Equal(1, ProgressController.lives);
	}

	/// <summary>
	/// Lives depend only on the equipped player type and are read when ResetLevel runs, with no
	/// launch needed.
	/// </summary>
	[Theory]
	[InlineData(PlayerType.Normal, 1)]
	[InlineData(PlayerType.Yak, 2)]
	[InlineData(PlayerType.Pumpkin, 2)]
	[InlineData(PlayerType.Dog, 3)]
	[InlineData(PlayerType.Ghost, 3)]
	public void LivesFollowThePlayerType(PlayerType type, int lives)
	{
		PreferencesManager.playerType = type;
		ProgressController.ResetLevel();
		Assert.Equal(lives, ProgressController.lives);
	}

	[Fact]
	public void PaidProductIsAnsweredUnpaidAndOnlyACompletedPurchaseGrantsIt()
	{
		Launch();
		Tap("MainCanvas/Board/ButtonPack");
		Assert.True(Shown("PackSuperCanvas"));
		// The price is shown as ¥14 and sent to the payment adapter as 1400, in hundredths. Under
		// the test host the payment then fails on the next frame, so nothing is granted.
		Assert.Equal("¥14", Text("PackSuperCanvas/Board/PurchasePackSuper/Price"));
		Tap("PackSuperCanvas/Board/PurchasePackSuper");
		Assert.True(Logged("PurchaseApiAdapter.pay(sjcs_008, 1400"));
		Host.Frames(1);
		Assert.True(Logged("OnPurchaseFailed: sjcs_008"));
		Assert.False(PreferencesManager.IsPackPurchased(PurchasePack.PurchasePackSuper));

		// Only a completed callback grants the pack: 900 cubes and 46 hearts. It also closes the
		// canvas and removes the menu's pack button.
		PurchaseController.Instance().OnPurchaseCompleted("sjcs_008");
		Host.Frames(1);
		Assert.True(PreferencesManager.IsPackPurchased(PurchasePack.PurchasePackSuper));
		Assert.Equal(900, PreferencesManager.totalCoins);
		Assert.Equal(46, PreferencesManager.heartCount);
		Assert.False(Shown("PackSuperCanvas"));
		Assert.Null(GameObject.Find("ButtonPack"));
	}

	[Theory]
	[InlineData("migu", "sjcs_010", "¥3")]
	[InlineData("wostore", "010", "3元")]
	[InlineData("playcn", "TOOL21", "¥3")]
	[InlineData("mobilemarket", "010", "3元")]
	public void PurchaseIdsAndPricesFollowThePlatform(string platform, string purchaseID, string price)
	{
		// The platform comes from the environment at launch and selects the product's purchase ID
		// and price format. Only playcn shows the more-games button.
		System.Environment.SetEnvironmentVariable("PURCHASE_PLATFORM", platform);
		Launch();
		ShopProduct devil = PackController.Instance().ProductWithID("Devil");
		Assert.Equal(purchaseID, devil.purchaseID);
		Assert.Equal(price, devil.localizedPriceString);
		Assert.Equal(platform == "playcn", GameObject.Find("ButtonMoreGame") != null);
	}

	[Fact]
	public void MenuOffersARandomPack()
	{
		Launch();
		Host.Frames(1);
		// The menu's offer is picked at random, so either of the two packs is accepted.
		Assert.True(Shown("PackSuperCanvas") || Shown("PackMicroCubesCanvas"));
	}

	[Fact]
	public void AfterALevelTheOffersComeInQueueEachWhenTheLastCloses()
	{
		// One heart with heartTime at now and one crystal set up the post-level queue, which ends
		// with the first collection picture.
		PreferencesManager.heartCount = 1;
		PreferencesManager.heartTime = Now;
		PreferencesManager.totalCrystals = 1;
		PreferencesManager.PurchaseItemDecorate(Decorate.Bowknot1);
		Play("Level01-1");
		FinishFirstLevel();
		Assert.True(Shown("ResultCanvas"));
		// The first offer is either the cubes or the hearts pack. Closing it brings the super pack
		// on the next frame.
		string first = Shown("PackCoinsCanvas") ? "PackCoinsCanvas" : "PackHeartsCanvas";
		Assert.True(Shown(first));
		Tap(first + "/Board/ButtonBack");
		Host.Frames(1);
		Assert.True(Shown("PackSuperCanvas"));

		// Completing the super pack purchase closes it and shows the free award. The heart award
		// and then the collection picture wait until the canvas before each of them closes.
		PurchaseController.Instance().OnPurchaseCompleted("sjcs_008");
		Host.Frames(1);
		Assert.False(Shown("PackSuperCanvas"));
		Assert.True(Shown("PackFreeAwardCanvas"));
		Assert.False(Shown("PackHeartAwardCanvas"));
		Tap("PackFreeAwardCanvas/Board/ButtonBack");
		Assert.True(Shown("PackHeartAwardCanvas"));
		Assert.Null(GameObject.Find("CollectCanvas").transform.Find("Collect1"));
		Tap("PackHeartAwardCanvas/Board/ButtonBack");
		Assert.False(Shown("PackHeartAwardCanvas"));
		Assert.NotNull(Find("CollectCanvas/Collect1"));
	}

	[Fact]
	public void AfterADeathTheChallengeAwardIsGivenOnceThenPlayerPacksShowWithTheirTips()
	{
		// Two falls in Level02-1 bring up the continue canvas with the challenge award. Taking the
		// award gives 40 cubes, sets challengeAwardFinished, points the finger at Continue and
		// hides No.
		Play("Level02-1");
		Fall();
		Fall();
		Assert.True(Shown("ContinueCanvas") && Shown("PackChallengeAwardCanvas"));
		Tap("PackChallengeAwardCanvas/Board/ButtonChallengeAward");
		Assert.Equal(40, PreferencesManager.totalCoins);
		Assert.True(PreferencesManager.challengeAwardFinished);
		Assert.False(Shown("PackChallengeAwardCanvas"));
		Assert.True(Get<CanvasContinue>("ContinueCanvas").fingerImage.enabled);
		Assert.False(Find("ContinueCanvas/Board/ButtonNo").activeSelf);

		// After a continue and a third fall the award is not offered again. A player pack shows in
		// its place with its tips and exactly one of Dog or Ghost.
		Tap("ContinueCanvas/Board/ButtonContinue");
		Host.Frames(1);
		Fall();
		Assert.True(Shown("ContinueCanvas") && !Shown("PackChallengeAwardCanvas"));
		Assert.True(Shown("PackPlayerCanvas"));
		Assert.Equal("自带复活技能，可以帮助过关", Text("PackPlayerCanvas/Board/Tips"));
		Assert.True(Find("PackPlayerCanvas/Board/Pack/Dog").activeSelf ^ Find("PackPlayerCanvas/Board/Pack/Ghost").activeSelf);
	}

	[Fact]
	public void TheFreeAwardAfterTheFirstLevelIsGivenOnce()
	{
		// On wostore, finishing the first level offers the free award. It grants the Napoleon hat
		// and 60 hearts and is never offered again, not even after a replay.
		System.Environment.SetEnvironmentVariable("PURCHASE_PLATFORM", "wostore");
		PreferencesManager.PurchaseItemDecorate(Decorate.Bowknot1);
		Play("Level01-1");
		int hearts = PreferencesManager.heartCount;
		FinishFirstLevel();
		Assert.True(Shown("PackFreeAwardCanvas"));
		Tap("PackFreeAwardCanvas/Board/ButtonFreeAward");
		Assert.True(PreferencesManager.IsItemPurchasedHat(Hat.Napoleon));
		Assert.Equal(hearts + 60, PreferencesManager.heartCount);
		Assert.False(Shown("PackFreeAwardCanvas"));

		Tap("ResultCanvas/Board/ButtonReplay");
		Host.Frames(1);
		FinishFirstLevel();
		Assert.True(Shown("ResultCanvas"));
		Assert.False(Shown("PackFreeAwardCanvas"));
	}

	[Fact]
	public void CrystalsUnlockTheCollectionAndATapClosesThePicture()
	{
		// Three crystals unlock only the first collection item and move currentCollect to 2.
		// Pressing Fire1 closes the picture on the next frame.
		PreferencesManager.totalCrystals = 3;
		Launch();
		Tap("MainCanvas/Board/ButtonSettings");
		Assert.True(Get<Button>("SettingCanvas/Board/Settings/Collect1").interactable);
		Assert.False(Get<Button>("SettingCanvas/Board/Settings/Collect2").interactable);
		Assert.Equal(2, PreferencesManager.currentCollect);
		Assert.NotNull(Find("CollectCanvas/Collect1"));
		Host.Press("Fire1");
		Host.Frames(1);
		Assert.Null(GameObject.Find("CollectCanvas").transform.Find("Collect1"));
	}

	[Fact]
	public void BackKeyShowsTheExitCanvasUntilBothPacksAreTakenThenExits()
	{
		// On day 4 with no packs taken, Back shows the exit canvas with the day number and the
		// day-3 pack. Exit then calls the adapter's exit.
		PreferencesManager.continueLaunchDate = 4;
		Launch();
		Host.SendMessage("PurchaseController", "OnBackKeyDown", null);
		Assert.True(Shown("ExitCanvas"));
		Assert.Equal("目前是您进入游戏的第4天", Text("ExitCanvas/Board/Text"));
		Assert.True(Find("ExitCanvas/Board/Third").activeSelf);
		Assert.False(Find("ExitCanvas/Board/Fifth").activeSelf);
		Tap("ExitCanvas/Board/ButtonExit");
		Assert.True(Logged("PurchaseApiAdapter.exit()"));

		// With the first and third packs taken, day 6 offers the fifth-day pack instead.
		PreferencesManager.continueLaunchDate = 6;
		PreferencesManager.firstDayPack = PreferencesManager.thirdDayPack = true;
		Launch();
		Host.SendMessage("PurchaseController", "OnBackKeyDown", null);
		Assert.False(Find("ExitCanvas/Board/Third").activeSelf);
		Assert.True(Find("ExitCanvas/Board/Fifth").activeSelf);

		// The log is cleared so that the exit call checked below must come from this launch and
		// not from the tap above.
		Host.log.Clear();
		// Once both packs are taken, Back exits at once without showing the canvas.
		PreferencesManager.thirdDayPack = PreferencesManager.fifthDayPack = true;
		Launch();
		Host.SendMessage("PurchaseController", "OnBackKeyDown", null);
		Assert.False(Shown("ExitCanvas"));
		Assert.True(Logged("PurchaseApiAdapter.exit()"));
	}

	[Fact]
	public void OtherMenuButtonsOpenTheirCanvases()
	{
		Launch();
		// Each menu button must open its canvas, and that canvas's Back must close it again.
		foreach (var pair in new[] { ("ButtonBuyCoins", "PurchaseCubeCanvas"), ("ButtonBuyHearts", "PurchaseHeartCanvas"),
			("ButtonBuyPlayer", "PurchasePlayerCanvas"), ("ButtonCapture", "CaptureCanvas") }) {
			Tap("MainCanvas/Board/" + pair.Item1);
			Assert.True(Shown(pair.Item2), pair.Item2);
			Tap(pair.Item2 + "/Board/ButtonBack");
			Assert.False(Shown(pair.Item2), pair.Item2);
		}
		// The capture canvas's back button plays its sound, and it is still playing after the
		// loop.
		Assert.True(Get<AudioSource>("CaptureCanvas/Board/ButtonBack").isPlaying);
	}

	[Fact]
	public void MoreGamesOnPlayCn()
	{
		System.Environment.SetEnvironmentVariable("PURCHASE_PLATFORM", "playcn");
		Launch();
		Tap("MainCanvas/Board/ButtonMoreGame");
		Assert.True(Logged("PurchaseApiAdapter.moreGame()"));
	}

	[Fact]
	public void ItemGuideTwoTapsBuyTheWhiteBowTie()
	{
		// With the free award already taken, the first level's result goes to the shop guide: 108
		// cubes, and Back hidden until the guided purchase is done.
		System.Environment.SetEnvironmentVariable("PURCHASE_PLATFORM", "wostore");
		PreferencesManager.freeAwardFinished = true;
		Play("Level01-1");
		FinishFirstLevel();
		Assert.Equal(108, PreferencesManager.totalCoins);
		Assert.True(Shown("SettingCanvas"));
		Assert.False(Find("SettingCanvas/Board/ButtonBack").activeSelf);
		Tap("SettingCanvas/Board/Guide");
		Assert.Equal("再次点击进行购买", Text("SettingCanvas/Board/Guide/Tips"));
		Assert.Equal("白色领结", Text("SettingCanvas/Board/Content/Shop/Title"));
		// The second guide tap buys the white bow tie for 30, which leaves 108 − 30 = 78, and
		// shows Back again.
		Tap("SettingCanvas/Board/Guide");
		Assert.True(PreferencesManager.IsItemPurchasedDecorate(Decorate.Bowknot1));
		Assert.Equal(108 - 30, PreferencesManager.totalCoins);
		Assert.True(Find("SettingCanvas/Board/ButtonBack").activeSelf);
	}
}
