/*
 * On every enable, activates one randomly chosen player transform and deactivates the rest.
 */
using UnityEngine;

public class RandomImage : MonoBehaviour {
	public Transform[] players;
	
	void OnEnable() {
		int index = Random.Range(0, players.Length);
		for (int i=0; i<players.Length; i++) {
			players[i].gameObject.SetActive(i == index);
		}
	}
}
