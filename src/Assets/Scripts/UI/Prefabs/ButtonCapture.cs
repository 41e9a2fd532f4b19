/*
 * Shows the capture canvas on click and hides it from the Show callback; the canvas is located by
 * object name once in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Toolkit.UI;

public class ButtonCapture : MonoBehaviour, IPointerClickHandler {
	
	private CanvasVisibility captureVisibility;
	
	#region Monobehavior Methods
	void Awake() {
		captureVisibility = GameObject.Find("CaptureCanvas").GetComponent<CanvasVisibility>();
	}
	#endregion

	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		captureVisibility.Show(delegate {
			captureVisibility.Hide();
		});
	}
	#endregion
}
