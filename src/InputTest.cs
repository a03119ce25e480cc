/*
 * Prints the digits from each of eight input button names on the frame that button is pressed.
 */
using UnityEngine;

public class InputTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire11"))
		{
			print("11");
		}
		if (Input.GetButtonDown("Fire12"))
		{
			print("12");
		}
		if (Input.GetButtonDown("Fire13"))
		{
			print("13");
		}
		if (Input.GetButtonDown("Fire14"))
		{
			print("14");
		}

		if (Input.GetButtonDown("Fire21"))
		{
			print("21");
		}
		if (Input.GetButtonDown("Fire22"))
		{
			print("22");
		}
		if (Input.GetButtonDown("Fire23"))
		{
			print("23");
		}
		if (Input.GetButtonDown("Fire24"))
		{
			print("24");
		}
	}
}
