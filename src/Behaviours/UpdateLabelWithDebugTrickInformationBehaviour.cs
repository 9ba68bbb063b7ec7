/*
 * Shows debug details of each trick the trick controller reports, overwriting a label with one
 * line each for name, roll, pitch, yaw, switched state and type. It subscribes in Awake and
 * unsubscribes on destroy if the controller still exists.
 */
using UnityEngine;

namespace Behaviours
{
    public class UpdateLabelWithDebugTrickInformationBehaviour : MonoBehaviour
    {
        [SerializeField] private UILabel _label;
        [SerializeField] private TrickControlBehaviour _trickController;

        private void Awake()
        {
            _trickController.TrickOccured += HandleTrickOccured;
        }

        void OnDestroy()
        {
            if( _trickController != null )
            {
                _trickController.TrickOccured -= HandleTrickOccured;
            }
        }

        void HandleTrickOccured (object sender, Tricks.TrickEventArgs e)
        {
            _label.text = "" +
                e.Trick.Name +
                "\nRoll: " +
                e.Trick.Roll +
                "\nPitch: " +
                e.Trick.Pitch +
                "\nYaw: " +
                e.Trick.Yaw +
                " \nSwitch: " +
                e.Trick.Switched +
                "\nType: " +
                e.Trick.Type;
        }
    }
}
