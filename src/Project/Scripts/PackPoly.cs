/*
 * Updates a pack's UI each time it is enabled, from two static PackController flags: one swaps the
 * button label and price objects, the other sets price text transparency.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackPoly : MonoBehaviour 
{
    public Text buttonText;
    public GameObject clearPrice;
    public GameObject polyPrice;

    private void OnEnable()
    {
        if (PackController.buttonPoly)
        {
            buttonText.text = "领取";
            clearPrice.SetActive(false);
            polyPrice.SetActive(true);
        }

        var polyPriceText = polyPrice.GetComponent<Text>();

        if (PackController.pricePoly)
        {
            // Only alpha changes; the current RGB is kept.
            polyPriceText.color = new Color(polyPriceText.color.r, polyPriceText.color.g, polyPriceText.color.b, 0.6f);
        }
        else
        {
            polyPriceText.color = new Color(polyPriceText.color.r, polyPriceText.color.g, polyPriceText.color.b, 0.8f);
        }
    }
}
