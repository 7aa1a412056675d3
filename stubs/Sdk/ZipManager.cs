// Stand-in for the SharpZip helper (SharpZip.ZipManager) that the game unzips its downloads with;
// the unzipping itself is done for real by SharpZipLib.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace SharpZip
{
	public static class ZipManager
	{
		/// <summary>
		/// Extracts zipFile (protected by password, or null) into folder, which is made if missing,
		/// and deletes the archive afterwards when deleteZipFile is set. False when the archive
		/// could not be read or extracted.
		/// </summary>
		public static bool UnZipFiles(string zipFile, string folder, string password, bool deleteZipFile)
		{
			try
			{
				new FastZip { Password = password }.ExtractZip(zipFile, folder, null);
			}
			catch (Exception e) when (e is IOException || e is ZipException || e is UnauthorizedAccessException)
			{
				Debug.Log("ZipManager.UnZipFiles " + zipFile + ": " + e.Message);
				return false;
			}
			if (deleteZipFile)
				File.Delete(zipFile);
			return true;
		}
	}
}
