using UnityEngine;
using System.Collections.Generic;

public partial class ChangePartsItemMeshTalbe
{
	public Dictionary<int, SChangeSetData> idPosition = new Dictionary<int, SChangeSetData>();

	
	public ChangePartsItemMeshTalbe()
	{
		LoadSetItemMeshTables();
	}
	
	
	/// <summary>
	/// Scans every set and returns the childLock of the first match; 0 means no set matched.
	/// </summary>
	public int GetChangePartsIndex(int hair, int body, int pant)
	{
		int index = 0;
		
		foreach(KeyValuePair<int, SChangeSetData> i in idPosition)
		{
			SChangeSetData data = i.Value;
			// A set with all three parts set needs all three to match; otherwise hair+body or
			// body+pant is enough. Dictionary order decides which match wins.
			if (data.idPosition > 0 && data.nameEnabled > 0 && data.dataCount > 0)
			{
				if(data.idPosition == hair && data.nameEnabled == body && data.dataCount == pant)
				{
					index = data.childLock;
					break;
				}
			}
			else if (data.idPosition > 0 && data.nameEnabled > 0)
			{
				if(data.idPosition == hair && data.nameEnabled == body)
				{
					index = data.childLock;
					break;
				}
			}
			else if (data.nameEnabled > 0 && data.dataCount > 0)
			{
				if(data.nameEnabled == body && data.dataCount == pant)
				{
					index = data.childLock;
					break;
				}
			}
		}
		
		return index;
	}

	
	public SChangeSetData GetChangePartsData(int changeSet)
	{
		SChangeSetData result                   = null;
		bool isExist                            = idPosition.TryGetValue(changeSet, out result);
		return result;
	}

	
	/// <summary>
	/// True only when a set with that key exists and holds a non-null value.
	/// </summary>
	public bool IsChangeParsData(int chageSet)
	{
		SChangeSetData result                   = null;
		bool isExist                            = idPosition.TryGetValue(chageSet, out result);
		
		if (result != null) 
		{
			return true;
		}
		
		return false;
	}
}
