using UnityEngine;

/// <summary>
/// When the object leaves view, its rigidbody and this component are removed, leaving it fixed.
/// </summary>
public class RigidbodyVisible : MonoBehaviour 
{

	void Start()
	{
		useGUILayout = false;
		gameObject.isStatic = false;
	}

	void OnBecameVisible()
	{
	}

	void OnBecameInvisible()
	{
		Destroy(rigidbody);
		Destroy(this);
	}
}
