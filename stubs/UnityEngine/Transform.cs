// Stand-in for the Unity engine: Transform, the position/rotation/scale hierarchy with real math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		/// Degrees, each in [0, 360).
		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		/// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if ((object)_parent != null)
					_parent._children.Remove(this);
				_parent = value;
				if ((object)value != null)
					value._children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				_localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Loop.Refresh(gameObject);
			}
		}

		internal Transform Root { get { return (object)_parent == null ? this : _parent.Root; } }

		public Vector3 position
		{
			get { return (object)_parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)_parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// The product of the scales up the hierarchy (rotations between them are not accounted for).
		public Vector3 lossyScale
		{
			get { return (object)_parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
				return (object)_parent == null ? local : _parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 TransformPoint(Vector3 position) { return localToWorldMatrix.MultiplyPoint(position); }

		public Vector3 InverseTransformPoint(Vector3 position) { return worldToLocalMatrix.MultiplyPoint(position); }

		/// The children, in the order they were added.
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		static float Div(float a, float b) { return b == 0f ? a : a / b; }
	}
}
