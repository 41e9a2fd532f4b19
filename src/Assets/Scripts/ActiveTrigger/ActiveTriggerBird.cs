/*
 * Sets up a bird for an ActiveTrigger: activation fires the Animator's Fly trigger and plays its
 * AudioSource, while going inactive does nothing.
 */
using UnityEngine;
using Toolkit;
using Toolkit.Utils;

public class ActiveTriggerBird : ActiveTrigger
{
    private Animator anim;
    private AudioSource auds;

    protected override void Awake()
    {
        base.Awake();
        anim = GetComponent<Animator>();
        auds = GetComponent<AudioSource>();
    }

    protected override void Inactive()
    {
    }

    protected override void Active()
    {
        anim.SetTrigger("Fly");
        auds.Play();
    }
}
