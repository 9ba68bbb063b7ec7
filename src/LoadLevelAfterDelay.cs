/*
 * Loads m_levelToLoad after m_delay seconds. OnDestroy stops the coroutine, so the load does not
 * happen if this object is destroyed first.
 */
using System.Collections;
using UnityEngine;

public class LoadLevelAfterDelay : MonoBehaviour
{
    [SerializeField]
    private string m_levelToLoad;
    [SerializeField]
    private float m_delay;

    private void Start()
    {
        StartCoroutine(LoadDelay());
    }

    private IEnumerator LoadDelay()
    {
        yield return new WaitForSeconds(m_delay);
        Application.LoadLevel(m_levelToLoad);
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
