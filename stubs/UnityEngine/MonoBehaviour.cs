// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts, with its coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// Runs the routine at once up to its first yield; it goes on from the frame loop. Not on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

		/// Starts the IEnumerator method of that name (any access level); StopCoroutine(name) stops it.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Start((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			Loop.Routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopCoroutine(string methodName) { Loop.StopRoutines(this, methodName); }

		public void StopAllCoroutines() { Loop.StopRoutines(this, null); }
	}
}
