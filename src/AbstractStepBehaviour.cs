using System;
using UnityEngine;

/// <summary>
/// One step of a presentation. A subclass starts its work in OnStartStep and reports the end with
/// OnEnded, or OnCancelled to end the whole presentation.
/// </summary>
public abstract class AbstractStepBehaviour : MonoBehaviour {

	public event EventHandler<EventArgs> Ended;
	public event EventHandler<EventArgs> Cancelled;

	public void StartStep () {
		OnStartStep ();
	}

	protected abstract void OnStartStep ();

	protected void OnEnded (EventArgs e) {
		if (Ended != null) {
			Ended (this, e);
		}
	}

	protected void OnCancelled (EventArgs e) {
		if (Cancelled != null) {
			Cancelled (this, e);
		}
	}
}
