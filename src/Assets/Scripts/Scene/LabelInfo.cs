/*
 * Shows a count and an optional name for the selected player type, polling PreferencesManager each
 * frame and rewriting only when the type changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelInfo : MonoBehaviour {

    public Text countText;
    public Text nameText;

    private PlayerType playerType;

    private void Awake()
    {
        // Filling the text in Awake means the label is right before the first frame.
        UpdateText();
    }

    private void Update()
    {
        if (playerType != PreferencesManager.playerType) {
            UpdateText();
        }
    }

    private void UpdateText()
    {

        // Yak and Pumpkin show 2, Ghost and Dog show 3, and any other type shows 1.
        if (PreferencesManager.playerType == PlayerType.Yak) {
            countText.text = "2";
            if (nameText != null) nameText.text = "大水牛";
        } else if (PreferencesManager.playerType == PlayerType.Pumpkin) {
            countText.text = "2";
            if (nameText != null) nameText.text = "橙南瓜";
        } else if (PreferencesManager.playerType == PlayerType.Ghost) {
            countText.text = "3";
            if (nameText != null) nameText.text = "大岩块";
        } else if (PreferencesManager.playerType == PlayerType.Dog) {
            countText.text = "3";
            if (nameText != null) nameText.text = "小狗狗";
        } else {
            countText.text = "1";
            if (nameText != null) nameText.text = "毛球球";
        }

        // Cached after writing so Update stays quiet until the type changes again.
        playerType = PreferencesManager.playerType;
    }
    
}
