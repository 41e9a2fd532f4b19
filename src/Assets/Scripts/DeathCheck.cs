/*
 * Kills the player when a collider tagged as body enters this trigger.
 */
using UnityEngine;

public class DeathCheck : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Tags.kBody))
        {
            other.GetComponentInParent<PlayerDeath>().Death();
        }
    }
}
