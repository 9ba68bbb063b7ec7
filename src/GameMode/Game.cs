using System;
using StagePresentation;
using Tricks;
using UnityEngine;

namespace GameMode
{
	/// <summary>
	/// Wires together a timer and a trick monitor
	/// to create a game that will end at a certain
	/// time and track the trick score.
	/// </summary>
	public class Game
	{
		/// <summary>
		/// Carries the running game total plus the trick that just added to it.
		/// </summary>
		[Serializable]
		public sealed class ScoreUpdatedEventArgs : EventArgs
		{
			public int Score;
			public Trick Trick;
		}

		public event EventHandler<EventArgs> Ended;
		public event EventHandler<EventArgs> Started;
		public event EventHandler<ScoreUpdatedEventArgs> ScoreUpdated;

		private ITimer _timer;
		private ITrickMonitor _trickMonitor;
		private bool _started;

		private int _score;
		private Summary _summary;

		/// <summary>
		/// Creates the game
		/// </summary>
		/// <param name="timer">The timer to use for game timing.</param>
		/// <param name="monitor">The monitor to use for tracking trick score.</param>
		public Game(ITimer timer, ITrickMonitor monitor, Summary summary)
		{
			_timer = timer;
			_summary = summary;
			_timer.Finished += HandleFinished;

			_trickMonitor = monitor;
			_trickMonitor.TrickOccured += HandleTrickOccured;
		}

		/// <summary>
		/// The length, in seconds, to play the game.
		/// </summary>
		public float Duration { get; set; }

		/// <summary>
		/// The total score accrued during the game.
		/// </summary>
		public int Score
		{
			get
			{
				return _score;
			}
		}

		/// <summary>
		/// The amount of time remaining in the game.
		/// </summary>
		public float RemainingTime
		{
			get
			{
				return _timer.RemainingTime;
			}
		}

		/// <summary>
		/// The summary of the game.
		/// </summary>
		public Summary Summary
		{
			get
			{
				return _summary;
			}
		}

		/// <summary>
		/// Handles the trick occurring and updates the game with score if
		/// started.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleTrickOccured(object sender, TrickEventArgs e)
		{
			// Tricks reported before Start or after the timer finished are ignored and never reach
			// the score or summary.
			if (!_started)
			{
				return;
			}

			_score += e.Trick.Score;
			// The game score and the summary score are added from the same trick, so they stay
			// equal within one game.
			_summary.SetTrickData(e.Trick);

			if (ScoreUpdated != null)
			{
				ScoreUpdated(this, new ScoreUpdatedEventArgs() { Score = _score, Trick = e.Trick });
			}
		}

		/// <summary>
		/// Handles the game finishing by reporting it to any listeners
		/// that the game finished if started.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleFinished(object sender, EventArgs e)
		{
			// Ignores a timer finish when no game is running, so Ended fires at most once per
			// Start.
			if (!_started)
			{
				return;
			}

			if (Ended != null)
			{
				Ended(this, EventArgs.Empty);
			}

			// Cleared after Ended is raised, so listeners still see the game as running while they
			// handle the end.
			_started = false;
		}

		/// <summary>
		/// Starts a game if it has not already started.
		/// </summary>
		public void Start()
		{
			// A second Start during a running game is ignored and does not restart the timer or
			// clear the score.
			if (_started)
			{
				return;
			}

			// Summary and score are cleared before the timer starts, so results from the previous
			// game never carry over.
			_summary.Reset();

			_score = 0;
			// Duration must be set before Start; it is read only here.
			_timer.StartTimer(Duration);
			_started = true;

			if (Started != null)
			{
				Started(this, EventArgs.Empty);
			}
		}
	}
}
