/*
 * Holds a running score that collectables add to on 2D trigger contact; every change, including a
 * reset to zero, raises OnScoreChanged with the new total.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    public delegate void ScoreChangedDelegate(int newScore);

    public int Score { get; private set; }
    public event ScoreChangedDelegate OnScoreChanged;

    public void AddScore(int amount) {
        Score += amount;
        if (OnScoreChanged != null)
        {
            OnScoreChanged(Score);
        }
    }

    public void ResetScore() {
        Score = 0;
        if (OnScoreChanged != null)
        {
            OnScoreChanged(Score);
        }
    }

    /// <summary>
    /// Only colliders whose GameObject carries a Collectable are collected; other triggers are
    /// ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        Collectable collectable = other.GetComponent<Collectable>();
        if (collectable != null) {
            collectable.Collect(this);
        }
    }
}
