/*
 * Enables the FlyerCreator on this object once the player passes the trigger, which starts its
 * waves.
 */
using UnityEngine;

public class ActiveTriggerFlyer : ActiveTrigger
{

    private FlyerCreator creator;

    protected override void Awake()
    {
        base.Awake();

        creator = GetComponent<FlyerCreator>();
    }

    protected override void Inactive()
    {

    }

    protected override void Active()
    {
		creator.enabled = true;
	}

}
