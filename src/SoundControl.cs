using UnityEngine;
using UnityEngine.UI;

public class SoundControl : MonoBehaviour {


	/// <summary>
	/// Holds clips set in the Inspector; nothing here plays them.
	/// </summary>
	public AudioClip[] sounds;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
