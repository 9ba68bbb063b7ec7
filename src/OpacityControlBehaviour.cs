/*
 * Fades a UI widget with a drag. While dragging, alpha rises from the widget's starting alpha
 * toward _maximumAlpha as the touch moves further, and on release a tween eases alpha back to the
 * starting value. Distance is measured from the touch's start point, or from the origin of the
 * normalized position when _useDistanceFromCenter is set. Starting a touch disables the tween so
 * it does not compete with the drag.
 */
using System;
using UnityEngine;

public class OpacityControlBehaviour : MonoBehaviour
{

    #region Private

    [SerializeField] private DragTouchBehaviour _dragBehaviour;

    [SerializeField] private UIWidget _widget;

    [SerializeField] private TweenAlpha _endingAlphaTween;

    /// <summary>
    /// When true, alpha follows distance from the origin of the normalized position instead of from
    /// where the touch began.
    /// </summary>
    [SerializeField] private bool _useDistanceFromCenter;

    [SerializeField] private float _maximumAlpha = 1;

    /// <summary>
    /// Curve applied to the distance before mapping; 1 is linear.
    /// </summary>
    [SerializeField] private float _opacityCurveExponent = 1;

    /// <summary>
    /// Replaced in Start by the widget's alpha, which becomes both the floor of the drag mapping
    /// and the tween's target on release.
    /// </summary>
    private float _initialAlpha = 0.1f;
    private float _startMagnitude;
    private Vector2 _startVector;

    #endregion

    #region Monobehaviour

    private void Start()
    {
        if (_dragBehaviour != null)
        {
            _dragBehaviour.TouchStarted += HandleTouchStarted;
            _dragBehaviour.TouchEnded += HandleTouchEnded;
            _dragBehaviour.PositionChanged += HandlePositionChanged;
        }

        // _widget is read here without a check, so it must be assigned.
        _initialAlpha = _widget.alpha;
    }

    private void OnDestroy()
    {
        if (_dragBehaviour != null)
        {
            _dragBehaviour.TouchStarted -= HandleTouchStarted;
            _dragBehaviour.TouchEnded -= HandleTouchEnded;
            _dragBehaviour.PositionChanged -= HandlePositionChanged;
        }
    }

    #endregion

    #region Private methods

    private void HandlePositionChanged(object sender, PositionEventArgs e)
    {
        if (_widget != null)
        {
            _widget.alpha = GetDesiredAlpha(e.NormalizedTouchPosition);
        }
    }

    private void HandleTouchEnded(object sender, PositionEventArgs e)
    {
        if (_widget != null && _endingAlphaTween != null)
        {
            _endingAlphaTween.enabled = true;
            _endingAlphaTween.to = this._initialAlpha;
            // Starting from the current alpha lets the fade begin without a jump.
            _endingAlphaTween.from = this._widget.alpha;
            _endingAlphaTween.ResetToBeginning();
            _endingAlphaTween.PlayForward();
        }
    }

    private void HandleTouchStarted(object sender, PositionEventArgs e)
    {
        _startVector = e.NormalizedTouchPosition;
        _endingAlphaTween.enabled = false;
    }

    private float GetDesiredAlpha(Vector2 vector)
    {
        float magnitude;

        if (!_useDistanceFromCenter)
        {
            magnitude = GetCurrentDistance(vector);
        }
        else
        {
            magnitude = vector.magnitude;
        }

        return GetAlphaFromMagnitude(magnitude);
    }

    /// <summary>
    /// With initial alpha 0.1, maximum 1, exponent 2 and magnitude 0.5, 0.25 × 0.9 = 0.225 is
    /// added, giving 0.325. The result is clamped to 0..1.
    /// </summary>
    private float GetAlphaFromMagnitude(float magnitude)
    {
        magnitude = (float) Math.Pow(magnitude, _opacityCurveExponent);

        float alpha = _initialAlpha;

        float alphaRange = _maximumAlpha - _initialAlpha;
        float alphaToAdd = magnitude * alphaRange;
        alpha += alphaToAdd;

        alpha = alpha > 1 ? 1 : alpha;
        alpha = alpha < 0 ? 0 : alpha;
        return alpha;
    }

    /// <summary>
    /// Straight-line distance from the start point in normalized touch space.
    /// </summary>
    private float GetCurrentDistance(Vector2 vector)
    {
        Vector2 distanceVector = new Vector2((vector.x - _startVector.x), (vector.y - _startVector.y));
        return distanceVector.magnitude;
    }
    #endregion
}
