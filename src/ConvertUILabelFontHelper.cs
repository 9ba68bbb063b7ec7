/*
 * Editor tool for labels whose font size differs from the forced size. ProcessLabel records the
 * label and raises a read-once flag when the label was never converted, sits under the wrong
 * parent, or was converted to an older forced size. CreateScaleBufferTransform inserts a
 * LabelTransform parent that takes over the label's position and scale. ConvertUILabelSettings
 * then sets the font to the forced size and shrinks that parent by the scale factor. Calls to all
 * three compile only where UNITY_EDITOR is defined.
 */
using UnityEngine;
using System.Diagnostics;

// Debug tool used to identify labels that do not match the standard font size setting in
// ConvertUILabelFontHelperSettings.kForceFontSize


public static class ConvertUILabelFontHelperSettings {
    public static int kForceFontSize = 100;
}

public class ConvertUILabelFontHelper : MonoBehaviour {



    [SerializeField] UILabel m_label;
    /// <summary>
    /// Font size written at the last conversion; when it differs from the forced size, the label
    /// counts as outdated.
    /// </summary>
    [SerializeField] int m_processedFontSize;
    [SerializeField] Transform m_scaleBufferTransform;
    [SerializeField] bool m_processed = false;

    public UILabel Label { get { return m_label; } private set { m_label = value; } }

    public int ProcessedFontSize { get { return m_processedFontSize; } private set { m_processedFontSize = value; } }

    public Transform ScaleBufferTransform { get { return m_scaleBufferTransform; } private set { m_scaleBufferTransform = value; } }


    public bool GetWasProcessed()
    {
        // Reading the flag clears it, so a second call returns false until ProcessLabel sets it
        // again.
        bool tempProcessed = m_processed;
        m_processed = false;
        return tempProcessed;
    }

    [Conditional("UNITY_EDITOR")]
    public void ProcessLabel(UILabel label)
    {
        Label = label;
        m_processed = false;

        // scaleFactor is original scale we want to bring it down to
        float scaleFactor;
        if (ScaleBufferTransform == null)
        {
            // Example: a 40-point label against the forced 100 gives 0.4.
            scaleFactor = ((float)Label.fontSize / (float)ConvertUILabelFontHelperSettings.kForceFontSize);
            m_processed = true;
            UnityEngine.Debug.Log(Label.name + " never had its font converted!");
        }
        else
        {
            scaleFactor = ((float)ProcessedFontSize / (float)ConvertUILabelFontHelperSettings.kForceFontSize);

            // Fix any variables from previous attempts
            if (ScaleBufferTransform != null && ScaleBufferTransform != transform.parent)
            {
                // Puts the label back under its buffer and resets its own scale, since the buffer
                // carries the scale.
                transform.parent = ScaleBufferTransform;
                transform.localScale = Vector3.one;
                m_processed = true;
                UnityEngine.Debug.Log(Label.name + " had wrong LabelTranform parent!");
            }

            if (ProcessedFontSize != ConvertUILabelFontHelperSettings.kForceFontSize)
            {
                UnityEngine.Debug.Log(Label.name + " had outdated font size!");
                m_processed = true;
            }
        }
    }

    [Conditional("UNITY_EDITOR")]
    public void CreateScaleBufferTransform(float scaleFactor)
    {
        ScaleBufferTransform = (new GameObject("LabelTransform")).transform;
        ScaleBufferTransform.parent = transform.parent;
        ScaleBufferTransform.localPosition = transform.localPosition;
        ScaleBufferTransform.localRotation = Quaternion.identity;
        ScaleBufferTransform.localScale = transform.localScale;

        transform.parent = ScaleBufferTransform;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    [Conditional("UNITY_EDITOR")]
    public void ConvertUILabelSettings(float scaleFactor)
    {
        if (Label.isAnchored)
        {
            Label.leftAnchor.absolute = (int)(Label.leftAnchor.absolute / scaleFactor);
            Label.rightAnchor.absolute = (int)(Label.rightAnchor.absolute / scaleFactor);
            Label.topAnchor.absolute = (int)(Label.topAnchor.absolute / scaleFactor);
            Label.bottomAnchor.absolute = (int)(Label.bottomAnchor.absolute / scaleFactor);
        }
        else
        {
            Label.width = (int)(Label.width / scaleFactor);
            Label.height = (int)(Label.height / scaleFactor);
        }
        // Example: factor 0.4 turns width 200 into 500 and buffer scale 1 into 0.4, so the label
        // still spans 200 units, and font 100 at 0.4 shows as 40. The buffer must already exist.
        ScaleBufferTransform.localScale *= scaleFactor;
        Label.fontSize = ProcessedFontSize = ConvertUILabelFontHelperSettings.kForceFontSize;

        Label.effectDistance /= scaleFactor;
    }
}
