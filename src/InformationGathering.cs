/*
 * Lets two players move their text sprites vertically and mark themselves ready; a ready press
 * from one player while the other is already ready loads "MainScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InformationGathering : MonoBehaviour {
	public SpriteRenderer leftText, rightText;
	public GameObject lText, rText;
	public Sprite readySprite, otherReadySprite;
	bool leftReady, rightReady;
	float first, second;
	public float minLY, maxLY = 10f, minRY, maxRY = 10f;
	public float moveValue = 2.78f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Takes whichever of the two axes is pushed further, so either input can drive the left
		// sprite; ties go to "Vertical1K".
		first = Mathf.Abs(Input.GetAxis("Vertical1")) > Mathf.Abs(Input.GetAxis("Vertical1K")) ? Input.GetAxis("Vertical1") : Input.GetAxis("Vertical1K");
		if (first != 0)
		{
			// Moves at moveValue units per second scaled by the axis and clamps y to [minLY,
			// maxLY]; e.g. an axis of 0.5 over a 0.02 second frame moves 0.0278 units.
			leftText.transform.position = new Vector3(leftText.transform.position.x, Mathf.Clamp(leftText.transform.position.y + first * moveValue * Time.deltaTime, minLY, maxLY), leftText.transform.position.z);
		}

		second = Mathf.Abs(Input.GetAxis("Vertical2")) > Mathf.Abs(Input.GetAxis("Vertical2K")) ? Input.GetAxis("Vertical2") : Input.GetAxis("Vertical2K");
		if (second != 0)
		{
			rightText.transform.position = new Vector3(rightText.transform.position.x, Mathf.Clamp(rightText.transform.position.y + second * moveValue * Time.deltaTime, minRY, maxRY), rightText.transform.position.z);
		}

		// Checked before the right player's keys, so if both are pressed in the same frame only
		// this branch runs.
		if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.F))
		{
			if (rightReady)
			{
				SceneManager.LoadScene("MainScene");
				lText.GetComponent<SpriteRenderer>().sprite = readySprite;
				leftReady = true;
			}
			else if (!leftReady)
			{
				leftReady = true;
				// A repeated press after the left player is ready does nothing until the right
				// player is ready too.
				lText.GetComponent<SpriteRenderer>().sprite = readySprite;
				rText.GetComponent<SpriteRenderer>().sprite = otherReadySprite;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Joystick2Button7) || Input.GetKeyDown(KeyCode.Return))
		{
			if (leftReady)
			{
				SceneManager.LoadScene("MainScene");
				rText.GetComponent<SpriteRenderer>().sprite = readySprite;
				rightReady = true;
			}
			else if (!rightReady)
			{
				rightReady = true;
				lText.GetComponent<SpriteRenderer>().sprite = otherReadySprite;
				rText.GetComponent<SpriteRenderer>().sprite = readySprite;
			}
		}
	}
}
