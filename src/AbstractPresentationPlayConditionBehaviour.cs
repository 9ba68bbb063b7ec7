using System;
using UnityEngine;

/// <summary>
/// A condition for playing a presentation. Subclasses set IsMet, and raise PlayConditionMet when the
/// condition becomes met; one used only as a precondition just sets IsMet.
/// </summary>
public abstract class AbstractPresentationPlayConditionBehaviour : MonoBehaviour {

	public event EventHandler<EventArgs> PlayConditionMet;

	public bool IsMet { get; protected set; }

	/// <summary>
	/// Evaluates the condition on every call, so a condition computed on demand is fresh.
	/// </summary>
	public bool IsConditionMet () {
		OnEvaluateCondition ();
		return IsMet;
	}

	public abstract void ResetState ();

	protected virtual void OnEvaluateCondition () {
	}

	protected void OnPlayConditionMet (EventArgs e) {
		if (PlayConditionMet != null) {
			PlayConditionMet (this, e);
		}
	}
}
