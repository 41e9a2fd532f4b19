/*
 * On click, hands the configured purchasePack to the PackController singleton, which shows its
 * purchase screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPack : MonoBehaviour, IPointerClickHandler {
	public PurchasePack purchasePack;
	
	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		PackController.Instance().ShowPackPurchase(purchasePack);
	}
	#endregion
}
