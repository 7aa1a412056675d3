using UnityEngine;
using System.Xml;

// The area detail list and the portrait name list reply of the profile editor.
public partial class MyProfileEdit : MonoBehaviour {
    /// <summary>
    /// Opens the detail list of one area group. Each detail button is named by its index, which
    /// BtnProcess joins to areaGroup as the area code; a button whose code has no area name stays
    /// hidden, the others show the name.
    /// </summary>
    private void LoadDetailArea(int group) {
        areaGroup = group;
        areaPopup.SetActiveRecursively(false);
        areaDetailPopup.SetActiveRecursively(true);
        Transform list = areaDetailPopup.transform;
        int index = 0;
        while (index < list.GetChildCount()) {
            Transform item = list.GetChild(index);
            int areaIndex;
            if (int.TryParse(item.name, out areaIndex)) {
                string areaText;
                bool found = GlobalData.myAccountInfo.aud.TryGetValue(group.ToString("0") + areaIndex.ToString("0"), out areaText);
                item.gameObject.SetActiveRecursively(found);
                if (found) {
                    UILabel label = item.GetComponentInChildren<UILabel>();
                    if (label != null) {
                        label.text = areaText;
                    }
                }
            }
            index += 1;
        }
        ViewItemSet(list);
    }

    /// <summary>
    /// Reply to the portrait name list of the own account: on success (type 1) the names replace
    /// the slot map (aub) in reply order, which later downloads and removals read by slot.
    /// </summary>
    public void Recv_UpdatePortraitNameList(string xmlString) {
        retryCount = 0;
        if (xmlString == null) {
            return;
        }
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        try {
            document.LoadXml(xmlString);
        } catch (XmlException) {
            NetError(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.NetErrorXml));
            return;
        }
        XmlNode root = document.FirstChild;
        XmlNode typeNode = root.SelectSingleNode("type");
        if (typeNode == null || typeNode.InnerText != "1") {
            return;
        }
        GlobalData.myAccountInfo.aub.Clear();
        int slot = 0;
        foreach (XmlNode portrait in root.SelectNodes("Portrait")) {
            GlobalData.myAccountInfo.aub.Add(slot, portrait.InnerText);
            slot += 1;
        }
    }
}
