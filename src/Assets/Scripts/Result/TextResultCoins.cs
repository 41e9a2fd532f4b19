/*
 * ShowCoins copies ProgressController.currentCoins into this object's Text as a decimal string.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextResultCoins : MonoBehaviour {

    public void ShowCoins()
    {
        GetComponent<Text>().text = ProgressController.currentCoins.ToString();
    }

}
