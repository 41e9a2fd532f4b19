/*
 * Kills the player when they fall below bottomY or when Death is called from elsewhere. It turns
 * the main camera grayscale, plays the death effects and animation, and disables movement and
 * control. One second later it reports the death to ResultController.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Toolkit.Utils;

public class PlayerDeath : MonoBehaviour
{
    private Animator anim;
    private PlayerEffects playerEffects;
    public const float bottomY = -10;

    void Awake()
    {
        anim = GetComponentInParent<Animator>();
        playerEffects = GetComponent<PlayerEffects>();
    }

    void Update()
    {
        if (Time.timeScale != 0)
        {
            if (transform.position.y < bottomY)
            {
                Death();
            }
        }
    }

    public void Death()
    {
        Grayscale g = Camera.main.GetComponent<Grayscale>();
        // The Grayscale flag also marks the player as already dead, so repeated calls run the
        // sequence only once, such as every frame spent below bottomY.
        if (!g.enabled)
        {
            g.enabled = true;

            playerEffects.Death();
            anim.SetTrigger("Death");

            GetComponent<PlayerMovement>().enabled = false;
            GetComponent<PlayerControl>().enabled = false;
            
            StartCoroutine(InvokeUtil.WaitForSeconds(() =>
            {
                ResultController.Instance().Death();
    
            }, 1.0f));
        }
    }
}
