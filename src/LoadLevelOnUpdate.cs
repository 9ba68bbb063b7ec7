/*
 * Loads m_levelName in every Update while the name is not empty.
 */
using UnityEngine;

public class LoadLevelOnUpdate : MonoBehaviour
{
	[SerializeField]
	private string m_levelName;

	private void Update()
	{
		if(!string.IsNullOrEmpty(m_levelName))
			Application.LoadLevel(m_levelName);
	}
}
