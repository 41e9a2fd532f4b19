/*
 * Plays the player's sounds and particles and keeps sprite and particle sorting layers in step
 * with the player's physics depth layer. Awake parents the player under the object tagged Ground.
 * It instantiates the particle prefabs, placing some under the player at the ground-check point
 * and others beside the player so they stay where they were emitted, and caches their renderers. A
 * playerState field makes footstep, slide, landing, jump and transport effects start only when the
 * state changes, not on every call. PlayerControl calls GoBack or GoFront and TransFrom when a hop
 * starts, UpdateFirstLayerAlpha during the z move and TransTo at its end.
 */
using UnityEngine;

public class PlayerEffects : MonoBehaviour
{
    public AudioSource runningAudioSource;
    public AudioSource landingAudioSource;
    public AudioSource controlAudioSource;

    public Transform particleRunPrefab;
    public Transform particleLandPrefab;
    public Transform particleJumpPrefab;
    public Transform particleTransPrefab;
    
    public AudioClip[] footstepClips;
    public AudioClip slidedownClip;
    public AudioClip landingLightClip;
    public AudioClip landingHardClip;
    public AudioClip[] jumppingClips;
    public AudioClip transportGoFrontClip;
    public AudioClip transportGoBackClip;
    public AudioClip[] deathClips;

    /// <summary>
    /// Two sprite groups. During a transport the first sorts in the nearer layer and fades, while
    /// the second sorts in the farther one.
    /// </summary>
    public Transform firstLayer;
    public Transform secondLayer;

    private Rigidbody2D rb2d;
    private PlayerMovement playerMovement;
    private ParticleSystem particleRunning;
    private ParticleSystem particleLanding;
    private ParticleSystem particleJumpping;
    private ParticleSystem particleTransportFrom;
    /// <summary>
    /// Starts as Landing, so a first Landing call plays nothing.
    /// </summary>
    private PlayerState playerState = PlayerState.Landing;

    private SpriteRenderer[] srs1;
    private SpriteRenderer[] srs2;
    private ParticleSystemRenderer[] particleRunningRenderers;
    private ParticleSystemRenderer[] particleLandingRenderers;
    private ParticleSystemRenderer[] particleJumppingRenderers;
    private ParticleSystemRenderer[] particleTransportFromRenderers;

    void Awake()
    {
        Transform ground = GameObject.FindWithTag("Ground").transform;
        // Keeps the player's world position while it moves under Ground.
        transform.SetParent(ground, true);
        rb2d = GetComponent<Rigidbody2D>();
        playerMovement = GetComponent<PlayerMovement>();
        Transform tRunning = Instantiate(particleRunPrefab);
        tRunning.SetParent(transform, false);
        tRunning.localPosition = playerMovement.groundCheck.localPosition;
        Transform tLanding = Instantiate(particleLandPrefab);
        // Landing, jump and departure particles are siblings of the player, so bursts stay in the
        // world instead of following it.
        tLanding.SetParent(transform.parent, false);
        Transform tJumpping = Instantiate(particleJumpPrefab);
        tJumpping.SetParent(transform.parent, false);
        Transform tTransportFrom = Instantiate(particleTransPrefab);
        tTransportFrom.SetParent(transform.parent, false);
        Transform tTransportTo = Instantiate(particleTransPrefab);
        tTransportTo.SetParent(transform, false);
        tTransportTo.localPosition = playerMovement.groundCheck.localPosition;
        particleRunning = tRunning.GetComponent<ParticleSystem>();
        particleLanding = tLanding.GetComponent<ParticleSystem>();
        particleJumpping = tJumpping.GetComponent<ParticleSystem>();
        particleTransportFrom = tTransportFrom.GetComponent<ParticleSystem>();

        srs1 = firstLayer.GetComponentsInChildren<SpriteRenderer>();
        srs2 = secondLayer.GetComponentsInChildren<SpriteRenderer>();
        particleRunningRenderers = tRunning.GetComponentsInChildren<ParticleSystemRenderer>();
        particleLandingRenderers = tLanding.GetComponentsInChildren<ParticleSystemRenderer>();
        particleJumppingRenderers = particleJumpping.GetComponentsInChildren<ParticleSystemRenderer>();
        particleTransportFromRenderers = tTransportFrom.GetComponentsInChildren<ParticleSystemRenderer>();
    }

    private void UpdateSortingLayer(Renderer[] renderers, string sortingLayerName)
    {
        foreach (Renderer r in renderers)
        {
            r.sortingLayerName = sortingLayerName;
        }
    }

    /// <summary>
    /// Maps the current physics layer to an Effect sorting layer. Default and the in-between layers
    /// leave the renderers unchanged.
    /// </summary>
    private void UpdateEffectsSortingLayer(Renderer[] renderers)
    {
        if (gameObject.layer == Layers.kPlayerFrontLayer)
        {
            UpdateSortingLayer(renderers, "Effect-Front");
        }
        else if (gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            UpdateSortingLayer(renderers, "Effect-Middle");
        }
        else if (gameObject.layer == Layers.kPlayerBackLayer)
        {
            UpdateSortingLayer(renderers, "Effect-Back");
        }
    }

    public void UpdatePlayerSortingLayer(Renderer[] renderers)
    {
        if (gameObject.layer == Layers.kPlayerFrontLayer)
        {
            UpdateSortingLayer(renderers, "Player-Front");
        }
        else if (gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            UpdateSortingLayer(renderers, "Player-Middle");
        }
        else if (gameObject.layer == Layers.kPlayerBackLayer)
        {
            UpdateSortingLayer(renderers, "Player-Back");
        }
    }

    /// <summary>
    /// Changes only alpha and keeps each sprite's colour.
    /// </summary>
    public void UpdateFirstLayerAlpha(float alpha)
    {
        foreach (SpriteRenderer sr in srs1)
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
        }
    }

    public void Footstep()
    {
        if (playerState != PlayerState.Footstep)
        {
            playerState = PlayerState.Footstep;
            // Random.Range with int arguments excludes the maximum, so every clip can be picked.
            // The array must not be empty.
            runningAudioSource.clip = footstepClips[Random.Range(0, footstepClips.Length)];
            runningAudioSource.Play();
            particleRunning.Play();
        }
    }

    public void Slidedown()
    {
        if (playerState != PlayerState.Slidedown)
        {
            playerState = PlayerState.Slidedown;
            runningAudioSource.clip = slidedownClip;
            runningAudioSource.Play();
            particleRunning.Play();
        }
    }

    public void Landing()
    {
        if (playerState != PlayerState.Landing)
        {
            playerState = PlayerState.Landing;
            // A fall faster than 13 units per second picks the hard landing clip.
            if (rb2d.velocity.y < -13)
            {
                landingAudioSource.clip = landingHardClip;
            }
            else
            {
                landingAudioSource.clip = landingLightClip;
            }
            landingAudioSource.Play();
            particleLanding.transform.position = playerMovement.groundCheck.position;
            particleLanding.Play();
        }
    }
    
    public void Jumpping()
    {
        if (playerState != PlayerState.Jumpping)
        {
            playerState = PlayerState.Jumpping;
            particleJumpping.transform.position = playerMovement.groundCheck.position;
            particleJumpping.Play();

            controlAudioSource.clip = jumppingClips[Random.Range(0, jumppingClips.Length)];
            controlAudioSource.Play();
        }
    }
    
    /// <summary>
    /// Called before the physics layer changes, so the departure burst sorts in the layer being
    /// left.
    /// </summary>
    public void TransFrom()
    {
        UpdateEffectsSortingLayer(particleTransportFromRenderers);
        particleTransportFrom.transform.position = playerMovement.groundCheck.position;
        particleTransportFrom.Play();
    }

    /// <summary>
    /// Called when ScalePlayer ends, so the cached particles take the sorting layer of the layer
    /// the player arrived on.
    /// </summary>
    public void TransTo()
    {
        UpdateEffectsSortingLayer(particleRunningRenderers);
        UpdateEffectsSortingLayer(particleJumppingRenderers);
        UpdateEffectsSortingLayer(particleLandingRenderers);
    }

    /// <summary>
    /// The first layer takes the nearer sorting layer and fades in during the move, while the
    /// second stays in the current one.
    /// </summary>
    public void GoFront()
    {
        if (gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            UpdateSortingLayer(srs2, "Player-Middle");
            UpdateSortingLayer(srs1, "Player-Front");
        }
        else if (gameObject.layer == Layers.kPlayerBackLayer)
        {
            UpdateSortingLayer(srs2, "Player-Back");
            UpdateSortingLayer(srs1, "Player-Middle");
        }
        
        // The sound plays only on entering the Transport state. A second transport before any
        // other effect changes the state stays silent.
        if (playerState != PlayerState.Transport)
        {
            playerState = PlayerState.Transport;
            controlAudioSource.clip = transportGoFrontClip;
            controlAudioSource.Play();
        }
    }

    /// <summary>
    /// The first layer stays in the current sorting layer and fades out, while the second moves one
    /// layer back.
    /// </summary>
    public void GoBack()
    {
        if (gameObject.layer == Layers.kPlayerFrontLayer)
        {
            UpdateSortingLayer(srs1, "Player-Front");
            UpdateSortingLayer(srs2, "Player-Middle");
        }
        else if (gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            UpdateSortingLayer(srs1, "Player-Middle");
            UpdateSortingLayer(srs2, "Player-Back");
        }
        
        if (playerState != PlayerState.Transport)
        {
            playerState = PlayerState.Transport;
            controlAudioSource.clip = transportGoBackClip;
            controlAudioSource.Play();
        }
    }

    public void Death()
    {
        StopRunningEffect();
        controlAudioSource.clip = deathClips[Random.Range(0, deathClips.Length)];
        controlAudioSource.Play();
    }

    public void StopRunningEffect()
    {
        // Running sound and particles are stopped together, but only if the running audio is still
        // playing.
        if (runningAudioSource.isPlaying)
        {
            runningAudioSource.Stop();
            particleRunning.Stop();
        }
    }
}
