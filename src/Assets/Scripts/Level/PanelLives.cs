/*
 * Each frame shows child i only while i < lives, so lives 2 with three children shows the first
 * two.
 */
using UnityEngine;

public class PanelLives : MonoBehaviour {

    private void Update()
    {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(i < ProgressController.lives);
        }
    }

}
