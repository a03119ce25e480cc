/*
 * Spawns one of three animal prefabs each time more than currentSpawnTime seconds have passed
 * since the last spawn. Each one is handed to Pedestrian.Initialize with a random side, a random
 * type from 0 to 3 and a center x of 0.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {

	private const int xResolution = 1920;
	float lastTimer;
	float timer;
	public GameObject pedestrianPrefab;
	public float initialSpawnTime = 3;
	float currentSpawnTime = 3;
	float minSpawnTime = .8f;

	public GameObject Cane;
	public GameObject Farfalla;
	public GameObject Papera;

	// Use this for initialization
	void Start () {
		// Seeds the generator from the clock, so each run spawns its own sequence.
		Random.InitState((int)System.DateTime.Now.Ticks);
		currentSpawnTime = initialSpawnTime;
	}
	
	// Update is called once per frame
	void Update () {

		// Random.Range with int bounds excludes the maximum, so the kind is 1, 2 or 3. It is drawn
		// every frame but used only on a spawn frame.
		int rnd = Random.Range(1, 4);

		InstantiatePedestrian(rnd);
	}

	void InstantiatePedestrian(int _rnd) {
		timer += Time.deltaTime;
		if (timer - lastTimer > currentSpawnTime) {
			lastTimer = timer;

			switch(_rnd){
			case 1: GameObject baro = Instantiate(Cane);
					// Time to center comes from the kind: 1 × 2 = 2 seconds for Cane, 2 seconds
					// for Farfalla, 3 × 1.5 = 4.5 seconds for Papera. Farfalla also picks one of
					// two heights.
					baro.GetComponent<Pedestrian>().Initialize(_rnd*2, Random.Range(0, 2) == 0 ? false : true, Random.Range(0, 4), 0, -4.52f);
					break;
			case 2:	GameObject farfalla = Instantiate(Farfalla);
					farfalla.GetComponent<Pedestrian>().Initialize(_rnd, Random.Range(0, 2) == 0 ? false : true, Random.Range(0, 4), 0, Random.Range(0, 2) == 0 ? 3.31f : -.36f);
					break;
			case 3: GameObject paperino = Instantiate(Papera);
					paperino.GetComponent<Pedestrian>().Initialize(_rnd * 1.5f, Random.Range(0, 2) == 0 ? false : true, Random.Range(0, 4), 0, -4);
					break;
			}
		}
	}
}
