/*
 * Loads character part prefabs from asset bundles by name, downloading a bundle into the local
 * cache first when no cached file exists, and keeps each loaded bundle and prefab in dictionaries
 * keyed by part name. Names are taken one at a time from the end of loadPartsNames, and each
 * loaded bundle calls loadNextCall until the list is empty; then loadAfterCall and passEndCall
 * fire and a collection is requested. isLoading marks a running pass, and requests that arrive
 * during one are queued and started from FixedUpdate. Reference counts decide what survives: a
 * collection unloads every cached part whose name has no count entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The count lives in a class so that the reference TryGetValue returns can change the dictionary
/// entry in place.
/// </summary>
public class PartsRefCount
{
	public uint						idPosition;								//해당 파츠의 레퍼런스 카운트
}

public class CharacterPartsManager : MonoBehaviour 
{
	// Folder of the part bundles and the face prefabs every character loads. Their values are not
	// in the first commit: each stands under its own name.
	public const string Resource_Folder = nameof(Resource_Folder);
	public const string Init_Face_Resource = nameof(Init_Face_Resource);
	public const string Init_Blink_Face_Resource = nameof(Init_Blink_Face_Resource);

	public AvataManager idPosition;
	/// <summary>
	/// Parameterless callback type, used for the chaining step, the per-request callback and the
	/// pass-end callback.
	/// </summary>
	public delegate void ExcuteCall();
	/// <summary>
	/// Step run after each bundle loads while names remain: loadPrePartsObject during the start-up
	/// pass and ExctueLoadingPartObject afterwards.
	/// </summary>
	private ExcuteCall loadNextCall;
	/// <summary>
	/// Callback of the current request, fired once when its pass completes but not when a download
	/// fails.
	/// </summary>
	private ExcuteCall loadAfterCall;
	/// <summary>
	/// One-shot callback fired at the end of any pass, failed or complete; it is nulled before
	/// being invoked so the callee may register a new one.
	/// </summary>
	public ExcuteCall passEndCall;
	
	private Dictionary<string, AssetBundle> partsBundles;
	private Dictionary<string, GameObject> partsObjects;
	/// <summary>
	/// A part survives collections only while its name has an entry here.
	/// </summary>
	private Dictionary<string, PartsRefCount> partsRefCounts;
	
	/// <summary>
	/// SetLoadPartsObject reads this name to key its result, so only one bundle load may run at a
	/// time.
	/// </summary>
	private string loadingPartsName;
	private List<string> loadPartsNames;
	private LoadAssetBundleData assetBundleLoader;
	
	private bool isLoading;
	private bool needGarbageCollect;
	/// <summary>
	/// Counts the LoadPartsObjects calls that were not queued since the last collection, and is
	/// compared with GlobalData.akk.
	/// </summary>
	private int loadCount;
	private List<string> recentlyParts;
	/// <summary>
	/// Set by CoercionExcuteGarbageCollect so that the next collection ignores the GlobalData.akk
	/// threshold.
	/// </summary>
	private bool isCoercionCollect;

	private List<string> downloadPartsNames;

	/// <summary>
	/// A request made during a running pass waits here, with its callbacks combined in
	/// pendingAfterCall.
	/// </summary>
	private List<string> pendingPartsNames;
	private ExcuteCall pendingAfterCall;
	private bool hasPendingLoad;

	/// <summary>
	/// The collections are created at construction so that Awake can fill loadPartsNames.
	/// </summary>
	public CharacterPartsManager()
	{
		partsBundles                 = new Dictionary<string, AssetBundle>();
		partsObjects                 = new Dictionary<string, GameObject>();
		partsRefCounts               = new Dictionary<string, PartsRefCount>();

		loadingPartsName             = string.Empty;
		loadPartsNames               = new List<string>();
		recentlyParts                = new List<string>();

		downloadPartsNames           = new List<string>();
		pendingPartsNames            = new List<string>();
	}
	

	/// <summary>
	/// The costume name is added last, so it loads first. This start-up pass goes straight to
	/// LoadPartsBundle without the cache check or SetRecentlyParts, so it neither downloads nor
	/// counts toward loadCount.
	/// </summary>
	private void		Awake()
	{
		string ItemIdleName     = ClientConstString.BaseHairItems;
		string CostumeIdleName  = ClientConstString.BaseCostumeItems;

		loadPartsNames.Add(ItemIdleName);
		loadPartsNames.Add(CostumeIdleName);
		
		loadPrePartsObject();
	}
	
	
	private void Start()
	{
	}
	
	/// <summary>
	/// A queued request and collection both wait until no load is running, so a bundle is never
	/// unloaded during a load pass.
	/// </summary>
	private void		FixedUpdate()
	{
		// A pending load started here sets isLoading when it has names to fetch, and that makes
		// the collection below wait another step.
		if (isLoading == false && hasPendingLoad == true)
		{
			RunPendingLoad();
		}
		
		if(needGarbageCollect == false)
		{
			return;
		}
		
		if (isLoading == false)
		{
			// needGarbageCollect is cleared even when the collection returns early because of the
			// threshold, so the request waits until the next pass end sets it again.
			ExcuteGarbargeCollect();
			
			needGarbageCollect         = false;
		}
	}

	/// <summary>
	/// The queue is emptied and hasPendingLoad cleared before LoadPartsObjects is called; otherwise
	/// that method would queue the same names again instead of loading them.
	/// </summary>
	private void RunPendingLoad()
	{
		string[] names              = pendingPartsNames.ToArray();
		ExcuteCall afterCall        = pendingAfterCall;
		
		pendingPartsNames.Clear();
		pendingAfterCall            = null;
		hasPendingLoad              = false;
		
		LoadPartsObjects(names, afterCall);
	}
	
	/// <summary>
	/// Drops the current request's callback, so the pass ends without it; passEndCall is kept.
	/// </summary>
	public void ClearLoadAfterDelegate()
	{
		if(loadAfterCall != null)
		{
			loadAfterCall = null;
		}
	}
	
	
	/// <summary>
	/// Registers itself as loadNextCall, so each successful bundle brings it back for the next
	/// name; when no names remain, SetLoadPartsObject ends the pass instead.
	/// </summary>
	private void loadPrePartsObject()
	{
		loadNextCall             = new ExcuteCall(loadPrePartsObject);


		if (loadPartsNames.Count > 0)
		{
			isLoading                          = true;
			loadingPartsName                   = loadPartsNames[loadPartsNames.Count - 1];

			Coroutine coroutine = StartCoroutine(LoadPartsBundle(loadingPartsName));
		}
	}
	
	/// <summary>
	/// Single-name variant. A part that is already cached fires only loadAfterCallFun, at once,
	/// with no reference count increase and no passEndCall. Otherwise it replaces loadPartsNames
	/// and loadAfterCall outright, without consulting isLoading or the queue and without recording
	/// recent parts.
	/// </summary>
	public void LoadPartsObject(string partsName, ExcuteCall loadAfterCallFun)
	{
		loadPartsNames.Clear();
		
		if (partsObjects.ContainsKey(partsName) == true)
		{
			if(loadAfterCallFun != null)
			{
				loadAfterCallFun();
			}
			
			return;
		}
		
		loadPartsNames.Add(partsName);
		
		loadAfterCall         = loadAfterCallFun;
		
		if (loadPartsNames.Count > 0)
		{
			if (NeedDownLoadPartsObject() == true)
			{
				ExcuteDownLoadPartsObejct();
			}
			else
			{
				ExctueLoadingPartObject();
			}
		}
		else
		{
			if(loadAfterCall != null)
			{
				loadAfterCall();
				loadAfterCall = null;
			}
			
			if (passEndCall != null)
			{
				ExcuteCall tempCall     = passEndCall;
				passEndCall               = null;
				tempCall();
			}
		}
	}
	
	/// <summary>
	/// Empty names and already loaded parts are skipped; if nothing is left, callbacks fire at once
	/// and a collection is requested. A call during a running load is queued (names merged,
	/// callbacks combined) and starts from FixedUpdate when that load ends.
	/// </summary>
	public void LoadPartsObjects(string[] partsNames, ExcuteCall loadAfterCallFun)
	{
		// Queued names are de-duplicated; += on a null delegate yields just the added callback, so
		// the first queued request needs no special case.
		if (isLoading == true || hasPendingLoad == true)
		{
			for (int i = 0; i < partsNames.Length; i += 1)
			{
				if (pendingPartsNames.Contains(partsNames[i]) == false)
				{
					pendingPartsNames.Add(partsNames[i]);
				}
			}
			
			pendingAfterCall      += loadAfterCallFun;
			hasPendingLoad         = true;
			return;
		}
		
		// Every call that reaches this point is counted, whether or not any name needs loading.
		SetRecentlyParts(partsNames);
		loadPartsNames.Clear();
		
		for (int i = 0; i < partsNames.Length; i += 1)
		{
			// Skipping cached names here keeps SetLoadPartsObject from adding a key that is
			// already present.
			if (partsNames[i].Length > 0)
			{
				if (partsObjects.ContainsKey(partsNames[i]) == true)
				{
					continue;
				}
				
				loadPartsNames.Add(partsNames[i]);
			}
		}
		
		loadAfterCall         = loadAfterCallFun;
		
		if (loadPartsNames.Count > 0)
		{
			// If any name lacks a cached file, every missing file is downloaded first, and
			// ExctueLoadingPartObject then loads all the names.
			if (NeedDownLoadPartsObject() == true)
			{
				ExcuteDownLoadPartsObejct();
			}
			else
			{
				ExctueLoadingPartObject();
			}
		}
		else
		{
			if(loadAfterCall != null)
			{
				loadAfterCall();
				loadAfterCall = null;
			}
			
			if (passEndCall != null)
			{
				ExcuteCall tempCall     = passEndCall;
				passEndCall               = null;
				tempCall();
			}
			
			needGarbageCollect         = true;
		}
	}
	
	/// <summary>
	/// Records the requested names, empty and cached ones included, and advances loadCount by one
	/// per call.
	/// </summary>
	private void SetRecentlyParts(string[] partsNames)
	{
		recentlyParts.Clear();
		
		for (int i = 0; i < partsNames.Length; i += 1)
		{
			recentlyParts.Add(partsNames[i]);
		}
		
		loadCount                 += 1;
	}
	
	/// <summary>
	/// Collects the queued names that have no cached file under GlobalData.downloadPath; true if any
	/// must be downloaded.
	/// </summary>
	private bool NeedDownLoadPartsObject()
	{
		downloadPartsNames.Clear();
		
		string temp;
		for (int i = 0; i < loadPartsNames.Count; i += 1)
		{
			temp                    = loadPartsNames[i];
			
			// For a name such as hair01 the cache file is GlobalData.downloadPath + "hair01" + the
			// bundle extension; both download coroutines and ExctueLoadingPartObject build the
			// path the same way.
			string key              = GlobalData.downloadPath + temp + ClientConstString.AssetBundleExtension;
			FileInfo Info           = new FileInfo(key);
			
			if (Info.Exists == true)
			{
				continue;
			}
			else
			{
				downloadPartsNames.Add(temp);
			}
		}

		if (downloadPartsNames.Count > 0)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Downloads one name at a time from the end of downloadPartsNames; Do_DownloadParts removes
	/// that name and calls back here until the list is empty, and then the loading pass starts.
	/// </summary>
	private void ExcuteDownLoadPartsObejct()
	{
		if (downloadPartsNames.Count > 0)
		{
			isLoading            = true;
			StartCoroutine(Do_DownloadParts(downloadPartsNames[downloadPartsNames.Count - 1]));
		}
		else
		{
			ExctueLoadingPartObject();
		}
	}

	/// <summary>
	/// Writes the bundle into the local cache and then moves on. A failed download or, on Android,
	/// too little external storage drops the whole request and fires only passEndCall, not
	/// loadAfterCall.
	/// </summary>
	private IEnumerator Do_DownloadParts(string parsName)
	{
		string filepath         = GlobalData.downloadPath + parsName + ClientConstString.AssetBundleExtension;
		string getPartPath      = GlobalData.resourceSvrURI + parsName + ClientConstString.AssetBundleExtension;
		
		WWW download            = new WWW(getPartPath);
		yield return download;
		
		if (download.isDone == true)
		{
			if (download.error == null)
			{
				bool IsEnoughSize;
				
				if(Application.platform == RuntimePlatform.Android)
				{
					IsEnoughSize            = SOLMEVIAAndroidPluginManager.Instance().IsEnoughExteranlStorage(download.bytes.Length);
				}
				else
				{
					IsEnoughSize            = true;
				}
				
				if (IsEnoughSize == true)
				{
					// FileMode.Create overwrites any file already at the path.
					FileStream localCacheFile   = new FileStream(filepath, FileMode.Create);
					localCacheFile.Seek(0, SeekOrigin.Begin);
					localCacheFile.Write(download.bytes, 0, download.bytes.Length);
					localCacheFile.Close();
					
					// The finished name is the last entry, the one ExcuteDownLoadPartsObejct
					// passed in.
					downloadPartsNames.RemoveAt(downloadPartsNames.Count - 1);
					
					if (downloadPartsNames.Count > 0)
					{
						ExcuteDownLoadPartsObejct();
					}
					else
					{
						ExctueLoadingPartObject();
					}
				}
				else
				{
					// Clearing both lists and isLoading lets FixedUpdate start a queued request
					// and run a collection.
					loadPartsNames.Clear();
					downloadPartsNames.Clear();
					isLoading         = false;
					
					if (passEndCall != null)
					{
						// The callback is copied and nulled before the call, so a callback that
						// registers a new passEndCall keeps it.
						ExcuteCall tempEvent    = passEndCall;
						passEndCall               = null;
						tempEvent();
					}
				}
			}
			else
			{
				loadPartsNames.Clear();
				downloadPartsNames.Clear();
				isLoading         = false;
				
				if (passEndCall != null)
				{
					ExcuteCall tempEvent    = passEndCall;
					passEndCall               = null;
					tempEvent();
				}
			}
		}
		else
		{
			loadPartsNames.Clear();
			downloadPartsNames.Clear();
			isLoading         = false;
			
			if (passEndCall != null)
			{
				ExcuteCall tempEvent    = passEndCall;
				passEndCall               = null;
				tempEvent();
			}
		}
	}
	
	/// <summary>
	/// Loads the last remaining name, first fetching it through CoProc_DownloadParts if no cache
	/// file exists. It registers itself as loadNextCall, so SetLoadPartsObject returns here for
	/// each following name.
	/// </summary>
	private void ExctueLoadingPartObject()
	{
		isLoading         = true;
		loadingPartsName         = string.Empty;
		
		assetBundleLoader         = null;
		
		if (loadPartsNames.Count > 0)
		{
			loadNextCall         = new ExcuteCall(ExctueLoadingPartObject);
			
			loadingPartsName         = loadPartsNames[loadPartsNames.Count - 1];
			
			string key              = GlobalData.downloadPath + loadingPartsName + ClientConstString.AssetBundleExtension;
			FileInfo localPartsFile = new FileInfo(key);
			
			if(localPartsFile.Exists == true)
			{
				Coroutine coroutine = StartCoroutine(LoadPartsBundle(loadingPartsName));
			}
			else
			{
				Coroutine coroutine = StartCoroutine(CoProc_DownloadParts(loadingPartsName));
			}
		}
		else
		{
			// With no names left, the pass ends here just as it does in SetLoadPartsObject.
			isLoading             = false;
			
			if (loadNextCall != null)
			{
				loadNextCall         = null;
			}
			
			if(loadAfterCall != null)
			{
				loadAfterCall();
				loadAfterCall = null;
			}
			
			if (passEndCall != null)
			{
				ExcuteCall tempCall     = passEndCall;
				passEndCall               = null;
				tempCall();
			}
			
			needGarbageCollect             = true;
		}
	}
	
	/// <summary>
	/// Downloads one missing bundle into the cache and then loads it. It does not check storage
	/// space, and on failure it likewise fires only passEndCall.
	/// </summary>
	private IEnumerator CoProc_DownloadParts(string parsName)
	{
		string filepath         = GlobalData.downloadPath + parsName + ClientConstString.AssetBundleExtension;
		string getPartPath      = GlobalData.resourceSvrURI + parsName + ClientConstString.AssetBundleExtension;
		
		WWW download            = new WWW(getPartPath);
		yield return download;
		
		if (download.isDone == true)
		{
			if (download.error == null)
			{
				FileStream localCacheFile   = new FileStream(filepath, FileMode.Create);
				localCacheFile.Seek(0, SeekOrigin.Begin);
				localCacheFile.Write(download.bytes, 0, download.bytes.Length);
				localCacheFile.Close();
				
				StartCoroutine(LoadPartsBundle(parsName));
			}
			else
			{
				loadPartsNames.Clear();
				isLoading         = false;
				
				if (passEndCall != null)
				{
					ExcuteCall tempCall     = passEndCall;
					passEndCall               = null;
					tempCall();
				}
			}
		}
		else
		{
			loadPartsNames.Clear();
			isLoading         = false;
			
			if (passEndCall != null)
			{
				ExcuteCall tempCall     = passEndCall;
				passEndCall               = null;
				tempCall();
			}
		}
	}

	/// <summary>
	/// LoadAssetBundleData calls back only on success, so a bundle that fails to load ends the pass
	/// here, as a failed download does; otherwise isLoading would hold back every later request.
	/// </summary>
	private IEnumerator LoadPartsBundle(string partsName)
	{
		// Kept in assetBundleLoader while it is in flight; SetLoadPartsObject clears it once the
		// bundle is stored.
		LoadAssetBundleData loader  = new LoadAssetBundleData();
		assetBundleLoader           = loader;
		yield return StartCoroutine(loader.Load(partsName + ClientConstString.AssetBundleExtension, SetLoadPartsObject));
		
		if (loader.isLoaded == false)
		{
			loadPartsNames.Clear();
			isLoading               = false;
		}
	}

	/// <summary>
	/// Success callback of the loader. It stores the bundle and the prefab of the same name inside
	/// it, gives the part its first reference, drops the finished name from the end of the list,
	/// then either continues through loadNextCall or ends the pass.
	/// </summary>
	private void SetLoadPartsObject(WWW www)
	{
		AssetBundle SendPost    = www.assetBundle;
		GameObject returnValue  = SendPost.Load(loadingPartsName) as GameObject;
		
		// Dictionary.Add throws on a name that is already present, so callers filter out cached
		// names before queuing them.
		partsBundles.Add(loadingPartsName, SendPost);
		partsObjects.Add(loadingPartsName, returnValue);
		
		IncresePartsRefCount(loadingPartsName);
		
		if (loadPartsNames.Count > 0)
		{
			loadPartsNames.RemoveAt(loadPartsNames.Count - 1);
		}
		
		loadingPartsName         = string.Empty;
		assetBundleLoader         = null;
			
		if (loadPartsNames.Count > 0)
		{
			if(loadNextCall != null)
			{
				loadNextCall();
			}
		}
		else
		{
			// isLoading is cleared before the callbacks fire, so one of them can start a new
			// request directly instead of having it queued.
			isLoading         = false;
			
			if (loadNextCall != null)
			{
				loadNextCall         = null;
			}
			
			if(loadAfterCall != null)
			{
				loadAfterCall();
				loadAfterCall = null;
			}
			
			if (passEndCall != null)
			{
				ExcuteCall tempCall     = passEndCall;
				passEndCall               = null;
				tempCall();
			}
			
			needGarbageCollect         = true;
		}
	}
	
	/// <summary>
	/// A new entry starts at 0 and is raised to 1 here, so a freshly loaded part begins with one
	/// reference.
	/// </summary>
	private void IncresePartsRefCount(string partsName)
	{
		PartsRefCount tempRef       = null;
		
		if (partsRefCounts.TryGetValue(partsName, out tempRef) == false)
		{
			tempRef                 = new PartsRefCount();
			partsRefCounts.Add(partsName, tempRef);
		}
		
		if (tempRef != null)
		{
			tempRef.idPosition      += 1;
		}
	}
	
	/// <summary>
	/// A name with no entry is ignored. When the count reaches 0 the entry is removed, which leaves
	/// the part for the next collection to unload. For example, a load gives 1, two GetParsObject
	/// calls give 3, and three calls here remove the entry.
	/// </summary>
	public void DecresePartsRefCount(string partsName)
	{
		PartsRefCount returnValue;
		
		if (partsRefCounts.TryGetValue(partsName, out returnValue) == false)
		{
			return;
		}
		
		if (returnValue != null)
		{
			returnValue.idPosition    -= 1;

			if (returnValue.idPosition <= 0)
			{
				partsRefCounts.Remove(partsName);
			}
		}
	}

	/// <summary>
	/// Each successful lookup adds a reference, so every fetch needs a matching
	/// DecresePartsRefCount before the part can be collected; an unknown name returns null and is
	/// not counted.
	/// </summary>
	public GameObject	GetParsObject(string partsname)
	{
		GameObject returnValue              = null;
		
		bool isExist                        = partsObjects.TryGetValue(partsname, out returnValue);
		

		if(isExist == true)
		{
			IncresePartsRefCount(partsname);
			
			return returnValue;
		}

		return null;
	}
	
	/// <summary>
	/// Makes the next collection ignore the threshold. Because it clears needGarbageCollect, that
	/// collection runs only after a pass end requests one.
	/// </summary>
	public void CoercionExcuteGarbageCollect()
	{
		loadCount                 = 0;
		isCoercionCollect         = true;
		needGarbageCollect        = false;
	}
	
	/// <summary>
	/// Without the forced flag, it runs only when GlobalData.akk is positive and loadCount has
	/// reached it. With akk at 3, for example, it runs after the third counted request and resets
	/// loadCount to 0. It then removes every cached part whose name has no reference count entry
	/// and unloads that part's bundle with Unload(true), which also destroys the objects loaded
	/// from it.
	/// </summary>
	private void ExcuteGarbargeCollect()
	{
		if (isCoercionCollect == false)
		{
			if(GlobalData.akk <= 0)
			{
				return;
			}
			
			if (loadCount < GlobalData.akk)
			{
				return;
			}
			
			loadCount                 = 0;
		}
		else
		{
			isCoercionCollect         = false;
		}
		
		List<string> recentlyRefKey         = new List<string>();		
		
		foreach (KeyValuePair<string, PartsRefCount> element in partsRefCounts) 
		{
			string key                      = element.Key;
			recentlyRefKey.Add(key);
		}
		
		// Keys are gathered first because a Dictionary cannot be changed while it is being
		// enumerated.
		List<string> removeKeyPool          = new List<string>();
		
		foreach (KeyValuePair<string, GameObject> element in partsObjects) 
		{
			bool isContain                  = false;
			
			for (int i = 0; i < recentlyRefKey.Count; i += 1)
			{
				string key                  = recentlyRefKey[i];
				
				if (element.Key == key)
				{
					isContain               = true;
					break;
				}
			}
			
			if (isContain == false)
			{
				removeKeyPool.Add(element.Key);
			}
		}
		
		for (int i = 0; i < removeKeyPool.Count; i += 1)
		{
			string key                      = removeKeyPool[i];
			
			GameObject tempObj              = null;

			if(partsObjects.TryGetValue(key, out tempObj) == true)
			{
				partsObjects.Remove(key);
			}
			
			AssetBundle www                 = null;
			
			if (partsBundles.TryGetValue(key, out www) == true)
			{
				if (www != null)
				{
					www.Unload(true);
				}
				
				partsBundles.Remove(key);
			}
		}
		
		recentlyRefKey.Clear();
		removeKeyPool.Clear();
	}
}
