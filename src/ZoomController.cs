/*
 * Zooms a scene between five preset framings. ZoomInOut picks a target local position and scale
 * and shows fewer of the five Planets as the scale grows. FixedUpdate then moves the object toward
 * the target over about one second. Case 5 uses the same values as Start, so it returns the scene
 * to its first framing. Planets must hold at least five entries.
 */
using UnityEngine;

public class ZoomController : MonoBehaviour {

	public SceneController sceneControl;
	public GameObject[] Planets;
	
	bool isLerping;
	Vector3 transPos, transScale;
	float _timeStartedLerping, timeTakenDuringLerp = 1f;

	// Use this for initialization
	void Start () {
		isLerping = false;
		transform.localPosition = new Vector3 (-29.57f, 0, 7.4f);
		transform.localScale = new Vector3 (1f, 1f, 1f);
		Planets [0].SetActive(true); Planets [1].SetActive(false); Planets [2].SetActive(false);
		Planets [3].SetActive(false); Planets [4].SetActive(false);
	}

	void FixedUpdate() {
		if (isLerping) {
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

			// Each step lerps from the current value rather than a stored start, so motion eases
			// out. At 0.5 s it covers half the remaining gap, and once the percentage reaches 1 it
			// lands exactly on the target, because Lerp clamps t.
			transform.localPosition = Vector3.Lerp (transform.localPosition, transPos, percentageComplete);
			transform.localScale = Vector3.Lerp (transform.localScale, transScale, percentageComplete);

			if (percentageComplete >= 1.0f) {
				isLerping = false;
			}
		}
	}

	public void ZoomInOut(int i) {
		Debug.Log (i);
		switch (i) {
		case 1 : 
			// Only case 1 triggers the scene's zoom narration.
			sceneControl.PlayZoomAudio();
			transPos = new Vector3(-0.018f,0,-0.008f);
			transScale = new Vector3(0.008f, 0.008f, 0.008f);
			Planets [0].SetActive(true); Planets [1].SetActive(true); Planets [2].SetActive(true);
			Planets [3].SetActive(true); Planets [4].SetActive(true);
			break;
		case 2 : 
			transPos = new Vector3(-0.815f,0,0.2f);
			transScale = new Vector3(0.035f,0.035f,0.035f);
			Planets [0].SetActive(true); Planets [1].SetActive(true); Planets [2].SetActive(true);
			Planets [3].SetActive(true); Planets [4].SetActive(false);
			break;
		case 3 :
			transPos = new Vector3(-2.47f,0,0.6f);
			transScale = new Vector3(0.09f,0.09f,0.09f);
			Planets [0].SetActive(true); Planets [1].SetActive(true); Planets [2].SetActive(true);
			Planets [3].SetActive(false); Planets [4].SetActive(false);
			break;
		case 4 : 
			transPos = new Vector3(-10.18f,0,2.55f);
			transScale = new Vector3(0.35f,0.35f,0.35f);
			Planets [0].SetActive(true); Planets [1].SetActive(true); Planets [2].SetActive(false);
			Planets [3].SetActive(false); Planets [4].SetActive(false);
			break;
		case 5 :
			transPos = new Vector3(-29.57f,0,7.4f);
			transScale = new Vector3(1f, 1f, 1f);
			Planets [0].SetActive(true); Planets [1].SetActive(false); Planets [2].SetActive(false);
			Planets [3].SetActive(false); Planets [4].SetActive(false);
			break;
		}
		// Any value outside 1–5 keeps the previous targets but still restarts the timer.
		isLerping = true;
		_timeStartedLerping = Time.time;
	}
}
