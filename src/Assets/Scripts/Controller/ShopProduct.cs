/*
 * Holds one shop product and derives its purchase ID and displayed price from its index and price
 * text according to PurchaseController.platform.
 */
using UnityEngine;
using Toolkit;

public class ShopProduct {
	
	public string id;
	public string name;
	public string localizedPriceString;
	public string purchaseID;
	public int price;
	public string description;
	/// <summary>
	/// With index 7, the purchase ID is "sjcs_007" on PurchasePlatform.Migu, "007" on WoStore and
	/// MobileMarket, and "TOOL7" on PlayCn; "{0:000}" pads to at least three digits. On any other
	/// platform purchaseID and localizedPriceString stay null.
	/// </summary>
	public ShopProduct (string id, int index, string name, string localizedPriceString, 
		int price, string description = "")
	{
		this.id = id;
		this.name = name;
		this.price = price;
		this.description = description;
		if (PurchaseController.platform == PurchasePlatform.Migu) {
			this.purchaseID = "sjcs_" + string.Format("{0:000}", index);
			this.localizedPriceString = "¥" + localizedPriceString;
		}
		else if (PurchaseController.platform == PurchasePlatform.WoStore)
		{
			this.purchaseID = string.Format("{0:000}", index);
			this.localizedPriceString = localizedPriceString + "元";
		}
		else if (PurchaseController.platform == PurchasePlatform.PlayCn)
		{
			this.purchaseID = "TOOL" + index;
			this.localizedPriceString = "¥" + localizedPriceString;
		}
		else if (PurchaseController.platform == PurchasePlatform.MobileMarket)
		{
			this.purchaseID = string.Format("{0:000}", index);
			this.localizedPriceString = localizedPriceString + "元";
		}
	}
}
