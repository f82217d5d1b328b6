using UnityEngine;

public class Rotate : MonoBehaviour 
{
	void Start ()
	{
		useGUILayout = false;
	}
	
	void Update () 
	{
		// RotateAroundLocal takes radians, so this turns one full circle per second.
		transform.RotateAroundLocal(Vector3.right, Time.deltaTime * 360 * Mathf.Deg2Rad);
	}
}
