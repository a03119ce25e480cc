// The console start: Unity's part as host. It builds the scenes, runs 30 frames a second and
// takes the players' keys and axes from typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	const float frameTime = 1f / 30;

	public static void Main(string[] args) {
		Run(args.Length > 0 ? args[0] : "Intro", Console.In, Console.Out);
	}

	/// <summary>
	/// One line a frame: key and button names held, NAME=VALUE axes, "wait SECONDS" or "show".
	/// Ends at the end of input or on quit.
	/// </summary>
	public static void Run(string scene, TextReader input, TextWriter output) {
		Debug.output = output;
		Application.hasQuit = false;
		Input.axes.Clear();
		SceneManager.objects.Clear();
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Frame(new string[0]);

		string line;
		while (!Application.hasQuit && (line = input.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == "wait") {
				for (int i = (int)Math.Round(Parse(words[1]) / frameTime); i > 0 && !Application.hasQuit; i--) {
					Frame(new string[0]);
				}
			} else if (line.Trim() == "show") {
				foreach (GameObject o in SceneManager.objects) {
					string shown = Show(o);
					if (shown != null) output.WriteLine(shown);
				}
			} else {
				List<string> held = new List<string>();
				foreach (string word in words) {
					string[] axis = word.Split('=');
					if (axis.Length == 2) {
						Input.axes[axis[0]] = Parse(axis[1]);
					} else {
						held.Add(word);
					}
				}
				Frame(held);
			}
		}
	}

	static void Frame(ICollection<string> held) {
		Input.Hold(held);
		SceneManager.Frame(frameTime);
	}

	// An active object that shows something: name and position, then its sprite, text, mesh
	// (x extent and triangles), z tilt and playing sound or movie.
	static string Show(GameObject o) {
		string shown = "";
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.enabled && sprite.sprite != null) shown += " sprite " + sprite.sprite.name;
		TextMesh text = o.GetComponent<TextMesh>();
		if (text != null) shown += " text " + text.text;
		MeshFilter filter = o.GetComponent<MeshFilter>();
		if (filter != null && filter.mesh != null) {
			float min = float.MaxValue, max = float.MinValue;
			foreach (Vector3 v in filter.mesh.vertices) {
				min = Math.Min(min, v.x);
				max = Math.Max(max, v.x);
			}
			shown += " mesh " + Number(max - min) + " triangles " + filter.mesh.triangles.Length / 3;
		}
		float tilt = o.transform.rotation.eulerAngles.z;
		if (tilt != 0) shown += " tilt " + Number(tilt);
		AudioSource audio = o.GetComponent<AudioSource>();
		RawImage image = o.GetComponent<RawImage>();
		if ((audio != null && audio.isPlaying) || (image != null && image.texture != null && ((MovieTexture)image.texture).isPlaying)) shown += " playing";
		if (shown == "" || !o.activeSelf) return null;
		return o.name + " " + Number(o.transform.position.x) + "," + Number(o.transform.position.y) + shown;
	}

	static float Parse(string number) {
		return float.Parse(number, CultureInfo.InvariantCulture);
	}

	static string Number(float number) {
		return number.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
