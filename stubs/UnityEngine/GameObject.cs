// Stand-in for the Unity engine: GameObject, holding a Transform and components, with activation and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		readonly Transform _transform;
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _keepOnLoad;
		internal bool _isPrefab;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			_name = name;
			_transform = new Transform();
			Attach(_transform);
			Loop.Objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _activeSelf; } }

		/// Active itself and all its parents, and part of the scene (not a prefab).
		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return _activeSelf && ((object)parent == null ? !_isPrefab : parent.gameObject.activeInHierarchy);
			}
		}

		/// Cascades OnEnable/OnDisable through the hierarchy; deactivating stops the coroutines of its behaviours.
		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			Loop.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		/// Adds the [RequireComponent] types first; Awake and OnEnable run at once if the object is active.
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Loop.Refresh(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
		}

		/// The first component that is a T (subclasses too), or null.
		public T GetComponent<T>()
		{
			foreach (Component c in _components)
				if (c is T t && !c._destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
				if (type.IsInstanceOfType(c) && !c._destroyed)
					return c;
			return null;
		}

		/// The first active object with this name in the scene.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Loop.Objects.ToArray())
				if (!go._destroyed && go.activeInHierarchy && go._name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Loop.Objects.ToArray())
				if (!go._destroyed && go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}

		public void SendMessage(string methodName) { Send(methodName, new object[0], SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		/// Calls the method of that name (any access level) on every MonoBehaviour of this object, with the value
		/// when it takes one parameter or without it when it takes none. Inactive objects get no messages.
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, new[] { value }, options); }

		void Send(string methodName, object[] args, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour && !c._destroyed)
					received |= Messages.Send(c, methodName, args);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
