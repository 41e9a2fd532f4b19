/*
 * Plays the intro: Start schedules trigger calls on the canvas, camera and ground animators, then
 * on every listed TriggerAnimation, and Finish hands control on to IntroController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Toolkit.Utils;

public class IntroGround : MonoBehaviour {

    public Animator introCanvasAnimator;
    public Animator cameraZoomAnimator;
    public TriggerAnimation[] triggers;

    private Animator groundAnimator;

    void Awake()
    {
        groundAnimator = GetComponent<Animator>();
    }

    void Start()
    {
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            introCanvasAnimator.SetTrigger("Start");
            cameraZoomAnimator.SetTrigger("ZoomIn");
            groundAnimator.SetTrigger("Start");
        }, 1));

        // Both timers start together in Start, so this batch fires five seconds after the first
        // batch, not six.
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            foreach (TriggerAnimation trigger in triggers) {
                trigger.Trigger();
            }
        }, 6));
    }


    public void Finish()
    {
        IntroController.Instance().Play();
    }

}
