/*
 * Meets the condition on the first click of the assigned button, detaching its handler so later
 * clicks are ignored; ResetState detaches then reattaches so exactly one handler is attached.
 */
using System;
using UnityEngine;

public class ClickedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

  [SerializeField]
  private SendEventOnClickBehaviour _clickBehaviour;

  void Awake () {
    _clickBehaviour.Clicked += HandleClicked;
  }

  void HandleClicked (object sender, EventArgs e) {
    _clickBehaviour.Clicked -= HandleClicked;
    IsMet = true;
    OnPlayConditionMet (EventArgs.Empty);
  }

  public override void ResetState () {
    _clickBehaviour.Clicked -= HandleClicked;
    _clickBehaviour.Clicked += HandleClicked;
    IsMet = false;
  }
}
