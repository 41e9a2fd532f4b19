/*
 * Turns on as many child toggles, in order, as the saved crystal count for the given level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCrystal : MonoBehaviour 
{
    public void ShowCrystal(string levelName)
    {
        var count = PreferencesManager.CrystalCount(levelName);

        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child needs a Toggle. For example, a count of 2 with 3 children gives on, on,
            // off.
            transform.GetChild(i).GetComponent<Toggle>().isOn = i < count;
        }
    }
}
