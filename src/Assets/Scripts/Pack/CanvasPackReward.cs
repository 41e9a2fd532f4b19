/*
 * Shows the panel for one reward pack and later grants that pack; ShowRewardPack must run first,
 * because GetPack reads the pack it stored.
 */
using UnityEngine;

public class CanvasPackReward : MonoBehaviour {

    public Transform first;
    public Transform third;
    public Transform fifth;

    private RewardPack pack;

    public void ShowRewardPack(RewardPack rewardPack)
    {
        pack = rewardPack;
        // Exactly one of the three panels stays active, and a value matching none of them hides
        // all three.
        first.gameObject.SetActive(rewardPack == RewardPack.RewardPackFirst);
        third.gameObject.SetActive(rewardPack == RewardPack.RewardPackThird);
        fifth.gameObject.SetActive(rewardPack == RewardPack.RewardPackFifth);
    }

    public void GetPack()
    {
        // First and fifth grant 200 coins each and third grants the Dog player; each branch sets
        // its own day flag, and any other value grants nothing.
        if (pack == RewardPack.RewardPackFirst) {
            PreferencesManager.totalCoins += 200;
            TDGAVirtualCurrency.OnReward(200, "1日特殊奖励");
            PreferencesManager.firstDayPack = true;

        } else if (pack == RewardPack.RewardPackThird) {

            PreferencesManager.PurchaseItemPlayer(PlayerType.Dog);
            PreferencesManager.thirdDayPack = true;

        } else if (pack == RewardPack.RewardPackFifth) {
            PreferencesManager.totalCoins += 200;
            TDGAVirtualCurrency.OnReward(200, "5日特殊奖励");
            PreferencesManager.fifthDayPack = true;

        }
    }
}
