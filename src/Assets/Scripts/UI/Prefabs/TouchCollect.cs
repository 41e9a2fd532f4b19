/*
 * Destroys this object on the first frame the Fire1 button is released.
 */
using UnityEngine;

public class TouchCollect : MonoBehaviour {
	
	#region Monobehavior Methods
	void Update() {
		if (Input.GetButtonUp("Fire1")) {
			Destroy(gameObject);
		}
	}
	#endregion
}
