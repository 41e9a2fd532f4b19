/*
 * On click, opens the heart purchase screen through PackController, but only while its Button is
 * interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonBuyHearts : MonoBehaviour, IPointerClickHandler {
	
	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		if (GetComponent<Button>().interactable) {
			PackController.Instance().ShowPurchaseHearts();
		}
	}
	#endregion
}
