/*
 * Starts loading m_levelToLoad additively and asynchronously in Awake.
 */
using UnityEngine;

public class LoadLevelOnLoad : MonoBehaviour
{
    [SerializeField]
    private string m_levelToLoad;

    void Awake()
    {
        Application.LoadLevelAdditiveAsync(m_levelToLoad);
    }
}
