/*
 * Tints child sprites and enables the player's point jump while the player is inside this trigger;
 * on exit, jumping is disabled at once but the tint resets 0.1 seconds later.
 */
using UnityEngine;
using Toolkit.Utils;

public class JumpPointTrigger : MonoBehaviour 
{
    public Color defaultColor = Color.white;
    public Color activeColor = Color.white;

    private SpriteRenderer[] srs;
    private PlayerControl player;

    private void Awake()
    {
        srs = GetComponentsInChildren<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
    }

    private void Start()
    {
		foreach (var sr in srs)
		{
			sr.color = defaultColor;
		}
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Tags.kPlayer))
        {
	        // Cancels any pending delayed tint reset from a recent exit so it cannot overwrite the
	        // active colour.
	        StopAllCoroutines();
	        foreach (var sr in srs)
	        {
	            sr.color = activeColor;
	        }

            player.pointJumpEnabled = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(Tags.kPlayer))
        {
	        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
	        {
				foreach (var sr in srs)
				{
					sr.color = defaultColor;
				}
	        }, 0.1f));

            // Runs immediately, without waiting for the delayed colour reset.
            player.pointJumpEnabled = false;
        }
    }

}
