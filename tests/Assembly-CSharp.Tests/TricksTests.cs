/*
 * Play calls CaptureRobot, stands the phone upright and runs a build action once the connection
 * exists. Helpers then add the trick pad, the trick controller with its names and
 * point-per-rotation scoring, the name and points labels, and the timed game with its summary
 * stage. Robot notifications enter through SimulatedRobot.SendOvalNotification, either as numbers
 * or as '|'-separated strings. Results are read from labels, RobotLog, PlayerPrefs and events.
 * _connection must be stored before TrickPad or Tricks run, and _tricks and _game keep the last
 * controller and game built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Behaviours;
using EndlessMode.Behaviours;
using GameMode.Behaviours;
using SpheroUnityPlugin;
using StagePresentation.Behaviours;
using StagePresentation.Behaviours.Conditions;
using Tricks;
using Tricks.ScoreStrategies.Behaviours;
using UnityEngine;
using Xunit;
using static Player.Scene;

/// <summary>
/// Trick gestures, trick naming and scoring, the timed game and the endless task stream, on a connected robot.
/// </summary>
public class TricksTests : GameTest
{
	/// <summary>
	/// Set in Play's callback before build runs, for TrickPad and Tricks to hand on.
	/// </summary>
	ConnectionControlBehaviour _connection;
	/// <summary>
	/// The last controller Tricks built, for tests that set Switched and Inverted or count
	/// TrickOccured.
	/// </summary>
	TrickControlBehaviour _tricks;
	/// <summary>
	/// Set by TimedGame so tests can start the game directly or read its score.
	/// </summary>
	GameBehaviour _game;

	/// <summary>
	/// Builds the connection as the boot scene does, plus the given objects, and lets the robot connect (phone upright).
	/// </summary>
	void Play(Action build)
	{
		CaptureRobot();
		Input.SetAcceleration(new Vector3(0f, -1f, 0f));
		PlayConnected(connection =>
		{
			// Stored before build() because the builders read _connection.
			_connection = connection;
			build();
		});
	}

	/// <summary>
	/// The trick pad: a swipe left spins left, a touch held still grabs.
	/// </summary>
	void TrickPad()
	{
		UI("UI");
		GameObject pad = new GameObject("TrickPad");
		pad.AddComponent<BoxCollider>().size = new Vector3(400f, 400f, 1f);
		var drag = pad.AddComponent<DragTouchBehaviour>();
		var spin = Add<SpinRunnableBehaviour>(pad, "_dragBehaviour", drag, "_spinDirection", SpinDirection.Left);
		var hold = Add<SingleTapHoldBehaviour>(pad, "_runnableBehaviour", pad.AddComponent<GrabRunnableBehaviour>());
		// A swipe of -0.5 along x runs the left spin, while 0.5 along y cancels it.
		var swipe = Add<SwipeGestureBehaviour>(pad, "_runnableBehaviour", spin, "_xDistance", -0.5f, "_yCancelDistance", 0.5f);
		Add<GestureAreaBehaviour>(pad, "_dragBehaviour", drag, "_singleTapHold", hold, "_connectionControl", _connection, "_gestures", new AbstractGestureBehaviour[] { swipe, hold });
	}

	/// <summary>
	/// The trick controller with its words, score keeping and strategy, tricks on while the phone is sideways.
	/// </summary>
	TrickControlBehaviour Tricks(bool sideways = true)
	{
		// Sideways is -1 on x and upright -1 on y; EnableTricksByOrientation turns tricks on from
		// this.
		Input.SetAcceleration(sideways ? new Vector3(-1f, 0f, 0f) : new Vector3(0f, -1f, 0f));
		GameObject go = new GameObject("Tricks");
		// The theory shows a yaw of 1800 named Tornado, and the count adjectives give no word,
		// Double or Triple.
		var names = Add<TrickNamesBehaviour>(go, "_exceededMaxSpinTrickName", "Tornado", "_maxSpinDegrees", 1800, "_countAdjectives", new[] { "", "Double", "Triple" }, "_heightAdjectives", new[] { "Low", "High" }, "_baseTrickNames", new[] {
			Word(TrickCategory.Flip, "Flip"), Word(TrickCategory.BackFlip, "Back Flip"), Word(TrickCategory.RightRoll, "Right Roll"), Word(TrickCategory.LeftRoll, "Left Roll") });
		var tricks = _tricks = Add<TrickControlBehaviour>(go, "_trickNameBehaviour", names, "_scoreSaver", go.AddComponent<ScoreSaverBehaviour>(), "_connectionControl", _connection,
			"_scoreStrategy", go.AddComponent<PointPerRotationScoreStrategyBehaviour>());
		Add<EnableTricksByOrientationBehaviour>(go, "_trickControl", tricks);
		return tricks;
	}

	static TrickNameTuple Word(TrickCategory category, string name)
	{
		return new TrickNameTuple { _category = category, _name = name };
	}

	static UILabel Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>();
	}

	/// <summary>
	/// Plays with the trick name and points labels (TrickName, TrickPoints).
	/// </summary>
	void TrickLabels(bool sideways = true)
	{
		// Tricks is called inside Play's build so it sees _connection.
		Play(() => Add<UpdateSummaryLabelsBehaviour>(new GameObject("Hud"), "_trickControlBehaviour", Tricks(sideways),
			"_summaryTextLabels", new[] { Label("TrickName") }, "_summaryPointLabels", new[] { Label("TrickPoints") }));
	}

	/// <summary>
	/// Field names on the summary root. Each gets a label object of the same name, so Text can find
	/// it.
	/// </summary>
	static readonly string[] SummaryLabels = { "_trickCountLabel", "_totalScoreLabel", "_averageScoreLabel", "_airTimeLabel", "_averageAirTimeLabel", "_switchCountLabel", "_highestScoreTrickLabel", "_coolestTrickLabel", "_lamestTrickLabel" };

	/// <summary>
	/// The game stage (countdown shown, the runnable starts the game, ends with the game) and the summary stage after it.
	/// </summary>
	StageBehaviour TimedGame(float seconds)
	{
		GameObject go = new GameObject("TimedGame");
		// Tricks() here leaves the phone sideways, so tricks are on during the game.
		var game = _game = Add<GameBehaviour>(go, "_timer", go.AddComponent<TimerBehaviour>(), "_gameDuration", seconds, "_trickController", Tricks());
		GameObject countdown = EngineHost.NewPrefab("Countdown"), clock = Child(countdown, "Clock"), summary = EngineHost.NewPrefab("Summary");
		var root = Add<GameCountdownShowRootBehaviour>(countdown, "_countdown", Add<CountdownClockBehaviour>(clock, "_label", clock.AddComponent<UILabel>()));
		// The stage ends when the game ends, and its start runnable starts the game.
		var stage = Add<StageBehaviour>(go, "_view", Add<GameStageViewBehaviour>(go, "_viewPrefab", root, "_game", game),
			"_endConditions", new AbstractConditionBehaviour[] { Add<OnGameEndedConditionBehaviour>(go, "_game", game) }, "_startRunnables", new AbstractRunnableBehaviour[] { Add<StartGameRunnableBehaviour>(go, "_game", game) });
		var summaryRoot = Add<GameSummaryShowRootBehaviour>(summary, "_scroller", summary.AddComponent<AutoAnimateScrollViewBehaviour>());
		foreach (string label in SummaryLabels)
		{
			Set(summaryRoot, label, Player.Scene.Label(summary, label));
		}
		GameObject after = new GameObject("SummaryStage");
		// The summary stage starts once the game stage has ended.
		Add<StageBehaviour>(after, "_view", Add<GameStageViewBehaviour>(after, "_viewPrefab", summaryRoot, "_game", game),
			"_startConditions", new AbstractConditionBehaviour[] { Add<StageEndedConditionBehaviour>(after, "_stage", stage) });
		return stage;
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void ASwipeLeftOnTheTrickPadSpinsTheRobotLeft()
	{
		Play(TrickPad);
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		string sent = Received(() =>
		{
			// Press at the centre, drag 150 pixels left in one step, and release after 0.05 s.
			UICamera.Press(centre);
			UICamera.Drag(centre - new Vector2(150f, 0f));
			Frames(0.05f);
			UICamera.Release();
			Frames(0.3f);
		});
		// The swipe starts a spin and sends one spin command at once; endSpin comes only after
		// more time.
		Assert.StartsWith("robot <- startSpin();\n", sent);
		Assert.Contains("robot <- spinTrick(-3071.25, 3071.25);\n", sent);
		Assert.DoesNotContain("endSpin", sent);
		Frames(2f);
		Assert.EndsWith("robot <- endSpin();\n", RobotLog);
	}

	[Fact]
	public void AHeldTouchGrabsForAtLeastHalfASecond()
	{
		Play(TrickPad);
		UICamera.Press(new Vector2(Screen.width / 2f, Screen.height / 2f));
		// The grab starts within 0.2 s and lasts at least half a second. Release at 0.2 s, still
		// held at 0.4 s, ended by 0.7 s.
		Frames(0.2f);
		Assert.EndsWith("robot <- startGrabTrick();\n", RobotLog);
		UICamera.Release();
		Frames(0.2f);
		Assert.EndsWith("robot <- startGrabTrick();\n", RobotLog);
		Frames(0.3f);
		Assert.EndsWith("robot <- endGrabTrick();\n", RobotLog);
	}

	[Fact]
	public void ADoubleTapOnTheTrickPadEndsOnceThoughAllGesturesAreEndedAfterIt()
	{
		PlayerTests.StartGame();
		GestureAreaBehaviour pad = GameObject.Find("TrickPad").GetComponent<GestureAreaBehaviour>();
		int ended = 0;
		pad.GestureBehaviourEnded += (sender, e) => ended++;
		// Two taps 0.1 s apart raise GestureBehaviourEnded once, and EndGestures afterwards raises
		// nothing more.
		UICamera.Tap(pad.gameObject);
		Frames(0.1f);
		UICamera.Tap(pad.gameObject);
		Frames(0.1f);
		Assert.Equal(1, ended);
		pad.EndGestures();
		Assert.Equal(1, ended);
	}

	[Fact]
	public void TrickNotificationsShowTheNamedTrickWithItsPointsAndRaiseTheHighScore()
	{
		TrickLabels();
		// The yaw and pitch updates form one trick named 360 Flip and worth 720 points, which also
		// becomes the stored HighScore.
		SimulatedRobot.SendOvalNotification(1, 2, 360, 0, 0, 0.5f);
		SimulatedRobot.SendOvalNotification(1, 2, 0, 360, 0, 0.5f);
		SimulatedRobot.SendOvalNotification(4);
		Assert.Equal("360 Flip", Text("TrickName"));
		Assert.Equal("+720", Text("TrickPoints"));
		Assert.Equal(720, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void TheFirstTrickAboveTheHighScoreShowsTheBannerWithItsSound()
	{
		var sounds = new List<string>();
		Action<AudioSource, AudioClip> heard = (source, clip) => sounds.Add(clip.name);
		AudioSource.Played += heard;
		Play(() =>
		{
			UI("UI");
			TrickControlBehaviour tricks = Tricks();
			Add<UpdateHighScoreLabelBehaviour>(tricks.gameObject, "_label", Label("HighScore"), "_trickControl", tricks);
			Add<DriveSounds>(tricks.gameObject, "m_trickControl", tricks, "m_newHighScoreSound", new[] { Clip("new high score") });
		});
		// A drift scores nothing and leaves the banner empty. Only the later trick beats the high
		// score, showing the banner and playing the sound once.
		SimulatedRobot.SendOvalNotification(6, 1);
		SimulatedRobot.SendOvalNotification(6, 0);
		Assert.Equal("", Text("HighScore"));
		SimulatedRobot.SendOvalNotification(1, 2, 360, 360, 0, 0.5f);
		SimulatedRobot.SendOvalNotification(4);
		AudioSource.Played -= heard;
		Assert.Equal("\nHigh\nScore!", Text("HighScore"));
		Assert.Equal(new[] { "new high score" }, sounds);
	}

	[Fact]
	public void WithTheSoundOffATrickLogsNoError()
	{
		SettingsController.Instance.HasSound = false;
		Play(() =>
		{
			UI("UI");
			Add<DriveSounds>(new GameObject("Sounds"), "m_trickControl", Tricks(), "m_chainBuildUpSound", Clip("chain build-up", 3f));
		});
		SimulatedRobot.SendOvalNotification(1, 2, 360, 0, 0, 0.5f);
		Frames(0.1f);
		Assert.DoesNotContain("Exception", RobotLog);
	}

	[Fact]
	public void AfterTheRobotSleepsAndReconnectsATrickCountsOnce()
	{
		TrickLabels();
		// Sleep and 3 s let the robot reconnect. A trick afterwards must raise TrickOccured once,
		// not once per connection made.
		SimulatedRobot.Sleep();
		Frames(3f);
		Assert.True(ConnectionControlSingleton.Instance.IsInitialized);
		int tricks = 0;
		_tricks.TrickOccured += (sender, e) => tricks++;
		SimulatedRobot.SendOvalNotification(1, 2, 360, 0, 0, 0.5f);
		SimulatedRobot.SendOvalNotification(4);
		Assert.Equal(1, tricks);
	}

	[Fact]
	public void ATimedGameCountsDownThenShowsItsSummary()
	{
		StageBehaviour stage = null;
		Play(() => stage = TimedGame(3f));
		// After 1 s of the 3 s game the clock reads 02.0. After 2.1 s more the game is over, and
		// the summary replaces the countdown.
		stage.Stage.Start();
		Frames(1f);
		Assert.Equal("02.0", Text("Clock"));
		SimulatedRobot.SendOvalNotification(1, 2, 360, 360, 0, 0.5f);
		SimulatedRobot.SendOvalNotification(4);
		Frames(2.1f);
		Assert.Null(GameObject.Find("Clock"));
		Assert.Equal("Total Tricks: 1", Text("_trickCountLabel"));
		Assert.Equal("Total Score: 720", Text("_totalScoreLabel"));
		// A ground trick has no air time.
		Assert.Equal("Air Time: 0", Text("_airTimeLabel"));
		Assert.Equal("Average Air Time: 0", Text("_averageAirTimeLabel"));
		Assert.Equal("\nHighest Scoring Trick: \n360 Flip", Text("_highestScoreTrickLabel"));
	}

	/// <summary>
	/// Notifications are separated by '|': 1 = spin update (trick type, yaw, pitch, roll, time), 2 = landed (air time,
	/// landing score), 4 = end, 5 = stall, 6 = drift (1 started, 0 ended).
	/// </summary>
	[Theory]
	[InlineData("1 2 0 0 180 0|4", false, false, "Right Roll")]
	[InlineData("1 2 0 0 -300 0|1 2 0 0 -300 0|4", false, false, "Triple Left Roll")]
	[InlineData("1 2 0 -360 0 0|4", false, false, "Back Flip")]
	[InlineData("1 2 190 720 360 0|4", false, false, "180 Double Flip Right Roll")]
	[InlineData("1 2 400 0 0 0|4", true, false, "Switch 360")]
	[InlineData("1 2 1800 0 0 0|4", true, true, "Twisted Tornado")]
	[InlineData("1 1 360 0 0 0|2 0.9 1|4", false, true, "High Flying Invert 360")]
	[InlineData("5|1 2 360 0 0 0|4", false, false, "360 Power Plant")]
	[InlineData("6 1|1 2 360 0 0 0|6 0", false, false, "Drift")]
	public void TricksAreNamedFromTheirTurnsAndModifiers(string notifications, bool switched, bool inverted, string name)
	{
		TrickLabels();
		// The modifiers are set before the notifications so they shape the name, as the Switch and
		// Twisted rows show.
		_tricks.Switched = switched;
		_tricks.Inverted = inverted;
		foreach (string notification in notifications.Split('|'))
		{
			// The invariant culture parses 0.9 the same under any locale.
			SimulatedRobot.SendOvalNotification(Array.ConvertAll(notification.Split(' '), v => float.Parse(v, CultureInfo.InvariantCulture)));
		}
		Assert.Equal(name, Text("TrickName"));
	}

	[Fact]
	public void UprightOnlyDriftAndAirTricksCount()
	{
		TrickLabels(false);
		// Upright, this spin update yields no named trick, but a drift still counts.
		SimulatedRobot.SendOvalNotification(1, 2, 360, 0, 0, 0);
		SimulatedRobot.SendOvalNotification(4);
		Assert.Equal("", Text("TrickName"));
		SimulatedRobot.SendOvalNotification(6, 1);
		SimulatedRobot.SendOvalNotification(6, 0);
		Assert.Equal("Drift", Text("TrickName"));
	}

	[Fact]
	public void ADriftEndWithNoDriftRunningIsNoTrick()
	{
		TrickLabels();
		int tricks = 0;
		_tricks.TrickOccured += (sender, e) => tricks++;
		// A drift end with no drift started, or a second end after a finished drift, is no trick;
		// the start and end pair counts once.
		SimulatedRobot.SendOvalNotification(6, 0);
		Assert.Equal(0, tricks);
		SimulatedRobot.SendOvalNotification(6, 1);
		SimulatedRobot.SendOvalNotification(6, 0);
		SimulatedRobot.SendOvalNotification(6, 0);
		Assert.Equal(1, tricks);
	}

	[Fact]
	public void AGameCountsOnlyTricksWhileItRunsAndLeavesAnEmptySummaryAsItIs()
	{
		StageBehaviour stage = null;
		Play(() => stage = TimedGame(2f));
		// The drift comes before the stage starts and the spin after the clock is gone. Neither
		// counts, so the summary stays empty and the score 0.
		SimulatedRobot.SendOvalNotification(6, 1);
		SimulatedRobot.SendOvalNotification(6, 0);
		stage.Stage.Start();
		Frames(1f);
		_game.StartGame();
		Frames(1.1f);
		Assert.Null(GameObject.Find("Clock"));
		Assert.Equal("", Text("_trickCountLabel"));
		SimulatedRobot.SendOvalNotification(1, 2, 360, 0, 0, 0);
		SimulatedRobot.SendOvalNotification(4);
		Assert.Equal(0, _game.Game.Score);
	}

	[Fact]
	public void AGameOfPointlessTricksEndsWithItsSummaryAndCanBePlayedAgain()
	{
		StageBehaviour stage = null;
		Play(() => stage = TimedGame(2f));
		stage.Stage.Start();
		// The only trick in a 2 s game is a drift, so it is both the lamest and the highest
		// scoring. Starting the stage again restarts the countdown, 01.5 after half a second.
		SimulatedRobot.SendOvalNotification(6, 1);
		SimulatedRobot.SendOvalNotification(6, 0);
		Frames(2.1f);
		Assert.Equal("\nLamest Trick: \nDrift", Text("_lamestTrickLabel"));
		Assert.Equal("\nHighest Scoring Trick: \nDrift", Text("_highestScoreTrickLabel"));
		stage.Stage.Start();
		Frames(0.5f);
		Assert.Equal("01.5", Text("Clock"));
	}

	[Fact]
	public void TheTaskLabelShowsTheCurrentOfTenTasksAndFollowsCompletion()
	{
		UILabel label = new GameObject("Task").AddComponent<CurrentTaskLabelBehaviour>().GetComponent<UILabel>();
		var stream = LazySingletonBehaviour<TaskStreamBehaviour>.Instance;
		var completed = new GameObject("Completed").AddComponent<OnTaskCompletedConditionBehaviour>().GetNewCondition();
		Frames(0.1f);
		Assert.Equal(stream.CurrentTask.ToString(), label.text);
		// The second task in the stream must become current after completion. The stream stays at
		// ten tasks, and the completion condition is met.
		TaskType next = stream.Tasks.ToArray()[1];
		stream.CompleteTask();
		Assert.Equal(next.ToString(), label.text);
		Assert.Equal(10, stream.Tasks.Count);
		Assert.True(completed.IsMet);
	}

	[Fact]
	public void ThePointsBarFillsInProportionToEachTricksScoreAgainstTheHighScore()
	{
		PlayerTests.StartGame();
		Input.SetAcceleration(new Vector3(-1f, 0f, 0f));
		Frames(1f);
		UIPanel bar = GameObject.Find("PointsFill").GetComponent<UIPanel>();
		// The first trick sets the high score and fills the bar (offset 0). The second, one turn
		// against the first's two, sets -100.
		Trick("1 0 360 360 0 0.5|4");
		Assert.Equal(0f, bar.clipOffset.y);
		Trick("1 0 360 0 0 0.5|4");
		Assert.Equal(-100f, bar.clipOffset.y);
	}

	static void Trick(string notifications)
	{
		// Same parsing as the theory: '|' separates notifications, spaces separate values.
		foreach (string notification in notifications.Split('|'))
		{
			SimulatedRobot.SendOvalNotification(Array.ConvertAll(notification.Split(' '), v => float.Parse(v, CultureInfo.InvariantCulture)));
		}
	}

	[Fact]
	public void ATrickCompletesTheCurrentTaskOnlyWhenItHasThatPart()
	{
		Play(() => Add<CompleteTaskOnTrickBehaviour>(new GameObject("Task"), "_trickControl", Tricks()));
		var stream = LazySingletonBehaviour<TaskStreamBehaviour>.Instance;
		int completed = 0;
		stream.Completed += (sender, e) => completed++;
		// By task: Air an aerial trick, Spin a yaw of 180, Flip a pitch of 360, Roll a roll of 180 (left), Speed a drift.
		string[] parts = { "1 1 0 0 0 0|4", "1 2 180 0 0 0|4", "1 2 0 360 0 0|4", "1 2 0 0 -180 0|4", "6 1|6 0" };
		for (int i = 1; i <= 10; i++)
		{
			// The task's value minus 1 indexes parts. First comes the next task's part, (task + 1)
			// % 5, which must not complete it, then its own, which must. E.g. index 4, Speed, is
			// tried first with index 0, Air.
			int task = (int)stream.CurrentTask - 1;
			Trick(parts[(task + 1) % 5]);
			Assert.Equal(i - 1, completed);
			Trick(parts[task]);
			Assert.Equal(i, completed);
		}
	}
}
