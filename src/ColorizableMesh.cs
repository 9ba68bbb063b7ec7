/*
 * Fades a component's colour over _colorFadeTime seconds. SetColor records start colour, target
 * and time, then either assigns the target directly or starts a single FadeColor coroutine that
 * lerps each frame. Subclasses supply the Color property that actually paints; ColorizableMesh
 * writes it to its renderer's material. OnDisable snaps to the target and clears the coroutine
 * flag, so a later SetColor can start a new fade.
 */
using UnityEngine;

public abstract class Colorizable : MonoBehaviour
{
    [SerializeField]
    private float _colorFadeTime = 0.25f;

    private bool m_fadeCoroutine = false;
    private bool m_immediate = false;
    private float m_fadeStartTime;
    private Color m_fadeStartColor;
    private Color m_fadeStopColor;

    protected abstract Color Color { get; set; }

    /// <summary>
    /// Set the color. Fade it unless immediate is set.
    /// </summary>
    /// <param name="color">The desired color.</param>
    /// <param name="immediate">If true then force color to set right away.</param>
    public void SetColor(Color color, bool immediate = false)
    {
        // The first call, while m_fadeStartTime is still 0, counts as immediate: the coroutine
        // breaks on its first pass and sets the target.
        m_immediate = ((m_fadeStartTime == 0.0f) || immediate);
        m_fadeStartTime = Time.time;
        // The start is the previous target, not the colour on screen. If a black-to-white fade is
        // halfway at grey and SetColor(blue) is called, it restarts from white.
        m_fadeStartColor = m_fadeStopColor;
        m_fadeStopColor = color;

        if (immediate || !gameObject.activeInHierarchy)
        {
            Color = m_fadeStopColor;
        }
        else if (!m_fadeCoroutine)
        {
            StartCoroutine(FadeColor());
        }
    }

    private void OnDisable()
    {
        Color = m_fadeStopColor;
        m_fadeCoroutine = false;
    }

    /// <summary>
    /// Get the last set color.
    /// </summary>
    public Color GetColor()
    {
        return m_fadeStopColor;
    }

    private System.Collections.IEnumerator FadeColor()
    {
        m_fadeCoroutine = true;

        float time = Time.time - m_fadeStartTime;
        while (time < _colorFadeTime)
        {
            if (m_immediate) {
                break;
            }
            // With a 0.25 s fade and 0.1 s elapsed, t = 0.4, giving 0.4 × target + 0.6 × start.
            float t = time / _colorFadeTime;
            Color c = t * m_fadeStopColor + (1.0f - t) * m_fadeStartColor;

            Color = c;

            yield return null;

            time = Time.time - m_fadeStartTime;
        }

        // Whether the loop ends by time or by break, the exact target is applied.
        Color = m_fadeStopColor;
        m_fadeCoroutine = false;
    }
}

/// <summary>
/// Allows a colorized renderer to dynamically change its color.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class ColorizableMesh : Colorizable
{
    private Color m_color;
    private Renderer m_renderer;

    protected override Color Color
    {
        get { return m_color; }
        set {
            m_color = value;
            ApplyColor(m_color);
        }
    }

    private void Awake() {
        m_renderer = GetComponent<Renderer>();
        GameUtils.EditorAssert(m_renderer != null, "Cannot find Renderer component");
    }

    /// <summary>
    /// Start reapplies the colour in case one was set before Awake found the renderer.
    /// </summary>
    private void Start() {
        ApplyColor(Color);
    }

    private void ApplyColor(Color color) {
        if (m_renderer != null) {
            // Using .material gives this renderer its own material instance, so other objects
            // sharing the material keep their colour.
            m_renderer.material.color = m_color;
        }
    }
}
