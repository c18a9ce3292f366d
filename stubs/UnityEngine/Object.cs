// Plain stand-in for the Unity engine: objects, components and behaviours, with only the members
// that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Over the objects active in the hierarchy; the array has the asked element type.
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// Any object of the scene by name, shown or not.
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Send("Awake");
			if (transform != null && activeInHierarchy) (component as MonoBehaviour)?.Send("OnEnable");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// This object's and its children's, shown or not.
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		// The behaviours that become shown or hidden get OnEnable or OnDisable; hidden ones lose their coroutines.
		public void SetActive(bool value)
		{
			MonoBehaviour[] all = GetComponentsInChildren<MonoBehaviour>();
			MonoBehaviour[] before = all.Where(b => b.gameObject.activeInHierarchy).ToArray();
			activeSelf = value;
			foreach (MonoBehaviour b in all.Where(b => before.Contains(b) != b.gameObject.activeInHierarchy))
			{
				if (!value) b.StopAllCoroutines();
				b.Send(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine { public IEnumerator steps; public float wake; public int frame; }
		List<Routine> routines = new List<Routine>();
		internal bool started;

		// Runs to its first yield at once; the frames resume it.
		public void StartCoroutine(IEnumerator steps)
		{
			Routine r = new Routine { steps = steps };
			routines.Add(r);
			Step(r);
		}

		public void StopAllCoroutines() => routines.Clear();

		internal void Resume()
		{
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < Engine.frame && Time.time + 0.001f >= r.wake) Step(r);
		}

		void Step(Routine r)
		{
			try
			{
				if (r.steps.MoveNext())
				{
					r.frame = Engine.frame;
					r.wake = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
					return;
				}
			}
			catch (Exception e) { Debug.Log(e); }
			routines.Remove(r);
		}

		// A message found by name, private or public; what it throws is printed.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { method?.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		// The parent's position plus localPosition: parent rotation and scale are left out.
		Vector3 origin => parent == null ? new Vector3() : parent.position;
		public Vector3 position { get => origin + localPosition; set => localPosition = value - origin; }
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public Transform Find(string name) => children.Find(c => c.name == name);

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
