/*
 * Runs one script at a time in a fresh level and checks its effect on transforms or bodies after a
 * counted number of frames. The times follow from the 0.02 s step. Visibility and trigger messages
 * are sent by hand where rendering and physics would send them.
 */
using System;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest {
	[Fact]
	public void MovingRunsItsSinePathOnlyWhileVisible() {
		GameObject platform = new GameObject("Platform");
		platform.transform.position = new Vector3(1, 2, 3);
		platform.AddComponent<Moving>();
		Host.RunFrames(25);
		// Not yet visible, so 25 frames leave the platform where it was placed.
		assertNear(new Vector3(1, 2, 3), platform.transform.position);

		Host.Send(platform, "OnBecameVisible");
		// The last frame is at 1 s, where the shift along X reaches the amplitude, 2.
		Host.RunFrames(26);
		assertNear(new Vector3(3, 2, 3), platform.transform.position);

		Host.Send(platform, "OnBecameInvisible");
		Host.RunFrames(25);
		// Once invisible, the platform holds its last position.
		assertNear(new Vector3(3, 2, 3), platform.transform.position);
	}

	[Fact]
	public void OperatorSetsTheCameraThenEasesTowardPointAndLook() {
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		Operator cameraOperator = camera.AddComponent<Operator>();
		cameraOperator.point = new Vector3(0, 10, -10);
		cameraOperator.smoothTime = 1;
		Host.RunFrames(1);
		// The first frame puts the camera straight at the point, with no easing.
		assertNear(cameraOperator.point, camera.transform.position);

		cameraOperator.point = new Vector3(10, 10, -10);
		cameraOperator.look = new Vector3(10, 0, 0);
		Host.RunFrames(1);
		// One step closes 0.02 × 20 = 0.4 of the point's gap and 0.2 of the look's.
		Vector3 position = new Vector3(4, 10, -10);
		assertNear(position, camera.transform.position);
		// look starts at zero, so the eased look is (2, 0, 0), and the camera faces it from its
		// new position.
		assertNear((new Vector3(2, 0, 0) - position).normalized, camera.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void WorldFollowsTheCameraAtHeightZero() {
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(3, 7, 5);
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<World>();
		Host.RunFrames(1);
		// The ground takes the camera's X and Z, with Y at 0.
		assertNear(new Vector3(3, 0, 5), ground.transform.position);

		camera.transform.position = new Vector3(-2, 9, 40);
		Host.RunFrames(1);
		assertNear(new Vector3(-2, 0, 40), ground.transform.position);
	}

	[Fact]
	public void FollowProjectorKeepsLookingDownWhateverItsParentDoes() {
		GameObject bike = new GameObject("Bike");
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.parent = bike.transform;
		shadow.AddComponent<FollowProjector>();
		for (int i = 0; i < 3; i++) {
			// Three different parent rotations, each with a leaning up vector.
			bike.transform.rotation = Quaternion.LookRotation(new Vector3(i, 1, 2), new Vector3(1, 1, 0));
			Host.RunFrames(1);
			// Whatever the parent does, the shadow looks straight down, with its up along world
			// +Z.
			assertNear(Vector3.down, shadow.transform.rotation * Vector3.forward);
			assertNear(Vector3.forward, shadow.transform.rotation * new Vector3(0, 1, 0));
		}
	}

	[Fact]
	public void RotateTurnsAboutLocalXByFrameTime() {
		GameObject wheel = new GameObject("Wheel");
		// Facing world X, the wheel's own X points along world -Z.
		wheel.transform.rotation = Quaternion.LookRotation(Vector3.right);
		wheel.AddComponent<Rotate>();
		Host.RunFrames(5);
		// 5 frames × 0.02 s × 360 = 36 degrees.
		double angle = 36 * Math.PI / 180;
		// Turning about the local X axis leaves that axis on world −Z.
		assertNear(new Vector3(0, 0, -1), wheel.transform.rotation * Vector3.right);
		assertNear(new Vector3((float)Math.Cos(angle), -(float)Math.Sin(angle), 0), wheel.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void RBConcreteDropsTheChildrensBodiesAfterTenSeconds() {
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<RBConcrete>();
		GameObject brick = new GameObject("Brick");
		brick.transform.parent = wall.transform;
		brick.AddComponent<Rigidbody>();
		MeshCollider brickCollider = brick.AddComponent<MeshCollider>();
		brickCollider.convex = true;
		GameObject stone = new GameObject("Stone");
		stone.transform.parent = wall.transform;
		stone.AddComponent<Rigidbody>();

		// 495 frames end at 9.88 s, before the 10 s mark; 10 more end at 10.08 s, past it.
		Host.RunFrames(495);
		Assert.Equal(2, wall.GetComponentsInChildren<Rigidbody>().Length);
		Host.RunFrames(10);
		Assert.Empty(wall.GetComponentsInChildren<Rigidbody>());
		// Dropping the bodies also makes the brick's collider non-convex.
		Assert.False(brickCollider.convex);
	}

	[Fact]
	public void RigidbodySleepPutsTheBodyToSleep() {
		GameObject crate = new GameObject("Crate");
		Rigidbody body = crate.AddComponent<Rigidbody>();
		crate.AddComponent<RigidbodySleep>();
		Host.RunFrames(1);
		// After one frame, the script has put the body to sleep.
		Assert.True(body.IsSleeping());
	}

	/// <summary>
	/// Makes a sign body with the switcher on a child object; the switcher acts on its parent's
	/// Rigidbody.
	/// </summary>
	static Rigidbody switched(out GameObject trigger) {
		GameObject sign = new GameObject("Sign");
		Rigidbody body = sign.AddComponent<Rigidbody>();
		trigger = new GameObject("Trigger");
		trigger.transform.parent = sign.transform;
		trigger.AddComponent<RigidbodySwitcher>();
		return body;
	}

	[Fact]
	public void RigidbodySwitcherFreesTheParentUntilItSleepsOrFiveSecondsPass() {
		GameObject sleepyTrigger, restlessTrigger;
		Rigidbody sleepy = switched(out sleepyTrigger);
		Rigidbody restless = switched(out restlessTrigger);
		Collider bike = new GameObject("Bike").AddComponent<BoxCollider>();
		Host.RunFrames(1);
		// After a frame, the sign is held kinematic until it is triggered.
		Assert.True(sleepy.isKinematic);

		Host.Send(sleepyTrigger, "OnTriggerEnter", bike);
		Host.Send(restlessTrigger, "OnTriggerEnter", bike);
		// The trigger frees the body at once, without waiting for a frame.
		Assert.False(sleepy.isKinematic);
		// Physics would put the body to sleep once it comes to rest; checks run every second.
		sleepy.Sleep();
		// Frames 1 to 55 end at 1.10 s, so the check at 1 s has found the body asleep.
		Host.RunFrames(55);
		Assert.True(sleepy.isKinematic);
		Assert.False((bool)sleepyTrigger);

		// The restless body never sleeps; 190 more frames end at 4.90 s, still within 5 s.
		Host.RunFrames(190);
		Assert.False(restless.isKinematic);
		Host.RunFrames(10);
		// 10 more frames end at 5.10 s, past 5 s, so the body is held again and its trigger
		// destroyed.
		Assert.True(restless.isKinematic);
		Assert.False((bool)restlessTrigger);
	}

	[Fact]
	public void RigidbodyVisibleDropsItsBodyOnLeavingView() {
		GameObject barrel = new GameObject("Barrel");
		barrel.AddComponent<Rigidbody>();
		barrel.AddComponent<RigidbodyVisible>();
		Host.RunFrames(1);
		Host.Send(barrel, "OnBecameInvisible");
		Host.RunFrames(1);
		// Leaving view removes both the body and the script itself.
		Assert.Null(barrel.GetComponent<Rigidbody>());
		Assert.Null(barrel.GetComponent<RigidbodyVisible>());
	}
}
