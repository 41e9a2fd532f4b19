/*
 * Collects every Animator on this object and its children, and Trigger fires each one's Trigger
 * parameter after its own random delay of 0 to 1 second, staggering them.
 */
using UnityEngine;
using Toolkit.Utils;

public class TriggerAnimation : MonoBehaviour {

    private Animator[] anims;

    void Awake()
    {
        anims = GetComponentsInChildren<Animator>();
    }
    
    private void Trigger(Animator anim)
    {
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            anim.SetTrigger("Trigger");
        }, Random.Range(0f, 1)));
    }

    public void Trigger()
    {
        foreach (Animator anim in anims) Trigger(anim);
    }
}
