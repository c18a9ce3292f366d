// Small working replacement of two Space Graphics Toolkit components: an orbit that moves its
// object, and the list of the enabled gravity sources.
using System.Collections.Generic;
using UnityEngine;

public class SgtSimpleOrbit : MonoBehaviour
{
	public float Angle, DegreesPerSecond = 10, Radius = 1;

	// The angle grows each frame and the object sits on its circle at that angle.
	void Update()
	{
		Angle += DegreesPerSecond * Time.deltaTime;
		transform.localPosition = new Vector3(Mathf.Sin(Angle * Mathf.Deg2Rad) * Radius, 0, Mathf.Cos(Angle * Mathf.Deg2Rad) * Radius);
	}
}

public class SgtGravitySource : MonoBehaviour
{
	public float Mass = 10;
	public static List<SgtGravitySource> AllGravitySources = new List<SgtGravitySource>();

	void OnEnable() => AllGravitySources.Add(this);
	void OnDisable() => AllGravitySources.Remove(this);
}
