/*
 * Runs the daily login reward once per calendar day, after the intro is finished. Start updates
 * the consecutive-day streak in PreferencesManager, pauses the game and audio, and shows the
 * reward canvas. Closing the canvas resumes play, grants hearts for the streak day and hides it.
 * Start may also show a one-time day pack and a day-two coin pack.
 */
using UnityEngine;
using UnityEngine.Audio;
using Toolkit.UI;

public class RewardCanvas : MonoBehaviour {
	public AudioMixerSnapshot unpausedSnapshot;
	public AudioMixerSnapshot pausedSnapshot;
	public IconLabel[] iconLabels;
	
	private CanvasVisibility rewardVisibility;
	private CanvasVisibility packRewardVisibility;
	
	public int continueCount {
		set {
			for (int index=0; index<value; index++) {
				// Only the label for the current day becomes active, and labels beyond value are
				// left untouched; value 3 activates label 2 and deactivates labels 0 and 1.
				iconLabels[index].active = index == value - 1;
			}
		}
	}
	
	#region Monobehavior Methods
	void Awake() {
		rewardVisibility = GetComponent<CanvasVisibility>();
		packRewardVisibility = GameObject.Find("PackRewardCanvas").GetComponent<CanvasVisibility>();
	}
	
	void Start() {
		if (PreferencesManager.lastLaunchDate < System.DateTime.Today && PreferencesManager.introFinished) {
			// Launching the day after the last launch extends the streak; any longer gap restarts
			// it at 1.
			if (PreferencesManager.lastLaunchDate.AddDays(1) == System.DateTime.Today) {
				PreferencesManager.continueLaunchDate += 1;
			}
			else {
				PreferencesManager.continueLaunchDate = 1;
			}
			PreferencesManager.lastLaunchDate = System.DateTime.Today;

			// Maps the streak onto a seven-day cycle: day 8 gives (8-1)%7+1 = 1, and day 14 gives
			// 7.
			int continueCount = (PreferencesManager.continueLaunchDate - 1) % 7 + 1;
			
			GameController.isPlaying = false;
			Time.timeScale = 0;
			pausedSnapshot.TransitionTo(0.0f);
			
			// show reward canvas
			rewardVisibility.Show(delegate {
				GameController.isPlaying = true;
				Time.timeScale = 1;
				unpausedSnapshot.TransitionTo(0.5f);
				// Hearts rise by 5 per cycle day, from 10 on day 1 to 40 on day 7.
				switch (continueCount) {
				case 1:
					PreferencesManager.heartCount += 10;
					PreferencesManager.UpdateHeartCount();
					break;
				case 2:
					PreferencesManager.heartCount += 15;
					PreferencesManager.UpdateHeartCount();
					break;
				case 3:
					PreferencesManager.heartCount += 20;
					PreferencesManager.UpdateHeartCount();
					break;
				case 4:
					PreferencesManager.heartCount += 25;
					PreferencesManager.UpdateHeartCount();
					break;
				case 5:
					PreferencesManager.heartCount += 30;
					PreferencesManager.UpdateHeartCount();
					break;
				case 6:
					PreferencesManager.heartCount += 35;
					PreferencesManager.UpdateHeartCount();
					break;
				case 7:
					PreferencesManager.heartCount += 40;
					PreferencesManager.UpdateHeartCount();
					break;
				default:
					break;
				}
				rewardVisibility.Hide();
			});
			this.continueCount = continueCount;
			
			// show pack reward
			if (!PreferencesManager.firstDayPack && PreferencesManager.continueLaunchDate >= 1) {
				ShowRewardPack(RewardPack.RewardPackFirst);
			}
			else if (!PreferencesManager.thirdDayPack && PreferencesManager.continueLaunchDate >= 3) {
				ShowRewardPack(RewardPack.RewardPackThird);
			}
			else if (!PreferencesManager.fifthDayPack && PreferencesManager.continueLaunchDate >= 5) {
				ShowRewardPack(RewardPack.RewardPackFifth);
			}
			
			// show coin pack
			if (PreferencesManager.continueLaunchDate == 2) {
				PackController.Instance().ShowPackWhenDay2();
			}
		}
	}
	#endregion
	
	private void ShowRewardPack(RewardPack rewardPack) {
		packRewardVisibility.Show(delegate {
			packRewardVisibility.Hide();
		});
		packRewardVisibility.GetComponentInChildren<CanvasPackReward>().ShowRewardPack(rewardPack);
	}
}
