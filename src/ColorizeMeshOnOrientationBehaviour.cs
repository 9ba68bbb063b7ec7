/*
 * Writes an orientation-dependent color into the "_Color" property of an assigned material. Each
 * landscape side has its own color, and every other orientation uses the portrait color. Start
 * applies the last good orientation, the change handler reapplies only for listed orientations,
 * and OnDestroy puts the portrait color back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorizeMeshOnOrientationBehaviour : MonoBehaviour
{
    [SerializeField]
    private Material _shaderMaterial;
    [SerializeField]
    private List<DeviceOrientation> _supportedOrientations;
    [SerializeField]
    private Color _colorForPortrait;
    [SerializeField]
    private Color _colorForLandscapeLeft;
    [SerializeField]
    private Color _colorForLandscapeRight;

    private DeviceOrientationBehaviour _orientationBehaviour;

    #region Unity Callbacks

    private void Awake()
    {
        _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
        _orientationBehaviour.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
    }

    private void Start()
    {
        ColorizeByOrientation(_orientationBehaviour.LastGoodOrientation);
    }
    private void OnDestroy()
    {
        // The color is reset before unsubscribing, so the material is left in its portrait state
        // once this component goes away.
        _shaderMaterial.SetColor("_Color",_colorForPortrait);
        _orientationBehaviour.OrientationChanged -= new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
    }

    #endregion

    #region Event Handlers

    private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
    {
        if (_supportedOrientations.Contains(e.CurrentOrientation))
        {
            ColorizeByOrientation(e.CurrentOrientation);
        }                 

    }
    #endregion


    #region Helper Functions

    private void ColorizeByOrientation(DeviceOrientation orientation)
    {
        switch (orientation)
        {
            case DeviceOrientation.Portrait:
                _shaderMaterial.SetColor("_Color", _colorForPortrait);
                break;
            case DeviceOrientation.LandscapeLeft:
                _shaderMaterial.SetColor("_Color", _colorForLandscapeLeft);
                break;
            case DeviceOrientation.LandscapeRight:
                _shaderMaterial.SetColor("_Color", _colorForLandscapeRight);
            break;
            // PortraitUpsideDown, FaceUp, FaceDown and Unknown fall through to the portrait color.
            default:
                _shaderMaterial.SetColor("_Color", _colorForPortrait);
                break;
        }
    }

    #endregion
}
