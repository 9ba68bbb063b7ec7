/*
 * Each LateUpdate compares the transform's local scale with the last reported one. If it changed
 * and a listener is set, OnSizeChanged is called with the new scale. Because the stored scale
 * starts at zero, the first such frame reports.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Custom/UIReportRootSizeChange")]
public class UIReportRootSizeChange : MonoBehaviour
{
    public delegate void ReportSizeChange(Vector3 newScale);
    public ReportSizeChange OnSizeChanged;
    Transform m_transform;
    Vector3 m_lastScale = Vector3.zero;

    private void Awake()
    {
        m_transform = transform;
    }

    void LateUpdate()
    {
        Vector3 scale = m_transform.localScale;

        if (scale != m_lastScale && OnSizeChanged != null)
        {
            m_lastScale = scale;
            OnSizeChanged(scale);
        }
    }
}
