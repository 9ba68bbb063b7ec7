/*
 * Shows the ID from the shared settings in a label, rewriting the text every frame so that changes
 * appear.
 */
using UnityEngine;

public class OllieIdBehaviour : MonoBehaviour
{
    [SerializeField] private UILabel _label;

    private SettingsController _controller;

    private void Awake() {
        _controller = LazySingletonBehaviour<SettingsController>.Instance;
    }

    private void Update() {
        _label.text = "Ollie ID: " + _controller.OllieId;
    }
}
