// The host's part: builds in code the scene that the Unity editor would hold, wires the inspector's
// fields and the buttons' clicks, and turns typed commands into the input that the phone would give.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scene is built once before the first command is read, so every command runs against the
// finished hierarchy.
World.Build();
Console.WriteLine("Ready. Commands: track TARGET, click BUTTON, tap X Y, drag X1 Y1 X2 Y2, turn DEGREES, resume, wait SECONDS, show [NAME], quit");
string line;
// ReadLine gives null at the end of input, so a piped list of commands stops the loop just as quit
// does.
while ((line = Console.ReadLine()) != null && World.Command(line)) { }

public static class World
{
	public static GuiButton gui;
	/// <summary>
	/// The three image targets, filled at the end of Build; track switches between them by name.
	/// </summary>
	static GameObject[] targets;

	/// <summary>
	/// Throws instead of returning null, so an unknown name in a command becomes a printed message
	/// through the catch in Command.
	/// </summary>
	public static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("nothing is named " + name);

	static GameObject Make(string name, GameObject parent, float x = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// A null parent leaves the object at the root of the scene.
		g.transform.SetParent(parent?.transform);
		// Objects lie on the ground plane at height 0, below the camera that looks straight down.
		g.transform.localPosition = new Vector3(x, 0, z);
		return g;
	}

	static AudioSource Sound(GameObject g, string clip, float length)
	{
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		return source;
	}

	static Button Button(string name, GameObject parent, float x, Action click, bool interactable = true)
	{
		Button button = Make(name, parent, x).AddComponent<Button>();
		button.onClick = click;
		button.interactable = interactable;
		return button;
	}

	/// <summary>
	/// Returns the object so that a component can be added in the same expression.
	/// </summary>
	static GameObject Collide(GameObject g, float x, float y, float z)
	{
		g.AddComponent<Collider>().size = new Vector3(x, y, z);
		return g;
	}

	// A scene under an image target, with its narration.
	static SceneController Scene(string name, GameObject target, string tag, int coroutineTutor)
	{
		GameObject g = Make(name, target);
		g.tag = tag;
		SceneController scene = g.AddComponent<SceneController>();
		scene.guiBtn = gui;
		scene.autoplay = true;
		scene.coroutineTutor = coroutineTutor;
		// The narration clip is 3 seconds long, so the source stops itself after about 150 frames
		// of 0.02 s.
		scene.Audio = Sound(g, name + " narration", 3);
		return scene;
	}

	// An image target, hidden until it is tracked.
	static GameObject Target(string name)
	{
		GameObject target = Make(name, null);
		// Hidden targets keep their scenes from getting Start or Update until track activates one.
		target.SetActive(false);
		return target;
	}

	public static void Build()
	{
		Engine.NewScene();
		GameObject cam = Make("ARCamera", null);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 10, 0);
		// Pitch 90 turns the camera's forward (0,0,1) into (0,-1,0), looking down from height 10.
		// With the 60-degree pinhole, a tap at (240, 400) lands at the origin, and each screen
		// pixel moves the ground point by about 0.0144, with screen y going to world z. So tap 240
		// 539 reaches z 2, where the Movie and Video boxes sit, and tap 240 261 reaches the Box at
		// z -2.
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<PlayVideo>();
		cam.AddComponent<InputController>();
		AudioSource music = Sound(cam, "background music", 600);
		// Priority 0 sets the music apart from every other source made here, which keep the
		// default of 128.
		music.priority = 0;
		music.Play();

		GameObject canvas = Make("GUI", null);
		gui = canvas.AddComponent<GuiButton>();
		List<PlanetController> planets = new List<PlanetController>();
		// The two scene buttons and the orbit button start locked.
		Button scene1 = Button("Scene1", canvas, 1, () => gui.ChangeScene(0), false);
		Button scene2 = Button("Scene2", canvas, 2, () => gui.ChangeScene(1), false);
		Button orbit = Button("Orbit", canvas, 3, gui.OrbitControl, false);
		// The click lambda reads this variable only when clicked, so it sees the PlayStop that is
		// assigned once the button's object exists.
		PlayStop playStop = null;
		// A click toggles the shared play state and then resets each planet's angle.
		Button play = Button("Play", canvas, 4, () => { playStop.setState(); planets.ForEach(p => p.ResetAngle()); });
		play.gameObject.AddComponent<Image>();
		playStop = gui.playStop = play.gameObject.AddComponent<PlayStop>();
		gui.speaker = Button("Speaker", canvas, 5, gui.SpeakerControl);
		// The same late binding as playStop: the lambda uses the handler added to the button's own
		// object.
		VideoPlaybackUIEventHandler handler = null;
		Button fullscreen = Button("Fullscreen", canvas, 6, () => handler.mFullScreenMode = !handler.mFullScreenMode);
		handler = fullscreen.gameObject.AddComponent<VideoPlaybackUIEventHandler>();
		Image hand = Make("Hand", canvas).AddComponent<Image>();
		// The pointing hand starts hidden; HandUIControl.Active reads and writes this Image's
		// enabled flag.
		hand.enabled = false;
		hand.gameObject.AddComponent<HandUIControl>();
		GameObject finished = Make("Finished", canvas);
		// Finished stays hidden unless GuiButton.Start finds the saved stage at 0 and shows
		// TutorFive.
		finished.SetActive(false);
		gui.TutorFive = new[] { finished };

		// Target1: the solar system and the size comparison.
		GameObject target1 = Target("Target1");
		SceneController solar = Scene("SolarSystem", target1, "Untagged", 1);
		GameObject sun = Make("Sun", solar.gameObject);
		GameObject orbits = Make("Orbits", solar.gameObject);
		orbits.AddComponent<OrbitParent>();
		string[] names = { "Mercury", "Venus", "Earth" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject planet = Make(names[i], solar.gameObject);
			// The orbit radii are 1, 2 and 3, and each ring below gets the same radius as its
			// planet.
			planet.AddComponent<SgtSimpleOrbit>().Radius = i + 1;
			PlanetController controller = planet.AddComponent<PlanetController>();
			// This is integer division, so the speeds are 60, 30 and 20 for Mercury, Venus and
			// Earth.
			controller.speed = 60 / (i + 1);
			// Every planet shares the Play button's PlayStop, so one click affects all three.
			controller.state = playStop;
			planets.Add(controller);
			GameObject ring = Make("Orbit" + (i + 1), orbits);
			ring.AddComponent<LineRenderer>();
			OrbitLine ellipse = ring.AddComponent<OrbitLine>();
			ellipse.xradius = ellipse.zradius = i + 1;
		}
		GameObject line = Make("Line", orbits);
		line.AddComponent<LineRenderer>().SetVertexCount(2);
		// The line's two transforms are the Sun at the origin and an Asteroid at (4, 0, 1).
		line.AddComponent<OrbitLine>().transforms = new[] { sun.transform, Make("Asteroid", solar.gameObject, 4, 1).transform };

		SceneController ukuran = Scene("Ukuran", target1, "Zoom", 0);
		ZoomController zoom = Make("Planets", ukuran.gameObject).AddComponent<ZoomController>();
		zoom.sceneControl = ukuran;
		zoom.Planets = new[] { "Bumi", "Neptunus", "Saturnus", "Jupiter", "Matahari" }.Select(n => Make(n, zoom.gameObject)).ToArray();
		GameObject zoomGui = Make("ZoomGui", ukuran.gameObject);
		Button[] zooms = new Button[5];
		for (int level = 1; level <= 5; level++)
		{
			// A for loop shares one variable across iterations, so without this copy every click
			// would see the value 6 after the loop ends.
			int pressed = level;
			// The lambda reads zooms only when clicked, by which time all five slots are filled.
			zooms[level - 1] = Button("Zoom" + level, zoomGui, level, () => {
				zoom.ZoomInOut(pressed);
				// The pressed level is the one that cannot be pressed again.
				foreach (Button z in zooms) z.interactable = z != zooms[pressed - 1];
			}, level != 5);
		}

		TutorialOne one = gui.tutorOne = Make("Tutorial1", target1).AddComponent<TutorialOne>();
		one.Guis = orbit.gameObject;
		one.Audio = Sound(one.gameObject, "tutorial orbit", 2);
		one.guiBtn = gui;
		one.hand = hand;
		TutorialTwo two = gui.tutorTwo = Make("Tutorial2", target1).AddComponent<TutorialTwo>();
		two.Guis = new[] { scene1.gameObject, scene2.gameObject };
		two.zoom = new[] { zooms[0].gameObject, zooms[1].gameObject };
		two.Audio = Sound(two.gameObject, "tutorial zoom", 2);
		two.guiBtn = gui;
		two.hand = hand;

		// Target2: a video in the scene and a walking character.
		GameObject target2 = Target("Target2");
		SceneController video = Scene("VideoScene", target2, "Video", 3);
		video.video = Collide(Make("Movie", video.gameObject, 0, 2), 2, 0.2f, 2).AddComponent<VideoPlaybackBehaviour>();
		video.backsound = music;
		SceneController character = Scene("Character", target2, "Untagged", 0);
		Collide(Make("Ground", character.gameObject), 10, 0.1f, 10);
		GameObject hero = Make("Hero", character.gameObject);
		hero.AddComponent<SpriteRenderer>();
		Make("Canvas", hero).AddComponent<Canvas>();
		hero.AddComponent<SpriteController>().cam = cam;
		hero.AddComponent<ChildPlayed>();
		GameObject three = Make("Tutorial3", target2);
		// Tutorial3 is shown by GuiButton.Start only when the saved stage is 3.
		three.SetActive(false);
		TutorialThree stage3 = gui.tutorThree = three.AddComponent<TutorialThree>();
		stage3.Guis = new[] { orbit.gameObject, play.gameObject, scene2.gameObject, scene1.gameObject };
		stage3.Scenes = new[] { video.gameObject, character.gameObject };
		stage3.Audio = Sound(three, "tutorial character", 2);
		stage3.clips = new[] { new AudioClip("tutorial venus", 2) };
		stage3.guiBtn = gui;
		stage3.hand = hand;
		gui.TutorThree = new[] { three };

		// Target3: a video to tap, an object to drag, and gravity.
		GameObject target3 = Target("Target3");
		SceneController tapVideo = Scene("TapVideo", target3, "Untagged", 4);
		Collide(Make("Video", tapVideo.gameObject, 0, 2), 2, 0.2f, 2).AddComponent<VideoPlaybackBehaviour>();
		Collide(Make("Box", tapVideo.gameObject, 0, -2), 1, 1, 1).AddComponent<MovableObject>();
		SceneController gravity = Scene("Gravity", target3, "Untagged", 0);
		Make("Star", gravity.gameObject).AddComponent<SgtGravitySource>().Mass = 500;
		GameObject comet = Make("Comet", gravity.gameObject, 3);
		comet.AddComponent<Rigidbody>();
		comet.AddComponent<SgtGravityReceiver>();
		GameObject four = Make("Tutorial4", target3);
		four.SetActive(false);
		TutorialFour stage4 = gui.tutorFour = four.AddComponent<TutorialFour>();
		stage4.Guis = new[] { play.gameObject, scene2.gameObject };
		stage4.Scenes = new[] { tapVideo.gameObject, gravity.gameObject };
		stage4.Audio = Sound(four, "tutorial play", 2);
		// The first clip is the tutorial's own Audio clip, reused.
		stage4.clips = new[] { stage4.Audio.clip, new AudioClip("tutorial stopped", 2), new AudioClip("tutorial gravity", 2) };
		stage4.guiBtn = gui;
		stage4.hand = hand;
		gui.TutorFour = new[] { four };
		// Assigned last, so track finds the targets only after Build has completed.
		targets = new[] { target1, target2, target3 };
	}

	// Runs one typed command; false for quit.
	public static bool Command(string command)
	{
		// Repeated spaces give no empty words, and a blank line gives an empty array, whose
		// FirstOrDefault is null and falls to the default branch.
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Invariant culture makes "0.5" parse the same on any locale. A missing word throws
		// IndexOutOfRangeException, which the catch reports as a missing value.
		float N(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.FirstOrDefault())
			{
				case "track":
					GameObject target = targets.FirstOrDefault(t => t.name == w[1]) ?? throw new ArgumentException("no image target is named " + w[1]);
					// Only the tracked target stays active; the others get OnDisable and lose
					// their coroutines.
					foreach (GameObject t in targets) t.SetActive(t == target);
					// TargetFound shows scene 0 of the target, and the following frame gives the
					// new scene's behaviours their Start.
					gui.TargetFound(target);
					Engine.Run(0.02f);
					break;
				case "click":
					Button button = Find(w[1]).GetComponent<Button>() ?? throw new ArgumentException(w[1] + " is not a button");
					// A locked button is only reported, and the click is still passed on.
					if (!button.interactable) Console.WriteLine(w[1] + " is locked");
					button.Click();
					Engine.Run(0.02f);
					break;
				case "tap":
					// A tap is two frames: Began raycasts and sends OnMouseDown to the hit object,
					// and Ended sends nothing and lifts the finger.
					Engine.Finger(TouchPhase.Began, N(1), N(2));
					Engine.Finger(TouchPhase.Ended, N(1), N(2));
					break;
				case "drag":
					Engine.Finger(TouchPhase.Began, N(1), N(2));
					// There are ten Moved frames at even steps; for example, drag 240 261 240 361
					// moves y through 271, 281 and on to 361, each frame sending OnMouseDrag.
					for (int i = 1; i <= 10; i++) Engine.Finger(TouchPhase.Moved, N(1) + (N(3) - N(1)) * i / 10, N(2) + (N(4) - N(2)) * i / 10);
					Engine.Finger(TouchPhase.Ended, N(3), N(4));
					break;
				case "turn":
					Transform cam = Find("ARCamera").transform;
					// The pitch stays at 90 and only the yaw changes; the yaw is read back wrapped
					// to 0 through 360, so two turns of 270 give 180.
					cam.rotation = Quaternion.Euler(90, cam.eulerAngles.y + N(1), 0);
					Engine.Run(0.02f);
					break;
				case "resume": Engine.ApplicationPause(false); break;
				// Run rounds seconds over 0.02, so wait 1 runs 50 frames and wait 0.005 runs none.
				case "wait": Engine.Run(N(1)); break;
				case "show": Console.Write(Engine.Show(w.Length > 1 ? Find(w[1]) : null)); break;
				case "quit": return false;
				default: Console.WriteLine("commands: track, click, tap, drag, turn, resume, wait, show, quit"); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(e is IndexOutOfRangeException ? "a value is missing: " + command : e.Message);
		}
		return true;
	}
}
