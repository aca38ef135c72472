// Stand-in for the Unity engine's 2D physics, with no collision response: simulated dynamic bodies fall under
// gravity (a body held by an enabled joint stays), overlaps that begin send OnTriggerEnter2D or OnCollisionEnter2D,
// and point raycasts and overlap queries use axis-aligned shapes. Joints are data. The 3D Collider and Collision
// are types only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public bool simulated = true;
		public Vector2 velocity;
		public float angularVelocity;
	}

	public struct JointMotor2D
	{
		public float motorSpeed;
		public float maxMotorTorque;
	}

	public class HingeJoint2D : Behaviour
	{
		public JointMotor2D motor;
	}

	public class SliderJoint2D : Behaviour
	{
		public JointMotor2D motor;
	}

	public struct ContactFilter2D { }

	public struct Ray2D
	{
		public Vector2 origin;
		public Vector2 direction;

		public Ray2D(Vector2 origin, Vector2 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public GameObject gameObject;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		/// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal Vector2 Center()
		{
			return transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
		}

		internal abstract Vector2 HalfExtents();

		internal abstract bool Contains(Vector2 point);

		/// <summary>Fills the results with the colliders that overlap this one; returns how many.</summary>
		public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
		{
			// The filter is ignored, so no layer, depth or trigger filtering happens, unlike
			// Unity, which applies the filter's settings.
			int count = 0;
			Rigidbody2D own = attachedRigidbody;
			foreach (Collider2D other in Physics2D.Colliders())
			{
				if (count >= results.Length) break;
				if (other == this) continue;
				Rigidbody2D rb = other.attachedRigidbody;
				if (own != null && rb == own) continue;
				if (Physics2D.Overlaps(this, other)) results[count++] = other;
			}
			return count;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		/// <summary>
		/// Rotation is ignored, so a box stays axis-aligned here, unlike Unity, where it turns with
		/// its transform.
		/// </summary>
		internal override Vector2 HalfExtents()
		{
			Vector3 s = transform.lossyScale;
			return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
		}

		internal override bool Contains(Vector2 point)
		{
			Vector2 c = Center(), h = HalfExtents();
			return Math.Abs(point.x - c.x) <= h.x && Math.Abs(point.y - c.y) <= h.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius()
		{
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}

		internal override Vector2 HalfExtents() { float r = WorldRadius(); return new Vector2(r, r); }

		internal override bool Contains(Vector2 point)
		{
			Vector2 c = Center();
			float dx = point.x - c.x, dy = point.y - c.y, r = WorldRadius();
			return dx * dx + dy * dy <= r * r;
		}
	}

	public class Collider : Component { }

	public class Collision { }

	public static class Physics2D
	{
		static readonly Vector2 s_DefaultGravity = new Vector2(0f, -9.81f);
		public static Vector2 gravity = s_DefaultGravity;
		static HashSet<(Collider2D, Collider2D)> s_Pairs = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset()
		{
			gravity = s_DefaultGravity;
			s_Pairs.Clear();
		}

		/// <summary>The enabled colliders of active objects.</summary>
		internal static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
				{
					if (c.enabled) list.Add(c);
				}
			}
			return list;
		}

		internal static bool Overlaps(Collider2D a, Collider2D b)
		{
			CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
			Vector2 pa = a.Center(), pb = b.Center();
			if (ca != null && cb != null)
			{
				float r = ca.WorldRadius() + cb.WorldRadius();
				float dx = pa.x - pb.x, dy = pa.y - pb.y;
				return dx * dx + dy * dy < r * r;
			}
			if (ca != null || cb != null)
			{
				CircleCollider2D circle = ca ?? cb;
				Collider2D box = ca != null ? b : a;
				Vector2 c = circle.Center(), bc = box.Center(), h = box.HalfExtents();
				float nx = Math.Max(bc.x - h.x, Math.Min(c.x, bc.x + h.x));
				float ny = Math.Max(bc.y - h.y, Math.Min(c.y, bc.y + h.y));
				float dx = c.x - nx, dy = c.y - ny, r = circle.WorldRadius();
				return dx * dx + dy * dy < r * r;
			}
			Vector2 ha = a.HalfExtents(), hb = b.HalfExtents();
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
		}

		static bool HeldByJoint(Rigidbody2D rb)
		{
			HingeJoint2D hinge = rb.GetComponent<HingeJoint2D>();
			SliderJoint2D slider = rb.GetComponent<SliderJoint2D>();
			return (hinge != null && hinge.enabled) || (slider != null && slider.enabled);
		}

		static bool Simulated(Rigidbody2D rb) { return rb != null && rb.simulated; }

		/// <summary>One fixed step: moves the falling bodies, then reports the overlaps that began.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				// Only dynamic bodies move; Unity also moves kinematic bodies by their velocity,
				// and lets a jointed body move under its joint rather than holding it still.
				if (rb == null || !rb.simulated || rb.bodyType != RigidbodyType2D.Dynamic || HeldByJoint(rb)) continue;
				// Angular velocity is never applied and there is no gravity scale or drag, unlike
				// Unity.
				rb.velocity = rb.velocity + gravity * dt;
				go.transform.position = go.transform.position + (Vector3)(rb.velocity * dt);
			}

			List<Collider2D> colliders = Colliders();
			var current = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					if (!Simulated(ra) && !Simulated(rb)) continue;
					if (!Overlaps(a, b)) continue;
					current.Add((a, b));
					if (!s_Pairs.Contains((a, b)) && !s_Pairs.Contains((b, a))) entered.Add((a, b));
				}
			}
			s_Pairs = current;

			// Only beginnings are reported; Unity also sends the Stay and Exit messages.
			foreach (var (a, b) in entered)
			{
				if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Broadcast(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Broadcast(b.gameObject, "OnTriggerEnter2D", a);
				}
				else
				{
					Engine.Broadcast(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, rigidbody = b.attachedRigidbody, gameObject = b.gameObject });
					Engine.Broadcast(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = a.attachedRigidbody, gameObject = a.gameObject });
				}
			}
		}

		/// <summary>With a zero direction: the collider under the point, lowest z first.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored and only the origin point is tested, unlike Unity, which
			// casts along the direction.
			Collider2D best = null;
			foreach (Collider2D c in Colliders())
			{
				if (!c.Contains(origin)) continue;
				if (best == null || c.transform.position.z < best.transform.position.z) best = c;
			}
			var hit = new RaycastHit2D();
			if (best != null)
			{
				hit.collider = best;
				Rigidbody2D rb = best.attachedRigidbody;
				hit.transform = rb != null ? rb.transform : best.transform;
			}
			return hit;
		}
	}
}
