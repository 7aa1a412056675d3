using UnityEngine;

/// <summary>
/// The user's option flags (OPFLAG), kept in the player preferences under the flag's name. A
/// flag that was never written counts as on, so its menu shows enabled.
/// </summary>
public static class UserOption
{
	public static bool GetOptionFlag(OPFLAG flag)
	{
		return PlayerPrefs.GetInt("UserOption." + flag.ToString(), 1) != 0;
	}
}
