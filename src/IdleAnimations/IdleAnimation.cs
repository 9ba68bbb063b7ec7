/*
 * Serializable bundle of a macro text asset, a Macro and an audio clip for one idle animation.
 */
using UnityEngine;
using SpheroUnityPlugin.Internal.Macros;
namespace IdleAnimations
{
    [System.Serializable]
    public struct IdleAnimation
    {
        public TextAsset MacroTextAsset;
        public Macro Macro;
        public AudioClip Clip;
    }
}
