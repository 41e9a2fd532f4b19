/*
 * Controls the settings canvas. It selects tabs, swaps a guide overlay with the back button, and
 * reveals collectibles.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSetting : MonoBehaviour {
	public Toggle[] tabs;
	public RectTransform content;
	public GameObject guide;
	public GameObject back;
	public ButtonCollect[] buttonCollects;
	
	public void SelectTab(int index) {
		tabs[index].isOn = true;
	}
	
	public void ShowGuide() {
		SelectTab(1);
		// Tab 1 is selected and the content is scrolled to a fixed y before the guide appears.
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, 182.0f);
		guide.SetActive(true);
		back.SetActive(false);
	}
	
	public void HideGudie() {
		guide.SetActive(false);
		back.SetActive(true);
	}
	
	public void ShowCollect() {
		// Stops at the first button that reveals its collectible, so each call shows at most one.
		foreach (ButtonCollect buttonCollect in buttonCollects) {
			if (buttonCollect.ShowCollect()) {
				break;
			}
		}
	}
}
