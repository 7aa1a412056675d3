using UnityEngine;
using System.Collections.Generic;

public partial class ClientStringTable 
{
    Dictionary<int, StringTableData> idPosition = new Dictionary<int, StringTableData>();
    public ClientStringTable()
    {
        LoadStringTable();
    }
    /// <summary>
    /// Reads aeh straight from the lookup result, so a missing key gives the default
    /// StringTableData.
    /// </summary>
    public string getString(int Key)
    {
        StringTableData getData;
        bool returnValue    = idPosition.TryGetValue(Key, out getData);
        return getData.aeh;
    }
}
