/*
 * Passes the chosen delay to the parent Animator as the integer parameter Delay.
 */
using UnityEngine;

public class EnemyDelay : MonoBehaviour 
{
	public Delay delay;

	private void Start () 
	{
		GetComponentInParent<Animator>().SetInteger("Delay", (int)delay);
	}
}
