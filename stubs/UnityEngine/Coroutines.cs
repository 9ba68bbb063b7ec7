// Stand-in for the Unity engine: coroutines and what they can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	/// Resumes at the end of the frame, after LateUpdate.
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// A level load; done at the end of the frame it was asked in.
	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;

		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : 0f; } }
	}

	/// A coroutine that yields this waits while keepWaiting is true, checked once a frame.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	/// A running routine. A yielded IEnumerator runs inside it as a nested routine.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly string _methodName;
		internal bool _done;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		int _frame;
		float _until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			_owner = owner;
			_methodName = methodName;
			_stack.Push(routine);
		}

		/// Whether what it waits on is over: a frame has passed (null), the time (WaitForSeconds),
		/// the level load (AsyncOperation), the other routine (Coroutine); WaitForEndOfFrame only at the end of the frame.
		internal bool Ready(bool endOfFrame)
		{
			if (_wait is WaitForEndOfFrame)
				return endOfFrame && Time.frameCount >= _frame;
			if (endOfFrame || Time.frameCount <= _frame)
				return false;
			if (_wait is WaitForSeconds)
				return Time.time >= _until;
			if (_wait is AsyncOperation op)
				return op.isDone;
			if (_wait is Coroutine other)
				return other._done;
			return true;
		}

		/// Runs the routine to its next yield. An exception is logged and ends the routine.
		internal void Step()
		{
			while (_stack.Count > 0 && !_done)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					more = false;
					_stack.Clear();
				}
				if (_done)
					return;
				if (!more)
				{
					if (_stack.Count > 0)
						_stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested && !ReferenceEquals(nested, top))
				{
					_stack.Push(nested);
					continue;
				}
				_wait = current;
				_frame = Time.frameCount + (current is WaitForEndOfFrame && Loop.InEndOfFrame ? 1 : 0);
				if (current is WaitForSeconds w)
					_until = Time.time + w._seconds;
				return;
			}
			Stop();
		}

		internal void Stop()
		{
			_done = true;
			Loop.Routines.Remove(this);
		}
	}
}
