using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape wins when pressed together with a confirm key. GetKey fires on every frame a key
		// is held.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		else if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.JoystickButton0))
		{
			SceneManager.LoadScene("Menu");
		}
	}
}
