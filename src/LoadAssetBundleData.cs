/*
 * Coroutine that downloads a named resource with WWW, passes the finished request to the callback
 * on success, logs any error, then disposes the request.
 */
using UnityEngine;
using System.Collections;

public class LoadAssetBundleData

{
	public delegate void m_function(WWW www);
	public bool isLoaded;
	
	public IEnumerator Load(string name,m_function func)//访问链接，加载资源
	
	{
		string mapPath = GlobalData.downloadPath;
		WWW pageMap= new WWW(j.PaneLoader.ShowForm(23130)+mapPath+name);
		yield return pageMap;
		if(pageMap.isDone&&pageMap.error==null)
		{
			// The callback must finish using the WWW here, because it is disposed below.
			func(pageMap);
			GlobalData.Log(j.PaneLoader.ShowForm(184209)+name);
			isLoaded=pageMap.isDone;
		}
		if(pageMap.error!=null)
			GlobalData.Log(pageMap.error);
					
		pageMap.Dispose();
		pageMap=null;
	}
}
