/*
 * Holds the inspector-set words used to name tricks: base names per trick category, count and
 * height adjective lists, modifier words, and names for stall, drift and over-limit spins. The
 * scalar properties read and write the fields directly. BaseTrickNames, CountAdjectives and
 * HeightAdjectives build fresh collections on every read, so editing what they return leaves the
 * component unchanged.
 */
using Tricks;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrickNamesBehaviour : MonoBehaviour 
{
	[SerializeField] string _exceededMaxSpinTrickName;
	/// <summary>
	/// Spins whose whole-half-turn total reaches this many degrees take the over-limit name instead
	/// of a number.
	/// </summary>
	[SerializeField] int _maxSpinDegrees;
	[SerializeField] TrickNameTuple[] _baseTrickNames;
	/// <summary>
	/// Indexed by tumble count minus one; counts past the end use the last entry.
	/// </summary>
	[SerializeField] string[] _countAdjectives;
	/// <summary>
	/// Indexed by tens of a value derived from air time; indices past the end use the last entry.
	/// </summary>
	[SerializeField] string[] _heightAdjectives;
	[SerializeField] string _aerialTrickModifierName = "Flying";
	[SerializeField] string _stallTrickName = "Power Plant";
	[SerializeField] string _switchModifierName = "Switch";
	[SerializeField] string _invertModifierName = "Invert";
	[SerializeField] string _driftTrickName = "Drift";
	[SerializeField] string _bothModifierName = "Twisted";
	
	public string AerialModifierName
	{
		get
		{
			return _aerialTrickModifierName;
		}
		set
		{
			_aerialTrickModifierName = value;
		}
	}
	
	public string StallTrickName
	{
		get
		{
			return _stallTrickName;
		}
		set
		{
			_stallTrickName = value;
		}
	}
	
	public string SwitchModifierName
	{
		get
		{
			return _switchModifierName;
		}
		set
		{
			_switchModifierName = value;
		}
	}
	
	public string InvertModifierName
	{
		get
		{
			return _invertModifierName;
		}
		set
		{
			_invertModifierName = value;
		}
	}
	
	public string DriftTrickName
	{
		get
		{
			return _driftTrickName;
		}
		set
		{
			_driftTrickName = value;
		}
	}
	
	public string BothModifierName
	{
		get
		{
			return _bothModifierName;
		}
		set
		{
			_bothModifierName = value;
		}
	}
	
	public string MaxSpinTrickName
	{
		get
		{
			return _exceededMaxSpinTrickName;
		}
		set
		{
			_exceededMaxSpinTrickName = value;
		}
	}
	
	public int MaxSpinDegrees
	{
		get
		{
			return _maxSpinDegrees;
		}
		set
		{
			_maxSpinDegrees = value;
		}
	}
	
	public Dictionary<TrickCategory, string> BaseTrickNames
	{
		get 
		{
			// Dictionary.Add throws if two tuples share a category.
			var dict = new Dictionary<TrickCategory, string>();
			foreach(var tuple in _baseTrickNames)
			{
				dict.Add(tuple._category, tuple._name);
			}
			return dict;
		}
	}
	
	public List<string> CountAdjectives
	{
		get
		{
			return _countAdjectives.ToList();
		}
	}
	
	public List<string> HeightAdjectives
	{
		get
		{
			return _heightAdjectives.ToList();
		}
	}
	
	private void Start ()
	{
	}
}
