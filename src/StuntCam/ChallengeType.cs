/*
 * Stunt camera challenge kinds, with Default as the zero value.
 */
namespace StuntCam
{
	public enum ChallengeType
	{
		Default,
        Jump,
        Prop,
        Trick,
        Drift
    }
}
