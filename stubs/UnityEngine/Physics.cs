// Stand-in for the Unity engine: colliders, RaycastAll against box colliders, and 2-D bodies and trigger overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class Collider2D : Behaviour
	{
		/// The collider's edges in world space, as pairs of points.
		internal virtual List<Vector2[]> WorldSegments() { return new List<Vector2[]>(); }
	}

	/// A chain of line segments through its points (local space).
	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override List<Vector2[]> WorldSegments()
		{
			List<Vector2[]> segments = new List<Vector2[]>();
			for (int i = 1; i < points.Length; i++)
				segments.Add(new Vector2[] { transform.TransformPoint(points[i - 1]), transform.TransformPoint(points[i]) });
			return segments;
		}
	}

	public class Rigidbody2D : Component
	{
		internal Vector2 velocity;

		public float mass { get; set; } = 1f;
		public bool fixedAngle { get; set; }

		/// The force acts over the current step (FixedUpdate runs once a frame here).
		public void AddForce(Vector2 force) { velocity += force * (Time.deltaTime / mass); }
	}

	public static class Physics
	{
		/// Every enabled box collider of an active object that the ray enters within maxDistance, nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled)
					continue;
				// In the box's local space the box is axis-aligned; distances along the ray stay world distances.
				Matrix4x4 toLocal = box.transform.worldToLocalMatrix;
				Vector3 o = toLocal.MultiplyPoint(origin) - box.center, v = toLocal.MultiplyVector(d), e = box.size * 0.5f;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				if (Slab(o.x, v.x, Math.Abs(e.x), ref enter, ref exit) && Slab(o.y, v.y, Math.Abs(e.y), ref enter, ref exit)
					&& Slab(o.z, v.z, Math.Abs(e.z), ref enter, ref exit) && enter >= 0f && enter <= maxDistance)
					hits.Add(new RaycastHit { collider = box, distance = enter });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Slab(float o, float v, float e, ref float enter, ref float exit)
		{
			if (Math.Abs(v) < 1e-9f)
				return o >= -e && o <= e;
			float t0 = (-e - o) / v, t1 = (e - o) / v;
			enter = Math.Max(enter, Math.Min(t0, t1));
			exit = Math.Min(exit, Math.Max(t0, t1));
			return enter <= exit;
		}
	}

	/// Run by the frame loop once a frame: moves the 2-D bodies, then sends OnTriggerEnter2D(other) to both
	/// objects of each pair of 2-D colliders that starts to overlap.
	internal static class Physics2DStep
	{
		static HashSet<(Collider2D, Collider2D)> _overlapping = new HashSet<(Collider2D, Collider2D)>();

		internal static void Run()
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);

			List<Collider2D> colliders = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c.enabled)
					colliders.Add(c);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j]))
						now.Add((colliders[i], colliders[j]));
			HashSet<(Collider2D, Collider2D)> before = _overlapping;
			_overlapping = now;
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (before.Contains((a, b)) || before.Contains((b, a)))
					continue;
				if (a != null && b != null)
					a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
				if (a != null && b != null)
					b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			foreach (Vector2[] s in a.WorldSegments())
				foreach (Vector2[] t in b.WorldSegments())
					if (Intersect(s[0], s[1], t[0], t[1]))
						return true;
			return false;
		}

		static bool Intersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
		{
			if (Math.Max(a.x, b.x) < Math.Min(c.x, d.x) || Math.Max(c.x, d.x) < Math.Min(a.x, b.x)
				|| Math.Max(a.y, b.y) < Math.Min(c.y, d.y) || Math.Max(c.y, d.y) < Math.Min(a.y, b.y))
				return false;
			return Cross(a, b, c) * Cross(a, b, d) <= 0f && Cross(c, d, a) * Cross(c, d, b) <= 0f;
		}

		static float Cross(Vector2 a, Vector2 b, Vector2 p) { return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x); }
	}
}
