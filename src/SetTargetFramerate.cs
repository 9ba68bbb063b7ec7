/*
 * In Start, applies the serialized target frame rate and vSync count once. In Unity, -1 asks for
 * the platform's default frame rate, and a nonzero vSync count makes the target frame rate
 * ignored.
 */
using UnityEngine;

public class SetTargetFramerate : MonoBehaviour 
{
    [SerializeField]
    private int m_vSyncCount;
    [SerializeField]
    private int m_targetFramerate = -1;
	
	void Start () 
    {
        Application.targetFrameRate = m_targetFramerate;
        QualitySettings.vSyncCount = m_vSyncCount;
	}
}
