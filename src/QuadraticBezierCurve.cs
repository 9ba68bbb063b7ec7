/*
 * Caches the world positions of three control transforms each Update and raises OnCurveUpdated in
 * any frame where at least one of them moved. Evaluate computes the quadratic Bézier point from
 * those cached positions, which stay at zero until the first Update.
 */
using UnityEngine;

public class QuadraticBezierCurve : MonoBehaviour
{
	public delegate void OnCurveUpdatedDelegate(QuadraticBezierCurve curve);
	
	public event OnCurveUpdatedDelegate OnCurveUpdated;

	[SerializeField]
	private Transform m_trans0;
	[SerializeField]
	private Transform m_trans1;
	[SerializeField]
	private Transform m_trans2;

	private Vector3 m_p0 = Vector3.zero;
	private Vector3 m_p1 = Vector3.zero;
	private Vector3 m_p2 = Vector3.zero;

	void Update()
	{
		bool pointsChanged = false;
		// |= is not short-circuiting, so all three points are synced even after the first change
		// is found.
		pointsChanged |= SyncPoint(m_trans0, ref m_p0);
		pointsChanged |= SyncPoint(m_trans1, ref m_p1);
		pointsChanged |= SyncPoint(m_trans2, ref m_p2);

		if (pointsChanged && OnCurveUpdated != null)
		{
			OnCurveUpdated(this);
		}
	}

	public Vector3 Evaluate(float t)
	{
		float omt = 1f - t;
		// (1−t)²·p0 + 2(1−t)t·p1 + t²·p2; for example t 0.5 gives 0.25·p0 + 0.5·p1 + 0.25·p2.
		return (omt * omt) * m_p0 + 2f * omt * t * m_p1 + t * t * m_p2;
	}

	private bool SyncPoint(Transform trans, ref Vector3 point)
	{
		if (trans.position == point)
		{
			return false;
		}
		point = trans.position;
		return true;
	}
}
