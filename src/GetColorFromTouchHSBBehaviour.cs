/*
 * A hue and saturation picker. A touch or drag places a puck inside the sphere collider's radius,
 * then samples the rendered pixel under the puck, and brightness comes from _bSlider. The sampled
 * color is stored as HSB, with b replaced by the slider value, and the sprite shows that combined
 * color. The puck's screen position and the slider brightness are saved to the settings singleton.
 * Start restores both, so the picker reopens where it was left. Each input and each slider change
 * starts a coroutine that samples at end of frame and then raises the report event.
 */
using System;
using System.Collections;
using StagePresentation.Behaviours;
using UnityEngine;

public class GetColorFromTouchHSBBehaviour : AbstractMonitorBehaviour
{
    [SerializeField] private UISlider _bSlider;
    [SerializeField] private UISprite _sprite;
    [SerializeField] private UISprite _puck;
    private SettingsController _settingsControl;
    SphereCollider _collider;
    HSBColor _color;

    public Color Color
    {
        get
        {
            // The getter ignores the stored brightness and uses the slider's current value, so a
            // slider move changes Color without a new sample.
            var hsb = new HSBColor(_color.h, _color.s, _bSlider.value);
            return HSBColor.ToColor(hsb);
        }
        set
        {
            _color = HSBColor.FromColor(value);
            _sprite.color = HSBColor.ToColor(new HSBColor(_color.h, _color.s, _bSlider.value));
        }
    }

    private void Awake()
    {
         _collider = GetComponent<SphereCollider>();
        _bSlider.ValueChanged += HandleValueChanged;
        _settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
        // The sprite starts at the saved theme color until the first sample replaces it.
        _sprite.color = _settingsControl.CustomThemeColor;
    }

    private void Start()
    {
        var lastPuckPosition = _settingsControl.LastCustomColorPosition;
        _bSlider.value = _settingsControl.LastCustomColorBrightnessValue;
 
        // A saved position with a zero x or a zero y is treated as unset, and the puck is not
        // restored.
        if(lastPuckPosition.x != 0 && lastPuckPosition.y != 0)
            PositionPuck(_settingsControl.LastCustomColorPosition);
    }

    private void OnClick()
    {
        PositionPuck(Input.mousePosition);
        StartCoroutine(ReadColor(_puck.transform.localPosition));
    }

    private void OnDrag()
    {
        PositionPuck(Input.mousePosition);
        StartCoroutine(ReadColor(_puck.transform.localPosition));
    }

    void OnDestroy()
    {
        if(_bSlider != null)
        {
            _bSlider.ValueChanged -= HandleValueChanged;
        }
    }

    private void HandleValueChanged(object sender, SliderValueChangedEventArgs e)
    {
        _settingsControl.LastCustomColorBrightnessValue = e.Value;
        // A slider change resamples at the puck so that the stored color and the sprite use the
        // new brightness.
        StartCoroutine(ReadColor(_puck.transform.localPosition));
    }
    
    private void PositionPuck(Vector3 mousePosition)
    {
        var worldPoint = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(mousePosition);
        var localPosition = transform.InverseTransformPoint(worldPoint);
        // The offset from the collider's center is taken in the local xy plane only, so z does not
        // affect the clamp.
        var offset = localPosition - _collider.center;
        
        offset.z = 0;

        var mag = offset.magnitude;

        // Example: radius 100 and offset (200, 0) place the puck at the center plus (100, 0), on
        // the rim in the touch direction.
        if (_collider.radius < mag)
        {
            var offsetNormal = offset /mag;
            localPosition = _collider.center + offsetNormal * _collider.radius;
        }

        _puck.transform.localPosition = localPosition;
        // The raw screen position is saved, not the clamped one; Start passes it through the same
        // clamp when restoring.
        _settingsControl.LastCustomColorPosition = mousePosition;
    }

    /// <summary>
    /// The puck's Vector3 local position becomes a Vector2 here, so it is converted back to screen
    /// space with z set to 0.
    /// </summary>
    private IEnumerator ReadColor(Vector2 puckPosition)
    {
        yield return new WaitForEndOfFrame();

        var screenPosition = GetScreenPositionFromLocal(puckPosition);
        var texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
        var rect = new Rect(screenPosition.x, screenPosition.y, 1, 1);
        texture.ReadPixels(rect, 0, 0, false);
        texture.Apply();
        this.Color = texture.GetPixel(0, 0);
        Destroy(texture);
        // The setter has already stored the sample; reconverting through the getter and setting b
        // to the slider value keeps the stored brightness equal to the slider.
        _color = HSBColor.FromColor(this.Color);
        _color.b = _bSlider.value;

        OnReported(EventArgs.Empty);
    }

    private Vector3 GetScreenPositionFromLocal(Vector3 localPosition)
    {
        var worldPosition = transform.TransformPoint(localPosition);
        var screenPosition = NGUITools.FindCameraForLayer(gameObject.layer).WorldToScreenPoint(worldPosition);
        return screenPosition;
    }
}
