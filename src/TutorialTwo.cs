/*
 * Runs the second tutorial stage. nextTutor unlocks both buttons, points the hand at Guis[1] and
 * plays the narration. Update waits until this stage's target shows the scene named "Ukuran" with
 * the zoom controls visible. Once zoom[0] is no longer interactable, the hand moves to zoom[1].
 * After half the clip length the stage sets tutorStep to 3, saves it and activates the TutorThree
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialTwo : MonoBehaviour {
	
	public GameObject[] Guis, zoom;
	public AudioSource Audio;
	public GuiButton guiBtn;
	public Image hand;

	private bool nextLerp;
	
	// Use this for initialization
	void Start () {
		nextLerp = true;
		if (guiBtn.tutorStep == 0) {
			Guis[0].GetComponent<Button>().interactable = true;
			Guis[1].GetComponent<Button>().interactable = true;
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// activeScene is read by name below, so the null check must come first.
		if (guiBtn.activeScene != null) {
			if(guiBtn.TargetImage == this.transform.parent.gameObject && 
			   guiBtn.activeScene.name == "Ukuran" &&
			   zoom[0].transform.parent.parent.gameObject.activeSelf){
				// While zoom[0] can still be pressed, the hand is hidden instead of being moved.
				if(!zoom[0].GetComponent<Button>().interactable){
					// nextLerp makes the hand move and the final coroutine start only once: a 6 s
					// clip ends the stage after 3 s.
					if(nextLerp){
						hand.GetComponent<HandUIControl>().MovePosition(zoom[1].transform.position);
						nextLerp = false;
						StartCoroutine(DestroyAfterPlay(Audio.clip.length/2));
					}
				}else {
					hand.GetComponent<HandUIControl>().Active = false;
				}
			}
		}
	}
	
	public void setTutor(bool b) {
		Guis[0].GetComponent<Button>().interactable = !b;
		Guis[1].GetComponent<Button>().interactable = !b;
	}
	
	public void nextTutor() {
		Guis [0].GetComponent<Button> ().interactable = true;
		Guis [1].GetComponent<Button> ().interactable = true;
		hand.GetComponent<HandUIControl>().Active = true;
		hand.GetComponent<HandUIControl>().MovePosition(Guis[1].transform.position);
		Audio.PlayOneShot (Audio.clip);
	}

	IEnumerator DestroyAfterPlay(float time) {
		yield return new WaitForSeconds(time);
		guiBtn.tutorStep = 3;
		PlayerPrefs.SetInt ("OnTutorial", guiBtn.tutorStep);
		hand.GetComponent<HandUIControl>().Active = false;
		
		foreach (GameObject tutor in guiBtn.TutorThree) {
			tutor.SetActive (true);
		}
		this.gameObject.SetActive (false);
	}
}
