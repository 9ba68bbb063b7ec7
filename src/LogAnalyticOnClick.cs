/*
 * Logs an analytics event on click, turning index-paired serialized key and value lists into event
 * parameters.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class LogAnalyticOnClick : MonoBehaviour {

	void OnClick() {

		// Missing or unequal-length lists log the event without parameters instead.
		if(m_paramKeys != null && m_paramValues != null && m_paramKeys.Count == m_paramValues.Count) {

			Dictionary<string, string> parameters = new Dictionary<string, string>();

			for(int i = 0; i < m_paramKeys.Count; ++i) {
				// A repeated key makes Add throw, so nothing is logged.
				parameters.Add(m_paramKeys[i], m_paramValues[i]);
			}

            AnalyticsControl.Instance.Log(m_identifier, parameters);
		}
		else {
            AnalyticsControl.Instance.Log(m_identifier);
		}
	}

	[SerializeField]
	private string m_identifier;

	[SerializeField]
	private List<string> m_paramKeys;

	[SerializeField]
	private List<string> m_paramValues;

}
