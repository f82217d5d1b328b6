/*
 * Each frame, resets this object's world rotation to a fixed downward-facing orientation.
 */
using UnityEngine;

public class FollowProjector : MonoBehaviour {
    public Transform target;
    private Transform myTransform;
    /// <summary>
    /// Points along world down, with world forward as the up direction.
    /// </summary>
    private Quaternion rot = Quaternion.LookRotation(Vector3.down, Vector3.forward);

     void Start() {
        myTransform = transform;
    }

    void Update() {
      myTransform.rotation = rot;
    }
}
