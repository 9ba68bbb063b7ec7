/*
 * Plays audio cues around an aim gesture on the assigned aim behaviour. Start hooks the aim start
 * and end events, and OnDestroy unhooks them. On start, a one-shot clip plays and a separate
 * looping source is opened for the loop clip. On end, that loop source is stopped and removed, and
 * then the end clip plays. The loop source field is the only state the two handlers share.
 */
using UnityEngine;

public class AimSounds : MonoBehaviour {
  [SerializeField]
  AimOllieOneTouchBehaviour m_aimOllieBehavior = null;
  [SerializeField]
  AudioClip m_aimStartSound = null;
  [SerializeField]
  AudioClip m_aimLoopSound = null;
  [SerializeField]
  AudioClip m_aimEndSound = null;

  /// <summary>
  /// Holds the looping source created when aiming starts, so the end handler can stop and remove
  /// it. It is null while no loop is playing.
  /// </summary>
  private AudioSource m_loopSource = null;

  private SoundPlayer m_soundPlayer = null;

  #region MonoBehaviour
  // Use this for initialization
  void Start () {
    m_soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;
    if(m_aimOllieBehavior != null) {
      m_aimOllieBehavior.AimStarted += HandleAimStarted;
      m_aimOllieBehavior.AimEnded += HandleAimEnded;
    }
  }

  private void OnDestroy() {
    if (m_aimOllieBehavior != null) {
      m_aimOllieBehavior.AimStarted -= HandleAimStarted;
      m_aimOllieBehavior.AimEnded -= HandleAimEnded;
    }
  }
  #endregion

  #region Private methods
  private void HandleAimEnded(object sender, AimEventArgs e) {
    // The check lets an end event with no matching start pass safely. Clearing the field keeps a
    // second end event from touching the removed source.
    if (m_loopSource != null) {
      m_loopSource.Stop();
      DestroyObject(m_loopSource);
      m_loopSource = null;
    }

    if(m_soundPlayer != null && m_aimEndSound != null) {
      m_soundPlayer.PlaySound(m_aimEndSound);
    }
  }

  private void HandleAimStarted(object sender, AimEventArgs e) {
    if (m_soundPlayer != null && m_aimStartSound != null) {
      m_soundPlayer.PlaySound(m_aimStartSound);
    }

    if (m_soundPlayer != null && m_aimLoopSound != null) {
      // The loop gets its own source, apart from the one-shot path, so it can be stopped on its
      // own. Looping is switched on right after the source is returned.
      m_loopSource = m_soundPlayer.PlaySoundNewSource(m_aimLoopSound, 1.0f, 1.0f, false);
      m_loopSource.loop = true;
    }
  }
  #endregion
}
