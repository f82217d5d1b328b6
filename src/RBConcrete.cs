/*
 * Ten seconds after start, removes every Rigidbody on this object and its children, turning their
 * mesh colliders non-convex so the pieces freeze in place.
 */
using UnityEngine;

public class RBConcrete : MonoBehaviour {
	void Start () {
		Invoke("concrete", 10);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void concrete()
	{
		Rigidbody[] childrenRigidbodies = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody child in childrenRigidbodies)
		{
			MeshCollider collider = child.GetComponent<MeshCollider>();
			if(collider)
			{
				// Set before removal, since Destroy only takes effect at frame end.
				collider.convex = false;
			}
			Destroy(child);
		}
	}
}
