/*
 * Drives the fourth tutorial stage through a chain of timed coroutines. When guiBtn.Play goes
 * false, it stops the audio, waits 0.5 s, plays clips[1], then points the hand at Guis[1] and
 * plays clips[2]. After that clip it sets tutorStep to 0, saves it under "OnTutorial" and
 * activates the TutorFive objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialFour : MonoBehaviour {

	public GameObject[] Guis, Scenes;
	public AudioSource Audio;
	public GuiButton guiBtn;
	public AudioClip[] clips;
	public Image hand;

	private GameObject activeScene;

	bool secondScene;

	// Use this for initialization
	void Start () {
		// secondScene makes the Play-off check in Update fire only once.
		secondScene = true;
		// With tutorStep 0 the tutorial is over, so both buttons are freed and the stage hides
		// itself at once.
		if (guiBtn.tutorStep == 0) {
			Guis[0].GetComponent<Button>().interactable = true;
			Guis[1].GetComponent<Button>().interactable = true;
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (!guiBtn.Play && secondScene) {
			Audio.Stop();
			StartCoroutine(NextAfterPlay(0.5f));
			hand.GetComponent<HandUIControl>().Active = false;
			secondScene = false;
		}

		// The hand is kept hidden on every frame while the second scene is shown.
		if(Scenes[1].activeSelf) {
			hand.GetComponent<HandUIControl>().Active = false;
		}
	}

	public void setTutor(bool b) {
		// Passing true locks the first two buttons while the tutorial runs; false unlocks them.
		Guis[0].GetComponent<Button>().interactable = !b;
		Guis[1].GetComponent<Button>().interactable = !b;
	}

	public void nextTutor() {
		Guis[1].GetComponent<Button>().interactable = false;
		// The wait equals the first scene's clip length, so the hand moves to Guis[0] only after
		// that narration.
		StartCoroutine (startTutor (Scenes [0].GetComponent<SceneController> ().Audio.clip.length));
	}

	private void secondTutor() {
		// Cancels pending coroutines such as startTutor, so the hand can't jump back to Guis[0]
		// after the chain has moved on.
		StopAllCoroutines ();

		Audio.PlayOneShot (Audio.clip);
		StartCoroutine(NextTutorPlay(Audio.clip.length));
	}

	private void thirdTutor() {
		StopAllCoroutines ();
		
		// Each wait is the length of the clip just started, so every step begins after the
		// previous narration ends.
		Audio.PlayOneShot (Audio.clip);
		StartCoroutine(destroyAfterPlay(Audio.clip.length));
	}

	IEnumerator startTutor(float time) {
		yield return new WaitForSeconds(time);
		Guis [0].GetComponent<Button> ().interactable = true;
		hand.GetComponent<HandUIControl>().Active = true;
		hand.GetComponent<HandUIControl>().MovePosition(Guis[0].transform.position);
		Audio.PlayOneShot(Audio.clip);
	}

	IEnumerator NextTutorPlay(float time) {
		yield return new WaitForSeconds(time);
		Guis [1].GetComponent<Button> ().interactable = true;
		hand.GetComponent<HandUIControl>().Active = true;
		hand.GetComponent<HandUIControl>().MovePosition(Guis[1].transform.position);
		Audio.clip = clips[2];
		thirdTutor();
	}

	IEnumerator destroyAfterPlay(float time) {
		yield return new WaitForSeconds(time);
		hand.GetComponent<HandUIControl>().Active = false;
		guiBtn.tutorStep = 0;
		PlayerPrefs.SetInt ("OnTutorial", guiBtn.tutorStep);
		foreach (GameObject tutor in guiBtn.TutorFive) {
			tutor.SetActive (true);
		}
		this.gameObject.SetActive (false);
	}

	IEnumerator NextAfterPlay(float time) {
		yield return new WaitForSeconds(time);
		Audio.clip = clips[1];
		secondTutor ();
	}
}
