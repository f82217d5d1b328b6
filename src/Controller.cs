using UnityEngine;

/// <summary>
/// Sits on the bike. The scene's one Controller is sharedController.
/// </summary>
public class Controller : MonoBehaviour {

	public static Controller sharedController;

	/// <summary>
	/// Units travelled since StartDistance; 0 until then.
	/// </summary>
	public float distance;

	bool counting;
	Vector3 lastPosition;

	void Awake() {
		sharedController = this;
	}

	public void StartDistance() {
		counting = true;
		distance = 0;
		lastPosition = transform.position;
	}

	void Update() {
		if (!counting) {
			return;
		}
		Vector3 position = transform.position;
		distance += (position - lastPosition).magnitude;
		lastPosition = position;
	}
}
