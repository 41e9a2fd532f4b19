/*
 * Builds two non-looping AudioSources on this object in Awake, one for each clip, both routed to
 * the same mixer group, and plays them when asked.
 */
using UnityEngine;
using UnityEngine.Audio;

public class PlatformAudio : MonoBehaviour
{
    public AudioClip audioClipUp;
    public AudioClip audioClipDown;
    public AudioMixerGroup output;

    private AudioSource audioSourceUp;
    private AudioSource audioSourceDown;

    /// <summary>
    /// Both sources exist only after Awake, so calling either play method before then dereferences
    /// a null field.
    /// </summary>
    void Awake()
    {
        // Instantiate up sound.
        audioSourceUp = gameObject.AddComponent<AudioSource>();
        audioSourceUp.clip = audioClipUp;
        audioSourceUp.outputAudioMixerGroup = output;
        // With playOnAwake off, each sound plays only through its public method.
        audioSourceUp.playOnAwake = false;
        audioSourceUp.loop = false;

        // Instantiate down sound.
        audioSourceDown = gameObject.AddComponent<AudioSource>();
        audioSourceDown.clip = audioClipDown;
        audioSourceDown.outputAudioMixerGroup = output;
        audioSourceDown.playOnAwake = false;
        audioSourceDown.loop = false;
    }

    public void PlayPlatformUpSound()
    {
        audioSourceUp.Play();
    }

    public void PlayPlatformDownSound()
    {
        audioSourceDown.Play();
    }
}
