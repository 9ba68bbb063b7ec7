/*
 * Steps through a fixed sequence of dialogue stages each time SelectText is called. Each step
 * shows one randomly picked line from the current stage, with the typed name filled in. Each call
 * before the end plays the submission tweens and moves to the next stage. The call after the last
 * stage plays the optional completion tweens and after-effect animation and raises NamingComplete
 * instead. Starting to type into the name field clears the dialogue label; Awake subscribes to the
 * field and OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours
{
	public class DarksideNameDialogueBehaviour : MonoBehaviour, INamingCompleteReporter
	{
		public event EventHandler<EventArgs> NamingComplete;
		
		[SerializeField]
		private UILabel _activeDialogueLabel;
		[SerializeField]
		private List<DarksideDialog> _dialogues;
		[SerializeField]
		private UIInput _nameInputField;
		[SerializeField]
		private UITweener [] _tweensToPlayOnSubmission;
		
		[SerializeField]
		private UITweener [] _optionalTweensToPlayUponCompletion;
		
		[SerializeField]
		private AfterEffectAnimation _optionalAfterEffectAnimationToPlay;
		
		/// <summary>
		/// Stage count cached in Awake; stages added to the list later are not counted.
		/// </summary>
		private int _dialogueCount;
		/// <summary>
		/// Index of the next stage to show. It rises from 0 to _dialogueCount and is never reset,
		/// so every call after completion takes the completion branch again and raises the event
		/// again.
		/// </summary>
		private int _currentDialogueIndex;
		
		void Awake()
		{
			_dialogueCount = _dialogues.Count;
			_nameInputField.InputStarted += HandleInputStarted;
		}
		
		public void SelectText()
		{
			if(_currentDialogueIndex >= _dialogueCount)
			{
				PlayCompletionAnimations();
				
				if(NamingComplete != null)
				{
					NamingComplete(this, EventArgs.Empty);
				}
				return;
			}
			
			PlaySubmissionAnimations();
			
			// The option is picked before the index advances, so this call and SetLabelText read
			// the same stage.
			int dialogOptionIndex = GetNextDialogueIndex();
			SetLabelText(dialogOptionIndex);
			
			_currentDialogueIndex ++;
		}
		
		private void PlaySubmissionAnimations()
		{
			if(_tweensToPlayOnSubmission != null)
			{
				for(int i = 0; i < _tweensToPlayOnSubmission.Length; i++)
				{
					// Rewinding first lets each tween replay from its start on every submission.
					_tweensToPlayOnSubmission[i].ResetToBeginning();
					_tweensToPlayOnSubmission[i].PlayForward();
				}
			}
		}
		
		private void PlayCompletionAnimations()
		{
			if(_optionalTweensToPlayUponCompletion != null)
			{
				for(int i = 0; i < _optionalTweensToPlayUponCompletion.Length; i++)
				{
					_optionalTweensToPlayUponCompletion[i].ResetToBeginning();
					_optionalTweensToPlayUponCompletion[i].PlayForward();
				}
			}
			// Unity's object truth test, false when the field is unassigned or the object
			// destroyed.
			if(_optionalAfterEffectAnimationToPlay)
			{
				_optionalAfterEffectAnimationToPlay.Play();
			}
		}
		
		private int GetNextDialogueIndex()
		{
			// A new time-seeded Random is built on every call.
			System.Random rand = new System.Random();
			int dialogueOptionsCount = _dialogues[_currentDialogueIndex].DialogOptions.Count;
			
			// The upper bound is exclusive, so with 3 options the result is 0, 1 or 2.
			return rand.Next(0, dialogueOptionsCount);
		}
		
		private void SetLabelText(int dialogOptionIndex)
		{
			string dialog = _dialogues[_currentDialogueIndex].DialogOptions[dialogOptionIndex];
			
			// Each option is a format string whose {0} is replaced by the name field's text; "Hi
			// {0}" with input "Zed" becomes "Hi Zed".
			_activeDialogueLabel.text = string.Format(dialog, _nameInputField.value);
		}
		
		/// <summary>
		/// Clearing the label when typing begins keeps the previous line from showing while a new
		/// name is entered.
		/// </summary>
		private void HandleInputStarted (object sender, EventArgs e)
		{
			_activeDialogueLabel.text = string.Empty;
		}
		
		void OnDestroy()
		{
			if(_nameInputField != null)
			{
				_nameInputField.InputStarted -= HandleInputStarted;
			}
		}
	}
}
