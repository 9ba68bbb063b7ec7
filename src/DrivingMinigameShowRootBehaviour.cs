/// <summary>
/// Root of the driving minigame played during a firmware update; Show returns this type.
/// </summary>
public class DrivingMinigameShowRootBehaviour : AbstractShowRootBehaviour<DrivingMinigameShowRootBehaviour>
{
}
