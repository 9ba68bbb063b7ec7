/*
 * Unity-side owner of the trick controller. When the connection component reports it is
 * initialized, this builds a score controller, loads saved scores, and then builds a new trick
 * controller with names from the trick-names component and a strategy from the scoring component.
 * The requested mode is stored, so a mode set before any controller exists is pushed onto each
 * controller when it is assigned. Switched and Inverted pass straight through to the controller.
 * Trick and score events from the inner controllers are re-raised with this component as sender,
 * and the controller is unhooked when replaced or when this component is destroyed.
 */
using System;
using Connection;
using Drive;
using Score;
using SpheroUnityPlugin.Language;
using Tricks;
using Tricks.ScoreStrategies.Behaviours;
using UnityEngine;
using IO;

public class TrickControlBehaviour : MonoBehaviour, ITrickMonitor
{
	public class TrickControllerEventArgs : EventArgs
	{
		public TrickController TrickController;
	}
	[Tooltip("This is the behvaiour that will pass trick names down to the app layer")]
	[SerializeField] TrickNamesBehaviour _trickNameBehaviour;
	[Tooltip("This is used to save scores to disk.")]
	[SerializeField] ScoreSaverBehaviour _scoreSaver;
	[SerializeField] ConnectionControlBehaviour _connectionControl;
	[Tooltip("This is used to score tricks.")]
	[SerializeField] AbstractScoreStrategyBehaviour _scoreStrategy;
	[SerializeField] int _defaultHighScore = 50;

	TrickController _trickControl;
	MovementController _movementController;
	ScoreController _scoreController;
	/// <summary>
	/// Requested mode, kept even while no controller exists. Until AreTricksEnabled is set it holds
	/// the enum's first value, Disabled, and assigning TrickControl pushes that value onto the new
	/// controller.
	/// </summary>
	TrickController.Modes _mode;

	public TrickController TrickControl
	{
		get 
		{
			return _trickControl;
		}
		set
		{
			_trickControl = value;
			if(_trickControl != null)
				_trickControl.Mode = _mode;
		}
	}

	public bool AreTricksEnabled
	{
		get
		{
			// DriftAndAirOnly reads as false here; only Enabled counts.
			return TrickControl != null && TrickControl.Mode == TrickController.Modes.Enabled;
		}
		set
		{
			// Turning tricks off falls back to DriftAndAirOnly rather than Disabled, so drift,
			// jump-landed and end-trick messages still get through.
			_mode = value ? TrickController.Modes.Enabled : TrickController.Modes.DriftAndAirOnly;
			if(TrickControl != null)
				TrickControl.Mode = _mode;
		}
	}
	
	public bool Switched 
	{
		get 
		{
			// Unlike the mode, Switched and Inverted are not stored here. Without a controller the
			// getter reads false and the setter drops the value.
			return _trickControl != null && _trickControl.Switched;
		}
		set 
		{
			if(_trickControl != null)
				_trickControl.Switched = value;
		}
	}
	
	public bool Inverted
	{
		get 
		{
			return _trickControl != null && _trickControl.Inverted;
		}
		set 
		{
			if(_trickControl != null)
				_trickControl.Inverted = value;
		}
	}
	
	public event EventHandler<TrickEventArgs> TrickStarted;
	public event EventHandler<TrickEventArgs> TrickOccured;
	public event EventHandler<ScoreEventArgs> ScoreUpdated;
	public event EventHandler<TrickControllerEventArgs> TrickControllerInitialized;
	public event EventHandler<ScoreEventArgs> ChainInProgressWithNewHighScore;

	void Awake ()
	{
		_connectionControl.Initialized += HandleInitialized;
	}

	void HandleInitialized (object sender, ConnectionInitializedEventArgs e)
	{
		Initialize(e.OvalControl, e.MovementController);
	}

	/// <summary>
	/// The score controller must exist first, because the trick controller takes it in its
	/// constructor.
	/// </summary>
	public void Initialize (IOvalControl ovalControl, MovementController movementController)
	{
		_movementController = movementController;
		InitializeScoreController();
		InitializeTrickController(ovalControl);
	}
	
	public void ResetHighScore ()
	{
		if(_scoreController != null)
		{
			_scoreController.ResetHighScore();
		}
	}
	
	void InitializeScoreController ()
	{
		_scoreController = new ScoreController(_scoreSaver)
		{
			DefaultHighScore = _defaultHighScore
		};
		// Subscribed before LoadScores, so any ScoreUpdated raised during loading is forwarded.
		_scoreController.ScoreUpdated += HandleScoreUpdated;

		_scoreController.LoadScores();
	}

	void HandleChainInProgressWithNewHighScore (object sender, ScoreEventArgs e)
	{
		if(ChainInProgressWithNewHighScore != null)
		{
			ChainInProgressWithNewHighScore(this, e);
		}
	}

	void HandleScoreUpdated (object sender, ScoreEventArgs e)
	{
		if(ScoreUpdated != null)
		{
			ScoreUpdated(this, e);
		}
	}
	
	void InitializeTrickController (IOvalControl ovalControl)
	{
		// The controller of an earlier initialization is let go, so each trick counts once.
		ReleaseTrickController();
		GridNameStrategy nameStrategy = GetNameStrategy();
		// Assigning through the property applies the stored mode. Setting MovementControl
		// subscribes the new controller to switch-state changes.
		TrickControl = new TrickController(ovalControl, _scoreController, nameStrategy, _scoreStrategy.GetScoreStrategy())
		{
			MovementControl = _movementController
		};
		RegisterTrickControlEvents();
		// Raised after event registration, so listeners get a controller already wired to this
		// component.
		SendTrickControlInitializedEvent();
	}
	
	GridNameStrategy GetNameStrategy()
	{
		// The two nulls fill the dominant-adjective and compound-name parameters, which the name
		// strategy's constructor does not keep.
		GridNameStrategy nameStrategy = new GridNameStrategy(
			_trickNameBehaviour.BaseTrickNames, 
			_trickNameBehaviour.CountAdjectives,
			_trickNameBehaviour.HeightAdjectives,
			null,
			null)
		{
			SwitchAdjective = _trickNameBehaviour.SwitchModifierName,
			InvertedAdjective = _trickNameBehaviour.InvertModifierName,
			InvertedSwitchAdjective = _trickNameBehaviour.BothModifierName,
			MaxSpinDegrees = _trickNameBehaviour.MaxSpinDegrees,
			MaxSpinTrickName = _trickNameBehaviour.MaxSpinTrickName,
			AerialAdjective = _trickNameBehaviour.AerialModifierName,
			StalledTrickName = _trickNameBehaviour.StallTrickName,
			DriftTrickName = _trickNameBehaviour.DriftTrickName
		};
		return nameStrategy;
	}
	
	void SendTrickControlInitializedEvent ()
	{
		if(TrickControllerInitialized != null)
		{
			TrickControllerInitialized(this, new TrickControllerEventArgs()
			{
				TrickController = _trickControl
			});
		}
	}

	void RegisterTrickControlEvents ()
	{
		if(_trickControl != null)
		{
			_trickControl.TrickStarted += HandleTrickStarted;
			_trickControl.TrickOccured += HandleTrickOccured;
			_trickControl.ChainInProgressWithNewHighScore += HandleChainInProgressWithNewHighScore;
		}
	}
	
	void ReleaseTrickController ()
	{
		if(_trickControl != null)
		{
			_trickControl.TrickStarted -= HandleTrickStarted;
			_trickControl.TrickOccured -= HandleTrickOccured;
			_trickControl.ChainInProgressWithNewHighScore -= HandleChainInProgressWithNewHighScore;
			// Destroy also detaches the movement controller, so the old controller stops following
			// switch changes.
			_trickControl.Destroy();
		}
	}
	
	void OnDestroy ()
	{
		ReleaseTrickController();

		// Unity's null check also reads true for a connection component that has already been
		// destroyed.
		if (_connectionControl != null) 
		{
			_connectionControl.Initialized -= HandleInitialized;
		}
	}
	
	void HandleTrickStarted (object sender, TrickEventArgs e)
	{
		if(TrickStarted != null)
		{
			TrickStarted(this, e);
		}
	}

	void HandleTrickOccured (object sender, TrickEventArgs e)
	{
		if(TrickOccured != null)
		{
			TrickOccured(this, e);
		}
	}
}
