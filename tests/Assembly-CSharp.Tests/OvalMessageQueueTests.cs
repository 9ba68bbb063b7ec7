/*
 * Checks the Oval message queue on a connected robot. Queued messages go out one at a time, in the
 * order sent, each after the previous one is acknowledged. A newer unqueued message replaces an
 * older one still waiting. A queue that is disabled or has no control sends nothing.
 */
using Oval;
using SpheroUnityPlugin;
using Xunit;

public class OvalMessageQueueTests : GameTest
{
	[Fact]
	public void MessagesGoOneAckAtATimeInArrivalOrderAndTheLatestUnqueuedOneWins()
	{
		Ollie robot = ConnectRobot();
		var queue = new OvalMessageQueue { OvalControl = robot.OvalControl, RadioAckReporter = robot, Enabled = true };

		// In the first 0.1 s only the first queued message goes out. endAim waits for startAim's
		// acknowledgement, and neither unqueued drive has gone out yet.
		string first = Received(delegate
		{
			queue.SendOval(OvalHelper.GetStartAimString());
			queue.SendOval(OvalHelper.GetEndAimString());
			queue.SendOvalUnqueued(OvalHelper.GetDriveOvalString(10, 0));
			queue.SendOvalUnqueued(OvalHelper.GetDriveOvalString(20, 0));
			Frames(0.1f);
		});
		Assert.Contains("startAim", first);
		Assert.DoesNotContain("endAim", first);
		Assert.DoesNotContain("drive", first);

		string rest = Received(delegate { Frames(1f); });
		// drive(10, 0) never arrives because drive(20, 0) replaced it before it went out, and the
		// replacement follows endAim.
		Assert.DoesNotContain("drive(10, 0)", rest);
		Assert.True(rest.IndexOf("endAim") >= 0 && rest.IndexOf("endAim") < rest.IndexOf("drive(20, 0)"), rest);
	}

	[Fact]
	public void NothingIsSentWhileDisabledOrWithoutAControl()
	{
		Ollie robot = ConnectRobot();
		var queue = new OvalMessageQueue { RadioAckReporter = robot, Enabled = true };

		string received = Received(delegate
		{
			// The first send has no control yet; the second has a control but the queue is
			// disabled.
			queue.SendOval(OvalHelper.GetStopOvalString());
			queue.OvalControl = robot.OvalControl;
			queue.Enabled = false;
			queue.SendOval(OvalHelper.GetLaunchString());
			Frames(1f);
		});

		Assert.DoesNotContain("robot <-", received);
	}
}
