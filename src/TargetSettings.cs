/*
 * Inspector-set flag for a demo build, plus a full-version link string.
 */
using UnityEngine;

public class TargetSettings : MonoBehaviour {
	public bool isDemoversion;
	public string fullVersionLink = string.Empty;
}
