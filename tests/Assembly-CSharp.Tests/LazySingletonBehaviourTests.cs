/*
 * Probe.Instance is made on first access and then reused, replaced after its object is destroyed,
 * and null once the engine quits.
 */
using UnityEngine;
using Xunit;

public class LazySingletonBehaviourTests : GameTest
{
	public class Probe : LazySingletonBehaviour<Probe> { }

	[Fact]
	public void InstanceIsMadeOnFirstAccessGoneAfterDestroyAndNoneWhileQuitting()
	{
		Probe first = Probe.Instance;
		Assert.NotNull(first);
		Assert.Same(first, Probe.Instance);

		Object.Destroy(first.gameObject);
		Frames(0.1f);
		// Compared with == because the destroyed object's reference is still not null.
		Assert.True(first == null);
		Probe second = Probe.Instance;
		Assert.NotSame(first, second);

		EngineHost.Quit();
		Assert.True(Probe.Instance == null);
	}
}
