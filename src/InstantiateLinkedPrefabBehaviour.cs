/// <summary>
/// Root of the screen shown once the robot is linked; Show returns this type.
/// </summary>
public class InstantiateLinkedPrefabBehaviour : AbstractShowRootBehaviour<InstantiateLinkedPrefabBehaviour>
{
}
