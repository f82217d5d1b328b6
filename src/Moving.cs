/*
 * Moves the object back and forth along axis on a sine wave of the given amplitude and period,
 * updating only while a camera sees it.
 */
using UnityEngine;

public class Moving : MonoBehaviour {

	Transform myTransform;
	Vector3 startPos;
	public Vector3 axis = new Vector3(1, 0, 0);
	public float amplitude = 2;
	public float period = 4;

	void Start() {
		myTransform = transform;
		startPos = myTransform.position;
		enabled = false;
		useGUILayout = false;
	}

	void Update () {
		// The phase comes from level time, so an object that reappears jumps to the wave's current
		// point rather than where it stopped.
		float shift = Mathf.Sin(Time.timeSinceLevelLoad * Mathf.PI * 2 / period) * amplitude;
		myTransform.position = startPos + axis * shift;
	}

	void OnBecameVisible() {
		print("ON VISIBLE");
		enabled = true;
	}

	void OnBecameInvisible() {
		enabled = false;
	}
}
