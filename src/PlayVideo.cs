/*
 * Shows a movie texture on this object's RawImage and plays the movie's audio clip through the
 * required AudioSource. Joystick button 7 or Return stops both and loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class PlayVideo : MonoBehaviour {

	public MovieTexture movie;
	AudioSource audio;

	private void Start()
	{
		GetComponent<RawImage>().texture = movie;
		audio = GetComponent<AudioSource>();
		audio.clip = movie.audioClip;
		movie.Play();

		audio.Play();
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Return)) {
			movie.Stop();
			audio.Stop();
			SceneManager.LoadScene("Menu");
		}
	}
}
