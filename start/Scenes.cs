// The game's scenes, built from the real classes and wired as the Unity scenes are. Sprites,
// clips and the movie are blank placeholders with names and sizes.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Each entry builds one scene into SceneManager.objects, which SceneManager.Frame has just
	/// emptied; LoadScene accepts any string, but a name not registered here makes the dictionary
	/// lookup at the end of that frame throw KeyNotFoundException.
	/// </summary>
	public static void Register() {
		SceneManager.scenes["Intro"] = () => {
			// The video object gets no sprite and so no SpriteRenderer; Program.Show reports it
			// only through its RawImage texture, which it casts to MovieTexture, or through its
			// AudioSource.
			GameObject video = Make("Video", 0, 0, null);
			video.AddComponent<RawImage>();
			video.AddComponent<AudioSource>();
			video.AddComponent<PlayVideo>().movie = new MovieTexture { name = "intro", audioClip = new AudioClip { name = "introSound" } };
		};
		SceneManager.scenes["Menu"] = () => {
			// Make returns the object, so the Menu component is chained onto it; its
			// SpriteRenderer starts on menu, and the tests see it switch to menuPressed after a
			// first Return.
			Make("Menu", 0, 0, Blank("menu")).AddComponent<Menu>().secondSprite = Blank("menuPressed");
		};
		SceneManager.scenes["ClueGathering"] = () => {
			InformationGathering clues = Make("ClueGathering", 0, 0, null).AddComponent<InformationGathering>();
			// The clues sit at x -4.8 and 4.8 for the two sides; the tests see their y move with
			// the Vertical axes, between 0 and 10.
			clues.leftText = Make("leftClue", -4.8f, 0, Blank("leftClue")).GetComponent<SpriteRenderer>();
			clues.rightText = Make("rightClue", 4.8f, 0, Blank("rightClue")).GetComponent<SpriteRenderer>();
			// The ready markers are whole objects, not renderers; each starts on pressReady, and
			// the tests see it change to ready or otherReady.
			clues.lText = Make("leftReady", -4.8f, -4.5f, Blank("pressReady"));
			clues.rText = Make("rightReady", 4.8f, -4.5f, Blank("pressReady"));
			clues.readySprite = Blank("ready");
			clues.otherReadySprite = Blank("otherReady");
		};
		SceneManager.scenes["MainScene"] = MainScene;
		SceneManager.scenes["GameOver"] = () => {
			Make("GameOver", 0, 0, Blank("gameOver")).AddComponent<GameOver>();
		};
		SceneManager.scenes["InputTest"] = () => {
			new GameObject("InputTest").AddComponent<InputTest>();
		};
	}

	static void MainScene() {
		Sprite background = Blank("background");
		// Vector4 has no constructor here, so the four fields are set by name; the tests expect
		// them logged as 1/2/1/2.
		background.border = new Vector4 { x = 1, y = 2, z = 1, w = 2 };
		Make("Background", 0, 0, background).AddComponent<BackgroundSwticher>();

		// The players mirror each other across x = 0 and differ in y; FindGameObjectWithTag in the
		// stub matches their MP and FP tags only while they are active.
		GameObject man = Player("ManPlayer", "MP", -5.5f, -4);
		GameObject woman = Player("WomanPlayer", "FP", 5.5f, -4.33f);

		FaceTracking tracking = new GameObject("FaceTracking").AddComponent<FaceTracking>();
		// GetComponent searches only one object's own list, so FaceRenderer is added to the
		// FaceTracking object itself.
		tracking.gameObject.AddComponent<FaceRenderer>();
		tracking.ManPlayer = man;
		tracking.WomanPlayer = woman;

		SyncroManager syncro = new GameObject("SyncroManager").AddComponent<SyncroManager>();
		syncro.ManPlayer = man;
		syncro.WomanPlayer = woman;
		// SyncroText gets no sprite, then a TextMesh whose text Program.Show prints and the tests
		// read.
		syncro.SyncroGUIText = Make("SyncroText", 0, 4.5f, null);
		syncro.SyncroGUIText.AddComponent<TextMesh>();

		SpawnManager spawner = new GameObject("SpawnManager").AddComponent<SpawnManager>();
		// Each walker is a template kept out of the frame loop; its width, 1.6, 0.8 or 1.2,
		// becomes the x size of its sprite bounds.
		spawner.Cane = Walker("Cane", 1.6f);
		spawner.Farfalla = Walker("Farfalla", .8f);
		spawner.Papera = Walker("Papera", 1.2f);

		// Only the material is given here; this method adds no MeshFilter or renderer to the
		// object.
		new GameObject("DoubleQuad").AddComponent<DoubleQuadGenerator>().shaderMat = new Material { name = "doubleQuad" };

		Questions questions = new GameObject("Questions").AddComponent<Questions>();
		questions.syncroManager = syncro;
		// The bars share x with their side's cards and phone, -6.26 on the left and 6.84 on the
		// right; only the left bar runs left to right.
		questions.lMatchScript = MatchBar("lMatch", -6.26f, true);
		questions.rMatchScript = MatchBar("rMatch", 6.84f, false);
		// Eight entries a side, one per question and one per sprite from Blanks; the tests press
		// Fire11 for a true left entry and Fire12 for a false one, and Fire21 for a true right
		// entry and Fire22 for a false one.
		questions.leftQAnswers = new bool[] { true, false, true, true, false, true, false, false };
		questions.rightQAnswers = new bool[] { false, true, true, false, true, false, false, true };
		// Blanks numbers from 0, so the left half of the left card for question 2 is
		// leftQuestionLeftHalf1.
		questions.leftQSprites = Blanks("leftQuestion");
		questions.rightQSprites = Blanks("rightQuestion");
		questions.llQSprites = Blanks("leftQuestionLeftHalf");
		questions.lrQSprites = Blanks("leftQuestionRightHalf");
		questions.rlQSprites = Blanks("rightQuestionLeftHalf");
		questions.rrQSprites = Blanks("rightQuestionRightHalf");
		// Whole cards start visible and the four halves start hidden; all six stand at y 0.68.
		questions.lQuestion = Card("lQuestion", -6.26f, true);
		questions.rQuestion = Card("rQuestion", 6.84f, true);
		questions.llQuestion = Card("llQuestion", -6.26f, false);
		questions.lrQuestion = Card("lrQuestion", -6.26f, false);
		questions.rlQuestion = Card("rlQuestion", 6.84f, false);
		questions.rrQuestion = Card("rrQuestion", 6.84f, false);
		questions.three = Blank("three");
		questions.two = Blank("two");
		questions.one = Blank("one");
		questions.leftPhone = Make("leftPhone", -6.26f, -1, Blank("phone"));
		questions.rightPhone = Make("rightPhone", 6.84f, -1, Blank("phone"));

		// Make with no sprite adds no SpriteRenderer, so an empty one is added here for
		// SpritesSequence to fill; as a template it never runs itself, only its copies, named
		// positiveFeedback(Clone).
		GameObject feedback = Prefab(Make("positiveFeedback", 0, 0, null));
		feedback.AddComponent<SpriteRenderer>();
		feedback.AddComponent<SpritesSequence>().sprites = new Sprite[] { Blank("tick0"), Blank("tick1"), Blank("tick2") };
		questions.positveFeedbackSprite = feedback;
		questions.cuore = Prefab(Make("cuore", 0, -2, Blank("heart")));

		questions.startSong = Sound("startSong");
		questions.positiveFeedback = Sound("positiveFeedback");
		questions.negativeFeedback = Sound("negativeFeedback");
		questions.waitSound = Sound("waitSound");
		questions.startEffect = Sound("startEffect");
	}

	/// <summary>
	/// The sprite is a named box of the given width and height 1; nothing draws it.
	/// </summary>
	static Sprite Blank(string name, float width = 1) {
		return new Sprite { name = name, bounds = new Bounds { size = new Vector3(width, 1, 0) } };
	}

	// One blank sprite for each of the eight questions.
	static Sprite[] Blanks(string name) {
		// Eight matches the length of each answer array.
		Sprite[] sprites = new Sprite[8];
		for (int i = 0; i < sprites.Length; i++) sprites[i] = Blank(name + i);
		return sprites;
	}

	/// <summary>
	/// The GameObject constructor has already put the object into the scene; with a null sprite no
	/// SpriteRenderer is added.
	/// </summary>
	static GameObject Make(string name, float x, float y, Sprite sprite) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		if (sprite != null) o.AddComponent<SpriteRenderer>().sprite = sprite;
		return o;
	}

	// A template out of the scene: only the copies that Instantiate makes run.
	static GameObject Prefab(GameObject o) {
		// Removing it from SceneManager.objects keeps Frame from starting or updating it and keeps
		// Program.Show from listing it; Instantiate adds each copy back with its components
		// unstarted.
		SceneManager.objects.Remove(o);
		return o;
	}

	static GameObject Player(string name, string tag, float x, float y) {
		GameObject player = Make(name, x, y, Blank(name));
		player.tag = tag;
		// The only entry is the player's own sprite, so SetEmotion(0) shows it again and any
		// larger index changes nothing.
		player.AddComponent<WavingManager>().emotionSprites = new Sprite[] { player.GetComponent<SpriteRenderer>().sprite };
		return player;
	}

	static GameObject Walker(string name, float width) {
		GameObject walker = Prefab(Make(name, 0, 0, Blank(name, width)));
		// This field points at the template's own renderer; Instantiate redirects such fields, so
		// each copy's Pedestrian drives the copy's renderer.
		walker.AddComponent<Pedestrian>().sprite = walker.GetComponent<SpriteRenderer>();
		return walker;
	}

	// A card, or one of its broken halves, hidden until it falls.
	static GameObject Card(string name, float x, bool shown) {
		// Program.Show skips a disabled renderer, so a hidden half lists nothing until it is
		// enabled.
		GameObject card = Make(name, x, .68f, null);
		card.AddComponent<SpriteRenderer>().enabled = shown;
		return card;
	}

	// A quad in Unity's order: 0 bottom-left, 1 top-right, 2 bottom-right, 3 top-left.
	static GameObject MatchBar(string name, float x, bool leftToRight) {
		// The quad spans x from -0.5 to 0.5, so Program.Show reports mesh 1 triangles 2 until the
		// bar changes it.
		GameObject bar = Make(name, x, 3.5f, null);
		Mesh quad = new Mesh();
		quad.vertices = new Vector3[] { new Vector3(-.5f, -.5f, 0), new Vector3(.5f, .5f, 0), new Vector3(.5f, -.5f, 0), new Vector3(-.5f, .5f, 0) };
		quad.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1) };
		quad.triangles = new int[] { 0, 1, 2, 1, 0, 3 };
		bar.AddComponent<MeshFilter>().mesh = quad;
		bar.AddComponent<MeshRenderer>();
		bar.AddComponent<BackgroudQuadFader>().LeftToRight = leftToRight;
		return bar;
	}

	static AudioSource Sound(string name) {
		// Each sound is its own object named like its clip, so Program.Show lists it by that name,
		// with playing while it plays.
		AudioSource sound = new GameObject(name).AddComponent<AudioSource>();
		sound.clip = new AudioClip { name = name };
		return sound;
	}
}
