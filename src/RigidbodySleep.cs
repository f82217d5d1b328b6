using UnityEngine;

/// <summary>
/// Puts the rigidbody to sleep at start, so it stays still until disturbed.
/// </summary>
public class RigidbodySleep : MonoBehaviour  {
	void Start() {
		rigidbody.Sleep();
		useGUILayout = false;
		gameObject.isStatic = false;
	}
}
