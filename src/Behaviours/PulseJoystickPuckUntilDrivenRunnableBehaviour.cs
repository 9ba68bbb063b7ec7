/*
 * When run, makes a joystick puck widget pulse by playing an alpha tween in a loop. The first
 * touch on the joystick stops the tween and puts back the alpha the widget had in Awake.
 */
using UnityEngine;

namespace Behaviours
{
    public class PulseJoystickPuckUntilDrivenRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private TweenAlpha _alphaTween;
        [SerializeField]
        private DragTouchBehaviour _joystick;
        [SerializeField]
        private UIWidget _widget;
        private float _initialAlpha;

        private void Awake()
        {
            // This is captured before any tween has run, so the touch handler can restore the
            // widget's original transparency.
            this._initialAlpha = this._widget.alpha;
            this._joystick.TouchStarted += this.HandleTouchStarted;
        }

        private void HandleTouchStarted (object sender, PositionEventArgs e)
        {
            this._alphaTween.enabled = false;
            this._widget.alpha = this._initialAlpha;
        }

        public override void Run ()
        {
            // Forcing Loop style makes the pulse repeat until a touch disables the tween.
            this._alphaTween.style = UITweener.Style.Loop;
            this._alphaTween.enabled = true;
            this._alphaTween.PlayForward();
        }
    }
}
