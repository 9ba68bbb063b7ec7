// Stand-in for the Unity engine: Object, the base of engine objects, with Unity's fake null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string _name = "";
		internal bool _destroyed;

		public Object()
		{
			// Assets (clips, textures, text...) are tracked for Resources.FindObjectsOfTypeAll.
			if (!(this is GameObject) && !(this is Component))
				Loop.Assets.Add(new WeakReference<Object>(this));
		}

		/// For a component, the name of its GameObject.
		public string name
		{
			get { return this is Component c && (object)c._gameObject != null ? c._gameObject._name : _name; }
			set
			{
				if (this is Component c && (object)c._gameObject != null)
					c._gameObject._name = value;
				else
					_name = value;
			}
		}

		// A destroyed object compares equal to null.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x._destroyed, yNull = (object)y == null || y._destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// Destroyed at the end of the frame: OnDisable, then OnDestroy (children too).
		public static void Destroy(Object obj) { Loop.Destroy(obj); }

		public static void DestroyObject(Object obj) { Loop.Destroy(obj); }

		/// Keeps the object's root GameObject through Application.LoadLevel.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?._gameObject;
			if ((object)go != null)
				go.transform.Root.gameObject._keepOnLoad = true;
		}

		/// A copy of a GameObject's hierarchy (or of the hierarchy of a component, giving the copy's component).
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		/// The GameObjects, or components, of the given type (subclasses too) on active objects of the scene, prefabs not included.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Loop.Objects)
			{
				if (go._destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go._components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), result, found.Count);
			return (Object[])result;
		}
	
		/// Clones the hierarchy, constructing each component afresh and copying its serialized fields; references to
		/// objects inside the hierarchy point to their clones. The clone is a root named "X(Clone)" and wakes if active.
		static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?._gameObject;
			if ((object)source == null)
				return (Object)original.MemberwiseClone();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Loop.Build(() =>
			{
				copy = CopyObjects(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, (Component)pair.Value, map);
			});
			copy._name = source._name + "(Clone)";
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source._name) { layer = source.layer, tag = source.tag };
			go._activeSelf = source._activeSelf;
			Transform from = source.transform, to = go.transform;
			to._parent = parent;
			if ((object)parent != null)
				parent._children.Add(to);
			to._localPosition = from._localPosition;
			to._localRotation = from._localRotation;
			to._localScale = from._localScale;
			map[source] = go;
			map[from] = to;
			foreach (Component c in source._components)
			{
				if (c is Transform || c._destroyed)
					continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in from)
				CopyObjects(child.gameObject, to, map);
			return go;
		}

		/// Unity's serialized fields ([SerializeField] or public, not readonly, static or [NonSerialized]) of the
		/// game's classes; every field of the engine's own components.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof(Object).Assembly ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : Serialized(f))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Behaviour b)
				((Behaviour)to)._enabled = b._enabled;
		}

		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
				&& !f.IsDefined(typeof(NonSerializedAttribute), false) && SerializableType(f.FieldType);
		}

		/// Simple values, engine objects and values, [Serializable] classes of the game, and arrays and lists of those.
		static bool SerializableType(Type t)
		{
			if (t.IsArray)
				return SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly
				|| (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t));
		}

		/// Objects inside the clone are remapped; arrays, lists and [Serializable] classes and structs are copied, as Unity does.
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value != null && !(value is string) && !value.GetType().IsPrimitive && !value.GetType().IsEnum && SerializableType(value.GetType()) && value.GetType().Assembly != typeof(Object).Assembly)
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
