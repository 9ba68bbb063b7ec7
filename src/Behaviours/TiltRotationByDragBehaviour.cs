/*
 * Tilts a transform while a drag touch is held and puts it back on release. Touch start saves the
 * current local rotation as a base. Each touch position is first remapped for the last good device
 * orientation. The calculator then turns it into a tilt, which is added to the base's x and y
 * angles. Handlers hooked in Awake are removed in OnDestroy, and IsPaused blocks tilting but not
 * the restore.
 */
using UnityEngine;
using Drive;
namespace Behaviours
{
    public class TiltRotationByDragBehaviour : MonoBehaviour
    {
        [TooltipAttribute("This is the total amount of give on the x axis the transform will tilt.")]
        [SerializeField]
        private float _xTheta = 100;
        [TooltipAttribute("This is the total amount of give on the y axis the transform will tilt.")]
        [SerializeField]
        private float _yTheta = 100;

        [SerializeField]
        private DragTouchBehaviour _dragTouch;
        [SerializeField]
        private Transform _transformToTilt;
        private Vector3 _originalRotation;
        private TiltByDragCalculator _calculator = new TiltByDragCalculator();

        DeviceOrientationBehaviour _orientation;

        public bool IsPaused { get; set; }
        // Use this for initialization
        private void Awake()
        {
            _dragTouch.TouchStarted += HandleTouchStarted;
            _dragTouch.TouchEnded += HandleTouchEnded;
            _dragTouch.PositionChanged += HandlePositionChanged;

            // Ranges are copied only once here, so edits to the theta fields after Awake never
            // reach the calculator.
            _calculator.XRange = _xTheta;
            _calculator.YRange = _yTheta;

            _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
        }


        private void OnDestroy()
        {
            if (_dragTouch != null)
            {
                _dragTouch.TouchStarted -= HandleTouchStarted;
                _dragTouch.TouchEnded -= HandleTouchEnded;
                _dragTouch.PositionChanged -= HandlePositionChanged;
            }

        }

        void HandlePositionChanged(object sender, PositionEventArgs e)
        {
            DoRotation(GetPositionForScreenRotation(e.NormalizedTouchPosition));
        }


        private void HandleTouchEnded(object sender, PositionEventArgs e)
        {
            // Returns to the base saved at touch start, discarding all tilt applied during the
            // drag.
            _transformToTilt.localEulerAngles = _originalRotation;
        }

        void HandleTouchStarted(object sender, PositionEventArgs e)
        {
            // The base must be captured before the first rotation; otherwise the tilt would be
            // added onto an already tilted angle.
            _originalRotation = _transformToTilt.localEulerAngles;
            DoRotation(GetPositionForScreenRotation(e.NormalizedTouchPosition));
        }


        /// <summary>
        /// Rotates the normalized touch vector into portrait space; for example LandscapeLeft turns
        /// (1, 0) into (0, 1) and (0, 1) into (-1, 0).
        /// </summary>
        private Vector2 GetPositionForScreenRotation(Vector2 vector)
        {
            if (_orientation.LastGoodOrientation == DeviceOrientation.Portrait)
            {
                return vector;
            }
            else if (_orientation.LastGoodOrientation == DeviceOrientation.PortraitUpsideDown)
            {
                return new Vector2(-vector.x, -vector.y);
            }
            else if (_orientation.LastGoodOrientation == DeviceOrientation.LandscapeLeft)
            {
                return new Vector2(-vector.y, vector.x);
            }
            else if (_orientation.LastGoodOrientation == DeviceOrientation.LandscapeRight)
            {
                return new Vector2(vector.y, -vector.x);
            }
            // Any other orientation value falls through with the vector unchanged.
            return vector;
        }

        private void DoRotation(Vector2 vector)
        {
            if (!IsPaused)
            {
                // Starts from the saved base every time, so tilt never builds up across frames,
                // and z is left untouched.
                Vector3 rotation = _originalRotation;
                Vector2 tilt = _calculator.GetTilt(vector);

                rotation.x += tilt.x;
                rotation.y += tilt.y;
                _transformToTilt.localEulerAngles = rotation;
            }
        }
    }
}
