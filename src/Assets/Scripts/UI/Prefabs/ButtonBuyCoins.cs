/*
 * On click, asks the PackController singleton to show the coin purchase screen, unconditionally.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonBuyCoins : MonoBehaviour, IPointerClickHandler {

	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		PackController.Instance().ShowPurchaseCoins();
	}
	#endregion
}
