// Stand-in for the Unity engine's 2D physics, kept plain: each frame moves Dynamic bodies by
// gravity and velocity, pushes a Dynamic body out of solid non-Dynamic colliders (dropping its
// speed into the surface), and sends trigger and collision messages to both objects. No friction,
// spin, or response between two Dynamic bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each collider builds a fresh world-space Shape whenever it is tested, so transform changes
	/// take effect at once. Step applies pending forces, then moves bodies in substeps, pushing
	/// them apart via Contact after each substep. It ends with SendContacts, which compares this
	/// call's touching pairs with the pairs kept in the static sets from the previous call to raise
	/// enter and exit messages. Contact's normal direction decides which way a body is pushed.
	/// </summary>
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }
	[Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool simulated { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints2D constraints { get; set; }
		[NonSerialized] internal Vector2 pendingForce, pendingImpulse;

		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }

		public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Force) pendingForce += force; else pendingImpulse += force;
		}
	}

	public struct ContactFilter2D
	{
		/// <summary>
		/// Only the trigger switch exists here, whereas Unity's ContactFilter2D can also filter by
		/// layer mask, depth and normal angle.
		/// </summary>
		public bool useTriggers;
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	/// <summary>A collider's shape in world space: a circle, a convex polygon or a thick polyline.</summary>
	internal sealed class Shape
	{
		public enum Kind { Circle, Polygon, Line }
		public Kind kind;
		public Vector2 center;
		public float radius;
		public Vector2[] points;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
		internal abstract Shape WorldShape();

		public Bounds bounds
		{
			get
			{
				Shape s = WorldShape();
				if (s.kind == Shape.Kind.Circle) return new Bounds(s.center, new Vector3(s.radius * 2, s.radius * 2, 0));
				var b = new Bounds(s.points[0], Vector3.zero);
				foreach (Vector2 p in s.points) b.Encapsulate(p);
				if (s.kind == Shape.Kind.Line) b.extents += new Vector3(s.radius, s.radius, 0);
				return b;
			}
		}

		public bool OverlapPoint(Vector2 point) => Physics2D.Contact(new Shape { kind = Shape.Kind.Circle, center = point, radius = 0.001f }, WorldShape(), out _, out float depth) && depth > 0;

		/// <summary>Colliders overlapping this one, other than those of its own body; triggers only when the filter asks.</summary>
		public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
		{
			int count = 0;
			Rigidbody2D own = attachedRigidbody;
			foreach (Collider2D other in Physics2D.ActiveColliders())
			{
				if (count >= results.Length) break;
				if (other == this || (other.isTrigger && !contactFilter.useTriggers)) continue;
				if (own != null && other.attachedRigidbody == own) continue;
				if (Physics2D.Contact(WorldShape(), other.WorldShape(), out _, out float depth) && depth > 0) results[count++] = other;
			}
			return count;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>
		/// edgeRadius is stored but not used by WorldShape, whereas Unity rounds the box's corners
		/// with it and grows the box by that radius.
		/// </summary>
		public float edgeRadius;
		internal override Shape WorldShape()
		{
			Vector2 h = size / 2f;
			return new Shape
			{
				kind = Shape.Kind.Polygon,
				points = new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }
					.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray()
			};
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Shape WorldShape()
		{
			Vector3 s = transform.lossyScale;
			return new Shape { kind = Shape.Kind.Circle, center = transform.TransformPoint(offset), radius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override Shape WorldShape() =>
			new Shape { kind = Shape.Kind.Polygon, points = points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray() };
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		public float edgeRadius;
		/// <summary>
		/// Edges always get a thickness of at least 0.02 here, whereas Unity uses edgeRadius as
		/// given, so a radius of 0 is a bare line there.
		/// </summary>
		internal override Shape WorldShape() =>
			new Shape { kind = Shape.Kind.Line, radius = Math.Max(edgeRadius, 0.02f), points = points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray() };
	}

	/// <summary>3D collider: only its enabled flag is used (NGUI buttons).</summary>
	public class Collider : Behaviour { public bool isTrigger; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
		internal const float skin = 0.01f;

		static readonly HashSet<(Collider2D, Collider2D)> triggerPairs = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<(Collider2D, Collider2D)> contactPairs = new HashSet<(Collider2D, Collider2D)>();


		internal static IEnumerable<Collider2D> ActiveColliders() =>
			EngineLoop.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
				.Where(c => c.enabled && (c.attachedRigidbody == null || c.attachedRigidbody.simulated)).ToArray();

		static Rigidbody2D DynamicBody(Collider2D c)
		{
			Rigidbody2D rb = c.attachedRigidbody;
			return rb != null && rb.bodyType == RigidbodyType2D.Dynamic ? rb : null;
		}

		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			Collider2D[] colliders = ActiveColliders().ToArray();
			Rigidbody2D[] bodies = EngineLoop.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).Where(b => b.simulated).ToArray();
			float fastest = bodies.Select(b => b.velocity.magnitude + gravity.magnitude * Math.Abs(b.gravityScale) * dt).DefaultIfEmpty(0).Max();
			int steps = Mathf.Clamp(Mathf.CeilToInt(fastest * dt / 0.05f), 1, 20);
			float h = dt / steps;
			foreach (Rigidbody2D b in bodies)
			{
				if (b.bodyType != RigidbodyType2D.Dynamic) continue;
				b.velocity += b.pendingImpulse / b.mass + b.pendingForce / b.mass * dt;
				b.pendingForce = b.pendingImpulse = Vector2.zero;
			}
			for (int i = 0; i < steps; i++)
			{
				foreach (Rigidbody2D b in bodies)
				{
					if (b.destroyed || b.bodyType == RigidbodyType2D.Static) continue;
					if (b.bodyType == RigidbodyType2D.Dynamic)
					{
						Vector2 v = b.velocity + gravity * b.gravityScale * h;
						if (b.drag > 0) v *= 1f / (1f + b.drag * h);
						if ((b.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
						if ((b.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
						b.velocity = v;
					}
					b.position += b.velocity * h;
					// Only the freezeRotation property stops spin here, and the FreezeRotation bit
					// of constraints is never checked; in Unity the two are linked, and either one
					// stops rotation.
					if (b.angularVelocity != 0 && !b.freezeRotation) b.transform.Rotate(0, 0, b.angularVelocity * h);
				}
				foreach (Collider2D a in colliders)
				{
					Rigidbody2D body = DynamicBody(a);
					if (body == null || a.isTrigger || a.destroyed) continue;
					foreach (Collider2D other in colliders)
					{
						if (other == a || other.isTrigger || other.destroyed || other.attachedRigidbody == body || DynamicBody(other) != null) continue;
						if (!Contact(a.WorldShape(), other.WorldShape(), out Vector2 n, out float depth) || depth <= 0) continue;
						body.position += n * depth;
						float into = Vector2.Dot(body.velocity, n);
						if (into < 0) body.velocity -= n * into;
					}
				}
			}
			SendContacts(colliders);
		}

		static void SendContacts(Collider2D[] colliders)
		{
			var triggers = new HashSet<(Collider2D, Collider2D)>();
			var contacts = new Dictionary<(Collider2D, Collider2D), (Vector2 n, Vector2 p)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (DynamicBody(a) == null && DynamicBody(b) == null) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (!Contact(a.WorldShape(), b.WorldShape(), out Vector2 n, out float depth)) continue;
					if (a.isTrigger || b.isTrigger) { if (depth > 0) triggers.Add((a, b)); }
					else if (depth > -skin) contacts[(a, b)] = (n, a.bounds.center);
				}
			foreach (var pair in triggers.Where(p => !triggerPairs.Contains(p)).ToArray())
			{
				Deliver(pair.Item1, "OnTriggerEnter2D", pair.Item2);
				Deliver(pair.Item2, "OnTriggerEnter2D", pair.Item1);
			}
			foreach (var pair in triggerPairs.Where(p => !triggers.Contains(p)).ToArray())
			{
				Deliver(pair.Item1, "OnTriggerExit2D", pair.Item2);
				Deliver(pair.Item2, "OnTriggerExit2D", pair.Item1);
			}
			triggerPairs.Clear();
			triggerPairs.UnionWith(triggers);
			foreach (var pair in contacts.Keys.Where(p => !contactPairs.Contains(p)).ToArray())
			{
				var (n, p) = contacts[pair];
				Deliver(pair.Item1, "OnCollisionEnter2D", MakeCollision(pair.Item2, pair.Item1, p, n));
				Deliver(pair.Item2, "OnCollisionEnter2D", MakeCollision(pair.Item1, pair.Item2, p, -n));
			}
			foreach (var pair in contactPairs.Where(p => !contacts.ContainsKey(p)).ToArray())
			{
				Deliver(pair.Item1, "OnCollisionExit2D", MakeCollision(pair.Item2, pair.Item1, Vector2.zero, Vector2.zero));
				Deliver(pair.Item2, "OnCollisionExit2D", MakeCollision(pair.Item1, pair.Item2, Vector2.zero, Vector2.zero));
			}
			contactPairs.Clear();
			contactPairs.UnionWith(contacts.Keys);
		}

		static Collision2D MakeCollision(Collider2D other, Collider2D own, Vector2 point, Vector2 normal)
		{
			Vector2 v1 = own.attachedRigidbody != null ? own.attachedRigidbody.velocity : Vector2.zero;
			Vector2 v2 = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector2.zero;
			return new Collision2D
			{
				collider = other, otherCollider = own, relativeVelocity = v2 - v1,
				contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = own } }
			};
		}

		/// <summary>Sends a contact message to the collider's object, and to its body's object when that is another.</summary>
		static void Deliver(Collider2D to, string message, object arg)
		{
			if (to.destroyed || to.gameObject == null || !to.gameObject.activeInHierarchy) return;
			var targets = new List<GameObject> { to.gameObject };
			Rigidbody2D rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					if (!mb.destroyed) EngineLoop.Send(mb, message, arg, true);
		}

		// ---------- geometry ----------

		/// <summary>
		/// Whether the shapes come near; normal points from b toward a (the way to push a out of b)
		/// and depth is how far they overlap (negative: the gap, for shapes just apart).
		/// </summary>
		internal static bool Contact(Shape a, Shape b, out Vector2 normal, out float depth)
		{
			normal = Vector2.zero; depth = float.NegativeInfinity;
			if (a.kind != Shape.Kind.Circle && b.kind == Shape.Kind.Circle)
			{
				bool hit = Contact(b, a, out normal, out depth);
				normal = -normal;
				return hit;
			}
			if (a.kind == Shape.Kind.Circle)
			{
				if (b.kind == Shape.Kind.Circle) return Near(a.center, b.center, a.radius + b.radius, Vector2.up, out normal, out depth);
				Vector2 q = Closest(b, a.center, out Vector2 edgeNormal);
				if (b.kind == Shape.Kind.Polygon && Inside(b.points, a.center))
				{
					normal = edgeNormal;
					depth = a.radius + (a.center - q).magnitude;
					return true;
				}
				return Near(a.center, q, a.radius + (b.kind == Shape.Kind.Line ? b.radius : 0), edgeNormal, out normal, out depth);
			}
			if (a.kind == Shape.Kind.Line && b.kind == Shape.Kind.Line) return false;
			Shape line = a.kind == Shape.Kind.Line ? a : b.kind == Shape.Kind.Line ? b : null;
			if (line == null) return Sat(a.points, b.points, 0, out normal, out depth);
			bool any = false;
			for (int i = 0; i + 1 < line.points.Length; i++)
			{
				Vector2[] seg = { line.points[i], line.points[i + 1] };
				bool hit = line == b ? Sat(a.points, seg, line.radius, out Vector2 n, out float d) : Sat(seg, b.points, line.radius, out n, out d);
				if (hit && d > depth) { depth = d; normal = n; any = true; }
			}
			return any;
		}

		static bool Near(Vector2 p, Vector2 q, float reach, Vector2 fallback, out Vector2 normal, out float depth)
		{
			Vector2 d = p - q;
			float dist = d.magnitude;
			normal = dist > 1e-6f ? d / dist : fallback;
			depth = reach - dist;
			return depth > -skin * 2;
		}

		static bool Inside(Vector2[] poly, Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
				if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
					inside = !inside;
			return inside;
		}

		/// <summary>The nearest point of a polygon's outline or a polyline, and the outward normal there.</summary>
		static Vector2 Closest(Shape s, Vector2 p, out Vector2 normal)
		{
			Vector2 best = s.points[0];
			normal = Vector2.up;
			float bestDist = float.MaxValue;
			int n = s.points.Length;
			int count = s.kind == Shape.Kind.Polygon ? n : n - 1;
			Vector2 centroid = s.points.Aggregate(Vector2.zero, (acc, x) => acc + x) / n;
			for (int i = 0; i < count; i++)
			{
				Vector2 a = s.points[i], b = s.points[(i + 1) % n];
				Vector2 ab = b - a;
				float t = ab.sqrMagnitude < 1e-12f ? 0 : Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude);
				Vector2 q = a + ab * t;
				float dist = (p - q).sqrMagnitude;
				if (dist < bestDist)
				{
					bestDist = dist;
					best = q;
					Vector2 edgeNormal = new Vector2(ab.y, -ab.x).normalized;
					if (s.kind == Shape.Kind.Polygon ? Vector2.Dot(edgeNormal, q - centroid) < 0 : Vector2.Dot(edgeNormal, p - q) < 0) edgeNormal = -edgeNormal;
					normal = edgeNormal;
				}
			}
			return best;
		}

		/// <summary>Separating axes of two convex outlines (b may be a segment grown by radius).</summary>
		static bool Sat(Vector2[] a, Vector2[] b, float radius, out Vector2 normal, out float depth)
		{
			normal = Vector2.zero; depth = float.MaxValue;
			foreach (Vector2[] poly in new[] { a, b })
				for (int i = 0; i < poly.Length; i++)
				{
					Vector2 edge = poly[(i + 1) % poly.Length] - poly[i];
					if (edge.sqrMagnitude < 1e-12f) continue;
					Vector2 axis = new Vector2(-edge.y, edge.x).normalized;
					Project(a, axis, out float minA, out float maxA);
					Project(b, axis, out float minB, out float maxB);
					float overlap = Math.Min(maxA, maxB) - Math.Max(minA, minB) + radius;
					if (overlap < depth)
					{
						depth = overlap;
						normal = (minA + maxA) / 2 < (minB + maxB) / 2 ? -axis : axis;
					}
				}
			return depth > -skin * 2;
		}

		static void Project(Vector2[] pts, Vector2 axis, out float min, out float max)
		{
			min = float.MaxValue; max = float.MinValue;
			foreach (Vector2 p in pts) { float d = Vector2.Dot(p, axis); min = Math.Min(min, d); max = Math.Max(max, d); }
		}

		public static Collider2D OverlapPoint(Vector2 point) => ActiveColliders().FirstOrDefault(c => c.OverlapPoint(point));
	}
}
