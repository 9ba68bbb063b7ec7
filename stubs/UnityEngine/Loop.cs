// Stand-in for the Unity engine: the scene registry and frame loop (lifecycle messages, destroys, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Loop
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly List<WeakReference<Object>> Assets = new List<WeakReference<Object>>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly List<(string name, bool additive, AsyncOperation op)> _loads = new List<(string, bool, AsyncOperation)>();
		// While a scene is being built, Awake and OnEnable wait until the builder is done.
		static int _building;
		internal static bool InEndOfFrame;
		// Between OnApplicationPause(true) and OnApplicationPause(false) no frame runs; time still passes.
		internal static bool Paused;

		/// Brings the behaviours of go and its children in line with their active and enabled state:
		/// Awake once and OnEnable when they come alive, OnDisable when they stop (inactive objects lose their coroutines).
		internal static void Refresh(GameObject go)
		{
			if (_building > 0 || go._destroyed)
				return;
			foreach (Component c in go._components.ToArray())
			{
				if (!(c is Behaviour b) || b._destroyed)
					continue;
				if (go.activeInHierarchy && !b._awoken)
				{
					b._awoken = true;
					Messages.Send(b, "Awake");
				}
				if (go.activeInHierarchy && b._enabled && !b._live && !b._destroyed)
				{
					b._live = true;
					Messages.Send(b, "OnEnable");
				}
				else if ((!go.activeInHierarchy || !b._enabled) && b._live)
				{
					b._live = false;
					Messages.Send(b, "OnDisable");
				}
				if (!go.activeInHierarchy)
					StopRoutines(b, null);
			}
			foreach (Transform child in go.transform)
				Refresh(child.gameObject);
		}

		internal static void StopRoutines(Behaviour owner, string methodName)
		{
			foreach (Coroutine r in Routines.ToArray())
				if (ReferenceEquals(r._owner, owner) && (methodName == null || r._methodName == methodName))
					r.Stop();
		}

		/// Every behaviour whose OnEnable has run, in scene order.
		static List<Behaviour> Live()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in Objects.ToArray())
				foreach (Component c in go._components)
					if (c is Behaviour b && b._live && !b._destroyed)
						live.Add(b);
			return live;
		}

		/// Start to the live behaviours that have not started; the other frame messages to those that have.
		static void Tick(string message)
		{
			foreach (Behaviour b in Live())
				if (b._live && !b._destroyed && b._started != (message == "Start"))
				{
					b._started = true;
					Messages.Send(b, message);
				}
		}

		/// An application event to every live behaviour.
		internal static void Broadcast(string message, params object[] args)
		{
			foreach (Behaviour b in Live())
				if (b._live && !b._destroyed)
					Messages.Send(b, message, args);
		}

		internal static void RunFrame(float deltaSeconds)
		{
			Time.time += deltaSeconds;
			Time.fixedTime = Time.time;
			if (Paused)
				return;
			Time.frameCount++;
			Time.deltaTime = deltaSeconds;
			Tick("Start");
			Tick("FixedUpdate");
			Tick("Update");
			StepRoutines(false);
			Physics2DStep.Run();
			Tick("LateUpdate");
			InEndOfFrame = true;
			StepRoutines(true);
			InEndOfFrame = false;
			EndOfFrame();
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Coroutine r in Routines.ToArray())
				if (!r._done && r.Ready(endOfFrame))
					r.Step();
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj._destroyed)
				return;
			if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (!_toDestroy.Contains(obj))
				_toDestroy.Add(obj);
		}

		/// Destroys what Destroy asked for, then does the level loads asked for.
		static void EndOfFrame()
		{
			Object[] dead = _toDestroy.ToArray();
			_toDestroy.Clear();
			foreach (Object obj in dead)
				DestroyNow(obj);
			var loads = _loads.ToArray();
			_loads.Clear();
			foreach (var load in loads)
				LoadNow(load.name, load.additive, load.op);
		}

		/// OnDisable then OnDestroy for the object (for a GameObject, its whole hierarchy), then it reads as null.
		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
				return;
			List<Component> parts = new List<Component>();
			List<GameObject> gos = new List<GameObject>();
			if (obj is GameObject go)
				Collect(go, gos, parts);
			else if (obj is Component c)
				parts.Add(c);
			foreach (Component c in parts)
				if (c is Behaviour b && b._live)
				{
					b._live = false;
					Messages.Send(b, "OnDisable");
				}
			foreach (Component c in parts)
				if (c is Behaviour b && b._awoken)
					Messages.Send(b, "OnDestroy");
			foreach (Component c in parts)
			{
				c._destroyed = true;
				if (!(obj is GameObject))
					c._gameObject._components.Remove(c);
				if (c is Behaviour b)
					StopRoutines(b, null);
			}
			foreach (GameObject g in gos)
			{
				g._destroyed = true;
				Objects.Remove(g);
			}
			if (obj is GameObject root && (object)root.transform._parent != null)
				root.transform._parent._children.Remove(root.transform);
			obj._destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> gos, List<Component> parts)
		{
			gos.Add(go);
			parts.AddRange(go._components);
			foreach (Transform child in go.transform)
				Collect(child.gameObject, gos, parts);
		}

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			_loads.Add((name, additive, op));
			return op;
		}

		/// Destroys the roots not kept by DontDestroyOnLoad (unless additive), then builds the scene.
		internal static void LoadNow(string name, bool additive, AsyncOperation op)
		{
			Action builder;
			if (!Scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: no scene builder registered.");
				return;
			}
			if (!additive)
				foreach (GameObject go in Objects.ToArray())
					if ((object)go.transform._parent == null && !go._keepOnLoad && !go._isPrefab)
						DestroyNow(go);
			Build(builder);
			if (op != null)
				op._done = true;
		}

		/// Runs a builder with Awake and OnEnable held back, then wakes everything it made.
		internal static void Build(Action builder)
		{
			_building++;
			try
			{
				builder();
			}
			finally
			{
				_building--;
			}
			foreach (GameObject go in Objects.ToArray())
				if ((object)go.transform._parent == null)
					Refresh(go);
		}

		internal static void DestroyAll()
		{
			foreach (GameObject go in Objects.ToArray())
				if ((object)go.transform._parent == null)
					DestroyNow(go);
		}

		internal static void Reset()
		{
			DestroyAll();
			// Whatever the OnDestroy handlers made is dropped as well.
			foreach (GameObject go in Objects)
			{
				go._destroyed = true;
				foreach (Component c in go._components)
					c._destroyed = true;
			}
			Objects.Clear();
			Routines.Clear();
			Scenes.Clear();
			Assets.Clear();
			_toDestroy.Clear();
			_loads.Clear();
			_building = 0;
			Paused = false;
		}
	}

	/// Finds engine messages by name on the runtime type, any access level, the most derived one first.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			MethodInfo found;
			if (_cache.TryGetValue((type, name, argCount), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
			if (found == null && argCount == 1)
				found = Find(type, name, 0);
			_cache[(type, name, argCount)] = found;
			return found;
		}

		/// Calls the message if the object has it (an IEnumerator result runs as a coroutine); true if it had one.
		/// An exception in the receiver is logged, as the engine does, and the game goes on.
		internal static bool Send(Component target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine && target is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}
	}
}
