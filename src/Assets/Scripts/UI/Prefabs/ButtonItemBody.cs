/*
 * Shop button for one Decorate item. A click wears or removes the item if it is owned, buys it if
 * it is unowned and already selected, and otherwise only shows the purchase subtitle. Every click
 * then previews the item on PlayerDress next to the saved hat and foot. Buttons flagged rmbItem
 * get their price from PurchaseController events and buy through it, while the others spend
 * PreferencesManager.totalCoins.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class ButtonItemBody : ButtonItem {

	public Decorate decorateType;
	
	#region Monobehavior Methods
	/// <summary>
	/// Subscribes before checking isInitialized, so a button created after the products loaded
	/// still gets its price text at once; later updates arrive through OnUpdateUI.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		if (rmbItem) {
			PurchaseController purchaseController = PurchaseController.Instance();
			purchaseController.OnUpdateUI += UpdateProduct;
			purchaseController.OnPurchaseComplete += OnPurchaseComplete;
			if (PurchaseController.isInitialized) {
				UpdateProduct(PurchaseController.shopProducts);
			}
		}
	}
	
	void OnDisable() {
		// Restores the saved decorate, so an item that was only tried on is not left on the
		// player.
		PlayerDress.decorate = PreferencesManager.dressDecorate;
	}
	
	void OnDestroy() {
		if (rmbItem && PurchaseController.HasInstance()) {
			PurchaseController.Instance().OnUpdateUI -= UpdateProduct;
			PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
		}
	}
	#endregion
	
	#region Events
	public void UpdateProduct(ShopProduct[] products) {
		product = Array.Find(products, shopProduct => shopProduct.id.Equals(decorateType.ToString()));
		priceText.text = product.localizedPriceString;
	}
	
	/// <summary>
	/// Calls the base click directly and skips this override, so a finished store purchase
	/// refreshes the label without running the buy or equip logic again.
	/// </summary>
	public void OnPurchaseComplete(string id) {
		labelItem.UpdateTextDecorate(decorateType);
		base.OnPointerClick(null);
	}
	#endregion

	#region IPointerClickHandler Methods
	public override void OnPointerClick(PointerEventData eventData) {
		bool equip = true;
		if (purchased) {
			labelItem.UpdateSubtitleEquip(PreferencesManager.dressDecorate == decorateType);
			// Clicking the item being worn takes it off, and clicking another owned item replaces
			// the worn one; equip then picks the preview below.
			if (PreferencesManager.dressDecorate == decorateType) {
				PreferencesManager.dressDecorate = Decorate.None;
				equipAudio.PlayUnequipAudio();
				equip = false;
			}
			else {
				PreferencesManager.dressDecorate = decorateType;
				equipAudio.PlayEquipAudio();
			}
		}
		else if (selected) {
			if (rmbItem) {
				PurchaseController.Instance().OnPurchaseClicked(product);
			}
			else {
				// Example: with 120 coins and a price of 100, 20 coins are left and the item is
				// recorded as bought; with 80 coins nothing is spent and the pack offer opens with
				// targetPrice 100.
				if (PreferencesManager.totalCoins >= price) {
					PreferencesManager.totalCoins -= price;
					TDGAItem.OnPurchase(decorateType.ToString(), 1, price);
					PreferencesManager.PurchaseItemDecorate(decorateType);
				}
				else {
					PackController.targetPrice = price;
					PackController.Instance().ShowPackWithId("cubes3");
				}
			}
		}
		else {
			labelItem.UpdateSubtitlePurchase(rmbItem || PreferencesManager.totalCoins >= price);
			if (PreferencesManager.totalCoins < price) {
				PackController.targetPrice = price;
				PackController.Instance().ShowPackWithId("cubes3");
			}
		}
		PlayerDress.decorate = equip ? decorateType : Decorate.None;
		PlayerDress.hat = PreferencesManager.dressHat;
		PlayerDress.foot = PreferencesManager.dressFoot;
		labelItem.UpdateTextDecorate(decorateType);
		base.OnPointerClick(eventData);
	}
	#endregion
	
	#region Methods
	public override void UpdateState() {
		purchased = PreferencesManager.IsItemPurchasedDecorate(decorateType);
	}
	#endregion
	
	public override bool purchased {
		get {
			return PreferencesManager.IsItemPurchasedDecorate(decorateType);
		}
		set {
			if (value) {
				backgroundImage.color = Color.white;
				if (decorateType == PreferencesManager.dressDecorate) {
					backgroundImage.sprite = equipBackgroundImage;
					borderImage.sprite = equipCoverImage;
				}
				else {
					backgroundImage.sprite = purchasedBackgroundImage;
					borderImage.sprite = purchasedCoverImage;
				}
			}
			else {
				backgroundImage.color = Color.clear;
				borderImage.sprite = unpurchasedCoverImage;
			}
			priceText.enabled = !value;
		}
	}
}
