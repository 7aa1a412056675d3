using UnityEngine;
using System.Collections;

/// <summary>
/// Sorts present items by deltaMin, smallest first. When both items have deltaMin 0, only a few
/// item pairs get a non-zero result, the same in either order.
/// </summary>
public class PresentItemHighCompare : System.Collections.Generic.IComparer<SItemInfo>
{
    #region CompareItem INTERFACE
    public int Compare(SItemInfo x, SItemInfo y)
    {
        if (x.deltaMin == 0 && y.deltaMin == 0)
        {
            // These pair checks apply in either x/y order. The swapped pair gets
            // the opposite result.
            if (x.itemID == ProtoCode.Gift_CoinStorage && y.itemID == ProtoCode.Gift_DropGold)
                return -1;
            else if (x.itemID == ProtoCode.Gift_DropGold && y.itemID == ProtoCode.Gift_CoinStorage)
                return 1;
            else if (x.itemID == ProtoCode.Gift_RuneGaugeRecover && y.itemID == ProtoCode.Gift_Chameleon)
                return 1;
            else if (x.itemID == ProtoCode.Gift_Chameleon && y.itemID == ProtoCode.Gift_RuneGaugeRecover)
                return -1;

            // childLock is parsed for every pair with zero time, so a non-numeric value throws
            // here.
            int xLockChild = int.Parse(x.childLock);
            int yLockChild = int.Parse(y.childLock);

            if ((x.itemID == ProtoCode.Gift_QuestDandelionSoup && y.itemID == ProtoCode.Gift_QuestBottlePostCard)
                || (x.itemID == ProtoCode.Gift_QuestBottlePostCard && y.itemID == ProtoCode.Gift_QuestDandelionSoup))
            {
                if (xLockChild < yLockChild)
                    return -1;
                else if (xLockChild == yLockChild)
                    return 0;
                else
                    return 1;
            }
            else if ((x.itemID == ProtoCode.Gift_QuestDandelionExtract && y.itemID == ProtoCode.Gift_QuestBlueLetter)
                || (x.itemID == ProtoCode.Gift_QuestBlueLetter && y.itemID == ProtoCode.Gift_QuestDandelionExtract))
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
