/*
 * Parents anything that collides with the platform to it so it rides along, and moves the player
 * back under the tagged ground object once Active runs.
 */
using UnityEngine;

public class ActiveTriggerMovingPlatform : ActiveTrigger
{
    private Transform ground;

    protected override void Awake()
    {
        base.Awake();
        ground = GameObject.FindWithTag("Ground").transform;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.CompareTag("Player"))
        {
            player.parent = transform;
        }
        else
        {
            col.transform.parent = transform;
        }
    }

    protected override void Inactive()
    {
    }

    protected override void Active()
    {
        player.parent = ground;
    }
}
