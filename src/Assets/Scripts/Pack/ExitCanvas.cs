/*
 * Sets the exit screen text to the consecutive launch-day count and shows the third-day pack until
 * it is claimed, then the fifth-day pack until that one is claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitCanvas : MonoBehaviour {

    public Transform third;
    public Transform fifth;
    public Text text;

    private void OnEnable()
    {
        text.text = "目前是您进入游戏的第"+ PreferencesManager.continueLaunchDate +"天";

        third.gameObject.SetActive(!PreferencesManager.thirdDayPack);
        // The fifth pack is offered only after the third is taken, so at most one of the two is
        // visible.
        fifth.gameObject.SetActive(PreferencesManager.thirdDayPack && !PreferencesManager.fifthDayPack);
    }

    public void Exit()
    {
        PurchaseController.Instance().Exit();
    }
}
