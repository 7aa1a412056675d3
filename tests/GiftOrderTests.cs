/*
 * Checks PresentItemHighCompare's order on SItemInfo lists: ascending remaining minutes, and for
 * items with childLock "1" only a fixed pair of item IDs.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The clothing gift box lists its items in PresentItemHighCompare's order: the soonest to expire first.
public class GiftOrderTests
{
    [Fact]
    public void GiftsSortBySmallestRemainingTimeFirst()
    {
        var items = new List<SItemInfo>
        {
            new SItemInfo { itemID = 1, deltaMin = 30, childLock = "0" },
            new SItemInfo { itemID = 2, deltaMin = -5, childLock = "0" },
            new SItemInfo { itemID = 3, deltaMin = 7, childLock = "0" },
        };

        items.Sort(new PresentItemHighCompare());

        // deltaMin values -5, 7 and 30 sort items 2, 3, 1, so an already negative value still
        // comes first.
        Assert.Equal(new[] { 2, 3, 1 }, items.Select(i => i.itemID).ToArray());
    }

    [Fact]
    public void TwoTimelessGiftsCompareByTheirListedPairOnly()
    {
        var compare = new PresentItemHighCompare();
        var coin = new SItemInfo { itemID = ProtoCode.Gift_CoinStorage, childLock = "1" };
        var gold = new SItemInfo { itemID = ProtoCode.Gift_DropGold, childLock = "1" };
        var other = new SItemInfo { itemID = 12345, childLock = "1" };

        // Coin storage sorts before drop gold, while coin against an unlisted ID is a tie.
        Assert.Equal(-1, compare.Compare(coin, gold));
        Assert.Equal(0, compare.Compare(coin, other));
    }
}
