/*
 * Moves a UITable so its content lines up against the table's origin on a chosen side, each time
 * the table repositions. OnEnable looks up the table and subscribes to onReposition, and OnDisable
 * unsubscribes, so alignment runs only while the component is enabled, in the editor as well as at
 * runtime. The handler measures the children's bounds in this transform's own space and sets the
 * local position to the negated bounds centre, shifted by the half-size for edge sides.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Custom/UIAlignTable")]
[RequireComponent(typeof(UITable))]
[ExecuteInEditMode]
public class UIAlignTable : MonoBehaviour
{
    [SerializeField] UIAnchor.Side m_side;

    /// <summary>
    /// Each flag leaves that axis of the local position as it is.
    /// </summary>
    [SerializeField] bool m_ignoreX;
    [SerializeField] bool m_ignoreY;
    
    UITable m_table;

    public UIAnchor.Side Side
    {
        get { return m_side; }
    }

    void OnEnable()
    {
        m_table = GetComponent<UITable>();
        m_table.onReposition += OnReposition;
    }

    void OnDisable()
    {
        m_table.onReposition -= OnReposition;
    }

    void OnReposition()
    {
        // Bounds are relative to this transform, so negating the centre brings the content's
        // centre onto the parent's origin at unit scale. Example for Top: content from y −10 to 50
        // has centre 20 and extent 30, giving y = −20 − 30 = −50. The top edge then lands at 50 −
        // 50 = 0.
        Bounds panelBounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
        Vector3 localPosition = transform.localPosition;

        switch (m_side)
        {
            case UIAnchor.Side.Top:
                {
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x;
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y - panelBounds.extents.y;

                    break;
                }
            case UIAnchor.Side.TopLeft:
                {
                    // Left sides add the half-width so the content's left edge lands on the
                    // origin; right sides subtract it.
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x + panelBounds.extents.x;
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y - panelBounds.extents.y;

                    break;
                }
            case UIAnchor.Side.TopRight:
                {
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x - panelBounds.extents.x;
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y - panelBounds.extents.y;

                    break;
                }
            case UIAnchor.Side.Center:
                {
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x;
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y;

                    break;
                }
            case UIAnchor.Side.Bottom:
                {
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x;
                    // Bottom sides add the half-height so the bottom edge lands on the origin, the
                    // mirror of the top sides.
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y + panelBounds.extents.y;

                    break;
                }
            case UIAnchor.Side.BottomLeft:
                {
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x + panelBounds.extents.x;
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y + panelBounds.extents.y;

                    break;
                }
            case UIAnchor.Side.BottomRight:
                {
                    if (!m_ignoreX)
                        localPosition.x = -panelBounds.center.x - panelBounds.extents.x;
                    if (!m_ignoreY)
                        localPosition.y = -panelBounds.center.y + panelBounds.extents.y;

                    break;
                }
            default:
                // Left, Right and any other side reach this branch. The error is logged and the
                // position is written back unchanged.
                DebugLogManager.LogError("" + m_side + " unsupported", DebugLogManager.Category.None);
                break;
        }

        transform.localPosition = localPosition;
    }
}
