// The host's part: the scenes that Unity would load from scene files, built in code with the objects, names,
// tags and layers that the game's scripts look up. Public so that the tests load the same scenes.
using System;
using System.Linq;
using Toolkit.Controllers;
using Toolkit.Transforms;
using Toolkit.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds every scene of the game in code. Register hands each scene name to the Host with a
/// builder, and each builder creates objects with the names, tags and layers that the scripts look
/// up. The helpers are layered: Obj makes a GameObject, Ui adds a RectTransform, and Label, Img,
/// Btn, Canvas and Back build on those two.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// X position of each level's End trigger. The three ground platforms are centred at half of it
	/// and made 30 wider, so with 60 they are centred at x 30, 90 wide, and span x -15 to 75.
	/// </summary>
	public const float levelEnd = 60f;

	/// <summary>
	/// Maps each scene name to its builder. The level phases form a chain through their nextScene
	/// argument: Level01-1 leads to Level01-2, then Level02-1, then Level04-1.
	/// </summary>
	public static void Register()
	{
		Host.Register("Main", Main);
		Host.Register("Intro", Intro);
		// isLastPhase is false only here, so Level01-1 is the one phase whose SuccessTrigger is
		// told it is not a last phase.
		Host.Register("Level01-1", () => Level(LayerIndex.Front, "Level01-2", false, false));
		Host.Register("Level01-2", () => Level(LayerIndex.Front, "Level02-1", true, false));
		Host.Register("Level02-1", () => Level(LayerIndex.MiddleAndBack, "Level04-1", true, false));
		// Level04-1 is the only level with a null next scene and with isLastLevel set, which ends
		// the chain.
		Host.Register("Level04-1", () => Level(LayerIndex.BackAndMiddle, null, true, true));
		Host.Register("Vessel", Vessel);
	}

	#region Helpers

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new object's local position at zero under
	/// its parent rather than keeping its world position. A null parent leaves it at the scene
	/// root.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// RectTransform is put first in the component list, so every UI object has one from the start.
	/// The RectTransform casts in Setting and on purchase.content rely on this.
	/// </summary>
	public static GameObject Ui(string name, Transform parent, params Type[] types)
	{
		return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
	}

	/// <summary>
	/// Sets the local position with z at 0 and returns the same object, so calls can be chained
	/// around Obj.
	/// </summary>
	private static GameObject At(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Both helpers return the component rather than the GameObject, so it can be assigned straight
	/// to a script field.
	/// </summary>
	private static Text Label(string name, Transform parent) { return Ui(name, parent, typeof(Text)).GetComponent<Text>(); }
	private static Image Img(string name, Transform parent) { return Ui(name, parent, typeof(Image)).GetComponent<Image>(); }

	/// <summary>
	/// A button is an Image plus a Button, with a child label named Text. The listener is added
	/// only when one is given. Buttons whose behaviour comes from an added component, such as
	/// ButtonJump or ButtonNext, get none here.
	/// </summary>
	private static Button Btn(string name, Transform parent, UnityAction onClick = null)
	{
		var button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		Label("Text", button.transform);
		return button;
	}

	// A canvas with its CanvasVisibility and its board, hidden unless shown.
	public static CanvasVisibility Canvas(string name, bool shown = false)
	{
		// UnityEngine.Canvas is written in full because this static method is also named Canvas.
		var visibility = Ui(name, null, typeof(UnityEngine.Canvas), typeof(CanvasVisibility)).GetComponent<CanvasVisibility>();
		// Program's Shown tests this board's activeSelf. A canvas therefore counts as shown only
		// while its board is active, even though the canvas object itself always exists.
		visibility.board = Ui("Board", visibility.transform);
		visibility.board.SetActive(shown);
		return visibility;
	}

	// A back button: its sound, then the canvas's kept action.
	private static Button Back(CanvasVisibility canvas, Transform parent = null)
	{
		// The button goes on the canvas's board unless a parent is given. It is always named
		// ButtonBack, which is the first name that Program's CloseOffers looks for on a board.
		Button button = Btn("ButtonBack", parent ?? canvas.board.transform, canvas.Back);
		// ButtonBack gets its own AudioSource, added to the same object as the button.
		button.gameObject.AddComponent<ButtonBack>().backAudioSource = button.gameObject.AddComponent<AudioSource>();
		return button;
	}

	/// <summary>
	/// Builds a particle object and returns the transform of what Host.Prefab returns for it, so
	/// fields receive that template. With collider set, the template also carries a child trigger
	/// box 1 by 1.
	/// </summary>
	private static Transform Particles(string name, bool collider = false)
	{
		GameObject go = Obj(name, null, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
		if (collider) Box(Obj("Collider", go.transform), 1, 1, true);
		return Host.Prefab(go).transform;
	}

	/// <summary>
	/// The sprite's name defaults to the object's name when none is given, so Sprite("Halo", t)
	/// makes a sprite named Halo. Player passes Dress names, or fixed names such as hair, instead.
	/// </summary>
	private static SpriteRenderer Sprite(string name, Transform parent, string sprite = null)
	{
		var sr = Obj(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		sr.sprite = new UnityEngine.Sprite { name = sprite ?? name, textureRect = new Rect(0, 0, 100, 100) };
		return sr;
	}

	/// <summary>
	/// The box is centred horizontally and raised by offsetY. Pickups, End, Altar and objective
	/// boxes are triggers, while ground platforms and boards are solid.
	/// </summary>
	private static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float offsetY = 0)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0, offsetY);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Builds an obstacle with an animator, a sprite and audio at x and height 8, plus a separate
	/// Trigger object at the same x and height 0. Trigger is created at the scene root, not under
	/// the obstacle, so its position is not relative to the parent passed in.
	/// </summary>
	private static T Trigger<T>(string name, float x, Transform parent = null) where T : ActiveTrigger
	{
		var trigger = At(Obj(name, parent, typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource)), x, 8).AddComponent<T>();
		trigger.trigger = At(Obj("Trigger", null), x, 0).transform;
		return trigger;
	}

	/// <summary>
	/// The object's name is the product id, and clicks go to OnPurchaseClicked. pack is the canvas
	/// the item belongs to; items on the purchase pages leave it null.
	/// </summary>
	private static ProductItem Product(string id, Transform parent, CanvasVisibility pack = null)
	{
		GameObject go = Ui(id, parent, typeof(Image), typeof(Button));
		var item = go.AddComponent<ProductItem>();
		item.id = id;
		item.priceText = Label("Price", go.transform);
		item.polyPriceText = Label("PolyPrice", go.transform);
		item.packVisibility = pack;
		go.GetComponent<Button>().onClick.AddListener(item.OnPurchaseClicked);
		return item;
	}

	private static Material[] Materials(int count) { return Enumerable.Range(0, count).Select(i => new Material()).ToArray(); }
	/// <summary>
	/// Four colours. Scenery assigns this one array to three fields in a chained assignment, so
	/// those fields share the same array.
	/// </summary>
	private static Color[] Colors() { return new[] { Color.white, new Color(1f, .8f, .6f), new Color(.2f, .2f, .4f), new Color(.6f, .8f, 1f) }; }

	#endregion

	#region Shared parts

	/// <summary>
	/// The four controllers shared by the main menu and every level scene. The Intro builds only
	/// its FadingController of these.
	/// </summary>
	private static void Controllers()
	{
		Obj("FadingController", null, typeof(FadingController));
		Obj("GameController", null, typeof(GameController));
		Obj("PurchaseController", null, typeof(PurchaseController));
		Obj("PackController", null, typeof(PackController));
	}

	// The canvases that the controllers and the shop find in every scene that has them.
	private static void SharedCanvases(bool level)
	{
		// The level flag is passed on, so only level scenes get the objective text on the settings
		// board.
		Setting(level);
		Ui("CoverCanvas", null, typeof(UnityEngine.Canvas));
		// CollectCanvas is the one shared canvas whose board starts shown.
		Canvas("CollectCanvas", true);
		Back(Canvas("PackHeartAwardCanvas"));
		CanvasVisibility freeAward = Canvas("PackFreeAwardCanvas");
		// The free-award button closes its canvas through the canvas's Back listener and also
		// carries ButtonFreeAward. Because it is named ButtonFreeAward, CloseOffers taps the
		// separate ButtonBack built next instead.
		Btn("ButtonFreeAward", freeAward.board.transform, freeAward.Back).gameObject.AddComponent<ButtonFreeAward>();
		Back(freeAward);

		CanvasVisibility coins = Canvas("PackCoinsCanvas");
		Product("cubes3", coins.board.transform, coins);
		// The coin pack's Tips label carries CheckCoins.
		Label("Tips", coins.board.transform).gameObject.AddComponent<CheckCoins>();
		Back(coins);
		CanvasVisibility hearts = Canvas("PackHeartsCanvas");
		Product("hearts3", hearts.board.transform, hearts);
		Back(hearts);
		// Super and MicroCubes share one layout. The product id is the enum name, so
		// PurchasePack.PurchasePackSuper gives PurchasePackSuper, and the canvas name is picked
		// from the two values.
		foreach (PurchasePack pack in new[] { PurchasePack.PurchasePackSuper, PurchasePack.PurchasePackMicroCubes }) {
			CanvasVisibility canvas = Canvas(pack == PurchasePack.PurchasePackSuper ? "PackSuperCanvas" : "PackMicroCubesCanvas");
			Product(pack.ToString(), canvas.board.transform, canvas);
			// PackPoly gets three labels: the button text and two price objects.
			var poly = Ui("PackPoly", canvas.board.transform).AddComponent<PackPoly>();
			poly.buttonText = Label("ButtonText", poly.transform);
			poly.clearPrice = Label("ClearPrice", poly.transform).gameObject;
			poly.polyPrice = Label("PolyPrice", poly.transform).gameObject;
			Back(canvas);
		}

		CanvasVisibility equip = Canvas("PackEquipCanvas");
		var packEquip = Ui("Pack", equip.board.transform).AddComponent<CanvasPackEquip>();
		// Each equipment item is a Product under the Pack object, with the equip canvas as its
		// pack. The ten fields of CanvasPackEquip take the items' transforms.
		Func<string, Transform> item = id => Product(id, packEquip.transform, equip).transform;
		packEquip.crown = item("Crown");
		packEquip.napoleon = item("Napoleon");
		packEquip.aura = item("Aura");
		packEquip.devil = item("Devil");
		packEquip.respirator = item("Respirator");
		packEquip.flare = item("Flare");
		packEquip.angel = item("Angel");
		packEquip.bag = item("Bag");
		packEquip.dragon = item("Dragon");
		packEquip.wings = item("Wings");
		// PackTips is told which pack it describes, here the equipment pack.
		Label("Tips", equip.board.transform).gameObject.AddComponent<PackTips>().packType = PackType.PackTypeEquip;
		Back(equip);

		CanvasVisibility player = Canvas("PackPlayerCanvas");
		var packPlayer = Ui("Pack", player.board.transform).AddComponent<CanvasPackPlayer>();
		// Yak and Pumpkin are plain UI objects, while Dog and Ghost are Products. This matches the
		// player page in Main, where Dog and Ghost are flagged rmbItem and Yak and Pumpkin have
		// cube prices.
		packPlayer.yak = Ui("Yak", packPlayer.transform).transform;
		packPlayer.pumpkin = Ui("Pumpkin", packPlayer.transform).transform;
		packPlayer.dog = Product("Dog", packPlayer.transform, player).transform;
		packPlayer.ghost = Product("Ghost", packPlayer.transform, player).transform;
		Label("Tips", player.board.transform).gameObject.AddComponent<PackTips>().packType = PackType.PackTypePlayer;
		Back(player);

		CanvasVisibility cube = Canvas("PurchaseCubeCanvas");
		var purchase = Ui("Purchase", cube.board.transform).AddComponent<CanvasPurchase>();
		// The content is sized to 400 by 100 through a RectTransform cast, which holds because Ui
		// gave the object a RectTransform.
		purchase.content = Ui("Content", purchase.transform).transform;
		((RectTransform)purchase.content).sizeDelta = new Vector2(400, 100);
		// The Super product is a Host.Prefab template. MicroCubes and cubes1 to cubes3 are live
		// children of the content.
		purchase.productSuperPrefab = Host.Prefab(Product("PurchasePackSuper", null).gameObject).transform;
		purchase.productMicroCubesTransfrom = Product("PurchasePackMicroCubes", purchase.content).transform;
		foreach (string id in new[] { "cubes1", "cubes2", "cubes3" }) Product(id, purchase.content);
		Back(cube);
		CanvasVisibility heart = Canvas("PurchaseHeartCanvas");
		// The heart products have no pack canvas.
		foreach (string id in new[] { "hearts1", "hearts2", "hearts3" }) Product(id, heart.board.transform);
		Back(heart);

		CanvasVisibility exit = Canvas("ExitCanvas");
		// ExitCanvas sits on the board itself. Its Third and Fifth children and its text label are
		// wired to it, and ButtonExit calls its Exit.
		var exitCanvas = exit.board.AddComponent<ExitCanvas>();
		exitCanvas.text = Label("Text", exit.board.transform);
		exitCanvas.third = Ui("Third", exit.board.transform).transform;
		exitCanvas.fifth = Ui("Fifth", exit.board.transform).transform;
		Btn("ButtonExit", exit.board.transform, exitCanvas.Exit);
		Back(exit);
	}

	// The settings canvas: tab 0 the settings page with the collection, tab 1 the shop page of hats, decorations and
	// shoes. The tabs share a toggle group; each shows its page.
	private static void Setting(bool level)
	{
		CanvasVisibility visibility = Canvas("SettingCanvas");
		var setting = visibility.gameObject.AddComponent<CanvasSetting>();
		Transform board = visibility.board.transform;
		// The toggle group on the board keeps the two tabs exclusive. Each tab's onValueChanged
		// feeds its own page's SetActive, so switching a tab on shows its page and switching it
		// off hides it.
		var group = visibility.board.AddComponent<ToggleGroup>();
		GameObject[] pages = { Ui("Settings", board), Ui("Content", board) };
		setting.tabs = new[] { "TabSetting", "TabShop" }.Select((n, i) => {
			var tab = Ui(n, board, typeof(Toggle)).GetComponent<Toggle>();
			tab.group = group;
			// Both pages start hidden and are shown only through the tab listeners. Tab 0 is
			// switched on after all tabs exist.
			pages[i].SetActive(false);
			tab.onValueChanged.AddListener(pages[i].SetActive);
			return tab;
		}).ToArray();
		setting.tabs[0].isOn = true;
		setting.back = Back(visibility).gameObject;
		// Builds three collection buttons, Collect1 to Collect3, which unlock at 3, 6 and 10. The
		// index is the position plus one, so the second entry gets index 2 and unlockCount 6.
		setting.buttonCollects = new[] { 3, 6, 10 }.Select((count, i) => {
			var collect = Ui("Collect" + (i + 1), pages[0].transform, typeof(Image), typeof(Button)).AddComponent<ButtonCollect>();
			Img("Lock", collect.transform);
			Label("Count", collect.transform);
			collect.index = i + 1;
			collect.unlockCount = count;
			// Each button's template has the same name as the button and carries TouchCollect.
			collect.collectPrefab = Host.Prefab(Ui("Collect" + (i + 1), null, typeof(Image), typeof(TouchCollect))).transform;
			return collect;
		}).ToArray();
		// Only the level scenes get the objective text, with its Coins and Description labels.
		if (level) {
			var objective = Ui("Objective", board).AddComponent<TextObjective>();
			objective.coinsText = Label("Coins", objective.transform);
			objective.descriptionText = Label("Description", objective.transform);
		}

		// The shop page holds audio, equip sounds, a scroll view, the up and down scroll arrows
		// and the item label texts.
		GameObject shop = Ui("Shop", pages[1].transform, typeof(AudioSource), typeof(EquipAudio), typeof(ScrollRect));
		shop.GetComponent<EquipAudio>().equipClip = new AudioClip { name = "equip" };
		shop.GetComponent<EquipAudio>().unequipClip = new AudioClip { name = "unequip" };
		setting.content = (RectTransform)Ui("List", shop.transform).transform;
		// The ScrollRect scrolls the same List RectTransform that CanvasSetting holds as content.
		shop.GetComponent<ScrollRect>().content = setting.content;
		var scroll = shop.AddComponent<ScrollLabel>();
		scroll.up = Img("Up", shop.transform);
		scroll.down = Img("Down", shop.transform);
		var label = shop.AddComponent<LabelItem>();
		label.textTitle = Label("Title", shop.transform);
		label.textSubtitle = Label("Subtitle", shop.transform);
		label.textDescription = Label("Description", shop.transform);
		// Three lists under the content, one each for hats, decorations and feet.
		Transform hats = Ui("Hats", setting.content).transform, bodies = Ui("Decorates", setting.content).transform, feet = Ui("Feet", setting.content).transform;
		foreach (Hat hat in new[] { Hat.Robin, Hat.Crown, Hat.Napoleon, Hat.Aura }) {
			// Among the hats, only Robin has a price, 50 cubes. Crown, Napoleon and Aura get 0 and
			// so become rmbItem entries. Bowknot1 at 30 and Armour at 40 play the same part in the
			// other two lists.
			ShopItem<ButtonItemHat>(hat.ToString(), hats, hat == Hat.Robin ? 50 : 0).hatType = hat;
		}
		foreach (Decorate decorate in new[] { Decorate.Bowknot1, Decorate.Angel, Decorate.Bag, Decorate.Devil, Decorate.Dragon, Decorate.Flare, Decorate.Respirator }) {
			ShopItem<ButtonItemBody>(decorate.ToString(), bodies, decorate == Decorate.Bowknot1 ? 30 : 0).decorateType = decorate;
		}
		foreach (Foot foot in new[] { Foot.Wings, Foot.Armour }) {
			ShopItem<ButtonItemFoot>(foot.ToString(), feet, foot == Foot.Armour ? 40 : 0).footType = foot;
		}

		// The guide starts hidden. Program's CloseOffers taps it twice when it is active.
		setting.guide = Ui("Guide", board, typeof(Image));
		setting.guide.SetActive(false);
		var guide = setting.guide.AddComponent<ButtonItemGuide>();
		guide.tips = Label("Tips", setting.guide.transform);
		// The guide points at the Bowknot1 item. The lookup relies on items being named after
		// their enum values and on the decorations list having been filled above.
		guide.buttonItem = bodies.Find("Bowknot1").GetComponent<ButtonItem>();
	}

	// A shop item: priced in cubes, or a paid product when the price is 0.
	private static T ShopItem<T>(string name, Transform parent, int price) where T : ButtonItem
	{
		GameObject go = Ui(name, parent, typeof(Image));
		var item = go.AddComponent<T>();
		// A price of 0 is the only thing that marks a paid product. Hat.Crown with 0 gets rmbItem
		// true, while Hat.Robin with 50 gets rmbItem false and price 50.
		item.rmbItem = price == 0;
		item.price = price;
		item.borderImage = Img("Border", go.transform);
		item.selectingImage = Img("Selecting", go.transform);
		// The price label also carries an Outline component.
		item.priceText = Ui("Price", go.transform, typeof(Text), typeof(Outline)).GetComponent<Text>();
		item.normalSelectingImage = new UnityEngine.Sprite { name = "normal" };
		item.purchaseSelectingImage = new UnityEngine.Sprite { name = "purchase" };
		return item;
	}

	/// <summary>
	/// The rig carries the shake, animator and zoom. The camera is its child at z -10, tagged
	/// MainCamera (the tag Unity's Camera.main looks for), with a white background and Grayscale
	/// disabled at the start.
	/// </summary>
	private static Camera MainCamera(Transform parent = null)
	{
		GameObject rig = Obj("CameraRig", parent, typeof(CameraShake), typeof(Animator), typeof(CameraZoom));
		GameObject camera = Obj("Main Camera", rig.transform, typeof(Camera), typeof(Grayscale));
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.GetComponent<Grayscale>().enabled = false;
		camera.GetComponent<Camera>().backgroundColor = Color.white;
		return camera.GetComponent<Camera>();
	}

	#endregion

	#region Main

	public static void Main()
	{
		// The main menu scene: its own MainController, then the shared controllers, camera and
		// canvases, then MainCanvas, shown from the start.
		Obj("MainController", null, typeof(MainController));
		Controllers();
		MainCamera();
		SharedCanvases(false);

		CanvasVisibility mainVisibility = Canvas("MainCanvas", true);
		var main = mainVisibility.gameObject.AddComponent<CanvasMain>();
		Transform board = mainVisibility.board.transform;
		main.logo = Img("Logo", board).transform;
		main.circle = Img("Circle", board).transform;
		main.superButton = Btn("ButtonPack", board).transform;
		// The pack button opens the Super pack through ButtonPack.
		main.superButton.gameObject.AddComponent<ButtonPack>().purchasePack = PurchasePack.PurchasePackSuper;
		// These four lambdas call MainController.Instance() when clicked, not when built, so the
		// instance only has to exist by the first tap.
		Btn("ButtonPlay", board, () => MainController.Instance().Play());
		Btn("ButtonSettings", board, () => MainController.Instance().Settings());
		Btn("ButtonBox", board, () => MainController.Instance().Box());
		Btn("ButtonPlayer", board, () => MainController.Instance().Player());
		// These buttons get no listener; their behaviour comes from the component added to each.
		Btn("ButtonBuyCoins", board).gameObject.AddComponent<ButtonBuyCoins>();
		Btn("ButtonBuyHearts", board).gameObject.AddComponent<ButtonBuyHearts>();
		Btn("ButtonBuyPlayer", board).gameObject.AddComponent<ButtonBuyPlayer>();
		Btn("ButtonCapture", board).gameObject.AddComponent<ButtonCapture>();
		Btn("ButtonMoreGame", board).gameObject.AddComponent<ButtonMoreGame>();
		// Program reads the LabelHeart/Count and LabelHeart/Time labels on the main menu.
		var heart = Ui("LabelHeart", board).AddComponent<LabelHeart>();
		heart.countText = Label("Count", heart.transform);
		heart.timeText = Label("Time", heart.transform);
		var info = Ui("LabelInfo", board).AddComponent<LabelInfo>();
		info.countText = Label("Count", info.transform);
		info.nameText = Label("Name", info.transform);
		Label("TextBoxCoins", board).gameObject.AddComponent<TextBoxCoins>();
		var random = Ui("Players", board).AddComponent<RandomImage>();
		// RandomImage is given the two player images, Ball and Dog.
		random.players = new[] { Img("Ball", random.transform).transform, Img("Dog", random.transform).transform };
		GameObject preview = Ui("PlayerPreview", board);
		// Each preview part's sprite is named through Dress: DecorateFront gives decorate_front,
		// and Eye gives eye.
		foreach (string part in new[] { "Body", "Eye", "Ear", "Hat", "DecorateFront", "DecorateBack", "Foot" }) {
			Img(part, preview.transform).sprite = new UnityEngine.Sprite { name = Dress(part) };
		}
		var previewDress = preview.AddComponent<PlayerDress>();
		previewDress.hair1 = Img("Hair1", preview.transform).gameObject;
		previewDress.hair2 = Img("Hair2", preview.transform).gameObject;
		var bubble = Ui("Bubble", board).AddComponent<PlayerBubble>();
		bubble.text = Label("Text", bubble.transform);
		// The two strings the bubble is given to show.
		bubble.strings = new[] { "嗨!", "来玩吧!" };

		CanvasVisibility purchasePlayer = Canvas("PurchasePlayerCanvas");
		Transform players = Ui("Players", purchasePlayer.board.transform, typeof(AudioSource)).transform;
		// Normal has price 0 and no rmbItem flag. Yak costs 80 and Pumpkin 120. Dog and Ghost are
		// flagged rmbItem with price 0.
		foreach (PlayerType type in new[] { PlayerType.Normal, PlayerType.Yak, PlayerType.Pumpkin, PlayerType.Dog, PlayerType.Ghost }) {
			GameObject go = Ui(type.ToString(), players, typeof(Image));
			var item = go.AddComponent<PlayerItem>();
			item.playerType = type;
			item.rmbItem = type == PlayerType.Dog || type == PlayerType.Ghost;
			item.price = type == PlayerType.Yak ? 80 : type == PlayerType.Pumpkin ? 120 : 0;
			item.coverImage = Img("Cover", go.transform);
			item.selectingImage = Img("Selecting", go.transform);
			item.titleText = Label("Title", go.transform);
			item.countText = Label("Count", go.transform);
			item.priceText = Label("Price", go.transform);
		}
		Back(purchasePlayer);

		CanvasVisibility capture = Canvas("CaptureCanvas");
		Back(capture);

		CanvasVisibility packReward = Canvas("PackRewardCanvas");
		var reward = Ui("Pack", packReward.board.transform).AddComponent<CanvasPackReward>();
		reward.first = Ui("First", reward.transform).transform;
		reward.third = Ui("Third", reward.transform).transform;
		reward.fifth = Ui("Fifth", reward.transform).transform;
		// ButtonGet calls reward.GetPack and then packReward.Back, in the order the listeners were
		// added. This board has no ButtonBack or ButtonClose, so CloseOffers taps ButtonGet and
		// reports the pack as taken.
		Btn("ButtonGet", packReward.board.transform, reward.GetPack).onClick.AddListener(packReward.Back);

		CanvasVisibility rewardVisibility = Canvas("RewardCanvas");
		var rewardCanvas = rewardVisibility.gameObject.AddComponent<RewardCanvas>();
		rewardCanvas.unpausedSnapshot = new UnityEngine.Audio.AudioMixerSnapshot();
		rewardCanvas.pausedSnapshot = new UnityEngine.Audio.AudioMixerSnapshot();
		// Seven day icons, Day1 to Day7. Each starts with its white border and selection image
		// disabled, leaving the yellow border and cover enabled.
		rewardCanvas.iconLabels = Enumerable.Range(1, 7).Select(day => {
			var icon = Ui("Day" + day, rewardVisibility.board.transform).AddComponent<IconLabel>();
			icon.yellowBorderImage = Img("Yellow", icon.transform);
			icon.whiteBorderImage = Img("White", icon.transform);
			icon.coverImage = Img("Cover", icon.transform);
			icon.selectingImage = Img("Selecting", icon.transform);
			icon.whiteBorderImage.enabled = icon.selectingImage.enabled = false;
			return icon;
		}).ToArray();
		// RewardCanvas closes through ButtonClose, the second name CloseOffers tries.
		Btn("ButtonClose", rewardVisibility.board.transform, rewardVisibility.Back);
	}

	#endregion

	#region Intro

	public static void Intro()
	{
		// The intro builds only what its animation needs: no GameController and no shared
		// canvases.
		Obj("IntroController", null, typeof(IntroController));
		Obj("FadingController", null, typeof(FadingController));
		Camera camera = MainCamera();
		GameObject canvas = Ui("IntroCanvas", null, typeof(UnityEngine.Canvas), typeof(Animator));
		// Program sends the Finish message to this IntroGround object when the intro's animation
		// ends.
		GameObject ground = Obj("IntroGround", null, typeof(Animator));
		var diamond = Obj("Diamond", ground.transform).AddComponent<DiamondParticle>();
		diamond.diamondParticle = Obj("Particle", diamond.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		GameObject trees = Obj("Trees", ground.transform, typeof(TriggerAnimation));
		Obj("Tree", trees.transform, typeof(Animator));
		var intro = ground.AddComponent<IntroGround>();
		intro.introCanvasAnimator = canvas.GetComponent<Animator>();
		// GetComponentInParent starts at the camera and climbs upward, so it reaches the Animator
		// on CameraRig, since the camera object has none.
		intro.cameraZoomAnimator = camera.GetComponentInParent<Animator>();
		intro.triggers = new[] { trees.GetComponent<TriggerAnimation>() };
	}

	#endregion

	#region Levels

	// A level phase: the common parts, then a course of cubes, a blue crystal, what the level holds and its end.
	public static void Level(LayerIndex layerIndex, string nextScene, bool isLastPhase, bool isLastLevel)
	{
		// Reads the active scene's name to pick the extras, so one builder serves all four phases.
		// It depends on the Host having made the scene active before calling it.
		string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		Transform ground = LevelCommon(layerIndex);

		// Three visible cubes at x 8, 10 and 12 (8 + 2i), then a hidden cube at 14. Each phase
		// therefore holds four cubes, one of them hidden.
		for (int i = 0; i < 3; i++) Coin(ground, 8 + 2 * i, false);
		Coin(ground, 14, true);
		// The blue crystal at x 18 gets index 1 only in Level01-2, and 0 in every other phase.
		Pickup<CrystalPickup>("Crystal", ground, 18).index = scene == "Level01-2" ? 1 : 0;

		// The altar sits at x 40, with its crystal vessel two units further on at x 42.
		if (scene == "Level01-2") Altar(ground, 40);
		if (scene == "Level02-1") {
			// The thorns at x 30 carry DeathCheck on a trigger box. The ThornsObjective box above
			// them is 6 high and centred at y 3, so it spans y 0 to 6, and it counts the Thorns
			// objective. Program jumps between x 26 and 27, ahead of both.
			At(Obj("Thorns", ground, typeof(DeathCheck)), 30, 0.5f).AddComponent<BoxCollider2D>().isTrigger = true;
			var over = At(Obj("ThornsObjective", ground), 30, 3f);
			Box(over, 1, 6, true);
			over.AddComponent<ObjectiveTrigger>().obstacleType = ObstacleType.Thorns;
			// The red crystal is at x 44, and a jump point with a trigger box is at x 50.
			Pickup<DiamondPickup>("RedCrystal", ground, 44);
			At(Obj("JumpPoint", ground, typeof(SpriteRenderer)), 50, 2.5f).AddComponent<BoxCollider2D>().isTrigger = true;
			// JumpPointTrigger is added by finding, by name, the object built on the line above.
			ground.Find("JumpPoint").gameObject.AddComponent<JumpPointTrigger>();
			// Obstacles and scenery are built only in Level02-1.
			Obstacles(ground);
			Scenery(ground);
		}
		if (scene == "Level04-1") {
			// A solid board on the Platform-Back layer at x 10, 2 wide, so spanning x 9 to 11.
			var board = At(Obj("Board", ground), 10, -0.25f);
			board.layer = LayerMask.NameToLayer("Platform-Back");
			Box(board, 2, 0.5f, false);
			board.AddComponent<PlatformBoard>();
			// The moving platform's Trigger stands at x 48, while the platform itself is moved to
			// x 44 and given a solid 4 by 0.5 box.
			var moving = Trigger<ActiveTriggerMovingPlatform>("MovingPlatform", 48, ground);
			moving.transform.localPosition = new Vector3(44, -0.25f, 0);
			Box(moving.gameObject, 4, 0.5f, false);
		}

		// The End's trigger box is 4 high and centred at y 1, so it spans y -1 to 3. Its
		// SuccessTrigger receives the chain values passed in from Register.
		var end = At(Obj("End", ground), levelEnd, 1);
		Box(end, 1, 4, true);
		var success = end.AddComponent<SuccessTrigger>();
		success.nextScene = nextScene;
		success.isLastPhase = isLastPhase;
		success.isLastLevel = isLastLevel;
		LevelCanvases();
	}

	// The Vessel: where a level whose red crystal was collected completes and the new red crystal shows.
	public static void Vessel()
	{
		// The Vessel is built on the front layer, with the same common parts as a level.
		Transform ground = LevelCommon(LayerIndex.Front);
		// The diamond vessel stands at x 12, and its trigger at x 10, just before it, holds a
		// reference to it.
		var vessel = At(Obj("VesselsDiamond", ground), 12, 3).AddComponent<VesselsDiamond>();
		// The array holds each slot's Diamond child, not the slot itself.
		vessel.diamonds = Enumerable.Range(0, 3).Select(i => Slot(vessel.transform, "Diamond", i)).ToArray();
		var trigger = At(Obj("VesselTrigger", ground), 10, 1);
		Box(trigger, 1, 4, true);
		trigger.AddComponent<VesselTrigger>().vesselsDiamond = vessel;
		LevelCanvases();
	}

	// A slot of a vessel: its animator, its gem (hidden until collected) and the particles that play when it shows.
	private static Transform Slot(Transform vessel, string name, int i)
	{
		// Each slot is placed at an x equal to its index, so Slot2 sits 2 units right of the
		// vessel. Its sprite is on the Item-Front sorting layer.
		GameObject slot = At(Obj("Slot" + i, vessel, typeof(Animator)), i, 0);
		slot.AddComponent<SpriteRenderer>().sortingLayerName = "Item-Front";
		// Each slot's Creator child gets a ParticleGem template.
		Obj("Creator", slot.transform).AddComponent<ParticleCreator>().particlePrefab = Particles("ParticleGem");
		return Obj(name, slot.transform, typeof(SpriteRenderer)).transform;
	}

	private static void Altar(Transform ground, float x)
	{
		var vessel = At(Obj("VesselsCrystal", ground), x + 2, 3).AddComponent<VesselsCrystal>();
		vessel.crystals = Enumerable.Range(0, 3).Select(i => Slot(vessel.transform, "Crystal", i)).ToArray();
		// One Glow is made per crystal, under that crystal's parent, which is its slot. Each slot
		// therefore holds its gem and its glow side by side, and animations[i] matches
		// crystals[i].
		vessel.animations = vessel.crystals.Select(c => Obj("Glow", c.parent, typeof(Animator), typeof(TriggerAnimation)).GetComponent<TriggerAnimation>()).ToArray();
		var altar = At(Obj("Altar", ground), x, 1);
		Box(altar, 1, 4, true);
		altar.AddComponent<CrystalTrigger>().vesselsCrystal = vessel;
	}

	/// <summary>
	/// A pickup is a 0.6 square trigger with a sprite, audio, a particle child and a Halo sprite
	/// child, placed by default at y 0.5.
	/// </summary>
	private static T Pickup<T>(string name, Transform ground, float x, float y = 0.5f) where T : MonoBehaviour
	{
		GameObject go = At(Obj(name, ground, typeof(SpriteRenderer), typeof(AudioSource)), x, y);
		Box(go, 0.6f, 0.6f, true);
		Obj("Particle", go.transform, typeof(ParticleSystem));
		var pickup = go.AddComponent<T>();
		SpriteRenderer halo = Sprite("Halo", go.transform);
		// The halo is set by reflection on a public field named halo. Each pickup type used here
		// must declare one, otherwise GetField returns null and SetValue throws.
		typeof(T).GetField("halo").SetValue(pickup, halo);
		return pickup;
	}

	private static void Coin(Transform ground, float x, bool hidden)
	{
		// Visible cubes are named Cube and hidden ones HiddenCube. A hidden cube has
		// defaultInvisible set, and every cube gets range 3 and one clip.
		var coin = Pickup<CoinPickup>(hidden ? "HiddenCube" : "Cube", ground, x);
		coin.clips = new[] { new AudioClip() };
		coin.defaultInvisible = hidden;
		coin.range = 3;
	}

	// What every level scene holds: controllers, camera, canvases, the ground on three layers and the player.
	private static Transform LevelCommon(LayerIndex layerIndex)
	{
		Controllers();
		// GameController is found by name right after Controllers creates it, so the scene's layer
		// index can be set on it.
		GameObject.Find("GameController").GetComponent<GameController>().layerIndex = layerIndex;
		Obj("ProgressController", null, typeof(ProgressController));
		Obj("ResultController", null, typeof(ResultController)).GetComponent<ResultController>().resultSnapshot = new UnityEngine.Audio.AudioMixerSnapshot();
		var pause = Obj("PauseController", null, typeof(PauseController)).GetComponent<PauseController>();
		pause.pausedSnapshot = new UnityEngine.Audio.AudioMixerSnapshot();
		pause.unpausedSnapshot = new UnityEngine.Audio.AudioMixerSnapshot();
		// Every level scene receives the same objective table from Objectives.
		Obj("ObjectivesController", null, typeof(ObjectivesController)).GetComponent<ObjectivesController>().objectivesDatas = Objectives();
		Camera camera = MainCamera();
		// CameraFollow and UICamera are added to the camera object, not to its rig.
		camera.gameObject.AddComponent<CameraFollow>();
		camera.gameObject.AddComponent<UICamera>();

		Transform ground = Obj("Ground", null).transform;
		ground.gameObject.tag = "Ground";
		// Builds one platform per layer name, each at x 30 and y -0.5 with a box 1 high, so its
		// top lies at y 0. With levelEnd at 60 each box is 90 wide.
		foreach (string layer in new[] { "Platform-Front", "Platform-Middle", "Platform-Back" }) {
			GameObject platform = At(Obj(layer, ground), levelEnd / 2, -0.5f);
			platform.layer = LayerMask.NameToLayer(layer);
			Box(platform, levelEnd + 30, 1, false);
		}
		// The player is built last, under the ground.
		Player(ground);
		return ground;
	}

	private static void Player(Transform ground)
	{
		GameObject player = Obj("Player", ground, typeof(Rigidbody2D), typeof(Animator));
		player.tag = Tags.kPlayer;
		player.layer = Layers.kPlayerFrontLayer;
		// The solid box and the Body trigger are both 0.8 square and raised by 0.4, so each spans
		// y 0 to 0.8 above the player's origin.
		Box(player, 0.8f, 0.8f, false, 0.4f);
		GameObject body = Obj("Body", player.transform);
		body.tag = Tags.kBody;
		// The Body child takes the same layer as the player.
		body.layer = player.layer;
		Box(body, 0.8f, 0.8f, true, 0.4f);
		Transform groundCheck = Obj("GroundCheck", player.transform).transform;
		// The camera target sits 1 unit above the player's origin.
		At(Obj("CameraTarget", player.transform), 0, 1);

		Transform front = Obj("Front", player.transform).transform, back = Obj("Back", player.transform).transform;
		// Seven front parts are named through Dress, so DecorateFront becomes decorate_front. The
		// back part is set directly to decorate_back, the same name Dress gives for DecorateBack.
		foreach (string part in new[] { "Body", "Eye", "Ear", "Death", "Hat", "DecorateFront", "Foot" }) Sprite(part, front, Dress(part));
		Sprite("DecorateBack", back, "decorate_back");
		var dress = player.AddComponent<PlayerDress>();
		// Both hair objects use a sprite named hair and are handed to PlayerDress.
		dress.hair1 = Sprite("Hair1", front, "hair").gameObject;
		dress.hair2 = Sprite("Hair2", front, "hair").gameObject;

		var movement = player.AddComponent<PlayerMovement>();
		movement.groundCheck = groundCheck;
		var effects = player.AddComponent<PlayerEffects>();
		effects.runningAudioSource = player.AddComponent<AudioSource>();
		effects.landingAudioSource = player.AddComponent<AudioSource>();
		effects.controlAudioSource = player.AddComponent<AudioSource>();
		effects.particleRunPrefab = Particles("ParticleRun");
		effects.particleLandPrefab = Particles("ParticleLand");
		effects.particleJumpPrefab = Particles("ParticleJump");
		effects.particleTransPrefab = Particles("ParticleTrans");
		AudioClip[] clips = { new AudioClip() };
		// Chained assignment gives these fields the same reference: one clips array is shared by
		// three fields, and one clip by three more.
		effects.footstepClips = effects.jumppingClips = effects.deathClips = clips;
		effects.slidedownClip = effects.landingLightClip = effects.landingHardClip = new AudioClip();
		effects.transportGoFrontClip = effects.transportGoBackClip = new AudioClip();
		// The effects use the Front parts as the first layer and the Back parts as the second.
		effects.firstLayer = front;
		effects.secondLayer = back;
		// PlayerControl gets only the Body trigger collider, not the player's solid box.
		player.AddComponent<PlayerControl>().bodyColliders = new Collider2D[] { body.GetComponent<Collider2D>() };
		player.AddComponent<PlayerDeath>();
	}

	// The name of a dress part's sprite: what PlayerDress looks up in the Resources folders.
	public static string Dress(string part) { return part.StartsWith("Decorate") ? "decorate_" + part.Substring(8).ToLowerInvariant() : part.ToLowerInvariant(); }

	// The canvases of a level, built after its content so that the HUD starts after the pickups.
	private static void LevelCanvases()
	{
		// The level's shared canvases are built with the objective text included.
		SharedCanvases(true);
		// IngameCanvas is shown from the start.
		CanvasVisibility ingame = Canvas("IngameCanvas", true);
		var canvas = ingame.gameObject.AddComponent<CanvasIngame>();
		Transform board = ingame.board.transform;
		// The jump button is named ButtonJump, the object that Program presses and releases near
		// the thorns.
		canvas.buttonJump = Btn("ButtonJump", board);
		canvas.buttonJump.gameObject.AddComponent<ButtonJump>();
		canvas.buttonTrans = Btn("ButtonTransport", board);
		canvas.buttonTrans.gameObject.AddComponent<ButtonTransport>();
		canvas.imageJump = Img("ImageJump", board);
		canvas.imageTrans = Img("ImageTransport", board);
		Btn("ButtonPause", board).gameObject.AddComponent<ButtonPause>();
		GameObject lives = Ui("PanelLives", board, typeof(PanelLives));
		// Three lives, Life0 to Life2, then three crystal toggles and the red crystal toggle.
		for (int i = 0; i < 3; i++) Img("Life" + i, lives.transform);
		GameObject crystals = Ui("PanelCrystal", board, typeof(PanelCurrentCrystal));
		for (int i = 0; i < 3; i++) Ui("Crystal" + i, crystals.transform, typeof(Toggle));
		Ui("PanelDiamond", board, typeof(Toggle), typeof(PanelCurrentDiamond));
		Label("TextBoxCoins", board).gameObject.AddComponent<TextBoxCoins>();

		CanvasVisibility countdownVisibility = Canvas("CountdownCanvas");
		countdownVisibility.gameObject.AddComponent<CanvasCountdown>().countdownText = Label("Count", countdownVisibility.board.transform);

		CanvasVisibility continueVisibility = Canvas("ContinueCanvas");
		var canvasContinue = continueVisibility.gameObject.AddComponent<CanvasContinue>();
		Transform continueBoard = continueVisibility.board.transform;
		canvasContinue.timerImage = Img("Timer", continueBoard);
		canvasContinue.fingerImage = Img("Finger", continueBoard);
		// The continue canvas's finger image and tip text start disabled.
		canvasContinue.fingerImage.enabled = false;
		canvasContinue.tipText = Label("Tip", continueBoard);
		canvasContinue.tipText.enabled = false;
		Btn("ButtonContinue", continueBoard).gameObject.AddComponent<ButtonContinue>();
		canvasContinue.noButton = Btn("ButtonNo", continueBoard).transform;
		canvasContinue.noButton.gameObject.AddComponent<ButtonNo>();

		CanvasVisibility challenge = Canvas("PackChallengeAwardCanvas");
		// Like the free award, the challenge award button closes its canvas through Back, and the
		// canvas also has a separate ButtonBack.
		Btn("ButtonChallengeAward", challenge.board.transform, challenge.Back).gameObject.AddComponent<ButtonChallengeAward>();
		Back(challenge);

		// ResultCanvas starts hidden. Program polls its board to know when a level has ended.
		CanvasVisibility resultVisibility = Canvas("ResultCanvas");
		var result = resultVisibility.gameObject.AddComponent<CanvasResult>();
		Transform resultBoard = resultVisibility.board.transform;
		result.title = Label("Title", resultBoard);
		result.background = Img("Background", resultBoard);
		result.resultAudio = resultVisibility.gameObject.AddComponent<AudioSource>();
		result.passAudio = new AudioClip { name = "pass" };
		result.loseAudio = new AudioClip { name = "lose" };
		Button next = Btn("ButtonNext", resultBoard);
		next.gameObject.AddComponent<ButtonNext>();
		Button replay = Btn("ButtonReplay", resultBoard);
		replay.gameObject.AddComponent<ButtonReplay>();
		Button settings = Btn("ButtonSettings", resultBoard);
		settings.gameObject.AddComponent<ButtonSettings>();
		// The result buttons are kept in the order next, replay, settings.
		result.buttons = new[] { next, replay, settings };
		GameObject diamond = Ui("PanelDiamond", resultBoard, typeof(Toggle), typeof(PanelDiamond));
		// The result's diamond image starts inactive.
		Img("Diamond", diamond.transform).gameObject.SetActive(false);
		GameObject objective = Ui("PanelObjective", resultBoard, typeof(Animator));
		var panel = objective.AddComponent<PanelObjective>();
		// Three objective icons, Icon0 to Icon2, each with an Image and an Animator.
		panel.icons = Enumerable.Range(0, 3).Select(i => Ui("Icon" + i, objective.transform, typeof(Image), typeof(Animator)).GetComponent<Image>()).ToArray();
		panel.titleText = Label("Title", objective.transform);
		panel.coinsText = Label("Coins", objective.transform);
		panel.descriptionText = Label("Description", objective.transform);
		panel.coinParticlePrefab = Particles("ParticleCoin");
		// Program reads this TextResultCoins label and the objective's Description label.
		Label("TextResultCoins", resultBoard).gameObject.AddComponent<TextResultCoins>();
	}

	// The objectives of each world, three a world, in the order they are met.
	public static ObjectivesData[] Objectives()
	{
		// Every objective has a single target and rewards 100 cubes. The hat is Hat.None
		// everywhere except DressHat, whose value is Hat.Robin cast to int and whose hat is Robin.
		Func<ObjectiveType, int, Hat, Objective> make = (type, value, hat) => new Objective {
			objectiveType = type,
			targets = new[] { new Target { value = value, hat = hat } },
			rewardCoins = 100
		};
		Func<Objective[], ObjectivesData> world = objectives => new ObjectivesData { objectives = objectives };
		// Four worlds of three objectives each, twelve in all. The first world asks for at least 6
		// cubes, all the blue crystals and the red crystal.
		return new[] {
			world(new[] { make(ObjectiveType.CubesNotLessThan, 6, Hat.None), make(ObjectiveType.AllBlueCrystal, 0, Hat.None), make(ObjectiveType.RedCrystal, 0, Hat.None) }),
			world(new[] { make(ObjectiveType.JumpNotLessThan, 1, Hat.None), make(ObjectiveType.DressHat, (int)Hat.Robin, Hat.Robin), make(ObjectiveType.ContinueNotGreaterThan, 0, Hat.None) }),
			world(new[] { make(ObjectiveType.Complete, 0, Hat.None), make(ObjectiveType.JumpNotGreaterThan, 3, Hat.None), make(ObjectiveType.HiddenCubesNotLessThan, 1, Hat.None) }),
			world(new[] { make(ObjectiveType.TransportNotLessThan, 1, Hat.None), make(ObjectiveType.TransportAirNotLessThan, 1, Hat.None), make(ObjectiveType.Complete, 0, Hat.None) }),
		};
	}

	#endregion

	#region Obstacles and scenery

	// The traps and movers of a level: each acts when the player passes its trigger.
	private static void Obstacles(Transform ground)
	{
		// The obstacles are spaced 2 apart from x 10, with five platform triggers stacked at x 24.
		Trigger<ActiveTriggerEnemy>("Enemy", 10, ground);
		// The walker has gravity off and stands at x 70, height 8, beyond the End at 60.
		GameObject walker = At(Obj("Walker", ground, typeof(Rigidbody2D), typeof(Animator), typeof(EnemyWalk)), 70, 8);
		walker.GetComponent<Rigidbody2D>().gravityScale = 0;
		Obj("Delay", walker.transform, typeof(EnemyDelay));
		Obj("Eye", walker.transform, typeof(EyeFollow));
		Trigger<ActiveTriggerThorn>("ThornTrap", 12, ground);
		Trigger<ActiveTriggerBird>("Bird", 14, ground);
		var fire = Trigger<ActiveTriggerFire>("Fire", 16, ground);
		// AutoRotation on the fire starts disabled.
		fire.gameObject.AddComponent<AutoRotation>().enabled = false;
		Obj("Flame", fire.transform, typeof(ParticleSystem));
		var flyers = Trigger<ActiveTriggerFlyer>("Flyers", 18, ground);
		var creator = flyers.gameObject.AddComponent<FlyerCreator>();
		creator.flyerPrefab = Host.Prefab(Obj("Flyer", null, typeof(SpriteRenderer))).transform;
		// The flyer creator starts disabled, with a Flyer template.
		creator.enabled = false;
		var roller = Trigger<ActiveTriggerRoller>("Roller", 20, ground);
		GameObject wheel = Obj("Wheel", roller.transform, typeof(Rigidbody2D));
		// The roller's wheel has a solid box but starts with its Rigidbody2D not simulated.
		wheel.GetComponent<Rigidbody2D>().simulated = false;
		Box(wheel, 1, 1, false);
		var rect = Trigger<ActiveTriggerRect>("Rect", 22, ground);
		var way = Obj("Mover", rect.transform, typeof(WayMove)).GetComponent<WayMove>();
		// The mover runs between A at x 0 and B at x 2, relative to the Rect obstacle.
		way.wayPoints = new[] { At(Obj("A", rect.transform), 0, 0).transform, At(Obj("B", rect.transform), 2, 0).transform };
		rect.wayMoves = new[] { way };
		Trigger<ActiveTriggerPlatformMove>("PlatformMove", 24, ground);
		Trigger<ActiveTriggerPlatformHead>("PlatformHead", 24, ground).moveTypeHead = MoveTypeHead.HeadUp1TailUp2;
		Trigger<ActiveTriggerPlatformMiddle>("PlatformMiddle", 24, ground);
		Trigger<ActiveTriggerPlatformTail>("PlatformTail", 24, ground).moveTypeTail = MoveTypeTail.TailDown1;
		Trigger<ActiveTriggerPlatformLayer>("PlatformLayer", 24, ground).moveDirection = MoveDirection.GoFront;
		Trigger<ActiveTriggerAppear>("Appear", 26, ground);
		// A 4-high Zoomer trigger at x 28, just before the thorns at 30.
		var zoom = At(Obj("Zoomer", ground), 28, 1);
		Box(zoom, 1, 4, true);
		zoom.AddComponent<ZoomerTrigger>();
		// The bomb at x 36, height 8, is on the middle enemy layer, and its particle template
		// carries a trigger collider.
		GameObject bomb = At(Obj("Bomb", ground), 36, 8);
		bomb.layer = Layers.kEnemyMiddleLayer;
		bomb.AddComponent<BombCreator>().particlePrefab = Particles("ParticleBomb", true);
	}

	// Day and night, the sky, stars, lightning, particles and the platform's moving parts.
	private static void Scenery(Transform ground)
	{
		var environment = Obj("Environment", null).AddComponent<Environment>();
		// The three colour fields share one array of four colours. Each material field gets a
		// single new material.
		environment.backgroundColors = environment.platformActiveColors = environment.platformInactiveColors = Colors();
		environment.backgroundMaterials = Materials(1);
		environment.platformFrontMaterials = Materials(1);
		environment.platformMiddleMaterials = Materials(1);
		environment.platformBackMaterials = Materials(1);
		Obj("Sky", null, typeof(SkyRotator));
		GameObject stars = Obj("Stars", null);
		Obj("Particle", stars.transform, typeof(ParticleSystem));
		for (int i = 0; i < 4; i++) Sprite("Star" + i, stars.transform);
		// StarsTwinkle gets the Particle child, found by name after the four star sprites are
		// built.
		stars.AddComponent<StarsTwinkle>().particle = stars.transform.Find("Particle").GetComponent<ParticleSystem>();
		var lightning = Obj("Lightning", null, typeof(AudioSource), typeof(ParticleSystem)).AddComponent<Lightning>();
		lightning.lightningClips = new[] { new AudioClip() };
		var leaf = Sprite("Leaf", ground);
		leaf.gameObject.AddComponent<ParticleLeaf>().particlePrefab = Particles("ParticleLeaf");
		// The follower is placed with a camera-relative offset type.
		Obj("Follower", null).AddComponent<FollowCamera>().offsetType = OffsetType.CameraRelative;

		// A decorative moving platform at x 80, height 8, on the Platform-Front layer.
		GameObject platform = At(Obj("MovingPlatform", ground, typeof(Animator), typeof(PlatformAudio)), 80, 8);
		platform.layer = LayerMask.NameToLayer("Platform-Front");
		// Three parts, Platform-01-01 to Platform-01-03. Each gets a zero _Rect vector on its
		// material before PlatformShader is added.
		for (int i = 1; i <= 3; i++) {
			SpriteRenderer part = Sprite("Platform-01-0" + i, platform.transform);
			part.sharedMaterial.SetVector("_Rect", new Vector4());
			part.gameObject.AddComponent<PlatformShader>();
		}
		var gravel = Sprite("Gravel", platform.transform);
		Box(gravel.gameObject, 1, 1, true);
		var platformGravel = gravel.gameObject.AddComponent<PlatformGravel>();
		platformGravel.particlePrefab = Particles("ParticleGravel");
		// The gravel is set both to drop and to drop when the platform moves.
		platformGravel.dropGravel = platformGravel.dropWhenMove = true;
		var particles = platform.AddComponent<PlatformParticles>();
		// One ParticlePlatform template serves all three particle fields.
		particles.verticalParticlePrefab = particles.horizontalParticlePrefab = particles.dynamicParticlePrefab = Particles("ParticlePlatform");
	}

	#endregion
}
