/*
 * Checks GUIHelper's scaling to the screen, the Rect and Vector2 helpers against worked numbers,
 * and GetParentComponent's upward search, which starts on the component's own object.
 */
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest {
	[Fact]
	public void GUIHelperMatchesItsComments() {
		Screen.SetResolution(1920, 1080, true);
		// Bounds are half of 1920 × 1080, so the GUI matrix scales X and Y by 2 and leaves Z
		// alone.
		Assert.Equal(new Rect(0, 0, 960, 540), GUIHelper.bounds);
		Matrix4x4 m = GUIHelper.matrix();
		Assert.Equal(new[] { 2f, 2f, 1f }, new[] { m[0, 0], m[1, 1], m[2, 2] });

		Rect r = new Rect(10, 20, 100, 50);
		Assert.Equal(new Rect(15, 25, 90, 40), r.Inset(5));
		// Sides go left, top, right, bottom: width 100 − 1 − 3 = 96, height 50 − 2 − 4 = 44.
		Assert.Equal(new Rect(11, 22, 96, 44), r.Inset(1, 2, 3, 4));
		// The anchor stays: 0.5, 0.5 keeps the centre (60, 45).
		Assert.Equal(new Rect(50, 40, 20, 10), r.Resize(0.5f, 0.5f, 20, 10));
		// Halving to 50 × 25 about the centre moves the corner by a quarter of the old size: 10 +
		// 25 = 35, 20 + 12.5 = 32.5.
		Assert.Equal(new Rect(35, 32.5f, 50, 25), r.Scale(0.5f, 0.5f, 0.5f, 0.5f));
		// One factor scales about the origin, position too.
		Assert.Equal(new Rect(20, 40, 200, 100), r.Scale(2));

		// The vector is scaled until its larger ratio to the limits is 1: (10, 5) is halved, and
		// (1, -4) grows by 1.25, so it can lengthen too.
		Assert.Equal(new Vector2(5, 2.5f), new Vector2(10, 5).Truncate(5, 5));
		Assert.Equal(new Vector2(1.25f, -5), new Vector2(1, -4).Truncate(5, 5));
	}

	[Fact]
	public void GetParentComponentFindsTheNearestOrNull() {
		GameObject root = new GameObject("Root");
		root.AddComponent<Rigidbody>();
		GameObject middle = new GameObject("Middle");
		middle.transform.parent = root.transform;
		Rigidbody middleBody = middle.AddComponent<Rigidbody>();
		GameObject leaf = new GameObject("Leaf");
		leaf.transform.parent = middle.transform;
		Collider leafCollider = leaf.AddComponent<BoxCollider>();

		// The leaf has no Rigidbody, so the nearest one is its parent's, not the root's.
		Assert.Same(middleBody, leafCollider.GetParentComponent<Rigidbody>());
		Assert.Same(leafCollider, leafCollider.GetParentComponent<Collider>());
		Assert.Null(leafCollider.GetParentComponent<MeshRenderer>());
	}
}
