// Stand-in for the Unity engine: Resources (assets the host registers), TextAsset and the Profiler.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		/// The asset registered under this path if it is of the type, else null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			return _assets.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		/// Nothing is held in memory apart from the object itself, so there is nothing to free.
		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _done = true }; }

		/// Every object of the type, loaded or not, active or not, prefabs and assets included.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Loop.Objects)
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go._components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			Loop.Assets.RemoveAll(w => !w.TryGetTarget(out Object a) || a._destroyed);
			foreach (WeakReference<Object> w in Loop.Assets)
				if (w.TryGetTarget(out Object a) && type.IsInstanceOfType(a))
					found.Add(a);
			Array result = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), result, found.Count);
			return (Object[])result;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text); }

		/// The host's way to make a binary asset.
		public TextAsset(byte[] bytes) { _bytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public byte[] bytes { get { return _bytes; } }
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		/// No native memory here: the stand-in's objects take none.
		public static int GetRuntimeMemorySize(Object o) { return 0; }
	}
}
