/*
 * Decides which purchase packs, award screens and shop canvases to show and shows them one at a
 * time, pausing play while each is open. Pack IDs are picked at random from the items still
 * unowned on PurchasePlatform.Migu and handed to a native Android class by purchase ID. ShowPack
 * and NotShowPack are the entry points that receive the answer, and ShowPack opens the matching
 * canvas through ShowCanvas. The static queue holds further actions: whenever a canvas closes, or
 * NotShowPack runs, the most recently added action is removed and run, so the queue works last-in,
 * first-out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Toolkit.UI;

public class PackController : MonoBehaviour {
	
	/// <summary>
	/// Product id of the pack most recently opened by ShowPack; ShowPack assigns it explicitly
	/// because its local variable of the same name hides this field.
	/// </summary>
	public static string type;
	
	/// <summary>
	/// The second field of ShowPack's comma-separated data, true only when that field is exactly
	/// "1"; pricePoly below is read the same way from the third field.
	/// </summary>
	public static bool buttonPoly = false;
	
	public static bool pricePoly = false;
	
	/// <summary>
	/// Reset to 0 by each coins/hearts random picker before it picks; nothing else in this class
	/// reads or changes it.
	/// </summary>
	public static float targetPrice = 0;
	
	/// <summary>
	/// Pending actions to run after the current canvas closes. Items are always taken from the end,
	/// so the last one added runs first.
	/// </summary>
	public static List<Action> queue = new List<Action>();
	
	/// <summary>
	/// Cached result of Instance(); filled lazily by a scene search.
	/// </summary>
	private static PackController instance;

	private CanvasContinue canvasContinue;

	private CanvasVisibility resultVisibility;

	private CanvasVisibility packCoinsVisibility;
	private CanvasVisibility packHeartsVisibility;
	private CanvasVisibility packSuperVisibility;
	private CanvasVisibility packMicroCubesVisibility;
	private CanvasVisibility packEquipVisibility;
	private CanvasVisibility packPlayerVisibility;
	private CanvasVisibility packChallengeAwardVisibility;
	private CanvasVisibility packHeartAwardVisibility;
	private CanvasVisibility packFreeAwardVisibility;
	private CanvasVisibility purchaseCoinsVisibility;
	private CanvasVisibility purchaseHeartsVisibility;
	private CanvasVisibility settingVisibility;
	private CanvasVisibility exitCanvasVisibility;

	/// <summary>
	/// Returns the scene's PackController, searching the scene only while the cache is empty or its
	/// object has been destroyed (Unity's bool conversion treats a destroyed object as false).
	/// </summary>
	public static PackController Instance ()
	{
		if (!instance) {
			instance = FindObjectOfType(typeof(PackController)) as PackController;
		}
		
		return instance;
	}
	
	/// <summary>
	/// The continue, result, challenge-award and free-award canvases are optional and are only read
	/// when found. Every other canvas named below must exist in the scene, because GetComponent is
	/// called straight on the Find result.
	/// </summary>
	void Awake ()
	{
		GameObject continueCanvas = GameObject.Find ("ContinueCanvas");
		GameObject resultCanvas = GameObject.Find ("ResultCanvas");
		GameObject packChallengeAward = GameObject.Find ("PackChallengeAwardCanvas");
		GameObject packFreeAward = GameObject.Find ("PackFreeAwardCanvas");
		if (continueCanvas) {
			this.canvasContinue = continueCanvas.GetComponent<CanvasContinue> ();
		}
		if (resultCanvas) {
			this.resultVisibility = resultCanvas.GetComponent<CanvasVisibility> ();
		}
		if (packChallengeAward) {
			this.packChallengeAwardVisibility = packChallengeAward.GetComponent<CanvasVisibility> ();
		}
		if (packFreeAward) {
			this.packFreeAwardVisibility = packFreeAward.GetComponent<CanvasVisibility> ();
		}
		this.packHeartAwardVisibility = GameObject.Find ("PackHeartAwardCanvas").GetComponent<CanvasVisibility> ();
		this.packCoinsVisibility = GameObject.Find ("PackCoinsCanvas").GetComponent<CanvasVisibility>();
		this.packHeartsVisibility = GameObject.Find ("PackHeartsCanvas").GetComponent<CanvasVisibility> ();
		this.packSuperVisibility = GameObject.Find ("PackSuperCanvas").GetComponent<CanvasVisibility> ();
		this.packMicroCubesVisibility = GameObject.Find ("PackMicroCubesCanvas").GetComponent<CanvasVisibility> ();
		this.packEquipVisibility = GameObject.Find ("PackEquipCanvas").GetComponent<CanvasVisibility> ();
		this.packPlayerVisibility = GameObject.Find ("PackPlayerCanvas").GetComponent<CanvasVisibility> ();
		this.purchaseCoinsVisibility = GameObject.Find ("PurchaseCubeCanvas").GetComponent<CanvasVisibility>();
		this.purchaseHeartsVisibility = GameObject.Find ("PurchaseHeartCanvas").GetComponent<CanvasVisibility> ();
		this.settingVisibility = GameObject.Find ("SettingCanvas").GetComponent<CanvasVisibility> ();
		this.exitCanvasVisibility = GameObject.Find ("ExitCanvas").GetComponent<CanvasVisibility> ();
	}

	/// <summary>
	/// Opens a canvas modally. Before showing, it records and suspends whatever is running, and the
	/// close callback undoes exactly what was suspended, then pops the next queued action. For
	/// example, with a continue countdown running, isPlaying true, a level begun and timeScale 1:
	/// the timer pauses, isPlaying becomes false and timeScale 0; on close all three are restored.
	/// </summary>
	public void ShowCanvas (CanvasVisibility canvas, bool hideResult = false)
	{
		
		bool resumeTimer = false;
		bool showResult = false;
		
		bool playing = GameController.isPlaying;
		// Captured before timeScale is changed, so a canvas opened while time was already stopped
		// does not restart time when it closes.
		bool timeScale = Time.timeScale == 1;
		// The result board is only hidden when no continue countdown is running, because this is
		// an else-if; the two states are never both saved.
		if (this.canvasContinue && this.canvasContinue.isCounting) {
			this.canvasContinue.PauseTimer ();
			resumeTimer = true;
		}
		else if (hideResult && this.resultVisibility && this.resultVisibility.board.activeSelf) {
			this.resultVisibility.Hide ();
			showResult = true;
		}
		
		if (playing) {
			GameController.isPlaying = false;
		}
		if (GameController.levelBegin && timeScale) {
			Time.timeScale = 0;
		}
		
		// The callback hides the canvas itself first, so the canvas passed in does not need to
		// hide itself on close.
		canvas.Show (() =>
		{
				
			canvas.Hide ();
			
			if (resumeTimer) {
				this.canvasContinue.ResumeTimer ();
			}
			else if (showResult) {
				this.resultVisibility.Show ();
			}
			
			if (playing) {
				GameController.isPlaying = true;
			}
			if (GameController.levelBegin && timeScale) {
				Time.timeScale = 1;
			}
			
			// Chains the next pack: the action taken from the end of the queue may open another
			// canvas, whose own close callback continues the chain until the queue is empty.
			if (queue.Count > 0) {
				Action callback = queue [queue.Count - 1];
				queue.Remove (callback);
				callback ();
			}

		});

	}
	
	/// <summary>
	/// Picks at random one pack not yet purchased (super or micro cubes); returns null on any
	/// platform other than PurchasePlatform.Migu or when both are owned. The other Random* helpers
	/// below follow the same pattern with different candidate lists.
	/// </summary>
	private string RandomPurchasedType ()
	{
		List<string> list = new List<string> ();
		
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			if (!PreferencesManager.IsPackPurchased (PurchasePack.PurchasePackSuper)) {
				list.Add (PurchasePack.PurchasePackSuper.ToString ());
			}
			if (!PreferencesManager.IsPackPurchased (PurchasePack.PurchasePackMicroCubes)) {
				list.Add (PurchasePack.PurchasePackMicroCubes.ToString ());
			}
			
			if (list.Count > 0) {
				// Unity's int Random.Range excludes the upper bound, so with 2 candidates the
				// index is 0 or 1.
				return list [UnityEngine.Random.Range (0, list.Count)];
			}
		}
		
		return null;
	}
	
	private string RandomItemType ()
	{
		List<string> list = new List<string> ();
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			if (!PreferencesManager.IsItemPurchasedHat(Hat.Crown)) {
				list.Add (Hat.Crown.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedHat(Hat.Napoleon)) {
				list.Add (Hat.Napoleon.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedHat(Hat.Aura)) {
				list.Add (Hat.Aura.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Devil)) {
				list.Add (Decorate.Devil.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Respirator)) {
				list.Add (Decorate.Respirator.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Flare)) {
				list.Add (Decorate.Flare.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Angel)) {
				list.Add (Decorate.Angel.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Bag)) {
				list.Add (Decorate.Bag.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Dragon)) {
				list.Add (Decorate.Dragon.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedFoot(Foot.Wings)) {
				list.Add (Foot.Wings.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedPlayerType(PlayerType.Dog)) {
				list.Add (PlayerType.Dog.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedPlayerType(PlayerType.Ghost)) {
				list.Add (PlayerType.Ghost.ToString());
			}
			
			if (list.Count > 0) {
				return list[UnityEngine.Random.Range(0, list.Count)];
			}
		}
		
		return null;
	}
	
	private string RandomPlayerType ()
	{
		List<string> list = new List<string> ();
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			if (!PreferencesManager.IsItemPurchasedPlayerType (PlayerType.Dog)) {
				list.Add (PlayerType.Dog.ToString ());
			}
			if (!PreferencesManager.IsItemPurchasedPlayerType (PlayerType.Ghost)) {
				list.Add (PlayerType.Ghost.ToString ());
			}
			
			if (list.Count > 0) {
				return list [UnityEngine.Random.Range (0, list.Count)];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Always returns "cubes3" or "hearts3" on PurchasePlatform.Migu, because both are added
	/// unconditionally; the Count check never fails here.
	/// </summary>
	private string RandomCoinsHeartsType ()
	{
		List<string> list = new List<string> ();
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			targetPrice = 0;
			list.Add ("cubes3");
			list.Add ("hearts3");
			
			if (list.Count > 0) {
				return list [UnityEngine.Random.Range (0, list.Count)];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Like RandomCoinsHeartsType, with the super pack as a third candidate while it is unowned, so
	/// each candidate has a 1 in 3 chance.
	/// </summary>
	private string RandomCoinsHeartsSuper ()
	{
		List<string> list = new List<string> ();
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			targetPrice = 0;
			list.Add ("cubes3");
			list.Add ("hearts3");

			if (!PreferencesManager.IsPackPurchased (PurchasePack.PurchasePackSuper)) {
				list.Add (PurchasePack.PurchasePackSuper.ToString ());
			}
			
			if (list.Count > 0) {
				return list[UnityEngine.Random.Range(0, list.Count)];
			}
		}
		
		return null;
	}

	/// <summary>
	/// Up to five candidates: cubes3, hearts3, plus the super pack and the Dog and Ghost player
	/// types while each is still unowned.
	/// </summary>
	private string RandomCoinsHeartsSuperPlayer ()
	{
		List<string> list = new List<string> ();
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			targetPrice = 0;
			list.Add ("cubes3");
			list.Add ("hearts3");
			
			if (!PreferencesManager.IsPackPurchased (PurchasePack.PurchasePackSuper)) {
				list.Add (PurchasePack.PurchasePackSuper.ToString ());
			}
			if (!PreferencesManager.IsItemPurchasedPlayerType(PlayerType.Dog)) {
				list.Add (PlayerType.Dog.ToString());
			}
			if (!PreferencesManager.IsItemPurchasedPlayerType(PlayerType.Ghost)) {
				list.Add (PlayerType.Ghost.ToString());
			}
			
			if (list.Count > 0) {
				return list[UnityEngine.Random.Range(0, list.Count)];
			}
		}
		
		return null;
	}

	private void ShowPackChallengeAward ()
	{
		ShowCanvas (this.packChallengeAwardVisibility);
	}

	public void ShowPackHeartAward ()
	{
		ShowCanvas (this.packHeartAwardVisibility);
	}

	public void ShowPackFreeAward ()
	{
		ShowCanvas (this.packFreeAwardVisibility);
	}

	public void ShowExitCanvas ()
	{
		ShowCanvas (this.exitCanvasVisibility);
	}

	/// <summary>
	/// Other PurchasePack values open nothing.
	/// </summary>
	public void ShowPackPurchase (PurchasePack purchasePack)
	{
		if (purchasePack == PurchasePack.PurchasePackSuper) {
			ShowCanvas (this.packSuperVisibility);
		} else if (purchasePack == PurchasePack.PurchasePackMicroCubes) {
			ShowCanvas (this.packMicroCubesVisibility);
		}
	}

	/// <summary>
	/// Passing true hides the result board while the purchase canvas is open and shows it again on
	/// close.
	/// </summary>
	public void ShowPurchaseCoins ()
	{
		ShowCanvas (this.purchaseCoinsVisibility, true);
	}

	public void ShowPurchaseHearts ()
	{
		ShowCanvas (this.purchaseHeartsVisibility, true);
	}

	/// <summary>
	/// The setting canvas is opened first and then switched to its guide view through its child
	/// CanvasSetting.
	/// </summary>
	public void ShowItemGuide ()
	{
		ShowCanvas (this.settingVisibility, true);
		this.settingVisibility.GetComponentInChildren<CanvasSetting> ().ShowGuide ();
	}

	/// <summary>
	/// Linear search of PurchaseController.shopProducts by product id; Array.Find returns null when
	/// nothing matches.
	/// </summary>
	public ShopProduct ProductWithID (string id)
	{
		return Array.Find (PurchaseController.shopProducts, (ShopProduct product) =>
		{
			return product.id.Equals(id);
		});
	}

	public ShopProduct ProductWithPurchaseID (string purchaseID)
	{
		return Array.Find (PurchaseController.shopProducts, (ShopProduct product) =>
		{
			return product.purchaseID.Equals(purchaseID);
		});
	}
	
	/// <summary>
	/// Translates a product id to its purchase ID and passes it to the static showPack method of a
	/// native Java class; the using block releases the Java class reference afterwards. A null id
	/// does nothing.
	/// </summary>
	public void ShowPackWithId (string id)
	{
		if (id != null) {

			using (AndroidJavaClass jo = new AndroidJavaClass ("com.fenvivo.purchase.PurchaseApiAdapter")) {
				jo.CallStatic ("showPack", ProductWithID (id).purchaseID);
			}
		}
	}

	/// <summary>
	/// Expects data as "purchaseID,buttonFlag,priceFlag". For data "X,1,0", the product whose
	/// purchaseID is X gives the type, buttonPoly becomes true and pricePoly false. The type then
	/// selects the canvas: the two packs, equip items and player types each have their own canvas,
	/// and "cubes3"/"hearts3" open the coin and heart packs.
	/// </summary>
	public void ShowPack (string data) {
		Debug.Log ("ShowPack: " + data);
		string[] strArray = data.Split (',');
		string purchaseID = strArray [0];
		string type = ProductWithPurchaseID (purchaseID).id;
		buttonPoly = strArray [1].Equals ("1");
		pricePoly = strArray [2].Equals ("1");
		PackController.type = type;
		Dictionary<string, object> purchaseEvent = new Dictionary<string, object> ();
		purchaseEvent.Add ("Button Poly", buttonPoly.ToString());
		purchaseEvent.Add ("Price Poly", pricePoly.ToString());
		// Reports an analytics event whose name is a fixed prefix followed by the type, with both
		// flags attached as "True"/"False" strings.
		TalkingDataGA.OnEvent("礼包展示" + type, purchaseEvent);
		if (type.Equals(PurchasePack.PurchasePackSuper.ToString())) {
			ShowPackPurchase(PurchasePack.PurchasePackSuper);
		} else if (type.Equals(PurchasePack.PurchasePackMicroCubes.ToString())){
			ShowPackPurchase(PurchasePack.PurchasePackMicroCubes);
		} else if (type.Equals(Hat.Crown.ToString())){
			// Equip and player canvases are opened first and then told which item to display
			// through their child component.
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowHatPack(Hat.Crown);
		} else if (type.Equals(Hat.Napoleon.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowHatPack(Hat.Napoleon);
		} else if (type.Equals(Hat.Aura.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowHatPack(Hat.Aura);
		} else if (type.Equals(Decorate.Devil.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowDecoratePack(Decorate.Devil);
		} else if (type.Equals(Decorate.Respirator.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowDecoratePack(Decorate.Respirator);
		} else if (type.Equals(Decorate.Flare.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowDecoratePack(Decorate.Flare);
		} else if (type.Equals(Decorate.Angel.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowDecoratePack(Decorate.Angel);
		} else if (type.Equals(Decorate.Bag.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowDecoratePack(Decorate.Bag);
		} else if (type.Equals(Decorate.Dragon.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowDecoratePack(Decorate.Dragon);
		} else if (type.Equals(Foot.Wings.ToString())){
			ShowCanvas (this.packEquipVisibility);
			this.packEquipVisibility.GetComponentInChildren<CanvasPackEquip> ().ShowFootPack(Foot.Wings);
		} else if (type.Equals(PlayerType.Dog.ToString())){
			ShowCanvas (this.packPlayerVisibility);
			this.packPlayerVisibility.GetComponentInChildren<CanvasPackPlayer> ().ShowPlayerPack(PlayerType.Dog);
		} else if (type.Equals(PlayerType.Ghost.ToString())){
			ShowCanvas (this.packPlayerVisibility);
			this.packPlayerVisibility.GetComponentInChildren<CanvasPackPlayer> ().ShowPlayerPack(PlayerType.Ghost);
		} else if (type.Equals("cubes3")){
			ShowCanvas (this.packCoinsVisibility);
		} else if (type.Equals("hearts3")){
			ShowCanvas (this.packHeartsVisibility);
		}
	}
	
	/// <summary>
	/// Runs when a pack is not shown; it pops and runs the next queued action exactly as a closing
	/// canvas would, so the chain continues. The purchase ID argument is not used.
	/// </summary>
	public void NotShowPack(string purchaseID) {
		if (queue.Count > 0) {
			Action callback = queue[queue.Count - 1];
			queue.Remove(callback);
			callback();
		}
	}

	/// <summary>
	/// With probability about rate, offers something: first an unowned pack, else an unowned item,
	/// else a coin or heart purchase screen chosen with equal odds. For rate 0.3, a draw of 0.25
	/// offers something and a draw of 0.8 offers nothing. Off PurchasePlatform.Migu both pickers
	/// return null, so only the coin/heart screens can appear.
	/// </summary>
	public void RandomPack (float rate)
	{
		float random = UnityEngine.Random.Range (0f, 1f);
		if (random <= rate) {
			
			string type = RandomPurchasedType ();
			if (type != null) {
				ShowPackWithId (type);
				return;
			} else {
				type = RandomItemType ();
				if (type != null) {
					ShowPackWithId (type);
					return;
				}
			}
			
			random = UnityEngine.Random.Range (0f, 1f);
			if (random > 0.5f) {
				ShowPurchaseCoins ();
			} else {
				ShowPurchaseHearts ();
			}
		}
	}
	
	/// <summary>
	/// Builds the post-level queue and starts it. Because the queue is last-in, first-out, actions
	/// run in reverse order of adding: the caller's callback is added first and so runs last, after
	/// every pack and award it queued has closed or been skipped.
	/// </summary>
	public void ShowPackWhenFinish (Action callback = null)
	{
		if (callback != null) {
			queue.Add (() => {
				callback();
			});
		}
		// The heart award is queued only while it is unfinished and the player has no hearts left.
		if (!PreferencesManager.heartAwardFinished && PreferencesManager.heartCount == 0) {
			queue.Add (() => {
				ShowPackHeartAward ();
			});	
		}
		// The first level queues its guide, free award and fixed packs. Every other level queues
		// packs based on the level number.
		if (PreferencesManager.currentLevel == "Level01-1") {
			if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Bowknot1)) {
				queue.Add (() => {
					ShowItemGuide();
				});
			}
			if (!PreferencesManager.freeAwardFinished) {
				queue.Add (() => {
					ShowPackFreeAward ();
				});				
			}
			if (PurchaseController.platform == PurchasePlatform.Migu) {
				if (!PreferencesManager.IsPackPurchased (PurchasePack.PurchasePackSuper)) {
					queue.Add (() => {
						ShowPackWithId(PurchasePack.PurchasePackSuper.ToString());
					});
				}
				string type = RandomCoinsHeartsType();
				if (type != null) {
					queue.Add (() => {
						ShowPackWithId (type);
					});
				}
			}
		} else {
			if (PurchaseController.platform == PurchasePlatform.Migu) {
				string itemType = RandomItemType();
				string coinsHeartsType = null;
				// Characters 5–6 of the level name are the level number: "Level03-1" gives "03",
				// which is 3 and odd, so a coins/hearts/super pack is also queued; "Level04-1"
				// gives 4 and queues none.
				if (int.Parse(PreferencesManager.currentLevel.Substring(5, 2)) % 2 == 1) {
					coinsHeartsType = RandomCoinsHeartsSuper();
				}
				// On these two levels a fixed item pack is queued, unless that item is owned or is
				// already the random item picked above, so the same pack is not queued twice.
				if (PreferencesManager.currentLevel == "Level03-1") {
					if (!PreferencesManager.IsItemPurchasedDecorate(Decorate.Angel)) {
						if (!itemType.Equals(Decorate.Angel.ToString())) {
							queue.Add (() => {
								ShowPackWithId(Decorate.Angel.ToString());
							});
						}
					}
				} else if (PreferencesManager.currentLevel == "Level05-1") {
					if (!PreferencesManager.IsItemPurchasedHat(Hat.Aura)) {
						if (!itemType.Equals(Hat.Aura.ToString())) {
							queue.Add (() => {
								ShowPackWithId(Hat.Aura.ToString());
							});
						}
					}
				}
				if (itemType != null) {
					queue.Add (() => {
						ShowPackWithId (itemType);
					});
				}
				if (coinsHeartsType != null) {
					queue.Add (() => {
						ShowPackWithId (coinsHeartsType);
					});
				}
			}
		}
		// Starts the chain by running the last-added action; the rest run as each shown canvas
		// closes or NotShowPack is called.
		if (queue.Count > 0) {
			Action next = queue[queue.Count - 1];
			queue.Remove(next);
			next();
		}
	}
	
	/// <summary>
	/// Shows the challenge award until it is finished; after that, an unowned player type pack if
	/// one remains.
	/// </summary>
	public void ShowPackWhenDeath ()
	{ 
		if (!PreferencesManager.challengeAwardFinished) {
			ShowPackChallengeAward ();
		} else {
			string type = RandomPlayerType ();
			if (type != null) {
				ShowPackWithId (type);
			}	
		}
	}
	
	/// <summary>
	/// Picks one of up to five candidates via RandomCoinsHeartsSuperPlayer; nothing is shown off
	/// PurchasePlatform.Migu.
	/// </summary>
	public void ShowPackWhenDay2 ()
	{
		string type = RandomCoinsHeartsSuperPlayer ();
		if (type != null) {
			ShowPackWithId(type);
		}
	}
}
