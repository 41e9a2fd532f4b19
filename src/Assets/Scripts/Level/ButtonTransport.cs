/*
 * On pointer press, not on click, tells the Player-tagged PlayerControl to transport, unless the
 * Button on this object is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonTransport : MonoBehaviour, IPointerDownHandler {

    private PlayerControl player;

    private void Awake()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        player.Transport();
    }
}
