using UnityEngine;

/// <summary>
/// Billboard that copies the camera rotation and picks one of eight sprites by heading.
/// </summary>
public class SpriteController : MonoBehaviour {

	public GameObject cam;
	public Sprite[] spriteList;
	private Vector3 point;
	private SpriteRenderer sprite;
	private Canvas canvas;

	bool isLerping; // True when we want to lerp.
	Vector3 _startPosition; // Position at the time the lerping started.
	Vector3 _endPosition; // Position at the time we want to have.
	float _timeStartedLerping; // Time when we started lerping.
	public float timeTakenDuringLerp = 1f; // How long we want the lerping to take.
	public float distanceToMove = 10f;

	// Use this for initialization
	void Start () {
		canvas = transform.Find ("Canvas").GetComponent<Canvas> ();
		sprite = transform.GetComponent<SpriteRenderer>();
		spriteList = Resources.LoadAll<Sprite>("Sprites/spriteSheet");
	}
	
	// Update is called once per frame
	void Update () {

		// Copying the camera rotation keeps the sprite facing the viewer; the yaw then selects the
		// frame.
		transform.rotation = cam.transform.rotation;		
		
		float a = transform.eulerAngles.y;

		// 45-degree sectors centred on multiples of 45; indices run backwards, e.g. 90 degrees
		// gives index 6. spriteList must hold at least eight sprites.
		if ((a >= 337.5f) || (a < 22.5f)) {
			sprite.sprite = spriteList [0];
		} else if ((a >= 22.5f) && (a < 67.5f)) {
			sprite.sprite = spriteList [7];
		} else if ((a >= 67.5f) && (a < 112.5f)) {
			sprite.sprite = spriteList [6];
		} else if ((a >= 112.5f) && (a < 157.5f)) {
			sprite.sprite = spriteList [5];
		} else if ((a >= 157.5f) && (a < 202.5f)) {
			sprite.sprite = spriteList [4];
		} else if ((a >= 202.5f) && (a < 247.5f)) {
			sprite.sprite = spriteList [3];
		} else if ((a >= 247.5f) && (a < 292.5f)) {
			sprite.sprite = spriteList [2];
		} else if ((a >= 292.5f) && (a < 337.5)) {
			sprite.sprite = spriteList [1];
		}
		
		// The child canvas follows the sprite's visibility.
		if(sprite.enabled){
			canvas.enabled = true;
		} else {
			canvas.enabled = false;
		}

		RaycastHit hit;
		// A click on any collider starts a one-second glide toward the hit point.
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
			isLerping = true;
			_timeStartedLerping = Time.time;

			_startPosition = transform.position;
			_endPosition = hit.point;
		}
	}

	void FixedUpdate() {
		if (isLerping) {
			// We want percentage = 0.0 when Time.time = _timeStartedLerping
			// and percentage = 1.0 when Time.time = _timeStartedLerping + timeTakenDuringLerp
			// In other words we want to know what percentage "Time.time" is of the way from
			// "_timeStartedLerping" to "_timeStartedLerping + timeTakenDuringLerp".
			// (When the answer is 0.0 it means "Time.time" is at "_timeStartedLerping".
			// When the answer is 1.0 it means "Time.time" is at "_timeStartedLerping + timeTakenDuringLerp".)
			float timeSinceStarted = Time.time - _timeStartedLerping;
			// With timeTakenDuringLerp at 1, 0.5 s elapsed gives 0.5; values past 1 are clamped by
			// Lerp.
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

			// Perform the actual lerping.
			transform.position = Vector3.Lerp (_startPosition, new Vector3(_endPosition.x, _startPosition.y, _endPosition.z), percentageComplete);

			if (percentageComplete >= 1.0f) {
				isLerping = false;
			}
		}
	}
}
