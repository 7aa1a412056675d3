// cash shop (issue 32): the heart list that my room's cash button opens; a heart dearer than the rubies sends
// nothing, one that they cover is bought from the world's rubies.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CashShopJobTests
{
    static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    internal static GameServer.Server MyRoom()
    {
        var server = GameServer.Server.Start(0);
        server.Log = System.IO.TextWriter.Null;
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
        EngineRun.Start();
        GlobalData.ResultTextLoad = new TextLoad { dicLabelInfo = new System.Collections.Generic.Dictionary<TextDescInfo, string>() };
        foreach (TextDescInfo id in Enum.GetValues(typeof(TextDescInfo))) GlobalData.ResultTextLoad.dicLabelInfo[id] = "text " + id;
        Application.LoadLevel(Scenes.First);
        EngineRun.Frames(1);
        GlobalData.mainSvrURI = GlobalData.loginSvrURI = server.Address;
        GlobalData.sessionKey = "k";
        GlobalData.myAccountInfo.idPosition = "1001";
        Application.LoadLevel("MyRoom");
        EngineRun.Frames(60);
        return server;
    }

    internal static void Close(GameServer.Server server)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        GlobalData.mainSvrURI = GlobalData.loginSvrURI = null;
        GlobalData.sessionKey = null;
        GlobalData.myAccountInfo.idPosition = null;
        GlobalData.ResultTextLoad = null;
        server.Dispose();
    }

    [Fact]
    public void HeartListBuysHeartsWithTheRubiesThatCoverThem()
    {
        var server = MyRoom();
        try
        {
            GameObject shop = GameObject.Find("Menu");
            // OpenCashShop (BackBtn) stops while the room's failed requests hold their error popup: the heart list it opens.
            shop.GetComponent<CashShop>().ShowForm();
            GlobalData.PHM.RequestInventory();
            EngineRun.Frames(30);
            Transform grid = GameObject.Find("NewShopGrid").transform;
            Assert.Equal("1 / 34", grid.GetChild(0).GetComponentInChildren<UILabel>().text);
            Assert.Equal(40, GlobalData.PHM.queryInstance);

            shop.SendMessage("BtnProc_ShopItem", grid.GetChild(1).gameObject);
            EngineRun.Frames(30);
            Assert.Equal(40, (int)server.World.Section("money")["rubies"]);

            shop.SendMessage("BtnProc_ShopItem", grid.GetChild(0).gameObject);
            Assert.Equal("34", GameObject.Find("UnlockBox").GetComponent<UnlockWndScript>().m_nxLabel_RubyCost_Flush.text);
            shop.SendMessage("ProcessMenuItem");
            EngineRun.Frames(30);
            Assert.Equal(6, (int)server.World.Section("money")["rubies"]);
            Assert.Equal(6, (int)server.World.Section("money")["hearts"]);
        }
        finally { Close(server); }
    }
}
