/*
 * Adds show count to a ShowByShowCountBehaviour while a touch is held on any listed drag area, and
 * removes the same amount when that touch ends. Start and end use equal and opposite amounts, so
 * drags on several areas stack and only balance out once all of them have ended.
 */
using UnityEngine;

namespace Behaviours
{
	public class SetShowCountWhileDraggingBehaviour : MonoBehaviour 
	{
		#region Fields
		
		//Editor exposed
		[SerializeField] DragTouchBehaviour[] _dragAreas;
		[SerializeField] ShowByShowCountBehaviour _showByShowCount;
		[SerializeField, Tooltip("This is the amount of show count to add to the ShowByShowCountBehaviour. A negative value will remove show count.")] 
		int _showCount = 1;
		#endregion
		
		#region First call
		void Awake()
		{
			foreach(var drag in _dragAreas)
			{
				if(drag != null)
				{
					drag.TouchStarted += HandleTouchStarted;
					drag.TouchEnded += HandleTouchEnded;
				}
			}
		}
		#endregion
		
		#region Unsuibscription
		
		void OnDestroy()
		{
			foreach(var drag in _dragAreas)
			{
				if(drag != null)
				{
					drag.TouchStarted -= HandleTouchStarted;
					drag.TouchEnded -= HandleTouchEnded;
				}
			}
		}
		
		#endregion
		
		#region Event handlers
		
		void HandleTouchStarted (object sender, PositionEventArgs e)
		{
			_showByShowCount.IncrementShowCount(_showCount);
		}
		
		void HandleTouchEnded (object sender, PositionEventArgs e)
		{ 
			// Negating keeps the total balanced. For example, with _showCount -1 and an initial
			// count of 1, a touch drops the count to 0 and hides the object, and release restores
			// it to 1.
			_showByShowCount.IncrementShowCount(-_showCount);
		}
		
		#endregion
	}
}
