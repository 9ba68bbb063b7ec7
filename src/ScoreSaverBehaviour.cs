/*
 * Stores and reads the high and total scores as integers in Unity's PlayerPrefs under fixed keys.
 * A key that has never been written reads as 0, and resetting writes 0 to the high score.
 */
using UnityEngine;

public class ScoreSaverBehaviour : MonoBehaviour, IO.IScoreStorage
{
	public void SaveHighScore(int highScore)
	{
		PlayerPrefs.SetInt("HighScore", highScore);
	}

	public void SaveTotalScore(int totalScore)
	{
		PlayerPrefs.SetInt("TotalScore", totalScore);
	}

	public int GetTotalScore()
	{
		int totalScore = PlayerPrefs.GetInt("TotalScore", 0);

		return totalScore;
	}

	public int GetHighScore()
	{
		int val = PlayerPrefs.GetInt("HighScore", 0);

		return val;
	}

	public void ResetHighScore()
	{
		PlayerPrefs.SetInt("HighScore", 0);
	}
}
