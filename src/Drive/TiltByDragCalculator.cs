/*
 * Converts a drag vector into a tilt pair. Its direction is clamped per axis and rescaled, then
 * crossed over so vertical drag sets the x tilt and horizontal drag the y tilt, each negated and
 * scaled by half its range. Finally the pair is multiplied by the drag length capped at 1. A zero
 * vector gives zero tilt.
 */
using UnityEngine;

namespace Drive
{
    public class TiltByDragCalculator
    {
        /// <summary>
        /// sLimit is the component of a normalized diagonal, about 0.707. Clamping to it and then
        /// multiplying by √2 lets diagonal drags reach ±1 on both axes.
        /// </summary>
        float sLimit = new Vector2(1, 1).normalized.x;
        float sRoot2 = Mathf.Sqrt(2);

        public float XRange
        {
            get;
            set;
        }

        public float YRange
        {
            get;
            set;
        }

        public Vector2 GetTilt(Vector2 vector)
        {
            float dragMagnitude = vector.magnitude;

            Vector2 limited = GetClampedNormalizedVector(vector);

            Vector2 gradient = GetTiltRatios(limited);

            return GetScaledTilt(dragMagnitude, gradient);
        }

        /// <summary>
        /// For example, (0.6, 0.8) clamps to (0.6, 0.707) and scales to about (0.85, 1.0); (1, 0)
        /// stays (1, 0).
        /// </summary>
        private Vector2 GetClampedNormalizedVector(Vector2 vector)
        {
            Vector2 normalized = vector.normalized;
            normalized.x = Mathf.Clamp(normalized.x, -1 * sLimit, sLimit);
            normalized.y = Mathf.Clamp(normalized.y, -1 * sLimit, sLimit);

            normalized.x = normalized.x * sRoot2;
            normalized.y = normalized.y * sRoot2;

            return normalized;
        }

        private Vector2 GetTiltRatios(Vector2 normalized)
        {
            return new Vector2()
            {
                x = GetScaledTilt(normalized.y, XRange),
                y = GetScaledTilt(normalized.x, YRange)
            };
        }

        /// <summary>
        /// Maps -1..1 onto +range/2..-range/2, e.g. range 30 with input 1 gives -15.
        /// </summary>
        private float GetScaledTilt(float scale, float range)
        {
            float half = range / 2.0f * -1;
            float tilt = scale * half;
            return tilt;
        }

        private Vector2 GetScaledTilt(float magnitude, Vector2 gradient)
        {
            // Drags longer than 1 give no extra tilt.
            magnitude = Mathf.Clamp(magnitude, -1, 1);

            gradient *= magnitude;

            return gradient;
        }
    }
}
