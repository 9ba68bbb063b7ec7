// Stand-in for the Unity engine: Camera with real orthographic screen/world math over the whole screen.
namespace UnityEngine
{
	/// An orthographic camera looking along its transform's forward; its transform's scale is ignored, as in Unity.
	public class Camera : Behaviour
	{
		/// Scene values, set by the host.
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		/// The layers it draws, one bit each.
		public int cullingMask { get; set; } = -1;

		/// The first enabled camera tagged MainCamera, or null.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// World to the camera's view space, where the camera looks down -z.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
				m.m20 = -m.m20; m.m21 = -m.m21; m.m22 = -m.m22; m.m23 = -m.m23;
				return m;
			}
		}

		/// Screen pixels (x, y) and z, the distance in front of the camera, to world space.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float x = ((position.x - r.x) / r.width * 2f - 1f) * orthographicSize * aspect;
			float y = ((position.y - r.y) / r.height * 2f - 1f) * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		/// World space to screen pixels, with z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(r.x + (v.x / (orthographicSize * aspect) + 1f) / 2f * r.width, r.y + (v.y / orthographicSize + 1f) / 2f * r.height, v.z);
		}

		/// A ray from the near plane at the screen point, along the camera's forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = nearClipPlane;
			return new Ray(ScreenToWorldPoint(position), transform.rotation * Vector3.forward);
		}
	}
}
