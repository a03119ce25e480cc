/*
 * Tests run whole scenes through Program.Run with typed input lines and then inspect
 * SceneManager.objects, which stays filled after Run returns. Each Run clears the objects and axes
 * and loads its scene, so a test sees only the scene of its last Play. Helpers find objects by
 * name, run more frames directly on SceneManager, and read mesh widths the way Program.Show does,
 * so a test can step on past the end of its input.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Each player's correct button for the eight questions, in order: for the left, Fire11 where
	/// leftQAnswers is true and Fire12 where it is false; for the right, Fire21 and Fire22 the same
	/// way against rightQAnswers.
	/// </summary>
	const string leftRight = "Fire11 Fire12 Fire11 Fire11 Fire12 Fire11 Fire12 Fire12";
	const string rightRight = "Fire22 Fire21 Fire21 Fire22 Fire21 Fire22 Fire22 Fire21";

	static string Play(string scene, params string[] lines) {
		StringWriter output = new StringWriter();
		// The trailing newline always gives at least one line, so even Play with no lines runs one
		// frame after the frame that builds the scene; Debug.Log output, including each scene
		// line, ends up in the returned text.
		Program.Run(scene, new StringReader(string.Join("\n", lines) + "\n"), output);
		return output.ToString();
	}

	static T Find<T>(string name) {
		// Takes the first object of that name and throws NullReferenceException when there is
		// none; templates are out of the scene, so only their (Clone) copies are found.
		return SceneManager.objects.Find(o => o.name == name).GetComponent<T>();
	}

	static void Frames(int count) {
		// These frames skip Input.Hold, so the held and down sets stay as the last line left them,
		// and a key that went down on that line still counts as down.
		for (int i = 0; i < count; i++) SceneManager.Frame(1f / 30);
	}

	static float Width(string bar) {
		Vector3[] vertices = Find<MeshFilter>(bar).mesh.vertices;
		return vertices.Max(v => v.x) - vertices.Min(v => v.x);
	}

	// One answer line a question, then to the next card: 242 frames, a 3 s card and a 5 s countdown.
	static string[] Answers(string left, string right) {
		string[] l = left.Split(' '), r = right.Split(' ');
		// Each answer line presses both players' buttons in the same frame; wait 8 is Math.Round(8
		// * 30) = 240 frames, and the empty line adds one more and releases the buttons.
		return Enumerable.Range(0, 8).SelectMany(i => new[] { l[i] + " " + r[i], "wait 8", "" }).ToArray();
	}

	[Fact]
	public void IntroPlaysMovieAndSoundAndReturnSkipsToMenu() {
		Play("Intro");
		// With no lines, the one empty-line frame is enough for the movie and its sound to be
		// playing.
		Assert.True(((MovieTexture)Find<RawImage>("Video").texture).isPlaying);
		Assert.True(Find<AudioSource>("Video").isPlaying);
		Assert.EndsWith("scene Menu\n", Play("Intro", "", "Return"));
	}

	[Fact]
	public void MenuSecondConfirmAfterDelayLoadsClueGathering() {
		// wait 1.1 runs 33 frames; with the 15 frames of wait 0.5 in the next test the second
		// Return does not load, so the needed delay falls between the two.
		Assert.EndsWith("scene ClueGathering\n", Play("Menu", "Return", "wait 1.1", "Return"));
	}

	[Fact]
	public void MenuEarlyConfirmOnlySwapsSpriteAndEscapeQuits() {
		// Escape sets Application.hasQuit, so Run stops reading and the last Return is never
		// played; the output ends with quit.
		string output = Play("Menu", "Return", "wait 0.5", "Return", "show", "Escape", "Return");
		Assert.Contains("Menu 0,0 sprite menuPressed", output);
		Assert.DoesNotContain("ClueGathering", output);
		Assert.EndsWith("quit\n", output);
	}

	[Fact]
	public void CluesScrollAndBothReadyLoadMainScene() {
		// Vertical1 stays at 1 for the first line's frame and the 30 waited ones, because axes
		// keep their value, and by then the clue has risen to y 2.87; E and Return on the next two
		// lines ready both sides.
		string output = Play("ClueGathering", "Vertical1=1", "wait 1", "show", "Vertical1=0 E", "Return");
		Assert.Contains("leftClue -4.8,2.87", output);
		Assert.EndsWith("scene MainScene\n", output);
	}

	[Fact]
	public void CluesLargerAxisWinsWithinRangeAndOnePlayerCannotStart() {
		// Over the 151 frames each clue reaches an end of its range, the left held at 0 and the
		// right at 10; E readies only the left, and F, after a release, does not ready the right,
		// so the only output is the first scene line.
		Assert.Equal("scene ClueGathering\n", Play("ClueGathering", "Vertical1=0.2 Vertical1K=-1 Vertical2K=1", "wait 5", "E", "", "F"));
		Assert.Equal(0, Find<Transform>("leftClue").position.y);
		Assert.Equal(10, Find<Transform>("rightClue").position.y);
		Assert.Equal("ready", Find<SpriteRenderer>("leftReady").sprite.name);
		Assert.Equal("otherReady", Find<SpriteRenderer>("rightReady").sprite.name);
	}

	[Fact]
	public void QuestionsCountDownAndRightAnswersEndInHeartsThenMenu() {
		// The first show comes 76 frames after the scene is built, during the countdown; then come
		// 81 more frames, 8 × 242 frames of answers, and 150 frames before the second show, which
		// finds a heart copy.
		string output = Play("MainScene", new[] { "wait 2.5", "show", "wait 2.7" }.Concat(Answers(leftRight, rightRight)).Concat(new[] { "wait 5", "show", "wait 15" }).ToArray());
		Assert.Contains("lQuestion -6.26,0.68 sprite three", output);
		Assert.Contains("lMatch -6.26,3.5 mesh 1 triangles 2", output);
		Assert.Contains("cuore(Clone)", output);
		Assert.EndsWith("scene Menu\n", output);
	}

	[Fact]
	public void QuestionsScoreWrongSecondAndLateAnswers() {
		// Question 1: left right, then a second (wrong) answer; right right. Question 2: left
		// wrong, right late.
		Play("MainScene", "wait 5.2", "Fire11 Fire22", "Fire12 Fire21", "wait 8", "Fire11", "wait 3.5");
		// Widths are measured against a bar 1 wide at the start: between about 0.117 and 0.13 for
		// the left bar, and 0.2 to 0.21 for the right.
		Assert.InRange(Width("lMatch"), .2f - 1f / 12, .13f);
		Assert.InRange(Width("rMatch"), .2f, .21f);
		Assert.Equal("leftQuestionLeftHalf1", Find<SpriteRenderer>("llQuestion").sprite.name);
		Assert.Equal("rightQuestionRightHalf1", Find<SpriteRenderer>("rrQuestion").sprite.name);
		// rlQuestion starts hidden, so this checks that the right card's left half has been shown.
		Assert.True(Find<SpriteRenderer>("rlQuestion").enabled);
	}

	[Fact]
	public void QuestionsEscapeGoesToMenuAndLowScoreToGameOver() {
		Assert.EndsWith("scene Menu\n", Play("MainScene", "wait 1", "Escape"));
		// wait 70 runs 2100 frames with no answer given.
		Assert.EndsWith("scene GameOver\n", Play("MainScene", "wait 70"));
	}

	[Fact]
	public void HeadAxesSetEachPlayersWaveAndTilt() {
		// Horizontal1 = 0.5 gives the man a wave of -1, so WavingManager tilts him -1 × 20 = -20
		// degrees, and the stub Quaternion keeps the sign; both empty lines run frames with the
		// axes unchanged.
		Play("MainScene", "Horizontal1=0.5 Horizontal2=0", "", "");
		Assert.Equal(-1, Find<WavingManager>("ManPlayer").WavePercentage);
		Assert.Equal(-20, Find<Transform>("ManPlayer").rotation.eulerAngles.z);
		Assert.Equal(0, Find<WavingManager>("WomanPlayer").WavePercentage);
	}

	[Fact]
	public void HeadAxisClampsAtOneAndHorizontal2DrivesTheWoman() {
		Play("MainScene", "Horizontal1=-1 Horizontal2=-0.5", "");
		// Together with the test above, the man's wave takes the opposite sign of Horizontal1 and
		// stops at 1.
		Assert.Equal(1, Find<WavingManager>("ManPlayer").WavePercentage);
		Assert.InRange(Find<WavingManager>("WomanPlayer").WavePercentage, .6f, .8f);
	}

	// Both heads swing between the two given axis values, one swing a frame.
	static string[] Swing(int frames, string first, string second) {
		// Even indexes take the first value and odd ones the second, so each head swings every
		// frame.
		return Enumerable.Range(0, frames).Select(i => i % 2 == 0 ? first : second).ToArray();
	}

	[Fact]
	public void WavingInStepRaisesTheShownScoreAndFeedsTheBars() {
		Play("MainScene", Swing(90, "Horizontal1=0.5 Horizontal2=0.5", "Horizontal1=-0.5 Horizontal2=-0.5"));
		// The expected text is 1000 formatted with n3 in the current culture, for example
		// 1,000.000 under English formatting.
		Assert.Equal(string.Format("{0:n3}", 1000f), Find<TextMesh>("SyncroText").text);
		Assert.InRange(Width("lMatch"), .005f, .03f);
	}

	// How much the sync falls from the 20th to the 30th frame of a swing that follows 40 frames in step.
	static float SyncFall(string first, string second) {
		string[] inStep = Swing(40, "Horizontal1=0.5 Horizontal2=0.5", "Horizontal1=-0.5 Horizontal2=-0.5");
		// Two separate runs, of 60 and of 70 frames, give the sync after the 20th and after the
		// 30th out-of-step frame; each Play starts the scene anew.
		Play("MainScene", inStep.Concat(Swing(20, first, second)).ToArray());
		float before = Find<SyncroManager>("SyncroManager").Syncronization;
		Play("MainScene", inStep.Concat(Swing(30, first, second)).ToArray());
		return before - Find<SyncroManager>("SyncroManager").Syncronization;
	}

	[Fact]
	public void WavingOutOfStepLowersInProportionAndOneStillLowersByTen() {
		Assert.InRange(SyncFall("Horizontal1=0.5 Horizontal2=0.1", "Horizontal1=-0.5 Horizontal2=-0.1"), .01f, .09f);
		// The second value sets only Horizontal1, so Horizontal2 keeps 0 and the woman's head
		// stays still; the fall must equal 0.1 to four decimal places.
		Assert.Equal(.1f, SyncFall("Horizontal1=0.5 Horizontal2=0", "Horizontal1=-0.5"), 4);
	}

	[Fact]
	public void MatchBarsRevealFromTheirEdge() {
		Play("MainScene");
		// These calls come outside any frame, so the mesh read next shows the change at once: at
		// 0.5 the left bar's right edge and the right bar's left edge stand at x 0.
		Find<BackgroudQuadFader>("lMatch").SetShiftingPercentage(.5f);
		Find<BackgroudQuadFader>("rMatch").SetShiftingPercentage(.5f);
		Assert.Equal(0, Find<MeshFilter>("lMatch").mesh.vertices[1].x);
		Assert.Equal(-.5f, Find<MeshFilter>("lMatch").mesh.vertices[3].x);
		Assert.Equal(0, Find<MeshFilter>("rMatch").mesh.vertices[3].x);
		Assert.Equal(.5f, Find<MeshFilter>("rMatch").mesh.vertices[1].x);
	}

	[Fact]
	public void WalkerCrossesTheScreenAndIsRemoved() {
		Play("MainScene", "wait 3.1");
		// wait 3.1 is 93 frames; Single requires exactly one walker by then, because the templates
		// are out of the scene and only spawned copies count.
		GameObject walker = SceneManager.objects.Single(o => o.GetComponent<Pedestrian>() != null);
		float start = walker.transform.position.x;
		Frames(30);
		Assert.True(Mathf.Abs(walker.transform.position.x) < Mathf.Abs(start));
		Frames(300);
		Assert.DoesNotContain(walker, SceneManager.objects);
	}

	[Fact]
	public void WalkerFromTheRightIsFlippedMovesLeftAndIsRemovedPastTheLeft() {
		Play("MainScene");
		GameObject dog = GameObject.Instantiate(Find<SpawnManager>("SpawnManager").Cane);
		// The copy's Pedestrian drives the copy's own SpriteRenderer and transform, because
		// Instantiate remaps fields that pointed at the template.
		dog.GetComponent<Pedestrian>().Initialize(2, true, 0, 0, -4.52f);
		Assert.True(dog.GetComponent<SpriteRenderer>().flipX);
		Frames(60);
		Assert.InRange(dog.transform.position.x, -.1f, .1f);
		Frames(62);
		Assert.DoesNotContain(dog, SceneManager.objects);
	}

	[Fact]
	public void DoubleQuadIsTriangulatedAtStart() {
		Play("MainScene");
		Mesh mesh = Find<MeshFilter>("DoubleQuad").mesh;
		Assert.Equal(6, mesh.vertices.Length);
		// Twelve indices make four triangles, each indexing only the six vertices.
		Assert.Equal(12, mesh.triangles.Length);
		Assert.All(mesh.triangles, i => Assert.InRange(i, 0, 5));
		Assert.Equal("doubleQuad", Find<MeshRenderer>("DoubleQuad").material.name);
	}

	[Fact]
	public void RightAnswerFeedbackRunsItsFramesThenIsRemoved() {
		// 5.2 s is 156 frames, which is into the first question; its left answer is true, so
		// Fire11 is the right press.
		Play("MainScene", "wait 5.2", "Fire11", "");
		SpriteRenderer feedback = Find<SpriteRenderer>("positiveFeedback(Clone)");
		Assert.Equal("tick0", feedback.sprite.name);
		// Each sprite lasts three frames; after the last one the sprite is cleared and the
		// SpritesSequence component is removed.
		Frames(3);
		Assert.Equal("tick1", feedback.sprite.name);
		Frames(3);
		Assert.Equal("tick2", feedback.sprite.name);
		Frames(3);
		Assert.Null(feedback.sprite);
		Assert.Null(feedback.GetComponent<SpritesSequence>());
	}

	static SpritesSequence Sequence(bool cycle, float deathTimer) {
		GameObject o = new GameObject("sequence");
		o.AddComponent<SpriteRenderer>();
		SpritesSequence sequence = o.AddComponent<SpritesSequence>();
		sequence.sprites = new[] { new Sprite { name = "a" }, new Sprite { name = "b" } };
		sequence.destroyAtEnd = false;
		sequence.cycle = cycle;
		sequence.deathTimer = deathTimer;
		return sequence;
	}

	[Fact]
	public void SpritesSequenceLoopsHoldsOrDiesOnItsTimer() {
		// Clearing the scene leaves only the three sequences for the frames below.
		SceneManager.objects.Clear();
		SpritesSequence looped = Sequence(true, -1), held = Sequence(false, -1), timed = Sequence(true, .15f);
		// After eight frames the looped one is back on a, the held one stays on its last sprite,
		// and the timed one has passed its 0.15 s, which is 4.5 frames, and is gone.
		Frames(8);
		Assert.Equal("a", looped.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("b", held.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(timed.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(timed.GetComponent<SpritesSequence>());
	}

	[Fact]
	public void BackgroundLogsItsSpriteBorder() {
		// The first frame only builds the scene; the single empty line runs one more frame, and
		// both border lines are logged in it.
		Assert.Equal("scene MainScene\n1/2/1/2\n1/2/1/2\n", Play("MainScene"));
	}

	[Fact]
	public void GameOverConfirmGoesToMenuAndEscapeQuits() {
		Assert.EndsWith("scene Menu\n", Play("GameOver", "Space"));
		// Escape and Return are held in the same frame, and the run still ends with quit.
		Assert.EndsWith("quit\n", Play("GameOver", "Escape Return"));
	}

	[Fact]
	public void InputTestPrintsEachPressedButton() {
		// Fire11 and Fire24 are both new on the first line; on the second line Fire11 is still
		// held, so only 13 prints; the empty line releases everything, so Fire11 is new again.
		Assert.Equal("scene InputTest\n11\n24\n13\n11\n", Play("InputTest", "Fire11 Fire24", "Fire11 Fire13", "", "Fire11"));
	}

	[Fact]
	public void RealSenseTypesHaveNamesSizesAndIndexes() {
		// DEPTH is flag 0x2, which is bit index 1; IEEE_FLOAT's low byte 0x20 is 32 bits a sample,
		// which is 4 bytes.
		Assert.Equal("DEPTH", PXCMTypeExtension.ToString(PXCMCapture.StreamType.STREAM_TYPE_DEPTH));
		Assert.Equal(1, PXCMTypeExtension.ToIndex(PXCMCapture.StreamType.STREAM_TYPE_DEPTH));
		Assert.Equal("RGB32", PXCMTypeExtension.ToString(PXCMImage.PixelFormat.PIXEL_FORMAT_RGB32));
		Assert.Equal(4, PXCMTypeExtension.ToSize(PXCMAudio.AudioFormat.AUDIO_FORMAT_IEEE_FLOAT));
		Assert.Equal("PCM", PXCMTypeExtension.ToString(PXCMAudio.AudioFormat.AUDIO_FORMAT_PCM));
		Assert.Equal("PLY", PXCMTypeExtension.ToString(PXCM3DScan.FileFormat.FILE_FORMAT_PLY));
	}
}
