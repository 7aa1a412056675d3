/*
 * Hashes files and strings, and checks bundle files against expected SHA-1 values. LoadHashTable
 * fills the shared static tables from the local hash XML. CompareFileHash then hashes a file and
 * looks its name up in fileHashTable, so LoadHashTable must run first or every check returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using j;

public static class FileHashUtil {
	public const string idPosition = "Table/FileHashTable.xml";
	
	public static Dictionary<string, string> fileHashTable = new Dictionary<string, string> ();
	
	public static Dictionary<string, string> nameEnabled = new Dictionary<string, string> ();
	
	private static string childFilter = PaneLoader.ShowForm(23094);
	
	public static string ComputeMD5Hash (string FilePath)
	{
		return ComputeHash (FilePath, new MD5CryptoServiceProvider ());
	}
	
	public static string ComputeMD5HashString (string str)
	{
		// childFilter is appended first, so the result differs from a plain MD5 of str.
		return ComputeHashFromString(str + childFilter, new MD5CryptoServiceProvider());
	}
	
	public static string ComputeSHA1Hash (string FilePath)
	{
		return ComputeHash (FilePath, new SHA1CryptoServiceProvider ());
	}
	
	public static string ComputeHash (string FilePath, HashAlgorithm Algorithm)
	{
		// A missing file throws here, before the try; after that, the finally closes the stream
		// even when hashing throws.
		FileStream Stream = File.OpenRead (FilePath);
		try
		{
			byte[] HashResult = Algorithm.ComputeHash(Stream);
			// BitConverter.ToString gives uppercase hex pairs joined by hyphens, and the
			// ShowForm(16156) text is removed from it.
			string Result = BitConverter.ToString (HashResult).Replace(PaneLoader.ShowForm(16156), string.Empty);
			return Result;
		}
		finally
		{
			Stream.Close ();
		}
	}
	
	public static string ComputeHashFromString (string str, HashAlgorithm algorithm)
	{
		StringBuilder Result = new StringBuilder ();                  
		// Encoding.ASCII turns non-ASCII characters into '?', so strings differing only there hash
		// alike.
		byte[] strByte = Encoding.ASCII.GetBytes (str);          
		byte[] resultByte = algorithm.ComputeHash (strByte);

		for (int i = 0; i < resultByte.Length; i += 1)
			Result.Append (resultByte [i].ToString (PaneLoader.ShowForm(23038)));

		return Result.ToString ();
	}
	
	/// <summary>
	/// Reads the hash table that DownProgress downloaded (hash_&lt;platform&gt;.xml in the local
	/// AssetBundles folder): each element under the root names a bundle file in its "name"
	/// attribute and holds the file's SHA-1 as its text. Both tables are refilled: fileHashTable for
	/// the hash checks, nameEnabled for the names of the bundles to check.
	/// </summary>
	public static void LoadHashTable ()
	{
		string folder = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			? Application.persistentDataPath : Application.dataPath;
		string path = folder + "/AssetBundles/" + Data.getHashName ();

		// The tables are cleared before the existence check, so a missing file leaves them empty.
		// Malformed XML throws from LoadXml after the clear.
		fileHashTable.Clear ();
		nameEnabled.Clear ();
		if (!File.Exists (path))
			return;

		System.Xml.XmlDocument doc = new System.Xml.XmlDocument ();
		doc.LoadXml (File.ReadAllText (path));
		foreach (System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
		{
			// Text and comment nodes have null Attributes and are skipped, as are elements without
			// a name; a repeated name keeps its last value.
			System.Xml.XmlAttribute name = node.Attributes != null ? node.Attributes ["name"] : null;
			if (name == null)
				continue;
			fileHashTable [name.Value] = node.InnerText.Trim ();
			nameEnabled [name.Value] = name.Value;
		}
	}

	public static int GetHashTableSize ()
	{
		return fileHashTable.Count;
	}
	
	public static string Md5Sum (string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding ();
		byte[] bytes = ue.GetBytes (strToEncrypt);
		
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
		byte[] hashBytes = md5.ComputeHash (bytes);
		
		string hashString = string.Empty;
		
		for (int i = 0; i < hashBytes.Length; i++) {
			// Each byte becomes lowercase hex padded to two digits, so 0x0A gives "0a". Sixteen
			// bytes already make 32 characters.
			hashString += System.Convert.ToString (hashBytes [i], 16).PadLeft (2, '0');
		}
		
		return hashString.PadLeft (32, '0');
	}
	
	public static string CompareFileHash (string filePath)
	{
		string hashCode = ComputeSHA1Hash (filePath);
		// Only '/' is treated as a separator; backslashes stay in the looked-up name.
		string fileName = filePath.Substring (filePath.LastIndexOf ("/") + 1);
		
		string hashInDisk;
		fileHashTable.TryGetValue(fileName, out hashInDisk);
		
		if (hashInDisk == null)
		{
			return null;
		}
		// Stored hashes are uppercased to match ComputeHash's uppercase output. The method returns
		// null for an absent name or a mismatch, otherwise the computed hash.
		hashInDisk = hashInDisk.ToUpper();
		if(hashInDisk.CompareTo(hashCode) != 0)
		{
			return null;
		}	
		
		return hashCode;
	}
}
