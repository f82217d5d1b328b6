/*
 * Builds a road from the Bezier on the same object. The rendered strip goes on this object,
 * collider chunks and optional pylons go on child objects, and then the Bezier is removed. Every
 * generated mesh is kept in a list and destroyed when the component is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ramp : MonoBehaviour {

	public Material material;
	public Material pylonsMaterial;

	Bezier bezier;

	public float width = 5;
	public float height = 0.5f;

	List<Mesh> destroy = new List<Mesh>();

	protected void Start () {
		bezier = GetComponent<Bezier>();

		// Every builder reads the Bezier, so they must run before it is destroyed below.
		createMesh();
		createColliders();

		if (pylonsMaterial) {
			createPylons();
		}

		Destroy(bezier);
		gameObject.layer = Layers.road;
		// The road is marked static only when it has no rigidbody to move it.
		if (!rigidbody) {
			gameObject.isStatic = true;
		}
	}
	
	void Update () {
	}

	void OnDisable() {
		foreach(Mesh mesh in destroy) {
			Destroy(mesh); 
		}
	}

	/// <summary>
	/// Places two triangular prisms, 0.3 units thick, at each pylon point, one at each road edge.
	/// They run from 1 unit above the point down to 30 units below it.
	/// </summary>
	void createPylons() {
		var points = bezier.GetPylonsPoints(4);
		// Each point takes 12 vertices (6 per prism) and 42 indices, which is 7 triangles per
		// prism.
		var verts = new Vector3[points.Length * 12];
		var uvs = new Vector2[verts.Length];
		var tris = new int[points.Length * 42];

		for (int i = 0; i < points.Length; i ++) {
			int offset = i * 12;

			Vector3 v0 = points[i];
			verts[offset++] = v0 + new Vector3(width * 0.5f + 0, 1, -0.3f);
			verts[offset++] = v0 + new Vector3(width * 0.5f + 0, 1, 0.3f);
			verts[offset++] = v0 + new Vector3(width * 0.5f + 0.3f, 1, 0);
			verts[offset++] = v0 + new Vector3(width * 0.5f, -30, -0.3f);
			verts[offset++] = v0 + new Vector3(width * 0.5f, -30, 0.3f);
			verts[offset++] = v0 + new Vector3(width * 0.5f + 0.3f, -30, 0);
			verts[offset++] = v0 + new Vector3(-width * 0.5f, 1, 0.3f);
			verts[offset++] = v0 + new Vector3(-width * 0.5f, 1, -0.3f);
			verts[offset++] = v0 + new Vector3(-width * 0.5f - 0.3f, 1, 0);
			verts[offset++] = v0 + new Vector3(-width * 0.5f, -30, 0.3f);
			verts[offset++] = v0 + new Vector3(-width * 0.5f, -30, -0.3f);
			verts[offset++] = v0 + new Vector3(-width * 0.5f - 0.3f, -30, 0);

			offset = i * 12;
			// U runs from 0 at the top to 10 at the bottom, and v spans 0, 0.5 and 1 across the
			// three edges.
			uvs[offset++] = new Vector2(0, 0);
			uvs[offset++] = new Vector2(0, 0.5f);
			uvs[offset++] = new Vector2(0, 1);
			uvs[offset++] = new Vector2(10, 0);
			uvs[offset++] = new Vector2(10, 0.5f);
			uvs[offset++] = new Vector2(10, 1);
			uvs[offset++] = new Vector2(0, 0);
			uvs[offset++] = new Vector2(0, 0.5f);
			uvs[offset++] = new Vector2(0, 1);
			uvs[offset++] = new Vector2(10, 0);
			uvs[offset++] = new Vector2(10, 0.5f);
			uvs[offset++] = new Vector2(10, 1);
		}

		for (int i = 0; i < points.Length; i++) {
			int v = i * 12;
			int t = i * 42;
			// The first triangle caps the top of the prism, and each following pair covers one
			// side; there is no bottom cap.
			tris[t++] = v + 0;
			tris[t++] = v + 1;
			tris[t++] = v + 2;
			
			tris[t++] = v + 0;
			tris[t++] = v + 3;
			tris[t++] = v + 1;
			
			tris[t++] = v + 1;
			tris[t++] = v + 3;
			tris[t++] = v + 4;
			
			tris[t++] = v + 1;
			tris[t++] = v + 4;
			tris[t++] = v + 2;
			
			tris[t++] = v + 2;
			tris[t++] = v + 4;
			tris[t++] = v + 5;
			
			tris[t++] = v + 2;
			tris[t++] = v + 5;
			tris[t++] = v + 0;
			
			tris[t++] = v + 0;
			tris[t++] = v + 5;
			tris[t++] = v + 3;
			
			tris[t++] = v + 6 + 0;
			tris[t++] = v + 6 + 1;
			tris[t++] = v + 6 + 2;
			
			tris[t++] = v + 6 + 0;
			tris[t++] = v + 6 + 3;
			tris[t++] = v + 6 + 1;
			
			tris[t++] = v + 6 + 1;
			tris[t++] = v + 6 + 3;
			tris[t++] = v + 6 + 4;
			
			tris[t++] = v + 6 + 1;
			tris[t++] = v + 6 + 4;
			tris[t++] = v + 6 + 2;
			
			tris[t++] = v + 6 + 2;
			tris[t++] = v + 6 + 4;
			tris[t++] = v + 6 + 5;
			
			tris[t++] = v + 6 + 2;
			tris[t++] = v + 6 + 5;
			tris[t++] = v + 6 + 0;
			
			tris[t++] = v + 6 + 0;
			tris[t++] = v + 6 + 5;
			tris[t++] = v + 6 + 3;
		}

		
		createMesh(verts, uvs, tris, pylonsMaterial);
	}

	/// <summary>
	/// Sweeps a box cross-section, width by height, along the spline. Each spline point adds a ring
	/// of four corners: right-top, left-top, left-bottom and right-bottom.
	/// </summary>
	void createMesh() {
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		Vector3[] spline = bezier.GetSpline(1);
		var verts = new Vector3[spline.Length * 4];
		var uvs = new Vector2[verts.Length];
		var tris = new int[(spline.Length - 1) * 24];
		
		float l = 0;
		for (int i = 0; i < spline.Length; i++) {
			Vector3 a, b;
			if (i < spline.Length - 1) {
				a = spline[i];
				b = spline[i + 1];
			} else {
				a = spline[i];
				// The last point has no next point, so forward stands in as its direction.
				b = spline[i] + Vector3.forward;
			}

			// The direction is perpendicular to both the segment and the x axis, so the box's
			// thickness tilts with the slope.
			Vector3 upright = Vector3.Cross(a - b, -Vector3.right).normalized;
			if (i == 0 || i == spline.Length - 1) {
				// A zero thickness at both ends flattens them to a line, which closes the tube
				// without cap triangles.
				upright = Vector3.zero;
			}

			int offset = i * 4;
			verts[offset    ] = a + Vector3.right * width * 0.5f + upright * height * 0.5f;
			verts[offset + 1] = a - Vector3.right * width * 0.5f + upright * height * 0.5f;
			verts[offset + 2] = a - Vector3.right * width * 0.5f - upright * height * 0.5f;
			verts[offset + 3] = a + Vector3.right * width * 0.5f - upright * height * 0.5f;

			uvs[offset    ] = new Vector2(l, 0);
			uvs[offset + 1] = new Vector2(l, 1);
			uvs[offset + 2] = new Vector2(l, 0);
			uvs[offset + 3] = new Vector2(l, 1);

			// U grows by a tenth of the distance travelled, so the texture repeats every 10 units
			// along the road.
			l += (b - a).magnitude * 0.1f;
		}

		// Each segment joins ring v..v+3 to ring v+4..v+7 with two triangles per side: top, left,
		// bottom and right. That gives 24 indices, and a one-point spline gives none.
		for (int i = 0; i < spline.Length - 1; i++) {
			int offset = i * 24;
			int v = i * 4;
			tris[offset++] = v + 0;
			tris[offset++] = v + 0 + 5;
			tris[offset++] = v + 0 + 4;
			
			tris[offset++] = v + 0;
			tris[offset++] = v + 0 + 1;
			tris[offset++] = v + 0 + 5;
			
			tris[offset++] = v + 0 + 1;
			tris[offset++] = v + 0 + 2;
			tris[offset++] = v + 0 + 5;
			
			tris[offset++] = v + 0 + 2;
			tris[offset++] = v + 0 + 6;
			tris[offset++] = v + 0 + 5;
			
			tris[offset++] = v + 0 + 2;
			tris[offset++] = v + 0 + 3;
			tris[offset++] = v + 0 + 6;
			
			tris[offset++] = v + 0 + 3;
			tris[offset++] = v + 0 + 7;
			tris[offset++] = v + 0 + 6;
			
			tris[offset++] = v + 0 + 3;
			tris[offset++] = v + 0 + 4;
			tris[offset++] = v + 0 + 7;
			
			tris[offset++] = v + 0 + 3;
			tris[offset++] = v + 0 ;
			tris[offset++] = v + 0 + 4;
		}

		Mesh mesh = filter.mesh;
		destroy.Add(mesh);
		mesh.Clear();
		mesh.vertices = verts;
		mesh.uv = uvs;
		mesh.triangles = tris;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		
		MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
		renderer.material = material;
	}

	void createColliders() {
		// Each point array the Bezier hands over becomes its own collider object with the same box
		// profile. Because the ends of every array are flattened, each chunk is flat at its ends
		// too.
		bezier.EachSegment(4, (Vector3[] points) => {

			var verts = new Vector3[points.Length * 4];
			var tris = new int[(points.Length - 1) * 24];
			
			for (int i = 0; i < points.Length; i++) {
				Vector3 a, b;
				if (i < points.Length - 1) {
					a = points[i];
					b = points[i + 1];
				} else {
					a = points[i];
					b = points[i] + Vector3.forward;
				}
				
				Vector3 upright = Vector3.Cross(a - b, -Vector3.right).normalized;
				if (i == 0 || i == points.Length - 1) {
					upright = Vector3.zero;
				}
				
				int offset = i * 4;
				verts[offset    ] = a + Vector3.right * width * 0.5f + upright * height * 0.5f;
				verts[offset + 1] = a - Vector3.right * width * 0.5f + upright * height * 0.5f;
				verts[offset + 2] = a - Vector3.right * width * 0.5f - upright * height * 0.5f;
				verts[offset + 3] = a + Vector3.right * width * 0.5f - upright * height * 0.5f;
			}
			
			for (int i = 0; i < points.Length - 1; i++) {
				int offset = i * 24;
				int v = i * 4;
				tris[offset++] = v + 0;
				tris[offset++] = v + 0 + 5;
				tris[offset++] = v + 0 + 4;
				
				tris[offset++] = v + 0;
				tris[offset++] = v + 0 + 1;
				tris[offset++] = v + 0 + 5;
				
				tris[offset++] = v + 0 + 1;
				tris[offset++] = v + 0 + 2;
				tris[offset++] = v + 0 + 5;
				
				tris[offset++] = v + 0 + 2;
				tris[offset++] = v + 0 + 6;
				tris[offset++] = v + 0 + 5;
				
				tris[offset++] = v + 0 + 2;
				tris[offset++] = v + 0 + 3;
				tris[offset++] = v + 0 + 6;
				
				tris[offset++] = v + 0 + 3;
				tris[offset++] = v + 0 + 7;
				tris[offset++] = v + 0 + 6;
				
				tris[offset++] = v + 0 + 3;
				tris[offset++] = v + 0 + 4;
				tris[offset++] = v + 0 + 7;
				
				tris[offset++] = v + 0 + 3;
				tris[offset++] = v + 0 ;
				tris[offset++] = v + 0 + 4;
			}


			// No material is passed, so the chunk gets a collider but no renderer.
			GameObject go = createMesh(verts, null, tris, null);
			go.AddComponent<MeshCollider>();
			go.isStatic = true;
			go.layer = Layers.road;

		});
	}

	/// <summary>
	/// Creates a child named Mesh at the parent's origin with no rotation, so the vertices sit in
	/// this object's local space. It registers the mesh for cleanup and adds a renderer only when a
	/// material is given.
	/// </summary>
	GameObject createMesh(Vector3[] verts, Vector2[] uvs, int[] tris, Material mat) {
		GameObject go = new GameObject("Mesh");
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		MeshFilter filter = go.AddComponent<MeshFilter>();
		Mesh mesh = filter.mesh;
		mesh.vertices = verts;
		mesh.uv = uvs;
		mesh.triangles = tris;
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		destroy.Add(mesh);
		
		if (mat) {
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.material = mat;
		}

		return go;
	}
}
