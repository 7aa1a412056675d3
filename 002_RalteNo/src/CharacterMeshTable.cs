using UnityEngine;
using System.Collections.Generic;

public partial class CharacterMeshTable
{
	public Dictionary<int, SMeshTableData> idPosition                   = new Dictionary<int, SMeshTableData>();
	
	
	public CharacterMeshTable()
	{
		LoadMeshTables();
	}
	
	
	/// <summary>
	/// Returns the struct's default value when the index is absent, so callers cannot tell a
	/// missing row from an empty one.
	/// </summary>
	public SMeshTableData GetMeshTableData(int a_Index)
	{
		SMeshTableData result;
		bool isExist = idPosition.TryGetValue(a_Index, out result);
		return result;
	}
}
