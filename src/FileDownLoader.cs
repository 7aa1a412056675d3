using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// One file of the start-up download (the hash table, an asset bundle or the version file): its
/// server and local paths, its state, and the coroutines that fetch it.
/// States: IDLE = the local copy is still to be checked, NEED_CHECKING = it must be downloaded,
/// DOWNLOADING, DOWNLOAD_FINISHED = downloaded (or a valid local copy), NOMORE_CHECK = done.
/// </summary>
public class FileDownLoader
{
	public DownProgress downProgress;
	// Root address of the server's files (the version file is read from there).
	public string queryInstance;
	// The file's name in the hash table.
	public string dataCount;
	// The last download error; null while none.
	public string lastColor;
	// 0 to 1 while downloading; -1 after a failed download.
	public float progress;

	public string serverpath;
	public string localpath;

	eFILE_STATE state = eFILE_STATE.IDLE;

	string localVersion;
	string serverVersion;

	public void Set_ServerPath(string path) { serverpath = path; }
	public string Get_ServerPath() { return serverpath; }
	public void Set_LocalPath(string path) { localpath = path; }
	public string Get_LocalPath() { return localpath; }

	public eFILE_STATE GetFileState() { return state; }
	public void Set_NeedCheck() { state = eFILE_STATE.IDLE; }
	public void Set_NeedDown() { state = eFILE_STATE.NEED_CHECKING; }
	public void Set_DownLoading() { state = eFILE_STATE.DOWNLOADING; }
	public void Set_DownFinish() { state = eFILE_STATE.DOWNLOAD_FINISHED; }
	public void Set_NomoreCheck() { state = eFILE_STATE.NOMORE_CHECK; }
	public bool IsNomoreCheck() { return state == eFILE_STATE.NOMORE_CHECK; }

	public float GetProgress() { return progress; }

	/// <summary>
	/// Fetches serverPath into localPath. On success the file is written and the state becomes
	/// DOWNLOAD_FINISHED; on failure the error is kept, progress becomes -1 and the screen shows
	/// its network error.
	/// </summary>
	public IEnumerator ServerFileDownload(string serverPath, string localPath)
	{
		lastColor = null;
		progress = 0f;
		WWW www = new WWW(serverPath);
		while (!www.isDone)
		{
			progress = www.progress;
			yield return null;
		}

		if (www.error != null)
		{
			lastColor = www.error;
			progress = -1f;
			www.Dispose();
			if (downProgress != null)
				downProgress.FailedNetMessage();
			yield break;
		}

		FileInfo info = new FileInfo(localPath);
		if (!info.Directory.Exists)
			Directory.CreateDirectory(info.Directory.FullName);
		File.WriteAllBytes(localPath, www.bytes);
		www.Dispose();

		progress = 1f;
		state = eFILE_STATE.DOWNLOAD_FINISHED;
	}

	/// <summary>
	/// True when the file exists and its SHA-1 matches the hash table's value for its name.
	/// </summary>
	public bool FileValidCheck(string path)
	{
		FileInfo info = new FileInfo(path);
		if (!info.Exists)
			return false;

		string hash;
		if (!FileHashUtil.fileHashTable.TryGetValue(info.Name, out hash) || hash == null)
			return false;

		return hash.ToUpper().CompareTo(FileHashUtil.ComputeSHA1Hash(path)) == 0;
	}

	/// <summary>Reads the installed version.</summary>
	public void ReadLocalVerInfo(string path)
	{
		localVersion = File.ReadAllText(path).Trim();
	}

	/// <summary>
	/// Reads the server's version file (named as the local copy at path) and keeps a copy at path.
	/// The same version as the installed one goes straight to the next scene; another version
	/// starts the download as on a first run.
	/// </summary>
	public IEnumerator ReadSvVerInfo(string path)
	{
		WWW www = new WWW(queryInstance + Path.GetFileName(path));
		yield return www;

		if (www.error != null)
		{
			lastColor = www.error;
			progress = -1f;
			www.Dispose();
			downProgress.FailedNetMessage();
			yield break;
		}

		serverVersion = www.text.Trim();
		www.Dispose();
		File.WriteAllText(path, serverVersion);

		if (serverVersion == localVersion)
			downProgress.phase = DownProgress.SCENE_PHASE.NEXTScene;
		else
			downProgress.phase = DownProgress.SCENE_PHASE.CheckExtMemory;
	}

	/// <summary>Saves the server's version, once read, as the file at path.</summary>
	public IEnumerator SaveVerInfo(string path)
	{
		yield return null;

		if (serverVersion == null)
			yield break;

		FileInfo info = new FileInfo(path);
		if (!info.Directory.Exists)
			Directory.CreateDirectory(info.Directory.FullName);
		File.WriteAllText(path, serverVersion);
	}
}
