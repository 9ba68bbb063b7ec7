/*
 * Draws an ellipse gizmo in the xy plane around center as a closed chain of straight segments,
 * with x and y radii taken from extents.
 */
using UnityEngine;

public static class GizmoUtils
{
	public static void DrawEllipse(Vector3 center, Vector2 extents, int segments = 32)
	{
		// With the default 32 segments each step is 2π/32; the last point lands on 2π, which meets
		// the first point and closes the shape.
		float theta = (Mathf.PI*2f)/segments;
		float startTheta = 0f;
		Vector2 lastPoint = GetPointOnElipse(startTheta, extents);
		for (int i = 0; i < segments; i++)
		{
			float currentTheta = startTheta + theta;
			Vector2 currentPoint = GetPointOnElipse(currentTheta, extents);

			Gizmos.DrawLine(center + new Vector3(lastPoint.x, lastPoint.y), center + new Vector3(currentPoint.x, currentPoint.y));

			startTheta = currentTheta;
			lastPoint = currentPoint;
		}
	}

	private static Vector2 GetPointOnElipse(float theta, Vector2 extents)
	{
		return new Vector2(Mathf.Cos(theta)*extents.x, Mathf.Sin(theta)*extents.y);
	}
}
