/*
 * Reveals a dash-separated string on a label one piece at a time. Start launches a coroutine that
 * waits the initial delay, splits the string, and then starts a second coroutine. Every
 * _delayBetweenUpdates seconds, that second coroutine raises StringPartShown and writes the next
 * part to the label. The event says whether the part is the last one, which lets listeners react
 * differently to the ending.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Behaviours {

  [Serializable]
  public sealed class StringPartEventArgs : EventArgs {
    // whether the shown part is the last parts
    public bool IfFinalPart { get; set; }
  }

  public class UpdateLabelWithStringPartAfterDelayBehaviour : MonoBehaviour {

    public event EventHandler<StringPartEventArgs> StringPartShown;

    [SerializeField]
    private string _stringToParse;

    [SerializeField]
    private UILabel _labelToUpdate;

    [SerializeField]
    private float _initialDelay = 5.0f;

    [SerializeField]
    private float _delayBetweenUpdates = 0.5f;

    private string[] _stringParts;

    /// <summary>
    /// Index of the next part to show. Once every part has been shown it runs past the end, which
    /// ends the loop.
    /// </summary>
    private int _partIndex;

    private Coroutine _updateCoroutine;

    #region MonoBehaviour

    private void Start() {
      _updateCoroutine = StartCoroutine(BeginWithDelay());
    }

    private IEnumerator BeginWithDelay() {
      yield return new WaitForSeconds(_initialDelay);

      // turning the string into an array `split` by '-'.
      // e.g. "One-Two-Three" becomes [One] [Two] [Three]
      _stringParts = _stringToParse.Split(new char[] {'-'}, StringSplitOptions.RemoveEmptyEntries);

      // RemoveEmptyEntries drops the pieces left by doubled or edge dashes, so "-A--B-" gives [A]
      // [B]. A string made only of dashes leaves no parts and throws.
      if(_stringParts.Length > 0) {
        _updateCoroutine = null;
        _updateCoroutine = StartCoroutine(UpdateLabelAfterDelay());
      } else {
        throw new System.InvalidOperationException("String is empty");
      }
    }

    private IEnumerator UpdateLabelAfterDelay() {

      while(_partIndex < _stringParts.Length) {
        yield return new WaitForSeconds(_delayBetweenUpdates);

        // With three parts, isFinal is true only when the index is 2.
        bool isFinal = _partIndex == _stringParts.Length - 1;
        // The event fires before the label text changes, so listeners react as each new part
        // appears.
        SendStringPartsShownEvent(isFinal);
        _labelToUpdate.text = _stringParts[_partIndex].Replace("-", string.Empty);
        _partIndex++;
      }
    }

    private void SendStringPartsShownEvent(bool isFinal) {
      if(StringPartShown != null) {
        StringPartShown(this, new StringPartEventArgs { IfFinalPart = isFinal });
      }
    }

    private void OnDestroy() {
      if(_updateCoroutine != null) {
        StopCoroutine(_updateCoroutine);
      }

      _partIndex = 0;
    }
    #endregion
  }
}
