/*
 * Pauses the game through PauseController on every click, with no interactable check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonPause : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        PauseController.Instance().Pause();
    }
}
