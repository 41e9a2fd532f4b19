/*
 * Runs the player forward without stopping and detects the ground. Update uses the platform masks
 * that match the player's current depth layer and tests a circle at groundCheck. It feeds grounded
 * and the velocity to the Animator and stops the running effect in the air. FixedUpdate eases
 * horizontal speed toward maxSpeed.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// The field is static, so other scripts read the last value written by any PlayerMovement.
    /// </summary>
    public static bool grounded = false;
    public Transform groundCheck;
    public float maxSpeed = 7.9f;
    public float groundRadius = 0.2f;

    private Rigidbody2D rb2d;
    private Animator anim;
    private PlayerEffects playerEffect;
    
    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        playerEffect = GetComponent<PlayerEffects>();
    }

    void Update()
    {
        if (Time.timeScale != 0)
        {
            // Each depth layer tests only its own platform and up-platform masks, and any layer
            // other than front or middle counts as back.
            if (gameObject.layer == Layers.kPlayerFrontLayer)
            {
                grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, Layers.kPlatformFrontMask | Layers.kPlatformFrontUpMask);
            }
            else if (gameObject.layer == Layers.kPlayerMiddleLayer)
            {
                grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, Layers.kPlatformMiddleMask | Layers.kPlatformMiddleUpMask);
            }
            else
            {
                grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, Layers.kPlatformBackMask | Layers.kPlatformBackUpMask);
            }
            anim.SetBool("Ground", grounded);

            anim.SetFloat("hSpeed", rb2d.velocity.x);
            anim.SetFloat("vSpeed", rb2d.velocity.y);

            if (!grounded)
            {
                playerEffect.StopRunningEffect();
            }
        }
    }

    void FixedUpdate()
    {
        // Each physics step closes 10% of the gap to maxSpeed, going from 0 to 0.79 and then 1.50,
        // and leaves vertical velocity as it is. It stops when PlayerDeath disables this
        // component.
        rb2d.velocity = Vector2.Lerp(rb2d.velocity, new Vector2(maxSpeed, rb2d.velocity.y), 0.1f);
    }
}
