/*
 * Only provides lazy lookup of the scene's ScoreController, cached in a static field.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour
{
	private static ScoreController instance;

	public static ScoreController Instance()
	{
		if (!instance)
		{
			instance = FindObjectOfType(typeof(ScoreController)) as ScoreController;
		}
		
		return instance;
	}
}
