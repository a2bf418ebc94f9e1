// Stand-in for the Unity engine (not Unity): objects, components and the static services that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes the object out of the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
	}

	/// <summary>An object of the scene; it joins the scene when made, unless Engine.Prefab takes it out.</summary>
	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default;
		}

		public T AddComponent<T>() where T : Component => (T)Attach((Component)Activator.CreateInstance(typeof(T), true));

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public Rigidbody2D rigidbody2D => owner.rigidbody2D;
		public Rigidbody rigidbody => owner.GetComponent<Rigidbody>();
		public Renderer renderer => owner.renderer;

		public T GetComponent<T>() => owner.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the rest runs as its waits come due.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 right => rotation * Vector3.right;

		public void Rotate(Vector3 axis, float degrees) => rotation = rotation * Quaternion.AngleAxis(degrees, axis);
	}

	/// <summary>Draws nothing: its bounds are a box of the size the host sets, around the object.</summary>
	public class Renderer : Component
	{
		public Vector3 size;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component { }

	public class Canvas : Behaviour { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		/// <summary>Every frame is one fixed step.</summary>
		public static float deltaTime => 0.02f;
		public static float time => Engine.frame * deltaTime;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
		public static bool GetButton(string name) => GetAxis(name) != 0;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The level is built at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
	}
}
