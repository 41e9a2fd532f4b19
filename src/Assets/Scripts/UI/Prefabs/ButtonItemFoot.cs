/*
 * Shop button for one Foot item. It works like the decorate and hat buttons, except that the
 * unworn state is Foot.Normal rather than None. A click on an owned item toggles
 * PreferencesManager.dressFoot, and a click on a selected unowned item buys it. Every click ends
 * by previewing the foot on PlayerDress next to the saved hat and decorate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class ButtonItemFoot : ButtonItem {
	
	public Foot footType;
	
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
		// Resets the preview to the saved foot, so an item that was tried on but not bought is not
		// left on the player.
		PlayerDress.foot = PreferencesManager.dressFoot;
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
		// Product ids are matched against footType.ToString(), so the enum member name and the
		// store id must be identical.
		product = Array.Find(products, shopProduct => shopProduct.id.Equals(footType.ToString()));
		priceText.text = product.localizedPriceString;
	}
	
	public void OnPurchaseComplete(string id) {
		labelItem.UpdateTextFoot(footType);
		base.OnPointerClick(null);
	}
	#endregion

	#region IPointerClickHandler Methods
	public override void OnPointerClick(PointerEventData eventData) {
		bool equip = true;
		if (purchased) {
			labelItem.UpdateSubtitleEquip(PreferencesManager.dressFoot == footType);
			if (PreferencesManager.dressFoot == footType) {
				PreferencesManager.dressFoot = Foot.Normal;
				equipAudio.PlayUnequipAudio();
				equip = false;
			}
			else {
				PreferencesManager.dressFoot = footType;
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
					TDGAItem.OnPurchase(footType.ToString(), 1, price);
					PreferencesManager.PurchaseItemFoot(footType);
				}
				else {
					PackController.targetPrice = price;
					PackController.Instance().ShowPackWithId("cubes3");
				}
			}
		}
		else {
			// The subtitle argument is true for rmbItem buttons or when the coins cover the price;
			// the pack offer opens only when the coins fall short.
			labelItem.UpdateSubtitlePurchase(rmbItem || PreferencesManager.totalCoins >= price);
			if (PreferencesManager.totalCoins < price) {
				PackController.targetPrice = price;
				PackController.Instance().ShowPackWithId("cubes3");
			}
		}
		PlayerDress.decorate = PreferencesManager.dressDecorate;
		PlayerDress.hat = PreferencesManager.dressHat;
		// Unequipping previews Foot.Normal, the same value stored in dressFoot, while the other
		// slots show what is saved.
		PlayerDress.foot = equip ? footType : Foot.Normal;
		labelItem.UpdateTextFoot(footType);
		base.OnPointerClick(eventData);
	}
	#endregion
	
	#region Methods
	public override void UpdateState() {
		purchased = PreferencesManager.IsItemPurchasedFoot(footType);
	}
	#endregion
	
	/// <summary>
	/// The getter reads ownership from PreferencesManager, and the setter only repaints. An owned
	/// item gets the equip or purchased sprites depending on whether it is worn, an unowned item
	/// gets a clear background, and the price shows only while the item is unowned.
	/// </summary>
	public override bool purchased {
		get {
			return PreferencesManager.IsItemPurchasedFoot(footType);
		}
		set {
			if (value) {
				backgroundImage.color = Color.white;
				if (footType == PreferencesManager.dressFoot) {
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
