/*
 * Bluetooth state as enabled or disabled; Enabled is the zero default.
 */
namespace StagePresentation.Conditions
{
	public enum BluetoothState
	{
		Enabled,
		Disabled
	}
}
