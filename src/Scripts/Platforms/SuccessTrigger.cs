/*
 * Ends a phase when the player enters: it hides the player, reports the level completed, and uses
 * the flags to choose the final result screen, unlocking and recording the next level, a vessel
 * scene, or the next phase.
 */
using UnityEngine;

public class SuccessTrigger : MonoBehaviour
{
    public string nextScene;
    public bool isLastPhase = false;
    public bool isLastLevel = false;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.gameObject.SetActive(false);

            GameController.levelBegin = false;

            TDGAMission.OnCompleted(GameController.currentLevel);

            if (isLastLevel)
            {
                GameController.showBackButton = true;
                GameController.nextScene = "Level01-1";
                ResultController.Instance().Completed();
            }
            else
            {
                GameController.nextScene = nextScene;

                if (isLastPhase)
                {
                    PreferencesManager.UnlockLevel(nextScene);
                    
                    // Characters 5–6 of nextScene, minus one, give the level; for example,
                    // "Level03-1" parses "03" to 3 and stores 2.
                    int level = int.Parse(nextScene.Substring(5, 2)) - 1;

                    GameController.account.SetLevel(level);

                    // The vessel is entered only if the diamond was collected this run and is not
                    // yet recorded as achieved for the current level.
                    if (ProgressController.currentDiamondCollected && PreferencesManager.GetDiamondState(PreferencesManager.currentLevel) == DiamondState.NotAchieved)
                    {
                        GameController.Instance().EnterVessel();
                    }
                    else
                    {
                        ResultController.Instance().Completed();
                    }
                }
                else
                {
                    GameController.Instance().NextPhase();
                }
            }
        }
    }
}
