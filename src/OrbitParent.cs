using UnityEngine;

/// <summary>
/// Empty behaviour; it only marks or groups an object.
/// </summary>
public class OrbitParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
