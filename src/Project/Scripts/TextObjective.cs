/*
 * Fills a reward and description text pair from an objective: the current one on enable, or one
 * looked up by level name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextObjective : MonoBehaviour 
{
    public Text coinsText;
    public Text descriptionText;

    private void OnEnable()
    {
        UpdateText(ObjectivesController.currentObjective);
    }

    private void UpdateText(Objective currentObjective)
    {
        coinsText.text = currentObjective.rewardCoins.ToString();
        descriptionText.text = currentObjective.ToString();

    }

    public void UpdateObjective(string levelName)
    {
        // Characters 5 and 6 of the name give a one-based world number, so "03" selects
        // objectivesDatas[2].
        var worldIndex = int.Parse(levelName.Substring(5, 2));
        
        var objectiveData = ObjectivesController.Instance().objectivesDatas[worldIndex - 1];
        var index = PreferencesManager.ObjectiveIndex(levelName);

        // Capped so an index past the last objective shows the final one.
        index = Mathf.Min(index, ObjectivesController.objectivesCount - 1);

        var objective = objectiveData.objectives[index];
            
        UpdateText(objective);
    }

}
