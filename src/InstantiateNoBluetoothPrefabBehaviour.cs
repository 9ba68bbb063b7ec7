/// <summary>
/// Root of the screen shown while Bluetooth is off; Show returns this type.
/// </summary>
public class InstantiateNoBluetoothPrefabBehaviour : AbstractShowRootBehaviour<InstantiateNoBluetoothPrefabBehaviour>
{
}
