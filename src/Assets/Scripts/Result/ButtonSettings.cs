/*
 * Forwards clicks to ResultController.Settings, ignoring them while the Button on this object is
 * not interactable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonSettings : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        ResultController.Instance().Settings();
    }

}
