/*
 * Fills this object's LineRenderer in local space. An object named Line copies the listed
 * transforms' local positions. Any other object draws a closed ellipse of 51 points with radii
 * xradius and zradius.
 */
using UnityEngine;

public class OrbitLine : MonoBehaviour {
	public float xradius;
	public float zradius;
	public Transform[] transforms;
	LineRenderer line;
	int segments;

	// Use this for initialization
	void Start () {
    	if(transform.name == "Line"){
			line = gameObject.GetComponent<LineRenderer>();
			line.useWorldSpace = false;
			for (int i = 0; i < transforms.Length; ++i){
                line.SetPosition(i, transforms[i].localPosition);
         	}
    	}else{
		    segments = 50;
		    line = gameObject.GetComponent<LineRenderer>();
		    line.SetVertexCount(segments + 1);
		    line.useWorldSpace = false;
		    CreatePoints ();
    	}
	}

	void CreatePoints ()
	{
	    float x = 0f;
	    float y = 0f;
	    float z;
	    float angle = 20f;
	    
		for (int i = 0; i < (segments + 1); i++)
		{
		    x = Mathf.Sin (Mathf.Deg2Rad * angle) * xradius;
		    z = Mathf.Cos (Mathf.Deg2Rad * angle) * zradius;
		    
		    line.SetPosition (i, new Vector3(x,y,z) );
		    
		    // Steps 360/50 = 7.2 degrees from 20, so point 50 lands at 380 degrees, on top of
		    // point 0, closing the loop.
		    angle += (360f / segments);
		}
	}
}
