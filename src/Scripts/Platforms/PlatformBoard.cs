/*
 * Blocks jumping and transport while the player touches the board, then on leaving launches the
 * player in a fixed up-right direction and restores both abilities.
 */
using UnityEngine;

public class PlatformBoard : MonoBehaviour
{
    PlayerControl playerControl;
    Rigidbody2D playerRb2d;
    public float force = 1000;

    void Awake()
    {
        GameObject player = GameObject.FindWithTag("Player");
        playerControl = player.GetComponent<PlayerControl>();
        playerRb2d = player.GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerControl.jumpEnabled = false;
            playerControl.transportEnabled = false;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // Zeroing the velocity first makes every launch identical; (1, 0.35) normalized is
            // about (0.94, 0.33), which is then scaled by force.
            playerRb2d.velocity = Vector2.zero;
            playerRb2d.AddForce(new Vector3(1f, 0.35f, 0).normalized * force);

            playerControl.jumpEnabled = true;
            playerControl.transportEnabled = true;
        }
    }
}
