/*
 * Picks one tail animation trigger from moveTypeTail and fires it on the Animator on this object
 * or a parent when Active runs.
 */
using UnityEngine;

public class ActiveTriggerPlatformTail : ActiveTrigger
{
    public MoveTypeTail moveTypeTail;

    private Animator anim;

    protected override void Awake()
    {
        base.Awake();

        anim = GetComponentInParent<Animator>();
    }

    protected override void Inactive()
    {

    }

    protected override void Active()
    {
        // Each case sets exactly one trigger, and an unmatched value fires none.
        switch (moveTypeTail)
        {
            case MoveTypeTail.TailUp1:
                anim.SetTrigger("TailUp1");
                break;
            case MoveTypeTail.TailDown1:
                anim.SetTrigger("TailDown1");
                break;
            case MoveTypeTail.TailUp1HalfMiddleUp1:
                anim.SetTrigger("TailUp1HalfMiddleUp1");
                break;
        }
    }
}
