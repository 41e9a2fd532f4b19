/*
 * Fades every child star sprite in and out once per in-game day, runs the particle system only
 * near full brightness, and blinks a random star off briefly every 2 to 10 seconds; Layout jitters
 * each star's position and scale.
 */
using UnityEngine;
using System.Collections;

public class StarsTwinkle : MonoBehaviour 
{
    /// <summary>
    /// Static, so the blink schedule is shared by every instance of this component.
    /// </summary>
    private static float nextTime;

    public ParticleSystem particle;

    private SpriteRenderer[] starRenderers;

	private void Start () 
    {
        starRenderers = GetComponentsInChildren<SpriteRenderer>();
	}

	private void Update () 
    {
        float seconds = Time.time + Environment.timeOffset;
        float ratio = seconds % Environment.secondsPerDay / Environment.secondsPerDay;

		// The day fraction maps to alpha as a triangle wave, for example 0.25 to 0.5, 0.5 to 1 and
		// 0.75 to 0.5, so particles play only while the fraction is between 0.4 and 0.6.
		float alpha = Mathf.PingPong (ratio, 0.5f) * 2;
        foreach (var t in starRenderers)
        {
            t.color = new Color(t.color.r, t.color.g, t.color.b, alpha);
        }

        if (particle.isPlaying && alpha < 0.8f)
        {
            particle.Stop();
        }
        else if (!particle.isPlaying && alpha >= 0.8f)
        {
            particle.Play();
        }

	    if (seconds > nextTime)
	    {
	        // The schedule advances by one step per frame, so when it has fallen behind it catches
	        // up over several frames.
	        nextTime += Random.Range(2f, 10f);

	        // The integer range excludes its upper bound, and child 0 is never picked.
	        Transform star = transform.GetChild(Random.Range(1, transform.childCount));
	        star.gameObject.SetActive(false);
	        StartCoroutine(StarActive(star));
	    }
	}

    private IEnumerator StarActive(Transform star)
    {
        yield return new WaitForSeconds(0.2f);
        star.gameObject.SetActive(true);
    }

    public void Layout()
    {
        foreach (Transform star in transform)
        {
            star.localPosition = star.localPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            float scale = Random.Range(0.9f, 1.35f);
            star.localScale = new Vector3(scale, scale, star.localScale.z);
        }
    }
    
}
