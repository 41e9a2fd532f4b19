/*
 * Spawns the particle prefab under this object unless the object sits on the enemy layer the
 * current layer mode leaves out, then removes the prefab's collider after one particle cycle.
 */
using UnityEngine;

public class BombCreator : MonoBehaviour 
{
	public Transform particlePrefab;

	private void Start ()
	{
        // && binds tighter than ||, so each mode is paired with its own excluded layer.
        if (GameController.Instance().layerIndex == LayerIndex.Front && gameObject.layer == Layers.kEnemyBackLayer || 
            GameController.Instance().layerIndex == LayerIndex.MiddleAndBack && gameObject.layer == Layers.kEnemyFrontLayer)
        {
            return;
        }

        Transform particle = Instantiate (particlePrefab);
		particle.SetParent (transform, false);
		Destroy (particle.GetComponentInChildren<Collider2D> ().gameObject, particle.GetComponentInChildren<ParticleSystem> ().main.duration);
	}
}
