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
            // Stays on the consumer stack until a back press pops it or this object is destroyed.
            _backButton.AddActionListener (HandleBackButtonPressed);
        }

        void OnDestroy()
        {
            if (_backButton != null)
            {
                _backButton.RemoveActionListener (HandleBackButtonPressed);
            }
        }

        void HandleBackButtonPressed ()
        {
            _menuFlow.DismissAll ();
        }

    }
}
