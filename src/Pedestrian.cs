/*
 * Moves a sprite horizontally from just off one side of a center x, toward it and past it, then
 * destroys its GameObject. Initialize sets the start point, facing and speed, Update moves it, and
 * IsInCenter reports overlap with the center.
 */
using UnityEngine;

public class Pedestrian : MonoBehaviour {

	public SpriteRenderer sprite;
	private float distanceFromCenter = .6f * 16; 
	private float spriteXSize = 1;
	private float timeToCenter;
	private bool comingFrom;
	private int type;
	private float screenXCenter = 9.6f;
	private const int xResolution = 1920;
	bool spawned = false;
	float requiredSpeed;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Start distance is 9.6 plus half the sprite width. With width 2 and timeToCenter 2 it starts
	/// 10.6 from center and moves 5.3 units per second, leftward when comingFrom is true.
	/// </summary>
	public void Initialize(float timeToCenter, bool comingFrom, int type, float screenXCenter, float yTransform = 0) {
		this.timeToCenter = timeToCenter;
		this.comingFrom = comingFrom;
		this.type = type;
		this.screenXCenter = screenXCenter;
		spriteXSize = sprite.sprite.bounds.size.x;
		distanceFromCenter += spriteXSize/2;

		transform.position = new Vector3(screenXCenter + distanceFromCenter * (comingFrom ? 1 : -1), yTransform, 0);
		sprite.sortingLayerName = "Pedestrian";

		if (comingFrom) {
			sprite.flipX = true;
		}

		requiredSpeed = (distanceFromCenter/timeToCenter * (comingFrom ? -1 : 1));
	}
	
	// Update is called once per frame
	void Update () {
		spawned = true;

		transform.position = new Vector3(transform.position.x + requiredSpeed * Time.deltaTime, transform.position.y, transform.position.z);

		// The limit equals the start distance and the test is strict, so a new pedestrian isn't
		// destroyed before it moves; it passes the limit only after crossing to the far side.
		if (Mathf.Abs(transform.position.x - screenXCenter) > (.6f * 16 + spriteXSize/2)) {
			Destroy(gameObject);
		}
	}

	public bool IsInCenter(float screenXCenter) {
		return (Mathf.Abs (transform.position.x - screenXCenter) <= spriteXSize / 2f);
	}
}
