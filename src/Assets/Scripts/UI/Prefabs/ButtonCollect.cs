/*
 * Drives one collectible button that unlocks once the player's total crystals reach unlockCount,
 * and spawns its collect prefab under CollectCanvas. PreferencesManager.currentCollect holds the
 * index of the next collectible to reveal automatically. Both the unlocked setter and ShowCollect
 * increment it when they reveal, so indexes are revealed in sequence, each one time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonCollect : MonoBehaviour, IPointerClickHandler {
	public int index;
	public int unlockCount;
	public Transform collectPrefab;
	
	private Transform collectCanvas;
	private Button button;
	
	public bool unlocked {
		set {
			button.interactable = value;
			// The first child is active only while the button is locked.
			transform.GetChild(0).gameObject.SetActive(!value);
			if (value == true && PreferencesManager.currentCollect == index) {
				PreferencesManager.currentCollect++;
				ShowImage();
			}
		}
	}
	
	#region Monobehavior Methods
	void Awake() {
		collectCanvas = GameObject.Find("CollectCanvas").transform;
		button = GetComponent<Button>();
	}
	
	void OnEnable() {
		Text text = GetComponentInChildren<Text>();
		if (text) {
			text.text = unlockCount.ToString();
			// Unlock state is recomputed on every enable, but only when a Text child exists.
			unlocked = PreferencesManager.totalCrystals >= unlockCount;
		}
	}
	#endregion
	
	void ShowImage() {
		Transform collect = Instantiate(collectPrefab);
		collect.SetParent(collectCanvas, false);
	}
	public bool ShowCollect() {
		if (PreferencesManager.totalCrystals >= unlockCount && PreferencesManager.currentCollect == index) {
			PreferencesManager.currentCollect++;
			// Looked up again because Awake does not run on an object that has never been active,
			// leaving collectCanvas null.
			collectCanvas = GameObject.Find("CollectCanvas").transform;
			Transform collect = Instantiate(collectPrefab);
			collect.SetParent(collectCanvas, false);
			return true;
		}
		return false;
	}
	
	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		if (button.interactable) {
			ShowImage();
		}
	}
	#endregion
}
