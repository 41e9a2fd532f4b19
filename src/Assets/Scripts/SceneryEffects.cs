/*
 * Holds scenery behaviours. Lightning plays its particle burst at random intervals with a delayed
 * thunder clip. ParticleCreator and ParticleLeaf spawn a particle prefab as a child and move every
 * child particle renderer onto the sorting layer of a sprite. SpriteInvisible hides its object
 * once no camera renders it.
 */
using UnityEngine;
using Toolkit.Utils;

public class Lightning : MonoBehaviour {

    public AudioClip[] lightningClips;
    public float intervalMin = 6;
    public float intervalMax = 10;
    public float soundDelay = 1f;

    private AudioSource audioSource;
    private ParticleSystem particle;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        particle = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Starts an endless chain: each strike schedules the next one, so Start only has to schedule
    /// the first.
    /// </summary>
    private void Start()
    {
        // The float overload of Random.Range returns a value between intervalMin and intervalMax,
        // both included.
        float interval = Random.Range(intervalMin, intervalMax);
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            PlayLightningEffect();
        }, interval));
    }

    private void Update()
    {

    }

    void PlayLightningEffect()
    {
        particle.Play();

        // The sound comes soundDelay seconds after the particle burst. The clip index uses the int
        // overload, whose upper bound is excluded, so any clip can be picked.
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            audioSource.clip = lightningClips[Random.Range(0, lightningClips.Length)];
            audioSource.Play();

        }, soundDelay));
        
        // The next strike is scheduled from the start of this strike, not from the end of its
        // sound.
        float interval = Random.Range(intervalMin, intervalMax);
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            PlayLightningEffect();
        }, interval));
    }

}

public class ParticleCreator : MonoBehaviour {

    public Transform particlePrefab;

    void Awake()
    {
        // With worldPositionStays false, the prefab keeps its local position, rotation and scale
        // under this transform.
        Transform particle = Instantiate(particlePrefab);
        particle.SetParent(transform, false);

        // The sorting layer comes from the parent's SpriteRenderer, so this object must have a
        // parent that carries one. Every particle renderer below this object is updated, including
        // any that existed before the spawn.
        string sortingLayerName = transform.parent.GetComponent<SpriteRenderer>().sortingLayerName;
        UpdateSortingLayer(GetComponentsInChildren<ParticleSystemRenderer>(), sortingLayerName);
    }

    private void UpdateSortingLayer(Renderer[] renderers, string sortingLayerName)
    {
        foreach (Renderer renderer in renderers) {
            renderer.sortingLayerName = sortingLayerName;
        }
    }

}

public class ParticleLeaf : MonoBehaviour {

    public Transform particlePrefab;

    void Start()
    {
        Transform particle = Instantiate(particlePrefab);
        particle.SetParent(transform, false);
        // The particle is lifted by the sprite's texture rect height divided by 100; a height of
        // 250 gives a local y of 2.5.
        particle.localPosition = new Vector3(0, GetComponent<SpriteRenderer>().sprite.textureRect.height / 100, 0);

        UpdateSortingLayer(GetComponentsInChildren<ParticleSystemRenderer>(), GetComponent<SpriteRenderer>().sortingLayerName);
    }

    public void UpdateSortingLayer(Renderer[] renderers, string sortingLayerName)
    {
        foreach (Renderer renderer in renderers) {
            renderer.sortingLayerName = sortingLayerName;
        }
    }

}

public class SpriteInvisible : MonoBehaviour {

    void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }

}
