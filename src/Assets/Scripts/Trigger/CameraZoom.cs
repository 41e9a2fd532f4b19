/*
 * Caches the Animator on Awake; Zoom then fires its ZoomIn trigger.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{

	private Animator anim;

	private void Awake()
	{
		anim = GetComponent<Animator> ();
	}

	public void Zoom()
	{
		anim.SetTrigger ("ZoomIn");
	}

}
