/*
 * One dialogue stage: a serializable list of alternative lines, one of which is shown.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DarksideDialog 
{
	public List<string> DialogOptions;
}
