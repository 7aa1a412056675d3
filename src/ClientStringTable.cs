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
        idPosition.TryGetValue(Key, out getData);
        return getData.aeh;
    }
    /// <summary>
    /// Fills the rows 0 to GlobalData.CLIENT_STRING_TABLE_TOTAL_COUNT - 1; the texts are the
    /// client's hidden strings, read from the constant table under the row's key.
    /// </summary>
    void LoadStringTable()
    {
        idPosition.Clear();
        for (int key = 0; key < GlobalData.CLIENT_STRING_TABLE_TOTAL_COUNT; key++)
        {
            StringTableData data;
            data.aeh = j.PaneLoader.ShowForm(key);
            idPosition[key] = data;
        }
    }
}
