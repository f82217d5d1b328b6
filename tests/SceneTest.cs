using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time, each in a new level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
	protected SceneTest() {
		Host.Reset();
	}

	protected static void assertNear(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
	}
}
