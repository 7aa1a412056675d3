// item shop job: the shop's list holds the world's items (the shipped GeneralItemTable); a buy dearer than its
// balance shows the code's not-enough message and sends nothing, one that the balance covers is bought from the world;
// a pester to a friend picked in the surfing list is kept in the world.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ItemShopJobTests
{
    [Fact]
    public void ShopListsTheWorldsItemsAndBuysOnlyWhatTheBalanceCovers()
    {
        var server = CashShopJobTests.MyRoom();
        var log = new StringWriter();
        server.Log = log;
        try
        {
            Item item = GameObject.Find("LobbyScripts").GetComponent<Item>();
            item.SetGeneralShop();
            var list = (List<GeneralPrice>)typeof(Item).GetField("bwn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
            Assert.Equal(new[] { 205, 310, 601, 1050000, 1020000 }, list.Select(p => p.idPosition));
            // the buy box laid out for the 16:9 screen against the shop windows' base ratio: its memo keeps its width
            Assert.Equal(1f, GameObject.Find("2Memo").transform.localScale.x);

            // the buy box's sound is the one part Awake did not reach (Item.PeriodsAndSlots.cs:383), so the box's setup ends there
            Assert.ThrowsAny<System.Exception>(() => item.BuyGenItem(list[1]));
            item.Btn_BuyGenItem();
            EngineRun.Frames(10);
            Assert.True(CashShopJobTests.Shown("text UI_COMMON_SOME_THING_IS_INSUFFICIENCY"));
            Assert.DoesNotContain("Gacha.UseItem", log.ToString());

            Assert.ThrowsAny<System.Exception>(() => item.BuyGenItem(list[0]));
            item.Btn_BuyGenItem();
            EngineRun.Frames(30);
            Assert.Contains("Gacha.UseItem", log.ToString());
            Assert.Equal(2, server.World.List("items").Count(i => (int)i["id"] == 205));
        }
        finally { CashShopJobTests.Close(server); }
    }

    [Fact]
    public void BillboardRowOpensTheBoardAndAnEmptyMessageOnlyWarns()
    {
        var server = CashShopJobTests.MyRoom();
        var log = new StringWriter();
        try
        {
            Item item = GameObject.Find("LobbyScripts").GetComponent<Item>();
            item.SetGeneralShop();
            var list = (List<GeneralPrice>)typeof(Item).GetField("bwn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
            // the board opens (Item.GeneralShop.cs:386); the buy box's label after it is one Awake did not set (Item.GeneralShop.cs:492)
            Assert.ThrowsAny<System.Exception>(() => item.BuyGenItem(list.Single(p => p.idPosition == 1050000)));
            GameObject board = GameObject.Find("UnlockList_Spr_Billboard");
            Assert.True(board.activeInHierarchy);
            Assert.Same(list.Single(p => p.idPosition == 1050000), item.btv);

            server.Log = log;
            board.SendMessage("BtnProc_Billboard", new GameObject("BtnSend"));
            EngineRun.Frames(10);
            Assert.True(CashShopJobTests.Shown(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo)j.SelectionStream.ShowForm(41299))));
            Assert.Equal("", log.ToString());
        }
        finally { CashShopJobTests.Close(server); }
    }

    [Fact]
    public void PesterToAPickedFriendIsKeptInTheWorld()
    {
        var server = CashShopJobTests.MyRoom();
        try
        {
            Item item = GameObject.Find("LobbyScripts").GetComponent<Item>();
            // the unlock window's item (its rows stay empty in the stand-in, see itemshop.txt)
            object box = System.Activator.CreateInstance(typeof(Item).GetNestedType("ItemBOX", BindingFlags.NonPublic), true);
            box.GetType().GetField("iItemCode").SetValue(box, 205);
            box.GetType().GetField("strName").SetValue(box, "Cap");
            typeof(Item).GetField("selectContentBox", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(item, box);
            GlobalData.PHM.RequestGameMoney();
            EngineRun.Frames(5);
            GlobalData.loginSvrURI = server.Address + "login/";

            item.OpenPester();
            EngineRun.Frames(5);
            Assert.Contains("Surfing", EngineRun.Loaded);
            item.OpenPester("2001", "Tobi", null);
            item.SendMessage("BtnProc_Pester", new GameObject("BTN_Ok"));
            EngineRun.Frames(10);

            Assert.Equal(new[] { "2001:205" }, server.World.List("pesters").Select(p => p["to"] + ":" + p["item"]));
            // the reply's log entry stops on the table's 1 as the insert index (PBLogManager.cs:54)
        }
        finally { CashShopJobTests.Close(server); }
    }

    // An opened shop turns its two cameras on again once the opening's wait is over.
    [Fact]
    public void OpenedShopTurnsItsCamerasOn()
    {
        var server = CashShopJobTests.MyRoom();
        try
        {
            Item item = GameObject.Find("LobbyScripts").GetComponent<Item>();
            item.bsw.Add(205);
            // the costume panel is one that Awake did not reach (Item.PeriodsAndSlots.cs:445); the cameras' switch-off and wait come first
            Assert.ThrowsAny<System.Exception>(() => item.OpenItemShop());
            EngineRun.Frames(300);
            var f = BindingFlags.NonPublic | BindingFlags.Instance;
            Assert.True(((GameObject)typeof(Item).GetField("childLock", f).GetValue(item)).camera.enabled);
            Assert.True(((GameObject)typeof(Item).GetField("nextQuery", f).GetValue(item)).camera.enabled);
        }
        finally { CashShopJobTests.Close(server); }
    }

    // The look's upload after the shop is retried a bounded number of times while the server is down.
    [Fact]
    public void LookUploadStopsRetryingWhileTheServerIsDown()
    {
        var server = CashShopJobTests.MyRoom();
        var down = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        try
        {
            Item item = GameObject.Find("LobbyScripts").GetComponent<Item>();
            down.Start();
            int tries = 0;
            new System.Threading.Thread(() => { try { while (true) { down.AcceptTcpClient().Close(); System.Threading.Interlocked.Increment(ref tries); } } catch { } }) { IsBackground = true }.Start();
            GlobalData.loginSvrURI = "http://127.0.0.1:" + ((System.Net.IPEndPoint)down.LocalEndpoint).Port + "/";
            EngineRun.Frames(30);
            int before = tries;
            // the first upload's failure (InActive_Item_UI stops on Item.PeriodsAndSlots.cs:383 before it sends)
            item.Error_sendUpdateUserData();
            EngineRun.Frames(600);
            Assert.InRange(tries - before, 1, 10);
        }
        finally { down.Stop(); CashShopJobTests.Close(server); }
    }
}
