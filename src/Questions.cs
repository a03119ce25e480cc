/*
 * Runs a two-player quiz of eight timed questions and turns the answers into a match score. Update
 * is a state machine driven by one shared timer: a countdown phase shows three, two, one and then
 * the next question; a question phase accepts one answer per player until time runs out; once
 * currentQuestion passes the last index, an ending plays. Each answer moves lMatch or rMatch,
 * synchronization from SyncroManager slowly raises both, and smoothed copies go to two
 * BackgroudQuadFader objects every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Questions : MonoBehaviour {
	private const int questionsN = 8;
	float lastTimer;
	float timer;
	bool QCountDown = false;
	int qCDcounter = 0;
	public SyncroManager syncroManager;
	public GameObject lMatchScript;
	public GameObject rMatchScript;

	/// <summary>
	/// Indexed by currentQuestion. The first button of that player counts as correct when the entry
	/// is true, and the second when it is false.
	/// </summary>
	public bool[] leftQAnswers = new bool[questionsN];
	public Sprite[] leftQSprites = new Sprite[questionsN];
	public bool[] rightQAnswers = new bool[questionsN];
	public Sprite[] rightQSprites = new Sprite[questionsN];
	/// <summary>
	/// Seconds each question stays open before it times out.
	/// </summary>
	public float[] questionTime = new float[questionsN] { 3, 3, 3, 3, 3, 3, 3, 3};

	public GameObject lQuestion;
	public GameObject rQuestion;
	/// <summary>
	/// Left and right halves of each card. They are shown with the llQSprites to rrQSprites images
	/// when an answer is wrong or missed, then dropped off screen.
	/// </summary>
	public GameObject llQuestion;
	public GameObject lrQuestion;
	public GameObject rlQuestion;
	public GameObject rrQuestion;

	public Sprite[] llQSprites = new Sprite[questionsN];
	public Sprite[] lrQSprites = new Sprite[questionsN];
	public Sprite[] rlQSprites = new Sprite[questionsN];
	public Sprite[] rrQSprites = new Sprite[questionsN];

	public GameObject positveFeedbackSprite;

	public float initialSpawnTime = 3;
	float currentSpawnTime = 3;

	bool beforeQCountDown = true;

	/// <summary>
	/// Starts at -1 so that the first countdown's increment shows question 0; reaching questionsN
	/// ends the quiz.
	/// </summary>
	int currentQuestion = -1;
	public float shortTime = 1f;
	/// <summary>
	/// Set once a player has answered the current question, so later presses are ignored until the
	/// timeout clears it.
	/// </summary>
	bool lDone;
	bool rDone;

	public float answersFallingSpeed = 1f;
	public float answersFallingRot = 11f;
	public float answersFallingDist = .88f;
	/// <summary>
	/// True while that player's card halves are falling.
	/// </summary>
	bool lBreaking = false;
	bool rBreaking = false;
	public AudioSource startSong;
	public AudioSource positiveFeedback;
	public AudioSource negativeFeedback;
	public AudioSource waitSound;
	public AudioSource startEffect;
	public AudioSource loveEffect;

	public GameObject cuore;
	/// <summary>
	/// Hearts spawned during the winning ending; a null slot means that heart hasn't been made yet.
	/// </summary>
	GameObject[] cuori = new GameObject[6];
	public float cuoriSpeed = 3.93f;

	public GameObject leftPhone;
	public GameObject rightPhone;

	public Sprite three;
	public Sprite two;
	public Sprite one;

	public float matchLerpSpeed = 3f;
	public float winningMatch = .7f;
	/// <summary>
	/// positiveAdds and negativeAdds are what one right or wrong answer adds to or takes from that
	/// player's score. With the defaults, eight right answers give 1.6, which is clamped to 1.
	/// </summary>
	public float positiveAdds = 0.2f;
	public float negativeAdds = 1.0f/12.0f;

	/// <summary>
	/// lMatch and rMatch are the scores in 0 to 1 and match is their mean; lMatchT and rMatchT are
	/// the smoothed values sent to the faders.
	/// </summary>
	float lMatchT;
	float rMatchT;
	float lMatch;
	float rMatch;
	float match;
	// Use this for initialization
	void Start () {
		// The card halves start offset sideways by answersFallingDist and tilted in opposite
		// directions, the same pose the fall animation restores after each break.
		startSong.Play();

		llQuestion.transform.position = new Vector3(llQuestion.transform.position.x - answersFallingDist, llQuestion.transform.position.y, llQuestion.transform.position.z);
		lrQuestion.transform.position = new Vector3(lrQuestion.transform.position.x + answersFallingDist, lrQuestion.transform.position.y, lrQuestion.transform.position.z);
		rlQuestion.transform.position = new Vector3(rlQuestion.transform.position.x - answersFallingDist, rlQuestion.transform.position.y, rlQuestion.transform.position.z);
		rrQuestion.transform.position = new Vector3(rrQuestion.transform.position.x + answersFallingDist, rrQuestion.transform.position.y, rrQuestion.transform.position.z);

		llQuestion.transform.rotation = Quaternion.Euler(0, 0, answersFallingRot);
		lrQuestion.transform.rotation = Quaternion.Euler(0, 0, -answersFallingRot);
		rlQuestion.transform.rotation = Quaternion.Euler(0, 0, answersFallingRot);
		rrQuestion.transform.rotation = Quaternion.Euler(0, 0, -answersFallingRot);
	}
	
	// Update is called once per frame
	void Update () {

		// Escape is checked before anything else, so it leaves mid-question or mid-ending.
		if (Input.GetKey (KeyCode.Escape)) {
			SceneManager.LoadScene("Menu");
		}

		timer += Time.deltaTime;

		// Past the last question the result depends on match from the previous frame, because
		// match is recomputed only at the end of Update.
		if (currentQuestion >= questionsN){
			if (match >= winningMatch) {

				// Forcing both scores to 1 keeps match at a winning value on later frames and
				// drives the faders to full.
				lMatch = 1; rMatch = 1;

				leftPhone.SetActive(false);
				rightPhone.SetActive(false);

				GameObject mp = GameObject.FindGameObjectWithTag("MP");
				// Lerping by 1 × deltaTime moves each tagged object a fixed fraction of its
				// remaining distance per frame, so it eases in and only gets within 0.1 after a
				// while.
				mp.transform.localPosition = Vector3.Lerp(mp.transform.localPosition, new Vector3(-1.61f, -4f, mp.transform.localPosition.z), 1f * Time.deltaTime);
				GameObject fp = GameObject.FindGameObjectWithTag("FP");
				fp.transform.localPosition = Vector3.Lerp(fp.transform.localPosition, new Vector3(1.01f, -4.33f, fp.transform.localPosition.z), 1f*Time.deltaTime);

				// Until both objects are within 0.1 of their targets, the else branches take back
				// this frame's deltaTime, so timer stays near 0 and the heart schedule counts from
				// the arrival moment.
				if(Vector3.Distance(mp.transform.localPosition, new Vector3(-1.61f, -4f, mp.transform.localPosition.z)) < .1f) {

					if (Vector3.Distance(fp.transform.localPosition, new Vector3(1.01f, -4.33f, fp.transform.localPosition.z)) < .1f) {

						// Added on top of the increment at the start of Update, so timer runs at
						// twice real time here: the last heart appears about half a second after
						// arrival, and the Menu loads once timer passes 19, about 9.5 seconds
						// after arrival.
						timer += Time.deltaTime;

						// The chain runs at most one branch per frame: heart 0 at once, hearts 1
						// and 2 from 0.36, hearts 3 and 4 after 0.71, heart 5 after 1. The Menu
						// branch is reached only when none of the earlier ones fires.
						if(timer < .36f && cuori[0] == null){
							cuori[0] = Instantiate(cuore);
						}else if (timer >= .36f && cuori[1] == null){
							cuori[1] = Instantiate(cuore);
							cuori[2] = Instantiate(cuore);
						}else if (timer > .71f && cuori[3] == null){
							cuori[3] = Instantiate(cuore);
							cuori[4] = Instantiate(cuore);
						}else if (timer > 1f && cuori[5] == null){
							cuori[5] = Instantiate(cuore);
						}else if (timer > 19f) {
							SceneManager.LoadScene("Menu");
						}

						// Each heart flies out from where it was instantiated: heart 0 goes up,
						// hearts 1 and 2 go diagonally up-right and up-left at 0.7 of cuoriSpeed
						// on each axis, 3 goes right, 4 goes left and 5 goes down.
						if(cuori[0] != null){
							cuori[0].transform.position = new Vector3(cuori[0].transform.position.x, cuori[0].transform.position.y + cuoriSpeed * Time.deltaTime, cuori[0].transform.position.z);
						} if(cuori[1] != null){
							cuori[1].transform.position = new Vector3(cuori[1].transform.position.x + cuoriSpeed * Time.deltaTime * 0.7f, cuori[1].transform.position.y + cuoriSpeed * Time.deltaTime * 0.7f, cuori[1].transform.position.z);
						} if(cuori[2] != null){
							cuori[2].transform.position = new Vector3(cuori[2].transform.position.x + cuoriSpeed * Time.deltaTime * -0.7f, cuori[2].transform.position.y + cuoriSpeed * Time.deltaTime * 0.7f, cuori[2].transform.position.z);
						} if(cuori[3] != null){
							cuori[3].transform.position = new Vector3(cuori[3].transform.position.x + cuoriSpeed * Time.deltaTime, cuori[3].transform.position.y, cuori[3].transform.position.z);
						} if(cuori[4] != null){
							cuori[4].transform.position = new Vector3(cuori[4].transform.position.x - cuoriSpeed * Time.deltaTime, cuori[4].transform.position.y, cuori[4].transform.position.z);
						}if(cuori[5] != null){
							cuori[5].transform.position = new Vector3(cuori[5].transform.position.x, cuori[5].transform.position.y - cuoriSpeed * Time.deltaTime, cuori[5].transform.position.z);
						}
					} else {
						timer -= Time.deltaTime;
					}
				}else{
					timer -= Time.deltaTime;
				}
			} else {
				// Below winningMatch the GameOver scene loads at once.
				lMatchT = 0; rMatchT = 0;
				SceneManager.LoadScene("GameOver");
			}
		} else {
			if (lBreaking) {
				// Both halves fall straight down, keeping their tilt and offset; only llQuestion's
				// height decides when the fall ends.
				llQuestion.transform.position = new Vector3(llQuestion.transform.position.x, llQuestion.transform.position.y - answersFallingSpeed * Time.deltaTime, llQuestion.transform.position.z);
				lrQuestion.transform.position = new Vector3(lrQuestion.transform.position.x, lrQuestion.transform.position.y - answersFallingSpeed * Time.deltaTime, lrQuestion.transform.position.z);
				// Once a falling half drops below the floor, both halves return beside the card
				// with their offset and tilt restored and are hidden for reuse.
				if(llQuestion.transform.position.y < -1.99f) {
					lBreaking = false;
					llQuestion.transform.position = new Vector3(lQuestion.transform.position.x - answersFallingDist, lQuestion.transform.position.y, lQuestion.transform.position.z);
					lrQuestion.transform.position = new Vector3(lQuestion.transform.position.x + answersFallingDist, lQuestion.transform.position.y, lQuestion.transform.position.z);
					
					llQuestion.transform.rotation = Quaternion.Euler(0, 0, answersFallingRot);
					lrQuestion.transform.rotation = Quaternion.Euler(0, 0, -answersFallingRot);
					
					llQuestion.GetComponent<SpriteRenderer>().enabled = false;
					lrQuestion.GetComponent<SpriteRenderer>().enabled = false;
				}
			}

			// The right player's halves fall and reset in the same way, judged by rlQuestion's
			// height.
			if (rBreaking) {
				rlQuestion.transform.position = new Vector3(rlQuestion.transform.position.x, rlQuestion.transform.position.y - answersFallingSpeed * Time.deltaTime, rlQuestion.transform.position.z);
				rrQuestion.transform.position = new Vector3(rrQuestion.transform.position.x, rrQuestion.transform.position.y - answersFallingSpeed * Time.deltaTime, rrQuestion.transform.position.z);
				if(rlQuestion.transform.position.y < -1.99f) {
					rBreaking = false;
					rlQuestion.transform.position = new Vector3(rQuestion.transform.position.x - answersFallingDist, rQuestion.transform.position.y, rQuestion.transform.position.z);
					rrQuestion.transform.position = new Vector3(rQuestion.transform.position.x + answersFallingDist, rQuestion.transform.position.y, rQuestion.transform.position.z);
					
					rlQuestion.transform.rotation = Quaternion.Euler(0, 0, answersFallingRot);
					rrQuestion.transform.rotation = Quaternion.Euler(0, 0, -answersFallingRot);
					
					rlQuestion.GetComponent<SpriteRenderer>().enabled = false;
					rrQuestion.GetComponent<SpriteRenderer>().enabled = false;
				}
			}

			// Each time timer passes shortTime one step runs, and the overshoot is kept so that
			// steps stay on a shortTime grid. Step 1 changes nothing, steps 2 to 4 show three, two
			// and one, and step 5 opens the next question. With shortTime 1, a question appears 5
			// seconds after the previous phase ended.
			if (beforeQCountDown) {
				if (timer > shortTime) {
					timer -= shortTime;
					qCDcounter++;
					if (qCDcounter == 2) {
						lQuestion.GetComponent<SpriteRenderer>().sprite = three;
						rQuestion.GetComponent<SpriteRenderer>().sprite = three;
					} else if (qCDcounter == 3) {
						lQuestion.GetComponent<SpriteRenderer>().sprite = two;
						rQuestion.GetComponent<SpriteRenderer>().sprite = two;
						// The wait sound starts together with the two.
						waitSound.Play();
					} else if (qCDcounter == 4) {
						lQuestion.GetComponent<SpriteRenderer>().sprite = one;
						rQuestion.GetComponent<SpriteRenderer>().sprite = one;
					} else if (qCDcounter == 5) {
						qCDcounter = 0;
						timer = 0;
						// After the eighth question currentQuestion becomes 8: the cards are
						// cleared, and the next frame enters the ending branch instead of opening
						// a question.
						currentQuestion++;
						if (currentQuestion < questionsN) {
							QCountDown = true;
							lQuestion.GetComponent<SpriteRenderer>().sprite = leftQSprites[currentQuestion];
							rQuestion.GetComponent<SpriteRenderer>().sprite = rightQSprites[currentQuestion];
							startEffect.Play();
						} else {
							lQuestion.GetComponent<SpriteRenderer>().sprite = null;
							rQuestion.GetComponent<SpriteRenderer>().sprite = null;
						}
						beforeQCountDown = false;
					}
				}
			} else {
				if (QCountDown) {
					// On timeout, any player who hasn't answered gets the wrong-answer sound and
					// the fall animation but no score change. Both cards are then cleared and the
					// countdown starts again.
					if (timer > questionTime[currentQuestion]) {
						timer = 0;
						QCountDown = false;
						beforeQCountDown = true;
						if (!lDone || !rDone) {
							negativeFeedback.Play();
							if (!lDone) {
								lBreaking = true;
								llQuestion.GetComponent<SpriteRenderer>().enabled = true;
								llQuestion.GetComponent<SpriteRenderer>().sprite = llQSprites[currentQuestion];
								lrQuestion.GetComponent<SpriteRenderer>().enabled = true;
								lrQuestion.GetComponent<SpriteRenderer>().sprite = lrQSprites[currentQuestion];
							} if (!rDone) {
								rBreaking = true;
								rlQuestion.GetComponent<SpriteRenderer>().enabled = true;
								rlQuestion.GetComponent<SpriteRenderer>().sprite = rlQSprites[currentQuestion];
								rrQuestion.GetComponent<SpriteRenderer>().enabled = true;
								rrQuestion.GetComponent<SpriteRenderer>().sprite = rrQSprites[currentQuestion];
							}
						}
						lQuestion.GetComponent<SpriteRenderer>().sprite = null;
						rQuestion.GetComponent<SpriteRenderer>().sprite = null;
						// Clearing these flags is what re-enables input for the next question.
						lDone = false; rDone = false;
					} else {
						// Only the first press per player per question counts. A right answer
						// spawns the feedback sprite at that player's side and adds positiveAdds;
						// a wrong one starts the fall animation and subtracts negativeAdds.
						if (Input.GetButtonDown("Fire11") && !lDone) {
							lDone = true;
							if (leftQAnswers[currentQuestion]) {
								GameObject a = Instantiate(positveFeedbackSprite);
								a.transform.position = new Vector3(-6.26f, .6800001f, -7);
								positiveFeedback.Play();
								lQuestion.GetComponent<SpriteRenderer>().sprite = null;
								lMatch += positiveAdds;
							} else {
								lBreaking = true;
								llQuestion.GetComponent<SpriteRenderer>().enabled = true;
								llQuestion.GetComponent<SpriteRenderer>().sprite = llQSprites[currentQuestion];
								lrQuestion.GetComponent<SpriteRenderer>().enabled = true;
								lrQuestion.GetComponent<SpriteRenderer>().sprite = lrQSprites[currentQuestion];
								negativeFeedback.Play();
								lQuestion.GetComponent<SpriteRenderer>().sprite = null;
								// Scores are clamped every frame, so a wrong answer given at 0 is
								// lost: from 0, a wrong then a right answer leaves 0.2, not about
								// 0.117.
								lMatch -= negativeAdds;
							}
						} else if (Input.GetButtonDown("Fire12") && !lDone) {
							lDone = true;
							if (!leftQAnswers[currentQuestion]) {
								GameObject a = Instantiate(positveFeedbackSprite);
								a.transform.position = new Vector3(-6.26f, .6800001f, -7);
								positiveFeedback.Play();
								lQuestion.GetComponent<SpriteRenderer>().sprite = null;
								lMatch += positiveAdds;
							} else {
								lBreaking = true;
								llQuestion.GetComponent<SpriteRenderer>().enabled = true;
								llQuestion.GetComponent<SpriteRenderer>().sprite = llQSprites[currentQuestion];
								lrQuestion.GetComponent<SpriteRenderer>().enabled = true;
								lrQuestion.GetComponent<SpriteRenderer>().sprite = lrQSprites[currentQuestion];
								negativeFeedback.Play();
								lQuestion.GetComponent<SpriteRenderer>().sprite = null;
								lMatch -= negativeAdds;
							}
						}
						
						// The right player is checked with a separate if rather than else-if, so
						// both players can answer in the same frame.
						if (Input.GetButtonDown("Fire21") && !rDone) {
							rDone = true;
							if (rightQAnswers[currentQuestion]) {
								GameObject a = Instantiate(positveFeedbackSprite);
								a.transform.position = new Vector3(6.84f, .6800001f, -7);
								positiveFeedback.Play();
								rQuestion.GetComponent<SpriteRenderer>().sprite = null;
								rMatch += positiveAdds;
							} else {
								rBreaking = true;
								rlQuestion.GetComponent<SpriteRenderer>().enabled = true;
								rlQuestion.GetComponent<SpriteRenderer>().sprite = rlQSprites[currentQuestion];
								rrQuestion.GetComponent<SpriteRenderer>().enabled = true;
								rrQuestion.GetComponent<SpriteRenderer>().sprite = rrQSprites[currentQuestion];
								negativeFeedback.Play();
								rQuestion.GetComponent<SpriteRenderer>().sprite = null;
								rMatch -= negativeAdds;
							}
						} else if (Input.GetButtonDown("Fire22") && !rDone) {
							rDone = true;
							if (!rightQAnswers[currentQuestion]) {
								GameObject a = Instantiate(positveFeedbackSprite);
								a.transform.position = new Vector3(6.84f, .6800001f, -7);
								positiveFeedback.Play();
								rQuestion.GetComponent<SpriteRenderer>().sprite = null;
								rMatch += positiveAdds;
							} else {
								rBreaking = true;
								rlQuestion.GetComponent<SpriteRenderer>().enabled = true;
								rlQuestion.GetComponent<SpriteRenderer>().sprite = rlQSprites[currentQuestion];
								rrQuestion.GetComponent<SpriteRenderer>().enabled = true;
								rrQuestion.GetComponent<SpriteRenderer>().sprite = rrQSprites[currentQuestion];
								negativeFeedback.Play();
								rQuestion.GetComponent<SpriteRenderer>().sprite = null;
								rMatch -= negativeAdds;
							}
						}
					}
				}
			}
		}

		// Synchronization above one half slowly raises both scores: at full synchronization each
		// gains 0.5 / 50 = 0.01 per second, and at 0.5 or below nothing is added.
		lMatch += Mathf.Max(syncroManager.Syncronization - .5f, 0) * Time.deltaTime / 50;
		rMatch += Mathf.Max(syncroManager.Syncronization - .5f, 0) * Time.deltaTime / 50;
		lMatch = Mathf.Clamp(lMatch, 0, 1);
		rMatch = Mathf.Clamp(rMatch, 0, 1);

		// The ending branch reads this value on the next frame.
		match = (lMatch + rMatch) / 2;
		// The displayed values ease toward the scores. The snaps below make them land exactly on 0
		// or 1; a lerp with a small t would otherwise only approach those ends.
		lMatchT = Mathf.Lerp(lMatchT, lMatch, matchLerpSpeed * Time.deltaTime);
		rMatchT = Mathf.Lerp(rMatchT, rMatch, matchLerpSpeed * Time.deltaTime);
		if (lMatchT < .001f) {
			lMatchT = 0;
		}
		if (lMatchT > 1f - .0006f) {
			lMatchT = 1;
		}
		if (rMatchT < .001f) {
			rMatchT = 0;
		}
		if (rMatchT > 1f - .0006f) {
			rMatchT = 1;
		}

		// Each frame the smoothed values go to the BackgroudQuadFader on lMatchScript and
		// rMatchScript.
		lMatchScript.GetComponent<BackgroudQuadFader>().SetShiftingPercentage(lMatchT);
		rMatchScript.GetComponent<BackgroudQuadFader>().SetShiftingPercentage(rMatchT);
	}
}
