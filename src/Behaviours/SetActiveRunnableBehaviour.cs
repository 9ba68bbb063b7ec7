/*
 * When run, activates or deactivates one GameObject according to the ShowState chosen in the
 * inspector.
 */
using UnityEngine;

namespace Behaviours
{
    public class SetActiveRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private GameObject _objectToSetActive;
        [Tooltip("This is the state to which the object will be set when this is run.")]
        [SerializeField]
        private ShowState _stateToSet;

        public enum ShowState
        {
            Active,
            Inactive
        }

        public override void Run ()
        {
            // Any value other than Active deactivates the object, and that includes Inactive.
            this._objectToSetActive.SetActive(this._stateToSet == ShowState.Active);
        }
    }
}
