// Stand-in for the Unity engine: the current scene's objects, the frame loop and the scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static List<GameObject> objects = new List<GameObject>();
		// Builds each scene by name; the host registers them.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<Object> destroyed = new List<Object>();
		static string sceneToLoad;

		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName) {
			sceneToLoad = sceneName;
		}

		/// <summary>
		/// One frame: Start for what has not started, Update for every component of each active
		/// object, then the removals of Destroy, then the scene load asked for.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<Component> running = new List<Component>();
			foreach (GameObject o in objects) {
				if (o.activeSelf) running.AddRange(o.components);
			}
			foreach (Component c in running) {
				if (!c.started) {
					c.started = true;
					Call(c, "Start");
				}
			}
			foreach (Component c in running) {
				Call(c, "Update");
			}

			foreach (Object o in destroyed) {
				if (o is GameObject) {
					Disable((GameObject)o);
					objects.Remove((GameObject)o);
				} else {
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
			destroyed.Clear();

			if (sceneToLoad != null) {
				string sceneName = sceneToLoad;
				sceneToLoad = null;
				objects.ForEach(Disable);
				objects.Clear();
				Debug.Log("scene " + sceneName);
				scenes[sceneName]();
			}
		}

		static void Disable(GameObject o) {
			if (o.activeSelf) {
				foreach (Component c in o.components) Call(c, "OnDisable");
			}
		}

		// Start, Update and OnDisable are found by name, private or not.
		static void Call(Component c, string method) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
