/*
 * Shows a level's diamond marker from its saved state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDiamond : MonoBehaviour 
{
    public void ShowDiamond(string levelName)
    {
        var diamondState = PreferencesManager.GetDiamondState(levelName);

        if(diamondState == DiamondState.NotAchieved)
        {
            // The marker shows with the toggle as it is.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if(diamondState == DiamondState.Achieved)
        {
            // The marker shows with the toggle on. Other states, such as NotExist, change nothing.
            transform.GetChild(0).gameObject.SetActive(true);
            GetComponent<Toggle>().isOn = true;
        }
    }
}
