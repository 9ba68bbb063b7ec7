// Stand-in for the Unity engine: Component and Behaviour (the enabled flag with OnEnable/OnDisable).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _awoken;
		internal bool _started;
		// OnEnable has run and OnDisable not yet.
		internal bool _live;

		/// Gates Update; turning it on or off on an active object sends OnEnable or OnDisable.
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (!_destroyed)
					Loop.Refresh(_gameObject);
			}
		}
	}
}
