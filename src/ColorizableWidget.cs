/*
 * Colorizable subclass that paints an NGUI UIWidget. The Color setter copies all four channels
 * into m_color and writes both colour and alpha to the widget. Awake seeds m_color's alpha from
 * the widget, so Start, which writes m_color back, keeps the widget's existing opacity.
 */
using UnityEngine;

/// <summary>
/// Allows a colorized widget to dynamically change its color.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class ColorizableWidget : Colorizable
{
    private Color m_color;
    private UIWidget m_widget;

    protected override Color Color
    {
        get { return m_color; }
        set {
            m_color.r = value.r;
            m_color.g = value.g;
            m_color.b = value.b;
            m_color.a = value.a;

            if (m_widget != null) {
                m_widget.color = m_color;
                m_widget.alpha = value.a;
            }
        }
    }

    private void Awake() {
        m_widget = GetComponent<UIWidget>();
        GameUtils.EditorAssert(m_widget != null, "Cannot find UIWidget on " + name);

        if (m_widget != null) {
            m_color.a = m_widget.color.a;
        }
    }

    private void Start() {
        if (m_widget != null) {
            m_widget.color = Color;
        }
    }
}
