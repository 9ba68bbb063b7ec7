/*
 * Keeps a label showing the collector's score, using the label's own starting text as a format
 * string. Each score change is mirrored into a static LastGameScore, which Awake resets to zero.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
public class ScoreLabel : MonoBehaviour
{
    [SerializeField]
    private Collector m_collector = null;
    private UILabel m_label = null;
    private string m_baseText = null;
	private static int s_lastScore = 0;

	public static int LastGameScore { get { return s_lastScore; } }

    void Awake()
    {
		s_lastScore = 0;
        m_label = GetComponent<UILabel>();
    }

    void Start()
    {
		SetValue (m_collector.Score);
		m_collector.OnScoreChanged += HandleScoreChanged;
    }

    void OnDestroy()
    {
        if (m_collector != null)
        {
            m_collector.OnScoreChanged -= HandleScoreChanged;
        }
    }
		
    public void SetValue(params object[] objects) {
		if(string.IsNullOrEmpty (m_baseText)){
			// The template is captured once, before the first write overwrites it; "Score: {0}"
			// with 15 becomes "Score: 15".
			m_baseText = m_label.text;
		}

		m_label.text = string.Format (m_baseText, objects);
	}

    void HandleScoreChanged(int newScore)
    {
		s_lastScore = newScore;
        SetValue(newScore);
    }
}
