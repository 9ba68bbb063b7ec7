/*
 * Loads the scene named in the inspector when Run is called. The load is either blocking or
 * asynchronous, and the asynchronous load is driven by a coroutine on this component. Run rejects
 * a null or empty name by throwing InvalidLevelException before any load starts.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MainMenu.Behaviours
{
	public class LoadLevelRunnableBehaviour : AbstractRunnableBehaviour
	{
		#region Unity inspector variables

		[SerializeField]
		private string _levelToLoad;

		[SerializeField]
		private bool _loadAsync;

		#endregion

		#region Overrides / Event Handlers

		/// <summary>
		/// Runs the level loader.
		/// </summary>
		/// <exception cref="LoadLevelRunnableBehaviour.InvalidLevelException">No level name set</exception>
		public override void Run()
		{
			if (string.IsNullOrEmpty(_levelToLoad))
			{
				throw new InvalidLevelException();
			}

			if (_loadAsync)
			{
				StartCoroutine(LoadLevelAsync());
			}
			else
			{
				Application.LoadLevel(_levelToLoad);
			}
		}

		private IEnumerator LoadLevelAsync()
		{
			var async = Application.LoadLevelAsync(_levelToLoad);
			// Yielding the AsyncOperation suspends the coroutine until loading finishes; no work
			// follows it.
			yield return async;
		}

		#endregion

		#region Exceptions

		public class InvalidLevelException : Exception
		{
			public InvalidLevelException()
			{
			}
		}

		#endregion
	}
}
