/*
 * Loads per-gender lists of blink frames from an XML text asset in Resources and hands out their
 * counts and entries by index. The constructor reads the asset once for each gender into that
 * gender's list, so the getters work straight after construction. Two plain data holders for mesh
 * and change-set rows follow.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

//*************************************************************************

// Structures

//*************************************************************************

public partial class CharacterBlinkEyeTable  {
    List<SBlinkEyeInfo> maleInfos = new List<SBlinkEyeInfo>();
    List<SBlinkEyeInfo> femaleInfos = new List<SBlinkEyeInfo>();

    public CharacterBlinkEyeTable() {
        LoadMaleTable();
        LoadFeMaleTable();
    }

    void LoadMaleTable() {
        LoadTable("male", maleInfos);
    }
    void LoadFeMaleTable() {
        LoadTable("female", femaleInfos);
    }

    /// <summary>
    /// Reads the frames from the text asset of this table's name: elements named male or
    /// female, each with the texture name in the attribute acl, in blink order.
    /// </summary>
    void LoadTable(string gender, List<SBlinkEyeInfo> infos) {
        TextAsset asset = Resources.Load(nameof(CharacterBlinkEyeTable), typeof(TextAsset)) as TextAsset;
        // A missing or empty asset leaves the list empty, so the matching count reports zero.
        if (asset == null || asset.text.Length == 0) {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        // Only direct children of the root element with this name are read, in document order.
        foreach (XmlNode row in doc.DocumentElement.SelectNodes(gender)) {
            SBlinkEyeInfo info = new SBlinkEyeInfo();
            // A row without acl makes the attribute lookup return null, and reading Value then
            // throws.
            info.acl = row.Attributes["acl"].Value;
            infos.Add(info);
        }
    }

    public int GetMaleCount() {
        return maleInfos.Count;
    }
    public int GetFeMailCount() {
        return femaleInfos.Count;
    }

    /// <summary>
    /// An index outside 0 to count minus one throws, so check GetMaleCount or GetFeMailCount first.
    /// </summary>
    public SBlinkEyeInfo GetMaleInfo( int index ) {
        return maleInfos[index];
    }

    public SBlinkEyeInfo GetFeMaleInfo( int index ) {
        return femaleInfos[index];
    }
}

public class SMeshTableData {
    public int              id;
    public string           name;
    public byte             category;

    public int              option;

    public int              limit;
    public SMeshTableData() {}
}

public class SChangeSetData {
    public int id;
    public int valueA;
    public int valueB;
    public int valueC;
    public SChangeSetData() {}
}
