// Stand-in for the Unity engine: the built-in components and assets that the scripts use. They keep
// their state; physics and rendering are not rebuilt.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		// The scene's first camera.
		public static Camera mainCamera {
			get {
				foreach (GameObject go in Host.objects) {
					Camera camera = go.GetComponent<Camera>();
					if (camera)
						return camera;
				}
				return null;
			}
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		bool sleeping;

		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	public class MeshCollider : Collider {
		public bool convex;
	}

	public class Material : Object {
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv;
		int[] indices = new int[0];

		// Each index must name one of the vertices.
		public int[] triangles {
			get { return indices; }
			set {
				foreach (int i in value)
					if (i < 0 || i >= vertices.Length)
						throw new ArgumentException("Mesh.triangles: index " + i + " is out of bounds of " + vertices.Length + " vertices");
				indices = value;
			}
		}

		public void Clear() {
			vertices = new Vector3[0];
			uv = null;
			indices = new int[0];
		}

		// Bounds and normals serve rendering, which is not rebuilt.
		public void RecalculateBounds() {
		}

		public void RecalculateNormals() {
		}
	}

	public class MeshFilter : Component {
		Mesh instance;

		// The object's own mesh, made on first use.
		public Mesh mesh {
			get {
				if (instance == null)
					instance = new Mesh();
				return instance;
			}
		}
	}

	public class MeshRenderer : Component {
		public Material material;
	}
}
