using UnityEngine;
using System.Collections;

/// <summary>
/// Sorts present items by deltaMin, smallest first. When both items have deltaMin 0, only a few
/// ordered item pairs get a non-zero result.
/// </summary>
public class PresentItemHighCompare : System.Collections.Generic.IComparer<SItemInfo>
{
    #region CompareItem INTERFACE
    public int Compare(SItemInfo x, SItemInfo y)
    {
        if (x.deltaMin == 0 && y.deltaMin == 0)
        {
            // These pair checks apply only in the listed x/y order. The swapped pair falls through
            // and compares as equal.
            if (x.itemID == ProtoCode.Gift_CoinStorage && y.itemID == ProtoCode.Gift_DropGold)
                return -1;
            else if (x.itemID == ProtoCode.Gift_RuneGaugeRecover && y.itemID == ProtoCode.Gift_Chameleon)
                return 1;

            // childLock is parsed for every pair with zero time, so a non-numeric value throws
            // here.
            int xLockChild = int.Parse(x.childLock);
            int yLockChild = int.Parse(y.childLock);

            if (x.itemID == ProtoCode.Gift_QuestDandelionSoup && y.itemID == ProtoCode.Gift_QuestBottlePostCard)
            {
                if (xLockChild < yLockChild)
                    return -1;
                else if (xLockChild == yLockChild)
                    return 0;
                else
                    return 1;
            }
            else if (x.itemID == ProtoCode.Gift_QuestDandelionExtract && y.itemID == ProtoCode.Gift_QuestBlueLetter)
            {
                if (xLockChild < yLockChild)
                    return -1;
                else if (xLockChild == yLockChild)
                    return 0;
                else
                    return 1;
            }

            return 0;
        }

        // A negative deltaMin sorts ahead of zero.
        if (x.deltaMin < y.deltaMin)
            return -1;
        else if (x.deltaMin == y.deltaMin)
            return 0;
        else
            return 1;
    }
    #endregion
}
