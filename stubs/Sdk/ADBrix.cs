// Stand-in for the ADBrix analytics SDK (ADBrix with its event enums). There is no analytics
// service here: each event is written to the log and goes no further.
using UnityEngine;

public static class ADBrix
{
	public enum EFirstTimeExperience
	{
		TITLE_VIEW,
		TRIAL_START,
		LOGIN_DONE,
		ADBrixEventTypeCustom8,
		ADBrixEventTypeCustom9,
	}

	public enum EADBrixRetention
	{
		Retention03Day,
		Buy_Item,
	}

	public static void StartUp()
	{
		Debug.Log("ADBrix StartUp");
	}

	public static void FirstTimeExperience(EFirstTimeExperience activity)
	{
		Debug.Log("ADBrix FirstTimeExperience " + activity);
	}

	public static void Retention(EADBrixRetention activity)
	{
		Debug.Log("ADBrix Retention " + activity);
	}

	public static void GiftRuby(string productId)
	{
		Debug.Log("ADBrix GiftRuby " + productId);
	}
}
