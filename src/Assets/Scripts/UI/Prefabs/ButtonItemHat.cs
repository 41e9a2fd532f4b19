/*
 * Shop button for one Hat item, mirroring the decorate and foot buttons with Hat.None as the
 * unworn state. The purchased property ties the pieces together: clicks read it to choose between
 * equip, buy and prompt, and UpdateState writes it back to repaint the button from
 * PreferencesManager. rmbItem buttons listen to PurchaseController for their price text and for
 * completed purchases.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class ButtonItemHat : ButtonItem {
	
	public Hat hatType;
	
	#region Monobehavior Methods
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
		PlayerDress.hat = PreferencesManager.dressHat;
	}

	void OnDestroy() {
		// Removes the handlers added in Awake, so the controller keeps no delegates to a destroyed
		// button; HasInstance is checked first so teardown does not go through Instance() when no
		// controller is left.
		if (rmbItem && PurchaseController.HasInstance()) {
			PurchaseController.Instance().OnUpdateUI -= UpdateProduct;
			PurchaseController.Instance().OnPurchaseComplete -= OnPurchaseComplete;
		}
	}
	#endregion
	
	#region Events
	public void UpdateProduct(ShopProduct[] products) {
		product = Array.Find(products, shopProduct => shopProduct.id.Equals(hatType.ToString()));
		priceText.text = product.localizedPriceString;
	}
	
	public void OnPurchaseComplete(string id) {
		labelItem.UpdateTextHat(hatType);
		base.OnPointerClick(null);
	}
	#endregion

	#region IPointerClickHandler Methods
	public override void OnPointerClick(PointerEventData eventData) {
		bool equip = true;
		if (purchased) {
			// Passes whether the hat was worn before this click, since the toggle below changes
			// dressHat.
			labelItem.UpdateSubtitleEquip(PreferencesManager.dressHat == hatType);
			if (PreferencesManager.dressHat == hatType) {
				PreferencesManager.dressHat = Hat.None;
				equipAudio.PlayUnequipAudio();
				equip = false;
			}
			else {
				PreferencesManager.dressHat = hatType;
				equipAudio.PlayEquipAudio();
			}
		}
		else if (selected) {
			if (rmbItem) {
				PurchaseController.Instance().OnPurchaseClicked(product);
			}
			else {
				if (PreferencesManager.totalCoins >= price) {
					PreferencesManager.totalCoins -= price;
					// Coins are taken before the item is recorded as bought, and the purchase is
					// reported through TDGAItem with a quantity of 1.
					TDGAItem.OnPurchase(hatType.ToString(), 1, price);
					PreferencesManager.PurchaseItemHat(hatType);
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
		PlayerDress.decorate = PreferencesManager.dressDecorate;
		PlayerDress.hat = equip ? hatType : Hat.None;
		PlayerDress.foot = PreferencesManager.dressFoot;
		labelItem.UpdateTextHat(hatType);
		base.OnPointerClick(eventData);
	}
	#endregion
	
	#region Methods
	/// <summary>
	/// Assigning the stored ownership to purchased runs the setter, which repaints the sprites and
	/// sets whether the price is visible.
	/// </summary>
	public override void UpdateState() {
		purchased = PreferencesManager.IsItemPurchasedHat(hatType);
	}
	#endregion
	
	public override bool purchased {
		get {
			return PreferencesManager.IsItemPurchasedHat(hatType);
		}
		set {
			if (value) {
				backgroundImage.color = Color.white;
				if (hatType == PreferencesManager.dressHat) {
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
