/*
 * Freezes the player while the vessel crystal animation plays, but only when this run has
 * collected more crystals than the count saved for the current level.
 */
using UnityEngine;
using Toolkit.Utils;

public class CrystalTrigger : MonoBehaviour
{
    public VesselsCrystal vesselsCrystal;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // The collider disables itself on the first player contact, so later contacts do not
            // repeat the check.
            GetComponent<Collider2D>().enabled = false;

            int crystalClearCount = PreferencesManager.CrystalCount(PreferencesManager.currentLevel);
            int crystalCount = ProgressController.CrystalCount();

            // An equal or lower count leaves the player free; for example, saved 2 and collected 3
            // triggers the vessel with 3.
            if (crystalCount > crystalClearCount)
            {
                Animator animator = other.gameObject.GetComponentInParent<Animator>();
                PlayerControl playerControl= other.gameObject.GetComponentInParent<PlayerControl>();
                PlayerMovement playerMovement = other.gameObject.GetComponentInParent<PlayerMovement>();
                PlayerEffects playerEffects= other.gameObject.GetComponentInParent<PlayerEffects>();

                playerEffects.StopRunningEffect();
                animator.SetBool("Idle", true);
                playerControl.enabled = false;
                playerMovement.enabled = false;

                vesselsCrystal.Trigger(crystalCount);

                // The callback scheduled with 2 undoes the freeze above: it clears Idle and
                // re-enables control and movement.
                StartCoroutine(InvokeUtil.WaitForSeconds(() =>
                {
                    animator.SetBool("Idle", false);
                    playerControl.enabled = true;
                    playerMovement.enabled = true;
                }, 2));
            }
        }
    }
}
