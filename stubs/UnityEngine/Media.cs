// Plain stand-in for Unity's assets, renderers, sound and coroutine waits: nothing is drawn or heard;
// a sound prints a line when it starts, pauses or stops.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		// One asset per file in Resources/<path>/ beside the program, sorted by name.
		public static T[] LoadAll<T>(string path) where T : Object, new() =>
			Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class Canvas : Behaviour { }

	public class LineRenderer : Component
	{
		public bool enabled = true, useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// The frame advances time; the source stops at its clip's end.
	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public float time, volume = 1;
		public int priority = 128;
		public bool isPlaying { get; private set; }

		public void Play() => Set(true, "plays");
		public void Pause() => Set(false, "pauses");
		public void Stop() { time = 0; Set(false, "stops"); }
		public void PlayOneShot(AudioClip once) => Debug.Log($"{name}: plays {once.name} once");

		void Set(bool playing, string what)
		{
			isPlaying = playing;
			Debug.Log($"{name}: {what} {clip?.name}");
		}

		void OnDisable()
		{
			if (isPlaying) Stop();
		}

		void Update()
		{
			if (isPlaying && (time += Time.deltaTime) >= clip.length) Stop();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
