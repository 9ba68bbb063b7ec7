/*
 * When run, sets the summary labels' text to the serialized string, which keeps its default unless
 * changed in the inspector.
 */
using UnityEngine;

public class UpdateSummaryLabelRunnableBehaviour : AbstractRunnableBehaviour {

    [SerializeField]
    private UpdateSummaryLabelsBehaviour _labels;

    [SerializeField]
    private string _labelText = "SUPER SPIN TRICK!";

    public override void Run ()
    {
        this._labels.SetSummaryLabelText(this._labelText);
    }
}
