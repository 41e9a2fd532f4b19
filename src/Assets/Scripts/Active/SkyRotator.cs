/*
 * Spins this object about z once every two in-game days. With 360 s days, at 180 s the ratio is
 * 0.25, so z is -90 + 15 = -75 degrees.
 */
using UnityEngine;

public class SkyRotator : MonoBehaviour 
{

    private void Update()
    {
        float seconds = Time.time + Environment.timeOffset;
        float ratio = seconds % (Environment.secondsPerDay * 2) / (Environment.secondsPerDay * 2);

        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -360 * ratio + 15);
    }

}
