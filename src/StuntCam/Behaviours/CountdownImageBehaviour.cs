/*
 * Shows a 3, 2, 1 countdown on screen from CameramanCountdownBehaviour's events. Each count from 3
 * down to 1 hides every digit sprite, then shows and tweens the matching one; any other count
 * hides them all. Start hides the sprites and rewinds the tweens, so nothing is visible until a
 * count arrives.
 */
using DataShare.Behaviours;
using UnityEngine;

namespace StuntCam.Behaviours
{
    public class CountdownImageBehaviour : MonoBehaviour
    {
        #region members

        [SerializeField]
        private CameramanCountdownBehaviour _countdown = null;

        [SerializeField]
        private UISprite _oneSprite = null;

        [SerializeField]
        private UITweener _oneTween = null;

        [SerializeField]
        private UISprite _twoSprite = null;

        [SerializeField]
        private UITweener _twoTween = null;

        [SerializeField]
        private UISprite _threeSprite = null;

        [SerializeField]
        private UITweener _threeTween = null;

        #endregion

        #region MonoBehaviour lifecycle

        private void Awake()
        {
            _countdown.CountdownChanged += HandleCountdownChanged;
        }

        private void Start()
        {
            DisableAllSprites();
            ResetTweens();
        }

        private void OnDestroy()
        {
            if(_countdown != null)
            {
                _countdown.CountdownChanged -= HandleCountdownChanged;
            }
        }

        #endregion

        #region sprite management

        private void HandleCountdownChanged (object sender, CameramanCountdownEventArgs e)
        {
            switch(e.CurrentCount)
            {
                case 3:
                {
                    // Tweens are rewound only here and in the default case, so each countdown that
                    // starts at 3 replays all three digit animations from the beginning.
                    ResetTweens();
                    DisableAllSprites();

                    _threeSprite.gameObject.SetActive(true);
                    _threeTween.PlayForward();
                }
                    break;
                case 2:
                {
                    // There is no rewind here: the tweens were reset when 3 arrived, so 2 plays
                    // from its start only if the countdown began at 3.
                    DisableAllSprites();

                    _twoSprite.gameObject.SetActive(true);
                    _twoTween.PlayForward();
                }
                    break;
                case 1:
                {
                    DisableAllSprites();

                    _oneSprite.gameObject.SetActive(true);
                    _oneTween.PlayForward();
                }
                    break;
                default:
                {
                    // Reached for 0 and for any count outside 1 to 3, which clears the display at
                    // the end of a countdown.
                    ResetTweens();
                    DisableAllSprites();
                }
                    break;
            }
        }

        private void ResetTweens ()
        {
            _oneTween.ResetToBeginning();
            _twoTween.ResetToBeginning();
            _threeTween.ResetToBeginning();
        }

        private void DisableAllSprites()
        {
            _oneSprite.gameObject.SetActive(false);
            _twoSprite.gameObject.SetActive(false);
            _threeSprite.gameObject.SetActive(false);
        }

        #endregion
    }
}
