/*
 * Turns the robot's oval notification stream into tricks. Update messages start or extend the
 * current trick, jump-landed messages add landing data, stall and drift messages start special
 * tricks, and an end-trick message closes the current trick. A finished trick joins the chain
 * list, its score goes to the score controller, TrickOccured is raised, and a high score is
 * reported at most once per controller. Mode filters messages before dispatch, and the constructor
 * subscribes to the oval control, so Destroy is needed when the controller is replaced.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SpheroUnityPlugin.Language;
using Score;
using Drive;

namespace Tricks
{
	public class TrickController : ITrickMonitor
	{
		private const int MID = 0;
		/// <summary>
		/// Position of the drift start/stop flag within a drift message.
		/// </summary>
		private const int MID_DRIFT_STATUS = 1;
		public enum DriftStatus {DriftEnded, DriftStarted};
		
		ScoreController _scoreController;
		IOvalControl _ovalControl;
		ITrickNameStrategy _nameStrategy;
		ITrickScoreStrategy _scoreStrategy;
		
		/// <summary>
		/// Every trick this controller has finished. It is never cleared here, so each event's
		/// TrickList copy grows by one per finished trick.
		/// </summary>
		readonly List<Trick> _tricks = new List<Trick>();
		public enum Modes {Disabled, DriftAndAirOnly, Enabled};
		Modes _modes = Modes.Enabled;

		bool _trickInProgress;
		/// <summary>
		/// Set the first time the high score is reached and never reset here.
		/// </summary>
		bool _highScoreReached;
		Trick _currentTrick;
		MovementController movementControl;
		
		public TrickController (IOvalControl ovalControl, ScoreController scoreController, ITrickNameStrategy nameStrategy, ITrickScoreStrategy scoreStrategy)
		{
			_nameStrategy = nameStrategy;
			_scoreStrategy = scoreStrategy;
			_ovalControl = ovalControl;
			_ovalControl.OvalNotificationReceived += HandleOvalEvent;
			_scoreController = scoreController;
		}

		/// <summary>
		/// Unhooks from the robot and the movement controller, so a controller let go sees no more
		/// messages.
		/// </summary>
		public void Destroy ()
		{
			_ovalControl.OvalNotificationReceived -= HandleOvalEvent;
			MovementControl = null;
		}

		public ITrickScoreStrategy ScoreStrategy
		{
			set
			{
				_scoreStrategy = value;
			}
		}
		
		public event EventHandler<TrickEventArgs> TrickStarted;
		public event EventHandler<TrickEventArgs> TrickOccured;
		public event EventHandler<ArialTrickEventArgs> ArialLanded;
		public event EventHandler<ScoreEventArgs> ChainInProgressWithNewHighScore;

		public bool Switched
		{
			get; 
			set;
		}
		
		public bool Inverted
		{
			get; 
			set;
		}
		
		/// <summary>
		/// Moves the switch-state subscription from the old movement controller to the new one;
		/// null only unsubscribes.
		/// </summary>
		public MovementController MovementControl
		{
			get
			{
				return movementControl;
			}
			set
			{
				if(movementControl != null)
				{
					movementControl.SwitchStateChanged -= HandleSwitchStateChanged;
				}
				movementControl = value;
				if(movementControl != null)
				{
					movementControl.SwitchStateChanged += HandleSwitchStateChanged;
				}
			}
		}

		public Modes Mode
		{
			get
			{
				return _modes;
			}
			set
			{
				_modes = value;
			}
		}

		private void StartTrick (float[] trickValues)
		{
			_currentTrick = new Trick(_nameStrategy, _scoreStrategy, trickValues);
			_trickInProgress = true;
			_currentTrick.Switched = Switched;
			_currentTrick.Inverted = Inverted;
			SendTrickEvent();
		}

		private void SendTrickEvent ()
		{
			if (TrickStarted != null) 
			{
				// TrickList is a copy that excludes the trick being started, so listeners cannot
				// change the chain.
				TrickStarted(this, new TrickEventArgs()
				{
					CurrentScore = _currentTrick.Score,
					Trick = _currentTrick,
					TrickList = new List<Trick>(_tricks)
				});
			}
		}
		
		private void EndTrick() 
		{
			int score = _currentTrick.Score;
			_trickInProgress = false;
			_tricks.Add(_currentTrick);
			// The trick's own score goes to the total and, when higher, becomes the high score.
			_scoreController.AddScore(_currentTrick.Score);
			SendTrickOccured(score);
			CheckHighScore(_currentTrick.Score);
		}

		private void SendTrickOccured (int score)
		{
			if (TrickOccured != null) 
			{
				TrickOccured(this, new TrickEventArgs()
				{
					Trick = _currentTrick,
					CurrentScore = score,
					TrickList = new List<Trick>(_tricks)
				});
			}
		}
		
		private void HandleSwitchStateChanged (object sender, SwitchStateChangedEventArgs e)
		{
			// Only updates the flag; it reaches the current trick on that trick's next update
			// message.
			Switched = e.IsSwitched;
		}

		void CheckHighScore (int score)
		{
			// The >= lets a score equal to the high score count, as it will be if AddScore has
			// just raised the high score to it.
			if(score >= _scoreController.HighScore && !_highScoreReached)
			{
				ReportHighScoreReached();
			}
		}

		void ReportHighScoreReached ()
		{
			_highScoreReached = true;
			if(ChainInProgressWithNewHighScore != null)
			{
				ChainInProgressWithNewHighScore(this, new ScoreEventArgs{TotalScore = _scoreController.TotalScore, HighScore = _scoreController.HighScore});
			}
		}

		private void EvaluateTrickMessage (float[] trickValues)
		{
			if (!_trickInProgress) 
			{
				StartTrick(trickValues);
			} 
			else 
			{
				// Modifiers are refreshed on every update, so a trick ends with the latest switch
				// and invert state.
				_currentTrick.Switched = Switched;
				_currentTrick.Inverted = Inverted;
				_currentTrick.AddTrickValues(trickValues);
			}
		}

		private bool ShouldEndTrick ()
		{
			return _trickInProgress;
		}
		
		private void HandleOvalEvent (SpheroUnityPlugin.IRobot robot, float[] values)
		{
			OvalEventMessageType type = (OvalEventMessageType)values[(int)OravalValueIndices.MessageType];
			
			// Enabled lets every message through, DriftAndAirOnly lets through only drift,
			// jump-landed and end-trick messages, and Disabled blocks all.
			if(CanPerformTrick(type))
			{
				EvaluateOvalEvent(values);
			}
		}

		void EvaluateOvalEvent (float[] values)
		{
			// Message types not listed here are ignored.
			switch((int)values[(int)OravalValueIndices.MessageType])
			{
			case (int)OvalEventMessageType.Update:
				EvaluateTrickMessage(values);
				break;
			case (int)OvalEventMessageType.JumpLanded:
				EvaluateArialTrickMessage(values);
				break;
			case (int)OvalEventMessageType.EndTrick:
				if (ShouldEndTrick ()) 
				{
					EndTrick();
				}
				break;
			case (int)OvalEventMessageType.StallTrick:
				EvaluateStallMessage();
				break;
			case (int)OvalEventMessageType.DriftTrick:
				EvaluateDriftMessage(values);
				break;
			}
		}

		bool CanPerformTrick (OvalEventMessageType type)
		{
			return Mode == Modes.Enabled || CanPerformDriftTrick(type);
		}
		
		bool CanPerformDriftTrick (OvalEventMessageType type)
		{
			return IsDriftTrickType(type) && Mode == Modes.DriftAndAirOnly;
		}
		
		static bool IsDriftTrickType (OvalEventMessageType type)
		{
			return type == OvalEventMessageType.DriftTrick || type == OvalEventMessageType.JumpLanded || type == OvalEventMessageType.EndTrick;
		}

		void EvaluateDriftMessage (float[] values)
		{
			// A drift start is ignored while any trick is in progress, and a drift end closes
			// whatever trick is in progress, not only a drift.
			DriftStatus status = (DriftStatus)((int)values[MID_DRIFT_STATUS]);
			if(status == DriftStatus.DriftStarted && !_trickInProgress)
			{
				StartDriftTrick();
				// StartDriftTrick does not raise TrickStarted itself, so it is raised here.
				SendTrickEvent();
			}
			else if (status == DriftStatus.DriftEnded && ShouldEndTrick())
			{
				EndDriftTrick();
			}
		}

		void StartDriftTrick ()
		{
			_trickInProgress = true;
			_currentTrick = new Trick(_nameStrategy, _scoreStrategy);
			_currentTrick.Type = Trick.TrickType.Drift;
		}

		void EndDriftTrick ()
		{
			EndTrick();
		}

		void EvaluateArialTrickMessage (float[] values)
		{
			ResolveArialTrick(values);
		}

		void EvaluateStallMessage ()
		{
			// A stall during a trick in progress does not mark that trick stalled. TrickStarted is
			// raised either way.
			if(!_trickInProgress)
			{
				StartStallOnlyTrick();
			}
			
			SendTrickEvent();
		}

		void ResolveArialTrick (float[] values)
		{
			// A landing with no trick in progress starts an aerial trick with zero rotation.
			// Landing never ends the trick; only an end-trick or drift-end message does.
			if(!_trickInProgress)
			{
				StartLandingOnlyArialTrick();
			}
			
			_currentTrick.AddLandingValues(values);
			
			if(ArialLanded != null)
			{
				ArialLanded(this, new ArialTrickEventArgs()
				{
					Trick = _currentTrick
				});
			}
		}

		void StartLandingOnlyArialTrick ()
		{
			_trickInProgress = true;
			_currentTrick = new Trick(_nameStrategy, _scoreStrategy);
			_currentTrick.Type = Trick.TrickType.Aerial;
		}

		void StartStallOnlyTrick ()
		{
			_trickInProgress = true;
			_currentTrick = new Trick(_nameStrategy, _scoreStrategy);
			_currentTrick.Stalled = true;
		}
	}
}
