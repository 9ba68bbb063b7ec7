/*
 * Drives a naming dialogue where the player types a name and gets a localized response. A name
 * that matches an entry in the names list case-insensitively gets a positive response, and any
 * other name gets a negative one. Awake shuffles the key, phrase and name lists and wires up the
 * buttons and input. SetDialogueText is the public entry point for a submission. Counters for
 * retries and for positive and negative responses feed an analytics timed event, which starts in
 * Awake and ends when Accept is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SpheroUnityPlugin;

namespace Behaviours {
	public class InfiniteDarksideNamingBehaviour : MonoBehaviour, INamingCompleteReporter {
		
		[SerializeField] private UIInput _nameInputField;
		[SerializeField] private UILabel _responseDialogueLabel;
		[SerializeField] private UILabel _suggestionLabel;
	    [SerializeField] private LabelLocalizerBehavior _responseLocalizer;


	    [SerializeField] private List<string> _negativeResponses;
	    [SerializeField] private List<string> _negativeResponseKeys;
		
		[SerializeField] private List<string> _positiveResponses;
		[SerializeField] private List<string> _positiveResponseKeys;

	    [SerializeField] private List<string> _suggestionPhrases;
		[SerializeField] private List<string> _names;
		
		[SerializeField] private SendEventOnClickBehaviour _acceptButton;
		[SerializeField] private SendEventOnClickBehaviour _tryAgainButton;
		[SerializeField] private UITweener[] _tweensToPlayOnSubmission;
		[SerializeField] private UITweener[] _optionalTweensToPlayUponCompletion;
		[SerializeField] private AfterEffectAnimation _optionalAfterEffectAnimationToPlay;
		[SerializeField] private AudioClip[] _promptAudio;
	    private SoundPlayer _soundPlayer;
		
		/// <summary>
		/// The three indices step through their shuffled lists. When an index runs past the end it
		/// resets to 0 and the list is reshuffled, so every entry is used once before any entry
		/// repeats.
		/// </summary>
		private int currentNegativeResponseIndex;
		private int currentPositiveResponseIndex;
		private int currentSuggestedNameIndex;

	    /// <summary>
	    /// Counts kept only to report in the analytics event when Accept is clicked.
	    /// </summary>
	    private int retryCount = 0;
	    private int positiveCount = 0;
	    private int negativeCount = 0;
		
		public event EventHandler<EventArgs> NamingComplete;
	    private AnalyticsControl _analyticsControl;
		
		void Awake()
		{
			// Shuffled here so that the first pass through each list already comes in random
			// order.
			ShuffleList(_negativeResponseKeys);
			ShuffleList(_positiveResponseKeys);
			ShuffleList(_suggestionPhrases);
			ShuffleList(_names);
			
			_acceptButton.Clicked += HandleAcceptClicked;
			_tryAgainButton.Clicked += HandleTryAgainClicked;
			_nameInputField.InputStarted += HandleInputStarted;
	        _soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;

	        _analyticsControl = LazySingletonBehaviour<AnalyticsControl>.Instance;
	        // Starts the NamedDarkside event that HandleAcceptClicked later ends with the counters
	        // attached.
	        _analyticsControl.Log("NamedDarkside", true);
		}
		
		private void OnDestroy()
		{
			if (_acceptButton != null)
			{
				_acceptButton.Clicked -= HandleAcceptClicked;
			}
			
			if (_tryAgainButton != null)
			{
				_tryAgainButton.Clicked -= HandleTryAgainClicked;
			}
			
			if (_nameInputField != null)
			{
				_nameInputField.InputStarted -= HandleInputStarted;
			}

	        _analyticsControl.EndTimedEvent("NamedDarkside");
		}
		
		private void PlaySubmissionAnimations()
		{
			if (_tweensToPlayOnSubmission != null)
			{
				for (int i = 0; i < _tweensToPlayOnSubmission.Length; ++i)
				{
					_tweensToPlayOnSubmission[i].ResetToBeginning();
					_tweensToPlayOnSubmission[i].PlayForward();
				}
			}
		}
		
		private void PlayCompletionAnimations()
		{
			if (_optionalTweensToPlayUponCompletion != null)
			{
				for (int i = 0; i < _optionalTweensToPlayUponCompletion.Length; ++i)
				{
					_optionalTweensToPlayUponCompletion[i].ResetToBeginning();
					_optionalTweensToPlayUponCompletion[i].PlayForward();
				}	
			}
			
			if (_optionalAfterEffectAnimationToPlay)
			{
				_optionalAfterEffectAnimationToPlay.Play();
			}
		}

	    /// <summary>
	    /// Handles one submission: it plays the submission tweens and a random prompt clip, then
	    /// picks a positive or negative response. Range with int bounds excludes the upper bound,
	    /// so any index from 0 to Length - 1 can be chosen.
	    /// </summary>
	    public void SetDialogueText()
	    {
			PlaySubmissionAnimations();
			AudioClip currentAudioDialogue = _promptAudio[UnityEngine.Random.Range(0,_promptAudio.Length)];
			_soundPlayer.PlaySoundNewSource(currentAudioDialogue, 1f, 1f, false);
	        if (ShouldRespondPositively(_nameInputField.value))
	        {
	            SetDialoguePositive();
	        }
	        else
	        {
	            SetDialogueNegative();
	        }
	    }
		
		private void SetDialoguePositive()
		{
			// Example with 3 keys: calls one to three use indices 0, 1 and 2. The fourth call
			// finds index 3, which is greater than 2, so it resets to 0 and reshuffles. The list
			// needs at least one key.
			if (currentPositiveResponseIndex > _positiveResponseKeys.Count - 1)
			{
				currentPositiveResponseIndex = 0;
				ShuffleList(_positiveResponseKeys);
			}
			
			// Formatting an empty string gives an empty string, so this clears any suggestion text
			// while a positive response is shown.
			SetSuggestionText("", "");
			SetDialogueText(_positiveResponseKeys[currentPositiveResponseIndex]);
			++currentPositiveResponseIndex;

	        positiveCount += 1;
		}
		
		private void SetDialogueNegative()
		{
			if (currentNegativeResponseIndex > _negativeResponseKeys.Count - 1)
			{
				currentNegativeResponseIndex = 0;
				ShuffleList(_negativeResponseKeys);
			}
			
			SetDialogueText(_negativeResponseKeys[currentNegativeResponseIndex]);
			++currentNegativeResponseIndex;

	        negativeCount += 1;
		}
		
		private void DisplayConfirmationMessage()
		{
			SetSuggestionText("{0}?  Are you sure?!", _nameInputField.value);
		}
		
		private void SuggestName()
		{
			System.Random suggestionPhraseIndexPicker = new System.Random();
			int suggestionIndex = suggestionPhraseIndexPicker.Next(0, _suggestionPhrases.Count - 1);
			if (currentSuggestedNameIndex > _names.Count - 1)
			{
				currentSuggestedNameIndex = 0;
				ShuffleList(_names);
			}
			
			SetSuggestionText(_suggestionPhrases[suggestionIndex], _names[currentSuggestedNameIndex]);
			++currentSuggestedNameIndex;
		}
		
		private void SetSuggestionText (string suggestText, string suggestName)
		{
			// The first argument is the format and the name fills its {0}. For example, "{0}?  Are
			// you sure?!" with "Rex" gives "Rex?  Are you sure?!".
			_suggestionLabel.text =  String.Format(suggestText, suggestName);
		}
		
		private void SetDialogueText(string dialogueText)
		{
	        // Assigning the localizer key comes first. The label's text as it stands afterwards is
	        // then used as a format string, with the typed name replacing {0}.
	        _responseLocalizer.Key = dialogueText;
			_responseDialogueLabel.text = String.Format(_responseDialogueLabel.text, _nameInputField.value);
		}
		
		private void HandleInputStarted (object sender, EventArgs e)
		{
			// Clears both labels as soon as the player starts typing, so an old response never
			// sits beside new input.
			_responseDialogueLabel.text = "";
			_suggestionLabel.text = "";
		}

	    private void HandleTryAgainClicked(object sender, EventArgs e)
	    {
			// Clears the input, refocuses it, hides both buttons and counts the retry.
			_nameInputField.value = "";
			_responseDialogueLabel.text = "";
			_nameInputField.isSelected = true;
			DisableButtons();

	        retryCount += 1;
	    }
		
		private void DisableButtons()
		{
			_acceptButton.gameObject.SetActive(false);
			_tryAgainButton.gameObject.SetActive(false);
		}

	    private void HandleAcceptClicked(object sender, EventArgs e)
	    {
			// Resetting the negative index means a later naming starts the negative keys from the
			// beginning of their current order.
			currentNegativeResponseIndex = 0;
			PlayCompletionAnimations();
			// The delegate is copied to a local variable before the null check, so a subscriber
			// removed between the check and the call cannot cause a null call.
			EventHandler<EventArgs> handler = NamingComplete;
	        if( handler != null )
	        {
	            handler( this, EventArgs.Empty );
	        }

	        // Log this data to analytics
	        var data = new Dictionary<string, string>();
	        data.Add("RetryCount", retryCount.ToString());
	        data.Add("PositiveResponseCount", positiveCount.ToString());
	        data.Add("NegativeResponseCount", negativeCount.ToString());
	        _analyticsControl.EndTimedEvent("NamedDarkside", data);
	    }
		
		private bool ShouldRespondPositively(string inputName)
		{
			// The comparison ignores case by upper-casing both sides, so "rex" matches "Rex". Only
			// names in the suggestion list count as positive.
			for (int i = 0; i < _names.Count; ++i)
			{
				if (_names[i].ToUpper() == inputName.ToUpper())
				{
					return true;
				}
			}
			
			return false;
		}

	    /// <summary>
	    /// Shuffles in place by swapping each position i with a random position r in the range i to
	    /// n - 1. NextDouble is below 1, so r never reaches n. For example, with n = 3, i = 0 and a
	    /// draw of 0.7, r = (int)2.1 = 2, so entries 0 and 2 swap. An empty list is left unchanged.
	    /// </summary>
	    private void ShuffleList(List<string> strings)
	    {
	        var random = new System.Random();

	        int n = strings.Count;
	        for (int i = 0; i < n; i++)
	        {
	            // NextDouble returns a random number between 0 and 1.
	            int r = i + (int)(random.NextDouble() * (n - i));
	            string t = strings[r];
	            strings[r] = strings[i];
	            strings[i] = t;
	        }
	    
	    }
	}
}
