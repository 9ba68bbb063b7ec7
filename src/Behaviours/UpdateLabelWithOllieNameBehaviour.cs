/*
 * Writes the name stored in settings to the assigned label, once in Start. It writes it again each
 * time the assigned stage presentation ends, so the label shows whatever settings hold at that
 * moment.
 */
using UnityEngine;


namespace Behaviours {

  public class UpdateLabelWithOllieNameBehaviour : MonoBehaviour {

    [SerializeField]
    private UILabel _label;

    [SerializeField]
    private StagePresentation.Behaviours.StageBehaviour _stage;

    private SettingsController _settingsControl;

    #region MonoBehaviour

    private void Awake() {
      _settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
      _stage.Ended += HandleEnded;
    }

    private void OnDestroy() {
      if(_stage != null ) {
        _stage.Ended -= HandleEnded;
      }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// The settings controller cached in Awake is read here, so this relies on Awake having run
    /// first.
    /// </summary>
    private void HandleEnded(object sender, StagePresentation.StageEndedEventArgs e) {
      _label.text = _settingsControl.OllieName;
    }
    #endregion

    private void Start() {
      _label.text = _settingsControl.OllieName;
    }
  }
}
