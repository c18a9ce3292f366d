// Plain stand-in for Unity's camera, colliders and rigidbodies: boxes and a pinhole, no engine.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => ((Camera[])FindObjectsOfType(typeof(Camera))).FirstOrDefault(c => c.tag == "MainCamera");

		// A pinhole of 60 degrees upright on a 480 x 800 screen.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float f = (float)Math.Tan(Math.PI / 6) / 400;
			return new Ray(transform.position, transform.rotation * new Vector3((pos.x - 240) * f, (pos.y - 400) * f, 1));
		}
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		// Against an axis-aligned box of size round the object.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i] - transform.position[i], d = ray.direction[i], h = size[i] / 2;
				if (d == 0 && Math.Abs(o) > h) near = float.PositiveInfinity;
				float a = (-h - o) / d, b = (h - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
			return near <= far;
		}
	}

	public static class Physics
	{
		// The nearest hit of the active colliders.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.Raycast(ray, out RaycastHit hit, float.MaxValue) && hit.distance < hitInfo.distance) hitInfo = hit;
			return hitInfo.collider != null;
		}
	}

	public enum ForceMode { Acceleration }

	// The frame moves it by its velocity.
	public class Rigidbody : MonoBehaviour
	{
		public float mass = 1;
		internal Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.fixedDeltaTime;

		void FixedUpdate() => transform.position += velocity * Time.fixedDeltaTime;
	}
}
