/*
 * Moves the camera to follow the player's CameraTarget child. X tracks the target exactly, y eases
 * toward a remembered height, and both are clamped to a box from (0,0) to maxXAndY.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private const float marginUp = 0f;
	private const float marginDown = 0f;
	private const float smoothUp = 2f;
	private const float smoothDown = 5f;

	private static Vector2 minXAndY = new Vector2(0, 0);
	public Vector2 maxXAndY = new Vector2 (140, 20);

	private Transform target;

	private float targetPositionY;

	private void Awake()
    {
		target = GameObject.FindWithTag("Player").transform.Find("CameraTarget");
	}

	private void Start()
	{
		if (target.position.y > transform.position.y) {
			transform.position = new Vector3 (transform.position.x, target.position.y, transform.position.z);
		}
	}

	private void LateUpdate()
	{
		float x = target.position.x;
		float y = transform.position.y;

		// The camera rises toward a higher target only while the player is grounded, so jumps do
		// not pull it up. A lower target is always followed.
		if (PlayerMovement.grounded) {
			if (target.position.y > transform.position.y) {
				targetPositionY = target.position.y;
			}
		}

		if (target.position.y < transform.position.y) {
			targetPositionY = target.position.y;
		}

		// The Lerp factor is smooth times deltaTime. At 60 fps that is about 0.033 going up and
		// 0.083 going down, so a drop is followed faster than a climb.
		if (targetPositionY > transform.position.y) {
			y = Mathf.Lerp (transform.position.y, targetPositionY, smoothUp * Time.deltaTime);
		} else if (targetPositionY < transform.position.y) {
			y = Mathf.Lerp (transform.position.y, targetPositionY, smoothDown * Time.deltaTime);
		}

		x = Mathf.Clamp(x, minXAndY.x, maxXAndY.x);
		y = Mathf.Clamp(y, minXAndY.y, maxXAndY.y);

		transform.position = new Vector3 (x, y, transform.position.z);
 	}

}
