/*
 * Spins this object continuously about its local z axis, at a turn speed Start picks at random,
 * replacing the inspector value.
 */
using UnityEngine;

public class UIRotationLoop : MonoBehaviour {

	public float m_fTurnSpeed = 10.0f;

	// Use this for initialization
	void Start () {
	
		// Integer Random.Range excludes 3, so every case below is reachable.
		int r = Random.Range(0, 3);
		switch (r) {
		case 0:
			m_fTurnSpeed = 10.0f;
			break;
		case 1:
			m_fTurnSpeed = 50.0f;
			break;
		case 2:
			m_fTurnSpeed = -10.0f;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (enabled) {
			if(gameObject.active){

				Vector3 angle =  gameObject.transform.localEulerAngles;
				angle.z = angle.z + Time.deltaTime * m_fTurnSpeed;
				gameObject.transform.localEulerAngles = angle;

			}
		}
	}
}
