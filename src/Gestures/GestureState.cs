/*
 * Names the states a gesture can be in, from idle through held.
 */
namespace Gestures
{
	public enum GestureState
	{
		Idle,
		Evaluating,
		Swiped,	
		Started,
		EvaluatingHold,
		Holding,
		Held
	}
}
