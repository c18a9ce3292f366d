using UnityEngine;
using UnityEngine.UI;

public class PlayStop : MonoBehaviour {
	public bool play;
	Image img;
	public Sprite[] playStop; // GUI/play_stop

	// Use this for initialization
	void Start () {
		play = true;
		img = gameObject.GetComponent<Image>();
		// The Start assignment replaces any sprites set in the inspector; index 0 is shown while
		// playing and index 1 while stopped.
		playStop = Resources.LoadAll<Sprite>("GUI/play_stop");
	}
	
	// Update is called once per frame
	void Update () {
		if(play==true){
			img.sprite = playStop[0];
		}else{
			img.sprite = playStop[1];
		}
	}

	public void setState(){
		if(play==true){
			play = false;
		}else{
			play = true;
		}
	}
}
