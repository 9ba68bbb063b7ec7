/*
 * Shows the firmware version held by the settings controller on a label. The value is read once in
 * Start, after Awake has fetched the controller, so later changes do not appear.
 */
using UnityEngine;

public class FirmwareVersionBehaviour : MonoBehaviour {

    [SerializeField]
    private UILabel _label;

    private SettingsController _controller;
	
	void Awake() {
        _controller = LazySingletonBehaviour<SettingsController>.Instance;
	}
	
	// Use this for initialization
	void Start () {
        _label.text = _controller.FirmwareVersion;
	}
}
