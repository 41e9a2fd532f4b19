/*
 * Plays the equip or unequip clip on this object's AudioSource, found in Awake; each call swaps
 * the clip and restarts playback.
 */
using UnityEngine;

public class EquipAudio : MonoBehaviour {
	public AudioClip equipClip;
	public AudioClip unequipClip;

	private AudioSource audioSource;

	#region Monobehavior Methods
	void Awake() {
		audioSource = GetComponent<AudioSource>();
	}
	#endregion

	public void PlayEquipAudio() {
		audioSource.clip = equipClip;
		audioSource.Play();
	}

	public void PlayUnequipAudio() {
		audioSource.clip = unequipClip;
		audioSource.Play();
	}
}
