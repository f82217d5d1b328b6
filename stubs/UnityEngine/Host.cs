// Stand-in for the Unity engine: the host's part, which no script calls. It runs frames on a game
// clock, hands behaviours the messages that physics and rendering would send, and keeps the time and
// the screen size.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Invocation> invocations = new List<Invocation>();
		static int frames;

		// Starts an empty level at time 0.
		public static void Reset() {
			objects.Clear();
			doomed.Clear();
			invocations.Clear();
			frames = 0;
			Time.timeSinceLevelLoad = 0;
		}

		// Each frame: Start once on enabled behaviours that have not started, then FixedUpdate and
		// Update on enabled ones, due Invokes, LateUpdate, and last what was destroyed goes.
		public static void RunFrames(int count) {
			for (int n = 0; n < count; n++) {
				Time.timeSinceLevelLoad = frames++ * Time.fixedDeltaTime;
				List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
				foreach (GameObject go in objects.ToArray())
					foreach (Component component in go.components)
						if (component is MonoBehaviour)
							behaviours.Add((MonoBehaviour)component);

				foreach (MonoBehaviour behaviour in behaviours) {
					if (behaviour.enabled && !behaviour.started) {
						behaviour.started = true;
						behaviour.send("Start");
					}
				}
				sendEnabled(behaviours, "FixedUpdate");
				sendEnabled(behaviours, "Update");
				foreach (Invocation invocation in invocations.ToArray()) {
					if (!invocation.target) {
						invocations.Remove(invocation);
					} else if (invocation.due <= Time.timeSinceLevelLoad) {
						if (invocation.repeat > 0)
							invocation.due += invocation.repeat;
						else
							invocations.Remove(invocation);
						invocation.target.send(invocation.method);
					}
				}
				sendEnabled(behaviours, "LateUpdate");

				while (doomed.Count > 0) {
					Object obj = doomed[0];
					doomed.RemoveAt(0);
					destroy(obj);
				}
			}
		}

		// Sends a message, such as OnTriggerEnter, OnBecameVisible or OnBecameInvisible, to every
		// behaviour of the object, disabled ones included.
		public static void Send(GameObject target, string message, params object[] args) {
			foreach (Component component in target.components.ToArray())
				if (component is Behaviour)
					((Behaviour)component).send(message, args);
		}

		static void sendEnabled(List<MonoBehaviour> behaviours, string message) {
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.enabled && behaviour.started)
					behaviour.send(message);
		}

		static void destroy(Object obj) {
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray())
					destroy(child.gameObject);
				foreach (Component component in go.components.ToArray())
					destroy(component);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			Component comp = obj as Component;
			if (comp != null) {
				Behaviour behaviour = comp as Behaviour;
				if (behaviour != null)
					behaviour.enabled = false;
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}
	}

	// Frames run on a fixed step, so every frame lasts fixedDeltaTime.
	public static class Time {
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen {
		public static int width { get; private set; } = 960;
		public static int height { get; private set; } = 640;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}
}
