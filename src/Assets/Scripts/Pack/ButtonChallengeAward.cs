/*
 * A click adds award coins, reports the reward, marks the challenge award done and shows the
 * finger hint on the continue canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonChallengeAward : MonoBehaviour, IPointerClickHandler {

    public int award = 40;
    private CanvasContinue canvasContinue;

    private void Awake()
    {
        // The continue canvas is found by the exact object name ContinueCanvas.
        canvasContinue = GameObject.Find("ContinueCanvas").GetComponent<CanvasContinue>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GetComponent<Button>().interactable) return;

        PreferencesManager.totalCoins += award;
        TDGAVirtualCurrency.OnReward(award, "挑战奖励");
        PreferencesManager.challengeAwardFinished = true;

        canvasContinue.ShowFinger();
    }

}
