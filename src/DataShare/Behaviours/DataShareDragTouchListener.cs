/*
 * Streams the drag-touch position to the central while the user drives. Once sharing is enabled,
 * it subscribes to the drag touch's start, move and end events. The start handler sends the
 * position at once and launches a coroutine that resends the latest position every
 * _delayBeforeBroadcast seconds. PositionChanged only records the newest position in
 * _normalizedPosition, and TouchEnded clears _driving and stops the coroutine. Each axis is sent
 * as one byte, X first and then Y.
 */
using System.Collections;
using Controllers;
using SpheroUnityPlugin.ByteKeyValueShare;
using UnityEngine;

namespace DataShare.Behaviours
{
    public class DataShareDragTouchListener : MonoBehaviour
    {
        #region members

        [SerializeField]
		private DragTouchBehaviour _dragTouch = null;

		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShareControl = null;

        /// <summary>
        /// Seconds between repeated position broadcasts while a touch is held.
        /// </summary>
        [SerializeField]
        private float _delayBeforeBroadcast = 0.25f;

        private IDataShareable _dataShare;
        private Vector2 _normalizedPosition;
        /// <summary>
        /// True between TouchStarted and TouchEnded; the coroutine loop keeps going only while it
        /// is set.
        /// </summary>
        private bool _driving;

        #endregion

        #region MonoBehaviour lifecycle

        private void Awake()
        {
            _dataShareControl.DataSharingEnabled += HandleDataSharingEnabled;
        }

        private void OnDestroy()
        {
			if(_dataShareControl != null)	
			{
				_dataShareControl.DataSharingEnabled -= HandleDataSharingEnabled;
			}

            if(_dragTouch != null)
            {
                _dragTouch.TouchStarted -= HandleTouchStarted;
                _dragTouch.PositionChanged -= HandlePositionChanged;
                _dragTouch.TouchEnded -= HandleTouchEnded;
            }
        }

        #endregion

        #region automaton coordination

        private void HandleDataSharingEnabled (object sender, DataSharingEventArgs e)
        {
            _dataShare = e.DataShareable;

            if(_dragTouch != null)
            {
                // Removing the handlers first keeps each one attached only once if sharing is
                // enabled again.
                _dragTouch.TouchStarted -= HandleTouchStarted;
                _dragTouch.PositionChanged -= HandlePositionChanged;
                _dragTouch.TouchEnded -= HandleTouchEnded;
                _dragTouch.TouchStarted += HandleTouchStarted;
                _dragTouch.PositionChanged += HandlePositionChanged;
                _dragTouch.TouchEnded += HandleTouchEnded;
            }
        }

        private void HandleTouchEnded (object sender, PositionEventArgs e)
        {
            _driving = false;
            // Stopping the coroutines cancels the pending wait, so no position is sent after the
            // touch ends; this also stops any other coroutine running on this behaviour.
            StopAllCoroutines();
        }

        private void HandlePositionChanged (object sender, PositionEventArgs e)
        {
            _normalizedPosition = e.NormalizedTouchPosition;
        }

        private void HandleTouchStarted (object sender, PositionEventArgs e)
        {
            var normX = GetNormalizedValue(e.NormalizedTouchPosition.x);
            var normY = GetNormalizedValue(e.NormalizedTouchPosition.y);

            var byteX = GetByteFromFloat(normX);
            var byteY = GetByteFromFloat(normY);

            _driving = true;
            _normalizedPosition = e.NormalizedTouchPosition;

            if(_dataShare != null)
			{   
				_dataShare.BroadcastToCentral(
					(byte)CameramanKeys.Position, 
					new byte[] { byteX, byteY }
				);
			}
            
			// Each touch start launches its own loop, and the loops end only through TouchEnded.
			StartCoroutine(BroadcastPositionAfterDelay());
        }

        private IEnumerator BroadcastPositionAfterDelay()
        {
            do
            {
                yield return new WaitForSeconds(_delayBeforeBroadcast);

                // _normalizedPosition is read fresh after each wait, so every send carries the
                // last position reported by PositionChanged.
                var normX = GetNormalizedValue(_normalizedPosition.x);
                var normY = GetNormalizedValue(_normalizedPosition.y);

                var byteX = GetByteFromFloat(normX);
                var byteY = GetByteFromFloat(normY);


                if(_dataShare != null)
				{   
					_dataShare.BroadcastToCentral(
						(byte)CameramanKeys.Position, 
						new byte[] { byteX, byteY }
					);
				}

            } while(_driving);
        }

        private float GetNormalizedValue (float x)
        {
            return Mathf.Clamp(x, -1.0f, 1.0f);
        }

        private byte GetByteFromFloat (float x)
        {
            var mapped = (x + 1.0f) / 2.0f;
            // Maps -1..1 onto 0..255: -1 gives 0, 0 gives 127 (127.5 floored) and 1 gives 255.
            // Inputs have to be clamped first, as GetNormalizedValue does, to stay within byte
            // range.
            return (byte)Mathf.Floor(mapped * 255);
        }
        #endregion
    }
}
