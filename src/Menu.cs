/*
 * A first confirm press swaps in the second sprite and starts a timer; once it has run past
 * timeBeforeStart, a confirm press loads "ClueGathering", and Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    bool enterPressed;
    public Sprite secondSprite;
    public float timeBeforeStart = 1f;
    float timer;
    public GameObject[] objectsToHide;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(enterPressed && timer < timeBeforeStart)
        {
            timer += Time.deltaTime;
        }
		// Escape is checked first, so it wins over the confirm keys; GetKey reads held keys, so
		// holding Enter past the delay is enough to load.
		if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        else if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.JoystickButton0))
        {
            if (enterPressed && timer > timeBeforeStart)
            {
				SceneManager.LoadScene ("ClueGathering");
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = secondSprite;
                enterPressed = true;
            }
        }
	}
}
