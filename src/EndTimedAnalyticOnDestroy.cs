/*
 * Ends the named timed analytics event when this object is destroyed.
 */
using UnityEngine;

public class EndTimedAnalyticOnDestroy : MonoBehaviour {

	void OnDestroy() {
        AnalyticsControl.Instance.EndTimedEvent(m_identifier);
	}

    [SerializeField]
    private string m_identifier;
}
