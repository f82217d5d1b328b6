/*
 * Steers the main camera toward point while facing look. setupCamera snaps to both at once, and
 * FixedUpdate then eases toward them, so changing either field gives a smooth pan.
 */
using UnityEngine;

public class Operator : MonoBehaviour {
	public Transform target;
	public Vector3 look;
	public Vector3 point;
	public float smoothTime;

	Transform cameraTransform;
	Vector3 pointSpeed;
	Vector3 currentLook;
	Vector3 lookSpeed;
	
	protected void Start() {
		useGUILayout = false;
		cameraTransform = Camera.mainCamera.transform;
		setupCamera();
	}

	public void setupCamera() {
		cameraTransform = Camera.mainCamera.transform;
		
		cameraTransform.position = point;
		currentLook = look;
		
		cameraTransform.rotation = Quaternion.LookRotation(currentLook - cameraTransform.position);
	}

	protected void FixedUpdate() {
		// With a 0.02 fixed step and smoothTime 1, the camera covers 0.4 of the remaining distance
		// each step and the look target 0.2.
		cameraTransform.position = Vector3.Lerp(cameraTransform.position, point, Time.fixedDeltaTime * 20 * smoothTime);
		currentLook = Vector3.Lerp(currentLook, look, Time.fixedDeltaTime * 10 * smoothTime);
		
		cameraTransform.rotation = Quaternion.LookRotation(currentLook - cameraTransform.position);
	}
}
