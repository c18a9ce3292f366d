/*
 * Runs the third tutorial stage. When tutorStep is 3 and this stage's parent is the tracked
 * target, it locks Guis[2] and Guis[3] once. When Scenes[1] first appears, it waits for the
 * current clip to finish and plays clips[0]. After that clip it unlocks all four buttons, sets
 * tutorStep to 4, saves it and activates the TutorFour objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialThree : MonoBehaviour {
	
	public GameObject[] Guis, Scenes;
	public AudioSource Audio;
	public GuiButton guiBtn;
	public AudioClip[] clips;
	public Image hand;

	bool secondScene, onTutor;
	
	// Use this for initialization
	void Start () {
		secondScene = true;
		// onTutor and secondScene each let one branch of Update run a single time.
		onTutor = true;
		if (guiBtn.tutorStep == 0) {
			Guis[0].GetComponent<Button>().interactable = true;
			Guis[1].GetComponent<Button>().interactable = true;
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (guiBtn.tutorStep == 3 && onTutor && guiBtn.TargetImage == this.transform.parent.gameObject) {
			Guis[2].GetComponent<Button>().interactable = false;
			Guis[3].GetComponent<Button>().interactable = false;
			onTutor = false;
		}

		// The wait is the clip's remaining time: an 8 s clip at 5 s waits 3 s.
		if (Scenes [1].activeSelf && secondScene) {
			Guis[3].GetComponent<Button>().interactable = false;
			StartCoroutine(NextAfterPlay(Audio.clip.length-Audio.time));
			hand.GetComponent<HandUIControl>().Active = false;
			secondScene = false;
		}
	}
	
	public void setTutor(bool b) {
		Guis[0].GetComponent<Button>().interactable = !b;
		Guis[1].GetComponent<Button>().interactable = !b;
	}
	
	public void nextTutor() {
		// The clip is restarted only when it is silent, so repeated calls don't stack copies of
		// it.
		if (!Audio.isPlaying) {
			Audio.PlayOneShot (Audio.clip);
		}
		hand.GetComponent<HandUIControl>().Active = true;
		Guis [2].GetComponent<Button> ().interactable = true;
		hand.GetComponent<HandUIControl>().MovePosition(Guis[2].transform.position);
	}
	
	private void secondTutor() {
		// Cancels any earlier NextAfterPlay before starting the final wait.
		StopAllCoroutines ();
		
		Audio.PlayOneShot (Audio.clip);
		StartCoroutine(tutorialVenus(Audio.clip.length));
	}

	IEnumerator NextAfterPlay(float time) {
		yield return new WaitForSeconds(time);
		Audio.clip = clips[0];
		secondTutor();
	}

	IEnumerator tutorialVenus(float time) {
		yield return new WaitForSeconds(time);
		Guis [0].GetComponent<Button> ().interactable = true;
		Guis [1].GetComponent<Button> ().interactable = true;
		Guis [2].GetComponent<Button> ().interactable = true;
		Guis [3].GetComponent<Button> ().interactable = true;
		guiBtn.tutorStep = 4;
		PlayerPrefs.SetInt ("OnTutorial", guiBtn.tutorStep);
		foreach (GameObject tutor in guiBtn.TutorFour) {
			tutor.SetActive (true);
		}
		this.gameObject.SetActive (false);
	}
}
