/*
 * Shop label that shows a title, a subtitle and a description for the focused item. OnEnable
 * resets all three to default shop text. The Update methods then swap the subtitle for an equip or
 * purchase prompt, or fill the title and description from PlayerDress. Item is a serializable pair
 * of title and description strings.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class Item {
	public string titles;
	public string descriptions;
}

public class LabelItem : MonoBehaviour {
	private const string equipText = "tap to equip";
	private const string unequipText = "tap to unequip";
	private const string purchaseText = "tap to purchase";
	private const string notEnoughText = "not enough coins";
	
	public Text textTitle;
	public Text textSubtitle;
	public Text textDescription;
	
	#region Monobehavior Methods
	void OnEnable() {
		textTitle.text = "商品墙";
		textSubtitle.text = "你可以在这里使用立方";
		textDescription.text = "欢迎来到商店";
	}
	#endregion

	public void UpdateSubtitle(string text) {
		textSubtitle.text = text;
	}
	
	public void UpdateSubtitleEquip(bool equip) {
		if (equip) {
			textSubtitle.text = "点击装备衣物";
		}
		else {
			textSubtitle.text = "点击取消装备";
		}
	}
	
	public void UpdateSubtitlePurchase(bool purchase) {
		if (purchase) {
			textSubtitle.text = "点击进行购买";
		}
		else {
			textSubtitle.text = "你没有足够的立方啦";
		}
	}
	
	public void UpdateTextDecorate(Decorate decorate) {
		// The enum's integer value indexes the PlayerDress arrays, so every enum value needs a
		// matching entry in both the title and description arrays.
		textTitle.text = PlayerDress.decorateTitle[(int)decorate];
		textDescription.text = PlayerDress.decorateDescription[(int)decorate];
	}
	
	public void UpdateTextFoot(Foot foot) {
		textTitle.text = PlayerDress.footTitle[(int)foot];
		textDescription.text = PlayerDress.footDescription[(int)foot];
	}
	
	public void UpdateTextHat(Hat hat) {
		textTitle.text = PlayerDress.hatTitle[(int)hat];
		textDescription.text = PlayerDress.hatDescription[(int)hat];
	}
}
