/*
 * Mirrors PreferencesManager.totalCoins into this Text, caching the last value so the string is
 * rebuilt only when the count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBoxCoins : MonoBehaviour {
	private Text text;
	private int totalCoins;

	#region Monobehavior Methods
	void Awake() {
		text = GetComponent<Text>();
		totalCoins = PreferencesManager.totalCoins;
		text.text = totalCoins.ToString();
	}

	void Update() {
		if (totalCoins != PreferencesManager.totalCoins) {
			totalCoins = PreferencesManager.totalCoins;
			text.text = totalCoins.ToString();
		}
	}
	#endregion
}
