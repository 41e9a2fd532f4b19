/*
 * Fires the Move trigger on the Animator on this object or a parent whenever Active runs.
 */
using UnityEngine;

public class ActiveTriggerPlatformMove : ActiveTrigger
{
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
        anim.SetTrigger("Move");
    }
}
