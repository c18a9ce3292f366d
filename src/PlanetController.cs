/*
 * Each physics step follows the PlayStop flag. While playing, the SgtSimpleOrbit turns at speed.
 * While stopped, it halts at angle -90, easing there over about a second after ResetAngle.
 */
using UnityEngine;

public class PlanetController : MonoBehaviour {
	public float speed;
	public PlayStop state;
	public bool play;
	public bool lerping;

	SgtSimpleOrbit orbit;

	float _timeStartedLerping;
    float timeTakenDuringLerp = 1f; 
	// Use this for initialization
	void Start () {
		play = true;
		lerping = false;
		orbit = gameObject.GetComponent<SgtSimpleOrbit>();
	}
	
	void FixedUpdate () {
		play = state.play;
		if(play==false){
			if(lerping==true){
				orbit.DegreesPerSecond = 0f;
				float timeSinceStarted = Time.time - _timeStartedLerping;
			    float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

				// Lerps from the current angle each step, so the motion eases out, and it lands
				// exactly on -90 once the fraction reaches 1.
				orbit.Angle = Mathf.Lerp(orbit.Angle, -90, percentageComplete);
				if (percentageComplete >= 1.0f) 
					lerping = false;
			}else{
				orbit.DegreesPerSecond = 0f;
				orbit.Angle = -90;
			}
		}else{
			orbit.DegreesPerSecond = speed;
			if(lerping==true){
				lerping = false;
			}
		}

	}

	public void ResetAngle(){
		lerping = true;
		_timeStartedLerping = Time.time;
	}
}
