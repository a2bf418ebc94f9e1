// Stand-in for the Unity engine (not Unity): bodies, box colliders and collisions; Engine steps them.
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		public void AddForce(Vector3 force) => velocity = velocity + force * (Time.deltaTime / mass);
	}

	/// <summary>An axis-aligned box of this size around the object's position.</summary>
	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject { get; }

		internal Collision2D(GameObject other) { gameObject = other; }
	}

	public class Collision
	{
		public GameObject gameObject { get; }

		internal Collision(GameObject other) { gameObject = other; }
	}
}
