/*
 * Zeroes the chosen local position axes of this object each time the enclosing UITable
 * repositions, in edit mode as well. The table is found once in Start, and the handler is removed
 * in OnDestroy.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Custom/CenterOnReposition")]
public class CenterOnReposition : MonoBehaviour 
{
	void Start()
	{
		m_table = NGUITools.FindInParents<UITable>(gameObject);
		
		if (m_table != null)
		{
			m_table.onReposition += OnReposition;
		}
	}
	
	void OnDestroy()
	{
		if (m_table != null)
		{
			m_table.onReposition -= OnReposition;
		}
	}
	
	void OnReposition()
	{
		Vector3 position = transform.localPosition;
		
		// Each axis is tested as its own bit, so XY (3) zeroes x and y and leaves z alone.
		if ((m_axesToCenter & AxesToCenter.X) != 0)
		{
			position.x = 0.0f;	
		}
		
		if ((m_axesToCenter & AxesToCenter.Y) != 0)
		{
			position.y = 0.0f;	
		}
		
		if ((m_axesToCenter & AxesToCenter.Z) != 0)
		{
			position.z = 0.0f;	
		}
		
		transform.localPosition = position;
	}
	
	[SerializeField]
	private AxesToCenter m_axesToCenter = AxesToCenter.None;
	private UITable m_table = null;

	public enum AxesToCenter
	{
		None = 0,
		X = 1 << 0,
		Y = 1 << 1,
		Z = 1 << 2,
		XY = X | Y,
		XZ = X | Z,
		YZ = Y | Z,
		XYZ = X | Y | Z,
	}
}
