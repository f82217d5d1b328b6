using UnityEngine;

/// <summary>
/// On first entry, this starts distance tracking and then removes its collider, so it fires only
/// once.
/// </summary>
public class StartPoint : MonoBehaviour {

	void Start() {
		collider.isTrigger = true;
		useGUILayout = false;
	}

	void OnTriggerEnter(Collider collider) {
		Controller.sharedController.StartDistance();
		Destroy(GetComponent<Collider>());
	}
}
