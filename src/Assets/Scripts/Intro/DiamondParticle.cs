/*
 * Exposes one public call that starts the assigned particle system playing.
 */
using UnityEngine;

public class DiamondParticle : MonoBehaviour {

    public ParticleSystem diamondParticle;

    public void PlayParticle()
    {
        diamondParticle.Play();
    }

}
