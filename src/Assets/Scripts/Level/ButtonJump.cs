/*
 * Maps holding the jump button to the Player-tagged PlayerControl: a press calls JumpStart and a
 * release calls JumpEnd, and both are ignored while the Button on this object is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonJump : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    private PlayerControl player;

    private void Awake()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        player.JumpStart();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        player.JumpEnd();
    }
}
