/*
 * On the Player's entry, turns its collider off to fire once, hides the player, completes the
 * level and passes totalDiamonds to vesselsDiamond.
 */
using UnityEngine;

public class VesselTrigger : MonoBehaviour
{
    public VesselsDiamond vesselsDiamond;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<Collider2D>().enabled = false;
            other.gameObject.SetActive(false);

            ResultController.Instance().Completed();

            vesselsDiamond.Trigger(PreferencesManager.totalDiamonds);
        }
    }
}
