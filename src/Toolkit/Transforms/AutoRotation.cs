/*
 * Spins the object about Z at speed degrees per second.
 */
using UnityEngine;

namespace Toolkit.Transforms
{
	public class AutoRotation : MonoBehaviour
	{
		public float speed = 90f;

		private void Update()
		{
			transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
		}
	}
}
