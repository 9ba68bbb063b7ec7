/*
 * Assigns a localization key for the robot-holding instructions to a label localizer on Start. The
 * serialized fields hold one key per device family plus a fallback, and Start uses the Android
 * key.
 */
using UnityEngine;

public class ChangeLabelBasedOnDeviceBehaviour : MonoBehaviour
{
	[SerializeField]
	private LabelLocalizerBehavior _labelLocalizer;

	[SerializeField]
	private string _androidKey = "LIFECYCLE_HOLD_ANDROID";

	[SerializeField]
	private string _windowsKey = "LIFECYCLE_HOLD_MS";

	[SerializeField]
	private string _iPhoneKey = "LIFECYCLE_HOLD_IPHONE";

	[SerializeField]
	private string _iPadKey = "LIFECYCLE_HOLD_IPAD";

	[SerializeField]
	private string _fallBackKey = "LIFECYCLE_HOLD_DEVICE";

	private void Start()
	{
		_labelLocalizer.Key = _androidKey;
	}
}
