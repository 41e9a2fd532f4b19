/*
 * Walk sets the horizontal velocity to speed and keeps the vertical velocity; the default speed
 * moves left.
 */
using UnityEngine;

public class EnemyWalk : MonoBehaviour 
{
	public float speed = -3f;

	private Rigidbody2D rb2d;

	private void Awake()
	{
		rb2d = GetComponent<Rigidbody2D> ();
	}

	public void Walk()
	{
		rb2d.velocity = new Vector2 (speed, rb2d.velocity.y);
	}
}
