/*
 * Spawns a gravel particle effect as a child of a platform piece. This happens when something
 * enters its trigger or, if dropWhenMove is set, when PlatformParticles forwards a request; with
 * dropGravel set, the piece's own sprite is hidden as well.
 */
using UnityEngine;

public class PlatformGravel : MonoBehaviour
{
    public Transform particlePrefab;
    public bool dropGravel = false;
    public bool dropWhenMove = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Unity still sends trigger callbacks to disabled components, so this check keeps a
        // disabled gravel piece from spawning particles.
        if (enabled)
        {
            PlayParticle();
        }
    }

    void UpdateSortingLayer(Renderer[] renderers, string sortingLayerName)
    {
        foreach (Renderer render in renderers)
        {
            render.sortingLayerName = sortingLayerName;
        }
    }

    void PlayParticle()
    {
        SpriteRenderer renderer = this.GetComponent<SpriteRenderer>();
        if (renderer && dropGravel)
        {
            renderer.enabled = false;
        }

        Transform tParticle = Instantiate(particlePrefab);
        tParticle.SetParent(this.transform, false);
        tParticle.localPosition = Vector3.zero;
        UpdateSortingLayer(GetComponentsInChildren<ParticleSystemRenderer>(), LayerMask.LayerToName(this.gameObject.layer));
    }

    public void PlayGravelParticle()
    {
        if (dropWhenMove)
        {
            PlayParticle();
        }
    }
}
