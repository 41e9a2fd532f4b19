/*
 * Shows the tip only when coins are below PackController.targetPrice, checked on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckCoins : MonoBehaviour {

    private Text tips;

    private void Awake()
    {
        tips = GetComponent<Text>();
    }

    private void OnEnable()
    {
        tips.enabled = PreferencesManager.totalCoins < PackController.targetPrice;
    }

    
}
