/*
 * Exposes a serialized AfterEffectAnimation through a read-only property, so other code can reach
 * the animation assigned in the inspector.
 */
using StagePresentation;
using StagePresentation.Behaviours;
using UnityEngine;

namespace Behaviours
{
    public class AnimationTestBehaviour : MonoBehaviour
    {
        [SerializeField] private AfterEffectAnimation _animation;

        public AfterEffectAnimation Animation
        {
            get { return _animation; }
        }
    }
}
