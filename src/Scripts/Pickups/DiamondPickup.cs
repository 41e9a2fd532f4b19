/*
 * Makes the level's diamond pickup. On start it records NotAchieved for a level whose diamond
 * state is still Unknown, and removes itself if the diamond is already Achieved. When the Player
 * touches it, it flags the diamond collected for the current run, plays its effect and sound, and
 * destroys it after the particle duration.
 */
using UnityEngine;

public class DiamondPickup : MonoBehaviour
{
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
        DiamondState state = PreferencesManager.GetDiamondState(PreferencesManager.currentLevel);
        if (state == DiamondState.Unknown)
        {
            PreferencesManager.SetDiamondState(PreferencesManager.currentLevel, DiamondState.NotAchieved);
        }
        else if (state == DiamondState.Achieved)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            ProgressController.currentDiamondCollected = true;

            c2d.enabled = sr.enabled = halo.enabled = false;
            particle.Play();
            audioSource.Play();

            Destroy(gameObject, particle.main.duration);

        }
    }
}
