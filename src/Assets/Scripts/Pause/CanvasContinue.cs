/*
 * Runs the continue countdown as a draining image fill that calls ResultController.Failed when
 * empty; StartTimer refills it, Pause and Resume keep the fill, and ShowFinger swaps the no button
 * for the hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasContinue : MonoBehaviour {

    public Image timerImage;
    public Image fingerImage;
    public Text tipText;
    public Transform noButton;
    public float seconds = 10;

    [HideInInspector]
    public bool isCounting;

    private void Update()
    {
        if (isCounting) {
            // With seconds 10 the fill falls 0.1 per scaled second; Image clamps it at 0, so the
            // equality below is met.
            float speed = 1 / seconds;
            timerImage.fillAmount -= speed * Time.deltaTime;
            if (timerImage.fillAmount == 0) {
                TimeUp();
            }
        }
    }

    private void TimeUp()
    {
        isCounting = false;
        ResultController.Instance().Failed();
    }

    public void StartTimer()
    {
        timerImage.fillAmount = 1;
        isCounting = true;
    }

    public void PauseTimer()
    {
        isCounting = false;
    }

    public void ResumeTimer()
    {
        isCounting = true;
    }

    public void ShowFinger()
    {
        fingerImage.enabled = true;

        tipText.enabled = true;
        noButton.gameObject.SetActive(false);
    }

}
