/*
 * Builds ramps on the shared seven-point curve and checks, after one frame, the road mesh, its
 * colliders and layer, the pylon mesh, and that the Bezier is used up. It also checks how the
 * curve is sampled and that StartPoint begins the distance only once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RampTests : SceneTest {
	static readonly Vector3[] curve = {
		new Vector3(0, 0, 0), new Vector3(0, 0, 5), new Vector3(0, 2, 8), new Vector3(0, 4, 12),
		new Vector3(0, 6, 16), new Vector3(0, 6, 20), new Vector3(0, 5, 24) };

	static GameObject buildRamp(Material pylonsMaterial) {
		GameObject go = new GameObject("Ramp");
		go.AddComponent<Bezier>().points = curve;
		Ramp ramp = go.AddComponent<Ramp>();
		ramp.material = new Material();
		ramp.pylonsMaterial = pylonsMaterial;
		return go;
	}

	[Fact]
	public void RampIsBuiltFromItsBezier() {
		GameObject ramp = buildRamp(new Material());
		// Has no pylons material, to show that the pylons' renderer is then left out.
		GameObject plain = buildRamp(null);
		int points = ramp.GetComponent<Bezier>().GetSpline(1).Length;
		int pylons = ramp.GetComponent<Bezier>().GetPylonsPoints(4).Length;
		Host.RunFrames(1);

		Mesh road = ramp.GetComponent<MeshFilter>().mesh;
		Vector3[] v = road.vertices;
		// Each spline point at step 1 gets a four-corner cross-section.
		Assert.Equal(points * 4, v.Length);
		// Between two sections lie 4 quads of 2 triangles each: 24 indices.
		Assert.Equal((points - 1) * 24, road.triangles.Length);
		Assert.All(road.triangles, i => Assert.InRange(i, 0, v.Length - 1));
		// The end sections are flat: top corners on bottom ones. The others have thickness.
		foreach (int end in new[] { 0, v.Length - 4 }) {
			Assert.Equal(v[end], v[end + 3]);
			Assert.Equal(v[end + 1], v[end + 2]);
		}
		Assert.NotEqual(v[4], v[7]);

		MeshCollider[] colliders = ramp.GetComponentsInChildren<MeshCollider>();
		Assert.Equal(2, colliders.Length);
		Assert.All(colliders, c => Assert.Equal(10, c.gameObject.layer));
		Assert.Equal(10, ramp.layer);
		MeshRenderer[] renderers = ramp.GetComponentsInChildren<MeshRenderer>();
		Assert.Equal(2, renderers.Length);
		Assert.Equal(pylons * 12, renderers[1].GetComponent<MeshFilter>().mesh.vertices.Length);
		// A point's two prisms are closed but for their bottoms: each edge runs once, and its
		// reverse runs in the next triangle, save the three bottom edges of each.
		int[] t = renderers[1].GetComponent<MeshFilter>().mesh.triangles;
		HashSet<(int, int)> edges = new HashSet<(int, int)>();
		// The first 42 indices are the first point's 14 triangles, 7 per prism. Pairing each index
		// with the next in its triangle, wrapping after the third, gives a directed edge that must
		// not repeat.
		for (int i = 0; i < 42; i++)
			Assert.True(edges.Add((t[i], t[i % 3 == 2 ? i - 2 : i + 1])));
		int open = 0;
		foreach ((int a, int b) in edges)
			if (!edges.Contains((b, a))) open++;
		// An edge is open when its reverse is missing: 3 around each prism's open bottom, so 6 in
		// all.
		Assert.Equal(6, open);
		Assert.Single(plain.GetComponentsInChildren<MeshRenderer>());
		Assert.Null(ramp.GetComponent<Bezier>());
	}

	[Fact]
	public void BezierPassesThroughItsAnchorsInSteps() {
		Bezier bezier = new GameObject("Curve").AddComponent<Bezier>();
		bezier.points = curve;
		Vector3[] spline = bezier.GetSpline(1);
		Assert.Equal(curve[0], spline[0]);
		// curve[3] is the anchor shared by the two segments.
		Assert.Contains(curve[3], spline);
		Assert.Equal(curve[6], spline[spline.Length - 1]);
		assertSteps(spline, 1);

		List<Vector3[]> segments = new List<Vector3[]>();
		bezier.EachSegment(4, segments.Add);
		// Seven points give two segments.
		Assert.Equal(2, segments.Count);
		for (int s = 0; s < 2; s++) {
			Assert.Equal(curve[s * 3], segments[s][0]);
			Assert.Equal(curve[s * 3 + 3], segments[s][segments[s].Length - 1]);
			assertSteps(segments[s], 4);
		}
	}

	static void assertSteps(Vector3[] points, float step) {
		// Gaps may not exceed the step; the half-step floor holds because getSegment splits each
		// segment into ceil(length / step) even pieces, each over half a step once there are two
		// or more.
		for (int i = 1; i < points.Length; i++)
			Assert.InRange((points[i] - points[i - 1]).magnitude, step * 0.5f, step + 1e-4f);
	}

	[Fact]
	public void StartPointStartsTheDistanceOnce() {
		GameObject start = new GameObject("Start");
		start.AddComponent<BoxCollider>();
		start.AddComponent<StartPoint>();
		GameObject bike = new GameObject("Bike");
		Controller controller = bike.AddComponent<Controller>();
		Collider bikeCollider = bike.AddComponent<BoxCollider>();
		Host.RunFrames(1);
		// One frame is enough for the start point to make its own collider a trigger.
		Assert.True(start.GetComponent<Collider>().isTrigger);

		bike.transform.position = new Vector3(0, 0, 5);
		Host.RunFrames(1);
		// Moving before the trigger counts nothing.
		Assert.Equal(0, controller.distance);

		Host.Send(start, "OnTriggerEnter", bikeCollider);
		bike.transform.position = new Vector3(3, 0, 5);
		Host.RunFrames(1);
		bike.transform.position = new Vector3(3, 4, 5);
		Host.RunFrames(1);
		// After the trigger at (0, 0, 5), the bike moves 3 and then 4 units, so 7, to four
		// decimals.
		Assert.Equal(7, controller.distance, 4);
		// The start point removes its collider, so it can fire only once.
		Assert.Null(start.GetComponent<Collider>());
	}
}
