/*
 * Chains two presentations. When the watched presentation raises Ended, the second presentation is
 * started. By default this happens only after a normal finish; a serialized flag makes a cancelled
 * finish start it too. The handler is attached in Awake and detached in OnDestroy.
 */
using UnityEngine;

namespace Behaviours
{
    public class PlayPresentationWhenPresentationEndsBehaviour : MonoBehaviour
    {
        [SerializeField]
        private PresentationBehaviour _endingPresentation;
        [SerializeField]
        private PresentationBehaviour _presentationToStart;
        [SerializeField]
        private bool _alsoPlayWhenCancelled;

        private void Awake()
        {
            this._endingPresentation.Ended += HandleEnded;            
        }

        private void OnDestroy()
        {
            // Unity's overloaded equality reports an already destroyed presentation as null, so
            // the unsubscribe is skipped in that case.
            if (this._endingPresentation != null)
            {
                this._endingPresentation.Ended -= HandleEnded;
            }
        }

        private void HandleEnded(object sender, PresentationBehaviour.PresentationEndedEventArgs e)
        {
            // The second presentation is skipped only when the first was cancelled and
            // _alsoPlayWhenCancelled is false.
            if (!e.WasCancelled || this._alsoPlayWhenCancelled)
            {
                this._presentationToStart.StartPresentation();
            }
        }
    }
}
