/*
 * Spawns waves of flyers while enabled. Every waveInterval seconds it places a random number of
 * them across a strip of the given width centred on this object, each with a random height and
 * scale. Flyers are kept as pooled children and reused once inactive. Each flyer placed sets the
 * sprite sorting layers of the active children from this object's physics layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyerCreator : MonoBehaviour 
{

    public Transform flyerPrefab;
    public float waveInterval = 0.5f;
    public float width = 4f;
    public float horizontalOffset = 0.5f;
    public float verticalRange = 1f;
    public float minScale = 1f;
    public float maxScale = 1.3f;
    public int minCount = 2;
    public int maxCount = 3;

    private double lastInterval;
    private HashSet<Transform> pool = new HashSet<Transform>();

    private void Start()
    {
        // Start runs when the component is first enabled, so the first wave comes waveInterval
        // seconds after that.
        lastInterval = Time.time;
    }

	private void Update()
    {
        float time = Time.time;
	    if (time > lastInterval + waveInterval)
	    {
            lastInterval = time;

	        // The integer upper bound is exclusive, hence the +1 so that maxCount can be drawn.
	        int count = Random.Range(minCount, maxCount + 1);
	        for (int i = 0; i < count; i++)
	        {
	            Transform flyer = CreateFlyer();
	            float originalX = -width / 2;
	            float perWidth = width / count;

	            // Each flyer gets its own slot, with a margin at the left edge only. Width 4, two
	            // flyers and offset 0.5 give the slots -1.75..0 and 0.25..2.
	            float minX = originalX + perWidth * i + horizontalOffset / 2;
	            float maxX = minX + perWidth - horizontalOffset / 2;

	            flyer.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(-verticalRange / 2, verticalRange / 2), 0);
	            flyer.localScale = Vector3.one * Random.Range(minScale, maxScale);

	            UpdateSortingLayer(GetComponentsInChildren<SpriteRenderer>());
	        }
	    }
	}

    private Transform CreateFlyer()
    {
        Transform flyer = null;
        // Reuses the first inactive pooled flyer; a new one is made only when none is free.
        foreach (var t in pool)
        {
            if (t.gameObject.activeSelf == false)
            {
                flyer = t;
                flyer.gameObject.SetActive(true);
                break;
            }
        }

        if (!flyer)
        {
            flyer = Instantiate(flyerPrefab);
            flyer.SetParent(transform, false);
            pool.Add(flyer);
        }

        return flyer;
    }

	private void UpdateSortingLayer(Renderer[] renderers, string sortingLayerName)
	{
		foreach (Renderer r in renderers) {
			r.sortingLayerName = sortingLayerName; 
		}
	}

	public void UpdateSortingLayer(Renderer[] renderers)
	{
		if (gameObject.layer == Layers.kEnemyFrontLayer) {
			UpdateSortingLayer (renderers, "Enemy-Front");
		} else if (gameObject.layer == Layers.kEnemyMiddleLayer) {
			UpdateSortingLayer (renderers, "Enemy-Middle"); 
		} else if (gameObject.layer == Layers.kEnemyBackLayer) {
			UpdateSortingLayer (renderers, "Enemy-Back");
		}
	}

}
