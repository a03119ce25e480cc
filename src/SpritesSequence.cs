/*
 * Plays the sprites array as a flipbook on this object's SpriteRenderer, one frame every timer
 * seconds. After the last frame it clears the sprite and removes only this component, loops, or
 * holds the last frame. A positive deathTimer ends it early in the same way.
 */
using UnityEngine;

public class SpritesSequence : MonoBehaviour {

	public Sprite[] sprites;
	public float timer = .1f;
	int currentSprite;
	float time;
	float timeDeath;
	public bool destroyAtEnd = true;
	public float deathTimer = -1;
	public bool cycle = false;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite = sprites[currentSprite];
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		timeDeath += Time.deltaTime;

		if(deathTimer > 0 && timeDeath > deathTimer){
			GetComponent<SpriteRenderer>().sprite = null;
			Destroy(this);
		} else if(time > timer) {
			// Subtracting keeps the overshoot, but at most one frame advances per Update.
			time -= timer;
			currentSprite++;
			if(currentSprite >= sprites.Length) {
				if(destroyAtEnd) {
					GetComponent<SpriteRenderer>().sprite = null;
					Destroy(this);
				} else if(cycle) {
					currentSprite = 0;
					GetComponent<SpriteRenderer>().sprite = sprites[currentSprite];
				}
			} else {
				GetComponent<SpriteRenderer>().sprite = sprites[currentSprite];
			}
		}
	}
}
