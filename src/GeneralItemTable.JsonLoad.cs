using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class GeneralItemTable
{
    /// <summary>
    /// Fills idPosition from the text asset of this class's name: a JSON array of rows, each key
    /// named as an SGeneralItemInfo field (keys that are missing keep the field's default). The
    /// rows are kept in ascending valuesMap order, the order the shop lists them in.
    /// </summary>
    public void Load()
    {
        idPosition.Clear();
        TextAsset asset = Resources.Load(nameof(GeneralItemTable), typeof(TextAsset)) as TextAsset;
        if (asset == null || string.IsNullOrEmpty(asset.text))
        {
            return;
        }
        idPosition.AddRange(JsonMapper.ToObject<List<SGeneralItemInfo>>(asset.text));
        idPosition.Sort(new GeneratorItemHighCompare());
    }
}
