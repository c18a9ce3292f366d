/*
 * Tests the AR solar-system scenes end to end: each test resets saved prefs, rebuilds the world
 * through World.Build, then drives it with text commands (track, click, tap, drag, turn, wait,
 * resume) and checks component state by object name. Start, Run, Get and Shown are the only entry
 * points the tests use, and they share the one static World, so every test must rebuild it before
 * asserting. The saved "OnTutorial" stage decides which tutorial locks apply; stage 0 means
 * finished, so most tests start there to keep buttons unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test builds the example's scene and types the example's commands; the engine is one, so the
// tests run one at a time.
public class JobTests
{
	// A new scene with the tutorial saved at that stage (0: finished, so its locks are off).
	static void Start(int stage, params string[] commands)
	{
		// Prefs persist across tests through the shared engine, so they are wiped before the stage
		// is written; otherwise an earlier test's saved stage would leak in.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("OnTutorial", stage);
		World.Build();
		Run(commands);
	}

	static void Run(params string[] commands)
	{
		// Commands run strictly in order, so a "wait" placed between two others sets how much game
		// time separates them.
		foreach (string command in commands) World.Command(command);
	}

	static T Get<T>(string name) => World.Find(name).GetComponent<T>();

	/// <summary>
	/// activeSelf reads only the object's own flag, so an object whose parent is hidden still
	/// counts as shown.
	/// </summary>
	static bool Shown(string name) => World.Find(name).activeSelf;

	[Fact]
	public void FindingATargetShowsItsFirstSceneAndNarratesItOnce()
	{
		Start(0, "track Target1");
		Assert.True(Shown("SolarSystem"));
		Assert.False(Shown("Ukuran"));
		Assert.True(Get<AudioSource>("SolarSystem").isPlaying);
		Assert.False(Get<Button>("Speaker").interactable);
		// After the 3.1 s wait, tracking Target1 again must not restart the narration; the Speaker
		// button is expected to be enabled instead.
		Run("wait 3.1", "track Target2", "track Target1");
		Assert.False(Get<AudioSource>("SolarSystem").isPlaying);
		Assert.True(Get<Button>("Speaker").interactable);
	}

	[Fact]
	public void SceneButtonsSwitchTheScenesOfTheTarget()
	{
		Start(0, "track Target1", "click Scene2");
		Assert.True(Shown("Ukuran"));
		Assert.False(Shown("SolarSystem"));
		Assert.Equal("Ukuran", World.gui.activeScene.name);
		Run("click Scene1");
		Assert.True(Shown("SolarSystem"));
	}

	[Fact]
	public void SpeakerReplaysOrStopsTheNarrationAndPausesOtherSounds()
	{
		// The scene switch after the wait makes Scene1 a second showing, so Speaker is what starts
		// the narration here, while the ARCamera music keeps playing.
		Start(0, "track Target1", "wait 3.1", "click Scene2", "click Scene1", "click Speaker");
		AudioSource narration = Get<AudioSource>("SolarSystem"), music = Get<AudioSource>("ARCamera");
		Assert.True(narration.isPlaying);
		Assert.True(music.isPlaying);
		Run("click Speaker");
		Assert.False(narration.isPlaying);
		// Once the music's priority is set to 1, the next Speaker press is expected to pause the
		// music as it replays the narration.
		music.priority = 1;
		Run("click Speaker");
		Assert.True(narration.isPlaying);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void StoppedPlanetsEaseToMinus90AndThePlayButtonShowsStop()
	{
		Start(0, "track Target1", "wait 0.5", "click Play", "wait 1.5");
		Assert.Equal(-90, Get<SgtSimpleOrbit>("Mercury").Angle);
		Assert.Equal(0, Get<SgtSimpleOrbit>("Venus").DegreesPerSecond);
		Assert.Same(Get<PlayStop>("Play").playStop[1], Get<Image>("Play").sprite);
		Run("click Play", "wait 1");
		// Expected angle is -90 + 60 × 1.02 = -28.8, allowing 0.1 either way.
		Assert.Equal(-90 + 60 * 1.02f, Get<SgtSimpleOrbit>("Mercury").Angle, 0.1f);
		Assert.Same(Get<PlayStop>("Play").playStop[0], Get<Image>("Play").sprite);
	}

	[Fact]
	public void PlayPressedMidEaseCancelsTheEase()
	{
		Start(0, "track Target1", "wait 0.5", "click Play", "wait 0.1", "click Play");
		PlanetController earth = Get<PlanetController>("Earth");
		Assert.False(earth.lerping);
		Assert.Equal(earth.speed, Get<SgtSimpleOrbit>("Earth").DegreesPerSecond);
		// Cancelling the ease leaves Earth wherever it had reached after 0.1 s instead of snapping
		// it to -90.
		Assert.NotEqual(-90, Get<SgtSimpleOrbit>("Earth").Angle, 1f);
	}

	[Fact]
	public void OrbitLinesAreEllipsesAndLinesThatTheOrbitButtonHides()
	{
		Start(0, "track Target1");
		Vector3[] ellipse = Get<LineRenderer>("Orbit2").positions;
		// 51 points, with the first equal to the last, close the ellipse; the first point sits at
		// 20°, giving x = 2·sin 20° ≈ 0.684 and z = 2·cos 20° ≈ 1.879.
		Assert.Equal(51, ellipse.Length);
		Assert.Equal(Mathf.Sin(20 * Mathf.Deg2Rad) * 2, ellipse[0].x, 0.001f);
		Assert.Equal(Mathf.Cos(20 * Mathf.Deg2Rad) * 2, ellipse[0].z, 0.001f);
		Assert.Equal(ellipse[0].x, ellipse[50].x, 0.001f);
		Assert.Equal(ellipse[0].z, ellipse[50].z, 0.001f);
		Assert.Equal(new Vector3(4, 0, 1), Get<LineRenderer>("Line").positions[1]);
		Run("click Orbit");
		Assert.True(World.gui.orbitOff);
		Assert.False(Get<LineRenderer>("Orbit2").enabled);
		Assert.False(Get<LineRenderer>("Line").enabled);
		Run("click Orbit");
		Assert.True(Get<LineRenderer>("Orbit2").enabled);
	}

	[Fact]
	public void ZoomButtonsScaleThePlanetGroupAndShowFewerPlanets()
	{
		Start(0, "track Target1", "click Scene2", "click Zoom3", "wait 1.1");
		// Zoom3 is expected to bring the Planets group to a scale of 0.09 once the 1.1 s wait has
		// passed.
		Assert.Equal(0.09f, World.Find("Planets").transform.localScale.x, 0.0001f);
		Assert.True(Shown("Saturnus"));
		Assert.False(Shown("Jupiter"));
		Assert.False(Shown("Matahari"));
		Assert.False(Get<Button>("Zoom3").interactable);
		Assert.False(Get<AudioSource>("Ukuran").isPlaying);
		Run("click Zoom1");
		Assert.True(Get<AudioSource>("Ukuran").isPlaying);
	}

	[Fact]
	public void ZoomLevelOutsideOneToFiveKeepsTheLastTarget()
	{
		Start(0, "track Target1", "click Scene2", "click Zoom3", "wait 1.1");
		// Level 7 lies outside 1 to 5, so the scale and the shown planets must stay as Zoom3 left
		// them.
		Get<ZoomController>("Planets").ZoomInOut(7);
		Run("wait 1.1");
		Assert.Equal(0.09f, World.Find("Planets").transform.localScale.x, 0.0001f);
		Assert.False(Shown("Jupiter"));
	}

	[Fact]
	public void TapsPlayAndPauseTheSceneVideoAndDuckTheMusic()
	{
		Start(0, "track Target2", "tap 240 100", "wait 0.1");
		VideoPlayerHelper movie = Get<VideoPlaybackBehaviour>("Movie").VideoPlayer;
		Assert.Equal(VideoPlayerHelper.MediaState.PLAYING, movie.GetStatus());
		// While the movie plays the music volume is 0; after the pause it is expected to come back
		// to 0.05.
		Assert.Equal(0, Get<AudioSource>("ARCamera").volume);
		Run("wait 1", "tap 240 100", "wait 0.1");
		Assert.Equal(VideoPlayerHelper.MediaState.PAUSED, movie.GetStatus());
		Assert.Equal(0.05f, Get<AudioSource>("ARCamera").volume);
	}

	[Fact]
	public void TappedVideoPlaysOnItsTextureOrFullscreenInLandscape()
	{
		// A reloaded scene: the taps reach only its own PlayVideo.
		Start(0, "wait 0.02");
		Start(0, "track Target3", "tap 240 545");
		VideoPlayerHelper video = Get<VideoPlaybackBehaviour>("Video").VideoPlayer;
		Assert.Equal(VideoPlayerHelper.MediaState.PLAYING, video.GetStatus());
		Run("wait 1", "tap 240 545", "wait 1");
		Assert.Equal(VideoPlayerHelper.MediaState.PAUSED, video.GetStatus());
		Run("click Fullscreen", "tap 240 545");
		// The orientation changes at once, but the video only reaches PLAYING_FULLSCREEN after the
		// 0.4 s wait.
		Assert.NotEqual(ScreenOrientation.Portrait, Screen.orientation);
		Run("wait 0.4");
		Assert.Equal(VideoPlayerHelper.MediaState.PLAYING_FULLSCREEN, video.GetStatus());
		// Two taps with no wait between them fall under InputController's 0.3 s rule as a double
		// tap, which is expected to leave fullscreen and return to portrait.
		Run("tap 10 10", "tap 10 10");
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Run("wait 0.5", "tap 240 545", "resume");
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
	}

	[Fact]
	public void NotReadyVideoStartsAtZeroAndPausedOneResumesWhereItWas()
	{
		Start(0, "track Target3", "wait 1", "tap 240 545");
		VideoPlayerHelper video = Get<VideoPlaybackBehaviour>("Video").VideoPlayer;
		// The 1 s wait before the tap adds nothing, because VideoPlaybackBehaviour.Update advances
		// the position only while PLAYING or PLAYING_FULLSCREEN, so only time since the tap is
		// counted.
		Assert.Equal(0.02f, video.GetCurrentPosition(), 0.001f);
		Run("wait 1", "tap 240 545", "wait 1", "tap 240 545");
		// The middle 1 s wait happens while paused and adds nothing, so 1.06 is about one second
		// of play plus frame steps, not two seconds.
		Assert.Equal(1.06f, video.GetCurrentPosition(), 0.001f);
	}

	[Fact]
	public void CharacterShowsTheSpriteOfTheHeadingAndGlidesToATap()
	{
		Start(0, "track Target1", "track Target2", "click Scene2", "turn 90");
		SpriteController hero = Get<SpriteController>("Hero");
		// Turning to a 90° heading is expected to select sprite index 6.
		Assert.Same(hero.spriteList[6], Get<SpriteRenderer>("Hero").sprite);
		Run("tap 340 400", "wait 1.1");
		Assert.Equal(0, hero.transform.position.x, 0.01f);
		Assert.Equal(-1.436f, hero.transform.position.z, 0.01f);
		// A tap far off screen must leave the character where the previous glide put it.
		Run("tap 9999 9999", "wait 1.1");
		Assert.Equal(-1.436f, hero.transform.position.z, 0.01f);
	}

	[Fact]
	public void DraggingSlidesAnObjectOverTheGround()
	{
		Start(0, "track Target3", "drag 240 255 340 255");
		Vector3 box = World.Find("Box").transform.localPosition;
		// A 100-pixel horizontal drag moves the box to x ≈ 1.44, keeping y at 0 so it stays on the
		// ground and z at -2.
		Assert.Equal(1.44f, box.x, 0.01f);
		Assert.Equal(0, box.y);
		Assert.Equal(-2, box.z, 0.01f);
	}

	[Fact]
	public void GravitySourcesPullTheReceiver()
	{
		Start(0, "track Target1", "track Target3", "click Scene2", "wait 1");
		Vector3 comet = World.Find("Comet").transform.localPosition;
		// After 1 s the comet's x is expected to lie between 2.3 and 2.5, while z stays at exactly
		// 0.
		Assert.InRange(comet.x, 2.3f, 2.5f);
		Assert.Equal(0, comet.z);
	}

	[Fact]
	public void TutorialGuidesThroughItsStagesAndSavesThem()
	{
		// No stage is written here, so the tutorial starts from the value it uses when
		// "OnTutorial" is absent.
		PlayerPrefs.DeleteAll();
		World.Build();
		// Two shown children: the first stage still waits for the narration's end.
		World.Find("Sun").AddComponent<ChildPlayed>();
		World.Find("Mercury").AddComponent<ChildPlayed>();
		Run("track Target1", "wait 0.1");
		Assert.False(Get<Button>("Orbit").interactable);
		Run("wait 3");
		Assert.True(Get<Button>("Orbit").interactable);
		Assert.True(Get<HandUIControl>("Hand").Active);
		Assert.Equal(World.Find("Orbit").transform.position, World.Find("Hand").transform.position);
		Run("click Orbit", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("OnTutorial", -1));
		Run("click Scene2", "click Zoom1", "wait 1.1");
		Assert.Equal(3, PlayerPrefs.GetInt("OnTutorial", -1));
		Run("track Target2", "wait 3.1", "click Scene2", "wait 0.1");
		Assert.False(Get<Button>("Scene1").interactable);
		Run("wait 4");
		Assert.Equal(4, PlayerPrefs.GetInt("OnTutorial", -1));
		Assert.True(Get<Button>("Scene1").interactable);
		// Finishing the last stage saves 0, the same value other tests use for a finished
		// tutorial.
		Run("track Target3", "wait 6.2", "click Play", "wait 4.6");
		Assert.Equal(0, PlayerPrefs.GetInt("OnTutorial", -1));
		Assert.True(Shown("Finished"));
	}

	[Fact]
	public void RestartResumesTheSavedStageAndEarlierStagesDoNothing()
	{
		Start(3, "wait 0.02");
		Assert.True(Shown("Tutorial3"));
		Assert.False(Shown("Tutorial1"));
		Assert.False(Shown("Tutorial2"));
		// A callback for stage 1 arriving while stage 3 is saved is expected to leave tutorStep at
		// 3 and the hand hidden.
		World.gui.StartCoroutine(World.gui.DelayedCallback(0, 1));
		Run("wait 0.1");
		Assert.Equal(3, World.gui.tutorStep);
		Assert.False(Get<HandUIControl>("Hand").Active);
		Start(0, "wait 0.02");
		Assert.True(Shown("Finished"));
		World.gui.StartCoroutine(World.gui.DelayedCallback(0, 4));
		Run("wait 3.1");
		Assert.Equal(0, World.gui.tutorStep);
		Assert.False(Get<HandUIControl>("Hand").Active);
	}

	[Fact]
	public void SecondShowingOfASceneWithAChildTurnsTheSpeakerOnInsteadOfPlaying()
	{
		Start(0, "track Target1", "track Target2", "click Scene2", "wait 3.1", "click Scene1", "click Scene2");
		// Hero's counter reads 2 after Scene2 is shown twice; on that second showing Character is
		// not playing and the speaker is enabled instead.
		Assert.Equal(2, Get<ChildPlayed>("Hero").played);
		Assert.False(Get<AudioSource>("Character").isPlaying);
		Assert.True(Get<Button>("Speaker").interactable);
	}
}
