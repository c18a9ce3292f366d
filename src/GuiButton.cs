using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// GUI of the AR view: shows the scenes of the tracked image, drives the orbit and speaker buttons,
/// and keeps the tutorial stage, saved under "OnTutorial".
/// </summary>
public class GuiButton : MonoBehaviour {

	public int tutorStep;
	public bool Play, orbitOff;
	public GameObject TargetImage;
	public SceneController activeScene;
	public GameObject[] TutorThree, TutorFour, TutorFive;
	public PlayStop playStop;
	public Button speaker;
	public TutorialOne tutorOne;
	public TutorialTwo tutorTwo;
	public TutorialThree tutorThree;
	public TutorialFour tutorFour;

	// Stage 0 means the tutorial is over.
	public bool OnTutor {
		get { return tutorStep != 0; }
	}

	void Awake () {
		// A first launch starts at stage 1.
		tutorStep = PlayerPrefs.GetInt ("OnTutorial", 1);
	}

	// Use this for initialization
	void Start () {
		// The saved stage comes back: the stages before it are hidden and its group is shown.
		if (tutorStep >= 2) {
			tutorOne.gameObject.SetActive (false);
		}
		if (tutorStep >= 3) {
			tutorTwo.gameObject.SetActive (false);
		}
		GameObject[] group = tutorStep == 0 ? TutorFive : tutorStep == 3 ? TutorThree : tutorStep == 4 ? TutorFour : new GameObject[0];
		foreach (GameObject tutor in group) {
			tutor.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the Play button the way PlanetController does.
		Play = playStop.play;
	}

	// A found image target shows its first scene.
	public void TargetFound(GameObject target) {
		TargetImage = target;
		ChangeScene (0);
	}

	// Shows the scene of that index under the tracked image and hides its others.
	public void ChangeScene(int index) {
		SceneController[] scenes = TargetImage.GetComponentsInChildren<SceneController> ();
		for (int i = 0; i < scenes.Length; i++) {
			scenes[i].gameObject.SetActive (i == index);
		}
		activeScene = scenes [index];
		activeScene.scenePlayed++;
		activeScene.checkPlayed ();
	}

	public void OrbitControl() {
		orbitOff = !orbitOff;
		foreach (OrbitParent orbit in FindObjectsOfType (typeof(OrbitParent))) {
			foreach (LineRenderer line in orbit.GetComponentsInChildren<LineRenderer> ()) {
				line.enabled = !orbitOff;
			}
		}
	}

	public void SpeakerControl() {
		activeScene.speakerControl ();
	}

	public void enableSpeaker(bool b) {
		speaker.interactable = b;
	}

	public IEnumerator DelayedCallback(float time, int step) {
		yield return new WaitForSeconds (time);
		// A stage behind the saved one, or a finished tutorial, is left alone.
		if (tutorStep != 0 && step >= tutorStep) {
			if (step > tutorStep) {
				tutorStep = step;
				PlayerPrefs.SetInt ("OnTutorial", tutorStep);
				tutorOne.gameObject.SetActive (false);
			}
			if (step == 1) {
				tutorOne.nextTutor ();
			} else if (step == 2) {
				tutorTwo.nextTutor ();
			} else if (step == 3) {
				tutorThree.nextTutor ();
			} else if (step == 4) {
				tutorFour.nextTutor ();
			}
		}
	}
}
