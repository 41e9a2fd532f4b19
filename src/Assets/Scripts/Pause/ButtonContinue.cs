/*
 * Forwards every click on this object to ResultController.Continue, with no interactable check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonContinue : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        ResultController.Instance().Continue();
    }

}
