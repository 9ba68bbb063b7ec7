/*
 * Plays a sound each time the assigned label behaviour reveals a piece of its string. Every
 * intermediate part gets the stamp clip and the final part gets the horn clip. Awake subscribes to
 * the part-shown event, and OnDestroy unsubscribes and stops the last source started.
 */
using UnityEngine;

namespace Behaviours {
  public class DarksideTakeoverSoundsBehaviour : MonoBehaviour {

    #region Editor Preferences
    [SerializeField]
    private UpdateLabelWithStringPartAfterDelayBehaviour _stringPartBehaviour;

    [SerializeField]
    private AudioClip _wordStampSound;

    [SerializeField]
    private AudioClip _darksideHorn;
    #endregion

    private SoundPlayer _soundPlayer;

    /// <summary>
    /// Only the most recent source is kept, because each play overwrites the previous one.
    /// </summary>
    private AudioSource _source;

    #region MonoBehaviour

    private void Awake() {
      _soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;
      _stringPartBehaviour.StringPartShown += HandleStringPartShown;
    }

    private void HandleStringPartShown(object sender, StringPartEventArgs e) {
      if(!e.IfFinalPart) {
        _source = _soundPlayer.PlaySoundNewSource(_wordStampSound, 1.0f, 1.0f, false);
      } else {
        _source = _soundPlayer.PlaySoundNewSource(_darksideHorn, 1.0f, 1.0f, false);
      }
    }

    private void OnDestroy() {
      if(_source != null) {
        _source.Stop();
      }

      if(_stringPartBehaviour != null) {
        _stringPartBehaviour.StringPartShown -= HandleStringPartShown;
      }
    }
    #endregion
  }
}
