/*
 * Tints a widget gray according to a slider's value, so 0 is black and 1 is white, or the reverse
 * when _shouldInvert is set. Awake subscribes to the slider's ValueChanged event, Start applies
 * the current value once, and OnDestroy unsubscribes.
 */
using System;
using UnityEngine;

namespace Behaviours
{
    public class ScaleWidgetColorWithSliderValueBehaviour : MonoBehaviour
    {
        [SerializeField]
        private UIWidget _widget;
        [SerializeField]
        private UISlider _slider;
        [SerializeField]
        private bool _shouldInvert;
        private void Awake()
        {
            // Subscribing in Awake means changes made before this object's Start are not missed.
            _slider.ValueChanged += HandleValueChanged;

        }

        private void Start()
        {
            if(_shouldInvert)
            {
                _widget.color = GetInvertedColorFromSliderValue(_slider.value);
            }
            else
            {
                _widget.color = GetColorFromSliderValue(_slider.value);

            }
        }

        private void HandleValueChanged(object sender, SliderValueChangedEventArgs e)
        {
            if(_shouldInvert)
            {
                _widget.color = GetInvertedColorFromSliderValue(e.Value);
            }
            else
            {
                _widget.color = GetColorFromSliderValue(e.Value);
            }
        }

        Color GetInvertedColorFromSliderValue(float value)
        {
            // For a slider from 0 to 1 this is 1 minus the value; for example 0.25 gives gray
            // 0.75. Alpha defaults to 1, as in the uninverted version.
            var grayLevel = Math.Abs(value - 1);
            return new Color(grayLevel, grayLevel, grayLevel);
        }

        Color GetColorFromSliderValue(float value)
        {
           // Value 0.25 gives a dark gray of (0.25, 0.25, 0.25) with full alpha.
           return new Color(value,value,value,1f);
        }

        private void OnDestroy()
        {
            if (_slider != null)
            {
                _slider.ValueChanged -= HandleValueChanged;
            }
        }
    }
}
