// Stand-in for the Unity engine: Rect, Bounds, Ray, Plane, RaycastHit and AnimationCurve.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 size { get { return new Vector2(width, height); } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			lo = new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z));
			hi = new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z));
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane
	{
		Vector3 _normal;
		float _distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			_normal = inNormal.normalized;
			_distance = -Vector3.Dot(_normal, inPoint);
		}

		/// True when the ray meets the plane in front of its origin; enter is the distance along the ray
		/// (for a parallel ray 0, and for a plane behind, the negative distance with false).
		public bool Raycast(Ray ray, out float enter)
		{
			float d = Vector3.Dot(ray.direction, _normal);
			float n = -Vector3.Dot(ray.origin, _normal) - _distance;
			if (Math.Abs(d) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = n / d;
			return enter > 0f;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		/// <summary>
		/// In this stub, distance is an internal field; in Unity it is a public property of
		/// RaycastHit.
		/// </summary>
		internal float distance;
	}

	public struct Keyframe
	{
		public Keyframe(float time, float value) { this.time = time; this.value = value; }

		public float time { get; set; }
		public float value { get; set; }
	}

	/// A curve through its keyframes, linear between them and flat outside them.
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] _keys;

		public AnimationCurve() { _keys = new Keyframe[0]; }

		public AnimationCurve(params Keyframe[] keys)
		{
			_keys = (Keyframe[])keys.Clone();
			Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
		}

		public float Evaluate(float time)
		{
			if (_keys.Length == 0)
				return 0f;
			if (time <= _keys[0].time)
				return _keys[0].value;
			for (int i = 1; i < _keys.Length; i++)
			{
				if (time <= _keys[i].time)
				{
					Keyframe a = _keys[i - 1], b = _keys[i];
					// This stub interpolates in straight lines between keys. Unity uses Hermite
					// curves shaped by each key's tangents, so values between keys differ from
					// Unity's, even when those tangents are zero.
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return _keys[_keys.Length - 1].value;
		}
	}
}
