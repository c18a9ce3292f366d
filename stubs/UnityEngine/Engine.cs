// Plain stand-in for Unity's own loop, which the host (example/ and tests/) drives: frames of
// 0.02 s, one finger, the app coming back, a dump of the objects and a new scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		static GameObject held;

		// Drops every object of the last scene: its behaviours get OnDisable, then OnDestroy.
		public static void NewScene()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) g.SetActive(false);
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>()) b.Send("OnDestroy");
			objects.Clear();
			held = null;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
		}

		// One frame with the finger at (x, y) in that phase; it is lifted after Ended.
		public static void Finger(TouchPhase phase, float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.finger = phase;
			Frame();
			Input.finger = phase == TouchPhase.Ended ? null : TouchPhase.Stationary;
		}

		public static void ApplicationPause(bool paused) => Send("OnApplicationPause", paused);

		static void Frame()
		{
			Time.time = ++frame * Time.deltaTime;
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Send("Start");
				}
			Send("FixedUpdate");
			// The finger reaches the collider under it.
			if (Input.GetMouseButtonDown(0))
				held = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
			if (held != null && Input.touchCount == 1 && Input.GetTouch(0).phase != TouchPhase.Ended)
				foreach (MonoBehaviour b in held.components.OfType<MonoBehaviour>())
					b.Send(Input.GetTouch(0).phase == TouchPhase.Began ? "OnMouseDown" : "OnMouseDrag");
			Send("Update");
			foreach (MonoBehaviour b in Live()) b.Resume();
		}

		static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

		static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Live())
				if (b.enabled && b.gameObject.activeInHierarchy) b.Send(message, args);
		}

		// The active objects with their state, or one object and its children.
		public static string Show(GameObject root = null)
		{
			StringBuilder text = new StringBuilder($"time {Time.time:0.00}, screen {Screen.orientation}\n");
			foreach (GameObject g in root != null ? new[] { root } : objects.Where(o => o.transform.parent == null && o.activeSelf)) Dump(g, "", text);
			return text.ToString();
		}

		static void Dump(GameObject g, string indent, StringBuilder text)
		{
			text.AppendLine($"{indent}{g.name} {g.transform.position} scale {g.transform.localScale}{(g.activeSelf ? "" : " (inactive)")}");
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				text.Append($"{indent}  - {c.GetType().Name}{(c is Behaviour b && !b.enabled ? " (disabled)" : "")}");
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				foreach (MemberInfo m in c.GetType().GetFields(flags).Concat<MemberInfo>(c.GetType().GetProperties(flags)))
				{
					object v = m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c);
					if (v != null && !(v is Delegate)) text.Append($" {m.Name}={(v is Object o ? o.name : v is Array a ? $"[{a.Length}]" : v)}");
				}
				text.AppendLine();
			}
			if (g.activeSelf) foreach (Transform t in g.transform) Dump(t.gameObject, indent + "  ", text);
		}
	}
}
