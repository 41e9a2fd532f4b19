/*
 * Once the player passes the trigger, fires this object's Animator trigger named Trigger; nothing
 * is set beforehand.
 */
using UnityEngine;

public class ActiveTriggerEnemy : ActiveTrigger 
{
	private Animator anim;

	protected override void Awake()
	{
		base.Awake ();

		anim = GetComponent<Animator> ();
	}

	protected override void Inactive()
	{
		
	}

	protected override void Active()
	{
		anim.SetTrigger ("Trigger");
	}
}
