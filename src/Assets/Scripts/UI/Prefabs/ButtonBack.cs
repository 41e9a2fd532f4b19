/*
 * Plays the assigned back audio source each time this object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonBack : MonoBehaviour, IPointerClickHandler {
	public AudioSource backAudioSource;

	#region IPointerClickHandler Methods
	public void OnPointerClick(PointerEventData eventData) {
		backAudioSource.Play();
	}
	#endregion
}
