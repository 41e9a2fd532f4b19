/*
 * Grants the Napoleon hat, 60 hearts and the free-award flag on each click while the Button is
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonFreeAward : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        PreferencesManager.PurchaseItemHat(Hat.Napoleon);
        PreferencesManager.heartCount += 60;
        PreferencesManager.freeAwardFinished = true;
    }

}
