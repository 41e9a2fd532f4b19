/*
 * Counts whole seconds down on a label and runs the stored callback once at zero.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CanvasCountdown : MonoBehaviour {

    public Text countdownText;

    private Action action;
    private float time;
    private int count;
    private bool isCounting;

    private void Update()
    {
        if (isCounting) {
            // Unscaled time keeps counting while Time.timeScale is 0.
            time -= Time.unscaledDeltaTime;
            int ceil = Mathf.CeilToInt(time);
            // The label changes only as the ceiling drops: from 3, time 2.4 still shows 3, 1.9
            // shows 2, and just below 0 shows 0 and fires.
            if (ceil < count) {
                count = ceil;
                countdownText.text = count.ToString();
                if (count <= 0) {
                    TimeUp();
                }
            }
        }
    }

    private void TimeUp()
    {
        isCounting = false;
        action();
        action = null;
    }

    public void StartCount(Action callback, int seconds)
    {
        action = callback;
        count = seconds;
        time = seconds;
        countdownText.text = count.ToString();
        isCounting = true;
    }

    public void CancalCount()
    {
        isCounting = false;
        action = null;
    }

}
