// Stand-in for the Unity engine: the current scene's objects and the scene loads.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		static string sceneToLoad;

		public static void LoadScene(string sceneName) {
			sceneToLoad = sceneName;
		}
	}
}
