/*
 * Each frame, turns this object to face the assigned camera, keeping the look rotation's pitch and
 * yaw but setting roll to 180 degrees.
 */
using UnityEngine;

public class AttachBillboard : MonoBehaviour {
    public Camera cameras;
	
	void Update () {
        if (cameras == null) return;

        var diff = cameras.transform.position - transform.position;

        var look = new Quaternion();
        look.SetLookRotation(diff);

        var euler = look.eulerAngles; 
        look.eulerAngles = new Vector3(euler.x, look.eulerAngles.y, 180);
           
        transform.rotation = look;
	}
}
