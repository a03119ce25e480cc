// Stand-in for the Unity engine: input that the host sets each frame, time, logging and quitting.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode {
		Return, KeypadEnter, Space, Escape, E, F, JoystickButton0, Joystick1Button7, Joystick2Button7
	}

	/// <summary>
	/// Keys and buttons are held by name; axes keep their value until changed.
	/// </summary>
	public static class Input {
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		// A name held now and not in the frame before is down this frame.
		public static void Hold(ICollection<string> names) {
			down = new HashSet<string>(names);
			down.ExceptWith(held);
			held = new HashSet<string>(names);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		public static float GetAxis(string name) {
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static bool hasQuit;

		public static void Quit() {
			hasQuit = true;
			Debug.Log("quit");
		}
	}

	public static class Debug {
		public static TextWriter output = Console.Out;

		public static void Log(object message) { output.WriteLine(message); }
		public static void LogError(object message) { output.WriteLine(message); }
	}
}
