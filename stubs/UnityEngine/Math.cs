// Plain stand-in for Unity's vector math, rays and planes.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float sqrMagnitude => Dot(this, this);
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns a zero vector.
		/// </summary>
		public Vector3 normalized => this * (1 / (float)Math.Sqrt(sqrMagnitude));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	// Held as Euler angles; a rotation turns by the pitch (x), then the yaw (y); roll is left out.
	public struct Quaternion
	{
		Vector3 euler;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
		public Vector3 eulerAngles => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
		static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float x = q.euler.x * Mathf.Deg2Rad, y = q.euler.y * Mathf.Deg2Rad;
			v = new Vector3(v.x, v.y * Mathf.Cos(x) - v.z * Mathf.Sin(x), v.y * Mathf.Sin(x) + v.z * Mathf.Cos(x));
			return new Vector3(v.x * Mathf.Cos(y) + v.z * Mathf.Sin(y), v.y, v.z * Mathf.Cos(y) - v.x * Mathf.Sin(y));
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		Vector3 normal;
		float distance;

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 point)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, point);
		}

		// False for a ray parallel to the plane or pointing away from it.
		public bool Raycast(Ray ray, out float enter)
		{
			float facing = Vector3.Dot(ray.direction, normal);
			enter = facing == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / facing;
			return enter > 0;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		internal float distance;
		internal Collider collider;
	}
}
