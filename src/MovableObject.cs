/*
 * Lets a single touch drag the object across a camera-facing plane through its position, keeping
 * the grab offset so it doesn't jump, then pins its local height to zero.
 */
using UnityEngine;

public class MovableObject : MonoBehaviour {

	private float dist;
	private Vector3 v3Offset;
	private Plane plane;

	void OnMouseDown()
	{
		if(Input.touchCount==1){
			plane.SetNormalAndPosition(Camera.main.transform.forward, transform.position);
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			float dist;
			plane.Raycast(r, out dist);
			v3Offset = transform.position - r.GetPoint(dist);
		}
	}

	void OnMouseDrag(){
		if(Input.touchCount==1){
		    Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		    float dist;
		    plane.Raycast(r, out dist);
		    Vector3 v3Pos = r.GetPoint(dist);
		    transform.position = v3Pos + v3Offset;
			// Flattens the object onto its parent's local y = 0 plane.
			transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
		}
    }
}
