/*
 * Refreshes the heart count every frame and shows either the at-maximum text or a countdown to the
 * next recovered heart.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LabelHeart : MonoBehaviour {

	public Text countText;
	public Text timeText;

	void Awake () 
	{

	}

	void OnEnable ()
	{
		UpdateText();
	}

	void Update () 
	{
		UpdateText();
	}

	void UpdateText ()
	{
		countText.text = PreferencesManager.heartCount.ToString();

		if (PreferencesManager.totalHearts <= PreferencesManager.heartCount) {
			timeText.text = "极限";
		} else {
			// Refreshes the stored heart state before the remaining time is computed from
			// heartTime.
			PreferencesManager.UpdateHeartCount();
			
			int timestamp = (Int32)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
			// The remaining seconds are recoverSeconds minus the time elapsed since heartTime in
			// Unix seconds. For example, 600 minus 125 gives 475, which the format below shows as
			// "7:55".
			int seconds = PreferencesManager.recoverSeconds - (timestamp - PreferencesManager.heartTime);
			timeText.text = string.Format("{0:D1}:{1:D2}", seconds / 60, seconds % 60);
		}
	}
}
