/*
 * Zooms the camera once: the first player contact deactivates this object and then calls Zoom.
 */
using UnityEngine;

public class ZoomerTrigger : MonoBehaviour
{

	private CameraZoom zoom;

	private void Awake()
	{
		zoom = Camera.main.GetComponentInParent<CameraZoom> ();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag (Tags.kPlayer)) 
		{
			gameObject.SetActive (false);
			zoom.Zoom ();
		}
	}

}
