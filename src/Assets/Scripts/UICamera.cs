/*
 * Sets this camera as the world camera of the CoverCanvas and ResultCanvas objects, which are
 * found by name.
 */
using UnityEngine;

public class UICamera : MonoBehaviour 
{
    private void Start () 
    {
	    Camera cam = GetComponent<Camera>();
        GameObject.Find("CoverCanvas").GetComponent<Canvas>().worldCamera = cam;
        GameObject.Find("ResultCanvas").GetComponent<Canvas>().worldCamera = cam;
	}
	
}
