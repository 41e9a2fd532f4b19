/*
 * Replays the current level on click, unless the attached Button is not interactable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonReplay : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        // Pointer clicks still arrive while a Button is non-interactable, so this check is what
        // blocks replay while CanvasResult has disabled the buttons.
        if (!GetComponent<Button>().interactable) return;

        GameController.Instance().ReplayLevel();
    }

}
