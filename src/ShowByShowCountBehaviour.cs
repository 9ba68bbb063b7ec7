/*
 * Shows or hides a target GameObject from an integer counter: the target is active only while the
 * count is above zero. The count is seeded from the inspector value in Awake and first applied in
 * Start. Every change through the increment, decrement or set methods, or the ++ and -- operators,
 * re-evaluates visibility at once.
 */
using UnityEngine;

public class ShowByShowCountBehaviour : MonoBehaviour
{
	#region Fields

	//Editor exposed
	[SerializeField]
	GameObject _objectToShow;
	[SerializeField]
	int _initialShowCount = 1;

	//Private variable
	int _showCount;
	#endregion
	
	#region Properties
	public int InitialShowCount
	{
		get{ return _initialShowCount;}
	}
	
	public int ShowCount
	{
		get{ return _showCount;}
	}
	#endregion
	

	#region First call
	
	void Awake ()
	{
		_showCount = _initialShowCount;
	}
	
	void Start ()
	{
		EvaluateShowCount();
	}
	
	#endregion
	

	
	#region Show count logic
	public void IncrementShowCount(int amount = 1)
	{
		_showCount += amount;
		EvaluateShowCount();
	}
	
	public void DecrementShowCount(int amount = 1)
	{
		_showCount -= amount;
		EvaluateShowCount();
	}
	
	void EvaluateShowCount()
	{
		// Counts at or below zero hide the target. For example, starting from 1, two decrements
		// give -1, and one increment after that still leaves it hidden at 0.
		_objectToShow.SetActive((_showCount > 0));
	}
	
	public void SetShowCount(int count)
	{
		_showCount = count;
		EvaluateShowCount();
	}
	#endregion
	
	#region Sugar Methods
	/// <summary>
	/// The operator changes and returns the same instance, so both x++ and ++x change the component
	/// itself.
	/// </summary>
	public static ShowByShowCountBehaviour operator ++(ShowByShowCountBehaviour behaviour)
	{
		behaviour.IncrementShowCount(1);
		return behaviour;
	}
	
	public static ShowByShowCountBehaviour operator --(ShowByShowCountBehaviour behaviour)
	{
		behaviour.DecrementShowCount(1);
		return behaviour;
	}
	#endregion
}
