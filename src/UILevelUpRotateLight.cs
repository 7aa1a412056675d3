/*
 * Spins this object about its local z axis for as long as it lives, lowering the angle once per
 * fixed step while x and y stay fixed.
 */
using System.Collections;
using j;
using UnityEngine;

public class UILevelUpRotateLight : MonoBehaviour
{
    private float angle;

    private void Start()
    {
        StartCoroutine(Rotate());
    }

    private IEnumerator Rotate()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            // Scaling by fixedDeltaTime makes the looked-up rate a per-second speed.
            angle -= SelectionStream.gpp(130131) * Time.fixedDeltaTime;
            transform.localEulerAngles = new Vector3(SelectionStream.gpp(130135), SelectionStream.gpp(130139), angle);
        }
    }
}
