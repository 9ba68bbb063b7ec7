/*
 * Condition that calls Evaluate on any video login status change, whatever status the
 * VideoLoginStatusEventArgs carry. CleanupConditions removes the handler from the listener so
 * later changes are ignored.
 */
using StuntCam;
using StuntCam.Behaviours;

namespace StagePresentation.Conditions
{
    public class OnVideoLoginStatusChanged : AbstractCondition
    {
        private IVideoLoginListener _videoListener;

        public OnVideoLoginStatusChanged(IVideoLoginListener videoListener, int resolutionCode = 0) : base(resolutionCode)
        {
            _videoListener = videoListener;
            _videoListener.VideoLoginStatusChanged += HandleVideoLoginStatusChanged;
        }

        void HandleVideoLoginStatusChanged(object sender, VideoLoginStatusEventArgs e)
        {
            Evaluate();
        }

        protected override void CleanupConditions()
        {
            if (_videoListener != null)
            {
                _videoListener.VideoLoginStatusChanged -= HandleVideoLoginStatusChanged;
            }
        }
    }
}
