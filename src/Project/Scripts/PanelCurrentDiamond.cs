/*
 * Hides itself in levels that have no diamond. Otherwise it polls each frame and mirrors whether
 * the current diamond is collected onto its Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCurrentDiamond : MonoBehaviour
{
    private bool collected;

    private void Start()
    {
        var active = PreferencesManager.GetDiamondState(PreferencesManager.currentLevel) != DiamondState.NotExist;
        // A deactivated object no longer gets Update calls, so levels without a diamond do no
        // polling.
        gameObject.SetActive(active);

        // Seeding from the toggle means Update writes only when progress differs from what is
        // already shown.
        collected = GetComponent<Toggle>().isOn;
    }

    private void Update()
    {
        var newCollected = ProgressController.currentDiamondCollected;

        if (this.collected != newCollected)
        {
            this.collected = newCollected;
            GetComponent<Toggle>().isOn = collected;
        }
    }
}
