// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj != null)
				Host.doomed.Add(obj);
		}

		// False when null or destroyed.
		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public int layer;
		public bool isStatic;

		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		// A behaviour wakes (Awake) as it is added.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null)
				behaviour.send("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		// This object's first, then its children's, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		void collect<T>(List<T> found) where T : Component {
			foreach (Component component in components)
				if (component is T)
					found.Add((T)component);
			foreach (Transform child in transform.children)
				child.gameObject.collect(found);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	// Local values are relative to the parent; world values follow from them. There is no scale.
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting it keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Turns about an axis of its own, by radians.
		public void RotateAroundLocal(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		// Turning it off sends OnDisable.
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled && !value) {
					isEnabled = false;
					send("OnDisable");
				}
				isEnabled = value;
			}
		}

		// Calls the message by name, private or not, when the script has it.
		internal void send(string message, params object[] args) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}
	}

	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;
		internal bool started;

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		// Calls the method after time seconds, then every repeatRate seconds when that is above 0.
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invocations.Add(new Host.Invocation { target = this, method = methodName, due = Time.timeSinceLevelLoad + time, repeat = repeatRate });
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}
}
