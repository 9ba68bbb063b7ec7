/*
 * Starts the driving minigame on Start and on any later StartGame call, resetting the transform
 * and score before starting collectable spawning.
 */
using UnityEngine;

public class DrivingMinigameStarterBehaviour : MonoBehaviour {
    [SerializeField]
    Vector2 _startingLocation;
    [SerializeField]
    private Transform _ollieTransform;
    [SerializeField]
    private CollectableSpawning _collectableSpawner;
    [SerializeField]
    private Collector _collector;
	void Start () {
        StartGame();
	}

    public void ResetGame()
    {
        _ollieTransform.localPosition = _startingLocation;
        _collector.ResetScore();
        Vector3 originalRot = _ollieTransform.localEulerAngles;
        // Clears only the z rotation, restoring the default heading while keeping x and y as they
        // were.
        originalRot.z = 0;
        _ollieTransform.localEulerAngles = originalRot;
    }

    public void StartGame()
    {
        ResetGame();
        _collectableSpawner.StartSpawning();
    }
}
