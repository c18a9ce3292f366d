/*
 * Guides one tutorial step around the Guis button: at step zero it unlocks the button and hides
 * itself, and otherwise nextTutor unlocks the button, moves the hand to it and plays a cue.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialOne : MonoBehaviour {

	public GameObject Guis;
	public AudioSource Audio;
	public GuiButton guiBtn;
	public Image hand;
	 
	// Use this for initialization
	void Start () {
		if (guiBtn.tutorStep == 0) {
			Guis.GetComponent<Button> ().interactable = true;
			this.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// While orbitOff stays true, this starts a new coroutine on every frame.
		if (guiBtn.orbitOff) {
			hand.GetComponent<HandUIControl> ().Active = false;
			StartCoroutine (guiBtn.DelayedCallback (0f, 2));
		}
	}

	public void setTutor(bool b) {
		// The flag is inverted: true locks the button and false unlocks it.
		Guis.GetComponent<Button> ().interactable = !b;
	}

	public void nextTutor() {
		Guis.GetComponent<Button> ().interactable = true;
		hand.GetComponent<HandUIControl> ().Active = true;
		hand.GetComponent<HandUIControl> ().MovePosition (Guis.transform.position);
		Audio.PlayOneShot(Audio.clip);
	}

}
