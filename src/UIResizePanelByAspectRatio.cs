using UnityEngine;

/// <summary>
/// Sets the panel's clip width to a fraction of the visible width in UIRoot units, centred on x =
/// 0.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIResizePanelByAspectRatio : MonoBehaviour {

    [SerializeField, Range(0, 1)]    
    private float PanelScreenPercentage;

    private float m_widthRatio = 0.0f;

    private UIPanel m_panel;

    void Awake()
    {
        m_panel = GetComponent<UIPanel>();

        Resize();
    }

    void Resize()
    {
        var uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        // aspect × activeHeight gives the screen width in UI units. For example, 1.5 × 640 × 0.5 =
        // 480.
        m_widthRatio = (uiCamera.aspect * (NGUITools.FindInParents<UIRoot>(transform).activeHeight) * PanelScreenPercentage);

        var baseclipRegion = m_panel.baseClipRegion;

        // The centre is set to zero, so the clip region is centred. For
        // example, a width of 480 spans x = -240 to 240.
        baseclipRegion.x = 0;
        baseclipRegion.z = m_widthRatio;
        
        m_panel.baseClipRegion = baseclipRegion;
    }
}
