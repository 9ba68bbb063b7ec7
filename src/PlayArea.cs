/*
 * Fits a closed edge collider to the visible screen. Its top follows the camera's top screen edge
 * and its bottom the top face of a separate box collider. The rectangle is built in this object's
 * local space during Start and stored as Bounds. Configured is set only afterwards, so spawners
 * can wait for it.
 */
using UnityEngine;

[RequireComponent (typeof (EdgeCollider2D))]
public class PlayArea : MonoBehaviour
{
    private EdgeCollider2D m_collider = null;
    private Camera m_camera = null;
    private Transform m_cachedTransform = null;

    [SerializeField]
    private BoxCollider m_bottomCollider = null;
    private Transform m_bottomTransform = null;


	public Bounds Bounds {get; private set;}

    public bool Configured { get; private set; }

	void Awake()
	{
		m_collider = GetComponent<EdgeCollider2D>();
		m_camera = NGUITools.FindCameraForLayer(gameObject.layer);
        m_cachedTransform = transform;
	}

    void Start()
    {
        m_bottomTransform = m_bottomCollider.transform;
        ResizePlayArea();
    }

    void ResizePlayArea()
    {
        //Top corners -
        Vector3 topLeft = m_camera.ScreenToWorldPoint(new Vector3(0, m_camera.pixelHeight));
        Vector3 topRight = m_camera.ScreenToWorldPoint(new Vector3(m_camera.pixelWidth, m_camera.pixelHeight));

        //Bottom corners -
		Vector3 bottomLocalPosition = m_bottomCollider.center + new Vector3 (0, m_bottomCollider.size.y / 2.0f);
		// Top face of the box: its center raised by half its height, then taken to world space.
		Vector3 bottomEdge = m_bottomTransform.TransformPoint(bottomLocalPosition);

        //Convert world coordinates to local coordinates relative to this object
        Matrix4x4 worldToLocal = m_cachedTransform.worldToLocalMatrix;

		Bounds playArea = new Bounds(worldToLocal.MultiplyPoint(topLeft), Vector3.zero);
        playArea.Encapsulate(worldToLocal.MultiplyPoint(topRight));
		playArea.Encapsulate(worldToLocal.MultiplyPoint (bottomEdge));

		var center = (Vector2)playArea.center;
		var extends = new Vector2(playArea.size.x * 0.5f, 0f);
		var height = new Vector2(0f, playArea.size.y * 0.5f);
        // Five points trace top-left, bottom-left, bottom-right, top-right and back to top-left to
        // close the loop; center (0, 0) and size (10, 6) put the corners at x ±5, y ±3.
        m_collider.points = new Vector2[] {
			center - extends + height,
			center - extends - height,
			center + extends - height,
			center + extends + height,
			center - extends + height,
        };


		Bounds = playArea;

		Configured = true;
    }
}
