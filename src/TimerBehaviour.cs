using System;
using StagePresentation;
using UnityEngine;

/// <summary>
/// Counts RemainingTime down each frame once started, and raises Finished once when it reaches zero.
/// </summary>
public class TimerBehaviour : MonoBehaviour, ITimer {

	private bool _running;

	public event EventHandler<EventArgs> Finished;

	public float RemainingTime { get; private set; }

	/// <summary>
	/// Starting again while running restarts the count from amountOfTime.
	/// </summary>
	public void StartTimer (float amountOfTime) {
		RemainingTime = amountOfTime;
		_running = true;
	}

	/// <summary>
	/// Stops the count without raising Finished.
	/// </summary>
	public void ResetTimer () {
		_running = false;
		RemainingTime = 0f;
	}

	void Update () {
		if (!_running) {
			return;
		}
		RemainingTime -= Time.deltaTime;
		if (RemainingTime <= 0f) {
			// Stopped before Finished is raised, so a handler may start the timer again.
			RemainingTime = 0f;
			_running = false;
			if (Finished != null) {
				Finished (this, EventArgs.Empty);
			}
		}
	}
}
