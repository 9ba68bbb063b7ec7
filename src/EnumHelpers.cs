using System;

public static class EnumHelpers
{
	/// <summary>
	/// Each value of T is equally likely.
	/// </summary>
	public static T GetRandomEnum<T>()
	{
		Array values = Enum.GetValues(typeof(T));
		return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
	}
}
