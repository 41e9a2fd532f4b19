/*
 * Spawns movement dust effects around a row of platform pieces. Each public Platform method checks
 * its side's flag, then places a new vertical, horizontal or dynamic prefab instance as a child at
 * a local offset, usually 2.05 units per piece index. PlayGravelParticle forwards the request to
 * the PlatformGravel pieces found at Awake.
 */
using UnityEngine;

public class PlatformParticles : MonoBehaviour
{
    /// <summary>
    /// Collected once in Awake, so gravel pieces added later are not reached by PlayGravelParticle.
    /// </summary>
    PlatformGravel[] gravels;

    public Transform verticalParticlePrefab;
    public Transform horizontalParticlePrefab;
    public Transform dynamicParticlePrefab;

    public bool leftParticleEnabled = true;
    public bool rightParticleEnabled = true;

    public bool leftToParticleEnabled = true;
    public bool rightToParticleEnabled = true;

    void Awake()
    {
        gravels = GetComponentsInChildren<PlatformGravel>();
    }

    /// <summary>
    /// The name passed in is the object's layer name, so the effects land on the sorting layer that
    /// shares that name.
    /// </summary>
    void UpdateSortingLayer(Renderer[] renderers, string sortingLayerName)
    {
        foreach (Renderer render in renderers)
        {
            render.sortingLayerName = sortingLayerName;
        }
    }

    /// <summary>
    /// Each spawn re-sorts every particle renderer under this object, including earlier effects
    /// that are still alive.
    /// </summary>
    Transform PlayMoveVerticalParticle(Vector3 position)
    {
        Transform tParticle = Instantiate(verticalParticlePrefab);
        tParticle.SetParent(this.transform, false);
        tParticle.localPosition = position;
        UpdateSortingLayer(GetComponentsInChildren<ParticleSystemRenderer>(), LayerMask.LayerToName(this.gameObject.layer));

        return tParticle;
    }

    Transform PlayMoveHorizontalParticle(Vector3 position)
    {
        Transform tParticle = Instantiate(horizontalParticlePrefab);
        tParticle.SetParent(this.transform, false);
        tParticle.localPosition = position;
        UpdateSortingLayer(GetComponentsInChildren<ParticleSystemRenderer>(), LayerMask.LayerToName(this.gameObject.layer));

        return tParticle;
    }

    Transform PlayMoveDynamicParticle(Vector3 position)
    {
        Transform tParticle = Instantiate(dynamicParticlePrefab);
        tParticle.SetParent(this.transform, false);
        tParticle.localPosition = position;
        UpdateSortingLayer(GetComponentsInChildren<ParticleSystemRenderer>(), LayerMask.LayerToName(this.gameObject.layer));

        return tParticle;
    }

    public void PlatformUpLeft(int index)
    {
        if (leftParticleEnabled == true)
        {
            // Offsets step 2.05 units along local x per index; index 3 places the effect at x
            // 6.15.
            PlayMoveVerticalParticle(new Vector3(2.05f * index, 0, 0));
        }
    }

    public void PlatformUpRight(int index)
    {
        if (rightParticleEnabled == true)
        {
            PlayMoveVerticalParticle(new Vector3(2.05f * index, 0, 0));
        }
    }

    public void PlatformDownLeft(int index)
    {
        if (leftParticleEnabled == true)
        {
            Transform tParticle = PlayMoveVerticalParticle(new Vector3(2.05f * index, 0, 0));
            // Reparenting with worldPositionStays true keeps the effect where it spawned while it
            // follows the named piece afterwards; index 2 looks up the child Platform-01-03.
            tParticle.SetParent(transform.FindChild("Platform-01-0" + (index + 1)), true);
        }
    }

    public void PlatformDownRight(int index)
    {
        if (rightParticleEnabled == true)
        {
            Transform tParticle = PlayMoveVerticalParticle(new Vector3(2.05f * index, 0, 0));
            // This variant builds the child name from the index itself, so index 2 picks
            // Platform-01-02.
            tParticle.SetParent(transform.FindChild("Platform-01-0" + (index + 0)), true);
        }
    }

    public void PlatformHorizontalLeft(int index)
    {
        if (leftParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, 0, 0));
        }
    }

    public void PlatformHorizontalRight(int index)
    {
        if (rightParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, 0, 0));
        }
    }

    public void PlatformLayerLeftFromFront(int index)
    {
        if (leftParticleEnabled == true)
        {
            // From-front layer moves start the effect 1.5 units lower and 3 units toward negative
            // z; the from-back variants flip both offsets.
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, -1.5f, -3));
        }
    }

    public void PlatformLayerRightFromFront(int index)
    {
        if (rightParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, -1.5f, -3));
        }
    }

    public void PlatformLayerLeftFromBack(int index)
    {
        if (leftParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, 1.5f, 3));
        }
    }

    public void PlatformLayerRightFromBack(int index)
    {
        if (rightParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, 1.5f, 3));
        }
    }

    public void PlatformLayerLeftTo(int index)
    {
        // These two check the leftTo and rightTo flags rather than the left and right ones used
        // elsewhere.
        if (leftToParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, 0, 0));
        }
    }

    public void PlatformLayerRightTo(int index)
    {
        if (rightToParticleEnabled == true)
        {
            PlayMoveHorizontalParticle(new Vector3(2.05f * index, 0, 0));
        }
    }

    public void PlatformDynamicLeft()
    {
        if (leftParticleEnabled == true)
        {
            // Dynamic effects use fixed local offsets rather than an index: -0.95 on the left and
            // 26.48 on the right.
            PlayMoveDynamicParticle(new Vector3(-0.95f, 0, 0));
        }
    }

    public void PlatformDynamicRight()
    {
        if (rightParticleEnabled == true)
        {
            PlayMoveDynamicParticle(new Vector3(26.48f, 0, 0));
        }
    }

    public void PlayGravelParticle()
    {
        // Each gravel piece spawns only if its own dropWhenMove is set.
        foreach (PlatformGravel gravel in gravels)
        {
            gravel.PlayGravelParticle();
        }
    }
}
