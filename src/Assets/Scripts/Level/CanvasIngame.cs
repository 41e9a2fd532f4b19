/*
 * Disables and hides the in-game jump and transport buttons by level name, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasIngame : MonoBehaviour {

    public Button buttonJump;
    public Button buttonTrans;

    public Image imageJump;
    public Image imageTrans;

    private void Start()
    {
        // Levels 01-1 and 03-1 lose both buttons and 02-1 loses only transport; any other level
        // keeps the buttons as the scene set them.
        if (PreferencesManager.currentLevel == "Level01-1" || PreferencesManager.currentLevel == "Level03-1") {
            buttonJump.interactable = false;
            buttonTrans.interactable = false;

            imageJump.enabled = false;
            imageTrans.enabled = false;
        } else if (PreferencesManager.currentLevel == "Level02-1") {
            buttonTrans.interactable = false;

            imageTrans.enabled = false;
        }
    }

}
