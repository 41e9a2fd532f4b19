/*
 * Base class for shop item buttons. Subclasses define purchased and UpdateState, and this class
 * handles selection. A click refreshes and deselects every ButtonItem sibling under the same
 * parent, then selects this one. The selection ring uses the normal sprite when the item is
 * purchased or unaffordable, and the purchase sprite otherwise. Only the normal ring spins each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class ButtonItem : MonoBehaviour, IPointerClickHandler {
	public bool rmbItem;
	
	public int price;
	protected Image backgroundImage;
	public Image borderImage;
	public Image selectingImage;
	public Text priceText;
	
	public Sprite purchasedBackgroundImage;
	public Sprite equipBackgroundImage;
	public Sprite unpurchasedCoverImage;
	public Sprite purchasedCoverImage;
	public Sprite equipCoverImage;
	public Sprite normalSelectingImage;
	public Sprite purchaseSelectingImage;
	
	protected ShopProduct product;
	
	protected LabelItem labelItem;
	
	protected EquipAudio equipAudio;
	
	public bool selected {
		get {
			return selectingImage.enabled;
		}
		set {
			selectingImage.enabled = value;
			if (selectingImage.enabled) {
				// rmbItem items skip the coin check, so they get the purchase ring until
				// purchased, whatever the coin total.
				if (purchased || (!rmbItem && PreferencesManager.totalCoins < price)) {
					selectingImage.sprite = normalSelectingImage;
				}
				else {
					selectingImage.sprite = purchaseSelectingImage;
				}
			}
		}
	}
	public abstract bool purchased { get; set; }
	
	#region Monobehavior Methods
	protected virtual void Awake() {
		backgroundImage = GetComponent<Image>();
		labelItem = GetComponentInParent<LabelItem>();
		equipAudio = GetComponentInParent<EquipAudio>();
		if (rmbItem) {
			// rmbItem items keep their existing priceText and only recolor its Outline; other
			// items display the numeric price.
			priceText.GetComponent<Outline>().effectColor = new Color32(27, 89, 158, 255);
		}
		else {
			priceText.text = price.ToString();
		}
	}

	void OnEnable() {
		UpdateState();
		selected = false;
	}
	
	void Update() {
		if (selectingImage.enabled && selectingImage.sprite == normalSelectingImage) {
			selectingImage.rectTransform.Rotate(Vector3.back * 5.0f);
		}
	}
	#endregion
	
	#region IPointerClickHandler Methods
	public virtual void OnPointerClick(PointerEventData eventData) {
		foreach (Transform child in transform.parent) {
			ButtonItem buttonItem = child.GetComponent<ButtonItem>();
			if (buttonItem) {
				buttonItem.UpdateState();
				buttonItem.selected = false;
			}
		}
		selected = true;
	}
	#endregion
	
	public abstract void UpdateState();
}
