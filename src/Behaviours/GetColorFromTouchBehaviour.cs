/*
 * Samples the rendered screen pixel under the pointer on click, and on drag while the pointer is
 * over this object. It stores the sample as Color, which also tints the label, and then raises the
 * monitor's report event. Each sample runs as a coroutine that waits for the end of the frame
 * before reading.
 */
using System;
using System.Collections;
using StagePresentation.Behaviours;
using UnityEngine;

namespace Behaviours
{
    public class GetColorFromTouchBehaviour : AbstractMonitorBehaviour
    {
        [SerializeField]
        private UILabel _label;

        bool _shouldReport;
        /// <summary>
        /// Toggled by NGUI's drag-over and drag-out callbacks, so OnDrag samples only while the
        /// drag stays over this widget.
        /// </summary>
        bool _inBounds;

        public Color Color
        {
            get { return _color; }
            // Setting Color also recolors the label, so the label always shows the last sampled
            // pixel.
            private set { _color = value; _label.color = _color; }
        }

        Color _color;

        private void OnClick()
        {
            StartCoroutine(ReadColor(Input.mousePosition));
        }

        private void OnDrag()
        {
            if (_inBounds)
            {
               StartCoroutine(ReadColor(Input.mousePosition));
            }
        }

        private void OnDragOut()
        {
            _inBounds = false;
        }

        private void OnDragOver()
        {
            _inBounds = true;
        }

        private IEnumerator ReadColor(Vector2 screenPosition)
        {
            // ReadPixels copies from the active render target, so waiting for end of frame reads
            // the finished frame.
            yield return new WaitForEndOfFrame();

            // A new 1x1 texture is created for every sample and destroyed once its pixel is read.
            var texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
            // Input.mousePosition is in screen pixels from the bottom left, which are the
            // coordinates that ReadPixels takes.
            var rect = new Rect(screenPosition.x, screenPosition.y, 1, 1);
            texture.ReadPixels(rect, 0, 0, false);
            texture.Apply();
            Color = texture.GetPixel(0, 0);
            Destroy(texture);

            OnReported(EventArgs.Empty);
        }
    }
}
