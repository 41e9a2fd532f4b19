/*
 * Shows this button only on the PlayCn purchase platform; a click on an interactable button calls
 * the static Android Java method moreGame and then disposes the class handle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonMoreGame : MonoBehaviour, IPointerClickHandler 
{
    private void Start()
    {
        gameObject.SetActive(PurchaseController.platform == PurchasePlatform.PlayCn);
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        if(GetComponent<Button>().interactable)
        {
            // The using block disposes the Java class handle right after the one static call.
            using(var purchaseObject = new AndroidJavaClass ("com.fenvivo.purchase.PurchaseApiAdapter"))
            {
                purchaseObject.CallStatic ("moreGame");
            }
        }
    }

    #endregion
}
