/*
 * Builds one scene from the scripts, then steps it in four runs of frames (1, 49, 1 and 550).
 * Before each frame it moves the bike forward by hand, and between runs it sends the physics and
 * visibility messages. Host.RunFrames drives every script's Start, Update and Invoke timers, and
 * each printout reads back what the scripts left on the objects. All runs share one game clock:
 * 601 frames of 0.02 s, the last at 12.00 s, late enough for the 5 s and 10 s timers to have
 * fired.
 */
using System;
using UnityEngine;

// Plays the host: builds a small scene from the scripts in src/, runs it on the engine stand-in's
// game clock, sends the messages that physics and rendering would, and prints what each script did.
class Program {
	/// <summary>
	/// Setting the parent keeps the world position, so a child made here stays where it was in the
	/// world rather than jumping to its parent's position; it only follows the parent after that.
	/// </summary>
	static GameObject add(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static void Main() {
		Screen.SetResolution(1920, 1080, true);
		// The camera is made first, so it heads the host's object list, which Camera.mainCamera
		// scans in creation order.
		GameObject camera = add("Camera", null);
		camera.AddComponent<Camera>();
		Operator cameraOperator = camera.AddComponent<Operator>();
		cameraOperator.point = new Vector3(-15, 8, 0);
		cameraOperator.look = new Vector3(0, 2, 20);
		cameraOperator.smoothTime = 0.5f;
		GameObject ground = add("Ground", null);
		ground.AddComponent<World>();

		GameObject ramp = add("Ramp", null);
		ramp.transform.position = new Vector3(0, 0, 40);
		// Seven points make two cubic segments, with anchors at indices 0, 3 and 6; the ramp tests
		// build on the same curve.
		ramp.AddComponent<Bezier>().points = new Vector3[] {
			new Vector3(0, 0, 0), new Vector3(0, 0, 5), new Vector3(0, 2, 8), new Vector3(0, 4, 12),
			new Vector3(0, 6, 16), new Vector3(0, 6, 20), new Vector3(0, 5, 24) };
		Ramp rampScript = ramp.AddComponent<Ramp>();
		// A pylons material is needed for the second MeshRenderer read below; the ramp test shows
		// that without one only one renderer is made.
		rampScript.material = new Material();
		rampScript.pylonsMaterial = new Material();

		// A leaning bike with a shadow projector and a wheel; it rides along Z at 10 units a second.
		GameObject bike = add("Bike", null);
		Controller controller = bike.AddComponent<Controller>();
		Collider bikeCollider = bike.AddComponent<BoxCollider>();
		GameObject shadow = add("Shadow", bike.transform);
		shadow.AddComponent<FollowProjector>();
		GameObject wheel = add("Wheel", bike.transform);
		wheel.AddComponent<Rotate>();
		// The up vector leans toward +X, so the bike tilts sideways while still facing +Z.
		bike.transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(0.5f, 1, 0));
		GameObject start = add("Start", null);
		start.AddComponent<BoxCollider>();
		start.AddComponent<StartPoint>();

		GameObject platform = add("Platform", null);
		platform.AddComponent<Moving>();
		GameObject crate = add("Crate", null);
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<RigidbodySleep>();
		GameObject barrel = add("Barrel", null);
		barrel.AddComponent<Rigidbody>();
		barrel.AddComponent<RigidbodyVisible>();
		Rigidbody sign = add("Sign", null).AddComponent<Rigidbody>();
		GameObject signTrigger = add("Sign trigger", sign.transform);
		signTrigger.AddComponent<RigidbodySwitcher>();
		GameObject wall = add("Wall", null);
		wall.AddComponent<RBConcrete>();
		GameObject brick = add("Brick", wall.transform);
		brick.AddComponent<Rigidbody>();
		brick.AddComponent<MeshCollider>().convex = true;

		// The bike moves before each frame, so Controller.Update in that frame sees the new
		// position: 0.2 units per 0.02 s frame is 10 units a second.
		Action<int> ride = (int frames) => {
			for (int i = 0; i < frames; i++) {
				bike.transform.position = bike.transform.position + Vector3.forward * 0.2f;
				Host.RunFrames(1);
			}
		};

		ride(1);
		// Depth first, the ramp's own renderer comes first, so renderers[1] belongs to a child,
		// the pylons; dividing by their 12 vertices per pylon point gives the pylon count. The
		// Bezier is gone after the first frame, so the cast gives False.
		MeshRenderer[] renderers = ramp.GetComponentsInChildren<MeshRenderer>();
		Console.WriteLine("Ramp: {0} road vertices, {1} collider children, {2} pylons; Bezier left: {3}",
			ramp.GetComponent<MeshFilter>().mesh.vertices.Length, ramp.GetComponentsInChildren<MeshCollider>().Length,
			renderers[1].GetComponent<MeshFilter>().mesh.vertices.Length / 12, (bool)ramp.GetComponent<Bezier>());
		// One frame turns the wheel 7.2 degrees about its own X (the Rotate test gets 36 degrees
		// from 5 frames), so this should print about (0.00, -0.13, 0.99).
		Console.WriteLine("Rotate: the wheel's forward after a frame {0}", wheel.transform.localRotation * Vector3.forward);
		Console.WriteLine("RigidbodySleep: the crate asleep {0}", crate.GetComponent<Rigidbody>().IsSleeping());

		// Sent after frame 0, so the platform moves during frames 1 to 49 and is printed at 0.98
		// s.
		Host.Send(platform, "OnBecameVisible");
		ride(49);
		Console.WriteLine("Moving: the platform at {0} after {1:F2} s", platform.transform.position, Time.timeSinceLevelLoad);

		// At 10 units the bike passes the start point and the sign; the barrel and platform leave view.
		bool kinematicBefore = sign.isKinematic;
		// The bike's collider stands in for the contact that physics would report to the start
		// point and the sign trigger.
		Host.Send(start, "OnTriggerEnter", bikeCollider);
		Host.Send(signTrigger, "OnTriggerEnter", bikeCollider);
		Host.Send(barrel, "OnBecameInvisible");
		Host.Send(platform, "OnBecameInvisible");
		// Moving the target 60 units ahead lets the next printout show the camera partway there,
		// since Operator eases rather than jumps.
		cameraOperator.point = new Vector3(-15, 8, 60);
		ride(1);
		Console.WriteLine("RigidbodySwitcher: the sign kinematic {0}, then {1}", kinematicBefore, sign.isKinematic);
		Console.WriteLine("RigidbodyVisible: the barrel has a rigidbody {0}", (bool)barrel.GetComponent<Rigidbody>());
		Console.WriteLine("Operator: the camera eases to {0}; World: ground at {1}", camera.transform.position, ground.transform.position);

		ride(550);
		// Counting starts at z = 10, and each of the next 551 frames adds 0.2, so about 110.2 is
		// expected.
		Console.WriteLine("StartPoint, Controller: {0:F1} units ridden since the start point", controller.distance);
		// !signTrigger goes through Object's bool operator, which gives false once the trigger is
		// destroyed, so True here means it is gone.
		Console.WriteLine("RigidbodySwitcher: after 5 s the sign kinematic {0}, its trigger gone {1}", sign.isKinematic, !signTrigger);
		Console.WriteLine("RBConcrete: the wall's rigidbodies after 10 s {0}, brick convex {1}",
			wall.GetComponentsInChildren<Rigidbody>().Length, brick.GetComponent<MeshCollider>().convex);
		Console.WriteLine("Moving: the platform stopped at {0}", platform.transform.position);
		Console.WriteLine("Operator: the camera at {0}; World: ground at {1}", camera.transform.position, ground.transform.position);
		Console.WriteLine("FollowProjector: the shadow looks along {0}", shadow.transform.rotation * Vector3.forward);
		// The helper test gives half the resolution, so this prints 960 x 540.
		Console.WriteLine("GUIHelper: bounds {0} x {1} at 1920 x 1080", GUIHelper.bounds.width, GUIHelper.bounds.height);
		// GetParentComponent looks at the shadow first and then up its parents; only the bike has
		// a Controller, so this prints "Bike".
		Console.WriteLine("ComponentHelper: the shadow's Controller is on {0}", shadow.transform.GetParentComponent<Controller>().gameObject.name);
	}
}
