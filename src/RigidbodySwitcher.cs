using UnityEngine;

/// <summary>
/// Keeps the parent's rigidbody frozen until something enters this trigger, then lets it fall. The
/// trigger object is removed once the body sleeps, checked every second, or after 5 seconds at
/// most.
/// </summary>
public class RigidbodySwitcher : MonoBehaviour {

	Rigidbody body;

	void Start() {
		body = transform.parent.rigidbody;
		body.isKinematic = true;
		useGUILayout = false;
		gameObject.isStatic = false;
	}

	void OnTriggerEnter(Collider collider) {
		body.isKinematic = false;
		body.WakeUp();
		// Each new entry schedules its own checks and timeout.
		InvokeRepeating("checkSleeping", 1, 1);
		Invoke("sleep", 5);
	}

	void checkSleeping() {
		if (body.IsSleeping()) {
			body.isKinematic = true;
			Destroy(gameObject);
		}
	}

	void sleep() {
		body.isKinematic = true;
		Destroy(gameObject);
	}
}
