/*
 * Drives a day cycle of colours. The day is cut into one segment per background colour, and each
 * frame blends from the current segment's colour toward the next. Background materials and the
 * camera background take this blend. Platform materials on the player's target layer take the
 * active palette, and the rest take the inactive one. secondsPerDay and timeOffset are static and
 * are also read by SkyRotator.
 */
using UnityEngine;

public class Environment : MonoBehaviour
{

    private static float secondsPerSegment;
    public static float secondsPerDay = 360f;
    public static float timeOffset = 0f;

    public Color[] backgroundColors;
    public Color[] platformActiveColors;
    public Color[] platformInactiveColors;
    public Material[] backgroundMaterials;
    public Material[] platformFrontMaterials;
    public Material[] platformMiddleMaterials;
    public Material[] platformBackMaterials;

    private Color backgroundColor;
    private PlayerControl playerControl;

    private void Start()
    {
        playerControl = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
        backgroundColor = Camera.main.backgroundColor;
        // The segment length is set once in Start. Both platform colour arrays must be at least as
        // long as backgroundColors, because the same indices read them.
        secondsPerSegment = secondsPerDay / backgroundColors.Length;
    }

    private void Update()
    {
        float seconds = Time.time + timeOffset;
        float ratio = seconds % secondsPerDay / secondsPerDay;

        // Example with 360 s days and four colours: at 100 s the day ratio is 0.278, so preIndex
        // is 1 and nextIndex is 2. The segment is 90 s long, so the blend ratio below is 10/90,
        // about 0.11.
        int preIndex = (int)(backgroundColors.Length * ratio) % backgroundColors.Length;
        // The index wraps, so the last segment blends back to the first colour.
        int nextIndex = (preIndex + 1) % backgroundColors.Length;

        ratio = seconds % secondsPerSegment / secondsPerSegment;

        foreach (var mat in backgroundMaterials)
        {
            mat.color = Color.Lerp(backgroundColors[preIndex], backgroundColors[nextIndex], ratio);
            Camera.main.backgroundColor = backgroundColor * mat.color;
        }

        // These defaults match the front-layer case and stay in place when the target layer
        // matches none of the three.
        Material[] actives = platformFrontMaterials;
        Material[] fronts = platformMiddleMaterials;
        Material[] backs = platformBackMaterials;

        if (playerControl.targetLayer == Layers.kPlayerFrontLayer)
        {
            actives = platformFrontMaterials;
            fronts = platformMiddleMaterials;
            backs = platformBackMaterials;
        }
        else if (playerControl.targetLayer == Layers.kPlayerMiddleLayer)
        {
            actives = platformMiddleMaterials;

            // For the middle layer, the game controller's layer index decides which of the other
            // two material sets counts as front.
            LayerIndex layerIndex = GameController.Instance().layerIndex;
            if (layerIndex == LayerIndex.Front)
            {
                fronts = platformFrontMaterials;
                backs = platformBackMaterials;
            }
            else if (layerIndex == LayerIndex.MiddleAndBack)
            {
                fronts = platformBackMaterials;
                backs = platformFrontMaterials;
            }
        }
        else if (playerControl.targetLayer == Layers.kPlayerBackLayer)
        {
            actives = platformBackMaterials;
            fronts = platformMiddleMaterials;
            backs = platformFrontMaterials;
        }

        foreach (var mat in actives)
        {
            mat.color = Color.Lerp(platformActiveColors[preIndex], platformActiveColors[nextIndex], ratio);
        }
        foreach (var mat in fronts)
        {
            mat.color = Color.Lerp(platformInactiveColors[preIndex], platformInactiveColors[nextIndex], ratio);
        }
        foreach (var mat in backs)
        {
            mat.color = Color.Lerp(platformInactiveColors[preIndex], platformInactiveColors[nextIndex], ratio);
        }
    }

    private void OnDestroy()
    {
        // 还原颜色，因为Material是asset不随场景卸载
        foreach (var mat in platformFrontMaterials)
        {
            mat.color = platformActiveColors[3];
        }
    }

    public static void ResetTimeOffset()
    {
        timeOffset = 0f;
    }

}
