/*
 * Fades a sprite toward full transparency through a level that grows with each FadeToClear call
 * and is capped at 1.
 */
using UnityEngine;

public class BackgroundSwticher : MonoBehaviour {
    public SpriteRenderer CurrentRendering;
    float TransparencyLevel;
    public float FadingTimeMultiplier = 0.1f;
    public float SlidingSpeed = 10.0f;
	// Use this for initialization
	void Start () {
        CurrentRendering = GetComponent<SpriteRenderer>();
        TransparencyLevel = 0;
       // Logs the sprite's border insets as left, bottom, right and top.
       Debug.Log(CurrentRendering.sprite.border.x+"/"+CurrentRendering.sprite.border.y+"/" + CurrentRendering.sprite.border.z + "/" + CurrentRendering.sprite.border.w);
        Debug.Log(CurrentRendering.sprite.border.x + "/" + CurrentRendering.sprite.border.y + "/" + CurrentRendering.sprite.border.z + "/" + CurrentRendering.sprite.border.w);
	}
	// Update is called once per frame
	void Update () {
    }

    void FadeToClear(float _FadeSpeed)
    {
        if(TransparencyLevel < 1.0f)
        {
            TransparencyLevel += _FadeSpeed * Time.deltaTime;
        }
        else
        {
            TransparencyLevel = 1;
        }
        // The level is the lerp fraction from the current, already faded color, so the fade
        // compounds across calls; with a speed of 0.1 and a 0.02 second frame the level grows by
        // 0.002 per call.
        CurrentRendering.color = Color.Lerp(CurrentRendering.color, Color.clear, TransparencyLevel);
    }
}
