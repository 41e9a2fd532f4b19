/*
 * Fills in the result screen for a finished level. Completed and Failed set the title, the audio
 * clip and the background, and have the child panels show diamonds, objectives and coins. Both
 * then hand off to the pack controller. Completed may also pass a callback that opens the collect
 * screen on the setting canvas once enough crystals have been gathered.
 */
using UnityEngine;
using UnityEngine.UI;
using Toolkit.Utils;
using System;

public class CanvasResult : MonoBehaviour {

    public Text title;
    public Image background;
    public Button[] buttons;

    public AudioSource resultAudio;
    public AudioClip passAudio;
    public AudioClip loseAudio;

    private CanvasSetting canvasSetting;

    private void Awake()
    {
        // Requires a scene object named SettingCanvas with a CanvasSetting component; the callback
        // built in Completed uses it.
        canvasSetting = GameObject.Find("SettingCanvas").GetComponent<CanvasSetting>();
    }

    /// <summary>
    /// Compares totalCrystals with a fixed threshold for each currentCollect value from 1 to 16.
    /// For example, currentCollect 3 needs at least 10 crystals and 14 needs 66. Any other value
    /// returns false.
    /// </summary>
    private bool CheckCollect()
    {
        switch (PreferencesManager.currentCollect) {
            case 1:
                if (PreferencesManager.totalCrystals >= 3) return true;
                break;
            case 2:
                if (PreferencesManager.totalCrystals >= 6) return true;
                break;
            case 3:
                if (PreferencesManager.totalCrystals >= 10) return true;
                break;
            case 4:
                if (PreferencesManager.totalCrystals >= 15) return true;
                break;
            case 5:
                if (PreferencesManager.totalCrystals >= 20) return true;
                break;
            case 6:
                if (PreferencesManager.totalCrystals >= 25) return true;
                break;
            case 7:
                if (PreferencesManager.totalCrystals >= 30) return true;
                break;
            case 8:
                if (PreferencesManager.totalCrystals >= 35) return true;
                break;
            case 9:
                if (PreferencesManager.totalCrystals >= 40) return true;
                break;
            case 10:
                if (PreferencesManager.totalCrystals >= 45) return true;
                break;
            case 11:
                if (PreferencesManager.totalCrystals >= 50) return true;
                break;
            case 12:
                if (PreferencesManager.totalCrystals >= 55) return true;
                break;
            case 13:
                if (PreferencesManager.totalCrystals >= 60) return true;
                break;
            case 14:
                if (PreferencesManager.totalCrystals >= 66) return true;
                break;
            case 15:
                if (PreferencesManager.totalCrystals >= 73) return true;
                break;
            case 16:
                if (PreferencesManager.totalCrystals >= 80) return true;
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Order matters: the audio clip is assigned before Play, and the child panels are filled
    /// before the pack controller takes over.
    /// </summary>
    public void Completed()
    {
        title.text = "成功!";

        background.enabled = true;

        resultAudio.clip = passAudio;
        resultAudio.Play();

        GetComponentInChildren<PanelDiamond>().ShowDiamond(PreferencesManager.currentLevel);
        GetComponentInChildren<PanelObjective>().ShowObjective();
        GetComponentInChildren<TextResultCoins>().ShowCoins();
      
        // When objectives were achieved, the result buttons stay disabled while the pack and
        // collect step is held back. They are enabled again in the same callback.
        if (ObjectivesController.achieved) {

            UpdateButtons(false);

            // The callback runs in a coroutine built with a delay argument of 3. CheckCollect is
            // evaluated only when it fires, so it reads the crystal total at that moment.
            StartCoroutine(InvokeUtil.WaitForSeconds(() =>
            {
                Action action = null;
                if (CheckCollect()) action = () => {
                    canvasSetting.ShowCollect();
                };
                PackController.Instance().ShowPackWhenFinish(action);

                UpdateButtons(true);
            }, 3));
        } else {
            // Same hand-off as the delayed branch, done at once. The buttons are not touched here.
            Action action = null;
            if (CheckCollect()) action = () => {
                canvasSetting.ShowCollect();
            };
            PackController.Instance().ShowPackWhenFinish(action);
        }
    }

    public void Failed()
    {
        title.text = "失败!";

        resultAudio.clip = loseAudio;
        resultAudio.Play();

        background.enabled = false;
        
        GetComponentInChildren<PanelDiamond>().ShowDiamond(PreferencesManager.currentLevel);
        GetComponentInChildren<PanelObjective>().ShowObjective();
        GetComponentInChildren<TextResultCoins>().ShowCoins();

        // A failure never offers the collect screen, so no callback is passed.
        PackController.Instance().ShowPackWhenFinish(null);
    }

    private void UpdateButtons(bool interactable)
    {
        foreach (Button button in buttons) {
            button.interactable = interactable;
        }
    }
}
