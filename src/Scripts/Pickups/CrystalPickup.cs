/*
 * Makes a crystal that removes itself at level start if saved data already marks it collected for
 * the current level. Otherwise, when the Player touches it, it sets its bit in the current crystal
 * mask, plays its effect and sound, and destroys itself after the particle duration.
 */
using UnityEngine;

public class CrystalPickup : MonoBehaviour
{
    /// <summary>
    /// Bit position in the crystal mask; index 2 sets the value 4.
    /// </summary>
    public int index;
    public SpriteRenderer halo;

    private SpriteRenderer sr;
    private Collider2D c2d;
    private AudioSource audioSource;
    private ParticleSystem particle;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        c2d = GetComponent<Collider2D>();
        audioSource = GetComponent<AudioSource>();
        particle = GetComponentInChildren<ParticleSystem>();
    }

    void Start()
    {
        bool collected = PreferencesManager.IsCrystalCollected(PreferencesManager.currentLevel, index);
        if (collected)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Mark this crystal as collected.
            ProgressController.currentCrystalConfig |= (1 << index);

            c2d.enabled = sr.enabled = halo.enabled = false;
            particle.Play();
            audioSource.Play();

            Destroy(gameObject, particle.main.duration);
        }
    }
}
