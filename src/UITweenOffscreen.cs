using UnityEngine;

/// <summary>
/// Tweens a position between a given point and a point computed just past a screen edge. The
/// offscreen end is recomputed on every update.
/// </summary>
[AddComponentMenu("NGUI/Custom/UITweenOffscreen")]
public class UITweenOffscreen : TweenPosition
{
    [SerializeField] UIAnchor.Side m_side;

    [SerializeField] bool m_animateOffscreen;
    [SerializeField] bool m_ignoreDepth;

    [SerializeField] Camera m_uiCamera;
    [SerializeField] float m_depthOffset;

    UIRoot m_uiRoot;

    public bool IgnoreDepth
    {
        get { return m_ignoreDepth; }
        set { m_ignoreDepth = value; }
    }

    public float DepthOffset
    {
        get { return m_depthOffset; }
        set { m_depthOffset = value; }
    }

    void Awake()
    {
        //find the camera which is drawing our UI
        m_uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Start()
    {
        //find the UI Root component
        m_uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
    }

    /// <summary>
    /// Runs before the base update so that every frame interpolates toward an up-to-date offscreen
    /// point.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinsihed)
    {
        //update the target position to offscreen, in case rootbounds or resolution changes
        RecalculateTargetPositions();

        base.OnUpdate(factor, isFinsihed);
    }

    /// <summary>
    /// With animateOffscreen the given position is the start and the offscreen point the end;
    /// otherwise the reverse.
    /// </summary>
    static public UITweenOffscreen Begin(GameObject go, float duration, UIAnchor.Side side, bool animateOffscreen = true, Vector3 position = new Vector3())
    {
        UITweenOffscreen comp = UITweener.Begin<UITweenOffscreen>(go, duration);
        comp.m_side = side;
        comp.m_animateOffscreen = animateOffscreen;

        if (animateOffscreen)
            comp.from = position;
        else
            comp.to = position;

        return comp;
    }

    void RecalculateTargetPositions()
    {
        Vector3 offscreenLocalPosition = NGUIUtils.ComputeOffscreenLocalPosition(transform, m_uiCamera, m_side, m_depthOffset);

        //for some cases, we don't want to change the depth of the root
        //on screen it may be at depth 3, so offscreen would usually be depth 4
        //but we want it to be rendered first so that we see the rest of it coming in, not overlapped by the root
        if (m_ignoreDepth)
            offscreenLocalPosition.z = transform.localPosition.z;

        // Only the offscreen end is overwritten; the other end keeps whatever was set.
        if (m_animateOffscreen)
            to = offscreenLocalPosition;
        else
            from = offscreenLocalPosition;
    }
}
