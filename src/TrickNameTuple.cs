using UnityEngine;

using Tricks;

/**
 * This stores a Name and its correlated Category. It is needed because
 * we need to bind a category to a name and UnityEditor will not
 * handle dictionaries in an editor
 */
[System.Serializable]
public class TrickNameTuple 
{
	public TrickCategory _category;
	public string _name;
}
