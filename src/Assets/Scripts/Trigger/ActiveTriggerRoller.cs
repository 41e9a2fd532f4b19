/*
 * Once the player passes the trigger, turns on physics for the child Wheel body and plays this
 * object's audio.
 */
using UnityEngine;

public class ActiveTriggerRoller : ActiveTrigger
{

    private Rigidbody2D wheel;
	private AudioSource audioSource;

	protected override void Awake()
	{
		base.Awake();
		wheel = transform.FindChild("Wheel").GetComponent<Rigidbody2D>();
		audioSource = GetComponent<AudioSource> ();
	}

	protected override void Inactive()
	{

	}

	protected override void Active()
	{
		wheel.simulated = true;
		audioSource.Play ();
	}

}
