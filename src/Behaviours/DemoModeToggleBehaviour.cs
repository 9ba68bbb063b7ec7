/*
 * Keeps two objects in opposite active states: a click flips both. Awake, and each printed message
 * from the orbBasic reporter, reset them to the off state, with the on object hidden and the off
 * object shown.
 */
using System;
using UnityEngine;

namespace Behaviours
{
	public class DemoModeToggleBehaviour : MonoBehaviour
	{
		[SerializeField]
		private GameObject _onStateObject;
		[SerializeField]
		private GameObject _offStateObject;
		[SerializeField]
		private ExecuteOrbBasicProgramOnEnableBehaviour _orbBasicReporter;

		private void Awake ()
		{
			SetDefaultToggleState ();
			_orbBasicReporter.OrbBasicProgramPrintedMessage += HandleOrbBasicProgramPrintedMessage;
		}

		private void SetDefaultToggleState ()
		{
			_onStateObject.SetActive (false);
			_offStateObject.SetActive (true);
		}

		private void HandleOrbBasicProgramPrintedMessage (object sender, EventArgs e)
		{
			SetDefaultToggleState ();
		}

		private void OnClick ()
		{
			// Both objects start out opposite after Awake, so flipping each one keeps them
			// opposite.
			_onStateObject.SetActive (!_onStateObject.activeSelf);
			_offStateObject.SetActive (!_offStateObject.activeSelf);
		}

		private void OnDestroy ()
		{
			if (_orbBasicReporter != null)
			{
				_orbBasicReporter.OrbBasicProgramPrintedMessage -= HandleOrbBasicProgramPrintedMessage;
			}
		}
	}
}
