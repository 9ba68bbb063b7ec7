/*
 * Resets the high score through the serialized score saver when OnPress reports a press, ignoring
 * the release call.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ResetScoresOnTapBehaviour : MonoBehaviour 
{
    [SerializeField]
    private ScoreSaverBehaviour _scoreSaverBehaviour;
	
    public ResetScoresOnTapBehaviour()
	{

	}

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            _scoreSaverBehaviour.ResetHighScore();
        }
    }
}
