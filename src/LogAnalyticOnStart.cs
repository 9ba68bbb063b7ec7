/*
 * Logs the configured analytics event in Start, optionally as timed.
 */
using UnityEngine;

public class LogAnalyticOnStart : MonoBehaviour {

	void Start () {
        AnalyticsControl.Instance.Log(m_identifier, m_timed);
	}

    [SerializeField]
    private string m_identifier;

    [SerializeField]
    private bool m_timed;
}
