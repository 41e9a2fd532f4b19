/*
 * Instance finds a FadingController in the scene and caches it, searching again once it is
 * destroyed; LoadScene passes a name or build index straight to SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Toolkit.Controllers
{
	public class FadingController : MonoBehaviour
	{
		private static FadingController instance;

		public static FadingController Instance()
		{
			if (!instance)
			{
				instance = FindObjectOfType(typeof(FadingController)) as FadingController;
			}

			return instance;
		}

		public void LoadScene(string sceneName, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneName, mode);
		}

		public void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneBuildIndex, mode);
		}
	}
}
