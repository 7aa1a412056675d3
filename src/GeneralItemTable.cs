/*
 * Holds a list of item records and offers two comparers that order them by valuesMap, one high to
 * low and one low to high. It also keeps two static lookup tables keyed by an int code, one for a
 * voice uid and one for a gender flag. The Add methods create a table on first use and keep only
 * the first value given for each code. Each getter first runs LoadItemInfo once, then reads from
 * its table.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class SGeneralItemInfo
{
    public int idPosition;
    public int[] brn;
    public string brk;
    public string nameEnabled;
    public int brl;
    public bool brm;
    public int dataCount;
    public int childLock;
    public int nextQuery;
    public int childFilter;
    public int queryInstance;
    public int lastColor;
    public int lastWindow;
    public int nextContainer;
    public string bro;
    public int pathInstance;
    public int reasonMap;
    public int variableDisposed;
    public string brp;
    public string brq;
    public string brr;
    public string brs;
    public string brt;
    public int valuesMap;

    public SGeneralItemInfo()
    {
        // Only brn is allocated here, as 19 zeros; every string field starts as null.
        this.brn = new int[19];
    }
}

/// <summary>
/// Sorts by valuesMap from high to low: comparing 3 with 7 returns 1, so the record with 7 goes
/// first.
/// </summary>
public class GeneratorItemLowerCompare : IComparer<SGeneralItemInfo>
{
    public GeneratorItemLowerCompare()
    {
    }

    public int Compare(SGeneralItemInfo x, SGeneralItemInfo y)
    {
        if (x.valuesMap < y.valuesMap)
            return 1;
        if (x.valuesMap == y.valuesMap)
            return 0;
        return -1;
    }
}

/// <summary>
/// Sorts by valuesMap from low to high; equal values compare as 0, so List.Sort may leave them in
/// any order.
/// </summary>
public class GeneratorItemHighCompare : IComparer<SGeneralItemInfo>
{
    public GeneratorItemHighCompare()
    {
    }

    public int Compare(SGeneralItemInfo x, SGeneralItemInfo y)
    {
        if (x.valuesMap > y.valuesMap)
            return 1;
        if (x.valuesMap == y.valuesMap)
            return 0;
        return -1;
    }
}

public partial class GeneralItemTable
{
    public enum EGeneralItemKind
    {
        idPosition = 1,
    }

    public enum EFrameItemSubKind
    {
        idPosition = 1,
        nameEnabled = 2,
    }

    public string bru;
    public static Dictionary<int, string> voiceMasters;
    public static Dictionary<int, bool> voiceGenders;
    public static bool isLoaded;

    public List<SGeneralItemInfo> idPosition = new List<SGeneralItemInfo>();

    static GeneralItemTable()
    {
    }

    public GeneralItemTable()
    {
        this.Load();
    }

    /// <summary>
    /// If the code is already present, the new uid is ignored rather than replacing the stored one.
    /// </summary>
    public static void AddVoiceMaster(int code, string uid)
    {
        if (GeneralItemTable.voiceMasters == null)
        {
            GeneralItemTable.voiceMasters = new Dictionary<int, string>();
        }
        if (!GeneralItemTable.voiceMasters.ContainsKey(code))
        {
            GeneralItemTable.voiceMasters.Add(code, uid);
        }
    }

    /// <summary>
    /// Returns null when no uid was added for the code or no table exists yet.
    /// </summary>
    public static string GetVoiceMaster(int code)
    {
        if (!GeneralItemTable.isLoaded)
        {
            GeneralItemTable.LoadItemInfo();
        }
        string result = null;
        if (GeneralItemTable.voiceMasters != null)
        {
            GeneralItemTable.voiceMasters.TryGetValue(code, out result);
        }
        return result;
    }

    /// <summary>
    /// Only the exact, case-sensitive "male" stores true; "Male", null or any other text stores
    /// false.
    /// </summary>
    public static void AddVoiceGender(int code, string gender)
    {
        bool flag;
        if (gender == "male")
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        if (GeneralItemTable.voiceGenders == null)
        {
            GeneralItemTable.voiceGenders = new Dictionary<int, bool>();
        }
        if (!GeneralItemTable.voiceGenders.ContainsKey(code))
        {
            GeneralItemTable.voiceGenders.Add(code, flag);
        }
    }

    /// <summary>
    /// Returns 0 for male and 1 for female. An unknown code also gives 0, so it can't be told apart
    /// from male.
    /// </summary>
    public static int GetVoiceGender(int code)
    {
        if (!GeneralItemTable.isLoaded)
        {
            GeneralItemTable.LoadItemInfo();
        }
        bool flag = false;
        if (GeneralItemTable.voiceGenders != null && GeneralItemTable.voiceGenders.TryGetValue(code, out flag))
        {
            if (flag)
            {
                return 0;
            }
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// An unknown code comes back as "male", because GetVoiceGender returns 0 for it.
    /// </summary>
    public static string GetVoiceGenString(int code)
    {
        int voiceGender = GeneralItemTable.GetVoiceGender(code);
        switch (voiceGender)
        {
        case 0:
            return "male";
        case 1:
            return "female";
        default:
            return string.Empty;
        }
    }

    /// <summary>
    /// Sets isLoaded so the getters call this only once; the tables are filled only through
    /// AddVoiceMaster and AddVoiceGender.
    /// </summary>
    private static void LoadItemInfo()
    {
        new SGeneralItemInfo();
        GeneralItemTable.isLoaded = true;
    }
}
