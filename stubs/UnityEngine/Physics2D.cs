// Stand-in for the engine's 2D physics: not a physics engine. Each fixed step a body gains gravity
// times its gravityScale, a body and the bodies joined to it share their velocities by mass, and it
// moves by its velocity (drag slows it), carrying its joined bodies at their places; collider bounds
// are boxes; a body's solid collider that overlaps a solid one with no body (the ground) is pushed
// back out the shorter way and loses its velocity into it; overlaps that begin or end send
// OnTriggerEnter2D/OnTriggerExit2D or OnCollisionEnter2D/OnCollisionExit2D to both sides; Linecast,
// Raycast and the overlap queries test bounds against a layer mask. Motors keep values; no rotation
// from contacts, no friction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public partial class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;
		public bool fixedAngle;
		public Vector2 position { get { return transform.position; } }
		public float rotation { get { return transform.eulerAngles.z; } }
		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
		}
		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode)
		{
			if (isKinematic) return;
			// Divides the torque by mass, where Unity divides by the body's rotational inertia, so
			// spin rates here differ from the engine's.
			angularVelocity += torque / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
		}
		/// <summary>
		/// Sets the position at once, where Unity moves the body there during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
		public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
		/// <summary>
		/// Empty here, and bodies in this stub never sleep, while Unity's WakeUp wakes a sleeping
		/// body.
		/// </summary>
		public void WakeUp() { }
		internal void Step(float dt)
		{
			if (isKinematic) return;
			velocity *= 1f / (1f + drag * dt);
			angularVelocity *= 1f / (1f + angularDrag * dt);
			transform.position += (Vector3)(velocity * dt);
			if (!fixedAngle && angularVelocity != 0) transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z + angularVelocity * dt);
		}
	}

	public partial class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Vector2 center { get { return offset; } set { offset = value; } }
		/// <summary>
		/// Polygon and edge colliders keep this 1 by 1 box, so their points are ignored, unlike
		/// Unity, which collides with the actual shape.
		/// </summary>
		internal virtual Vector2 LocalSize { get { return Vector2.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 size = LocalSize;
				// The box comes from scale alone and ignores rotation, while Unity's bounds grow
				// to enclose a rotated shape.
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D b = t.GetComponent<Rigidbody2D>();
					if (b != null) return b;
				}
				return null;
			}
		}
		/// <summary>
		/// Tests the bounding box, so a point in a corner just outside a circle still counts,
		/// unlike Unity, which tests the circle itself.
		/// </summary>
		public bool OverlapPoint(Vector2 p) { return bounds.Contains(p); }
	}

	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}

	public partial class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
	}

	public partial class PolygonCollider2D : Collider2D { }
	public partial class EdgeCollider2D : Collider2D { }

	public partial class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector2 relativeVelocity { get; internal set; }
	}

	public partial struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public float fraction;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public partial struct JointMotor2D
	{
		public float motorSpeed;
		public float maxMotorTorque;
	}
	public partial class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}
	public partial class WheelJoint2D : Joint2D
	{
		public JointMotor2D motor;
		public bool useMotor;
	}
	public partial class HingeJoint2D : Joint2D
	{
		public JointMotor2D motor;
		public bool useMotor;
	}

	/// <summary>The layer names the code uses, in a fixed list.</summary>
	public partial struct LayerMask
	{
		private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Ground", "Player", "Enemies", "Interactive", "NonDestructable", "NonDestructableDestroyed" };
		public int value;
		public static int NameToLayer(string name) { return Array.IndexOf(Names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < Names.Length ? Names[layer] : ""; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static partial class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		public static Vector2 gravity = new Vector2(0, -9.81f);
		private static HashSet<int> _ignored = new HashSet<int>();
		private static HashSet<Tuple<Collider2D, Collider2D>> _touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Clear() { _ignored.Clear(); _touching.Clear(); }

		private static List<Collider2D> Colliders(int mask)
		{
			return Engine.Live().Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
				.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
		}

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			int key = Math.Min(a, b) * 64 + Math.Max(a, b);
			if (ignore) _ignored.Add(key); else _ignored.Remove(key);
		}
		private static bool Ignored(Collider2D a, Collider2D b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return _ignored.Contains(Math.Min(la, lb) * 64 + Math.Max(la, lb));
		}

		internal static void Step(float dt)
		{
			List<Rigidbody2D> bodies = Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).Where(b => !b.isKinematic).ToList();
			foreach (Rigidbody2D body in bodies) body.velocity += gravity * body.gravityScale * dt;
			// Each joint's body with the bodies joined to it: one velocity, and the joined ones carried at their places.
			var joined = bodies.SelectMany(b => b.GetComponents<Joint2D>()).Where(j => j.connectedBody != null && bodies.Contains(j.connectedBody))
				.GroupBy(j => j.GetComponent<Rigidbody2D>()).Where(g => g.Key != null && bodies.Contains(g.Key))
				.Select(g => new { body = g.Key, parts = g.Select(j => j.connectedBody).Distinct().ToList() }).ToList();
			foreach (var group in joined)
			{
				float mass = group.body.mass + group.parts.Sum(p => p.mass);
				Vector2 momentum = group.parts.Aggregate(group.body.velocity * group.body.mass, (m, p) => m + p.velocity * p.mass);
				foreach (Rigidbody2D part in group.parts.Append(group.body)) part.velocity = momentum / mass;
			}
			var places = joined.SelectMany(g => g.parts.Select(p => new { g.body, part = p, local = g.body.transform.InverseTransformPoint(p.transform.position) })).ToList();
			foreach (Rigidbody2D body in bodies.Except(places.Select(p => p.part))) body.Step(dt);
			List<Collider2D> all = Colliders(AllLayers);
			foreach (Collider2D a in all.Where(c => !c.isTrigger && c.attachedRigidbody != null && bodies.Contains(c.attachedRigidbody)))
				foreach (Collider2D b in all.Where(c => !c.isTrigger && c.attachedRigidbody == null && !Ignored(a, c)))
					PushOut(a, b);
			foreach (var p in places) { p.part.transform.position = p.body.transform.TransformPoint(p.local); p.part.velocity = p.body.velocity; }
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || Ignored(a, b)) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add(Tuple.Create(a, b));
				}
			foreach (var pair in now.Where(p => !_touching.Contains(p)).ToList()) Contact(pair.Item1, pair.Item2, "Enter");
			foreach (var pair in _touching.Where(p => !now.Contains(p)).ToList())
				if (pair.Item1 && pair.Item2) Contact(pair.Item1, pair.Item2, "Exit");
			_touching = now;
		}

		/// <summary>Moves a's body out of b along the axis it is less deep in, and drops its velocity into b.</summary>
		private static void PushOut(Collider2D a, Collider2D b)
		{
			Bounds ba = a.bounds, bb = b.bounds;
			float dx = Math.Min(ba.max.x - bb.min.x, bb.max.x - ba.min.x), dy = Math.Min(ba.max.y - bb.min.y, bb.max.y - ba.min.y);
			if (dx <= 0 || dy <= 0) return;
			Rigidbody2D body = a.attachedRigidbody;
			if (dy <= dx)
			{
				float side = ba.center.y < bb.center.y ? -1 : 1;
				body.transform.position += new Vector3(0, side * dy, 0);
				if (body.velocity.y * side < 0) body.velocity = new Vector2(body.velocity.x, 0);
			}
			else
			{
				float side = ba.center.x < bb.center.x ? -1 : 1;
				body.transform.position += new Vector3(side * dx, 0, 0);
				if (body.velocity.x * side < 0) body.velocity = new Vector2(0, body.velocity.y);
			}
		}

		private static void Contact(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Notify(a, b, trigger, phase);
			if (a && b) Notify(b, a, trigger, phase);
		}
		private static void Notify(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			// relativeVelocity is only the other body's velocity, where Unity gives the difference
			// between the two bodies' velocities.
			object arg = trigger ? (object)other : new Collision2D { collider = other, relativeVelocity = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector2.zero };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			Engine.Send(self.gameObject, message, arg);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) Engine.Send(body.gameObject, message, arg);
		}

		/// <summary>The nearest collider whose bounds the segment crosses, or an empty hit.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 d = end - start;
			foreach (Collider2D c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float t0 = 0f, t1 = 1f;
				if (!Slab(start.x, d.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(start.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
				if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c, point = start + d * t0, fraction = t0, distance = d.magnitude * t0 }; }
			}
			return best;
		}
		private static bool Slab(float s, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return s >= lo && s <= hi;
			float a = (lo - s) / d, b = (hi - s) / d;
			if (a > b) { float x = a; a = b; b = x; }
			t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			// An unlimited ray is cut to 100000 units here, while Unity's has no length limit.
			if (float.IsInfinity(distance)) distance = 100000f;
			return Linecast(origin, origin + direction.normalized * distance, layerMask);
		}
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask).LastOrDefault(c => c.OverlapPoint(point));
		}
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask).Where(c => c.OverlapPoint(point)).ToArray();
		}
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask).Where(c =>
			{
				Bounds b = c.bounds;
				float dx = Math.Max(b.min.x - point.x, Math.Max(0, point.x - b.max.x));
				float dy = Math.Max(b.min.y - point.y, Math.Max(0, point.y - b.max.y));
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}
}
