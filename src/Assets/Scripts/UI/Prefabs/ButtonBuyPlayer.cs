/*
 * On click, shows the player purchase canvas, which is found by name once in Awake, and hides it
 * again when its Show callback fires.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Toolkit.UI;

public class ButtonBuyPlayer : MonoBehaviour, IPointerClickHandler {
	private CanvasVisibility purchaseVisibility;
	
	#region Monobehavior Methods
	void Awake() {
		purchaseVisibility = GameObject.Find("PurchasePlayerCanvas").GetComponent<CanvasVisibility>();
	}
	#endregion
	
	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		purchaseVisibility.Show(delegate {
			purchaseVisibility.Hide();
		});
	}
	#endregion
}
