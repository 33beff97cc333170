// Stand-in for the engine's 2D physics and visibility, kept plain: bodies fall and move by their
// velocity, colliders are boxes centred on their objects, a falling body slides along the solid
// boxes it touches, overlaps send the Enter/Exit messages, and a sprite is visible while its
// position lies inside the main camera's view.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints2D { None = 0, FreezePosition = 3 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public RigidbodyConstraints2D constraints;
		public PhysicsMaterial2D sharedMaterial;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	public struct LayerMask
	{
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	internal static class PhysicsWorld
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<SpriteRenderer, bool> seen = new Dictionary<SpriteRenderer, bool>();

		internal static void Clear()
		{
			touching.Clear();
			seen.Clear();
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider2D> boxes = Engine.Active<Collider2D>().Where(c => c.enabled).ToList();
			// Each box's body, on its object or a parent, looked up once a frame.
			Dictionary<Collider2D, Rigidbody2D> bodyOf = boxes.ToDictionary(c => c, c => c.GetComponentInParent<Rigidbody2D>());
			List<Collider2D> solids = boxes.Where(c => !c.isTrigger).ToList();
			foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>())
			{
				if ((body.constraints & RigidbodyConstraints2D.FreezePosition) == RigidbodyConstraints2D.FreezePosition) continue;
				body.velocity += Physics2D.gravity * (body.gravityScale * dt);
				if (body.gravityScale > 0)
				{
					foreach (Collider2D own in solids.Where(c => bodyOf[c] == body))
					{
						foreach (Collider2D solid in solids.Where(c => bodyOf[c] != body && Overlap(own, c)))
						{
							Hold(body, own.transform.position, solid);
						}
					}
				}
				body.transform.position += (Vector3)(body.velocity * dt);
			}

			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider2D a = boxes[i], b = boxes[j];
					if (bodyOf[a] == null && bodyOf[b] == null) continue;
					if (Overlap(a, b)) now.Add((a, b));
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)).ToList())
			{
				if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				Notify(a, b, "Exit");
			}
			foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)).ToList())
			{
				Notify(a, b, "Enter");
			}
			touching = now;
		}

		/// <summary>OnTrigger…2D with the other collider if either is a trigger, else OnCollision…2D, to each side.</summary>
		static void Notify(Collider2D a, Collider2D b, string when)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + when + "2D";
			Engine.SendMessage(a.gameObject, message, trigger ? b : new Collision2D { collider = b });
			Engine.SendMessage(b.gameObject, message, trigger ? a : new Collision2D { collider = a });
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Mathf.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
		}

		/// <summary>
		/// Takes away the part of the body's velocity that goes into a solid box it touches: across a side
		/// face while the body's centre lies within the box's height, else across the top or bottom face.
		/// </summary>
		static void Hold(Rigidbody2D body, Vector3 centre, Collider2D solid)
		{
			Vector3 box = solid.transform.position;
			Vector2 v = body.velocity;
			if (centre.y > box.y + solid.size.y / 2) v.y = MathF.Max(v.y, 0);
			else if (centre.y < box.y - solid.size.y / 2) v.y = MathF.Min(v.y, 0);
			else if (centre.x < box.x) v.x = MathF.Min(v.x, 0);
			else v.x = MathF.Max(v.x, 0);
			body.velocity = v;
		}

		internal static void UpdateVisibility()
		{
			Camera camera = Camera.main;
			if (camera == null) return;
			foreach (SpriteRenderer sprite in Engine.Active<SpriteRenderer>())
			{
				bool visible = camera.Sees(sprite.transform.position);
				if (seen.TryGetValue(sprite, out bool was) ? was == visible : !visible)
				{
					seen[sprite] = visible;
					continue;
				}
				seen[sprite] = visible;
				Engine.SendMessage(sprite.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}
	}
}
