/*
 * Calls Run on the serialized runnable once, during Unity's Start for this component.
 */
using UnityEngine;

namespace Behaviours
{
    public class RunRunnableOnStartBehaviour : MonoBehaviour 
    {
        [SerializeField]
        private AbstractRunnableBehaviour _runnable;

        private void Start()
        {
            _runnable.Run();
        }
    }
}
