/*
 * Maps the inspector-chosen moveTypeHead to one or two named triggers on the Animator on this
 * object or a parent, fired when Active runs; Inactive does nothing.
 */
using UnityEngine;

public class ActiveTriggerPlatformHead : ActiveTrigger
{
    public MoveTypeHead moveTypeHead;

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
        // Combined cases set two triggers in the same frame, and Unity keeps each one set until
        // the animator consumes it; a value with no case fires nothing.
        switch (moveTypeHead)
        {
            case MoveTypeHead.HeadUp1:
                anim.SetTrigger("HeadUp1");
                break;
            case MoveTypeHead.HeadUp1TailUp2:
                anim.SetTrigger("HeadUp1");
                anim.SetTrigger("TailUp2");
                break;
            case MoveTypeHead.HeadLeft1:
                anim.SetTrigger("HeadLeft1");
                break;
            case MoveTypeHead.HeadLeft2MiddleLeft1:
                anim.SetTrigger("HeadLeft2");
                anim.SetTrigger("MiddleLeft1");
                break;
            case MoveTypeHead.HeadUp2:
                anim.SetTrigger("HeadUp2");
                break;
        }
    }
}
