// Stand-in for the resource debugging helper: lists the engine's loaded and active objects as text.
using System.Text;
using UnityEngine;

public static class ResourceDebugging
{
	public enum ResourceTypeFlag
	{
		All
	}

	public static string GetLoadedResources(ResourceTypeFlag types, bool showMemoryUsage)
	{
		var text = new StringBuilder("Loaded resources:\n");
		foreach (Object resource in Resources.FindObjectsOfTypeAll(typeof(Object)))
		{
			text.Append(resource.GetType().Name).Append(' ').Append(resource.name);
			if (showMemoryUsage)
				text.Append(' ').Append(UnityEngine.Profiling.Profiler.GetRuntimeMemorySize(resource)).Append(" bytes");
			text.Append('\n');
		}
		return text.ToString();
	}

	public static string GetActiveResources(ResourceTypeFlag types)
	{
		var text = new StringBuilder("Active resources:\n");
		foreach (Object resource in Object.FindObjectsOfType(typeof(Object)))
			text.Append(resource.GetType().Name).Append(' ').Append(resource.name).Append('\n');
		return text.ToString();
	}
}
