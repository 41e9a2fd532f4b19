/*
 * Hides this object's sprite from Start until the player passes the trigger, then shows it.
 */
using UnityEngine;

public class ActiveTriggerAppear : ActiveTrigger 
{
	private SpriteRenderer sr;

    protected override void Awake()
	{
        base.Awake();

		sr = GetComponent<SpriteRenderer>();
	}

	protected override void Inactive()
	{
		sr.enabled = false;
	}

	protected override void Active()
	{
		sr.enabled = true;
	}

}
