// A plain stand-in for the Unity engine: 2D colliders, triggers, raycasts and falling bodies; no
// contact physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size => Vector2.zero;

		// From the transform's position and lossy scale
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0);
				return new Bounds(center, new Vector3(Size.x * Math.Abs(scale.x), Size.y * Math.Abs(scale.y), 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 Size => size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
	}

	[Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezeRotation = 4
	}

	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	// Falls by gravity * gravityScale and moves by its velocity at each physics step, frozen axes held
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public RigidbodyConstraints2D constraints;

		public bool freezeRotation
		{
			get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
			set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);

		internal void Step(float dt)
		{
			velocity += Physics2D.gravity * gravityScale * dt;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
				velocity.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
				velocity.y = 0;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public Transform transform => collider != null ? collider.transform : null;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		internal static void Clear()
		{
			touching.Clear();
			ignored.Clear();
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			if (ignore)
			{
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			}
			else
			{
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D collider && collider.enabled)
							found.Add(collider);
			return found;
		}

		static bool Overlap(Bounds a, Bounds b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

		// The bodies fall and move; then trigger messages for every pair of colliders where one is a
		// trigger: Enter at the first step they overlap, Stay at later ones, Exit when they part or one
		// goes away
		internal static void Step()
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
					body.Step(Time.deltaTime);

			List<Collider2D> colliders = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var pairs = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !ignored.Contains((a, b)) && Overlap(a.bounds, b.bounds))
					{
						now.Add((a, b));
						pairs.Add((a, b));
					}
				}
			}
			foreach (var (a, b) in touching)
			{
				if (!now.Contains((a, b)) && !now.Contains((b, a)))
				{
					Engine.SendTrigger(a.gameObject, "OnTriggerExit2D", b);
					Engine.SendTrigger(b.gameObject, "OnTriggerExit2D", a);
				}
			}
			foreach (var (a, b) in pairs)
			{
				string message = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Engine.SendTrigger(a.gameObject, message, b);
				Engine.SendTrigger(b.gameObject, message, a);
			}
			touching = now;
		}

		// The nearest enabled, non-trigger collider on an active object of a layer in the mask that the
		// ray crosses, leaving out a box that holds the origin
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.normalized;
			RaycastHit2D nearest = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (Collider2D c in Colliders())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				if (origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y)
					continue;
				float enter = 0, exit = distance;
				if (!Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit) || !Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit))
					continue;
				if (enter < best)
				{
					best = enter;
					nearest = new RaycastHit2D { collider = c, distance = enter, point = origin + dir * enter };
				}
			}
			return nearest;
		}

		// Narrows [enter, exit] to where the ray is between min and max on one axis
		static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
		{
			if (dir == 0)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}
}
