// Shop: buying a general item from its list row (only when the balance covers the price), and the Scroller's recycled list rows.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// The balances lie on either side of the first row's price of 28: with 27 the buy box's cost
    /// label stays empty, with 28 it shows the price.
    /// </summary>
    [Theory]
    [InlineData(27, false)]
    [InlineData(28, true)]
    public void GeneralItemIsBoughtOnlyWhenTheBalanceCoversItsPrice(int balance, bool opened)
    {
        EngineRun.Start();
        EngineRun.Global();
        new GameObject("LobbyScripts", typeof(Item)); // the hub's inventory, which the buy box looks up (MyRoom holds it)
        var shop = new GameObject("CashShop").AddComponent<CashShop>();
        EngineRun.Frames(2);
        // The balance is written after the start-up frames and is read when the row's button is
        // handled.
        GlobalData.PHM.queryInstance = balance;

        shop.ProcessDatabase();
        GameObject firstRow = GameObject.Find("NewShopGrid").transform.GetChild(0).gameObject;
        // The first row that ProcessDatabase puts in NewShopGrid is named "0", and that row is
        // sent as the pressed button.
        Assert.Equal("0", firstRow.name);
        shop.gameObject.SendMessage("BtnProc_ShopItem", firstRow);

        UnlockWndScript box = GameObject.Find("UnlockBox").GetComponent<UnlockWndScript>();
        // A label text that was never set counts as empty through the ??.
        Assert.Equal(opened ? "28" : "", box.m_nxLabel_RubyCost_Flush.text ?? "");
    }

    [Fact]
    public void ScrollerReusesPoolSlotsForTheRowsScrolledTo()
    {
        EngineRun.Start();
        var cam = new GameObject("cam");
        var offset = new GameObject("offset").transform;
        var scroller = new GameObject("list").AddComponent<Scroller>();
        // Four pool slots in two columns at x -180 and 180, rows 70 apart: item n sits in row n /
        // 2, column n % 2, so item 3 lands at (180, -70).
        Assert.True(scroller.Init("ShopItem", offset, cam, 4, 2, new float[] { -180, 180 }, 70f));

        var shown = new Dictionary<int, GameObject>();
        scroller.SetScrollItem(6, (n, obj) => shown[n] = obj);
        scroller.Reposition(true);
        Assert.Equal(new[] { 0, 1, 2, 3 }, new List<int>(shown.Keys).ToArray());
        Assert.Equal(new Vector3(180, -70, 0), shown[3].transform.localPosition);

        shown.Clear();
        // After the camera moves down 140, two rows, only items 4 and 5 are handed out; item 4
        // takes slot 0, whose item 0 scrolled out, and item 5 lands at (180, -140).
        cam.transform.localPosition = new Vector3(0, -140, 0);
        scroller.Reposition(false);
        Assert.Equal(new[] { 4, 5 }, new List<int>(shown.Keys).ToArray());
        Assert.Same(scroller._items[0], shown[4]);
        Assert.Equal(new Vector3(180, -140, 0), shown[5].transform.localPosition);
    }
}
