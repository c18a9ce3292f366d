using UnityEngine;

/// <summary>This script adds forces to the current <b>Rigidbody</b> based on all active gravity sources, causing this GameObject to orbit planets, etc.</summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu("Space Graphics Toolkit/SGT Gravity Receiver")]
public class SgtGravityReceiver : MonoBehaviour
{
	// Cached components
	private Rigidbody rigidbody;

	protected virtual void FixedUpdate()
	{
		if (rigidbody == null)
		{
			rigidbody = GetComponent<Rigidbody>();
		}

		for (var i = SgtGravitySource.AllGravitySources.Count - 1; i >= 0; i--)
		{
			var source = SgtGravitySource.AllGravitySources[i];

			// Skip a source on this object so it never pulls itself.
			if (source.transform != transform)
			{
				var combinedMass = rigidbody.mass * source.Mass;
				var relativePos  = source.transform.position - transform.position;
				var sqrDistance  = relativePos.sqrMagnitude;

				// Coincident positions would divide by zero.
				if (sqrDistance > 0.0f)
				{
					// Masses 2 and 10 at distance 5 give 20 / 25 = 0.8.
					var strength = combinedMass / sqrDistance;

					rigidbody.AddForce(relativePos.normalized * strength * Time.fixedDeltaTime, ForceMode.Acceleration);
				}
			}
		}
	}
}
