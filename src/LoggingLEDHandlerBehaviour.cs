using SpheroUnityPlugin;
using UnityEngine;

/// <summary>
/// An ILEDHandler for connections without a robot; nothing is ever asked of it.
/// </summary>
public class LoggingLEDHandlerBehaviour : MonoBehaviour, ILEDHandler
{
}
