using UnityEngine;

/// <summary>
/// Names of the download files: the asset-bundle hash table and the version files. The hash table
/// and the server's version file are kept per platform, as the bundles are built per platform.
/// </summary>
public static class Data
{
	// Folder under the server's asset-bundle root that holds the hash table and the bundles.
	public const string hashFileName = "bundle/";
	// The installed version file.
	public const string verName = "version.xml";
	// Folder of the downloaded scenario files.
	public const string advFileName = "adv";

	public static string getHashName()
	{
		return "hash_" + GetPlatformName() + ".xml";
	}

	public static string getVerName()
	{
		return "version_" + GetPlatformName() + ".xml";
	}

	static string GetPlatformName()
	{
		if (Application.platform == RuntimePlatform.Android)
			return "android";
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			return "ios";
		return "pc";
	}
}
