using UnityEngine;

namespace Behaviours
{
    public class DismissSettingsOnBackButtonPressed : MonoBehaviour
    {
        private BackButtonPressedBehaviour _backButton;

        [SerializeField] private MenuFlowControlBehaviour _menuFlow;

        private void Awake()
        {
            // Fetched in Awake and registered in Start so the back-button singleton exists before
            // registering.
            _backButton = LazySingletonBehaviour<BackButtonPressedBehaviour>.Instance;
        }

        void Start()
        {
            // Never removed, so this stays on the consumer stack until a back press pops it.
            _backButton.AddActionListener (HandleBackButtonPressed);
        }

        void HandleBackButtonPressed ()
        {
            _menuFlow.DismissAll ();
        }

    }
}
