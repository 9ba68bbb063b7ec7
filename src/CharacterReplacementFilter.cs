/*
 * Replaces each character of _charactersToReplace, in turn, with the whole _charactersToInsert
 * string; for example, replacing " ." with "_" turns "a b.c" into "a_b_c".
 */
using System;
using UnityEngine;

public class CharacterReplacementFilter : UserNameFilter
{
	[SerializeField]
	private string _charactersToReplace;
	[SerializeField]
	private string _charactersToInsert;

	public override string FilterString (string original)
	{
		foreach (char c in _charactersToReplace)
		{
			original = original.Replace (String.Empty + c, _charactersToInsert);
		}
		return original;
	}
}
