/*
 * Turns this object about z so its x axis points at the player. A player straight above gives 90
 * degrees.
 */
using UnityEngine;

public class EyeFollow : MonoBehaviour 
{

	private Transform player;

	private void Awake()
	{
		player = GameObject.FindWithTag ("Player").transform;
	}

	private void Update () 
	{
		Vector2 offset = player.position - transform.position;
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg);
	}
}
