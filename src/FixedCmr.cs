/*
 * Flag that CameraManager reads, set to true in Start.
 */
using UnityEngine;

public class FixedCmr : MonoBehaviour {
	public bool isActive;

	void Start () {
		isActive = true;
	}
}
