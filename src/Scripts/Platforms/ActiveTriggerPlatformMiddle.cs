/*
 * When Active runs, fires MiddleTailDown1 on the Animator on this object or a parent if
 * moveTypeMiddle selects it, and otherwise leaves it untouched.
 */
using UnityEngine;

public class ActiveTriggerPlatformMiddle : ActiveTrigger
{
    public MoveTypeMiddle moveTypeMiddle;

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
        switch (moveTypeMiddle)
        {
            case MoveTypeMiddle.MiddleTailDown1:
                anim.SetTrigger("MiddleTailDown1");
                break;
        }
    }
}
