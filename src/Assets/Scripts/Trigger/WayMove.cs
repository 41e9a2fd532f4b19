/*
 * While move is set, glides toward each waypoint in turn at speed units per second, looping back
 * to the first after the last.
 */
using UnityEngine;

public class WayMove : MonoBehaviour 
{
	public Transform[] wayPoints;
	public float speed = 2f;

	[HideInInspector]
	public bool move = false;

	private int index;

	private void Update()
	{
		if (move && wayPoints.Length > 0)
		{
			Vector3 target = wayPoints[index].position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			if (transform.position == target)
			{
				index = (index + 1) % wayPoints.Length;
			}
		}
	}
}
