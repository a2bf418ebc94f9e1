// Stand-in for the Unity engine (not Unity): the scene, the frame loop, the physics step and level
// loading. The host (the example, the tests) uses these calls of its own in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const float Touch = 1e-3f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static object pendingLevel;
		internal static int frame;
		static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator body, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly List<(int index, string name, Action build)> levels = new List<(int, string, Action)>();
		static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

		/// <summary>The objects in the scene now; prefabs are not among them.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Empties the scene, the levels, the held axes and the clock.</summary>
		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			levels.Clear();
			contacts.Clear();
			Input.axes.Clear();
			pendingLevel = null;
			frame = 0;
			Application.loadedLevel = -1;
			Application.loadedLevelName = null;
		}

		/// <summary>Registers the level that Application.LoadLevel builds under this index or name.</summary>
		public static void Level(int index, string name, Action build) => levels.Add((index, name, build));

		/// <summary>Holds an axis at a value, as a player holds a key; GetButton is true while it is not 0.</summary>
		public static void Hold(string axis, float value) => Input.axes[axis] = value;

		/// <summary>Takes the object out of the scene: it is only copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			return go;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
				Step();
		}

		/// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, destroys, level load.</summary>
		public static void Step()
		{
			frame++;
			List<MonoBehaviour> behaviours = objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			Call(behaviours, "FixedUpdate");
			Simulate();
			Call(behaviours, "Update");
			foreach (var routine in routines.ToList())
				if (routine.due <= Time.time && routines.Remove(routine))
					Advance(routine.owner, routine.body);
			Call(behaviours, "LateUpdate");
			objects.RemoveAll(doomed.Contains);
			routines.RemoveAll(r => doomed.Contains(r.owner.gameObject));
			doomed.Clear();
			if (pendingLevel != null)
				Load();
		}

		internal static void Destroy(GameObject go) => doomed.Add(go);

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(owner, body);

		static void Advance(MonoBehaviour owner, IEnumerator body)
		{
			if (body.MoveNext())
				routines.Add((owner, body, Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		/// <summary>A new instance of each component with the original's public fields; references to the
		/// original or its components point at the copy's.</summary>
		internal static GameObject Clone(GameObject original)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			List<Component> from = original.components;
			for (int i = 1; i < from.Count; i++)
				copy.Attach((Component)Activator.CreateInstance(from[i].GetType(), true));
			for (int i = 0; i < from.Count; i++)
				foreach (FieldInfo field in from[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue(from[i]);
					if (value == original)
						value = copy;
					else if (value is Component c && c.gameObject == original)
						value = copy.components[from.IndexOf(c)];
					field.SetValue(copy.components[i], value);
				}
			return copy;
		}

		static void Load()
		{
			object key = pendingLevel;
			pendingLevel = null;
			var level = levels.FirstOrDefault(l => key.Equals(l.index) || key.Equals(l.name));
			if (level.build == null)
				throw new InvalidOperationException("No level is registered as " + key);
			objects.Clear();
			routines.Clear();
			contacts.Clear();
			Application.loadedLevel = level.index;
			Application.loadedLevelName = level.name;
			level.build();
		}

		static void Call(IEnumerable<MonoBehaviour> behaviours, string callback)
		{
			foreach (MonoBehaviour b in behaviours)
				Call(b, callback);
		}

		static void Call(MonoBehaviour target, string callback, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters().Length == args.Length)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Bodies fall and move; boxes that touch are told so, and a body is pushed out of a box
		/// that has no body, losing the velocity that drove it in.</summary>
		static void Simulate()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in objects)
			{
				Rigidbody2D flat = go.rigidbody2D;
				if (flat != null)
				{
					flat.velocity = flat.velocity + new Vector2(0, -9.81f) * (flat.gravityScale * dt);
					go.transform.position += (Vector3)flat.velocity * dt;
				}
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null)
				{
					if (body.useGravity)
						body.velocity += Physics.gravity * dt;
					go.transform.position += body.velocity * dt;
				}
			}
			var boxes = (from go in objects
				let half = Half(go)
				where half.HasValue
				let is2D = go.GetComponent<BoxCollider2D>() != null
				select (go, half: half.Value, is2D, body: is2D ? go.rigidbody2D != null : go.GetComponent<Rigidbody>() != null)).ToList();
			var touching = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i];
					var b = boxes[j];
					if (a.is2D != b.is2D || !a.body && !b.body)
						continue;
					Vector3 overlap = a.half + b.half, gap = a.go.transform.position - b.go.transform.position;
					for (int axis = 0; axis < 3; axis++)
						overlap[axis] -= Math.Abs(gap[axis]);
					int least = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
					if (overlap[least] < -Touch)
						continue;
					touching.Add((a.go, b.go));
					if (overlap[least] > 0 && a.body != b.body)
						PushOut(a.body ? a.go : b.go, a.body ? b.go : a.go, least, overlap[least]);
				}
			HashSet<(GameObject, GameObject)> before = contacts;
			contacts = touching;
			foreach (var pair in touching.Where(p => !before.Contains(p)).ToList())
				Tell(pair, "OnCollisionEnter");
			foreach (var pair in before.Where(p => !touching.Contains(p) && objects.Contains(p.Item1) && objects.Contains(p.Item2)).ToList())
				Tell(pair, "OnCollisionExit");
		}

		static Vector3? Half(GameObject go)
		{
			BoxCollider2D flat = go.GetComponent<BoxCollider2D>();
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (flat != null)
				return new Vector3(flat.size.x / 2, flat.size.y / 2, float.PositiveInfinity);
			return box != null ? box.size / 2 : (Vector3?)null;
		}

		static void PushOut(GameObject go, GameObject wall, int axis, float depth)
		{
			float side = go.transform.position[axis] >= wall.transform.position[axis] ? 1 : -1;
			Vector3 position = go.transform.position;
			position[axis] += side * depth;
			go.transform.position = position;
			Rigidbody2D flat = go.rigidbody2D;
			Rigidbody body = go.GetComponent<Rigidbody>();
			Vector3 velocity = flat != null ? (Vector3)flat.velocity : body.velocity;
			if (velocity[axis] * side < 0)
				velocity[axis] = 0;
			if (flat != null)
				flat.velocity = velocity;
			else
				body.velocity = velocity;
		}

		static void Tell((GameObject, GameObject) pair, string callback)
		{
			bool is2D = pair.Item1.GetComponent<BoxCollider2D>() != null;
			foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
				foreach (MonoBehaviour b in self.components.OfType<MonoBehaviour>().ToList())
					if (is2D)
						Call(b, callback + "2D", new Collision2D(other));
					else
						Call(b, callback, new Collision(other));
		}
	}
}
