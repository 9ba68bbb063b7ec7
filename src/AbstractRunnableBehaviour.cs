using UnityEngine;

/// <summary>
/// A behaviour that does one action when run; each subclass gives the action.
/// </summary>
public abstract class AbstractRunnableBehaviour : MonoBehaviour, Presentations.IRunnable {

	public abstract void Run ();
}
