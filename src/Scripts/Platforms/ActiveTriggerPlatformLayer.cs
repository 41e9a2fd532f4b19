/*
 * Fires LayerGoBack or LayerGoFront on the Animator on this object or a parent, chosen by
 * moveDirection, when Active runs; other values fire nothing.
 */
using UnityEngine;

public class ActiveTriggerPlatformLayer : ActiveTrigger
{
    public MoveDirection moveDirection;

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
        switch (moveDirection)
        {
            case MoveDirection.GoBack:
                anim.SetTrigger("LayerGoBack");
                break;
            case MoveDirection.GoFront:
                anim.SetTrigger("LayerGoFront");
                break;
        }
    }
}
