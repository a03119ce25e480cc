using UnityEngine;

/// <summary>
/// One on each player: FaceTracking writes the head's wave, SyncroManager reads it.
/// </summary>
public class WavingManager : MonoBehaviour {
	/// <summary>
	/// Head wave in -1..1; the full range is 20 degrees each way.
	/// </summary>
	public float WavePercentage;
	public Sprite[] emotionSprites;

	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Euler(0, 0, WavePercentage * 20);
	}

	/// <summary>
	/// Shows that entry of emotionSprites, on a player that has a SpriteRenderer.
	/// </summary>
	public void SetEmotion(int _emotion) {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null && _emotion < emotionSprites.Length) {
			spriteRenderer.sprite = emotionSprites[_emotion];
		}
	}
}
