/*
 * Scores how closely two players wave together. For each player it keeps an in-motion flag based
 * on changes in that player's WavingManager WavePercentage. Each frame it then raises or lowers a
 * value held in 0 to 1000 according to how close the two percentages are. Syncronization exposes
 * this value scaled to 0 to 1, starting at 0.5.
 */
using UnityEngine;

public class SyncroManager : MonoBehaviour {
	public GameObject ManPlayer;
	public GameObject WomanPlayer;
	public GameObject SyncroGUIText;
	private float _triggerAngle = 0.15f;
	WavingManager[] wavingMgr = new WavingManager[2];
	float[] oldValue = new float[2];
	bool[] isInMov = new bool[2];
	float[] timeMov = new float[2];
	public float Syncronization 
	{
		get
		{
			return Mathf.Clamp01 (_syncronization/1000);
		}
	}
	private float _syncronization = 500;

	// Use this for initialization
	void Start () {
		wavingMgr[0] = ManPlayer.GetComponent<WavingManager> ();
		wavingMgr[1] = WomanPlayer.GetComponent<WavingManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < 2; ++i) 
		{
			// oldValue follows the current value only while the player is moving. When idle, the
			// difference grows from the rest value, so a slow drift past 0.15 also starts motion.
			// Motion ends only after 0.5 seconds and a per-frame change under 0.15.
			float diff = wavingMgr[i].WavePercentage - oldValue[i];
			
			if (isInMov[i]) {
				if(Mathf.Abs (diff) < _triggerAngle && timeMov[i] > 0.5f) isInMov[i] = false;
				
				timeMov[i] += Time.deltaTime;
				oldValue[i] += diff;
			}
			else {
				if(Mathf.Abs (diff) > _triggerAngle) 
				{
					isInMov[i] = true;
					timeMov[i] = 0;
				};
			}

			
		}
		
		float diffSync = 1.0f - Mathf.Clamp01 (Mathf.Abs(wavingMgr[0].WavePercentage - wavingMgr[1].WavePercentage));

		// The step is per frame and not scaled by deltaTime. For example, percentages 0.8 and 0.6
		// while both players move give diffSync 0.8 and add 16; if either player is still, 10 is
		// taken off.
		if (isInMov [0] && isInMov [1] && diffSync > 0.5f)
						_syncronization += 20 * diffSync;
		else if (!isInMov [0] || !isInMov [1])
						_syncronization -= 10;
		else
						_syncronization -= 10 * (1 - diffSync);


		_syncronization = Mathf.Clamp (_syncronization, 0, 1000);
	
		SyncroGUIText.GetComponent<TextMesh> ().text = string.Format ("{0:n3}", _syncronization);
	}
}
