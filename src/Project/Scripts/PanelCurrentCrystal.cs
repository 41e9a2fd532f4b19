/*
 * Polls the current crystal count every frame and rewrites the child toggles only when that count
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCurrentCrystal : MonoBehaviour 
{
    /// <summary>
    /// Starting at -1 makes the first Update write the toggles for any count that is not negative.
    /// </summary>
    private int count = -1;

    private void Update()
    {
        var count = ProgressController.CrystalCount();

        if (this.count != count)
        {
            this.count = count;

            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<Toggle>().isOn = i < this.count;
            }
        }
    }
}
