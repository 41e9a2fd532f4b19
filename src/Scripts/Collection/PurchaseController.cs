/*
 * Builds a fixed shop catalog, sends payments through an Android Java adapter class, and grants
 * the rewards when a completed purchase is reported back. Initialize runs once, guarded by the
 * static isInitialized flag: it reads the platform string, fills the static shopProducts array and
 * raises OnUpdateUI. Any later Awake only raises OnUpdateUI again with the existing catalog.
 * OnPurchaseClicked calls the adapter's pay method and records a charge request under a new
 * orderId. OnPurchaseCompleted finds the product by purchaseID, credits coins, hearts or items in
 * PreferencesManager, records success for that same orderId and raises OnPurchaseComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour
{
	/// <summary>
	/// Stays Default unless Initialize matches one of the four platform strings; being static, it
	/// keeps its value across scene loads.
	/// </summary>
	public static PurchasePlatform platform = PurchasePlatform.Default;

	private static PurchaseController instance;

	/// <summary>
	/// Null until the first Initialize, then shared by every PurchaseController instance.
	/// </summary>
	public static ShopProduct[] shopProducts;

	public static bool isInitialized = false;

	public event Action<ShopProduct[]> OnUpdateUI;

	public event Action<string> OnPurchaseComplete;

	/// <summary>
	/// Set on each click and read again at completion, so a completion is paired with the most
	/// recent click on this instance.
	/// </summary>
	private string orderId;

	public static bool HasInstance()
	{
		return instance != null;
	}

	public static PurchaseController Instance()
	{
		// Unity's bool check is also false for a destroyed object, so a destroyed cached instance
		// is looked up again.
		if (!instance)
		{
			instance = FindObjectOfType(typeof(PurchaseController)) as PurchaseController;
		}

		return instance;
	}

	void Awake()
	{
		// Only the first instance builds the catalog; later ones just push the existing array to
		// their OnUpdateUI subscribers.
		if (!isInitialized)
		{
			Initialize();
		}
		else
		{
			UpdateUI();
		}
	}

	public void UpdateUI()
	{
		if (OnUpdateUI != null)
		{
			OnUpdateUI(shopProducts);
		}
	}

	public void Initialize()
	{
		if (isInitialized)
		{
			return;
		}

		// The using block releases the Java class reference after the static field is read; any
		// unmatched platform string leaves platform as it was.
		using(AndroidJavaClass cls_PurchaseApi = new AndroidJavaClass("com.fenvivo.purchase.PurchaseApiAdapter"))
		{
			string platform_str = cls_PurchaseApi.GetStatic<string>("platform");
			if (platform_str.Equals("migu"))
			{
				platform = PurchasePlatform.Migu;
			}
			else if (platform_str.Equals("wostore"))
			{
				platform = PurchasePlatform.WoStore;
			}
			else if (platform_str.Equals("playcn"))
			{
				platform = PurchasePlatform.PlayCn;
			}
			else if (platform_str.Equals("mobilemarket"))
			{
				platform = PurchasePlatform.MobileMarket;
			}
		}

		// The entries below fill exactly the 20 slots: 4 coin packs, 4 heart packs, 1 foot item, 6
		// decorations, 3 hats and 2 player types.
		shopProducts = new ShopProduct[20];

		int i = 0;
		// The index expression i++ is evaluated before the arguments, so slot 0 receives i = 1;
		// the second argument runs from 1 to 20, one above each slot.
		shopProducts[i++] = new ShopProduct("cubes1", i, "一丁点立方", "6", 600,string.Empty);
		shopProducts[i++] = new ShopProduct("cubes2", i, "一堆立方", "18", 1800,string.Empty);
		shopProducts[i++] = new ShopProduct("cubes3", i, "一大堆立方", "24", 2400,string.Empty);
		shopProducts[i++] = new ShopProduct(PurchasePack.PurchasePackMicroCubes.ToString (), i, "超级立方", "0.1", 10,string.Empty);

		shopProducts[i++] = new ShopProduct("hearts1", i, "一点体力", "6", 600,string.Empty);
		shopProducts[i++] = new ShopProduct("hearts2", i, "很多体力", "12", 1200,string.Empty);
		shopProducts[i++] = new ShopProduct("hearts3", i, "非长多体力", "18", 1800,string.Empty);
		shopProducts[i++] = new ShopProduct(PurchasePack.PurchasePackSuper.ToString(), i, "超级礼包", "14", 1400,string.Empty);

		shopProducts[i++] = new ShopProduct(Foot.Wings.ToString(), i, "带翅膀的鞋子", "6", 600,string.Empty);

		if (platform == PurchasePlatform.PlayCn)
		{
			// On PlayCn the Devil mask, in slot 9, gets 21 instead of 10, so no entry uses 10 on
			// that platform.
			shopProducts[i++] = new ShopProduct(Decorate.Devil.ToString(), 21, "黄金面具", "3", 300, string.Empty);
		}
		else
		{
			shopProducts[i++] = new ShopProduct(Decorate.Devil.ToString(), i, "黄金面具", "3", 300, string.Empty);
		}
		shopProducts[i++] = new ShopProduct(Decorate.Respirator.ToString(), i, "金边呼吸器", "10", 1000, string.Empty);
		shopProducts[i++] = new ShopProduct(Decorate.Flare.ToString(), i, "天使光翼", "10", 1000,string.Empty);
		shopProducts[i++] = new ShopProduct(Decorate.Angel.ToString(), i, "四翼羽毛翅膀", "6", 600, string.Empty);
		shopProducts[i++] = new ShopProduct(Decorate.Bag.ToString(), i, "炼金术士背包", "10", 1000, string.Empty);
		shopProducts[i++] = new ShopProduct (Decorate.Dragon.ToString (), i, "恶龙之翅", "10", 1000, string.Empty);

		shopProducts[i++] = new ShopProduct(Hat.Crown.ToString(), i, "宝石金冠", "3", 300, string.Empty);
		shopProducts[i++] = new ShopProduct(Hat.Napoleon.ToString(), i, "羽毛将军帽", "6", 600, string.Empty);
		shopProducts[i++] = new ShopProduct(Hat.Aura.ToString(), i, "天使光环", "8", 800, string.Empty);

		shopProducts[i++] = new ShopProduct(PlayerType.Dog.ToString(), i, "小狗狗", "12", 1200, "额外获得2次复活");
		shopProducts[i++] = new ShopProduct(PlayerType.Ghost.ToString(), i, "大岩块", "12" , 1200, "额外获得2次复活");

		isInitialized = true;
		UpdateUI();
	}

	//--- buttons event ---//
	public void OnPurchaseClicked(ShopProduct shopProduct)
	{
		using(AndroidJavaClass cls_PurchaseApi = new AndroidJavaClass("com.fenvivo.purchase.PurchaseApiAdapter"))
		{
			cls_PurchaseApi.CallStatic ("pay", shopProduct.purchaseID, shopProduct.price,shopProduct.name,shopProduct.localizedPriceString,shopProduct.description);
		}

		// Device id, current tick count and a random number from 0 to 999 are joined into one
		// order string.
		orderId =  TalkingDataGA.GetDeviceId() + DateTime.Now.Ticks.ToString() + UnityEngine.Random.Range(0,1000).ToString();
		// The price is divided by 100 for the CNY amount, so 600 is reported as 6.0. The
		// virtual-currency amount matches the coins that OnPurchaseCompleted grants for
		// cubes1–cubes3 (200, 1000, 1800); every other product reports 0.
		if (shopProduct.id.Equals ("cubes1")) {
			TDGAVirtualCurrency.OnChargeRequest (orderId, shopProduct.name,  shopProduct.price/100f, "CNY", 200, "Default");
		} else if (shopProduct.id.Equals ("cubes2")) {
			TDGAVirtualCurrency.OnChargeRequest (orderId, shopProduct.name,  shopProduct.price/100f, "CNY", 1000, "Default");
		} else if (shopProduct.id.Equals ("cubes3")) {
			TDGAVirtualCurrency.OnChargeRequest (orderId, shopProduct.name,  shopProduct.price/100f, "CNY", 1800, "Default");
		} else {
			TDGAVirtualCurrency.OnChargeRequest (orderId, shopProduct.name,  shopProduct.price/100f, "CNY", 0, "Default");
		}
		// An extra analytics event is sent when the product is the pack type PackController is
		// currently offering.
		if (shopProduct.id.Equals (PackController.type)) {
			TalkingDataGA.OnEvent ("礼包点击" + shopProduct.id, null);
		}
	}

	//call back event
	public void OnPurchaseCompleted(string purchaseID)
	{
		// Returns the first catalog entry whose purchaseID equals the reported one.
		ShopProduct shopProduct = Array.Find(shopProducts, product => product.purchaseID.Equals(purchaseID));
		
		string productID = shopProduct.id;
		
		// The two packs add coins and/or hearts and also mark the pack as bought; plain coin and
		// heart packs only add amounts, and every other item is unlocked through its
		// PreferencesManager purchase method.
		if (productID.Equals(PurchasePack.PurchasePackSuper.ToString()))
		{
			PreferencesManager.totalCoins += 900;
			PreferencesManager.heartCount += 40;
			PreferencesManager.PurchasePack(PurchasePack.PurchasePackSuper);
		}
		else if (productID.Equals (PurchasePack.PurchasePackMicroCubes.ToString ())) {
			PreferencesManager.totalCoins += 20;
			PreferencesManager.PurchasePack(PurchasePack.PurchasePackMicroCubes);
		} 
		else if (productID.Equals ("cubes1")) {
			PreferencesManager.totalCoins += 200;
		} else if (productID.Equals ("cubes2")) {
			PreferencesManager.totalCoins += 1000;
		} else if (productID.Equals ("cubes3")) {
			PreferencesManager.totalCoins += 1800;
		} else if (productID.Equals ("hearts1")) {
			PreferencesManager.heartCount += 12;
		} else if (productID.Equals ("hearts2")) {
			PreferencesManager.heartCount += 30;
		} else if (productID.Equals ("hearts3")) {
			PreferencesManager.heartCount += 50;
		} else if (productID.Equals (Foot.Wings.ToString ())) {
			PreferencesManager.PurchaseItemFoot (Foot.Wings);
		}else if (productID.Equals (Decorate.Devil.ToString ())) {
			PreferencesManager.PurchaseItemDecorate (Decorate.Devil);
		} else if (productID.Equals(Decorate.Respirator.ToString())) {
			PreferencesManager.PurchaseItemDecorate(Decorate.Respirator);
		} else if (productID.Equals(Decorate.Flare.ToString())) {
			PreferencesManager.PurchaseItemDecorate(Decorate.Flare);
		} else if (productID.Equals(Decorate.Angel.ToString())) {
			PreferencesManager.PurchaseItemDecorate(Decorate.Angel);
		} else if (productID.Equals(Decorate.Bag.ToString())) {
			PreferencesManager.PurchaseItemDecorate(Decorate.Bag);
		} else if (productID.Equals (Decorate.Dragon.ToString ())) {
			PreferencesManager.PurchaseItemDecorate (Decorate.Dragon);
		} else if (productID.Equals(Hat.Crown.ToString())) {
			PreferencesManager.PurchaseItemHat(Hat.Crown);
		} else if (productID.Equals(Hat.Napoleon.ToString())) {
			PreferencesManager.PurchaseItemHat(Hat.Napoleon);
		} else if (productID.Equals(Hat.Aura.ToString())) {
			PreferencesManager.PurchaseItemHat(Hat.Aura);
		} else if (productID.Equals(PlayerType.Dog.ToString())) {
			PreferencesManager.PurchaseItemPlayer(PlayerType.Dog);
		}else if (productID.Equals(PlayerType.Ghost.ToString())) {
			PreferencesManager.PurchaseItemPlayer(PlayerType.Ghost);
		} else {
			// An unrecognized id is only logged; the charge success and OnPurchaseComplete below
			// still fire.
			Debug.Log(string.Format("OnPurchaseCompleted: FAIL. Unrecognized product: '{0}'", productID));
		}
		// Uses the orderId stored by the last OnPurchaseClicked.
		TDGAVirtualCurrency.OnChargeSuccess (orderId);

		if (productID.Equals (PackController.type)) {
			TalkingDataGA.OnEvent ("礼包购买" + productID, null);
		}
		
		if (OnPurchaseComplete != null)
		{
			OnPurchaseComplete(productID);
		}
	}

	public void OnPurchaseFailed(string purchaseID)
	{
		Debug.Log("OnPurchaseFailed: " + purchaseID);
		// The failure event carries the channel id and the reported purchase id.
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("Channel ID",GameController.channelId);
		data.Add("Purchase ID",purchaseID);
		TalkingDataGA.OnEvent("支付失败",data);
	}

	public void OnBackKeyDown()
	{
		// The back key exits only when both the third-day and fifth-day pack flags are set;
		// otherwise the exit canvas is shown.
		if(!PreferencesManager.thirdDayPack || !PreferencesManager.fifthDayPack)
		{
			PackController.Instance().ShowExitCanvas();
		} 
		else 
		{
			Exit();
		}
	}

	public void Exit()
	{
		using(AndroidJavaClass cls_PurchaseApi = new AndroidJavaClass("com.fenvivo.purchase.PurchaseApiAdapter"))
		{
			cls_PurchaseApi.CallStatic("exit");
		}
	}
}
