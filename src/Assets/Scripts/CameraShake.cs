/*
 * Shakes this transform around its starting local position using Perlin noise while either flag is
 * set, and snaps it back when both are cleared.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public float lightOffset = 50.0f;
    public float heavyOffset = 100.0f;
    public float lightRange = 0.5f;
    public float heavyRange = 1.0f;
    public float value = 5.0f;

    [HideInInspector]
    public bool shakeLight = false;
    [HideInInspector]
    public bool shakeHeavy = false;

    private Vector2 random;
    private Vector3 originalPosition;

    private void Awake()
    {
        // Random per-axis seeds pick different noise rows, so X and Y move independently.
        random = new Vector2(Random.Range(-value, value), Random.Range(-value, value));
        originalPosition = transform.localPosition;
    }

    private void Update()
    {
        if (shakeHeavy || shakeLight)
        {
            float offset, range;
            // Heavy takes priority when both flags are set.
            if (shakeHeavy)
            {
                offset = heavyOffset;
                range = heavyRange;
            }
            else
            {
                offset = lightOffset;
                range = lightRange;
            }

            // Noise in 0 to 1 is recentred to -range to range, so a heavy shake moves up to one
            // unit each way.
            float offsetX = (Mathf.PerlinNoise(Time.time * offset, random.x) - 0.5f) * 2f * range;
            float offsetY = (Mathf.PerlinNoise(Time.time * offset, random.y) - 0.5f) * 2f * range;

            transform.localPosition = originalPosition + new Vector3(offsetX, offsetY, 0);
        }
        else
        {
            transform.localPosition = originalPosition;
        }
    }
}
