/*
 * Counts cleared obstacles. Each time the player leaves this trigger, in either direction, it adds
 * one to the thorns objective or to the magma-or-swamp objective. Other obstacle types add
 * nothing.
 */
using UnityEngine;

public class ObjectiveTrigger : MonoBehaviour 
{
	public ObstacleType obstacleType;

    private void OnTriggerExit2D(Collider2D other)
    {
		if (other.CompareTag(Tags.kPlayer))
		{
            Debug.Log("Jump over");

			if (obstacleType == ObstacleType.Thorns)
            {
                ObjectivesController.AddObjectiveValue(ObjectiveType.ThronesNotLessThan, 1);
			}
            else if (obstacleType == ObstacleType.Magma || obstacleType == ObstacleType.Swamp)
			{
                ObjectivesController.AddObjectiveValue(ObjectiveType.MagmaOrSwampNotLessThan, 1);
			}
		}
    }
}
