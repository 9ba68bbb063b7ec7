/*
 * Adds one to the stored play count each time an instance of this component starts.
 */
using UnityEngine;

namespace Behaviours {
    public class IncrementPlayCountBehaviour : MonoBehaviour {

        void Start ()
        {
            SettingsController settings = LazySingletonBehaviour<SettingsController>.Instance;
            settings.NumberOfPlays = settings.NumberOfPlays + 1;
        }
    }
}
