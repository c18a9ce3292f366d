using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's pointing hand: Active shows or hides it, MovePosition puts it on a button.
/// </summary>
public class HandUIControl : MonoBehaviour {

	public bool Active {
		get { return GetComponent<Image> ().enabled; }
		set { GetComponent<Image> ().enabled = value; }
	}

	public void MovePosition(Vector3 position) {
		transform.position = position;
	}
}
