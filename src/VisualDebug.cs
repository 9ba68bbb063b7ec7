/*
 * Collects world-space lines from DrawLine and DrawAABB, draws them with GL in OnRenderObject and
 * then clears the list. Callers must therefore resubmit lines every frame. The main camera's view
 * matrix maps the points into camera space before the camera's projection applies.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisualDebug : LazySingletonBehaviour<VisualDebug> 
{    
	private class Line
	{
		public Line(Vector3 p0, Vector3 p1, Color color)
		{
			Color = color;
			P0 = p0;
			P1 = p1;
		}
		
		private Vector3 m_p0;
		private Vector3 m_p1;
		private Color m_color;
		
		public Vector3 P0 { get { return m_p0; } set { m_p0 = value; } }
		public Vector3 P1 { get { return m_p1; } set { m_p1 = value; } }
		public Color Color { get { return m_color; } set { m_color = value; } }
	}
	
    private const float kDefaultLineWidth = 0.0125f;
    private List<Line> m_lines = new List<Line>();
    private Material m_material;

    void Start()
    {
		// The additive shader makes overlapping lines brighten rather than hide each other.
		m_material = new Material(Shader.Find("Particles/Additive"));
    }
	
	void OnDestroy()
	{
		Cleanup();
	}

	void OnRenderObject()
	{	
		// This needs a camera tagged MainCamera. OnRenderObject runs after each camera renders,
		// and the list is cleared on the first call, so lines show in only one camera's output per
		// frame.
		Camera mainCamera = Camera.main;
		GL.PushMatrix();
		GL.LoadIdentity();
		
		GL.MultMatrix(mainCamera.worldToCameraMatrix);
		m_material.SetPass(0);
        GL.Begin(GL.LINES);
        foreach (Line line in m_lines)
		{
			m_material.color = line.Color;
			GL.Color(line.Color);
			GL.Vertex3(line.P0.x, line.P0.y, line.P0.z);
			GL.Vertex3(line.P1.x, line.P1.y, line.P1.z);
		}
        GL.End();
		
		Cleanup();
		GL.PopMatrix();
	}
	
	void Cleanup()
	{
		m_lines.Clear();
	}

    public void DrawLine(Vector3 p0, Vector3 p1, Color color)
    {
        m_lines.Add(new Line(p0, p1, color));
    }

    public void DrawAABB(Vector3 center, Vector3 extents, Color color)
    {
        List<Vector3> vertices = new List<Vector3>
                {
                    center + new Vector3(-extents.x, extents.y, -extents.z),
                    center + new Vector3(extents.x, extents.y, -extents.z),
                    center + new Vector3(extents.x, extents.y, extents.z),
                    center + new Vector3(-extents.x, extents.y, extents.z),
                    center + new Vector3(-extents.x, -extents.y, -extents.z),
                    center + new Vector3(extents.x, -extents.y, -extents.z),
                    center + new Vector3(extents.x, -extents.y, extents.z),
                    center + new Vector3(-extents.x, -extents.y, extents.z)
                };

        // prev trails curr around each four-corner face ring, starting 3→0. Each step draws a top
        // edge, the matching bottom edge and the vertical edge at curr: 4 × 3 = 12 box edges.
        // Extents are half sizes.
        for (int prev = 3, curr = 0; curr < 4; prev = curr++)
        {
            DrawLine(vertices[curr], vertices[prev], color);
            DrawLine(vertices[curr + 4], vertices[prev + 4], color);
            DrawLine(vertices[curr], vertices[curr + 4], color);
        }
    }
}
