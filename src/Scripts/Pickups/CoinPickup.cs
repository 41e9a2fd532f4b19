/*
 * Makes a collectible coin that adds coinsValue to the coin total and advances the cube objectives
 * when the Player touches it. A coin flagged defaultInvisible is shown and collidable only while
 * the player is within range. On pickup the coin hides itself, plays its particle effect and one
 * sound, then destroys itself once the effect's duration has passed.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour
{
    public SpriteRenderer halo;
    public bool defaultInvisible = false;

    public AudioClip[] clips;
    private Transform player;
    private SpriteRenderer sr;
    private Collider2D c2d;
    private AudioSource audioSource;
    private ParticleSystem particle;

    public int coinsValue = 1; // How many coins this gives the player when collected.
    public float range = 10f;

    /// <summary>
    /// Shared by every coin, so successive pickups step through clips in turn: with three clips,
    /// the fourth pickup plays clips[0] again.
    /// </summary>
    public static int clipIndex = 0;

    void Awake()
    {
        player = GameObject.FindWithTag("Player").transform;
        sr = GetComponent<SpriteRenderer>();
        c2d = GetComponent<Collider2D>();
        audioSource = GetComponent<AudioSource>();
        particle = GetComponentInChildren<ParticleSystem>();
    }

    void Update()
    {
        if (defaultInvisible)
        {
            // Distance is measured between the two positions in world units. With range 10, a
            // player 9.9 away shows the coin, and one exactly 10 away hides it.
            bool inRange = Vector3.Distance(transform.position, player.position) < range;
            c2d.enabled = inRange;
            halo.enabled = sr.enabled = inRange;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Add the coins to the player's total collected coins.
            ProgressController.currentCoins += coinsValue;

            // If the coin is default invisible...
            if (defaultInvisible)
            {
                ObjectivesController.AddObjectiveValue(ObjectiveType.HiddenCubesNotLessThan, 1);
            }
            ObjectivesController.AddObjectiveValue(ObjectiveType.CubesNotLessThanAndJumpNotGreatThan, 1, 0);
            ObjectivesController.AddObjectiveValue(ObjectiveType.CubesNotLessThanAndContinueNotGreaterThan, 1, 0);

            // Turning the collider off here stops a second trigger while the object waits out its
            // delayed destroy.
            c2d.enabled = sr.enabled = halo.enabled = false;
            particle.Play();
            
            audioSource.clip = clips[clipIndex % clips.Length];
            audioSource.Play();
            ++clipIndex;

            Destroy(gameObject, particle.main.duration);
        }
    }
}
