/*
 * Counts fixed-step time while checking is on; once the count passes timeoutSeconds it reports a
 * network error through RegisterMember. StopTimeCheck resets the count.
 */
using UnityEngine;

public class NetTimeChecker : MonoBehaviour
{
	public float elapsedTime;
	public bool isChecking;
	public float timeoutSeconds = j.SelectionStream.gpp(23904);
	
	
	/// <summary>
	/// Does not reset elapsedTime, so a second start without a stop continues from the old count.
	/// </summary>
	public void StartTimeCheck()
	{
		this.isChecking = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23892)) != 0);
	}
	
	public void StopTimeCheck()
	{
		this.isChecking = (System.Convert.ToInt32(j.SelectionStream.ShowForm(23896)) != 0);
		this.elapsedTime = j.SelectionStream.gpp(23900);
	}
	
	private void FixedUpdate()
	{
		if (this.isChecking)
		{
			this.elapsedTime += Time.fixedDeltaTime;
			// isChecking is not cleared here, so NetError is called again on every fixed step
			// until StopTimeCheck. With fixedDeltaTime 0.02 that is 50 calls a second.
			if (this.elapsedTime > this.timeoutSeconds)
			{
				RegisterMember component = GameObject.Find(j.PaneLoader.ShowForm(13885)).GetComponent<RegisterMember>();
				component.NetError(string.Empty);
			}
		}
	}
}
