/*
 * Keeps this object under the main camera horizontally, following it each frame after camera
 * movement.
 */
using UnityEngine;

public class World : MonoBehaviour {
	// attributes
	private Transform myTransform; 
	private Transform cameraTransform; 
	
	void  Start (){
		myTransform = transform;
		cameraTransform = Camera.mainCamera.transform;
	
		myTransform.position = cameraTransform.position;
		
		useGUILayout = false;
	}
	
	
	void  LateUpdate (){
		Vector3 newPos = cameraTransform.position;
		// Start copied the camera's height too; from here the height stays zero.
		newPos.y = 0;
		
		// only move horizontally
		myTransform.position = newPos;
	}
}
