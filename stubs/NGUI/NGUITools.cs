// Stand-in for NGUI: the static helpers NGUITools and NGUIMath.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// The first UI camera, then any camera, that draws the layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (UICamera uiCamera in UICamera.list)
		{
			Camera cam = uiCamera.GetComponent<Camera>();
			if (cam != null && (cam.cullingMask & mask) != 0)
				return cam;
		}
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
		{
			if ((cam.cullingMask & mask) != 0)
				return cam;
		}
		return null;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	/// <summary>
	/// Sends the message to every active object.
	/// </summary>
	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			go.SendMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Gives the object a box collider around its widgets.
	/// </summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
			box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}
}

/// <summary>
/// Bounds of the enabled widgets under a transform (itself included), in world space or in the transform's own space.
/// </summary>
public static class NGUIMath
{
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return CalculateBounds(trans, null);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateBounds(trans, trans);
	}

	static Bounds CalculateBounds(Transform root, Transform relativeTo)
	{
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		Encapsulate(root, relativeTo, ref bounds, ref any);
		return bounds;
	}

	static void Encapsulate(Transform t, Transform relativeTo, ref Bounds bounds, ref bool any)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null && w.enabled)
		{
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = t.TransformPoint(new Vector3((i & 1) == 0 ? -w.width * 0.5f : w.width * 0.5f, i < 2 ? -w.height * 0.5f : w.height * 0.5f, 0f));
				if (relativeTo != null)
					corner = relativeTo.InverseTransformPoint(corner);
				if (any)
					bounds.Encapsulate(corner);
				else
					bounds = new Bounds(corner, Vector3.zero);
				any = true;
			}
		}
		foreach (Transform child in t)
			Encapsulate(child, relativeTo, ref bounds, ref any);
	}
}
