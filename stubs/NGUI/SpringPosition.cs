// Stand-in for NGUI's SpringPosition (NGUI is not in the first commit): springs its object's local position
// to target over (simulated) time, then switches itself off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	float mThreshold = 0f;

	void Update()
	{
		float delta = Time.deltaTime;
		Vector3 now = transform.localPosition;
		if (mThreshold == 0f) mThreshold = (target - now).magnitude * 0.001f;
		now = NGUIMath.SpringLerp(now, target, strength, delta);
		if (mThreshold >= (target - now).magnitude)
		{
			now = target;
			enabled = false;
		}
		transform.localPosition = now;
	}

	/// <summary>Starts (or retargets) the spring of go towards pos.</summary>
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.mThreshold = 0f;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}
}
