/*
 * Once the player passes the trigger, sets move on every listed WayMove.
 */
using UnityEngine;

public class ActiveTriggerRect : ActiveTrigger 
{
	public WayMove[] wayMoves;

	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Inactive()
	{

	}

	protected override void Active()
	{
		foreach (WayMove wayMove in wayMoves) {
			wayMove.move = true;
		}
	}

}
