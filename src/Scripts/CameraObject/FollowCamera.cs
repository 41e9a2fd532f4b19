/*
 * Keeps this object at a fixed offset from the main camera every LateUpdate; Start sets that
 * offset from its own position, its gap to the camera, or the Inspector value.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	public OffsetType offsetType;
	public Vector3 offset;

	void Start ()
	{
		switch (offsetType)
		{
		case OffsetType.CurrentPosition:
			offset = transform.position;
			break;
		case OffsetType.CameraRelative:
			offset = transform.position - Camera.main.transform.position;
			break;
		case OffsetType.Custom:
			break;
		default:
			break;
		}
	}

	void LateUpdate ()
	{
		transform.position = Camera.main.transform.position + offset;
	}
}
