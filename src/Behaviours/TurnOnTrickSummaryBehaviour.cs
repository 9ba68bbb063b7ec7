/*
 * Switches trick summaries on in the settings controller when this object starts.
 */
using UnityEngine;

namespace Behaviours
{
    public class TurnOnTrickSummaryBehaviour : MonoBehaviour
    {
        private void Start()
        {
            LazySingletonBehaviour<SettingsController>.Instance.ShouldPlayTrickSummaries = true;
        }
    }
}
